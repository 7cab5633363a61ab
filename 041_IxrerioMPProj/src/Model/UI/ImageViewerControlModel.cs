/*
 * Keeps a viewer's working list of photos in step with the image documents and attachments stored
 * in an EstData, and builds the folder tree and filter options the viewer shows. The constructor
 * reads every stored image document into PhotoObjects, one after another through callbacks, so
 * Images ends up in the store's order. Edits happen only on the in-memory Images list until
 * SaveImage writes each photo back by its OldID and RemoveDeleted drops every stored document no
 * longer in Images. Annotations and colours are converted both ways between the stored
 * AnnotationCollectionDoc form and the viewer's AnnotationLayer form. Static helpers add new image
 * documents, including aerial ones, straight into an EstData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Core.Data;
using Core.MP.ViewModel;
using Core.MP.XactNet;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.Contact;
using Ixrerio.MP.Low;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.ProjMan;
using AnnotationCollectionDoc = Ixrerio.Data.SystemDoc.AnnotationCollectionDoc;
using AnnotationDoc = Ixrerio.Data.SystemDoc.AnnotationDoc;

namespace Ixrerio.MP.Proj.Model.UI
{
    public class ImageViewerControlModel : IModel
    {
        #region VARIABLES
        //==================
        public const string PRELIM_KEY = "UIG2";
        /// <summary>
        /// ID of the Unassigned folder, which SetupDefaultDirectories places directly under the "0"
        /// root.
        /// </summary>
        public const string UNASSIGNED_KEY = "-1";
        /// <summary>
        /// Filter string given to the root folder, which lists every image.
        /// </summary>
        public const string ALL_IMAGES_FILTER = "*";

        public const int ERROR_MSG_DURATION = 4000;
        private Folders _rootFolder;
        /// <summary>
        /// GetNextFolderKey numbers personal folder keys after this prefix.
        /// </summary>
        private readonly string PERSONAL_PREFIX = PersonalGroupingDoc.IDPrefix;
        /// <summary>
        /// GetNextFolderKey numbers estimate-wide folder keys after this prefix.
        /// </summary>
        private readonly string ESTIMATE_PREFIX = GroupingDoc.IDPrefix;

        /// <summary>
        /// Maps each folder ID to its Folder so code can find one by key. It is created lazily
        /// through FolderDictionary.
        /// </summary>
        private Dictionary<string, Folder> _folderDictionary;
        /// <summary>
        /// Accepted image extensions, written in uppercase with the leading dot.
        /// </summary>
        public static string[] VALID_EXTENSIONS = {".JPG", ".JPEG",
				                                   ".PNG"};

        #endregion


        // ====================================================================                    
        #region CONSTRUCTORS
        //=========================

        public ImageViewerControlModel([NotNull] EstData estData, [NotNull] string estDataName)
        {
            if (estData == null)
            {
                throw new ArgumentNullException("estData");
            }
            if (estDataName == null)
            {
                throw new ArgumentNullException("estDataName");
            }
            EstDataName = estDataName;
            EstData = estData;
            // IsReadOnly must be set before SetupDefaultDirectories, because it decides whether
            // the Unassigned folder accepts dropped images.
            IsReadOnly = estData.IsReadOnlyStatus();
            Images = new ObservableCollection<PhotoObject>();
			SelectedImages = new List<PhotoObject>();
            // FilterByOptions must exist before any image is loaded, because CreateFromDoc adds
            // each aerial provider's TakenBy to it.
            InitializeFilter();
            SetupDefaultDirectories();
            LoadImagedFromEstData();
            SetupButtonListModels();
            // These two flags are written back by SaveWindowData.
            ExportWithAnnotations = EstData.UI.DigitalImagesExportWithAnnotations;
            ShowAnnotations = EstData.UI.DigitalImagesShowAnnotations;
            
            IsLoading = false;
			IsEnlarged = false;
            FilterBy = 0;
        }
        #endregion
        // ----------------------------------------------------------------------------
        #region METHODS
        //====================
        // ----------------------------------------------------------------------------
        internal PhotoObject AddImage([NotNull] PhotoObject photo)
        {
            if (photo == null)
            {
                throw new ArgumentNullException("photo");
            }
            // The photo exists only in memory until SaveImage writes it to EstData.
            Images.Add(photo);
            HasChanged = true;
            return photo;
        }
        internal void SetupDefaultDirectories()
        {
            // Replaces any existing tree. FolderDictionary keeps its entries, so a second call on
            // the same model would throw when Add meets the existing "0" key.
            _rootFolder = new Folders();
            var root = new Folder(RS.GLOBAL_ALL_IMAGES, "0", ALL_IMAGES_FILTER) {Expanded = true, Editable = false};
            _rootFolder.RootDirectory.Add(root);
            FolderDictionary.Add(root.ID, root);
            // Unassigned cannot be renamed or edited, and it accepts dropped images only when the
            // estimate is not read-only.
            var unassigned = new Folder(RS.UNASSIGNED, UNASSIGNED_KEY, string.Empty) {Editable = false, CanDropImages = !IsReadOnly};
            FolderDictionary["0"].SubFolders.Add(unassigned);
            FolderDictionary.Add(unassigned.ID, unassigned);
        }
        // ----------------------------------------------------------------------------
        // format address for aerial image
        // ================================
        public static ProjImageDoc AddAerialImage(EstData estData, [NotNull] byte[] imageBytes, [CanBeNull] string type,
            [CanBeNull] string takenBy, [CanBeNull] string dateTaken,
            double xScale, double yScale, int groupID, [CanBeNull] string providerID, bool billable,
            [CanBeNull] XWDateTime timeImported, [CanBeNull] string searchAddress, double latitude, double longitude, double heading, out bool isAerial)
        {
            // The description is built from the search address and coordinates, not from any
            // caption.
            var desc = ProjImageDoc.FormatAddressForDesc(searchAddress, latitude, longitude);
            XWDateTime imageDate;
            // A null dateTaken gives new XWDateTime(true). An empty one gives MinValue, which the
            // check below replaces with that same default. A string that is not in MM-dd-yyyy form
            // keeps the default.
            ParseAerialDate(dateTaken, out imageDate);

            if (imageDate.Date == DateTime.MinValue)
            {
                imageDate = new XWDateTime(true);
            }
            // Whether the image is left out of reports depends only on its group and provider.
            bool mustExcludeFromReports = PhotoObject.MustExcludeFromReport(groupID, providerID);
            // No annotation bytes, not from a photo report, not generic, and index -1, so
            // AddNewProjImageDoc places the document at position newID - 1.
            var projImageDoc = AddNewProjImageDoc(estData, imageBytes, null, type, desc, takenBy, mustExcludeFromReports, imageDate, false,
                                                       false, groupID, -1);

            projImageDoc.Xscale = xScale;
            projImageDoc.Yscale = yScale;
            projImageDoc.Latitude = latitude;
            projImageDoc.Longitude = longitude;
            projImageDoc.Heading = heading;
            isAerial = false;
            // The image document has already been added at this point. Only the AerialImageDoc
            // record is skipped when this provider ID and import time already exist, and isAerial
            // then stays false.
            if (estData.Info.AerialImages.ProviderIDExists(providerID, timeImported))
            {
                return projImageDoc;
            }
            isAerial = true;
            var aerialDoc = new AerialImageDoc
                                {
                                    Provider = takenBy,
                                    ProviderID = providerID,
                                    Billable = billable,
                                    GroupID = groupID,
                                    DateImported = timeImported
                                };
            estData.Info.AerialImages.Add(aerialDoc);
            return projImageDoc;
        }
        // ----------------------------------------------------------------------------
        public string GetNextFolderKey(bool isPersonal = true)
        {
            // Keys are split into prefix and numeric suffix. Keys that are no longer than the
            // prefix, or that start with something else, are ignored.
            var prefixLength = isPersonal ? PERSONAL_PREFIX.Length : ESTIMATE_PREFIX.Length;
            string folderPrefix = isPersonal ? PERSONAL_PREFIX : ESTIMATE_PREFIX;
            // Suffixes start at 3, so the first key made is prefix + 3 even when no matching key
            // exists.
            var startIndex = 3;
            foreach (string id in FolderDictionary.Keys)
            {
                if (id.Length <= prefixLength || id.Substring(0, prefixLength) != folderPrefix)
                {
                    continue;
                }
                // The rest of a matching key must be an integer, otherwise int.Parse throws a
                // FormatException.
                var value = int.Parse(id.Substring(prefixLength));
                // Keeps startIndex above every suffix seen. With startIndex 3 and suffixes 2 then
                // 5, 2 leaves it at 3 and 5 raises it to 6, so the result is prefix + "6".
                startIndex = (startIndex > value) ? startIndex : value + 1;
            }
            return folderPrefix + startIndex;
        }
        // ----------------------------------------------------------------------------
        internal void DeleteSelectedImages()
        {
            // Iterates over a copy, so the loop is not affected if the selection list changes
            // while images are removed. Only the in-memory list changes. RemoveDeleted later
            // removes the stored documents.
            foreach(var image in SelectedImages.ToList())
			{
				Images.Remove(image);
			}
            HasChanged = true;
        }
        internal void RemoveDeleted()
		{
            // In single view Images may hold only the one loaded image, so comparing it with the
            // store would remove every other stored image.
            if (IsSingleView) return;
			// Keyed by the in-memory ID. ToDictionary throws if two photos share an ID.
			var sortedDictionary = Images.ToDictionary(photo => photo.ID);
            ProjImageDoc deletableImages;
            if (!EstData.Images.GetFirst(out deletableImages))
            {
                return;
            }
            // Walks every stored document. Any document whose ID no longer matches a photo in
            // Images is removed, and the UI is told that the old ID now maps to 0.
            do
            {
				if (!sortedDictionary.ContainsKey((uint)deletableImages.ID))
				{
					EstData.Images.Remove(deletableImages);
					int oldID = deletableImages.ID;
                    if (EstData.UIExchange != null)
					    EstData.UIExchange.EDCommPhotosModified(oldID, 0);
				}
            } while(EstData.Images.GetNext(ref deletableImages));
		}
        // ----------------------------------------------------------------------------
        internal void SaveImage([NotNull] PhotoObject photo, int id)
        {
            if (photo == null)
            {
                throw new ArgumentNullException("photo");
            }
            // The id is the target position passed to MoveToNth. It must be above zero.
            if(id <= 0)
            {
                throw new ArgumentException("id must be a postitive, non-zero integer", "id");
            }
            ProjImageDoc selectedPhoto;
            // if this is an actuall image
            if (EstData.Images.GetFromID((int)photo.OldID, out selectedPhoto))
			{
                //otherwise do nothing (it gets marked for deletion later)
				if (!selectedPhoto.FromPhotoReport && selectedPhoto.ID != 0 && selectedPhoto.ExtImageName.Length > 0)
				{
					// Metadata and attachments are written only for documents that did not come
					// from a photo report, have a non-zero ID and have an external image name.
					// Other documents are only repositioned.
					selectedPhoto.Type = photo.Title;
					selectedPhoto.Desc = photo.Description;
					selectedPhoto.DateTaken = photo.Date;
					selectedPhoto.TakenBy = photo.TakenBy;
					selectedPhoto.ExcludeFromReports = photo.ExcludeFromReports;
                    selectedPhoto.FilterID = photo.FilterID;
                    byte[] bytes;
				    bytes = photo.ImageBytes;
				    // A rotation that is a multiple of 360, such as 0, 360 or 720, counts as
				    // unrotated. -90 gives a remainder of -90 and counts as rotated. A rotated
				    // photo gets its main image rewritten when it has bytes, plus its annotation
				    // image. An unrotated one gets only its annotation image rewritten, and only
				    // if it was annotated.
				    if (photo.Rotation%360 != 0)
					{
						if (bytes != null && bytes.Length > 0)
						{
							EstData.SetAttachment(selectedPhoto.GetImageFile(true), bytes);
						}
						if (photo.AnnotationBytes != null)
						{
							EstData.SetAttachment(selectedPhoto.GetAnnotationImageFile(true), photo.AnnotationBytes);
						}
					}
					else if (photo.WasAnnotated)
					{
						EstData.SetAttachment(selectedPhoto.GetAnnotationImageFile(true), photo.AnnotationBytes);
					}
					selectedPhoto.IsGeneric = photo.IsGeneric;
					// The annotation shapes are always replaced, whether or not the bitmaps
					// changed.
					selectedPhoto.AnnotationCollection = SaveAnnotationsToDoc(photo.AnnotationLayer);
                    //update bitmaps in the UIList and thumbnail pane
                    if (EstData.UIExchange != null)
                        EstData.UIExchange.EDCommPhotosModified((int) photo.OldID, id);
                }
                // Every matched document is moved to the requested position, including documents
                // whose metadata was skipped above.
                selectedPhoto.MoveToNth((uint)id);
            } 
            else
            {
                // A new document takes the store's next free ID, not the id argument.
                var newID = EstData.Images.NextAvailID;
				selectedPhoto = new ProjImageDoc
				                    {
				                        ID = newID,
                                        GroupID = photo.GroupID,
				                        Type = photo.Title, 
                                        DateTaken = photo.Date, 
                                        FromPhotoReport = false,
				                        Desc = photo.Description, 
                                        TakenBy = photo.TakenBy, 
                                        ExcludeFromReports = photo.ExcludeFromReports, 
                                        IsGeneric = photo.IsGeneric,
				                        FilterID = photo.FilterID
				                    };
				EstData.Images.Add(selectedPhoto);
                EstData.SetAttachment(selectedPhoto.GetImageFile(true), photo.ImageBytes);

                if (photo.AnnotationBytes != null)
                {
                    EstData.SetAttachment(selectedPhoto.GetAnnotationImageFile(true), photo.AnnotationBytes);
                }
                selectedPhoto.AnnotationCollection = SaveAnnotationsToDoc(photo.AnnotationLayer);
                ProjImageDoc newlyInsertedDoc;
				// The document is looked up again by its new ID so that the stored instance is the
				// one moved. An id inside 0..count-2 is used as given. Otherwise it falls back to
				// newID - 1. With count 5 and id 4, 4 < 4 fails, so the fallback is used.
				if (EstData.Images.GetFromID(newID, out newlyInsertedDoc))
				{
				    var count = EstData.Images.Count;
				    if (id >= 0 && id < count-1)
				        newlyInsertedDoc.MoveToNth((uint) id);
				    else
				        newlyInsertedDoc.MoveToNth((uint) (newID - 1));
				}
			}
            // Sets the application's Collect flag once any save path finishes.
            ApplicationData.Collect = true;
        }
        // ----------------------------------------------------------------------------
        internal void SaveWindowData()
        {
            // Mirrors the two values the constructor read from EstData.UI, so the choices persist
            // with the estimate.
            EstData.UI.DigitalImagesExportWithAnnotations = ExportWithAnnotations;
            EstData.UI.DigitalImagesShowAnnotations = ShowAnnotations;
        }
        // ----------------------------------------------------------------------------
        [NotNull]
        public static ProjImageDoc AddNewProjImageDoc(EstData estData, [NotNull] byte[] bArray, 
            [CanBeNull] byte[] annotationBytes,
            [CanBeNull] string type, [CanBeNull] string description, [CanBeNull] string takenBy,
            bool exclude, [CanBeNull] XWDateTime imageDate, bool isXpert, bool isGen, int grpID, int index)
        {
            // Creates, stores and positions a document in one call. The caller does not need a
            // viewer model.
            var projImageDoc = new ProjImageDoc();
            var newID = estData.Images.NextAvailID;
            projImageDoc.ID = newID;
			projImageDoc.GroupID = grpID;
            projImageDoc.Type = type;
            projImageDoc.DateTaken = imageDate;
            projImageDoc.FromPhotoReport = isXpert;
            projImageDoc.Desc = description;
            projImageDoc.TakenBy = takenBy;
            projImageDoc.ExcludeFromReports = exclude;
            projImageDoc.IsGeneric = isGen;
            estData.Images.Add(projImageDoc);
            // The main image is always written. The annotation image is written only when bytes
            // are given.
            estData.SetAttachment(projImageDoc.GetImageFile(true), bArray);
            if (annotationBytes != null)
            {
                estData.SetAttachment(projImageDoc.GetAnnotationImageFile(true), annotationBytes);
            }
            ProjImageDoc newlyInsertedDoc;
            if (estData.Images.GetFromID(newID, out newlyInsertedDoc))
            {
                var count = estData.Images.Count;
                // Same placement rule as SaveImage. A negative index, such as -1 from
                // AddAerialImage, or one at or beyond count - 1, places the document at newID - 1.
                if (index >= 0 && index < count - 1)
                    newlyInsertedDoc.MoveToNth((uint) index);
                else
                    newlyInsertedDoc.MoveToNth((uint) (newID - 1));
                return newlyInsertedDoc;
            }
            // Returned only when the lookup by new ID fails. The locally built instance is
            // returned instead.
            return projImageDoc;

        }
        #endregion
        // ----------------------------------------------------------------------------
        #region PRIVATE FUNCTIONS
        //===========================
        // ----------------------------------------------------------------------------
        [NotNull]
        private void CreateFromDoc([NotNull] ProjImageDoc doc, bool isAerial, string providerID, Action<PhotoObject> onCreated)
        {
            // Each aerial provider's TakenBy becomes a filter choice once, next to the two fixed
            // choices from InitializeFilter.
            if (isAerial && !FilterByOptions.Contains(doc.TakenBy))
            {
                FilterByOptions.Add(doc.TakenBy);
            }
            // ID and OldID both start as the document ID. SaveImage later finds the stored
            // document through OldID.
            var photo = new PhotoObject
                            {
                                AnnotationLayer =
                                    LoadAnnotationsFromDoc(doc.AnnotationCollection),
                                Date = doc.DateTaken, Description = doc.Desc,
                                ExcludeFromReports = doc.ExcludeFromReports,
                                FileName = doc.InternalFilename, GroupID = doc.GroupID,
                                ID = (uint) doc.ID, OldID = (uint) doc.ID,
                                IsGeneric = doc.IsGeneric, IsLoadFromDoc = true, TakenBy = doc.TakenBy,
                                ProviderID = providerID, Title = doc.Type, IsAerial = isAerial, FilterID = doc.FilterID
                            };
            string extfilepath = doc.GetImageFile(false);
            if (!String.IsNullOrEmpty(extfilepath))
            {
                // The annotation and thumbnail attachments are requested only inside the main
                // image callback, after its bytes have been set. A missing main attachment becomes
                // an empty array rather than null.
                EstData.GetAttachment(doc.GetImageFile(false), bytes =>
                {
                    if (bytes == null) { 
                        bytes = new byte[0];
                    }
                    photo.ImageBytes = bytes;
                    string annotationFile = doc.GetAnnotationImageFile(false);
                    if (!String.IsNullOrEmpty(annotationFile))
                    {
                        EstData.GetAttachment(annotationFile,
                                              annotationBytes => { photo.AnnotationBytes = annotationBytes; });
                    }
                    //lazy load thumbnails                    
                    string thumbnailFile = doc.GetThumbnailImageFile(false);
                    if (!string.IsNullOrEmpty(thumbnailFile))
                    {
                        EstData.GetAttachment(thumbnailFile,
                                              thumbBytes => { photo.ThumbnailBytes = thumbBytes; });
                    }
                });
            }
            else 
            {
                // A document with no image file still produces a photo, with empty image bytes.
                photo.ImageBytes = new byte[0];    
            }
            // onCreated runs after the GetAttachment call returns. Whether the bytes are already
            // set by then depends on when GetAttachment invokes its callback.
            SysAction.RunAction(onCreated, photo);
        }
        // ----------------------------------------------------------------------------
        private static Color GetColorFromUInt(uint color)
        {
            // Reads the value as 0xRRGGBB and ignores the top byte. 0x00FF8000 gives R 255, G 128,
            // B 0, and alpha is always 255.
            var red = (byte)((color >> 16) & 0xFF);
            var green = (byte)((color >> 8) & 0xFF);
            var blue = (byte)(color & 0xFF);
            return Color.FromArgb(255, red, green, blue);
        }
        // ----------------------------------------------------------------------------
        private static uint GetUIntFromColor(Color color)
        {
            // Packs the colour as 0xRRGGBB with the top byte left at zero. Alpha is dropped, so a
            // round trip through GetColorFromUInt always returns an opaque colour.
            uint uIntColor = 0;
            uIntColor |= (uint) (color.R << 16);
            uIntColor |= (uint) (color.G << 8);
            uIntColor |= color.B;
            return uIntColor;
        }
        // ----------------------------------------------------------------------------
        private void InitializeFilter()
        {
            // These two fixed choices always come first. CreateFromDoc appends aerial providers
            // after them.
            FilterByOptions = new ObservableCollection<string>
                              {
                                  //This option will show all photos
                                  RS.GLOBAL_ALL_IMAGES,
                                  //This option will show all photos that belong to the current estimate
                                  RS.GLOBAL_ESTIMATE_IMAGES
                              };
        }
        // ----------------------------------------------------------------------------
        private static AnnotationLayer LoadAnnotationsFromDoc(AnnotationCollectionDoc annotationCollectionDoc)
        {
            var listOfAnnotations = new ObservableCollection<Annotation>();
            AnnotationDoc annotationDoc;
            Annotation annotation;
            foreach (var iterator in annotationCollectionDoc)
            {
                // Every item in the collection is treated as an AnnotationDoc. The stored integer
                // DrawType is cast straight to AnnotationDrawType.
                annotationDoc = (AnnotationDoc)iterator;
                annotation = new Annotation
                                 {
                                     DrawType = (AnnotationDrawType)annotationDoc.DrawType,
                                     StartPoint = new Point(annotationDoc.StartX, annotationDoc.StartY),
                                     EndPoint = new Point(annotationDoc.EndX, annotationDoc.EndY),
                                     Stroke = GetColorFromUInt(annotationDoc.StrokeColor),
                                     Fill = GetColorFromUInt(annotationDoc.FillColor),
                                     StrokeThickness = annotationDoc.StrokeThickness,
                                     FontSize = annotationDoc.FontSize,
                                     FontName = annotationDoc.FontName,
                                     Text = annotationDoc.Text
                                 };
                listOfAnnotations.Add(annotation);
            }
            // The layer keeps the stored rotation and size, so shapes stay aligned with the image
            // they were drawn on.
            return new AnnotationLayer
            {
                AngleOfRotation = annotationCollectionDoc.AngleOfRotation,
                Width = annotationCollectionDoc.LayerWidth,
                Height = annotationCollectionDoc.LayerHeight,
                AnnotationCollection = listOfAnnotations
            };
        }
        // ----------------------------------------------------------------------------
        private void LoadImagedFromEstData()
        {

			ProjImageDoc imageDoc;
			if(!EstData.Images.GetFirst(out imageDoc))
			{
				return;
			}
            // Loading is chained, not looped. Each photo's callback adds it to Images and then
            // starts the next document, so Images follows the store's order.
            LoadNextImageHelper(imageDoc);

        }
        private void LoadNextImageHelper(ProjImageDoc current)
        {
			if (current == null) return;
            
            var groupID = current.GroupID;
			// A document counts as aerial only when an AerialImageDoc shares its GroupID. Its
			// ProviderID then goes to the photo, and otherwise an empty string does.
			AerialImageDoc aerialDoc = EstData.Info.AerialImages.GetByGroupID(groupID);
		    var isAerial = aerialDoc != null;
            CreateFromDoc(current, isAerial, aerialDoc == null ? "" : aerialDoc.ProviderID, photoObject =>
                                                                     {
                                                                         Images.Add(photoObject);
                                                                         // GetNext advances current by ref. The recursion
                                                                         // ends at the last document, so with synchronous
                                                                         // callbacks the call depth grows with the number of
                                                                         // images.
                                                                         if (EstData.Images.GetNext(ref current))
                                                                         {
                                                                             LoadNextImageHelper(current);

                                                                             // Set after each later image is loaded, not after
                                                                             // the first one.
                                                                             ApplicationData.Collect = true;
                                                                         }
                                                                     });
		}
        private void Collect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        /// <summary>
        /// Adds just the one image to Images. Nothing else is loaded, and the load does not chain
        /// to the next document.
        /// </summary>
        public void LoadSingleImageFromEstData(int imageID)
        {
            ProjImageDoc imageDoc;
            if (!EstData.Images.GetFromID(imageID, out imageDoc) || imageDoc == null)
            {
                return;
            }
            var groupID = imageDoc.GroupID;
            var aerialDoc = EstData.Info.AerialImages.GetByGroupID(groupID);
            var isAerial = aerialDoc != null;
            CreateFromDoc(imageDoc, isAerial, aerialDoc == null ? "" : aerialDoc.ProviderID, photoObject => Images.Add(photoObject));
        }
        // ----------------------------- ------------------------------------------------
        private static void ParseAerialDate([CanBeNull] string imgDate, [NotNull] out XWDateTime newDate)
        {
            // Starts from new XWDateTime(true). This value stays for a null string and for text
            // that does not parse.
            newDate = new XWDateTime(true);
            if (imgDate == null)
            {
                return;
            }
            if(imgDate.Length == 0)
            {
                // An empty string gives MinValue, so a caller can tell it apart from null.
                // AddAerialImage treats both the same way.
                newDate = XWDateTime.MinValue;
                return;
            }
            DateTime xTime;
            // Only month-day-year with dashes is accepted, such as 07-04-2015. Surrounding white
            // space is allowed.
            if (DateTime.TryParseExact(imgDate, "MM-dd-yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces, out xTime))
            {
                newDate = new XWDateTime(xTime);
            }
        }
        // ----------------------------------------------------------------------------
        private static AnnotationCollectionDoc SaveAnnotationsToDoc(AnnotationLayer annotationLayer)
        {
            if (annotationLayer == null)
            {
                // A null layer is stored as an empty collection, so the document never holds a
                // null AnnotationCollection.
                return new AnnotationCollectionDoc();
            }
            var annotationCollectionDoc = new AnnotationCollectionDoc
            {
                AngleOfRotation = annotationLayer.AngleOfRotation,
                LayerWidth = annotationLayer.Width,
                LayerHeight = annotationLayer.Height
            };
            // With no shapes, only the rotation and layer size are kept.
            if (annotationLayer.AnnotationCollection == null)
            {
                return annotationCollectionDoc;
            }
            foreach (var annotation in annotationLayer.AnnotationCollection)
            {
                var annotationDoc = new AnnotationDoc
                    {
                        DrawType = (int) annotation.DrawType,
                        StartX = annotation.StartPoint.X,
                        StartY = annotation.StartPoint.Y,
                        EndX = annotation.EndPoint.X,
                        EndY = annotation.EndPoint.Y,
                        StrokeColor = GetUIntFromColor(annotation.Stroke),
                        FillColor = GetUIntFromColor(annotation.Fill),
                        StrokeThickness = annotation.StrokeThickness,
                        FontSize = annotation.FontSize,
                        FontName = annotation.FontName,
                        Text = annotation.Text
                    };
                annotationCollectionDoc.Add(annotationDoc);
            }
            return annotationCollectionDoc;
        }
        // ----------------------------------------------------------------------------
        private void SetupButtonListModels()
        {
            // All four button lists start empty. Filling them is left to other code.
            AerialOrEnlargeButtonList = new ButtonListModel();
            EnlargeExportRemoveButtonList = new ButtonListModel();
            OkCancelButtonList = new ButtonListModel();
            RotateAnnotateButtonList = new ButtonListModel();
        }
        // ----------------------------------------------------------------------------
        public string GetNextDefaultName(Folder folder)
        {
            // Names are RS.FOLDER followed by a number starting at 1. The first name not used by a
            // direct subfolder wins. If subfolders are named prefix1 and prefix2, the result is
            // prefix3.
            var i = 1;
            if (folder == null)
            {
                // With no parent folder, the first name, RS.FOLDER + 1, is returned without
                // checking anything.
                return RS.FOLDER + i;
            }
            string currentName;
            do
            {
                currentName = RS.FOLDER + i;
                // checked makes the counter throw OverflowException instead of wrapping if it
                // passes int.MaxValue.
                i = checked(i + 1);
            } while (folder.SubFolders.Any(cFolder => cFolder.Name == currentName));
            return currentName;
        }
        #endregion
        // ----------------------------------------------------------------------------
        #region PROPERTIES
        //=======================
        public bool AnnotationsAreAvailable { get; set; }
        
        [NotNull]
        public ButtonListModel AerialOrEnlargeButtonList { get; set; }

        public bool CloseWithChanges { get; set; }

        [CanBeNull]
        public XWDateTime DateTaken { get; set; }

        [CanBeNull]
        public string Description { get; set; }

        [NotNull]
        public ButtonListModel EnlargeExportRemoveButtonList { get; set; }

        [NotNull]
        public EstData EstData { get; private set; }
        [NotNull]
        public string EstDataName { get; private set; }
        /// <summary>
        /// Created on first access and then shared. SetupDefaultDirectories and GetNextFolderKey
        /// both read it.
        /// </summary>
        public Dictionary<string, Folder> FolderDictionary
        {
            get
            {
                if (_folderDictionary == null)
                {
                    _folderDictionary = new Dictionary<string, Folder>();
                }
                return _folderDictionary;
            }
        }
        /// <summary>
        /// Replaced by SetupDefaultDirectories. The getter makes an empty Folders only if none has
        /// been set yet.
        /// </summary>
        public Folders FolderRoot
        {
            get
            {
                if (_rootFolder == null)
                {
                    _rootFolder = new Folders();
                }
                return _rootFolder;
            }
            set
            {
                _rootFolder = value;
            }
        }
        /// <summary>
        /// The constructor sets this to 0.
        /// </summary>
        public int FilterBy { get; set; }
        public string FilterByID { get; set; }

        [NotNull]
        public ObservableCollection<string> FilterByOptions { get; private set; }

        /// <summary>
        /// Set by AddImage and DeleteSelectedImages.
        /// </summary>
        public bool HasChanged { get; set; }
        [NotNull]
        public ObservableCollection<PhotoObject> Images { get; private set; }

        [CanBeNull]
        public string ImageName { get; set; }
        public bool IsDateTakenEnabled { get; set; }
        public bool IsDateTakenVisible { get; set; }

        public bool IsDescriptionEnabled { get; set; }
        public bool IsDescriptionVisible { get; set; }

        /// <summary>
        /// The constructor sets this to false.
        /// </summary>
        public bool IsEnlarged { get; set; }
        /// <summary>
        /// When true, RemoveDeleted does nothing.
        /// </summary>
        public bool IsSingleView { get; set; }

        public bool IsExcludeFromReportsEnabled { get; set; }
        public bool IsExcludeFromReportsVisible { get; set; }

        /// <summary>
        /// Fixed at construction from the EstData's read-only status.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public bool IsImageNameEnabled { get; set; }
        /// <summary>
        /// The constructor sets this to false after the initial load has been started.
        /// </summary>
        public bool IsLoading { get; set; }

        public bool IsTakenByEnabled { get; set; }

        public bool IsTakenByVisible { get; set; }

        public bool ExcludeFromReports { get; set; }
        
        public bool ExportWithAnnotations { get; set; }

        public bool MultipleItems { get; set; }
        
        [NotNull]
        public ButtonListModel OkCancelButtonList { get; set; }

        [NotNull]
        public ButtonListModel RotateAnnotateButtonList { get; set; }
        
        public int SelectedImageIndex { get; set; }

        /// <summary>
        /// DeleteSelectedImages removes these photos from Images.
        /// </summary>
        [NotNull]
        public IList<PhotoObject> SelectedImages { get; set; }

        public bool ShowAnnotations { get; set; }

        [CanBeNull]
        public string TakenBy { get; set; }

        #endregion
    }
}
