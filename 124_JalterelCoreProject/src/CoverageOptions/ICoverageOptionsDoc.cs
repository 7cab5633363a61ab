/*
 * Holds coverage-option settings as get/set properties: a CovA factor with a default, minimum and
 * maximum, a market-conditions range, six division IDs and an editable flag.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions
{  
    public partial interface ICoverageOptionsDoc
    {
        /// <summary>
        /// This interface does not enforce any order among the three factor values.
        /// </summary>
        double DefaultCovAFactor { get; set; }
        double MinCovAFactor { get; set; }
        double MaxCovAFactor { get; set; }

        double MarketConditionsMaximum { get; set; }
        double MarketConditionsMinimum { get; set; }

        int ProjAllowCovADivisionID { get; set; }
        int ProjAllowCovBDivisionID { get; set; }
        int ProjAllowCovCDivisionID { get; set; }
        int ProjAllowCovODivisionID { get; set; }
        int ProjAllowRCovADivisionID { get; set; }
        int ProjAllowACVCovCDivisionID { get; set; }
        bool IsEditable { get; set; }
    }
}
