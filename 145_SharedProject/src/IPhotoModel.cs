namespace Shared.Project
{
    /// <summary>
    /// A photo, adding an external annotation file to the media contract; annotation state is
    /// tracked apart from the image through AnnotationIsDirty.
    /// </summary>
    public interface IPhotoModel : IMediaModel
    {
        /// <summary>
        /// Gets a value indicating whether the external annotation has
        /// changed.
        /// </summary>
        bool AnnotationIsDirty { get; }

        /// <summary>
        /// Gets the external annotation file name, or null
        /// if it doesn't exist.
        /// </summary>
        string ExternalAnnotationFileName { get; }

        /// <summary>
        /// Gets the existing annotation file name, or null if it doesn't exist.
        /// </summary>
        string ExistingAnnotationFileName { get; }

        /// <summary>
        /// Gets the path of the annotation file.
        /// </summary>
        string AnnotationPath { get; }

        /// <summary>
        /// Gets a value indicating whether the annotation exists.
        /// </summary>
        bool AnnotationFileExists { get; }

        /// <summary>
        /// Sets the annotation bytes of this photo.
        /// </summary>
        byte[] AnnotationBytes { set; }

        /// <summary>
        /// Sets the file name of the thumbnail of this photo.
        /// </summary>
        /// <param name="name">
        /// The name of the file.
        /// </param>
        void SetThumbnailFileName(string name);

        /// <summary>
        /// Removes all references to the annotation of this
        /// photo.
        /// </summary>
        void RemoveAnnotationFile();

        /// <summary>
        /// Unlike RemoveAnnotationFile, which only drops references, this deletes the annotation
        /// file itself.
        /// </summary>
        void DeleteAnnotationFile();
    }
}
