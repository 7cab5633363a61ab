/*
 * Dialog for choosing how category percentages are applied (default settings or an entered
 * percentage, to selected or to all items) and for viewing and editing the user's stored default
 * category percentages. Initialize supplies the categories, the read-only flag and the state, and
 * the defaults panel starts collapsed. The defaults are read from the user profile the first time
 * the panel is shown and then kept in _defaultCats; grid edits reach _defaultCats and the profile
 * only through SaveDefaultCats. Toggling View all, hiding the panel with edits pending, or closing
 * while editing goes through PromptAndSaveDefaults, and a Cancel answer stops that action. Callers
 * read the choices through the public properties after the dialog closes with OK (Apply) or
 * Cancel.
 */
using Ixrerio.Data.WorkOrderDoc;

namespace Ixrerio.UI.WorkOrder
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Core.UI;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.ProjPLShared;
    
    public class DefaultCatPercentForm : Ixrerio.UI.Low.Xm8Form
    {
        #region Fields

        /// <summary>
        /// All project categories; with View all checked, each one gets a default entry and appears
        /// in the grid.
        /// </summary>
        CategoryList _allCatsList;
        /// <summary>
        /// Categories of the current work order, shown in the grid when View all is unchecked.
        /// </summary>
        Ixrerio.Data.WorkOrderDoc.WorkOrderCatsDoc _currentCats;
        /// <summary>
        /// Loaded lazily by LoadDefaultCatsGrid, so this and DefaultCats stay null until the
        /// defaults panel is first shown.
        /// </summary>
        Ixrerio.Data.WorkOrderDoc.WorkOrderCatsDoc _defaultCats;
        bool _editing = false;
        /// <summary>
        /// Set while code reverts the View all box, so the CheckedChanged event raised by that
        /// revert is ignored once.
        /// </summary>
        bool _skipViewAllChangedEvent = false;
        bool _readOnly = false;
        /// <summary>
        /// Set by Apply so the Closing handler returns OK instead of Cancel; cleared if the close
        /// is cancelled.
        /// </summary>
        bool _applyBtnPressed = false;
        /// <summary>
        /// Form height with defaults shown, captured in Initialize and saved again on each hide, so
        /// a user resize is restored on the next show.
        /// </summary>
        int  _expandedHeight = 0;
        /// <summary>
        /// Minimum size with defaults hidden, taken in Initialize; hiding resets both MinimumSize
        /// and Size to it.
        /// </summary>
        Size _defaultsHidMinSize;

        private System.Windows.Forms.RadioButton _applyAllRdb;
        private System.Windows.Forms.RadioButton _applySelectedRdb;
        private System.Windows.Forms.Button _applyBtn;
        private CatPercentGrid _grid;
        private System.Windows.Forms.CheckBox _viewAllChk;
        private System.Windows.Forms.Button _editOrSaveBtn;
        private System.Windows.Forms.GroupBox _defSettingGbx;
        private System.Windows.Forms.RadioButton _useDefRdb;
        private System.Windows.Forms.RadioButton _useDefinedAmtRdb;
        private System.Windows.Forms.Panel _usePnl;
        private Core.UI.Extended.CalcBox _usePercentageEdt;
        private Core.UI.MoreLessDetailButton _showDefaultsBtn;
        private System.Windows.Forms.Button _closelBtn;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

	    public DefaultCatPercentForm()
	    {
		    InitializeComponent();

            this.ReplaceLanguage();
	    }

        #region New Methods

        /// <summary>
        /// Sets up the dialog before it is shown: it takes the categories, the read-only flag and
        /// the state passed to the base Initialize. The percentage starts at 100. Its box is
        /// enabled only while Enter Percentage is checked, and it begins disabled because Use
        /// Default Settings is checked in the designer.
        /// </summary>
        public void Initialize(Ixrerio.Data.WorkOrderDoc.WorkOrderCatsDoc currentCats, CategoryList allCats,
            bool readOnly, 
            Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            this.Initialize(xm8State);
            _allCatsList = allCats;
            _readOnly = readOnly;
            _currentCats = currentCats;

            // Set text on some controls
            _showDefaultsBtn.TextLess = RS.WO_UI_HIDE_DEF_SETTINGS;
            _showDefaultsBtn.TextMore = RS.WO_UI_SHOW_DEF_SETTINGS;

            _defaultsHidMinSize = this.MinimumSize;
            _expandedHeight = this.Height;
            
            _usePercentageEdt.DoubleVal = 100d;
            this.SetPercentageEditEnabled();

            this.SetEditingMode(false);

            // Read-only locks only the apply choices and the percentage input; Edit/Save defaults,
            // the grid's edit mode and Close stay available.
            if (_readOnly)
            {
                _useDefRdb.Enabled = false;
                _usePercentageEdt.Enabled = false;
                _useDefinedAmtRdb.Enabled = false;
                _applySelectedRdb.Enabled = false;
                _applyAllRdb.Enabled = false;
                _applyBtn.Enabled = false;
            }
        }

         #endregion


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null) { components.Dispose(); }
            }
            base.Dispose( disposing );
        }

	    private void InitializeComponent()
	    {
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultCatPercentForm));
		    this._applyAllRdb = new System.Windows.Forms.RadioButton();
		    this._applySelectedRdb = new System.Windows.Forms.RadioButton();
		    this._editOrSaveBtn = new System.Windows.Forms.Button();
		    this._applyBtn = new System.Windows.Forms.Button();
		    this._closelBtn = new System.Windows.Forms.Button();
		    this._grid = new CatPercentGrid();
		    this._viewAllChk = new System.Windows.Forms.CheckBox();
		    this._defSettingGbx = new System.Windows.Forms.GroupBox();
		    this._usePnl = new System.Windows.Forms.Panel();
		    this._usePercentageEdt = new Core.UI.Extended.CalcBox();
		    this._useDefinedAmtRdb = new System.Windows.Forms.RadioButton();
		    this._useDefRdb = new System.Windows.Forms.RadioButton();
		    this._showDefaultsBtn = new Core.UI.MoreLessDetailButton();
		    this._defSettingGbx.SuspendLayout();
		    this._usePnl.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // _applyAllRdb
		    // 
		    this._applyAllRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._applyAllRdb.Location = new System.Drawing.Point(208, 14);
		    this._applyAllRdb.Name = "_applyAllRdb";
		    this._applyAllRdb.Size = new System.Drawing.Size(200, 24);
		    this._applyAllRdb.TabIndex = 3;
		    this._applyAllRdb.Text = "Apply to &All";
		    // 
		    // _applySelectedRdb
		    // 
		    this._applySelectedRdb.Checked = true;
		    this._applySelectedRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._applySelectedRdb.Location = new System.Drawing.Point(208, 42);
		    this._applySelectedRdb.Name = "_applySelectedRdb";
		    this._applySelectedRdb.Size = new System.Drawing.Size(200, 24);
		    this._applySelectedRdb.TabIndex = 4;
		    this._applySelectedRdb.TabStop = true;
		    this._applySelectedRdb.Text = "Apply to &Selected";
		    // 
		    // _editOrSaveBtn
		    // 
		    this._editOrSaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this._editOrSaveBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._editOrSaveBtn.Location = new System.Drawing.Point(304, 266);
		    this._editOrSaveBtn.Name = "_editOrSaveBtn";
		    this._editOrSaveBtn.Size = new System.Drawing.Size(90, 23);
		    this._editOrSaveBtn.TabIndex = 2;
		    this._editOrSaveBtn.Text = "EditSave Defaults";
		    this._editOrSaveBtn.Click += new System.EventHandler(this._editOrSaveBtn_Click);
		    // 
		    // _applyBtn
		    // 
		    this._applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this._applyBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._applyBtn.Location = new System.Drawing.Point(273, 72);
		    this._applyBtn.Name = "_applyBtn";
		    this._applyBtn.Size = new System.Drawing.Size(64, 23);
		    this._applyBtn.TabIndex = 5;
		    this._applyBtn.Text = "Apply";
		    this._applyBtn.Click += new System.EventHandler(this._applyBtn_Click);
		    // 
		    // _closelBtn
		    // 
		    this._closelBtn.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this._closelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this._closelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._closelBtn.Location = new System.Drawing.Point(341, 72);
		    this._closelBtn.Name = "_closelBtn";
		    this._closelBtn.Size = new System.Drawing.Size(64, 23);
		    this._closelBtn.TabIndex = 6;
		    this._closelBtn.Text = "Close";
		    this._closelBtn.Click += new System.EventHandler(this._cancelBtn_Click);
		    // 
		    // _grid
		    // 
		    this._grid.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					    | System.Windows.Forms.AnchorStyles.Left) 
					    | System.Windows.Forms.AnchorStyles.Right)));
		    this._grid.BlankWorkOrderMode = false;
		    this._grid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		    this._grid.Location = new System.Drawing.Point(8, 16);
		    this._grid.Name = "_grid";
		    this._grid.Size = new System.Drawing.Size(386, 242);
		    this._grid.TabIndex = 0;
		    // 
		    // _viewAllChk
		    // 
		    this._viewAllChk.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		    this._viewAllChk.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._viewAllChk.Location = new System.Drawing.Point(10, 264);
		    this._viewAllChk.Name = "_viewAllChk";
		    this._viewAllChk.Size = new System.Drawing.Size(176, 24);
		    this._viewAllChk.TabIndex = 1;
		    this._viewAllChk.Text = "&View all";
		    this._viewAllChk.CheckedChanged += new System.EventHandler(this._viewAllChk_CheckedChanged);
		    // 
		    // _defSettingGbx
		    // 
		    this._defSettingGbx.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					    | System.Windows.Forms.AnchorStyles.Left) 
					    | System.Windows.Forms.AnchorStyles.Right)));
		    this._defSettingGbx.Controls.Add(this._editOrSaveBtn);
		    this._defSettingGbx.Controls.Add(this._viewAllChk);
		    this._defSettingGbx.Controls.Add(this._grid);
		    this._defSettingGbx.Location = new System.Drawing.Point(6, 102);
		    this._defSettingGbx.Name = "_defSettingGbx";
		    this._defSettingGbx.Size = new System.Drawing.Size(402, 296);
		    this._defSettingGbx.TabIndex = 2;
		    this._defSettingGbx.TabStop = false;
		    this._defSettingGbx.Text = "Default Settings";
		    // 
		    // _usePnl
		    // 
		    this._usePnl.Controls.Add(this._usePercentageEdt);
		    this._usePnl.Controls.Add(this._useDefinedAmtRdb);
		    this._usePnl.Controls.Add(this._useDefRdb);
		    this._usePnl.Location = new System.Drawing.Point(6, 6);
		    this._usePnl.Name = "_usePnl";
		    this._usePnl.Size = new System.Drawing.Size(196, 68);
		    this._usePnl.TabIndex = 0;
		    // 
		    // _usePercentageEdt
		    // 
		    this._usePercentageEdt.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		    this._usePercentageEdt.Format = Core.MP.Model.CalcBoxFormat.Number;
		    this._usePercentageEdt.Location = new System.Drawing.Point(128, 36);
		    this._usePercentageEdt.MaxValue = new decimal(new int[] {
															    999,
															    0,
															    0,
															    0});
		    this._usePercentageEdt.MinValue = new decimal(new int[] {
															    0,
															    0,
															    0,
															    0});
		    this._usePercentageEdt.Name = "_usePercentageEdt";
		    this._usePercentageEdt.NumDecPlaces = 0;
		    this._usePercentageEdt.NumDigits = 3;
		    this._usePercentageEdt.ShowCalcButton = false;
		    this._usePercentageEdt.Size = new System.Drawing.Size(40, 24);
		    this._usePercentageEdt.TabIndex = 2;
		    this._usePercentageEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    // 
		    // _useDefinedAmtRdb
		    // 
		    this._useDefinedAmtRdb.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		    this._useDefinedAmtRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._useDefinedAmtRdb.Location = new System.Drawing.Point(8, 36);
		    this._useDefinedAmtRdb.Name = "_useDefinedAmtRdb";
		    this._useDefinedAmtRdb.Size = new System.Drawing.Size(114, 26);
		    this._useDefinedAmtRdb.TabIndex = 1;
		    this._useDefinedAmtRdb.Text = "&Enter Percentage:";
		    this._useDefinedAmtRdb.CheckedChanged += new System.EventHandler(this._useDefinedAmtRdb_CheckedChanged);
		    // 
		    // _useDefRdb
		    // 
		    this._useDefRdb.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		    this._useDefRdb.Checked = true;
		    this._useDefRdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._useDefRdb.Location = new System.Drawing.Point(8, 6);
		    this._useDefRdb.Name = "_useDefRdb";
		    this._useDefRdb.Size = new System.Drawing.Size(128, 26);
		    this._useDefRdb.TabIndex = 0;
		    this._useDefRdb.TabStop = true;
		    this._useDefRdb.Text = "&Use Default Settings";
		    // 
		    // _showDefaultsBtn
		    // 
		    this._showDefaultsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
		    this._showDefaultsBtn.Image = ((System.Drawing.Image)(resources.GetObject("_showDefaultsBtn.Image")));
		    this._showDefaultsBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		    this._showDefaultsBtn.Location = new System.Drawing.Point(6, 71);
		    this._showDefaultsBtn.MoreDetail = false;
		    this._showDefaultsBtn.Name = "_showDefaultsBtn";
		    this._showDefaultsBtn.Size = new System.Drawing.Size(196, 24);
		    this._showDefaultsBtn.TabIndex = 1;
		    this._showDefaultsBtn.Text = "&Show Default Settings";
		    this._showDefaultsBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this._showDefaultsBtn.TextLess = "&Hide Default Settings";
		    this._showDefaultsBtn.TextMore = "&Show Default Settings";
		    this._showDefaultsBtn.Click += new System.EventHandler(this._showDefaultsBtn_Click);
		    // 
		    // DefaultCatPercentForm
		    // 
		    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		    this.CancelButton = this._closelBtn;
		    this.ClientSize = new System.Drawing.Size(416, 406);
		    this.Controls.Add(this._defSettingGbx);
		    this.Controls.Add(this._closelBtn);
		    this.Controls.Add(this._applyBtn);
		    this.Controls.Add(this._applySelectedRdb);
		    this.Controls.Add(this._applyAllRdb);
		    this.Controls.Add(this._showDefaultsBtn);
		    this.Controls.Add(this._usePnl);
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.MinimumSize = new System.Drawing.Size(424, 136);
		    this.Name = "DefaultCatPercentForm";
		    this.Text = "Default Options";
		    this.Closing += new System.ComponentModel.CancelEventHandler(this.DefaultCatPercentForm_Closing);
		    this.Load += new System.EventHandler(this.DefaultCatPercentForm_Load);
		    this._defSettingGbx.ResumeLayout(false);
		    this._usePnl.ResumeLayout(false);
		    this.ResumeLayout(false);

	    }


        #region Public methods and properties
        
        /// <summary>
        /// True when Apply to Selected is checked, which is the designer default; false means Apply
        /// to All.
        /// </summary>
        public bool ApplyToSelected
        {
            get { return this._applySelectedRdb.Checked; }
        }

        public bool UseDefaultSettings
        {
            get { return this._useDefRdb.Checked; }
        }

        /// <summary>
        /// A whole number from 0 to 999, as the box limits it; it is 100 unless changed, and it is
        /// returned even when Use Default Settings is chosen.
        /// </summary>
        public double EnteredPercentage
        {
            get { return this._usePercentageEdt.DoubleVal; }
        }

        /// <summary>
        /// Defaults as last loaded or edited in memory; null if the panel was never shown, and it
        /// may hold unsaved entries at 100 that LoadDefaultCatsGrid created.
        /// </summary>
        public WorkOrderCatsDoc DefaultCats
        {
            get { return this._defaultCats; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads the profile defaults on first use, leaving an empty doc if the profile has none,
        /// then makes sure every shown category has a default entry, creating missing ones at 100
        /// percent in memory only. With viewAll the grid is loaded from _defaultCats itself;
        /// otherwise it is loaded from catsToShow, built from the current categories, with each
        /// percent taken from its default. Example: current categories A (default 80) and B (no
        /// default) show as A 80 and B 100, and _defaultCats gains B at 100.
        /// </summary>
        void LoadDefaultCatsGrid(bool viewAll)
        {
            if (_defaultCats == null)
            {
                // Read from DB
                Ixrerio.Interface.ITables.IUserProfileData userProfile = 
                    this.Xm8State.Xm8Tables.UserProfileData;
                string userCode = this.Xm8State.UserCode;
                _defaultCats = new WorkOrderCatsDoc();
                Core.Sys.XactDoc origDoc;
                if (userProfile.Get(userCode,
                    Ixrerio.Interface.ITables.UserProfileDataType.WorkOrderDefaultCategoryPercentage,
                    out origDoc))
                {
                    _defaultCats.CloneReferenceFrom(origDoc);
                }
            }
            
            if (viewAll)
            {
                // Descriptions come from the project list in this branch, so renamed categories
                // show their current text.
                foreach (CategoryInfo projCat in _allCatsList)
                {
                    string catCode = projCat.Code;
                    string catDesc = projCat.Desc;
                    WorkOrderCatDoc defCat = new WorkOrderCatDoc();
                    if (_defaultCats.Get(catCode, out defCat))
                    {
                        // Update description
                        defCat.Desc = catDesc;
                    }
                    else
                    {
                        // Add percent
                        WorkOrderCatDoc newDefCat = new WorkOrderCatDoc();
                        newDefCat.Code = catCode;
                        newDefCat.Desc = catDesc;
                        newDefCat.Percent = 100;
                        _defaultCats.Add(new WorkOrderCatDoc(newDefCat));
                    }
                }
                _grid.LoadCats(_defaultCats);
            }
            else
            {
                // The grid gets this doc with the defaults' percents; SaveDefaultCats later writes
                // the grid values into _defaultCats through _grid.Save.
                WorkOrderCatsDoc catsToShow = new WorkOrderCatsDoc(_currentCats);
                foreach (WorkOrderCatDoc woCat in catsToShow)
                {
                    WorkOrderCatDoc defCat = new WorkOrderCatDoc();
                    if (_defaultCats.Get(woCat.Code, out defCat))
                    {
                        woCat.Percent = defCat.Percent;
                        defCat.Desc = woCat.Desc;
                    }
                    else
                    {
                        woCat.Percent = 100;

                        WorkOrderCatDoc newDefCat = new WorkOrderCatDoc();
                        newDefCat.Code = woCat.Code;
                        newDefCat.Desc = woCat.Desc;
                        newDefCat.Percent = woCat.Percent;
                        _defaultCats.Add(new WorkOrderCatDoc(newDefCat));
                    }
                }
                _grid.LoadCats(catsToShow);
            }
        }

        /// <summary>
        /// Writes the grid values into _defaultCats and stores them in the user profile; if the
        /// store fails, a serious error is shown and the in-memory defaults keep the grid values.
        /// </summary>
        void SaveDefaultCats()
        {
            _grid.Save(_defaultCats, true);
            
            if (!this.Xm8State.Xm8Tables.UserProfileData.AddOrUpdate(
                null,
                this.Xm8State.UserCode,
                Ixrerio.Interface.ITables.UserProfileDataType.WorkOrderDefaultCategoryPercentage,
                _defaultCats))
                MessageBoxOld.SeriousError(this, RS.WO_UI_DEF_CAT_PERC_FORM_DEF_CAT_NOT_SAVED);
        }

        /// <summary>
        /// Outside editing the grid is read-only and the button reads Edit; while editing it reads
        /// Save, so the second press in _editOrSaveBtn_Click saves.
        /// </summary>
        void SetEditingMode(bool editing)
        {
            _editing = editing;
            _grid.ReadOnly = !_editing;
            _editOrSaveBtn.Text = (_editing) ? RS.WO_UI_BTN_TEXT_SAVE : RS.WO_UI_BTN_TEXT_EDIT;
        }

        /// <summary>
        /// Returns false only when the grid has unsaved changes and the user cancels the prompt;
        /// otherwise it reloads the grid, so edits the user chose not to save are dropped.
        /// </summary>
        bool ChangeViewAll(bool viewAll)
        {
            if (_grid.Changed && !PromptAndSaveDefaults())
                return false;

            LoadDefaultCatsGrid(viewAll);

            return true;
        }

        /// <summary>
        /// Leaves editing mode, prompting first if the grid changed; returns false and stays in
        /// editing if the user cancels.
        /// </summary>
        bool CloseEditing()
        {
            if (_editing)
            {
                if (_grid.Changed && !PromptAndSaveDefaults())
                    return false;

                SetEditingMode(false);
            }

            return true;
        }

        /// <summary>
        /// Yes saves and No skips saving, and both return true so the caller goes ahead; Cancel
        /// returns false so the caller stops.
        /// </summary>
        bool PromptAndSaveDefaults()
        {
            DialogResult resp = MessageBoxOld.YesNoCancelQuestion(
                this, RS.WO_UI_SAVE_CHANGES_TO_DEFAULTS);
            if (resp == DialogResult.Yes)
            {
                SaveDefaultCats();
            }
            else if (resp == DialogResult.Cancel)
                return false;

            return true;
        }

        /// <summary>
        /// Each branch runs only when the panel's visibility actually changes. Showing reloads the
        /// grid for the current View all state and doubles the minimum height, for example from the
        /// designer's 136 to 272. Hiding first resets MinimumSize to _defaultsHidMinSize, so
        /// repeated show and hide cycles do not keep doubling it. The form is sizable only while
        /// the defaults are shown.
        /// </summary>
        void ShowDefaults(bool show)
        {
            if (show && !_defSettingGbx.Visible)
            {
                LoadDefaultCatsGrid(_viewAllChk.Checked);

                // Double the height to indicate defaults settings will be show below the original part.
                this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height * 2);
                this.Height = _expandedHeight;
                _defSettingGbx.Visible = true;
                this.FormBorderStyle = FormBorderStyle.Sizable;
            }
            else if (!show && _defSettingGbx.Visible)
            {
                // Hiding is refused if the user cancels saving pending edits; the panel then stays
                // visible and the button's MoreDetail is set back to false.
                if (this.CloseEditing())
                {
                    _expandedHeight = this.Height;
                    this.MinimumSize = _defaultsHidMinSize;
                    this.Size = _defaultsHidMinSize;
                    _defSettingGbx.Visible = false;
                    this.FormBorderStyle = FormBorderStyle.FixedDialog;
                }
                else
                    _showDefaultsBtn.MoreDetail = false;
            }
        }

        private void SetPercentageEditEnabled()
        {
            _usePercentageEdt.Enabled = _useDefinedAmtRdb.Checked;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The panel is visible in the designer, so ShowDefaults(false) runs its hide branch and
        /// shrinks the form to _defaultsHidMinSize.
        /// </summary>
        private void DefaultCatPercentForm_Load(object sender, EventArgs e)
        {
            _showDefaultsBtn.MoreDetail = true;

            this.ShowDefaults(false);
        }

        /// <summary>
        /// While editing, the press saves first; the mode toggles in either case.
        /// </summary>
        private void _editOrSaveBtn_Click(object sender, EventArgs e)
        {
            if (_editing)
                SaveDefaultCats();

            this.SetEditingMode(!_editing);
        }

        /// <summary>
        /// When the change is refused, the box is set back, which raises this event again; on that
        /// second call the flag makes the handler only clear the flag.
        /// </summary>
        private void _viewAllChk_CheckedChanged(object sender, EventArgs e)
        {
            if (!_skipViewAllChangedEvent)
            {
                if (!ChangeViewAll(_viewAllChk.Checked))
                {
                    _skipViewAllChangedEvent = true;
                    _viewAllChk.Checked = (!_viewAllChk.Checked);
                }
            }
            else
                _skipViewAllChangedEvent = false;
        }

        private void _useDefinedAmtRdb_CheckedChanged(object sender, EventArgs e)
        {
            this.SetPercentageEditEnabled();
        }

        /// <summary>
        /// Only marks the result; the Closing handler sets the DialogResult and may still cancel
        /// the close.
        /// </summary>
        private void _applyBtn_Click(object sender, EventArgs e)
        {
            _applyBtnPressed = true;
            this.Close();
        }

        private void _cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Pending grid edits are offered for saving only while editing; a Cancel answer keeps the
        /// form open and clears both Apply's flag and the DialogResult. Otherwise the result is OK
        /// after Apply and Cancel for any other close, including the Close button and the window's
        /// close box.
        /// </summary>
        private void DefaultCatPercentForm_Closing(object sender, CancelEventArgs e)
        {
            // Save changes to defaults if in editing mode and defaults grid value was changed.
            if (_editing && _grid.Changed)
            {
                if (!PromptAndSaveDefaults())
                {
                    e.Cancel = true;
                    _applyBtnPressed = false;
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

           if (_applyBtnPressed)
                this.DialogResult = DialogResult.OK;
           else
                this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        /// <summary>
        /// Asks for the state opposite to the button's current MoreDetail value.
        /// </summary>
        private void _showDefaultsBtn_Click(object sender, EventArgs e)
        {
            this.ShowDefaults(!_showDefaultsBtn.MoreDetail);
        }

    }
}
