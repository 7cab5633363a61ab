/*
 * The coverage section of the general loss report: amounts A to D, the policy period, forms,
 * mortgagee and a coinsurance flag.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IGLCoverageDoc
    {
        double A { get; set; }
        double B { get; set; }
        /// <summary>
        /// Only B, C, D and ToDate have a paired Touched flag; A and FromDate do not.
        /// </summary>
        bool BTouched { get; set; }
        double C { get; set; }
        bool CoinsuranceApplies { get; set; }
        bool CTouched { get; set; }
        double D { get; set; }
        bool DTouched { get; set; }
        string Forms { get; set; }
        DateTime FromDate { get; set; }
        string Mortgagee { get; set; }
        DateTime ToDate { get; set; }
        bool ToDateTouched { get; set; }
    }
}
