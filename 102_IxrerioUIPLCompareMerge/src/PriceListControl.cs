/*
 * Lets the user pick a source and a target price list, the labor efficiency price to view while
 * comparing, and whether to merge into the target or into a new named price list under a chosen
 * profile. Initialize must run first: it stores the shared MergeProgressInfo, fills the combo
 * boxes and copies the saved choices onto the controls. Selection changes go through
 * SetFieldStates, which looks up the chosen records and updates the labels and enabled states.
 * Save writes the choices back into the MergeProgressInfo, checks names, profiles, rights and
 * currency, then opens both price lists on a worker thread behind a modal ProgressForm. The
 * automatic merge button runs Save and then hands control to the parent dialog.
 */
#region Imports

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;

using Core.MP;
using Core.MP.ViewModel;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.PLCompareMerge;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.UI.PLCompareMerge.Properties;
using Ixrerio.UI.Low;
using Ixrerio.Interface;
using Ixrerio.Data.SmartListRows;
using Ixrerio.UI.Global;
using Ixrerio_Resx = Ixrerio.Data.Res;

#endregion // Using Directives

namespace Ixrerio.UI.PLCompareMerge
{

#region PriceListControl

    /// <summary>
    /// Selection state lives in _sourceRec and _targetRec while the user edits, and is copied into
    /// _mergeInfo only by Save or by the swap button.
    /// </summary>
    public class PriceListControl : Xm8UserControl, IMerge
    {
        #region Fields

        /// <summary>
        /// Shared with the parent dialog and read by every method after Initialize, so no method
        /// may be called before Initialize.
        /// </summary>
        MergeProgressInfo _mergeInfo = null;
        CompareMergeDialog _parentForm = null;
        /// <summary>
        /// Set only while Save is loading the lists, so LoadPriceLists can reach the progress form
        /// from its worker thread; it is null otherwise.
        /// </summary>
        ProgressForm _form = null;
        /// <summary>
        /// Both records are reset and looked up again by SetFieldStates; Save treats a null record
        /// as a list not yet chosen.
        /// </summary>
        PriceListRecord _sourceRec = null;
        PriceListRecord _targetRec = null;
        /// <summary>
        /// Remembers which combo opened the selection dialog, until SelectPLCompleted writes the
        /// result back into it and clears the field.
        /// </summary>
        SmartComboBox _lastSCB;

        private System.Windows.Forms.GroupBox _groupBox1;
        private System.Windows.Forms.GroupBox _groupBox2;
        private System.Windows.Forms.GroupBox _groupBox3;
        private System.Windows.Forms.Label _sourcePLLabel;
        private System.Windows.Forms.Label _sourcePLName;
        private System.Windows.Forms.Label _targetPLName;
        private System.Windows.Forms.Label _targetPLLabel;
        private System.Windows.Forms.RadioButton _labEffChoice1;
        private System.Windows.Forms.RadioButton _labEffChoice2;
        private System.Windows.Forms.RadioButton _labEffChoice3;
        private System.Windows.Forms.RadioButton _mergeTargetChoice;
        private System.Windows.Forms.RadioButton _mergeNewChoice;
        private System.Windows.Forms.Button _autoMergeButton;
        private System.Windows.Forms.Label _mergeTargetPLName;
        private System.Windows.Forms.TextBox _newMergePL;
        private SmartComboBox _sourcePL;
        private System.Windows.Forms.Label _selLabEffLbl;
        private System.Windows.Forms.Button _swapButton;
        private System.ComponentModel.IContainer components;
        private ToolTip _swapToolTip;
        private ComboBox _comboBoxProfile;
        private SmartComboBox _targetPL;
        #endregion // Fields

        #region Constructor

        public PriceListControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it works on the child controls the designer
            // has just created.
            LanguageReplacer.Replace(this);

            _swapToolTip.SetToolTip(_swapButton, Ixrerio_Resx.RS.SWAP);
        }

        #endregion // Constructor

        #region Public Methods

        public void Initialize(MergeProgressInfo mergeInfo, CompareMergeDialog parentForm, IXm8State xm8State)
        {
            // Sets up the base state first, because the Xm8State property read on the lines below
            // depends on it.
            base.Initialize(xm8State);
            _mergeInfo = mergeInfo;
            _parentForm = parentForm;
            _labEffChoice1.Text = LaborEfficienciesText.GetRSRWithFactor(Xm8State);
            if (xm8State.IsAvailable(AvailableEnum.PL_PRICE_LIST_LABOR_EFFICIENCY_PRICES__BREAK_OUT))
                _labEffChoice2.Text = LaborEfficienciesText.GetRSRWithBreakout(Xm8State);
            else
            {
                // Without the break-out right the second choice is hidden, and the third choice
                // moves up into its slot so the group shows no gap.
                _labEffChoice2.Visible = false;
                _labEffChoice3.Top = _labEffChoice2.Top;
            }
            _labEffChoice3.Text = LaborEfficienciesText.NewConstruction;

            // The combos must hold their data before SetFieldsFromInfo tries to select the saved
            // names in them.
            FillComboBoxes();
            SetFieldsFromInfo();
        }

