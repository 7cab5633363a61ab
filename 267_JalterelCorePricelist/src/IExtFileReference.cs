namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Reference to an external file held with a document, such as an image, its annotation layer
    /// or its thumbnail.
    /// </summary>
    public interface IExtFileReference
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        string XssFileName { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the reference is archived or not.
        /// </summary>
        bool IsArchived { get; set; }

        /// <summary>
        /// Gets or sets an optional ID value for a file.
        /// </summary>
        string LegacyID { get; set; }
    }
}
