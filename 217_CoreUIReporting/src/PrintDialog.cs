/*
 * Runs a modal print dialog for a PDF Document. The caller calls Initialize with the core state,
 * the document and the current page, and may set PrintSettings and AllowSomePages before showing
 * the form. OnLoad clones the caller's settings into a working copy that the preview, the printer
 * list and the paper size list all share. Every control handler writes into that copy. Only
 * ok_Click copies the page handling, page range, copies and collation back to the caller's
 * settings and sets DialogResult to OK. Initialize must run before the form loads, because the
 * radio button setup reads _document.Pages.
 */
namespace Core.UI.Reporting {
   using System;
   using System.ComponentModel;
   using System.Drawing.Printing;
   using System.Windows.Forms;
   using TallComponents.PDF;
   using TallComponents.PDF.Printing;
   using TallComponents.Interaction.WinForms.Controls;
   using TallComponents.Interaction.WinForms.Events;
   using Core.UI;
   using Core.Data;
   using Core.Data.Res;
   using Core.Sys;
   using Core.Interface.ITables;
   using HorizontalAlignment = TallComponents.PDF.HorizontalAlignment;


   public class PrintDialog : CoreForm {


      /// <summary>
      /// Settings owned by the caller. This class writes to them only in ok_Click, or creates
      /// defaults in OnLoad when none were supplied.
      /// </summary>
      private PrintSettings _printSettings;
      /// <summary>
      /// Working clone edited by every control. It is set to null once the dialog closes through OK
      /// or Cancel, so a later ok_Click does nothing.
      /// </summary>
      private PrintSettings _workingPrintSettings;
      private Document _document;
      /// <summary>
      /// Zero-based index of the page the caller is viewing. A negative value means there is none,
      /// and the Current Page option is then hidden.
      /// </summary>
      private int _currentPage = -1;
      /// <summary>
      /// Stored as the inverse of AllowSomePages, so the default of false allows page selection.
      /// </summary>
      private bool _forceAllPages;
      /// <summary>
      /// Makes sure the printer driver message appears only once, even if several controls report
      /// access violations.
      /// </summary>
      private bool _exception;
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Label _lblPrinterName;
      private TallComponents.Interaction.WinForms.Controls.PrinterListControl _printerList;
      private System.Windows.Forms.Label _lblPaperSize;
      private TallComponents.Interaction.WinForms.Controls.PaperSizeListControl _paperSizeList;
      private TallComponents.Interaction.WinForms.Controls.PrintPreviewControl _previewBox;
      private System.Windows.Forms.Label _lblDocSize;
      private System.Windows.Forms.Label _lblScale;
      private System.Windows.Forms.GroupBox _gbPrintSelection;
      private System.Windows.Forms.Label _lblPaper;
      private System.Windows.Forms.CheckBox _cbScaleToFit;
      private System.Windows.Forms.RadioButton _rbAll;
      private System.Windows.Forms.CheckBox _cbAutoRotate;
      private System.Windows.Forms.MenuItem openFileMenu;
      private System.Windows.Forms.Button _btnCancel;
      private System.Windows.Forms.CheckBox _cbUsePrintableArea;
      private System.Windows.Forms.RadioButton _rbPages;
      private System.Windows.Forms.GroupBox _gbPrinter;
      private System.Windows.Forms.GroupBox _gbPgHandling;
      private System.Windows.Forms.Label _lblHorizAlign;
      private System.Windows.Forms.Label _lblVertAlign;
      private System.Windows.Forms.Label _lblCopies;
      private System.Windows.Forms.CheckBox _cbCollate;
      private System.Windows.Forms.ComboBox _cmbVertAlign;
      private System.Windows.Forms.ComboBox _cmbHorizAlign;
      private System.Windows.Forms.NumericUpDown _nudCopies;
      private System.Windows.Forms.Button _btnPrinterProperties;
      private System.Windows.Forms.CheckBox _cbUsePdfPgSize;
      private System.Windows.Forms.RadioButton _rbCurrent;
      private System.Windows.Forms.TextBox _tbPageRange;
      private System.Windows.Forms.Button _btnOK;


      public PrintDialog() {
         InitializeComponent();
         ReplaceLanguage();
      }



      public void Initialize(ICoreState coreState,Document document,int currentPage) {
         base.Initialize(coreState);
         _document = document;
         _currentPage = currentPage;

         // A global version measures paper sizes in metric units; otherwise they are in inches.
         if (coreState != null && coreState.IsGlobalVersion) {
            _paperSizeList.Unit = UnitType.Metric;
         }
         else {
            _paperSizeList.Unit = UnitType.Inch;
         }
      }


      public bool AllowSomePages {
         get { return !_forceAllPages; }
         set { _forceAllPages = !value; }
      }


      public PrintSettings PrintSettings {
         get { return _printSettings; }
         set { _printSettings = value; }
      }


      /// <summary>
      /// Counts the entries the printer list control holds.
      /// </summary>
      public int NumberOfPrintersInstalled {
         get { return _printerList.Items.Count; }
      }


