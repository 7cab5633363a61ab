namespace Shared.Project
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Media helper for an album whose entries are albums. Media operations throw, and the counts
	/// and refreshes do nothing.
	/// </summary>
	public class AlbumCollectionHelper : IMediaCollectionHelper
	{
		private const string NotSupportedMessage = "Media related methods should never be invoked on albums of albums.";

		public string FilterID { get; set; }

		/// <summary>
		/// Returns zero since interacting with an album collection containing albums is not supported.
		/// </summary>
		public int MediaCount
		{
			get { return 0; }
		}

		/// <summary>
		/// Leaving this property as a NoOp since an album selection will not change in multi-select mode.
		/// </summary>
		public Action MediaAdded
		{
			// Stored but never invoked by this class.
			get; set;
		}

		/// <summary>
		/// Throws a NotSupportedException.
		/// </summary>
		public void AddMediaToAlbum(IMediaModel media)
		{
			throw new NotSupportedException(NotSupportedMessage);
		}

		/// <summary>
		/// Throws a NotSupportedException.
		/// </summary>
		public void AddMediaToAlbum(ICollection<IMediaModel> media)
		{
			throw new NotSupportedException(NotSupportedMessage);
		}

		/// <summary>
		/// Throws a NotSupportedException.
		/// </summary>
		public void DeleteMediaAt(int index)
		{
			throw new NotSupportedException(NotSupportedMessage);
		}

		/// <summary>
		/// Throws a NotSupportedException.
		/// </summary>
		public void DeleteMediaAt(int[] indexes)
		{
			throw new NotSupportedException(NotSupportedMessage);
		}

		/// <summary>
		/// Throws a NotSupportedException.
		/// </summary>
		public string GetAlbumInfo()
		{
			throw new NotSupportedException(NotSupportedMessage);
		}

		/// <summary>
		/// Throws a NotSupportedException.
		/// </summary>
		public IMediaModel GetMediaAtIndex(int index)
		{
			throw new NotSupportedException(NotSupportedMessage);
		}

		/// <summary>
		/// Throws a NotSupportedException.
		/// </summary>
		public void MoveMedia(int fromIndex, int toIndex)
		{
			throw new NotSupportedException(NotSupportedMessage);
		}

		/// <summary>
		/// Leaving this method as a NoOp since an album query result will not update.
		/// </summary>
		public void UpdateMediaList()
		{
			// leaving this as a NoOp - album query will not update
		}
	}
}
