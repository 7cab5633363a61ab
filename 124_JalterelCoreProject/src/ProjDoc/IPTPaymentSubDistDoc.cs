using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The slice of an IPTPaymentDistDoc that goes to one subcoverage. Amount is the part paid now
    /// and Deferred is the part held back.
    /// </summary>
    public interface IPTPaymentSubDistDoc
    {
        /// <summary>
        /// Subcoverage that this payment is being applied to
        /// </summary>
        int SubCoverageID { get; set; }

        /// <summary>
        /// Amount deducted from SubCoverage, that we are paying now
        /// </summary>
        double Amount { get; set; }

        /// <summary>
        /// Amount deducted from SubCoverage, that is deferred
        /// </summary>
        double Deferred { get; set; }

    }
}
