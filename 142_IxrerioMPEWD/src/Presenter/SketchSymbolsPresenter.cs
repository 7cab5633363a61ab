/*
 * Exposes SketchSymbolsModel to the sketch symbol view and turns view actions into events. Graphic
 * and image selection store the id in the model's SelectedImageID before raising InsertGraphic or
 * ImageSelected. Icon insertion first looks up the photo through LoadPhotoAsync and then raises
 * InsertIcon, while InsertAsReference is forwarded directly. InAerialSketch and
 * CanInsertImageUnderlay pass through to the model and call OnChange with the property name on
 * set.
 */
using System;
using System.Collections.ObjectModel;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Core.Data.Res;
using Ixrerio.Data.ProjDoc;
using Core.Sys;


namespace Ixrerio.MP.EWD.Presenter
{
    public class SketchSymbolsPresenter : Presenter<SketchSymbolsModel>
    {
        public event Action<uint> InsertIcon;

        public event Action<uint> ImageSelected;

        public event Action<uint> InsertAsReference;

        public Action<string, string, int, ProjImageDoc, Action<bool>> LoadImageFromTable;

        public event Action<int> InsertGraphic;
        /// <summary>
        /// The selection is stored before handlers run, so they see the new SelectedImageID.
        /// </summary>
        public void InsertGraphicClicked(int symID)
        {
            SelectedImageID = symID;

            Action<int> insertGraphic = InsertGraphic;
            if (insertGraphic != null)
            {
                insertGraphic(symID);
            }
        }  

        public SketchSymbolsPresenter([NotNull] SketchSymbolsModel model)
            : base(model)
        {
            model.Init();
        }

        public override void Initialized()
        {
        }

        public SketchClient Host
        {
            get { return _model.EstData.SketchHost; }
        }

        [NotNull]
        public ObservableCollection<PhotoObject> ImageList
        {
            get { return _model.ImageList; }
        }

        public bool InAerialSketch
        {
            get
            {
                return _model.InAerialSketch;
            }

            set
            {
                _model.InAerialSketch = value;
                OnChange("InAerialSketch");
            }
        }

        public bool CanInsertImageUnderlay
        {
            get
            {
                return _model.CanInsertImageUnderlay;
            }

            set
            {
                _model.CanInsertImageUnderlay = value;
                OnChange("CanInsertImageUnderlay");
            }
        }

        public int SelectedImageID
        {
            get
            {
                return _model.SelectedImageID;
            }

            set
            {
                // Unlike the two flags above, setting this calls no OnChange.
                _model.SelectedImageID = value;
            }
        }

        #region MEMBER METHODS

        public void InsertIconClicked(uint id)
        {
            // InsertIcon receives the original id; the looked-up photo, which may be null, is not
            // used.
            LoadPhotoAsync((int)id, photo =>
                {
                    Action<uint> insertIcon = InsertIcon;
                    if (insertIcon != null)
                    {
                        insertIcon(id);
                    }
                });         
        }

        public void OnImageSelected(uint id)
        {
            SelectedImageID = (int)id;
            Action<uint> imageSelected = ImageSelected;
            if (imageSelected != null)
            {
                imageSelected(id);
            }
        }

        /// <summary>
        /// Forwards the id to InsertAsReference without changing the selection.
        /// </summary>
        public void OnInsertAsReference(uint id)
        {
            Action<uint> imageSelected = InsertAsReference;
            if (imageSelected != null)
            {
                imageSelected(id);
            }
        }

        [CanBeNull]
        public PhotoObject GetPhotoById(int id)
        {
            return _model.GetPhotoById(id);
        }

        /// <summary>
        /// The photo comes from the model's in-memory list, or is null when no ID matches, and is
        /// handed along with onComplete to SysAction.RunAction.
        /// </summary>
        public void LoadPhotoAsync(int imageID, Action<PhotoObject> onComplete)
        {
            string claimNumber = _model.EstData.Info.ProjCode;
            string profile = _model.EstData.Info.ProfileCode;

            SysAction.RunAction<PhotoObject>(onComplete, _model.GetPhotoById(imageID));
        }

        #endregion
    }
}
