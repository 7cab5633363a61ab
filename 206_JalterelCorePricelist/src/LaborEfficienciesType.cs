using System;

namespace Jalterel.Core.Pricelist
{
    public enum LaborEfficienciesType
    {
        /// <summary>
        /// The quoted texts are the display names for these options.
        /// </summary>
        RSRWithFactor,              // "Regional Statistical Rates with Factor"
        RSRWithBreakout,            // "Regional Statistical Rates with Breakout by Structural Homes Type"
        NewConstruction,             // "New Construction Labor Efficiences"
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        PRODUCTION_RATE = 3
    }
}
