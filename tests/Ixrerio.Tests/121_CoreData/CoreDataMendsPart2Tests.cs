/*
 * Covers a second batch of Core.Data behaviours. The tests insert timer entries before entries a
 * collection lacks, build comma-terminated code lists and use case-insensitive translation pairs.
 * They also look up zip code ranges and round-trip empty install lists. Further tests check
 * equality and hashing of sketch measures and feature search options, and the department states
 * used by XCMIL updates. Selection wraps one department id in an XCMILDepartmentsDoc for the
 * download test.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Search;
using Core.Data.XactNet;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    public class CoreDataMendsPart2Tests
    {
        [Fact]
        public void InsertBeforeAnUnknownEntryPutsTheNewEntryFirst()
        {
            var days = new TimerDaysDoc();
            days.Add(new TimerDayDoc(TimerDaysDoc.MON));
            // FRI, "Print" and 12:00 are absent from their collections, so each inserted entry is
            // expected at index 0.
            days.Insert(new TimerDayDoc(TimerDaysDoc.SUN), TimerDaysDoc.FRI, true);
            Assert.Equal(TimerDaysDoc.SUN, days[0].Day);

            var operations = new TimerOperationsDoc();
            operations.Add(new TimerOperationDoc("Estimate"));
            operations.Insert(new TimerOperationDoc("Sketch"), "Print", true);
            Assert.Equal("Sketch", operations[0].Operation);

            var times = new TimerStartTimesDoc();
            times.Add(new TimerStartTimeDoc(9, 0));
            times.Insert(new TimerStartTimeDoc(7, 30), 12, 0, true);
            Assert.Equal(7, times[0].Hour);
        }

        [Fact]
        public void CodeListsEndInACommaAndLoseOnlyWholeEntries()
        {
            // Every added code is followed by a comma, so adding A and then B to an empty list
            // gives "A,B,". Removal matches whole entries, so "XA" survives when "A" is removed,
            // and removing from an empty list gives an empty string.
            Assert.Equal("A,B,", Util.AddCodeToList("B", Util.AddCodeToList("A", "")));
            Assert.Equal("XA,", Util.RemoveCodeFromList("A", "XA,A,"));
            Assert.Equal("", Util.RemoveCodeFromList("A", ""));
        }

        [Fact]
        public void IgnoreCaseTranslationsAreFoundWhateverTheCaseOfTheLookup()
        {
            // Constructed with true, the pair ignores case in both directions, so upper-case
            // lookups find entries added in mixed case.
            var pair = new TranslationStringPair(true);
            pair.Add("Wall", "Mur");
            Assert.Equal("Mur", pair.RealToDisplay("WALL"));
            Assert.Equal("Wall", pair.DisplayToReal("MUR"));
        }

        [Fact]
        public void ZipCodeBelowTheFirstRangeIsNotFound()
        {
            // The only range starts at 200000000 and is keyed by that start zip; 10001 lies below
            // it, so the lookup is expected to return false.
            var record = new XEZipCodeRecord { StartZip = "200000000", EndZip = "299999999", Country = "US" };
            var data = new XEZipCodeData(new List<Tuple<string, XEZipCodeRecord>> { Tuple.Create(record.StartZip, record) });
            XEZipCodeRecord found;
            Assert.False(data.FindZipCodeRecord(CountryType.USA, "10001", out found));
        }

        [Fact]
        public void EmptyInstallListsDeserializeToEmptyLists()
        {
            Assert.Empty(SelectionList.Deserialize(SelectionList.Serialize(new SelectionList())));
            Assert.Empty(ProductList.Deserialize(ProductList.Serialize(new ProductList())));
        }

        [Fact]
        public void EqualOptionsAreFoundInAHashSet()
        {
            // Two default measures must compare equal and hash alike for the set to find the
            // second one.
            var measures = new HashSet<SketchMeasureData> { new SketchMeasureData() };
            Assert.Contains(new SketchMeasureData(), measures);

            // These options differ only in BeginPriceRange, yet they compare equal and one is
            // found in a set holding the other, so the price range takes no part in equality or
            // hashing.
            var first = new FeatureSearchOptions { SearchString = "drywall", BeginPriceRange = 1m };
            var second = new FeatureSearchOptions { SearchString = "drywall", BeginPriceRange = 5m };
            Assert.Equal(first, second);
            Assert.Contains(second, new HashSet<FeatureSearchOptions> { first });
        }

        [Fact]
        public void FractionalMeasureSurvivesAStringRoundTrip()
        {
            // The values include 12.5 and 0.5, so ToString must keep the fractions for FromString
            // to rebuild an equal measure.
            var measure = new SketchMeasureData(1, 12.5, 0, 144, 0.5, 0.5);
            var copy = new SketchMeasureData();
            Assert.True(copy.FromString(measure.ToString()));
            Assert.Equal(measure, copy);
        }

        [Fact]
        public void CompleteDepartmentStaysComplete()
        {
            var department = new XCMILUpdateDepartmentDoc { State = XCMILUpdateDepartmentDoc.DepartmentUpdateState.Complete };
            // Complete has no later state, so NextState returns Complete again.
            Assert.Equal(XCMILUpdateDepartmentDoc.DepartmentUpdateState.Complete, department.NextState());
        }

        [Fact]
        public void AppendingASelectionDuringADownloadKeepsTheActiveDepartment()
        {
            var update = new XCMILUpdateDepartmentsDoc();
            update.Add(new XCMILUpdateDepartmentDoc("H", "Hierarchy", false, true, true, 0, "", ""));
            update.Add(new XCMILUpdateDepartmentDoc("A", "Alpha", false, false, false, 0, "", ""));
            update.Add(new XCMILUpdateDepartmentDoc("B", "Beta", false, false, false, 0, "", ""));

            // Preparing with A selected makes A the department MoveToNextDepartment hands out
            // first, and A is then the active department.
            Assert.True(update.PrepareForDownload(Selection("A")));
            XCMILUpdateDepartmentDoc next;
            Assert.True(update.MoveToNextDepartment(out next));
            Assert.Equal("A", next.ID);

            // A second prepare that adds B while A is downloading must leave A active rather than
            // restarting the sequence.
            update.PrepareForDownload(Selection("B"));
            XCMILUpdateDepartmentDoc active;
            Assert.True(update.GetActiveDepartment(out active));
            Assert.Equal("A", active.ID);
        }

        /// <summary>
        /// Builds a departments doc with one department whose id and name are both the given id.
        /// </summary>
        private static XCMILDepartmentsDoc Selection(string id)
        {
            var departments = new XCMILDepartmentsDoc();
            departments.Add(new XCMILDepartmentDoc(id, id, false, true, false, 0));
            return departments;
        }
    }
}
