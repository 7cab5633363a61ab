using System;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;
using Core.Data.EnvironmentConfig;
using Jalterel.Core.Pricelist;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;
using Core.Data.IncrementalUpdates;

namespace Core.Busi
{
	/// <summary>
	/// Resolves service URLs in a fixed precedence: command-line parameter first, then the loaded
	/// environment config doc or the built-in defaults, then a settings override, and finally a
	/// scheme fix-up.
	/// </summary>
	public static class Urls
	{
		/// <summary>
		/// An optional action which will execute any custom operations required to setup the connection info needed for environment config docs.
		/// This must be assigned before calling LoadEnvironmentConfigReaderAsync() and before being instantiated.
		/// </summary>
		public static Action SetupPrerequisiteDoc { get; private set; }

		private static string _customEnvironmentConfigLocation;

		/// <summary>
		/// An optional custom location for the environment config doc to be loaded
		/// </summary>
		public static string CustomEnvironmentConfigLocation { get { return _customEnvironmentConfigLocation; } }

		/// <summary>
		/// Asynchronously initialize the environment config doc and instantiate it for retrieving urls.
		/// </summary>
		/// <param name="coreState">Core instance to call coreState and coreTables functionality</param>
		/// <param name="onComplete">Action to run when complete</param>
		public static void LoadEnvironmentConfigReaderAsync(ICoreState coreState, Action<bool> onComplete, bool forceRefresh = false)
		{
			// A loaded environment is reused unless forceRefresh is set, so a later config change
			// only takes effect through a forced refresh.
			if(!forceRefresh && EnvironmentConfigReader.Environment != null)
			{
				//Url environment already initialized.
				SysAction.RunAction(onComplete, true);
				return;
			}

			// Reports false and loads nothing; callers still get a URL from the built-in defaults
			// because the environment stays null.
			if(coreState == null)
			{
				//If the core state isn't initialized yet we need to defer this load
				SysAction.RunAction(onComplete, false);
				return;
			}

			// When a custom location is set and no refresh is forced, onComplete is never called
			// from this branch, so callers waiting on it will not continue.
			if(forceRefresh || string.IsNullOrEmpty(CustomEnvironmentConfigLocation))
			{
				//We default to loading the environment config doc from the GlobalData db. If a 
				//prerequisite can be setup then perform that.
				SetupPrerequisiteDoc?.Invoke();

				// onComplete runs only from this callback, so its timing depends on when
				// GlobalData returns the bytes.
				coreState.CoreTables.GlobalData.GetAsync(GlobalDataType.EnvironmentConfigDoc, bytes =>
				{
					// Retrieve the global data doc
					var result = LoadEnvironmentConfigReaderFromBytes(bytes);
					SysAction.RunAction(onComplete, result);
				});
			}
		}
		
		/// <summary>
		/// Load the environment config doc being used to retrieve urls from the given bytes
		/// </summary>
		/// <param name="bytes">Bytes containing the environment config doc</param>
		/// <returns>True if the environment config doc was loaded</returns>
		private static bool LoadEnvironmentConfigReaderFromBytes(byte[] bytes)
		{
			var environmentConfigDoc = new EnvironmentConfigDoc();
			// Null bytes or a doc that fails to load both give false and leave the previous
			// environment untouched.
			if(bytes != null)
			{
				if(environmentConfigDoc.Load(bytes))
				{
					return InitializeEnvironmentConfigReader(environmentConfigDoc);
				}
			}

			return false;
		}

		/// <summary>
		/// Initialize the environment config reader with the given doc
		/// </summary>
		/// <param name="doc">Environment config doc to initialize the reader with</param>
		/// <returns>True if successfully initialized, false otherwise</returns>
		private static bool InitializeEnvironmentConfigReader(EnvironmentConfigDoc doc)
		{
			// The reader is keyed by the current region and environment, so a change to either
			// needs a forced reload to be picked up.
			var regionKey = ApplicationRegion.ApplicationRegionToKey(ApplicationRegion.GetApplicationRegion());
			var environment = ApplicationEnvironment.ApplicationEnvironmentToString(ApplicationEnvironment.GetApplicationEnvironment());

			return EnvironmentConfigReader.Initialize(doc, regionKey, environment);
		}

