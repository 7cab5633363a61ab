/*
 * Configures a retrieve from the online destination. The title and target come from resources and
 * the transfer service, and validation reuses cached connection results from XidInstanceInfo
 * unless they show a failed attempt with nothing loaded.
 */
using System.Text.RegularExpressions;
using Core.Busi;
using Core.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers
{
    public class OnlineRetrieveController : DataTransferConfigurationController
    {
        private IXm8State _xm8State;

        public OnlineRetrieveController(IXm8State xm8State) : base(XfrDestinationType.Online, XfrAction.Retrieve)
        {
            _xm8State = xm8State;
        }

        public override string Title
        {
            // The resource is formatted with an empty argument and then all apostrophes are
            // removed.
            get { return Regex.Replace(RS.DATA_TRANSFER_RETRIEVE_FROM_ONLINE(string.Empty), "'", string.Empty); }
        }

        public override string GetTarget()
        {
            return DataTransferService.GetFullUserName();
        }

        public override void Validate(System.Action<bool, string, System.Collections.Generic.Dictionary<int, string>> onComplete)
        {
            // Credentials are rechecked only when no instances are cached, an error message
            // exists, and no connection was made. Otherwise the cached state is reported straight
            // to onComplete.
            if (XidInstanceInfo.DictionaryOfInstances == null && !string.IsNullOrEmpty(XidInstanceInfo.ErrorMessage) && !XidInstanceInfo.WasConnectionMade)
            {
                DataTransferService.ValidateCredentials(_xm8State.UserRecord, ProfileVersionData.GetFullVersionText(_xm8State, true), onComplete);
            }
            else
            {
                onComplete(XidInstanceInfo.WasConnectionMade, XidInstanceInfo.ErrorMessage, XidInstanceInfo.DictionaryOfInstances);
            }
        }

    }
}
