/*
 * Holds one deductible record per coverage ID inside a deducts document. The typed getters and
 * setters resolve the entry through GetByIDCreateIfNecessary, so asking for an unknown CovID
 * appends a new record and returns its initial values. GetByID is a lookup only and returns null
 * for an unknown ID. CopyTo rebuilds a destination collection from copies of the source records.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTDeductsDocExtensions
    {
        #region Extension Methods
        /// <summary>
        /// Returns the first record with this CovID, or creates, tags and appends a new one, so
        /// repeated calls for one ID reach the same object.
        /// </summary>
        public static IPTDeductDoc GetByIDCreateIfNecessary(this IPTDeductsDoc doc, int covID)
        {
            IPTDeductDoc ret = doc.Items.FirstOrDefault(d => d.CovID == covID);

            if (ret == null)
            {
                ret = doc.CreateItem();
                ret.CovID = covID;
                doc.Items.Add(ret);
            }

            return ret;
        }//EndGetByIDCreateIfNecessary

        /// <summary>
        /// Returns null when the coverage is absent; it never adds a record.
        /// </summary>
        public static IPTDeductDoc GetByID(this IPTDeductsDoc doc, int covID)
        {
            return doc.Items.FirstOrDefault(d => d.CovID == covID);
        }//EndGetByID

        public static void SetDeduct(this IPTDeductsDoc deducts, int covID, double deduct)
        {
            IPTDeductDoc deductDoc = deducts.GetByIDCreateIfNecessary(covID);

            deductDoc.Deduct = deduct;
        }//EndSetDeduct

        /// <summary>
        /// Even a read adds a record when the CovID is new, so calling getters can make Items grow.
        /// </summary>
        public static double GetDeduct(this IPTDeductsDoc deducts, int covID)
        {
            IPTDeductDoc deductDoc = deducts.GetByIDCreateIfNecessary(covID);

            return deductDoc.Deduct;
        }//EndGetDeduct

        public static void SetDeductAtLastSupplement(this IPTDeductsDoc deducts, int covID, double deduct)
        {
            IPTDeductDoc deductDoc = deducts.GetByIDCreateIfNecessary(covID);

            deductDoc.DeductAtLastSupplement = deduct;
        }//EndSetDeductAtLastSupplement

        public static double GetDeductAtLastSupplement(this IPTDeductsDoc deducts, int covID)
        {
            IPTDeductDoc deductDoc = deducts.GetByIDCreateIfNecessary(covID);

            return deductDoc.DeductAtLastSupplement;
        }//EndGetDeductAtLastSupplement

        /// <summary>
        /// The value returned for a CovID not seen before is whatever a freshly created record
        /// holds.
        /// </summary>
        public static double GetSettlementFactor(this IPTDeductsDoc deducts, int covID)
        {
            IPTDeductDoc deductDoc = deducts.GetByIDCreateIfNecessary(covID);

            return deductDoc.SettlementFactor;
        }//EndGetSettlementFactor

        public static double GetSettlementFactorAtLastSupplement(this IPTDeductsDoc deducts, int covID)
        {
            IPTDeductDoc deductDoc = deducts.GetByIDCreateIfNecessary(covID);

            return deductDoc.SettlementFactorAtLastSupplement;
        }//EndGetSettlementFactorAtLastSupplement

        /// <summary>
        /// Despite the parameter name, the value is stored as the settlement factor at the last
        /// supplement.
        /// </summary>
        public static void SetSettlementFactorAtLastSupplement(this IPTDeductsDoc deducts, int covID, double amount)
        {
            IPTDeductDoc deductDoc = deducts.GetByIDCreateIfNecessary(covID);

            deductDoc.SettlementFactorAtLastSupplement = amount;
        }//EndSetSettlementFactorAtLastSupplement

        /// <summary>
        /// Clears dest and then appends a fresh copy of each source record in order. Each record's
        /// CopyTo also copies its sub-deducts, so nested records are copied rather than shared.
        /// </summary>
        public static void CopyTo(this IPTDeductsDoc source, IPTDeductsDoc dest)
        {
            dest.Items.Clear();
            foreach (IPTDeductDoc item in source.Items)
            {
                IPTDeductDoc destItem = dest.CreateItem();
                item.CopyTo(destItem);
                dest.Items.Add(destItem);
            }//EndForEach
        }//EndCopyTo

        #endregion
    }//EndStaticClass


}//EndNameSpace
