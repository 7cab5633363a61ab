using System.Globalization;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class CurrencyDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CURRENCY");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_SYMBOL = XMLTagStrings.GetTag("symbol");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private string _dispDesc;

        public CurrencyDoc() : base(TAG_ID)
        {
        }

        /// <summary>
        /// Get this object's tag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public int ID
        {
            get { return ReadInt(ATTR_ID); }
        }

        public string Symbol
        {
            // An unknown currency, ID 0, shows the symbol of the device's current region instead
            // of a stored one.
            get { return IsUnknown ? RegionInfo.CurrentRegion.CurrencySymbol : ReadString(ATTR_SYMBOL); }
        }

        [NotNull]
        public string Description
        {
            get { return ReadString(ATTR_DESC); }
        }

        /// <summary>
        /// ID 0 means no currency; a missing id attribute reads as 0 and so also counts as unknown.
        /// </summary>
        public bool IsUnknown
        {
            get { return ID == 0; }
        }

        public string DisplayDesc
        {
            get
            {
                // Falls back to the stored description when no display description is set.
                return _dispDesc ?? Description;
            }
        }

        public override string ToString()
        {
            return $"{Symbol} - {DisplayDesc}";
        }

        /// <summary>
        /// Check if item be pasted based upon currency of 
        /// </summary>
        /// <param name="sourceCurr">Currency of item being pasted</param>
        /// <param name="destCurr">Currency of destination</param>
        /// <returns>True if can be pasted, false otherwise</returns>
        public static bool IsValidForPaste(int sourceCurr, int destCurr)
        {
            // Zero on either side means no currency and allows the paste; otherwise the IDs must
            // match, so 3 to 3 passes and 3 to 4 fails.
            if (sourceCurr == 0 || destCurr == 0)
            {
                // Item has no currency - allow for now (requires support)
                return true;
            }

            // Current currency must match source
            return (sourceCurr == destCurr);
        }
    }
}
