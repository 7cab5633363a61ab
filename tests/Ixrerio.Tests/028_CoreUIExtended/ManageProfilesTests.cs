using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.Interface.ITables;
using Xceed.Grid;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The profile version manager (028's ManageProfiles, a Windows Forms dialog on the Xceed.Grid stand-in) over a
    /// SQLite product database, as the program's start runs it (089 ProfileVersionManager.AskWhichVersionsToUse from
    /// Xact.ReconcileProfiles: no UI forced, confirm only, OK only).
    /// </summary>
    public class ManageProfilesTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ManageProfilesTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A profile installed in the running version and in one before it, allowed in both, not yet live in
        /// either.</summary>
        private Xm8State NewState()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "manageprofiles");
            ISharedTables shared = state.CoreTables.Shared;

            string current = VersionData.CurrentVersionStoredValue;
            bool historical;
            string currentActual = VersionData.StoredVersionToActual(current, out historical);
            string olderActual = VersionData.FormatVersionActualValue("0", "999");
            string older = VersionData.FormatVersionStoredValue("0", "999", historical);

            // The profile's name comes from the instance's profile list, which names only LordeVex and Other profiles; the
            // version manager takes the shared profiles of Jalterel.
            Assert.True(state.CoreTables.Profile.Add(new ProfileRecord { ID = 101, Application = ApplicationEnum.LordeVex, Code = "XM", Name = "Profile XM", Folder = "XM" }));
            Assert.True(shared.SharedProfile.AddOrUpdate(null, new SharedProfileRecord { ID = 101, Application = ApplicationEnum.Jalterel, Code = "XM", Folder = "XM" }));
            foreach (var version in new[] { older, current })
                Assert.True(shared.InstalledProfile.Add(new InstalledProfileRecord { ID = 101, Version = version, ExpirationDate = new XWDateTime(true).AddDays(30) }));
            foreach (var actual in new[] { olderActual, currentActual })
                Assert.True(shared.ProfileVersions.Add(new ProfileVersionsRecord { ID = 101, Version = actual, ExpirationDate = new XWDateTime(true).AddDays(30) }));
            // As an install of profiles ends: the cached profile lookups are built again.
            state.CoreTables.Profile.ResetCache();
            return state;
        }

        [Fact]
        public void AtStartTheDialogTakesTheNewestInstalledVersionAndGoesAsFarAsTheLicenceRefusalOfItsSave()
        {
            Xm8State state = NewState();

            using (var dialog = new ManageProfiles())
            {
                bool needUserInput;
                DialogResult result;
                // With no choice left to the user it answers OK at once and saves the chosen versions: the saved document
                // is compressed, which the Xceed licence check refuses (it stays in force).
                var refusal = Record.Exception(() => dialog.Initialize(state, null, false, out needUserInput, out result, true, true));
                Assert.IsType<System.ComponentModel.LicenseException>(refusal);
                Assert.Contains("Xceed.Compression", refusal.Message);

                // The grid's one row: the profile and the version it moves to, the newest of the two allowed, which its
                // drop-down lists.
                var grid = (GridControl)dialog.Controls.Find("_gridPanel", true)[0].Controls[0];
                Assert.Equal(1, grid.DataRows.Count);
                var cells = grid.DataRows[0].Cells;
                Assert.Equal("Profile XM", cells[grid.Columns["_colProfile"].Index].Value);
                var moveTo = cells[grid.Columns["_colMoveToVersion"].Index];
                var versions = ((Xceed.Grid.Editors.ComboBoxEditor)moveTo.CellEditorManager).Items.Cast<Xceed.Editors.ComboBoxItem>()
                    .Select(i => (string)i.Values[0]).ToList();
                Assert.Equal(2, versions.Count);
                Assert.Equal(versions.Max(), moveTo.Value);
                Assert.False(grid.DataRows[0].ReadOnly);
            }
        }
    }
}
