/*
 * ParseText gives each test a zeroed 28-byte apXmlDoc, loads the text with LoadRawData and returns
 * the root node, or null when the text does not parse. The tests check a declaration and comment
 * before the root, attributes in both quote styles, an entity left as written, a self-closing
 * element, tag writers with indentation, inputs that must give no root, and a file write and
 * import round trip.
 */
extern alias player;
using System.IO;
using Xunit;
using M = player::Module1;
using apString = player::apString;
using apXmlDoc = player::apXmlDoc;
using apXmlNode = player::apXmlNode;

namespace AudioPod.Tests
{
    /// <summary>The XML parser and tag writers, and the file import and write.</summary>
    public unsafe class XmlAndFileTests
    {
        private static apXmlNode* ParseText(string xml, out apXmlDoc* document)
        {
            document = Native.Zeroed<apXmlDoc>(28u);
            M.LoadRawData(document, Native.String(xml));
            return M.GetRootNode(document);
        }

        [Fact]
        public void ParsesNestedTagsWithArgumentsAndWritesThemBack()
        {
            apXmlNode* root = ParseText("<?xml version=\"1.0\"?>\n<!-- a book -->\n<BOOK id=\"7\" lang='en'><TITLE>Tide &amp; Time</TITLE><PART n=\"1\"><START>0</START></PART><EMPTY/></BOOK>", out _);
            Assert.True(root != null);
            Assert.Equal("BOOK", Native.Of(M.GetNodeName(root)));
            Assert.Equal("7", Native.Of(M.GetAttributeValue(root, Native.String("id"))));
            Assert.Equal("en", Native.Of(M.GetAttributeValue(root, Native.String("lang"))));
            Assert.Equal("TITLE", Native.Of(M.GetNodeName(M.GetChildNode(root, 0))));
            // The &amp; entity is kept as written, not decoded.
            Assert.Equal("Tide &amp; Time", Native.Of(M.GetNodeValue(M.GetChildNode(root, 0))));
            apXmlNode* part = M.GetChildNode(root, 1);
            Assert.Equal("1", Native.Of(M.GetAttributeValue(part, Native.String("n"))));
            Assert.Equal("0", Native.Of(M.GetNodeValue(M.GetChildNode(part, 0))));
            // An element that holds only child elements has a null value.
            Assert.True(M.GetNodeValue(part) == null);
            Assert.Equal("EMPTY", Native.Of(M.GetNodeName(M.GetChildNode(root, 2))));

            apString* output = Native.String("");
            // As the expected text shows, the int is the count of leading spaces, and each call
            // here, passed true, ends its tag with a newline.
            M.AppendXmlOpenTag(output, 2, true, Native.Text("BOOK"), Native.Text("id=\"7\""));
            M.AppendXmlElement(output, 4, true, Native.Text("TITLE"), null, Native.Text("Tide"));
            M.AppendXmlCloseTag(output, 2, true, Native.Text("BOOK"));
            Assert.Equal("  <BOOK id=\"7\">\n    <TITLE>Tide</TITLE>\n  </BOOK>\n", Native.Of(output));
            // CreateXMLTag builds a bare element with no indentation and no newline.
            Assert.Equal("<NOLOT>42</NOLOT>", Native.Of(M.CreateXMLTag(Native.Text("NOLOT"), Native.Text("42"))));
        }

        /// <summary>
        /// The cases are an unclosed root, a close tag that does not match, an unquoted attribute
        /// value and text without tags.
        /// </summary>
        [Theory]
        [InlineData("<BOOK><TITLE>Tide</TITLE>")]
        [InlineData("<BOOK><TITLE>Tide</BOOK>")]
        [InlineData("<BOOK id=7></BOOK>")]
        [InlineData("no tags at all")]
        public void MalformedTextGivesNoRoot(string xml)
        {
            Assert.True(ParseText(xml, out _) == null);
        }

        [Fact]
        public void FileWriteAndImportRoundTrip()
        {
            string path = Path.Combine(Path.GetTempPath(), "audiopod-test-" + System.Guid.NewGuid().ToString("N") + ".txt");
            // The 5000 x's make the round-tripped text much longer than a short line.
            string text = "line one\nline two " + new string('x', 5000);
            Assert.True(M.WriteBufferToFile(Native.Text(path), Native.Text(text)));
            sbyte* buffer = M.ImportFileAsBuffer(Native.Text(path));
            Assert.Equal(text, M.ManagedText(buffer));
            M.free(buffer);
            File.Delete(path);
            // Once the file is deleted, importing it gives null.
            Assert.True(M.ImportFileAsBuffer(Native.Text(path)) == null);
            // The folders under the deleted file's path do not exist, so the write returns false.
            Assert.False(M.WriteBufferToFile(Native.Text(Path.Combine(path, "no", "such", "folder")), Native.Text(text)));
        }
    }
}
