/*
 * Keeps a working list of the project's image entries for one album, selected by FilterID, and
 * wraps entries in PhotoModel objects on request. Adding, removing and deleting change both that
 * list and the shared ProjImagesDoc, then save through the IEstimateSaver and refresh the
 * preliminary report through PreliminaryReportPhotoHelper. Call UpdateMediaList before reading by
 * index, because the list starts empty. The bulk overloads defer the estimate save and the report
 * refresh to a single call after their loop.
 */
using Shared.Res;
using Shared.SyncQueue.Interfaces.Estimate;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
	public class PhotoCollectionHelper : IMediaCollectionHelper
	{
		private readonly string _projectGUID;
		private readonly ProjImagesDoc _projImagesDoc;
		private readonly string _attachmentsPath;
		private readonly IEstimateSaver _estimateSaver;
		private readonly PreliminaryReportPhotoHelper _prelimHelper;

		/// <summary>
		/// The project must also implement IEstimateSaver and hold a ProjectDoc, or these casts
		/// throw InvalidCastException.
		/// </summary>
		public PhotoCollectionHelper(IProjectModel project, IFileSystem fileSystem, string attachmentsPath, string filterID = null, PreliminaryReportPhotoHelper prelimHelper = null)
			: this(project.ProjectGUID, ((ProjectDoc) project.EstimateData.EstimateDoc).Images, fileSystem, attachmentsPath, filterID, (IEstimateSaver) project, prelimHelper)
		{
		}

		public PhotoCollectionHelper(string projectGUID, ProjImagesDoc projImagesDoc, IFileSystem fileSystem, string attachmentsPath, string filterID = null, IEstimateSaver estimateSaver = null, PreliminaryReportPhotoHelper prelimHelper = null)
		{
			_projectGUID = projectGUID;
			_projImagesDoc = projImagesDoc;
			_attachmentsPath = attachmentsPath;
			_estimateSaver = estimateSaver;
			_prelimHelper = prelimHelper;
			FileSystem = fileSystem;
			FilterID = filterID;
		}

		/// <summary>
		/// The list is rebuilt by UpdateMediaList, so its order and contents are a separate copy of
		/// the doc's Items; MediaCount stays 0 until the first update.
		/// </summary>
		private List<IProjImageDoc> _images = new List<IProjImageDoc>();

		/// <summary>
		/// Gets the number of media models in this album.
		/// </summary>
		public int MediaCount
		{
			get { return _images.Count; }
		}

		/// <summary>
		/// Gets or sets the filter ID.
		/// </summary>
		public string FilterID { get; set; }
	
		/// <summary>
		/// Event to raise when the underlying list changes.
		/// </summary>
		public Action MediaListChanged { get; set; }

		public IFileSystem FileSystem { get; }

		/// <summary>
		/// A null FilterID takes every item; any other value keeps only items with an equal
		/// FilterID.
		/// </summary>
		public void UpdateMediaList()
		{
			if (FilterID != null)
			{
				var allImages = _projImagesDoc.Items;
				// For "-1", an item whose FilterID is null, "" or "-1" is kept.
				if (FilterID == "-1")
				{
					// If the filter ID is the other images, then include additional within - 1.
					_images = allImages.Where(imageDoc => imageDoc.FilterID == FilterID || string.IsNullOrEmpty(imageDoc.FilterID)).ToList();
				}
				else
				{
					_images = allImages.Where(imageDoc => imageDoc.FilterID == FilterID).ToList();
				}
			}
			else
			{
				_images = _projImagesDoc.Items.ToList();
			}
		}

		/// <summary>
		/// Each call builds a fresh PhotoModel, so unsaved edits on a model returned earlier are
		/// not seen by this one.
		/// </summary>
		public IMediaModel GetMediaAtIndex(int index)
		{
			return new PhotoModel(_projectGUID, (ProjImageDoc) _images[index], FileSystem, _attachmentsPath, _estimateSaver);
		}

		/// <summary>
		/// Media that is not a PhotoModel is ignored; Save(true) writes its files and saves the
		/// estimate.
		/// </summary>
		public void RemoveMediaFromAlbum(IMediaModel media)
		{
			PhotoModel photoModel = media as PhotoModel;
			if (photoModel != null)
			{
				// The project image entry and files are kept, but its FilterID is cleared and
				// saved.
				photoModel.ImageDoc.FilterID = null;
				photoModel.Save(true);
				_images.Remove(photoModel.ImageDoc);
			}
		}

		public void RemoveAllMediaFromAlbum()
		{
			// The field gets a new list before the loop, so MediaCount already reads 0 while the
			// old entries are cleared and saved one by one without an estimate save.
			List<IProjImageDoc> oldImages = _images;
			_images = new List<IProjImageDoc>();

			oldImages.Select(imageDoc => new PhotoModel(_projectGUID, (ProjImageDoc)imageDoc, FileSystem, _attachmentsPath, _estimateSaver))
				.ToList()
				.ForEach(photoModel =>
				{
					photoModel.ImageDoc.FilterID = null;
					photoModel.Save(false);
				});

			_estimateSaver?.SaveEstimate();
			MediaListChanged?.Invoke();
		}

		public void AddMediaToAlbum(IMediaModel media)
		{
			AddMediaToAlbum(media, false);
		}

		/// <summary>
		/// In bulk mode, Save(false) skips the estimate save and the report refresh, but
		/// MediaListChanged is still raised for every item.
		/// </summary>
		public void AddMediaToAlbum(IMediaModel media, bool isBulkMode)
		{
			PhotoModel photoModel = media as PhotoModel;
			if (photoModel == null)
			{
				return;
			}

			photoModel.ImageDoc.FilterID = FilterID;
			media.Save(!isBulkMode);
			_images.Add(photoModel.ImageDoc);
			MediaListChanged?.Invoke();

			if (!isBulkMode)
			{
				_prelimHelper?.UpdatePreliminaryFormAsync();
			}
		}

		/// <summary>
		/// The estimate is saved and the report refreshed once here, after every item is added in
		/// bulk mode.
		/// </summary>
		public void AddMediaToAlbum(IEnumerable<IMediaModel> media)
		{
			foreach (IMediaModel model in media)
			{
				AddMediaToAlbum(model, true);
			}

			_estimateSaver?.SaveEstimate();
			_prelimHelper?.UpdatePreliminaryFormAsync();
		}

		/// <summary>
		/// The new entry gets the next free ID and is added to both the doc and this list; for
		/// filter "-2" its FilterID stays null. No bytes are written and the estimate is not saved
		/// until the returned model is saved.
		/// </summary>
		public IMediaModel AddNewMedia()
		{
			ProjImageDoc image = new ProjImageDoc();
			image.ID = _projImagesDoc.NextAvailableId();
			if (FilterID != "-2")
			{
				image.FilterID = FilterID;
			}
			_projImagesDoc.Items.Add(image);
			_images.Add(image);
			MediaListChanged?.Invoke();
			_prelimHelper?.UpdatePreliminaryFormAsync();

			return new PhotoModel(_projectGUID, image, FileSystem, _attachmentsPath, _estimateSaver);
		}

		/// <summary>
		/// The doc entry moves relative to the target, then the list repeats the move. For [A,B,C],
		/// moving 0 to 2 calls A.MoveAfter(C) and gives [B,C,A]; moving 2 to 0 calls
		/// C.MoveBefore(A) and gives [C,A,B].
		/// </summary>
		public void MoveMedia(int fromIndex, int toIndex)
		{
			if (fromIndex == toIndex)
			{
				return;
			}

			ProjImageDoc fromImageDoc = (ProjImageDoc)_images[fromIndex];
			ProjImageDoc toImageDoc = (ProjImageDoc)_images[toIndex];

			if (toIndex < fromIndex)
			{
				fromImageDoc.MoveBefore(toImageDoc);
			}
			else
			{
				fromImageDoc.MoveAfter(toImageDoc);
			}

			_images.RemoveAt(fromIndex);
			_images.Insert(toIndex, fromImageDoc);
		}

		public void DeleteMediaAt(int index)
		{
			DeleteMediaAt(index, false);
		}

		/// <summary>
		/// The image, annotation and thumbnail files are deleted before the entry leaves the doc
		/// and this list.
		/// </summary>
		public void DeleteMediaAt(int index, bool isBulkMode)
		{
			if (index < 0 || index >= _images.Count)
			{
				throw new ArgumentOutOfRangeException();
			}

			IProjImageDoc projImageDoc = _images[index];
			RemoveFile(projImageDoc.ImageReference.XssFileName);
			RemoveFile(projImageDoc.AnnotationImageReference.XssFileName);
			RemoveFile(projImageDoc.ThumbnailImageReference.XssFileName);

			_projImagesDoc.Items.Remove(projImageDoc);
			_images.Remove(projImageDoc);

			if (!isBulkMode)
			{
				_estimateSaver?.SaveEstimate();
				_prelimHelper?.UpdatePreliminaryFormAsync();
			}
		}

		/// <summary>
		/// Indexes are not deduplicated, so a repeated index deletes whichever item has moved into
		/// that slot, or throws if it is now out of range.
		/// </summary>
		public void DeleteMediaAt(int[] indexes)
		{
			// Descending order to preserver indexes, i.e. 10 -> 9 -> 8

			foreach (int index in indexes.OrderByDescending(index => index))
			{
				DeleteMediaAt(index, true);
			}

			_estimateSaver?.SaveEstimate();
			_prelimHelper?.UpdatePreliminaryFormAsync();
		}

		/// <summary>
		/// Names are relative to the attachments path; an empty name or a missing file is skipped.
		/// </summary>
		private void RemoveFile(string file)
		{
			if (string.IsNullOrEmpty(file))
			{
				return;
			}

			string fullPath = Path.Combine(_attachmentsPath, file);
			if (FileSystem.File.Exists(fullPath))
			{
				FileSystem.File.Delete(fullPath);
			}
		}

		/// <summary>
		/// A count of exactly 1 uses the singular text; 0 and every other count use the formatted
		/// plural.
		/// </summary>
		public string GetAlbumInfo()
		{
			if (MediaCount != 1)
			{
				return RS.PHOTOS_SELECTED(MediaCount);
			}
			return RS.PHOTO_SELECTED;
		}
	}
}
