using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The amount paid against one referenced line, identified by refID. The ARC fields repeat the
    /// line's ARC state at payment time, so later recalculation of the line does not change this
    /// record.
    /// </summary>
    public interface IPTPaymentRefDoc
    {
        /// <summary>
        /// The id of the reference
        /// </summary>
        int refID { get; set; }
        
        /// <summary>
        /// The amount for this reference
        /// </summary>
        double Amount { get; set; }
        
        /// <summary>
        /// true if this ARC amount we paid has been adjusted for going below ACV
        /// </summary>
        bool ARCAdjustedBelowACV { get; set; }
        
        /// <summary>
        /// The ARC amount for this item at the moment the payment was made
        /// </summary>
        double ARCAtLastPayment { get; set; }
    }
}
