/*
 * Exercises several data documents. Cash settlement rates are saved to XML and loaded back through
 * their interface. A holiday is defined by a weekday position within a month. Flood category
 * defaults are matched by category and selector. Last-used print options are round-tripped, and
 * upload report profiles are combined with a default entry. Save and Load take a byte array and a
 * false flag, and return success as a bool.
 */
using System.Linq;
using System.Text;
using Ixrerio.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions;
using Xunit;

namespace Ixrerio.Tests
{
    public class IxrerioDataDocTests
    {
        [Fact]
        public void CashSettlementRatesReadBackFromTheirXmlThroughTheInterface()
        {
            ICashSettlementRatesDoc rates = new CashSettlementRatesDoc();
            var ontario = rates.CreateItem();
            ontario.ProvinceCode = "ON";
            ontario.ExcludingSpecialtyTradesPercent = 12.5;
            ontario.PlumbingRate = 0.25;
            rates.Items.Add(ontario);
            var quebec = rates.CreateItem();
            quebec.ProvinceCode = "QC";
            quebec.HVCRate = 0.5;
            rates.Items.Add(quebec);
            byte[] xml;
            // Save exists only on the concrete class, hence the cast back. The bytes are kept so
            // they can be compared with a second save.
            Assert.True(((CashSettlementRatesDoc)rates).Save(out xml, false));

            var copy = new CashSettlementRatesDoc();
            Assert.True(copy.Load(xml, false));
            ICashSettlementRatesDoc read = copy;
            Assert.Equal(new[] { "ON", "QC" }, read.Items.Select(r => r.ProvinceCode));
            Assert.Equal(12.5, read.Items[0].ExcludingSpecialtyTradesPercent);
            Assert.Equal(0.25, read.Items[0].PlumbingRate);
            ICashSettlementRateDoc found;
            Assert.True(read.GetByProvinceCode("QC", out found));
            Assert.Equal(0.5, found.HVCRate);
            byte[] again;
            Assert.True(copy.Save(out again, false));
            // Saving the loaded copy must give the same text as the first save, so Load followed
            // by Save drops nothing and reorders nothing.
            Assert.Equal(Encoding.UTF8.GetString(xml), Encoding.UTF8.GetString(again));
        }

        [Fact]
        public void AFourthSaturdayOnTheLastDayOfFebruaryIsAHoliday()
        {
            var holiday = new HolidayDoc { IsMonthAndDay = false, Month = 2, DayType = DayType.Saturday, DayPosition = DayPosition.Fourth };

            // The Saturdays of February 2026 fall on the 7th, 14th, 21st and 28th. The 28th is
            // therefore the fourth Saturday, and the 21st is only the third, so the position
            // decides and not the weekday alone.
            Assert.True(holiday.IsHoliday(new System.DateTime(2026, 2, 28)));
            Assert.False(holiday.IsHoliday(new System.DateTime(2026, 2, 21)));
        }

        [Fact]
        public void FloodCategoryDefaultMatchesItsSelectorByPrefixOnlyWhenAskedTo()
        {
            var defaults = new FemaFloodCatDefaultsDoc();
            defaults.Add(new FemaFloodCatDefaultDoc { Cat = "WTR", Sel = "EXT", SelStartsWith = true, NonOPDefault = true });
            defaults.Add(new FemaFloodCatDefaultDoc { Cat = "DRY", Sel = "EXT", NonOPDefault = true });

            // With SelStartsWith set, the selector EXTR matches the stored EXT as a prefix. The
            // DRY entry lacks that flag and needs the exact selector. Only NonOPDefault is set, so
            // the non-recoverable query is false for the same pair.
            Assert.True(defaults.DoesCatHaveSpecificFemaFloodOPDefaults("WTR", "EXTR"));
            Assert.False(defaults.DoesCatHaveSpecificFemaFloodOPDefaults("DRY", "EXTR"));
            Assert.True(defaults.DoesCatHaveSpecificFemaFloodOPDefaults("DRY", "EXT"));
            Assert.False(defaults.DoesCatHaveSpecificFemaFloodNonRecoverableDefaults("WTR", "EXTR"));
        }

        [Fact]
        public void LastUsedPrintOptionsAreKeptWithTheirUncheckedSections()
        {
            var chosen = new PrintOptionSettings { ReportName = "Estimate", PTIncludeLINotes = true };
            chosen.Add(new PrintOptionSelection { Desc = "Recap By Room" });
            var lastUsed = new LastUsedDoc { PrintOpts = chosen };
            byte[] xml;
            Assert.True(lastUsed.Save(out xml, false));

            var copy = new LastUsedDoc();
            Assert.True(copy.Load(xml, false));
            Assert.True(copy.HasPrintSettings);
            IPrintOptionSettings read = copy.PrintOpts;
            Assert.Equal("Estimate", read.ReportName);
            Assert.True(read.PTIncludeLINotes);
            Assert.False(read.PTIncludeSystemNotes);
            // Only Recap By Room was added to the chosen settings, and it comes back as the single
            // unchecked section. PTIncludeSystemNotes was never set and reads false.
            Assert.Equal(new[] { "Recap By Room" }, read.GetUncheckedRptSections());
        }

        [Fact]
        public void AProfilesReportIsAddedWhenTheDefaultEntryHasNone()
        {
            var uploads = new UploadsDoc();
            uploads.Add(new UploadReportsDoc { Profile = "default" });
            var profile = new UploadReportsDoc { Profile = "AB" };
            profile.Add(new UploadReportDoc { Name = "Final", ReportType = UploadReportsDoc.REPORT_TYPE_FINAL_DRAFT, FormatType = UploadReportFormat.PDF });
            uploads.Add(profile);

            // The default entry holds no reports, yet the result for profile AB runs the final
            // draft as PDF, so AB's own report is included.
            UploadReportsDoc merged = uploads.Get(Core.Data.CompanyTypeEnum.Unknown, "AB", false);
            Assert.True(merged.RunEstFinalDraft(UploadReportFormat.PDF));
        }
    }
}
