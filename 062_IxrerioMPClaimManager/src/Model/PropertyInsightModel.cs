namespace Ixrerio.MP.ClaimManager.Model
{
    using System.Collections.ObjectModel;

    using Core.Sys;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.SystemDoc;

    /// <summary>Contains all relevant data and logic for the propert insight chart.</summary>
    public class PropertyInsightModel : ClaimManagerModel
    {
        #region Constructor and Destructor

        /// <summary>Initializes a new instance of the <see cref="PropertyInsightModel"/> class.</summary>
        /// <param name="estData">The est data.</param>
        public PropertyInsightModel(EstData estData)
            : base(estData)
        {
            // With missing estimate data, state or project info the constructor returns early,
            // leaving ImagesList and RoofDoc null; callers must handle that.
            if (estData == null || estData.Xm8State == null || ((ProjectDoc)estData).Info == null)
            {
                return;
            }

            ImagesList = new ObservableCollection<PhotoObject>();

            // Only the roof measurement flagged as the property is used.
            RoofDoc = this.GetRoofMeasurementDoc(((ProjectDoc)estData).RoofMeasurements);

            this.GetImages();
        }

        /// <summary>Gets the roof measurement doc.</summary>
        /// <param name="roofMeasurements">The roof measurements.</param>
        /// <returns>RoofMeasurementDoc</returns>
        private RoofMeasurementDoc GetRoofMeasurementDoc(RoofMeasurementsDoc roofMeasurements)
        {
            if (roofMeasurements == null)
            {
                return null;
            }

            RoofMeasurementDoc doc = null;
            // If several measurements are flagged IsProperty, the last one in the collection wins,
            // not the first.
            foreach (RoofMeasurementDoc roofDoc in roofMeasurements)
            {
                if (roofDoc.IsProperty)
                {
                    doc = roofDoc;
                }
            }

            return doc;
        }

        #endregion

        #region Public Methods

        /// <summary>Gets the images.</summary>
        public void GetImages()
        {
            // Without a property roof measurement no images are gathered and ImagesList stays
            // empty.
            if (RoofDoc == null)
            {
                return;
            }

            bool allowedInAerialSketch;
            string providerID;
            string takenBy;
            ProjImageDoc imageDoc;
            var firstID = GetFirstImage(out imageDoc, out takenBy, out allowedInAerialSketch, out providerID);

            // An ID of 0 means no images, so the loop is skipped for an empty image list.
            if (firstID > 0)
            {
                // The walk ends when GetNextImage returns 0 or no doc, which covers both the last
                // image and a lookup failure.
                while (firstID != 0 && imageDoc != null)
                {
                    // Only images tied to the property roof measurement are shown; others are
                    // skipped but still stepped past.
                    if (imageDoc.MeasurementID == RoofDoc.ID)
                    {
                        PhotoObject photo = new PhotoObject
                                                {
                                                    ID = (uint)firstID,
                                                    IsAerial = allowedInAerialSketch,
                                                    TakenBy = takenBy,
                                                    ProviderID = providerID,
                                                    Title = imageDoc.Type
                                                };

                        var imagePath = imageDoc.GetImageFile(false);
                        if (!string.IsNullOrEmpty(imagePath))
                        {
                            // The bytes are filled in by callback, so a photo may be added to the
                            // list before its image or thumbnail bytes arrive.
                            this.EstData.GetAttachment(imagePath, (imageBytes) => { photo.ImageBytes = imageBytes; });
                        }

                        var thumbnailImagePath = imageDoc.GetThumbnailImageFile(false);
                        if (!string.IsNullOrEmpty(thumbnailImagePath))
                        {
                            this.EstData.GetAttachment(thumbnailImagePath, (thumbBytes) => { photo.ThumbnailBytes = thumbBytes; });
                        }

                        ImagesList.Add(photo);
                    }

                    // The next lookup is by the previous ID, so the walk follows the collection's
                    // own order.
                    firstID = GetNextImage(firstID, out imageDoc, out takenBy, out allowedInAerialSketch, out providerID);
                }
            }
        }

        /// <summary>Get photo by file name.</summary>
        /// <param name="id">Image ID.</param>
        /// <returns>The parameterId <see cref="PhotoObject"/>.</returns>
        public PhotoObject GetPhotoById(int id)
        {
            // Linear scan; returns null when no photo has that ID or when ImagesList holds
            // nothing.
            foreach (PhotoObject photo in ImagesList)
            {
                if (photo.ID == id)
                {
                    return photo;
                }
            }

            return null;
        }

        #endregion

        #region Image Methods

        /// <summary>Loads an ID of first image in project, or 0 if no images. This also outputs the image doc, group name of first image in project.</summary>
        /// <param name="imageDoc">The image doc.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="allowedInAerialSketch">If true the images belongs to aerial sketch, otherwise it is a global image.</param>
        /// <param name="providerID">Aerial sketch provider id</param>
        /// <returns>The ID of first image in project, or 0 if no images.</returns>
        public int GetFirstImage([CanBeNull] out ProjImageDoc imageDoc, [NotNull] out string groupName, out bool allowedInAerialSketch, out string providerID)
        {
            allowedInAerialSketch = false;

            var images = ((ProjectDoc)this.EstData).Images;
            ProjImageDoc imageDocTmp;
            if (!images.GetFirst(out imageDocTmp))
            {
                imageDoc = null;
                groupName = string.Empty;
                providerID = string.Empty;
                return 0;
            }

            this.GetImageGroup(imageDocTmp, out groupName, out allowedInAerialSketch, out providerID);
            imageDoc = imageDocTmp;

            return imageDocTmp.ID;
        }

        /// <summary>Loads an ID of the next image after specified previous ID.</summary>
        /// <param name="prevID">The previous image ID.</param>
        /// <param name="imageDoc">The image doc.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="allowedInAerialSketch">If true the images belongs to aerial sketch, otherwise it is a global image.</param>
        /// <param name="providerID">Aerial sketch provider id</param>
        /// <returns>The ID of next image in project or 0 for error or if no next image.</returns>
        public int GetNextImage(int prevID, [CanBeNull] out ProjImageDoc imageDoc, [NotNull] out string groupName, out bool allowedInAerialSketch, out string providerID)
        {
            allowedInAerialSketch = false;

            var images = ((ProjectDoc)this.EstData).Images;
            ProjImageDoc imageDocTmp;
            // If the previous ID is not found, imageDocTmp comes back from GetFromID and is used
            // as is; only a failed step past a found image forces null.
            if (images.GetFromID(prevID, out imageDocTmp) && !images.GetNext(ref imageDocTmp))
            {
                imageDocTmp = null;
            }

            if (imageDocTmp != null)
            {
                this.GetImageGroup(imageDocTmp, out groupName, out allowedInAerialSketch, out providerID);
                imageDoc = imageDocTmp;
                return imageDocTmp.ID;
            }

            groupName = string.Empty;
            imageDoc = null;
            providerID = string.Empty;

            return 0;
        }

        /// <summary>Outputs the group name of specified image.</summary>
        /// <param name="projImageDoc">The image to get group info about.</param>
        /// <param name="groupName">Image's group name.</param>
        /// <param name="allowedInAerialSketch">If true the image belongs to Aerial sketch, otherwise it is a global image.</param>
        /// <param name="providerID">Aerial sketch provider id. Can be passed null if "providerID" is not needed.</param>
        public void GetImageGroup([CanBeNull] ProjImageDoc projImageDoc, [NotNull] out string groupName, out bool allowedInAerialSketch, [CanBeNull] out string providerID)
        {
            allowedInAerialSketch = false;
            groupName = string.Empty;
            // providerID stays null for non-aerial images, unlike the empty string returned when
            // there is no image at all.
            providerID = null;

            if (projImageDoc != null)
            {
                bool isAerialImage = false;
                // An image counts as aerial when its group ID matches any aerial image entry; the
                // first match supplies the provider ID.
                foreach (AerialImageDoc aerials in ((ProjectDoc)this.EstData).Info.AerialImages)
                {
                    if (projImageDoc.GroupID == aerials.GroupID)
                    {
                        allowedInAerialSketch = true;
                        isAerialImage = true;
                        providerID = aerials.ProviderID;
                        break;
                    }
                }

                // Aerial images are grouped by who took them; all others fall under the global
                // estimate images group.
                groupName = isAerialImage ? projImageDoc.TakenBy : RS.GLOBAL_ESTIMATE_IMAGES;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>No template is applied to the output.</summary>
        public override string Template
        {
            get { return string.Empty; }
        }

        /// <summary>Gets or sets the images of the property roof.</summary>
        public ObservableCollection<PhotoObject> ImagesList { get; set; }

        /// <summary>Gets or sets the property roof measurement doc.</summary>
        public RoofMeasurementDoc RoofDoc { get; set; }

        /// <summary>Gets or sets the roof area.</summary>
        public double RoofArea { get; set; }

        /// <summary>Gets or sets the average slope.</summary>
        public double AveSlope { get; set; }

        /// <summary>Gets or sets the perimeter.</summary>
        public double Perimeter { get; set; }

        /// <summary>Gets or sets the flat ridge length.</summary>
        public double FlatRidge { get; set; }

        /// <summary>Gets or sets the hip ridge length.</summary>
        public double HipRidge { get; set; }

        /// <summary>Gets or sets the valley length.</summary>
        public double Valley { get; set; }

        /// <summary>Gets or sets the flashing length.</summary>
        public double Flash { get; set; }

        /// <summary>Gets or sets the wall area.</summary>
        public double WallArea { get; set; }

        /// <summary>Gets or sets the number of windows.</summary>
        public int Windows { get; set; }

        /// <summary>Gets or sets the number of exterior doors.</summary>
        public int ExteriorDoors { get; set; }

        /// <summary>Gets or sets the number of garage doors.</summary>
        public int GarageDoors { get; set; }

        #endregion
    }
}
