/*
 * Collects settings for a sheet of numbered tags, stores them on the estimate's TagReport record,
 * and lays the tags out as a report to print or export as a PDF. Initialize must be called before
 * the form is shown or printed, because it keeps the EstData that the later methods read. When OK
 * is pressed, Save checks the inputs and writes them back. PrintReport fills in defaults if no
 * record was saved, then builds the report with GenerateReport. GenerateReport calls AddTag once
 * per tag number, and PrintLib renders the result.
 */
using System;
using System.Drawing;

using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Low;
using Ixrerio.UI.PrintLib;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.UI.Print
{
    // ===================================================
    //  Filename:   FrmTagReport.cs
    //
    //  File Description:   Prompts for tag report information
    //
    // ===================================================

    public class FrmTagReport : Xm8Form
    {
        #region Resource Constants

        public const string REPORT_RESOURCE_ID = "RES_TOK_9664";

        #endregion

        #region Instance Variables

        /// <summary>
        /// Set by Initialize. Save writes into its TagReport, and PrintReport, GenerateReport and
        /// AddTag read from it, so Initialize has to run before any of them.
        /// </summary>
        private EstData _estData;

        #endregion

        #region Controls

        private System.Windows.Forms.GroupBox _gb;
        private System.Windows.Forms.Label    _lblClientName;
        private System.Windows.Forms.TextBox  _txtClientName;
        private System.Windows.Forms.TextBox  _txtFileNumber;
        private System.Windows.Forms.Label    _lblFileNumber;
        private System.Windows.Forms.Label    _lblDate;
        private SpinnerBase                   _udStartNumber;
        private System.Windows.Forms.Label    _lblStartNumber;
        private System.Windows.Forms.Label    _lblEndNumber;
        private SpinnerBase                   _udEndNumber;
        private System.Windows.Forms.Label    _lblStartColumn;
        private SpinnerBase                   _udStartColumn;
        private System.Windows.Forms.Label    _lblStartRow;
        private SpinnerBase                   _udStartRow;
        private System.Windows.Forms.Label    _lblTopMargin;
        private Core.UI.Extended.DropDownDateEditor  _dtReportDate;
        private System.Windows.Forms.Button   _btnOk;
        private SpinnerBase                   _udTopMargin;
        private System.Windows.Forms.Button   _cancelBtn;

        #endregion

        #region Constructors

        public FrmTagReport() : base()
        {
            // The controls are created first, so ReplaceLanguage runs against the fully built
            // form.
            InitializeComponent();
            ReplaceLanguage();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Fills the controls from defaults when DocExists is false, otherwise from the saved
        /// TagReport, and then keeps estData. The defaults match the ones PrintReport writes: tags
        /// 1 to 30, starting at column 1, row 1, with a top margin of 0.5.
        /// </summary>
        public void Initialize(EstData estData)
        {
            base.Initialize(estData.Xm8State);

            if (!estData.TagReport.DocExists)
            {
                _txtClientName.Text = estData.Client.Name;
                _txtFileNumber.Text = estData.Adm.FileNumber;
                _dtReportDate.Text = ""; //Default Empty
                _udStartNumber.Value = 1;
                _udEndNumber.Value = 30;
                _udStartColumn.Value = 1;
                _udStartRow.Value = 1;
                _udTopMargin.Value = 0.5;
            }
            else
            {
                _txtClientName.Text  = estData.TagReport.ClientName;
                _txtFileNumber.Text  = estData.TagReport.FileNumber;
                _udStartNumber.Value = estData.TagReport.StartNumber;
                _udEndNumber.Value   = estData.TagReport.EndNumber;
                _udStartColumn.Value = estData.TagReport.StartColumn;
                _dtReportDate.Date =  estData.TagReport.ReportDate;
                _udStartRow.Value    = estData.TagReport.StartRow;
                _udTopMargin.Value   = estData.TagReport.TopMargin;
            }

            _estData = estData;
        }

        #endregion

        #region Private Methods
        
        private void InitializeComponent()
        {
            this._gb = new System.Windows.Forms.GroupBox();
            this._btnOk = new System.Windows.Forms.Button();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._udTopMargin = new Core.UI.SpinnerBase();
            this._lblTopMargin = new System.Windows.Forms.Label();
            this._lblStartRow = new System.Windows.Forms.Label();
            this._udStartRow = new Core.UI.SpinnerBase();
            this._lblStartColumn = new System.Windows.Forms.Label();
            this._udStartColumn = new Core.UI.SpinnerBase();
            this._lblEndNumber = new System.Windows.Forms.Label();
            this._udEndNumber = new Core.UI.SpinnerBase();
            this._lblStartNumber = new System.Windows.Forms.Label();
            this._udStartNumber = new Core.UI.SpinnerBase();
            this._dtReportDate = new Core.UI.Extended.DropDownDateEditor();
            this._lblDate = new System.Windows.Forms.Label();
            this._txtFileNumber = new System.Windows.Forms.TextBox();
            this._lblFileNumber = new System.Windows.Forms.Label();
            this._txtClientName = new System.Windows.Forms.TextBox();
            this._lblClientName = new System.Windows.Forms.Label();
            this._gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gb
            // 
            this._gb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gb.Controls.Add(this._udTopMargin);
            this._gb.Controls.Add(this._lblTopMargin);
            this._gb.Controls.Add(this._lblStartRow);
            this._gb.Controls.Add(this._udStartRow);
            this._gb.Controls.Add(this._lblStartColumn);
            this._gb.Controls.Add(this._udStartColumn);
            this._gb.Controls.Add(this._lblEndNumber);
            this._gb.Controls.Add(this._udEndNumber);
            this._gb.Controls.Add(this._lblStartNumber);
            this._gb.Controls.Add(this._udStartNumber);
            this._gb.Controls.Add(this._dtReportDate);
            this._gb.Controls.Add(this._lblDate);
            this._gb.Controls.Add(this._txtFileNumber);
            this._gb.Controls.Add(this._lblFileNumber);
            this._gb.Controls.Add(this._txtClientName);
            this._gb.Controls.Add(this._lblClientName);
            this._gb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gb.Location = new System.Drawing.Point(8, 8);
            this._gb.Name = "_gb";
            this._gb.Size = new System.Drawing.Size(385, 280);
            this._gb.TabIndex = 0;
            this._gb.TabStop = false;
            this._gb.Text = "Verify/Enter the following information:";
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOk.Location = new System.Drawing.Point(237, 296);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "OK";
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelBtn.Location = new System.Drawing.Point(318, 296);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 4;
            this._cancelBtn.Text = "Cancel";
            // 
            // _udTopMargin
            // 
            this._udTopMargin.BackColor = System.Drawing.SystemColors.Window;
            this._udTopMargin.DecimalPlaces = 2;
            this._udTopMargin.Decrement = 0.05;
            this._udTopMargin.Increment = 0.05;
            this._udTopMargin.Location = new System.Drawing.Point(127, 248);
            this._udTopMargin.Maximum = 2;
            this._udTopMargin.Minimum = 0;
            this._udTopMargin.Name = "_udTopMargin";
            this._udTopMargin.OutOfBoundsErrorMessageOnLeave = true;
            this._udTopMargin.Size = new System.Drawing.Size(80, 20);
            this._udTopMargin.TabIndex = 15;
            this._udTopMargin.Value = 0;
            // 
            // _lblTopMargin
            // 
            this._lblTopMargin.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblTopMargin.Location = new System.Drawing.Point(8, 251);
            this._lblTopMargin.Name = "_lblTopMargin";
            this._lblTopMargin.Size = new System.Drawing.Size(111, 20);
            this._lblTopMargin.TabIndex = 14;
            this._lblTopMargin.Text = "Top Margin:";
            this._lblTopMargin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblStartRow
            // 
            this._lblStartRow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblStartRow.Location = new System.Drawing.Point(8, 219);
            this._lblStartRow.Name = "_lblStartRow";
            this._lblStartRow.Size = new System.Drawing.Size(111, 20);
            this._lblStartRow.TabIndex = 12;
            this._lblStartRow.Text = "Start Row:";
            this._lblStartRow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udStartRow
            // 
            this._udStartRow.BackColor = System.Drawing.SystemColors.Window;
            this._udStartRow.Decrement = 1;
            this._udStartRow.Increment = 1;
            this._udStartRow.Location = new System.Drawing.Point(127, 216);
            this._udStartRow.Maximum = 10;
            this._udStartRow.Minimum = 1;
            this._udStartRow.Name = "_udStartRow";
            this._udStartRow.OutOfBoundsErrorMessageOnLeave = true;
            this._udStartRow.Size = new System.Drawing.Size(80, 20);
            this._udStartRow.TabIndex = 13;
            this._udStartRow.Value = 1;
            // 
            // _lblStartColumn
            // 
            this._lblStartColumn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblStartColumn.Location = new System.Drawing.Point(8, 187);
            this._lblStartColumn.Name = "_lblStartColumn";
            this._lblStartColumn.Size = new System.Drawing.Size(111, 20);
            this._lblStartColumn.TabIndex = 10;
            this._lblStartColumn.Text = "Start Column:";
            this._lblStartColumn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udStartColumn
            // 
            this._udStartColumn.BackColor = System.Drawing.SystemColors.Window;
            this._udStartColumn.Decrement = 1;
            this._udStartColumn.Increment = 1;
            this._udStartColumn.Location = new System.Drawing.Point(127, 184);
            this._udStartColumn.Maximum = 3;
            this._udStartColumn.Minimum = 1;
            this._udStartColumn.Name = "_udStartColumn";
            this._udStartColumn.OutOfBoundsErrorMessageOnLeave = true;
            this._udStartColumn.Size = new System.Drawing.Size(80, 20);
            this._udStartColumn.TabIndex = 11;
            this._udStartColumn.Value = 1;
            // 
            // _lblEndNumber
            // 
            this._lblEndNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblEndNumber.Location = new System.Drawing.Point(8, 155);
            this._lblEndNumber.Name = "_lblEndNumber";
            this._lblEndNumber.Size = new System.Drawing.Size(111, 20);
            this._lblEndNumber.TabIndex = 8;
            this._lblEndNumber.Text = "End Number:";
            this._lblEndNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udEndNumber
            // 
            this._udEndNumber.BackColor = System.Drawing.SystemColors.Window;
            this._udEndNumber.Decrement = 1;
            this._udEndNumber.Increment = 1;
            this._udEndNumber.Location = new System.Drawing.Point(127, 152);
            this._udEndNumber.Maximum = 999999999;
            this._udEndNumber.Minimum = 0;
            this._udEndNumber.Name = "_udEndNumber";
            this._udEndNumber.Size = new System.Drawing.Size(80, 20);
            this._udEndNumber.TabIndex = 9;
            this._udEndNumber.Value = 0;
            // 
            // _lblStartNumber
            // 
            this._lblStartNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblStartNumber.Location = new System.Drawing.Point(8, 123);
            this._lblStartNumber.Name = "_lblStartNumber";
            this._lblStartNumber.Size = new System.Drawing.Size(111, 20);
            this._lblStartNumber.TabIndex = 6;
            this._lblStartNumber.Text = "Start Number:";
            this._lblStartNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udStartNumber
            // 
            this._udStartNumber.BackColor = System.Drawing.SystemColors.Window;
            this._udStartNumber.Decrement = 1;
            this._udStartNumber.Increment = 1;
            this._udStartNumber.Location = new System.Drawing.Point(127, 120);
            this._udStartNumber.Maximum = 999999999;
            this._udStartNumber.Minimum = 0;
            this._udStartNumber.Name = "_udStartNumber";
            this._udStartNumber.Size = new System.Drawing.Size(80, 20);
            this._udStartNumber.TabIndex = 7;
            this._udStartNumber.Value = 0;
            // 
            // _dtReportDate
            // 
            this._dtReportDate.BackGroundImageBegin = null;
            this._dtReportDate.BackGroundImageEnd = null;
            this._dtReportDate.BorderAdjustX = 1;
            this._dtReportDate.BorderAdjustY = 1;
            this._dtReportDate.Location = new System.Drawing.Point(127, 88);
            this._dtReportDate.Name = "_dtReportDate";
            this._dtReportDate.SearchRight = true;
            this._dtReportDate.Size = new System.Drawing.Size(96, 21);
            this._dtReportDate.TabIndex = 5;
            this._dtReportDate.TreatSpacesAsSpecial = true;
            // 
            // _lblDate
            // 
            this._lblDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblDate.Location = new System.Drawing.Point(8, 91);
            this._lblDate.Name = "_lblDate";
            this._lblDate.Size = new System.Drawing.Size(111, 20);
            this._lblDate.TabIndex = 4;
            this._lblDate.Text = "Date:";
            this._lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtFileNumber
            // 
            this._txtFileNumber.Location = new System.Drawing.Point(127, 56);
            this._txtFileNumber.MaxLength = 60;
            this._txtFileNumber.Name = "_txtFileNumber";
            this._txtFileNumber.Size = new System.Drawing.Size(232, 20);
            this._txtFileNumber.TabIndex = 3;
            // 
            // _lblFileNumber
            // 
            this._lblFileNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblFileNumber.Location = new System.Drawing.Point(8, 59);
            this._lblFileNumber.Name = "_lblFileNumber";
            this._lblFileNumber.Size = new System.Drawing.Size(111, 20);
            this._lblFileNumber.TabIndex = 2;
            this._lblFileNumber.Text = "File Number:";
            this._lblFileNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtClientName
            // 
            this._txtClientName.Location = new System.Drawing.Point(127, 24);
            this._txtClientName.MaxLength = 85;
            this._txtClientName.Name = "_txtClientName";
            this._txtClientName.Size = new System.Drawing.Size(232, 20);
            this._txtClientName.TabIndex = 1;
            // 
            // _lblClientName
            // 
            this._lblClientName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblClientName.Location = new System.Drawing.Point(8, 27);
            this._lblClientName.Name = "_lblClientName";
            this._lblClientName.Size = new System.Drawing.Size(111, 20);
            this._lblClientName.TabIndex = 0;
            this._lblClientName.Text = "Client Name:";
            this._lblClientName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmTagReport
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cancelBtn;
            this.ClientSize = new System.Drawing.Size(401, 326);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._gb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTagReport";
            this.Text = "Tag Report";
            this._gb.ResumeLayout(false);
            this._gb.PerformLayout();
            this.ResumeLayout(false);

        }

        private bool Save()
        {
            // Rejects a date later than new XWDateTime(true), which the warning reports as a
            // future date. Focus returns to the date control so it can be corrected.
            if (_dtReportDate.Date > new XWDateTime(true))
            {
                MessageBoxOld.Warning(this, RS.PT_RECEIPT_FUTURE_DATE);
                _dtReportDate.Focus();
                return false;
            }

            // Equal start and end values are accepted and produce a single tag.
            if (_udStartNumber.Value > _udEndNumber.Value)
            {
                MessageBoxOld.Warning(this, RS.PRINT_UI_TR_START_NUM_ERR);
                _udStartNumber.Focus();
                return false;
            }

            // Fields are written only after both checks pass, so a rejected entry leaves TagReport
            // untouched. Setting DocExists makes later Initialize and PrintReport calls use these
            // values instead of the defaults.
            _estData.TagReport.ClientName = _txtClientName.Text;
            _estData.TagReport.FileNumber = _txtFileNumber.Text;
            _estData.TagReport.StartNumber = Convert.ToInt32(_udStartNumber.Value);
            _estData.TagReport.EndNumber = Convert.ToInt32(_udEndNumber.Value);
            _estData.TagReport.StartColumn = Convert.ToInt32(_udStartColumn.Value);
            _estData.TagReport.StartRow = Convert.ToInt32(_udStartRow.Value);
            _estData.TagReport.TopMargin = Convert.ToDouble(_udTopMargin.Value);
            _estData.TagReport.ReportDate = _dtReportDate.Date;
            _estData.TagReport.DocExists = true;

            return true;
        }

        /// <summary>
        /// Builds one body section from copies of a single reusable row section, three tags per
        /// row. For StartRow 2, StartColumn 3 and numbers 1 to 5, the result is an empty row at Top
        /// 0, tag 1 in column 3 at Top 1, tags 2 to 4 at Top 2, and tag 5 alone at Top 3.
        /// </summary>
        private Report GenerateReport(Translator translator)
        {
            // Sets the shared OrientationData value to portrait before the report is built.
            OrientationData.orientationType = PaperOrientation.Portrait;

            Section body, tagRow;
            int startColumn, curColumn;
            int i;

            body = new Section();
            body.Name = "BODY";

            tagRow = new Section();
            tagRow.Name = "TAG_ROW";
            // With SizeToContents off, every row keeps a height of 1, matching the step of 1 that
            // Top advances after each copy.
            tagRow.Height = 1;
            tagRow.SizeToContents = false;
            tagRow.KeepTogether = true;
            tagRow.SuppressIfEmpty = true;

            tagRow.SetDescription(translator.Culture, RS.PRINT_UI_TAG_REPORT); 

            // Adds StartRow - 1 empty rows. A copy is added each time because tagRow itself keeps
            // changing: its Top moves and its children are cleared.
            for (i=0; i<_estData.TagReport.StartRow-1; ++i)
            {
                body.Add(tagRow.Copy());
                tagRow.Top += 1;
            }

            // The loop leaves startColumn equal to StartColumn when that value is 1 or more, and
            // at 1 otherwise.
            startColumn = 1;
            for (i=0; i<_estData.TagReport.StartColumn-1; ++i)
                ++startColumn;

            curColumn = startColumn;
            // When the third column is filled, the row is copied into the body, moved down by one
            // and emptied, and the next tag goes in column 1. If StartNumber is greater than
            // EndNumber, no tags are added.
            for (i=_estData.TagReport.StartNumber; i<=_estData.TagReport.EndNumber; ++i)
            {
                AddTag(tagRow, curColumn, i);
                ++curColumn;
                if(curColumn > 3)
                {
                    curColumn = 1;
                    body.Add(tagRow.Copy());
                    tagRow.Top += 1;
                    tagRow.Children.Clear();
                }
            }

            // Adds a last row holding one or two tags. A full row was already added inside the
            // loop, so an empty tagRow is skipped here.
            if(tagRow.Children.Count > 0)
                body.Add(tagRow.Copy());

            Report report = new Report();
            report.ReportName = "TAG_REPORT";
            // The 0.25 left and right margins are fixed, and the top margin comes from the stored
            // setting.
            report.Width = 8.25f;
            report.TopMargin = Convert.ToSingle(_estData.TagReport.TopMargin);
            report.LeftMargin = 0.25f;
            report.RightMargin = 0.25f;
            report.BottomMargin = 0.25f;
            report.Add(body);

            return report;
        }

        /// <summary>
        /// Adds eight tokens for one tag to s: four labels at the column's left position and four
        /// values 0.9 to their right. They sit on lines at Top 0.057, 0.29, 0.5 and 0.718. For
        /// column 2, labels start at 2.822 and values at 3.722. A colNumber outside 1 to 3 leaves
        /// left at 0.
        /// </summary>
        private void AddTag(Section s, int colNumber, int tagNo)
        {
            // A single font object is shared by all eight tokens of this tag.
            Font f = new Font("Arial", 8);
            float left=0;

            if(colNumber == 1)
                left = 0.156f;
            else if(colNumber == 2)
                left = 2.822f;
            else if(colNumber == 3)
                left = 5.614f;

            float valLeft = left + 0.9f;

            TextToken clientNameLabel = new TextToken();
            clientNameLabel.Name = "ClientNameLabel";
            clientNameLabel.CurrentValue = RS.PRINT_UI_TR_CLIENT;
            clientNameLabel.Font = f;
            clientNameLabel.Width = 0.9f;
            clientNameLabel.Top = 0.057f;
            clientNameLabel.Left = left;

            TextToken fileNumLabel = new TextToken();
            fileNumLabel.Name = "FileNumberLabel";
            fileNumLabel.CurrentValue = RS.PRINT_UI_TR_FILE_NUM;
            fileNumLabel.Font = f;
            fileNumLabel.Width = 0.9f;
            fileNumLabel.Top = 0.29f;
            fileNumLabel.Left = left;

            TextToken dateLabel = new TextToken();
            dateLabel.Name = "DateLabel";
            dateLabel.CurrentValue = RS.PRINT_UI_TR_DATE;
            dateLabel.Font = f;
            dateLabel.Width = 0.9f;
            dateLabel.Top = 0.5f;
            dateLabel.Left = left;

            TextToken tagNoLabel = new TextToken();
            tagNoLabel.Name = "TagNoLabel";
            tagNoLabel.CurrentValue = RS.PRINT_UI_TR_TAG_NUM;
            tagNoLabel.Font = f;
            tagNoLabel.Width = 0.9f;
            tagNoLabel.Top = 0.718f;
            tagNoLabel.Left = left;

            TextToken clientNameVal = new TextToken();
            clientNameVal.Name = "ClientName";
            clientNameVal.CurrentValue = _estData.TagReport.ClientName;
            // TruncateWithEllipsis in no version of Core.Rpt.Data's WrapStyle: Chop (fixed size, text cut) is the nearest.
            clientNameVal.WrappingStyle = WrapStyle.Chop;
            clientNameVal.Font = f;
            clientNameVal.Width = 1.3f;
            clientNameVal.Top = 0.057f;
            clientNameVal.Left = valLeft;

            TextToken fileNumVal = new TextToken();
            fileNumVal.Name = "FileNumber";
            fileNumVal.CurrentValue = _estData.TagReport.FileNumber;
            fileNumVal.Font = f;
            fileNumVal.Width = 1.3f;
            fileNumVal.Top = 0.29f;
            fileNumVal.Left = valLeft;
            fileNumVal.WrappingStyle = WrapStyle.Chop;

            DateToken dateVal = new DateToken();
            dateVal.Name = "Date";
            // Every tag shows the same client, file number and date text; only the tag number
            // differs between tags.
            dateVal.CurrentValue = _estData.TagReport.ReportDate.ToString();
            dateVal.Font = f;
            dateVal.Width = 1.3f;
            dateVal.Top = 0.50f;
            dateVal.Left = valLeft;

            TextToken tagNoVal = new TextToken();
            tagNoVal.Name = "TagNoLabel";
            tagNoVal.CurrentValue = tagNo.ToString();
            tagNoVal.Font = f;
            tagNoVal.Width = 1.3f;
            tagNoVal.Top = 0.718f;
            tagNoVal.Left = valLeft;
            

            s.Add(clientNameLabel);
            s.Add(fileNumLabel);
            s.Add(dateLabel);
            s.Add(tagNoLabel);

            s.Add(clientNameVal);
            s.Add(fileNumVal);
            s.Add(dateVal);
            s.Add(tagNoVal);
        }

        /// <summary>
        /// Renders the tag report from the estimate's TagReport record. If nothing has been saved,
        /// the defaults are written into the record itself first. The ReportDate is left as it is.
        /// </summary>
        public bool PrintReport(PrintFormat format, string fileName, bool merging, 
            object window, Translator translator, ref PrintSettingsWrapper printSettings, string currentUICulture)
        {
            if(!_estData.TagReport.DocExists)
            {
                _estData.TagReport.ClientName = _estData.Client.Name;
                _estData.TagReport.FileNumber = _estData.Adm.FileNumber;
                _estData.TagReport.StartNumber = 1;
                _estData.TagReport.EndNumber = 30;
                _estData.TagReport.StartColumn = 1;
                _estData.TagReport.StartRow = 1;
                _estData.TagReport.TopMargin = 0.5;
            }
            Report rpt = GenerateReport(translator);

            PrintLibOptions pl = new PrintLibOptions(currentUICulture);
            pl.CompleteReports.Add(rpt);
            pl.Format = format;
            pl.Culture = Xm8State.Translator.Culture;
            pl.SaveAsOption = true;
            pl.PrintSettings = printSettings;
            pl.ProfileCode = Xm8State.ProfileCode;
            pl.ErrorHandler = new PrintMessageHandler(PrintLibUI.ErrorMessage);
            pl.InfoHandler = new PrintMessageHandler(PrintLibUI.InfoMessage);
            pl.PreviewHandler = new PrintViewerHandler(PrintLibUI.PrintPreview);
            pl.PrinterHandler = new PrintToPrinterHandler(PrintLibUI.PrintToPrinter);
            pl.Xm8State = _estData.Xm8State;

            pl.ReportDesc = RS.PRINT_UI_TAG_REPORT;

            // When no owner window is given, the dialog itself owns the print windows.
            if(window == null)
                window = this; 

            pl.WindowOwner = window;

            bool retVal = Ixrerio.Rpt.DataParse.PrintLib.RenderReports(pl);

            // printSettings is replaced through the ref parameter only after a successful render.
            // The as cast yields null if the settings are of another type.
            if(retVal)
                printSettings = pl.PrintSettings as PrintSettingsWrapper;

            // Returns true only if rendering succeeds, fileName is non-empty, and the print file
            // is moved to fileName. A successful render with an empty fileName still returns
            // false.
            return (retVal && !String.IsNullOrEmpty(fileName) && Ixrerio.Rpt.DataParse.PrintLib.MoveReport(pl.PrintFile, fileName, format));
        } // PrintReport

        /// <summary>
        /// Renders a PDF to fileName, starting from null print settings and using the dialog as
        /// owner. The settings produced by the render are not kept.
        /// </summary>
        public bool GetPDFFile(string fileName, Translator translator, string currentUICulture)
        {
            PrintSettingsWrapper ps = null;
            return PrintReport(PrintFormat.PDF, fileName, false, this, translator, ref ps, currentUICulture);
        }

        #endregion

        #region UI Events

        /// <summary>
        /// A failed Save resets DialogResult to None so that the OK button's preset result does not
        /// close the form. The user stays on the control that Save focused.
        /// </summary>
        private void _btnOk_Click(object sender, System.EventArgs e)
        {
            if (!Save())
            {
                DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            Close();
        }

        #endregion
    }
}
