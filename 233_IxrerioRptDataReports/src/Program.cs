/*
 * Builds a job-cost document from estimate and project data and writes it to a file, either as
 * saved or encrypted. Run calls MakeJobCostDoc, which generates rough-draft XML, strips its
 * namespace attribute and may attach report totals. Run then saves the document directly, or
 * passes it to MakeEncryptedJobCostBytes and writes the encrypted bytes.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.ProjAB;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Rpt.DataReports
{
    public class JobCostXML
    {
        public static void Run(string filename, Ixrerio.Rpt.ProjAB.ProjAB ab, EstData estData, bool uploaded, SystemSettingsDoc sysDoc)
        {
            JobCostDoc jobCost = MakeJobCostDoc(ab, estData, uploaded, sysDoc);
            // When IRMSInstalled is false the document is saved as is; otherwise its serialized
            // bytes are DES-encrypted before writing.
            if (!estData.Xm8State.IRMSInstalled())
            {
                jobCost.Save(filename, false);
            }
            else
            {
                byte[] encryptedBytes = MakeEncryptedJobCostBytes(jobCost);
                System.IO.File.WriteAllBytes(filename, encryptedBytes);
            }
        }
        #region Methods to Build JobCostDoc

        public static byte[] MakeEncryptedJobCostBytes(JobCostDoc jobCost)
        {
            byte[] unencryptedFileData;
            // Serializes into a byte buffer so the whole document can be handed to the encryptor.
            jobCost.Save(out unencryptedFileData, false);
            byte[] encryptedBytes = DESBufferEncryption.Encrypt(unencryptedFileData, "<DESKEY>");
            return encryptedBytes;
        }

        public static JobCostDoc MakeJobCostDoc(Ixrerio.Rpt.ProjAB.ProjAB ab, EstData estData, bool uploaded, SystemSettingsDoc sysDoc)
        {
            JobCostDoc jobCost = new JobCostDoc();
            // generate the data
            GenRoughDraftXml genXml =
                new GenRoughDraftXml(estData, ab, !uploaded, !uploaded, sysDoc); // uploaded? we need pricing and markups

            // The setting decides whether removal and replacement items are separated in the
            // generated draft.
            jobCost.GenericRoughDraft = genXml.Run(sysDoc.SeparateRemAndReplItemsInRoughDraftXML);

            // clear out the xmlns because when we are writing the data later
            // it will be included into other xml, and the namespaces are a problem
            jobCost.GenericRoughDraft.RemoveAttributeXmlns();

            // Because && binds tighter than ||, an upload alone enables totals. Otherwise both the
            // export setting and Payments availability must hold, so a local export with the
            // setting on but Payments unavailable gets no totals.
            bool reportTotals =
                uploaded ||
                sysDoc.ProjectXMLExportReportTotals && estData.Xm8State.IsAvailable(AvailableEnum.Payments);

            if (reportTotals)
            {
                jobCost.ReportTotals = ab.ProjAmounts.ReportTotalsXml;

                // Feature usage is counted only for local exports, not uploads.
                if (!uploaded)
                {
                    UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjXmlExportReportTotals, estData.Xm8State.ProfileCode);
                }
            }

            return jobCost;
        }
        #endregion
    }

}
