/*
 * Tests converting scaled XML documents to bytes and back. MakeRoom builds a head element with
 * string, int, double, decimal, bool and ID-list attributes plus one child element, so the
 * round-trip test can check that each value reads back equal, including XML special characters in
 * the name. Bytes() is checked to give the same buffer as the converter, starting with an XML
 * header. The list converters keep null placeholders at their positions. The last test shows
 * ID-list comparison ignores order.
 */
using System.Text;
using Core.Sys;
using Core.Sys.ScaledXML;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Sys.ScaledXML's SysXMLConvert and DocumentExtensions: a scaled XML document goes to a
    /// byte buffer and back with its values, and what cannot be converted comes back as null.
    /// </summary>
    public class ScaledXMLConvertTests
    {
        /// <summary>
        /// Tags are looked up by name through XMLTagStrings.GetTag; the element name read back
        /// after the round trip is the same string, SCALEDXML_ROOM.
        /// </summary>
        static readonly XMLTag TAG_ROOM   = XMLTagStrings.GetTag("SCALEDXML_ROOM");
        static readonly XMLTag TAG_WALL   = XMLTagStrings.GetTag("SCALEDXML_WALL");
        static readonly XMLTag ATTR_NAME  = XMLTagStrings.GetTag("name");
        static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("count");
        static readonly XMLTag ATTR_AREA  = XMLTagStrings.GetTag("area");
        static readonly XMLTag ATTR_PRICE = XMLTagStrings.GetTag("price");
        static readonly XMLTag ATTR_OPEN  = XMLTagStrings.GetTag("open");
        static readonly XMLTag ATTR_IDS   = XMLTagStrings.GetTag("ids");

        static Document MakeRoom()
        {
            var doc = new Document();
            Element room = doc.CreateElement(TAG_ROOM);
            doc.HeadElement = room;
            // The value holds <, & and double quotes, which must survive being written as XML text
            // and read back.
            room.WriteAttribute(ATTR_NAME, "Kitchen <north> & \"east\"");
            room.WriteAttribute(ATTR_COUNT, -42);
            room.WriteAttribute(ATTR_AREA, 12.375);
            room.WriteAttribute(ATTR_PRICE, 1234.56m);
            room.WriteAttribute(ATTR_OPEN, true);
            // IDs 3 and 17 are read back as an IDRefList in that order.
            var ids = new IDRefList();
            ids.Add(3);
            ids.Add(17);
            room.WriteAttribute(ATTR_IDS, ids);
            Element wall = doc.CreateElement(TAG_WALL);
            wall.WriteAttribute(ATTR_AREA, 0.5);
            room.AppendChild(wall);
            return doc;
        }

        [Fact]
        public void DocumentConvertedToBytesAndBackKeepsItsValues()
        {
            byte[] bytes = SysXMLConvert.ConvertScaledXmlDocumentToByteArray(MakeRoom());
            Document read = SysXMLConvert.ConvertScaledXmlDocumentFromByteArray<Document>(bytes);

            Assert.NotNull(read);
            Element room = read.HeadElement;
            Assert.Equal("SCALEDXML_ROOM", room.Name);
            Assert.Equal("Kitchen <north> & \"east\"", room.GetStringAttribute(ATTR_NAME));
            Assert.Equal(-42, room.GetIntAttribute(ATTR_COUNT));
            Assert.Equal(12.375, room.GetDoubleAttribute(ATTR_AREA));
            Assert.Equal(1234.56m, room.GetDecimalAttribute(ATTR_PRICE));
            Assert.True(room.GetBoolAttribute(ATTR_OPEN));
            IDRefList ids = room.GetIDRefListAttribute(ATTR_IDS);
            Assert.Equal(new[] { 3, 17 }, ids);
            Assert.Equal(0.5, room.GetFirstChildByTag(TAG_WALL).GetDoubleAttribute(ATTR_AREA));
        }

        [Fact]
        public void BytesExtensionWritesTheDocumentWithItsHeader()
        {
            Document doc = MakeRoom();
            byte[] bytes = doc.Bytes();

            Assert.StartsWith("<?xml", Encoding.UTF8.GetString(bytes));
            Assert.Equal(SysXMLConvert.ConvertScaledXmlDocumentToByteArray(doc), bytes);
            var read = new Document();
            Assert.True(read.ReadFromBuffer(bytes));
            Assert.Equal(-42, read.HeadElement.GetIntAttribute(ATTR_COUNT));
        }

        [Fact]
        public void WhatCannotBeConvertedGivesNullInItsPlace()
        {
            Assert.Null(SysXMLConvert.ConvertScaledXmlDocumentToByteArray(null));
            // A Document with no head element converts to null, as a null document does; on the
            // reading side, null and whitespace-only bytes give null.
            Assert.Null(SysXMLConvert.ConvertScaledXmlDocumentToByteArray(new Document()));
            Assert.Null(SysXMLConvert.ConvertScaledXmlDocumentFromByteArray<Document>(null));
            Assert.Null(SysXMLConvert.ConvertScaledXmlDocumentFromByteArray<Document>(Encoding.UTF8.GetBytes("   ")));

            // The null in the middle gives a null buffer at index 1 while all three positions are
            // kept; converting back keeps the null at the same index.
            var buffers = SysXMLConvert.ConvertScaledXmlDocumentsToByteArrays(new[] { MakeRoom(), null, MakeRoom() });
            Assert.Equal(3, buffers.Count);
            Assert.Null(buffers[1]);
            var docs = SysXMLConvert.ConvertScaledXmlDocumentsFromByteArrays<Document>(buffers);
            Assert.Equal(3, docs.Count);
            Assert.Null(docs[1]);
            Assert.Equal(12.375, docs[2].HeadElement.GetDoubleAttribute(ATTR_AREA));
        }

        [Fact]
        public void IdListWithARepeatedIdDiffersFromOneWithTwoIds()
        {
            var twice = new IDRefList();
            // Reset fills the list from the array, here with the ID 1 twice.
            twice.Reset(new[] { 1, 1 });
            var both = new IDRefList { 1, 2 };

            Assert.False(twice.Compare(both));
            Assert.False(both.Compare(twice));
            // Order does not matter: {1, 2} compares equal to {2, 1}, but {1, 1} does not match
            // {1, 2} in either direction.
            Assert.True(both.Compare(new IDRefList { 2, 1 }));
        }
    }
}
