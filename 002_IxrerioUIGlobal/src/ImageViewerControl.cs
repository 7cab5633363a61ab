/*
 * A WinForms control that lists photo thumbnails on the left, shows the selected photo zoomed on
 * the right, and lets the user edit its name, taker, date, description and report exclusion.
 * Photos arrive from JPEG files, from a TWAIN scanner, or from the hosting ImageViewer through
 * LoadImageFromDoc. Each photo is a PhotoObject kept on its ListViewItem's Tag, with its thumbnail
 * at the item's ImageIndex in _iconImageList. Every item is also held in _allPhotoListItems, so
 * the group filter can empty and refill the ListView without losing items. Document reads and
 * writes go through protected virtual methods that forward to the direct parent only when it is an
 * ImageViewer, and edits raise HasChanged so that OK saves everything. The _suspendChanging,
 * _updatingDate and _deleting flags mute change tracking and selection handling while the code
 * changes controls itself.
 */
namespace Ixrerio.UI.Global
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
    using Core.UI;
    using Core.UI.Extended;
    using Core.Data;
    using Core.Sys;
    using Core.Sys.Drawing;
	using Ixrerio.Busi;
    using Ixrerio.Data.Res;
    using Ixrerio.UI.Low;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Global.ViewModel;
    using Ixrerio.MP.Global.Presenter;
    using Ixrerio.MP.Global.Model;
    using System.Windows.Media.Imaging;
    using System.Windows.Interop;

	public partial class ImageViewerControl : UserControl
	{
        /// <summary>
        /// Raised from the aerial images button click, passing the button as sender; the control
        /// downloads nothing itself.
        /// </summary>
        public event EventHandler AerialDownloadClicked;
        /// <summary>
        /// FullView and NormalView are raised after the enlarged or normal layout has been applied
        /// and before the control is shown again.
        /// </summary>
        public event EventHandler FullView;
        public event EventHandler NormalView;
        /// <summary>
        /// Attempt limit used twice: per file in LoadImages and per PhotoObject initialization in
        /// AddImage, with a forced garbage collection between failed attempts.
        /// </summary>
        private const int MAX_LOAD_TRIES = 3;

        /// <summary>
        /// Gates date validation in SaveDate and in the date box's Validating handler; exposed
        /// through DoValidation.
        /// </summary>
        protected bool _doValidation = true;
        protected Core.Sys.XWDateTime _defaultDate = new Core.Sys.XWDateTime();
        /// <summary>
        /// When false, DisplayImageInfo leaves the date box untouched; the Validating handler
        /// clears it only while it reselects an item after a bad date.
        /// </summary>
        private bool _updateDateTimeBox = true;
        /// <summary>
        /// Folder last chosen for export during this control's lifetime; an empty string leaves the
        /// folder dialog at its own default start.
        /// </summary>
        private string _lastSelectedExportPath = "";
        private bool _showAnnotations = true;

        /// <summary>
        /// Pen, fill and font settings handed to the annotation editor and copied back from it on
        /// accept, so the next annotation session starts with the last used tools.
        /// </summary>
        private AnnotationParams _annotationParams = new AnnotationParams();

        private IXm8State _xm8State;
        /// <summary>
        /// False after the description editor reports a text change, true once the text is saved to
        /// a photo or reloaded from one; SelectNextOrPrevious saves pending text while it is false.
        /// </summary>
        private bool _noteSaved;
        /// <summary>
        /// Cleared only by DisableAnnotationAndExport; while false, ExportAvailable returns false,
        /// so ToggleButtons cannot re-enable Export.
        /// </summary>
        private bool _canExport = true;

        /// <summary>
        /// Photo shown in the preview and target of annotation edits; set by DisplayImageInfo and
        /// reset to null when the list becomes empty.
        /// </summary>
        private PhotoObject _curPhotoObject;
        /// <summary>
        /// Re-entry guard for UpdateImage.
        /// </summary>
        private bool _displayingImage;
        /// <summary>
        /// Form accept button held aside while the description editor has focus, restored when the
        /// editor loses it.
        /// </summary>
        private Button _parentAcceptButton;
        /// <summary>
        /// While true, the HasChanged setter ignores writes and the selection-changed handler
        /// returns early.
        /// </summary>
        private bool _suspendChanging;
        private System.ComponentModel.IContainer components;
        protected PictureBox _imageView;
        protected Label _descriptionLabel;
        protected TextBox _imageTypeEdit;
        protected Label _imageTypeLabel;
        protected Label _dateTakenLabel;
        protected Button _loadImagesButton;
        protected Button _removeButton;
        protected Button _nextButton;
        protected Button _previousButton;
        /// <summary>
        /// ListView row of the last single selection; -1 makes SaveDate return without writing.
        /// </summary>
        protected int _itemIndex;
        /// <summary>
        /// Icon list index of the item at _itemIndex, refreshed wherever _itemIndex is set.
        /// </summary>
        protected int _imageIndex;
        protected int _newIndex;
        /// <summary>
        /// Backing field for HasChanged.
        /// </summary>
        protected bool _hasChanged;
        protected OpenFileDialog _imageOpenDialog;
        protected ImageList _iconImageList;
        protected ListView _photoList;
        /// <summary>
        /// Full set of items per group, independent of the current filter; the ListView holds only
        /// the filtered subset.
        /// </summary>
        private PhotoListItemsCache _allPhotoListItems;
        /// <summary>
        /// Set while the code changes the selection itself, so SaveDate writes nothing and date
        /// validation cancels instead of prompting.
        /// </summary>
        private bool _updatingDate;
        /// <summary>
        /// Last number parsed from a document title of the form Photo followed by digits in
        /// LoadImageFromDoc.
        /// </summary>
        private int _idx;
        /// <summary>
        /// While true, the selection-changed handler skips its work; set during removal and
        /// rotation, which change selection and icons in bulk.
        /// </summary>
        private bool _deleting;
        /// <summary>
        /// These two flags record, on Leave, whether focus moved to the Previous or Next button, so
        /// SelectNextOrPrevious can put focus back into the same field for the new image.
        /// </summary>
        private bool _focusDescriptionEdit;
        private bool _focusImageTypeEdit;
        /// <summary>
        /// Picture panel bounds before the enlarged view; only Left and Top are restored, the size
        /// is recomputed.
        /// </summary>
        private Rectangle _prevImageRect;
        /// <summary>
        /// Fallback date for new images that carry no date of their own, used before the
        /// XWDateTime(true) fallback.
        /// </summary>
        private Core.Sys.XWDateTime _dateInspected;
        private ThemableButton _rotateCWBtn;
        private ThemableButton _rotateCCWBtn;
        private ThemableButton _annotationsBtn;
        private ToolTip _toolTip;
        protected DropDownDateEditor _dateTaken;
        protected Button _btnExport;
        protected Button _btnFullView;
        private ContextMenu _mnuThumb;
        /// <summary>
        /// Graphics of the thumbnail list, created once in Init for measuring label text in
        /// MouseMove and released in Dispose.
        /// </summary>
        private Graphics _photoListGraphics;
        /// <summary>
        /// True while the enlarged view is active.
        /// </summary>
        private bool _isFull;
        private RtfEditorCtrl _descriptionEdit;
        protected ImageList _buttonImageList;
        protected Label _lblTakenBy;
        protected TextBox _txtTakenBy;
        private CheckBox _cbExportAnnotations;
        private CheckBox _cbExclude;
        private Label _lblMultipleSelected;
        private LinkLabel _takenByLink;
        private LinkLabel _cbExcludeLink;
        private LinkLabel _dateTakenLink;
        private LinkLabel _descriptionEditLink;
        private Label _cbExcludeLabel;
        private Button _acquireButton;
        /// <summary>
        /// TakenBy given to every image added from a file or a scanner.
        /// </summary>
        private string _defaultTakenBy;
        /// <summary>
        /// Null when TWAIN setup throws; SetupAcquireButton then hides Acquire and
        /// _acquireButton_Click is unreachable.
        /// </summary>
        private Twain.TwainScan _twain;
        private Panel _picturePanel;
        private ToolTip _toolTipImgEdit;
        protected Button _aerialDownloadButton;
        protected CheckBox _showAnnotationsChk;
        private ComboBox _filterByCbx;
        private Label _filterLbl;
        /// <summary>
        /// Set by the first Acquire click; from then on WndProc also passes every window message to
        /// TWAIN, and nothing in this class resets it.
        /// </summary>
        private bool _twainMessages;
        private bool _allowAerialDownload;
        /// <summary>
        /// Drop marker last drawn by DrawLine, together with _curTargetPosition, so it can be
        /// erased and an unchanged marker is not redrawn.
        /// </summary>
        private ListViewItem _curTargetNode;
        /// <summary>
        /// 200 ms timer that scrolls the list one line while a drag hovers near its top or bottom
        /// edge; each tick disables it.
        /// </summary>
        private System.Windows.Forms.Timer _scrollTimer;
        private Position _curTargetPosition;
        /// <summary>
        /// Scroll message wParam: 0 scrolls up a line, 1 scrolls down a line.
        /// </summary>
        private int _scrollDirection;
        /// <summary>
        /// Backing field for HideEditOptions.
        /// </summary>
        private bool _hideEditOptions;

		// DESCRIPTION:
		//	This class provides a common interface for both viewing and editing images.

        public ImageViewerControl()
        {
            // LanguageReplacer runs over the control after the designer has set the English texts;
            // the edit button tooltips then come from RS resources.
            InitializeComponent();
            LanguageReplacer.Replace(this);
            _toolTipImgEdit.SetToolTip(_annotationsBtn, RS.ANNOTATE_IMAGE);
            _toolTipImgEdit.SetToolTip(_rotateCWBtn, RS.ROTATE_IMAGE_CW);
            _toolTipImgEdit.SetToolTip(_rotateCCWBtn, RS.ROTATE_IMAGE_CCW);
        }

        /// <summary>
        /// Must run once after the control is parented: it binds state, creates the list column and
        /// cache, asks the parent to load the document's images, selects the first one, then sets
        /// up tooltips, the description editor and the scanner.
        /// </summary>
        public void Init(IXm8State xm8State, bool isDialog, int id, string defaultTakenBy, Core.Sys.XWDateTime dateInspected, bool allowAerialDownload)
        {
            _xm8State = xm8State;
            // Raised for the whole setup so that loading document photos and filling the edit
            // fields neither sets HasChanged nor runs the selection handler.
            _suspendChanging = true;
            // The single Details column spans the list's client width, so each row is one
            // thumbnail with its name.
            _photoList.Columns.Add(RS.IMAGE, _photoList.ClientRectangle.Width, HorizontalAlignment.Left);
            _allPhotoListItems = new PhotoListItemsCache();
            _dateInspected = dateInspected;
            _defaultTakenBy = defaultTakenBy;

            _itemIndex = id;
            _imageIndex = 0;
            _noteSaved = true;

            // Loads only when the parent is an ImageViewer; the parent answers by calling
            // LoadImageFromDoc once per stored image.
            PopulateControl();
            // Selects and displays the first loaded row, or just updates button states when
            // nothing was loaded.
            FinishedLoadingImagesFromDoc();

            _toolTip = new ToolTip();
            _toolTip.AutoPopDelay = 3000;
            _toolTip.InitialDelay = 500;
            _toolTip.ReshowDelay = 500;
            _toolTip.ShowAlways = true;

            // Created once and reused for every mouse move instead of creating a Graphics per
            // event.
            _photoListGraphics = _photoList.CreateGraphics();

            _descriptionEdit.Initialize(_xm8State);
            _descriptionEdit.SaveButtonVisible = false;
            _descriptionEdit.SaveExitButtonVisible = false;
            // Using TextChanged is bad for annotation notes because the gadgets will change
            // note text when they are rendered.
            _descriptionEdit.TextHasChanged += new EventHandler(_descriptionEdit_TextHasChanged);

            // The aerial button is hidden unless the caller allows aerial downloads;
            // HideEditOptions and the full view respect the same flag.
            _allowAerialDownload = allowAerialDownload;
            _aerialDownloadButton.Visible = _allowAerialDownload;

            // Any exception from scanner setup leaves _twain null, which SetupAcquireButton treats
            // as no scanner.
            try
            {
                InitTwain();
            }
            catch (Exception)
            {
                _twain = null;
            }
            SetupAcquireButton();
            // Template requests from the description editor are routed to the shared note template
            // picker.
            _descriptionEdit.LoadNoteTemplate += new RtfEditorCtrl.LoadNoteTemplateHandler(_descriptionEdit_LoadNoteTemplate);
            // From here on edits mark the control as changed.
            _suspendChanging = false;
        }

        /// <summary>
        /// Builds the application identity for a TWAIN session; the version and protocol values are
        /// passed as they stand.
        /// </summary>
        private void InitTwain()
        {
            Twain.Identity identity;
            Twain.Identity developerIdentity = new Twain.Identity();
            developerIdentity.Version.MajorNum = 1;
            developerIdentity.Version.MinorNum = 1;
            developerIdentity.Version.Language = 13;
            developerIdentity.Version.Country = 1;
            developerIdentity.Version.Info = "";

            developerIdentity.ProtocolMajor = 1;
            developerIdentity.ProtocolMinor = 9;
            developerIdentity.SupportedGroups = 3;

            developerIdentity.Manufacturer = "Fendanex";
            developerIdentity.ProductFamily = "Jalterel";
            developerIdentity.ProductName = "Jalterel 27";

            identity = developerIdentity;
            // The session is bound to this control's window handle, which is why WndProc forwards
            // messages once scanning starts.
            _twain = new Twain.TwainScan(this.Handle, identity);
            // Scanned pages arrive through ImageReady and are added as new photos.
            _twain.ImageReady += new Twain.TwainScan.ImageReadyEventHandler(_twain_ImageReady);
        }

        /// <summary>
        /// Right-aligns the bottom buttons against the description editor's right edge with 6-pixel
        /// gaps; with the editor ending at 730, Acquire (88 wide) goes to 642, Load Images (109) to
        /// 527 and Aerial (84) to 437.
        /// </summary>
        private void SetupAcquireButton()
        {
            // Acquire is hidden when there is no TWAIN session, no available device or edit
            // options are hidden; Load Images then takes the rightmost slot.
            try
            {
                // hide the acquire button when no scanner is available
                if (_twain == null || !_twain.AvailableDevice || HideEditOptions)
                {
                    _acquireButton.Hide();
                    _loadImagesButton.Left = _descriptionEdit.Right - _loadImagesButton.Width;
                    _aerialDownloadButton.Left = _loadImagesButton.Left - _aerialDownloadButton.Width - 6;
                    return;
                }

                _acquireButton.Show();
                _acquireButton.Left = _descriptionEdit.Right - _acquireButton.Width;
                _loadImagesButton.Left = _acquireButton.Left - _loadImagesButton.Width - 6;
                _aerialDownloadButton.Left = _loadImagesButton.Left - _aerialDownloadButton.Width - 6;
            }
            catch(Exception)
            {
                // Any exception while querying the device falls back to the same layout as having
                // no scanner.
                _acquireButton.Hide();
                _loadImagesButton.Left = _descriptionEdit.Right - _loadImagesButton.Width;
                _aerialDownloadButton.Left = _loadImagesButton.Left - _aerialDownloadButton.Width - 6;
            }
        }

        private void _descriptionEdit_LoadNoteTemplate(System.Windows.Forms.IWin32Window owner, Action<string> callback)
        {
            // The note template dialog gets no owner window, and the read-only state is passed so
            // it can limit edits.
            NoteTemplateSmartListView.DoLoadTemplate(null, _xm8State, IsReadOnly, callback);
        }

		/// <summary>
		/// Set by edits throughout the control and tested by OK to decide whether anything is
		/// saved.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasChanged
		{
			get	{ return _hasChanged; }
            // Writes are dropped while _suspendChanging is set, so programmatic field loads do not
            // count as edits.
            set { if (!_suspendChanging) _hasChanged = value; }
		}

		// DESCRIPTION:
		//	Call when we're destroyed.
		// RETURNS:
		//	void
		protected override void Dispose( bool disposing )
		{
            // if this is null, we've already disposed
            if(_iconImageList != null)
            {
                // release all our images
                for (int i = _iconImageList.Images.Count - 1; i >= 0; i--)
                {
                    // Walks the icons from the end so RemoveAt never shifts an index not yet
                    // visited; each icon is taken out of the list before it is disposed.
                    Image image = _iconImageList.Images[i];
                    _iconImageList.Images.RemoveAt(i);
                    image.Dispose();
                }

                // The icon list is disposed here directly, before the component container is
                // disposed further down.
                _iconImageList.Dispose();

                // The preview bitmap is created by UpdateImage and owned by this control, so it is
                // released here.
                if (_imageView != null
                    && _imageView.Image != null)
                {
                    _imageView.Image.Dispose();
                    _imageView.Image = null;
                }

                if (_photoListGraphics != null)
                {
                    _photoListGraphics.Dispose();
                }
                
                // The designer container holds the button image list, tooltip and scroll timer.
                if ( disposing 
					&& (components != null) ) 
				{
					components.Dispose();
				}

				// The file dialog is disposed after base disposal; the whole block runs only while
				// _iconImageList is non-null.
				base.Dispose( disposing );
                _imageOpenDialog.Dispose();
            }
        }

		// DESCRIPTION:
		//	Initialize components.
		// RETURNS:
		//	void
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerControl));
            this._descriptionLabel = new System.Windows.Forms.Label();
            this._imageTypeEdit = new System.Windows.Forms.TextBox();
            this._imageTypeLabel = new System.Windows.Forms.Label();
            this._dateTakenLabel = new System.Windows.Forms.Label();
            this._removeButton = new System.Windows.Forms.Button();
            this._nextButton = new System.Windows.Forms.Button();
            this._previousButton = new System.Windows.Forms.Button();
            this._loadImagesButton = new System.Windows.Forms.Button();
            this._imageOpenDialog = new System.Windows.Forms.OpenFileDialog();
            this._iconImageList = new System.Windows.Forms.ImageList(this.components);
            this._photoList = new System.Windows.Forms.ListView();
            this._mnuThumb = new System.Windows.Forms.ContextMenu();
            this._dateTaken = new Core.UI.Extended.DropDownDateEditor();
            this._btnExport = new System.Windows.Forms.Button();
            this._btnFullView = new System.Windows.Forms.Button();
            this._descriptionEdit = new Core.UI.Extended.RtfEditorCtrl();
            this._imageView = new System.Windows.Forms.PictureBox();
            this._rotateCCWBtn = new Core.UI.ThemableButton();
            this._rotateCWBtn = new Core.UI.ThemableButton();
            this._annotationsBtn = new Core.UI.ThemableButton();
            this._buttonImageList = new System.Windows.Forms.ImageList(this.components);
            this._lblTakenBy = new System.Windows.Forms.Label();
            this._txtTakenBy = new System.Windows.Forms.TextBox();
            this._cbExportAnnotations = new System.Windows.Forms.CheckBox();
            this._cbExclude = new System.Windows.Forms.CheckBox();
            this._lblMultipleSelected = new System.Windows.Forms.Label();
            this._takenByLink = new System.Windows.Forms.LinkLabel();
            this._cbExcludeLink = new System.Windows.Forms.LinkLabel();
            this._dateTakenLink = new System.Windows.Forms.LinkLabel();
            this._descriptionEditLink = new System.Windows.Forms.LinkLabel();
            this._cbExcludeLabel = new System.Windows.Forms.Label();
            this._acquireButton = new System.Windows.Forms.Button();
            this._picturePanel = new System.Windows.Forms.Panel();
            this._toolTipImgEdit = new System.Windows.Forms.ToolTip(this.components);
            this._aerialDownloadButton = new System.Windows.Forms.Button();
            this._showAnnotationsChk = new System.Windows.Forms.CheckBox();
            this._filterByCbx = new System.Windows.Forms.ComboBox();
            this._filterLbl = new System.Windows.Forms.Label();
            this._scrollTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._imageView)).BeginInit();
            this._picturePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._descriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descriptionLabel.Location = new System.Drawing.Point(215, 414);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new System.Drawing.Size(130, 18);
            this._descriptionLabel.TabIndex = 20;
            this._descriptionLabel.Text = "Description:";
            // 
            // _imageTypeEdit
            // 
            this._imageTypeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._imageTypeEdit.Location = new System.Drawing.Point(316, 358);
            this._imageTypeEdit.MaxLength = 20;
            this._imageTypeEdit.Name = "_imageTypeEdit";
            this._imageTypeEdit.Size = new System.Drawing.Size(168, 20);
            this._imageTypeEdit.TabIndex = 10;
            this._imageTypeEdit.TextChanged += new System.EventHandler(this._imageTypeEdit_TextChanged);
            this._imageTypeEdit.Leave += new System.EventHandler(this._imageTypeEdit_Leave);
            // 
            // _imageTypeLabel
            // 
            this._imageTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._imageTypeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._imageTypeLabel.Location = new System.Drawing.Point(215, 361);
            this._imageTypeLabel.Name = "_imageTypeLabel";
            this._imageTypeLabel.Size = new System.Drawing.Size(95, 19);
            this._imageTypeLabel.TabIndex = 9;
            this._imageTypeLabel.Text = "Image Name:";
            // 
            // _dateTakenLabel
            // 
            this._dateTakenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._dateTakenLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._dateTakenLabel.Location = new System.Drawing.Point(496, 361);
            this._dateTakenLabel.Name = "_dateTakenLabel";
            this._dateTakenLabel.Size = new System.Drawing.Size(131, 19);
            this._dateTakenLabel.TabIndex = 11;
            this._dateTakenLabel.Text = "Date Taken:";
            this._dateTakenLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _removeButton
            // 
            this._removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._removeButton.Enabled = false;
            this._removeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._removeButton.Location = new System.Drawing.Point(490, 329);
            this._removeButton.Name = "_removeButton";
            this._removeButton.Size = new System.Drawing.Size(78, 23);
            this._removeButton.TabIndex = 6;
            this._removeButton.Text = "&Remove";
            this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
            // 
            // _nextButton
            // 
            this._nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._nextButton.Enabled = false;
            this._nextButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._nextButton.Location = new System.Drawing.Point(655, 329);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(75, 23);
            this._nextButton.TabIndex = 8;
            this._nextButton.Text = "&Next >>";
            this._nextButton.Click += new System.EventHandler(this._nextButton_Click);
            // 
            // _previousButton
            // 
            this._previousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._previousButton.Enabled = false;
            this._previousButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._previousButton.Location = new System.Drawing.Point(574, 329);
            this._previousButton.Name = "_previousButton";
            this._previousButton.Size = new System.Drawing.Size(75, 23);
            this._previousButton.TabIndex = 7;
            this._previousButton.Text = "<< &Previous";
            this._previousButton.Click += new System.EventHandler(this._previousButton_Click);
            // 
            // _loadImagesButton
            // 
            this._loadImagesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._loadImagesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._loadImagesButton.Location = new System.Drawing.Point(537, 539);
            this._loadImagesButton.Name = "_loadImagesButton";
            this._loadImagesButton.Size = new System.Drawing.Size(109, 23);
            this._loadImagesButton.TabIndex = 29;
            this._loadImagesButton.Text = "&Load Images";
            this._loadImagesButton.Click += new System.EventHandler(this._loadImagesButton_Click);
            // 
            // _imageOpenDialog
            // 
            this._imageOpenDialog.Filter = "Jpeg Files|*.jpg";
            this._imageOpenDialog.Multiselect = true;
            this._imageOpenDialog.Title = "Select Images";
            // 
            // _iconImageList
            // 
            this._iconImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this._iconImageList.ImageSize = new System.Drawing.Size(65, 65);
            this._iconImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _photoList
            // 
            this._photoList.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this._photoList.AllowDrop = true;
            this._photoList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this._photoList.ContextMenu = this._mnuThumb;
            this._photoList.FullRowSelect = true;
            this._photoList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._photoList.HideSelection = false;
            this._photoList.LargeImageList = this._iconImageList;
            this._photoList.Location = new System.Drawing.Point(5, 11);
            this._photoList.Name = "_photoList";
            this._photoList.Size = new System.Drawing.Size(201, 524);
            this._photoList.SmallImageList = this._iconImageList;
            this._photoList.TabIndex = 0;
            this._photoList.UseCompatibleStateImageBehavior = false;
            this._photoList.View = System.Windows.Forms.View.Details;
            this._photoList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this._photoList_ItemDrag);
            this._photoList.SelectedIndexChanged += new System.EventHandler(this._photoList_SelectedIndexChanged);
            this._photoList.DragDrop += new System.Windows.Forms.DragEventHandler(this._photoList_DragDrop);
            this._photoList.DragEnter += new System.Windows.Forms.DragEventHandler(this._photoList_DragEnter);
            this._photoList.DragOver += new System.Windows.Forms.DragEventHandler(this._photoList_DragOver);
            this._photoList.KeyDown += new System.Windows.Forms.KeyEventHandler(this._photoList_KeyDown);
            this._photoList.MouseMove += new System.Windows.Forms.MouseEventHandler(this._photoList_MouseMove);
            // 
            // _dateTaken
            // 
            this._dateTaken.AllowFutureDate = false;
            this._dateTaken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._dateTaken.BackGroundImageBegin = null;
            this._dateTaken.BackGroundImageEnd = null;
            this._dateTaken.BorderAdjustX = 1;
            this._dateTaken.BorderAdjustY = 1;
            this._dateTaken.Location = new System.Drawing.Point(642, 357);
            this._dateTaken.Name = "_dateTaken";
            this._dateTaken.SearchRight = true;
            this._dateTaken.Size = new System.Drawing.Size(87, 20);
            this._dateTaken.TabIndex = 13;
            this._dateTaken.TreatSpacesAsSpecial = true;
            this._dateTaken.TextChanged += new System.EventHandler(this._dateTimeBox_TextChanged);
            this._dateTaken.Leave += new System.EventHandler(this._dateTaken_Leave);
            this._dateTaken.Validating += new System.ComponentModel.CancelEventHandler(this._dateTimeBox_DateTimeEditValidating);
            // 
            // _btnExport
            // 
            this._btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnExport.Enabled = false;
            this._btnExport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnExport.Location = new System.Drawing.Point(406, 329);
            this._btnExport.Name = "_btnExport";
            this._btnExport.Size = new System.Drawing.Size(78, 23);
            this._btnExport.TabIndex = 5;
            this._btnExport.Text = "E&xport";
            this._btnExport.Click += new System.EventHandler(this._btnExport_Click);
            // 
            // _btnFullView
            // 
            this._btnFullView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnFullView.Enabled = false;
            this._btnFullView.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnFullView.Location = new System.Drawing.Point(322, 329);
            this._btnFullView.Name = "_btnFullView";
            this._btnFullView.Size = new System.Drawing.Size(78, 23);
            this._btnFullView.TabIndex = 4;
            this._btnFullView.Text = "&Enlarge View";
            this._btnFullView.Click += new System.EventHandler(this._btnFullView_Click);
            // 
            // _descriptionEdit
            // 
            this._descriptionEdit.AcceptsTab = false;
            this._descriptionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._descriptionEdit.EditorCtrlFlags = new Core.UI.Extended.EditFlags[] {
        Core.UI.Extended.EditFlags.ClearFormats,
        Core.UI.Extended.EditFlags.Templates,
        Core.UI.Extended.EditFlags.VoiceRecog,
        Core.UI.Extended.EditFlags.Save};
            this._descriptionEdit.Location = new System.Drawing.Point(213, 434);
            this._descriptionEdit.MaxCodeLength = 1000;
            this._descriptionEdit.MaxLength = 1000;
            this._descriptionEdit.Name = "_descriptionEdit";
            this._descriptionEdit.OriginalString = null;
            this._descriptionEdit.Size = new System.Drawing.Size(517, 101);
            this._descriptionEdit.TabIndex = 22;
            this._descriptionEdit.Enter += new System.EventHandler(this._descriptionEdit_Enter);
            this._descriptionEdit.Leave += new System.EventHandler(this._descriptionEdit_Leave);
            // 
            // _imageView
            // 
            this._imageView.AllowDrop = true;
            this._imageView.BackColor = System.Drawing.SystemColors.Window;
            this._imageView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._imageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._imageView.Location = new System.Drawing.Point(0, 0);
            this._imageView.Name = "_imageView";
            this._imageView.Size = new System.Drawing.Size(517, 315);
            this._imageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._imageView.TabIndex = 0;
            this._imageView.TabStop = false;
            // 
            // _rotateCCWBtn
            // 
            this._rotateCCWBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rotateCCWBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._rotateCCWBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rotateCCWBtn.GrayDisabled = true;
            this._rotateCCWBtn.Image = global::Ixrerio.UI.Global.Properties.Resources.RotateCC;
            this._rotateCCWBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._rotateCCWBtn.Location = new System.Drawing.Point(239, 329);
            this._rotateCCWBtn.Name = "_rotateCCWBtn";
            this._rotateCCWBtn.Size = new System.Drawing.Size(24, 23);
            this._rotateCCWBtn.TabIndex = 2;
            this._rotateCCWBtn.Click += new System.EventHandler(this._rotateBtn_Click);
            // 
            // _rotateCWBtn
            // 
            this._rotateCWBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rotateCWBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._rotateCWBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rotateCWBtn.GrayDisabled = true;
            this._rotateCWBtn.Image = global::Ixrerio.UI.Global.Properties.Resources.RotateCW;
            this._rotateCWBtn.Location = new System.Drawing.Point(213, 329);
            this._rotateCWBtn.Name = "_rotateCWBtn";
            this._rotateCWBtn.Size = new System.Drawing.Size(24, 23);
            this._rotateCWBtn.TabIndex = 1;
            this._rotateCWBtn.Click += new System.EventHandler(this._rotateBtn_Click);
            // 
            // _annotationsBtn
            // 
            this._annotationsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._annotationsBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._annotationsBtn.Enabled = false;
            this._annotationsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._annotationsBtn.GrayDisabled = true;
            this._annotationsBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._annotationsBtn.ImageIndex = 0;
            this._annotationsBtn.ImageList = this._buttonImageList;
            this._annotationsBtn.Location = new System.Drawing.Point(269, 329);
            this._annotationsBtn.Name = "_annotationsBtn";
            this._annotationsBtn.Size = new System.Drawing.Size(24, 23);
            this._annotationsBtn.TabIndex = 3;
            this._annotationsBtn.Click += new System.EventHandler(this._annotationsBtn_Click);
            // 
            // _buttonImageList
            // 
            this._buttonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_buttonImageList.ImageStream")));
            this._buttonImageList.TransparentColor = System.Drawing.Color.Magenta;
            this._buttonImageList.Images.SetKeyName(0, "AnnotationLayer.png");
            // 
            // _lblTakenBy
            // 
            this._lblTakenBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblTakenBy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblTakenBy.Location = new System.Drawing.Point(215, 387);
            this._lblTakenBy.Name = "_lblTakenBy";
            this._lblTakenBy.Size = new System.Drawing.Size(95, 19);
            this._lblTakenBy.TabIndex = 14;
            this._lblTakenBy.Text = "Taken By:";
            // 
            // _txtTakenBy
            // 
            this._txtTakenBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._txtTakenBy.Location = new System.Drawing.Point(316, 384);
            this._txtTakenBy.MaxLength = 20;
            this._txtTakenBy.Name = "_txtTakenBy";
            this._txtTakenBy.Size = new System.Drawing.Size(168, 20);
            this._txtTakenBy.TabIndex = 16;
            this._txtTakenBy.TextChanged += new System.EventHandler(this._txtTakenBy_TextChanged);
            this._txtTakenBy.Leave += new System.EventHandler(this._txtTakenBy_Leave);
            // 
            // _cbExportAnnotations
            // 
            this._cbExportAnnotations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbExportAnnotations.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbExportAnnotations.Location = new System.Drawing.Point(218, 564);
            this._cbExportAnnotations.Name = "_cbExportAnnotations";
            this._cbExportAnnotations.Size = new System.Drawing.Size(169, 18);
            this._cbExportAnnotations.TabIndex = 26;
            this._cbExportAnnotations.Text = "Export with Annotations";
            this._cbExportAnnotations.UseVisualStyleBackColor = true;
            // 
            // _cbExclude
            // 
            this._cbExclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cbExclude.AutoSize = true;
            this._cbExclude.Location = new System.Drawing.Point(603, 386);
            this._cbExclude.Name = "_cbExclude";
            this._cbExclude.Size = new System.Drawing.Size(127, 17);
            this._cbExclude.TabIndex = 18;
            this._cbExclude.Text = "Exclude from Reports";
            this._cbExclude.UseVisualStyleBackColor = true;
            this._cbExclude.Leave += new System.EventHandler(this._cbExclude_Leave);
            // 
            // _lblMultipleSelected
            // 
            this._lblMultipleSelected.BackColor = System.Drawing.SystemColors.Control;
            this._lblMultipleSelected.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblMultipleSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMultipleSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblMultipleSelected.Location = new System.Drawing.Point(0, 0);
            this._lblMultipleSelected.Name = "_lblMultipleSelected";
            this._lblMultipleSelected.Size = new System.Drawing.Size(517, 315);
            this._lblMultipleSelected.TabIndex = 0;
            this._lblMultipleSelected.Text = "Multiple Images Selected !\r\n\r\nData shown is common to all selected images.\r\nAny " +
                "changes will be applied to all selected images.";
            this._lblMultipleSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _takenByLink
            // 
            this._takenByLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._takenByLink.AutoSize = true;
            this._takenByLink.Location = new System.Drawing.Point(292, 387);
            this._takenByLink.Name = "_takenByLink";
            this._takenByLink.Size = new System.Drawing.Size(87, 13);
            this._takenByLink.TabIndex = 15;
            this._takenByLink.TabStop = true;
            this._takenByLink.Text = "various values ...";
            this._takenByLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._takenByLink_LinkClicked);
            // 
            // _cbExcludeLink
            // 
            this._cbExcludeLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cbExcludeLink.AutoSize = true;
            this._cbExcludeLink.Location = new System.Drawing.Point(639, 387);
            this._cbExcludeLink.Name = "_cbExcludeLink";
            this._cbExcludeLink.Size = new System.Drawing.Size(87, 13);
            this._cbExcludeLink.TabIndex = 19;
            this._cbExcludeLink.TabStop = true;
            this._cbExcludeLink.Text = "various values ...";
            this._cbExcludeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._cbExcludeLink_LinkClicked);
            // 
            // _dateTakenLink
            // 
            this._dateTakenLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._dateTakenLink.AutoSize = true;
            this._dateTakenLink.Location = new System.Drawing.Point(639, 361);
            this._dateTakenLink.Name = "_dateTakenLink";
            this._dateTakenLink.Size = new System.Drawing.Size(87, 13);
            this._dateTakenLink.TabIndex = 12;
            this._dateTakenLink.TabStop = true;
            this._dateTakenLink.Text = "various values ...";
            this._dateTakenLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._dateTakenLink_LinkClicked);
            // 
            // _descriptionEditLink
            // 
            this._descriptionEditLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._descriptionEditLink.AutoSize = true;
            this._descriptionEditLink.Location = new System.Drawing.Point(292, 414);
            this._descriptionEditLink.Name = "_descriptionEditLink";
            this._descriptionEditLink.Size = new System.Drawing.Size(87, 13);
            this._descriptionEditLink.TabIndex = 21;
            this._descriptionEditLink.TabStop = true;
            this._descriptionEditLink.Text = "various values ...";
            this._descriptionEditLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._descriptionEditLink_LinkClicked);
            // 
            // _cbExcludeLabel
            // 
            this._cbExcludeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cbExcludeLabel.AutoSize = true;
            this._cbExcludeLabel.Location = new System.Drawing.Point(525, 387);
            this._cbExcludeLabel.Name = "_cbExcludeLabel";
            this._cbExcludeLabel.Size = new System.Drawing.Size(114, 13);
            this._cbExcludeLabel.TabIndex = 17;
            this._cbExcludeLabel.Text = "Exclude from Reports: ";
            // 
            // _acquireButton
            // 
            this._acquireButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._acquireButton.Location = new System.Drawing.Point(642, 539);
            this._acquireButton.Name = "_acquireButton";
            this._acquireButton.Size = new System.Drawing.Size(88, 23);
            this._acquireButton.TabIndex = 30;
            this._acquireButton.Text = "Acquire";
            this._acquireButton.UseVisualStyleBackColor = true;
            this._acquireButton.Click += new System.EventHandler(this._acquireButton_Click);
            // 
            // _picturePanel
            // 
            this._picturePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._picturePanel.Controls.Add(this._lblMultipleSelected);
            this._picturePanel.Controls.Add(this._imageView);
            this._picturePanel.Location = new System.Drawing.Point(213, 11);
            this._picturePanel.Name = "_picturePanel";
            this._picturePanel.Size = new System.Drawing.Size(517, 315);
            this._picturePanel.TabIndex = 28;
            // 
            // _aerialDownloadButton
            // 
            this._aerialDownloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._aerialDownloadButton.AutoSize = true;
            this._aerialDownloadButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._aerialDownloadButton.Location = new System.Drawing.Point(393, 539);
            this._aerialDownloadButton.Name = "_aerialDownloadButton";
            this._aerialDownloadButton.Size = new System.Drawing.Size(84, 23);
            this._aerialDownloadButton.TabIndex = 27;
            this._aerialDownloadButton.Text = "Aerial Images";
            this._aerialDownloadButton.Click += new System.EventHandler(this._aerialDownloadButton_Click);
            // 
            // _showAnnotationsChk
            // 
            this._showAnnotationsChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._showAnnotationsChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._showAnnotationsChk.Location = new System.Drawing.Point(218, 540);
            this._showAnnotationsChk.Name = "_showAnnotationsChk";
            this._showAnnotationsChk.Size = new System.Drawing.Size(169, 23);
            this._showAnnotationsChk.TabIndex = 25;
            this._showAnnotationsChk.Text = "Show Ann&otations";
            this._showAnnotationsChk.UseVisualStyleBackColor = true;
            this._showAnnotationsChk.CheckedChanged += new System.EventHandler(this._showAnnotationsChk_CheckedChanged);
            // 
            // _filterByCbx
            // 
            this._filterByCbx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._filterByCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._filterByCbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._filterByCbx.FormattingEnabled = true;
            this._filterByCbx.Location = new System.Drawing.Point(76, 542);
            this._filterByCbx.Name = "_filterByCbx";
            this._filterByCbx.Size = new System.Drawing.Size(130, 21);
            this._filterByCbx.TabIndex = 24;
            this._filterByCbx.Visible = false;
            this._filterByCbx.SelectionChangeCommitted += new System.EventHandler(this._filterByCbx_SelectionChangeCommitted);
            // 
            // _filterLbl
            // 
            this._filterLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._filterLbl.AutoSize = true;
            this._filterLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._filterLbl.Location = new System.Drawing.Point(12, 545);
            this._filterLbl.Name = "_filterLbl";
            this._filterLbl.Size = new System.Drawing.Size(47, 13);
            this._filterLbl.TabIndex = 23;
            this._filterLbl.Text = "Filter By:";
            this._filterLbl.Visible = false;
            // 
            // _scrollTimer
            // 
            this._scrollTimer.Interval = 200;
            this._scrollTimer.Tick += new System.EventHandler(this._scrollTimer_Tick);
            // 
            // ImageViewerControl
            // 
            this.Controls.Add(this._filterLbl);
            this.Controls.Add(this._filterByCbx);
            this.Controls.Add(this._showAnnotationsChk);
            this.Controls.Add(this._aerialDownloadButton);
            this.Controls.Add(this._acquireButton);
            this.Controls.Add(this._cbExcludeLabel);
            this.Controls.Add(this._descriptionEditLink);
            this.Controls.Add(this._dateTakenLink);
            this.Controls.Add(this._cbExcludeLink);
            this.Controls.Add(this._takenByLink);
            this.Controls.Add(this._cbExclude);
            this.Controls.Add(this._cbExportAnnotations);
            this.Controls.Add(this._lblTakenBy);
            this.Controls.Add(this._txtTakenBy);
            this.Controls.Add(this._descriptionEdit);
            this.Controls.Add(this._dateTaken);
            this.Controls.Add(this._photoList);
            this.Controls.Add(this._loadImagesButton);
            this.Controls.Add(this._previousButton);
            this.Controls.Add(this._nextButton);
            this.Controls.Add(this._removeButton);
            this.Controls.Add(this._dateTakenLabel);
            this.Controls.Add(this._imageTypeLabel);
            this.Controls.Add(this._imageTypeEdit);
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._btnExport);
            this.Controls.Add(this._btnFullView);
            this.Controls.Add(this._rotateCCWBtn);
            this.Controls.Add(this._rotateCWBtn);
            this.Controls.Add(this._annotationsBtn);
            this.Controls.Add(this._picturePanel);
            this.Name = "ImageViewerControl";
            this.Size = new System.Drawing.Size(740, 585);
            this.Load += new System.EventHandler(this.ImageViewerControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this._imageView)).EndInit();
            this._picturePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		/// <summary>
		/// Forwards one photo's data to the parent ImageViewer; with any other parent nothing is
		/// saved. Subclasses can override to save elsewhere.
		/// </summary>
		protected virtual void SaveImage(
			byte[] bArray, byte[] annotationBytes, string type, string description, string takenBy,
			bool exclude, Core.Sys.XWDateTime date, uint index, bool isXpert, uint oldId, int grpID)
		{
			// Only the direct parent is checked; a control nested deeper inside an ImageViewer
			// does not reach it.
			if( Parent is ImageViewer )
			{
				((ImageViewer)Parent).CallSaveImage(bArray, annotationBytes, type, description, takenBy, exclude, date, index, isXpert, oldId, grpID);
			}
		}

		/// <summary>
		/// Asks the parent to push the document's images in through LoadImageFromDoc.
		/// </summary>
		protected virtual void PopulateControl()
		{
			if (Parent is ImageViewer )
			{
				((ImageViewer)Parent).CallPopulateControl();
			}
		}

		/// <summary>
		/// Asks the parent to load one image's bytes; the parent answers through
		/// LoadSingleImageBytesFromDoc, and callers read MyImageBytes right after this returns.
		/// </summary>
		protected virtual void GetSingleImageBytes( uint oldId )
		{
			if (Parent is ImageViewer )
			{
				((ImageViewer)Parent).CallGetSingleImageBytes(oldId);
			}
		}

		/// <summary>
		/// Forwards the end-of-save notice to the parent, with whether an aerial image was added.
		/// </summary>
		protected virtual void FinishedSavingPhotos( bool aerialAdded )
		{
			if( Parent is ImageViewer )
			{
				((ImageViewer)Parent).CallFinishedSavingPhotos(aerialAdded);
			}
		}

		/// <summary>
		/// Forwards removal of one document image by index.
		/// </summary>
		protected virtual void RemoveImageFromDoc(int index)
		{
			if( Parent is ImageViewer )
			{
				((ImageViewer)Parent).CallRemoveImageFromDoc(index);
			}
		}

		/// <summary>
		/// Forwards a change of a photo's id from oldID to newID.
		/// </summary>
		protected virtual void ModifiedPhotos(uint oldID, uint newID)
		{
			if ( Parent is ImageViewer )
			{
				((ImageViewer)Parent).CallModifiedPhotos(oldID, newID);
			}
		}

		/// <summary>
		/// Forwards the start of a save, with whether it comes from the document.
		/// </summary>
		protected virtual void SavingPhotos(bool fromDoc)
		{
			if ( Parent is ImageViewer )
			{
				((ImageViewer)Parent).CallSavingPhtotos(fromDoc);
			}
		}

		/// <summary>
		/// Asks the parent to remove document images, keeping those whose ids are listed.
		/// </summary>
		protected virtual void RemoveAllItemsFromDoc( int[] dontNotifyOthers )
		{
			if( Parent is ImageViewer )
			{
				((ImageViewer)Parent).CallRemoveAllItemsFromDoc(dontNotifyOthers);
			}
		}

		// DESCRIPTION:
		//	Verifies that the date is valid and corrects it if necessary.
		// RETURNS:
		//	void
		public void MakeDateValid()
		{
			// ValidateDate is called with false and an empty caption; on failure the box gets the
			// same XWDateTime(true) value that GetDefaultImageDate uses as its last fallback.
			if( !_dateTaken.ValidateDate(false, "") )
			{
				_dateTaken.Date = new Core.Sys.XWDateTime(true);
                // SaveDate then copies the new date to the selected photos if the box is enabled,
                // validation is on and a row is tracked.
                SaveDate();
			}
		}

		// DESCRIPTION:
		//	Verifies that the name is unique.
		// RETURNS:
		//	void
		public void MakeNameUnique(ref string photoName)
		{
            // Names are checked against every cached item, including ones hidden by the filter.
            List<ListViewItem> allItems = _allPhotoListItems.GetAllItems();
			string[] subStrings = new string[allItems.Count];

            ListViewItem listViewItem;
			for(int i = 0; i < allItems.Count; i++)
			{
                listViewItem = allItems[i];
                subStrings[i] = listViewItem.Text;
			}

			// Each clash changes the name and restarts the scan, so the loop ends only after a
			// full pass without a match; with Photo and Photo1 taken, Photo becomes Photo1 and
			// then Photo2.
			bool done = false;
			while(!done)
			{
				done = true;

				for(int i = 0; i < subStrings.Length; i++)
				{
					if(photoName == subStrings[i])
					{
						done = false;

						// Only the last character is looked at: a final digit 1 to 8 is bumped by
						// one, anything else, including 0, gets a 1 appended, so Photo10 becomes
						// Photo101.
						char ch = photoName[photoName.Length - 1];
						if(ch >= '1' && ch <= '9')
						{
							char[] chars = photoName.ToCharArray();
							ch++;
							chars[chars.Length - 1] = ch;
							photoName = new string(chars);
						}
						else
						{
							photoName = photoName + "1";
						}

						break;
					}
				}
			}
		}

        /// <summary>
        /// IsReadOnly is private and set only here; ToggleButtons then recomputes the remaining
        /// enabled states from it.
        /// </summary>
        public void SetIsReadOnly(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
            _loadImagesButton.Enabled = !isReadOnly;
            _annotationsBtn.Enabled = !isReadOnly;
            _aerialDownloadButton.Enabled = !isReadOnly;
            ToggleButtons();
        }

        /// <summary>
        /// Strips the mnemonic markers, so the Next and Previous buttons no longer respond to Alt
        /// key shortcuts.
        /// </summary>
        public void RemoveHotKeys()
        {
            _nextButton.Text = _nextButton.Text.Replace("&", "");
            _previousButton.Text = _previousButton.Text.Replace("&", "");
        }

		// DESCRIPTION:
		//	Updates the view to display the specified image.
		// RETURNS:
		//	void
		private void DisplayImageInfo(PhotoObject photoObject)
		{
            // Fields are filled with _suspendChanging set; their change handlers still run, but
            // compare equal values or have their HasChanged writes ignored.
            _suspendChanging = true;
			_descriptionEdit.RtfContent = photoObject.Description;
            // The editor now holds the photo's own text, so there is nothing pending to save.
            _noteSaved = true;
			_imageTypeEdit.Text = photoObject.Title;
            _txtTakenBy.Text = photoObject.TakenBy;
            _cbExclude.Checked = photoObject.ExcludeFromReports;

            // Skipped while the Validating handler reselects an item, so the box keeps the value
            // it is about to be given.
            if( _updateDateTimeBox )
			{
                try
                {
				    // A date the editor refuses leaves the box blank instead of stopping the
				    // display.
				    _dateTaken.Date = photoObject.Date;
                }
                catch
                {
                    _dateTaken.Text = "";
                }
			}

            // Aerial photos keep name, taker and date locked even when the control is editable.
            if (photoObject.IsAerial)
            {
                _dateTaken.Enabled = false;
                _txtTakenBy.Enabled = false;
                _imageTypeEdit.Enabled = false;
            }
            else
            {
                _dateTaken.Enabled = !IsReadOnly;
                _txtTakenBy.Enabled = !IsReadOnly;
                _imageTypeEdit.Enabled = !IsReadOnly;
            }

            // Must be set before UpdateImage, which reads the photo's bytes and annotation through
            // it.
            _curPhotoObject = photoObject;
            UpdateImage();
            // ToggleButtons may then override the enabled states set above, depending on the
            // selection.
            ToggleButtons();
            _suspendChanging = false;
		}

        /// <summary>
        /// Collects, waits for finalizers and collects again, then pauses 100 ms, so images
        /// awaiting finalization release their memory before the next load attempt.
        /// </summary>
        private void Collect()
        {
			GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            System.Threading.Thread.Sleep(100);
        }

		protected virtual void LoadImages()
		{
			// The working directory is saved because the file dialog may change it; it is restored
			// after all files are loaded.
			string savePath = Environment.CurrentDirectory;

			_imageOpenDialog.Title = RS.GLOBAL_SELECT_IMAGES;
            // Filter built from a resource string; the extension check below still rejects
            // anything whose extension is not .jpg.
            _imageOpenDialog.Filter = Core.Data.Res.RS.IMAGE_FILES + "(*.JPG)|*.JPG*";
			_imageOpenDialog.CheckPathExists = false;

			try
			{
                if (WrappedFileDialog.ShowModal(this, _imageOpenDialog, true) == DialogResult.OK)
				{
                    // A value of zero or less turns off periodic collection; with 5, a collection
                    // runs before the 1st, 6th and 11th successful loads, because the count only
                    // grows on success.
                    int collect = Core.Data.DebugMode.ImageMemoryReset;
                    using (WaitIndicator wind = new WaitIndicator())
                    {
                        int firstIndex = -1;     //Reset to negative indeterminate
                        // Selected names are sorted with the default string comparison, so files
                        // load in name order rather than in selection order.
                        string[] fileNames = this._imageOpenDialog.FileNames;
                        List<string> sortedFileNames = new List<string>();

                        sortedFileNames.AddRange(fileNames);
                        sortedFileNames.Sort();

                        // Load images one by one
                        int imageLoadedCount = 0;
                        foreach(string filename in sortedFileNames)
                        {
                            // The comparison ignores case, so .JPG is accepted while .jpeg is
                            // reported as an invalid format.
                            bool isJpg = string.Compare(System.IO.Path.GetExtension(filename), ".jpg", true) == 0;
                            if (File.Exists(filename) && isJpg)
                            {
                                if (collect > 0 && (imageLoadedCount % collect == 0))
                                    Collect();
                                // ExternalException, the GDI+ error type, is retried up to
                                // MAX_LOAD_TRIES times; any other exception skips the file after
                                // one message.
                                for (int tried = 0; tried < MAX_LOAD_TRIES; tried++)
                                {
                                    try
                                    {
                                        using (Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                                        {
                                            AddImage(filename, stream, true);
                                        }
                                        //break out of the tries loop because we are done.
                                        tried = MAX_LOAD_TRIES;
                                        // Counts only successful loads; the periodic collection
                                        // above keys off it.
                                        imageLoadedCount++;
                                    }
                                    catch (System.Runtime.InteropServices.ExternalException ee)
                                    {
                                        // The failure is only reported on the final attempt;
                                        // earlier ones just collect memory and retry.
                                        Collect();
                                        if ((tried + 1) == MAX_LOAD_TRIES)
                                        {
                                            MessageBoxOld.SeriousError(this, String.Format("File {0} failed, reason:\r\n{1}", filename, ee));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // skip this file
                                        MessageBoxOld.SeriousError(this, Core.Data.Res.RC.GetStr("INVALID_FILE_FORMAT") + "  " + filename);
                                        // force break out of retry loop
                                        tried = MAX_LOAD_TRIES;
                                    }
                                    finally
                                    {
                                        // Runs after every attempt, but only the first attempt of
                                        // the first file sets it, to the last row in the list at
                                        // that time.
                                        if (firstIndex < 0)
                                            firstIndex = _photoList.Items.Count - 1;
                                    }

                                }
                            }
                            else if(isJpg == false)
                            {
                                MessageBoxOld.SeriousError(this, RS.INVALID_FILE_FORMAT + "  " + filename);
                            }
                            else
                            {
                                MessageBoxOld.SeriousError(this, RS.FILE_DOES_NOT_EXIST + "  " + filename);
                            }
                            // Scrolls to the end and repaints after each file so loading progress
                            // is visible.
                            if (_photoList.Items.Count > 0)
                                _photoList.EnsureVisible(_photoList.Items.Count - 1);
                            this.Refresh();
                        }

                        // Restores the directory saved before the dialog opened.
                        Environment.CurrentDirectory = savePath;

                        // clear any multiselection
                        DeselectEverything();


                        // visually select the first item added
                        if (_photoList.Items.Count > 0)
                        {
                            // firstIndex stays -1 if no attempt ran at all, and then nothing is
                            // highlighted.
                            _itemIndex = firstIndex;

                            if (_itemIndex >= 0)
                            {
                                _imageIndex = _photoList.Items[_itemIndex].ImageIndex;
                                HighlightSelection(_itemIndex);
                            }
                        }
				}
				// The name box gets focus with its text selected so the last image can be renamed
				// by typing straight away.
				_imageTypeEdit.SelectAll();
				_imageTypeEdit.Focus();
			}
			}
			catch( InvalidOperationException )
			{	// This means that the user tried to select multiple images from a device.
				MessageBoxOld.WarningNoParent(RS.SUITE_UI_DEVICE_MULT_IMAGES_ERR);
			}
		}

		// DESCRIPTION:
		//	Add a new image.
		// RETURNS:
		//	void
        private void AddImage(string fileName, Stream stream, bool fromFile)
		{
            // get the image date, then rewind the stream
            XWDateTime imageDate;
            // The image is decoded once to read its date and build the thumbnail, then the stream
            // is rewound for PhotoObject to read from the start.
            using (Image image = Image.FromStream(stream, true))
            {
                imageDate = GetDefaultImageDate(image);

                // add the icon to the image list
                AddImageToIconImageList(image);
                // Without the rewind, the stream-based Initialize below would start at the
                // decoder's end position.
                stream.Position = 0;
            }

            string failReason = null;
            PhotoObject photoObject;

            // add the image to our list

            // id for new images
            uint newID = (uint)_allPhotoListItems.GetAllItems().Count;

            // get the name from our file
            string photoName = Path.GetFileNameWithoutExtension(fileName);
            // Truncated to 20 characters, the same limit as the name box's MaxLength.
            if (photoName.Length > 20)
            {
                // name is too long, truncate it
                photoName = photoName.Substring(0, 20);
            }

            {
                // Each attempt builds a fresh PhotoObject; file images are read again from the
                // path, scanned ones from the stream, and a failure triggers a collection before
                // retrying.
                int tryCount = 0;
                bool retVal;
                do
                {
                    photoObject = new PhotoObject(photoName, "", _defaultTakenBy, imageDate, newID, 0);
                    if (fromFile)
                        retVal = photoObject.Initialize(fileName, ref failReason);
                    else
                        retVal = photoObject.Initialize(stream, ref failReason);
                    
                    // The thumbnail bytes are derived from whatever ImageBytes Initialize produced
                    // on this attempt.
                    photoObject.ThumbnailBytes = XImage.CreateThumbnailImageBytes(photoObject.ImageBytes);
                    if (retVal)
                        tryCount = MAX_LOAD_TRIES;
                    else
                    {
                        tryCount++;
                        Collect();
                    }
                }
                while (tryCount < MAX_LOAD_TRIES);

                // After the last failed attempt the reason is shown, and the photo is still added
                // to the list afterwards.
                if (!retVal)
                    MessageBoxOld.Warning(this, failReason);
                // IsLoadFromFile tells GetImageBytes and rotation that the pixels are held locally
                // and need not be fetched from the document.
                photoObject.IsLoadFromFile = fromFile;
            }
            // The thumbnail was appended by AddImageToIconImageList above, so it sits at the last
            // icon index; the new id equals the cached item count before the add.
            ListViewItem listItem = AddToPhotoList(new ListViewItem(photoName, _iconImageList.Images.Count - 1), GetDefaultGroup());

            listItem.Tag = photoObject;
            HasChanged = true;
		}

        /// <summary>
        /// The default group is the estimate images group named by RS.GLOBAL_ESTIMATE_IMAGES.
        /// </summary>
        private ListViewGroup GetDefaultGroup()
        {
            return GetGroup(null);
        }

        private ListViewGroup GetGroup(string groupName)
        {
            // Null or empty group names fall back to the default group.
            if (string.IsNullOrEmpty(groupName))
            {
                groupName = RS.GLOBAL_ESTIMATE_IMAGES;
            }

            // Groups are looked up by key; new groups use the name as both key and header, so the
            // filter and drop checks can match them by name.
            ListViewGroup group = _photoList.Groups[groupName];


            if (group == null)
            {
                group = new ListViewGroup(groupName, groupName);
                group.HeaderAlignment = HorizontalAlignment.Center;
                _photoList.Groups.Add(group);
            }
            return group;
        }

        /// <summary>
        /// Rebuilds the filter list as the all-images entry followed by every group that holds
        /// items, then reselects the previous choice by name, or the first entry when it is gone.
        /// </summary>
        public void UpdateFilter()
        {
            List<string> groupsContainingItems = _allPhotoListItems.GetGroupsContainingItems();
            string curVal = null;

            if (_filterByCbx.SelectedItem != null &&
                _filterByCbx.SelectedItem is string)
                curVal = (string)_filterByCbx.SelectedItem;

            _filterByCbx.Items.Clear();
            _filterByCbx.Items.Add(GetAllImagesFilterString());
            SetFilterVisibility();

            // Entries sit one place after their group index because of the leading all-images
            // entry; with groups A and B and B chosen before, B is reselected at index 2.
            int selectedIndex = 0;
            for (int i = 0; i < groupsContainingItems.Count; i++)
            {
                string group = groupsContainingItems[i];

                if(curVal != null && curVal == group)
                    selectedIndex = i + 1;
                _filterByCbx.Items.Add(group);
                SetFilterVisibility();
            }


            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the list
            // is not refiltered here.
            _filterByCbx.SelectedIndex = selectedIndex;
        }

        private void _filterByCbx_Items_Changed()
        {
            SetFilterVisibility();
        }

        /// <summary>
        /// Hides the filter unless there are at least two groups to choose between; all-images plus
        /// one group is hidden, all-images plus two groups is shown.
        /// </summary>
        private void SetFilterVisibility()
        {
            if ((_filterByCbx.Items.Count <= 2    &&  _filterByCbx.Items.Contains(GetAllImagesFilterString())) ||
                _filterByCbx.Items.Count == 1)
            {
                _filterByCbx.Visible = false;
                _filterLbl.Visible = false;
                return;
            }
            _filterByCbx.Visible = true;
            _filterLbl.Visible = true;
        }

        public string GetAllImagesFilterString()
        {
            return RS.GLOBAL_ALL_IMAGES;
        }

        /// <summary>
        /// Date priority: date read from the image by XImage, then the inspection date if set, then
        /// XWDateTime(true).
        /// </summary>
        private XWDateTime GetDefaultImageDate(Image img)
        {
            XWDateTime imageDate = XImage.GetDefaultImageDate(img);

            // use image date if available
            if (imageDate != null)
            {
                return imageDate;
            }
			// otherwise, default to Date Inspected if one is present
			else if (!_dateInspected.IsEmpty)
			{
				return _dateInspected;
			}

            // or DateTimeNow
            return new XWDateTime(true);
        }

        /// <summary>
        /// Rewrites every photo to the document: SaveDate first commits the date box, stale
        /// document images are removed, then each photo is saved with its position in the cache's
        /// order as its index.
        /// </summary>
        public void SaveImages()
        {
            using (WaitIndicator wind = new WaitIndicator())
            {
                SaveDate();
                // Taken from the cache, so photos hidden by the filter are saved too.
                List<ListViewItem> items = _allPhotoListItems.GetAllItems();

                // get all the ids
                int[] ids = new int[items.Count];
                // OldID is the document id a photo was loaded with; rotated photos have it set to
                // 0.
                for (int i = 0; i < items.Count; i++)
                {
                    ids[i] = (int)((PhotoObject)items[i].Tag).OldID;
                }

                // and pass them so they won't be removed from the document
                // since they are still in use
                RemoveAllItemsFromDoc(ids);


                // Photos loaded from the document carry no pixels until fetched, so their bytes
                // are requested just before saving.
                for (int i = 0; i < items.Count; i++)
                {
                    PhotoObject photoObject = (PhotoObject)items[i].Tag;
                    byte[] annotationBytes = photoObject.AnnotationBytes;

                    byte[] imageBytes;
                    // images that came from the document are fetched again before saving
                    if (!photoObject.IsLoadFromDoc)
                        imageBytes = photoObject.MyImageBytes;
                    else
                    {
                        GetSingleImageBytes(photoObject.OldID);
                        // the callback fills in the image bytes
                        imageBytes = photoObject.MyImageBytes;
                    }


                    // imageBytes could be empty in the event the image
                    // was never converted
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        // isXpert is always false from this path; the document id and group id are
                        // passed along unchanged.
                        SaveImage(imageBytes, annotationBytes,
                                    photoObject.Title, photoObject.Description,
                                    photoObject.TakenBy, photoObject.ExcludeFromReports,
                                    photoObject.Date, (uint)i, false,
                                    photoObject.OldID, photoObject.GroupID);
                    }
                }
            }
		}

        // DESCRIPTION:
		//	If the date has actually been changed, saves it to the selected images.
		// RETURNS:
		//	void
        private void SaveDate()
		{
			// make sure that the index is valid and the date is valid
			if ( _updatingDate || _itemIndex == -1 )
			{
				return;
			}

            // The box's date goes to every selected photo, but only when the box is enabled,
            // validation is on, the date is valid and something is selected; three selected photos
            // all get the same date.
            int count = _photoList.SelectedItems.Count;
			if ( _dateTaken.Enabled
				 && _doValidation
				 && _dateTaken.IsValid
                 && count > 0)
			{
                for (int x = 0; x < count; x++)
                {
                    PhotoObject photoObject = (PhotoObject)_photoList.SelectedItems[x].Tag;
                    photoObject.Date = _dateTaken.Date;
                }
			}
		}

        /// <summary>
        /// Moves the dragged items next to dropNode; groups block reordering in a ListView, so
        /// every item's group is cleared, items are removed and reinserted, and groups are restored
        /// afterwards.
        /// </summary>
        private void DropPhotos(ListViewItem dropNode, Position position, List<ListViewItem> moveItems)
		{
            // nothing to do if there is nothing to move
            if (moveItems.Count == 0)
            {
                return;
            }

            // remember group before move/insert
            ListViewGroup group = moveItems[0].Group;

            // Dropping onto one of the moved items keeps that item as the anchor; if it was the
            // only one, nothing moves.
            if (moveItems.Contains(dropNode))
            {
                moveItems.Remove(dropNode);
                if (moveItems.Count == 0)
                    return;
            }

            // remove/insert so that the items appear to be in the list at the new location
			_photoList.BeginUpdate();
			// Selection is cleared first so removing and reinserting rows does not leave stale
			// selections.
			_photoList.SelectedItems.Clear();

            // remove groups so we can reorder items
            Dictionary<ListViewItem, ListViewGroup> itemsAndGroups = new Dictionary<ListViewItem,ListViewGroup>();
            // Each item's group is remembered so it can be put back after the reorder.
            foreach(ListViewItem item in _photoList.Items)
            {
                itemsAndGroups.Add(item, item.Group);
                item.Group = null;
            }

            // remove the items which will be moved
			foreach (ListViewItem movingItem in moveItems)
			{
				_photoList.Items.Remove(movingItem);
			}

            // The drop index is read after the removals, so it is the anchor's current row; with
            // rows A, B, C, D and A dropped after D, D is at 2 and A is appended, giving B, C, D,
            // A.
            int dropIndex = dropNode.Index;
            foreach (ListViewItem movingItem in moveItems)
            {

                if (position == Position.After && dropIndex == _photoList.Items.Count - 1)
                {
                    _photoList.Items.Add(movingItem);
                    dropIndex++;
                }
                else if(position == Position.After)
                {
                    // Inserting after a middle row advances dropIndex, so several moved items keep
                    // their relative order behind the anchor.
                    _photoList.Items.Insert(dropIndex++ + 1, movingItem);
                }
                else
                {
                    // Before the anchor: with rows B, C, D and A dropped before D at 2, the result
                    // is B, C, A, D.
                    _photoList.Items.Insert(dropIndex++, movingItem);
                }
			}

            // return to original state with regard to groups
            {
                List<ListViewItem> thisGroup = new List<ListViewItem>();
                ListViewGroup oldGroup;
                foreach (ListViewItem item in _photoList.Items)
                {
                    // Every item gets its remembered group back, and the members of the moved
                    // items' group are collected in their new row order.
                    itemsAndGroups.TryGetValue(item, out oldGroup);
                    item.Group = oldGroup;

                    if (oldGroup == group)
                        thisGroup.Add(item);
                }

                if (group != null)
                {
                    // Only the cache order of the group the moved items came from is updated.
                    _allPhotoListItems.SetOrder(group.Header, thisGroup);
                }

                HasChanged = true;
                // _updatingDate keeps SaveDate and date validation quiet while the moved items are
                // reselected.
                _updatingDate = true;
                _photoList.SelectedItems.Clear();

                // show the selection is still around the moved items
                HighlightSelection(moveItems);

			    _updatingDate = false;
			    _photoList.EndUpdate();
            }
		}

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Scales the image to fit a width by height box while keeping its aspect ratio, dividing
        /// both sides by the larger of the two ratios.
        /// </summary>
        public static Image CreateSmallImage(Image image, double width, double height)
        {
            double widthRatio = image.Width / width;
            double heightRatio = image.Height / height;
            // A 1300 by 975 image fitted to 65 by 65 gives ratios 20 and 15; 20 wins, so the
            // thumbnail is 65 by 48 after truncation.
            double ratio = Math.Max(widthRatio, heightRatio);
            int smallWidth = (int)(image.Width / ratio);
            int smallHeight = (int)(image.Height / ratio);
            // The abort callback returns false, so thumbnail creation is never cancelled.
            Image.GetThumbnailImageAbort abort = new Image.GetThumbnailImageAbort(Callback.ThumbnailCallback);

            try
            {
                return image.GetThumbnailImage(smallWidth, smallHeight, abort, IntPtr.Zero);
            }
            catch (OutOfMemoryException)
            {
                // retry on a bitmap copy of the image
                MemoryStream stream = new MemoryStream();
                // On OutOfMemoryException the image is re-encoded to an in-memory bitmap and the
                // thumbnail is taken from that copy instead.
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                stream.Seek(0, SeekOrigin.Begin);

                Image smallImage;
                using (Image copy = Image.FromStream(stream))
                {
                    smallImage = copy.GetThumbnailImage(smallWidth, smallHeight, abort, IntPtr.Zero);
                }
                stream.Close();
                return smallImage;
            }
        }

        public void AddImageToIconImageList(Image image)
        {
            // The thumbnail is appended, so callers use the last icon index as the new item's
            // ImageIndex.
            Image smallImage = CreateSmallImage(image, _iconImageList.ImageSize.Width, _iconImageList.ImageSize.Height);
            _iconImageList.Images.Add(smallImage);
        }

        /// <summary>
        /// Called by the parent during PopulateControl for each stored image; the bytes are used
        /// only for a thumbnail, and the pixels are fetched again later through
        /// GetSingleImageBytes.
        /// </summary>
        public void LoadImageFromDoc(byte[] imageBytes, byte[] annotationBytes, string title, string description, string takenby, bool exclude, Core.Sys.XWDateTime date, uint imageID, bool isAerial, int grpID)
        {
            // remember the number of default photo names
            if (title.StartsWith("Photo"))
            {
                // A title like Photo12 sets _idx to 12; a suffix that is not a number leaves the
                // previous value.
                string number = title.Substring(5);
                int previousIdx = _idx;
                if (!int.TryParse(number, out _idx))
                {
                    _idx = previousIdx;
                }
            }

            using (WaitIndicator wind = new WaitIndicator())
            {
                // Aerial images are grouped by their takenby text; all others go to the default
                // group.
                ListViewGroup group = isAerial ? GetGroup(takenby) : GetDefaultGroup();

                // An image without bytes still gets a list row: a 1 by 1 placeholder icon is
                // appended, the row points at icon 0 and ImageBytes is set to an empty array.
                if (imageBytes == null || imageBytes.Length == 0)
                {
                    PhotoObject emptyPhoto = new PhotoObject(title, description, takenby, exclude, date, imageID, imageID, grpID, "");
                    emptyPhoto.IsAerial = isAerial;
                    emptyPhoto.ImageBytes = new byte[0];
                    AddImageToIconImageList(new Bitmap(1, 1));
                    ListViewItem emptyItem = AddToPhotoList(new ListViewItem(title, 0), group);
                    emptyItem.Tag = emptyPhoto;
                }
                else
                {
                    Image image;
                    MemoryStream stream = new MemoryStream(imageBytes, false);
                    try
                    {
                        image = Image.FromStream(stream, true);
                    }
                    catch
                    {
                        // A damaged image is announced by title and skipped, so it gets no row.
                        string message = RS.DAMAGED_IMAGE_DETECTED(title);
                        MessageBoxOld.Warning(this, message);
                        stream.Close();
                        return;
                    }

                    // The thumbnail is built before the decoded image and its stream are released.
                    AddImageToIconImageList(image);
                    stream.Close();
                    image.Dispose();

                    // The document id is used for both id arguments, and no pixel bytes are kept
                    // on the photo.
                    PhotoObject photoObject = new PhotoObject(title, description, takenby, exclude, date, imageID, imageID, grpID, "");
                    photoObject.AnnotationBytes = annotationBytes;
                    // IsLoadFromDoc makes SaveImages fetch the pixels again before writing.
                    photoObject.IsLoadFromDoc = true;
                    photoObject.IsAerial = isAerial;
                    ListViewItem listItem = AddToPhotoList(new ListViewItem(title, _iconImageList.Images.Count - 1), group);
                    listItem.Tag = photoObject;
                }
            }
        }

        /// <summary>
        /// Reply to GetSingleImageBytes: decodes the bytes, appends a thumbnail to the icon list,
        /// then stores the bytes on the first cached photo whose OldID equals id.
        /// </summary>
        public void LoadSingleImageBytesFromDoc(byte[] imageBytes, uint id)
        {
            // Null bytes are ignored; bytes whose id matches no photo are dropped.
            if (imageBytes == null)
                return;

            MemoryStream stream = new MemoryStream(imageBytes, false);
            using (Image image = Image.FromStream(stream, true))
            {
                AddImageToIconImageList(image);
                stream.Close();
            }

            List<ListViewItem> allItems = _allPhotoListItems.GetAllItems();
            for (int i = 0; i < allItems.Count; i++)
            {
                PhotoObject photoObject = (PhotoObject)allItems[i].Tag;
                if (photoObject.OldID == id)
                {
                    photoObject.ImageBytes = imageBytes;
                    return;
                }
            }
        }

        /// <summary>
        /// Runs after PopulateControl has pushed in the document's images: selects the first row,
        /// which also displays it, or only updates button states for an empty list.
        /// </summary>
        private void FinishedLoadingImagesFromDoc()
        {
            if (_photoList.Items.Count > 0)
            {
                HighlightSelection(0);
            }
            else
            {
                ToggleButtons();
            }
            ApplicationData.Collect = true;
        }

        /// <summary>
        /// Empties the ListView and refills it from the cache with the items of the chosen group,
        /// or of every group for the all-images entry.
        /// </summary>
        private void FilterPhotoList(string selectedGroup)
        {
            // Selected items are remembered before clearing so the selection can survive the
            // refill.
            List<ListViewItem> previouslySelected = new List<ListViewItem>();
            foreach (ListViewItem item in _photoList.SelectedItems)
            {
                previouslySelected.Add(item);
            }

            _photoList.BeginUpdate();
            _photoList.Items.Clear();

            List<ListViewGroup> shownGroups = new List<ListViewGroup>();
            if (selectedGroup == GetAllImagesFilterString())
            {
                foreach (ListViewGroup listGroup in _photoList.Groups)
                {
                    shownGroups.Add(listGroup);
                }
            }
            else
            {
                // A name with no matching group leaves the list empty.
                ListViewGroup selected = _photoList.Groups[selectedGroup];
                if (selected != null)
                {
                    shownGroups.Add(selected);
                }
            }

            foreach (ListViewGroup shownGroup in shownGroups)
            {
                List<ListViewItem> groupItems = _allPhotoListItems.GetItemsWithGroupSet(shownGroup);
                if (groupItems != null)
                {
                    _photoList.Items.AddRange(groupItems.ToArray());
                }
            }

            // keep the selection if it is still visible
            bool selectionVisible = false;
            // Items filtered out lose selection and focus; if none of the old selection is still
            // shown, the first row is selected.
            foreach (ListViewItem item in previouslySelected)
            {
                if (!_photoList.Items.Contains(item))
                {
                    item.Selected = false;
                    item.Focused = false;
                }
                else
                {
                    selectionVisible = true;
                }
            }

            if (!selectionVisible && _photoList.Items.Count > 0)
            {
                _photoList.SelectedIndices.Clear();
                _photoList.SelectedIndices.Add(0);
            }
            _photoList.EndUpdate();
        }

        /// <summary>
        /// Selects the row at index and displays it; index must be a valid row of the current list.
        /// </summary>
        protected void HighlightSelection(int index)
        {
            List<ListViewItem> selectItems = new List<ListViewItem>();
            selectItems.Add(_photoList.Items[index]);
            HighlightSelection(selectItems);
        }

        /// <summary>
        /// Adds the given items to the selection without clearing others, focuses the last one and
        /// shows its data.
        /// </summary>
        protected void HighlightSelection(List<ListViewItem> selectItems)
        {
            if (selectItems == null || selectItems.Count == 0)
            {
                return;
            }

            foreach (ListViewItem item in selectItems)
            {
                item.Selected = true;
            }

            // display the last of the selected items
            ListViewItem lastItem = selectItems[selectItems.Count - 1];
            // The list gets focus and is scrolled so the last item is visible before its data is
            // displayed.
            _photoList.Select();
            _photoList.EnsureVisible(lastItem.Index);
            _photoList.Refresh();
            lastItem.Focused = true;
            DisplayImageInfo((PhotoObject)lastItem.Tag);
        }

        /// <summary>
        /// Moves the selection one step: commits the date and any pending description, clears the
        /// selection, then selects the row at the first selected index plus the enum value of
        /// direction.
        /// </summary>
        private void SelectNextOrPrevious(IconImageList.NextPrevious direction)
        {
            if (_photoList.Items.Count == 0)
            {
                return;
            }

            // The date is committed only while _itemIndex points at an existing row.
            if (_itemIndex >= 0 && _itemIndex < _photoList.Items.Count)
            {
                SaveDate();
            }

            // With nothing selected the start index is -1.
            int currentIndex = _photoList.SelectedItems.Count > 0 ? _photoList.SelectedItems[0].Index : -1;

            // The pending note save and the selection clear must not count as user edits.
            _suspendChanging = true;
            if (!_noteSaved)
            {
                _descriptionEdit_Save();
            }
            _photoList.SelectedItems.Clear();
            _suspendChanging = false;

            int targetIndex = currentIndex + (int)direction;
            // A target outside the list leaves nothing selected.
            if (targetIndex >= 0 && targetIndex < _photoList.Items.Count)
            {
                // Selecting the target raises the selection handler, which displays it;
                // _updatingDate keeps date saving and validation quiet meanwhile.
                _updatingDate = true;
                _photoList.Items[targetIndex].Selected = true;
                _updatingDate = false;
            }

            // Focus goes back to the name box or the description editor if that field had focus
            // when the button was pressed.
            if (_focusImageTypeEdit)
            {
                _imageTypeEdit.SelectAll();
                _imageTypeEdit.Focus();
                return;
            }

            if (_focusDescriptionEdit)
            {
                _descriptionEdit.SetCaretToEndOfDoc();
                _descriptionEdit.Focus();
            }
        }

        /// <summary>
        /// The column is sized again once the control has its real size.
        /// </summary>
        private void ImageViewerControl_Load(object sender, EventArgs e)
        {
            // size the column so no scrollbars appear in the thumbnail list
            if (_photoList.Columns.Count > 0)
            {
                _photoList.Columns[0].Width =  _photoList.ClientRectangle.Width;
            }
            // The multiple selection label shares the picture panel with the preview and stays
            // hidden until several items are selected.
            _lblMultipleSelected.Visible = false;
        }

        /// <summary>
        /// Shows a row's full name as a tooltip only when its label is too narrow for the text.
        /// </summary>
        private void _photoList_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem item = _photoList.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                // create tooltip for item if it exceeds the width of the label
                if (Core.UI.StringUtil.ExceedsWidth(_photoListGraphics, item.Text, item.Font, item.GetBounds(ItemBoundsPortion.Label).Width))
                {
                    // The tooltip is reset only when its text differs, so moving within the same
                    // row does not restart it.
                    if (item.Text != _toolTip.GetToolTip(_photoList))
                    {
                        _toolTip.SetToolTip(_photoList, item.Text);
                        _toolTip.Active = true;
                    }
                    return;
                }
            }
            // Outside any truncated label the tooltip is cleared and switched off.
            _toolTip.SetToolTip(_photoList, "");
            _toolTip.Active = false;
        }

        /// <summary>
        /// Leaving the date box commits the date to the selected photos.
        /// </summary>
        private void _dateTaken_Leave(object sender, EventArgs e)
        {
            SaveDate();
        }

        /// <summary>
        /// Writes each selected photo as a JPEG into a chosen folder, optionally with annotations
        /// burned in, and ends with a summary of how many succeeded.
        /// </summary>
        public void _miExport_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog exportFolder = new FolderBrowserDialog();
            exportFolder.SelectedPath = _lastSelectedExportPath;

            if (exportFolder.ShowDialog(this) == DialogResult.OK)
            {
                string folderPath = exportFolder.SelectedPath;
                _lastSelectedExportPath = folderPath;
                if (_photoList.SelectedItems.Count > 0)
                {
                    int numFailed = 0;
                    int i = 0;
                    // c is the position of the last selected row; the loop runs from the last
                    // selected to the first.
                    int c = _photoList.SelectedItems.Count - 1;

					using (WaitIndicator wind = new WaitIndicator())
					{
                        // count is the digit count of the total row count; with 120 rows, row 7 is
                        // written as 007 followed by an underscore and the legalized title.
                        int count = _photoList.Items.Count.ToString().Length;
                        // save off the images
                        for (i = c; i >= 0; i--)
                        {
                            int index = _photoList.SelectedIndices[i];
                            PhotoObject photoObject = (PhotoObject)_photoList.Items[index].Tag;

                            // Pixels are fetched from the document first, since loaded photos may
                            // not hold them yet.
                            GetSingleImageBytes( photoObject.OldID );
                            bool success = true;

                            string result = index.ToString();
                            while (result.Length < count)
                            {
                                result = "0" + result;
                            }

                            // ensure the file name is legal
                            string imageName = SysFile.MakeFileNameLegal(photoObject.Title);

                            string fileName = folderPath + "\\" + result + "_" + imageName + ".jpg";

                            // For an existing file, No skips this photo and counts it as failed;
                            // Cancel stops the whole export with no summary, keeping files already
                            // written.
                            if (File.Exists(fileName))
                            {
                                DialogResult dr = MessageBoxOld.YesNoCancelQuestion(RS.SUITE_UI_IMAGE_VIEW_OVERWRITE((object)fileName));
                                if (dr != DialogResult.Yes)
                                {
                                    success = false;
                                    numFailed++;
                                }
                                if (dr == DialogResult.Cancel)
                                {
                                    Cursor = Cursors.Default;
                                    return;
                                }
                            }
                            if (success)
                            {
                                try
                                {
                                    // FileMode.Create overwrites the existing file the user has
                                    // just agreed to replace.
                                    FileStream fs = new FileStream(fileName, FileMode.Create);
                                    // With the checkbox set, the annotation layer is combined into
                                    // the written bytes; otherwise the raw image bytes are
                                    // written.
                                    if (this._cbExportAnnotations.Checked)
                                    {
                                        byte[] bytes = XImage.GetAnnotatedImageBytes(photoObject.ImageBytes, photoObject.AnnotationBytes);
                                        fs.Write(bytes, 0, bytes.Length);
                                    }
                                    else
                                    {
                                        fs.Write(photoObject.ImageBytes, 0, photoObject.ImageBytes.Length);
                                    }
                                    fs.Close();
                                }
                                catch( Exception ex )
                                {
                                    string error = RS.SUITE_UI_IMAGE_VIEW_WRITE_ERROR((object)fileName);

                                    // A write error counts as a failure and shows a warning naming
                                    // the file.
                                    numFailed++;
                                    if (ex.Message != null)
                                    {
                                        MessageBoxOld.WarningNoParent(error);
                                    }
                                }
                            }
                        }

                        string exportResult;
                        // With 5 selected and 1 failed, the summary reports 4 of 5.
                        if (numFailed > 0)
                        {
                            exportResult = RS.SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS_FORMAT((object)(_photoList.SelectedItems.Count - numFailed), (object)_photoList.SelectedItems.Count);
                        }
                        else
                        {
                            exportResult = RS.SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS;
                        }
                        MessageBoxOld.InfoNoParent(exportResult);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected photos without the confirmation prompt the Remove button shows.
        /// </summary>
        public void _miRemove_Click(object sender, System.EventArgs e)
		{
            RemoveImage();
		}

		/// <summary>
		/// Toggles between the enlarged view, where the picture fills the control and editing
		/// controls are hidden, and the normal layout; the control is hidden during the change.
		/// </summary>
		private void _btnFullView_Click(object sender, System.EventArgs e)
		{
			if( !_isFull )
			{
				using (WaitIndicator wind = new WaitIndicator())
				{
					this.Hide();

					_btnFullView.Text = RS.NORMAL_VIEW;
					// Only Left and Top of this rectangle are restored; the normal size is
					// recomputed from the control size.
					_prevImageRect = new System.Drawing.Rectangle(_picturePanel.Left, _picturePanel.Top, _picturePanel.Width, _picturePanel.Height);
					_picturePanel.Left = 5;

					// The panel fills the control except a 55-pixel strip at the bottom for the
					// button row.
					_picturePanel.Height = this.Height - 55;
					_picturePanel.Width = this.Width - 5;

					_photoList.Hide();
					_descriptionLabel.Hide();
					_descriptionEdit.Hide();
					_imageTypeLabel.Hide();
					_imageTypeEdit.Hide();

                    _txtTakenBy.Hide();
                    _lblTakenBy.Hide();
                    _cbExclude.Hide();
                    _dateTakenLabel.Hide();
					_dateTaken.Hide();

					_loadImagesButton.Hide();

                    _acquireButton.Hide();

					_aerialDownloadButton.Hide(); 

                    _filterByCbx.Hide();
                    _filterLbl.Hide();
                    
					// The buttons under the picture shift left by the list width plus 8; with a
					// 201-wide list that is 209 pixels, reversed on return.
					_rotateCWBtn.Left -= (_photoList.Width + 8);
					_rotateCCWBtn.Left -= (_photoList.Width + 8);
					_annotationsBtn.Left -= (_photoList.Width + 8);

                    // Runs while _isFull is still false, so the show annotations checkbox goes
                    // beside the annotation button under the enlarged picture.
                    ResetButtonPositions();
                    ChangeTabIndexForView(true);

					_isFull = true;

					// The host is told after the layout change but before the control is shown
					// again.
					if( FullView != null )
						FullView(this, new EventArgs());

					this.Show();
				}
			}
			else
			{
				using (WaitIndicator wind = new WaitIndicator())
				{
					this.Hide();

					_btnFullView.Text = RS.ENLARGE_VIEW;
					_picturePanel.Left = _prevImageRect.Left;
					_picturePanel.Top = _prevImageRect.Top;
					// With a 740 by 585 control, a 201-wide list at left 5 and top 11, the panel
					// becomes 529 wide and 314 high.
					_picturePanel.Width = this.Width - _photoList.Width - _photoList.Left - 5;
					_picturePanel.Height = this.Height - _picturePanel.Top - 260;

					_photoList.Show();
					_descriptionLabel.Show();
					_descriptionEdit.Show();
					_imageTypeLabel.Show();
					_imageTypeEdit.Show();

                    _txtTakenBy.Show();
                    _lblTakenBy.Show();
                    _cbExclude.Show();
                    _dateTakenLabel.Show();
					_dateTaken.Show();

                    _loadImagesButton.Show();

                    // The aerial button returns only when allowed.
                    if (_allowAerialDownload)
                        _aerialDownloadButton.Show();

                    _filterByCbx.Show();
                    _filterLbl.Show();
                    // The filter controls are shown and then hidden again if there are too few
                    // groups to choose between.
                    SetFilterVisibility();

                    // Re-evaluates whether Acquire is shown and repositions the bottom buttons.
                    SetupAcquireButton();

                    // Runs while _isFull is still true, which places the annotation checkboxes
                    // beside the Load Images row in the normal layout.
                    ResetButtonPositions();

					_rotateCWBtn.Left += (_photoList.Width + 8);
					_rotateCCWBtn.Left += (_photoList.Width + 8);
					_annotationsBtn.Left += (_photoList.Width + 8);

                    ChangeTabIndexForView(false);

					_isFull = false;

					if( NormalView != null )
						NormalView(this, new EventArgs());

					this.Show();
				}
			}
        }

        /// <summary>
        /// Chains the tab order of the view buttons; the normal layout gives full view 4, export 5,
        /// remove 6, previous 7 and next 8 after the annotation button at 3.
        /// </summary>
        private void ChangeTabIndexForView(bool IsFull)
        {
            // In the enlarged view the annotation checkboxes follow the annotation button, pushing
            // the full view button to 6 and next to 10.
            if (IsFull)
            {
                _showAnnotationsChk.TabIndex = (short) (_annotationsBtn.TabIndex + 1);
                _cbExportAnnotations.TabIndex = (short) (_showAnnotationsChk.TabIndex + 1);
                _btnFullView.TabIndex = (short) (_cbExportAnnotations.TabIndex + 1);
            }
            else
            {
                _showAnnotationsChk.TabIndex = (short)(_filterByCbx.TabIndex + 1);
                _cbExportAnnotations.TabIndex = (short)(_showAnnotationsChk.TabIndex + 1);
                _btnFullView.TabIndex = (short)(_annotationsBtn.TabIndex + 1);
            }
            _btnExport.TabIndex = (short)(_btnFullView.TabIndex + 1);
            _removeButton.TabIndex = (short)(_btnExport.TabIndex + 1);
            _previousButton.TabIndex = (short)(_removeButton.TabIndex + 1);
            _nextButton.TabIndex = (short)(_previousButton.TabIndex + 1);
        }

        // DESCRIPTION: This changes the initial top positioning of some of the
        //  buttons so that we have more room on the dialog for large images.
        // RETURNS:
        //	void
        private void ResetButtonPositions()
        {
            // The button row sits 2 pixels under the picture panel; a panel at top 11 and 315 high
            // puts it at 328.
            int topDiff = _picturePanel.Top + _picturePanel.Height + 2;
            // Reads _isFull as currently set; _btnFullView_Click calls this before it flips the
            // flag.
            if (!_isFull)
            {
                _showAnnotationsChk.Top = topDiff;
                _showAnnotationsChk.Left = _annotationsBtn.Left + _annotationsBtn.Width + 15;
            }
            else
            {
                _showAnnotationsChk.Top = _loadImagesButton.Top;
                _showAnnotationsChk.Left = _descriptionEdit.Left;
            }
            // The export-with-annotations checkbox always sits 3 pixels below the show annotations
            // checkbox.
            _cbExportAnnotations.Top = _showAnnotationsChk.Bottom + 3;
            _cbExportAnnotations.Left = _showAnnotationsChk.Left;
            _btnFullView.Top = topDiff;
            _btnExport.Top = topDiff;
            _removeButton.Top = topDiff;
            _previousButton.Top = topDiff;
            _nextButton.Top = topDiff;
            _rotateCWBtn.Top = topDiff;
            _rotateCCWBtn.Top = topDiff;
            _annotationsBtn.Top = topDiff;
        }

        private void _annotationsBtn_Click(object sender, EventArgs e) 
        {
            // Opens the annotation editor on the current photo's pixels; OnCloseAnnotations stores
            // the result.
            AddAnnotations(this, GetImageBytes(), _curPhotoObject, _annotationParams, OnCloseAnnotations);
        }

        /// <summary>
        /// Shared close handler: when the dialog was accepted, the new annotation layer is
        /// PNG-encoded into the photo and the tool settings are copied back into annotationParams.
        /// </summary>
        internal static void CommonAnnotationsClose(ImageAnnotationFormModel closedModel, Ixrerio.Busi.PhotoObject curPhotoObject, AnnotationParams annotationParams)
        {
            if (!closedModel.DialogAccepted) return;

            BitmapSource newLayer = closedModel.GetNewAnnotatedImageLayer();

            MemoryStream ms = new MemoryStream();
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(newLayer));
            encoder.Save(ms);
            // The buffer of the MemoryStream is stored as the photo's annotation bytes.
            curPhotoObject.AnnotationBytes = ms.GetBuffer();
            
            // Colors are converted from WPF media colors back to System.Drawing colors.
            annotationParams.FillColor = closedModel.RectFillColor.MediaColorToDrawingColor();
            annotationParams.FontName = closedModel.FontName;
            annotationParams.FontSize = closedModel.FontSize;
            annotationParams.LineColor = closedModel.LineColor.MediaColorToDrawingColor();
            annotationParams.LineWidth = closedModel.LineWidth;
        }

        private void OnCloseAnnotations(ImageAnnotationFormModel closedModel)
        {
            // A cancelled dialog changes nothing, not even the usage count.
            if (!closedModel.DialogAccepted) return;

            CommonAnnotationsClose(closedModel, _curPhotoObject, _annotationParams);
            UpdateImage();
            // The preview is redrawn with the new layer and the feature use is counted before the
            // change is flagged.
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.AddNewAnnotation);
            HasChanged = true;
        }

        /// <summary>
        /// Opens the WPF annotation dialog modally over parent, seeded with the photo, its existing
        /// annotation layer and the last tool settings; ClosedMethod runs when the window closes.
        /// </summary>
        internal static void AddAnnotations(System.Windows.Forms.IWin32Window parent, byte[] imageBytes, Ixrerio.Busi.PhotoObject curPhotoObject, AnnotationParams annotationParams, Presenter<ImageAnnotationFormModel>.ClosedAction ClosedMethod)
        {
            // Nothing opens when no pixels are available.
            if (imageBytes == null) return;

            BitmapSource image = BitmapSourceFromBytes(imageBytes);
            BitmapSource layer = BitmapSourceFromBytes(curPhotoObject.AnnotationBytes);

            // A photo without annotation bytes starts with a blank layer.
            ImageAnnotationFormModel model = layer == null ? new ImageAnnotationFormModel(image) : new ImageAnnotationFormModel(image, layer);
            model.FontName = annotationParams.FontName;
            model.FontSize = annotationParams.FontSize;
            // Rectangles and ellipses share the one fill color.
            model.RectFillColor = model.EllipseFillColor = annotationParams.FillColor.DrawingColorToMediaColor();
            model.LineWidth = annotationParams.LineWidth;
            model.LineColor = annotationParams.LineColor.DrawingColorToMediaColor();

            ImageAnnotationFormPresenter presenter = new ImageAnnotationFormPresenter(model);
            presenter.WindowClosedEvent += ClosedMethod;

            ImageAnnotationFormView view = new ImageAnnotationFormView();
            view.Initialize(presenter);

            // The WinForms owner is attached so the WPF dialog stays above it.
            view.SetOwner(parent);
            view.ShowDialog();
        }

        /// <summary>
        /// Wraps the bytes in a WPF BitmapImage; null input gives null, and the stream is left open
        /// for the image to read from.
        /// </summary>
        static BitmapSource BitmapSourceFromBytes(byte[] imageBytes)
        {
            if(imageBytes == null) return null;
            MemoryStream stream = new MemoryStream(imageBytes);
            BitmapImage result = new BitmapImage();
            result.BeginInit();
            result.StreamSource = stream;
            result.EndInit();
            return  result;
        }

        /// <summary>
        /// Returns the current photo's pixels, fetching them from the document first unless they
        /// came from a file; null when no photo is shown or nothing could be fetched.
        /// </summary>
        private byte[] GetImageBytes()
        {
            if (_curPhotoObject == null) return null;
            if (!_curPhotoObject.IsLoadFromFile)
                GetSingleImageBytes(_curPhotoObject.OldID);

            return _curPhotoObject.MyImageBytes;
        }


        /// <summary>
        /// Rotates every selected photo and its annotation layer by 90 degrees, re-encodes them,
        /// detaches each photo from its document entry and swaps in a new thumbnail.
        /// </summary>
        private void _rotateBtn_Click(object sender, EventArgs e)
        {
            using (WaitIndicator wind = new WaitIndicator())
            {
                // _deleting keeps the selection handler from redisplaying while thumbnails and
                // selection are rebuilt.
                _deleting = true;               //Our common flag for disabling UI updates, we are about to mess them up temporarily.
                int total = _photoList.SelectedItems.Count;
                if (total > 0)
                {
                    RotateFlipType rotFlip;
                    // Clockwise is Rotate90FlipNone, counter-clockwise Rotate270FlipNone.
                    if (sender == _rotateCWBtn)
                        rotFlip = RotateFlipType.Rotate90FlipNone;
                    else
                        rotFlip = RotateFlipType.Rotate270FlipNone;

                    List<int> itemIndexes = new List<int>();
                    try
                    {
                        int firstIndex = -1;
                        // Selected rows are processed from the last to the first, so firstIndex
                        // ends up as the last selected row.
                        for (int i = total - 1; i >= 0; i--)
                        {
                            int index = _photoList.SelectedIndices[i];

                            if (firstIndex == -1)
                                firstIndex = index;

                            PhotoObject pObject = (PhotoObject)_photoList.Items[index].Tag;
                            // The image pixels may not be loaded yet; fetch them from the document first.
                            if (!pObject.IsLoadFromFile)
                                GetSingleImageBytes(pObject.OldID);

                            byte[] bArray = pObject.MyImageBytes;

                            if (bArray != null)
                            {
                                MemoryStream ms = new MemoryStream(bArray, false);
                                Image image = Image.FromStream(ms, true);

                                ms.Close();

                                // rotate
                                image.RotateFlip(rotFlip);

                                // The rotated image is re-encoded as JPEG, so each rotation
                                // re-compresses the pixels.
                                ms = new MemoryStream();
                                image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                                bArray = ms.ToArray();
                                ms.Close();

                                // rotate the annotation
                                if (pObject.AnnotationBytes != null)
                                {
                                    // The annotation layer is rotated the same way and stored as
                                    // PNG so it stays aligned with the image.
                                    ms = new MemoryStream(pObject.AnnotationBytes, false);
                                    Image annotation = Image.FromStream(ms, true);
                                    try
                                    {
                                        ms.Close();

                                        // rotate
                                        annotation.RotateFlip(rotFlip);

                                        ms = new MemoryStream();
                                        annotation.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                        byte[] bytes = ms.ToArray();
                                        ms.Close();

                                        pObject.AnnotationBytes = bytes;
                                    }
                                    finally
                                    {
                                        annotation.Dispose();
                                    }
                                }

                                // With the pixels now local and OldID set to 0, SaveImages writes
                                // the rotated bytes as a new image instead of fetching the old
                                // ones.
                                pObject.ImageBytes = bArray;
                                pObject.IsLoadFromDoc = false;
                                pObject.IsLoadFromFile = true;
                                pObject.OldID = 0;  //Break PhotoObject's ties to Doc.
                                HasChanged = true;

                                // replace the icon image
                                int curImageIndex = _photoList.Items[index].ImageIndex;
                                // Rows whose icon index is above the removed one are shifted down
                                // first; removing icon 3 of 6 moves a row at icon 5 to 4.
                                AdjustID(curImageIndex);
                                Image curImage = _iconImageList.Images[curImageIndex];
                                _iconImageList.Images.RemoveAt(curImageIndex);
                                curImage.Dispose();
                                // The rotated image's thumbnail is appended, so the row takes the
                                // last icon index.
                                AddImageToIconImageList(image);
                                _photoList.Items[index].ImageIndex = _iconImageList.Images.Count - 1;
                                itemIndexes.Add(index);
                            }
                        }
                        // Every rotated row is selected again, since the icon swaps disturb the
                        // selection.
                        for (int i = itemIndexes.Count, j = 0; j < i; ++j)
                        {
                            _photoList.Items[itemIndexes[j]].Selected = true;
                        }
                        // Displays the row handled first, which is the last selected one.
                        HighlightSelection(firstIndex);
                        ToggleButtons();
                    }
                    finally
                    {
                        _deleting = false;            //Allow UI updates to resume
                    }
                }
            }
        }

        private void _btnExport_Click(object sender, EventArgs e)
        {
			// The Export button shares the export menu handler.
			_miExport_Click(sender, e);
        }

        /// <summary>
        /// need to call AFTER all other methods that draw FROM the
        /// "RTE source" because it will obliterate the data it's looking AT.
        /// </summary>
        private void UpdateImage()
        {
            // Skips while already drawing or when the picture box has no area.
            if (_displayingImage || _imageView.Width < 1 || _imageView.Height < 1)
                return;

            try
            {
                _displayingImage = true;
                byte[] bytes = GetImageBytes();
                // No pixels leaves the previous preview in place.
                if (bytes == null) return;
                byte[] annotationBytes = null;
                // The annotation layer is combined only while annotations are shown.
                if (_showAnnotations)
                    annotationBytes = _curPhotoObject.AnnotationBytes;
                
                Bitmap newImage = XImage.CombineImageWithAnnotation(bytes, annotationBytes);
                // The old preview bitmap is disposed before the new one replaces it.
                if (_imageView.Image != null)
                { // release the previous bitmap
                    _imageView.Image.Dispose();
                    _imageView.Image = null;
                }
                _imageView.Image = newImage;
            }
            catch { }
            finally
            {
                // Errors while drawing are swallowed; the preview is shown again unless several
                // items are selected, where the multiple selection label covers it.
                _displayingImage = false;
                if (_photoList.SelectedItems.Count <= 1)
                    _imageView.Visible = true;
            }
        }

        /// <summary>
        /// Stores the editor's plain Text, not its RTF content, on the last selected photo and
        /// marks the note saved.
        /// </summary>
        void _descriptionEdit_Save()
        {
            if (_photoList.SelectedItems.Count > 0)
            {
                PhotoObject photo = _photoList.SelectedItems[_photoList.SelectedItems.Count - 1].Tag as PhotoObject;
                if (photo != null)
                {
                    photo.Description = _descriptionEdit.RtfEditor.Text;
                }
                _noteSaved = true;
            }
        }

        void _descriptionEdit_TextHasChanged(object sender, EventArgs e)
        {
            // Marks the note as pending so moving to another image saves it first.
            _noteSaved = false;
            HasChanged = true;
        }

        /// <summary>
        /// Disabling turns off both SaveDate's validity check and the date box's Validating check.
        /// </summary>
        [DefaultValue(true)]
        public bool DoValidation
        { 
            get { return _doValidation; }
            set { _doValidation = value; }
        }

        /// <summary>
        /// Private; changed only through SetIsReadOnly.
        /// </summary>
        [DefaultValue(false)]
        private bool IsReadOnly { get; set; }

        /// <summary>
        /// Hiding edit options removes every editing control and grows the picture; the aerial
        /// button is affected only when aerial downloads are allowed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool HideEditOptions
        {
            get
            {
                return _hideEditOptions;
            }
            set
            {
                _hideEditOptions = value;
                _annotationsBtn.Visible = !value;
                _lblTakenBy.Visible = !value;
                _takenByLink.Visible = !value;
                _txtTakenBy.Visible = !value;
                _descriptionEdit.Visible = !value;
                _descriptionEditLink.Visible = !value;
                _descriptionLabel.Visible = !value;
                _dateTaken.Visible = !value;
                _dateTakenLabel.Visible = !value;
                _dateTakenLink.Visible = !value;
                _cbExclude.Visible = !value;
                _cbExcludeLink.Visible = !value;
                _cbExportAnnotations.Visible = !value;
                _showAnnotationsChk.Visible = !value;
                _acquireButton.Visible = !value;
                if (_allowAerialDownload)
                {
                    _aerialDownloadButton.Visible = !value;
                }

                _btnFullView.Visible = ! value;
                // The panel takes the whole height except a 62-pixel strip, whichever value is
                // set.
                _picturePanel.Height = this.Height - 62;
                // The button row is moved under the resized panel, and the name box, its label and
                // Load Images are then lined up 3 pixels below Export.
                ResetButtonPositions();
                // move up to align with _btnExport
                _imageTypeEdit.Top = _imageTypeLabel.Top = _loadImagesButton.Top = _btnExport.Bottom + 3;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Core.Sys.XWDateTime DefaultDate
        {
            get
            {
                return _defaultDate;
            }
            set
            {
                _defaultDate = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowAnnotations
        {
            get
            {
                return _showAnnotations;
            }
            set
            {
                // Setting Checked raises CheckedChanged when the value differs, which redraws the
                // preview.
                _showAnnotations = value;
                _showAnnotationsChk.Checked = _showAnnotations;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ExportWithAnnotations
        {
            get
            {
                return _cbExportAnnotations.Checked;
            }
            set
            {
                _cbExportAnnotations.Checked = value;
            }
        }

        public System.Drawing.Color AnnotationLineColor
        {
            get
            {
                return _annotationParams.LineColor;
            }
            set
            {
                _annotationParams.LineColor = value;
            }
        }

        public int AnnotationLineWidth
        {
            get
            {
                return _annotationParams.LineWidth;
            }
            set
            {
                // Widths below 1 are raised to 1, so 0 becomes 1.
                _annotationParams.LineWidth = Math.Max(value, 1);
            }
        }

        public System.Drawing.Color AnnotationFillColor
        {
            get
            {
                return _annotationParams.FillColor;
            }
            set
            {
                _annotationParams.FillColor = value;
            }
        }

        public string AnnotationFontName
        {
            get
            {
                return _annotationParams.FontName;
            }
            set
            {
                // Null or empty font names fall back to Arial.
                if (value == null || value.Length == 0)
                {
                    _annotationParams.FontName = "Arial";
                }
                else
                {
                    _annotationParams.FontName = value;
                }
            }
        }

        public int AnnotationFontSize
        {
            get
            {
                return _annotationParams.FontSize;
            }
            set
            {
                // Sizes below 1 are raised to 1.
                _annotationParams.FontSize = Math.Max(value, 1);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string AnnotationTextBackground
        {
            get
            {
                return _annotationParams.TextBackground;
            }
            set
            {
                // Null or empty values keep the previous background.
                if (!string.IsNullOrEmpty(value))
                {
                    _annotationParams.TextBackground = value;
                }
            }
        }

        public void DisableAnnotationAndExport()
        {
            _annotationsBtn.Enabled = false;
            _cbExportAnnotations.Enabled = false;
            _showAnnotationsChk.Enabled = false;
            // _canExport stays false afterwards, so ToggleButtons never enables Export again.
            _canExport = false;
            _btnExport.Enabled = false;            
        }

        private void _showAnnotationsChk_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws the preview with or without the annotation layer.
            _showAnnotations = _showAnnotationsChk.Checked;
            UpdateImage();
        }

        /// <summary>
        /// With exactly one selected photo the taker is written while typing; several selected
        /// photos are handled on Leave instead.
        /// </summary>
        private void _txtTakenBy_TextChanged(object sender, EventArgs e)
        {
            if (_photoList.SelectedItems.Count == 1 &&
                _photoList.Items.Count != 0)
            {
                PhotoObject photo = (PhotoObject)_photoList.SelectedItems[0].Tag;

                if (photo.TakenBy != _txtTakenBy.Text)
                {
                    photo.TakenBy = _txtTakenBy.Text;
                    HasChanged = true;
                }
            }
        }

        private void _txtTakenBy_Leave(object sender, EventArgs e)
        {
            int count = _photoList.SelectedItems.Count;

            // With several photos selected, the typed taker is applied to all of them when the box
            // loses focus.
            if (count > 1)
            {
                for (int x = 0; x < count; x++)
                {
                    PhotoObject photo = (PhotoObject)_photoList.SelectedItems[x].Tag;

                    if (photo.TakenBy != _txtTakenBy.Text)
                    {
                        photo.TakenBy = _txtTakenBy.Text;
                        HasChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// The checkbox value is written to every selected photo when it loses focus, also for a
        /// single one.
        /// </summary>
        private void _cbExclude_Leave(object sender, EventArgs e)
        {
            int count = _photoList.SelectedItems.Count;

            if (count > 0)
            {
                for (int x = 0; x < count; x++)
                {
                    PhotoObject photo = (PhotoObject)_photoList.SelectedItems[x].Tag;

                    if (photo.ExcludeFromReports != _cbExclude.Checked)
                    {
                        photo.ExcludeFromReports = _cbExclude.Checked;
                        HasChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the form's accept button so Enter inside the description goes to the editor; it
        /// is restored on Leave.
        /// </summary>
        private void _descriptionEdit_Enter(object sender, EventArgs e)
        {
            SaveParentAcceptButton();
        }

        /// <summary>
        /// These link handlers reveal a field hidden because the selected photos disagree, so one
        /// value can be entered for all of them.
        /// </summary>
        private void _takenByLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _takenByLink.Visible = false;
            _txtTakenBy.Visible = true;
            _txtTakenBy.Focus();
        }

        private void _dateTakenLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _dateTakenLink.Visible = false;
            _dateTaken.Visible = true;
            _dateTaken.Focus();
        }

        private void _descriptionEditLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _descriptionEditLink.Visible = false;
            // The description editor stays visible during multi-selection and is only disabled, so
            // the link enables it.
            _descriptionEdit.Enabled = true;
            _descriptionEdit.Focus();
        }

        private void _cbExcludeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _cbExcludeLink.Visible = false;
            _cbExcludeLabel.Visible = false;
            _cbExcludeLabel.Focus();
            _cbExclude.Visible = true;
        }

        /// <summary>
        /// Does nothing unless the control sits on a Form.
        /// </summary>
        private void SaveParentAcceptButton()
        {
            if (this.TopLevelControl == null)
                return;

            Form parentForm = this.TopLevelControl as Form;
            if (parentForm == null)
                return;

            // The current accept button is kept for RestoreParentAcceptButton.
            _parentAcceptButton = (Button)parentForm.AcceptButton;
            parentForm.AcceptButton = null;
        }

        private void RestoreParentAcceptButton()
        {
            if (this.TopLevelControl == null)
                return;

            Form parentForm = this.TopLevelControl as Form;
            if (parentForm == null)
                return;

            // Puts back the button saved when the description editor got focus.
            parentForm.AcceptButton = _parentAcceptButton;
        }

        /// <summary>
        /// Displays the common data between the selected images
        /// </summary>
        private void DisplayCommonData()
        {
            // Every shared field starts hidden behind its various values link; fields whose values
            // match across all selected photos are shown again below with the shared value.
            _txtTakenBy.Visible = false;
            _descriptionEdit.Enabled = false;
            _dateTaken.Visible = false;
            _cbExclude.Visible = false;

            // Enabled states follow read-only mode; the name box stays disabled since names are
            // never shared.
            _txtTakenBy.Enabled = !IsReadOnly;
            _dateTaken.Enabled = !IsReadOnly;
            _cbExclude.Enabled = !IsReadOnly;
            _imageTypeEdit.Enabled = false;
            _imageTypeLabel.Enabled = false;

            _takenByLink.Visible = true;
            _dateTakenLink.Visible = true;
            _descriptionEditLink.Visible = true;
            _cbExcludeLink.Visible = true;
            _cbExcludeLabel.Visible = true;

            int count = _photoList.SelectedItems.Count;

            PhotoObject zeroObject = (PhotoObject)_photoList.SelectedItems[0].Tag;

            bool useTakenBy = true;
            bool useDescription = true;
            bool useDate = true;
            bool useCbx = true;

            // Each selected photo after the first is compared with the first; takers A, A and B
            // keep the taker link shown.
            for (int x = 1; x < count; x++)
            {
                PhotoObject tempObject = (PhotoObject)_photoList.SelectedItems[x].Tag;

                // An aerial photo among the compared ones locks taker, date and name.
                if (tempObject.IsAerial)
                {
                    _txtTakenBy.Enabled = false;
                    _dateTaken.Enabled = false;
                    _imageTypeEdit.Enabled = false;
                }

                if (zeroObject.TakenBy != tempObject.TakenBy)
                {
                    useTakenBy = false;
                }

                if (zeroObject.Description != tempObject.Description)
                {
                    useDescription = false;
                }

                // Dates are compared by their Date part.
                if (zeroObject.Date.Date != tempObject.Date.Date)
                {
                    useDate = false;
                }

                if (zeroObject.ExcludeFromReports != tempObject.ExcludeFromReports)
                {
                    useCbx = false;
                }
            }

            if (useTakenBy)
            {
                _takenByLink.Visible = false;
                _txtTakenBy.Visible = true;
                _txtTakenBy.Text = zeroObject.TakenBy;
            }

            if (useDescription)
            {
                _descriptionEditLink.Visible = false;
                // A shared description is editable unless the control is read-only.
                _descriptionEdit.Enabled = !IsReadOnly;
                _descriptionEdit.RtfContent = zeroObject.Description;
            }

            if (useDate)
            {
                _dateTakenLink.Visible = false;
                _dateTaken.Visible = true;
                _dateTaken.Date = zeroObject.Date;
            }

            if (useCbx)
            {
                _cbExcludeLink.Visible = false;
                _cbExcludeLabel.Visible = false;
                _cbExclude.Visible = true;
                _cbExclude.Checked = zeroObject.ExcludeFromReports;
            }
        }

        private void _acquireButton_Click(object sender, EventArgs e)
        {
            // Set before Select so the scanner dialogs' window messages already reach TWAIN
            // through WndProc.
            _twainMessages = true;
            // Cancelling or failing the source selection aborts without counting usage or
            // acquiring.
            if (_twain.Select() != Twain.ReturnCode.Success)
            {
                return;
            }

            Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.UseTwainAcquire);
            _twain.Acquire();
        }

        /// <summary>
        /// Adds every scanned page as a new photo, then selects the last row and focuses the name
        /// box.
        /// </summary>
        private void _twain_ImageReady()
        {
            foreach (Bitmap bitmap in _twain.Images)
            {
                using (Stream sw = new MemoryStream())
                {
                    // Each page is JPEG-encoded into memory and added under the name Scan, keeping
                    // the stream as its source.
                    bitmap.Save(sw, System.Drawing.Imaging.ImageFormat.Jpeg);
                    sw.Position = 0;
                    AddImage("Scan", sw, false);
                }

                if (_photoList.Items.Count > 0)
                    _photoList.EnsureVisible(_photoList.Items.Count - 1);
                this.Refresh();
            }

            // Any earlier selection is dropped so only the newest scan is highlighted.
            DeselectEverything();


            // visually select the last item added
            if (_photoList.Items.Count > 0)
            {
                _itemIndex = _photoList.Items.Count - 1;
                _imageIndex = _photoList.Items[_itemIndex].ImageIndex;
                HighlightSelection(_itemIndex);
            }
            // The name box gets focus with its text selected so the scan can be renamed straight
            // away.
            _imageTypeEdit.SelectAll();
            _imageTypeEdit.Focus();
        }

        protected override void WndProc(ref Message m)
        {
            // Every message is passed to TWAIN before normal processing once scanning has started.
            if (_twainMessages)
            {
                Twain.WinMsg msg = new Twain.WinMsg(m.LParam, m.WParam, m.Msg, m.HWnd);
                _twain.PassMessage(ref msg);
            }

            base.WndProc(ref m);
        }

        private void _aerialDownloadButton_Click(object sender, EventArgs e)
        {
            // The host decides what the aerial button does.
            if (AerialDownloadClicked != null)
            {
                AerialDownloadClicked(sender, e);
            }
        }

        private void _filterByCbx_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Only user changes arrive here; UpdateFilter's own index changes do not refilter.
            if(_filterByCbx.SelectedItem != null && _filterByCbx.SelectedItem is string)
                FilterPhotoList((string)_filterByCbx.SelectedItem);
        }

        /// <summary>
        /// Holder for the thumbnail abort callback used by CreateSmallImage.
        /// </summary>
        [UsedImplicitly]
        private class Callback
        {
            /// <summary>
            /// Returning false means thumbnail creation is never aborted.
            /// </summary>
            public static bool ThumbnailCallback()
            {
                return false;
            }
        }
    }
}
