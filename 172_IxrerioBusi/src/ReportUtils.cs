using System;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    public static class ReportUtils
    {
        /// <summary>
        /// Clones only when newED is false, then sets it true so later calls reuse the same copy.
        /// The sketch info is saved before the clone so the copy carries the drawing.
        /// </summary>
        public static EstData GetTempEstData(EstData estData, ref bool newED)
        {   // was temporary until newED==true
            EstData TempEstData = estData; // estData could already be a temporary one or from OrderReport.GetEstData()
            if (!newED)
            {
                estData.SavbrimeRelInfo(); // for direct sending of drawing image.
                estData.Clone(out TempEstData, out _);
                TempEstData.Adm.ZipUTCDiff = estData.Adm.ZipUTCDiff; // formally set in ClaimEstDataProxy.Clone()
                newED = true;
            }
            return TempEstData;
        }

        /// <summary>
        /// Only the profile codes tested here qualify. The check runs on a clone with regenerated
        /// payment-tracker data, so the caller's estimate is not changed, and a SupplementNum of 0
        /// or less means no report.
        /// </summary>
        public static bool IsPmtTrackerLMSupplementRptAvailable(EstData estData)
        {   // see also OrderReport.GetPmtTrkrSupplementReport
            if (estData.Info.ProfileCode == "6F" || estData.Info.ProfileCode == "9O") // no pmt tracker for other profiles 
            {
                bool newED = false;
                EstData tempED = GetTempEstDataWithUpdatedPTInfo(estData, ref newED);
                if (!((tempED.PaymentTracker.SupplementNum <= 0))) // don't send report if there is no supplement yet
                    return true;
            }
            return false;
        }

        public static EstData GetTempEstDataWithUpdatedPTInfo(EstData estData, ref bool newED)
        {
            EstData tempED = GetTempEstData(estData, ref newED); // gets a new temporary EstData, if necessary 
            UpdatePaymentTracker(tempED);
            tempED.IsTempEstDataWithUpdatedPTInfo = true; // flag it for Clean up OPT 021851
            return tempED;
        }


        private static void UpdatePaymentTracker(EstData ed)
        {
            // set Payment type based on whether PT is Generated
            PaymentTrackerType ptType = (ed.PaymentTracker.Generated) ? ed.PaymentTracker.Type : PaymentTrackerType.MainScope;

            var ptInfo = new PTInfo(ed);
            bool changed;
            ptInfo.GenerateDataIfNecessary(ptType, out changed, true);
        }
    }
}
