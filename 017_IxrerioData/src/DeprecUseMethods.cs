#region Using directives

using Core.Sys;
using Ixrerio.Data.Res;
using Core.Data.Estimation;

#endregion

namespace Ixrerio.Data
{
    /// <summary>
    /// A simple object used as an comboBox item for deprecitaion methods.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DeprecUseMethods
    {
        /// <summary>
        /// Returns the display name of a depreciation use.
        /// </summary>
        /// <param name="use">Use to get the name of.</param>
        public static string GetName(DeprecUse use)
        {
            switch (use)
            {
                case DeprecUse.Light:
                    return RS.DEPREC_USE_LIGHT;

                case DeprecUse.Heavy:
                    return RS.DEPREC_USE_HEAVY;

                case DeprecUse.New:
                    return RS.DEPREC_USE_NEW;

                case DeprecUse.InsReplaced:
                    return  RS.DEPREC_USE_INS_REPLACED;
                default:
                    return RS.DEPREC_USE_NORMAL;
            }
        }

        /// <summary>
        /// Returns a MAF factor given the users selection.
        /// </summary>
        public static double GetFactor(DeprecUse use)
        {
            // Light and Heavy scale by 0.6 and 1.4, so an item depreciating 10% under Normal gives
            // 6% or 14%; New and InsReplaced give no depreciation.
            switch(use)
            { 
                case DeprecUse.Light:
                    return 0.6;

                case DeprecUse.Heavy:
                    return 1.4;

                case DeprecUse.New:
                    return 0d;

                case DeprecUse.InsReplaced:
                    return 0d;
            }

            // Normal and any value not listed use a factor of 1.
            return 1d;
        }

        /// <summary>
        /// Accepts a string returned by getName and returns an enum. Default is DeprecUse.Normal.
        /// </summary>
        /// <param name="use">A valid string names are 'New', 'Light', 'Heavy' and 'Normal'.</param>
        public static DeprecUse GetEnum(string use)
        {
            // Matching is against the localized display names, so it only works on strings from
            // GetName in the same UI culture; unknown text becomes Normal.
            if (use == RS.DEPREC_USE_LIGHT)
                return DeprecUse.Light;

            if (use == RS.DEPREC_USE_HEAVY)
                return DeprecUse.Heavy;

            if (use == RS.DEPREC_USE_NEW)
                return DeprecUse.New;

            if (use == RS.DEPREC_USE_INS_REPLACED)
                return DeprecUse.InsReplaced;

            if (use == RS.DEPREC_USE_NORMAL)
                return DeprecUse.Normal;

            // Default
            return DeprecUse.Normal;
        }
    }
}
