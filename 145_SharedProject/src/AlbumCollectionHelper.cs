/*
 * A media collection for albums that hold other albums. It reports zero media, and UpdateMediaList
 * does nothing. Every add, delete, move, get and album-info method throws NotSupportedException
 * with one shared message. FilterID and MediaListChanged are stored but not used here.
 */
namespace Shared.Project
{
    using System;
    using System.Collections.Generic;
    using System.IO.Abstractions;
    using Ixrerio.Data.ProjDoc;

    public class AlbumCollectionHelper : IMediaCollectionHelper
    {
        private const string NotSupportedMessage = "Media related methods should never be invoked on albums of albums.";

        public IFileSystem FileSystem { get; }

        /// <summary>
        /// Because the count is fixed at zero, a loop bounded by MediaCount never reaches the
        /// throwing GetMediaAtIndex.
        /// </summary>
        public int MediaCount => 0;

        public string FilterID { get; set; }

        public Action MediaListChanged { get; set; }

        public AlbumCollectionHelper(IFileSystem fileSystem)
        {
            FileSystem = fileSystem;
        }

        public void AddMediaToAlbum(IMediaModel media)
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public void AddMediaToAlbum(IEnumerable<IMediaModel> media)
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public IMediaModel AddNewMedia()
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public void DeleteMediaAt(int index)
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public void DeleteMediaAt(int[] indexes)
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public string GetAlbumInfo()
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public IMediaModel GetMediaAtIndex(int index)
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public void MoveMedia(int fromIndex, int toIndex)
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public void RemoveMediaFromAlbum(IMediaModel media)
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        public void RemoveAllMediaFromAlbum()
        {
            throw new NotSupportedException(NotSupportedMessage);
        }

        /// <summary>
        /// This refresh is a silent no-op, so callers can refresh without getting an exception,
        /// unlike with the other media methods.
        /// </summary>
        public void UpdateMediaList()
        {
        }
    }
}