      /// <summary>
      /// Maps combo index 0, 1 and 2 to Left, Center and Right. Any other index, including -1 when
      /// nothing is selected, reads as Right.
      /// </summary>
      private HorizontalAlignment HorizontalAlignment {
         get {
            if (_cmbHorizAlign.SelectedIndex == 0) {
               return HorizontalAlignment.Left;
            }
            else if (_cmbHorizAlign.SelectedIndex == 1) {
               return HorizontalAlignment.Center;
            }

            return HorizontalAlignment.Right;
         }
         // Values other than the three listed leave the current selection unchanged.
         set {
            switch (value) {
               case HorizontalAlignment.Left:
               _cmbHorizAlign.SelectedIndex = 0;
               break;

               case HorizontalAlignment.Center:
               _cmbHorizAlign.SelectedIndex = 1;
               break;

               case HorizontalAlignment.Right:
               _cmbHorizAlign.SelectedIndex = 2;
               break;
            }
         }
      }


      /// <summary>
      /// Same mapping as HorizontalAlignment: 0 is Top, 1 is Center, and anything else is Bottom.
      /// </summary>
      private VerticalAlignment VerticalAlignment {
         get {
            if (_cmbVertAlign.SelectedIndex == 0) {
               return VerticalAlignment.Top;
            }
            else if (_cmbVertAlign.SelectedIndex == 1) {
               return VerticalAlignment.Center;
            }

            return VerticalAlignment.Bottom;
         }
         set {
            switch (value) {
               case VerticalAlignment.Top:
               _cmbVertAlign.SelectedIndex = 0;
               break;

               case VerticalAlignment.Center:
               _cmbVertAlign.SelectedIndex = 1;
               break;

               case VerticalAlignment.Bottom:
               _cmbVertAlign.SelectedIndex = 2;
               break;
            }
         }
      }


      /// <summary>
      /// Radio buttons are set first so that UpdatePreview sees the final page choice. Assigning
      /// control values below fires their change handlers, which write the same values back into
      /// the working settings. The Invalidated handler is attached last, so label updates start
      /// only after the controls hold their values.
      /// </summary>
      private void InitializeControls() {
         InitializeRadioButtons();
         UpdatePreview();

         // The range box can be edited only while the Pages option is checked.
         // pageRangeExpression_TextChanged relies on this state when the text is assigned on the
         // next line.
         _tbPageRange.Enabled = _rbPages.Checked;
         _tbPageRange.Text = _workingPrintSettings.PagesAsString;
         _nudCopies.Value = _workingPrintSettings.Copies;
         // Collation is offered only for more than one copy.
         _cbCollate.Enabled = _nudCopies.Value > 1;
         _cbCollate.Checked = _workingPrintSettings.Collate;

         PagePrintSettings pagePrintSettings = _workingPrintSettings.PagePrintSettings;
         _cbAutoRotate.Checked = pagePrintSettings.AutoRotate;
         _cbScaleToFit.Checked = pagePrintSettings.ScaleToFit;
         _cbUsePrintableArea.Checked = pagePrintSettings.UsePrintableArea;
         _cbUsePdfPgSize.Checked = pagePrintSettings.UsePdfPageSize;
         VerticalAlignment = pagePrintSettings.VerticalAlignment;
         HorizontalAlignment = pagePrintSettings.HorizontalAlignment;

         _previewBox.Invalidated += new InvalidateEventHandler(this.previewBox_Invalidated);
      }


      /// <summary>
      /// Chooses the initial radio button from the stored page indices. Example with a 10-page
      /// document and current page 3: indices {3} select Current, ten indices select All, and {2,5}
      /// select Pages. The All test compares only the count, not the index values.
      /// </summary>
      private void InitializeRadioButtons() {
         if (_forceAllPages) {
            // When all pages are forced, any stored selection is dropped, so the empty branch
            // below picks All.
            _workingPrintSettings.PagesAsIndices = null;
            _rbCurrent.Visible = false;
            _rbPages.Visible = false;
            _tbPageRange.Visible = false;
         }

         int[] indices = _workingPrintSettings.PagesAsIndices;

         if (indices != null && indices.Length > 0) {

            if (indices.Length == _document.Pages.Count) {
               _rbAll.Checked = true;
            }
            else if (_currentPage >= 0 && indices.Length == 1 && indices[0] == _currentPage) {
               _rbCurrent.Checked = true;
            }
            else {
               _rbPages.Checked = true;
            }
         }
         else {
            if (_document.Pages.Count > 0) {
               // With no stored selection, the range becomes the whole document, for example
               // "1-10" for ten pages.
               _workingPrintSettings.PagesAsString = string.Format("{0}-{1}", 1, _document.Pages.Count);
            }

            _rbAll.Checked = true;
         }

         // Visibility is applied after the checks so that a current page set through Initialize
         // shows the option again, unless all pages are forced.
         if (_currentPage < 0) {
            _rbCurrent.Hide();
         }
         else if (!_forceAllPages) {
            _rbCurrent.Show();
         }
      }


