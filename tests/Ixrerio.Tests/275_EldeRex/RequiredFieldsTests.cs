using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using EldeRex.AndroidShared;
using EldeRex.Required;
using Ixrerio.Busi;
using Shared.Data;
using Shared.Project;
using Xunit;
using static Ixrerio.Busi.ProjMasterInspectDataNew;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The required page's fields (275's RequiredViewManagerHelper, which RequiredViewManager asks for them): the project
    /// the app makes is inspected through the app's inspection model, over the profile's inspection settings in the
    /// program's state, and the required-field rules the profile turns on come back under the section that shows them.
    /// </summary>
    public class RequiredFieldsTests : IDisposable
    {
        readonly string _dataPath = Path.Combine(Path.GetTempPath(), "RequiredFieldsTests-" + Guid.NewGuid().ToString("N"));
        readonly Ixrerio.Interface.ITables.IXm8State _savedState = GlobalXm8StateWrapper.Xm8State;
        readonly ApplicationEnum _savedApplication = ApplicationData.Application;
        readonly string _savedComputerName = ApplicationData.ComputerName;
        readonly Shared.Interfaces.IPreferenceFactory _savedPreferences = Shared.Managers.FactoryManager.PreferenceFactory;
        readonly Func<string, string, object> _savedModules = Sketch.Interface.Hook.GetModuleExtension;

        public void Dispose()
        {
            ModelManager.RemoveCurrentProject();
            GlobalXm8StateWrapper.Xm8State = _savedState;
            Shared.Managers.FactoryManager.PreferenceFactory = _savedPreferences;
            Sketch.Interface.Hook.GetModuleExtension = _savedModules;
            string reason;
            ApplicationData.SetApplicationInfo(_savedApplication, _savedComputerName, out reason);
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A required-field rule of the profile's inspection settings, run (or not) when the project is completed.</summary>
        static InspectionRuleDoc Rule(string name, int id, bool runOnComplete)
            => new InspectionRuleDoc(name, id, false, true, false, runOnComplete, false, false, false, false, false, false, 0, false);

        /// <summary>The app's new project over a new product database, whose profile's inspection settings hold the rules.</summary>
        ProjectModel NewProject(params InspectionRuleDoc[] rules)
        {
            string reason;
            // As the app's start-up (281's DatabaseInitializer) names the application.
            ApplicationData.SetApplicationInfo(ApplicationEnum.XactMobile, "IOS_DEVICE", out reason);
            var state = ProductDatabase.State(_dataPath, "required");
            GlobalXm8StateWrapper.Xm8State = state;
            Shared.Managers.FactoryManager.PreferenceFactory = new PreferenceFactory();
            var settings = new InspectionSettingsDoc();
            foreach (var rule in rules)
                settings.Add(rule);
            state.InspectionSettings = settings;
            // The sketch engine itself (other tests hand the hook a blank module).
            Sketch.Interface.Hook.GetModuleExtension = null;
            ModelManager.RemoveCurrentProject();
            ProjectModel project = ModelManager.CurrentProjectModel;
            Assert.True(project.CreateEstimate("00"));
            return project;
        }

        [Fact]
        public async Task TheRulesTheProfileTurnsOnAreListedUnderTheirSectionsFilledOrNot()
        {
            ProjectModel project = NewProject(
                Rule(INSPECT_ADM_FIRST_NAME, 2005, true),
                Rule(INSPECT_ADM_ESTIMATOR, 2021, true),
                Rule(INSPECT_ADM_DATE_OF_LOSS, 2004, false));

            Dictionary<RequiredInfoSections, List<string>> required = await new RequiredViewManagerHelper(project).GetRequiredFieldsDictionary();

            // The insured's first name is required by the profile although a project that is no field estimate or
            // assignment passes its check: it is listed, and it is no missing field.
            Assert.Equal(new[] { INSPECT_ADM_FIRST_NAME }, required[RequiredInfoSections.AddressDamageCauseFlood]);
            Assert.DoesNotContain(project.Inspection.RequiredFields, field => field.Field == RequiredField.ADM_FIRST_NAME);
            // The estimator stands in the personnel section of the required page and of the personnel page.
            Assert.Equal(new[] { INSPECT_ADM_ESTIMATOR }, required[RequiredInfoSections.PersonnelInformation]);
            Assert.Equal(new[] { INSPECT_ADM_ESTIMATOR }, required[RequiredInfoSections.Personnel]);
            // The date of loss is not run when the project is completed: the profile does not require it.
            Assert.Empty(required[RequiredInfoSections.DatesOfLoss]);
            Assert.Empty(required[RequiredInfoSections.ClaimNumber]);
        }

        [Fact]
        public async Task AFieldMissingFromThePageStaysListedWhenTheProjectIsInspectedAgain()
        {
            ProjectModel project = NewProject(Rule(INSPECT_ADM_EMAIL, 2007, true));
            ((Ixrerio.Data.Contact.ContactBaseDoc)project.EstimateData.Client).ContactMethods.Email.Address = "no address";
            // No page of the screen shows the insured's e-mail here, so the inspection lists it as a missing row.
            var manager = new RequiredViewManager(new List<EldeRex.AndroidShared.ViewManagers.IStateViewManager>(), new RequiredViewManagerHelper(project));
            var inspected = new System.Threading.SemaphoreSlim(0);
            manager.InspectionCompleted = valid => inspected.Release();
            manager.Init();
            for (var start = DateTime.Now; manager.States == null && DateTime.Now - start < TimeSpan.FromSeconds(30);)
                await Task.Delay(50);

            foreach (var run in new[] { 1, 2 })
            {
                manager.InspectEstimate();
                Assert.True(await inspected.WaitAsync(TimeSpan.FromSeconds(30)));
                Assert.Contains(manager.States, row => row.Id == "Missing_" + RequiredField.ADM_EMAIL);
            }
        }
    }
}
