namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface that allows the implementation that knows the proper folder to return the
    /// attachment to the file to be known.
    /// </summary>
    /// <remarks>
    /// This is necessary as "Core" is shared across multiple packaging method.<br/>
    /// - as part of XAS (desktop application).<br/>
    /// - as a webservice runtime where we don't need to upload image.<br/>
    /// - as a webservice addon where we want to upload the image.<br/>
    /// </remarks>
    public interface IAttachmentPathProvider
    {
        /// <summary>
        /// Returns the path for the attachment.
        /// </summary>
        /// <returns></returns>
        string GetAttachmentPath();
    }
}
