using Core.Sys.NoRes;
using Jalterel.Core.Pricelist.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
namespace Ixrerio.Busi.EDPL
{
    /// <summary>
    /// Extension helpers that read the estimate and price list held by an EDPL instance.
    /// </summary>
    public static class EDPLExtensions
    {
        /// <summary>
        /// Gets the display lin item check for error.
        /// </summary>
        /// <param name="edpl">The edpl.</param>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public static Ixrerio.Busi.Transfer.TransferItemDoc GetDisplayLinItemCheckForError(this EDPL edpl, [NotNull]ItemDoc item)
        {
            // The display form is resolved against the price list paired with this estimate, so
            // both must belong to the same EDPL.
            return edpl.ED.GetDisplayLinItemCheckForError(item);
        }
        /// <summary>
        /// Edplses the non english based pl.
        /// </summary>
        /// <param name="edpl">The edpl.</param>
        /// <returns></returns>
        public static bool NonEnglishBasedPL(this EDPL edpl)
        {
            // A missing EDPL is treated as non-English based.
            if (edpl == null)
            {
                return true;
            }
            return edpl.PL.NonEnglishBasedPL();
        }
    }
}
