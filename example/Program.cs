/*
 * Command-line demo that prints how a query string is parsed, or packs four values into one
 * combined field and unpacks it again. One argument goes to the query parser; four arguments go
 * through the pack-and-unpack round trip.
 */
using System;
using System.Reflection;
using Belmetra;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 1)
            {
                ServerQuery query = new ServerQuery(args[0]);
                // GetFields lists only public fields, so only those are printed, read from the
                // parsed instance by reflection.
                foreach (FieldInfo field in typeof(ServerQuery).GetFields())
                    Console.WriteLine(field.Name + ": " + field.GetValue(query));
                Console.WriteLine(query.MyToString());
            }
            else if (args.Length == 4)
            {
                // Packs cc, bcc, filenames and baseSubject, in that order, into one string.
                string combined = IndexerFields.CreateCombinedField(args[0], args[1], args[2], args[3]);
                Console.WriteLine(IndexerFields._CombinedField + ": " + combined);

                string cc, bcc, filenames, baseSubject;
                // The out overload splits the packed string back into the four values, so the
                // printed values should match the arguments.
                IndexerFields.CreateCombinedField(combined, out cc, out bcc, out filenames, out baseSubject);
                Console.WriteLine("cc: " + cc);
                Console.WriteLine("bcc: " + bcc);
                Console.WriteLine("filenames: " + filenames);
                Console.WriteLine("baseSubject: " + baseSubject);
            }
            else
            {
                Console.WriteLine("usage: Example <query> | Example <cc> <bcc> <filenames> <baseSubject>");
            }
        }
    }
}
