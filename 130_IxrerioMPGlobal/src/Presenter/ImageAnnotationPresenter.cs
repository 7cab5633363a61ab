using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using Ixrerio.Busi;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Global.Presenter
{
	/// <summary>
	/// Presents a photo for markup. Annotations live in the model's collection, and every add,
	/// remove, undo, redo and clear goes through one undo manager so that history and the
	/// collection stay in step.
	/// </summary>
	public class ImageAnnotationPresenter : PresenterDialog<ImageAnnotationModel>
	{
        #region Private instance members

        private Func<IPhotoObject, byte[]> GetImageArrayWithAnnotations;
        ListUndoManager<Annotation> _undoManager;
        bool _canClose;
        
        /// <summary>
        /// Used to show what drawing type, if any is currently selected. Either AddRectangle (no type selected), SELECT_DRAW_TYPE, or DELETE_DRAW_TYPE
        /// </summary>
        AnnotationDrawType _selectedDrawType;
        /// <summary>
        /// Keeps track of which annotation in the annotation collection is selected, either by drawing SELECT_DRAW_TYPE, or DELETE_DRAW_TYPE
        /// </summary>
        Annotation _selectedAnnotation;
        /// <summary>
        /// We always have an Annotation available here, else it messes up the silverlight output.  Sometimes it will actually be a modification of
        /// the selected annotation
        /// </summary>
        Annotation _currentNewItemSettings;

        #endregion

        #region Constructor, Initialization
        /// <summary>
        /// Controls the relation between the Image Annotation Model and the Image Annotation View.
        /// </summary>
        public ImageAnnotationPresenter(ImageAnnotationModel model, [NotNull]Func<IPhotoObject, byte[]> getImageArrayWithAnnotations)
            : base(model)
		{
            // This manager only lasts until PhotoObject is set. The PhotoObject setter replaces
            // it, so any history built before then is dropped.
            _undoManager = new ListUndoManager<Annotation>(AnnotationCollection);
            UndoCommand = new RelayCommand(OnUndo);
            RedoCommand = new RelayCommand(OnRedo);
            ClearAllCommand = new RelayCommand(OnClearAll);
            OkCommand = new RelayCommand(OnOk);
            CancelCommand = new RelayCommand(OnCancel);
            GetImageArrayWithAnnotations = getImageArrayWithAnnotations;
		}

        public override void Initialized()
        {
        }
        #endregion

        #region Properties

        public String AnnotateImageTitle
        {
            get { return RS.ANNOTATE_IMAGE; }
        }

        public bool HasMobileAnnotated { get; set; }

        #endregion

        #region Commands

        public void AddAnnotation(Annotation annotation)
        {
            _undoManager.Add(annotation);
            UpdateCommandsEnabled();
        }

        public void DeleteAnnotation(Annotation annotation)
        {
            _undoManager.Remove(annotation);
            UpdateCommandsEnabled();
        }

        [NotNull]
        public Annotation GetAnnotation([NotNull] Point start, [NotNull] Point end)
        {
            var props = CurrentPropertySettings;
            return new Annotation()
            {
                StartPoint = start,
                EndPoint = end,
                DrawType = _selectedDrawType,
                Opacity = props.Opacity,
                Fill = CurrentPropertySettings.Fill,
                Stroke = props.Stroke,
                StrokeThickness = props.StrokeThickness,
                FontName = props.FontName,
                FontSize = props.FontSize
            };
        }

        /// <summary>
        /// Undo Command
        /// </summary>
        public RelayCommandBase UndoCommand { get; private set; }
        /// <summary>
        /// Redo Command
        /// </summary>
        public RelayCommandBase RedoCommand { get; private set; }
        /// <summary>
        /// Clear All Command
        /// </summary>
        public RelayCommandBase ClearAllCommand { get; private set; }
        /// <summary>
        /// Ok Command
        /// </summary>
        public RelayCommandBase OkCommand { get; private set; }
        /// <summary>
        /// Cancel Command
        /// </summary>
        public RelayCommandBase CancelCommand { get; private set; }


        /// <summary>
        /// Macro to call the UndoCommand's Execute function / method
        /// </summary>
        public void OnUndo()
        {
            _undoManager.Undo();
            UpdateCommandsEnabled();
        }

        /// <summary>
        /// Macro to call the RedoCommand's Execute function / method
        /// </summary>
        public void OnRedo()
        {
            _undoManager.Redo();
            UpdateCommandsEnabled();
        }

        /// <summary>
        /// Macro to call the ClearAllCommand's Execute function / method
        /// </summary>
        public void OnClearAll()
        {
            _undoManager.ClearAll();
            UpdateCommandsEnabled();
        }

        void UpdateCommandsEnabled()
        {
            UndoCommand.IsEnabled = _undoManager.CanUndo;
            RedoCommand.IsEnabled = _undoManager.CanRedo;
            ClearAllCommand.IsEnabled = AnnotationCollection.Count > 0;
        }

        /// <summary>
        /// _canClose is set before the save so that OnClosing, reached through CloseWindow, lets
        /// the window close without asking again.
        /// </summary>
        void OnOk()
        {
            _canClose = true;

            SaveChangesToCurrentPhotoObject();
            var photoObject = PhotoObject as PhotoObject;
            // WasAnnotated is only set when the photo is the concrete PhotoObject type. Other
            // IPhotoObject implementations are saved without the flag.
            if (photoObject != null) photoObject.WasAnnotated = true;

            DialogResult = true;
            CloseWindow();
        }

        void OnCancel()
        {
            _canClose = false;
            DialogResult = false;
            CloseWindow();
        }

        /// <summary>
        /// With unsaved edits (CanUndo) and no OK, the user is asked before closing. The value
        /// returned is read right after AskYesNoQuestion. So the answer only counts here if the
        /// callback runs before AskYesNoQuestion returns; otherwise the earlier _canClose is
        /// returned.
        /// </summary>
        public override bool OnClosing()
        {
            if (!_canClose && _undoManager.CanUndo)
            {
                AskYesNoQuestion(Core.Data.Res.RS.CANCEL_IMAGES, (result) => {
                        if (result)
                            _canClose = true;
                        else
                            _canClose = false;
                    });
                return _canClose;
            }
            return true;
        }

        /// <summary>
        /// The presenter's own collection is attached to the layer, not a copy, so later edits in
        /// the dialog show up on the photo. With no annotations and no mobile markup, the plain
        /// image bytes are stored and the layer is dropped. Otherwise the injected renderer builds
        /// the marked-up bytes.
        /// </summary>
        void SaveChangesToCurrentPhotoObject() {
            var photoObject = PhotoObject;
            if (photoObject.AnnotationLayer == null) photoObject.AnnotationLayer = new AnnotationLayer();
            photoObject.AnnotationLayer.AnnotationCollection = AnnotationCollection;
            if (photoObject.AnnotationLayer.AnnotationCollection.Count == 0 && !HasMobileAnnotated) {
                photoObject.AnnotationBytes = photoObject.ImageBytes;
                photoObject.AnnotationLayer = null;
            }
            else {
                photoObject.AnnotationBytes = SysFunc.RunFunc(GetImageArrayWithAnnotations, photoObject);
            }
        }
        #endregion

        #region General Properties
        /// <summary>
        /// The current PhotoObject for this ImageAnnotateControl.
        /// </summary>
        public IPhotoObject PhotoObject
        {
            get { return _model.PhotoObject; }
            set
            {
                // A null photo is ignored, so the dialog keeps whatever it was showing before.
                if (value == null) return;
                _model.PhotoObject = value;
                Image = PhotoObject.ImageBytes;
                AnnotationCollection.Clear();
                var annoBusi = value.AnnotationLayer;
                if (annoBusi != null)
                {
                    var collection = annoBusi.AnnotationCollection;
                    if (collection != null)
                    {
                        foreach (var annotation in collection)
                        {
                            // Each stored annotation is copied into the collection, so undoable
                            // edits change only the copies until OK saves them.
                            AnnotationCollection.Add(new Annotation(annotation));
                        }

                    }
                }
                // A new undo manager is made after loading, so the loaded annotations cannot be
                // undone. Undo, Redo and ClearAll enabled states are not refreshed here.
                _undoManager = new ListUndoManager<Annotation>(AnnotationCollection);
                OnChange(() => AnnotationCollection);
            }
        }

        /// <summary>
        /// A collection of annotations placed on the Image.
        /// </summary>
        [NotNull]
        public ObservableCollection<Annotation> AnnotationCollection { get { return _model.AnnotationCollection; } }

        public Byte[] Image
        {
            get { return _model.Image; }
            set
            {
                _model.Image = value;
                OnChange(() => Image);
            }
        }
        #endregion

        #region Annotation Canvas Draw logic

        /// <summary>
        /// These are negative values chosen so they cannot clash with the real shape types. They
        /// switch the canvas from drawing to picking.
        /// </summary>
        public const AnnotationDrawType SELECT_DRAW_TYPE = (AnnotationDrawType)(-2);
        public const AnnotationDrawType DELETE_DRAW_TYPE = (AnnotationDrawType)(-4);
        public const string PROPERTY_SELECTED_SHAPE = "SelectedDrawType";

        /// <summary>
        /// Used to show what kind of annotation will be added on mouse down and mouse up
        /// </summary>
        public AnnotationDrawType? SelectedDrawType
        {
            get { return _selectedDrawType; }
            // Changing the mode always clears the selection. In delete mode this also keeps a
            // stale pick from being removed.
            set
            {
                if (value != null)
                    _selectedDrawType = value.Value;
                else
                    OnChange(() => SelectedDrawType);
                OnChange(() => SelectedDrawType);
                OnChange(() => IsAddCanvasEnabled);
                SelectedAnnotation = null;
            }
        }

        public bool IsAddCanvasEnabled
        {
            // Drawing is on for any type except the two picking modes.
            get { return SelectedDrawType != SELECT_DRAW_TYPE && SelectedDrawType != DELETE_DRAW_TYPE; }
        }

        /// <summary>
        /// Used in the Select draw type mode.  Is whatever annotation is clicked on in the Canvas
        /// </summary>
        public Annotation SelectedAnnotation
        {
            get { return _selectedAnnotation; }
            set
            {
                _selectedAnnotation = value;
                // In delete mode, picking an annotation removes it at once through the undo
                // manager, so the delete can be undone. The selection is then cleared.
                // UpdateCommandsEnabled is not called on this path.
                if (SelectedDrawType == DELETE_DRAW_TYPE && _selectedAnnotation != null) 
                {
                    _undoManager.Remove(_selectedAnnotation);
                    _selectedAnnotation = null;
                }
                OnChange(() => CurrentPropertySettings);
            }
        }

        /// <summary>
        /// Used by the UI to set properties of annotation; Shows the properties of SelectedAnnotation if one in the collection is selected.
        /// Shows the properties of _currentNewItemSettings is no item is selected from the collection.
        /// </summary>
        public Annotation CurrentPropertySettings
        {
            get
            {
                var annotation = _currentNewItemSettings; //if we have a selected drawing annotation it is the default
                //if they have selected one, we return the selected one
                if (SelectedAnnotation != null && (_selectedDrawType == SELECT_DRAW_TYPE))
                    annotation = SelectedAnnotation;
                // The default settings are created lazily, the first time this is read. After that
                // they are reused as the template for new annotations.
                if (_currentNewItemSettings == null) {
                    _currentNewItemSettings = _model.DefaultPropertySettings;
                    annotation = _currentNewItemSettings;
                }
                OnChange(() => IsCurrentPropertiesEnabled);
                return annotation;
            }
        }

        public bool IsCurrentPropertiesEnabled {
            get {
                return ((SelectedDrawType == SELECT_DRAW_TYPE && SelectedAnnotation != null)
                        || IsAddCanvasEnabled);
            }
        }
        #endregion
    }
}
