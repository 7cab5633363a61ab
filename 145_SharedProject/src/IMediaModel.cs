using Core.Sys;

namespace Shared.Project
{
    /// <summary>
    /// An interface representing media (photos and videos).
    /// </summary>
    public interface IMediaModel
    {
        /// <summary>
        /// Gets a value indicating whether the thumbnail, image,
        /// or annotation has changed or the photo has just been
        /// added.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Gets the ID used in the database.
        /// </summary>
        int ID { get; }

        /// <summary>
        /// Gets the string identifier of this type of media.
        /// </summary>
        string FilterID { get; }

        /// <summary>
        /// Gets a value indicating whether this media has an
        /// annotation.
        /// </summary>
        bool HasAnnotation { get; }

        /// <summary>
        /// Gets or sets the name of the image file for this photo (no path).
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Gets the name of the thumbnail file for this photo (no path).
        /// </summary>
        string ThumbnailFileName { get; }

        /// <summary>
        /// Gets the existing thumbnail file name, or null if it doesn't exist.
        /// </summary>
        string ExistingThumbnailFileName { get; }

        /// <summary>
        /// Gets the path of the image file.
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets the path of the thumbnail file.
        /// </summary>
        string ThumbnailPath { get; }

        /// <summary>
        /// Gets or sets the image of this photo.
        /// </summary>
        byte[] Bytes { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail of this photo.
        /// </summary>
        byte[] ThumbnailBytes { get; set; }

        /// <summary>
        /// Gets or sets the date and time this photo was taken.
        /// </summary>
        XWDateTime DateTaken { get; set; }

        /// <summary>
        /// Gets or sets the name of the person who took this photo.
        /// </summary>
        string TakenBy { get; set; }

        /// <summary>
        /// Gets or sets the description of this photo.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the name of this photo.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets a value indicating whether the image file and thumbnail file exist.
        /// </summary>
        bool FileExists { get; }

        /// <summary>
        /// Saves the media to file and database.
        /// </summary>
        /// <param name="saveToEstimate">
        /// Should the media be added to the source estimate
        /// </param>
        void Save(bool saveToEstimate = true);

        /// <summary>
        /// Deletes the image, thumbnail, and annotation files for
        /// this photo.
        /// </summary>
        void DeleteFile();

        /// <summary>
        /// Saves the media catgeory, and sketch IDs to the database.
        /// </summary>
        void SaveDataFields();

        /// <summary>
        /// Adds the fileName to the attachment sync inside of the project
        /// model.
        /// </summary>
        /// <param name="fileName">
        /// The name of the file.
        /// </param>
        void AddMediaToSyncQueue(string fileName);
    }
}
