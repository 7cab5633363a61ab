using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The share of one payment that goes to a single coverage. Deferred is the part of Amount held
    /// back, so the part paid now is Amount minus Deferred, for example 1000 minus 250 gives 750.
    /// The subcoverage split lives in PTPaymentSubDists.
    /// </summary>
    public interface IPTPaymentDistDoc
    {
        /// <summary>
        /// Instance of subdists
        /// </summary>
        IPTPaymentSubDistsDoc PTPaymentSubDists { get; }

        /// <summary>
        /// Coverage associated with this instance of pt payment dist
        /// </summary>
        int CoverageID { get; set; }

        /// <summary>
        /// Amount in this instance
        /// </summary>
        double Amount { get; set; }

        /// <summary>
        /// Of the above amount, how much will be deferred
        /// </summary>
        double Deferred { get; set; }

    }
}