      /// <summary>
      /// Shows the first page of the current selection. For the TableBrowserDialog company type the
      /// preview is left untouched.
      /// </summary>
      private void UpdatePreview() {
         if (CoreState != null && CoreState.CompanyType == CompanyTypeEnum.TableBrowserDialog)
            return;

         Page page = null;

         if (_document != null && _document.Pages.Count > 0) {
            if (_rbAll.Checked) {
               page = _document.Pages[0];
            }
            else if (_rbCurrent.Checked && _currentPage >= 0) {
               page = _document.Pages[_currentPage];
            }
            else if (_rbPages.Checked) {
               int[] pages = _workingPrintSettings.PagesAsIndices;

               if (pages != null && pages.Length > 0) {
                  int pageNum = pages[0];

                  // An out-of-range first index leaves page null, so the preview is cleared rather
                  // than failing.
                  if (pageNum >= 0 && pageNum < _document.Pages.Count) {
                     page = _document.Pages[pages[0]];
                  }
               }
            }
         }

         _previewBox.Page = page;
      }


      private void UpdateScaleLabel() {
         if (_document == null || _previewBox.Page == null) {
            _lblScale.Text = string.Empty;
         }
         else {
            // PageScaling is a fraction. The cast truncates, so 0.876 is shown as 87.
            _lblScale.Text = RS.PRINT_DLG_SCALE((int)(_previewBox.PageScaling * 100));
         }
      }


      private void UpdateDocumentSizeLabel() {
         if (_document != null && _previewBox.Page != null && CoreState != null) {
            string units;
            // Visual sizes arrive in points and are converted by GetPageMeasurements.
            double width = _previewBox.Page.VisualWidth;
            double height = _previewBox.Page.VisualHeight;

            GetPageMeasurements(ref width,ref height,out units,CoreState.IsGlobalVersion);
            _lblDocSize.Text = RS.PRINT_DLG_DOC_SIZE(width,height,units);
         }
         else {
            _lblDocSize.Text = RS.PRINT_DLG_DOC;
         }
      }


      /// <summary>
      /// This method has no else branch, so the label keeps its previous text when there is no page
      /// or no core state.
      /// </summary>
      private void UpdatePaperSizeLabel() {
         if (_document != null && _previewBox.Page != null && CoreState != null) {
            string units;
            double width = SysConvert.HundredthInchToPoints(_workingPrintSettings.PagePrintSettings.PaperSize.Width);
            double height = SysConvert.HundredthInchToPoints(_workingPrintSettings.PagePrintSettings.PaperSize.Height);

            GetPageMeasurements(ref width,ref height,out units,CoreState.IsGlobalVersion);
            _lblPaper.Text = RS.PRINT_DLG_PAPER_SIZE(width,height,units);
         }
      }


      /// <summary>
      /// Converts point values in place. Metric results are rounded to whole millimeters, while
      /// inch results are left unrounded.
      /// </summary>
      private static void GetPageMeasurements(ref double width,ref double height,out string unit,bool useMetric) {
         if (useMetric) {
            width = SysMath.Round(SysConvert.PointsToMillimeters(width),0);
            height = SysMath.Round(SysConvert.PointsToMillimeters(height),0);
            unit = RS.MILLIMETER_ABBREV;
         }
         else {
            width = SysConvert.PointsToInches(width);
            height = SysConvert.PointsToInches(height);
            unit = RS.INCH_ABBREV;
         }
      }


      /// <summary>
      /// Rejects an empty selection or any index outside 0 to Count-1. Example: for 5 pages maxPage
      /// is 4, so {0,4} passes and {0,5} fails.
      /// </summary>
      private bool PageRangeIsValid() {
         int[] arr = _workingPrintSettings.PagesAsIndices;

         if (arr == null || arr.Length == 0) {
            return false;
         }

         int maxPage = _document.Pages.Count - 1;

         foreach (int i in arr) {
            if (i < 0 || i > maxPage) {
               return false;
            }
         }

         return true;
      }


      protected override void OnLoad(EventArgs e) {
         try {
            // Settings must not be null
            if (_printSettings == null) {
               // Default settings print at the PDF page size without scaling.
               PrintSettings settings = new PrintSettings();
               settings.PagePrintSettings.UsePdfPageSize = true;
               settings.PagePrintSettings.ScaleToFit = false;
               _printSettings = settings;
            }
         }
         catch (Exception) {
            // Any exception while building the default settings is reported as having no printers,
            // and the dialog cancels before any control is set up.
            MessageBoxOld.Info(this,RS.NO_PRINTERS);
            DialogResult = DialogResult.Cancel;
            Close();
            return;
         }

         try {
            // The clone keeps the caller's settings untouched until OK. The three preview and list
            // controls get the same instance, so an edit made through one of them is seen by the
            // others.
            _workingPrintSettings = _printSettings.Clone();
            _previewBox.PrintSettings = _workingPrintSettings;
            _printerList.PrintSettings = _workingPrintSettings;
            _paperSizeList.PrintSettings = _workingPrintSettings;
            base.OnLoad(e);

            InitializeControls();
         }
         catch (AccessViolationException exp) {
            MessageBoxOld.Info(this,RS.UPDATE_PRINTER_DRIVERS);
            DialogResult = DialogResult.Cancel;
            Log.LogException(exp);
            Close();
         }
         catch (InvalidPrinterException) {
            MessageBoxOld.Info(this,RS.NO_PRINTERS);
            DialogResult = DialogResult.Cancel;
            Close();
         }
      }


      /// <summary>
      /// The Cancel button already carries DialogResult.Cancel. Clearing the working copy makes any
      /// later ok_Click return at once.
      /// </summary>
      private void cancel_Click(object sender,EventArgs e) {
         Close();
         _workingPrintSettings = null;
      }


