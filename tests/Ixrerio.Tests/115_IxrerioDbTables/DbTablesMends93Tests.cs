using System;
using System.Collections.ObjectModel;
using System.IO;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Further mended tables of Ixrerio.Db.Tables on a new SQLite product database (instance 3, profile 00).
    /// </summary>
    public class DbTablesMends93Tests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "DbTablesMends93Tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8Tables NewTables()
        {
            Xm8Tables tables = ProductDatabase.Create(_dataPath, "mends93").Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            return tables;
        }

        [Fact]
        public void FiltersAndMessageTemplatesAreDeletedWithoutACallback()
        {
            Xm8Tables tables = NewTables();
            var filters = tables.PriceListFilterTable;
            Assert.True(filters.Add(new PLFilterDocData { Name = "ROOF", DocBytes = new byte[] { 1, 2, 3 } }));
            MessageTemplate templates = tables.MessageTemplateTable;
            Assert.True(templates.Add(new MessageTemplateRecord { Name = "WELCOME", Description = "", Text = "Hello" }));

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
            Assert.Empty(listed);
        }

        [Fact]
        public void ASecondRegionWithATakenCodeIsRefused()
        {
            Region regions = NewTables().RegionTable;
            Assert.True(regions.Add(new RegionRecord { Code = "NE", Name = "North East" }));

            Assert.False(regions.Add(new RegionRecord { Code = "NE", Name = "New England" }));
            Assert.Single(regions.GetSelectionItems());
            Assert.True(regions.Update("NE", new RegionRecord { Code = "NE", Name = "Northeast" }));
        }

        [Fact]
        public void ACopyOfUserProfileDataKeepsTheUserFilter()
        {
            UserProfileData userData = NewTables().UserProfileDataTable;
            Assert.True(userData.Add("ADJ1", UserProfileDataType.UserSettings, "", "Ann", new byte[] { 1 }));
            userData.SetUser("ADJ2");

            var copy = (UserProfileData)userData.ConstructCopy();

            // ADJ2 has no rows, so the filtered copy finds none.
            Assert.Equal(0, copy.Count(1));
        }
    }
}
