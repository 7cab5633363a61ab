/*
 * Holds VendorScheduleDoc entries and looks them up by dataset ID with a linear walk that returns
 * the first match, using a loose ID comparison.
 */
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    public class VendorSchedulesDoc : XactDocContainer<VendorScheduleDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VendorSchedules");

        public VendorSchedulesDoc() : base(TAG_NAME)
        {
        }

        public VendorSchedulesDoc(VendorSchedulesDoc peer) : base(peer)
        {
        }

        public VendorSchedulesDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public bool Contains(string datasetID)
        {
            return !ReferenceEquals(Get(datasetID), null);
        }

        public VendorScheduleDoc Get(string datasetID)
        {
            VendorScheduleDoc scheduleDoc;

            if (GetFirst(out scheduleDoc))
            {
                do
                {
                    if (DatasetIDsAreEqual(scheduleDoc.DatasetID, datasetID))
                    {
                        return scheduleDoc;
                    }
                } while (GetNext(ref scheduleDoc));
            }

            return null;
        }

        /// <summary>
        /// Matching rules: null and empty count as equal to each other, and otherwise a null never
        /// matches. IDs are compared lower-cased, and if that fails both are parsed as ints, so
        /// "ABC" equals "abc" and "007" equals "7". Values outside the int range match only as
        /// text.
        /// </summary>
        public static bool DatasetIDsAreEqual(string id1, string id2)
        {
            if (string.IsNullOrEmpty(id1) && string.IsNullOrEmpty(id2))
            {
                return true;
            }

            if (id1 == null || id2 == null)
            {
                return false;
            }

            id1 = id1.ToLower();
            id2 = id2.ToLower();

            if (id1 == id2)
            {
                return true;
            }

            int intId1;
            int intId2;

            return id1.Length > 0 && id2.Length > 0 && int.TryParse(id1, out intId1) && int.TryParse(id2, out intId2) &&
                   intId1 == intId2;
        }
    }
}
