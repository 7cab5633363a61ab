/*
 * Exports one contact or company list row as a transfer file in a temporary folder and reports the
 * file's full path. Both public methods map the row's type text to a transfer data type, wrap the
 * row's code in a one-item transfer, and run it through the single engine built in the
 * constructor. A null row, an unrecognized type or any status other than Success leaves the out
 * path null and returns false.
 */
using System.IO;
using Core.MP;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using XfrStatus = Ixrerio.Busi.DataTransfer.XfrStatus;

namespace Ixrerio.MP.Contact.ViewModel
{
    public class TempXferPacker
    {
        private IXm8State _xm8State;
        private XfrEngine _xfrEngine;
        private ConflictActions _conflictActions;

        public TempXferPacker(IXm8State xm8State)
        {
            _xm8State = xm8State;
            _conflictActions = new ConflictActions();
            // The same state object fills both of the engine's first two parameters, and the one
            // ConflictActions instance is shared by the engine and every XfrData built below.
            _xfrEngine = new XfrEngine(_xm8State, _xm8State, _conflictActions);
        }


    #pragma warning disable 612,618
        public bool TryAddFileFromContactRow(ContactPagedSlRow contactPagedSLRow, out string fullFileName)
        {
            fullFileName = null;
            if (contactPagedSLRow == null)
                return false;
            var type = StringToEnum(contactPagedSLRow.Type);
            if (type == XfrDataType.None)
                return false;

            XfrItem slXferItem = 
                new XfrItem(type, null, contactPagedSLRow.Code, null);

            // The data is created as XfrDataType.All and only narrowed to the row's type after
            // Items is set, so the engine sees the specific type when DoTransfer runs.
            XfrData xfrData = new XfrData(XfrDataType.All, _xm8State, _xm8State, null, _conflictActions, null)
                                  {
                                      Action = XfrAction.Receive,
                                      Path = Path.Combine(Core.Data.Paths.TempPath, "Xfer")
                                  };
            xfrData.Items = new XfrItems { slXferItem };
            xfrData.DataType = type;

            // The file name is read from the same item instance placed in Items, and only after a
            // successful transfer.
            if (_xfrEngine.DoTransfer(xfrData) == XfrStatus.Success)
            {
                fullFileName = slXferItem.GetFullXferFilename();
                return true;
            }
            return false;
        }


        /// <summary>
        /// Repeats the contact version step for step; a change to the transfer setup in one method
        /// has to be made in the other too.
        /// </summary>
        public bool TryAddFileFromCompanyRow(CompanyPagedSlRow companyPagedSLRow, out string fullFileName)
        {
            fullFileName = null;
            if (companyPagedSLRow == null)
                return false;
            var type = StringToEnum(companyPagedSLRow.Type);
            if (type == XfrDataType.None)
                return false;

            XfrItem slXferItem =
                new XfrItem(type, null, companyPagedSLRow.Code, null);

            XfrData xfrData = new XfrData(XfrDataType.All, _xm8State, _xm8State, null, _conflictActions, null)
            {
                Action = XfrAction.Receive,
                Path = Path.Combine(Core.Data.Paths.TempPath, "Xfer")
            };
            xfrData.Items = new XfrItems { slXferItem };
            xfrData.DataType = type;

            if (_xfrEngine.DoTransfer(xfrData) == XfrStatus.Success)
            {
                fullFileName = slXferItem.GetFullXferFilename();
                return true;
            }
            return false;
        }

    #pragma warning restore 612,618

        /// <summary>
        /// Tries the localized row type texts first, then the fixed type names; any unmatched text,
        /// including null, yields None.
        /// </summary>
        private XfrDataType StringToEnum(string dataType)
        {
            // These equality checks run in order and the first match wins, so a localized text
            // equal to two resource values resolves to the earlier type.
            if (dataType == RS.CONTACT_SL_CR_EST)
                return XfrDataType.Contact;

            if (dataType == RS.CONTACT_COMPANY_SL)
                return XfrDataType.Company;

            if (dataType == RS.CONTACT_REF_SL)
                return XfrDataType.Reference;

            if (dataType == RS.CONTACT_CONTRACTOR_SL)
                return XfrDataType.Contractor;

            if (dataType == RS.CONTACT_AGENCY_SL)
                return XfrDataType.Agency;

            if (dataType == RS.CONTACT_CONTACT_SL)
                return XfrDataType.Contact31;
            
            switch (dataType)
            {
                // Both "ClaimRep" and "Estimator" map to Contact, while the plain "Contact" text
                // maps to Contact31, matching the CONTACT_CONTACT_SL case above.
                case "ClaimRep":
                case "Estimator":
                    return XfrDataType.Contact;
                case "Company":
                    return XfrDataType.Company;
                case "Reference":
                    return XfrDataType.Reference;
                case "Contractor":
                    return XfrDataType.Contractor;
                case "Agency":
                    return XfrDataType.Agency;
                case "Contact":
                    return XfrDataType.Contact31;

                // None is the failure signal the callers test for, so a new row type must be added
                // here or it cannot be exported.
                default:
                    return XfrDataType.None;
            }
        }
    }
}
