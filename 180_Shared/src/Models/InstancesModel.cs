/*
 * Holds the instances a user can pick from, stores the chosen one in preferences and announces it
 * to the server, and maps instance statuses to validity, error text and login analytics. The main
 * constructor seeds ChosenInstanceId from the stored preference. Callers change ChosenInstanceId
 * and then call SaveInstanceChoiceAsync, which compares the choice with the stored id before
 * overwriting it, then updates global state, analytics and the shared network headers, and finally
 * registers the instance. The static helpers group statuses the same way: Unpaid and InGracePeriod
 * together, KryptosFeaturesNotLicensed on its own, and every other status falls to a default.
 */
using System;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Ixrerio.Data.NetworkingModels;
using Core.Sys.NoRes;
using Shared.Data;
using Shared.IoC;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Shared.Networking.Config;
using Shared.Res;

namespace Shared.Models
{
    public class InstancesModel
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so members that read preferences
        /// need the three-argument constructor.
        /// </summary>
        private IPreferences _preferences;
        private bool _isSameInstanceAfterSave;

        public InstanceResponse[] Instances { get; private set; }
        public int[] InstanceIds { get; private set; }

        public int ChosenInstanceId { get; set; }

        public bool IsSameInstanceAsPrevious
        {
            // True when nothing is stored yet as well as when the choice matches the stored id, so
            // a first-time pick counts as "same".
            get { return ChosenInstanceId == _preferences.InstanceId || !HasInstanceBeenSet; }
        }

        public bool IsSameInstanceAfterSave
        {
            get { return _isSameInstanceAfterSave; }
        }

        public bool HasInstanceBeenSet
        {
            // Both -1 and 0 count as no stored instance.
            get { return _preferences.InstanceId != -1 && _preferences.InstanceId != 0; }
        }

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

        public async Task SaveInstanceChoiceAsync()
        {
            GlobalXm8StateWrapper.Xm8State.SetInstance(ChosenInstanceId);
            // Captured before the preference is overwritten on the next line; read afterwards, it
            // would always be true.
            _isSameInstanceAfterSave = IsSameInstanceAsPrevious;
            _preferences.InstanceId = ChosenInstanceId;

            // If no instance matches the chosen id, the stored name becomes null.
            var chosenInstance = System.Linq.Enumerable.FirstOrDefault(Instances, instance => instance.Id == ChosenInstanceId);

            _preferences.InstanceName = chosenInstance?.Name;

            AnalyticsWrapper.SharedInstance?.AddInstanceId(ChosenInstanceId);

            CommonHeaders headers = new CommonHeaders();
            headers.CultureCode = _preferences.CultureCode;
            headers.DeviceId = _preferences.InstallId;
            // Read from preferences after the new id was written, so the headers already carry the
            // chosen instance for the registration call below.
            headers.InstanceId = _preferences.InstanceId;

            IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.CommonHeaders = headers;

            var network = NetworkApi.Resolve<IUserApi>();

            try
            {
                // A failure here is only logged; the preference, global state and headers set
                // above stay changed and the task still completes normally.
                await network.Execute(api => api.RegisterInstance(AnalyticsWrapper.SharedInstance.InstallId));
            }
            catch (Exception e)
            {
                IMobileLogger logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                var message = $"RegisterInstance API caused an exception: {e.Message}";
                logger.Log(MessageLevel.Error, MessageSensitivity.None, message);
            }
        }

        public static bool IsInstanceStatusValid(InstanceStatus status)
        {
            // Only Unlocked and Active are usable; every other status is treated as invalid.
            return status == InstanceStatus.Unlocked || status == InstanceStatus.Active;
        }

        public static string GetInstanceErrorMessage(InstanceResponse instance)
        {
            switch (instance.Status)
            {
                case InstanceStatus.Unpaid:
                case InstanceStatus.InGracePeriod:
                    return RS.IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE;
                case InstanceStatus.KryptosFeaturesNotLicensed:
                    return RS.MOBILE_LICENSE_TO_PROCEED;
                default:
                    // Statuses without a local string fall back to the text the server sent with
                    // the instance.
                    return instance.StatusMessage;
            }
        }

        public static string GetInstanceErrorTitle(InstanceStatus status)
        {
            switch (status)
            {
                case InstanceStatus.Unpaid:
                case InstanceStatus.InGracePeriod:
                    return RS.ACCOUNT_EXPIRED;
                case InstanceStatus.KryptosFeaturesNotLicensed:
                    return RS.MOBILE_LICENSE_REQUIRED;
                default:
                    return string.Empty;
            }
        }

        public static void LogLoginError(InstanceStatus status)
        {
            switch (status)
            {
                case InstanceStatus.Unpaid:
                case InstanceStatus.InGracePeriod:
                    LoginLogger.AccountExpired();
                    break;
                case InstanceStatus.KryptosFeaturesNotLicensed:
                    LoginLogger.NoMobileLicense();
                    break;
                default:
                    // Statuses outside the expired and unlicensed groups log nothing.
                    return;
            }
        }
    }
}
