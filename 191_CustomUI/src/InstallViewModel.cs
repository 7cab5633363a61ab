/*
 * Drives the custom WiX bootstrapper window. It turns engine events (detect, plan, apply,
 * progress, restart, error) into an InstallState and a single visible grid, and turns button
 * actions into plan requests on the model. Detection sets State, and the State setter's Refresh
 * picks install or uninstall mode; for an existing install it also loads the local database state
 * and starts internet checking. Before planning an uninstall it kills helper processes, waits for
 * data migration and runs x.exe to sync and drop data. Install progress blends cache and execute
 * percentages, and a finished install runs x.exe once more before the completed page. Environment
 * config, help contacts and the language list come from Config.dat, found through the installer
 * folder or the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Busi;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Presenter.UI;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using CustomUI.Res;
using Gibraltar.Agent;
using Shared.Data;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Models;
using Shared.Networking;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.PriceListDownload;
using Shared.Util;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Data;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Timer = System.Timers.Timer;
using Result = Core.Sys.Windows.Result;
using BootstrapperResult = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result;
using ErrorEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs;
using RequestState = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.RequestState;

[assembly : CLSCompliant(false)]
namespace CustomUI
{
	/// <summary>
	/// Each bound property raises PropertyChanged by its literal name, so renaming a property means
	/// updating its string and every list that raises it, such as SelectedDot's setter and
	/// SetCurrentViewState.
	/// </summary>
	public class InstallViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Returned by LaunchJalterel when the process can't be started or waited on;
		/// ExitCodeSuccess treats only this value as failure, and
		/// SyncBeforeUninstallResultToInstallResult maps it to 1.
		/// </summary>
		private const int AbortInstallExitCode = -1;

		/// <summary>
		/// Registry root under HKLM shared by GetRegistryValue, which reads the 64-bit view joined
		/// with _regPath, and CheckHistoricalInstalls, which reads the 32-bit view joined with
		/// Versions.
		/// </summary>
		private string RegBase { get { return @"SOFTWARE\Fendanex\"; } }

		private readonly SolidColorBrush _smallCircleHover = new SolidColorBrush(Color.FromArgb(255, 0, 153, 188));
		private readonly SolidColorBrush _smallCircleNormal = new SolidColorBrush(Color.FromRgb(43, 60, 78));

		/// <summary>
		/// Signature of the ShowErrorMessage hook; OnShowErrorMessage calls it on the dispatcher
		/// and hands its Result to the optional onComplete callback.
		/// </summary>
		public delegate Result ErrorFunc(string message, string detail, ErrorMessageBoxButtons buttons, bool shutDown);

		/// <summary>
		/// Raised for passing a message back to the UI classes
		/// </summary>
		public ErrorFunc ShowErrorMessage { get; set; }
		/// <summary>
		/// Optional hooks set by the view; when ShowLinkMessage is null, OnShowLinkMessage falls
		/// back to a plain MessageBox, and HideWindow and ShowWindow are passed to
		/// SysAction.RunAction around the sync wizard.
		/// </summary>
		public Action<string, string, string, string> ShowLinkMessage { get; set; }
		public Action HideWindow { get; set; }
		public Action ShowWindow { get; set; }

		public Action<string, string> ShowMessage { get; set; }

		/// <summary> This value is set on returning from the XiWrapper process
		/// launched with the /sync_before_uninstall argument </summary>
		public int SyncBeforeUninstallResult { get; set; }

		/// <summary>
		/// Subkey appended to RegBase; the Region, Environment and Software values read by
		/// GetRegistryValue live under it, with Software holding the install folder.
		/// </summary>
		private string _regPath = "JalterelDesktop";

		/// <summary>
		/// Resolved once and cached in _installerPath; if the engine has no
		/// WixBundleOriginalSourceFolder variable, the field stays null and the lookup repeats on
		/// the next read.
		/// </summary>
		public string InstallerPath
		{
			//The original install folder is where the WiX boostrapper was cached.
			//The InstallerPath property will be :
			//a) A network file path as the WiX boostrapper is still on a network file server 
			//b) A local file path for example in the user's AppData\Local\Package Cache\<id>\ location. 
			//   We will need to modify this to use the network UNC path so we can load Config.dat.
			get
			{
				if (_installerPath == null)
				{
					if (_model.BootstrapperApplication.Engine.StringVariables.Contains("WixBundleOriginalSourceFolder")
						)
					{
						_installerPath =
								_model.BootstrapperApplication.Engine.StringVariables["WixBundleOriginalSourceFolder"];

						if (!string.IsNullOrEmpty(_installerPath))
						{
							//Is this a local drive path or already using a UNC path
							string installerUNCPath = XiWrapperShared.XiWrapperUtils.GetUNCPath(_installerPath);

							//if the paths are different update the path.
							if (string.Compare(_installerPath, installerUNCPath, StringComparison.InvariantCultureIgnoreCase) != 0)
							{
								// Only replaced when GetUNCPath returns a different string,
								// compared ignoring case, so a path that is already in its UNC
								// form is kept unchanged.
								_installerPath = installerUNCPath;
							}
						}
					}
				}
				return _installerPath;
			}
		}

        /// <summary>
        /// UI-thread dispatcher used by SetFailedInstall, LoadEnvironmentConfig and
        /// OnShowErrorMessage to run their work on that thread.
        /// </summary>
        public Dispatcher Dispatcher
		{
			get
			{
				return _dispatcher;
			}
			set
			{
				_dispatcher = value;
			}
		}

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dispatcher"></param>
		public InstallViewModel(Dispatcher dispatcher)
		{
			// Need some app path for WiX install.  Res Filenames.rc generation will fail without it.
			Paths.SoftwarePath = System.IO.Path.GetTempPath();

			Dispatcher = dispatcher;
			Action = ActionToTake.Unknown;

			// Events
			InstallText = "NOT SET";

			// The timers are static fields, so each new view model replaces them for every
			// instance; the 20-second circle timer advances the feature carousel through
			// ChangeImageOnCircleTimer.
			_circleTimer = new Timer(20000);
			_animationTimer = new Timer(1000);
			// Starting on dot 1 selects the first feature title and description before the view
			// first binds.
			SelectedDot = 1;
			_circleTimer.Elapsed += ChangeImageOnCircleTimer;
			Progress = new RadialProgressPresenter();
		}

		/// <summary>
		/// Queued with BeginInvoke, so the switch to the failed grid and its two texts happens on
		/// the UI thread after the caller has returned.
		/// </summary>
		private void SetFailedInstall(string errorTitle, string errorDesc)
		{
			Dispatcher.BeginInvoke(new Action(() =>
			{
				FailedInstallGridVisibility = true;
				FailedInstallText = errorTitle;
				FailedInstallDescText = errorDesc;
			}));
		}

		/// <summary>
		/// Runs synchronously on the UI thread through Invoke and returns its bool. When the
		/// installer folder exists, the Support copy of Config.dat is tried first and the
		/// registry-located copy is the fallback; when it doesn't, only the registry route is
		/// tried. Help text and the tour link are set only after a successful load, since both read
		/// the loaded environment config.
		/// </summary>
		private bool LoadEnvironmentConfig()
		{
			bool result = Dispatcher.Invoke(new Func<bool>(() =>
			{
				try
				{
					if (Directory.Exists(InstallerPath))
					{
						if ((LoadEnvironmentConfigFromFile() == false) && (LoadEnvironmentConfigFromDatabase() == false))
						{
                            return false;						
						}
					}
					else
					{
						// This will hit in the case we install from Add/Remove Programs
						if (LoadEnvironmentConfigFromDatabase() == false)
						{
                            return false;
						}
					}
				}
				catch (Exception exception)
				{
					// Any exception is shown to the user and reported as a failed load, so
					// LoadData skips PopulateLanguages and returns false.
					MessageBox.Show(exception.Message);
                    return false;
				}

				SetHelpText();
				SetStartTourLink();

				return true;
			}));

			return result;
		}

		/// <summary>
		/// Reads region and environment from Support\firsttime.ini, publishes them as the engine's
		/// Region and Environment string variables, then loads Support\Config.dat for that pair.
		/// Any exception, including one from the ini reads, returns false so LoadEnvironmentConfig
		/// can try the registry route; a missing Support folder also shows a message first.
		/// </summary>
		private bool LoadEnvironmentConfigFromFile()
		{
			try
			{
				string InstallerSupportPath = Path.Combine(InstallerPath, "Support");

				if (!Directory.Exists(InstallerSupportPath))
				{
					MessageBox.Show(RC.GetStr("CORRUPT_INSTALL"));
					return false;
				}

				string firstTimePath = Path.Combine(InstallerSupportPath, "firsttime.ini");

				string region = ApplicationRegion.ApplicationRegionToKey(ApplicationRegion.GetUncachedApplicationRegionFromFirstTimeIniPath(BuildType.Product, firstTimePath));
				string environment = ApplicationEnvironment.ApplicationEnvironmentToString(ApplicationEnvironment.GetUncachedApplicationEnvironmentFromFirstTimeIniPath(firstTimePath));

				_model.BootstrapperApplication.Engine.StringVariables["Region"] = region;
				_model.BootstrapperApplication.Engine.StringVariables["Environment"] = environment;

				string dbPath = Path.Combine(InstallerSupportPath, "Config.dat");
				XiWrapperShared.XiWrapperUtils.LoadConfigFromFile(dbPath, region, environment);
			}
			catch
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Locates Config.dat through three registry values, Region, Environment and the Software
        /// install folder, then loads &lt;Software&gt;\CORE\Config.dat. If any of the three is null
        /// or empty it returns false without loading. The reason output is ignored, and exceptions
        /// from the registry or the load are not caught here but reach LoadEnvironmentConfig's
        /// catch.
        /// </summary>
        private bool LoadEnvironmentConfigFromDatabase()
        {
			string hash;
			string region = GetRegistryValue("Region", out hash);
			string environment = GetRegistryValue("Environment", out hash);
			string installPath = GetRegistryValue("Software", out hash);
			if (!string.IsNullOrEmpty(region) && !string.IsNullOrEmpty(environment) && !string.IsNullOrEmpty(installPath))
            {
				installPath = Path.Combine(installPath, "CORE");
				string dbPath = Path.Combine(installPath, "Config.dat");
                XiWrapperShared.XiWrapperUtils.LoadConfigFromFile(dbPath, region, environment);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills the support phone and e-service link from help setting 0 of the loaded config.
        /// When neither is available it retries once under en-US and then restores the caller's
        /// culture; when en-US is already current and still nothing is found, it picks fixed values
        /// by the Windows geo ID, and every case of that switch shows an e-service link. Example: a
        /// de-DE user with no help entry retries as en-US; if that also finds nothing, the inner
        /// call falls through to the geo-ID switch.
        /// </summary>
        private void SetHelpText()
		{
			var helpSetting = EnvironmentConfigReader.GetHelpSettingDoc(0);

			// Null-conditional reads leave the number null and the phone hidden when no help
			// setting exists.
			CountrySupportNumber = helpSetting?.SupportPhone;
			HelpPhoneNumberVisible = !string.IsNullOrEmpty(CountrySupportNumber);

			//EServiceCenter setting
			EServiceCenterVisible = helpSetting?.EServiceCenter ?? false;
			if (EServiceCenterVisible)
            {
				// The URL is looked up only when the e-service entry is enabled; otherwise
				// _eserviceUrl keeps whatever it held before.
				_eserviceUrl = EnvironmentConfigReader.GetUrlDoc(UrlEnum.EService)?.URL;
			}

			if (!HelpPhoneNumberVisible && !EServiceCenterVisible)
			{
				// Not found; try again using en-US culture to see if we can find it.
				if (Cultures.Current != "en-US")
				{
					CultureInfo cultureInfo = Cultures.CurrentInfo;
					Cultures.CurrentInfo = new CultureInfo("en-US");
					SetHelpText();
					// The recursive call has already set the visibility flags, number and URL;
					// restoring the culture here means the two label texts below are read under
					// the caller's culture.
					Cultures.CurrentInfo = cultureInfo;
				}
				else
				{
                    // We're not going to see a en-US setting with an area code.  We know 3 things on these countries:
                    //
                    // 1) The phone numbers
                    // 2) The url to the service portal
                    // 3) Visiblity
                    switch ((GeoIdentifier)SysRegion.GetGeoID())
                    {
                        case GeoIdentifier.UnitedStates:
                            HelpPhoneNumberVisible = true;
                            CountrySupportNumber = "800-555-0100";
                            _eserviceUrl = "https://www.support.example/en-us/support/overview/";
                            EServiceCenterVisible = true;
                            break;
                        case GeoIdentifier.Canada:
                            HelpPhoneNumberVisible = true;
                            CountrySupportNumber = "800-555-0101";
                            _eserviceUrl = "https://www.support.example/en-ca/support/overview/ ";
                            EServiceCenterVisible = true;
                            break;
                        case GeoIdentifier.Australia:
                        case GeoIdentifier.NewZealand:
                            HelpPhoneNumberVisible = true;
                            CountrySupportNumber = "1300 55 0100";
                            _eserviceUrl = "https://www.support.example/en-au/support/eservice-centre/";
                            EServiceCenterVisible = true;
                            break;
                        case GeoIdentifier.Belgium:
                            HelpPhoneNumberVisible = false;
                            _eserviceUrl = "https://www.support.example/nl-be/service/overzicht/ ";
                            EServiceCenterVisible = true;
                            break;
                        case GeoIdentifier.Ireland:
                            HelpPhoneNumberVisible = false;
                            _eserviceUrl = "https://www.support.example/en-ie/support/overview/ ";
                            EServiceCenterVisible = true;
                            break;
                        case GeoIdentifier.France:
                        case GeoIdentifier.Germany:
                        case GeoIdentifier.UnitedKingdom:
                            HelpPhoneNumberVisible = false;
                            _eserviceUrl = "https://www.support.example/en-gb/support/eservice-centre/";
                            EServiceCenterVisible = true;
                            break;
                        default:
                            HelpPhoneNumberVisible = false;
                            _eserviceUrl = "https://www.support.example/en-us/support/overview/";
                            EServiceCenterVisible = true;
                            break;
                    }
                }
			}
			// Assigned on every path, so the labels follow the culture current when this line
			// runs.
			CountrySupportText = RC.GetStr("SUPPORT");
			EServiceText = RC.GetStr("ESERVICE_LINK");
		}

		private void SetStartTourLink()
		{
			// Falls back to a fixed tour URL when the config has no StartTour entry, so
			// LaunchTourUrl has a value after any successful load.
			_startTourUrl = EnvironmentConfigReader.GetUrlDoc(UrlEnum.StartTour)?.URL ?? "https://media.support.example/tour/0_placeholder";
		}




		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="model"></param>
		/// <param name="dispatcher">The UI thread context</param>
		/// <param name="action"></param>
		public InstallViewModel(BootstrapperApplicationModel model, Dispatcher dispatcher, LaunchAction action)
			: this(dispatcher)
		{
			// Events
			if (action == LaunchAction.Install)
			{
				// Only the Install and Uninstall launch actions map to a definite action;
				// DetectComplete uses Action to choose the state for silent runs.
				Action = ActionToTake.Install;
			}
			else if (action == LaunchAction.Uninstall)
			{
				Action = ActionToTake.Uninstall;
			}
			else
			{
				Action = ActionToTake.Unknown;
			}

			Paths.SoftwarePath = System.IO.Path.GetTempPath();

			_model = model;
			// Setting State runs Refresh, which for Initializing applies the last used language;
			// the engine handlers are attached afterwards by WireUpEventHandlers, and OnShutdown
			// detaches them.
			State = InstallState.Initializing;
			WireUpEventHandlers();
		}

		/// <summary>
		/// Must be called after construction; PopulateLanguages relies on the environment config
		/// loaded first, and a failed load skips it and returns false.
		/// </summary>
		internal bool LoadData()
		{
			if (LoadEnvironmentConfig())
			{
				PopulateLanguages();
				return true;
			}

			return false;
		}

        #endregion

        /// <summary>
        /// When true, many result paths log and shut the dispatcher down instead of showing pages,
        /// restarts are declined without a prompt, and DetectComplete starts the chosen action
        /// itself.
        /// </summary>
        public bool Silent { get; set; }

		/// <summary>
		/// The action to take when the State Reaches Initializing
		/// </summary>
		public ActionToTake Action { get; set; }

		#region Private Member Variables

		private string _message;

		private string _installText;
		private string _installCompleteText;
		private string _installStringText;
		private string _completedText;
		private string _failedInstallText;
		private string _eserviceText;
		private string _eserviceUrl;
		private string _countrySupportText;
		private string _countrySupportNumber;
		private string _failedInstallDescText;
		private string _startTourUrl;
		private CultureInfo _cultureInfo;
		private InstallState _state;
		private int _selectedDot;
		/// <summary>
		/// Latest cache-acquire and execute percentages; each progress handler stores its own value
		/// and averages both, so the bar moves during download as well as during execution.
		/// </summary>
		private int _cacheProgress;
		private int _executeProgress;
		/// <summary>
		/// Static, so shared across instances; StopThePresses disposes and nulls them, after which
		/// StartTimer, LeaveCircle and SetSelectedDot find null and skip them.
		/// </summary>
		private static Timer _circleTimer;
		private static Timer _animationTimer;
		private RadialProgressPresenter _progress;
		private readonly BootstrapperApplicationModel _model;
		private InstallAction _installing;
		private string _installerPath;
		private KeyValuePair<string, string> _selectedLanguage;

		private bool _installEnabled;
		private bool _has32BitInstall;
		private bool _hasBetaInstall;
		private bool _launchJalterelVisible;
		private bool _helpPhoneNumberVisible;
		private bool _eServiceVisible;
		private Dictionary<string, string> _languages;
		private Dispatcher _dispatcher;
		/// <summary>
		/// Every grid visibility getter compares against this one value, so at most one grid
		/// reports visible; it starts on the failed grid.
		/// </summary>
		private XiWrapperShared.InstallViewVisibilityState _currentState = XiWrapperShared.InstallViewVisibilityState.FailedInstallGrid;
		/// <summary>
		/// Set by Cancel when the user confirms a rollback; ApplyComplete shuts the dispatcher down
		/// after a rollback only when it is true.
		/// </summary>
		private bool _closeAfterRollback;

		/// <summary>
		/// Set when a restart prompt is answered Yes; OnShutdown then answers the engine's shutdown
		/// with Restart.
		/// </summary>
		private bool _forceReboot;
		/// <summary>
		/// When non-empty, OnPlanPackageBegin plans every package before the one with this id as
		/// None, then clears the field at that package.
		/// </summary>
		public string AfterForcedRestartPackage = string.Empty;

		/// <summary>
		/// Static and only ever increased, so trickler restarts count across every
		/// WaitForMigrationToFinish call; reaching MaxMigrationFailures ends the wait.
		/// </summary>
		private static int _migrationFailures;
		private const int MaxMigrationFailures = 3;

		// If we go this long without the database changing, kill the trickler process and try again.  This is to avoid file system issues.
		private static readonly TimeSpan MaxSpanWithoutProgress = TimeSpan.FromMinutes(1);
		/// <summary>
		/// Time of the last migration progress or trickler launch; WaitForMigrationToFinish
		/// restarts the trickler once this is more than MaxSpanWithoutProgress old and the count
		/// has not moved.
		/// </summary>
		private static DateTime _lastProgressUpdate;
		#endregion

		#region INotify Members
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the property changed event in order to tell the UI that this object has changed
		/// </summary>
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		#endregion

		#region Visibility bindings
	    /// <summary>
	    /// Equality is by display value only, so choosing another entry with the same native name
	    /// raises no change.
	    /// </summary>
	    public KeyValuePair<string, string> SelectedLanguage
	    {
	        get { return _selectedLanguage; }
	        set
	        {
		        if (_selectedLanguage.Value == value.Value)
		        {
			        return;
		        }
		        _selectedLanguage = value;

		        OnPropertyChanged("SelectedLanguage");
		    }
		}

		public Dictionary<string, string> Languages
		{
			// Created on first read, so PopulateLanguages can Add to it before replacing it
			// through the setter.
			get { return _languages ?? (_languages = new Dictionary<string, string>()); }
            set
			{
			    _languages = value;
			    
				OnPropertyChanged("Languages");
			}
		}

		public RadialProgressPresenter Progress
		{
			get { return _progress; }
			private set
			{
				_progress = value;
				OnPropertyChanged("Progress");
			}
		}

		/// <summary>
		/// Every circle brush and both feature texts derive from this value, so all of them are
		/// re-raised; values outside 1 to 5 leave every circle in the normal colour and both texts
		/// null.
		/// </summary>
		public int SelectedDot
		{
			get { return _selectedDot; }
			set
			{
				_selectedDot = value;
				OnPropertyChanged("SelectedDot");
				OnPropertyChanged("CircleOneBackground");
				OnPropertyChanged("CircleTwoBackground");
				OnPropertyChanged("CircleThreeBackground");
				OnPropertyChanged("CircleFourBackground");
				OnPropertyChanged("CircleFiveBackground");
				OnPropertyChanged("CurrentNewFeaturesText");
				OnPropertyChanged("CurrentNewFeaturesTitle");
			}
		}

		public SolidColorBrush CircleOneBackground
		{
			get { return GetCircleBackground(1); }
		}

		public SolidColorBrush CircleTwoBackground
		{
			get { return GetCircleBackground(2); }
		}

		public SolidColorBrush CircleThreeBackground
		{
			get { return GetCircleBackground(3); }
		}

		public SolidColorBrush CircleFourBackground
		{
			get { return GetCircleBackground(4); }
		}

		public SolidColorBrush CircleFiveBackground
		{
			get { return GetCircleBackground(5); }
		}

		public bool InstallEnabled
		{
			get
			{
				return _installEnabled;
			}
			set
			{
				_installEnabled = value;
				OnPropertyChanged("InstallEnabled");
			}
		}

		/// <summary>
		/// Reassigning the same value, as RefreshLanguage does, re-runs SetTexts and the
		/// launch-button visibility; no PropertyChanged is raised for Installing itself.
		/// </summary>
		public InstallAction Installing
		{
			get { return _installing; }
			set
			{
				_installing = value;
				SetTexts(_installing);

				LaunchJalterelVisible = (value != InstallAction.UNINSTALL);
			}
		}

		public string InstallText
		{
			get { return _installText; }
			set
			{
				_installText = value;

				OnPropertyChanged("InstallText");
			}
		}

		public string InstallCompleteText
		{
			get { return _installCompleteText; }
			set
			{
				_installCompleteText = value;

				OnPropertyChanged("InstallCompleteText");
			}
		}

		public string InstallStringText
		{
			get { return _installStringText; }
			set
			{
				_installStringText = value;

				OnPropertyChanged("InstallStringText");
			}
		}

		/// <summary>
		/// Caps install progress at 90 percent, leaving the rest for ApplyComplete, which sets 100
		/// only after the silent first run of x.exe exits; uninstall uses the full range.
		/// </summary>
		public double InstallPercentageModifier
		{
			get
			{
				return Installing != InstallAction.INSTALL ? 1.0 : 0.9;
			}
		}

		#region RC texts
		/// <summary>
		/// These getters call RC.GetStr on every read and cache nothing, so RefreshLanguage's
		/// PropertyChanged(null) makes bindings read them again.
		/// </summary>
		public string TourText
		{
			get
			{
				return RC.GetStr("TOUR");
			}
		}

		public string LaunchText
		{
			get
			{
				return RC.GetStr("LAUNCH");
			}
		}

		public string UninstallStringText
		{
			get
			{
				return RC.GetStr("UNINSTALL");
			}
		}

		public string CancelText
		{
			get
			{
				return RC.GetStr("CANCEL");
			}
		}

		public string AgreeAndInstallText
		{
			get
			{
				return RC.GetStr("AGREE_AND_INSTALL");
			}
		}

		public string LaunchJalterelText
		{
			get
			{
				return RC.GetStr("LAUNCH_JALTEREL");
			}
		}

		public string PleaseSelectLocation
		{
			get
			{
				return RC.GetStr("PLEASE_SELECT_LOCATION");
			}
		}

		public string SelectLocation
		{
			get
			{
				return RC.GetStr("SELECT_LOCATION");
			}
		}

		public string OkText
		{
			get
			{
				return RC.GetStr("OK");
			}
		}

		public string SelectText
		{
			get
			{
				return RC.GetStr("SELECT");
			}
		}

		public string BrowseText
		{
			get
			{
				return RC.GetStr("BROWSE");
			}
		}

		public string RegionAndLanguageText
		{
			get
			{
				return RC.GetStr("REGION_AND_LANGUAGE");
			}
		}

		public string NoNetworkConnectionText
		{
			get
			{
				return RC.GetStr("NO_NETWORK_CONNECTION");
			}
		}

		public string EstablishAConnectionText
		{
			get
			{
				return RC.GetStr("ESTABLISH_A_CONNECTION");
			}
		}

		public string NeedHelpText
		{
			get
			{
				return RC.GetStr("NEED_HELP");
			}
		}

		public string DisableAntivirus
		{
			get
			{
				return RC.GetStr("DISABLE_ANTIVIRUS");
			}
		}

		public string UninstallCompleteText
		{
			get
			{
				return RC.GetStr("UNINSTALL_COMPLETE");
			}
		}

		public string SupportOptionsText
		{
			get
			{
				return RC.GetStr("SUPPORT_OPTIONS") + ":";
			}
		}

		public string CountrySupportText
		{
			get
			{
				return _countrySupportText;
			}
			set
			{
				_countrySupportText = value;

				OnPropertyChanged("CountrySupportText");
			}
		}

		public string CountrySupportNumber
		{
			get
			{
				return _countrySupportNumber;
			}
			set
			{
				_countrySupportNumber = value;

				OnPropertyChanged("CountrySupportNumber");
			}
		}

		public string EServiceText
		{
			get
			{
				return _eserviceText;
			}
			set
			{
				_eserviceText = value;

				OnPropertyChanged("EServiceText");
			}
		}

		public string FailedInstallText
		{
			get
			{
				return _failedInstallText;
			}
			set
			{
				_failedInstallText = value;

				OnPropertyChanged("FailedInstallText");
			}
		}

		public string FailedInstallDescText
		{
			get
			{
				return _failedInstallDescText;
			}
			set
			{
				_failedInstallDescText = value;

				OnPropertyChanged("FailedInstallDescText");
			}
		}

		public string CompletedText
		{
			get
			{
				return _completedText;
			}
			set
			{
				_completedText = value;

				OnPropertyChanged("CompletedText");
			}
		}

		/// <summary>
		/// Title chosen by the selected dot; any value outside 1 to 5 yields null, as does the
		/// description below.
		/// </summary>
		public string CurrentNewFeaturesTitle
		{
			get
			{
				switch (_selectedDot)
				{
					case 1:
						return RC.GetStr("CIRCLE_TEXT_1");
					case 2:
						return RC.GetStr("CIRCLE_TEXT_2");
					case 3:
						return RC.GetStr("CIRCLE_TEXT_3");
					case 4:
						return RC.GetStr("CIRCLE_TEXT_4");
					case 5:
						return RC.GetStr("CIRCLE_TEXT_5");
				}
				return null;
			}
		}

		public string CurrentNewFeaturesText
		{
			get
			{
				switch (_selectedDot)
				{
					case 1:
						return RC.GetStr("CIRCLE_DESC_TEXT_1");
					case 2:
						return RC.GetStr("CIRCLE_DESC_TEXT_2");
					case 3:
						return RC.GetStr("CIRCLE_DESC_TEXT_3");
					case 4:
						return RC.GetStr("CIRCLE_DESC_TEXT_4");
					case 5:
						return RC.GetStr("CIRCLE_DESC_TEXT_5");
				}
				return null;
			}
		}

		#endregion

		/// <summary>
		/// Skips the notification when the text is unchanged; the State setter writes the state
		/// name here.
		/// </summary>
		public string Message
		{
			get { return _message; }
			set
			{
				if (_message == value)
				{
					return;
				}
				_message = value;

				OnPropertyChanged("Message");
			}
		}

		/// <summary>
		/// Every assignment, even of the same state, re-runs Refresh, so for Present it repeats the
		/// database load, network setup and connection checking.
		/// </summary>
		public InstallState State
		{
			get
			{
				return _state;
			}
			set
			{
				_state = value;
				Message = _state.ToString();
                
				OnPropertyChanged("State");
				Refresh();
			}
		}

		/// <summary>
		/// Enum name of the visible grid, for bindings that switch on a string.
		/// </summary>
		public string CurrentState
		{
			get
			{
				return Enum.GetName(typeof(XiWrapperShared.InstallViewVisibilityState), _currentState);
			}
		}
        #endregion

		#region Visibility bindings
		public bool LaunchJalterelVisible
		{
			get
			{
				return _launchJalterelVisible;
			}
			set
			{
				_launchJalterelVisible = value;

				OnPropertyChanged("LaunchJalterelVisible");
			}
		}

		public bool HelpPhoneNumberVisible
		{
			get
			{
				return _helpPhoneNumberVisible;
			}
			set
			{
				_helpPhoneNumberVisible = value;

				OnPropertyChanged("HelpPhoneNumberVisible");
			}
		}

		public bool EServiceCenterVisible
		{
			get
			{
				return _eServiceVisible;
			}
			set
			{
				_eServiceVisible = value;

				OnPropertyChanged("EServiceCenterVisible");
			}
		}


		/// <summary>
		/// Like the other grid flags, only assigning true has an effect; assigning false leaves the
		/// current grid as it is.
		/// </summary>
		public bool CompletedInstallGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.CompletedInstallGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.CompletedInstallGrid);
				}
			}
		}

		public bool CompletedUninstallGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.CompletedUninstallGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.CompletedUninstallGrid);
				}
			}
		}

		public bool FailedInstallGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.FailedInstallGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.FailedInstallGrid);
				}
			}
		}

		public bool HelpGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.HelpGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.HelpGrid);
				}
			}
		}

		public bool InstallingGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.InstallingGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.InstallingGrid);
				}
			}
		}

		public bool UninstallingGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.UninstallingGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.UninstallingGrid);
				}
			}
		}

		public bool MigrationProgressVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.MigrationProgress; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.MigrationProgress);
				}
			}
		}

		/// <summary>
		/// Derived from three grid states, so it has no setter; SetCurrentViewState raises it with
		/// the rest.
		/// </summary>
		public bool ShowProgressControl
		{
			get { return InstallingGridVisibility || UninstallingGridVisibility || MigrationProgressVisibility; }
		}

		public bool ClickToInstallGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.ClickToInstallGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.ClickToInstallGrid);
				}
			}
		}

		public bool ClickToUninstallGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.ClickToUninstallGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.ClickToUninstallGrid);
				}
			}
		}

		public bool NoConnectionGridVisibility
		{
			get { return _currentState == XiWrapperShared.InstallViewVisibilityState.NoConnectionGrid; }
			set
			{
				if (value)
				{
					SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState.NoConnectionGrid);
				}
			}
		}

		/// <summary>
		/// Hidden while uninstalling, rolling back or configuring; Cancel and ApplyComplete raise
		/// it explicitly because those State changes don't go through SetCurrentViewState.
		/// </summary>
		public bool IsCloseButtonVisible
		{
			get
			{
				return _currentState != XiWrapperShared.InstallViewVisibilityState.UninstallingGrid
					&& State != InstallState.RollingBack
					&& State != InstallState.Configuring;
			}
		}

		#endregion

				#region UI events
		public void CircleOneOnMouseOver()
		{
			SetSelectedDot(1);
		}

		public void CircleTwoOnMouseOver()
		{
			SetSelectedDot(2);
		}

		public void CircleThreeOnMouseOver()
		{
			SetSelectedDot(3);
		}

		public void CircleFourOnMouseOver()
		{
			SetSelectedDot(4);
		}

		public void CircleFiveOnMouseOver()
		{
			SetSelectedDot(5);
		}

		/// <summary>
		/// Restarts the carousel after a hover stopped it; once StopThePresses has run, the timer
		/// is null and this does nothing.
		/// </summary>
		public void LeaveCircle()
		{
			if (_circleTimer != null) _circleTimer.Start();
		}
		#endregion

		public void StartTimer()
		{
			if (_circleTimer != null) _circleTimer.Start();
			if (_animationTimer != null) _animationTimer.Start();
		}

		/// <summary>
		/// Shows the error asynchronously through BeginInvoke and returns at once. result is
		/// written inside the queued delegate and handed to onComplete from the operation's
		/// Completed event, after the delegate has run. Without a ShowErrorMessage hook a
		/// MessageBox is shown, where Yes and No carry across and every other button becomes Ok.
		/// </summary>
		internal void OnShowErrorMessage(string message, string detail, ErrorMessageBoxButtons buttons, bool shutDown, Action<Result> onComplete = null)
		{
			// We don't always get a message and a detail
			if (string.IsNullOrEmpty(detail))
			{
				// Example: ("Disk full", null) becomes a null title and the body "Disk full", so a
				// lone text is always shown as the body.
				detail = message;
				message = null;
			}

			Result result = 0;

			_model.LogMessage(string.Format("Showing error: {0} - {1}", message, detail));
			DispatcherOperation ddd = Dispatcher.BeginInvoke(new Action(() =>
				{
					if (ShowErrorMessage != null)
					{
						result = ShowErrorMessage(message, detail, buttons, shutDown);
					}
					else
					{
						MessageBoxResult r = MessageBox.Show(detail, message, buttons == ErrorMessageBoxButtons.OK ? MessageBoxButton.OK : MessageBoxButton.YesNo, MessageBoxImage.Hand);
						switch (r)
						{
							case MessageBoxResult.Yes:
							result = Result.Yes;
							break;
						case MessageBoxResult.No:
							result = Result.No;
							break;
						case MessageBoxResult.None:
						case MessageBoxResult.OK:
						case MessageBoxResult.Cancel:
						default:
								result = Result.Ok;
							break;
					}
					}
				})
				);

			if (onComplete != null)
			{
				ddd.Completed += (sender, item) => onComplete(result);
			}
		}

		/// <summary>
		/// Without a hook, the title and link text share the MessageBox caption and the URL itself
		/// is not shown.
		/// </summary>
		internal void OnShowLinkMessage(string message, string title, string linkMessage, string linkUrl)
		{
			if (ShowLinkMessage != null)
			{
				ShowLinkMessage(message, title, linkMessage, linkUrl);
			}
			else
			{
				MessageBox.Show(message, string.Format("{0}\n{1}", title, linkMessage), MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// Advances the carousel on each 20-second tick and wraps after five, e.g. 4 then 5 then 1;
		/// it runs on the timer's thread, not through the dispatcher.
		/// </summary>
		private void ChangeImageOnCircleTimer(object sender, ElapsedEventArgs e)
		{
			var newDot = _selectedDot + 1;
			if (newDot > 5)
				newDot = 1;
			SelectedDot = newDot;
		}

		/// <summary>
		/// Uninstall sets only three of the five texts, so InstallCompleteText and
		/// InstallStringText keep whatever the install branch set last; any other action changes
		/// nothing.
		/// </summary>
		private void SetTexts(InstallAction action)
		{
			if (action == InstallAction.INSTALL)
			{
				InstallText = RC.GetStr("INSTALL");
				Progress.CurrentInfo = RC.GetStr("INSTALLING");
				CompletedText = RC.GetStr("START_TOUR");
				InstallCompleteText = RC.GetStr("INSTALL_COMPLETE");
				InstallStringText = RC.GetStr("INSTALL");
			}
			else if (action == InstallAction.UNINSTALL)
			{
				InstallText = RC.GetStr("UNINSTALL");
				Progress.CurrentInfo = RC.GetStr("UNINSTALLING");
				CompletedText = RC.GetStr("UNINSTALLED");
			}
		}

		#region WiX event handlers
		/// <summary>
		/// The id is lowercased before matching, so any package whose id starts with "jalterel"
		/// and ends in ".msi" decides Present versus NotPresent. Other packages leave State as it
		/// is.
		/// </summary>
		protected void DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
		{
			string id = e.PackageId.ToLower();

			if (id.StartsWith("jalterel") && id.EndsWith(".msi"))
			{
				switch (e.State)
				{
					// Treat any version present in the install process as if it is installed (login window will deal with the upgrade or downgrade options)
					case PackageState.Obsolete:
					case PackageState.Present:
					case PackageState.Superseded:
						State = InstallState.Present;
						break;
					default:
						State = InstallState.NotPresent;
						break;
				}
			}
		}

		/// <summary>
		/// A rollback confirmed before planning finished ends the session here instead of applying;
		/// otherwise the plan is applied through the model.
		/// </summary>
		protected void PlanComplete(object sender, PlanCompleteEventArgs e)
		{
			if (State == InstallState.RollingBack)
			{
				CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
			}
			else
			{
                _model.ApplyAction();
			}
		}

		/// <summary>
		/// Applying is the one state in which Cancel asks for rollback confirmation.
		/// </summary>
		protected void ApplyBegin(object sender, ApplyBeginEventArgs e)
		{
			State = InstallState.Applying;
		}

		/// <summary>
		/// Once Cancel switches State to RollingBack, this handler, ExecutePackageComplete and both
		/// progress handlers answer Cancel, which passes the user's cancel on to the engine.
		/// </summary>
		protected void ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
		{
			if (State == InstallState.RollingBack)
			{
				// rollback the install
				e.Result = BootstrapperResult.Cancel;
			}
		}

		protected void ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
		{
			if (State == InstallState.RollingBack)
			{
				e.Result = BootstrapperResult.Cancel;
			}

			// A Yes answer marks this result Restart and sets _forceReboot, which OnShutdown also
			// turns into a restart.
			if (e.Restart == ApplyRestart.RestartInitiated || e.Restart == ApplyRestart.RestartRequired)
			{
				//see if the computer needs to do a forced reboot
				HandleRestart((result) => 
				{ 
					if(result) 
					{ 
						e.Result = BootstrapperResult.Restart;
						_forceReboot = true;
					}
				});
				
			}
		}

		/// <summary>
		/// Maps the sync process exit code to the bundle exit code: 0 stays 0, 1 becomes 2, 2
		/// becomes 3, -1 becomes 1, and any other value becomes 0.
		/// </summary>
		private int SyncBeforeUninstallResultToInstallResult()
		{
            switch (SyncBeforeUninstallResult)
            {
                case UninstallSuccessExitCode:
                    return UninstallSuccessExitCode;
				case UninstallSyncErrorExitCode:
					return UninstallSuccessWithErrorExitCode;
                case 2:
                    return UninstallSyncAbortedExitCode;
                case AbortInstallExitCode:
                    return UninstallSyncErrorExitCode;
                default:
                    return UninstallSuccessExitCode;
            }
        }

        private const int UninstallSuccessExitCode = 0;
		private const int UninstallSuccessWithErrorExitCode = 2;
		private const int UninstallSyncAbortedExitCode = 3;
		private const int UninstallSyncErrorExitCode = 1;

		/// <summary>
		/// Handles when the install is complete and decides which page to show (failure, success)
		/// </summary>
		/// <param name="sender">ignored</param>
		/// <param name="e">The application apply complete event args</param>
		protected void ApplyComplete(object sender, ApplyCompleteEventArgs e)
		{
			// A confirmed rollback with close requested shuts the dispatcher down here; the method
			// does not return at this point.
			if (State == InstallState.RollingBack && _closeAfterRollback)
			{
				CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
			}

			if (e.Restart == ApplyRestart.RestartRequired || e.Restart == ApplyRestart.RestartInitiated)
			{
				//see if the computer needs to do a forced reboot
                HandleRestart((result) =>
                {
                    if (result)
                    {
                        e.Result = BootstrapperResult.Restart;
                        _forceReboot = true;
                    }
                });
            }
            
			// For a successful uninstall the sync outcome replaces the engine status. Example: a
			// sync exit of 1 maps to 2, nonzero but allowed, so the completed uninstall page
			// shows; a sync exit of -1 maps to 1, which clears continueOnFailure and shows the
			// failed page.
			int cachedSyncResult = SyncBeforeUninstallResultToInstallResult();

			bool continueOnFailure = false;
            if (e.Status == 0 && Installing == InstallAction.UNINSTALL)
            {
                _model.FinalResult = cachedSyncResult;
			
			    continueOnFailure = (cachedSyncResult != UninstallSyncErrorExitCode);
                
            }
			else
            {
                _model.FinalResult = e.Status;
            }
			//InstallFailed
			if (_model.FinalResult == unchecked((int)0x80070002))
			{
				// This one status code gets the corrupt-install title and a redownload hint
				// instead of the generic failure text.
				if (Silent)
				{
					CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
				}
				else
				{
					StopThePresses();

					State = InstallState.Done;
					SetFailedInstall(RC.GetStr("CORRUPT_INSTALL"), RC.GetStr("REDOWNLOAD"));
				}
				return;
			}
			//Install or uninstall failed
			else if (_model.FinalResult != 0 && !continueOnFailure)
			{
				if (Silent)
				{
					CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
				}
				else
				{
					// Any other nonzero result fails, unless it came from an allowed sync outcome
					// during uninstall.
					StopThePresses();

					State = InstallState.Done;
					SetFailedInstall(RC.GetStr("INSTALL_FAILED"), RC.GetStr("DISABLE_ANTIVIRUS"));
				}
				return;
			}
			//Install complete
			else if (Installing == InstallAction.INSTALL)
			{
				// Configuring hides the close button while the application runs its silent first
				// start. LaunchJalterel blocks until that process exits, and only then is the bar
				// set to 100.
				State = InstallState.Configuring;
				OnPropertyChanged("IsCloseButtonVisible");
				string reason;
				LaunchJalterel("/silent /started_by XIWrapper", out reason);
				_progress.Value = 100;
			}

			// Timers and internet checking stop on every completion path that reaches here, silent
			// or not.
			StopThePresses();

			if (Silent)
			{
				CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
			}
			else
			{
				if (Installing == InstallAction.UNINSTALL)
				{
					State = InstallState.Done;
					CompletedUninstallGridVisibility = true;
				}
				else
				{
					State = InstallState.Done;
					CompletedInstallGridVisibility = true;
				}
			}
		}

		/// <summary>
		/// Each timer is stopped, disposed and nulled only if still set, so repeated calls do
		/// nothing more; internet checking is stopped as well.
		/// </summary>
		private void StopThePresses()
		{
			if (_circleTimer != null)
			{
				_circleTimer.Stop();
				_circleTimer.Dispose();
				_circleTimer = null;
			}

			if (_animationTimer != null)
			{
				_animationTimer.Stop();
				_animationTimer.Dispose();
				_animationTimer = null;
			}
			StopCheckingInternet();
		}

		/// <summary>
		/// Listens for progress from Windows Installer and bubbles it up to the UI
		/// </summary>
		/// <param name="sender">ignored</param>
		/// <param name="e">The Windows Installer progress event</param>
		private void BootstrapperApplication_ExecuteProgress(object sender, ExecuteProgressEventArgs e)
		{
			// Uninstall shows execute progress directly. Install averages it with cache progress
			// and scales by 0.9: execute 40 with cache 100 gives (40 + 100) / 2 * 0.9 = 63.
			_executeProgress = e.OverallPercentage;
			_progress.Value = Installing != InstallAction.UNINSTALL ? (int)((_executeProgress + _cacheProgress) / 2.0 * InstallPercentageModifier) : _executeProgress;

			RefreshInstallingText(e.PackageId);

			if (State == InstallState.RollingBack)
			{
				e.Result = BootstrapperResult.Cancel;
			}
		}

		/// <summary>
		/// Listens for progress from Windows Installer and bubbles it up to the UI
		/// </summary>
		/// <param name="sender">ignored</param>
		/// <param name="e">The Windows Installer progress event</param>
		private void BootstrapperApplication_CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
		{
			// Uses the blend during uninstall too, where the modifier is 1.0: cache 50 with
			// execute 0 gives 25.
			_cacheProgress = e.OverallPercentage;
			_progress.Value = (int)((_executeProgress + _cacheProgress) / 2.0 * InstallPercentageModifier);

			RefreshInstallingText(e.PackageOrContainerId);

			if (State == InstallState.RollingBack)
			{
				e.Result = BootstrapperResult.Cancel;
			}
		}

		/// <summary>
		/// Not silent: asks Yes or No, reports Yes as true to onComplete, then shuts the dispatcher
		/// down whichever answer is given. Silent: logs, reports false, sets FinalResult to 3010
		/// and shuts down, so no restart is requested from this path.
		/// </summary>
		private void HandleRestart(Action<bool> onComplete)
		{
			if (!Silent)
			{
				OnShowErrorMessage(
					RC.GetStr("RESTART_REQUIRED_RESTART_NOW")
					, null, ErrorMessageBoxButtons.YesNo, false,
					result =>
					{
                        if (onComplete != null)
                            onComplete(result == Result.Yes);

                        CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
                    });
			}
			else
			{
				_model.LogMessage("A restart is needed before installation can continue");

				if (onComplete != null)
                    onComplete(false);
                
				 _model.FinalResult = 3010;
                CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
			}
		}

		#endregion

		/// <summary>
		/// Handles when the selected language changes due to the skin changing.
		/// </summary>
		public void RefreshLanguage()
		{
			// don't need to change any values since it's not flashing
			if (State == InstallState.NotPresent)
			{
				// The culture is applied only in the NotPresent state; a default pair with a null
				// key, meaning nothing selected, is skipped. The engine's InstallLanguage variable
				// receives the specific culture name.
				if(SelectedLanguage.Key != null)
				{
					_cultureInfo = CultureInfo.CreateSpecificCulture(SelectedLanguage.Key);
					_model.BootstrapperApplication.Engine.StringVariables["InstallLanguage"] = CultureInfo.CreateSpecificCulture(_cultureInfo.Name).Name;

					Cultures.CurrentInfo = _cultureInfo;
				}
			}

			// May or may not have a valid culture info at the time.  Have to update everything.
			OnPropertyChanged(null);
			SetHelpText();
			// Reassigning Installing re-runs SetTexts and the launch-button visibility after the
			// culture change.
			Installing = Installing;
		}

		/// <summary>
		/// Order matters: the 32-bit OS and older-version checks stop an install before anything is
		/// planned, the WiX source folder is rewritten to a UNC path, then State decides between
		/// install and uninstall. An uninstall skips both checks.
		/// </summary>
		public void PerformInstallOrUninstall()
		{
			//Prevent installs from starting if the user is on a 32-bit OS
			if (Action != ActionToTake.Uninstall && !Environment.Is64BitOperatingSystem)
			{
                // The shutDown flag goes to the error hook; this method returns without planning
                // in either case.
                OnShowErrorMessage(RC.GetStr("INCOMPATIBLE_OS"),
                    RC.GetStr("CANNOT_INSTALL_ON_32BIT"),
                    ErrorMessageBoxButtons.OK, true);
                    return;
			}
			if (Action != ActionToTake.Uninstall && CheckHistoricalInstalls() == false)
			{
				if (!Silent)
				{
					OnShowErrorMessage(RC.GetStr("MULTI_VERSION_INSTALL"),
                        RC.GetStr("MULTI_VERSION_DETECTED"),
                        ErrorMessageBoxButtons.OK, true);
				}
				else
				{
					_model.LogMessage(RC.GetStr("MULTI_VERSION_DETECTED"));
				}
				return;
			}

			//Ensure a UNC path is executed for the Config.dat load
			try
			{
				// Same UNC rewrite as InstallerPath, but stored back into the engine variable; any
				// failure is swallowed.
				if (_model.BootstrapperApplication.Engine.StringVariables.Contains("WixBundleOriginalSourceFolder"))
				{
					string installPath = _model.BootstrapperApplication.Engine.StringVariables["WixBundleOriginalSourceFolder"];
					if (!string.IsNullOrEmpty(installPath))
					{
						//Is this a local drive path or already using a UNC path
						string installerUNCPath = XiWrapperShared.XiWrapperUtils.GetUNCPath(installPath);

						//if the paths are different update the path.
						if (string.Compare(installPath, installerUNCPath, StringComparison.InvariantCultureIgnoreCase) != 0)
						{
							_model.BootstrapperApplication.Engine.StringVariables["WixBundleOriginalSourceFolder"] = installerUNCPath;
						}
					}
				}
			}
			catch
			{
				//It is just a path we are trying to set not worth stopping the install for this
			}

			// States other than NotPresent and Present fall through without doing anything.
			switch (State)
			{
				case InstallState.NotPresent:
					InstallingGridVisibility = true;
					_model.PlanAction(LaunchAction.Install);
					break;

				case InstallState.Present:
					// Helper processes are killed before migration and sync are checked.
					KillTrickler();
					KillDatabaseMaintenance();

					if (DoWeNeedToMigrate())
					{
						ArchiveRemaining28Data();
					}

					if (IsThereDataToSync())
					{
						SyncBeforeUninstall();
					}

					// With no data to sync, SyncBeforeUninstallResult keeps its value, which
					// defaults to 0 and counts as success. Example: the sync wizard exits with 2,
					// so FinalResult becomes 3 and Cancel(close: true), with State Present rather
					// than Applying, shuts the dispatcher down.
					if (!WasSyncSuccessful(SyncBeforeUninstallResult))
					{
						_model.FinalResult = SyncBeforeUninstallResultToInstallResult();
						Cancel(close: true);
					}
					else
					{
						if (Silent)
						{
							PerformSilentUninstall();
						}
						else
						{
							// Runs on a thread-pool task, so the migration wait and the blocking
							// x.exe call happen off the calling thread; the silent path runs them
							// inline.
							Task.Factory.StartNew(PerformUninstall);
						}
					}
					break;
			}
		}

		/// <summary>
		/// As it checks, each synced instance is made current in both the state object and
		/// InstanceSettings, and the first instance with any estimate stays selected when it
		/// returns true. A null state, null settings or an empty list returns false.
		/// </summary>
		private static bool IsThereDataToSync()
		{
			var xm8State = DbConnect.Xm8State29;

			if (xm8State != null && xm8State.DeviceSettings?.UsersDeviceSettingsDoc?.Count > 0)
			{

				for (var i = 0; i < DbConnect.Xm8State29.DeviceSettings.UsersDeviceSettingsDoc.Count; i++)
				{
					foreach (int instanceId in DbConnect.Xm8State29.DeviceSettings.UsersDeviceSettingsDoc[i]
							.InstancesSynced)
					{
						xm8State.SetInstance(instanceId);
						InstanceSettings.Instance.InstanceId = instanceId;
						if (DbConnect.Xm8State29.Xm8Tables.Estimate.AnyExist(null))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Blocks until x.exe exits. After a failed or cancelled sync the window stays hidden, and
		/// PerformInstallOrUninstall then cancels and closes.
		/// </summary>
		private void SyncBeforeUninstall()
		{
			string reason;
			var arguments = "/sync_before_uninstall /started_by XiWrapper" + (Silent ? " /silent" : "");
				
			// Hide install window to show the wizard UI
			if (!Silent) SysAction.RunAction(HideWindow);

			SyncBeforeUninstallResult = LaunchJalterel(arguments, out reason);
			StopCheckingInternet();

			// The Wizard may finish with cancel as the status.
			// In such event, we need to show the install window before proceeding
			// with an uninstall
			if (!Silent && WasSyncSuccessful(SyncBeforeUninstallResult))
			{
				SysAction.RunAction(ShowWindow); 
			}
		}

		/// <summary>
		/// 0 and 1 count as success, so an uninstall can go on after a sync that reported errors; 2
		/// and -1 do not.
		/// </summary>
		private static bool WasSyncSuccessful(int exitCode)
		{
			return exitCode == UninstallSuccessExitCode
				|| exitCode == UninstallSyncErrorExitCode;
		}

		/// <summary>
		/// Ignores the result of the drop and always plans the uninstall.
		/// </summary>
		private void PerformSilentUninstall()
		{
				WaitForMigrationToFinish();

				string reason;
				LaunchJalterel("/drop_database /silent", out reason);
				_model.PlanAction(LaunchAction.Uninstall);
		}

		/// <summary>
		/// Only -1, a failed launch, counts as failure; any exit code from a process that ran is
		/// accepted. On failure the user chooses between uninstalling anyway and shutting down.
		/// </summary>
		public void PerformUninstall()
		{
			UninstallingGridVisibility = true;
			WaitForMigrationToFinish();
			string reason;

			if (ExitCodeSuccess(LaunchJalterel("/drop_database /silent", out reason)))
			{
				_model.PlanAction(LaunchAction.Uninstall);
			}
			else
			{
					OnShowErrorMessage(
						RC.GetStr("CANT_CLEAR_PROGRAM_DATA")
						, null, ErrorMessageBoxButtons.YesNo, false,
						result =>
						{
							if (result == Result.Yes)
							{
								_model.PlanAction(LaunchAction.Uninstall);
							}
							else
							{
								CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
							}
						});
			}
		}

		/// <summary>
		/// While rolling back or on the uninstalling page, nothing happens. While applying, a
		/// confirmed cancel only sets State to RollingBack, and the handlers then answer Cancel to
		/// the engine. In any other state, close alone decides whether the dispatcher shuts down.
		/// </summary>
		public void Cancel(bool close)
		{
			if (State == InstallState.RollingBack || _currentState == XiWrapperShared.InstallViewVisibilityState.UninstallingGrid)
			{
			}
			else if (State == InstallState.Applying)
			{
				OnShowErrorMessage(
                    RC.GetStr("CONFIRM_CANCEL")
					, null, ErrorMessageBoxButtons.YesNo, false,
					result =>
					{
						if (result == Result.Yes)
						{
							_model.LogMessage("Rolling back...");

							State = InstallState.RollingBack;
							_closeAfterRollback = close;

							Progress.CurrentInfo = RC.GetStr("ROLLING_BACK");
							OnPropertyChanged("IsCloseButtonVisible");
						}
					});
			}
			else if (close)
			{
				CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
			}
		}

		/// <summary>
		/// Opens the URL through the shell; SetStartTourLink sets it during a successful config
		/// load.
		/// </summary>
		public void LaunchTourUrl()
		{
			Process.Start(_startTourUrl);
		}

		public void LaunchEserviceUrl()
		{
			Process.Start(_eserviceUrl);
		}

		private static bool ExitCodeSuccess(int exitCode)
		{
			return exitCode != AbortInstallExitCode;
		}

		/// <summary>
		/// Launches x.exe from the Jalterel install folder
		/// </summary>
		/// <param name="arguments">All arguments for the process.  Please make sure your arguments are correct and what you intended.</param>
		/// <param name="reason">The reason why the launching of x.exe failed.</param>
		public int LaunchJalterel(string arguments, out string reason)
		{
			// Blocks the calling thread until the process exits; any exception becomes -1 together
			// with the launch-failed reason.
			try
			{
				Process xprocess = GetJalterelProcess(arguments, out reason);

				xprocess.WaitForExit();

				return xprocess.ExitCode;
			}
			catch (Exception)
			{
				reason = RC.GetStr("LAUNCH_JALTEREL_FAILED");
				return AbortInstallExitCode;
			}
		}

		/// <summary>
		/// Launches x.exe from the Jalterel install folder without waiting for the process to end
		/// </summary>
		/// <param name="arguments">All arguments for the process.  Please make sure your arguments are correct and what you intended.</param>
		/// <param name="reason">The reason why the launching of x.exe failed.</param>
		public bool LaunchJalterelNoWait(string arguments, out string reason)
		{
			try
			{
				// True only when a process object came back; it does not wait for the process.
				return GetJalterelProcess(arguments, out reason) != null;
			}
			catch (Exception)
			{
				reason = RC.GetStr("LAUNCH_JALTEREL_FAILED");
				return false;
			}
		}

		/// <summary>
		/// Returns null, without throwing, when the install path is not in the registry.
		/// LaunchJalterel then hits a null reference in its try and reports -1 as a launch
		/// failure.
		/// </summary>
		private Process GetJalterelProcess(string arguments, out string reason)
		{
			try
			{
				// The Software value is the install folder, and the process is <folder>\CORE\x.exe
				// started through the shell; the reason from UnBlockJalterelForThisProcess
				// replaces the registry one.
				string filePath = GetRegistryValue("Software", out reason);
				if (string.IsNullOrEmpty(filePath))
				{
					return null;
				}

				filePath = Path.Combine(filePath, "CORE", "x.exe");
				_model.LogMessage(string.Format("Launching Jalterel (Path: {0}) with arguments: {1}", filePath, arguments));
				XiWrapperShared.XiWrapperUtils.UnBlockJalterelForThisProcess(out reason);

				return Process.Start(new ProcessStartInfo(filePath, arguments){UseShellExecute = true});
			}
			catch (Exception)
			{
				reason = RC.GetStr("LAUNCH_JALTEREL_FAILED");
				return null;
			}
		}

		/// <summary>
		/// A hover stops the carousel timer so the hovered dot stays selected until LeaveCircle
		/// restarts it.
		/// </summary>
		private void SetSelectedDot(int selectedDot)
		{
			if (_circleTimer != null) _circleTimer.Stop();
			SelectedDot = selectedDot;
		}

		private SolidColorBrush GetCircleBackground(int myDot)
		{
			return _selectedDot == myDot ? _smallCircleHover : _smallCircleNormal;
		}

		/// <summary>
		/// Raises every grid flag plus the derived ShowProgressControl, IsCloseButtonVisible and
		/// CurrentState; a new grid state needs its property name added here.
		/// </summary>
		private void SetCurrentViewState(XiWrapperShared.InstallViewVisibilityState state)
		{
			_currentState = state;

			OnPropertyChanged("NoConnectionGridVisibility");
			OnPropertyChanged("ClickToUninstallGridVisibility");
			OnPropertyChanged("ClickToInstallGridVisibility");
			OnPropertyChanged("InstallingGridVisibility");
			OnPropertyChanged("UninstallingGridVisibility");
			OnPropertyChanged("IsCloseButtonVisible");
			OnPropertyChanged("FailedInstallGridVisibility");
			OnPropertyChanged("HelpGridVisibility");
			OnPropertyChanged("CompletedInstallGridVisibility");
			OnPropertyChanged("CompletedUninstallGridVisibility");
			OnPropertyChanged("MigrationProgressVisibility");
			OnPropertyChanged("ShowProgressControl");
			OnPropertyChanged("CurrentState");
		}

		/// <summary>
		/// Clears the thread culture's cached data before reading it, so changed system settings
		/// are seen. Keys are specific culture names and values are native names passed through
		/// SysString.UpperFirst; a code whose specific culture name is already present makes Add
		/// throw. RefreshLanguage then applies the selection.
		/// </summary>
		private void PopulateLanguages()
		{
			Thread.CurrentThread.CurrentCulture.ClearCachedData();
			CultureInfo currentUiLanguage = Thread.CurrentThread.CurrentCulture;
			CultureInfo defaultLanguageForEnvironment = CultureInfo.CreateSpecificCulture(EnvironmentConfigReader.GetDefaultEnvironmentLanguage());

			foreach (string languageCode in EnvironmentConfigReader.GetCurrentEnvironmentLanguages())
			{
				CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(languageCode);
				Languages.Add(cultureInfo.Name, SysString.UpperFirst(cultureInfo.NativeName));
			}
			// The current culture is chosen when listed, otherwise the environment default,
			// otherwise a default pair with a null key; the selection holds a key/value pair, so
			// the reorder below leaves it intact.
			SelectedLanguage = Languages.ContainsKey(currentUiLanguage.Name) ? Languages.FirstOrDefault(item => item.Key == currentUiLanguage.Name) : Languages.FirstOrDefault(item => item.Key == defaultLanguageForEnvironment.Name);

			//Ordering Dictionary based on Native Names
			Languages = Languages.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);  
			RefreshLanguage();
		
		}

		//Don't allow multiple versions to install or a silent install
		//the CheckHistorical looks in the HKLM 32-bit view for "25.000" and "27.000" entries and their hotfix variants
        private bool CheckHistoricalInstalls()
        {
	        // Reads RegBase\Versions in the 32-bit HKLM view; a missing key means nothing was
	        // found and returns true. The loop checks values 25.00Nh and 27.00Nh for N from 0 to
	        // 6, e.g. i = 3 gives 25.003h. A registry error is logged, shown and treated as a
	        // found install.
	        try
	        {
		        RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
		        RegistryKey versionKey = regKey.OpenSubKey(RegBase + "Versions", false);
		        if (versionKey != null)
		        {
			        if (versionKey.GetValue("25.000") != null)
				        return false;
			        if (versionKey.GetValue("27.000") != null)
				        return false;

					for (int i = 0; i < 7; i++)
			        {
				        if (versionKey.GetValue("25.00" + i + "h") != null)
					        return false;
						if (versionKey.GetValue("27.00" + i + "h") != null)
							return false;
			        }
		        }
	        }
	        catch (Exception exception)
	        {
		        Gibraltar.Agent.Log.RecordException(exception, "Exception", true);
		        OnShowErrorMessage("Error in reading registry.", exception.Message, ErrorMessageBoxButtons.OK, false);
		        return false;
	        }
	        return true;
        }

        private void GotConnection()
        {
            ConnectionChanged(true);
        }

        private void LostConnection()
        {
            ConnectionChanged(false);
        }

        /// <summary>
        /// A Callback to handle the connection state getting changed
        /// </summary>
        /// <param name="state">True if there is connection.  False otherwise</param>
        private void ConnectionChanged(bool state)
        {
            // In the instance a user has pressed uninstall and then loses internet connectivity.  Give them an option to try again.
            if (IsThereDataToSync() && !state)
            {
                // Lost with data to sync shows the no-connection page, regained shows the
                // uninstall page again, and lost with nothing to sync changes nothing.
                // IsThereDataToSync also switches the active instance while it checks.
                NoConnectionGridVisibility = true;
            }
            else if (state)
            {
                ClickToUninstallGridVisibility = true;
            }
        }

		/// <summary>
		/// Static setup of the shared HTTP stack from DeviceSettings, with 90-second client and
		/// request timeouts; the forced-offline flag is read through a lambda, so later changes
		/// apply. Refresh calls it on each Present state.
		/// </summary>
		public static void InitializeNetworkFactory()
		{
			var deviceSettings = DeviceSettings.Instance;

			NetworkFactoryInitializer.Initialize(new HttpConfiguration
			{
				BaseUrl = deviceSettings.BaseUrl,
				CommonHeaders = new CommonHeaders
				{
					CultureCode = deviceSettings.CultureCode,
					DeviceId = deviceSettings.InstallId
				},
				AuthCookie = deviceSettings.AuthCookie,
				Logger = new DesktopMobileLogger(),
				NetworkActivity = new NullNetworkActivity(),
				HttpClientTimeout = TimeSpan.FromSeconds(90),
				HttpRequestTimeout = TimeSpan.FromSeconds(90),
				ErrorMessageBuilder = new ErrorMessageBuilder(),
				GetIsForcedOffline = () => deviceSettings.IsForcedOffline
			});

			// Make sure InternetConnection is installed.
			IoCContainer.Instance.RegisterAsMultiInstance<INetworkState, INetworkState>(() => { return InternetConnection.Current as INetworkState; });
			FactoryManager.PreferenceFactory = new PreferenceFactory();
			FactoryManager.NetworkConnectionStateFactory = new NetworkConnectionStateFactory();
			AnalyticsWrapper.SharedInstance = new DesktopAnalyticsWrapper();
			PriceListDownloadManager.RegisterSingletonWithIoC();
			TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
		}

        private InternetConnectionModel _internetConnection;

        private void SetupInternetConnection(IXm8State xm8State)
        {
            // Core.Busi's Current is read-only and typed as its interface: the model is kept here and installed
            // through the one setter it has.
            _internetConnection = new InternetConnectionModel(DeviceSettings.Instance);
            InternetConnection.SetInternetConnectionForTesting(_internetConnection);
			WebProxyExt.OnProxyCredentialsChanged = credentials =>
			   {

				   // Store the proxy credentials
				   xm8State.CoreTables.GlobalData.AddOrUpdate(null, GlobalDataType.ProxyCredentials, GetProxyCredentialsDoc(credentials));

				   // Re-check the internet connection now that we have some credentials
				   _internetConnection.CheckInternetConnection();
			   };

	        // Saved credentials are applied here, before Refresh starts connection checking.
	        XactDoc proxyCredentials;
			// Fetch the credentials if they are available and set them
			if (xm8State.CoreTables.GlobalData.Get(GlobalDataType.ProxyCredentials, out proxyCredentials))
			{
				var proxyCredentialsDoc = new ProxyCredentialsDoc();
				proxyCredentialsDoc.CloneReferenceFrom(proxyCredentials);
				WebProxyExt.ProxyCredentials = new NetworkCredential(proxyCredentialsDoc.UserName, proxyCredentialsDoc.Password, proxyCredentialsDoc.Domain);
			}

			// Each handler attached here is detached in StopCheckingInternet; adding one means
			// removing it there as well.
			_internetConnection.ProxyAuthenticationRequired += ProxyRequired;
			_internetConnection.GetIsForcedOffline = () => { return DeviceSettings.Instance.IsForcedOffline; };
			_internetConnection.ConnectionEstablished += GotConnection;
			_internetConnection.ConnectionLost += LostConnection;
		}

		/// <summary>
		/// Detaches every handler before disposing, so a late connection event can't change the
		/// view after the process ends. Safe to call more than once because the kept model is nulled.
		/// </summary>
		void StopCheckingInternet()
		{
			if (_internetConnection != null)
			{
				_internetConnection.ProxyAuthenticationRequired -= ProxyRequired;
				_internetConnection.GetIsForcedOffline = null;
				_internetConnection.ConnectionEstablished -= GotConnection;
				_internetConnection.ConnectionLost -= LostConnection;
				// Disposes the model and puts Core.Busi's own connection back in its place.
				InternetConnection.ResetToDefaultConnection();
				_internetConnection = null;
			}
		}

		// Handle the proxy credentials being requested
		private void ProxyRequired()
		{
			// A proxy prompt returns the view to the uninstall page.
			ClickToUninstallGridVisibility = true;
		}

	    private static ProxyCredentialsDoc GetProxyCredentialsDoc(NetworkCredential credential)
	    {
		    // A null credential stores null in GlobalData.
		    if (credential == null)
		    {
			    return null;
		    }
		    return new ProxyCredentialsDoc { Password = credential.Password, UserName = credential.UserName, Domain = credential.Domain };
	    }

		/// <summary>
		/// Runs on every State assignment. Present switches to uninstall mode and starts network
		/// checking in the order it needs: LoadXm8StateAndInstance installs the connection model
		/// before StartChecking reads InternetConnection.Current. States without a case show their
		/// name as InstallText.
		/// </summary>
		private void Refresh()
		{
			switch (State)
			{
				case InstallState.Present:
					Installing = InstallAction.UNINSTALL;
					ClickToUninstallGridVisibility = true;
					LoadXm8StateAndInstance();
					InitializeNetworkFactory();
					InternetConnection.Current.StartChecking();
					break;
				case InstallState.NotPresent:
					Installing = InstallAction.INSTALL;
					ClickToInstallGridVisibility = true;
					break;
				case InstallState.Initializing:
					GetLastUsedCultureAndSwitchLanguage();
					break;
				default:
					InstallText = _state.ToString();
					break;
			}
		}

		/// <summary>
		/// Publishes the state globally, selects the user's last instance on it and builds the
		/// internet connection model for it.
		/// </summary>
		private void LoadXm8StateAndInstance()
		{
			GlobalXm8StateWrapper.Xm8State = DbConnect.Xm8State29;
			var instanceId = InstanceSettings.Instance.InstanceId = UserDeviceSettings.Instance.LastInstance;
			DbConnect.Xm8State29.SetInstance(instanceId);
			SetupInternetConnection(GlobalXm8StateWrapper.Xm8State);
		}  
		/// <summary>
		/// Switches both thread cultures to the last used language when it differs from the UI
		/// culture; any exception, such as an unknown culture name, leaves the culture as it was.
		/// </summary>
		private void GetLastUsedCultureAndSwitchLanguage()
		{
			try
			{
				string lastUsedLanguage = Language.GetLastLanguage();
				CultureInfo current = CultureInfo.CurrentUICulture;
				if (lastUsedLanguage != null

					&& current.Name != lastUsedLanguage)
				{
					_cultureInfo = CultureInfo.CreateSpecificCulture(lastUsedLanguage);
					Thread.CurrentThread.CurrentUICulture = _cultureInfo;
					Thread.CurrentThread.CurrentCulture = _cultureInfo;
					RefreshLanguage();
				}
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// OnShutdown detaches each handler attached here, itself included; keep the two lists in
		/// step.
		/// </summary>
		private void WireUpEventHandlers()
		{
			_model.BootstrapperApplication.RestartRequired += OnRestartRequired;
			_model.BootstrapperApplication.DetectRelatedBundle += OnDetectRelatedBundle;
			_model.BootstrapperApplication.DetectPackageComplete += DetectPackageComplete;
            _model.BootstrapperApplication.PlanPackageBegin += OnPlanPackageBegin;
			_model.BootstrapperApplication.PlanComplete += PlanComplete;
			_model.BootstrapperApplication.ApplyComplete += ApplyComplete;
			_model.BootstrapperApplication.ApplyBegin += ApplyBegin;
			_model.BootstrapperApplication.ExecutePackageBegin += ExecutePackageBegin;
			_model.BootstrapperApplication.ExecutePackageComplete += ExecutePackageComplete;
			_model.BootstrapperApplication.Error += BootstrapperApplication_Error;
			_model.BootstrapperApplication.CacheAcquireProgress += BootstrapperApplication_CacheAcquireProgress;
			_model.BootstrapperApplication.ExecuteProgress += BootstrapperApplication_ExecuteProgress;
			_model.BootstrapperApplication.ResolveSource += OnResolveSource;
			_model.BootstrapperApplication.DetectComplete += DetectComplete;
			_model.BootstrapperApplication.Shutdown += OnShutdown;

		}

        private void OnShutdown(object sender, ShutdownEventArgs shutdownEventArgs)
        {
			_model.BootstrapperApplication.RestartRequired -= OnRestartRequired;
			_model.BootstrapperApplication.DetectRelatedBundle -= OnDetectRelatedBundle;
			_model.BootstrapperApplication.DetectPackageComplete -= DetectPackageComplete;
			_model.BootstrapperApplication.PlanPackageBegin -= OnPlanPackageBegin;
			_model.BootstrapperApplication.PlanComplete -= PlanComplete;
			_model.BootstrapperApplication.ApplyComplete -= ApplyComplete;
			_model.BootstrapperApplication.ApplyBegin -= ApplyBegin;
			_model.BootstrapperApplication.ExecutePackageBegin -= ExecutePackageBegin;
			_model.BootstrapperApplication.ExecutePackageComplete -= ExecutePackageComplete;
			_model.BootstrapperApplication.Error -= BootstrapperApplication_Error;
			_model.BootstrapperApplication.CacheAcquireProgress -= BootstrapperApplication_CacheAcquireProgress;
			_model.BootstrapperApplication.ExecuteProgress -= BootstrapperApplication_ExecuteProgress;
			_model.BootstrapperApplication.ResolveSource -= OnResolveSource;
			_model.BootstrapperApplication.DetectComplete -= DetectComplete;
			_model.BootstrapperApplication.Shutdown -= OnShutdown;

			// A Yes to any restart prompt in this session turns the shutdown into a restart
			// request.
			if(_forceReboot)
            {
                shutdownEventArgs.Result = BootstrapperResult.Restart;
            }
        }

        private void OnRestartRequired(object sender, RestartRequiredEventArgs e)
		{
			if (e.Restart)
			{
				HandleRestart((result)=>{if(result) { _forceReboot = true; } });
			}
		}

		/// <summary>
		/// Existing 29.0 and 29.1 bundles with no planned relation set flags that DetectComplete
		/// turns into blocking messages; a major upgrade or downgrade relation shows the failed
		/// page at once.
		/// </summary>
		private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
		{
			// Check for a 32-bit install version, nag the user to uninstall it if present
			if (e.Version.Major == 29 && e.Version.Minor == 0 && e.Operation == RelatedOperation.None)
			{
				_has32BitInstall = true;
			}
			else if (e.Version.Major == 29 && e.Version.Minor == 1 && e.Operation == RelatedOperation.None)
			{
				_hasBetaInstall = true;
			}

			//Block any other attempts to install an unsupported version on this machine
			if (e.Operation == RelatedOperation.MajorUpgrade || e.Operation == RelatedOperation.Downgrade)
			{
				SetFailedInstall(RC.GetStr("CANNOT_INSTALL"), RC.GetStr("INCOMPATIBLE_INSTALLER"));
			}
		}

		/// <summary>
		/// The flags are checked in order, so the 32-bit message wins over the beta one. Silent
		/// runs set State from Action before starting, which runs Refresh first, while Unknown
		/// leaves State as detected; interactive runs only enable the install button.
		/// </summary>
		private void DetectComplete(object sender, DetectCompleteEventArgs e)
		{
			if (_has32BitInstall)
			{
				if (!Silent)
				{
					SetFailedInstall(RC.GetStr("CANNOT_INSTALL"), RC.GetStr("OLD_32_BIT_PRESENT"));
				}
				else
				{
					_model.LogMessage(RC.GetStr("OLD_32_BIT_PRESENT"));
					CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
				}
			}
			else if (_hasBetaInstall)
			{
				if (!Silent)
				{
					SetFailedInstall(RC.GetStr("CANNOT_INSTALL"), RC.GetStr("BETA_VERSION_UNINSTALL_FIRST"));
				}
				else
				{
					_model.LogMessage(RC.GetStr("BETA_VERSION_UNINSTALL_FIRST"));
					CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
				}
			}

			//Auto-install bundle only if specified
			else if (Silent)
			{
				//Move to bundle state 
				//NotPresent corresponds to install action
				//Present corresponds to uninstall action
				if (Action == ActionToTake.Install)
				{
					State = InstallState.NotPresent;
				}
				else if (Action == ActionToTake.Uninstall)
				{
					State = InstallState.Present;
				}

				PerformInstallOrUninstall();
			}
			else
			{
				InstallEnabled = true;
			}
		}

		/// <summary>
		/// Example with packages A, B and C and the field set to B: A is planned as None, B keeps
		/// its request unless it is Repair, which becomes None, and C plans normally because the
		/// field was cleared at B.
		/// </summary>
		private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
		{
			// If no restart is forced just return
			if (string.IsNullOrEmpty(AfterForcedRestartPackage))
				return;

			if (e.PackageId.Equals(AfterForcedRestartPackage, StringComparison.OrdinalIgnoreCase))
			{ 				
					// Set the state request to none for the prereq packages installed before the forced restart
					if (e.State == RequestState.Repair)
					{
						e.State = RequestState.None;
					}		

				AfterForcedRestartPackage = string.Empty;
			}
			else
			{
				e.State = RequestState.None;
			}
		}

		/// <summary>
		/// Puts _cultureInfo on the calling thread before texts are read when the two differ. Ids
		/// starting with jalterel, ignoring case, count as the main package; any other id counts as
		/// prerequisites.
		/// </summary>
		private void RefreshInstallingText(string idName)
		{
			if (Silent)
			{
				return;
			}

			if (_cultureInfo != null && !Equals(Thread.CurrentThread.CurrentUICulture, _cultureInfo))
			{
				Thread.CurrentThread.CurrentUICulture = _cultureInfo;
			}

			if (string.IsNullOrEmpty(idName))
				return;

			if (idName.StartsWith("jalterel", StringComparison.InvariantCultureIgnoreCase))
			{
				Progress.CurrentInfo = Installing != InstallAction.UNINSTALL
					? RC.GetStr("INSTALLING_JALTEREL")
					: RC.GetStr("UNINSTALLING_JALTEREL");
			}
			else
			{
				Progress.CurrentInfo = Installing != InstallAction.UNINSTALL
					? RC.GetStr("INSTALLING_PREREQUISITES")
					: RC.GetStr("UNINSTALLING_PREREQUISITES");
			}
		}

		private void BootstrapperApplication_Error(object sender, ErrorEventArgs e)
		{
			// Other errors are shown with shutDown set; with a null detail, OnShowErrorMessage
			// moves the text into the body.
			if (e.ErrorCode != 350) // No package with that patch code
			{
				OnShowErrorMessage(
					e.ErrorCode + "\n\r" + e.ErrorMessage,
					null, ErrorMessageBoxButtons.OK, true);
			}
		}

		/// <summary>
		/// Requests a download when the package is not available locally but has a download source
		/// </summary>
		private void OnResolveSource(object sender, ResolveSourceEventArgs e)
		{
			// Asks for a download only when the local file is missing and a download source
			// exists; otherwise the engine's default result stands.
			if (!File.Exists(e.LocalSource) && !string.IsNullOrEmpty(e.DownloadSource))
			{
				e.Result = BootstrapperResult.Download;
			}
		}

		/// <summary>
		/// Reads a string value from the 64-bit HKLM view under RegBase and _regPath. A non-empty
		/// value returns with a null reason, and in silent mode an empty or null value does too. A
		/// missing key always gives null with the not-found reason.
		/// </summary>
		private string GetRegistryValue(string key, out string reason)
		{
			RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			RegistryKey key1 = regKey.OpenSubKey(RegBase + _regPath, false);

			if (key1 != null)
			{
				string s = (string)key1.GetValue(key, null);

				if (!string.IsNullOrEmpty(s) || Silent)
				{
					reason = null;
					return s;
				}
			}
			reason = RC.GetStr("REGISTRY_VALUE_NOT_FOUND");
			return null;
		}

		private static void KillDatabaseMaintenance()
		{
			// Check for existing instances and close them if they're still running
			App.KillProcess("databaseMaintenance");
		}

		private static bool AreThereProjectsToMigrate()
		{
			return GetMigrationCount() > 0;
		}

		/// <summary>
		/// Starts the trickler in uninstall mode without waiting, then points the user at the
		/// archive folder, or only logs the title when silent.
		/// </summary>
		private void ArchiveRemaining28Data()
		{
			LaunchTrickler();

			string archivePath = MigFile.ArchiveProjectsFolderPath;
			string title = RC.GetStr("DATA_THAT_COULD_NOT_BE_MIGRATED");

			if (Silent)
			{
				_model.LogMessage(title);
			}
			else
			{
				OnShowLinkMessage(title, RC.GetStr("MIGRATION_INCOMPLETE"), archivePath, archivePath);
			}
		}

		/// <summary>
		/// Migration is needed only when Was28Installed is true, the install was not a network one
		/// and the finished file is absent.
		/// </summary>
		private static bool DoWeNeedToMigrate()
		{
			return Was28Installed() && !Is28NetworkInstall() && !MigrationFinishedFileExists();
		}

		/// <summary>
		/// Counts lines in the estimate queue file, retrying up to 600 times at 100 ms apart, about
		/// a minute, while it can't be read. A missing file, an empty file or running out of
		/// retries all give 0.
		/// </summary>
		private static int GetMigrationCount()
		{
			int projectsToMigrateCount = -1;
			if (MigrationQueueFileExists())
			{
				int limit = 600;
				var currentTries = 0;

				while ((projectsToMigrateCount == -1) && (currentTries < limit))
				{
					try
					{
						projectsToMigrateCount = File.ReadAllLines(MigFile.EstimateQueueFilePath).Length;
					}
					catch //This file is still being written so pause a little while and check again
					{
						currentTries++;
						Thread.Sleep(100);
					}
				}
			}

			return projectsToMigrateCount <= 0 ? 0 : projectsToMigrateCount;
		}

		private static bool Is28NetworkInstall()
		{
			return MigrationNoticePresenter.Was28NetworkInstall;
		}

		private static bool IsTricklerRunning()
		{
			return Process.GetProcessesByName("DataMigrationTool").Any();
		}

		private static void KillTrickler()
		{
			App.KillProcess("datamigrationtool");
		}

		/// <summary>
		/// Resetting _lastProgressUpdate gives each new trickler a full minute before it counts as
		/// stalled.
		/// </summary>
		private static void LaunchTrickler()
		{
			XWApplications.LaunchTrickler(MigrationParameters.ToArgumentString(new MigrationParameters { Uninstall = true }));
			_lastProgressUpdate = DateTime.Now;
		}

		private static bool MigrationFinishedFileExists()
		{
			return File.Exists(MigFile.FinishedFilePath);
		}

		private static bool MigrationQueueFileExists()
		{
			return File.Exists(MigFile.EstimateQueueFilePath);
		}

		/// <summary>
		/// Stops when the finished file exists and the queue is empty, or once three failures have
		/// been counted.
		/// </summary>
		private static bool ShouldContinueWaitingForMigration()
		{
			if (MigrationFinishedFileExists() && !AreThereProjectsToMigrate())
			{
				return false;
			}

			if (_migrationFailures >= MaxMigrationFailures)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Blocks with a one-second poll until ShouldContinueWaitingForMigration says stop.
		/// Progress counts finished items: Max is the queue size at the start and Value is Max
		/// minus what remains, so 10 queued with 4 left shows 6. A missing trickler, or no change
		/// for over a minute, counts a failure and restarts it; afterwards the trickler is killed
		/// and the earlier progress text restored.
		/// </summary>
		private void WaitForMigrationToFinish()
		{
			if (!DoWeNeedToMigrate())
			{
				return;
			}

			var oldMessage = Progress.CurrentInfo;

			// Monitor Progress
			Progress.Max = GetMigrationCount();
			Progress.CurrentInfo = RC.GetStr("ARCHIVING_DATA");
			Progress.Value = 0;
			MigrationProgressVisibility = !Silent;

			_lastProgressUpdate = DateTime.Now;

			while (ShouldContinueWaitingForMigration())
			{
				if (!IsTricklerRunning())
				{
					_migrationFailures++;
					LaunchTrickler();
				}

				int oldValue = Progress.Value;
				Progress.Value = Progress.Max - GetMigrationCount();

				if (Progress.Value == oldValue)
				{
					if (_lastProgressUpdate + MaxSpanWithoutProgress < DateTime.Now)
					{
						_migrationFailures++;
						KillTrickler();
						LaunchTrickler();
					}
				}
				else
				{
					_lastProgressUpdate = DateTime.Now;
				}

				Thread.Sleep(TimeSpan.FromSeconds(1));
			}

			// With items left or no finished file, silent runs record exit code 2 and interactive
			// runs show a message, and the uninstall goes on in both cases.
			if (AreThereProjectsToMigrate() || !MigrationFinishedFileExists())
			{
				var message = RC.GetStr("UNABLE_TO_COMPLETE_MIGRATION");
				if (Silent)
				{
					_model.LogMessage(message);
					_model.FinalResult = UninstallSuccessWithErrorExitCode;
				}
				else
				{
					OnShowErrorMessage(string.Empty, message, ErrorMessageBoxButtons.OK, false);
				}
			}

			KillTrickler();
			Progress.Value = 0;
			Progress.CurrentInfo = oldMessage;
		}

		private static bool Was28Installed()
		{
			return MigrationNoticePresenter.Was28Installed;
		}
	}
}
