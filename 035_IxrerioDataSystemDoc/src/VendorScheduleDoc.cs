/*
 * Describes one vendor schedule entry as attributes on a contained element: a dataset ID, name,
 * type, active flag and six schedule strings in res, cmc and farm pairs, each with a Sup variant.
 * Every property maps straight to one attribute with no checks, except IsUnknown, which is worked
 * out from the ID and the type on each read. VendorSchedulesDoc holds these entries and looks them
 * up by dataset ID.
 */
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    public class VendorScheduleDoc : XactDocContained
    {
        /// <summary>
        /// Dataset ID value that IsUnknown treats as unknown.
        /// </summary>
        public const string UNKNOWN_ID = "0";

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VendorSchedule");
        private static readonly XMLTag ATTR_DS_ID = XMLTagStrings.GetTag("datasetID");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_ACTIVE = XMLTagStrings.GetTag("active");
        private static readonly XMLTag ATTR_RES = XMLTagStrings.GetTag("res");
        private static readonly XMLTag ATTR_RES_SUP = XMLTagStrings.GetTag("resSup");
        private static readonly XMLTag ATTR_CMC = XMLTagStrings.GetTag("cmc");
        private static readonly XMLTag ATTR_CMC_SUP = XMLTagStrings.GetTag("cmcSup");
        private static readonly XMLTag ATTR_FARM = XMLTagStrings.GetTag("farm");
        private static readonly XMLTag ATTR_FARM_SUP = XMLTagStrings.GetTag("farmSup");

        public VendorScheduleDoc() : base(TAG_NAME)
        {
        }

        public VendorScheduleDoc(VendorScheduleDoc peer) : base(peer)
        {
        }

        public string DatasetID
        {
            get { return ReadString(ATTR_DS_ID); }
            set { Write(ATTR_DS_ID, value); }
        }

        public bool IsUnknown
        {
            // This uses an exact string comparison against UNKNOWN_ID rather than
            // DatasetIDsAreEqual, so an ID of "00" is not unknown here even though
            // VendorSchedulesDoc.DatasetIDsAreEqual matches it to "0"; either condition alone
            // makes the result true.
            get { return DatasetID == UNKNOWN_ID || Type == ScheduleType.Unknown; }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public ScheduleType Type
        {
            // The stored int is cast straight to ScheduleType, so a number with no named member
            // comes back as that raw enum value without error.
            get { return (ScheduleType)ReadInt(ATTR_TYPE); }
            set { Write(ATTR_TYPE, (int)value); }
        }

        public bool Active
        {
            get { return ReadBool(ATTR_ACTIVE); }
            set { Write(ATTR_ACTIVE, value); }
        }

        public string ResSchedule
        {
            get { return ReadString(ATTR_RES); }
            set { Write(ATTR_RES, value); }
        }

        public string ResSupSchedule
        {
            get { return ReadString(ATTR_RES_SUP); }
            set { Write(ATTR_RES_SUP, value); }
        }

        public string CmcSchedule
        {
            get { return ReadString(ATTR_CMC); }
            set { Write(ATTR_CMC, value); }
        }

        public string CmcSupSchedule
        {
            get { return ReadString(ATTR_CMC_SUP); }
            set { Write(ATTR_CMC_SUP, value); }
        }

        public string FarmSchedule
        {
            get { return ReadString(ATTR_FARM); }
            set { Write(ATTR_FARM, value); }
        }

        public string FarmSupSchedule
        {
            get { return ReadString(ATTR_FARM_SUP); }
            set { Write(ATTR_FARM_SUP, value); }
        }
    }
}