		/// <summary>
		/// Fix the given url to be prefixed with http or https as required
		/// </summary>
		/// <param name="url">URL to check prefix for</param>
		/// <param name="prefix">Item for whether the URL needs to be prefixed with something</param>
		/// <returns>The url now fixed with the correct prefix</returns>
		private static string FixPrefix(string url, UrlPrefixEnum prefix)
		{
			// A null or empty URL passes through unchanged, so a missing URL does not become a
			// bare scheme.
			if(!string.IsNullOrEmpty(url))
			{
				switch(prefix)
				{
					case UrlPrefixEnum.HTTP:
						return "http://" + UrlHelper.StripScheme(url);
					case UrlPrefixEnum.HTTPS:
						return "https://" + UrlHelper.StripScheme(url);
				}
			}
			return url;
		}

		/// <summary>
		/// Guess which BuildProductEnum to use based upon the current region. Used when we don't get passed a valid one
		/// </summary>
		/// <returns>The guessed BuildProductEnum</returns>
		private static BuildProductEnum GuessBuildProduct()
		{
			//Not passed a valid product. Guess by region:
			var product = BuildType.Product;
			// Only these four products are trusted as they are; any other build product falls
			// through to the culture-based guess.
			if(product == BuildProductEnum.Jalterel29 ||
				product == BuildProductEnum.Jalterel30 ||
				product == BuildProductEnum.Jalterel31 ||
				product == BuildProductEnum.JalterelMobile)
			{
				return BuildType.Product;
			}
			var curr = Cultures.Current;
			//EST
			if(string.Compare(curr, "en-US", StringComparison.OrdinalIgnoreCase) == 0 ||
				string.Compare(curr, "fr-CA", StringComparison.OrdinalIgnoreCase) == 0 ||
				string.Compare(curr, "es-MX", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return BuildProductEnum.Jalterel29;
			}
			//Guess a product
			return BuildProductEnum.JalterelMobile;
		}

		/// <summary>
		/// Gets the intended URL from a key
		/// </summary>
		/// <param name="urlType">The service for which the desired URL will be returned</param>
		/// <returns> The appropriate URL for the service</returns>
		public static string GetDefaultURL(UrlEnum urlType, BuildProductEnum product = BuildProductEnum.None)
		{
			// None means no product was given, so one is guessed from the build type or the
			// culture.
			if(product == BuildProductEnum.None)
			{
				product = GuessBuildProduct();
			}

			// EIA and EIC regions get their own hosts for many services; any other region gets the
			// general host. Unknown URL types return an empty string, not null.
			switch(urlType)
			{
				case UrlEnum.PowerSourceURL:
					return "http://www.vendor.example/multi-version";
				case UrlEnum.DigitalDownloadURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://eservice.g1.vendor.example?t=";
						case ApplicationRegionEnum.EIC:
							return "https://eservice.g2.vendor.example?t=";
						default:
							return "https://eservice.vendor.example/apps/esc/SeamlessLogin?t=";
					}
				case UrlEnum.PowerBuyURL:
					return "https://otc.vendor.example/lms/console/#/login?t=";
				case UrlEnum.RenewalURL:
					if(product == BuildProductEnum.Jalterel30)
						return "https://www.vendor.example/xr-renew?keycode=";
					else
						return "https://www.vendor.example/renew?SFCID=CAMPAIGN_ID_PLACEHOLDER&keycode=";
				case UrlEnum.ServiceUpgradeURL:
					return "http://www.vendor.example/servicepacks";
				case UrlEnum.CatalogServiceUpgradeURL:
					// Lowercases the current culture to form the path, so "en-US" gives
					// ".../en-us/subscription.html".
					return string.Format("http://www.vendor.example/{0}/subscription.html", Cultures.Current.ToLower());
				case UrlEnum.ConnectURL:
					return "https://apps.contents.example";
				case UrlEnum.ActivateURL:
					return "https://contents.example/contents";
				case UrlEnum.ContentManagerURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://g1.estimating.example/xss";
						case ApplicationRegionEnum.EIC:
							return "https://g2.estimating.example/xss";
					}
					return "https://estimating.example/xss";
				case UrlEnum.EstimatesSupportLogin:
					return "https://estimating.example/xwadmin/users";
				case UrlEnum.ContentsSupportLogin:
					return "https://contents.example/xwadmin/users";
				case UrlEnum.EstimatesPortalURL:
					return "https://apps.estimating.example";
				case UrlEnum.XooTechApiURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://g1.estimating.example/xo";
						case ApplicationRegionEnum.EIC:
							return "https://g2.estimating.example/xo";
					}
					return "https://estimating.example/xo";
				case UrlEnum.JalterelKnowledgebaseURL:
					return "https://www.vendor.example/solutions/claims-estimating/estimating/28/desktop/";
				case UrlEnum.PhotoDocumentionURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://g1.estimating.example/gallery";
						case ApplicationRegionEnum.EIC:
							return "https://g2.estimating.example/gallery";
					}
					return "https://www.estimatingonline.example/gallery";
				case UrlEnum.LordevexHelpURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://apps.g1.analysis.example";
						case ApplicationRegionEnum.EIC:
							return "https://apps.g2.analysis.example";
					}
					return "https://www.analysis.example";
				case UrlEnum.FendanexReportIssueURL:
					return "https://www.vendor.example";
				case UrlEnum.FendanexInsightURL:
					return "https://vendorknowledge.example";
				case UrlEnum.JalterelUsageURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://g1.estimating.example";
						case ApplicationRegionEnum.EIC:
							return "https://g2.estimating.example";
					}
					return "https://estimating.example";
				case UrlEnum.FendanexIdCreateAccountURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://www.g1.vendor.example/id/CreateAccount";
						case ApplicationRegionEnum.EIC:
							return "https://www.g2.vendor.example/id/CreateAccount";
					}
					return "https://www.vendor.example/id/CreateAccount";
				case UrlEnum.FendanexIdLoginURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://www.g1.vendor.example/id";
						case ApplicationRegionEnum.EIC:
							return "https://www.g2.vendor.example/id";
					}
					return "https://www.vendor.example/id";
				case UrlEnum.FendanexIdForgotPasswordURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://www.g1.vendor.example/id/ForgotPasswordOrID";
						case ApplicationRegionEnum.EIC:
							return "https://www.g2.vendor.example/id/ForgotPasswordOrID";
					}
					return "https://www.vendor.example/id/ForgotPasswordOrID";
				case UrlEnum.LordevexReportLaunchURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://apps.g1.analysis.example/apps/xnportal/remoteLogin.jsp";
						case ApplicationRegionEnum.EIC:
							return "https://apps.g2.analysis.example/apps/xnportal/remoteLogin.jsp";
					}
					return "https://apps.vendor.example/apps/xnportal/remoteLogin.jsp";
				case UrlEnum.LordevexMyInformation:
					if(ApplicationRegion.GetApplicationRegion() == ApplicationRegionEnum.EIA)
						return "http://my.vendor.example";
					return "http://s1120.t.en25.com/e/f2";
				case UrlEnum.ClaimXPUILocationURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://uk.lossportal.example";
						case ApplicationRegionEnum.EIC:
							return "https://au.lossportal.example";
					}
					return "https://lossportal.example";
				case UrlEnum.UserGuidesURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "http://s3-us-west-2.amazonaws.com/vendor.userguides/helps.xml";
						case ApplicationRegionEnum.EIC:
							return "http://s3-us-west-2.amazonaws.com/vendor.userguides/helps.xml";
					}
					return "http://s3-us-west-2.amazonaws.com/vendor.userguides/helps.xml";
				case UrlEnum.TrainingURL:
					return "http://intranet.customer.example/afclaims/appstrain/estimating/training.htm";
				case UrlEnum.FireTrainingURL:
					return "http://intranet.customer.example/afclaims/appstrain/fire2.htm";
				case UrlEnum.ApiURL:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "https://g1.estimating.example/api";
						case ApplicationRegionEnum.EIC:
							return "https://g2.estimating.example/api";
					}
					return "https://estimating.example/api";
				case UrlEnum.ApiURLXco:
					// An empty string here means the service is not available in EIA and EIC.
					// Because it is not null, the caller still returns a UrlWithData for it.
					ApplicationRegionEnum apiRegion = ApplicationRegion.GetApplicationRegion();
					if(apiRegion == ApplicationRegionEnum.EIA || apiRegion == ApplicationRegionEnum.EIC)
					{
						//G1 and G2 regions don't have an XCO connection at this time
						return "";
					}
					else
					{
						return "https://estimating.example/xcoapi";
					}
				case UrlEnum.HelpDocumentationURL:
					return "http://desktophelp.example/index.htm#t=helps%2FLog_in_and_Setup.htm";
				case UrlEnum.TutorialsURL:
					return "https://www.vendorvideo.example/media/The+next+version+of+the+desktop+app/0_a1h4rteh";
				case UrlEnum.XNUrl:
					switch(ApplicationRegion.GetApplicationRegion())
					{
						case ApplicationRegionEnum.EIA:
							return "http://xnapi-prod.g1.vendor.example/";
						case ApplicationRegionEnum.EIC:
							return string.Empty;
					}
					return "http://csw1pcomm-vip.vendor.example/";

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Gets the intended URL from a key along with associated data
		/// </summary>
		/// <param name="urlType">Url type to get the associated url for</param>
		/// <param name="coreState">Core instance to call coreState and coreTables functionality</param>
		/// <param name="onComplete">Action to run with the result of the url</param>
		public static void GetUrlWithDataAsync(UrlEnum urlType, UrlPrefixEnum prefix, ICoreState coreState, Action<UrlWithData> onComplete)
		{
			//Ensure we have the environment config reader loaded.
			LoadEnvironmentConfigReaderAsync(coreState, result =>
			{
				//Then get the requested url
				var urlWithData = GetUrlWithDataAfterLoadingEnvironmentalConfigReader(urlType, prefix, coreState);
				SysAction.RunAction(onComplete, urlWithData);
			});
		}

		/// <summary>
		/// Command-line values are returned as given and skip both the settings override and the
		/// prefix fix-up.
		/// </summary>
		private static UrlWithData GetUrlWithDataAfterLoadingEnvironmentalConfigReader(UrlEnum urlType, UrlPrefixEnum prefix, ICoreState coreState)
		{
			string url = null;
			string data = null;

			//If they have passed a custom url as a command line parameter use that
			switch(urlType)
			{
				//If they passed in a custom API URL
				case UrlEnum.ApiURL:
				case UrlEnum.ApiURLXco:
					List<string> customUrl;
					// Both API URL types share the single ApiUrl parameter, and only its first
					// value is used.
					if(XwCommandLine.Parameters.TryGetValue(ParameterID.ApiUrl, out customUrl) &&
						customUrl.Any())
						return new UrlWithData(customUrl.First(), null);
					break;

				//If they passed in a custom HelpsFile URL specifying which helps we should use
				case UrlEnum.HelpsFileURL:
					if(XwCommandLine.Parameters.TryGetValue(ParameterID.UseTestHelps, out List<string> useTestHelpsFile) &&
						useTestHelpsFile.Any())
					{
						return new UrlWithData(useTestHelpsFile.First(), null);
					}
					break;
			}

			//Start by fetching the url from our XML environment config doc.
			if(EnvironmentConfigReader.Environment != null)
			{
				switch(urlType)
				{
					case UrlEnum.ApiURL:
						url = EnvironmentConfigReader.Environment.ApiUrl;
						break;
					case UrlEnum.ApiURLXco:
						url = EnvironmentConfigReader.Environment.ApiUrlXco;
						break;
					default:
						// A URL type missing from the doc leaves url null, and no built-in default
						// is used for it even when one exists.
						var urlGroup = EnvironmentConfigReader.GetUrlDoc(urlType, prefix);
						if(urlGroup != null)
						{
							url = urlGroup.URL;
							data = urlGroup.Data;
						}
						break;
				}
			}
			else
			{
				//If there is no XML config, revert to default url. 
				url = GetDefaultURL(urlType, coreState?.InstanceProduct ?? 0);
			}

			//We do this last as the Ini file should override previously set values
			var iniOverrideKey = UrlUtils.UrlEnumToKey(urlType);
			// URL types with no settings key cannot be overridden from the settings file.
			if(!string.IsNullOrEmpty(iniOverrideKey))
			{
				var iniOverrideValue = DataIni.GetSystemSettingString(iniOverrideKey, null);
				if(!string.IsNullOrEmpty(iniOverrideValue))
				{
					url = iniOverrideValue;
				}
			}

			//Check for any prefix requirements.
			url = FixPrefix(url, prefix);
			// Returns null when no source produced a URL, so callers must handle a null result.
			if(url != null)
			{
				var result = new UrlWithData(url, data);
				return result;
			}

			return null;
		}

		/// <summary>
		/// Gets the intended URL from a key
		/// </summary>
		/// <param name="urlType">Url type to get the associated url for</param>
		/// <param name="coreState">Core instance to call coreState and coreTables functionality</param>
		/// <param name="onComplete">Action to run with the result of the url</param>
		public static void GetUrlAsync(UrlEnum urlType, UrlPrefixEnum prefix, Core.Interface.ITables.ICoreState coreState, Action<string> onComplete)
		{
			// A null result is passed on as a null string.
			GetUrlWithDataAsync(urlType, prefix, coreState, urlWithData => { SysAction.RunAction(onComplete, urlWithData == null ? null : urlWithData.Url); });
		}
	}
}
