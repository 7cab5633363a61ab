/*
 * Wraps a VendorUpdate smart object whose values are kept as string properties keyed by PropertyID
 * instead of in fields of this class. Each property reads through GetPropertyValue and writes
 * through AddProperty. The constructor stores the operation's name, which Operation later parses
 * back.
 */
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;

namespace Core.Busi.SmartObjects
{
    public class VendorUpdate : SmartObject
    {
        /// <summary>
        /// The operation is stored at construction, so Operation can be read on every instance
        /// built this way.
        /// </summary>
        public VendorUpdate (ICoreState state, SmartObjectOperations opr)
            : base (SmartObjectTypeEnum.VendorUpdate, state)
        {
            AddProperty (PropertyID.AcsOperation, opr.ToString(), true);
        }

        public string ClaimNumber
        {
            get { return GetPropertyValue (PropertyID.ClaimNum); }
            set { AddProperty (PropertyID.ClaimNum, value, true); }
        }

        public string InsuredName
        {
            get { return GetPropertyValue (PropertyID.InsuredName); }
            set { AddProperty (PropertyID.InsuredName, value, true); }
        }

        public string EstimateName
        {
            get { return GetPropertyValue (PropertyID.EstName); }
            set { AddProperty (PropertyID.EstName, value, true); }
        }

        /// <summary>
        /// Writes under the IPAddress property ID and, like TransactionID2, passes false where the
        /// other setters pass true.
        /// </summary>
        public string TransactionID
        {
            get { return GetPropertyValue (PropertyID.IPAddress); }
            set { AddProperty (PropertyID.IPAddress, value, false); }
        }

        public string TransactionID2
        {
            get { return GetPropertyValue (PropertyID.BaselineRcvValue); }
            set { AddProperty (PropertyID.BaselineRcvValue, value, false); }
        }

        public SmartObjectOperations Operation
        {
            get
            {
                // Enum.Parse turns the stored name back into the enum value and throws if the text
                // names no member.
                return (SmartObjectOperations) System.Enum.Parse (
                    typeof (SmartObjectOperations),
                    GetPropertyValue (PropertyID.AcsOperation));
            }
        }
    }
}
