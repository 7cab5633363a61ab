/*
 * Collects the options for re-pricing estimate items against a price list and writes them back
 * into a RepriceParams object. ShowModal creates the dialog and calls Initialize, which stores the
 * parameters and calls InitForm to fill the controls from them. The price list, jurisdiction and
 * category fields are filled from modal list dialogs, whose close handlers copy the picked values
 * back into the fields. The OK button either commits at once through PerformOK or first opens the
 * price list and jurisdiction lists when the typed price list is unknown. In that case the
 * jurisdiction close handler completes the commit, coordinated by two shared flags.
 */
namespace Ixrerio.UI.EWD
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.ProjReprice;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.Proj.Model.TaxJurisdiction;
    using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
    using Ixrerio.MP.Proj.ViewModel;
    using Ixrerio.MP.Global.Presenter.Low;
    using Ixrerio.UI.Global;
    using Ixrerio.UI.Low;
    using Ixrerio.UI.Proj;
    using Ixrerio.MP.Global.Model.Low;

    /// <summary>
    /// A dialog class that allows the user to specify the parameters for (re)pricing from 
    /// the price list.
    /// </summary>
    public class RepriceDialog : Xm8Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepriceDialog"/> class.
        /// </summary>
        public RepriceDialog()
        {
            this.InitializeComponent();
            this.ReplaceLanguage();
        }

        /// <summary>
        /// Initializes the specified window.
        /// </summary>
        /// <param name="win">
        /// The window.
        /// </param>
        /// <param name="rprParams">
        /// The (re)price parameters
        /// </param>
        /// <param name="allCats">
        /// All cat list.
        /// </param>
        public void Initialize(IWin32Window win, RepriceParams rprParams, List<string[]> allCats)
        {
            // The base form must receive the state first, because later steps such as SetCatFields
            // read it through Xm8State.
            base.Initialize(rprParams.Xm8State);

            this._win = win;
            this._allCats = allCats;
            this._rprParams = rprParams;

            // With no categories available, the whole category group stays disabled, so only the
            // "All" choice set in InitForm applies.
            if (this._allCats == null || this._allCats.Count == 0)
            {
                this._gbCats.Enabled = false;
            }

            // This is an empty default that InitForm replaces with the caller's category list when
            // one is given.
            this._markedCats = new List<string>();

            this.InitForm();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._pl = new Core.UI.Extended.SmartField();
            this._structDiffGB = new System.Windows.Forms.GroupBox();
            this._rate = new Core.UI.Extended.CalcBox();
            this._structDiffPauseRB = new System.Windows.Forms.RadioButton();
            this._structDiffRepriceRB = new System.Windows.Forms.RadioButton();
            this._descDiffersGB = new System.Windows.Forms.GroupBox();
            this._descDiffPauseRB = new System.Windows.Forms.RadioButton();
            this._descDiffRepriceRB = new System.Windows.Forms.RadioButton();
            this._descDiffSKipRB = new System.Windows.Forms.RadioButton();
            this._notExistGB = new System.Windows.Forms.GroupBox();
            this._notExistPauseRB = new System.Windows.Forms.RadioButton();
            this._notExistSkipRB = new System.Windows.Forms.RadioButton();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._repriceMILCB = new System.Windows.Forms.CheckBox();
            this._repricePLCB = new System.Windows.Forms.CheckBox();
            this._gbCats = new System.Windows.Forms.GroupBox();
            this._seCats = new Core.UI.SmartEditor();
            this._rbCatSel = new System.Windows.Forms.RadioButton();
            this._rbCatsAll = new System.Windows.Forms.RadioButton();
            this._repriceGQCB = new System.Windows.Forms.CheckBox();
            this._juridictionSF = new Core.UI.Extended.SmartField();
            this._jurisdictionLbl = new System.Windows.Forms.Label();
            this._structDiffGB.SuspendLayout();
            this._descDiffersGB.SuspendLayout();
            this._notExistGB.SuspendLayout();
            this._gbCats.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pl
            // 
            this._pl.AllowedSpecialChars = new char[0];
            this._pl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._pl.AvailableFields = new string[0];
            this._pl.BackColor = System.Drawing.SystemColors.Window;
            this._pl.LastChangeFromAutoComplete = false;
            this._pl.Location = new System.Drawing.Point(32, 82);
            this._pl.Name = "_pl";
            this._pl.Size = new System.Drawing.Size(144, 20);
            this._pl.TabIndex = 2;
            this._pl.UpperOnly = true;
            this._pl.SmartListClick +=
                new Core.UI.Extended.SmartField.SmartListClickEvent(this._pl_SmartListClick);
            // 
            // _structDiffGB
            // 
            this._structDiffGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._structDiffGB.Controls.Add(this._rate);
            this._structDiffGB.Controls.Add(this._structDiffPauseRB);
            this._structDiffGB.Controls.Add(this._structDiffRepriceRB);
            this._structDiffGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._structDiffGB.Location = new System.Drawing.Point(8, 153);
            this._structDiffGB.Name = "_structDiffGB";
            this._structDiffGB.Size = new System.Drawing.Size(411, 96);
            this._structDiffGB.TabIndex = 4;
            this._structDiffGB.TabStop = false;
            this._structDiffGB.Text = "If item price/structure differs from price list";
            // 
            // _rate
            // 
            this._rate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._rate.Format = Core.MP.Model.CalcBoxFormat.PERCENT;
            this._rate.Location = new System.Drawing.Point(353, 56);
            this._rate.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._rate.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._rate.Name = "_rate";
            this._rate.NumDecPlaces = 0;
            this._rate.NumDigits = 3;
            this._rate.ShowCalcButton = false;
            this._rate.Size = new System.Drawing.Size(48, 24);
            this._rate.TabIndex = 2;
            this._rate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _structDiffPauseRB
            // 
            this._structDiffPauseRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._structDiffPauseRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._structDiffPauseRB.Location = new System.Drawing.Point(16, 48);
            this._structDiffPauseRB.Name = "_structDiffPauseRB";
            this._structDiffPauseRB.Size = new System.Drawing.Size(329, 40);
            this._structDiffPauseRB.TabIndex = 1;
            this._structDiffPauseRB.Text = "Pause to confirm/manually re-price if price differs by at least";
            this._structDiffPauseRB.CheckedChanged +=
                new System.EventHandler(this._structDiffPauseRB_CheckedChanged);
            // 
            // _structDiffRepriceRB
            // 
            this._structDiffRepriceRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._structDiffRepriceRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._structDiffRepriceRB.Location = new System.Drawing.Point(16, 24);
            this._structDiffRepriceRB.Name = "_structDiffRepriceRB";
            this._structDiffRepriceRB.Size = new System.Drawing.Size(387, 24);
            this._structDiffRepriceRB.TabIndex = 0;
            this._structDiffRepriceRB.Text = "Re-price";
            // 
            // _descDiffersGB
            // 
            this._descDiffersGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._descDiffersGB.Controls.Add(this._descDiffPauseRB);
            this._descDiffersGB.Controls.Add(this._descDiffRepriceRB);
            this._descDiffersGB.Controls.Add(this._descDiffSKipRB);
            this._descDiffersGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descDiffersGB.Location = new System.Drawing.Point(8, 257);
            this._descDiffersGB.Name = "_descDiffersGB";
            this._descDiffersGB.Size = new System.Drawing.Size(411, 104);
            this._descDiffersGB.TabIndex = 5;
            this._descDiffersGB.TabStop = false;
            this._descDiffersGB.Text = "If item description differs from price list";
            // 
            // _descDiffPauseRB
            // 
            this._descDiffPauseRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._descDiffPauseRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descDiffPauseRB.Location = new System.Drawing.Point(16, 72);
            this._descDiffPauseRB.Name = "_descDiffPauseRB";
            this._descDiffPauseRB.Size = new System.Drawing.Size(387, 24);
            this._descDiffPauseRB.TabIndex = 2;
            this._descDiffPauseRB.Text = "Pause to confirm/manually re-price";
            // 
            // _descDiffRepriceRB
            // 
            this._descDiffRepriceRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._descDiffRepriceRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descDiffRepriceRB.Location = new System.Drawing.Point(16, 48);
            this._descDiffRepriceRB.Name = "_descDiffRepriceRB";
            this._descDiffRepriceRB.Size = new System.Drawing.Size(387, 24);
            this._descDiffRepriceRB.TabIndex = 1;
            this._descDiffRepriceRB.Text = "Re-price";
            // 
            // _descDiffSKipRB
            // 
            this._descDiffSKipRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._descDiffSKipRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._descDiffSKipRB.Location = new System.Drawing.Point(16, 24);
            this._descDiffSKipRB.Name = "_descDiffSKipRB";
            this._descDiffSKipRB.Size = new System.Drawing.Size(387, 24);
            this._descDiffSKipRB.TabIndex = 0;
            this._descDiffSKipRB.Text = "Skip";
            // 
            // _notExistGB
            // 
            this._notExistGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._notExistGB.Controls.Add(this._notExistPauseRB);
            this._notExistGB.Controls.Add(this._notExistSkipRB);
            this._notExistGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._notExistGB.Location = new System.Drawing.Point(8, 369);
            this._notExistGB.Name = "_notExistGB";
            this._notExistGB.Size = new System.Drawing.Size(411, 80);
            this._notExistGB.TabIndex = 6;
            this._notExistGB.TabStop = false;
            this._notExistGB.Text = "If item does not exist in price list";
            // 
            // _notExistPauseRB
            // 
            this._notExistPauseRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._notExistPauseRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._notExistPauseRB.Location = new System.Drawing.Point(16, 48);
            this._notExistPauseRB.Name = "_notExistPauseRB";
            this._notExistPauseRB.Size = new System.Drawing.Size(387, 24);
            this._notExistPauseRB.TabIndex = 1;
            this._notExistPauseRB.Text = "Pause to confirm/manually re-price";
            // 
            // _notExistSkipRB
            // 
            this._notExistSkipRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._notExistSkipRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._notExistSkipRB.Location = new System.Drawing.Point(16, 24);
            this._notExistSkipRB.Name = "_notExistSkipRB";
            this._notExistSkipRB.Size = new System.Drawing.Size(387, 24);
            this._notExistSkipRB.TabIndex = 0;
            this._notExistSkipRB.Text = "Skip";
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okButton.Location = new System.Drawing.Point(256, 461);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 7;
            this._okButton.Text = "OK";
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelButton.Location = new System.Drawing.Point(344, 461);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 8;
            this._cancelButton.Text = "Cancel";
            // 
            // _repriceMILCB
            // 
            this._repriceMILCB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._repriceMILCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._repriceMILCB.Location = new System.Drawing.Point(8, 8);
            this._repriceMILCB.Name = "_repriceMILCB";
            this._repriceMILCB.Size = new System.Drawing.Size(411, 24);
            this._repriceMILCB.TabIndex = 0;
            this._repriceMILCB.Text = "Re-price XactContents Vendor Items";
            // 
            // _repricePLCB
            // 
            this._repricePLCB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._repricePLCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._repricePLCB.Location = new System.Drawing.Point(12, 48);
            this._repricePLCB.Name = "_repricePLCB";
            this._repricePLCB.Size = new System.Drawing.Size(291, 33);
            this._repricePLCB.TabIndex = 2;
            this._repricePLCB.Text = "Re-price Price List Items";
            this._repricePLCB.CheckedChanged +=
                new System.EventHandler(this._repricePLCB_CheckedChanged);
            // 
            // _gbCats
            // 
            this._gbCats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._gbCats.Controls.Add(this._seCats);
            this._gbCats.Controls.Add(this._rbCatSel);
            this._gbCats.Controls.Add(this._rbCatsAll);
            this._gbCats.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbCats.Location = new System.Drawing.Point(8, 104);
            this._gbCats.Name = "_gbCats";
            this._gbCats.Size = new System.Drawing.Size(411, 43);
            this._gbCats.TabIndex = 3;
            this._gbCats.TabStop = false;
            this._gbCats.Text = "&Categories";
            // 
            // _seCats
            // 
            this._seCats.BackGroundImageBegin = null;
            this._seCats.BackGroundImageEnd = null;
            this._seCats.BorderAdjustX = 1;
            this._seCats.BorderAdjustY = 1;
            this._seCats.IgnoreAutoCompleteCase = false;
            this._seCats.Location = new System.Drawing.Point(173, 15);
            this._seCats.Name = "_seCats";
            this._seCats.Size = new System.Drawing.Size(131, 21);
            this._seCats.TabIndex = 2;
            this._seCats.SmartListButtonClick += new System.EventHandler(this._seCats_SmartListButtonClick);
            // 
            // _rbCatSel
            // 
            this._rbCatSel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rbCatSel.Location = new System.Drawing.Point(88, 19);
            this._rbCatSel.Name = "_rbCatSel";
            this._rbCatSel.Size = new System.Drawing.Size(80, 18);
            this._rbCatSel.TabIndex = 1;
            this._rbCatSel.Text = "Select";
            this._rbCatSel.CheckedChanged += new System.EventHandler(this._rbCatsAll_CheckedChanged);
            // 
            // _rbCatsAll
            // 
            this._rbCatsAll.AutoSize = true;
            this._rbCatsAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rbCatsAll.Location = new System.Drawing.Point(16, 19);
            this._rbCatsAll.Name = "_rbCatsAll";
            this._rbCatsAll.Size = new System.Drawing.Size(42, 18);
            this._rbCatsAll.TabIndex = 0;
            this._rbCatsAll.Text = "All";
            this._rbCatsAll.CheckedChanged += new System.EventHandler(this._rbCatsAll_CheckedChanged);
            // 
            // _repriceGQCB
            // 
            this._repriceGQCB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._repriceGQCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._repriceGQCB.Location = new System.Drawing.Point(8, 28);
            this._repriceGQCB.Name = "_repriceGQCB";
            this._repriceGQCB.Size = new System.Drawing.Size(411, 24);
            this._repriceGQCB.TabIndex = 1;
            this._repriceGQCB.Text = "Re-price XactContents General Quote Items";
            // 
            // _juridictionSF
            // 
            this._juridictionSF.AllowedSpecialChars = new char[0];
            this._juridictionSF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._juridictionSF.AvailableFields = new string[0];
            this._juridictionSF.BackColor = System.Drawing.SystemColors.Window;
            this._juridictionSF.LastChangeFromAutoComplete = false;
            this._juridictionSF.Location = new System.Drawing.Point(208, 82);
            this._juridictionSF.Name = "_juridictionSF";
            this._juridictionSF.Size = new System.Drawing.Size(104, 20);
            this._juridictionSF.TabIndex = 3;
            this._juridictionSF.SmartListClick += new Core.UI.Extended.SmartField.SmartListClickEvent(this._juridictionSF_SmartListClick);
            // 
            // _jurisdictionLbl
            // 
            this._jurisdictionLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._jurisdictionLbl.Location = new System.Drawing.Point(208, 57);
            this._jurisdictionLbl.Name = "_jurisdictionLbl";
            this._jurisdictionLbl.Size = new System.Drawing.Size(104, 18);
            this._jurisdictionLbl.TabIndex = 11;
            this._jurisdictionLbl.Text = "Jurisdiction:";
            // 
            // RepriceDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(427, 491);
            this.Controls.Add(this._jurisdictionLbl);
            this.Controls.Add(this._juridictionSF);
            this.Controls.Add(this._gbCats);
            this.Controls.Add(this._repricePLCB);
            this.Controls.Add(this._repriceGQCB);
            this.Controls.Add(this._repriceMILCB);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._notExistGB);
            this.Controls.Add(this._descDiffersGB);
            this.Controls.Add(this._structDiffGB);
            this.Controls.Add(this._pl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RepriceDialog";
            this.Text = "Re-Price Estimate(s)";
            this._structDiffGB.ResumeLayout(false);
            this._descDiffersGB.ResumeLayout(false);
            this._notExistGB.ResumeLayout(false);
            this._gbCats.ResumeLayout(false);
            this._gbCats.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Holds both input and output. InitForm reads it and already writes RepriceMIL and
        /// RepricePL as defaults, and PerformOK writes every choice back when OK is confirmed.
        /// </summary>
        private RepriceParams _rprParams;
        
        // Selected categories.
        private List<string> _markedCats;
        
        // All categories.
        private List<string[]> _allCats;
        private IWin32Window _win;
        
        // Used to differentiate between validation of the OK button and the SLField button.
        private bool _okButtonClick;
        /// <summary>
        /// Set by the price list and jurisdiction field buttons so the list close handlers copy the
        /// picked value into the field. JurisdictionClosed resets it.
        /// </summary>
        private bool _smartListClick;
        /// <summary>
        /// Set on each OK click. When true, PerformOK leaves PLCode and Jurisdiction in the
        /// parameters unchanged.
        /// </summary>
        private bool _useCurrent;
        private Core.UI.Extended.SmartField _pl;
        private System.Windows.Forms.GroupBox _structDiffGB;
        private System.Windows.Forms.RadioButton _structDiffRepriceRB;
        private System.Windows.Forms.RadioButton _structDiffPauseRB;
        /// <summary>
        /// Percentage threshold from 0 to 100 with no decimals. It is enabled only while the pause
        /// option for price differences is checked.
        /// </summary>
        private Core.UI.Extended.CalcBox _rate;
        private System.Windows.Forms.GroupBox _descDiffersGB;
        private System.Windows.Forms.RadioButton _descDiffSKipRB;
        private System.Windows.Forms.RadioButton _descDiffRepriceRB;
        private System.Windows.Forms.RadioButton _descDiffPauseRB;
        private System.Windows.Forms.GroupBox _notExistGB;
        private System.Windows.Forms.RadioButton _notExistSkipRB;
        private System.Windows.Forms.RadioButton _notExistPauseRB;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.CheckBox _repriceMILCB;
        private System.Windows.Forms.CheckBox _repricePLCB;
        private Core.UI.Extended.SmartField _juridictionSF;
        private System.Windows.Forms.Label _jurisdictionLbl;
        private System.Windows.Forms.GroupBox _gbCats;
        private System.Windows.Forms.RadioButton _rbCatSel;
        private System.Windows.Forms.RadioButton _rbCatsAll;
        private Core.UI.SmartEditor _seCats;
        private CheckBox _repriceGQCB;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Fetched fresh from the state on each access. It filters both the existence checks and
        /// the price list selection dialog.
        /// </summary>
        private List<string> PriceListProfileFilter
        {
            get
            {
                return this._rprParams.Xm8State.GetPriceListProfiles(true);
            }
        }

        /// <summary>
        /// Shows the dialog modally.
        /// </summary>
        /// <param name="owner">
        /// The owner.
        /// </param>
        /// <param name="rprParams">
        /// The (re)price parameters
        /// </param>
        /// <param name="allCats">
        /// all Cats List.
        /// </param>
        /// <returns>
        /// <see cref="bool"/>.
        /// </returns>
        public static bool ShowModal(
            IWin32Window owner, RepriceParams rprParams, List<string[]> allCats)
        {
            // The using block disposes the dialog after ShowDialog returns. The result is true
            // only when DialogResult is OK, which only PerformOK sets, while Cancel closes through
            // the button's preset DialogResult.
            using (var dlg = new RepriceDialog())
            {
                dlg.Initialize(owner, rprParams, allCats);
                return dlg.ShowDialog(owner) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        private void InitForm()
        {
            // The "use current" resource text doubles as a marker. _okButton_Click compares the
            // field against it case-insensitively to decide whether the price list and
            // jurisdiction are written back.
            if (string.IsNullOrEmpty(this._rprParams.PLCode))
            {
                // Show "Use current" when no price list is specified.
                this._pl.Text = RS.REPRICE_USE_CURRENT;
            }
            else
            {
                this._pl.Text = this._rprParams.PLCode;
            }

            if (string.IsNullOrEmpty(this._rprParams.Jurisdiction))
            {
                // Show "Use current" when no jurisdiction is specified.
                this._juridictionSF.Text = RS.REPRICE_USE_CURRENT;
            }
            else
            {
                this._juridictionSF.Text = this._rprParams.Jurisdiction;
            }

            // The starting mode decides which checkbox is pre-checked. FromMIL starts with vendor
            // items checked, otherwise price list items.
            if (this._rprParams.FromMIL)
            {
                // XactContents re-price.
                this._rprParams.RepriceMIL = true;
                this._rprParams.RepricePL = false;

                // When no price list matches the profile filter, the price list controls are
                // hidden and the vendor item checkbox is disabled, so it stays checked.
                if (!this._rprParams.Xm8State.Xm8Tables.PriceList.AnyExist(this.PriceListProfileFilter))
                {
                    // No price lists exist.
                    this._repricePLCB.Visible = false;
                    this._pl.Visible = false;
                    this._juridictionSF.Visible = false;
                    this._repriceMILCB.Enabled = false;
                }
            }
            else
            {
                // Price List re-price.
                this._rprParams.RepriceMIL = false;
                this._rprParams.RepricePL = true;

                // Without the purchased feature, the vendor and general quote checkboxes are
                // hidden and the price list checkbox is locked. The form height shrinks by the gap
                // between each hidden checkbox and the price list checkbox, as measured when each
                // line runs.
                if (!this._rprParams.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.HasPurchasedXactContents))
                {
                    this._repriceMILCB.Hide();
                    this._repricePLCB.Enabled = false;
                    Height -= this._repricePLCB.Top - this._repriceMILCB.Top;

                    this._repriceGQCB.Hide();
                    this._repriceGQCB.Enabled = false;
                    Height -= this._repricePLCB.Top - this._repriceGQCB.Top;
                }
            }

            // Setting Checked raises CheckedChanged only when the value actually changes, so field
            // states are refreshed explicitly at the end of this method.
            this._repricePLCB.Checked = this._rprParams.RepricePL;
            this._repriceMILCB.Checked = this._rprParams.RepriceMIL;
            this._repriceGQCB.Checked = this._rprParams.RepriceGQ;

            // Categories
            if (this._rprParams.Categories != null && this._rprParams.Categories.Count > 0)
            {
                // The caller's list becomes the marked list itself. Checking "Select" then
                // triggers SetCatFields to show its contents.
                this._markedCats = this._rprParams.Categories;
                this._rbCatSel.Checked = true;
            }
            else
            {
                this._rbCatsAll.Checked = true;
            }

            // Price/Structure differs options
            this._structDiffRepriceRB.Checked = true;

            // Description differs options
            this._descDiffRepriceRB.Checked = true;

            // Item does not exist options
            this._notExistSkipRB.Checked = true;

            // This runs last so the price list, jurisdiction and rate enabled states match all
            // defaults just set, whether or not any CheckedChanged handler fired.
            this.SetFieldStates();
        }

        /// <summary>
        /// Sets the field states.
        /// </summary>
        private void SetFieldStates()
        {
            // The price list and jurisdiction fields follow the price list checkbox, unless the
            // original price list differs from the current one, and the rate only matters when
            // "pause if price differs" is chosen.
            this._pl.Enabled = this._repricePLCB.Checked
                && string.Compare(this._rprParams.OrigPLCode, this._rprParams.PLCode, true) == 0;
            // The jurisdiction is tied to the price list field because JurisdictionSmartList
            // builds its list from the price list text.
            this._juridictionSF.Enabled = this._pl.Enabled;
            // The rate is read in PerformOK even when disabled, so it still goes into PercentDiff.
            this._rate.Enabled = this._structDiffPauseRB.Checked;
        }

        /// <summary>
        /// Starts the price list select list dialog.
        /// </summary>
        private void PLSmartList()
        {
            // SHOW_NONE_LINK lets the user confirm the list without a row, which SelectPLClosed turns
            // into an empty name. The current text is passed as the initial selection.
            var viewModel = new SelectPLViewModel(
                this._rprParams.Xm8State,
                SelectPLFlags.SHOW_NONE_LINK,
                new List<string> { this._pl.Text },
                this.PriceListProfileFilter,
                Ixrerio.Interface.ITables.PLSelectionRestriction.FullCreateDate,
                null,
                false);

            // The handler unsubscribes itself, so each dialog's view model is handled exactly
            // once.
            viewModel.DialogClosing += this.SelectPLClosed;

            var view = new SelectPLView();
            view.SetOwner(this);
            view.Initialize(viewModel);
            // ShowDialog is modal, so when both lists are opened in a row, the jurisdiction list
            // opens only after this one has closed.
            view.ShowDialog();
        }

        /// <summary>
        /// Starts the Jurisdiction list dialog.
        /// </summary>
        private void JurisdictionSmartList()
        {
            // The model gets the current price list text, which includes a value just picked in
            // SelectPLClosed. This way the jurisdictions offered follow the chosen price list.
            var oEDPL = this._rprParams.EdPL;
            var model = new TaxJurisdictionSLModel
                 (oEDPL, this._rprParams.Xm8State, this._pl.Text, null, null, null,
                  Core.MP.Model.SmartListModel.SLFlags.SL_NONE); // UseFirstMatch: no SLFlags bit of that name (the ulong is full) and nothing reads it
            var presenter = new TaxJurisdictionSLPresenter(model);
            // A new presenter is built per call, so this subscription is not removed.
            presenter.WindowClosedEvent += this.JurisdictionClosed;
            var view = new TaxJurisdictionSLView();

            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        /// <summary>
        /// A function to handle the On Result Event of the select PL view.
        /// </summary>
        /// <param name="viewModel">
        /// The view Model.
        /// </param>
        private void SelectPLClosed(
            Core.MP.ViewModel.DialogSmartListViewModelBase<Ixrerio.Data.SmartListRows.PriceListRow> viewModel)
        {
            // A cancelled list leaves the field untouched.
            if (viewModel.DialogResult)
            {
                // When they clicked OK before they selected from the list, the picked row is
                // applied here and JurisdictionClosed then processes the OK part.
                if (this._okButtonClick || this._smartListClick)
                {
                    // Validate the entered value.
                    var rows = viewModel.SelectedRows;
                    var value = string.Empty;
                    if (rows != null && rows.Count > 0)
                    {
                        // The first selected row wins. If nothing is selected, for example when
                        // the list is confirmed through the "none" link, the value stays empty.
                        value = (rows[0] as Ixrerio.Data.SmartListRows.PriceListRow).Name;
                    }

                    // Picking a different price list clears the jurisdiction, because a
                    // jurisdiction belongs to a price list. For example, with "ABC" in the field
                    // and "XYZ" picked, the jurisdiction is blanked and the field becomes "XYZ".
                    if (this._pl.Text != value)
                    {
                        this._juridictionSF.Text = string.Empty;
                    }

                    this._pl.Text = value;
                }
            }

            viewModel.DialogClosing -= this.SelectPLClosed;
        }

        /// <summary>
        /// Handles the closing of the jurisdiction list dialog.
        /// </summary>
        private void JurisdictionClosed(TaxJurisdictionSLModel model)
        {
            // Only a confirmed jurisdiction list updates the field or can complete a pending OK.
            if (model.DialogResult == Core.MP.Model.Result.OK)
            {
                if (this._okButtonClick || this._smartListClick)
                {
                    // Validate the entered value.
                    var jurisdictions = model.Jurisdictions.ToArray();
                    var value = string.Empty;
                    if (jurisdictions != null && jurisdictions.Length > 0)
                    {
                        // Only the first jurisdiction in the model's list is used.
                        value = jurisdictions[0];
                    }

                    this._juridictionSF.Text = value;
                }

                // This is the second half of an OK click that found an unknown price list. The
                // fields now hold the picked values, so the commit completes here.
                if (this._okButtonClick)
                {
                    // They clicked OK before they selected from the lists, so the OK part is
                    // processed once the picked values are in the fields.
                    this.PerformOK();
                }
            }

            // Both flags are reset after any close, including a cancel. A cancelled list therefore
            // leaves the dialog open, and the next OK click starts the check again.
            this._okButtonClick = false;
            this._smartListClick = false;
        }

        /// <summary>
        /// Sets the cat fields.
        /// </summary>
        private void SetCatFields()
        {
            // With "All" chosen, the editor is blanked and disabled. The marked list itself is
            // kept, and PerformOK still writes it as Categories.
            if (this._rbCatsAll.Checked)
            {
                this._seCats.Text = string.Empty;
                this._seCats.Enabled = false;
                return;
            }

            this._seCats.Enabled = true;
            // The text is display only, and the marked list changes only through the category list
            // dialog.
            this._seCats.NotEditable = true;

            // Afer the multi fields have been unchecked, decide whether to display
            // Multiples or the Code.
            var cnt = this._markedCats.Count;
            // For example, no codes gives empty text, one code gives its display form, and two or
            // more codes give the "multiple" resource text.
            if (cnt == 0)
            {
                this._seCats.Text = string.Empty;
            }
            else if (cnt == 1)
            {
                this._seCats.Text = this.Xm8State.Translator.CatCodeToDisplay(this._markedCats[0]);
            }
            else if (cnt > 1)
            {
                this._seCats.Text = RS.PRINT_UI_CD_MULT;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the _repricePLCB control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void _repricePLCB_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the price list checkbox enables or disables the price list and jurisdiction
            // fields.
            this.SetFieldStates();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the _structDiffPauseRB control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void _structDiffPauseRB_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the pause option enables or disables the rate box.
            this.SetFieldStates();
        }

        /// <summary>
        /// Handles the Click event of the _okButton control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void _okButton_Click(object sender, EventArgs e)
        {
            // This is evaluated on every click and read later by PerformOK, which may run from
            // JurisdictionClosed after the list dialogs.
            this._useCurrent = string.Compare(this._pl.Text, RS.REPRICE_USE_CURRENT, true) == 0;

            // An unknown price list code opens the list dialogs instead of closing. _okButtonClick
            // makes the close handlers copy the picked values and then call PerformOK once the
            // jurisdiction is confirmed. If the list is cancelled, the dialog stays open.
            if (this._repricePLCB.Checked && !this._useCurrent
             && !this._rprParams.Xm8State.Xm8Tables.PriceList.Exists(this.PriceListProfileFilter, this._pl.Text))
            {
                // The DialogClosing event handler will process the current OK click.
                this._okButtonClick = true;
                // The jurisdiction list opens after the price list list even when the price list
                // list was cancelled. PerformOK is only reached if the jurisdiction list is
                // confirmed.
                this.PLSmartList();
                this.JurisdictionSmartList();
            }
            else
            {
                this.PerformOK();
            }
        }

        /// <summary>
        /// Performs the OK action.
        /// </summary>
        private void PerformOK()
        {
            // The checkbox states overwrite the defaults InitForm placed in the parameters.
            this._rprParams.RepriceMIL = this._repriceMILCB.Checked;
            this._rprParams.RepriceGQ = this._repriceGQCB.Checked;
            this._rprParams.RepricePL = this._repricePLCB.Checked;
            // The cast drops any fractional part of the rate value.
            this._rprParams.PercentDiff = (int)this._rate.DoubleVal;

            // When "use current" was shown, PLCode and Jurisdiction keep whatever values the
            // caller passed.
            if (!this._useCurrent)
            {
                this._rprParams.PLCode = this._pl.Text;
                this._rprParams.Jurisdiction = this._juridictionSF.Text;
            }

            this._rprParams.RepricePriceDiffers = this._structDiffRepriceRB.Checked;
            this._rprParams.PausePriceDiffers = this._structDiffPauseRB.Checked;
            this._rprParams.RepriceDescDiffers = this._descDiffRepriceRB.Checked;
            this._rprParams.PauseDescDiffers = this._descDiffPauseRB.Checked;
            this._rprParams.SkipDescDiffers = this._descDiffSKipRB.Checked;
            this._rprParams.SkipNotExist = this._notExistSkipRB.Checked;
            this._rprParams.PauseNotExist = this._notExistPauseRB.Checked;
            // The marked list is stored by reference, so later changes to it are visible through
            // the parameters.
            this._rprParams.Categories = this._markedCats;

            // DialogResult must be OK before closing, because ShowModal reports success only for
            // OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Handles the SmartListClick event of the _pl control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        private void _pl_SmartListClick(object sender)
        {
            // Both lists run in sequence so that a newly picked price list is followed by picking
            // a matching jurisdiction.
            this._smartListClick = true;
            this.PLSmartList();
            this.JurisdictionSmartList();
        }

        /// <summary>
        /// Handles the SmartListClick event of the _juridictionSF control.
        /// </summary>
        private void _juridictionSF_SmartListClick(object sender)
        {
            // Only the jurisdiction list opens. Its model reads the price list text already in the
            // field.
            this._smartListClick = true;
            this.JurisdictionSmartList();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the _rbCatsAll control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void _rbCatsAll_CheckedChanged(object sender, EventArgs e)
        {
            // Both category radio buttons share this handler, and each switch raises
            // CheckedChanged on the button turned off as well. The guard makes SetCatFields run
            // once, for the button just turned on.
            if (!((RadioButton)sender).Checked)
            {
                return;
            }

            this.SetCatFields();
        }

        /// <summary>
        /// Handles the SmartListButtonClick event of the _seCats control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void _seCats_SmartListButtonClick(object sender, EventArgs e)
        {
            var view = new CatSLView();
            // The model receives all categories and the current marked list, so previous choices
            // appear pre-selected.
            var model = new CatSLModel(this._allCats, this._markedCats, this.Xm8State);
            var presenter = new CatSLPresenter(model);

            // The marked list is rebuilt in the close handler, and this runs on every close of the
            // list.
            presenter.WindowClosedEvent += this.PresenterOnWindowClosedEvent;
            view.Initialize(presenter);
            view.ShowDialog();
        }

        /// <summary>
        /// Handles the WindowClosedEvent event of the presenter control.
        /// </summary>
        private void PresenterOnWindowClosedEvent(CatSLModel model)
        {
            // Validate field entry & add to list (if necessary)
            this._markedCats.Clear();

            // If you have a marked cats list then check each checked cat
            // against the code and add to the list or remove from the
            // list as appropriate
            foreach (var row in model.GetSelectedRows())
            {
                // Selected rows that are not category rows are ignored.
                var r = row as CatSLModelRow;
                if (r != null)
                {
                    this._markedCats.Add(r.Code);
                }
            }

            // Refreshes the editor text from the rebuilt list, following the zero, one or many
            // rule.
            this.SetCatFields();
        }
    }
}