      /// <summary>
      /// Shared by the printer list, paper size list and preview controls. An access violation is
      /// recognised by its type name or its message text. The message box appears only once through
      /// _exception, but each occurrence is logged and closes the dialog.
      /// </summary>
      private void _printerDlg_UnhandledException(object sender,TallComponents.Interaction.WinForms.Events.UnhandledExceptionEventArgs exceptionEventArgs) {
         bool isAccessViolation =
            exceptionEventArgs.Exception.GetType().ToString().Contains("System.AccessViolationException")
            || exceptionEventArgs.Exception.Message.Contains("Attempted to read or write protected memory");

         if (isAccessViolation) {
            if (!_exception) {
               _exception = true;
               MessageBoxOld.Info(this,RS.UPDATE_PRINTER_DRIVERS);
            }

            Log.LogException(exceptionEventArgs.Exception);
            DialogResult = DialogResult.Cancel;
            Close();
         }
      }


      private void ok_Click(object sender,EventArgs e) {
         if (_workingPrintSettings == null) {
            return;
         }

         // All and Current rewrite the range text from the document. The Pages option keeps
         // whatever the user typed.
         if (_document != null) {
            if (_rbAll.Checked) {
               _workingPrintSettings.PagesAsString = string.Format("{0}-{1}", 1, _document.Pages.Count);
            }
            else if (_rbCurrent.Checked && _currentPage >= 0) {
               // Converts the zero-based index to a one-based page number, so index 3 is written
               // as "4".
               _workingPrintSettings.PagesAsString = (_currentPage + 1).ToString();
            }
         }

         // A null index list means the range is invalid. The dialog stays open, and the callback
         // returns focus to the range box.
         if (_workingPrintSettings.PagesAsIndices == null) {
            Core.UI.MessageBox.Info(this,RS.PRINT_DLG_INVALID_PG_RANGE,InvalidPageRangeMsgClosed);
            return;
         }

         // Only these four members are written back to the caller's settings.
         _printSettings.PagePrintSettings = _workingPrintSettings.PagePrintSettings;
         _printSettings.PagesAsString = _workingPrintSettings.PagesAsString;
         _printSettings.Copies = _workingPrintSettings.Copies;
         _printSettings.Collate = _workingPrintSettings.Collate;

         DialogResult = DialogResult.OK;
         Close();

         _workingPrintSettings = null;
      }


      /// <summary>
      /// Selects the rejected range text so the user can retype it.
      /// </summary>
      private void InvalidPageRangeMsgClosed(DialogResult result,MessageDialog dlg) {
         _tbPageRange.SelectAll();
         _tbPageRange.Focus();
      }


      private void usePdfPageSize_CheckedChanged(object sender,EventArgs e) {
         // The paper size choice is disabled while the PDF page size is in use.
         _paperSizeList.Enabled = !_cbUsePdfPgSize.Checked;
         _workingPrintSettings.PagePrintSettings.UsePdfPageSize = _cbUsePdfPgSize.Checked;
      }


      private void scaleToFit_CheckedChanged(object sender,EventArgs e) {
         _workingPrintSettings.PagePrintSettings.ScaleToFit = _cbScaleToFit.Checked;
      }


      private void autoRotate_CheckedChanged(object sender,EventArgs e) {
         _workingPrintSettings.PagePrintSettings.AutoRotate = _cbAutoRotate.Checked;
      }


      private void usePrintableArea_CheckedChanged(object sender,EventArgs e) {
         _workingPrintSettings.PagePrintSettings.UsePrintableArea = _cbUsePrintableArea.Checked;
      }


      private void verticalAlignment_SelectedIndexChanged(object sender,EventArgs e) {
         _workingPrintSettings.PagePrintSettings.VerticalAlignment = VerticalAlignment;
      }


      private void horizontalAlignment_SelectedIndexChanged(object sender,EventArgs e) {
         _workingPrintSettings.PagePrintSettings.HorizontalAlignment = HorizontalAlignment;
      }


      private void copies_ValueChanged(object sender,EventArgs e) {
         // The designer sets a minimum of 1, so the copy count is at least one.
         _workingPrintSettings.Copies = (int)_nudCopies.Value;
         _cbCollate.Enabled = _nudCopies.Value > 1;
      }


      private void collate_CheckedChanged(object sender,EventArgs e) {
         _workingPrintSettings.Collate = _cbCollate.Checked;
      }


      /// <summary>
      /// All three radio buttons share this handler. Switching options raises CheckedChanged on
      /// both the old and the new button, so it runs twice per switch.
      /// </summary>
      private void pageRangeChanged(object sender,EventArgs e) {
         _tbPageRange.Enabled = _rbPages.Checked;
         UpdatePreview();
      }


      private void pageRangeExpression_TextChanged(object sender,EventArgs e) {
         // Text is applied only while the Pages option is checked, so the programmatic "1-N" text
         // set during setup does not replace the selection.
         if (_tbPageRange.Enabled) {
            _workingPrintSettings.PagesAsString = _tbPageRange.Text;

            // An out-of-range selection is forced to null, so ok_Click rejects it and
            // UpdatePreview clears the preview.
            if (!PageRangeIsValid()) {
               _workingPrintSettings.PagesAsIndices = null;
            }

            UpdatePreview();
         }
      }


