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
    /// Limits and overage for one subcoverage, keyed by SubCovID. ACVOverage and RCOverage are
    /// amounts the user has chosen to pay above what would otherwise be paid. The two
    /// AtAggregateLimit flags mark that ACV or RC is being paid up to AggregateLimit on purpose.
    /// </summary>
    public interface IPTSubDeductDoc
    {
        /// <summary>
        /// The subcoverage ID of this deduct
        /// </summary>
        int SubCovID { get; set; }
        
        /// <summary>
        /// The excess ACV for this coverage
        /// </summary>
        double ExcessACV { get; set; }
        
        /// <summary>
        /// The excess RC for this coverage
        /// </summary>
        double ExcessRC { get; set; }
        
        /// <summary>
        /// The single limit of this coverage
        /// </summary>
        double SingleLimit { get; set; }
        
        /// <summary>
        /// The aggregate limit of this coverage
        /// </summary>
        double AggregateLimit { get; set; }
        
        /// <summary>
        /// This is the amount deducted from this subcov, and not paid from RCB, but user enables to pay anyway
        /// </summary>
        double ACVOverage { get; set; }
        
        /// <summary>
        /// This is the amount deducted from this subcov, and not paid from RCB, but user enables to pay anyway
        /// </summary>
        double RCOverage { get; set; }

        /// <summary>
        /// This flag tells us if we are explicitly paying ACV to cover future jobs
        /// </summary>
        bool AcvAtAggregateLimit { get; set; }
        
        /// <summary>
        /// This flag tells us if we are explicitly paying RC to cover future jobs
        /// </summary>
        bool RcAtAggregateLimit { get; set; }
    }
}
