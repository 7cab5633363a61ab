using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Ixrerio.Db.Inspection;
using Xunit;

namespace Ixrerio.Tests
{
    public class InspectionRulesDatabaseManagerTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "insp-" + Guid.NewGuid().ToString("N") + ".db");
        private readonly InspectionRulesDatabaseManager _manager;

        public InspectionRulesDatabaseManagerTests()
        {
            // The manager creates all five tables on the new file; the rows are then written
            // as a rules profile would hold them.
            _manager = new InspectionRulesDatabaseManager(new InspectionTableFactory(_path));
            using (var db = new SQLiteConnection("Data Source=" + _path))
            {
                db.Open();
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText =
                        "INSERT INTO Mvp VALUES ('R1', 7, 'Rule one', 0, 0);" +
                        "INSERT INTO Rule VALUES ('R1', 0, 'desc', 1, 0);" +
                        "INSERT INTO Profile VALUES ('R1', 'P1', 0, 1, 0, 0, 0, 0, 1, 1);" +
                        "INSERT INTO Overrides VALUES ('R1', 'P1', 0, '');" +
                        "INSERT INTO Fema VALUES ('R1', 'P1', 0, 1, 0, 0);" +
                        "INSERT INTO Mvp VALUES ('R2', 8, 'Rule two', 0, 0);" +
                        "INSERT INTO Profile VALUES ('R2', 'P1', 1, 1, 1, 1, 1, 1, 1, 1);";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { File.Delete(_path); } catch (IOException) { }
        }

        [Theory]
        [InlineData(InspSettingsEnum.Print, true)]
        [InlineData(InspSettingsEnum.StandAlone, true)]
        [InlineData(InspSettingsEnum.Settlement, false)]
        [InlineData(InspSettingsEnum.FemaPreliminary, true)]
        [InlineData(InspSettingsEnum.FemaDocFlood, false)]
        [InlineData(InspSettingsEnum.Manual, false)]
        public void ShouldRun_FollowsTheStoredFlagForTheLaunchMode(InspSettingsEnum mode, bool expected)
        {
            Assert.Equal(expected, _manager.ShouldRun("R1", "P1", mode));
            Assert.Equal(expected, _manager.ShouldRun(7, "P1", mode));
        }

        [Fact]
        public void ShouldRun_IsFalseForUnknownRuleOrProfileOrRuleMissingFromATable()
        {
            Assert.False(_manager.ShouldRun("nope", "P1", InspSettingsEnum.Print));
            Assert.False(_manager.ShouldRun("R1", "other", InspSettingsEnum.Print));
            // R2 has every flag set but no Rule/Overrides/Fema rows.
            Assert.False(_manager.ShouldRun("R2", "P1", InspSettingsEnum.Print));
        }

        [Fact]
        public void ShouldRun_ThrowsForAnUnlistedMode()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => _manager.ShouldRun("R1", "P1", (InspSettingsEnum)999));
        }

        [Fact]
        public void GetApplicableRules_LoadsOnlyCompleteRulesOfTheProfile()
        {
            var rules = _manager.GetApplicableRules("P1", true).ToList();
            Assert.Equal(new[] { "R1" }, rules.Select(r => r.RuleId));
            Assert.True(_manager.HasRunAutoRules("P1", false));
        }
    }
}
