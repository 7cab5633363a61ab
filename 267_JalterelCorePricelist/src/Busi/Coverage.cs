using System;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// special coverage related methods
    /// </summary>
    public class Coverage
    {
        /// <summary>
        /// maps a coverage type enum to its string name
        /// </summary>
        /// <param name="type">coverage type</param>
        /// <returns>string name of coverage</returns>
        public static string GetDescriptionFromType(CovBaseType type)
        {
            // Unknown values fall back to the structural text; PlaceHolder alone maps to an empty
            // string.
            switch (type)
            {
                case CovBaseType.Structural: return RS.COV_BASE_STRUCTURAL;
                case CovBaseType.Contents: return RS.COV_BASE_CONTENTS;
                case CovBaseType.OtherStructures: return RS.COV_BASE_OTHER_STRUCTURES;
                case CovBaseType.PlaceHolder: return String.Empty;
                default: return RS.COV_BASE_STRUCTURAL;
            }
        } // GetDescriptionFromType

        /// <summary>
        /// maps a coverage name to its type
        /// </summary>
        /// <param name="dispDesc">display name of the coverage</param>
        /// <returns>enumerator value of the coverage</returns>
        public static CovBaseType GetTypeFromDescription(string dispDesc)
        {
            // Exact, case-sensitive match against resource text, so it depends on the current
            // resource culture; unknown text and empty text give Structural.
            if (dispDesc == RS.COV_BASE_STRUCTURAL)
            {
                return CovBaseType.Structural;
            }
            else if (dispDesc == RS.COV_BASE_CONTENTS)
            {
                return CovBaseType.Contents;
            }
            else if (dispDesc == RS.COV_BASE_OTHER_STRUCTURES)
            {
                return CovBaseType.OtherStructures;
            }
            return CovBaseType.Structural;
        } // GetTypeFromDescription
    } // Coverage
}
