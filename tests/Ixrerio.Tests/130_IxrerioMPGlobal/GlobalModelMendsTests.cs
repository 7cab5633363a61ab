using System;
using System.IO;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Shared.Data;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Models of Ixrerio.MP.Global over a SQLite product database (profile 00): the cash settlement rates control
    /// and the device settings' help file stamps.
    /// </summary>
    public class GlobalModelMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "GlobalModelMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void A_rate_edited_on_a_project_without_rates_goes_to_the_project_and_not_to_the_profile_defaults()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "globalmends95");
            var projectRates = new CashSettlementRatesDoc();
            // As 142's MideViaPercentsDlgModel makes it for an editable project: edits go straight to its rates.
            var model = new CashSettlementControlModel(state, projectRates, false, "ON", true);

            model.HVCRate = 12.5;

            CashSettlementRateDoc rate;
            Assert.True(projectRates.GetByProvinceCode("ON", out rate));
            Assert.Equal(12.5, rate.HVCRate);
            Assert.Equal(0, state.ProfileProjDefaults.MideViaRates.Count);
        }

        [Fact]
        public void A_help_file_stamp_that_is_stored_is_read_back()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "globalmends95");
            IXm8State savedGlobal = GlobalXm8StateWrapper.Xm8State;
            // As the login leaves it: the device settings take their state from the global wrapper.
            GlobalXm8StateWrapper.Xm8State = state;
            DeviceSettings settings = DeviceSettings.Instance;
            IXm8State savedSettings = settings.Xm8State;
            try
            {
                // The singleton may have been made by an earlier test on its own database.
                settings.Xm8State = state;
                settings.SetHelpFileTimestamp(HelpFileDocs.Main, "en-us", 637000000000000000);

                Assert.Equal(637000000000000000, settings.GetHelpFileTimestamp(HelpFileDocs.Main, "en-us"));
            }
            finally
            {
                settings.Xm8State = savedSettings;
                GlobalXm8StateWrapper.Xm8State = savedGlobal;
            }
        }
    }
}
