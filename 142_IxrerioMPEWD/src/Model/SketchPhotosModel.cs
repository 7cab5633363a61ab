using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model
{
	public class SketchPhotosModel : IModel
	{
		public SketchPhotosModel([NotNull] EstData estData)
		{
			if (estData == null)
			{
				throw new ArgumentNullException("estData");
			}

			EstData = estData;
			ImageList = new ObservableCollection<PhotoObject>();
			// -1 means no image is selected; real image IDs from enumeration are positive.
			SelectedImageID = -1;
		}

		[NotNull]
		public EstData EstData { get; private set; }

		#region Observable Properties

		[NotNull]
		public ObservableCollection<PhotoObject> ImageList { get; private set; }

		public bool InAerialSketch { get; set; }

		public bool CanInsertImageUnderlay { get; set; }

		/// <summary>
		/// Kept as an int while PhotoObject.ID is uint; GetPhotoById compares the two.
		/// </summary>
		public int SelectedImageID { get; set; }

		#endregion

		/// <summary>
		/// Reads InAerialSketch when called, so set it before Init.
		/// </summary>
		public void Init()
		{
			AddImages(this.InAerialSketch);
		}

		/// <summary>
		///     Gets the first image
		/// </summary>
		/// <param name="imageDoc">Project image</param>
		/// <param name="groupName">Image group name (i.e. who took the photo</param>
		/// <param name="allowedInAerialSketch">Whether or not this image is allowed to be in an aerial sketch</param>
		/// <param name="providerID">The Image's Provider if it belongs to an aerial image.</param>
		/// <returns>ID of the first image, or 0 if there is none</returns>
		public int GetFirstImage([CanBeNull] out ProjImageDoc imageDoc,
			[NotNull] out string groupName,
			out bool allowedInAerialSketch,
			out string providerID)
		{
			allowedInAerialSketch = false;

			ProjImagesDoc imagesDoc = EstData.Images;

			// On an empty list the out values are reset and 0 is returned, which ends enumeration.
			if (imagesDoc.GetFirst(out imageDoc) == false)
			{
				imageDoc = null;
				groupName = "";
				providerID = "";

				return 0;
			}

			GetImageGroup(imageDoc, out groupName, out allowedInAerialSketch, out providerID);

			return imageDoc.ID;
		}

		/// <summary>
		///     Gets the next image
		/// </summary>
		/// <param name="prevID">ID of the previous project image</param>
		/// <param name="imageDoc">Next project image</param>
		/// <param name="groupName">Image group name (i.e. who took the photo)</param>
		/// <param name="allowedInAerialSketch">Whether or not this image is allowed to be in an aerial sketch</param>
		/// <param name="providerID">The Image's Provider if it belongs to an aerial image.</param>
		/// <returns>ID of the next image, or 0 if there is none</returns>
		public int GetNextImage(int prevID,
			[CanBeNull] out ProjImageDoc imageDoc,
			[NotNull] out string groupName,
			out bool allowedInAerialSketch,
			out string providerID)
		{
			allowedInAerialSketch = false;

			ProjImagesDoc imagesDoc = EstData.Images;

			// If prevID is not found, imageDoc is left as the lookup set it, so the null check
			// below decides the result.
			if (imagesDoc.GetFromID(prevID, out imageDoc))
			{
				if (imagesDoc.GetNext(ref imageDoc) == false)
				{
					imageDoc = null;
				}
			}

			if (imageDoc != null)
			{
				GetImageGroup(imageDoc, out groupName, out allowedInAerialSketch, out providerID);

				return imageDoc.ID;
			}

			groupName = "";
			imageDoc = null;
			providerID = "";

			return 0;
		}

		/// <summary>
		///     Gets image's group
		/// </summary>
		/// <param name="projImageDoc">Project image</param>
		/// <param name="groupName">Image group name (i.e. who took the photo)</param>
		/// <param name="allowedInAerialSketch">Whether or not this image is allowed to be in an aerial sketch</param>
		/// <param name="providerID">The Image's Provider if it belongs to an aerial image.</param>
		public void GetImageGroup([CanBeNull] ProjImageDoc projImageDoc,
			[NotNull] out string groupName,
			out bool allowedInAerialSketch,
			[CanBeNull] out string providerID)
		{
			// Defaults apply when projImageDoc is null: empty group name, no provider, not aerial.
			allowedInAerialSketch = false;
			groupName = "";
			providerID = null;

			if (projImageDoc != null)
			{
				bool foundInAerialImages = false;
				// An image counts as aerial when its group ID matches any aerial image record; the
				// first match supplies the provider.
				foreach (AerialImageDoc image in this.EstData.Info.AerialImages)
				{
					if (projImageDoc.GroupID == image.GroupID)
					{
						allowedInAerialSketch = true;
						foundInAerialImages = true;
						providerID = image.ProviderID;
						break;
					}
				}

				// Aerial images are grouped by who took them; all others share the estimate images
				// group.
				groupName = foundInAerialImages ? projImageDoc.TakenBy : RS.GLOBAL_ESTIMATE_IMAGES;
			}
		}

		private void AddImages(bool forAerialSketch)
		{
			ProjImageDoc imageDoc;
			string groupName;
			string providerID;
			bool allowedInAerial;

			// Get the first image
			int id = this.GetFirstImage(out imageDoc, out groupName, out allowedInAerial, out providerID);

			// ID 0 means no images; enumeration stops when either the ID is 0 or the image is
			// null.
			if (id > 0)
			{
				// Walk through all images
				while (id != 0 && imageDoc != null)
				{
					// In aerial sketch mode only aerial images are listed; otherwise every image
					// is listed.
					if (!forAerialSketch || allowedInAerial)
					{
						// Create the photo for the current image
						var photo = new PhotoObject
						{
							ID = (uint)id, 
							IsAerial = allowedInAerial, 
							TakenBy = groupName, 
							ProviderID = providerID, 
							Title = imageDoc.Type
						};

						// Get the image bytes from the file
						string imageFilename = imageDoc.GetImageFile(false);
						if (!string.IsNullOrEmpty(imageFilename))
						{
							// Bytes arrive through a callback, so the photo can be added to the
							// list before its image or thumbnail bytes are set.
							EstData.GetAttachment(imageFilename, imageBytes => photo.ImageBytes = imageBytes);
						}

						// Get the thumbnail bytes from the file
						string thumbnailFilename = imageDoc.GetThumbnailImageFile(false);
						if (!string.IsNullOrEmpty(thumbnailFilename))
						{
							EstData.GetAttachment(thumbnailFilename, thumbBytes => photo.ThumbnailBytes = thumbBytes);
						}

						ImageList.Add(photo);
					}

					// Get the next image
					id = this.GetNextImage(id, out imageDoc, out groupName, out allowedInAerial, out providerID);
				}
			}
		}

		public void RefreshImages()
		{
			// Clears first so the refresh does not duplicate photos already listed.
			this.ImageList.Clear();
			this.AddImages(InAerialSketch);
		}

		[CanBeNull]
		public PhotoObject GetPhotoById(int id)
		{
			// Linear search; returns null when no photo has the ID, which holds for negative IDs
			// such as -1.
			foreach (var photo in this.ImageList)
			{
				if (photo.ID == id)
				{
					return photo;
				}
			}

			return null;
		}
	}
}
