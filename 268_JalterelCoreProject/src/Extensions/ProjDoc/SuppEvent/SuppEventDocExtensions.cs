/*
 * Orders supplement events and classifies them by kind. Compare checks Code, Desc and Rate, then
 * the RSRBreakout and NewConstruction description/rate pairs, and returns the first nonzero
 * result. The collection helpers use it both to keep lists sorted and to detect duplicates. The
 * Is* tests check which event interface the runtime object implements.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent {

    public static class SuppEventDocExtensions {

        #region Extensions
        /// <summary>
        /// Strings are compared ordinally, with null first, and rates use their own CompareTo. ID
        /// is not part of the comparison, so two events with identical codes, descriptions and
        /// rates count as the same event even if their IDs differ.
        /// </summary>
        public static int Compare(this ISuppEventDoc doc, ISuppEventDoc peer) {
            int retVal = string.CompareOrdinal(doc.Code, peer.Code);

            if (retVal != 0) {
                return retVal;
            }

            retVal = string.CompareOrdinal(doc.Desc, peer.Desc);

            if (retVal != 0) {
                return retVal;
            }

            retVal = doc.Rate.CompareTo(peer.Rate);

            if (retVal != 0) {
                return retVal;
            }

            retVal = string.CompareOrdinal(doc.RSRBreakoutDesc, peer.RSRBreakoutDesc);

            if (retVal != 0) {
                return retVal;
            }

            retVal = doc.RSRBreakoutRate.CompareTo(peer.RSRBreakoutRate);

            if (retVal != 0) {
                return retVal;
            }

            retVal = string.CompareOrdinal(doc.NewConstructionDesc, peer.NewConstructionDesc);

            if (retVal != 0) {
                return retVal;
            }

            retVal = doc.NewConstructionRate.CompareTo(peer.NewConstructionRate);

            if (retVal != 0) {
                return retVal;
            }

            return 0;
        }

        /// <summary>
        /// These are pure type tests: an object implementing several of these interfaces returns
        /// true from each matching test, and a null eventDoc gives false.
        /// </summary>
        public static bool IsContractorLabor(this ISuppEventDoc eventDoc) {
            return eventDoc is IContractorLabSuppEventDoc;
        }

        public static bool IsHomeownerLabor(this ISuppEventDoc eventDoc) {
            return eventDoc is IHomeownerLabSuppEventDoc;
        }

        public static bool IsMaterial(this ISuppEventDoc eventDoc) {
            return eventDoc is IMatSuppEventDoc;
        }

        public static bool IsEquipment(this ISuppEventDoc eventDoc) {
            return eventDoc is IEquSuppEventDoc;
        }
        #endregion
    }
}
