/*
 * Lets the user view, add, rename, rotate, remove and export JPEG images kept in an IconImageList,
 * then hands the changed images back to the caller. The caller runs Initialize before the form
 * loads, and the Load event feeds the supplied images into the list. Each selection change raised
 * by the list runs through ToggleButtons and the preview, so button states and the picture follow
 * the selection. OK stores the list's changed images in ChangedImages; Cancel leaves it null and
 * sets Count to -1. Count tracks how many images the list holds, so adding files stops at
 * MAX_IMAGES.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Global;
using RS = Ixrerio.Data.Res.RS;
using CoreRS = Core.Data.Res.RS;

namespace Ixrerio.UI.PLControls {
    public class CustomGraphicViewer : FormBase {
        /// <summary>
        /// Only AddImagesFromFile checks this cap; LoadImages adds the initial images without
        /// testing it.
        /// </summary>
        const int MAX_IMAGES = 100;

        /// <summary>
        /// Stays null until OK is pressed, so a null value after the form closes means Cancel or no
        /// confirmation.
        /// </summary>
        List<IconImage> _changedImages;
        public List<IconImage> ChangedImages {
            get { return _changedImages; }
        }

        /// <summary>
        /// Raised by one per image in LoadImages and per file added, lowered by the selected count
        /// on remove, and set to -1 by Cancel.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// DefaultValue only informs the designer; Initialize sets the real value, which turns off
        /// remove, rename and, through RotateAvailable, rotate.
        /// </summary>
        [DefaultValue( false )]
        bool IsReadOnly { get; set; }

        /// <summary>
        /// True when the name box lost focus to Previous or Next, so SelectNextPrevious can hand
        /// focus back and let the user keep naming while stepping.
        /// </summary>
        bool _focusImageTypeEdit;

        /// <summary>
        /// Set by Initialize and read on Load, so Initialize must run before the form is shown.
        /// </summary>
        List<IconImage> _images;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel _graphicPanel;
        private System.Windows.Forms.PictureBox _graphicPictureBox;
        private ThemableButton _rotateCWBtn;
        private ThemableButton _rotateCCWBtn;
        private System.Windows.Forms.Button _btnExport;
        private System.Windows.Forms.Button _removeButton;
        private System.Windows.Forms.Button _previousButton;
        private System.Windows.Forms.Button _nextButton;
        private System.Windows.Forms.Label _imageTypeLabel;
        private System.Windows.Forms.TextBox _imageTypeEdit;
        private System.Windows.Forms.Button _loadImagesButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private Label _lblMultipleSelected;
        private OpenFileDialog _imageOpenDialog;
        private FolderBrowserDialog _folderBrowserDialog;
        private IconImageList _iconImageList;

        public CustomGraphicViewer() {
            InitializeComponent();
            ReplaceLanguage();
        }

        /// <summary>
        /// Copies the text box limit into the list so that typed names and stored names share one
        /// maximum length.
        /// </summary>
        public void Initialize( IXm8State xm8Sate, List<IconImage> images, bool isReadOnly ) {
            _images = images;

            IsReadOnly = isReadOnly;

            _iconImageList.NamesMaxLength = _imageTypeEdit.MaxLength;
        }

        /// <summary>
        /// Selecting index 0 after loading raises SelectedIconChanged, which fills the preview and
        /// sets the buttons.
        /// </summary>
        void LoadImages( List<IconImage> iconImages ) {
            foreach( IconImage iconImage in iconImages ) {
                Count++;

                _iconImageList.AddIconImage( iconImage );
            }

            _iconImageList.SelectIcon( 0 );
        }

        /// <summary>
        /// Returns an empty array on Cancel so the caller can test Length rather than null.
        /// </summary>
        private String[] ShowOpenFileDialog() {
            _imageOpenDialog.Title = RS.GLOBAL_SELECT_IMAGES;
            _imageOpenDialog.Filter = CoreRS.IMAGE_FILES + "(*.JPG)|*.JPG*";
            _imageOpenDialog.CheckPathExists = false;

            if( DialogResult.Cancel == WrappedFileDialog.ShowModal( this, _imageOpenDialog, true ) ) {
                return new string[] { };
            }

            return _imageOpenDialog.FileNames;
        }

        /// <summary>
        /// Each path must exist and end in .jpg, or it gets an error and is skipped while the loop
        /// goes on. A read or decode failure reports that file and continues. Count rises only
        /// after AddImage succeeds. For example, with Count at 99 and three files, the first is
        /// added (Count 100), and the second shows the maximum warning and stops the loop.
        /// </summary>
        protected virtual void AddImagesFromFile( String[] filePaths ) {
            try {
                using( new WaitIndicator() ) {
                    List<string> imagePaths = new List<string>( filePaths );
                    foreach( string filePath in imagePaths ) {
                        bool isImageFile = false;
                        // Compare ignores case, so "a.JPG" passes but "a.jpeg" does not.
                        if( string.Compare( Path.GetExtension( filePath ), ".jpg", true ) == 0 ) {
                            isImageFile = true;
                        }

                        if( File.Exists( filePath ) && isImageFile ) {
                            try {
                                if( Count < MAX_IMAGES ) {
                                    using( FileStream fileStream = new FileStream( filePath, FileMode.Open, FileAccess.Read ) ) {
                                        AddImage( filePath, fileStream, true );
                                    }

                                    Count++;
                                } else {
                                    MessageBoxOld.Warning( this, RS.CUST_GRAPHICS_MAX( MAX_IMAGES ) );
                                    break;
                                }
                            } catch( Exception ) {
                                MessageBoxOld.SeriousError( this, CoreRS.INVALID_FILE_FORMAT + "  " + filePath );
                            }
                        } else {
                            if( !isImageFile ) {
                                MessageBoxOld.SeriousError( this, CoreRS.INVALID_FILE_FORMAT + "  " + filePath );
                            } else {
                                MessageBoxOld.SeriousError( this, RS.IXRERIO_FILE_DOES_NOT_EXIST( filePath ) );
                            }
                        }
                        // Repaints after every file so the form updates while the wait indicator
                        // is up.
                        this.Refresh();
                    }
                }
                // Puts the cursor in the name box so the user can name the image just added.
                _imageTypeEdit.SelectAll();
                _imageTypeEdit.Focus();

            } catch( System.InvalidOperationException ) {
                MessageBoxOld.WarningNoParent( CoreRS.SUITE_UI_DEVICE_MULT_IMAGES_ERR );
            }
        }

        /// <summary>
        /// The name is the file name without its extension, cut to the text box limit. With the
        /// limit of 20, "front_elevation_view_north.jpg" becomes "front_elevation_view".
        /// </summary>
        public void AddImage( String fileName, Stream stream, bool newImage ) {
            using( Image img = Image.FromStream( stream, true ) ) {
                string name = Path.GetFileNameWithoutExtension( fileName );
                if( name.Length > _imageTypeEdit.MaxLength ) {
                    name = name.Substring( 0, _imageTypeEdit.MaxLength );
                }

                _iconImageList.AddIconImage( new IconImage( img, name, newImage ) );
            }
        }

        public void DeselectAllIcons() {
            _iconImageList.DeselectAllIcons();
        }

        /// <summary>
        /// Previous and Next work only with exactly one image selected. Any other count clears the
        /// name and disposes the preview. More than one selected swaps the picture for the notice
        /// label, while zero leaves both visible states as they were.
        /// </summary>
        void ToggleButtons() {
            bool exportAvailable = ExportAvailable();
            bool rotateAvailable = RotateAvailable();

            _previousButton.Enabled = _iconImageList.SelectedCount == 1 && _iconImageList.HasPrevious;
            _nextButton.Enabled = _iconImageList.SelectedCount == 1 && _iconImageList.HasNext;

            _btnExport.Enabled = exportAvailable;
            _removeButton.Enabled = IsReadOnly ? false : (_iconImageList.SelectedCount > 0);
            _rotateCWBtn.Enabled = !rotateAvailable ? false : (_iconImageList.SelectedCount > 0);
            _rotateCCWBtn.Enabled = !rotateAvailable ? false : (_iconImageList.SelectedCount > 0);
            _imageTypeEdit.Enabled = IsReadOnly ? false : _iconImageList.SelectedCount == 1;

            if( _iconImageList.SelectedCount != 1 ) {
                _imageTypeEdit.Text = "";
                if( _graphicPictureBox.Image != null ) {
                    _graphicPictureBox.Image.Dispose();
                    _graphicPictureBox.Image = null;
                }
            }

            if( _iconImageList.SelectedCount > 1 ) {
                _graphicPictureBox.Visible = false;
                _lblMultipleSelected.Visible = true;
            }
            if( _iconImageList.SelectedCount == 1 ) {
                _graphicPictureBox.Visible = true;
                _lblMultipleSelected.Visible = false;
            }
        }

        /// <summary>
        /// The decoded image is copied into a new Bitmap because GDI+ needs the source stream to
        /// stay open for the life of an image read from it, and this stream is disposed at once.
        /// The old image is disposed only after the swap.
        /// </summary>
        private void DisplayImage( IconImage selectedIconImage ) {
            using( MemoryStream memoryStream = new MemoryStream( selectedIconImage.ImageBytes ) ) {
                using( Image originalImage = Image.FromStream( memoryStream ) ) {
                    Image previousImage = _graphicPictureBox.Image;
                    _graphicPictureBox.Image = new Bitmap( originalImage );
                    if( previousImage != null ) {
                        previousImage.Dispose();
                    }
                }
            }

            _imageTypeEdit.Text = selectedIconImage.Name;
        }

        /// <summary>
        /// Virtual so subclasses can restrict export; by default any selection allows it.
        /// </summary>
        protected virtual bool ExportAvailable() {
            if( _iconImageList.SelectedCount > 0 ) {
                return true;
            }
            return false;
        }

        protected virtual bool RotateAvailable() {
            return !IsReadOnly;
        }

        /// <summary>
        /// SelectedCount is read before RemoveSelected changes the selection.
        /// </summary>
        void RemoveImage() {
            using( new WaitIndicator() ) {
                Count -= _iconImageList.SelectedCount;

                _iconImageList.RemoveSelected();
            }
        }

        private String ShowFolderBrowserDialog() {
            if( _folderBrowserDialog.ShowDialog( this ) != DialogResult.OK ) {
                return String.Empty;
            }

            return _folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Focus returns to the name box only if it had focus before Previous or Next was pressed.
        /// </summary>
        void SelectNextPrevious( IconImageList.NextPrevious direction ) {
            _iconImageList.SelectIcon( direction );
            if( _focusImageTypeEdit ) {
                _imageTypeEdit.Focus();
                _imageTypeEdit.Focus();
            }
        }

        #region events
        private void _loadImagesButton_Click( object sender, System.EventArgs e ) {
            String[] openedFiles = ShowOpenFileDialog();

            if( openedFiles.Length > 0 ) {
                AddImagesFromFile( openedFiles );

                Focus();
            }
        }

        /// <summary>
        /// The prompt wording depends on how many items are selected, and buttons are refreshed
        /// whatever the answer.
        /// </summary>
        private void _removeButton_Click( object sender, System.EventArgs e ) {
            DialogResult dialogResult;
            if( _iconImageList.SelectedCount > 1 ) {
                dialogResult = MessageBoxOld.YesNoQuestionNoParent( CoreRS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS );
            } else {
                dialogResult = MessageBoxOld.YesNoQuestionNoParent( CoreRS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM );
            }

            if( dialogResult == DialogResult.Yes ) {
                RemoveImage();
            }

            ToggleButtons();

            Focus();
        }

        private void _btnExport_Click( object sender, System.EventArgs e ) {
            _miExport_Click( sender, e );
        }

        /// <summary>
        /// A cancelled folder dialog returns an empty path, so nothing is exported.
        /// </summary>
        public void _miExport_Click( object sender, System.EventArgs e ) {
            String directoryPath = ShowFolderBrowserDialog();
            if( !String.IsNullOrEmpty( directoryPath ) ) {
                _iconImageList.ExportSelected( directoryPath );
            }

            Focus();
        }

        private void _nextButton_Click( object sender, EventArgs e ) {
            // Focusing the button first fires Leave on the name box, which saves the typed name
            // and records _focusImageTypeEdit before the selection moves.
            _nextButton.Focus();
            SelectNextPrevious( IconImageList.NextPrevious.Next );
        }

        private void _imageTypeEdit_Leave( object sender, System.EventArgs e ) {
            _focusImageTypeEdit = _previousButton.ContainsFocus || _nextButton.ContainsFocus;
            // EditSelectedName returns false when the name is rejected, and the warning reports it
            // as already used.
            if( _iconImageList.SelectedCount == 1 && !_iconImageList.EditSelectedName( _imageTypeEdit.Text ) ) {
                MessageBoxOld.Warning( this, RS.WO_UI_NAME_IS_USED( _imageTypeEdit.Text ) );
            }
        }

        private void _previousButton_Click( object sender, EventArgs e ) {
            _previousButton.Focus();
            SelectNextPrevious( IconImageList.NextPrevious.Previous );
        }

        /// <summary>
        /// Both rotate buttons share this handler: clockwise turns 90 degrees, counter-clockwise
        /// 270.
        /// </summary>
        private void _rotateBtn_Click( object sender, System.EventArgs e ) {
            if( sender == _rotateCWBtn ) {
                _iconImageList.RotateSelected( RotateFlipType.Rotate90FlipNone );
            } else if( sender == _rotateCCWBtn ) {
                _iconImageList.RotateSelected( RotateFlipType.Rotate270FlipNone );
            }
        }

        /// <summary>
        /// ToggleButtons runs first, so with zero selected the old preview is already disposed
        /// before the reference is cleared here.
        /// </summary>
        private void _iconImageList_SelectedIconChanged( object sender, SelectedIconChangedEventArgs args ) {
            ToggleButtons();

            if( args.IconImages.Count > 1 ) {
                return;
            }

            if( args.IconImages.Count == 0 ) {
                _graphicPictureBox.Image = null;
                return;
            }

            DisplayImage( args.IconImages[0] );
        }

        private void CustomGraphicViewer_Load( object sender, EventArgs e ) {
            LoadImages( _images );
        }

        private void _okButton_Click( object sender, EventArgs e ) {
            // GetChangedImages is cast to List, so it must return one.
            _changedImages = (List<IconImage>)_iconImageList.GetChangedImages();
            Close();
        }

        private void _cancelButton_Click( object sender, EventArgs e ) {
            // -1 tells the caller the dialog was cancelled.
            Count = -1;
            _changedImages = null;
            Close();
        }

        #endregion

        #region initializecomponent
        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        void InitializeComponent() {
            this._graphicPanel = new System.Windows.Forms.Panel();
            this._lblMultipleSelected = new System.Windows.Forms.Label();
            this._graphicPictureBox = new System.Windows.Forms.PictureBox();
            this._btnExport = new System.Windows.Forms.Button();
            this._removeButton = new System.Windows.Forms.Button();
            this._previousButton = new System.Windows.Forms.Button();
            this._nextButton = new System.Windows.Forms.Button();
            this._imageTypeLabel = new System.Windows.Forms.Label();
            this._imageTypeEdit = new System.Windows.Forms.TextBox();
            this._loadImagesButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._rotateCCWBtn = new ThemableButton();
            this._rotateCWBtn = new ThemableButton();
            this._imageOpenDialog = new System.Windows.Forms.OpenFileDialog();
            this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this._iconImageList = new Ixrerio.UI.Global.IconImageList();
            this._graphicPanel.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this._graphicPictureBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // _graphicPanel
            // 
            this._graphicPanel.Anchor = ( ( AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right ) );
            this._graphicPanel.Controls.Add( this._lblMultipleSelected );
            this._graphicPanel.Controls.Add( this._graphicPictureBox );
            this._graphicPanel.Location = new System.Drawing.Point( 219, 12 );
            this._graphicPanel.Name = "_graphicPanel";
            this._graphicPanel.Size = new System.Drawing.Size( 556, 421 );
            this._graphicPanel.TabIndex = 0;
            // 
            // _lblMultipleSelected
            // 
            this._lblMultipleSelected.BackColor = System.Drawing.SystemColors.Control;
            this._lblMultipleSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMultipleSelected.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this._lblMultipleSelected.Location = new System.Drawing.Point( 0, 0 );
            this._lblMultipleSelected.Name = "_lblMultipleSelected";
            this._lblMultipleSelected.Size = new System.Drawing.Size( 556, 421 );
            this._lblMultipleSelected.TabIndex = 22;
            this._lblMultipleSelected.Text = "Multiple Images Selected !\r\n\r\nData shown is common to all selected images.\r\nAny" +
                " changes will be applied to all selected images.";
            this._lblMultipleSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lblMultipleSelected.Visible = false;
            // 
            // _graphicPictureBox
            // 
            this._graphicPictureBox.BackColor = System.Drawing.SystemColors.Window;
            this._graphicPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._graphicPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._graphicPictureBox.Location = new System.Drawing.Point( 0, 0 );
            this._graphicPictureBox.Name = "_graphicPictureBox";
            this._graphicPictureBox.Size = new System.Drawing.Size( 556, 421 );
            this._graphicPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._graphicPictureBox.TabIndex = 0;
            this._graphicPictureBox.TabStop = false;
            // 
            // _btnExport
            // 
            this._btnExport.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
            this._btnExport.Enabled = false;
            this._btnExport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnExport.Location = new System.Drawing.Point( 451, 445 );
            this._btnExport.Name = "_btnExport";
            this._btnExport.Size = new System.Drawing.Size( 78, 23 );
            this._btnExport.TabIndex = 5;
            this._btnExport.Text = "E&xport";
            this._btnExport.Click += new System.EventHandler( this._btnExport_Click );
            // 
            // _removeButton
            // 
            this._removeButton.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
            this._removeButton.Enabled = false;
            this._removeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._removeButton.Location = new System.Drawing.Point( 535, 445 );
            this._removeButton.Name = "_removeButton";
            this._removeButton.Size = new System.Drawing.Size( 78, 23 );
            this._removeButton.TabIndex = 6;
            this._removeButton.Text = "&Remove";
            this._removeButton.Click += new System.EventHandler( this._removeButton_Click );
            // 
            // _previousButton
            // 
            this._previousButton.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
            this._previousButton.Enabled = false;
            this._previousButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._previousButton.Location = new System.Drawing.Point( 619, 445 );
            this._previousButton.Name = "_previousButton";
            this._previousButton.Size = new System.Drawing.Size( 75, 23 );
            this._previousButton.TabIndex = 7;
            this._previousButton.Text = "<< &Previous";
            this._previousButton.Click += new System.EventHandler( this._previousButton_Click );
            // 
            // _nextButton
            // 
            this._nextButton.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
            this._nextButton.Enabled = false;
            this._nextButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._nextButton.Location = new System.Drawing.Point( 700, 445 );
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size( 75, 23 );
            this._nextButton.TabIndex = 8;
            this._nextButton.Text = "&Next >>";
            this._nextButton.Click += new System.EventHandler( this._nextButton_Click );
            // 
            // _imageTypeLabel
            // 
            this._imageTypeLabel.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Left );
            this._imageTypeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._imageTypeLabel.Location = new System.Drawing.Point( 219, 479 );
            this._imageTypeLabel.Name = "_imageTypeLabel";
            this._imageTypeLabel.Size = new System.Drawing.Size( 95, 19 );
            this._imageTypeLabel.TabIndex = 9;
            this._imageTypeLabel.Text = "Image Name:";
            // 
            // _imageTypeEdit
            // 
            this._imageTypeEdit.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Left );
            this._imageTypeEdit.Enabled = false;
            this._imageTypeEdit.Location = new System.Drawing.Point( 320, 476 );
            this._imageTypeEdit.MaxLength = 20;
            this._imageTypeEdit.Name = "_imageTypeEdit";
            this._imageTypeEdit.Size = new System.Drawing.Size( 168, 20 );
            this._imageTypeEdit.TabIndex = 10;
            this._imageTypeEdit.Leave += new System.EventHandler( this._imageTypeEdit_Leave );
            // 
            // _loadImagesButton
            // 
            this._loadImagesButton.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
            this._loadImagesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._loadImagesButton.Location = new System.Drawing.Point( 676, 474 );
            this._loadImagesButton.Name = "_loadImagesButton";
            this._loadImagesButton.Size = new System.Drawing.Size( 99, 23 );
            this._loadImagesButton.TabIndex = 21;
            this._loadImagesButton.Text = "&Load Images";
            this._loadImagesButton.Click += new System.EventHandler( this._loadImagesButton_Click );
            // 
            // _okButton
            // 
            this._okButton.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
            this._okButton.Location = new System.Drawing.Point( 619, 512 );
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size( 75, 23 );
            this._okButton.TabIndex = 22;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler( this._okButton_Click );
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
            this._cancelButton.Location = new System.Drawing.Point( 700, 512 );
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size( 75, 23 );
            this._cancelButton.TabIndex = 23;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler( this._cancelButton_Click );
            // 
            // _rotateCCWBtn 
            // 
            this._rotateCCWBtn.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Left );
            this._rotateCCWBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._rotateCCWBtn.Enabled = false;
            this._rotateCCWBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rotateCCWBtn.GrayDisabled = true;
            this._rotateCCWBtn.Image = global::Ixrerio.UI.PLControls.Properties.Resources.rotate2;
            this._rotateCCWBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._rotateCCWBtn.Location = new System.Drawing.Point( 249, 445 );
            this._rotateCCWBtn.Name = "_rotateCCWBtn";
            this._rotateCCWBtn.Size = new System.Drawing.Size( 24, 23 );
            this._rotateCCWBtn.TabIndex = 3;
            this._rotateCCWBtn.Click += new System.EventHandler( this._rotateBtn_Click );
            // 
            // _rotateCWBtn 
            // 
            this._rotateCWBtn.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Left );
            this._rotateCWBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._rotateCWBtn.Enabled = false;
            this._rotateCWBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rotateCWBtn.GrayDisabled = true;
            this._rotateCWBtn.Image = global::Ixrerio.UI.PLControls.Properties.Resources.rotate1;
            this._rotateCWBtn.Location = new System.Drawing.Point( 219, 445 );
            this._rotateCWBtn.Name = "_rotateCWBtn";
            this._rotateCWBtn.Size = new System.Drawing.Size( 24, 23 );
            this._rotateCWBtn.TabIndex = 2;
            this._rotateCWBtn.Click += new System.EventHandler( this._rotateBtn_Click );
            // 
            // _imageOpenDialog
            // 
            this._imageOpenDialog.Filter = "Jpeg Files|*.jpg";
            this._imageOpenDialog.Multiselect = true;
            // 
            // _iconImageList
            // 
            this._iconImageList.Anchor = ( ( AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left ) );
            this._iconImageList.Location = new System.Drawing.Point( 12, 12 );
            this._iconImageList.Name = "_iconImageList";
            this._iconImageList.NamesMaxLength = 20;
            this._iconImageList.Size = new System.Drawing.Size( 201, 523 );
            this._iconImageList.TabIndex = 24;
            this._iconImageList.UniqueNames = true;
            this._iconImageList.SelectedIconChanged += new Ixrerio.UI.Global.SelectedIconChagedEventHandler( this._iconImageList_SelectedIconChanged );
            // 
            // CustomGraphicViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 787, 547 );
            this.Controls.Add( this._iconImageList );
            this.Controls.Add( this._cancelButton );
            this.Controls.Add( this._okButton );
            this.Controls.Add( this._loadImagesButton );
            this.Controls.Add( this._imageTypeEdit );
            this.Controls.Add( this._imageTypeLabel );
            this.Controls.Add( this._nextButton );
            this.Controls.Add( this._previousButton );
            this.Controls.Add( this._removeButton );
            this.Controls.Add( this._btnExport );
            this.Controls.Add( this._rotateCCWBtn );
            this.Controls.Add( this._rotateCWBtn );
            this.Controls.Add( this._graphicPanel );
            this.MinimumSize = new System.Drawing.Size( 633, 339 );
            this.Name = "CustomGraphicViewer";
            this.Text = "Digital Images";
            this.Load += new System.EventHandler( this.CustomGraphicViewer_Load );
            this._graphicPanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this._graphicPictureBox ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion
    }
}
