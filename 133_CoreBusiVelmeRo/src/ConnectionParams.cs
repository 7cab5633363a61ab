/*
 * Holds the settings for one connection: protocol parameters, which outbox kinds to send, which
 * users to request for, an optional smart object type and a culture. The outbox choice is a flag
 * set read through the Send* properties. Serialize and Deserialize round-trip everything except
 * the culture as four dot-separated fields, and leave the smart object type field empty when it is
 * unset.
 */
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
    public class ConnectionParams
    {
        [NotNull]
        private ProtocolParams _protocolParams;

        [NotNull]
        public ProtocolParams ProtocolParams
        {
            get
            {
                // A missing value is lazily replaced with an all-Skip ProtocolParams, so the
                // getter never returns null, even after null is assigned through the setter or the
                // constructor.
                if (_protocolParams == null)
                {
                    _protocolParams = new ProtocolParams(LicenseStyleEnum.Skip, RegisterStyleEnum.Skip, InventoryStyleEnum.Skip,
                                          UploadDownloadStyleEnum.Skip);
                }
                return _protocolParams;
            }
            set
            {
                _protocolParams = value;
            }
        }

        private OutboxFlagEnum _sendBoxes = OutboxFlagEnum.Default;
        private RequestForUsersEnum _requestForUsers = RequestForUsersEnum.All;
        /// <summary>
        /// Minus one marks that no smart object type is set. The field is readonly, so only the
        /// constructor can change it.
        /// </summary>
        private readonly SmartObjectTypeEnum _smartObjectType = (SmartObjectTypeEnum) (-1);

        private string _culture;

        public ConnectionParams(
            ProtocolParams protocolParams,
            OutboxFlagEnum sendBoxes = OutboxFlagEnum.Default,
            RequestForUsersEnum requestForUsers = RequestForUsersEnum.All,
            SmartObjectTypeEnum smartObjectType = (SmartObjectTypeEnum)(-1),
            string culture = "")
        {
            _protocolParams = protocolParams;
            _sendBoxes = sendBoxes;
            _requestForUsers = requestForUsers;
            _smartObjectType = smartObjectType;
            _culture = culture;
        }

        public string Culture { get { return _culture; } }

        public SmartObjectTypeEnum SmartObjectType { get { return _smartObjectType; } }

        public OutboxFlagEnum SendBoxes
        {
            get { return _sendBoxes; }
            set { _sendBoxes = value; }
        }

        public RequestForUsersEnum RequestForUsers
        {
            get { return _requestForUsers; }
            set { _requestForUsers = value; }
        }

        /// <summary>
        /// Each Send* property tests one bit of the flag set. For example, when SendBoxes is
        /// QuickReq | Outbox, both SendQuickReq and SendOutbox return true.
        /// </summary>
        public bool SendQuickReq { get { return (_sendBoxes & OutboxFlagEnum.QuickReq) != 0; } }
        public bool SendAuto { get { return (_sendBoxes & OutboxFlagEnum.Auto) != 0; } }
        public bool SendFeedback { get { return (_sendBoxes & OutboxFlagEnum.Feedback) != 0; } }
        public bool SendOutbox { get { return (_sendBoxes & OutboxFlagEnum.Outbox) != 0; } }
        public bool SendDataCol { get { return (_sendBoxes & OutboxFlagEnum.DataCol) != 0; } }

        public string Serialize()
        {
            // Enums are written as their integer values. When the smart object type is minus one,
            // the fourth field is empty, so the string ends with a dot.
            return string.Format("{0}.{1}.{2}.{3}",
                ProtocolParams.Serialize(),
                ((int)_sendBoxes).ToString(),
                ((int)_requestForUsers).ToString(),
                (int)_smartObjectType == -1 ? string.Empty : ((int)_smartObjectType).ToString());
        }

        public static ConnectionParams Deserialize(string serialized)
        {
            string[] parts = serialized.Split('.');

            // The method returns null when the input does not split into exactly four parts. It
            // also returns null when the second part, the third part or a non-empty fourth part is
            // not an integer.
            if (parts.Length != 4)
                return null;

            ProtocolParams protocolParams = ProtocolParams.Deserialize(parts[0]);
            int sendBoxesInt;

            if (!int.TryParse(parts[1], out sendBoxesInt))
                return null;

            OutboxFlagEnum sendBox = (OutboxFlagEnum)sendBoxesInt;

            if (!int.TryParse(parts[2], out sendBoxesInt))
                return null;

            RequestForUsersEnum requestForUsers = (RequestForUsersEnum)sendBoxesInt;

            SmartObjectTypeEnum soType = (SmartObjectTypeEnum)(-1);

            if (parts[3].Length > 0)
          {
                if (!int.TryParse(parts[3], out sendBoxesInt))
                    return null;

                soType = (SmartObjectTypeEnum)sendBoxesInt;
            }

            // The culture is not encoded, so the result always has the default empty culture.
            return new ConnectionParams(protocolParams, sendBox, requestForUsers, soType);
        }

    }
}