        #endregion // Public Methods

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._groupBox1 = new System.Windows.Forms.GroupBox();
            this._swapButton = new System.Windows.Forms.Button();
            this._targetPL = new Core.UI.SmartComboBox();
            this._sourcePL = new Core.UI.SmartComboBox();
            this._targetPLName = new System.Windows.Forms.Label();
            this._targetPLLabel = new System.Windows.Forms.Label();
            this._sourcePLName = new System.Windows.Forms.Label();
            this._sourcePLLabel = new System.Windows.Forms.Label();
            this._groupBox2 = new System.Windows.Forms.GroupBox();
            this._selLabEffLbl = new System.Windows.Forms.Label();
            this._labEffChoice3 = new System.Windows.Forms.RadioButton();
            this._labEffChoice2 = new System.Windows.Forms.RadioButton();
            this._labEffChoice1 = new System.Windows.Forms.RadioButton();
            this._groupBox3 = new System.Windows.Forms.GroupBox();
            this._newMergePL = new System.Windows.Forms.TextBox();
            this._mergeNewChoice = new System.Windows.Forms.RadioButton();
            this._mergeTargetChoice = new System.Windows.Forms.RadioButton();
            this._mergeTargetPLName = new System.Windows.Forms.Label();
            this._autoMergeButton = new System.Windows.Forms.Button();
            this._swapToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._comboBoxProfile = new System.Windows.Forms.ComboBox();
            this._groupBox1.SuspendLayout();
            this._groupBox2.SuspendLayout();
            this._groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBox1
            // 
            this._groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBox1.Controls.Add(this._swapButton);
            this._groupBox1.Controls.Add(this._targetPL);
            this._groupBox1.Controls.Add(this._sourcePL);
            this._groupBox1.Controls.Add(this._targetPLName);
            this._groupBox1.Controls.Add(this._targetPLLabel);
            this._groupBox1.Controls.Add(this._sourcePLName);
            this._groupBox1.Controls.Add(this._sourcePLLabel);
            this._groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupBox1.Location = new System.Drawing.Point(8, 16);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(609, 120);
            this._groupBox1.TabIndex = 0;
            this._groupBox1.TabStop = false;
            this._groupBox1.Text = "Select Price Lists";
            // 
            // _swapButton
            // 
            this._swapButton.Image = global::Ixrerio.UI.PLCompareMerge.Properties.Resources.swap2;
            this._swapButton.Location = new System.Drawing.Point(312, 53);
            this._swapButton.Name = "_swapButton";
            this._swapButton.Size = new System.Drawing.Size(32, 17);
            this._swapButton.TabIndex = 3;
            this._swapButton.UseVisualStyleBackColor = true;
            this._swapButton.Click += new System.EventHandler(this._swapButton_Click);
            // 
            // _targetPL
            // 
            this._targetPL.ColumnWidths = null;
            this._targetPL.DisplaySpaceKey = true;
            this._targetPL.DropDownWidth = 300;
            this._targetPL.DroppedDown = false;
            this._targetPL.Location = new System.Drawing.Point(141, 70);
            this._targetPL.Name = "_targetPL";
            this._targetPL.ReadOnly = false;
            this._targetPL.SelectedIndex = -1;
            this._targetPL.SelectedItem = null;
            this._targetPL.SelectedKey = null;
            this._targetPL.SelectedText = "";
            this._targetPL.SelectedValue = null;
            this._targetPL.Size = new System.Drawing.Size(160, 21);
            this._targetPL.SpaceBetweenCols = 8;
            this._targetPL.TabIndex = 5;
            this._targetPL.SmartListClick += new Core.UI.SmartComboBox.SmartListClickEvent(this.SmartListClick);
            this._targetPL.SelectionChangeCommitted += new EventHandler(this.SelectionChangeCommitted);
            // 
            // _sourcePL
            // 
            this._sourcePL.ColumnWidths = null;
            this._sourcePL.DisplaySpaceKey = true;
            this._sourcePL.DropDownWidth = 300;
            this._sourcePL.DroppedDown = false;
            this._sourcePL.Location = new System.Drawing.Point(141, 32);
            this._sourcePL.Name = "_sourcePL";
            this._sourcePL.ReadOnly = false;
            this._sourcePL.SelectedIndex = -1;
            this._sourcePL.SelectedItem = null;
            this._sourcePL.SelectedKey = null;
            this._sourcePL.SelectedText = "";
            this._sourcePL.SelectedValue = null;
            this._sourcePL.Size = new System.Drawing.Size(160, 21);
            this._sourcePL.SpaceBetweenCols = 8;
            this._sourcePL.TabIndex = 1;
            this._sourcePL.SmartListClick += new Core.UI.SmartComboBox.SmartListClickEvent(this.SmartListClick);
            this._sourcePL.SelectionChangeCommitted += new EventHandler(this.SelectionChangeCommitted);
            // 
            // _targetPLName
            // 
            this._targetPLName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._targetPLName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._targetPLName.Location = new System.Drawing.Point(311, 73);
            this._targetPLName.Name = "_targetPLName";
            this._targetPLName.Size = new System.Drawing.Size(291, 16);
            this._targetPLName.TabIndex = 6;
            this._targetPLName.Text = "Target Price List Name Goes Here";
            this._targetPLName.UseMnemonic = false;
            // 
            // _targetPLLabel
            // 
            this._targetPLLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._targetPLLabel.Location = new System.Drawing.Point(16, 73);
            this._targetPLLabel.Name = "_targetPLLabel";
            this._targetPLLabel.Size = new System.Drawing.Size(119, 16);
            this._targetPLLabel.TabIndex = 4;
            this._targetPLLabel.Text = "Target Price List:";
            // 
            // _sourcePLName
            // 
            this._sourcePLName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._sourcePLName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._sourcePLName.Location = new System.Drawing.Point(311, 35);
            this._sourcePLName.Name = "_sourcePLName";
            this._sourcePLName.Size = new System.Drawing.Size(291, 16);
            this._sourcePLName.TabIndex = 2;
            this._sourcePLName.Text = "Source Price List Name Goes Here";
            this._sourcePLName.UseMnemonic = false;
            // 
            // _sourcePLLabel
            // 
            this._sourcePLLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._sourcePLLabel.Location = new System.Drawing.Point(16, 35);
            this._sourcePLLabel.Name = "_sourcePLLabel";
            this._sourcePLLabel.Size = new System.Drawing.Size(119, 16);
            this._sourcePLLabel.TabIndex = 0;
            this._sourcePLLabel.Text = "Source Price List:";
            // 
            // _groupBox2
            // 
            this._groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBox2.Controls.Add(this._selLabEffLbl);
            this._groupBox2.Controls.Add(this._labEffChoice3);
            this._groupBox2.Controls.Add(this._labEffChoice2);
            this._groupBox2.Controls.Add(this._labEffChoice1);
            this._groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupBox2.Location = new System.Drawing.Point(8, 142);
            this._groupBox2.Name = "_groupBox2";
            this._groupBox2.Size = new System.Drawing.Size(609, 176);
            this._groupBox2.TabIndex = 1;
            this._groupBox2.TabStop = false;
            this._groupBox2.Text = "Select Labor Efficiency";
            // 
            // _selLabEffLbl
            // 
            this._selLabEffLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._selLabEffLbl.Location = new System.Drawing.Point(16, 24);
            this._selLabEffLbl.Name = "_selLabEffLbl";
            this._selLabEffLbl.Size = new System.Drawing.Size(532, 32);
            this._selLabEffLbl.TabIndex = 0;
            this._selLabEffLbl.Text = "Select the labor efficiency price which you would like to view when comparing item" +
                "s. Note that when merging items, the prices for all labor efficiencies will be " +
                "merged.";
            // 
            // _labEffChoice3
            // 
            this._labEffChoice3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._labEffChoice3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labEffChoice3.Location = new System.Drawing.Point(40, 132);
            this._labEffChoice3.Name = "_labEffChoice3";
            this._labEffChoice3.Size = new System.Drawing.Size(557, 24);
            this._labEffChoice3.TabIndex = 3;
            this._labEffChoice3.TabStop = true;
            this._labEffChoice3.Text = "Labor Efficiency Choice 3";
            // 
            // _labEffChoice2
            // 
            this._labEffChoice2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._labEffChoice2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labEffChoice2.Location = new System.Drawing.Point(40, 100);
            this._labEffChoice2.Name = "_labEffChoice2";
            this._labEffChoice2.Size = new System.Drawing.Size(557, 24);
            this._labEffChoice2.TabIndex = 2;
            this._labEffChoice2.TabStop = true;
            this._labEffChoice2.Text = "Labor Efficiency Choice 2";
            // 
            // _labEffChoice1
            // 
            this._labEffChoice1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._labEffChoice1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labEffChoice1.Location = new System.Drawing.Point(40, 68);
            this._labEffChoice1.Name = "_labEffChoice1";
            this._labEffChoice1.Size = new System.Drawing.Size(557, 24);
            this._labEffChoice1.TabIndex = 1;
            this._labEffChoice1.TabStop = true;
            this._labEffChoice1.Text = "Labor Efficiency Choice 1";
            // 
            // _groupBox3
            // 
            this._groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBox3.Controls.Add(this._comboBoxProfile);
            this._groupBox3.Controls.Add(this._newMergePL);
            this._groupBox3.Controls.Add(this._mergeNewChoice);
            this._groupBox3.Controls.Add(this._mergeTargetChoice);
            this._groupBox3.Controls.Add(this._mergeTargetPLName);
            this._groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupBox3.Location = new System.Drawing.Point(8, 324);
            this._groupBox3.Name = "_groupBox3";
            this._groupBox3.Size = new System.Drawing.Size(609, 100);
            this._groupBox3.TabIndex = 2;
            this._groupBox3.TabStop = false;
            this._groupBox3.Text = "Merge Into";
            // 
            // _newMergePL
            // 
            this._newMergePL.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._newMergePL.Location = new System.Drawing.Point(184, 60);
            this._newMergePL.MaxLength = 20;
            this._newMergePL.Name = "_newMergePL";
            this._newMergePL.Size = new System.Drawing.Size(170, 20);
            this._newMergePL.TabIndex = 3;
            this._newMergePL.WordWrap = false;
            this._newMergePL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._newMergePL_KeyPress);
            // 
            // _mergeNewChoice
            // 
            this._mergeNewChoice.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._mergeNewChoice.Location = new System.Drawing.Point(40, 60);
            this._mergeNewChoice.Name = "_mergeNewChoice";
            this._mergeNewChoice.Size = new System.Drawing.Size(140, 24);
            this._mergeNewChoice.TabIndex = 2;
            this._mergeNewChoice.TabStop = true;
            this._mergeNewChoice.Text = "New Price List:";
            this._mergeNewChoice.CheckedChanged += new System.EventHandler(this._mergeNewChoice_CheckedChanged);
            // 
            // _mergeTargetChoice
            // 
            this._mergeTargetChoice.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._mergeTargetChoice.Location = new System.Drawing.Point(40, 28);
            this._mergeTargetChoice.Name = "_mergeTargetChoice";
            this._mergeTargetChoice.Size = new System.Drawing.Size(140, 24);
            this._mergeTargetChoice.TabIndex = 0;
            this._mergeTargetChoice.TabStop = true;
            this._mergeTargetChoice.Text = "Target Price List:";
            this._mergeTargetChoice.CheckedChanged += new System.EventHandler(this._mergeTargetChoice_CheckedChanged);
            // 
            // _mergeTargetPLName
            // 
            this._mergeTargetPLName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._mergeTargetPLName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._mergeTargetPLName.Location = new System.Drawing.Point(184, 32);
            this._mergeTargetPLName.Name = "_mergeTargetPLName";
            this._mergeTargetPLName.Size = new System.Drawing.Size(257, 16);
            this._mergeTargetPLName.TabIndex = 1;
            this._mergeTargetPLName.Text = "Target Price List Name Goes Here";
            this._mergeTargetPLName.UseMnemonic = false;
            // 
            // _autoMergeButton
            // 
            this._autoMergeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._autoMergeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._autoMergeButton.Location = new System.Drawing.Point(501, 430);
            this._autoMergeButton.Name = "_autoMergeButton";
            this._autoMergeButton.Size = new System.Drawing.Size(116, 23);
            this._autoMergeButton.TabIndex = 3;
            this._autoMergeButton.Text = "&Automatic Merge";
            this._autoMergeButton.Click += new System.EventHandler(this._autoMergeButton_Click);
            // 
            // _comboBoxProfile
            // 
            this._comboBoxProfile.FormattingEnabled = true;
            this._comboBoxProfile.Location = new System.Drawing.Point(360, 59);
            this._comboBoxProfile.Name = "_comboBoxProfile";
            this._comboBoxProfile.Size = new System.Drawing.Size(114, 21);
            this._comboBoxProfile.TabIndex = 4;
            // 
            // PriceListControl
            // 
            this.AutoScroll = true;
            this.Controls.Add(this._autoMergeButton);
            this.Controls.Add(this._groupBox3);
            this.Controls.Add(this._groupBox2);
            this.Controls.Add(this._groupBox1);
            this.Name = "PriceListControl";
            this.Size = new System.Drawing.Size(625, 460);
            this._groupBox1.ResumeLayout(false);
            this._groupBox2.ResumeLayout(false);
            this._groupBox3.ResumeLayout(false);
            this._groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #region Properties
        List<string> PriceListProfileFilter
        {
            // Read again on every access, so the combo contents and the selection dialog both use
            // the same current profile filter.
            get { return _mergeInfo.Xm8State.GetPriceListProfiles(false); }
        }
        #endregion
        #region SetFieldStates

        private void SetFieldStates()
        {
            String sourcePlName = (String)_sourcePL.SelectedItem;
            // Cleared before the lookup, so a failed Get or an empty selection leaves the record
            // null rather than stale.
            _sourceRec = null;
            if (!String.IsNullOrEmpty(sourcePlName) && _mergeInfo.PLTbl.Get(sourcePlName, out _sourceRec))
            {
                _sourcePLName.Text = _sourceRec.Description;
            }
            else
            {
                _sourcePLName.Text = "";
            }
            String targetDesc = "";

            String targetPlName = (String)_targetPL.SelectedItem;
            _targetRec = null;
            if (targetPlName != null && _mergeInfo.PLTbl.Get(targetPlName, out _targetRec))
            {
                targetDesc = _targetRec.Description;
                _targetPLName.Text = targetDesc;
            }
            else
            {
                _targetPLName.Text = "";
            }
            // The merge destination label mirrors the target description only while merging into
            // the existing target is chosen.
            if (_mergeTargetChoice.Checked)
            {
                _mergeTargetPLName.Text = targetDesc;
            }
            else
            {
                _mergeTargetPLName.Text = "";
            }
            // The new name box and the profile combo are enabled only when merging into a new
            // price list.
            _newMergePL.Enabled = _mergeNewChoice.Checked;
            _comboBoxProfile.Enabled = _mergeNewChoice.Checked;
        }
        #endregion // SetFieldStates

        private void FillComboBoxes()
        {
            List<PriceListSelectionItem> plItems = _mergeInfo.PLTbl.GetSelectionItems(PriceListProfileFilter,
                null, PLSelectionRestriction.None);
            if (plItems != null)
            {
                // An n by 2 table of name and profile code; one array is shared by both combos, so
                // both offer the same lists.
                String[,] plKeycodeKeypath = new String[plItems.Count, 2];
                for (Int32 i = 0; i < plItems.Count; i++)
                {
                    PriceListSelectionItem plItem = plItems[i];
                    plKeycodeKeypath[i, 0] = plItem.Name;
                    plKeycodeKeypath[i, 1] = plItem.ProfileCode;
                }
                _sourcePL.Data = plKeycodeKeypath;
                _targetPL.Data = plKeycodeKeypath;
            }
            // Runs even when no price list items are returned, so the profile combo is always
            // rebuilt.
            FillProfileCombo();
        }

        private void FillProfileCombo()
        {
            _comboBoxProfile.BeginUpdate();
            _comboBoxProfile.Items.Clear();

            // Only profiles that carry the create-or-modify right are offered, since the new
            // merged list is created under the chosen profile.
            List<string> profileCodes = Xm8State.GetProfilesWithAvailable(AvailableEnum.PL_PRICE_LIST_CREATE__MODIFY_ANY);

            bool noProfileFound = false;
            List<string> newProfiles = new List<string>();

            foreach (string code in profileCodes)
            {
                if (PriceListSelectionItem.IsNoProfile(code))
                {
                    noProfileFound = true;
                    continue;
                }

                string profileName = Xm8State.CoreTables.ProfileMethods.GetProfileName(code);
                newProfiles.Add(Language.GetTranslatedProfileName(profileName));
            }

            // Only the named profiles are sorted. For example, one no-profile code plus two named
            // profiles gives the no-specific entry first, followed by the two names in
            // alphabetical order.
            newProfiles.Sort();

            if (noProfileFound)
            {
                _comboBoxProfile.Items.Add(Ixrerio_Resx.RS.NO_SPECIFIC_PROFILE);
            }

            foreach (string profileName in newProfiles)
            {
                _comboBoxProfile.Items.Add(profileName);
            }

            _comboBoxProfile.EndUpdate();

            // Selects the first entry, so the no-specific entry becomes the default whenever it is
            // present.
            if (_comboBoxProfile.Items.Count > 0)
                _comboBoxProfile.SelectedIndex = 0;
        }

        private string GetProfileCode()
        {
            // Maps the displayed, translated text back to a profile name. The no-specific label
            // maps to an empty code, and any other name is resolved to its code.
            string profileName = Language.ProfileNameFromDisplay(_comboBoxProfile.Text);

            if (profileName == Ixrerio_Resx.RS.NO_SPECIFIC_PROFILE)
                return "";

            return Xm8State.CoreTables.ProfileMethods.GetProfileCode(profileName);
        }


        private void SetFieldsFromInfo()
        {
            // Empty saved names leave the combo selection as it is; the swap button relies on this
            // after it clears both combos.
            if (_mergeInfo.SourcePLName.Length > 0)
            {
                _sourcePL.SelectedItem = _mergeInfo.SourcePLName;
            }
            if (_mergeInfo.TargetPLName.Length > 0)
            {
                _targetPL.SelectedItem = _mergeInfo.TargetPLName;
            }
            _mergeTargetChoice.Checked = _mergeInfo.DestSameAsTarget;
            _mergeNewChoice.Checked = !_mergeInfo.DestSameAsTarget;
            _newMergePL.Text = _mergeInfo.DestPLName;
            if (PriceListSelectionItem.IsNoProfile(_mergeInfo.DestPLProfileCode))
                _comboBoxProfile.Text = Ixrerio_Resx.RS.NO_SPECIFIC_PROFILE;
            else
                _comboBoxProfile.Text = Language.GetTranslatedProfileName(
                    Xm8State.CoreTables.ProfileMethods.GetProfileName(_mergeInfo.DestPLProfileCode));

            // A LaborEfficiencies value outside these three cases leaves the radio buttons
            // unchanged.
            switch (_mergeInfo.LaborEfficiencies)
            {
                case LaborEfficienciesType.RSRWithFactor:
                    _labEffChoice1.Checked = true;
                    break;
                case LaborEfficienciesType.RSRWithBreakout:
                    _labEffChoice2.Checked = true;
                    break;
                case LaborEfficienciesType.NewConstruction:
                    _labEffChoice3.Checked = true;
                    break;
            }

            // Refreshes the records, labels and enabled states to match the selections made above.
            SetFieldStates();
        }

        /// <summary>
        /// Runs on the ProgressForm worker thread, so every call on the form is marshalled through
        /// Invoke. Two steps are declared: the source list is opened first, then the target.
        /// </summary>
        private void LoadPriceLists()
        {
            _form.Invoke(new ChangeStepCallBack(_form.ChangeStep), new Object[] { Ixrerio_Resx.RS.PL_COMP_MERGE_LOADING, 2 });
            String error;
            if (!_mergeInfo.OpenSourcePL(out error))
            {
                MessageBoxOld.WarningNoParent(Ixrerio_Resx.RS.PL_COMP_MERGE_CANT_OPEN_SRC_PL(error));
                // Marks the task as failed before closing, because Save reads TaskFailed after the
                // modal dialog returns.
                _form.Invoke(new System.Windows.Forms.MethodInvoker(_form.SetTaskFailed));
                _form.Invoke(new System.Windows.Forms.MethodInvoker(_form.Close));
                return;
            }
            _form.Invoke(new System.Windows.Forms.MethodInvoker(_form.PerformStep));
            if (!_mergeInfo.OpenTargetPL(out error))
            {
                MessageBoxOld.WarningNoParent(Ixrerio_Resx.RS.PL_COMP_MERGE_CANT_OPEN_TGT_PL(error));
                _form.Invoke(new System.Windows.Forms.MethodInvoker(_form.SetTaskFailed));
                _form.Invoke(new System.Windows.Forms.MethodInvoker(_form.Close));
                return;
            }
            _form.Invoke(new System.Windows.Forms.MethodInvoker(_form.Close));
        }

        #region Profile rights
        /// <summary>
        /// A right holds only if the profile code appears among the profiles that have that
        /// available flag. The reason text is built by putting the translated profile name into the
        /// {0} placeholder, and a warning is shown only when showError is set.
        /// </summary>
        bool HasRights(AvailableEnum available, string profileCode, bool showError,
                               string translatedResString, out string reason)
        {
            bool rights = Xm8State.GetProfilesWithAvailable(available).Contains(profileCode);
            if (!rights)
            {
                string profileName = Xm8State.CoreTables.ProfileMethods.GetProfileName(profileCode);
                profileName = Language.GetTranslatedProfileName(profileName);
                reason = String.Format(translatedResString, profileName);
                if (showError) MessageBoxOld.Warning(this, reason);
                return false;
            }

            reason = String.Empty;
            return true;
        }

        bool HasCreateRights(string profileCode, out string reason, bool showError)
        {
            // The resource string receives the literal "{0}", which keeps a placeholder that
            // HasRights fills in later with the profile name.
            return HasRights(AvailableEnum.PL_PRICE_LIST_CREATE__MODIFY_ANY, profileCode, showError, 
                Ixrerio.Data.Res.RS.PL_UI_EXT_NO_CREATE_PRIV("{0}"), out reason);
        }

        bool HasViewRights(string profileCode, out string reason, bool showError)
        {
            // Edit rights imply view rights. This first check is silent, so a warning can come
            // only from the view check that follows.
            if (HasEditRights(profileCode, out reason, false))
                return true;
            
            return HasRights(AvailableEnum.PL_PRICE_LIST_REPORT__VIEW, profileCode, showError,
                Ixrerio.Data.Res.RS.PL_UI_EXT_NO_VIEW_PRIV("{0}"), out reason);
        }

        bool HasEditRights(string profileCode, out string reason, bool showError)
        {
            return HasRights(AvailableEnum.PL_PRICE_LIST_EDIT_ALL_FIELDS, profileCode, showError, 
                Ixrerio.Data.Res.RS.PL_UI_EXT_NO_MODIFY_PRIV("{0}"), out reason);
        }

        bool HasCompareMergeRights(string profileCode, out string reason, bool showError)
        {
            return HasRights(AvailableEnum.PL_PRIVILEGE_COMPARE_AND_MERGE, profileCode, showError, 
                Ixrerio.Data.Res.RS.PL_UI_EXT_NO_COMPARE_PRIV("{0}"), out reason);
        }

        /// <summary>
        /// Merging into an existing list needs view rights on the source profile and
        /// compare-and-merge rights on the target profile. The first failing check shows its own
        /// warning.
        /// </summary>
        bool CanMergeIntoExisting(string sourceProfileCode, string targetProfileCode)
        {
            string reason;

            if (!HasViewRights(sourceProfileCode, out reason, true))
                return false;

            return HasCompareMergeRights(targetProfileCode, out reason, true);
        }

        /// <summary>
        /// Merging into a new list needs view rights on both the source and target profiles, and
        /// create rights on the profile of the new list.
        /// </summary>
        bool CanMergeIntoNew(string sourceProfileCode, string targetProfileCode, string newProfileCode)
        {
            string reason;
            if (!HasViewRights(sourceProfileCode, out reason, true))
                return false;

            if (!HasViewRights(targetProfileCode, out reason, true))
                return false;

            return HasCreateRights(newProfileCode, out reason, true);
        }
        #endregion // Profile rights

        public Boolean Save()
        {
            // Returns false without a message when either list has not been resolved to a record.
            if (_sourceRec == null)
                return false;

            if (_targetRec == null)
                return false;

            // The choices are written into _mergeInfo before validation, so it holds the latest
            // selections even when Save returns false. Profile codes are trimmed here, before they
            // are compared below.
            _mergeInfo.SetSourcePL((string)_sourcePL.SelectedItem, _sourceRec.ProfileCode.Trim());
            _mergeInfo.SetTargetPL((string)_targetPL.SelectedItem, _targetRec.ProfileCode.Trim());
            _mergeInfo.DestSameAsTarget = _mergeTargetChoice.Checked;
            _mergeInfo.DestPLName = _newMergePL.Text;
            _mergeInfo.DestPLProfileCode = GetProfileCode();
            // If no labor efficiency radio button is checked, the previous value in _mergeInfo is
            // kept.
            if (_labEffChoice1.Checked)
                _mergeInfo.LaborEfficiencies = LaborEfficienciesType.RSRWithFactor;
            else if (_labEffChoice2.Checked)
                _mergeInfo.LaborEfficiencies = LaborEfficienciesType.RSRWithBreakout;
            else if (_labEffChoice3.Checked)
                _mergeInfo.LaborEfficiencies = LaborEfficienciesType.NewConstruction;
            // The name format is checked only for a new destination. Each check that follows shows
            // a warning, moves focus to the control concerned and stops at the first failure.
            if (_mergeNewChoice.Checked && !Ixrerio.Data.ValidData.IsValidPLName(_mergeInfo.DestPLName))
            {
                MessageBoxOld.Warning(this, Ixrerio_Resx.RS.INVALID_PL_NAME);
                _newMergePL.Focus();
                return false;
            }
            if (_mergeInfo.SourcePLName == _mergeInfo.TargetPLName)
            {
                MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_SRC_TGT_SAME);
                _targetPL.Focus();
                return false;
            }
            if (String.IsNullOrEmpty(_mergeInfo.SourcePLName))
            {
                MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_FILL_IN_SRC);
                _sourcePL.Focus();
                return false;
            }
            if (String.IsNullOrEmpty(_mergeInfo.TargetPLName))
            {
                MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_FILL_IN_TGT);
                _targetPL.Focus();
                return false;
            }
            // A source or target list that has a profile must share that profile with the new
            // list, while lists without a profile may go anywhere. For example, source profile A,
            // a target with no profile and a new profile B fails the source check.
            if (_mergeNewChoice.Checked)
            {
                if(!PriceListSelectionItem.IsNoProfile(_mergeInfo.SourcePLProfileCode) &&
                    _mergeInfo.SourcePLProfileCode != _mergeInfo.DestPLProfileCode)
                {
                    MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_SOURCE_DESTINATION_PROFILE_MISMATCH);
                    _targetPL.Focus();
                    return false;
                }

                if (!PriceListSelectionItem.IsNoProfile(_mergeInfo.TargetPLProfileCode) &&
                    _mergeInfo.TargetPLProfileCode != _mergeInfo.DestPLProfileCode)
                {
                    MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_TARGET_DESTINATION_PROFILE_MISMATCH);
                    _targetPL.Focus();
                    return false;
                }

                if (!CanMergeIntoNew(_mergeInfo.SourcePLProfileCode, _mergeInfo.TargetPLProfileCode, _mergeInfo.DestPLProfileCode))
                {
                    _newMergePL.Focus();
                    return false;
                }

                if (_newMergePL.Text.Length == 0)
                {
                    MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_NAME_PL);
                    _newMergePL.Focus();
                    return false;
                }

                // Refuses a new name that already exists, so the merge never writes over another
                // price list.
                if (_mergeInfo.PLTbl.Exists(null, _newMergePL.Text))
                {
                    MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_CHOOSE_OTHER_NAME(_newMergePL.Text));
                    _newMergePL.Focus();
                    return false;
                }
            }
            else
            {
                // When merging into the existing target, a source with a profile must have the
                // same profile as the target.
                if (!PriceListSelectionItem.IsNoProfile(_mergeInfo.SourcePLProfileCode) &&
                    _mergeInfo.SourcePLProfileCode != _mergeInfo.TargetPLProfileCode)
                {
                    MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_SOURCE_DESTINATION_PROFILE_MISMATCH);
                    _targetPL.Focus();
                    return false;
                }

                if (!CanMergeIntoExisting(_mergeInfo.SourcePLProfileCode, _mergeInfo.TargetPLProfileCode))
                {
                    _targetPL.Focus();
                    return false;
                }
            }
            // Currency compatibility is checked last among the input checks, because it needs both
            // names already confirmed as present.
            if (!ClipBoardUtils.IsCurrencyValidForPaste(this, Xm8State.CurrencyInfo.Currencies, Xm8State.Xm8Tables.PriceList.GetCurrency(_mergeInfo.SourcePLName),
                                                        Xm8State.Xm8Tables.PriceList.GetCurrency(_mergeInfo.TargetPLName)))
            {
                _targetPL.Focus();
                return false;
            }
            // Stored in the field so that LoadPriceLists can reach it. ShowDialog blocks until the
            // worker closes the form, and TaskFailed is read before the form is disposed.
            _form = new ProgressForm();
            _form.Reset(Ixrerio_Resx.RS.PL_COMP_MERGE_LOADING_PLS, new ThreadStart(LoadPriceLists));
            _form.ShowDialog(this);
            Boolean taskFailed = _form.TaskFailed;
            _form.Dispose();
            _form = null;
            if (taskFailed)
                return false;
            // Checked only after loading, because Target is available only once the lists are
            // open. A target flagged FendanexPricing or ProtectModify can still be merged into a
            // new list, but not into itself.
            if (_mergeInfo.Target.PLDoc.PLInfo.FendanexPricing || _mergeInfo.Target.PLDoc.PLInfo.ProtectModify)
                if (_mergeInfo.DestSameAsTarget) 
                {
                    MessageBoxOld.Warning(this, Ixrerio_Resx.RS.PL_COMP_MERGE_PL_RO);
                    _newMergePL.Focus();
                    return false;
                }

            return true;
        }

        #region Event Handlers

        private void _mergeTargetChoice_CheckedChanged(Object sender, EventArgs e)
        {
            SetFieldStates();
        }

        private void _mergeNewChoice_CheckedChanged(Object sender, EventArgs e)
        {
            SetFieldStates();
        }

        private void SmartListClick(object sender)
        {
            // Stores the sender so that SelectPLCompleted, which receives only the view model,
            // knows which combo to update.
            _lastSCB = sender as SmartComboBox;
            string currentValue = _lastSCB.SelectedItem as string;
            List<string> selectedNames = new List<string> { currentValue };
            var viewModel = new SelectPLViewModel(Xm8State, SelectPLFlags.ProfileVisible, selectedNames, PriceListProfileFilter, PLSelectionRestriction.None, null, false);

            var view = new SelectPLView();
            view.SetOwner(this);
            view.Initialize(viewModel);
            // Subscribed before the modal ShowDialog, so the handler is in place when the dialog
            // closes.
            viewModel.DialogClosing += SelectPLCompleted;
            view.ShowDialog();
        }

        private void SelectPLCompleted([NotNull] DialogSmartListViewModelBase<PriceListRow> viewModel)
        {
            // Only the first selected row is used. A cancelled dialog or an empty selection leaves
            // the combo unchanged.
            if (viewModel.DialogResult && viewModel.SelectedRows.Count > 0)
            {
                _lastSCB.SelectedItem = (viewModel.SelectedRows[0] as PriceListRow).Name;
                SetFieldStates();
            }

            _lastSCB = null;

            // Unsubscribes, so a later dialog created by another click cannot trigger this handler
            // through the old view model.
            viewModel.DialogClosing -= SelectPLCompleted;
        }

        private void SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetFieldStates();
        }

        private void _autoMergeButton_Click(Object sender, EventArgs e)
        {
            using (new WaitIndicator())
            {
                // The parent merges only after Save has validated the choices and loaded both
                // lists. The wait indicator covers both steps.
                if (Save())
                    _parentForm.AutoMerge();
            }
        }

        private void _newMergePL_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks characters that are invalid in a price list name as they are typed. Save
            // still checks the whole name, and the box also forces upper case and a maximum of 20
            // characters.
            if (!ValidData.IsValidCharForPLName(e.KeyChar))
                e.Handled = true;
        }

        #endregion // Event Handlers

        #region Button hit events

        private void _swapButton_Click(object sender, EventArgs e)
        {
            // Swaps the cached records together with the names and profile codes held in
            // _mergeInfo.
            PriceListRecord TempRec = _sourceRec;
            _sourceRec = _targetRec;
            _targetRec = TempRec;
            _mergeInfo.SetSourcePL((string)_targetPL.SelectedItem, _mergeInfo.TargetPLProfileCode);
            _mergeInfo.SetTargetPL((string)_sourcePL.SelectedItem, _mergeInfo.SourcePLProfileCode);
            // Both combos are cleared first, because SetFieldsFromInfo skips empty names; an empty
            // side therefore stays cleared instead of keeping its old value. SetFieldsFromInfo
            // then reselects the swapped names and refreshes the records and labels.
            _targetPL.SelectedIndex = -1;
            _sourcePL.SelectedIndex = -1;
            SetFieldsFromInfo();
        }
        #endregion // Button hit events
    } 
    #endregion // PriceListControl

}
