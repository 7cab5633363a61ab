/*
 * Wraps an ImageViewerControl in a dialog with OK and Cancel buttons and forwards most public
 * calls straight to that control. The public Call* methods run protected virtual hooks whose
 * bodies here are empty, so a subclass decides what happens to the document's images. Initialize
 * reads the user's ProjUI profile to restore the window bounds and two annotation flags, and
 * FormClosing writes them back after an OK close. Every close path ends at VerifyCancel, and the
 * two close flags plus DoValidation make sure the user is asked about unsaved changes at most
 * once.
 */
using System;
using System.Windows.Forms;

using System.ComponentModel;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Global {

   /// <summary>
   /// Dialog for viewing, annotating and saving digital images
   /// </summary>
   public class ImageViewer : FormBase {
      #region Constructors and Destructor

      public ImageViewer() {
         InitializeComponent();
         ReplaceLanguage();
      }

      #endregion // Constructors and Destructor


      #region Private Attributes
      /// <summary>
      /// These flags mark a close started by a button, so the Closing handler does not prompt
      /// again.
      /// </summary>
      bool _closeFromCancel = false;
      bool _closeFromOK = false;
      /// <summary>
      /// May be null; then no profile is read or written and Init passes null to the control.
      /// </summary>
      IXm8State _xm8State;
      #endregion //Private Attributes

      #region Controls
      public System.Windows.Forms.Button _okBtn;
      public System.Windows.Forms.Button _cncelBtn;
      protected ImageViewerControl _imageViewer;
      #endregion // Controls

      #region Initialization

      public void Initialize(IXm8State xm8State) {
         _xm8State = xm8State;
         // A fresh document supplies default settings when there is no state, no stored profile,
         // or the clone fails.
         EstimateUIDoc estDoc = new EstimateUIDoc();
         XactDoc doc;
         if (_xm8State != null) {
            if (_xm8State.Xm8Tables.UserProfileData.Get(_xm8State.UserCode, UserProfileDataType.ProjUI, 
               out doc) && doc != null) {
                  // A failed clone falls back to a fresh document instead of a half-filled one.
                  if (!estDoc.CloneReferenceFrom(doc))
                     estDoc = new EstimateUIDoc();
            }
         }
         WindowInfo windowInfo = estDoc.DigitalImagesWinInfo;

         if (_imageViewer != null) {
            _imageViewer.ShowAnnotations = estDoc.DigitalImagesShowAnnotations;
            _imageViewer.ExportWithAnnotations = estDoc.DigitalImagesExportWithAnnotations;
         }

         // A zero width means no bounds were saved. With the designer size of 762x507 the form
         // becomes 767 wide and 572 tall.
         if (windowInfo.Rectangle.Width != 0) {
            SetWindowInfo(windowInfo, true);
         }
         else {
            if (_imageViewer != null) {
               this.Width = _imageViewer.Width + (5);
               this.Height = _imageViewer.Height + (65);
            }
         }
      }

      public void Initialize(IXm8State xm8State, bool hideEditingOptions, bool allowAerialDownload) {
         _xm8State = xm8State;

         if (_imageViewer != null) {
            _imageViewer.HideEditOptions = hideEditingOptions;

            // Runs as a modal dialog with id 0, an empty taken-by name, not read-only and a new
            // date. It uses the _xm8State set just above.
            Init(true, 0, "", false, new XWDateTime(true), allowAerialDownload);
         }
      }

      #endregion // Initialization

      #region Methods
      protected override void Dispose(bool disposing) {
         if (_imageViewer != null) {
            _imageViewer.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Each Call* method only runs its protected hook, so outside code can trigger subclass
      /// behavior.
      /// </summary>
      public void CallFinishedSavingPhotos(bool aerialAdded) {
         FinishedSavingPhotos(aerialAdded);
      }

      public void CallGetSingleImageBytes(uint id) {
         GetSingleImageBytes(id);
      }

      public void CallModifiedPhotos(uint oldID, uint newID) {
         ModifiedPhotos(oldID, newID);
      }

      public void CallPopulateControl() {
         PopulateControl();
      }

      public void CallRemoveAllItemsFromDoc(int[] dontNotifyOthers) {
         RemoveAllItemsFromDoc(dontNotifyOthers);
      }

      public void CallRemoveImageFromDoc(int index) {
         RemoveImageFromDoc(index);
      }

      public void CallSaveImage(byte[] bArray, byte[] annotationBytes, string type, string description, string takenBy, bool exclude, XWDateTime date, uint index, bool isXpert, uint oldId, int grpID) {
         SaveImage(bArray, annotationBytes, type, description, takenBy, exclude, date, index, isXpert, oldId, grpID);
      }

      public void CallSavingPhtotos(bool fromDoc) {
         SavingPhotos(fromDoc);
      }

      public void DeselectEverything() {
         _imageViewer.DeselectEverything();
      }

      /// <summary>
      /// Empty hooks: unless a subclass overrides them, these calls do nothing.
      /// </summary>
      protected virtual void FinishedSavingPhotos(bool aerialAdded) {
      }

      protected virtual void GetSingleImageBytes(uint id) {
      }

      /// <summary>
      /// Reads _xm8State, so set it through Initialize beforehand. When not a dialog, the buttons
      /// are hidden, TopLevel is turned off so another control can host the form, and the viewer is
      /// anchored on every side to fill it.
      /// </summary>
      public void Init(bool isDialog, int id, string defaultTakenBy, bool isReadOnly, XWDateTime date, bool allowAerialDownload) {
         _imageViewer.Init(_xm8State, isDialog, id, defaultTakenBy, date, allowAerialDownload);
         _imageViewer.SetIsReadOnly(isReadOnly);
         _imageViewer.DefaultDate = date;

         if (!isDialog) {
            _okBtn.Visible = false;
            _cncelBtn.Visible = false;
            this.TopLevel = false;
            this.Visible = true;
            _imageViewer.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
         }
      }

      public void LoadImageFromDoc(byte[] imageBytes, byte[] annotationBytes, string type, string description, string takenBy, bool exclude, XWDateTime date, uint imageID, bool isAerial, int grpID) {
         _imageViewer.LoadImageFromDoc(imageBytes, annotationBytes, type, description, takenBy, exclude, date, imageID, isAerial, grpID);
      }

      public void LoadSingleImageBytesFromDoc(byte[] imageBytes, uint id) {
         _imageViewer.LoadSingleImageBytesFromDoc(imageBytes, id);
      }

      protected virtual void ModifiedPhotos(uint oldID, uint newID) {
      }

      protected virtual void PopulateControl() {
      }

      protected virtual void RemoveAllItemsFromDoc(int[] dontNotifyOthers) {
      }

      protected virtual void RemoveImageFromDoc(int index) {
      }

      protected virtual void SaveImage(byte[] bArray, byte[] annotationBytes, string type, string description, string takenBy, bool exclude, XWDateTime date, uint index, bool isXpert, uint oldId, int grpID) {
      }

      public void SaveImageViewer() {
         _imageViewer.OK();
      }

      protected virtual void SavingPhotos(bool fromDoc) {
      }

      public bool ThumbnailCallback() {
         return _imageViewer.ThumbnailCallback();
      }

      public void TriggerSave() {
         _imageViewer.TriggerSave();
      }

      public void DisableAnnotationAndExport() {
         _imageViewer.DisableAnnotationAndExport();
      }
      #endregion // Methods

      #region Private Functions

      /// <summary>
      /// Returns whether the close goes ahead. Answering No sets DialogResult back to None, so the
      /// Cancel button's preset DialogResult.Cancel does not end the modal dialog.
      /// </summary>
      private bool VerifyCancel() {
         if (_imageViewer.HasChanged) {
            DialogResult result = MessageBoxOld.YesNoQuestion(this, RS.CANCEL_IMAGES);
            if (result == DialogResult.Yes) {
               _imageViewer.DoValidation = false;
               // Turning validation off before Close makes the Closing handler skip VerifyCancel,
               // so the question is not asked twice.
               this.Close();
               return true;
            }
            else {
               this.DialogResult = DialogResult.None;
               return false;
            }
         }
         else {
            _imageViewer.DoValidation = false;
            this.Close();
            return true;
         }
      }

      #endregion // Private Functions

      #region Events Handlers

      /// <summary>
      /// The flag is set before VerifyCancel calls Close, so Closing skips its own check. It is
      /// cleared again on refusal, so a later title-bar close still asks.
      /// </summary>
      private void _cncelBtn_Click(object sender, System.EventArgs e) {
         _closeFromCancel = true;
         _imageViewer.MakeDateValid();
         if (!VerifyCancel()) {
            _closeFromCancel = false;
         }
      }

      private void ImageViewer_Closing(object sender, CancelEventArgs e) {
         // Only closes that no button started reach this check, such as the title-bar close. A
         // declined prompt cancels the close.
         if ((_imageViewer.DoValidation) && (!_closeFromOK) && (!_closeFromCancel)) {
            if (!VerifyCancel())
               e.Cancel = true;
         }
      }


      /// <summary>
      /// The control commits its changes with OK before the form closes, and the flag keeps Closing
      /// from prompting.
      /// </summary>
      private void _okBtn_Click(object sender, System.EventArgs e) {
         _closeFromOK = true;
         _imageViewer.OK();
         this.Close();
      }

      #endregion // Events Handlers

      #region Components Initialization

      /// <summary>
      /// The viewer fills the top 762x507 and the buttons sit at y 513 in a 762x544 client area.
      /// Enter and Esc map to OK and Cancel, and Cancel skips validation.
      /// </summary>
      private void InitializeComponent() {
         this._okBtn = new System.Windows.Forms.Button();
         this._cncelBtn = new System.Windows.Forms.Button();
         this._imageViewer = new Ixrerio.UI.Global.ImageViewerControl();
         this.SuspendLayout();
         // 
         // _okBtn
         // 
         this._okBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
         this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
         this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._okBtn.Location = new System.Drawing.Point(591, 513);
         this._okBtn.Name = "_okBtn";
         this._okBtn.Size = new System.Drawing.Size(75, 23);
         this._okBtn.TabIndex = 1;
         this._okBtn.Text = "OK";
         this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
         // 
         // _cncelBtn
         // 
         this._cncelBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
         this._cncelBtn.CausesValidation = false;
         this._cncelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this._cncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._cncelBtn.Location = new System.Drawing.Point(672, 513);
         this._cncelBtn.Name = "_cncelBtn";
         this._cncelBtn.Size = new System.Drawing.Size(75, 23);
         this._cncelBtn.TabIndex = 2;
         this._cncelBtn.Text = "Cancel";
         this._cncelBtn.Click += new System.EventHandler(this._cncelBtn_Click);
         // 
         // _imageViewer
         // 
         this._imageViewer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                     | AnchorStyles.Left)
                     | AnchorStyles.Right)));
         this._imageViewer.AnnotationFillColor = System.Drawing.Color.White;
         this._imageViewer.AnnotationFontName = "Arial";
         this._imageViewer.AnnotationFontSize = 12;
         this._imageViewer.AnnotationLineColor = System.Drawing.Color.Red;
         this._imageViewer.AnnotationLineWidth = 1;
         this._imageViewer.Location = new System.Drawing.Point(0, 0);
         this._imageViewer.Name = "_imageViewer";
         this._imageViewer.Size = new System.Drawing.Size(762, 507);
         this._imageViewer.TabIndex = 0;
         // 
         // ImageViewer
         // 
         this.AcceptButton = this._okBtn;
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.CancelButton = this._cncelBtn;
         this.ClientSize = new System.Drawing.Size(762, 544);
         this.Controls.Add(this._cncelBtn);
         this.Controls.Add(this._okBtn);
         this.Controls.Add(this._imageViewer);
         this.MinimizeBox = false;
         this.MinimumSize = new System.Drawing.Size(778, 500);
         this.Name = "ImageViewer";
         this.Text = "Digital Images";
         this.Closing += new System.ComponentModel.CancelEventHandler(this.ImageViewer_Closing);
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImageViewer_FormClosing);
         this.ResumeLayout(false);

      }
      #endregion

      private void ImageViewer_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
         // Settings are saved only for an OK close with a state present, so a cancelled dialog
         // leaves the stored layout as it was.
         if (this.DialogResult == System.Windows.Forms.DialogResult.OK && _xm8State != null) {
            WindowInfo windowInfo = GetWindowInfo();
            EstimateUIDoc estDoc = new EstimateUIDoc();
            XactDoc doc;
            bool ok = _xm8State.Xm8Tables.UserProfileData.Get(_xm8State.UserCode, UserProfileDataType.ProjUI, out doc);
            if (ok && doc != null) {
               if (!estDoc.CloneReferenceFrom(doc))
                  estDoc = new EstimateUIDoc();
            }
            // Only these three settings change, and the rest of the cloned profile is written back
            // untouched.
            estDoc.DigitalImagesWinInfo = windowInfo; estDoc.DigitalImagesShowAnnotations = _imageViewer.ShowAnnotations;
            estDoc.DigitalImagesExportWithAnnotations = _imageViewer.ExportWithAnnotations;
            // ok tells AddOrUpdate whether a stored record was found, which presumably decides
            // between an update and an add.
            _xm8State.Xm8Tables.UserProfileData.AddOrUpdate(ok, _xm8State.UserCode, UserProfileDataType.ProjUI, estDoc);
         }
      }

   }
}
