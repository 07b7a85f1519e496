using System;
using System.Reflection;

namespace Belmetra
{ 
    #region IndexerFields

    [Serializable, Obfuscation(Exclude = true, StripAfterObfuscation = false)]
    public class IndexerFields
    {
        public const string AllowedInFreeVersion = "free";

        // New Indexing scheme

        public const string ccDisplay  = "cc";              // only in NON-tokenized format, it's to easy for nots.
        public const string bccDisplay = "bcc";             // only in NON-tokenized format, it's to easy for nots.

        public const string Debug   = "debug";
        public const string ItemKind = "kind";              //string: familiar name of the item kind.   ("Mail", "Journal", "Note", "Contact", "Appointment", "PowerPoint Show", ...)
        public const string Subject = "subject";
        /// <summary>
        /// A value such as 20021231235959 sorts correctly as a number because the digits run from
        /// year down to second.
        /// </summary>
        public const string DateLong                = "dateLong";                    // long: date in "YYYYMMDDHHmmSS" format (not a YYYYMM for searching, that's dateShortForIntervals"). Used to SORT. Also used to search using Lucene "Dates" ( dateLong:[20020102 TO 20030102-good for days, rough for hours])
        /// <summary>
        /// Only year and month are kept, e.g. 200212, so a range like [200201 TO 200212] covers
        /// whole months.
        /// </summary>
        public const string DateShortForIntervals   = "date";                        // long: date in "YYYYMM" format. Used (only) to search for a range of Years or Months
        public const string From        = "from";            // noTokenText: email address.
        public const string FromDisplay = "fromDisplay";     // string: friendly name of the sender.
        public const string AttachmentsString = "atts";      // noTokenText: list of all Attachments of a mail
        public const string ToDisplay   = "toDisplay";       // noTokenText:  friendly names of the receiver (without CCs)!   seperated by ";"
        public const string To          = "to";              // noTokenText:
        public const string Filename =   "fn";              // noTokenText: filesystem file name

        // special indexing for filestreams: it's all "token" indexed.
        public const string StoreNameDisplay    = "storeU";             //non tokenized
        /// <summary>
        /// Same field name as StoreName. Both constants refer to the same index field.
        /// </summary>
        public const string StoreNameSearchable = "store";              //tokenized

        /// <summary>
        /// Same field name as PathSearchable.
        /// </summary>
        public const string PathFileSEARCHABLE = "path";                // "\\\\?\\C:\\test;l:\\8news"
        /// <summary>
        /// Same field name as PathDisplayUNTOKENED_UNC.
        /// </summary>
        public const string PathFileUNTOKENED =     "pathU";                // indexed but not tokenized


        public const string FolderID = "FolderID";
        public const string FolderName = "folder";
        public const string ItemType  = "type";                // IPM.Note.1....IPM.Anything
        public const string Sensitivity = "sty";
        public const string Size      = "size";
        public const string Company      = "company";
        public const string StartTime   = "start";               // old, direkte datumswerte. sollte im system durch dateLong ersetzt werden, wird aber wegen der installierten clients noch gepflegt
        public const string Birthday = "birthday";
        public const string Name = "name";
        public const string DueDate     = "due";

        public const string EntryID              = "EntryID";

        public const string ConversationIndex = "ci";         //keeps thread-relation information!

        public const string Received    = "received";
        public const string Sent        = "sent";

        public const string CreationDate    = "cd";
        public const string ModificationDate   = "md";
        public const string IndexDate   = "idat";

        public const string LID                = "lid";
        public const string Categories = "cat";              // myOwn category handling.

        public const string PSTPath         = "pstpath";
        public const string PSTPathUNC      = "pstunc";

        // contact fields
        public const string FirstName   ="fname";
        public const string Phone       ="phone";

        // appointment fields
        public const string Location = "location";

        // remote search
        public const string ServerSource = "ses";

        // file search
        public const string BelmetraFileID = "LFID";             // just a name.
        public const string AttachmentIndex = "ai";             // numeric-related TOKENS (but long field, or numeric?)

        public const string AttachmentBaseSubject = "abs";      // token- AND noTokenized Indexed.

        public const string Body = "body";                      // tokenized
        public const string Attachment = "att";                 // concatenated tokenized of all attachmemts
        public const string Text = "text";                      // concatenated tokenized of mail+all attachmemts

        public const string LastAccessDate      = "la";         // not used yet.

        public const string StoreEntryID            = "StoreEntryID";
        public const string ItemFileExtension      = "ext";
        public const string ItemHasAttachments = "hAT";        // JUST for file search (etc): indexing the item's type plus the attachment type.

        public const string ArchiveID = "ArchiveID";
        public const string ElementType = "et";

        public const string DisplaySubjectEnc = "dsubject";         // tokenized-only fields
        public const string DisplayBodyEnc = "dbody";

        // dmupdate/resolveolds communication - see resolveOlds.cs for details
        public const string LIDX = "LIDX";
        public const string INTERNALThisFileOnly   = "pUn";
        public const string INTERNALAllFilesRecursive = "prr";
        public const string INTERNALThisDirectoryOnly = "prrd";

        /// <summary>
        /// This is static and not const, so its value can be changed at run time, unlike the
        /// constant field names.
        /// </summary>
        public static string ADUsers = "adusr";
        public const string StoreName = "store";
        public const string PathSearchable = "path";
        public const string PathDisplayUNTOKENED_UNC = "pathU";

        public const string _CombinedField = "cmb";

