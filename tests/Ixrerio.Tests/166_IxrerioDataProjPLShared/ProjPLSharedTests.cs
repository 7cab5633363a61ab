/*
 * Three checks on shared estimate data: a sales-tax item list survives saving to XML bytes and
 * loading into a new instance, UnitsDoc finds its default and hours units, and CategoryInfo works
 * as a dictionary and set key by Code.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.ProjPLShared;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjPLSharedTests
    {
        [Fact]
        public void SalesTaxItemListsReadBackFromTheirXmlThroughTheInterface()
        {
            ISalesTaxItemListsDocShared lists = new SalesTaxItemListsDocShared();
            // CreateItem makes an item without adding it; the Add below puts it in the list.
            var food = lists.CreateItem();
            food.Name = "FOOD";
            food.Contents = "FRZ,REF";
            lists.Items.Add(food);
            byte[] xml;
            Assert.True(((SalesTaxItemListsDocShared)lists).Save(out xml, false));

            var copy = new SalesTaxItemListsDocShared();
            Assert.True(copy.Load(xml, false));
            ISalesTaxItemListsDocShared read = copy;
            Assert.Equal("FOOD", read.Items.Single().Name);
            Assert.Equal("FRZ,REF", read.Items.Single().Contents);
        }

        [Fact]
        public void DefaultAndHoursUnitsComeFromTheUnitTagsOrElseFromTheUnitNames()
        {
            var tagged = new UnitsDoc();
            tagged.Add(new UnitDoc { Name = "LF", Tags = new List<TagNameAndValue>() });
            tagged.Add(new UnitDoc { Name = "PC", Tags = new List<TagNameAndValue> { new TagNameAndValue { Name = "EA" } } });
            tagged.Add(new UnitDoc { Name = "HRS", Tags = new List<TagNameAndValue> { new TagNameAndValue { Name = "UNIT_HR" } } });
            // Tags decide: the unit tagged EA is the default and the one tagged UNIT_HR is the
            // hours unit, whatever their own names.
            Assert.Equal("PC", tagged.GetDefaultUnit());
            Assert.Equal("HRS", tagged.GetHoursUnit());

            var plain = new UnitsDoc();
            plain.Add(new UnitDoc { Name = "SF" });
            // With no tags, the names EA and HR come back even though no unit has either name.
            Assert.Equal("EA", plain.GetDefaultUnit());
            Assert.Equal("HR", plain.GetHoursUnit());
        }

        /// <summary>As the labor minimums: selectors are stored under one category's info and looked up with
        /// another info built for the same code.</summary>
        [Fact]
        public void ACategoryInfoFindsTheEntryStoredUnderAnotherInfoWithTheSameCode()
        {
            var selectors = new Dictionary<CategoryInfo, string> { { new CategoryInfo { Code = "DRY", Desc = "Drywall" }, "1/2" } };
            var sameCode = new CategoryInfo { Code = "DRY", DisplayCode = "DRY" };

            // The stored key has a Desc and the lookup key a DisplayCode; the shared Code is
            // enough for a match.
            Assert.True(selectors.ContainsKey(sameCode));
            // Two infos with the same Code count as one set member.
            Assert.Single(new HashSet<CategoryInfo> { new CategoryInfo { Code = "PNT" }, new CategoryInfo { Code = "PNT" } });
        }
    }
}
