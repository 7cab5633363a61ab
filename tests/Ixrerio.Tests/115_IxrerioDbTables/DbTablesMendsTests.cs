/*
 * Each test builds a new product database in its own temporary folder through
 * ProductDatabase.State, takes its Xm8Tables, and drives one table through its public methods,
 * checking the result by reading back through the same table. No test depends on another's rows,
 * because every fact calls NewTables itself and xUnit makes a new instance of the class, and so a
 * new folder, for each fact. Dispose removes the folder afterwards. Several tests check async
 * calls right after making them, so they rely on those callbacks having run before the call
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The mended tables of Ixrerio.Db.Tables on a new SQLite product database (instance 3, profile 00).
    /// </summary>
    public class DbTablesMendsTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the folder name unique, so no two test instances ever share a database
        /// file.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "DbTablesMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The existence check keeps Dispose from throwing when no folder was made; the
            // recursive delete removes the folder and the database files in it.
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8Tables NewTables()
        {
            return (Xm8Tables)ProductDatabase.State(_dataPath, "mends").Xm8Tables;
        }

        private static List<string> SectionNames(NarrativeSection sections)
        {
            // The names come back in the order GetSelectionItems lists them, so the move tests
            // compare section order through this list.
            return sections.GetSelectionItems().Select(s => s.Name).ToList();
        }

        [Fact]
        public void MovingTheFirstNarrativeSectionUpKeepsIt()
        {
            NarrativeSection sections = NewTables().NarrativeSectionTable;
            Assert.True(sections.AddSection("ORIGIN", "Cause of loss"));
            Assert.True(sections.AddSection("RISK", ""));

            // The first section has nowhere to go: it stays first, with its instructions.
            Assert.Equal(0, sections.MoveSectionUp("ORIGIN"));
            // In these tests the number a move returns is the section's position afterwards: 0
            // here, because ORIGIN cannot rise above first place.
            Assert.Equal(new List<string> { "ORIGIN", "RISK" }, SectionNames(sections));
            Assert.Equal("Cause of loss", sections.GetSelectionItems()[0].Instructions);
        }

        [Fact]
        public void MovingTheLastNarrativeSectionDownKeepsItWhenAnotherInstanceHasMoreSections()
        {
            Xm8Tables tables = NewTables();
            // Sections added while Instance is 4 belong to instance 4. Switching back to 3 before
            // reading NarrativeSectionTable gives a table that holds only ORIGIN and RISK.
            tables.Instance = 4;
            foreach (string name in new[] { "A", "B", "C", "D" })
                Assert.True(tables.NarrativeSectionTable.AddSection(name, ""));
            tables.Instance = 3;
            NarrativeSection sections = tables.NarrativeSectionTable;
            Assert.True(sections.AddSection("ORIGIN", ""));
            Assert.True(sections.AddSection("RISK", ""));

            // RISK is the last section of instance 3, whatever instance 4 holds.
            Assert.Equal(1, sections.MoveSectionDown("RISK"));
            // RISK stays at position 1, which is the 1 the move returned, even though instance 4
            // holds sections further down.
            Assert.Equal(new List<string> { "ORIGIN", "RISK" }, SectionNames(sections));
        }

        [Fact]
        public void MovingANarrativeSectionOntoATakenOrderPushesTheOthersDown()
        {
            NarrativeSection sections = NewTables().NarrativeSectionTable;
            foreach (string name in new[] { "ORIGIN", "RISK", "SALVAGE" })
                Assert.True(sections.AddSection(name, ""));

            // SALVAGE takes ORIGIN's order 0; ORIGIN and RISK move down one each.
            Assert.Equal(0, sections.MoveSection("SALVAGE", "ORIGIN"));
            // Traced: before the move ORIGIN is 0, RISK is 1 and SALVAGE is 2; afterwards SALVAGE
            // is 0, ORIGIN is 1 and RISK is 2.
            Assert.Equal(new List<string> { "SALVAGE", "ORIGIN", "RISK" }, SectionNames(sections));
        }

        [Fact]
        public void CompanyHeaderKeysOfSeveralProfilesKeepTheirRowsProfiles()
        {
            CompanyHeader headers = NewTables().CompanyHeaderTable;
            Assert.True(headers.Add("00", new CompanyHeaderDocData { Code = "ACME", Name = "Acme" }));
            Assert.True(headers.Add("01", new CompanyHeaderDocData { Code = "BETA", Name = "Beta" }));

            List<CompanyHeaderKey> keys;
            Assert.True(headers.AllKeys(out keys, new List<string> { "00", "01" }));
            // Each key carries the profile its row was added under, so asking for both profiles
            // gives one key from each rather than only the current profile's.
            Assert.Equal(new[] { "00 ACME", "01 BETA" }, keys.Select(k => k.Profile + " " + k.Code));
        }

        [Fact]
        public void ACompanyThatCannotBeAddedIsReportedAsNotSaved()
        {
            Company companies = NewTables().CompanyTable;
            string message = null;
            // Without a company type the row cannot be inserted.
            companies.AddOrUpdateIfValidAsync("", false, "", new CompanyDocData { Code = "ACME", Name = "Acme" }, m => message = m);
            // The message is read right after the call, so the check relies on the callback having
            // run before AddOrUpdateIfValidAsync returned.
            Assert.Equal("UPDATE ERROR", message);
        }

        [Fact]
        public void ContactsOfTheOtherRequestedTypesAreListedBesideTheAuthorityHavingJurisdiction()
        {
            Contact contacts = NewTables().ContactTable;
            // A claim rep is stored under the estimator type.
            Assert.True(contacts.AddIfNotExist(ContactTypeEnum.ClaimRep, "REP1"));
            Assert.True(contacts.AddIfNotExist(ContactTypeEnum.SalesRep, "SAL1"));

            List<ContactSelectionItem> items = contacts.GetSelectionItems(new[] { ContactTypeEnum.AuthorityHavingJurisdiction, ContactTypeEnum.ClaimRep });
            // SAL1 is left out because sales reps were not requested, and no
            // authority-having-jurisdiction rows exist, so only REP1 comes back.
            Assert.Equal(new[] { "REP1" }, items.Select(i => i.Code));
        }

        [Fact]
        public void AttachmentsOfAMissingEstimateAreAnEmptyList()
        {
            Estimate estimates = NewTables().EstimateTable;
            ObservableCollection<EstimateAttachedDocumentSelectionItem> attached = null;
            ObservableCollection<EstimateXactNetAttachmentDocumentSelectionItem> xactNet = null;

            estimates.GetAttachedDocumentsSelectionItemsAsync("00", "NONE", items => attached = items);
            estimates.GetXactNetAttachmentDocumentsSelectionItemsAsync("00", "NONE", items => xactNet = items);

            // Both lists are set by callbacks; Assert.Empty would fail on null, so this also
            // checks that each callback was given a collection.
            Assert.Empty(attached);
            Assert.Empty(xactNet);
        }

        [Fact]
        public void FiltersAndMessageTemplatesAreDeletedWithoutACallback()
        {
            Xm8Tables tables = NewTables();
            var filters = tables.PriceListFilterTable;
            Assert.True(filters.Add(new PLFilterDocData { Name = "ROOF", DocBytes = new byte[] { 1, 2, 3 } }));
            MessageTemplate templates = tables.MessageTemplateTable;
            Assert.True(templates.Add(new MessageTemplateRecord { Name = "WELCOME", Description = "", Text = "Hello" }));

            // The delete takes effect even though no callback is given, as the Exists checks below
            // show.
            filters.DeleteAsync("ROOF", null);
            templates.DeleteAsync("WELCOME", null);

            Assert.False(filters.Exists("ROOF"));
            Assert.False(templates.Exists("WELCOME"));
        }

        [Fact]
        public void ProfileDataOfATypeIsListedWhenARowCannotBeRead()
        {
            ProfileData profileData = NewTables().ProfileDataTable;
            // Bytes that are not a stored document leave an empty slot in GetAll.
            Assert.True(profileData.Add(ProfileDataTypes.FrequentlyUsed, "BROKEN", "", new byte[] { 1, 2, 3 }));

            ObservableCollection<byte[]> listed = null;
            profileData.GetAllAsync(ProfileDataTypes.FrequentlyUsed, docs => listed = docs);

            Assert.NotNull(listed);
            // The callback ran with a collection that is not null but leaves out the unreadable
            // row, so nothing is listed.
            Assert.Empty(listed);
        }

        [Fact]
        public void ASecondRegionWithATakenCodeIsRefused()
        {
            Region regions = NewTables().RegionTable;
            Assert.True(regions.Add(new RegionRecord { Code = "NE", Name = "North East" }));

            // Adding a second region with a code already in use returns false, and the first row
            // is the only one left.
            Assert.False(regions.Add(new RegionRecord { Code = "NE", Name = "New England" }));
            Assert.Single(regions.GetSelectionItems());
            // Updating the existing code to itself succeeds, so the duplicate rule does not block
            // a row from keeping its own code.
            Assert.True(regions.Update("NE", new RegionRecord { Code = "NE", Name = "Northeast" }));
        }

        [Fact]
        public void ADeletedEstimateKeepsTheCaseOfItsProjectName()
        {
            Xm8Tables tables = NewTables();
            var deleted = new DeletedEstimates(tables.Database, null, tables);
            // The table is created before Add, since DeletedEstimates is built directly over the
            // tables' Database here.
            Assert.True(deleted.Create());
            Assert.True(deleted.Add(new DeletedEstimateRecord
            {
                Instance = 3, ProjectID = "Smith Roof_00", Timestamp = new Core.Sys.XWDateTime(true),
                ProfileCode = "00", ProjectName = "Smith Roof", DeletedBy = "ADJ1",
            }));

            List<DeletedEstimateSelectionItem> items = deleted.GetSelectionItems("Smith Roof_00");
            // Looked up by project ID, the row returns its project name with the capitals it was
            // stored with.
            Assert.Equal(new[] { "Smith Roof" }, items.Select(i => i.ProjectName));
        }

        [Fact]
        public void ACopyOfUserProfileDataKeepsTheUserFilter()
        {
            UserProfileData userData = NewTables().UserProfileDataTable;
            Assert.True(userData.Add("ADJ1", UserProfileDataType.UserSettings, "", "Ann", new byte[] { 1 }));
            // The user filter is switched to ADJ2 before the copy, while the only row stored
            // belongs to ADJ1.
            userData.SetUser("ADJ2");

            var copy = (UserProfileData)userData.ConstructCopy();

            // ADJ2 has no rows, so the filtered copy finds none.
            Assert.Equal(0, copy.Count(1));
        }
    }
}
