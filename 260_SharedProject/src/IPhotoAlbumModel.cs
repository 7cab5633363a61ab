/*
 * Describes a photo album that either holds media or acts as a container of child albums through
 * PhotoAlbums and Add. The boolean flags mark which special kind of album an instance is; three
 * can be set and the rest are read-only. Media are reached by index, and the GUID lookups map a
 * media or thumbnail identifier to that index and back, so moves and deletes are index operations.
 */
using Ixrerio.Interface.ITables;
using Shared.Caching;

namespace Shared.Project
{
    public interface IPhotoAlbumModel
    {
		bool IsAlbumOfAlbums { get; set; }
		bool IsGlobalEstimateImages { get; set; }
		bool IsAllPhotos { get; }
		bool IsUnassignedPhotos { get; }
		bool IsVideosAlbum { get; }
		bool IsCustomAlbumsSection { get; }
		bool IsCompletedFormAlbum { get; set; }

		System.Collections.Generic.List<IPhotoAlbumModel> PhotoAlbums { get; }

        string ID { get; }

        string Name { get; set; }
        bool CanChangeName { get; }

        void Add(IPhotoAlbumModel photoAlbumModel);

        EstimateKeyPlus EstKey { get; }

        IProjectModel Project { get; }

		/// <summary>
		/// This is a settable callback rather than an event, so assigning it replaces any handler
		/// set before.
		/// </summary>
		System.Action MediaAdded { get; set; }

		int MediaCount { get; }
		AttachmentCache Attachments { get; }

		string GetMediaGuidFromIndex(int dataIndex);
		int GetMediaIndexFromGuid(string mediaGuid);
		int GetMediaIndexFromThumbnailGuid(string thumbnailGuid);
		IMediaModel GetMediaAtIndex(int index);
		void MoveMedia (int fromIndex, int toIndex);
		void DeleteMediaAt(int index);
		void DeleteMediaAt(int[] indexes);
		void UpdateMediaList();
		void AddMediaToAlbum(IMediaModel media);
		void AddMediaToAlbum(System.Collections.Generic.ICollection<IMediaModel> media);
		IMediaModel AddNewPhoto(byte[] imageBytes, byte[] thumbnailBytes, System.DateTime dateTaken);
		IMediaModel AddNewVideo(string temporaryFilePath, byte[] thumbnailBytes, byte[] stillImageBytes, int duration);
		string GetAlbumInfo();
    }
}
