using System;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.DataTransfer.Services;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Model.Preferences.System;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences.System;
using Xunit;
using GlobalNewProjectModel = Ixrerio.MP.Global.Model.NewProjectModel;
using GlobalNewProjectPresenter = Ixrerio.MP.Global.Presenter.NewProjectPresenter;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 041's preference pages and models (and the new-project dialog of 130 that shares a mend):
    /// each case drives the page model or presenter as the preferences dialog, the missing-wall dialog or the estimate
    /// manager makes it.
    /// </summary>
    public class ProjPreferenceModelMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ProjPreferenceModelMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Ixrerio.Interface.ITables.Xm8State State() => ProductDatabase.State(_dataPath, "projprefmends");

        /// <summary>An estimate on the product state (its translator names the dialogs' rooms) with one room.</summary>
        private EstData Estimate(string projCode, string roomCode)
        {
            var ed = new EstData(State());
            ed.Info.ProjCode = projCode;
            Assert.True(ed.AttachGroup(ed.RootGroup, new GroupingDoc { Code = roomCode, Desc = roomCode, ID = ed.GetNextAvailGrpID(true) }));
            return ed;
        }

        [Fact]
        public void ChangingOnlyTheRetainedPasswordsIsSavedWithTheSecuritySettings()
        {
            // As PreferenceDialogPresenter.DoShowSystemSecurityPage makes the security set-up page.
            var master = new SecurityMasterDoc { GraceLogins = 3, NumOfOldPasswords = 5 };
            var flags = new PreferenceChanges.SystemSecurityChangeFlags();
            var page = new SystemSecuritySetupPresenter(new SystemSecuritySetupModel(false, master, null, flags, State()));

            // The user lowers the retained passwords to 3 (the grace logins happen to be 3 too).
            page.PassRetain = 3;

            // The dialog's save writes the security master document only when its flags say it changed.
            Assert.True(PreferenceChanges.SecurityMasterDocModified(flags));
            Assert.Equal(3, master.NumOfOldPasswords);
        }

        [Fact]
        public void SwitchingToProfileDefinedStatementsKeepsTheDefaultStatements()
        {
            // As PreferenceDialogPresenter makes the opening/closing statements page of the system settings.
            var defaults = new ProjDefaultsDoc { ModelOpeningStatement = "WELCOME", IsProfileDefinedStatement = false };
            var flags = new PreferenceChanges.StatementPrefChangeFlags();
            var page = new StatementsPresenter(new StatementsModel(false, true, defaults, State(), "00", flags));

            page.UseProfileDefinedStatements = true;
            Assert.Equal("WELCOME", defaults.ModelOpeningStatement);
            Assert.Equal("WELCOME", page.OpeningStatement);

            page.UseProfileDefinedStatements = false;
            Assert.Equal("WELCOME", defaults.ModelOpeningStatement);
            Assert.False(flags.ModelOpeningStatementChanged);
        }

        private InspectionRule BestPractices3(string relatedString, PreferenceChanges.InspectionRuleSettingsChangeFlags flags)
        {
            // The inspection rules page (PreferenceDialogPresenter's RcInspectionSettings) over settings holding the rule.
            var state = State();
            var doc = new InspectionRuleDoc(InspectionRule.INSPECT_BEST_PRACTICES_3, 3, false, false, false, false, false, false,
                                            false, false, false, false, 3, false);
            Assert.True(doc.SetStringSetting(state.CompanyType, state.ProfileCode, InspSettingsEnum.RuleRelatedString, relatedString));
            var settings = new InspectionSettingsDoc();
            settings.Add(doc);
            var page = new SystemProfileInspectionRulesModel(false, state, settings, flags);
            return page.InspectionRules.Single(r => r.UpperRuleName == InspectionRule.INSPECT_BEST_PRACTICES_3);
        }

        [Fact]
        public void AddingAndRemovingACategoryCodeKeepsTheOtherCodesAndTheRulesPrefixAndIsSaved()
        {
            var flags = new PreferenceChanges.InspectionRuleSettingsChangeFlags();
            InspectionRule rule = BestPractices3("PLM[MN]#DRY,PLM", flags);

            // The rule's add button with a code picked from the price list's categories.
            rule.CatAddCommand.Execute("ELE");
            Assert.Equal(new[] { "DRY", "ELE", "PLM" }, rule.SelectedOptions.OrderBy(c => c, StringComparer.Ordinal));
            string[] stored = rule.RuleRelatedString.Split('#');
            Assert.Equal("PLM[MN]", stored[0]);
            Assert.Equal(new[] { "DRY", "ELE", "PLM" }, stored[1].Split(',').OrderBy(c => c, StringComparer.Ordinal));
            Assert.True(flags.InspectionRuleSettingsChanged);

            // The remove button on one of the codes.
            rule.CatRemoveCommand.Execute("DRY");
            stored = rule.RuleRelatedString.Split('#');
            Assert.Equal("PLM[MN]", stored[0]);
            Assert.Equal(new[] { "ELE", "PLM" }, stored[1].Split(',').OrderBy(c => c, StringComparer.Ordinal));
        }

        /// <summary>
        /// The missing-wall dialog as MissingWallsSLPresenter's Add makes it for a wall of subroom 2 (10 ft high) of a
        /// room whose subrooms 0 and 1 are 7 and 9 ft high; a new wall opens into subroom 0 at first.
        /// </summary>
        private MissingWallPresenter NewWallOfSubroom2()
        {
            EstData ed = Estimate("MW", "LIVING");
            var dim = new DimDoc();
            foreach (double height in new[] { 7.0, 9.0, 10.0 })
            {
                dim.Add(null, new DimSubroomDoc());
                dim[dim.Count - 1].DimVarsIXVIVAN.PutHH(height);
                dim[dim.Count - 1].DimVarsIXVIVAN.PutLL(12);
            }
            var model = new MissingWallModel(ed, EstimateBuilder.Room(ed, "LIVING").ID, dim, dim[2], false, new DimMissingWallDoc(), -1);
            return new MissingWallPresenter(model);
        }

        private static double SketchUnits(double feet) => SysMath.RoundDoubleToInt(DimUtil.ToSKU(feet, false));

        [Fact]
        public void AMissingWallCanGrowToTheHeightOfATallerRoomItOpensInto()
        {
            // The wall starts at the full height of subroom 0; the user picks subroom 1 (its combo entry 2).
            MissingWallPresenter wall = NewWallOfSubroom2();
            Assert.Equal(SketchUnits(7), wall.Height);
            wall.SelectedIndex = 2;
            wall.OpensIntoSelectionChanged();
            Assert.Equal(SketchUnits(9), wall.HeightMax);

            // A wall lowered below the cap first gets the taller cap too.
            wall = NewWallOfSubroom2();
            wall.Height = SketchUnits(5);
            wall.SelectedIndex = 2;
            wall.OpensIntoSelectionChanged();
            Assert.Equal(SketchUnits(9), wall.HeightMax);
            Assert.Equal(SketchUnits(5), wall.Height);
        }

        [Fact]
        public void DuplicatingAProjectOfAnotherProfileLoadsItAsADuplicate()
        {
            // The user works in the installed profile AB; the source project belongs to the installed profile XM.
            var state = State();
            ProjectListTests.InstallProfile(state.CoreTables, 100, "AB");
            ProjectListTests.InstallProfile(state.CoreTables, 101, "XM");
            // The feature counts other tests made would be saved by the profile change, which the Xceed licence refuses.
            UsageCounts.Current.Clear();
            string reason;
            Assert.True(state.ChangeProfile("AB", out reason), reason);
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("XM", "ALPHA-1", state.UserCode, out existed));

            // As 227's EstimateManager.DuplicateProjectContinuedAsync makes the dialog for the source's code and profile.
            var model = new GlobalNewProjectModel(state, false, false, null);
            var presenter = new GlobalNewProjectPresenter(model, "ALPHA-1", "XM");
            Assert.True(SpinWait.SpinUntil(() => !presenter.IsBusy, TimeSpan.FromSeconds(30)));

            Assert.True(model.IsDuplicate);
            Assert.Equal("ALPHA-1", presenter.Project);
            presenter.CleanUp();
        }

        [Fact]
        public void AFeesNoteOnlyEditMarksTheEstimateChanged()
        {
            // As 142's AddOnsPresenter opens the permits and fees dialog of an estimate that is not a TAM.
            EstData ed = Estimate("FEES", "KITCHEN");
            var dialog = new PermitFeesDlgPresenter(new PermitFeesDlgModel(ed, null, false));
            ed.Changed = false;

            dialog.FeesContainerPresenter.FeesNote = "Permit pending";
            dialog.OkClicked();

            Assert.Equal("Permit pending", ed.Prm.FeesNote);
            Assert.True(ed.Changed);
        }

        [Fact]
        public void ANewRecycleBinFolderOverAnEmptyStoredFolderIsSavedAndOffersTheMove()
        {
            var state = State();
            // The install's local data folder, where the recycle bin settings the dialog loads live.
            if (Core.Data.Paths.GetLocalDataPath() == null) Core.Data.Paths.LocalDataPath = Path.Combine(Path.GetTempPath(), "Ixrerio.Tests-local");
            // A stored recycle bin setting with no folder.
            byte[] xml;
            Assert.True(new RecycleBinDoc { Path = string.Empty, NumDays = 7 }.Save(out xml, false));
            NoteTemplateTests.StoreZipped(state, Core.Interface.ITables.InstanceDataType.RecycleBin, string.Empty, null, xml);
            string folder = Directory.CreateDirectory(Path.Combine(_dataPath, "bin-new")).FullName;

            // As ControlCenterPresenter.PreferencesPresenter makes the dialog, driven as SetupWindowView drives it.
            var localPrefService = new LocalPreferenceService(state);
            var model = new DesktopPreferenceDialogModel(false, localPrefService.LoadAllPreferences, localPrefService.SavePrefDefaults,
                                                         null, state, new JalterelUIDoc());
            var presenter = new DesktopPreferenceDialogPresenter(model);
            string prompt = null;
            presenter.ShowPromptAction += (question, onClosed) => prompt = question;
            presenter.ShowProgressFormAction += m => { };
            presenter.Initialized();
            presenter.OnLoad();

            // The user picks an existing folder for the recycle bin and saves (the presenter's Save: its UI document
            // update stops at the compressor's licence check here, then the model's save).
            presenter.DesktopPreferences.RecycleBinDoc.Path = folder;
            bool saved = false;
            model.SaveData(() => saved = true);

            // The save goes through (the setting is written as the program's compressor allows) and asks whether to
            // move the recycle bin's files to the new folder.
            Assert.True(saved);
            Assert.Equal(Ixrerio.Data.Res.RS.RECYCLE_BIN_MOVE_FILES, prompt);
        }
    }
}
