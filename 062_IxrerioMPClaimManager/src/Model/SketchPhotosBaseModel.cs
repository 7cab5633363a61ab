using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Sketch Base Model.  Collects common Sketch and Photo functions
    /// </summary>
    public class SketchPhotosBaseModel : ClaimManagerModel
    {
        private uint _nextExtID;
        private readonly object _attachSync = new object();

        public SketchPhotosBaseModel(EstData estData) : base(estData) { }

        /// <summary>
        /// List of displayable Image Links
        /// </summary>
        [NotNull]
        public ObservableCollection<PhotoObject> ImageList { get; set; }

        public override string Template => string.Empty;

        #region Image Utils

        /// <summary>
        /// Gives each image a unique nonzero ID. The list is walked from the end, so for duplicate
        /// IDs the last image keeps the ID and earlier ones get new IDs; images with ID 0 always
        /// get new IDs.
        /// </summary>
        protected void UpdateImageIds()
        {
            if (EstData.EstimateDoc.Images.Items.Count == 0) return;

            var existingIds = new Dictionary<int, int>();
            var indicesToUpdate = new List<int>();
            var existingImagesIndex = EstData.EstimateDoc.Images.Items.Count - 1;

            foreach (var item in EstData.EstimateDoc.Images.Items.Reverse())
            {
                if (existingIds.ContainsKey(item.ID) == false && item.ID != 0)
                    existingIds.Add(item.ID, existingImagesIndex);
                else
                    indicesToUpdate.Add(existingImagesIndex);

                existingImagesIndex--;
            }

            // New IDs start one above the highest kept ID, e.g. kept IDs 3 and 7 make the next new
            // ID 8; if none are kept, numbering starts at 1.
            var nextId = existingIds.Count > 0
                ? existingIds.Keys.Max() + 1
                : 1;

            foreach (var index in indicesToUpdate)
            {
                var oldId = EstData.EstimateDoc.Images.Items[index].ID;
                EstData.EstimateDoc.Images.Items[index].ID = nextId++;

                //Display Orphaned when Image ID is 0
                if (EstData.EstimateDoc.Images.Items[index].Type.Contains(RS.DISLINKED) == false)
                    EstData.EstimateDoc.Images.Items[index].Type += " - " + RS.DISLINKED;

                //Fix all the other photos that had the synced ID 
                int syncedIndex;
                // The image that kept the old ID is marked as dislinked as well, since it no
                // longer shares that ID with its former partner.
                if (existingIds.TryGetValue(oldId, out syncedIndex) &&
                    EstData.EstimateDoc.Images.Items[syncedIndex].Type.Contains(RS.DISLINKED) == false)
                    EstData.EstimateDoc.Images.Items[syncedIndex].Type += " - " + RS.DISLINKED;

                // Marks the estimate as changed only when at least one ID was rewritten.
                EstData.Changed = true;
            }
        }


        /// <summary>
        /// Yields lazily, so the image list must not be changed while a caller is still
        /// enumerating.
        /// </summary>
        public IEnumerable<Tuple<IProjImageDoc, string, bool, string>> GetImages()
        {
            foreach (var image in EstData.EstimateDoc.Images.Items)
            {
                string groupName;
                bool allowedInAerialSketch;
                string providerID;
                GetImageGroup(image, out groupName, out allowedInAerialSketch, out providerID);
                yield return Tuple.Create(image, groupName, allowedInAerialSketch, providerID);
            }
        }

        /// <summary>
        /// Obtains the group name of an image, whether it belongs to an aerial image group
        /// and the provider of that aerial image.
        /// </summary>
        public void GetImageGroup([CanBeNull] IProjImageDoc projImageDoc,
            [NotNull] out string groupName,
            out bool allowedInAerialSketch,
            [CanBeNull] out string providerID)
        {
            // On a null image the out values stay at an empty group name, false and a null
            // provider.
            allowedInAerialSketch = false;
            groupName = "";
            providerID = null;

            if (projImageDoc != null)
            {
                bool found = false;
                foreach (AerialImageDoc aerialImageDoc in EstData.EstimateDoc.Info.AerialImages)
                {
                    if (projImageDoc.GroupID == aerialImageDoc.GroupID)
                    {
                        allowedInAerialSketch = true;
                        found = true;
                        providerID = aerialImageDoc.ProviderID;
                        break;
                    }
                }

                // Images in an aerial group are grouped by who took them; all other images go
                // under the global estimate images group.
                groupName = found
                    ? projImageDoc.TakenBy
                    : RS.GLOBAL_ESTIMATE_IMAGES;
            }
        }

#if false // No caller (nothing derives from this model); the photo objects and image documents it drives are another version's: PhotoObject has no Dispatcher/IsInitialized, ProjImageDoc no GetNextExtID nor attachment-path lookups taking CreateAttachmentOptions.
        /// <summary>
        /// In the PI tab, only color images whose measurement ID matches propDocID are added.
        /// Otherwise an image is added unless aerial-only is asked and it is not aerial, or image
        /// mode is on and its texture ID is not in imageIds.
        /// </summary>
        protected void AddImages(bool forAerialSketch, bool forPITab, int propDocID, bool forImageMode, List<string> imageIds)
        {
            foreach (var item in GetImages())
            {
                var image = (ProjImageDoc) item.Item1;
                var groupName = item.Item2;
                var allowedInAerialSketch = item.Item3;
                var providerID = item.Item4;

                if (!forPITab && (!forAerialSketch || allowedInAerialSketch) &&
                    (!forImageMode || imageIds.Contains(image.TextureID)) ||
                    forPITab &&
                    propDocID == image.MeasurementID &&
                    image.ImageType == ProjImageType.ColorImage)
                {
                    var newImage = new PhotoObject
                    {
                        ID = (uint) image.ID,
                        IsAerial = allowedInAerialSketch,
                        TakenBy = groupName,
                        ProviderID = providerID,
                        Title = image.Type,
                        GetAttachmentBytes = GetAttachmentBytes,
                        SetAttachmentBytes = SetAttachmentBytes,
                        Dispatcher = Application.Current.Dispatcher,
                        GroupID = image.GroupID,
                        IsInitialized = true,
                    };
                    ImageList.Add(newImage);
                }
            }
        }

        /// <summary>
        /// Does nothing, not even calling onComplete, when the photo is missing, has no ID or is
        /// not in the estimate; onComplete gets null when no file path is found.
        /// </summary>
        private void GetAttachmentBytes(PhotoObject photoObject, AttachmentType type, Action<byte[]> onComplete)
        {
            if (photoObject == null || photoObject.ID <= 0)
                return;

            var photoId = (int) photoObject.ID;
            var projImageDoc = EstData.EstimateDoc.Images.Items.FirstOrDefault(x => x.ID == photoId);
            if (projImageDoc == null) return;

            var image = (ProjImageDoc) projImageDoc;
            // The image doc uses this model's counter when it needs to name a new EXT attachment
            // file.
            image.GetNextExtID = this.GetNextExtID;

            string sourcePath = null;
            var idOptions = new CreateAttachmentOptions(EstData.EstimateDoc.Info.ProjectGUID)
                            {
                                Extension = "JPG"
                            };

            // The path lookup may take a new EXT ID, so it holds the lock the saves hold.
            lock (_attachSync)
            switch (type)
            {
                case AttachmentType.ANNOTATION:
                    sourcePath = image.GetAnnotationImageFile(idOptions);
                    break;
                case AttachmentType.IMAGE:
                    sourcePath = image.GetImageFile(idOptions);
                    break;
                case AttachmentType.THUMBNAIL:
                    sourcePath = image.GetThumbnailImageFile(idOptions);
                    break;
            }
            if (string.IsNullOrEmpty(sourcePath))
            {
                onComplete(null);
                return;
            }

            EstData.GetAttachment(sourcePath, onComplete);
        }

        private void SetAttachmentBytes(PhotoObject photoObject, byte[] sourceBytes, AttachmentType type)
        {
            if (photoObject == null || photoObject.ID <= 0 || sourceBytes == null || sourceBytes.Length == 0)
                return;

            var photoId = (int)photoObject.ID;
            var projImageDoc = EstData.EstimateDoc.Images.Items.FirstOrDefault(x => x.ID == photoId);
            if (projImageDoc == null) return;

            var image = (ProjImageDoc)projImageDoc;
            image.GetNextExtID = this.GetNextExtID;
            // The lock makes each path lookup and write finish before the next begins, so
            // concurrent saves do not share EXT IDs or files.
            lock (_attachSync)
            {
                string destinationPath;
                var idOptions = new CreateAttachmentOptions(EstData.EstimateDoc.Info.ProjectGUID)
                                {
                                    Extension = "JPG"
                                };

                switch (type)
                {
                    case AttachmentType.ANNOTATION:
                        destinationPath = image.GetAnnotationImageFile(idOptions);
                        break;
                    case AttachmentType.IMAGE:
                        destinationPath = image.GetImageFile(idOptions);
                        break;
                    case AttachmentType.THUMBNAIL:
                        destinationPath = image.GetThumbnailImageFile(idOptions);
                        break;
                    // An unknown attachment type returns without writing anything.
                    default:
                        return;
                }

                EstData.SetAttachment(destinationPath, sourceBytes);

                // Reset CurrentID after SetAttachmentBytes
                image.MoveToNth(photoObject.OldID);
            }
        }
#endif

        /// <summary>
        /// The first call starts from the estimate's start point, e.g. "EXT12" gives EXT12, then
        /// EXT13 and so on; an unparsable start point returns null.
        /// </summary>
        string GetNextExtID()
        {
            if (_nextExtID == 0)
            {
                if (!uint.TryParse(EstData.EstimateDoc.GetExtFileIDStartPoint().Replace("EXT", ""), out _nextExtID))
                {

                    return null;
                }
                return "EXT" + _nextExtID;
            }
            return "EXT" + ++_nextExtID;
        }

        /// <summary>
        /// Linear search; returns null when no listed photo has this ID.
        /// </summary>
        [CanBeNull]
        public PhotoObject GetPhotoById(int id)
        {
            foreach (var obj in ImageList)
            {
                if (obj.ID == id)
                    return obj;
            }
            return null;
        }

        #endregion
    }
}
