using System;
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
    /// A receipt recorded against a line item. SalesTaxDeprecated keeps a stored tax amount next to
    /// SalesTaxRate, so code reading the tax needs to choose between them.
    /// </summary>
    public interface IPTReceiptDoc
    {
        /// <summary>
        /// If qty is enabled, the quantity needed
        /// </summary>
        double Qty { get; set; }
        
        /// <summary>
        /// The date of the receipt
        /// </summary>
        DateTime Date { get; set; }
        
        /// <summary>
        /// The description of a receipt
        /// </summary>
        string Desc { get; set; }
        
        /// <summary>
        /// The subtotal for a receipt based on quantity
        /// </summary>
        double SubTotal { get; set; }
        
        /// <summary>
        /// The amount of sales tax added
        /// </summary>
        double SalesTaxDeprecated { get; set; }
        
        /// <summary>
        /// The user selected tax rate for this receipt - Can be overriden from Project current sales tax rate
        /// </summary>
        double SalesTaxRate { get; set; }
        
        /// <summary>
        /// The total amount of the receipt
        /// </summary>
        double ReceiptTotal { get; set; }
        
        /// <summary>
        /// Whether the receipt is to be payed within the coverage amount or will exceed the coverage amount
        /// </summary>
        bool PTBenefitsWithinCoverage { get; set; }
        
        /// <summary>
        /// If the benefits will exceed the coverage amount, then the user entered amount to allow the receipt to exceed it by.
        /// </summary>
        double TotalAllowedOverageUserEntered { get; set; }
        
        /// <summary>
        /// User note(s) for this receipt
        /// </summary>
        string Note { get; set; }
        
        /// <summary>
        /// Stored as an int rather than a bool, so it can hold a value other than a flag; its
        /// meaning is not documented here.
        /// </summary>
        int PaidByCheck { get; set; }
        
        /// <summary>
        /// Has image flag
        /// </summary>
        bool HasImage { get; set; }
        
        /// <summary>
        /// Index of image in list of Project Images
        /// </summary>
        int ImageID { get; set; }

        /// <summary>
        /// Possible reasons for an override of a deferred payment
        /// </summary>
        string RCBDeferredOverrideReason { get; set; }
        
        /// <summary>
        /// Text entered by the user if other is selected for the RCBDeferredOverrideReason field
        /// </summary>
        string RCBDeferredOverrideReasonOther { get; set; }

    }
}
