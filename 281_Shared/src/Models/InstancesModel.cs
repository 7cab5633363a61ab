using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Sys;
using Core.Sys.NoRes;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Res;
using Shared.Util;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
    /// <summary>
    /// Holds the instance list and the user's choice, and persists that choice to preferences. The
    /// parameterless constructor leaves _preferences and Instances null, so the members that use
    /// them would throw on such an object.
    /// </summary>
    public class InstancesModel
    {
        private readonly IPreferences _preferences;
        private bool _isSameInstanceAfterSave;

        public InstanceResponse[] Instances { get; private set; }

        public int[] InstanceIds { get; private set; }

        public int ChosenInstanceId { get; set; }

        public Action<InstanceType> OnInstanceTypeChanged { get; set; }

        /// <summary>
        /// With no saved instance (none or automatic), any choice counts as the same instance.
        /// </summary>
        public bool IsSameInstanceAsPrevious => ChosenInstanceId == _preferences.InstanceId || !HasInstanceBeenSet;

        public bool IsSameInstanceAfterSave => _isSameInstanceAfterSave;

        public bool HasInstanceBeenSet => _preferences.InstanceId != (int) InstanceChoices.NoneSelected &&
                                          _preferences.InstanceId != (int) InstanceChoices.AutomaticallySelect;

        public InstancesModel(InstanceResponse[] instances, int[] instanceIds, [NotNull] IPreferences preferences)
        {
            Instances = instances;
            InstanceIds = instanceIds;
            ChosenInstanceId = preferences.InstanceId;
            _preferences = preferences;
        }

        public InstancesModel()
        {
        }

        /// <summary>
        /// Order matters. The same-instance flag is taken before InstanceId is overwritten, and the
        /// previous content-estimating flag is read before it is changed, so the type-change
        /// callback can compare old with new.
        /// </summary>
        public async Task SaveInstanceChoiceAsync()
        {
            GlobalXm8StateWrapper.Xm8State.SetInstance(ChosenInstanceId);

#if false // The desktop's instance list (015's InstanceResponse) carries no instance type, and its preferences
          // (IPreferences) hold no content-estimating flag: nothing here to compare or to report.
            var prevProjectType = _preferences.IsZaldeRixInstance;
#endif
            // An id not in Instances leaves the saved name null.
            var instance = Instances.FirstOrDefault(x => x.Id == ChosenInstanceId);
            _isSameInstanceAfterSave = IsSameInstanceAsPrevious;
            _preferences.InstanceId = ChosenInstanceId;
            _preferences.InstanceName = instance?.Name;
#if false // See above: no instance type on the desktop.
            _preferences.IsZaldeRixInstance = instance != null &&
                                                  instance.InstanceType == InstanceType.ContentEstimating;

            if (instance != null)
            {
                AppStateLogger.Instance(instance.Id, instance.Name, instance.InstanceType.ToString());
            }

            // Fires only when the content-estimating flag actually flipped for a known instance.
            if (prevProjectType != _preferences.IsZaldeRixInstance &&
                instance != null && _preferences.InstanceId != (int) InstanceChoices.NoneSelected)
            {
                OnInstanceTypeChanged?.Invoke(instance.InstanceType);
            }
#endif

            // Common headers are rebuilt after the preferences change so later requests carry the
            // new InstanceId.
            var commonHeaders = new CommonHeaders
            {
                CultureCode = _preferences.CultureCode,
                DeviceId = _preferences.InstallId,
                InstanceId = _preferences.InstanceId
            };
            IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.CommonHeaders = commonHeaders;

            await CallRegisterInstanceAsync();
        }

        /// <summary>
        /// Registration failures are logged as warnings and swallowed, so saving an instance choice
        /// never fails because of this call.
        /// </summary>
        public async Task CallRegisterInstanceAsync()
        {
            var userApi = NetworkApi.Resolve<IUserApi>();

            try
            {
                await userApi.Execute(api => api.RegisterInstance(string.Empty));
            }
            catch (Exception e)
            {
                LogRegisterInstanceAsyncException(e);
            }
        }

        public static void LogRegisterInstanceAsyncException(Exception e)
        {
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            var msg = $"RegisterInstance API caused an exception: {e.Message}";
            logger.Log(MessageLevel.Warning, MessageSensitivity.None, msg);
        }

        /// <summary>
        /// Only the success codes (015's 100 to 104) count as valid; 275's login asks it before saving the
        /// chosen instance.
        /// </summary>
        public static bool IsInstanceStatusValid(InstanceStatus status)
        {
            return status >= InstanceStatus.SuccessCurrentPlatform && status <= InstanceStatus.SuccessAdmin;
        }

#if false // Called only by the Android app (275): written against the mobile server's instance statuses
          // (Success, SuccessExpires, Warn/ErrorAccountExpired, ErrorMobileLicenseRequired), which the desktop's
          // InstanceStatus (015: success and failure codes 100-104 and 500-506) does not hold.
        /// <summary>
        /// Any status without a specific message falls back to the server's StatusMessage. The
        /// title method returns an empty string for those same statuses.
        /// </summary>
        public static string GetInstanceErrorMessage(InstanceResponse instance)
        {
            switch (instance.Status)
            {
                case InstanceStatus.WarnAccountExpired:
                case InstanceStatus.ErrorAccountExpired: return RS.IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE;
                case InstanceStatus.ErrorMobileLicenseRequired: return RS.MOBILE_LICENSE_TO_PROCEED;
                default: return instance.StatusMessage;
            }
        }

        public static string GetInstanceErrorTitle(InstanceStatus status)
        {
            switch (status)
            {
                case InstanceStatus.WarnAccountExpired:
                case InstanceStatus.ErrorAccountExpired: return RS.ACCOUNT_EXPIRED;
                case InstanceStatus.ErrorMobileLicenseRequired: return RS.MOBILE_LICENSE_REQUIRED;
                default: return string.Empty;
            }
        }

        public static void LogLoginError(InstanceStatus status)
        {
            switch (status)
            {
                case InstanceStatus.WarnAccountExpired:
                case InstanceStatus.ErrorAccountExpired:
                    LoginLogger.AccountExpired();
                    break;
                case InstanceStatus.ErrorMobileLicenseRequired:
                    LoginLogger.NoMobileLicense();
                    break;
            }
        }
#endif

        private bool IsSavedInstance(InstanceResponse instance)
        {
            return instance.Id == ChosenInstanceId;
        }
    }
}
