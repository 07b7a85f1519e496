/*
 * xUnit tests fix the expected behaviour of the combined-field packer and of the query-string
 * parser. The parser cases cover plain text, the short "#max#text" form and the full form, and
 * check the defaults and flags each one sets. They also cover how a parse failure resets fields
 * and how MyToString output parses back.
 */
using System;
using Belmetra;
using Xunit;

namespace Belmetra.Tests
{
    public class CombinedFieldTests
    {
        [Fact]
        public void PackEscapesSemicolonsAndEndsEachValue()
        {
            // Each value is followed by ';' and any ';' inside a value becomes "###", so "a;b",
            // "", "x", "s" pack to "a###b;", ";", "x;", "s;".
            Assert.Equal("a###b;;x;s;", IndexerFields.CreateCombinedField("a;b", "", "x", "s"));
            // A null value is expected to throw rather than be packed as empty.
            Assert.Throws<NullReferenceException>(() => IndexerFields.CreateCombinedField("a", null, "x", "s"));
        }

        [Fact]
        public void UnpackGivesBackTheFourValues()
        {
            string cc, bcc, filenames, baseSubject;
            IndexerFields.CreateCombinedField("a###b;;x;s;", out cc, out bcc, out filenames, out baseSubject);
            Assert.Equal("a;b", cc);
            Assert.Equal("", bcc);
            Assert.Equal("x", filenames);
            Assert.Equal("s", baseSubject);

            // "a;b;c" has only three segments, so reading the fourth is expected to go out of
            // range.
            Assert.Throws<IndexOutOfRangeException>(() => IndexerFields.CreateCombinedField("a;b;c", out cc, out bcc, out filenames, out baseSubject));
        }
    }

    public class ServerQueryTests
    {
        [Fact]
        public void PlainTextIsAnOldClientQuery()
        {
            // Input without a leading '#' is taken whole as search text, with the old-client flag
            // set and default limits.
            ServerQuery q = new ServerQuery("foo bar");
            Assert.Equal("foo bar", q._searchtext);
            Assert.Equal("pfpmlf", q._sourceRestriction);
            Assert.Equal(1000, q._maxResults);
            Assert.True(q._clientLowerThan10);
        }

        [Fact]
        public void ShortFormReadsMaxAndText()
        {
            ServerQuery q = new ServerQuery("#50#foo");
            Assert.Equal(50, q._maxResults);
            Assert.Equal("foo", q._searchtext);
            Assert.Equal("pfpmlf", q._sourceRestriction);
            Assert.True(q._clientLowerThan10);
            Assert.False(q._usesMultiView);

            // Only the first two '#'-separated parts are fields, so the rest of the text keeps its
            // '#' characters.
            q = new ServerQuery("#40000#a#b#c");
            Assert.Equal(40000, q._maxResults);
            Assert.Equal("a#b#c", q._searchtext);
            Assert.True(q._clientLowerThan10);
        }

        [Fact]
        public void FullFormReadsEveryField()
        {
            // Full form order is max, source restriction, offset, sort field, ascending, view
            // size, text; an empty sort field becomes "dateLong".
            ServerQuery q = new ServerQuery("#50#pm#0##true#20#foo");
            Assert.Equal(50, q._maxResults);
            Assert.Equal("pm", q._sourceRestriction);
            Assert.Equal(0, q._viewOffset);
            Assert.Equal("dateLong", q._sortField);
            Assert.True(q._ascSort);
            Assert.Equal(20, q._Viewsize);
            Assert.Equal("foo", q._searchtext);
            Assert.True(q._usesMultiView);
            Assert.False(q._clientLowerThan10);
        }

        [Fact]
        public void FullFormDefaults()
        {
            // An empty source restriction and a view size of 0 both fall back to defaults.
            ServerQuery q = new ServerQuery("#50##3#subject#false#0#foo");
            Assert.Equal("pfpmlf", q._sourceRestriction);
            Assert.Equal(3, q._viewOffset);
            Assert.Equal("subject", q._sortField);
            Assert.False(q._ascSort);
            Assert.Equal(1000, q._Viewsize);
        }

        [Fact]
        public void ParseErrorsAreSwallowedAndLeaveDefaultsNotOldValues()
        {
            ServerQuery q = new ServerQuery("#10#lf#5#subject#true#20#old");
            // Reusing the object: fields parsed before the bad offset "x" keep their new values,
            // while later fields return to defaults rather than to the earlier query's values.
            q.FillFromQuery("#50#pm#x#subject#true#20#new");
            Assert.Equal(50, q._maxResults);
            Assert.Equal("pm", q._sourceRestriction);
            Assert.Equal(0, q._viewOffset);
            Assert.Equal("", q._sortField);
            Assert.Equal(1000, q._Viewsize);
            Assert.Equal("", q._searchtext);

            q = new ServerQuery("#10#lf#5#subject#true#20#old");
            // When max fails, nothing after it is parsed, so even the source restriction is left
            // empty.
            q.FillFromQuery("#x#foo");
            Assert.Equal(1000, q._maxResults);
            Assert.Equal("", q._sourceRestriction);
            Assert.Equal("", q._searchtext);
        }

        [Fact]
        public void MyToStringWritesTheEightFieldFormThatReadsBack()
        {
            // The eighth field "1" is carried through to the written form, along with the
            // normalised source restriction.
            ServerQuery q = new ServerQuery("#50#PMFs#0##false#0#foo#1");
            string written = q.MyToString();
            Assert.Equal("#50#pmlf#0#dateLong#false#1000#foo#1", written);
            Assert.Equal("pmlf", q._sourceRestriction);

            // Parsing the written string must give back every field that was compared.
            ServerQuery r = new ServerQuery(written);
            Assert.Equal(q._maxResults, r._maxResults);
            Assert.Equal(q._sourceRestriction, r._sourceRestriction);
            Assert.Equal(q._viewOffset, r._viewOffset);
            Assert.Equal(q._sortField, r._sortField);
            Assert.Equal(q._ascSort, r._ascSort);
            Assert.Equal(q._Viewsize, r._Viewsize);
            Assert.Equal(q._searchtext, r._searchtext);
        }
    }
}