      private void properties_Click(object sender,EventArgs e) {
         // Opens the system document properties dialog on the printer settings held by the working
         // copy.
         if (PrinterProperties.DocumentProperties(this,_workingPrintSettings.PrinterSettings.SystemPrinterSettings) == DialogResult.OK) {
            // Copies and collation are reloaded from the working settings after the printer
            // properties dialog closes with OK.
            _nudCopies.Value = _workingPrintSettings.Copies;
            _cbCollate.Checked = _workingPrintSettings.Collate;
            // Invalidating the preview raises previewBox_Invalidated, which refreshes the three
            // labels for the new paper size.
            _paperSizeList.Invalidate();
            _previewBox.Invalidate();
         }
      }


      /// <summary>
      /// Refreshes the paper, scale and document size labels whenever the preview redraws.
      /// </summary>
      private void previewBox_Invalidated(object sender,InvalidateEventArgs e) {
         UpdatePaperSizeLabel();
         UpdateScaleLabel();
         UpdateDocumentSizeLabel();
      }


      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing) {
         // The designer container is disposed only on an explicit Dispose call, not during
         // finalization.
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose( disposing );
      }


      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this._btnOK = new System.Windows.Forms.Button();
         this._lblPrinterName = new System.Windows.Forms.Label();
         this._printerList = new TallComponents.Interaction.WinForms.Controls.PrinterListControl();
         this.openFileMenu = new System.Windows.Forms.MenuItem();
         this._lblPaperSize = new System.Windows.Forms.Label();
         this._paperSizeList = new TallComponents.Interaction.WinForms.Controls.PaperSizeListControl();
         this._previewBox = new TallComponents.Interaction.WinForms.Controls.PrintPreviewControl();
         this._lblDocSize = new System.Windows.Forms.Label();
         this._lblPaper = new System.Windows.Forms.Label();
         this._lblScale = new System.Windows.Forms.Label();
         this._btnCancel = new System.Windows.Forms.Button();
         this._cbScaleToFit = new System.Windows.Forms.CheckBox();
         this._gbPrintSelection = new System.Windows.Forms.GroupBox();
         this._tbPageRange = new System.Windows.Forms.TextBox();
         this._rbCurrent = new System.Windows.Forms.RadioButton();
         this._cbCollate = new System.Windows.Forms.CheckBox();
         this._lblCopies = new System.Windows.Forms.Label();
         this._nudCopies = new System.Windows.Forms.NumericUpDown();
         this._rbPages = new System.Windows.Forms.RadioButton();
         this._rbAll = new System.Windows.Forms.RadioButton();
         this._cbAutoRotate = new System.Windows.Forms.CheckBox();
         this._cbUsePrintableArea = new System.Windows.Forms.CheckBox();
         this._gbPrinter = new System.Windows.Forms.GroupBox();
         this._btnPrinterProperties = new System.Windows.Forms.Button();
         this._gbPgHandling = new System.Windows.Forms.GroupBox();
         this._cbUsePdfPgSize = new System.Windows.Forms.CheckBox();
         this._cmbVertAlign = new System.Windows.Forms.ComboBox();
         this._cmbHorizAlign = new System.Windows.Forms.ComboBox();
         this._lblHorizAlign = new System.Windows.Forms.Label();
         this._lblVertAlign = new System.Windows.Forms.Label();
         ((System.ComponentModel.ISupportInitialize)(this._previewBox)).BeginInit();
         this._gbPrintSelection.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._nudCopies)).BeginInit();
         this._gbPrinter.SuspendLayout();
         this._gbPgHandling.SuspendLayout();
         this.SuspendLayout();
         //
         // _btnOK
         //
         this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._btnOK.Location = new System.Drawing.Point(370,421);
         this._btnOK.Name = "_btnOK";
         this._btnOK.Size = new System.Drawing.Size(75,23);
         this._btnOK.TabIndex = 6;
         this._btnOK.Text = "OK";
         this._btnOK.Click += new System.EventHandler(this.ok_Click);
         //
         // _lblPrinterName
         //
         this._lblPrinterName.AutoSize = true;
         this._lblPrinterName.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblPrinterName.Location = new System.Drawing.Point(16,24);
         this._lblPrinterName.Name = "_lblPrinterName";
         this._lblPrinterName.Size = new System.Drawing.Size(35,13);
         this._lblPrinterName.TabIndex = 0;
         this._lblPrinterName.Text = "Name";
         //
         // _printerList
         //
         this._printerList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._printerList.Enabled = false;
         this._printerList.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._printerList.Location = new System.Drawing.Point(16,40);
         this._printerList.Name = "_printerList";
         this._printerList.PrintSettings = null;
         this._printerList.Size = new System.Drawing.Size(364,21);
         this._printerList.TabIndex = 1;
         this._printerList.UnhandledException += new System.EventHandler<TallComponents.Interaction.WinForms.Events.UnhandledExceptionEventArgs>(this._printerDlg_UnhandledException);
         //
         // openFileMenu
         //
         this.openFileMenu.Index = -1;
         this.openFileMenu.Text = "";
         //
         // _lblPaperSize
         //
         this._lblPaperSize.AutoSize = true;
         this._lblPaperSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblPaperSize.Location = new System.Drawing.Point(16,24);
         this._lblPaperSize.Name = "_lblPaperSize";
         this._lblPaperSize.Size = new System.Drawing.Size(56,13);
         this._lblPaperSize.TabIndex = 0;
         this._lblPaperSize.Text = "Paper size";
         //
         // _paperSizeList
         //
         this._paperSizeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._paperSizeList.Location = new System.Drawing.Point(16,66);
         this._paperSizeList.Name = "_paperSizeList";
         this._paperSizeList.Size = new System.Drawing.Size(252,21);
         this._paperSizeList.TabIndex = 2;
         this._paperSizeList.Unit = TallComponents.PDF.UnitType.Inch;
         this._paperSizeList.UnhandledException += new System.EventHandler<TallComponents.Interaction.WinForms.Events.UnhandledExceptionEventArgs>(this._printerDlg_UnhandledException);
         //
         // _previewBox
         //
         this._previewBox.BackColor = System.Drawing.SystemColors.Control;
         this._previewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this._previewBox.Location = new System.Drawing.Point(318,97);
         this._previewBox.Name = "_previewBox";
         this._previewBox.Page = null;
         this._previewBox.PrintSettings = null;
         this._previewBox.Size = new System.Drawing.Size(202,253);
         this._previewBox.TabIndex = 7;
         this._previewBox.TabStop = false;
         this._previewBox.UnhandledException += new System.EventHandler<TallComponents.Interaction.WinForms.Events.UnhandledExceptionEventArgs>(this._printerDlg_UnhandledException);
         //
         // _lblDocSize
         //
         this._lblDocSize.AutoSize = true;
         this._lblDocSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblDocSize.Location = new System.Drawing.Point(320,362);
         this._lblDocSize.Name = "_lblDocSize";
         this._lblDocSize.Size = new System.Drawing.Size(140,13);
         this._lblDocSize.TabIndex = 3;
         this._lblDocSize.Text = "DocumentSizePlaceHolder1";
         //
         // _lblPaper
         //
         this._lblPaper.AutoSize = true;
         this._lblPaper.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblPaper.Location = new System.Drawing.Point(320,379);
         this._lblPaper.Name = "_lblPaper";
         this._lblPaper.Size = new System.Drawing.Size(119,13);
         this._lblPaper.TabIndex = 4;
         this._lblPaper.Text = "PaperSizePlaceHolder1";
         //
         // _lblScale
         //
         this._lblScale.AutoSize = true;
         this._lblScale.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblScale.Location = new System.Drawing.Point(320,396);
         this._lblScale.Name = "_lblScale";
         this._lblScale.Size = new System.Drawing.Size(98,13);
         this._lblScale.TabIndex = 5;
         this._lblScale.Text = "ScalePlaceHolder1";
         //
         // _btnCancel
         //
         this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._btnCancel.Location = new System.Drawing.Point(451,421);
         this._btnCancel.Name = "_btnCancel";
         this._btnCancel.Size = new System.Drawing.Size(75,23);
         this._btnCancel.TabIndex = 7;
         this._btnCancel.Text = "Cancel";
         this._btnCancel.Click += new System.EventHandler(this.cancel_Click);
         //
         // _cbScaleToFit
         //
         this._cbScaleToFit.AutoSize = true;
         this._cbScaleToFit.Checked = true;
         this._cbScaleToFit.CheckState = System.Windows.Forms.CheckState.Checked;
         this._cbScaleToFit.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._cbScaleToFit.Location = new System.Drawing.Point(16,97);
         this._cbScaleToFit.Name = "_cbScaleToFit";
         this._cbScaleToFit.Size = new System.Drawing.Size(82,18);
         this._cbScaleToFit.TabIndex = 3;
         this._cbScaleToFit.Text = "Scale to fit";
         this._cbScaleToFit.CheckedChanged += new System.EventHandler(this.scaleToFit_CheckedChanged);
         //
         // _gbPrintSelection
         //
         this._gbPrintSelection.Controls.Add(this._tbPageRange);
         this._gbPrintSelection.Controls.Add(this._rbCurrent);
         this._gbPrintSelection.Controls.Add(this._cbCollate);
         this._gbPrintSelection.Controls.Add(this._lblCopies);
         this._gbPrintSelection.Controls.Add(this._nudCopies);
         this._gbPrintSelection.Controls.Add(this._rbPages);
         this._gbPrintSelection.Controls.Add(this._rbAll);
         this._gbPrintSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._gbPrintSelection.Location = new System.Drawing.Point(16,90);
         this._gbPrintSelection.Name = "_gbPrintSelection";
         this._gbPrintSelection.Size = new System.Drawing.Size(285,126);
         this._gbPrintSelection.TabIndex = 1;
         this._gbPrintSelection.TabStop = false;
         this._gbPrintSelection.Text = "Print Selection";
         //
         // _tbPageRange
         //
         this._tbPageRange.Location = new System.Drawing.Point(88,66);
         this._tbPageRange.Name = "_tbPageRange";
         this._tbPageRange.Size = new System.Drawing.Size(180,20);
         this._tbPageRange.TabIndex = 3;
         this._tbPageRange.TextChanged += new System.EventHandler(this.pageRangeExpression_TextChanged);
         //
         // _rbCurrent
         //
         this._rbCurrent.AutoSize = true;
         this._rbCurrent.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._rbCurrent.Location = new System.Drawing.Point(16,43);
         this._rbCurrent.Name = "_rbCurrent";
         this._rbCurrent.Size = new System.Drawing.Size(93,18);
         this._rbCurrent.TabIndex = 1;
         this._rbCurrent.Text = "Current Page";
         this._rbCurrent.CheckedChanged += new System.EventHandler(this.pageRangeChanged);
         //
         // _cbCollate
         //
         this._cbCollate.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._cbCollate.Location = new System.Drawing.Point(148,93);
         this._cbCollate.Name = "_cbCollate";
         this._cbCollate.Size = new System.Drawing.Size(107,18);
         this._cbCollate.TabIndex = 6;
         this._cbCollate.Text = "Collate";
         this._cbCollate.CheckedChanged += new System.EventHandler(this.collate_CheckedChanged);
         //
         // _lblCopies
         //
         this._lblCopies.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblCopies.Location = new System.Drawing.Point(16,94);
         this._lblCopies.Name = "_lblCopies";
         this._lblCopies.Size = new System.Drawing.Size(56,13);
         this._lblCopies.TabIndex = 4;
         this._lblCopies.Text = "Copies:";
         //
         // _nudCopies
         //
         this._nudCopies.Location = new System.Drawing.Point(88,92);
         this._nudCopies.Minimum = new decimal(new int[] {1,0,0,0});
         this._nudCopies.Name = "_nudCopies";
         this._nudCopies.Size = new System.Drawing.Size(48,20);
         this._nudCopies.TabIndex = 5;
         this._nudCopies.Value = new decimal(new int[] {1,0,0,0});
         this._nudCopies.ValueChanged += new System.EventHandler(this.copies_ValueChanged);
         //
         // _rbPages
         //
         this._rbPages.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._rbPages.Location = new System.Drawing.Point(16,67);
         this._rbPages.Name = "_rbPages";
         this._rbPages.Size = new System.Drawing.Size(66,18);
         this._rbPages.TabIndex = 2;
         this._rbPages.Text = "Pages";
         this._rbPages.CheckedChanged += new System.EventHandler(this.pageRangeChanged);
         //
         // _rbAll
         //
         this._rbAll.AutoSize = true;
         this._rbAll.Checked = true;
         this._rbAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._rbAll.Location = new System.Drawing.Point(16,19);
         this._rbAll.Name = "_rbAll";
         this._rbAll.Size = new System.Drawing.Size(75,18);
         this._rbAll.TabIndex = 0;
         this._rbAll.TabStop = true;
         this._rbAll.Text = "All Pages";
         this._rbAll.CheckedChanged += new System.EventHandler(this.pageRangeChanged);
         //
         // _cbAutoRotate
         //
         this._cbAutoRotate.AutoSize = true;
         this._cbAutoRotate.Checked = true;
         this._cbAutoRotate.CheckState = System.Windows.Forms.CheckState.Checked;
         this._cbAutoRotate.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._cbAutoRotate.Location = new System.Drawing.Point(16,137);
         this._cbAutoRotate.Name = "_cbAutoRotate";
         this._cbAutoRotate.Size = new System.Drawing.Size(84,18);
         this._cbAutoRotate.TabIndex = 4;
         this._cbAutoRotate.Text = "Auto-rotate";
         this._cbAutoRotate.CheckedChanged += new System.EventHandler(this.autoRotate_CheckedChanged);
         //
         // _cbUsePrintableArea
         //
         this._cbUsePrintableArea.AutoSize = true;
         this._cbUsePrintableArea.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
         this._cbUsePrintableArea.Checked = true;
         this._cbUsePrintableArea.CheckState = System.Windows.Forms.CheckState.Checked;
         this._cbUsePrintableArea.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._cbUsePrintableArea.Location = new System.Drawing.Point(16,117);
         this._cbUsePrintableArea.Name = "_cbUsePrintableArea";
         this._cbUsePrintableArea.Size = new System.Drawing.Size(118,18);
         this._cbUsePrintableArea.TabIndex = 5;
         this._cbUsePrintableArea.Text = "Use printable area";
         this._cbUsePrintableArea.CheckedChanged += new System.EventHandler(this.usePrintableArea_CheckedChanged);
         //
         // _gbPrinter
         //
         this._gbPrinter.Controls.Add(this._btnPrinterProperties);
         this._gbPrinter.Controls.Add(this._printerList);
         this._gbPrinter.Controls.Add(this._lblPrinterName);
         this._gbPrinter.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._gbPrinter.Location = new System.Drawing.Point(16,12);
         this._gbPrinter.Name = "_gbPrinter";
         this._gbPrinter.Size = new System.Drawing.Size(504,72);
         this._gbPrinter.TabIndex = 0;
         this._gbPrinter.TabStop = false;
         this._gbPrinter.Text = "Printer";
         //
         // _btnPrinterProperties
         //
         this._btnPrinterProperties.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._btnPrinterProperties.Location = new System.Drawing.Point(386,39);
         this._btnPrinterProperties.Name = "_btnPrinterProperties";
         this._btnPrinterProperties.Size = new System.Drawing.Size(112,23);
         this._btnPrinterProperties.TabIndex = 2;
         this._btnPrinterProperties.Text = "Properties";
         this._btnPrinterProperties.Click += new System.EventHandler(this.properties_Click);
         //
         // _gbPgHandling
         //
         this._gbPgHandling.Controls.Add(this._cbUsePdfPgSize);
         this._gbPgHandling.Controls.Add(this._cmbVertAlign);
         this._gbPgHandling.Controls.Add(this._cmbHorizAlign);
         this._gbPgHandling.Controls.Add(this._paperSizeList);
         this._gbPgHandling.Controls.Add(this._lblPaperSize);
         this._gbPgHandling.Controls.Add(this._cbScaleToFit);
         this._gbPgHandling.Controls.Add(this._cbAutoRotate);
         this._gbPgHandling.Controls.Add(this._cbUsePrintableArea);
         this._gbPgHandling.Controls.Add(this._lblHorizAlign);
         this._gbPgHandling.Controls.Add(this._lblVertAlign);
         this._gbPgHandling.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._gbPgHandling.Location = new System.Drawing.Point(16,223);
         this._gbPgHandling.Name = "_gbPgHandling";
         this._gbPgHandling.Size = new System.Drawing.Size(285,211);
         this._gbPgHandling.TabIndex = 2;
         this._gbPgHandling.TabStop = false;
         this._gbPgHandling.Text = "Page Handling";
         //
         // _cbUsePdfPgSize
         //
         this._cbUsePdfPgSize.AutoSize = true;
         this._cbUsePdfPgSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._cbUsePdfPgSize.Location = new System.Drawing.Point(16,42);
         this._cbUsePdfPgSize.Name = "_cbUsePdfPgSize";
         this._cbUsePdfPgSize.Size = new System.Drawing.Size(126,18);
         this._cbUsePdfPgSize.TabIndex = 1;
         this._cbUsePdfPgSize.Text = "Use PDF Page Size";
         this._cbUsePdfPgSize.CheckedChanged += new System.EventHandler(this.usePdfPageSize_CheckedChanged);
         //
         // _cmbVertAlign
         //
         this._cmbVertAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._cmbVertAlign.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._cmbVertAlign.Items.AddRange(new object[] {
            "Top",
            "Center",
            "Bottom"});
         this._cmbVertAlign.Location = new System.Drawing.Point(148,180);
         this._cmbVertAlign.Name = "_cmbVertAlign";
         this._cmbVertAlign.Size = new System.Drawing.Size(120,21);
         this._cmbVertAlign.TabIndex = 9;
         this._cmbVertAlign.SelectedIndexChanged += new System.EventHandler(this.verticalAlignment_SelectedIndexChanged);
         //
         // _cmbHorizAlign
         //
         this._cmbHorizAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._cmbHorizAlign.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._cmbHorizAlign.Items.AddRange(new object[] {
            "Left",
            "Center",
            "Right"});
         this._cmbHorizAlign.Location = new System.Drawing.Point(16,180);
         this._cmbHorizAlign.Name = "_cmbHorizAlign";
         this._cmbHorizAlign.Size = new System.Drawing.Size(120,21);
         this._cmbHorizAlign.TabIndex = 7;
         this._cmbHorizAlign.SelectedIndexChanged += new System.EventHandler(this.horizontalAlignment_SelectedIndexChanged);
         //
         // _lblHorizAlign
         //
         this._lblHorizAlign.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblHorizAlign.Location = new System.Drawing.Point(16,164);
         this._lblHorizAlign.Name = "_lblHorizAlign";
         this._lblHorizAlign.Size = new System.Drawing.Size(120,13);
         this._lblHorizAlign.TabIndex = 6;
         this._lblHorizAlign.Text = "Horizontal alignment";
         //
         // _lblVertAlign
         //
         this._lblVertAlign.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblVertAlign.Location = new System.Drawing.Point(148,164);
         this._lblVertAlign.Name = "_lblVertAlign";
         this._lblVertAlign.Size = new System.Drawing.Size(120,13);
         this._lblVertAlign.TabIndex = 8;
         this._lblVertAlign.Text = "Vertical alignment";
         //
         // PrintDialog
         //
         this.AcceptButton = this._btnOK;
         this.AutoScaleBaseSize = new System.Drawing.Size(5,13);
         this.CancelButton = this._btnCancel;
         this.ClientSize = new System.Drawing.Size(538,452);
         this.Controls.Add(this._gbPgHandling);
         this.Controls.Add(this._gbPrinter);
         this.Controls.Add(this._gbPrintSelection);
         this.Controls.Add(this._btnCancel);
         this.Controls.Add(this._lblScale);
         this.Controls.Add(this._lblPaper);
         this.Controls.Add(this._lblDocSize);
         this.Controls.Add(this._previewBox);
         this.Controls.Add(this._btnOK);
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "PrintDialog";
         this.Text = "Print PDF";
         ((System.ComponentModel.ISupportInitialize)(this._previewBox)).EndInit();
         this._gbPrintSelection.ResumeLayout(false);
         this._gbPrintSelection.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this._nudCopies)).EndInit();
         this._gbPrinter.ResumeLayout(false);
         this._gbPrinter.PerformLayout();
         this._gbPgHandling.ResumeLayout(false);
         this._gbPgHandling.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

   }


}
