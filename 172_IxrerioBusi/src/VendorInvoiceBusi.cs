/*
 * Caches vendor schedule info for the whole process and answers lookups against it by company code
 * or dataset ID. Each public lookup first calls LoadScheduleInfo, which creates an empty document
 * and asks the profile data table for the schedule bytes asynchronously. The callback then loads
 * those bytes into that same document, so a lookup made before the callback runs reads a document
 * that is not yet loaded. ResetVendorSchedules drops the cache so the next lookup reloads it.
 * ResetVendorInvoicesIfNecessary empties an estimate's vendor invoices when its last invoice
 * belongs to a different schedule than the current one.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using IXm8State = Ixrerio.Interface.ITables.IXm8State;

namespace Ixrerio.Busi {
    public class VendorInvoiceBusi {

		/// <summary>
		/// Static and unlocked, so every estimate and thread shares this one document.
		/// </summary>
		private static VendorScheduleInfoDoc _scheduleInfo;

        public static bool CompanyHasSchedule(EstData ed) {
            LoadScheduleInfo(ed.Xm8State);

            return _scheduleInfo.VendorSchedules.Contains(ed.XNetInfo.ProfileCompanyCode);
        }

        public static string GetVendorCompany(EstData ed) {
            LoadScheduleInfo(ed.Xm8State);

            VendorScheduleDoc vendorScheduleDoc = _scheduleInfo.VendorSchedules.Get(ed.XNetInfo.ProfileCompanyCode);
            if (vendorScheduleDoc != null) {
                return vendorScheduleDoc.Name;
            }
            return string.Empty;
        }

        public static VendorScheduleDoc GetVendorSchedule(IXm8State xm8State, string datasetID) {
            LoadScheduleInfo(xm8State);

            var vendorSchedule = _scheduleInfo.VendorSchedules.Get(datasetID);
            // Falls back to the schedule stored under dataset "0" when the ID has no schedule of
            // its own; the result can still be null.
            return vendorSchedule ?? _scheduleInfo.VendorSchedules.Get("0");
        }

        public static void ResetVendorSchedules() {
            _scheduleInfo = null;
        }

        public static VendorScheduleInfoDoc GetVendorScheduleInfo(IXm8State xm8State) {
            LoadScheduleInfo(xm8State);

            return _scheduleInfo;
        }

        private static void LoadScheduleInfo(IXm8State xm8State) {
            // The field is assigned before the asynchronous request starts, so repeat calls during
            // loading do not start a second load.
            if (_scheduleInfo == null) {
                _scheduleInfo = new VendorScheduleInfoDoc();

                xm8State.Xm8Tables.ProfileData.GetAsync(ProfileDataTypes.AdjusterFeeScheduleInfo, LoadScheduleInfoDone);
            }
        }

        private static void LoadScheduleInfoDone(byte[] doc) {
            _scheduleInfo.Load(doc, null);
        }

        public static void ResetVendorInvoicesIfNecessary(EstData ed) {
            // Nothing to check when the feature is unavailable or the estimate has no invoices.
            if (ed.Xm8State.IsAvailable(AvailableEnum.IntegratedSearchNexTag) == false || ed.VendorInvoices.Count <= 0) {
                return;
            }
            VendorScheduleDoc currVendorSchedule = GetVendorSchedule(ed.Xm8State, ed.XNetInfo.ProfileCompanyCode);

            VendorInvoiceDoc vendorInvoice;
            if (currVendorSchedule != null && ed.VendorInvoices.GetLast(out vendorInvoice)) {
                // An invoice with no dataset ID under a schedule of unknown type is treated as
                // matching.
                if (vendorInvoice.DatasetID.Length == 0 && currVendorSchedule.Type == ScheduleType.Unknown) {
                    return;
                }
                // The invoice is kept if its dataset ID matches either the current schedule's
                // dataset or the profile's company code.
                if ((VendorSchedulesDoc.DatasetIDsAreEqual(vendorInvoice.DatasetID, currVendorSchedule.DatasetID) == false) &&
                    (VendorSchedulesDoc.DatasetIDsAreEqual(vendorInvoice.DatasetID, ed.XNetInfo.ProfileCompanyCode) == false)) {
                    VendorScheduleDoc vendorScheduleByInvoice = GetVendorSchedule(ed.Xm8State, vendorInvoice.DatasetID);
                    if (currVendorSchedule.Type == ScheduleType.Unknown && vendorScheduleByInvoice.Type == ScheduleType.Unknown) {
                        //3.x can't distinguish. 
                        return;
                    }
                    // Replacing the invoices with an empty collection and setting Changed marks
                    // the estimate as modified.
                    ed.VendorInvoices.Assign(new VendorInvoicesDoc());
                    ed.Changed = true;
                }
            }
        }
    }
}
