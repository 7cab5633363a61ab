using System;
using System.Collections.Generic;
using System.IO.Abstractions;

namespace Shared.Project
{
    /// <summary>
    /// An interface encapsulating functionality for managing
    /// a collection of IMediaModels.
    /// </summary>
    public interface IMediaCollectionHelper
    {
        /// <summary>
        /// Gets the IFileSystem. Don't attempt to directly access the
        /// file system.
        /// </summary>
        IFileSystem FileSystem { get; }

        /// <summary>
        /// Gets a count of IMediaModels in the model.
        /// </summary>
        int MediaCount { get; }

        /// <summary>
        /// Gets or sets the mediaType id, by which to filter the list of IMediaModels.
        /// </summary>
        string FilterID { get; set; }

        /// <summary>
        /// Called when the list is altered. The owner can subscribe to
        /// or unsubscribe from the event.
        /// </summary>
        Action MediaListChanged { get; set; }

        /// <summary>
        /// Causes the list of media to get reloaded.
        /// </summary>
        void UpdateMediaList();

        /// <summary>
        /// Gets the <see cref="IMediaModel"/> with the given index.
        /// </summary>
        /// <param name="index">
        /// Index of the model to get.
        /// </param>
        IMediaModel GetMediaAtIndex(int index);

        /// <summary>
        /// Removes the passed in model.
        /// </summary>
        /// <param name="media">
        /// The photo to be deleted.
        /// </param>
        void RemoveMediaFromAlbum(IMediaModel media);

        /// <summary>
        /// Removes all media from this album.
        /// </summary>
        void RemoveAllMediaFromAlbum();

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
        /// Creates a new <see cref="IMediaModel"/>, adds it to the album,
        /// and returns it.
        /// </summary>
        IMediaModel AddNewMedia();

        /// <summary>
        /// Swaps the locations (ordering) of two <see cref="IMediaModel"/>s.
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
        /// Gets the media model count along with the media model
        /// ids in the album.
        /// </summary>
        /// <returns>
        /// Album media count and media model ids.
        /// </returns>
        string GetAlbumInfo();
    }
}
