/*
 * Checks an item field map loaded from XML through its interface. The replacement cost source
 * header is picked by locale, an unknown field name gives null, and CopyTo copies each entry with
 * all its translations into another map.
 */
using System.Linq;
using System.Text;
using Core.Data.SollaTro;
using Jalterel.Core.Project.Extensions.SollaTro;
using Jalterel.Core.Project.SollaTro;
using Xunit;

namespace Ixrerio.Tests
{
    public class SollaTroInterfacesTests
    {
        private const string FieldMapXml =
            "<ITEM_FIELD_MAP>" +
            "<ITEM_FIELD_MAP_ENTRY fieldName=\"Replacement Cost Source\"><localizedCDataString>" +
            "<cdataStringTranslation lcid=\"en-us\" value=\"Bought at\"/>" +
            "<cdataStringTranslation lcid=\"fr-fr\" value=\"Acheté chez\"/>" +
            "</localizedCDataString></ITEM_FIELD_MAP_ENTRY>" +
            "</ITEM_FIELD_MAP>";

        private static ItemFieldMapDoc Load(string xml)
        {
            var doc = new ItemFieldMapDoc();
            Assert.True(doc.Load(Encoding.UTF8.GetBytes(xml), false));
            return doc;
        }

        [Fact]
        public void FieldMapReadFromXml_GivesTheHeaderOfTheLocaleThroughTheInterface()
        {
            IItemFieldMapDoc map = Load(FieldMapXml);

            // fr-FR finds the entry's fr-fr translation, so the locale match ignores case here;
            // the second argument is null.
            Assert.Equal("Acheté chez", map.GetReplacementCostSourceHeader("fr-FR", null));
            Assert.Null(map.GetChildByFieldName("Original Cost"));
        }

        [Fact]
        public void CopyTo_AddsCopiesOfTheEntriesToAnotherMap()
        {
            IItemFieldMapDoc source = Load(FieldMapXml);
            var dest = new ItemFieldMapDoc();

            source.CopyTo(dest);

            var entry = Assert.Single(dest.Items.ToList());
            Assert.Equal("Replacement Cost Source", entry.FieldName);
            Assert.Equal(new[] { "en-us", "fr-fr" }, entry.MappedValue.Items.Select(t => t.LCID));
            // Reading through the destination's interface shows the copied entry gives its first
            // translation's value.
            Assert.Equal("Bought at", ((IItemFieldMapDoc)dest).GetChildByFieldName("Replacement Cost Source").Items[0].Value);
        }
    }
}
