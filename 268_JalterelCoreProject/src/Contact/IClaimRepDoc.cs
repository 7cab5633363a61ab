namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// Claim representative contact, which adds adjuster identifiers to IContactDoc. Every
    /// identifier is a free string.
    /// </summary>
    public interface IClaimRepDoc : IContactDoc
    {
        /// <summary>
        /// Retrieve the string representation of the adjuster's number.
        /// </summary>
        string AdjusterNumber { get; set; }
        /// <summary>
        /// Retrieve the string representation of the adjuster's FCN (Functional Control Number). 
        /// </summary>
        string AdjusterFCN { get; set; }
        /// <summary>
        /// Retrieve the string representation of the adjuster's Tax ID.
        /// </summary>
        string AdjusterTaxID { get; set; }
    }
}
