using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// PTWorksheetDoc Extensions
    /// </summary>
    public static class PTWorksheetDocExtensions
    {
        /// <summary>
        /// Copies Source into Dest
        /// </summary>
        /// <param name="source">The Source Document</param>
        /// <param name="dest">The Destination Document</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc source, Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc dest)
        {
            // Clears and rebuilds the header list with items made by the destination; copying into
            // itself would clear the source before the loop reads it.
            dest.Items.Clear();
            foreach (Jalterel.Core.Project.ProjDoc.IPTHeaderDoc parentDoc in source.Items)
            {
                Jalterel.Core.Project.ProjDoc.IPTHeaderDoc child = dest.CreateItem();
                parentDoc.CopyTo(child);
                dest.Items.Add(child);
            }
        }

        /// <summary>
        /// Gets the Data Piece based on the Default Range of Lines and taxes.
        /// </summary>
        /// <param name="doc">The Worksheet Doc We are working on</param>
        /// <param name="dp">The DataPiece to extract.</param>
        /// <param name="paymentTracker">The payment tracker be used to reference the amount left to be paid</param>
        /// <param name="covIDList">A List of Coverages</param>
        /// <returns>A Double value of the sum of the header items.</returns>
        public static double GetDataPiece(
            this Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc doc,
            PTDataPiece dp,
            Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc paymentTracker,
            IList<int> covIDList)
        {
            // Passes null for the category list, so the header-level call decides what an absent
            // filter means.
            return GetDataPiece(doc, dp, paymentTracker, covIDList, null);
        }

        /// <summary>
        /// Gets the Data Piece based on the Default Range of Lines and taxes.
        /// </summary>
        /// <param name="doc">The Worksheet Doc We are working on</param>
        /// <param name="dp">The DataPiece to extract.</param>
        /// <param name="paymentTracker">The payment tracker be used to reference the amount left to be paid</param>
        /// <param name="covIDList">A List of Coverages</param>
        /// <param name="catList">a List of Categories</param>
        /// <returns>A Double value of the sum of the header items.</returns>
        public static double GetDataPiece(
            this Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc doc,
            PTDataPiece dp,
            Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc paymentTracker,
            IList<int> covIDList,
            Jalterel.Core.Collections.IReadOnlySet<string> catList)
        {
            // Passes null for the sub-deductible list and keeps the category filter.
            return GetDataPiece(doc, dp, paymentTracker, covIDList, null, catList);
        }

        /// <summary>
        /// Gets the Data Piece based on the Default Range of Lines and taxes.
        /// </summary>
        /// <param name="doc">The Worksheet Doc We are working on</param>
        /// <param name="dp">The DataPiece to extract.</param>
        /// <param name="paymentTracker">The payment tracker be used to reference the amount left to be paid</param>
        /// <param name="covIDList">A List of Coverages</param>
        /// <param name="subIDList">A List of SubDeductibles</param>
        /// <param name="catList">a List of Categories</param>
        /// <returns>A Double value of the sum of the header items.</returns>
        public static double GetDataPiece(
            this Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc doc,
            PTDataPiece dp,
            Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc paymentTracker,
            IList<int> covIDList,
            IList<int[]> subIDList,
            Jalterel.Core.Collections.IReadOnlySet<string> catList)
        {
            double returnValue = 0.0;
            foreach (Jalterel.Core.Project.ProjDoc.IPTHeaderDoc header in doc.Items)
            {
                // Each header is summed unrounded and only the total is rounded, so rounding error
                // does not build up per header. For example, 0.005 + 0.005 gives 0.01, where
                // rounding each first could give 0.0.
                returnValue += header.GetDataPiece(dp, paymentTracker, covIDList, subIDList, catList);
            }

            // A worksheet with no headers returns 0.0.
            return SysMath.Round(returnValue, 2);
        }

        /// <summary>
        /// Gets the Data Piece based on a Specific Coverage ID or the overal Projects Coverage ID and taxes.
        /// </summary>
        /// <param name="doc">The Worksheet Doc We are working on</param>
        /// <param name="dp">The DataPiece to extract.</param>
        /// <param name="paymentTracker">The payment tracker be used to reference the amount left to be paid</param>
        /// <param name="covID">The coverage identity</param>
        /// <param name="subCovID">the SubCoverageID</param>
        /// <returns>A Double value of the sum of the header items.</returns>
        public static double GetDataPiece(this Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc doc, PTDataPiece dp, Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc paymentTracker, int covID, int subCovID)
        {
            // Same rounding rule as the list overload: headers are summed first and the total is
            // rounded to 2 places.
            return SysMath.Round(doc.Items.Sum(delegate(Jalterel.Core.Project.ProjDoc.IPTHeaderDoc header) { return header.GetDataPiece(dp, paymentTracker, covID, subCovID); }), 2);
        }

        /// <summary>
        /// Gets the collection of non-empty items.
        /// </summary>
        /// <param name="doc">The Worksheet Doc We are working on</param>
        /// <param name="covIDList">A List of coverage values.</param>
        /// <param name="categoryList">A List of Categories. if this is left Null or empty then the categories are not checked.</param>
        /// <param name="mustHaveReceipt">If this is true then no estimate fields will be checked for validity.</param>
        /// <param name="mustHaveItemAct">A Filter determining if ItemAct data is relevent for non-emptiness.</param>
        /// <returns>an IEnumerable containing PTHeaderDoc objects.</returns>
        public static IEnumerable<Jalterel.Core.Project.ProjDoc.IPTHeaderDoc> GetNonEmpty(
            this Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc doc,
            Jalterel.Core.Collections.CoverageIDList covIDList,
            IReadOnlySet<string> categoryList,
            bool mustHaveReceipt,
            bool mustHaveItemAct)
        {
            // Lazy: headers are tested only as the caller enumerates, and changing doc.Items
            // during enumeration breaks the foreach.
            foreach (Jalterel.Core.Project.ProjDoc.IPTHeaderDoc header in doc.Items)
            {
                Jalterel.Core.Project.ProjDoc.IPTItemDoc item;
                // Only the true/false result is used; the first non-empty item is thrown away.
                if (header.GetFirstNonEmpty(out item, covIDList, categoryList, mustHaveReceipt, mustHaveItemAct))
                {
                    yield return header;
                }
            }
        }

        /// <summary>
        /// Checks the pieces with the paymentTracker NOTE: This will never return the statistical data for actual
        /// reciepts.
        /// </summary>
        /// <param name="doc">The Document of the PayTracker documents we are searching.</param>
        /// <param name="dp">The carrier we are looking for pieces to the PayTracker for.</param>
        /// <param name="paymentTracker">The Payment Tracker For Searching for actual receipts</param>
        /// <param name="covIDList">The Coverage List we'll be checking through</param>
        /// <returns>True if we find non zero, false if we dont</returns>
        public static bool CheckForNonZeroPiece(this Jalterel.Core.Project.ProjDoc.IPTWorksheetDoc doc, PTDataPiece dp, Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc paymentTracker, Jalterel.Core.Collections.CoverageIDList covIDList)
        {
            // Stops at the first header reporting a non-zero piece; an empty worksheet gives
            // false.
            foreach (Jalterel.Core.Project.ProjDoc.IPTHeaderDoc header in doc.Items)
            {
                if (header.CheckForNonZeroPiece(dp, paymentTracker, covIDList))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks through an ItemAct List For NonZero Items
        /// </summary>
        /// <param name="projDoc">There we get the PTDocs through the Ids</param>
        /// <param name="dp">The DataPiece we are checking for NonZero data</param>
        /// <param name="paymentTracker">The PaymentTracker</param>
        /// <param name="itemActIDList">A list of Item Act Identities to check through</param>
        /// <returns>True if we find NonZero, false if we didnt find it.</returns>
        public static bool CheckForNonZeroPiece(IProjectDoc projDoc, PTDataPiece dp, Jalterel.Core.Project.ProjDoc.IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            foreach (int itemActID in itemActIDList)
            {
                Jalterel.Core.Project.ProjDoc.IPTItemActDoc itemActDoc;
                // IDs that do not resolve and deleted item acts are skipped. CompareDoubles is
                // used so near-zero floating error is not counted as non-zero.
                if (projDoc.Get(itemActID, out itemActDoc) && !itemActDoc.Deleted && SysMath.CompareDoubles(itemActDoc.GetDataPiece(dp, paymentTracker), 0.0) != 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
