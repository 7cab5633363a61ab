/*
 * Exercises the XML document classes. Tag names become XMLTag values through the registry.
 * Elements made by a Document get attributes by tag, and Write produces UTF-8 bytes that
 * ReadFromBuffer parses back. The tests cover characters that need escaping, one tag per name,
 * doubles, hex character references, editor text above code 255, and buffers with no element.
 */
using System.Text;
using Core.Sys;
using Core.Sys.ScaledXML;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Sys's XML documents: tag names become XMLTag numbers through XMLTagStrings, elements
    /// carry attributes under them, and a document is written and read back as XML text.
    /// </summary>
    public class CoreSysDocumentTests
    {
        [Fact]
        public void DocumentWrittenAndReadBackKeepsElementsAndAttributes()
        {
            XMLTag estimate = XMLTagStrings.GetTag("ESTIMATE");
            XMLTag line = XMLTagStrings.GetTag("LINE");
            XMLTag name = XMLTagStrings.GetTag("name");
            XMLTag note = XMLTagStrings.GetTag("note");

            var doc = new Document();
            Element head = doc.CreateElement(estimate);
            // CreateElement only makes the element; the test attaches the head through HeadElement
            // and the child through AppendChild.
            doc.HeadElement = head;
            head.SetAttributeValue(name, "Kitchen");
            Element child = doc.CreateElement(line);
            // The value holds &, ', " and < >, so the round trip checks that each is escaped on
            // Write and restored on read.
            child.SetAttributeValue(note, "Tom & Jerry's \"<wall>\"");
            head.AppendChild(child);

            doc.Write(out byte[] bytes, false, false);
            string xml = Encoding.UTF8.GetString(bytes);
            // Only the head's opening tag is checked as text; the rest is checked after reading
            // back.
            Assert.Contains("<ESTIMATE name=\"Kitchen\">", xml);

            var read = new Document();
            Assert.True(read.ReadFromBuffer(bytes));
            Assert.Equal("ESTIMATE", read.HeadElement.Name);
            Assert.Equal("Kitchen", read.HeadElement.GetAttributeValue(name));
            Element readChild = read.HeadElement.GetFirstChildByTag(line);
            Assert.NotNull(readChild);
            Assert.Equal("Tom & Jerry's \"<wall>\"", readChild.GetAttributeValue(note));
            // note was set on the child only, so the head returns null for it.
            Assert.Null(read.HeadElement.GetAttributeValue(note));
        }

        [Fact]
        public void TagRegistryHandsOutOneNumberPerName()
        {
            XMLTag first = XMLTagStrings.GetTag("CoreSysTestTag");
            // Looking a name up by its UTF-8 bytes gives the same tag as looking it up by string.
            Assert.Equal(first, XMLTagStrings.GetTag(Encoding.UTF8.GetBytes("CoreSysTestTag")));
            Assert.NotEqual(first, XMLTagStrings.GetTag("CoreSysTestTag2"));
            Assert.Equal("CoreSysTestTag", XMLTagStrings.GetTagName(first));
            // External file tags are named with the prefix extFile_ before the given name.
            Assert.Equal("extFile_photo", XMLTagStrings.GetTagName(XMLTagStrings.GetExternalFileTag("photo")));
        }

        [Fact]
        public void AttributeWithSeventeenFractionDigitsIsReadAsDouble()
        {
            XMLTag qty = XMLTagStrings.GetTag("qty");
            var doc = new Document();
            Element head = doc.CreateElement(XMLTagStrings.GetTag("LINE"));
            head.SetAttributeValue(qty, "0.12345678901234567");

            // Seventeen fractional digits are more than a double keeps, so the comparison allows
            // for 15 decimal places.
            Assert.Equal(0.12345678901234567, head.GetDoubleAttribute(qty), 15);
        }

        [Fact]
        public void HexCharacterReferenceIsReadAsItsCharacter()
        {
            var doc = new Document();
            // &#x41; is A and &#xa; a line feed, so the attribute reads aA, a newline, then b.
            Assert.True(doc.ReadFromBuffer(Encoding.UTF8.GetBytes("<LINE note=\"a&#x41;&#xa;b\"/>")));
            Assert.Equal("aA\nb", doc.HeadElement.GetAttributeValue(XMLTagStrings.GetTag("note")));
        }

        [Fact]
        public void NewDocumentIsWrittenAsEmptyText()
        {
            Assert.Equal("", new Document().ToString(false));
        }

        [Fact]
        public void EditorTextAboveCode255IsReadBackAsWritten()
        {
            XMLTag note = XMLTagStrings.GetTag("note");
            var doc = new Document();
            Element head = doc.CreateElement(XMLTagStrings.GetTag("LINE"));
            // The euro sign is above code 255 and sits next to a tab and the Latin-1 é, so the
            // write and read pair must keep all three.
            head.WriteEditorTextAttribute(note, "50\u20ac\tcaf\u00e9");

            Assert.Equal("50\u20ac\tcaf\u00e9", head.GetEditorTextAttribute(note));
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("   ", false)]
        [InlineData("<?xml version=\"1.0\"", false)]
        public void BufferWithoutElementsGivesNoHead(string text, bool accepted)
        {
            var doc = new Document();
            // An empty buffer is accepted, while blanks or an unfinished XML declaration are
            // refused; in no case is a head element set.
            Assert.Equal(accepted, doc.ReadFromBuffer(Encoding.UTF8.GetBytes(text)));
            Assert.Null(doc.HeadElement);
        }
    }
}
