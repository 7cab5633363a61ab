/*
 * A dialog that shows one photo scaled to fit a picture box and lets the user edit its
 * description, name, taken-by, date and report-exclusion flag. Initialize copies a PhotoObject
 * into the controls and decodes its image; after the dialog closes with OK, callers read the
 * edited values back through the getter properties. Edit handlers set Changed, but that flag
 * ignores writes until Initialize ends, so filling the controls does not count as an edit. Cancel
 * or any other close asks for confirmation only when Changed is set. Annotation edits go through
 * ImageViewerControl, and the picture is then redrawn with the annotation layer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Core.Sys;
using Core.UI;
using Core.Data;
using Core.Data.Res;
using Core.Sys.Drawing;
using Core.UI.WPF;
using System.Windows;
using Ixrerio.Busi;
using Ixrerio.MP.Global.Model;
using System.Windows.Media;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Summary description for SingleImageViewer.
    /// </summary>
    public class SingleImageViewer : Core.UI.FormBase
	{
		#region Controls & Variables
		private System.Windows.Forms.PictureBox _imageView;
        /// <summary>
        /// Set by the edit handlers and read by VerifyCancel to decide whether closing needs
        /// confirmation.
        /// </summary>
        private bool _changed = false;
		/// <summary>
		/// Tells the Closing handler that the cancel path already ran, so it does not prompt a
		/// second time.
		/// </summary>
		private bool _closeFromCancel = false;
		/// <summary>
		/// Set just before an OK close so the Closing handler skips the unsaved-changes prompt.
		/// </summary>
		private bool _closeFromOK = false;
		private System.Windows.Forms.TextBox _imageTypeEdit;
		private System.Windows.Forms.Label _imageTypeLabel;
		private System.Windows.Forms.Label _dateTakenLabel;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Label _descriptionLabel;
		private Core.UI.TextOnlyRTB _descriptionEdit;
		private Core.UI.Extended.DropDownDateEditor _dateTaken;
        /// <summary>
        /// Scaled thumbnail currently shown in _imageView; the form owns it and releases it in
        /// Dispose.
        /// </summary>
        private System.Drawing.Image _image = null;
        /// <summary>
        /// Stays true from construction until Initialize finishes, so change events raised while
        /// controls are filled leave Changed false.
        /// </summary>
        private bool _suspendChanging = false;
        private bool _readOnly = false;
        /// <summary>
        /// Decided by Initialize from the incoming description, so Desc hands the text back in the
        /// same format it arrived in.
        /// </summary>
        private bool _isDescRTF = false;
        private System.Windows.Forms.ContextMenu _descMenu;
        private System.Windows.Forms.MenuItem _miCut;
        private System.Windows.Forms.MenuItem _miCopy;
        private System.Windows.Forms.MenuItem _miPaste;
        private System.Windows.Forms.TextBox _txtTakenBy;
        private System.Windows.Forms.Label _lblTakenBy;
        private System.Windows.Forms.CheckBox _cbExclude;
        /// <summary>
        /// Read by UpdateImage to decide whether annotation bytes are drawn over the photo.
        /// </summary>
        private bool _showAnnotations = true;
        /// <summary>
        /// Null until Initialize runs; AnnotationImage dereferences it without a check.
        /// </summary>
        private PhotoObject _curPhotoObject = null;
        private AnnotationParams _annotationParams = new AnnotationParams();
        protected System.Windows.Forms.Button _buttonToggleAnnotationOverlay;
        private ThemableButton _annotationsBtn;
        protected System.Windows.Forms.ImageList _buttonImageList;
        private System.ComponentModel.IContainer components;
		#endregion

		#region Constructor
		public SingleImageViewer()
		{
            // Set before InitializeComponent because the designer code assigns control text, which
            // fires the TextChanged handlers.
            _suspendChanging = true;
			InitializeComponent();
			base.ReplaceLanguage();
			// Global Item Custom Handling
			Core.UI.FormBase.ReplaceLanguage( "ImageViewer.DescMenu", this._descMenu );
		}

		#endregion

		#region Sizing & Disposing
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
			// _imageView.Image points at this same thumbnail, so it is released here rather than
			// through the picture box.
			if (_image != null){
				_image.Dispose();
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleImageViewer));
            this._imageView = new System.Windows.Forms.PictureBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._descriptionLabel = new System.Windows.Forms.Label();
            this._imageTypeLabel = new System.Windows.Forms.Label();
            this._dateTakenLabel = new System.Windows.Forms.Label();
            this._imageTypeEdit = new System.Windows.Forms.TextBox();
            this._descMenu = new System.Windows.Forms.ContextMenu();
            this._miCut = new System.Windows.Forms.MenuItem();
            this._miCopy = new System.Windows.Forms.MenuItem();
            this._miPaste = new System.Windows.Forms.MenuItem();
            this._txtTakenBy = new System.Windows.Forms.TextBox();
            this._lblTakenBy = new System.Windows.Forms.Label();
            this._descriptionEdit = new Core.UI.TextOnlyRTB(this.components);
            this._dateTaken = new Core.UI.Extended.DropDownDateEditor();
            this._cbExclude = new System.Windows.Forms.CheckBox();
            this._buttonToggleAnnotationOverlay = new System.Windows.Forms.Button();
            this._annotationsBtn = new Core.UI.ThemableButton();
            this._buttonImageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._imageView)).BeginInit();
            this.SuspendLayout();
            // 
            // _imageView
            // 
            this._imageView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._imageView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._imageView.Location = new System.Drawing.Point(6, 10);
            this._imageView.Name = "_imageView";
            this._imageView.Size = new System.Drawing.Size(522, 331);
            this._imageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._imageView.TabIndex = 0;
            this._imageView.TabStop = false;
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okButton.Location = new System.Drawing.Point(377, 520);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelButton.Location = new System.Drawing.Point(461, 520);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descriptionLabel.Location = new System.Drawing.Point(6, 384);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new System.Drawing.Size(100, 18);
            this._descriptionLabel.TabIndex = 3;
            this._descriptionLabel.Text = "Description";
            // 
            // _imageTypeLabel
            // 
            this._imageTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._imageTypeLabel.AutoSize = true;
            this._imageTypeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._imageTypeLabel.Location = new System.Drawing.Point(6, 468);
            this._imageTypeLabel.Name = "_imageTypeLabel";
            this._imageTypeLabel.Size = new System.Drawing.Size(67, 13);
            this._imageTypeLabel.TabIndex = 5;
            this._imageTypeLabel.Text = "Image Name";
            // 
            // _dateTakenLabel
            // 
            this._dateTakenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._dateTakenLabel.AutoSize = true;
            this._dateTakenLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._dateTakenLabel.Location = new System.Drawing.Point(424, 468);
            this._dateTakenLabel.Name = "_dateTakenLabel";
            this._dateTakenLabel.Size = new System.Drawing.Size(64, 13);
            this._dateTakenLabel.TabIndex = 9;
            this._dateTakenLabel.Text = "Date Taken";
            // 
            // _imageTypeEdit
            // 
            this._imageTypeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._imageTypeEdit.Location = new System.Drawing.Point(6, 488);
            this._imageTypeEdit.MaxLength = 20;
            this._imageTypeEdit.Name = "_imageTypeEdit";
            this._imageTypeEdit.Size = new System.Drawing.Size(168, 20);
            this._imageTypeEdit.TabIndex = 6;
            this._imageTypeEdit.TextChanged += new System.EventHandler(this._imageTypeEdit_TextChanged);
            // 
            // _descMenu
            // 
            this._descMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._miCut,
            this._miCopy,
            this._miPaste});
            this._descMenu.Popup += new System.EventHandler(this._descMenu_Popup);
            // 
            // _miCut
            // 
            this._miCut.Index = 0;
            this._miCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this._miCut.Text = "Cut";
            // 
            // _miCopy
            // 
            this._miCopy.Index = 1;
            this._miCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this._miCopy.Text = "Copy";
            // 
            // _miPaste
            // 
            this._miPaste.Index = 2;
            this._miPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this._miPaste.Text = "Paste";
            // 
            // _txtTakenBy
            // 
            this._txtTakenBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._txtTakenBy.Location = new System.Drawing.Point(180, 488);
            this._txtTakenBy.MaxLength = 30;
            this._txtTakenBy.Name = "_txtTakenBy";
            this._txtTakenBy.Size = new System.Drawing.Size(168, 20);
            this._txtTakenBy.TabIndex = 8;
            // 
            // _lblTakenBy
            // 
            this._lblTakenBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblTakenBy.AutoSize = true;
            this._lblTakenBy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblTakenBy.Location = new System.Drawing.Point(180, 468);
            this._lblTakenBy.Name = "_lblTakenBy";
            this._lblTakenBy.Size = new System.Drawing.Size(53, 13);
            this._lblTakenBy.TabIndex = 7;
            this._lblTakenBy.Text = "Taken By";
            // 
            // _descriptionEdit
            // 
            this._descriptionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._descriptionEdit.ContextMenu = this._descMenu;
            this._descriptionEdit.DetectUrls = false;
            this._descriptionEdit.Location = new System.Drawing.Point(4, 404);
            this._descriptionEdit.MaxLength = 5000;
            this._descriptionEdit.Name = "_descriptionEdit";
            this._descriptionEdit.Size = new System.Drawing.Size(522, 56);
            this._descriptionEdit.TabIndex = 4;
            this._descriptionEdit.Text = "";
            this._descriptionEdit.TextChanged += new System.EventHandler(this._descriptionEdit_TextChanged);
            // 
            // _dateTaken
            // 
            this._dateTaken.AllowFutureDate = false;
            this._dateTaken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._dateTaken.BackGroundImageBegin = null;
            this._dateTaken.BackGroundImageEnd = null;
            this._dateTaken.BorderAdjustX = 1;
            this._dateTaken.BorderAdjustY = 1;
            this._dateTaken.Location = new System.Drawing.Point(424, 488);
            this._dateTaken.Name = "_dateTaken";
            this._dateTaken.SearchRight = true;
            this._dateTaken.Size = new System.Drawing.Size(87, 20);
            this._dateTaken.TabIndex = 10;
            this._dateTaken.TreatSpacesAsSpecial = true;
            // 
            // _cbExclude
            // 
            this._cbExclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbExclude.AutoSize = true;
            this._cbExclude.Location = new System.Drawing.Point(6, 520);
            this._cbExclude.Name = "_cbExclude";
            this._cbExclude.Size = new System.Drawing.Size(127, 17);
            this._cbExclude.TabIndex = 11;
            this._cbExclude.Text = "Exclude from Reports";
            this._cbExclude.UseVisualStyleBackColor = true;
            this._cbExclude.CheckedChanged += new System.EventHandler(this._cbExclude_CheckedChanged);
            // 
            // _buttonToggleAnnotationOverlay
            // 
            this._buttonToggleAnnotationOverlay.AutoSize = true;
            this._buttonToggleAnnotationOverlay.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonToggleAnnotationOverlay.Location = new System.Drawing.Point(36, 347);
            this._buttonToggleAnnotationOverlay.Name = "_buttonToggleAnnotationOverlay";
            this._buttonToggleAnnotationOverlay.Size = new System.Drawing.Size(112, 23);
            this._buttonToggleAnnotationOverlay.TabIndex = 19;
            this._buttonToggleAnnotationOverlay.Text = "Hide Ann&otations";
            this._buttonToggleAnnotationOverlay.Click += new System.EventHandler(this._buttonToggleAnnotationOverlay_Click);
            // 
            // _annotationsBtn
            // 
            this._annotationsBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._annotationsBtn.Enabled = false;
            this._annotationsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._annotationsBtn.GrayDisabled = true;
            this._annotationsBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._annotationsBtn.ImageIndex = 0;
            this._annotationsBtn.ImageList = this._buttonImageList;
            this._annotationsBtn.Location = new System.Drawing.Point(6, 347);
            this._annotationsBtn.Name = "_annotationsBtn";
            this._annotationsBtn.Size = new System.Drawing.Size(24, 23);
            this._annotationsBtn.TabIndex = 18;
            this._annotationsBtn.Click += new System.EventHandler(this._annotationsBtn_Click);
            // 
            // _buttonImageList
            // 
            this._buttonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_buttonImageList.ImageStream")));
            this._buttonImageList.TransparentColor = System.Drawing.Color.Magenta;
            this._buttonImageList.Images.SetKeyName(0, "AnnotationLayer.png");
            // 
            // SingleImageViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(544, 552);
            this.Controls.Add(this._buttonToggleAnnotationOverlay);
            this.Controls.Add(this._annotationsBtn);
            this.Controls.Add(this._cbExclude);
            this.Controls.Add(this._txtTakenBy);
            this.Controls.Add(this._lblTakenBy);
            this.Controls.Add(this._dateTaken);
            this.Controls.Add(this._descriptionEdit);
            this.Controls.Add(this._imageTypeEdit);
            this.Controls.Add(this._dateTakenLabel);
            this.Controls.Add(this._imageTypeLabel);
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._imageView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(552, 560);
            this.Name = "SingleImageViewer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Digital Image";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SingleImageViewer_Closing);
            ((System.ComponentModel.ISupportInitialize)(this._imageView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        #region Public Methods
        public byte[] AnnotationImage { get { return _curPhotoObject.AnnotationBytes; } }
        public bool ShowAnnotations {get {return _showAnnotations;} set {_showAnnotations = value;}} 

		/// <summary>
		/// The setter drops writes while loading is suspended; they are discarded, not replayed
		/// later.
		/// </summary>
		public bool Changed
		{
			get { return _changed; }
            set
            {
                if (!_suspendChanging)
                {
                    _changed = value;
                }
            }
		}

		public XWDateTime DateTime
		{
			get
			{
				return(_dateTaken.Date);
			}
		}

		/// <summary>
		/// Returns RTF markup when Initialize detected RTF, otherwise plain text.
		/// </summary>
		public string Desc
		{
			get
			{
                if (!_isDescRTF)
                {
                    return(_descriptionEdit.Text);
                }
                else
                {
                    return(_descriptionEdit.Rtf);
                }
			}
		}

        public string TakenBy
        {
            get { return (_txtTakenBy.Text); }
        }

        public bool ExcludeFromReports
        {
            get { return (_cbExclude.Checked); }
        }

        /// <summary>
        /// The setter applies at once through MakeReadOnly. Initialize assigns Enabled on the
        /// annotations button, date, taken-by and name controls again, so a value set before
        /// Initialize is partly overwritten.
        /// </summary>
        public bool ReadOnly
        {
            get { return (_readOnly); }
            set 
            { 
                _readOnly = value;
                this.MakeReadOnly();
            }
        }

		public string Type
		{
			get
			{
				return(_imageTypeEdit.Text);
			}
		}

        public void Initialize(Ixrerio.Busi.PhotoObject photoObject, bool isXactInfo)
        {
            // This check picks which editor property is filled here and which one Desc returns.
            _isDescRTF = RtfParser.IsRtf(photoObject.Description);
            if (_isDescRTF)
            {
                _descriptionEdit.Rtf = photoObject.Description;
            }
            else
            {
                _descriptionEdit.Text = photoObject.Description;
            }
            _imageTypeEdit.Text = photoObject.Title;
            _txtTakenBy.Text = photoObject.TakenBy;
            _cbExclude.Checked = photoObject.ExcludeFromReports;
            _annotationsBtn.Enabled = true;

            // A date the editor cannot take leaves the field blank instead of failing the whole
            // load.
            try
            {
                this._dateTaken.Date = photoObject.Date;
            }
            catch
            {
                _dateTaken.Text = "";
            }
            _curPhotoObject = photoObject;
            byte[] imgBytes = photoObject.ImageBytes;
            // The decoded image lives only inside the using block; DisplayImage keeps its own
            // thumbnail, so nothing refers to this stream afterwards.
            MemoryStream ms = new MemoryStream(imgBytes, false);
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(ms))
            {
                DisplayImage(image);
            }
            ms.Close();

            // Change tracking starts only here, after every control has its loaded value.
            _suspendChanging = false;
            _imageTypeEdit.Enabled = !isXactInfo;
            // Cut, copy and paste share one handler, which tells them apart by sender.
            _miCopy.Click += new EventHandler(this.menuItem_Click);
            _miPaste.Click += new EventHandler(this.menuItem_Click);
            _miCut.Click += new EventHandler(this.menuItem_Click);
            _dateTaken.Enabled = !photoObject.IsAerial;
            _txtTakenBy.Enabled = !photoObject.IsAerial;
            // Replaces the assignment above: the name is editable only when the photo is not
            // aerial and isXactInfo is false.
            _imageTypeEdit.Enabled = !photoObject.IsAerial && !isXactInfo;
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Scales by the smaller of the width and height ratios, keeping the aspect ratio and
        /// possibly enlarging. Example: box 522x331, image 1044x331 gives ratios 0.5 and 1.0, so
        /// the thumbnail is 522x165. An image of 261x165 gives 2.0 and about 2.006, so it becomes
        /// 522x330. The checked casts throw OverflowException if a product exceeds the int range.
        /// </summary>
        public void DisplayImage(System.Drawing.Image tempImage)
        {
            // Adjust the picture to fit in the control
            int originalWidth = tempImage.Width;
            int originalHeigth = tempImage.Height;
            double prcWidth = _imageView.Width / (double) originalWidth;
            double prcHeight = _imageView.Height / (double) originalHeigth;
            double minPrc = Math.Min(prcWidth,prcHeight);
            // GetThumbnailImage needs this delegate; ThumbnailCallback returns false, so the
            // scaling is never aborted.
            System.Drawing.Image.GetThumbnailImageAbort myCallback = new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);
            _image = tempImage.GetThumbnailImage(checked((int)(originalWidth * minPrc)), checked((int)(originalHeigth * minPrc)), myCallback, IntPtr.Zero);

            _imageView.Image = _image;

        }

        /// <summary>
        /// Returns the scaled thumbnail, not the photo at its stored size.
        /// </summary>
        public System.Drawing.Image GetImage()
        {
            return this._imageView.Image;
        }

        public void HideImageType()
        {
            _imageTypeLabel.Visible = false;
            _imageTypeEdit.Visible = false;
        }

        public void HideExludeFromReportsCheckBox()
        {
            _cbExclude.Visible = false;
        }

        public void HideAnnotationsButtons()
        {
            _annotationsBtn.Visible = false;
            _buttonToggleAnnotationOverlay.Visible = false;
        }

        public bool ThumbnailCallback()
        {
            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The description is made ReadOnly rather than disabled, so its text can still be
        /// selected; the other editors are disabled.
        /// </summary>
        private void MakeReadOnly()
        {
            _descriptionEdit.ReadOnly = _readOnly;
            _imageTypeEdit.Enabled = !_readOnly;
            _dateTaken.Enabled = !_readOnly;
            _txtTakenBy.Enabled = !_readOnly;
            _annotationsBtn.Enabled = !_readOnly;
            _buttonToggleAnnotationOverlay.Enabled = !_readOnly;
        }
        
        /// <summary>
        /// Returns true when the form may close. Unchanged forms return true without calling Close,
        /// and the Cancel button's DialogResult closes them. On Yes, the flag is set before Close
        /// so the Closing handler skips a second prompt. On No, DialogResult is reset to None so
        /// the Cancel button does not close the dialog.
        /// </summary>
        private bool VerifyCancel()
		{
			if ( Changed == true )
			{
				System.Windows.Forms.DialogResult dr = MessageBoxOld.YesNoQuestion(this, RS.CANCEL_IMAGES);
				
				if (dr == System.Windows.Forms.DialogResult.Yes)
				{
					this._closeFromCancel = true;
					Close();
					return(true);
				}
				else
				{
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					return(false);
				}
			}
			else
			{
				return(true);
			}
		}


        /// <summary>
        /// Returns null before Initialize so UpdateImage can bail out.
        /// </summary>
        private byte[] GetImageBytes()
        {
            if (_curPhotoObject == null) return (null);
            return(_curPhotoObject.MyImageBytes);
        }
        
        /// <summary>
        /// Skips a picture box with no area, since its ratios would scale the image to nothing.
        /// With annotations hidden, null is passed as the overlay, so the plain photo is shown.
        /// Errors are swallowed, and the finally block keeps the view visible.
        /// </summary>
        private void UpdateImage()
        {
            if (this._imageView.Width < 1 || this._imageView.Height < 1)
                return;
            try
            {
                byte[] imgBytes = GetImageBytes();
                if (imgBytes == null)
                {
                    return;
                }
                byte[] imgAnnotations = null;
                if (this._showAnnotations)
                {
                    imgAnnotations = this._curPhotoObject.AnnotationBytes;
                }
                // The combined bitmap is handed to DisplayImage, which keeps only a scaled
                // thumbnail of it; the bitmap itself is disposed once the thumbnail is made.
                Bitmap pic = XImage.CombineImageWithAnnotation(imgBytes, imgAnnotations);
                // The old thumbnail (the same object as _image) is released before DisplayImage
                // replaces it.
                if (this._imageView.Image != null)
                {
                    this._imageView.Image.Dispose();
                    this._imageView.Image = null;
                }
                this.DisplayImage(pic);
                pic.Dispose();
            }
            catch
            {

            }
            finally
            {
                this._imageView.Visible = true;
            }
        }


        /// <summary>
        /// Callers that set ShowAnnotations can call this to relabel the toggle button to match.
        /// </summary>
        public void SetButtonToggleAnnotationOverlay()
        {
            _buttonToggleAnnotationOverlay.Text = this._showAnnotations ? RS.HIDE_ANNOTATIONS : RS.SHOW_ANNOTATIONS;
        }



		#endregion

		#region Event Handling
		/// <summary>
		/// The flag is raised before VerifyCancel so that the close it triggers skips the Closing
		/// prompt. It is lowered again when the user declines, so a later close still asks.
		/// </summary>
		private void _cancelButton_Click(object sender, EventArgs e)
		{
			_closeFromCancel = true;
			if (VerifyCancel() == false)
			{
				_closeFromCancel = false;
			}
		}

		private void _descriptionEdit_TextChanged(object sender, System.EventArgs e)
		{
			Changed = true;
		}

		private void _imageTypeEdit_TextChanged(object sender, System.EventArgs e)
		{
			Changed = true;
		}

		private void _cbExclude_CheckedChanged(object sender, System.EventArgs e)
		{
			Changed = true;
		}


        /// <summary>
        /// An invalid date keeps the dialog open and selects the date text for correction.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            if (!_dateTaken.ValidateDate(true, _dateTakenLabel.Text))
            {
                _dateTaken.SelectAll();
                _dateTaken.Focus();
            }
            else
            {
                _closeFromOK = true;
                base.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Prompts only for closes that came from neither OK nor Cancel, such as the title-bar
        /// close button.
        /// </summary>
        private void SingleImageViewer_Closing(object sender, CancelEventArgs e)
        {
            if (!this._closeFromOK && !this._closeFromCancel)
            {
                this.VerifyCancel();
            }
        }

		/// <summary>
		/// Cut and copy need a selection; paste is offered only when TextOnlyRTB reports the
		/// clipboard holds text only.
		/// </summary>
		private void _descMenu_Popup(object sender, System.EventArgs e)
		{
            bool haveSelText = (_descriptionEdit.SelectedText.Length > 0);
            _miCut.Enabled = haveSelText;
            _miCopy.Enabled = haveSelText;
            _miPaste.Enabled = TextOnlyRTB.ClipboardIsOnlyText;
		}

        private void menuItem_Click(object sender, System.EventArgs e)
        {
            if (sender == _miCut)
            {
                this._descriptionEdit.Cut();
                return;
            }
            if (sender == this._miCopy)
            {
                this._descriptionEdit.Copy();
                return;
            }
            if (sender == this._miPaste)
            {                
                _descriptionEdit.Paste();
                return;
            }
            return;
        }

        private void _annotationsBtn_Click(object sender, EventArgs e)
        {
            // OnCloseAnnotations is passed as the callback that receives the editor's result.
            ImageViewerControl.AddAnnotations(this, this.GetImageBytes(), this._curPhotoObject, this._annotationParams, this.OnCloseAnnotations);
        }

        /// <summary>
        /// A cancelled editor changes nothing. Accepted edits are applied to the photo, the picture
        /// is redrawn, and the form is marked changed.
        /// </summary>
        private void OnCloseAnnotations(ImageAnnotationFormModel closedModel)
        {
            if (!closedModel.DialogAccepted)
            {
                return;
            }
            ImageViewerControl.CommonAnnotationsClose(closedModel, this._curPhotoObject, this._annotationParams);
            this.UpdateImage();
            this.Changed = true;
        }

        /// <summary>
        /// Only the view changes here, so Changed is left alone.
        /// </summary>
        private void _buttonToggleAnnotationOverlay_Click(object sender, EventArgs e)
        {
            this._showAnnotations = !this._showAnnotations;
            this.SetButtonToggleAnnotationOverlay();
            this.UpdateImage();
        }



		#endregion

    }
}
