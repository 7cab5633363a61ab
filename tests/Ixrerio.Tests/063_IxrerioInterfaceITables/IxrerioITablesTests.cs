/*
 * Unit checks on three ITables types, run without a database: macro filtering by label categories,
 * the text form of a custom form record's company types, and GroupCodeFilter's copy constructor.
 */
using System.Collections.Generic;
using Core.Data;
using GroupingType = Jalterel.Core.Project.GroupingType;
using Ixrerio.Interface.ITables;
using Xunit;
using CompanyTypeEnum = Jalterel.Core.Project.CompanyTypeEnum;

namespace Ixrerio.Tests
{
    public class IxrerioITablesTests
    {
        [Fact]
        public void MacroFilterAllLeavesOutSystemFactUsageMacros()
        {
            var uncategorized = new MacroSelectionItem { Categories = LabelFilters.None };
            var system = new MacroSelectionItem { Categories = LabelFilters.FactUsageSystem };
            var labor = new MacroSelectionItem { Categories = LabelFilters.Labor };

            // All admits an uncategorized macro but rejects the system fact-usage one, so All does
            // not match every category.
            Assert.True(uncategorized.IsInFilter(LabelFilters.All));
            Assert.False(system.IsInFilter(LabelFilters.All));
            Assert.True(labor.IsInFilter(LabelFilters.Labor));
            Assert.False(labor.IsInFilter(LabelFilters.Materials));
        }

        [Fact]
        public void CustomFormCompanyTypesRoundTripThroughTheirStoredText()
        {
            var rec = new CustomFormRecord();
            // The stored text is a comma-bounded list; reading it back gives exactly the text that
            // was set.
            rec.SetCompanyTypesText(",32,68,");

            Assert.True(rec.CompanyTypes.Contains(CompanyTypeEnum.Allied));
            Assert.True(rec.CompanyTypes.Contains(CompanyTypeEnum.JalvoRa));
            Assert.Equal(",32,68,", rec.GetCompanyTypesText());
        }

        [Fact]
        public void GroupCodeFilterCopyKeepsInstanceProfileAndOwnLists()
        {
            var peer = new GroupCodeFilter(7, 42L, true, "PROF", new List<string> { "A" }, new List<GroupingType> { GroupingType.Kitchen });
            var copy = new GroupCodeFilter(peer);
            // Adding to the original after copying leaves the copy's Codes at A alone, so the copy
            // holds its own list.
            peer.Codes.Add("B");

            Assert.Equal(7, copy.Instance);
            Assert.Equal(42L, copy.Xid);
            Assert.True(copy.InstanceOrXid);
            Assert.Equal("PROF", copy.Profile);
            Assert.Equal(new List<string> { "A" }, copy.Codes);
            Assert.Equal(new List<GroupingType> { GroupingType.Kitchen }, copy.Types);
        }
    }
}
