/*
 * Checks XLinq's reading and editing of XML by a path of element names from the root down, on a
 * file path or on an XDocument. Where the path matches several elements, the single-value reads
 * here give the last match, and value and attribute edits reach every match. File overloads save
 * their change, so each check reads the file back with XDocument.Load.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LibX.Xml;
using Xunit;

namespace Tests
{
    public class XLinqTests
    {
        /// <summary>
        /// Three item elements with ids a, b and c give repeated matches for one path.
        /// </summary>
        const string Xml = "<settings><window width=\"800\" mode=\"full\">main</window>"
            + "<item id=\"a\">one</item><item id=\"b\">two</item><item id=\"c\">three</item></settings>";

        static string TempFile(string xml)
        {
            // GetTempFileName creates the file, and its contents are then replaced with the given
            // XML.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, xml);
            return file;
        }

        [Fact]
        public void ReadsByPathFromFileAndDocument()
        {
            string file = TempFile(Xml);
            XDocument doc = XDocument.Parse(Xml);

            Assert.Equal("main", XLinq.GetValueInNode(new[] { "settings", "window" }, file));
            // Three items match, and the value read is that of the last, three.
            Assert.Equal("three", XLinq.GetValueInNode(new List<string> { "settings", "item" }, doc));
            Assert.Equal("800", XLinq.GetValueInAttribute(new[] { "settings", "window" }, "width", file));
            Assert.Equal("full", XLinq.GetValueInAttribute(new[] { "settings", "window" }, "mode", doc));
            Assert.Equal(3, XLinq.GetNodes(new[] { "settings", "item" }, doc).Count);
            // Names of the children under the path, duplicates kept in document order.
            Assert.Equal(new[] { "window", "item", "item", "item" }, XLinq.GetNodesName(new[] { "settings" }, file));
        }

        [Fact]
        public void PathMatchingNothingGivesNullOrEmpty()
        {
            XDocument doc = XDocument.Parse(Xml);
            string[] path = { "settings", "nosuch" };

            // No match gives null for single values and empty lists for collections, without
            // throwing.
            Assert.Null(XLinq.GetValueInNode(path, doc));
            Assert.Null(XLinq.GetValueInAttribute(path, "width", doc));
            Assert.Empty(XLinq.GetNodes(path, doc));
            Assert.Empty(XLinq.GetNodesName(path, doc));
        }

        [Fact]
        public void SkipsTextChildrenAndElementsLackingTheAttribute()
        {
            // The first i holds text, a comment and an empty b element; the second has only
            // attribute k.
            const string mixed = "<s><i>x<!--c--><b/></i><i k=\"v\"/></s>";
            string[] path = { "s", "i" };
            // Only element children are named, so the text and comment under the first i are
            // skipped.
            Assert.Equal(new[] { "b" }, XLinq.GetNodesName(path, XDocument.Parse(mixed)));
            Assert.Equal("v", XLinq.GetValueInAttribute(path, "k", XDocument.Parse(mixed)));

            string file = TempFile(mixed);
            // k changes only where it already exists; the first i gets no k added.
            XLinq.SetValueInAttribute(path, "k", "w", file);
            Assert.Equal(new string[] { null, "w" }, XDocument.Load(file).Root.Elements().Select(x => (string)x.Attribute("k")));
            XLinq.RemoveNodeWithAttribute(path, "k", "w", file);
            // With the second i gone, the root's value is the first i's text, x, since the comment
            // adds no text.
            Assert.Equal("x", XDocument.Load(file).Root.Value);
        }

        [Fact]
        public void ChangesValuesAndAttributes()
        {
            string file = TempFile(Xml);
            // Each file overload saves at once, so the later reads see side and 1024.
            XLinq.SetValueInNode(new[] { "settings", "window" }, "side", file);
            XLinq.SetValueInAttribute(new[] { "settings", "window" }, "width", "1024", file);
            Assert.Equal("side", XLinq.GetValueInNode(new[] { "settings", "window" }, file));
            Assert.Equal("1024", XLinq.GetValueInAttribute(new[] { "settings", "window" }, "width", file));

            // The XDocument overload returns the document, with every matching item set to all.
            XDocument doc = XLinq.SetValueInNode(new List<string> { "settings", "item" }, "all", XDocument.Parse(Xml));
            Assert.Equal(new[] { "all", "all", "all" }, doc.Root.Elements("item").Select(x => x.Value));
            XLinq.SetValueInAttribute(new[] { "settings", "item" }, "id", "z", doc);
            Assert.All(doc.Root.Elements("item"), x => Assert.Equal("z", x.Attribute("id").Value));
        }

        [Fact]
        public void RemovesFirstIndexedValuedAndAttributedNodes()
        {
            string[] items = { "settings", "item" };
            string file = TempFile(Xml);
            // Without an index the first item, a, goes; index 1 then removes c from b and c, so
            // indexes count from zero.
            XLinq.RemoveNode(items, file);
            Assert.Equal(new[] { "b", "c" }, Ids(XDocument.Load(file)));
            XLinq.RemoveNode(items, 1, file);
            Assert.Equal(new[] { "b" }, Ids(XDocument.Load(file)));

            XDocument doc = XDocument.Parse(Xml);
            XLinq.RemoveNodeWithValue(items, "two", doc);
            Assert.Equal(new[] { "a", "c" }, Ids(doc));
            XLinq.RemoveNodeWithAttribute(items, "id", "c", doc);
            Assert.Equal(new[] { "a" }, Ids(doc));
            // Index 5 is past the end, and the items stay unchanged instead of the call throwing.
            XLinq.RemoveNode(items, 5, doc);
            Assert.Equal(new[] { "a" }, Ids(doc));
        }

        static IEnumerable<string> Ids(XDocument doc) => doc.Root.Elements("item").Select(x => x.Attribute("id").Value);
    }
}
