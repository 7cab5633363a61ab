using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// One saved payment. PaymentTrackerSnapShot keeps the tracker's state at the moment of saving,
    /// so later edits to the live tracker do not change what this payment recorded. Voided and
    /// Recut have getters only and can be changed only through SetVoidCheck and SetRecutCheck.
    /// Neither method takes a value, so this contract gives no way to clear either flag.
    /// </summary>
    public interface IPTPaymentDoc
    {
        /// <summary>
        /// Snapshot of the payment tracker when payment was saved
        /// </summary>
        IPaymentTrackerDoc PaymentTrackerSnapShot { get; }
        
        /// <summary>
        /// List of loss of use expenses and amounts
        /// </summary>
        IPTPaymentLossOfUseListDoc LossOfUseList { get; }
        
        /// <summary>
        /// Distributions to be paid into different coverages
        /// </summary>
        IPTPaymentDistsDoc PTPaymentDists { get; }
        
        /// <summary>
        /// References if present
        /// </summary>
        IPTPaymentRefsDoc PTPaymentRefs { get; }
        
        /// <summary>
        /// What supplement this payment is tracking - should be 0 for initial estimate
        /// </summary>
        int SupplementNum { get; set; }
        
        /// <summary>
        /// The type of this payment
        /// </summary>
        PTPaymentType PaymentType { get; set; }
        
        /// <summary>
        /// The payment date
        /// </summary>
        DateTime Date { get; set; }
        
        /// <summary>
        /// The amount of the deferred part of this payment
        /// </summary>
        double RCDeferredAmount { get; set; }
        
        /// <summary>
        /// The amount of the ACV part of this payment
        /// </summary>
        double ACVAmount { get; set; }
        
        /// <summary>
        /// The settlement check number
        /// </summary>
        string CheckNumber { get; set; }
        
        /// <summary>
        /// The user ID who made this payment
        /// </summary>
        string UserID { get; set; }
        
        /// <summary>
        /// A note that can be attached to this payment
        /// </summary>
        string Note { get; set; }
        
        /// <summary>
        /// This tells us if this payment has been voided or not (0 = not void, 1 = voided)
        /// </summary>
        bool Voided { get; }
        
        /// <summary>
        /// Flags this payment as being voided
        /// </summary>
        void SetVoidCheck();
        
        /// <summary>
        /// This tells us if this payment was a recut or not (0 = not recut, 1 = recut)
        /// </summary>
        bool Recut { get; }
        
        /// <summary>
        /// Flags this payment as being voided
        /// </summary>
        void SetRecutCheck();

        /// <summary>
        /// The notes that were entered in Payment Tracker for deferred items
        /// </summary>
        string DeferredNotes { get; set; }
        
        /// <summary>
        /// Reference to an external file linked to this payment.
        /// IPaymentTrackerDoc.RemoveOrphanedExtFiles deals with external files that are no longer
        /// referenced.
        /// </summary>
        IExtFileReference FileReference { get; }
    }
}
