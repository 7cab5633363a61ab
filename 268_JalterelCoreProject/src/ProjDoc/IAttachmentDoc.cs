using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Attachment record. XNetGenerated is read-only, so it cannot be set through this contract.
    /// </summary>
    public interface IAttachmentDoc
    {
        /// <summary>
        /// Retrieve the unique ID of the attachment.
        /// </summary>
        int ID { get; set; }
        /// <summary>
        /// Retrieve the date and time of the attachment.
        /// </summary>
        DateTime DateTime { get; set; }
        /// <summary>
        /// Retrieve whether this attachment is located in the XM Net folder path.
        /// </summary>
        bool XNetGenerated { get; }
        /// <summary>
        /// Retrieve a reference to the file of the attachment.
        /// </summary>
        IExtFileReference FileReference { get; }
    }
}
