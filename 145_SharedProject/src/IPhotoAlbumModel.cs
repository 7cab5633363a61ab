using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using Shared.Caching;

namespace Shared.Project
{
    /// <summary>
    /// An interface representing photo albums.
    /// </summary>
    public interface IPhotoAlbumModel
    {
        /// <summary>
        /// Gets or sets a value which determines whether this album
        /// is an album of sub-albums.
        /// </summary>
        bool IsAlbumOfAlbums { get; set; }

        /// <summary>
        /// Gets or sets a value which determines whether this album
        /// is a global estimate images album.
        /// </summary>
        bool IsGlobalEstimateImages { get; set; }

        /// <summary>
        /// Gets a value indicating whether this album contains all photos.
        /// </summary>
        bool IsAllPhotos { get; }

        /// <summary>
        /// Whether the user may rename the album (the Android app's album list asks it).
        /// </summary>
        bool CanChangeName { get; }

        /// <summary>
        /// Gets a value indicating whether this album is the
        /// unassigned photos album.
        /// </summary>
        bool IsUnassignedPhotos { get; }

        /// <summary>
        /// Gets a value indicating whether this album is the
        /// video album.
        /// </summary>
        bool IsVideosAlbum { get; }

        /// <summary>
        /// Gets a value indicating whether this album is the
        /// custom albums section.
        /// </summary>
        bool IsCustomAlbumsSection { get; }

        /// <summary>
        /// Gets a list of all the sub-albums.
        /// </summary>
        List<IPhotoAlbumModel> PhotoAlbums { get; }

        /// <summary>
        /// Gets the ID of this photo album.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Gets or sets the name of this photo album.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Adds a new photo album to this album, which is expected to be an
        /// album of albums.
        /// </summary>
        void Add(IPhotoAlbumModel photoAlbumModel);

        /// <summary>
        /// Determines if the photo exists in this album.
        /// </summary>
        bool ContainsMedia(IMediaModel media);

        /// <summary>
        /// Gets the project GUID.
        /// </summary>
        string ProjectGUID { get; }

        /// <summary>
        /// Gets the profile code.
        /// </summary>
        string ProfileCode { get; }

        /// <summary>
        /// Gets the project code.
        /// </summary>
        string ProjectCode { get; }

        /// <summary>
        /// Gets the IFileSystem. Don't attempt to directly access the
        /// file system.
        /// </summary>
        IFileSystem FileSystem { get; }

        /// <summary>
        /// Gets the ProjectModel.
        /// </summary>
        IProjectModel Project { get; }

        /// <summary>
        /// Called when the list is altered. The owner can subscribe to
        /// or unsubscribe from the event.
        /// </summary>
        Action MediaListChanged { get; set; }

        /// <summary>
        /// Gets a count of photos in the model.
        /// </summary>
        int MediaCount { get; }

        /// <summary>
        /// Gets the attachment cache for the attachments inside
        /// of the album.
        /// </summary>
        AttachmentCache Attachments { get; }

        /// <summary>
        /// Gets the media guid from the the media index.
        /// </summary>
        /// <param name="dataIndex">
        /// The media index.
        /// </param>
        string GetMediaGuidFromIndex(int dataIndex);

        /// <summary>
        /// Gets the media index from the media guid.
        /// </summary>
        /// <param name="mediaGuid">
        /// The media guid.
        /// </param>
        int GetMediaIndexFromGuid(string mediaGuid);

        /// <summary>
        /// Gets the media index based off the thumbnail guid
        /// </summary>
        /// <param name="thumbnailGuid">
        /// the thumbnail guid
        /// </param>
        /// <returns>
        /// the index for the corresponding thumbnail
        /// </returns>
        int GetMediaIndexFromThumbnailGuid(string thumbnailGuid);

        /// <summary>
        /// Creates a new media, adds it to the list, and returns
        /// it.
        /// </summary>
        IMediaModel AddNewMedia();

        /// <summary>
        /// Gets the media at the given index.
        /// </summary>
        /// <param name="index">
        /// The media to retrieve.
        /// </param>
        IMediaModel GetMediaAtIndex(int index);

        /// <summary>
        /// Moves a media model from one index to another.
        /// </summary>
        /// <param name="fromIndex">
        /// Index of the model to be moved.
        /// </param>
        /// <param name="toIndex">
        /// Index where the model is to be moved to.
        /// </param>
        void MoveMedia(int fromIndex, int toIndex);

        /// <summary>
        /// Deletes a media at the given index.
        /// </summary>
        /// <param name="index">
        /// The index of the media in the album.
        /// </param>
        void DeleteMediaAt(int index);

        /// <summary>
        /// Deletes the medias at the given indexes.
        /// </summary>
        /// <param name="indexes">
        /// The indexes of the media in the album.
        /// </param>
        void DeleteMediaAt(int[] indexes);

        /// <summary>
        /// Loads all media from the project file, and adds them to the list.
        /// </summary>
        void UpdateMediaList();

        /// <summary>
        /// Adds the media to the album.
        /// </summary>
        /// <param name="media">
        /// The media to add to this album.
        /// </param>
        void AddMediaToAlbum(IMediaModel media);

        /// <summary>
        /// Adds the media list to the album.
        /// </summary>
        /// <param name="media">
        /// The media to add to this album.
        /// </param>
        void AddMediaToAlbum(IEnumerable<IMediaModel> media);

        /// <summary>
        /// Removes the passed in model.
        /// </summary>
        /// <param name="media">
        /// The media to be deleted.
        /// </param>
        void RemoveMediaFromAlbum(IMediaModel media);

        /// <summary>
        /// Removes all media from this album.
        /// </summary>
        void RemoveAllMediaFromAlbum();

        /// <summary>
        /// Gets the media model count along with the media model
        /// ids in the album.
        /// </summary>
        /// <returns>
        /// Album media model count and media model ids.
        /// </returns>
        string GetAlbumInfo();
    }
}
