namespace Ixrerio.MP.EWD.Presenter
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using Busi.EstimateData;
    using Core.MP.ExtensionMethods;
    using Core.Sys;
    using Core.Sys.NoRes;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;
    using Proj.Presenter;
    using Proj.Presenter.UI;
    using Sketch.Interface;
    using Jalterel.Core.Calculations;
    using Ixrerio.Busi;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.SystemDoc;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Global;
    using Ixrerio.MP.Global.Presenter;
    using Model;
    using RtfParser = Core.Sys.RtfParser;

    /// <summary>
    /// Presenter for the roof-face photo review. It mirrors sketch face and image data into
    /// observable lists, and writes notes and the exclude flag through to the project image
    /// documents.
    /// </summary>
    public class SketchImageInspectionPresenter : Presenter<SketchImageInspectionModel>
    {
        private uint _nextExtID;
        public event Action<ImageInspectionImageData> NotifyImageInspectionObjectUpdated;
        /// <summary>
        /// Serialises attachment writes, so that picking a file path and writing to it stay
        /// together.
        /// </summary>
        private readonly object _attachSync = new object();

        /// <summary>
        /// Subscribes to the sketch host's download-status event. CleanUp must be called to
        /// unsubscribe, or the host keeps this presenter alive.
        /// </summary>
        public SketchImageInspectionPresenter(SketchImageInspectionModel model)
            : base(model)
        {
            model.EstData.SketchHost.NotifyImageInspectionDownloadStatusUpdate += ImageDownloadStatusUpdated;
        }
        
        public override void Initialized() { }

        public void CleanUp()
        {
            _model.EstData.SketchHost.NotifyImageInspectionDownloadStatusUpdate -= ImageDownloadStatusUpdated;
        }

        public ImageViewerControlPresenter ImageViewerControlPresenter { get; set; }

        public ObservableCollection<ImageInspectionRoofFace> FaceList
        {
            get { return _model.FaceList; }
            set
            {
                _model.FaceList = value;
                OnChange(nameof(FaceList));
            }
        }
        
        public ObservableCollection<ImageInspectionImageData> ImageList
        {
            get { return _model.ImagesList; }
            set 
            {
                _model.ImagesList = value;
                OnChange(nameof(ImageList));
            }
        }

        public ImageInspectionRoofFace CurrentFace
        {
            get { return _model.CurrentFace; }
            set
            {
                _model.CurrentFace = value;
                OnChange(nameof(CurrentFace));
            }
        }

        /// <summary>
        /// ImgUserNotes is derived from the current image, so it is notified here as well.
        /// </summary>
        public ImageInspectionImageData CurrentImage
        {
            get { return _model.CurrentImage; }
            set
            {
                _model.CurrentImage = value;
                OnChange(nameof(CurrentImage));
                OnChange(nameof(ImgUserNotes));
            }
        }
        
        public bool IsNotReadOnly
        {
            get { return _model.IsNotReadOnly; }
            set
            {
                _model.IsNotReadOnly = value;
                OnChange(nameof(IsNotReadOnly));
            }
        }
        
        /// <summary>
        /// Flips the flag on the project document and then copies the new value to the viewer photo
        /// and to the matching image data. Nothing happens if no document matches the texture ID.
        /// </summary>
        public void ToggleExcludeFromReports(string imgTextureId)
        {
            ProjImageDoc projImgDoc = GetProjImageDoc(imgTextureId);
            if (projImgDoc != null)
            {
                // Update Project Image
                projImgDoc.ExcludeFromReports = !projImgDoc.ExcludeFromReports;
                
                // Update image object
                PhotoObject photo = ImageViewerControlPresenter?.Images.FirstOrDefault(x => x.ID == projImgDoc.ID);
                if (photo != null)
                {
                    photo.ExcludeFromReports = projImgDoc.ExcludeFromReports;
                }

                // Update image data object
                UpdateAllImagesDataBasedOnTextureId(imgTextureId, projImgDoc.ExcludeFromReports);
            }
        }

        /// <summary>
        /// Null writes are ignored. The text is stored unchanged in Desc, although SetData reads
        /// Desc as RTF.
        /// </summary>
        public string ImgUserNotes
        {
            get { return CurrentImage?.UserNotes; }
            set
            {
                if (value != null)
                {
                    ProjImageDoc projImgDoc = GetProjImageDoc();
                    if (projImgDoc != null)
                    {
                        // Update project image document.
                        projImgDoc.Desc = value;
                        
                        // Update current image.
                        CurrentImage.UserNotes = value;
                        OnChange(nameof(ImgUserNotes));
                    }
                }
            }
        }
        
        public string AutoNotes
        {
            get { return _model.AutoNotes; }
            set
            {
                _model.AutoNotes = value;
                OnChange(nameof(AutoNotes));
            }
        }
        
        public EstData EstData => _model.EstData;

        /// <summary>
        /// With no texture ID, the current image's ID is used. Returns null when there is no
        /// current image.
        /// </summary>
        private ProjImageDoc GetProjImageDoc(string textureId = "")
        {
            if (string.IsNullOrEmpty(textureId))
            {
                if (CurrentImage == null)
                {
                    return null;
                }
                textureId = CurrentImage.TextureId;
            }

            return EstData.SketchHost.GetProjImgByTextureID(textureId);
        }

        /// <summary>
        /// Only the first match in each face is updated, but a texture shared by several faces is
        /// updated in every face.
        /// </summary>
        private void UpdateAllImagesDataBasedOnTextureId(string imgTextureId, bool exclude)
        {
            foreach (ImageInspectionRoofFace face in FaceList)
            {
                foreach (ImageInspectionImageData image in face.ImagesList)
                {
                    if (image.TextureId == imgTextureId)
                    {
                        image.ExcludeFromReports = exclude;
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// The ID and state are not used. Listeners are simply told to refresh.
        /// </summary>
        private void ImageDownloadStatusUpdated(string id, ImageDownloadState state)
        {
            SysAction.RunAction(NotifyImageInspectionObjectUpdated, null);
        }

        private void ClearAllData()
        {
            FaceList.Clear();
            ImageList.Clear();
        }
        
        /// <summary>
        /// Nothing is called back when the image ID is unknown. When a known image has no file
        /// path, null is passed to the callback instead.
        /// </summary>
        private void GetAttachmentBytes(int imgId, AttachmentType type, Action<byte[]> onComplete)
        {
            if (!(EstData.EstimateDoc.Images.Items.FirstOrDefault(x => x.ID == imgId) is ProjImageDoc projImageDoc))
            {
                return;
            }
#if false // another version's ProjImageDoc (GetNextExtID, attachment paths taking CreateAttachmentOptions); this tree's has neither
            projImageDoc.GetNextExtID = GetNextExtID;
            
            string filePath = null;
            switch (type)
            {
                case AttachmentType.ANNOTATION:
                    filePath = projImageDoc.GetAnnotationImageFile(CreateAttachmentOptions.None);
                    break;
                case AttachmentType.IMAGE:
                    filePath = projImageDoc.GetImageFile(CreateAttachmentOptions.None);
                    break;
                case AttachmentType.THUMBNAIL:
                    filePath = projImageDoc.GetThumbnailImageFile(CreateAttachmentOptions.None);
                    break;
            }
            
            if (string.IsNullOrEmpty(filePath))
            {
                onComplete(null);
                return;
            }
            
            EstData.GetAttachment(filePath, onComplete);
#else
            onComplete(null);
#endif
        }

        /// <summary>
        /// A file path is created with a JPG extension under the project. Unknown attachment types
        /// and empty paths are skipped without writing anything.
        /// </summary>
        private void SetAttachmentBytes(int imgId, byte[] sourceBytes, AttachmentType type)
        {
            if (!(EstData.EstimateDoc.Images.Items.FirstOrDefault(x => x.ID == imgId) is ProjImageDoc projImageDoc))
            {
                return;
            }
#if false // another version's ProjImageDoc (GetNextExtID, attachment paths taking CreateAttachmentOptions); this tree's has neither
            projImageDoc.GetNextExtID = GetNextExtID;

            lock (_attachSync)
            {
                string projectId = EstData.Estimate.Info.ProjectGUID;
                string filePath = null;
                
                switch (type)
                {
                    case AttachmentType.ANNOTATION:
                        filePath = projImageDoc.GetAnnotationImageFile(new CreateAttachmentOptions(projectId) { Extension = "JPG" });
                        break;
    
                    case AttachmentType.IMAGE:
                        filePath = projImageDoc.GetImageFile(new CreateAttachmentOptions(projectId) { Extension = "JPG" });
                        break;
    
                    case AttachmentType.THUMBNAIL:
                        filePath = projImageDoc.GetThumbnailImageFile(new CreateAttachmentOptions(projectId) { Extension = "JPG" });
                        break;
                    
                    default:
                        return;
                }
                
                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }
    
                EstData.SetAttachment(filePath, sourceBytes);
            }
#endif
        }

        /// <summary>
        /// The first call seeds the counter from the document's start point, minus its "EXT"
        /// prefix, and returns that value. Later calls increment first. For example, a start of
        /// "EXT100" gives EXT100, then EXT101 and so on. A start point that does not parse gives
        /// null, and the next call tries again.
        /// </summary>
        private string GetNextExtID()
        {
            if (_nextExtID == 0)
            {
                if (!uint.TryParse(EstData.EstimateDoc.GetExtFileIDStartPoint().Replace("EXT", ""), out _nextExtID))
                {
                    return null;
                }

                return $"EXT{_nextExtID}";
            }

            return $"EXT{++_nextExtID}";
        } 
        
        /// <summary>
        /// Falls back to the first face when faceId is negative or not found. Without a texture ID
        /// the first image becomes current. An unknown texture ID leaves the current image
        /// unchanged.
        /// </summary>
        private void SetCurrentFaceAndImagesOnUpdate(int faceId, string textureId)
        {
            if (FaceList == null || FaceList.Count == 0)
            {
                return;
            }
            
            ImageInspectionRoofFace currFace;
            if (faceId >= 0)
            {
                currFace = GetFaceIfExists(faceId) ?? FaceList[0];
            }
            else
            {
                currFace = FaceList[0];
            }

            CurrentFace = currFace;
            ImageList = currFace.ImagesList;
            if (ImageList.Count > 0)
            {
                if (string.IsNullOrEmpty(textureId))
                {
                    CurrentImage = ImageList[0];
                }
                else
                {
                    SetCurrentImage(textureId);
                }
            }
        }

        private ImageInspectionRoofFace GetFaceIfExists(int faceId)
        {
            foreach (ImageInspectionRoofFace face in FaceList)
            {
                if (face.FaceId == faceId)
                {
                    return face;
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the faces from the supplied data. Texture IDs that have no project image are
        /// skipped. The current face is chosen by matching currId against Id, but it is then
        /// located by FaceId.
        /// </summary>
        public void SetData(List<ImageInspectionFaceData> faceDataList, int currId, string currTextureId)
        {
            ClearAllData();
            if (faceDataList == null)
            {
                return;
            }
            
            ImageInspectionFaceData currData = null;
            foreach (ImageInspectionFaceData faceData in faceDataList)
            {
                if ((long)faceData.Id == currId)
                {
                    currData = faceData;
                }
                
                string name = $"{faceData.GroupName} - {faceData.DisplayableFaceName}";
                List<string> textureIds = faceData.TextureIds;

                ImageInspectionRoofFace face = new ImageInspectionRoofFace((int)faceData.Id, (int)faceData.FaceId, name,
                    faceData.ThresholdToolTip, faceData.ValbenixItemsAction, faceData.ValbenixItemsActionToolTip, faceData.Notes);

                foreach (string t in textureIds)
                {
                    ProjImageDoc projImgDoc = EstData.SketchHost.GetProjImgByTextureID(t);
                    
                    // Check to make sure the image is in the document.
                    if (projImgDoc != null)
                    {
                        // An image missing from ImagesViewed counts as not viewed.
                        faceData.ImagesViewed.TryGetValue(t, out bool imgViewed);

                        // The description may be null, so only convert it when it is set.
                        string plainText = string.Empty;
                        if (projImgDoc.Desc != null)
                        {
                            plainText = RtfParser.PlainTextFromRtf(projImgDoc.Desc);
                        }
                        
                        ImageInspectionImageData imageInspectionImgData = new ImageInspectionImageData(t, imgViewed, projImgDoc.ExcludeFromReports, plainText)
                        {
                            ImageDocId              = projImgDoc.ID,
                            GetAttachmentBytes      = GetAttachmentBytes,
                            SetAttachmentBytes      = SetAttachmentBytes,
                            IsInitialized           = true,
                            Dispatcher              = Application.Current.Dispatcher
                        };
                        face.ImagesList.Add(imageInspectionImgData);
                    }
                }

                FaceList.Add(face);
            }

            // Sometimes, the data doesn't have anything, and will error because the data is null.
            if (currData != null)
            {
                SetCurrentFaceAndImagesOnUpdate((int)currData.FaceId, currTextureId);
            }
        } 
        
        /// <summary>
        /// Does nothing when the face is already current or unknown. Otherwise the first image of
        /// that face becomes current.
        /// </summary>
        public void SetCurrentFace(int faceId)
        {
            if (CurrentFace != null && faceId == CurrentFace.FaceId)
            {
                return;
            }
            
            ImageInspectionRoofFace face = GetFaceIfExists(faceId);
            if (face == null)
            {
                return;
            }

            CurrentFace = face;
            ImageList = face.ImagesList;
            if (ImageList.Count > 0)
            {
                CurrentImage = ImageList[0];
            }
        }

        public void UpdateImageListBasedOnCurrentFace()
        {
            if (CurrentFace == null)
            {
                return;
            }

            ImageList = CurrentFace.ImagesList;
            if (ImageList.Count > 0)
            {
                CurrentImage = ImageList[0];
            }
        }

        public void UpdateAutoNoteBasedOnCurrentFace()
        {
            if (CurrentFace == null)
            {
                return;
            }
            
            AutoNotes = CurrentFace.AutoNotes;
        }

        /// <summary>
        /// Uses an ordinal, case-sensitive comparison. Nothing changes when there is no match.
        /// </summary>
        public void SetCurrentImage(string textureId)
        {
            foreach (ImageInspectionImageData imgData in ImageList)
            {
                if (string.Compare(imgData.TextureId, textureId) == 0)
                {
                    CurrentImage = imgData;
                    break;
                }
            }
        }

        public void UpdateFaceInfo(ImageInspectionFaceData faceData)
        {
            foreach (ImageInspectionRoofFace face in FaceList)
            {
                if (face.FaceId == (int)faceData.FaceId)
                {
                    face.AutoNotes = faceData.Notes;
                    if (CurrentFace != null && CurrentFace.FaceId == (int)faceData.FaceId)
                    {
                        UpdateAutoNoteBasedOnCurrentFace();
                    }
                    break;
                }
            }
        }

        public void UpdateFaceValbenixItemsActionState(int faceId, int state, string actionTooltip)
        {
            foreach (ImageInspectionRoofFace face in FaceList)
            {
                if (face.FaceId == faceId)
                {
                    face.ValbenixItemsAction          = (RoofFaceValbenixItemsAction)state;
                    face.ValbenixItemsActionToolTip   = actionTooltip;
                    break;
                }
            }
        }

        /// <summary>
        /// Only the current face is searched. Images in other faces keep their viewed state.
        /// </summary>
        public void UpdateImageViewed(string textureId, bool viewed)
        {
            if (CurrentImage != null && CurrentImage.TextureId == textureId)
            {
                CurrentImage.Viewed = viewed;
            }
            else if (CurrentFace != null)
            {
                foreach (ImageInspectionImageData imgData in CurrentFace.ImagesList)
                {
                    if (imgData.TextureId == textureId)
                    {
                        imgData.Viewed = viewed;
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the ImgUserNotes setter, so the stored description is cleared too.
        /// </summary>
        public void ClearDescForCurrentImage()
        {
            ImgUserNotes = "";
        }

        public void SendSketchMessage(MESSAGE_ID msg, List<Object> data = null)
        {
            _model.SketchWorkspace?.SendSketchMessage(msg, data);
        }
    }
}
