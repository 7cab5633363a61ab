using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.PaymentTracker;
using System.Xml.Serialization;
using System.IO;

namespace Jalterel.Core.Project.Report
{
    public static class ReportUtils
    {
        /// <summary>
        /// Clones subset of EstData required for reporting (and sets it up to be used for reporting that data).
        /// Saves sketch info.
        /// </summary>
        /// <typeparam name="T">EstData type.</typeparam>
        /// <param name="estData">Original EstData.</param>
        /// <param name="newED">Whether new EstData was created.</param>
        /// <returns>Cloned estdata.</returns>
        public static T GetTempEstData<T>(T estData, ref bool newED)
            where T : EstDataBase
        {
            // When newED is already true, the input is returned as is and no clone is made.
            T tempED = estData;
            if (!newED)
            {
                // Sketch info is saved before cloning, so that the clone includes it.
                estData.SavbrimeRelInfo();

                tempED = (T)estData.Clone();
                // The zip UTC difference is set again on the clone after Clone().
                tempED.Estimate.Adm.ZipUTCDiff = estData.Estimate.Adm.ZipUTCDiff; //DCS-7767 Keep the zip UTC difference on the clone.
                // newED is set to true so that later calls reuse this copy and the caller knows a
                // new object was created.
                newED = true;
            }
            return tempED;
        }

        public static bool IsPmtTrackerLMSupplementRptAvailable(EstDataBase estData)
        {
            // Only the profile codes 6F and 9O can offer this report. Any other code returns false
            // without cloning.
            if (estData.Estimate.Info.ProfileCode == "6F" ||
                estData.Estimate.Info.ProfileCode == "9O")
            {
                bool newED = false;
                // With newED false, this always clones and refreshes payment tracking on the copy,
                // leaving estData untouched.
                EstDataBase tempED = ReportUtils.GetTempEstDataWithUpdatedPTInfo(estData, ref newED);

                //DCS-15247 Show link only if there is LM supplement pmt
                if (tempED.Estimate.PaymentTracker.SupplementNum > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Clones subset of EstData required for reporting and sets it up to be used for reporting that data.
        /// Also saves sketch info, and updates pmt tracker info. primarily to set SupplementOffset correctly.
        /// </summary>
        /// <typeparam name="T">EstData type.</typeparam>
        /// <param name="estData">Original EstData.</param>
        /// <param name="newED">Whether new EstData was created.</param>
        /// <returns>Cloned estdata.</returns>
        public static T GetTempEstDataWithUpdatedPTInfo<T>(T estData, ref bool newED)
                    where T : EstDataBase
        {
            T tempED = GetTempEstData(estData, ref newED);

            // The payment-tracking data is regenerated on the copy, so values such as
            // SupplementNum reflect current data before reporting.
            UpdatePaymentTracker(tempED);
            tempED.IsTempEstDataWithUpdatedPTInfo = true;
            return tempED;
        }

        private static void UpdatePaymentTracker(EstDataBase ed)
        {
            PTInfo pmtTrackerInfo = new PTInfo(ed);
            bool olddata;
            pmtTrackerInfo.GenerateDataIfNecessary(true, out olddata);
        }

        /// <summary>
        /// Any failure, including malformed XML or a null input, returns default(T), which is null
        /// for reference types.
        /// </summary>
        public static T TryFromXmlString<T>(string input)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                using (var sr = new StringReader(input))
                {
                    return (T)serializer.Deserialize(sr);
                }
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// Returns false and sets doc to default(T) on any exception; returns true only when
        /// deserialization completed.
        /// </summary>
        public static bool TryFromXmlString<T>(string input, out T doc)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                using (var sr = new StringReader(input))
                {
                    doc = (T)serializer.Deserialize(sr);
                }
            }
            catch
            {
                doc = default(T);
                return false;
            }
            return true;
        }
    }
}