        /// <summary>
        /// Packs four values into one string, each ended by ';', with any ';' inside a value
        /// written as "###". For example, cc "a;b", bcc "", filenames "x" and subject "s" give
        /// "a###b;;x;s;". A null argument throws.
        /// </summary>
        public static string CreateCombinedField(string cc, string bcc, string filenames, string baseSubject)
        {
            string result = "";
            result += cc.Replace(";", "###") + ";";
            result += bcc.Replace(";", "###") + ";";
            result += filenames.Replace(";", "###") + ";";
            result += baseSubject.Replace(";", "###") + ";";

            return result;
        }
        /// <summary>
        /// Reverses the other overload. The trailing ';' makes Split return a fifth, empty piece,
        /// which is ignored. Input with fewer than three ';' throws IndexOutOfRangeException. Any
        /// "###" that was already in a value comes back as ';'.
        /// </summary>
        public static void CreateCombinedField(string input, out string cc, out string bcc, out string filenames, out string baseSubject)
        {
            cc = "";
            bcc = "";
            filenames = "";
            baseSubject = "";

            string[] pieces = input.Split(';');
            cc = pieces[0].Replace("###", ";");
            bcc = pieces[1].Replace("###", ";");
            filenames = pieces[2].Replace("###", ";");
            baseSubject = pieces[3].Replace("###", ";");
        }

        public static string _functionItemDesc = "_f1";                          // tokenized by 3k lucene. needed for alertlights
        public static string ConnectorId = "ConnectorId";
        public static string UniqueESItemID      = "uides";              // esGUID:EntryID
        public static string UniqueESFolderID      = "ufides";             // esGUID:FolderID
        public static string _functionPathDisplayUNTOKENED_UNC_toLocal = "_f2";               // change display to a local drive path instead of the UNC path
    }
    #endregion

    #region serverquery
    [Obfuscation(Exclude = true, StripAfterObfuscation = false)]
    public class ServerQuery
    {
        public int _maxResults = 0;
        public string _sourceRestriction = "";
        public int _viewOffset = 0;
        public string _sortField = "";
        public int _Viewsize = 1000;
        public bool _ascSort = true;

        public string _inputtext = "";
        public string _searchtext = "";
        public bool _usesMultiView = false;

        public bool _clientLowerThan10 = false;

        public ServerQuery() { }
        public ServerQuery(string query)
        {
            FillFromQuery(query);
        }

        /// <summary>
        /// Accepted forms are plain text without a leading '#', "#max#text", and
        /// "#max#source#offset#sort#asc#viewsize#text". For example, "#50#pm#0##true#20#foo" gives
        /// max 50, source "pm", offset 0, sort "dateLong", ascending, view size 20 and text "foo".
        /// </summary>
        public void FillFromQuery(string query)
        {
            _inputtext = query;

            //defaults
            _maxResults = 1000;
            _sourceRestriction = "";
            _viewOffset = 0;
            _sortField = "";
            _Viewsize = 1000;
            _ascSort = true;
            _searchtext = "";
            _usesMultiView = false;
            _clientLowerThan10 = false;

            // Every parse error is swallowed. Fields assigned before the failing step keep their
            // new values, and the rest keep the defaults above.
            try
            {
                if (!_inputtext.StartsWith("#"))
                {
                    // old client: no sourcerestriction, viewOffset
                    _searchtext = _inputtext;
                    if (_sourceRestriction == "")
                        _sourceRestriction = "pfpmlf";
                    _clientLowerThan10 = true;
                    return;
                }

                // The leading '#' makes p[0] empty, so the real fields start at p[1]. The full
                // form therefore has eight pieces, the last holding the text with any '#' in it.
                string[] p = _inputtext.Split(new char[] { '#' }, 8);

                if (p.Length == 0)
                {
                    //old client with '#' in the query text itself!
                    _searchtext = _inputtext;
                    if (_sourceRestriction == "")
                        _sourceRestriction = "pfpmlf";
                    _clientLowerThan10 = true;

                    return;
                }


                // Short form "#max#text" has no source, paging or sort part. Its text may hold '#',
                // so every piece after max belongs to it.
                if (p.Length < 8)
                {
                    // Convert.ToInt32 throws for non-numeric text. The catch then leaves _searchtext
                    // empty for this query.
                    _maxResults = Convert.ToInt32(p[1]);
                    _searchtext = String.Join("#", p, 2, p.Length - 2);
                    if (_sourceRestriction == "")
                        _sourceRestriction = "pfpmlf";

                    _clientLowerThan10 = true;
                    return;
                }


                // Only the full form's eight pieces reach this point.
                _usesMultiView = true;

                _maxResults = Convert.ToInt32(p[1]);
                _sourceRestriction = p[2];
                if (_sourceRestriction == "")
                    _sourceRestriction = "pfpmlf";

                _viewOffset = Convert.ToInt32(p[3]);
                _sortField = p[4];
                if (_sortField == "")
                    _sortField = IndexerFields.DateLong;

                // Only the exact lowercase "false" switches to descending. Any other value keeps
                // the default, ascending.
                if (p[5] == "false")
                    _ascSort = false;

                _Viewsize = Convert.ToInt32(p[6]);
                // A view size of 0 would mean an empty page, so it falls back to 1000.
                if (_Viewsize == 0)
                    _Viewsize = 1000;
                _searchtext = p[7];

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the eight-field form that FillFromQuery reads back, in the same order. The source
        /// restriction is lowercased and every "fs" is rewritten as "lf". This changes the field
        /// itself, not just the output.
        /// </summary>
        public string MyToString()
        {
            _sourceRestriction = _sourceRestriction.ToLower().Replace("fs", "lf");

            return "#" + _maxResults +
                "#" + _sourceRestriction   +
                "#" + _viewOffset           +
                "#" + _sortField            +
                "#" + _ascSort.ToString().ToLower() +
                "#" + _Viewsize +
                "#" + _searchtext;
        }

    // Testfunktion
        public static void TEST()
        {
            ServerQuery a, b;
        }
    }
    #endregion
}
