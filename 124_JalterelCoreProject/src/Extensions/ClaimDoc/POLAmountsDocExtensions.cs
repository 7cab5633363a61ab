/*
 * Copies policy amounts and totals them either as one blanket figure or as building plus contents.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class POLAmountsDocExtensions {

        public static void CopyTo(this IPOLAmountsDoc source, IPOLAmountsDoc dest) {
            dest.Blanket = source.Blanket;
            dest.Building = source.Building;
            dest.Contents = source.Contents;
        }

        /// <summary>
        /// With isBlanket true only Blanket counts; otherwise the result is Building + Contents,
        /// e.g. 200000 + 50000 = 250000 whatever Blanket holds.
        /// </summary>
        public static double GetTotal(this IPOLAmountsDoc doc, bool isBlanket) {
            return isBlanket ? doc.Blanket : doc.Building + doc.Contents;
        }

    }
}
