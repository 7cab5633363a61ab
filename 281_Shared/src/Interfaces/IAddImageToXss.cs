using System;

using Core.Sys.NoRes;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi;

namespace Shared.Interfaces
{
    /// <summary>
    /// Adds images to a project and reads or writes their attachment streams.
    /// </summary>
    public interface IAddImageToXss
    {
        /// <summary>
        /// The file name must not be null. The failure reason and the new attachment id are
        /// returned through the out parameters.
        /// </summary>
        void AddImage(EstData estData, [NotNull] string fileName, string filterId, out string reason, out string xssFileId);

        /// <summary>
        /// Creates and adds the image to the project. This does not add the comment to the comment section, but this function
        /// does set up the fields in order to do that.
        /// </summary>
        /// <param name="doc">The ProjImageDoc that represents the image in the project</param>
        /// <param name="photoObject">The photo object represents the original source of the ProjImageDoc</param>
        bool CreateProjImageDoc(EstData estData, out ProjImageDoc doc, IPhotoObject photoObject);

        /// <summary>
        /// Sets the stream of the type specified to the the bytes gives, does nothing if sourceBytes is null
        /// </summary>
        /// <param name="estData"></param>
        /// <param name="photoObject"></param>
        /// <param name="sourceBytes"></param>
        /// <param name="type"></param>
        void SetAttachmentBytes(EstData estData, IPhotoObject photoObject, byte[] sourceBytes, AttachmentType type);

        /// <summary>
        /// Retrieves the stream of the type of image specified and calls the delegate sent in with the stream
        /// in the thread inside the sqlite database action.
        /// </summary>
        /// <param name="estData"></param>
        /// <param name="photoObject"></param>
        /// <param name="type"></param>
        /// <param name="onComplete"></param>
        void GetAttachmentBytes(EstData estData, IPhotoObject photoObject, AttachmentType type, Action<byte[]> onComplete);
    }
}
