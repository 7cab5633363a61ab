/*
 * Configures a send to the online destination, where the user must first pick how conflicts are
 * handled. Three boolean properties act as a radio group over one ConflictAction value, and each
 * selection refreshes all bindings. Validation rejects an unset action before any credential check
 * and then follows the same cached-connection logic as the retrieve controller.
 */
using System.Text.RegularExpressions;
using Core.Busi;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers
{
    public class OnlineSendController : DataTransferConfigurationController
    {

        private IXm8State _xm8State;

        /// <summary>
        /// The default of None means that validation fails until one of the three options is
        /// selected.
        /// </summary>
        public OnlineSendController(IXm8State xm8State, ConflictActionEnum conflictActionEnum = ConflictActionEnum.None)
            : base(XfrDestinationType.Online, XfrAction.Send)
        {
            _xm8State = xm8State;
            ConflictAction = conflictActionEnum;
        }

        public ConflictActionEnum ConflictAction { get; private set; }

        public bool MergeOrRename
        {
            get { return ConflictAction == ConflictActionEnum.MergeOrRename; }
            set
            {
                // Setting false is ignored, so the stored action changes only when another option
                // is selected, as with radio buttons.
                if (value)
                {
                    ConflictAction = ConflictActionEnum.MergeOrRename;
                    // An empty property name refreshes all three flags at once, so the previously
                    // selected option unchecks.
                    OnChange(string.Empty);
                }
            }
        }

        public bool Overwrite
        {
            get { return ConflictAction == ConflictActionEnum.Overwrite; }
            set
            {
                if (value)
                {
                    ConflictAction = ConflictActionEnum.Overwrite;
                    OnChange(string.Empty);
                }
            }
        }

        public bool Skip
        {
            get { return ConflictAction == ConflictActionEnum.Skip; }
            set
            {
                if (value)
                {
                    ConflictAction = ConflictActionEnum.Skip;
                    OnChange(string.Empty);
                }
            }
        }

        public override string Title
        {
            get { return Regex.Replace(RS.DATA_TRANSFER_SEND_TO_ONLINE(string.Empty), "'", string.Empty); }
        }

        public override string GetTarget()
        {
            return DataTransferService.GetFullUserName();
        }

        public override void Validate(System.Action<bool, string, System.Collections.Generic.Dictionary<int, string>> onComplete)
        {
            // This check comes first, so a missing conflict choice is reported without touching
            // the network or credentials.
            if (ConflictAction == ConflictActionEnum.None)
            {
                SysAction.RunAction(onComplete, false, RS.DATA_TRANSFER_MUST_SELECT_CONFLICT_ACTION, null);
                return;
            }

            // Credentials are rechecked only when no instances are cached, an error message
            // exists, and no connection was made. Otherwise the cached result is reported
            // directly.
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
