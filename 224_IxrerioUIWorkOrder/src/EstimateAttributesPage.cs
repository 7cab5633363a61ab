/*
 * Edits a work order's estimate attributes: which rooms or groupings to include, whether
 * contractor and homeowner items are included, which cost divisions are selected, and per-category
 * percentages in a grid. LoadData copies the EstAttributes document from the WorkOrderData into
 * the controls, and SaveData copies them back. Some handlers also write room choices straight into
 * the document. LoadData runs on the control's Load event and through ReloadData, which waits
 * until the page becomes Active. Division checkboxes cascade: All forces the others checked and
 * disabled, and Labor Wage drives Labor Burden and Labor Overhead.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Core.UI;
using System.Windows.Forms;
using System.Drawing;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Low;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.UI.WorkOrder
{
	#region Estimate Attributes Page

	/// <summary>
	/// Summary description for EstimateAttributesPage
	/// </summary>
	public class EstimateAttributesPage : Xm8UserControl, IWorkOrderPage
    {
        
        #region Private Variables

        /// <summary>
        /// Mirrors Visible; changed only through the Active setter.
        /// </summary>
        private bool                    _active;
        private bool                    _readOnly;
        /// <summary>
        /// Set by ReloadData while the page is hidden, then consumed and cleared the next time
        /// Active becomes true.
        /// </summary>
        private bool                    _reloadWhenActive;

        /// <summary>
        /// Must be assigned through Data before the control loads, because the Load handler calls
        /// LoadData, which dereferences it.
        /// </summary>
        internal WorkOrderData          _data;
        /// <summary>
        /// True only while LoadData runs, so a CheckedChanged handler can tell a load from a user
        /// click; only the market conditions handler checks it.
        /// </summary>
        private bool                    _loading;
        /// <summary>
        /// Chosen through BlankWorkOrderMode; it selects the label text and hides the button panel.
        /// </summary>
        private bool                    _blankMode;

        #endregion
        
        #region Visual Elements

        private GroupBox _mainGbx;
        private GroupBox _roomGbx;
        private GroupBox _divisionGbx;
        private Button _defaultOptionsBtn;
        private Button _updateBtn;
        private Label _catPercentLbl;
        private RadioButton _allRoomsRdb;
        private RadioButton _roomsRdb;
        private CheckBox _divAllChk;
        private CheckBox _divLaborWageChk;
        private CheckBox _divLaborBurdenChk;
        private CheckBox _divLaborOverheadChk;
        private CheckBox _divMaterialChk;
        private CheckBox _divEquipmentChk;
        private CheckBox _divMarketCondChk;
        private Core.UI.Extended.SmartField _roomsSF;
        private CatPercentGrid _catPercentGrid;
        private Panel _gridAndBtnsPnl;
        private Panel _btnsPnl;
        private GroupBox _repairedByGbx;
        private CheckBox _rbHomeownerChk;
        private CheckBox _rbContractorChk;
        private CheckBox _blankWOChk;
        private System.ComponentModel.Container components = null;

        #endregion

        #region Initialization and Construction 

        /// <summary>
        /// LanguageReplacer runs after InitializeComponent so that the controls it processes
        /// already exist.
        /// </summary>
        public EstimateAttributesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Language replacement
            Core.UI.LanguageReplacer.Replace(this);
		}

        /// <summary>
        /// When homeowner items are not available, the contractor box is forced on and the
        /// homeowner box is hidden, so only one inclusion choice is shown.
        /// </summary>
        public override void Initialize(IXm8State xm8State)
        {
            base.Initialize(xm8State);

            // If we don't have unique contractor and homeowner grouping then force contractor as selected.
            if (!Xm8State.IsAvailable(AvailableEnum.HomeownerItem))
            {
                _rbContractorChk.Checked = true;
                _rbContractorChk.Enabled = true;
                _rbHomeownerChk.Visible = false;
            }

            // The label depends on _blankMode, so it is refreshed here and again whenever the mode
            // changes.
            SetCatPercentLblText();

            // We hide the fact that contractor has homeowner work in v2012 if homeowner contractor grouping
            // is disabled. 
            if (Xm8State.IsAvailable(AvailableEnum.WorkDoneByLabel))
            {
                _repairedByGbx.Text = RS.WO_UI_WORK_DONE_BY;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

			base.Dispose( disposing );
		}

		#region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            _mainGbx = new System.Windows.Forms.GroupBox();
            this._blankWOChk = new System.Windows.Forms.CheckBox();
            this._gridAndBtnsPnl = new System.Windows.Forms.Panel();
            this._btnsPnl = new System.Windows.Forms.Panel();
            this._defaultOptionsBtn = new System.Windows.Forms.Button();
            this._updateBtn = new System.Windows.Forms.Button();
            this._catPercentLbl = new System.Windows.Forms.Label();
            this._repairedByGbx = new System.Windows.Forms.GroupBox();
            this._rbHomeownerChk = new System.Windows.Forms.CheckBox();
            this._rbContractorChk = new System.Windows.Forms.CheckBox();
            this._divisionGbx = new System.Windows.Forms.GroupBox();
            this._divMarketCondChk = new System.Windows.Forms.CheckBox();
            this._divEquipmentChk = new System.Windows.Forms.CheckBox();
            this._divMaterialChk = new System.Windows.Forms.CheckBox();
            this._divLaborOverheadChk = new System.Windows.Forms.CheckBox();
            this._divLaborBurdenChk = new System.Windows.Forms.CheckBox();
            this._divLaborWageChk = new System.Windows.Forms.CheckBox();
            this._divAllChk = new System.Windows.Forms.CheckBox();
            this._roomGbx = new System.Windows.Forms.GroupBox();
            this._roomsSF = new Core.UI.Extended.SmartField();
            this._roomsRdb = new System.Windows.Forms.RadioButton();
            this._allRoomsRdb = new System.Windows.Forms.RadioButton();
            this._catPercentGrid = new Ixrerio.UI.WorkOrder.CatPercentGrid();
            this._mainGbx.SuspendLayout();
            this._gridAndBtnsPnl.SuspendLayout();
            this._btnsPnl.SuspendLayout();
            this._repairedByGbx.SuspendLayout();
            this._divisionGbx.SuspendLayout();
            this._roomGbx.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainGbx
            // 
            this._mainGbx.Controls.Add(this._gridAndBtnsPnl);
            this._mainGbx.Controls.Add(this._catPercentLbl);
            this._mainGbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainGbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._mainGbx.Location = new System.Drawing.Point(0, 0);
            this._mainGbx.Name = "_mainGbx";
            this._mainGbx.Size = new System.Drawing.Size(675, 430);
            this._mainGbx.TabIndex = 0;
            this._mainGbx.TabStop = false;
            // 
            // _blankWOChk
            // 
            this._blankWOChk.Location = new System.Drawing.Point(1, 6);
            this._blankWOChk.Name = "_blankWOChk";
            this._blankWOChk.Size = new System.Drawing.Size(160, 30);
            this._blankWOChk.TabIndex = 7;
            this._blankWOChk.Text = "Create Blank Work Order";
            this._blankWOChk.UseVisualStyleBackColor = true;
            this._blankWOChk.CheckedChanged += new System.EventHandler(this._blankWOChk_CheckedChanged);
            // 
            // _gridAndBtnsPnl
            // 
            this._gridAndBtnsPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._gridAndBtnsPnl.Controls.Add(this._catPercentGrid);
            this._gridAndBtnsPnl.Controls.Add(this._btnsPnl);
            this._gridAndBtnsPnl.Location = new System.Drawing.Point(203, 65);
            this._gridAndBtnsPnl.Name = "_gridAndBtnsPnl";
            this._gridAndBtnsPnl.Size = new System.Drawing.Size(462, 355);
            this._gridAndBtnsPnl.TabIndex = 6;
            // 
            // _btnsPnl
            // 
            this._btnsPnl.Controls.Add(this._blankWOChk);
            this._btnsPnl.Controls.Add(this._defaultOptionsBtn);
            this._btnsPnl.Controls.Add(this._updateBtn);
            this._btnsPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._btnsPnl.Location = new System.Drawing.Point(0, 323);
            this._btnsPnl.Name = "_btnsPnl";
            this._btnsPnl.Size = new System.Drawing.Size(462, 32);
            this._btnsPnl.TabIndex = 5;
            // 
            // _defaultOptionsBtn
            // 
            this._defaultOptionsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._defaultOptionsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._defaultOptionsBtn.Location = new System.Drawing.Point(171, 8);
            this._defaultOptionsBtn.Name = "_defaultOptionsBtn";
            this._defaultOptionsBtn.Size = new System.Drawing.Size(118, 24);
            this._defaultOptionsBtn.TabIndex = 2;
            this._defaultOptionsBtn.Text = "&Default Options...";
            this._defaultOptionsBtn.Click += new System.EventHandler(this._defaultOptionsBtn_Click);
            // 
            // _updateBtn
            // 
            this._updateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._updateBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._updateBtn.Location = new System.Drawing.Point(295, 8);
            this._updateBtn.Name = "_updateBtn";
            this._updateBtn.Size = new System.Drawing.Size(167, 24);
            this._updateBtn.TabIndex = 3;
            this._updateBtn.Text = "&Update From Estimate";
            this._updateBtn.Click += new System.EventHandler(this._updateBtn_Click);
            // 
            // _catPercentLbl
            // 
            this._catPercentLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._catPercentLbl.Location = new System.Drawing.Point(216, 18);
            this._catPercentLbl.Name = "_catPercentLbl";
            this._catPercentLbl.Size = new System.Drawing.Size(366, 42);
            this._catPercentLbl.TabIndex = 5;
            this._catPercentLbl.Text = "Select the categories to be included from the list below.  You can also specify t" +
                "he percentage to include for each category.";
            this._catPercentLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _repairedByGbx
            // 
            this._repairedByGbx.Controls.Add(this._rbHomeownerChk);
            this._repairedByGbx.Controls.Add(this._rbContractorChk);
            this._repairedByGbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._repairedByGbx.Location = new System.Drawing.Point(10, 106);
            this._repairedByGbx.Name = "_repairedByGbx";
            this._repairedByGbx.Size = new System.Drawing.Size(185, 76);
            this._repairedByGbx.TabIndex = 7;
            this._repairedByGbx.TabStop = false;
            this._repairedByGbx.Text = "Repaired By";
            // 
            // _rbHomeownerChk
            // 
            this._rbHomeownerChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rbHomeownerChk.Location = new System.Drawing.Point(8, 46);
            this._rbHomeownerChk.Name = "_rbHomeownerChk";
            this._rbHomeownerChk.Size = new System.Drawing.Size(168, 24);
            this._rbHomeownerChk.TabIndex = 1;
            this._rbHomeownerChk.Text = "Include Homeowner Items";
            // 
            // _rbContractorChk
            // 
            this._rbContractorChk.Checked = true;
            this._rbContractorChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this._rbContractorChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rbContractorChk.Location = new System.Drawing.Point(8, 22);
            this._rbContractorChk.Name = "_rbContractorChk";
            this._rbContractorChk.Size = new System.Drawing.Size(168, 24);
            this._rbContractorChk.TabIndex = 0;
            this._rbContractorChk.Text = "Include Contractor Items";
            // 
            // _divisionGbx
            // 
            this._divisionGbx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._divisionGbx.Controls.Add(this._divMarketCondChk);
            this._divisionGbx.Controls.Add(this._divEquipmentChk);
            this._divisionGbx.Controls.Add(this._divMaterialChk);
            this._divisionGbx.Controls.Add(this._divLaborOverheadChk);
            this._divisionGbx.Controls.Add(this._divLaborBurdenChk);
            this._divisionGbx.Controls.Add(this._divLaborWageChk);
            this._divisionGbx.Controls.Add(this._divAllChk);
            this._divisionGbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divisionGbx.Location = new System.Drawing.Point(10, 192);
            this._divisionGbx.Name = "_divisionGbx";
            this._divisionGbx.Size = new System.Drawing.Size(185, 228);
            this._divisionGbx.TabIndex = 1;
            this._divisionGbx.TabStop = false;
            this._divisionGbx.Text = "Division Breakdown";
            // 
            // _divMarketCondChk
            // 
            this._divMarketCondChk.Checked = true;
            this._divMarketCondChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this._divMarketCondChk.Enabled = false;
            this._divMarketCondChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divMarketCondChk.Location = new System.Drawing.Point(22, 166);
            this._divMarketCondChk.Name = "_divMarketCondChk";
            this._divMarketCondChk.Size = new System.Drawing.Size(156, 24);
            this._divMarketCondChk.TabIndex = 6;
            this._divMarketCondChk.Text = "Market Conditions";
            this._divMarketCondChk.CheckedChanged += new System.EventHandler(this._divMarketCondChk_CheckedChanged);
            // 
            // _divEquipmentChk
            // 
            this._divEquipmentChk.Checked = true;
            this._divEquipmentChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this._divEquipmentChk.Enabled = false;
            this._divEquipmentChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divEquipmentChk.Location = new System.Drawing.Point(22, 142);
            this._divEquipmentChk.Name = "_divEquipmentChk";
            this._divEquipmentChk.Size = new System.Drawing.Size(156, 24);
            this._divEquipmentChk.TabIndex = 5;
            this._divEquipmentChk.Text = "Equipment";
            // 
            // _divMaterialChk
            // 
            this._divMaterialChk.Checked = true;
            this._divMaterialChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this._divMaterialChk.Enabled = false;
            this._divMaterialChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divMaterialChk.Location = new System.Drawing.Point(22, 118);
            this._divMaterialChk.Name = "_divMaterialChk";
            this._divMaterialChk.Size = new System.Drawing.Size(156, 24);
            this._divMaterialChk.TabIndex = 4;
            this._divMaterialChk.Text = "Material";
            // 
            // _divLaborOverheadChk
            // 
            this._divLaborOverheadChk.Checked = true;
            this._divLaborOverheadChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this._divLaborOverheadChk.Enabled = false;
            this._divLaborOverheadChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divLaborOverheadChk.Location = new System.Drawing.Point(36, 94);
            this._divLaborOverheadChk.Name = "_divLaborOverheadChk";
            this._divLaborOverheadChk.Size = new System.Drawing.Size(142, 24);
            this._divLaborOverheadChk.TabIndex = 3;
            this._divLaborOverheadChk.Text = "Labor Overhead";
            // 
            // _divLaborBurdenChk
            // 
            this._divLaborBurdenChk.Checked = true;
            this._divLaborBurdenChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this._divLaborBurdenChk.Enabled = false;
            this._divLaborBurdenChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divLaborBurdenChk.Location = new System.Drawing.Point(36, 70);
            this._divLaborBurdenChk.Name = "_divLaborBurdenChk";
            this._divLaborBurdenChk.Size = new System.Drawing.Size(142, 24);
            this._divLaborBurdenChk.TabIndex = 2;
            this._divLaborBurdenChk.Text = "Labor Burden";
            // 
            // _divLaborWageChk
            // 
            this._divLaborWageChk.Checked = true;
            this._divLaborWageChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this._divLaborWageChk.Enabled = false;
            this._divLaborWageChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divLaborWageChk.Location = new System.Drawing.Point(22, 46);
            this._divLaborWageChk.Name = "_divLaborWageChk";
            this._divLaborWageChk.Size = new System.Drawing.Size(156, 24);
            this._divLaborWageChk.TabIndex = 1;
            this._divLaborWageChk.Text = "Labor Wage";
            this._divLaborWageChk.CheckedChanged += new System.EventHandler(this._divLaborWageChk_CheckedChanged);
            // 
            // _divAllChk
            // 
            this._divAllChk.Checked = true;
            this._divAllChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this._divAllChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._divAllChk.Location = new System.Drawing.Point(8, 22);
            this._divAllChk.Name = "_divAllChk";
            this._divAllChk.Size = new System.Drawing.Size(170, 24);
            this._divAllChk.TabIndex = 0;
            this._divAllChk.Text = "A&ll";
            this._divAllChk.CheckedChanged += new System.EventHandler(this._divAllChk_CheckedChanged);
            // 
            // _roomGbx
            // 
            this._roomGbx.Controls.Add(this._roomsSF);
            this._roomGbx.Controls.Add(this._roomsRdb);
            this._roomGbx.Controls.Add(this._allRoomsRdb);
            this._roomGbx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._roomGbx.Location = new System.Drawing.Point(10, 14);
            this._roomGbx.Name = "_roomGbx";
            this._roomGbx.Size = new System.Drawing.Size(185, 82);
            this._roomGbx.TabIndex = 0;
            this._roomGbx.TabStop = false;
            this._roomGbx.Text = "Room/Area";
            // 
            // _roomsSF
            // 
            this._roomsSF.AllowedSpecialChars = new char[0];
            this._roomsSF.AvailableFields = new string[0];
            this._roomsSF.BackColor = System.Drawing.SystemColors.Window;
            this._roomsSF.Enabled = false;
            this._roomsSF.LastChangeFromAutoComplete = false;
            this._roomsSF.Location = new System.Drawing.Point(95, 54);
            this._roomsSF.Name = "_roomsSF";
            this._roomsSF.ReadOnly = true;
            this._roomsSF.Size = new System.Drawing.Size(84, 21);
            this._roomsSF.TabIndex = 4;
            this._roomsSF.SmartListClick += new Core.UI.Extended.SmartField.SmartListClickEvent(this._roomsSF_SmartListClick);
            // 
            // _roomsRdb
            // 
            this._roomsRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._roomsRdb.Location = new System.Drawing.Point(8, 52);
            this._roomsRdb.Name = "_roomsRdb";
            this._roomsRdb.Size = new System.Drawing.Size(86, 24);
            this._roomsRdb.TabIndex = 1;
            this._roomsRdb.Text = "Room(s):";
            this._roomsRdb.CheckedChanged += new System.EventHandler(this._roomsRdb_CheckedChanged);
            // 
            // _allRoomsRdb
            // 
            this._allRoomsRdb.Checked = true;
            this._allRoomsRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._allRoomsRdb.Location = new System.Drawing.Point(8, 24);
            this._allRoomsRdb.Name = "_allRoomsRdb";
            this._allRoomsRdb.Size = new System.Drawing.Size(160, 24);
            this._allRoomsRdb.TabIndex = 0;
            this._allRoomsRdb.TabStop = true;
            this._allRoomsRdb.Text = "&All";
            // 
            // _catPercentGrid
            // 
            this._catPercentGrid.BlankWorkOrderMode = false;
            this._catPercentGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._catPercentGrid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._catPercentGrid.Location = new System.Drawing.Point(0, 0);
            this._catPercentGrid.Name = "_catPercentGrid";
            this._catPercentGrid.Size = new System.Drawing.Size(462, 323);
            this._catPercentGrid.TabIndex = 4;
            // 
            // EstimateAttributesPage
            // 
            this.Controls.Add(this._roomGbx);
            this.Controls.Add(this._repairedByGbx);
            this.Controls.Add(this._divisionGbx);
            this.Controls.Add(this._mainGbx);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "EstimateAttributesPage";
            this.Size = new System.Drawing.Size(675, 430);
            this.Load += new System.EventHandler(this.EstimateAttributesPage_Load);
            this._mainGbx.ResumeLayout(false);
            this._gridAndBtnsPnl.ResumeLayout(false);
            this._btnsPnl.ResumeLayout(false);
            this._repairedByGbx.ResumeLayout(false);
            this._divisionGbx.ResumeLayout(false);
            this._roomGbx.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        #endregion

        #region IWorkOrderPage Members

        public WorkOrderData Data
        {
            set { _data = value; }
        }
        
        /// <summary>
        /// Visible always follows the flag in both directions; only activation runs a pending
        /// reload and brings the page to the front.
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;

                if (_active)
                {
                    if (_reloadWhenActive)
                    {
                        // Queued window messages are processed before the deferred reload
                        // repopulates the controls.
                        System.Windows.Forms.Application.DoEvents();
                        ReloadData();
                        _reloadWhenActive = false;
                    }

                    BringToFront();
                }

                Visible = _active;
            }
        }

        /// <summary>
        /// The page has no input that can be invalid, so both overloads report success.
        /// </summary>
        public bool ValidatePage()
        {
            return true;
        }

        public bool ValidatePage(out string message, out Control invalidControl)
        {
            message = null;
            invalidControl = null;
            return true;
        }

        /// <summary>
        /// Copies control state into the EstAttributes document. MarkedGrouping is not written
        /// here; the room selector stores it directly, and the rooms radio handler also writes
        /// AllGrouping.
        /// </summary>
        public void SaveData()
        {
            EstAttributesDoc estAttr = _data.WorkOrderInfo.EstAttributes;

            _catPercentGrid.Save(estAttr.Categories, false);
            estAttr.AllGrouping = _allRoomsRdb.Checked;
            estAttr.IncludeRepairedByContractor = _rbContractorChk.Checked;
            estAttr.IncludeRepairedByHomeowner = _rbHomeownerChk.Checked;

            SelectedDivisionsDoc sel = estAttr.SelectedDivisions;

            sel.MarketCond = _divMarketCondChk.Checked;
            sel.Equipment = _divEquipmentChk.Checked;
            sel.Material = _divMaterialChk.Checked;
            sel.LaborOverhead = _divLaborOverheadChk.Checked;
            sel.LaborBurden = _divLaborBurdenChk.Checked;
            sel.LaborWage = _divLaborWageChk.Checked;
            sel.All = _divAllChk.Checked;

            // The blank work order flag is kept on the categories document, not on EstAttributes
            // itself.
            estAttr.Categories.Blank = _blankWOChk.Checked;
        }

        /// <summary>
        /// Loading a hidden page is postponed; the Active setter performs it later.
        /// </summary>
        public void ReloadData()
        {
            if (Active)
            {
                LoadData();
            }
            else
            {
                _reloadWhenActive = true;
            }
        }

        /// <summary>
        /// Order matters here. Setting a room radio fires _roomsRdb_CheckedChanged, which rewrites
        /// AllGrouping and reloads the grid. Setting Labor Wage fires CheckDivLaborWage, which
        /// overwrites the Burden and Overhead values set just before it. For example, if the
        /// document holds Wage=true and Burden=false and the box was unchecked, Burden ends up
        /// true. Setting All last lets CheckAll force every division on when All changes to
        /// checked.
        /// </summary>
        private void LoadData()
        {
            _loading = true;

            EstAttributesDoc estAttr = _data.WorkOrderInfo.EstAttributes;
            GroupMarks           selectedGroups;

            // The grouping marks are parsed once and used both for the rooms field and for the
            // category filter.
            selectedGroups = new GroupMarks(estAttr.MarkedGrouping);

            if (estAttr.AllGrouping)
            {
                _allRoomsRdb.Checked = true;
            }
            else
            {
                _roomsRdb.Checked = true;
            }

            LoadRoomsSF(selectedGroups);
            // A null filter means every category is shown when all rooms are included.
            ResetVisibleCategories(estAttr.AllGrouping ? null : selectedGroups);

            _rbContractorChk.Checked = estAttr.IncludeRepairedByContractor;
            _rbHomeownerChk.Checked = estAttr.IncludeRepairedByHomeowner;

            SelectedDivisionsDoc seld = estAttr.SelectedDivisions;

            // Market conditions is set while _loading is true, so unchecking it here raises no
            // warning.
            _divMarketCondChk.Checked = seld.MarketCond;
            _divEquipmentChk.Checked = seld.Equipment;
            _divMaterialChk.Checked = seld.Material;
            _divLaborOverheadChk.Checked = seld.LaborOverhead;
            _divLaborBurdenChk.Checked = seld.LaborBurden;
            _divLaborWageChk.Checked = seld.LaborWage;
            _divAllChk.Checked = seld.All;

            _blankWOChk.Checked = estAttr.Categories.Blank;
            // Read-only is applied last so that the enable states are computed from the final
            // checked values.
            ReadOnly = estAttr.FiltersApplied;

            _loading = false;
        }

        /// <summary>
        /// The field shows an empty string for no marks and the multi-room code for two or more.
        /// For exactly one mark, it looks the grouping up: the root grouping shows the project
        /// code, any other shows its own code, and a failed lookup shows the no-rooms code.
        /// </summary>
        private void LoadRoomsSF(GroupMarks selectedGroups)
        {
            int selectedCount = selectedGroups.Count;

            if (selectedCount < 1)
            {
                _roomsSF.Text = "";
                return;
            }

            if (selectedCount > 1)
            {
                _roomsSF.Text = RS.WO_UI_MULTI_ROOMS_CODE;
                return;
            }

            GroupingDoc grpDoc;

            if (_data.ConnectedEDPL.ED.Get(selectedGroups[0], out grpDoc))
            {
                // Update Grouping SmartField
                if (_data.RootGroup.ID == grpDoc.ID)
                {
                    _roomsSF.Text = _data.WorkOrderDoc.Info.ProjCode;
                }
                else
                {
                    _roomsSF.Text = grpDoc.Code;
                }
            }
            else
            {
                _roomsSF.Text = RS.WO_UI_NO_ROOMS_CODE;
            }
        }

        /// <summary>
        /// Opens the grouping tree seeded with the current marks. On OK and when not read-only, it
        /// stores the new marks and refilters the grid only when their string form changed, then
        /// always refreshes the rooms field.
        /// </summary>
        private bool ShowRoomSelector()
        {
            bool selectionChanged = false;

            using (GroupingTreeForm grpTreeForm = new GroupingTreeForm())
            {
                // The read-only state is passed to the tree form as well as checked again after
                // the dialog closes.
                grpTreeForm.Initialize(_data.ConnectedEDPL.ED.Xm8State, _readOnly);

                // Make sure the work order is pointing at the right thing.
                grpTreeForm.GroupingTree.RootGroupCode = _data.WorkOrderDoc.Info.ProjCode;
                grpTreeForm.GroupingTree.RootGrp = _data.RootGroup;

                string selectedGrp = _data.WorkOrderInfo.EstAttributes.MarkedGrouping;
                grpTreeForm.GroupingTree.SelectedGroups = new GroupMarks(selectedGrp);

                if (grpTreeForm.ShowDialog(this) == DialogResult.OK)
                {
                    if (!_readOnly)
                    {
                        GroupMarks theGroups = grpTreeForm.GroupingTree.SelectedGroups;
                        string strVal = theGroups.ToString();

                        // Check string equality - if it is the same then don't fire off any AppStatus dirty changes.
                        if (strVal != selectedGrp)
                        {
                            // This writes into the document immediately instead of waiting for
                            // SaveData.
                            _data.WorkOrderInfo.EstAttributes.MarkedGrouping = strVal;

                            // Set the new visible categories:
                            ResetVisibleCategories(theGroups);
                        }

                        // Update the rooms field...
                        LoadRoomsSF(theGroups);
                    }
                }
            }

            return selectionChanged;
        }

        /// <summary>
        /// The starting categories are the whole list when all rooms are included, otherwise the
        /// list filtered by the marked groupings. The dialog is set up and shown inside the
        /// callback that receives the valid category list. On OK, the chosen defaults are applied
        /// to the grid rather than to the document.
        /// </summary>
        private void ShowCatPercentOptions()
        {
            WorkOrderCatsDoc currentCats;

            EstAttributesDoc estAttr = _data.WorkOrderInfo.EstAttributes;

            if (estAttr.AllGrouping)
            {
                currentCats = _data.WorkOrderInfo.EstAttributes.Categories;
            }
            else
            {
                currentCats = _data.GetFilteredCategories(new GroupMarks(estAttr.MarkedGrouping));
            }

            using (DefaultCatPercentForm projDefaultsForm = new DefaultCatPercentForm())
            {
                _data.ConnectedEDPL.GetValidCategoriesListAsync(LabelFilters.Cat,
                delegate (Ixrerio.Data.ProjPLShared.CategoryList cats)
                {
                    // Show the dialog:
                    projDefaultsForm.Initialize(currentCats, cats, _readOnly, Xm8State);

                    // This is being called from a confusing place, use 'this' as parent.
                    DialogResult dr = projDefaultsForm.ShowDialog(this);
                    if (dr == DialogResult.OK)
                    {
                        _catPercentGrid.ApplyDefaults(projDefaultsForm.ApplyToSelected, projDefaultsForm.UseDefaultSettings,
                            projDefaultsForm.DefaultCats, projDefaultsForm.EnteredPercentage);
                    }
                });
            }
        }

        // Change all to enabled and checked or
        // disable the other four if all is checked:
        private void CheckAll(bool isChecked)
        {
            // Unchecking All changes no checked values; it only re-enables the boxes. Burden and
            // Overhead stay disabled unless Labor Wage is checked.
            if (isChecked)
            {
                _divLaborWageChk.Checked = true;
                _divLaborBurdenChk.Checked = true;
                _divLaborOverheadChk.Checked = true;
                _divMaterialChk.Checked = true;
                _divEquipmentChk.Checked = true;
                _divMarketCondChk.Checked = true;
            }

            _divLaborWageChk.Enabled = !isChecked;
            _divLaborBurdenChk.Enabled = !isChecked && _divLaborWageChk.Checked;
            _divLaborOverheadChk.Enabled = !isChecked && _divLaborWageChk.Checked;
            _divMaterialChk.Enabled = !isChecked;
            _divEquipmentChk.Enabled = !isChecked;
            _divMarketCondChk.Enabled = !isChecked;
        }

        /// <summary>
        /// Burden and Overhead take both their checked and enabled state from Labor Wage, so
        /// unchecking Wage also clears them.
        /// </summary>
        private void CheckDivLaborWage(bool isChecked)
        {
            _divLaborBurdenChk.Checked = isChecked;
            _divLaborOverheadChk.Checked = isChecked;

            _divLaborBurdenChk.Enabled = isChecked;
            _divLaborOverheadChk.Enabled = isChecked;
        }

        private void UpdateFromEstimate()
        {
            if (MessageBoxOld.OKCancelQuestion(this, RS.WO_UI_ALLOW_OVERWRITE,
                MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                // Update from estimate will overwrite what is on the page, so save it:
                SaveData();

                // LoadData then repopulates every control from the document after the reset.
                _data.ResetFromEstimate(true);
                LoadData();
            }
        }
        
        /// <summary>
        /// Each call replaces the grid's rows; it does not merge them with the current ones.
        /// </summary>
        private void ResetVisibleCategories(GroupMarks filter)
        {
            if (filter != null)
            {
                _catPercentGrid.LoadCats(_data.GetFilteredCategories(filter));
            }
            else
            {
                _catPercentGrid.LoadCats(_data.WorkOrderInfo.EstAttributes.Categories);
            }
        }

        /// <summary>
        /// Uses the same enabling rules as CheckAll and CheckDivLaborWage, plus the read-only flag.
        /// The rooms field is not touched here; its enabled state follows the Room(s) radio.
        /// </summary>
        private bool ReadOnly
        {
            set
            {
                _readOnly = value;

                _allRoomsRdb.Enabled = !_readOnly;
                _roomsRdb.Enabled = !_readOnly;

                _rbContractorChk.Enabled = !_readOnly;
                _rbHomeownerChk.Enabled = !_readOnly;

                bool checkAll = _divAllChk.Checked;

                _divMarketCondChk.Enabled = !_readOnly && !checkAll;
                _divEquipmentChk.Enabled = !_readOnly && !checkAll;
                _divMaterialChk.Enabled = !_readOnly && !checkAll;
                _divLaborOverheadChk.Enabled = !_readOnly && !checkAll && _divLaborWageChk.Checked;
                _divLaborBurdenChk.Enabled = !_readOnly && !checkAll && _divLaborWageChk.Checked;
                _divLaborWageChk.Enabled = !_readOnly && !checkAll;

                _divAllChk.Enabled = !_readOnly;

                _blankWOChk.Enabled = !_readOnly;
                _catPercentGrid.SetReadOnly(_readOnly);
            }
        }

        private void SetCatPercentLblText()
        {
            if (_blankMode)
            {
                _catPercentLbl.Text = RS.WO_UI_CAT_PERCENT_LBL_BLANK_WO;
            }
            else
            {
                _catPercentLbl.Text = RS.WO_UI_CAT_PERCENT_LBL;
            }
        }

        /// <summary>
        /// The hidden panel holds the Default Options and Update buttons and the blank work order
        /// checkbox, so none of them can be reached in blank mode.
        /// </summary>
        private void SetBlankMode(bool blankMode)
        {
            _blankMode = blankMode;
            _catPercentGrid.BlankWorkOrderMode = blankMode;

            if (blankMode)
                _btnsPnl.Hide();
            else
                _btnsPnl.Show();

            SetCatPercentLblText();
        }

        public bool BlankWorkOrderMode
        {
            get
            {
                return _blankMode;
            }
            set
            {
                SetBlankMode(value);
            }
        }

        public bool ContractorChecked
        {
            get
            {
                return _rbContractorChk.Checked;
            }
        }

        public bool HomeownerChecked
        {
            get
            {
                return _rbHomeownerChk.Checked;
            }
        }
        #endregion

        /// <summary>
        /// The rooms field is read-only, so the list click is the only way to change the room
        /// selection.
        /// </summary>
        private void _roomsSF_SmartListClick(object sender)
        {
            ShowRoomSelector();
        }

        private void _divAllChk_CheckedChanged(object sender, EventArgs e)
        {
            CheckAll(_divAllChk.Checked);
        }

        private void _divLaborWageChk_CheckedChanged(object sender, EventArgs e)
        {
            CheckDivLaborWage(_divLaborWageChk.Checked);
        }

        /// <summary>
        /// The warning appears only when a user unchecks market conditions, not when it is checked
        /// or loaded.
        /// </summary>
        private void _divMarketCondChk_CheckedChanged(object sender, EventArgs e)
        {
            if (!_loading) // Don't show the warning box just because we loaded this control.
            {
                if (!_divMarketCondChk.Checked)
                MessageBoxOld.Warning(this, RS.WO_UI_NO_MRKT_COND_WARN);
            }
                
        }

        /// <summary>
        /// The grid receives the checkbox state directly, so both checking and unchecking reach it.
        /// </summary>
        private void _blankWOChk_CheckedChanged(object sender, EventArgs e)
        {
            _catPercentGrid.SetZeroPercent(_blankWOChk.Checked);
        }

        /// <summary>
        /// Fires for both radios, because checking All unchecks Room(s) within the same group box.
        /// AllGrouping is written to the document at once, and the grid is refiltered by the marks
        /// or shown unfiltered.
        /// </summary>
        private void _roomsRdb_CheckedChanged(object sender, EventArgs e)
        {
            _data.WorkOrderInfo.EstAttributes.AllGrouping = !_roomsRdb.Checked;
            _roomsSF.Enabled = _roomsRdb.Checked;
            ResetVisibleCategories(_roomsRdb.Checked ? new GroupMarks(_data.WorkOrderInfo.EstAttributes.MarkedGrouping) : null);
        }

        /// <summary>
        /// LoadData sets read-only from FiltersApplied; a checked blank work order box then forces
        /// read-only regardless of that flag.
        /// </summary>
        private void EstimateAttributesPage_Load(object sender, EventArgs e)
        {
            LoadData();

            // If we're blank mode we need to lock everything down:
            if (_blankWOChk.Checked)
            {
                ReadOnly = true;
            }
        }

        private void _updateBtn_Click(object sender, EventArgs e)
        {
            UpdateFromEstimate();
        }

        private void _defaultOptionsBtn_Click(object sender, EventArgs e)
        {
            ShowCatPercentOptions();
        }
    }

	#endregion
}
