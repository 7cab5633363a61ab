using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ProjInfoDocExtensions
    {
        public static readonly string QRAsgnCode = "QR";

        /// <summary>
        /// Falls back to 2 decimal places when none is set.
        /// </summary>
        public static int GetUnitPriceDecPlaces(this IProjInfoDoc doc)
        {
            return doc.UnitPriceDecPlaces ?? 2;
        }

        public static bool IsAsgn(this IProjInfoDoc source)
        {
            // Any non-empty assignment code counts as an assignment. A null code would throw here.
            return source.AsgnCode.Length > 0;
        }

        /// <summary>
        /// Returns true if this is a field estimate.
        /// </summary>
        public static bool IsFieldAsgn(this IProjInfoDoc source)
        {
            return source.AsgnCode == "XFLDESTX";
        }

        /// <summary>
        /// Returns true if this is a Femaflood
        /// </summary>
        public static bool IsFemaFlood(this IProjInfoDoc source)
        {
            return source.ProjType == ProjectType.FemaFlood;
        }

        /// <summary>
        /// Returns true if this is an automatically generated QR Assignment
        /// </summary>
        public static bool IsQRAsgn(this IProjInfoDoc source)
        {
            return source.AsgnCode == QRAsgnCode;
        }

        public static void ResetCCFDFlags(this IProjInfoDoc source)
        {
            source.CCFDAttachType = CCFDAttachType.ActionNeeded;
        }

        /// <summary>
        /// Clears only the MassUpdateUpdated and SkipUpdates bits and keeps every other flag.
        /// ResetCCFDFlags instead replaces the whole value with ActionNeeded.
        /// </summary>
        public static void ForceUserToRevisitCCFDWindow(this IProjInfoDoc source)
        {
            source.CCFDAttachType &= ~CCFDAttachType.MassUpdateUpdated;
            source.CCFDAttachType &= ~CCFDAttachType.SkipUpdates;
        }
    }
}
