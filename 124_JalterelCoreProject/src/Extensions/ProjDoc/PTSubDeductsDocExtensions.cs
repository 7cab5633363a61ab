using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// PTSubDeductsDoc Extensions
    /// </summary>
    public static class PTSubDeductsDocExtensions
    {
        /// <summary>
        /// Gets the item with the specified intID If there is nothing with that ID then the item is created.
        /// </summary>
        /// <param name="doc">The Doc you are working with</param>
        /// <param name="subCovID">The SubCovID</param>
        /// <returns>a PTSubDeductDoc object.</returns>
        public static Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc GetByIDCreateIfNecessary(this Jalterel.Core.Project.ProjDoc.IPTSubDeductsDoc doc, int subCovID)
        {
            // When several items share a SubCovID, the first in list order wins.
            Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc returnValue = doc.Items.FirstOrDefault(d => d.SubCovID == subCovID);
            if (returnValue == null)
            {
                // The item is added before SubCovID is set; nothing reads it between these two
                // steps.
                returnValue = doc.CreateItem();
                doc.Items.Add(returnValue);
                returnValue.SubCovID = subCovID;
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the PTSubDeductDoc by ID.
        /// </summary>
        /// <param name="doc">The Doc you are working with</param>
        /// <param name="subCovID">The SubCovID</param>
        /// <returns>A PTSubDeductDoc object.</returns>
        public static Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc GetByID(this Jalterel.Core.Project.ProjDoc.IPTSubDeductsDoc doc, int subCovID)
        {
            // Unlike GetByIDCreateIfNecessary this never adds anything and returns null when no
            // item has the SubCovID.
            return doc.Items.FirstOrDefault(d => d.SubCovID == subCovID);
        }

        /// <summary>
        /// Copies Source to Dest
        /// </summary>
        /// <param name="source">Source Document</param>
        /// <param name="dest">Destination Document</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IPTSubDeductsDoc source, Jalterel.Core.Project.ProjDoc.IPTSubDeductsDoc dest)
        {
            // The destination is cleared first, so copying an empty source leaves it empty. Each
            // child comes from dest.CreateItem so it belongs to the destination, never to the
            // source.
            dest.Items.Clear();
            foreach (Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc parentDoc in source.Items)
            {
                Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc child = dest.CreateItem();
                PTSubDeductDocExtensions.CopyTo(parentDoc, child);
                dest.Items.Add(child);
            }
        }
    }
}
