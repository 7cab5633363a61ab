/*
 * Runs an image viewer dialog over an estimate's photos. It builds a folder tree from the
 * estimate's grouping documents and from personal folders, and keeps a filtered view of the image
 * list. It edits the name, taken-by, date, description and report-exclusion values of whichever
 * photos are selected. A selection change goes through SelectionChanged into button enablement and
 * LoadSelectedImageData, and _isLoadingData stops the refilled fields from being written back to
 * the photos. Loading files and rotating handle one queued item per WPF rendering frame. The view
 * supplies file dialogs, rotation and window info through events, and OkClicked and SaveChanges
 * write folders and images back to the model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using CoreRS = Core.Data.Res.RS;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    /// <summary>
    /// Most properties read and write straight through to _model and announce changes with
    /// OnChange. Queues, flags and the filtered collection used while loading, rotating and
    /// filtering are held here.
    /// </summary>
    public class ImageViewerControlPresenter 
        : PresenterDialog<Model.UI.ImageViewerControlModel>
    {
        /// <summary>
        /// Base pack URI for the button icons; SetupButtons appends each icon file name to it.
        /// </summary>
        private const string IMAGE_PATH =
            @"pack://application:,,,/Ixrerio.UI.Global;component/Resources/";
        
        /// <summary>
        /// Property name handed to OnChange both when FilteredImages is replaced and after items
        /// are added to it or removed from it in place.
        /// </summary>
        private const string PROPERTY_FILTERED_IMAGES = "FilteredImages";

        /// <summary>
        /// Key under which images with an empty FilterID are counted, and the "no parent" marker in
        /// SetupEstimateFolders. Counting, moving and removing images look this key up with the
        /// dictionary indexer, so FolderDictionary must already hold an entry for it or a
        /// KeyNotFoundException is thrown.
        /// </summary>
        private const string DEFAULT_FOLDER_ID = "-1";

        /// <summary>
        /// ID of the preliminary personal folder. It is built non-editable when read from the
        /// document, and SetupPersonalFolders adds it when Info.IsFemaFlood is set and the folder
        /// is missing.
        /// </summary>
        private const string PRELIMINARY_FOLDER_ID = "UIG2";

        /// <summary>
        /// Width of the text buttons; LoadButton is 1.5 times this, i.e. 112.5.
        /// </summary>
        private const int BUTTON_WIDTH = 75;
        /// <summary>
        /// Two units of horizontal spacing on each side of every button, shared by all button
        /// controllers.
        /// </summary>
        private static readonly Thickness _margin = new Thickness(2, 0, 2, 0);
        
        /// <summary>
        /// ID given to the next added photo. Initialized sets it once to the highest existing ID
        /// plus one, and AddImage post-increments it under Sync. If there are no images it stays 0,
        /// so the first photo added then gets ID 0.
        /// </summary>
        private uint _nextId;
        /// <summary>
        /// True while LoadSelectedImageData pushes the selection's values into the detail
        /// properties. During that time RunActionForSelectedImages and the DateTaken checks do
        /// nothing, so filling the fields neither rewrites the photos nor sets HasChanged.
        /// </summary>
        private bool _isLoadingData;
        /// <summary>
        /// Static, so one lock object is shared by every presenter instance that touches _nextId.
        /// </summary>
        private static readonly object Sync = new object();
        /// <summary>
        /// Dispatcher of the thread that built the presenter; LoadSelectedImageData queues the
        /// reset of _isLoadingData on it.
        /// </summary>
        private Dispatcher _dispatcher;
        /// <summary>
        /// Files waiting for ProcessImage. Each load or drop replaces it with a new queue.
        /// </summary>
        private Queue<ImageFileInfo> _imagesToProcess;
        /// <summary>
        /// Set to true only after every file is enqueued. ProcessImage unhooks itself only when
        /// this is true and the queue is empty.
        /// </summary>
        private bool _processingImagesFinished;
        public bool _currentlyLoadingImages;
        /// <summary>
        /// False when any selected photo comes from a non-transferable provider; ExportButton needs
        /// this and a single selection.
        /// </summary>
        private bool _exportAvailable;
        private bool _showErrorAddingImages;
        /// <summary>
        /// Bytes shown in the single-image pane: either the photo's image bytes or its annotation
        /// bytes, depending on ShowAnnotations.
        /// </summary>
        private byte[] _singleImageData;
        /// <summary>
        /// Raised in RemoveImages with the current selection, after confirmation and before the
        /// model deletes the photos.
        /// </summary>
        public event Action<IList<PhotoObject>> SelectedItemsDeleted;

        public Action<Folder> FolderAdded;

        public Action<Folder> FolderDeleted;

        /// <summary>
        /// The three folder commands are created in SetupButtons and carry the folder they act on
        /// as their parameter.
        /// </summary>
        public ICommand RenameFolder { get; set; }

        public ICommand AddFolderCommand { get; set; }

        public ICommand DeleteFolderCommand { get; set; }

        public string ErrorToolTipText
        {
            get
            {
                return RS.IMAGE_ERROR_TEXT;
            }
        }

        public Dictionary<string, Folder> FolderDictionary
        {
            get
            {
                return _model.FolderDictionary;
            }
        }

        /// <summary>
        /// Set by AddImage when a decoded photo ends up with zero image bytes. Nothing in this
        /// class clears it.
        /// </summary>
        public bool ShowErrorAddingImages
        {
            get
            {
                return _showErrorAddingImages;
            }

            set
            {
                _showErrorAddingImages = value;
                OnChange(() => ShowErrorAddingImages);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _model.IsReadOnly;
            }
        }

        public bool NotReadOnly
        {
            get
            {
                return !_model.IsReadOnly;
            }
        }

        /// <summary>
        /// The expression reduces to "not enlarged, or in single view". For example, enlarged
        /// normal view gives false, and single view gives true even though it is also enlarged.
        /// </summary>
        public bool IsImageDetailsVisible
        {
            get
            {
                return (!IsEnlarged && !IsSingleView) || IsSingleView;
            }
        }

        public bool HasChanged
        {
            get
            {
                return _model.HasChanged;
            }
            set
            {
                _model.HasChanged = value;
            }
        }

        /// <summary>
        /// Set once to today's date by the constructor.
        /// </summary>
        public DateTime DateRangeEndDate { get; private set; }
          
        public bool IsEnlarged
        {
            get
            {
                return _model.IsEnlarged;
            }
            
            private set
            {
                // Only a real change is stored and announced, so setting the same value again
                // raises no refresh.
                if (_model.IsEnlarged != value)
                {
                    _model.IsEnlarged = value;
                    // A null name in PropertyChanged stands for every property. The button-list
                    // getters, IsFilterByVisible and IsImageDetailsVisible all depend on
                    // IsEnlarged and raise no change events of their own.
                    OnChange(null);
                }
            }
        }

        public bool IsSingleView
        {
            get
            {
                return _model.IsSingleView;
            }
            set
            {
                _model.IsSingleView = value;
                OnChange("IsSingleView");
            }
        }

        /// <summary>
        /// RunImagesLoading(false) sets this to true, which disables both Ok and Load until
        /// ProcessImage has drained its queue.
        /// </summary>
        public bool CurrentlyLoadingImages
        {
            get
            {
                return _currentlyLoadingImages;
            }
            set
            {
                _currentlyLoadingImages = value;
                // OkButton and LoadButton must already exist, so this setter may only run after
                // SetupButtons.
                OkButton.IsEnabled = !value;
                LoadButton.IsEnabled = !value;
                OnChange("CurrentlyLoadingImages");
            }
        }

        /// <summary>
        /// In normal view the rotate and annotate list is shown here. When enlarged it moves to
        /// EnlargedRotateAnnotateButtonList, so exactly one of the two getters returns the list.
        /// </summary>
        [CanBeNull]
        public ButtonListModel RotateAnnotateButtonList
        {
            get
            {
                if (IsEnlarged)
                {
                    return null;
                }

                return _model.RotateAnnotateButtonList;
            }
        }

        [CanBeNull]
        public ButtonListModel EnlargeExportRemoveButtonList
        {
            get
            {
                if (IsEnlarged)
                {
                    return null;
                }

                return _model.EnlargeExportRemoveButtonList;
            }
        }

        [CanBeNull]
        public ButtonListModel EnlargedRotateAnnotateButtonList
        {
            get
            {
                if (IsEnlarged)
                {
                    return _model.RotateAnnotateButtonList;
                }

                return null;
            }
        }

        /// <summary>
        /// There are three cases. Single view shows no list. Normal view shows the list holding the
        /// Load button. Enlarged view shows the enlarge, export, remove and navigation list here,
        /// while EnlargeExportRemoveButtonList itself returns null.
        /// </summary>
        [NotNull]
        public ButtonListModel AerialOrEnlargeButtonList
        {
            get
            {
                if (IsSingleView)
                {
                    return null;
                }

                if (!IsEnlarged)
                {
                    return _model.AerialOrEnlargeButtonList;
                }

                return _model.EnlargeExportRemoveButtonList;
            }
        }

        [NotNull]
        public ButtonListModel OkCancelButtonList
        {
            get
            {
                return _model.OkCancelButtonList;
            }
        }

        [NotNull]
        private ButtonController RotateClockwiseButton { get; set; }
        
        [NotNull]
        private ButtonController RotateCounterClockwiseButton { get; set; }
        
        [NotNull]
        private ButtonController AnnotateImageButton { get; set; }
        
        [NotNull]
        private ButtonController EnlargeButton { get; set; }
        
        [NotNull]
        private ButtonController ExportButton { get; set; }
        
        [NotNull]
        private ButtonController RemoveButton { get; set; }
        
        [NotNull]
        private ButtonController PreviousButton { get; set; }
        
        [NotNull]
        private ButtonController NextButton { get; set; }
        
        [NotNull]
        private ButtonController OkButton { get; set; }
        
        [NotNull]
        private ButtonController LoadButton { get; set; }
        
        /// <summary>
        /// Builds every button controller once; the order of the Add calls fixes the order of the
        /// buttons within each list. It must run before anything calls EnabledDisableButtons, which
        /// dereferences these controllers.
        /// </summary>
        private void SetupButtons()
        {
            RenameFolder = new RelayCommand<Folder>(RenameClicked);
            AddFolderCommand = new RelayCommand<Folder>(AddClicked);
            DeleteFolderCommand = new RelayCommand<Folder>(DeleteClicked);

            // RotateAnnotateButtonList.
            _model.RotateAnnotateButtonList.ListOrientation = Orientation.Horizontal;

            // RotateCounterClockwiseButton.
            RotateCounterClockwiseButton = new ImageButtonController(true, string.Empty,
                IMAGE_PATH + "rotate2.png", () => PrepareToRotate(-90), null)
            {
                Margin = _margin,
                Width = double.NaN,
                ToolTip = RS.ROTATE_IMAGE_CCW,
            };
            _model.RotateAnnotateButtonList.ButtonList.Add(RotateCounterClockwiseButton);

            // RotateClockwiseButton.
            RotateClockwiseButton = new ImageButtonController(true, string.Empty,
                IMAGE_PATH + "rotate1.png", () => PrepareToRotate(90), null)
            {
                Margin = _margin, 
                Width = double.NaN,
                ToolTip = RS.ROTATE_IMAGE_CW,
            };
            _model.RotateAnnotateButtonList.ButtonList.Add(RotateClockwiseButton);

            // AnnotateImageButton.
            AnnotateImageButton = new ImageButtonController(true, string.Empty,
                IMAGE_PATH + "AnnotationLayer_T.png", AnnotateImage, null)
            {
                Margin = _margin,
                Width = double.NaN,
                ToolTip = RS.ANNOTATE_IMAGE,
            };
            _model.RotateAnnotateButtonList.ButtonList.Add(AnnotateImageButton);

            // EnlargeExportRemoveButtonList.
            _model.EnlargeExportRemoveButtonList.ListOrientation = Orientation.Horizontal;

            // EnlargeButton.
            EnlargeButton = new ButtonController(true, CoreRS.ENLARGE_VIEW, EnlargeView)
            {
                Margin = _margin,
                Width = BUTTON_WIDTH,
            };
            _model.EnlargeExportRemoveButtonList.ButtonList.Add(EnlargeButton);

            // ExportButton.
            ExportButton = new ButtonController(true, CoreRS.EXPORT, ExportClicked)
            {
                Margin = _margin,
                Width = BUTTON_WIDTH,
            };
            _model.EnlargeExportRemoveButtonList.ButtonList.Add(ExportButton);

            // RemoveButton.
            RemoveButton = new ButtonController(true, CoreRS.REMOVE, RemoveImages)
            {
                Margin = _margin,
                Width = BUTTON_WIDTH,
            };
            _model.EnlargeExportRemoveButtonList.ButtonList.Add(RemoveButton);

            // PreviousButton.
            PreviousButton = new ButtonController(true, CoreRS.PREVIOUS, () => MoveSelectedImage(false))
            {
                Margin = _margin,
                Width = BUTTON_WIDTH,
                ButtonToolTip = RS.ALT_PLUS(CoreRS.UP_BUTTON),
            };
            _model.EnlargeExportRemoveButtonList.ButtonList.Add(PreviousButton);                

            // NextButton.
            NextButton = new ButtonController(true, CoreRS.NEXT, () => MoveSelectedImage(true))
            {
                Margin = _margin,
                Width = BUTTON_WIDTH,
                ButtonToolTip = RS.ALT_PLUS(CoreRS.DOWN_BUTTON),
            };
            _model.EnlargeExportRemoveButtonList.ButtonList.Add(NextButton);

            // AerialOrEnlargeButtonList.
            _model.AerialOrEnlargeButtonList.ListOrientation = Orientation.Horizontal;
            
            //  LoadButton.
            _model.AerialOrEnlargeButtonList.ButtonList.Add(LoadButton = new ButtonController(true, RS.LOAD_IMAGES, LoadImagesClicked)
            {
                Margin = _margin,
                Width = BUTTON_WIDTH * 1.5,
                IsEnabled = !IsReadOnly
            });

            // OkCancelButtonList.
            _model.OkCancelButtonList.ListOrientation = Orientation.Horizontal;

            //  OkButton.
            OkButton = new ButtonController(true, CoreRS.OK, OkClicked)
            {
                Margin = _margin,
                Width = BUTTON_WIDTH,
            };

            //  OkButton should only be added if the estimate is not considered read only.
            if(!IsReadOnly)
            {
                _model.OkCancelButtonList.ButtonList.Add(OkButton);
            }

            //  CancelButton.
            _model.OkCancelButtonList.ButtonList.Add(new ButtonController(true, IsReadOnly ? CoreRS.CLOSE : CoreRS.CANCEL, CloseWindow)
            {
                Margin = _margin,
                Width = BUTTON_WIDTH,
            });

            //  if this is read only, do not allow the images to be rotated/annotated/removed
            if (_model.IsReadOnly)
            {
                // These are also recalculated by EnabledDisableButtons, which includes
                // !IsReadOnly, so they stay disabled after each selection change.
                AnnotateImageButton.IsEnabled = false;
                RotateClockwiseButton.IsEnabled = false;
                RotateCounterClockwiseButton.IsEnabled = false;
                RemoveButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// The setter compares references, so assigning the same array again raises no change.
        /// </summary>
        public byte[] SingleImageData
        {
            get
            {
                return _singleImageData;
            }
            set
            {
                if (value != _singleImageData)
                {
                    _singleImageData = value;
                    OnChange(() => SingleImageData);
                }
            }
        }

        [NotNull]
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            // Each call builds a new RtfEditorModel over the estimate's Xm8State.
            var model = new RtfEditorModel(_model.EstData.Xm8State);
            return new RtfEditorPresenter(model);
        }

        /// <summary>
        /// The window placement is stored on EstData.UI; OkClicked overwrites it with the view's
        /// current info before closing.
        /// </summary>
        [CanBeNull]
        public WindowInfo WindowInfo
        {
            get
            {
                return _model.EstData.UI.DigitalImagesWinInfo;
            }
            set
            {
                _model.EstData.UI.DigitalImagesWinInfo = value;
            }            
        }

        /// <summary>
        /// The parameter names the detail field whose "various values" state should be replaced;
        /// see OnVariousValuesCommandExecuted.
        /// </summary>
        [NotNull]
        public RelayCommand<string> VariousValuesCommand { get; private set; }
        private bool _noAnnotations;
        private ObservableCollection<PhotoObject> _filteredImages;

        public bool IsLoading
        {
            get
            {
                return _model.IsLoading;
            }
            set
            {
                if (_model.IsLoading != value)
                {
                    _model.IsLoading = value;
                    OnChange(() => IsLoading);
                }
            }
        }

        /// <summary>
        /// Set from outside and not derived from Images. The navigation bounds and the index clamp
        /// in RemoveImages use it.
        /// </summary>
        public int TotalItemCount { get; set; }

        /// <summary>
        /// Starts at 1 when images exist. Previous is enabled only above 1, and Next only below
        /// TotalItemCount - 1.
        /// </summary>
        public int SelectedImageIndex
        {
            get
            {
                return _model.SelectedImageIndex;
            }
            set
            {
                _model.SelectedImageIndex = value;
                OnChange(() => SelectedImageIndex);
            }
        }

        /// <summary>
        /// True only while annotations are shown and the last UpdateSelectedPhoto found no
        /// annotation bytes for the single selected photo.
        /// </summary>
        public bool NoAnnotations
        {
            get
            {
                return ShowAnnotations && _noAnnotations;
            }
            set
            {
                if (_noAnnotations != value)
                {
                    _noAnnotations = value;
                    OnChange("NoAnnotations");
                }
            }
        }

        public bool MultipleImages
        {
            get
            {
                return _model.MultipleItems;
            }
            // SingleImage is derived from the same model flag, so both names are announced.
            set
            {
                _model.MultipleItems = value;
                OnChange(() => MultipleImages);
                OnChange(() => SingleImage);
            }
        }

        public bool SingleImage
        {
            get
            {
                return !_model.MultipleItems;
            }
        }

        [NotNull]
        public ObservableCollection<PhotoObject> Images
        {
            get
            {
                return _model.Images;
            }
        }

        [NotNull]
        public ObservableCollection<PhotoObject> FilteredImages
        {
            get
            {
                return _filteredImages;
            }
            set
            {
                _filteredImages = value;
                OnChange(PROPERTY_FILTERED_IMAGES);
            }
        }

        [NotNull]
        public ObservableCollection<string> FilterByOptions
        {
            get
            {
                return _model.FilterByOptions;
            }
        }

        /// <summary>
        /// An index into FilterByOptions. Each set rebuilds FilteredImages from scratch through
        /// ApplyImageFilter.
        /// </summary>
        public int FilterBy
        {
            get
            {
                return _model.FilterBy;
            }
            set
            {
                _model.FilterBy = value;
                ApplyImageFilter();
            }
        }

        /// <summary>
        /// "*" means every folder, and any other value is a folder ID that FilteredImages is
        /// narrowed to. The constructor sets "*".
        /// </summary>
        public string FilterByID
        {
            get
            {
                return _model.FilterByID;
            }
            set
            {
                _model.FilterByID = value;
                ApplyImageFilter();
            }
        }

        /// <summary>
        /// Hidden when enlarged or when there are at most two options; for example, two options
        /// hide the filter and three show it.
        /// </summary>
        public bool IsFilterByVisible
        {
            get
            {
                return !IsEnlarged && _model.FilterByOptions.Count > 2;
            }
        }

        [CanBeNull]
        public string DefaultTakenBy
        {
            get
            {
                return _model.EstData.GetDefTakenByForImage();
            }
        }

        [NotNull]
        public XWDateTime DateInspected
        {
            get
            {
                return _model.EstData.Adm.DateInspected;
            }
        }

        public bool AllowAerial
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// After storing and announcing the name, the setter writes it to every selected photo,
        /// unless the field is disabled or LoadSelectedImageData is running.
        /// </summary>
        [CanBeNull]
        public string ImageName
        {
            get
            {
                return _model.ImageName;
            }
            set
            {
                _model.ImageName = value;
                OnChange(() => ImageName);
                UpdateImageNameForSelectedImages(value);
            }
        }

        public bool IsImageNameEnabled
        {
            get
            {
                return _model.IsImageNameEnabled;
            }
            set
            {
                _model.IsImageNameEnabled = value;
                OnChange(() => IsImageNameEnabled);
            }
        }

        [CanBeNull]
        public string TakenBy
        {
            get
            {
                return _model.TakenBy;
            }
            set
            {
                _model.TakenBy = value;
                OnChange(() => TakenBy);
                UpdateTakenByForSelectedImages(value);
            }
        }

        public bool IsTakenByVisible
        {
            get
            {
                return _model.IsTakenByVisible;
            }
            set
            {
                _model.IsTakenByVisible = value;
                OnChange(() => IsTakenByVisible);
            }
        }

        public bool IsTakenByEnabled
        {
            get
            {
                return _model.IsTakenByEnabled;
            }
            set
            {
                _model.IsTakenByEnabled = value;
                OnChange(() => IsTakenByEnabled);
            }
        }

        /// <summary>
        /// Only the date part matters when comparing, so changing the time alone does nothing.
        /// While loading, the value is stored with no checks. Otherwise a future date triggers a
        /// warning and a reset to new XWDateTime(), and the value is not written to the photos.
        /// </summary>
        [CanBeNull]
        public XWDateTime DateTaken
        {
            get
            {
                return _model.DateTaken;
            }
            set
            {
                // GetNullableDateOnly turns both sides into DateTime? so that two nulls compare
                // equal and a null against a date compares unequal.
                if (GetNullableDateOnly(_model.DateTaken) == GetNullableDateOnly(value))
                {
                    return;
                }

                if (_isLoadingData)
                {
                    _model.DateTaken = value;
                    OnChange(() => DateTaken);
                    return;
                }

                // The model is updated before the check, because IsDateGreaterThanToday reads
                // DateTaken back from the model.
                _model.DateTaken = value;

                if (IsDateGreaterThanToday())
                {
                    // The reset date is non-null, so OnHandleInvalidDate stores it and enables Ok
                    // again.
                    OnHandleInvalidDate(new XWDateTime());
                }
                else
                {
                    UpdateDateTakenForSelectedImages(value);
                }

                OnChange(() => DateTaken);
            }
        }

        public bool IsDateTakenVisible
        {
            get
            {
                return _model.IsDateTakenVisible;
            }
            set
            {
                _model.IsDateTakenVisible = value;
                OnChange(() => IsDateTakenVisible);
            }
        }

        public bool IsDateTakenEnabled
        {
            get
            {
                return _model.IsDateTakenEnabled;
            }
            set
            {
                _model.IsDateTakenEnabled = value;
                OnChange(() => IsDateTakenEnabled);
            }
        }

        public bool ExcludeFromReports
        {
            get
            {
                return _model.ExcludeFromReports;
            }
            set
            {
                _model.ExcludeFromReports = value;
                OnChange(() => ExcludeFromReports);
                UpdateExcludeFromReportsForSelectedImages(value);
            }
        }

        public bool IsExcludeFromReportsVisible
        {
            get
            {
                return _model.IsExcludeFromReportsVisible;
            }
            set
            {
                _model.IsExcludeFromReportsVisible = value;
                OnChange(() => IsExcludeFromReportsVisible);
            }
        }

        public bool IsExcludeFromReportsEnabled
        {
            get
            {
                return _model.IsExcludeFromReportsEnabled;
            }
            set
            {
                _model.IsExcludeFromReportsEnabled = value;
                OnChange(() => IsExcludeFromReportsEnabled);
            }
        }

        [CanBeNull]
        public string Description
        {
            get
            {
                return _model.Description;
            }
            set
            {
                _model.Description = value;
                OnChange(() => Description);
                UpdateDescriptionForSelectedImages(value);
            }
        }

        public bool IsDescriptionVisible
        {
            get
            {
                return _model.IsDescriptionVisible;
            }
            set
            {
                _model.IsDescriptionVisible = value;
                OnChange(() => IsDescriptionVisible);
            }
        }

        public bool IsDescriptionEnabled
        {
            get
            {
                return _model.IsDescriptionEnabled;
            }
            set
            {
                _model.IsDescriptionEnabled = value;
                OnChange(() => IsDescriptionEnabled);
            }
        }

        /// <summary>
        /// UpdateSelectedPhoto runs before the notification, so the pane's bytes and NoAnnotations
        /// already reflect the new mode when bindings react.
        /// </summary>
        public bool ShowAnnotations
        {
            get
            {
                return _model.ShowAnnotations;
            }
            set
            {
                _model.ShowAnnotations = value;
                UpdateSelectedPhoto();
                OnChange(() => ShowAnnotations);
            }
        }

        public bool ExportWithAnnotations
        {
            get
            {
                return _model.ExportWithAnnotations;
            }
            set
            {
                _model.ExportWithAnnotations = value;
                OnChange(() => ExportWithAnnotations);
            }
        }

        /// <summary>
        /// Element 0 is the container that receives the estimate root and the personal root;
        /// SaveFolders looks both roots up there by name.
        /// </summary>
        public ObservableCollection<Folder> ImageFolders
        {
            get
            {
                return _model.FolderRoot.RootDirectory;
            }
        }

        /// <summary>
        /// The order matters here. Buttons must exist before any selection logic runs, and the
        /// folders must be registered before the counts. A save happens right away only when setup
        /// set HasChanged, such as when the preliminary folder was added.
        /// </summary>
        public ImageViewerControlPresenter([NotNull] Model.UI.ImageViewerControlModel model)
            : base(model)
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
            SetupButtons();
            SetupEstimateFolders();
            SetupPersonalFolders();

            if (HasChanged)
            {
                SaveFolders();
            }

            UpdateFolderCounts();
            // 1 rather than 0 is the first index used with images, matching the lower bound in
            // MoveSelectedImage and EnabledDisableButtons.
            SelectedImageIndex = Images.Count > 0 ? 1 : -1;

            VariousValuesCommand = new RelayCommand<string>(OnVariousValuesCommandExecuted);
            // An empty selection clears the detail fields, disables the selection-dependent
            // buttons and clears SingleImageData.
            SelectionChanged(Enumerable.Empty<PhotoObject>());
            FilteredImages = new ObservableCollection<PhotoObject>(_model.Images);
            DateRangeEndDate = DateTime.Today;
            // Setting the folder filter to "*" runs ApplyImageFilter once more with the final
            // state.
            FilterByID = "*";
        }

        /// <summary>
        /// If imageID does not load an image, both lists are left empty and the view mode is
        /// unchanged. Otherwise the one image is shown enlarged in single view and selected.
        /// </summary>
        public void InitializeSingleViewMode(int imageID)
        {
            _model.Images.Clear();
            FilteredImages.Clear();
            _model.LoadSingleImageFromEstData(imageID);

            if (_model.Images.Count < 1)
            {
                return;
            }

            FilteredImages = new ObservableCollection<PhotoObject>(_model.Images);
            IsSingleView = true;
            IsEnlarged = true;
            SelectionChanged(Images);
        }

        /// <summary>
        /// Installed as each photo's FilterChanged callback. When a photo moves between folders,
        /// one is moved from the old folder's count to the new one, and the photo leaves the
        /// filtered view. An empty ID means the default folder. For example, "" to "G3" decrements
        /// the default folder and increments G3. An old ID of null is ignored.
        /// </summary>
        public void ImageFilterIdChanged([CanBeNull] string oldID, [CanBeNull] string newID, PhotoObject photo)
        {
            if (oldID != newID && oldID != null)
            {
                FilteredImages.Remove(photo);
                var editOldID = oldID == string.Empty ? DEFAULT_FOLDER_ID : oldID;
                var editNewID = newID == string.Empty ? DEFAULT_FOLDER_ID : newID;
                // Both IDs must be in FolderDictionary, or the indexer throws before either count
                // changes.
                Folder folder = FolderDictionary[editOldID];

                folder.Count--;

                folder = FolderDictionary[editNewID];
                folder.Count++;
                OnChange(PROPERTY_FILTERED_IMAGES);
            }
        }

        /// <summary>
        /// Rebuilds the model's selection from the view's items, skipping nulls. It then derives
        /// whether export is allowed, updates the buttons and refreshes the detail fields and the
        /// pane.
        /// </summary>
        public void SelectionChanged([NotNull] IEnumerable<PhotoObject> selectedItems)
        {
            _model.SelectedImages.Clear();
            var isAnnotatable = false;
            bool areAllSupported = true;

            foreach (PhotoObject photoObject in selectedItems)
            {
                if (photoObject != null)
                {
                    _model.SelectedImages.Add(photoObject);                    
                    isAnnotatable = isAnnotatable || (photoObject.AnnotationBytes != null && photoObject.AnnotationBytes.Length > 0);

                    // Once one non-transferable provider is found, the provider check is skipped
                    // for the rest of the items.
                    if (areAllSupported && AerialImageDoc.IsNonTransferableProvider(photoObject.ProviderID))
                    {
                        areAllSupported = false;
                    }
                }                
            }

            // selectedItems is enumerated a second time here, so the caller must pass a sequence
            // that can be enumerated twice.
            if (!selectedItems.Any())
            {
                SingleImageData = null;
            }

            _exportAvailable = areAllSupported;
            EnabledDisableButtons();
            UpdateSelectedPhoto();
        }

        /// <summary>
        /// The selection count drives everything here. For example, with one image selected,
        /// SelectedImageIndex 1 and TotalItemCount 5, Previous is disabled (1 &gt; 1 is false) and
        /// Next is enabled (1 &lt; 4).
        /// </summary>
        private void EnabledDisableButtons()
        {
            int count = _model.SelectedImages.Count;
            MultipleImages = count > 1;

            bool singleOrMult = count > 0;
            bool single = count == 1;
            bool enabled = singleOrMult && !IsReadOnly;

            RotateClockwiseButton.IsEnabled = enabled;
            RotateCounterClockwiseButton.IsEnabled = enabled;

            AnnotateImageButton.IsEnabled = single && enabled;

            // Enlarge does not depend on read-only, so a single photo can be viewed enlarged in a
            // read-only estimate.
            EnlargeButton.IsEnabled = single;
            ExportButton.IsEnabled = single && _exportAvailable;

            RemoveButton.IsEnabled = enabled;
            PreviousButton.IsEnabled = single && SelectedImageIndex > 1;
            NextButton.IsEnabled = single && SelectedImageIndex < TotalItemCount - 1;
        }

        /// <summary>
        /// Closing is intercepted only when there are unsaved changes and the estimate is editable.
        /// </summary>
        public override bool OnClosing()
        {
            if (_model.HasChanged && !_model.CloseWithChanges && !IsReadOnly)
            {
                bool result = false;

                // When every window is being closed, the changes are saved through OkClicked and
                // no question is asked.
                if (GlobalWindowManager.CloseAllWindowsOverride)
                {
                    OkClicked();
                }
                else
                {
                    // The result is whatever the answer callback has stored by the time
                    // AskYesNoQuestion returns. It stays false unless the user confirms
                    // discarding.
                    AskYesNoQuestion(CoreRS.CANCEL_IMAGES, success =>
                    {
                        if (success)
                        {
                            // CloseWithChanges stops this prompt from being asked again when
                            // base.OnClosing runs.
                            _model.CloseWithChanges = true;
                            result = base.OnClosing();
                        }
                    });

                    ApplicationData.Collect = true;
                }

                return result;
            }

            ApplicationData.Collect = true;
            return base.OnClosing();
        }

        private void RenameClicked(Folder folder)
        {
            // Only sets the flag; the view carries out the rename.
            folder.Renaming = true;
        }

        private void AddClicked(Folder folder)
        {
            // The name comes from the model based on the folder clicked, and the new folder opens
            // expanded and in rename mode.
            AddFolder(_model.GetNextDefaultName(folder), folder, true, true);
        }

        private void DeleteClicked(Folder folder)
        {
            DeleteFolders(folder);
            HasChanged = true;
        }

        /// <summary>
        /// Loads the personal root grouping document, wraps it in a PersonalFolder, registers it
        /// under its FullID and attaches it to the root container. It then builds the subtree
        /// recursively.
        /// </summary>
        private void SetupPersonalFolders()
        {
            PersonalGroupingDoc personalRoot;
            _model.EstData.Get(_model.EstData.PersonalRootGrpID, out personalRoot);
            // Personal folders carry the read-only flag, so in a read-only estimate they are not
            // editable.
            var rootFolder = new PersonalFolder(RS.PERSONAL_FOLDERS, personalRoot.FullID, IsReadOnly, true, true, true, false)
            {
                Expanded = personalRoot.Expanded
            };

            FolderDictionary.Add(personalRoot.FullID, rootFolder);
            ImageFolders[0].SubFolders.Add(rootFolder);
            SetupPersonalFolders(rootFolder, _model.EstData.PersonalRootGroup);

            if (_model.EstData.Info.IsFemaFlood)
            {
                // Only direct children of the personal root are searched for the preliminary
                // folder.
                bool hasPreliminaryFolder =
                    rootFolder.SubFolders.FirstOrDefault(folder => folder.ID == PRELIMINARY_FOLDER_ID) != null;

                if (!hasPreliminaryFolder)
                {
                    var preliminaryFolder = new PersonalFolder(RS.PRELIMINARY, PRELIMINARY_FOLDER_ID, IsReadOnly, false, true, false, false);
                    FolderDictionary.Add(preliminaryFolder.ID, preliminaryFolder);
                    // Inserted at position 0 and the root is expanded, so the new folder is
                    // visible first. HasChanged makes the constructor save the folders at once.
                    rootFolder.SubFolders.Insert(0, preliminaryFolder);
                    rootFolder.Expanded = true;
                    HasChanged = true;
                }
            }
        }

        /// <summary>
        /// Builds the estimate root from the RootGrpID grouping document and attaches it to the
        /// root container, then walks the groups below it.
        /// </summary>
        private void SetupEstimateFolders()
        {
            GroupingDoc entireRootGroup;
            _model.EstData.Get(_model.EstData.RootGrpID, out entireRootGroup);
            var rootFolder = new EstimateFolder(RS.ESTIMATE_FOLDERS, entireRootGroup.FullID, false)
            {
                Expanded = entireRootGroup.Expanded
            };
            FolderDictionary.Add(entireRootGroup.FullID, rootFolder);
            ImageFolders[0].SubFolders.Add(rootFolder);
            SetupEstimateFolders(_model.EstData.RootGrpID);
        }

        /// <summary>
        /// Walks the children of doc with GetFirst and GetNext. Each child is added under
        /// parentFolder and registered by ID before its own children are visited. A null doc or a
        /// doc with no children adds nothing.
        /// </summary>
        private void SetupPersonalFolders(PersonalFolder parentFolder, PersonalGroupingDoc doc)
        {
            PersonalFolder newFolder;
            PersonalGroupingDoc child;

            if (doc != null && doc.GetFirst(out child))
            {
                do
                {
                    // The preliminary folder always gets its resource name and is not editable,
                    // whatever the document's description says.
                    if (child.FullID == PRELIMINARY_FOLDER_ID)
                    {
                        newFolder = new PersonalFolder(RS.PRELIMINARY, child.FullID, IsReadOnly, false, true, false, false)
                        {
                            Editable = false
                        };
                    }
                    else
                    {
                        newFolder = new PersonalFolder(child.Desc, child.FullID, IsReadOnly, true, true, true, true)
                        {
                            Expanded = child.Expanded
                        };
                    }

                    parentFolder.SubFolders.Add(newFolder);
                    // Dictionary.Add throws on a duplicate ID, so IDs must be unique across the
                    // whole tree.
                    FolderDictionary.Add(newFolder.ID, newFolder);

                    SetupPersonalFolders(newFolder, child);
                } while (child.GetNext(ref child));
            }
        }

        /// <summary>
        /// The default of -1 does nothing. For a real group ID, each child group not yet registered
        /// becomes an EstimateFolder with its translated description and is attached under its
        /// group parent. Recursion then continues into every child, including ones already
        /// registered.
        /// </summary>
        private void SetupEstimateFolders(int groupID = -1)
        {
            EstData data = _model.EstData;
            GroupingDoc parentGroup, childGroup;
            if (groupID != -1 && data.Get(groupID, out parentGroup) && parentGroup.GetFirst(out childGroup))
            {
                GroupingDoc noParent = null;

                do
                {
                    string id = childGroup.FullID;
                    if (!FolderDictionary.ContainsKey(id))
                    {
                        string name = childGroup.Desc;
                        name = data.Xm8State.Translator.GrpDescToDisplay(name);

                        string parentID = DEFAULT_FOLDER_ID;

                        // If the parent is not registered yet, a placeholder folder is created
                        // under the parent's raw description. It is registered but attached to no
                        // tree here.
                        if (childGroup.GetGroupParent(out noParent))
                        {
                            parentID = noParent.FullID;
                            if (!FolderDictionary.ContainsKey(parentID))
                            {
                                FolderDictionary.Add(parentID, new EstimateFolder
                                    (noParent.Desc, parentID, false));
                            }
                        }

                        Folder newFolder = new EstimateFolder(name, id, false)
                        {
                            Expanded = childGroup.Expanded
                        };
                        FolderDictionary.Add(newFolder.ID, newFolder);
                        // Groups without a group parent are registered but added to no folder's
                        // SubFolders.
                        if (parentID != DEFAULT_FOLDER_ID)
                        {
                            FolderDictionary[parentID].SubFolders.Add(newFolder);
                        }
                    }
                    SetupEstimateFolders(childGroup.ID);
                } while (parentGroup.GetNext(ref childGroup));
            }
        }

        /// <summary>
        /// Recounts every folder from scratch and then rebuilds the filtered view. For example,
        /// images with FilterIDs "", "" and "G2" give the default folder 2 and G2 1. IDs missing
        /// from the dictionary are not counted.
        /// </summary>
        public void UpdateFolderCounts()
        {
            //  Setting all the folder counts to 0.
            ResetFolderCounts(FolderDictionary.Values.ToList());

            foreach (PhotoObject image in Images)
            {
                if (image.FilterID == string.Empty)
                {
                    Folder folder = FolderDictionary[DEFAULT_FOLDER_ID];
                    folder.Count++;
                }
                else if (FolderDictionary.ContainsKey(image.FilterID))
                {
                    Folder folder = FolderDictionary[image.FilterID];
                    folder.Count++;
                }
            }

            ApplyImageFilter();
        }

        public void ResetFolderCounts()
        {
            ResetFolderCounts(FolderDictionary.Values.ToList());
        }

        public void ResetFolderCounts(List<Folder> foldersChanged)
        {
            foreach (Folder folder in foldersChanged)
            {
                folder.Count = 0;
            }
        }

        public void UpdateImagePath(Folder folder)
        {
            // Deferred query; it is enumerated inside the loop, after FilterID is changed on the
            // items it yields.
            IEnumerable<PhotoObject> photoObjectToUpdate = Images.Where(i => i != null && i.FilterID == folder.Filter);

            // Only deleted folders are handled. Their photos go back to the default folder (empty
            // FilterID) and are shown again when the default folder is the current filter.
            if (folder.Deleted)
            {
                foreach (PhotoObject photoObject in photoObjectToUpdate)
                {
                    photoObject.FilterID = "";
                    if (FilterByID == "")
                    {
                        FilteredImages.Add(photoObject);
                        OnChange(PROPERTY_FILTERED_IMAGES);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a personal folder under a new key from the model and registers it. With no
        /// parent it goes into the root container and returns false if a folder of the same name is
        /// already there. With a parent, duplicate names are not checked.
        /// </summary>
        public bool AddFolder(string name, Folder parentFolder, bool isExpanded = true, bool renaming = true)
        {
            HasChanged = true;
            string key = _model.GetNextFolderKey(true);
            var newFolder = new PersonalFolder(name, key, false, true, true, true, true) { Expanded = isExpanded, Renaming = renaming };

            if (parentFolder == null)
            {
                foreach (Folder folder in ImageFolders[0].SubFolders)
                {
                    if (folder.Name == name)
                    {
                        return false;
                    }
                }

                ImageFolders[0].SubFolders.Add(newFolder);
            }
            else
            {
                // The parent is expanded so the new folder, which usually starts in rename mode,
                // is visible.
                parentFolder.Expanded = true;
                parentFolder.SubFolders.Add(newFolder);
            }

            FolderDictionary.Add(newFolder.ID, newFolder);

            return true;
        }

        public bool DeleteFolders(Folder currentFolder)
        {
            // Deletes the folder and its whole subtree, returning whether the folder itself was
            // removed from its parent list.
            return DeleteSubfolders(currentFolder);
        }

        private bool DeleteSubfolders(Folder currentFolder)
        {
            if (currentFolder.SubFolders.Count == 0)
            {
                return DeleteFolder(currentFolder);
            }

            // Depth-first: the first child is deleted until none are left. The loop ends because
            // each DeleteFolder removes that child from currentFolder.SubFolders.
            do
            {
                DeleteSubfolders(currentFolder.SubFolders[0]);
            } while (currentFolder.SubFolders.Count > 0);

            return DeleteFolder(currentFolder);
        }

        private bool DeleteFolder(Folder folderToDelete)
        {
            // Deleted is the flag UpdateImagePath checks when moving the folder's photos back to
            // the default folder. The FolderDictionary entry is kept.
            folderToDelete.Deleted = true;
            HasChanged = true;
            bool removed;

            // A folder with no parent is looked for in ImageFolders itself.
            if (folderToDelete.ParentFolder == null)
            {
                removed = ImageFolders.Remove(folderToDelete);
            }
            else
            {
                removed = folderToDelete.ParentFolder.SubFolders.Remove(folderToDelete);
            }

            return removed;
        }

        private void OkClicked()
        {
            // The guard also covers the call from OnClosing, so nothing is saved while loading or
            // rotating has Ok disabled.
            if (!OkButton.IsEnabled)
            {
                return;
            }

            // A future date blocks closing. Passing null leaves Ok disabled until the date is
            // fixed.
            if (IsDateGreaterThanToday())
            {
                OnHandleInvalidDate(null);
                return;
            }

            if (_model.HasChanged)
            {
                // The busy flag brackets the save, which runs synchronously on this thread.
                IsLoading = true;
                SaveChanges();
                IsLoading = false;
            }

            _model.SaveWindowData();

            // The view's current window placement replaces the stored one only when a handler is
            // attached.
            if (GetWindowInfo != null)
            {
                _model.EstData.UI.DigitalImagesWinInfo = SysFunc.RunFunc(GetWindowInfo, null);
            }

            CloseWindow();
        }

        /// <summary>
        /// In single view, only the photos shown are saved under their own IDs. Otherwise deleted
        /// photos are removed first and each remaining photo is saved at its 1-based list position,
        /// e.g. the third photo is saved as 3, so reordering in the list changes stored order.
        /// </summary>
        // public: 197's Photos menu item saves the pane's edits when it is left.
        public void SaveChanges()
        {
            // Folders are saved first, in both modes.
            SaveFolders();

            if (IsSingleView)
            {
                foreach (PhotoObject photoObject in Images)
                {
                    _model.SaveImage(photoObject, (int)photoObject.ID);
                }

                _model.HasChanged = false;
                return;
            }

            // Deleted photos are removed before numbering, so positions count only the photos that
            // remain.
            _model.RemoveDeleted();

            foreach (PhotoObject photo in Images)
            {
                _model.SaveImage(photo, Images.IndexOf(photo) + 1);
                // Once saved, each photo's image and thumbnail bytes and its filter callback are
                // dropped from memory, and a collection is requested afterward.
                photo.ImageBytes = null;
                photo.ThumbnailBytes = null;
                photo.FilterChanged = null;
            }

            _model.HasChanged = false;
            ApplicationData.Collect = true;
        }

        /// <summary>
        /// Personal folders are rebuilt as a new document tree and assigned over the stored root.
        /// Estimate folders keep their structure, and only their Expanded state is copied back.
        /// Both roots are found by display name, so First throws InvalidOperationException if
        /// either is missing.
        /// </summary>
        private void SaveFolders()
        {
            // Save Personal Folders
            var personalRoot = (PersonalFolder)ImageFolders[0].SubFolders.
                First(folder => folder.Name == RS.PERSONAL_FOLDERS);
            var personalRootDoc = new PersonalGroupingDoc
            {
                ID = personalRoot.IID, 
                Expanded = personalRoot.Expanded,
                Desc = "Personal Folders"
            };
            SavePersonalFolders(personalRoot, personalRootDoc);
            _model.EstData.PersonalRootGroup.Assign(personalRootDoc);

            // Save Estimate Folders
            var estimateRoot = (EstimateFolder)ImageFolders[0].SubFolders.
                First(folder => folder.Name == RS.ESTIMATE_FOLDERS);
            _model.EstData.RootGroup.Expanded = estimateRoot.Expanded;
            SaveEstimateFolders(estimateRoot);
        }

        /// <summary>
        /// Depth-first: each child document gets its own children before it is added to parentDoc,
        /// so the saved tree mirrors SubFolders in order. Every subfolder must be a PersonalFolder
        /// for the foreach cast to succeed.
        /// </summary>
        private void SavePersonalFolders(PersonalFolder parentFolder, PersonalGroupingDoc parentDoc)
        {
            if (parentFolder != null) {
                foreach (PersonalFolder folder in parentFolder.SubFolders) {
                    var newDoc = new PersonalGroupingDoc {
                        ID = folder.IID,
                        Desc = folder.Name,
                        Expanded = folder.Expanded
                    };
                    SavePersonalFolders(folder, newDoc);
                    parentDoc.Add(newDoc);
                }
            }
        }

        /// <summary>
        /// Copies only the Expanded flag onto grouping documents that EstData.Get finds by IID.
        /// Folders with no matching document are still recursed into.
        /// </summary>
        private void SaveEstimateFolders(EstimateFolder parentFolder)
        {
            if (parentFolder != null) {
                GroupingDoc folderDoc;
                foreach (EstimateFolder folder in parentFolder.SubFolders) {
                    if (_model.EstData.Get(folder.IID, out folderDoc)) {
                        folderDoc.Expanded = folder.Expanded;
                    }
                    SaveEstimateFolders(folder);
                }
            }
        }

        /// <summary>
        /// The view supplies the open-file dialog, and a null result means it was cancelled.
        /// Loading mode starts and the per-frame handler is hooked before the files are enqueued.
        /// Rendering fires on this UI thread, so the queue is complete before ProcessImage first
        /// runs.
        /// </summary>
        private void LoadImagesClicked()
        {
            var fileDialogShower = ShowOpenFileDialog;

            if (fileDialogShower == null)
            {
                return;
            }

            FileInfo[] filesToLoad = fileDialogShower();

            if (filesToLoad == null)
            {
                return;
            }

            RunImagesLoading(false);
            _imagesToProcess = new Queue<ImageFileInfo>();
            _processingImagesFinished = false;
            CompositionTarget.Rendering += ProcessImage;

            foreach (FileInfo fileInfo in filesToLoad)
            {
                // Loaded files go to the folder currently filtered on; "*" later becomes the
                // default folder in AddImage.
                _imagesToProcess.Enqueue(new ImageFileInfo(fileInfo, FilterByID));
            }

            _processingImagesFinished = true;
        }

        /// <summary>
        /// A value of true means loading has finished. CurrentlyLoadingImages is set to the
        /// opposite, and ImagesLoading receives the same value.
        /// </summary>
        public void RunImagesLoading(bool b)
        {
            CurrentlyLoadingImages = !b;

            if (ImagesLoading != null)
            {
                ImagesLoading(b);
            }
        }

        /// <summary>
        /// Works like LoadImagesClicked, but the files come from the drop and go to the drop's
        /// folder. A null drop is ignored.
        /// </summary>
        public void ImageFilesDropped(FileDrop fileDrop)
        {
            if (fileDrop == null)
            {
                return;
            }

            RunImagesLoading(false);
            _imagesToProcess = new Queue<ImageFileInfo>();
            _processingImagesFinished = false;
            CompositionTarget.Rendering += ProcessImage;

            foreach (FileInfo fileInfo in fileDrop.FilesDropped)
            {
                _imagesToProcess.Enqueue(new ImageFileInfo(fileInfo, fileDrop.FilterID));
            }

            _processingImagesFinished = true;
        }

        /// <summary>
        /// Handles one file per rendering frame so the UI can redraw between files. Each file is
        /// opened, added, passed through the filter and reported through ImageAdded, which must be
        /// assigned. When the queue is empty and complete, the handler unhooks and loading ends.
        /// </summary>
        private void ProcessImage(object sender, EventArgs args)
        {
            if (_processingImagesFinished && _imagesToProcess.Count == 0)
            {
                CompositionTarget.Rendering -= ProcessImage;                
                RunImagesLoading(true);
            }
            else
            {
                ImageFileInfo currentImageInfo = _imagesToProcess.Dequeue();

                if (currentImageInfo != null)
                {
                    PhotoObject addedPhoto;

                    using (FileStream stream = currentImageInfo.FileInfo.OpenRead())
                    {
                        AddImage(currentImageInfo.Name, stream, true, currentImageInfo.FolderID, out addedPhoto);
                        // When AddImage fails, addedPhoto is null; ApplyImageFilter returns at
                        // once for null, and ImageAdded receives the null.
                        ApplyImageFilter(addedPhoto);
                        ImageAdded(addedPhoto);
                    }
                }
            }
            // Runs every frame, so the buttons follow the selection and count as photos arrive.
            EnabledDisableButtons();
        }

        /// <summary>
        /// Bounds are 1 to TotalItemCount - 1. For example, with TotalItemCount 5, forward stops at
        /// 4 and backward stops at 1; at a bound nothing happens.
        /// </summary>
        public void MoveSelectedImage(bool forwards)
        {
            if (forwards && SelectedImageIndex < TotalItemCount - 1)
            {
                ++SelectedImageIndex;
            }
            else if (!forwards && SelectedImageIndex > 1)
            {
                --SelectedImageIndex;
            }
        }

        /// <summary>
        /// The view's handler returns the chosen files, or null when the dialog is cancelled.
        /// </summary>
        public event Func<FileInfo[]> ShowOpenFileDialog;

        /// <summary>
        /// Takes image bytes and an angle of 90 or -90 and returns the rotated bytes.
        /// </summary>
        public event Func<byte[], int, byte[]> RotateImage;

        private void ExportClicked()
        {
            // This index is read before the count check; the Export button is enabled only when
            // exactly one photo is selected.
            PhotoObject oneOfTheSelectedImages = _model.SelectedImages[0];
            PhotoObject image = _model.SelectedImages.Count == 1 ? oneOfTheSelectedImages : null;

            if (image == null)
            {
                return;
            }

            // The suggested file name is the photo title made legal for the file system. The view
            // calls back with a stream, or with null when the user cancels.
            SysAction.RunAction(ShowSaveFileDialog, SysFile.MakeFileNameLegal(image.Title), stream =>
            {
                if (stream != null)
                {                    
                    bool isAnnotatable = image.AnnotationBytes != null && image.AnnotationBytes.Length > 0;
                    
                    // Annotated bytes are written only when the photo has any and
                    // ExportWithAnnotations is on; otherwise the plain image bytes are written.
                    byte[] imageToWrite = (isAnnotatable && ExportWithAnnotations == true) ? image.AnnotationBytes : image.ImageBytes;

                    if (imageToWrite != null)
                    {
                        stream.Write(imageToWrite, 0, imageToWrite.Length);
                    }

                    stream.Close();
                }
            });
        }

        public event Action<string, Action<Stream>> ShowSaveFileDialog;
        
        public event Func<WindowInfo> GetWindowInfo;

        /// <summary>
        /// Index saved before enlarging and restored on return to normal view, so navigating while
        /// enlarged does not move the normal-view selection.
        /// </summary>
        private int _saveSelectedImage;
        
        private void EnlargeView()
        {
            if (!IsEnlarged)
            {
                _saveSelectedImage = SelectedImageIndex;
            }

            IsEnlarged = !IsEnlarged;
            EnlargeButton.ButtonName = IsEnlarged ? CoreRS.NORMAL_VIEW : CoreRS.ENLARGE_VIEW;

            if (!IsEnlarged)
            {
                SelectedImageIndex = _saveSelectedImage;
            }
        }

        private void AnnotateImage()
        {
            // Only the first selected photo is annotated; the button is enabled for single
            // selections only. A photo whose image bytes are not loaded is skipped.
            PhotoObject photoObject = _model.SelectedImages.First();

            if (photoObject.ImageBytes != null && photoObject.ImageBytes.Length > 0)
            {
                SysAction.RunAction(EditAnnotations, photoObject);
            }
        }

        /// <summary>
        /// Work list for Rotate, a snapshot of the selection taken when a rotate button is pressed.
        /// </summary>
        private Queue<PhotoObject> _photoObjectsToRotate;
        private int _rotationAngle;
        /// <summary>
        /// When only one photo is rotated, the pane is refreshed once the queue is empty.
        /// </summary>
        private bool _onlyRotatedOne;

        /// <summary>
        /// Takes a snapshot of the selection and starts per-frame rotation. A second press before
        /// the first finishes replaces the queue, so photos not yet rotated from the first press
        /// are dropped. Other angles throw ArgumentException.
        /// </summary>
        private void PrepareToRotate(int angle)
        {
            if (angle != 90 && angle != -90)
            {
                throw new ArgumentException("The function PrepareToRotate only takes angles of 90 or -90");
            }

            _photoObjectsToRotate = new Queue<PhotoObject>(_model.SelectedImages);
            _onlyRotatedOne = _photoObjectsToRotate.Count == 1;
            _rotationAngle = angle;
            // Unhooking before hooking keeps exactly one Rotate subscription however often a
            // button is pressed.
            CompositionTarget.Rendering -= Rotate;
            CompositionTarget.Rendering += Rotate;
            // Ok stays disabled until the queue is drained, so the dialog cannot be saved with
            // half-rotated photos.
            OkButton.IsEnabled = false;
        }

        public event EventHandler<ImageRotatedEventArgs> ImageRotated;

        /// <summary>
        /// Rotates one photo per rendering frame: image bytes, annotation bytes if present,
        /// annotation-layer angle and the photo's Rotation. Once the queue is empty, the handler
        /// unhooks, Ok is enabled again, HasChanged is set and a collection is requested.
        /// </summary>
        private void Rotate(object sender, EventArgs e)
        {
            if (_photoObjectsToRotate.Count == 0)
            {
                CompositionTarget.Rendering -= Rotate;
                _photoObjectsToRotate = null;
                OkButton.IsEnabled = true;

                if (_onlyRotatedOne)
                {
                    UpdateSelectedPhoto();
                }
                
                _model.HasChanged = true;
                ApplicationData.Collect = true;
                return;
            }

            var photoObject = _photoObjectsToRotate.Dequeue();
            // RotateImage must be handled, because SysFunc.RunFunc supplies the image bytes that
            // are stored back.
            photoObject.ImageBytes = SysFunc.RunFunc(RotateImage, photoObject.ImageBytes, _rotationAngle);
            if (photoObject.AnnotationBytes != null)
            {
                photoObject.AnnotationBytes = SysFunc.RunFunc(RotateImage, photoObject.AnnotationBytes, _rotationAngle);
            }

            AnnotationLayer annotationLayer = photoObject.AnnotationLayer;
            if (annotationLayer != null)
            {
                ICollection<Annotation> annotationCollection = annotationLayer.AnnotationCollection;
                if (annotationCollection != null)
                {
                    if (annotationCollection.Count > 0)
                    {
                        // The layer angle builds up only when there are annotations; an empty
                        // collection resets it to 0. For example, 90 followed by 90 gives 180.
                        annotationLayer.AngleOfRotation = annotationLayer.AngleOfRotation + _rotationAngle;
                    }
                    else
                    {
                        annotationLayer.AngleOfRotation = 0;
                    }
                }
            }

            // Rotation adds up with no wrap at 360; for example, four clockwise presses give 360.
            photoObject.Rotation += _rotationAngle;

            if (ImageRotated != null)
            {
                ImageRotated(this, new ImageRotatedEventArgs(photoObject));
            }
        }

        /// <summary>
        /// Decides whether a newly added photo joins FilteredImages without rebuilding the whole
        /// list. Under the all-images option it is added when the folder filter is "*" or matches
        /// its FilterID. Otherwise it is added when its folder matches, then taken out again if it
        /// is aerial under the estimate-images option.
        /// </summary>
        private void ApplyImageFilter(PhotoObject photoObject)
        {
            if (photoObject == null)
            {
                return;
            }

            if (FilterByOptions[FilterBy] == RS.GLOBAL_ALL_IMAGES)
            {
                if (FilterByID == "*" || photoObject.FilterID == FilterByID)
                {
                    FilteredImages.Add(photoObject);
                    OnChange(PROPERTY_FILTERED_IMAGES);
                    return;
                }
            }

            // Under the estimate-images option, aerial photos are excluded. Under any other
            // option, which names a taker, photos taken by someone else are excluded.
            bool isActive = FilterByOptions[FilterBy] == RS.GLOBAL_ESTIMATE_IMAGES
                ? photoObject.IsAerial
                : photoObject.TakenBy != FilterByOptions[FilterBy];

            if (photoObject.FilterID == FilterByID)
            {
                FilteredImages.Add(photoObject);
                OnChange(PROPERTY_FILTERED_IMAGES);
            }

            if (isActive && FilterByOptions[FilterBy] == RS.GLOBAL_ESTIMATE_IMAGES &&
                photoObject.IsAerial)
            {
                FilteredImages.Remove(photoObject);
                OnChange(PROPERTY_FILTERED_IMAGES);
            }
            return;
        }

        /// <summary>
        /// Rebuilds FilteredImages from all images, then removes what fails the filters. The
        /// estimate-images option removes aerial photos, and a taker option removes photos by other
        /// takers. A specific folder removes photos in other folders. For example, with four
        /// images, one of them in "G2", and the all-images option, filtering on "G2" removes three.
        /// </summary>
        private void ApplyImageFilter()
        {
            IEnumerable<PhotoObject> aerialImages = new List<PhotoObject>();
            IEnumerable<PhotoObject> filteredImages;

            FilteredImages = new ObservableCollection<PhotoObject>(_model.Images);

            // && binds tighter than ||, so this returns early when FilterBy is negative, or when
            // the all-images option is combined with a null folder filter.
            if (FilterBy < 0 || FilterByOptions[FilterBy] == RS.GLOBAL_ALL_IMAGES && 
                FilterByID == null)
            {
                return;
            }

            if (FilterByOptions[FilterBy] == RS.GLOBAL_ESTIMATE_IMAGES)
            {
                aerialImages = Images.Where(i => i != null && i.IsAerial);
            }
            else if (FilterByOptions[FilterBy] != RS.GLOBAL_ALL_IMAGES)
            {
                aerialImages = Images.Where(i => i != null && i.TakenBy != FilterByOptions[FilterBy]);
            }
            
            if (FilterByID != null && FilterByID != "*")
            {
                string filterByFolder = _model.FilterByID;
                filteredImages = new List<PhotoObject>();
                filteredImages = Images.Where(i => i != null && i.FilterID != filterByFolder);
                
                if (filteredImages.Any())
                {
                    aerialImages = aerialImages.Concat(filteredImages);
                }
            }
            
            // The cast avoids a copy when nothing was assigned beyond the initial empty list; a
            // photo matched by both queries appears twice, and the second Remove does nothing.
            var imagesToRemove = aerialImages as List<PhotoObject> ?? aerialImages.ToList();
            if (!imagesToRemove.Any())
            {
                return;
            }

            foreach (PhotoObject photoObject in imagesToRemove)
            {
                FilteredImages.Remove(photoObject);
            }

            // Announced only when something was removed. The setter earlier in this method has
            // already announced the replaced collection.
            OnChange(PROPERTY_FILTERED_IMAGES);
        }

        /// <summary>
        /// Refreshes the detail fields and, for exactly one selected photo, picks the bytes for the
        /// pane. If the bytes are not loaded yet but the image document has a file, the photo's
        /// PropertyChanged is subscribed to once so the bytes are shown when they arrive.
        /// </summary>
        private void UpdateSelectedPhoto()
        {
            //  Setup the image viewer.
            LoadSelectedImageData();

            if (SingleImage && _model.SelectedImages.Count > 0)
            {
                PhotoObject photoObject = _model.SelectedImages.First();
                if (ShowAnnotations)
                {
                    SingleImageData = photoObject.AnnotationBytes;
                    if (SingleImageData == null)
                    {
                        // DocImageIndex must be a valid index into EstData.Images.
                        var doc = _model.EstData.Images[photoObject.DocImageIndex];
                        if (doc != null)
                        {
                            string file = doc.GetAnnotationImageFile(false);

                            if (!string.IsNullOrEmpty(file))
                            {
                                var photoObjByteArr = photoObject.AnnotationBytes;

                                if (photoObjByteArr == null)
                                {
                                    photoObject.PropertyChanged += AnnotationBytesPropertyChanged;
                                }
                                else
                                {
                                    SingleImageData = photoObjByteArr;
                                }
                            }
                        }
                    }

                    // With annotations shown, NoAnnotations ends up true whenever no annotation
                    // bytes were available right away, including while the handler waits for them.
                    NoAnnotations = SingleImageData == null;
                }
                else
                {

                    NoAnnotations = false;
                    SingleImageData = photoObject.ImageBytes;
                    if (SingleImageData == null)
                    {
                        var doc = _model.EstData.Images[photoObject.DocImageIndex];

                        if (doc != null)
                        {
                            string file = doc.GetImageFile(false);

                            if (!string.IsNullOrEmpty(file))
                            {
                                var photoObjByteArr = photoObject.ImageBytes;

                                if (photoObjByteArr == null)
                                {
                                    photoObject.PropertyChanged += ImageBytesPropertyChanged;
                                }
                                else
                                {
                                    SingleImageData = photoObjByteArr;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unhooks on the first change notification of any property and shows whatever ImageBytes
        /// holds at that moment.
        /// </summary>
        private void ImageBytesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var photoObject = (PhotoObject)sender;
            photoObject.PropertyChanged -= ImageBytesPropertyChanged;
            SingleImageData = photoObject.ImageBytes;
        }

        private void AnnotationBytesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var photoObject = (PhotoObject)sender;
            photoObject.PropertyChanged -= AnnotationBytesPropertyChanged;
            SingleImageData = photoObject.AnnotationBytes;
        }

        /// <summary>
        /// Compares each selected photo with the first. A field shows a value only when all
        /// selected photos share it, and otherwise shows the "various values" state. Aerial photos
        /// lock the date, and an aerial photo without a provider locks TakenBy. Any photo that must
        /// be excluded from reports locks that flag.
        /// </summary>
        private void LoadSelectedImageData()
        {
            _isLoadingData = true;

            if (_model.SelectedImages.Count > 0)
            {
                bool isTakenBySame = true;
                bool isDateTakenSame = true;
                bool canTakenByChange = true;
                bool canDateTakenChange = true;
                bool isExcludeFromReportsSame = true;
                bool canExcludeFromReportsChange = true;
                bool isDescriptionSame = true;

                PhotoObject firstSelected = _model.SelectedImages[0];
                // The first photo's own report-exclusion rule is checked here; the loop checks the
                // rest.
                canExcludeFromReportsChange = !firstSelected.MustExcludeFromReport();

                if (firstSelected.IsAerial)
                {
                    canDateTakenChange = false;

                    if (firstSelected.ProviderID.Length == 0)
                    {
                        canTakenByChange = false;
                    }
                }

                // Starts at 1 because every other photo is compared with the first.
                for (int i = 1; i < _model.SelectedImages.Count; ++i)
                {
                    PhotoObject photoObjectOfInterest = _model.SelectedImages[i];

                    if (photoObjectOfInterest.IsAerial)
                    {
                        canDateTakenChange = false;

                        if (firstSelected.ProviderID.Length == 0)
                        {
                            canTakenByChange = false;
                        }
                    }

                    if (firstSelected.TakenBy != photoObjectOfInterest.TakenBy)
                    {
                        isTakenBySame = false;
                    }

                    if (!AreDatesTheSame(firstSelected.Date, photoObjectOfInterest.Date))
                    {
                        isDateTakenSame = false;
                    }

                    if (firstSelected.ExcludeFromReports != photoObjectOfInterest.ExcludeFromReports)
                    {
                        isExcludeFromReportsSame = false;
                    }

                    if (firstSelected.Description != photoObjectOfInterest.Description)
                    {
                        isDescriptionSame = false;
                    }

                    if (photoObjectOfInterest.MustExcludeFromReport())
                    {
                        canExcludeFromReportsChange = false;
                    }
                }

                // A name can be edited only for a single selection, since a name written to
                // several photos would give them all the same title.
                IsImageNameEnabled = SingleImage && canTakenByChange != false && !IsReadOnly;
                IsTakenByVisible = isTakenBySame;
                // TakenBy enablement comes from canTakenByChange, and DateTaken enablement below
                // comes from canDateTakenChange.
                IsTakenByEnabled = canTakenByChange && !IsReadOnly;
                IsDateTakenVisible = isDateTakenSame;
                IsDateTakenEnabled = canDateTakenChange && !IsReadOnly;
                IsExcludeFromReportsVisible = isExcludeFromReportsSame;
                // Report exclusion ignores read-only here, unlike the other fields.
                IsExcludeFromReportsEnabled = canExcludeFromReportsChange;
                IsDescriptionVisible = isDescriptionSame;
                IsDescriptionEnabled = isDescriptionSame && !IsReadOnly;
                // These setters would write their values back to every selected photo, but
                // _isLoadingData makes RunActionForSelectedImages return without doing so.
                ImageName = SingleImage ? firstSelected.Title : null;
                TakenBy = isTakenBySame ? firstSelected.TakenBy : null;
                DateTaken = isDateTakenSame ? firstSelected.Date : null;
                // Checked only when every selected photo agrees and the first one is excluded.
                ExcludeFromReports = isExcludeFromReportsSame && firstSelected.ExcludeFromReports;
                Description = isDescriptionSame ? firstSelected.Description : null;
            }
            else
            {
                // With nothing selected, every field is shown empty and disabled.
                IsImageNameEnabled = false;
                IsTakenByVisible = true;
                IsTakenByEnabled = false;
                IsDateTakenVisible = true;
                IsDateTakenEnabled = false;
                IsExcludeFromReportsVisible = true;
                IsExcludeFromReportsEnabled = false;
                IsDescriptionVisible = true;
                IsDescriptionEnabled = false;
                ImageName = null;
                TakenBy = null;
                DateTaken = null;
                ExcludeFromReports = false;
                Description = null;
            }

            // The flag is cleared through BeginInvoke rather than here. It stays set until the
            // dispatcher reaches this action, after any work already queued, so writes that arrive
            // in that time still count as loading.
            _dispatcher.BeginInvoke(new Action(() => { _isLoadingData = false; }));
        }

        /// <summary>
        /// Two nulls count as equal, and a null against a date does not. Otherwise only the date
        /// parts are compared, so two times on the same day are equal.
        /// </summary>
        private bool AreDatesTheSame(XWDateTime date1, XWDateTime date2)
        {
            if (date1 == null)
            {
                return date2 == null;
            }

            if (date2 == null)
            {
                return false;
            }

            return date1.Date == date2.Date;
        }

        /// <summary>
        /// Each Update method returns when its field is disabled. Null becomes an empty value (for
        /// dates, new XWDateTime(true)) before it is written to every selected photo.
        /// </summary>
        private void UpdateImageNameForSelectedImages([CanBeNull]string value)
        {
            if (!IsImageNameEnabled)
            {
                return;
            }

            value = value ?? String.Empty;
            RunActionForSelectedImages(x => x.Title = value);
        }

        private void UpdateTakenByForSelectedImages([CanBeNull]string value)
        {
            if (!IsTakenByEnabled)
            {
                return;
            }

            value = value ?? String.Empty;
            RunActionForSelectedImages(x => x.TakenBy = value);
        }

        private void UpdateDateTakenForSelectedImages([CanBeNull]XWDateTime value)
        {
            if (!IsDateTakenEnabled)
            {
                return;
            }

            value = value ?? new XWDateTime(true);
            RunActionForSelectedImages(x => x.Date = value);
        }

        private void UpdateExcludeFromReportsForSelectedImages(bool value)
        {
            if (!IsExcludeFromReportsEnabled)
            {
                return;
            }

            RunActionForSelectedImages(x => x.ExcludeFromReports = value);
        }

        private void UpdateDescriptionForSelectedImages([CanBeNull]string value)
        {
            if (!IsDescriptionEnabled)
            {
                return;
            }

            value = value ?? String.Empty;
            RunActionForSelectedImages(x => x.Description = value);
        }

        /// <summary>
        /// Does nothing while the fields are being refilled. Otherwise HasChanged is set before the
        /// action runs on each selected photo, even when the selection is empty.
        /// </summary>
        private void RunActionForSelectedImages([NotNull] Action<PhotoObject> action)
        {
            if (_isLoadingData)
            {
                return;
            }

            _model.HasChanged = true;

            foreach (PhotoObject photoObject in _model.SelectedImages)
            {
                SysAction.RunAction(action, photoObject);
            }
        }

        /// <summary>
        /// Ok is enabled first and disabled only while the date is in the future. The warning is
        /// skipped when every window is being closed. With a reset date, that date is stored and Ok
        /// is enabled again. With null, as from OkClicked, Ok stays disabled.
        /// </summary>
        private void OnHandleInvalidDate([CanBeNull] XWDateTime dateToResetTo)
        {
            OkButton.IsEnabled = true;

            if (IsDateGreaterThanToday())
            {
                OkButton.IsEnabled = false;
                if (!GlobalWindowManager.CloseAllWindowsOverride)
                {
                    SendWarning(CoreRS.THE_DATEDESC_MESSAGE(RS.DATE_TAKEN, CoreRS.IS_IN_THE_FUTURE));
                }
                
                if (dateToResetTo != null)
                {
                    _model.DateTaken = dateToResetTo;
                    OnChange(() => DateTaken);
                    OkButton.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Compares the current time with the midnight of the date taken. Today's date gives false,
        /// because the current time is past its midnight; tomorrow's date gives true. A null date
        /// gives false.
        /// </summary>
        private bool IsDateGreaterThanToday()
        {
            if (DateTaken == null)
            {
                return false;
            }
            return DateTime.Now >= DateTaken.Date ? false : true;
        }

        /// <summary>
        /// Replaces a field's "various values" state with an empty, editable value and writes it to
        /// all selected photos. The explicit Update call is needed because the setter ran while the
        /// field could still be disabled, so its own update returned early. Unknown parameters are
        /// ignored.
        /// </summary>
        private void OnVariousValuesCommandExecuted([CanBeNull] string parameter)
        {
            switch (parameter)
            {
                case "TakenBy":
                    TakenBy = null;
                    IsTakenByVisible = true;
                    IsTakenByEnabled = true;
                    UpdateTakenByForSelectedImages(TakenBy);
                    break;

                case "DateTaken":
                    DateTaken = new XWDateTime(true);
                    IsDateTakenVisible = true;
                    IsDateTakenEnabled = true;
                    UpdateDateTakenForSelectedImages(DateTaken);
                    break;

                case "ExcludeFromReports":
                    ExcludeFromReports = false;
                    IsExcludeFromReportsVisible = true;
                    IsExcludeFromReportsEnabled = true;
                    UpdateExcludeFromReportsForSelectedImages(ExcludeFromReports);
                    break;

                case "Description":
                    Description = null;
                    IsDescriptionVisible = true;
                    IsDescriptionEnabled = true;
                    UpdateDescriptionForSelectedImages(Description);
                    break;
            }
        }

        /// <summary>
        /// Sets the next photo ID once, from the highest existing ID plus one; for example, IDs 3
        /// and 7 give 8. Later calls leave it alone once it is non-zero.
        /// </summary>
        public override void Initialized()
        {
            lock(Sync)
            {
                if(_nextId == 0 && Images.Count > 0)
                {
                    _nextId = Images.Max(po => po.ID) + 1;
                }
            }
        }

        /// <summary>
        /// Clears each photo's filter callback, stops per-frame file loading and empties the
        /// pending queue before the base cleanup.
        /// </summary>
        public override void CleanUpMemory()
        {
            foreach (PhotoObject photoObject in Images)
            {
                photoObject.FilterChanged = null;
            }
            CompositionTarget.Rendering -= ProcessImage;

            if (_imagesToProcess != null)
            {
                _imagesToProcess.Clear();
            }

            base.CleanUpMemory();
        }

        /// <summary>
        /// The argument is true when loading has finished and false when it starts; see
        /// RunImagesLoading.
        /// </summary>
        public delegate void ImagesLoadingDelegate(bool finished);

        public ImagesLoadingDelegate ImagesLoading;

        public Action<PhotoObject> ImageAdded;
        public event Action<IPhotoObject> EditAnnotations;

        /// <summary>
        /// Moves a photo before or after the hovered one, then refilters. The insert index is taken
        /// after removal. For example, in [A, B, C], dropping A after C gives [B, C] and index 1 +
        /// 1 = 2, so the result is [B, C, A].
        /// </summary>
        public void HandleDroppedItem([NotNull] PhotoObject itemToInsert, PhotoObject itemHovered, bool insertAfter)
        {
            if (itemToInsert == itemHovered)
            {
                return;
            }

            Images.Remove(itemToInsert);

            int index = insertAfter == true ? Images.IndexOf(itemHovered) + 1 : Images.IndexOf(itemHovered);
            Images.Insert(index, itemToInsert);
            ApplyImageFilter();
        }

        /// <summary>
        /// Dropping onto a folder only reassigns FilterID; a null folder leaves the photo where it
        /// is. The filtered view is rebuilt either way.
        /// </summary>
        public void HandleDroppedItem([NotNull] PhotoObject itemToInsert, Folder itemHovered)
        {
            if (itemHovered != null)
            {
                itemToInsert.FilterID = itemHovered.ID;
            }

            ApplyImageFilter();
        }

        /// <summary>
        /// Warning text for an invalid multi-image load, raised by the view.
        /// </summary>
        public void ShowInvalidLoadError()
        {
            SendWarning(CoreRS.SUITE_UI_DEVICE_MULT_IMAGES_ERR);
        }

        /// <summary>
        /// Asks for confirmation, worded for one or several items. After a yes, it notifies
        /// SelectedItemsDeleted, has the model delete the photos, decrements their folder counts,
        /// takes them out of the filtered view and clamps the selected index.
        /// </summary>
        public void RemoveImages()
        {
            if (IsReadOnly)
            {
                return;
            }

            string questionToAsk = CoreRS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM;

            if (_model.SelectedImages.Count > 1)
            {
                questionToAsk = CoreRS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS;
            }

            AskYesNoQuestion(questionToAsk, answer =>
            {
                if (!answer)
                {
                    return;
                }

                int selectedIndex = SelectedImageIndex;
                
                if (SelectedItemsDeleted != null)
                {
                    SelectedItemsDeleted(_model.SelectedImages);
                }
                _model.DeleteSelectedImages();

                // ToList copies the selection, so the loop does not depend on later changes to the
                // model's list. Each photo's FilterID must be in FolderDictionary.
                foreach (PhotoObject photoObject in _model.SelectedImages.ToList())
                {
                    if (!string.IsNullOrEmpty(photoObject.FilterID))
                    {
                        Folder folder = FolderDictionary[photoObject.FilterID];
                        folder.Count--;
                    }
                    else
                    {
                        Folder folder = FolderDictionary[DEFAULT_FOLDER_ID];
                        folder.Count--;
                    }

                    FilteredImages.Remove(photoObject);
                    photoObject.FilterChanged = null;
                }

                OnChange(() => FilteredImages);

                // The index is clamped to the new end. For example, index 5 with TotalItemCount
                // now 4 becomes 3.
                if (selectedIndex >= TotalItemCount)
                {
                    selectedIndex = TotalItemCount - 1;
                }

                // Leaves enlarged view when nothing is left to show.
                if (TotalItemCount == 0 && IsEnlarged)
                {
                    IsEnlarged = false;
                }

                SelectedImageIndex = selectedIndex;
                OnChange(PROPERTY_FILTERED_IMAGES);
            });            
        }

        /// <summary>
        /// The flag is combined rather than overwritten, so an annotation session without changes
        /// keeps HasChanged as it was.
        /// </summary>
        public void ImageAnnotated(bool annotationsChanged)
        {
            _model.HasChanged = _model.HasChanged || annotationsChanged;

            // The pane is refreshed only when the annotations changed and are currently shown.
            if (annotationsChanged && ShowAnnotations)
            {
                UpdateSelectedPhoto();
            }
        }

        /// <summary>
        /// Accepts only the ".jpg" extension, compared case-insensitively in the current culture,
        /// so "Photo.JPG" passes and ".jpeg" does not.
        /// </summary>
        public static bool ValidFile([NotNull] FileInfo file)
        {
            return string.Compare(file.Extension, ".jpg", StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        /// <summary>
        /// Drops the time part and maps null to null, so values can be compared by date alone.
        /// </summary>
        [CanBeNull]
        public static DateTime? GetNullableDateOnly([CanBeNull] XWDateTime dateWithTime)
        {
            return dateWithTime == null ? (DateTime?)null : dateWithTime.Date;
        }

        /// <summary>
        /// Adds the photo to the folder currently filtered on; "*" becomes the default folder.
        /// </summary>
        protected void AddImage([NotNull] string fileName, [NotNull] Stream stream, bool fromFile)
        {
            PhotoObject addedPhoto;
            AddImage(fileName, stream, fromFile, FilterByID, out addedPhoto);
        }

        /// <summary>
        /// Validates the arguments, builds a photo with the next ID and counts it in its folder. It
        /// then decodes the stream and hands the photo to the model. If decoding fails, addedPhoto
        /// stays null, but the folder count has already been raised.
        /// </summary>
        protected void AddImage([NotNull] string fileName, [NotNull] Stream stream, bool fromFile, string filterID, out PhotoObject addedPhoto)
        {
            addedPhoto = null;

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException(@"fileName cannot be null or empty", "fileName");
            }

            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            string photoObjectName = Path.GetFileNameWithoutExtension(fileName);

            // Titles are cut to 20 characters; for example, "KitchenCeilingDamage_North" (26
            // characters) becomes "KitchenCeilingDamage".
            if (photoObjectName.Length > 20)
            {
                photoObjectName = photoObjectName.Substring(0, 20);
            }

            uint photoObjectID;

            // The lock makes reading and incrementing _nextId one step, so two adds cannot get the
            // same ID.
            lock(Sync)
            {
                photoObjectID = _nextId++;
            }

            var photoObject = new PhotoObject(photoObjectName, string.Empty, DefaultTakenBy,
                (XWDateTime)null, photoObjectID, 0
                ) {
                    FileName = fileName, 
                    FilterID = (filterID == null || filterID == "*") ? string.Empty : filterID
                };

            // A null or "*" filter gives an empty FilterID and so the default folder; any other
            // filterID must already be a key in FolderDictionary.
            string folderID = photoObject.FilterID == string.Empty ? DEFAULT_FOLDER_ID : filterID;
            Folder folder = FolderDictionary[folderID];
            folder.Count++;

            string error;
            bool success = photoObject.Initialize(stream, out error);
            if (!success)
            {
                return;
            }

            // A decoded photo with no image bytes is still added, but the error flag is raised for
            // the view.
            if (photoObject.ImageBytes.Length == 0)
            {
                ShowErrorAddingImages = true;
            }

            photoObject.IsLoadFromFile = fromFile;
            // The filter callback is attached only after the folder is set, so the assignment
            // above does not move the count a second time.
            photoObject.FilterChanged = ImageFilterIdChanged;
            addedPhoto = _model.AddImage(photoObject);

            // Adding images may change the filter options, so the visibility of the filter is
            // announced again.
            OnChange(() => IsFilterByVisible);
        }
    }
}
