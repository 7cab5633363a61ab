using System;
using Core.Analytics.Windows;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi.Windows;
using BuildProductEnum = Core.Data.BuildProductEnum;
using Urls = Core.Busi.Urls;
namespace Ixrerio.MP.ControlCenter.Model
{
    /// <summary>
    /// Abstracted logic for the Extended Help About window
    /// </summary>
    public class AboutModel : IModel
    {
        #region Members

        /// <summary>
        /// Taken from the core state in the constructor and used only by the two async getters, so
        /// those getters depend on the constructor having stored it.
        /// </summary>
        private ICoreTables _coreTables;

        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of the <see cref="AboutModel"/> class.
        /// </summary>
        /// <param name="coreState">State information</param>
        /// <param name="xactNetAddress">The provided XactNet Endpoint Address</param>
        public AboutModel([NotNull] ICoreState coreState, [NotNull] string xactNetAddress)
        {
            _coreTables = coreState.CoreTables;
            this.State = coreState;
            this.Title = RS.ABOUT_DIALOG_ABOUT + " " + ApplicationData.GetApplicationForDisplay();

            // No other code sets ShowLicensesAndPatents, so for any other application it keeps its
            // default of false.
            if (ApplicationData.Application == ApplicationEnum.Jalterel)
                this.ShowLicensesAndPatents = true;

            this.ShowProductKey = coreState.IsAvailable(AvailableEnum.ShowProductKeyInAbout);

            this.XactNetAddress = xactNetAddress;
            this.CopyrightText = RS.COPYRIGHT_FOR_ABOUT(BuildNo.ResourceBuildInfo.CopyrightYears);

            // The URL is filled in asynchronously, so FendanexURL can still be null while the
            // dialog first displays.
            Urls.GetUrlAsync(UrlEnum.FendaNexSol, UrlPrefixEnum.None, coreState, url => this.FendanexURL = url);

            this.Version = ProfileVersionData.GetNewFullVersionText(coreState, true);
            this.FrameworkVersion = NetFrameworkVersion.FrameworkVersion();

            if (BuildType.Product == BuildProductEnum.IXRERIO_UK)
            {
                this.FendanexAddr1 = "2nd Floor, Example House";
                this.FendanexAddr2 = "10 Sample Street";
                this.FendanexAddr3 = "Sampletown";
                this.FendanexAddr4 = "AB1 2CD";
                this.FendanexAddr5 = "United Kingdom";
            }
            else
            {
                this.FendanexAddr1 = "100 Example Avenue";
                this.FendanexAddr2 = "Sample City, ST 00000";
                this.FendanexAddr3 = "USA";
                this.FendanexAddr4 = string.Empty;
                this.FendanexAddr5 = string.Empty;
            }

            // These flags are worked out only here, after the address lines are set, and their
            // setters are private, so they cannot drift out of step. For example, a non-UK build
            // has an empty FendanexAddr4, so ShowAddr4 is false.
            this.ShowAddr4 = (!string.IsNullOrEmpty(this.FendanexAddr4));
            this.ShowAddr5 = (!string.IsNullOrEmpty(this.FendanexAddr5));

            this.SuiteDataPath = Paths.DataPath;
        }

        #endregion

        #region Internal Interface
        /// <summary>
        /// Retrieves the Product Key from the INI file
        /// </summary>
        /// <param name="onComplete">Action to invoke when the Product Key has been retrieved</param>
        internal void GetProductKeyAsync([NotNull] Action<string> onComplete)
        {
            // The raw key is passed through FormatCDKey before it reaches onComplete, so callers
            // only ever receive the formatted form.
            IniFileRecord.GetCDKeyAsync(_coreTables,
                                        key => SysAction.RunAction(onComplete, IniFileRecord.FormatCDKey(key)));
        }

        /// <summary>
        /// Retrieves the Serial Number from the INI file
        /// </summary>
        /// <param name="onComplete">Action to invoke when the Serial Number has been retrieved</param>
        internal void GetSerialNumberAsync([NotNull] Action<string> onComplete)
        {
            // If the read fails, the callback gets string.Empty rather than the returned serial
            // number. The last two callback values are ignored.
            IniFileRecord.GetSerialNumberAsync(_coreTables,
                                               (success, serialNumber, _, __) => SysAction.RunAction(onComplete, success ? serialNumber : string.Empty));
        }
        #endregion

        #region Private
        internal ICoreState State { get; set; }

        [CanBeNull]
        internal string CopyrightText { get; private set; }

        /// <summary>
        /// Nothing in this class assigns ProductKey or SerialNumber; they hold whatever callers
        /// store after the async getters finish.
        /// </summary>
        [CanBeNull]
        internal string ProductKey { get; set; }

        [CanBeNull]
        internal string SerialNumber { get; set; }

        internal bool ShowLicensesAndPatents { get; private set; }

        internal bool ShowProductKey { get; private set; }

        internal bool ShowAddr4 { get; private set; }

        internal bool ShowAddr5 { get; private set; }

        /// <summary>
        /// Worked out on every read, so it is false whenever SuiteDataPath is null or empty.
        /// </summary>
        internal bool ShowSuiteDataPath => !string.IsNullOrEmpty(this.SuiteDataPath);

        /// <summary>
        /// False when the constructor was given an empty address.
        /// </summary>
        internal bool ShowXactNetAddress => !string.IsNullOrEmpty(this.XactNetAddress);

        [CanBeNull]
        internal string SuiteDataPath { get; private set; }

        [CanBeNull]
        internal string Title { get; private set; }

        [CanBeNull]
        internal string Version { get; private set; }

        [CanBeNull]
        internal string FrameworkVersion { get; private set; }

        [CanBeNull]
        internal string XactNetAddress { get; private set; }

        /// <summary>
        /// Stays null until the URL callback started in the constructor has run.
        /// </summary>
        [CanBeNull]
        internal string FendanexURL { get; private set; }

        [CanBeNull]
        internal string FendanexAddr1 { get; private set; }

        [CanBeNull]
        internal string FendanexAddr2 { get; private set; }

        [CanBeNull]
        internal string FendanexAddr3 { get; private set; }

        [CanBeNull]
        internal string FendanexAddr4 { get; private set; }

        [CanBeNull]
        internal string FendanexAddr5 { get; private set; }

        #endregion
    }
}
