using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Definition that is common between different types of fees.
    /// </summary>
    public interface IBaseFeeDoc
    {
        /// <summary>
        /// The ID of the fee.  The value is locale neutral.
        /// </summary>
        /// <remarks>
        /// It's the separate of "Tag" (name) and "Text" (value).
        /// See the Tags class for documented values.
        /// </remarks>
        int ID { get; set; }

        /// <summary>
        /// The description of the fee.  The value is locale centric.
        /// See the Text class for documented values.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Indicates the type of component that should be taxed.
        /// </summary>
        PermitFeeTaxAsType TaxAsType { get; set; }

        /// <summary>
        /// The fixed amount associated with the fee.
        /// </summary>
        double Amount { get; set; }

        /// <summary>
        /// Maximum allowed value. For fees with double amount VarProps this represents the value of VarProps1
        /// </summary>
        double Max { get; set; }

        /// <summary>
        /// Retrieve the Text string representing the ellipsized result for the fee.
        /// </summary>
        /// <remarks> 
        /// This is not a LOC'ed string! It ends up being a part of the template used by app or report viewer.
        /// </remarks>
        string TagName { get; set; }

        /// <summary>
        /// Indicates if addons should be applied to the fee.
        /// </summary>
        bool ApplyAddons { get; set; }

        /// <summary>
        /// Indicates if the fee and calc method is read only in App and Report viewer.
        /// Must indicate if value is disabled (calculation type isn't configurable) in both app and report viewer
        /// </summary>
        bool ReadOnly { get; set; }
    }
}
