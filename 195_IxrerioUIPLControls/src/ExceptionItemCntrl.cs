/*
 * A single editable row for one exception item: a category combo, a selector-type combo and a
 * selector-list text box, all bound to one ExceptionItemDoc held in a shared ExceptionItemsDoc.
 * Initialize must run before anything else, because it stores the sibling collection and the item
 * that the list-filling and field-filling steps read. Edits flow back into the item through the
 * control's event handlers, and each edit raises ExceptionItemChangedEvent so the owning list can
 * react. The category list is rebuilt on every drop-down so that a category already used by
 * another row in the same collection cannot be picked again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using Ixrerio.Data;

using Core.Sys;
using RS = Ixrerio.Data.Res.RS;
using Core.UI;

namespace Ixrerio.UI.PLControls
{
	public class ExceptionItemCntrl : Xm8UserControl
    {
        public delegate void ViewExceptionItemChangedHandler(ExceptionItemDoc tdDoc, string exceptionName);
        public delegate void ExceptionItemChangedHandler(ExceptionItemCntrl covCtrl);

        public event EventHandler RemoveLinkClickedEvent;
        public event ExceptionItemChangedHandler ExceptionItemChangedEvent;

        private IXm8State _xm8State;
        private ExceptionItemDoc _exItemDoc;
        private ExceptionItemsDoc _exItemsDoc;
        private CategoryList _categoryList;

        private bool _disableChangedEvent;
        private bool _readOnly;

        private TextBox _tbSelectorList;
        private SmartComboBox _cbType;
        private SmartComboBox _cbCategory;
        private LinkLabel _llblRemove;

		#region Windows Form Designer generated code

		public ExceptionItemCntrl()
		{
			InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }

        private void InitializeComponent()
        {
            this._tbSelectorList = new System.Windows.Forms.TextBox();
            this._cbType = new Core.UI.SmartComboBox();
            this._cbCategory = new Core.UI.SmartComboBox();
            this._llblRemove = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // _tbSelectorList
            // 
            this._tbSelectorList.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._tbSelectorList.Location = new System.Drawing.Point(183, 3);
            this._tbSelectorList.MaxLength = 2000;
            this._tbSelectorList.Name = "_tbSelectorList";
            this._tbSelectorList.Size = new System.Drawing.Size(435, 20);
            this._tbSelectorList.TabIndex = 2;
            this._tbSelectorList.TextChanged += new System.EventHandler(this._tbSelectorList_TextChanged);
            this._tbSelectorList.Leave += new System.EventHandler(this._tbSelectorList_Leave);
            // 
            // _cbType
            // 
            this._cbType.ColumnWidths = new int[] { 200 };
            this._cbType.DropDownWidth = 200;
            this._cbType.DroppedDown = false;
            this._cbType.Location = new System.Drawing.Point(77, 3);
            this._cbType.Name = "_cbType";
            this._cbType.ReadOnly = false;
            this._cbType.SelectedIndex = -1;
            this._cbType.SelectedItem = null;
            this._cbType.SelectedKey = null;
            this._cbType.SelectedText = "";
            this._cbType.SelectedValue = null;
            this._cbType.Size = new System.Drawing.Size(100, 21);
            this._cbType.TabIndex = 1;
            this._cbType.SelectionChangeCommitted += new System.EventHandler(this._cbType_SelectionChangeCommitted);
            // 
            // _cbCategory
            // 
            this._cbCategory.ColumnWidths = new int[] { 50, 300 };
            this._cbCategory.DropDownWidth = 375;
            this._cbCategory.DroppedDown = false;
            this._cbCategory.Location = new System.Drawing.Point(4, 3);
            this._cbCategory.Name = "_cbCategory";
            this._cbCategory.ReadOnly = false;
            this._cbCategory.SelectedIndex = -1;
            this._cbCategory.SelectedItem = null;
            this._cbCategory.SelectedKey = null;
            this._cbCategory.SelectedText = "";
            this._cbCategory.SelectedValue = null;
            this._cbCategory.Size = new System.Drawing.Size(67, 21);
            this._cbCategory.TabIndex = 0;
            this._cbCategory.SelectedValueChanged += new System.EventHandler(this._cbCategory_SelectedValueChanged);
            this._cbCategory.DropDown += new System.EventHandler(this._cbCategory_DropDown);
            // 
            // _llblRemove
            // 
            this._llblRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._llblRemove.Location = new System.Drawing.Point(632, 6);
            this._llblRemove.Name = "_llblRemove";
            this._llblRemove.Size = new System.Drawing.Size(63, 14);
            this._llblRemove.TabIndex = 3;
            this._llblRemove.TabStop = true;
            this._llblRemove.Text = "Remove";
            this._llblRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._llblRemove_LinkClicked);
            // 
            // ExceptionItemCntrl
            // 
            this.Controls.Add(this._llblRemove);
            this.Controls.Add(this._tbSelectorList);
            this.Controls.Add(this._cbType);
            this.Controls.Add(this._cbCategory);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Name = "ExceptionItemCntrl";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.Size = new System.Drawing.Size(700, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Stores the state first, because SetLists reads _exItemsDoc and _exItemDoc to build the
        /// category list, and FillFields selects rows by their index in those lists, so SetLists
        /// has to run before Init.
        /// </summary>
        public void Initialize(
                IXm8State xm8State,
                CategoryList categoryList,
                ExceptionItemsDoc exItemsDoc,
                ExceptionItemDoc exItemDoc,
                bool readOnly)
        {
            _xm8State = xm8State;
            _categoryList = categoryList;
            _readOnly = readOnly;
            base.Initialize(_xm8State);

            _exItemDoc = exItemDoc;
            _exItemsDoc = exItemsDoc;

            _disableChangedEvent = true;
            SetLists();
            Init();
            _disableChangedEvent = false;
            _cbCategory.Enabled = !readOnly;
        }

        /// <summary>
        /// The remove link follows read-only alone. The type combo is enabled only when a category
        /// is selected and the category combo is enabled. The text box is also disabled at type
        /// index 0, which SelectCBType maps to All, where no list is needed.
        /// </summary>
        private void SetStates()
        {
            var enabled = !_readOnly;
            _llblRemove.Visible = enabled;
            if (_cbCategory.SelectedIndex == -1 || !_cbCategory.Enabled)
                enabled = false;

            _cbType.Enabled = enabled;
            _tbSelectorList.Enabled = enabled && _cbType.SelectedIndex != 0;
        }

        public ExceptionItemDoc ExceptionItem
        {
            get { return _exItemDoc; }
        }

        /// <summary>
        /// The type entries come from a comma-separated resource string, so their order sets the
        /// indexes that SelectCBType and SaveCBType rely on.
        /// </summary>
        private void SetLists()
        {
            _cbType.SuspendLayout();
            _cbType.Clear();
            var types = RS.ST_ITMS_TO_TAX.Split(',');
            foreach (var type in types)
            {
                _cbType.AddDataRow(new string[] { type });
            }
            _cbType.ResumeLayout();
            ClearCategoryComboBoxFillList();
        }

        public void SetReadOnly(bool readOnly)
        {
            _readOnly = readOnly;
            _cbCategory.Enabled = !readOnly;
            SetStates();
        }

        private void Init()
        {
            FillFields();
            SetStates();
        }

        public void ClearCategoryComboBoxFillList()
        {
            _cbCategory.SuspendLayout();
            _cbCategory.Clear();
            CategoryComboBoxFillList();
            _cbCategory.ResumeLayout();
        }

        /// <summary>
        /// Offers only the categories that no other item in the collection uses, while keeping this
        /// item's own category, and then restores the earlier selection. For example, with siblings
        /// in A and B and this item in A, only B is excluded, so A stays selectable for this row.
        /// </summary>
        public void CategoryComboBoxFillList()
        {
            var selected = _cbCategory.SelectedItem;
            _cbCategory.Clear();

            var list = new Dictionary<string, string>();
            foreach (ExceptionItemDoc exItemDoc in _exItemsDoc)
            {
                if (exItemDoc.Category != _exItemDoc.Category)
                    list[exItemDoc.Category] = null;
            }

            string code;
            foreach (var info in _categoryList)
            {
                code = info.Code;
                if (!list.ContainsKey(code))
                    _cbCategory.AddDataRow(new string[] { info.DisplayCode, info.DisplayDesc });
            }
            _cbCategory.SelectedItem = selected;
        }

        private void FillFields()
        {
            _cbCategory.SelectedIndex = _cbCategory.GetRowIndex(Xm8State.Translator.CatCodeToDisplay(_exItemDoc.Category));

            SelectCBType(_exItemDoc.SelectorsToTax);
            _tbSelectorList.Text = _exItemDoc.SelectorsList;
        }

        /// <summary>
        /// Any other enum value leaves the current selection unchanged.
        /// </summary>
        private void SelectCBType(ExceptionItemDoc.SelectorsToTaxType selectorsToTaxType)
        {
            switch (selectorsToTaxType)
            {
                case ExceptionItemDoc.SelectorsToTaxType.All:
                    _cbType.SelectedIndex = 0;
                    break;
                case ExceptionItemDoc.SelectorsToTaxType.InList:
                    _cbType.SelectedIndex = 1;
                    break;
                case ExceptionItemDoc.SelectorsToTaxType.NotInList:
                    _cbType.SelectedIndex = 2;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Casts the combo index straight to the enum, so this round trip with SelectCBType holds
        /// only while the enum's numeric values match the order of the entries.
        /// </summary>
        private void SaveCBType()
        {
            _exItemDoc.SelectorsToTax = (ExceptionItemDoc.SelectorsToTaxType)_cbType.SelectedIndex;
        }

        /// <summary>
        /// Writes nothing unless a category is selected. It returns whether the write happened.
        /// </summary>
        public bool SaveInformation()
        {
            if (IsComplete())
            {
                SaveCategory();
                SaveCBType();
                _exItemDoc.SelectorsList = _tbSelectorList.Text.ToUpper();

                return true;
            }
            return false;
        }

        private void SaveCategory()
        {
            _exItemDoc.Category = GetCategoryCodeFromField();
        }

        public bool IsComplete()
        {
            if (!IsValid())
                return false;

            return true;
        }

        public bool IsValid()
        {
            if (_cbCategory.SelectedIndex >= 0)
                return true;

            return false;
        }

        public bool AllowClose()
        {
            return IsValid();
        }

        /// <summary>
        /// Sets the changed-event flag around the resets, then recomputes the enabled states, which
        /// leaves the type combo and text box disabled because there is no category.
        /// </summary>
        public void ClearFields()
        {
            _disableChangedEvent = true;
            _tbSelectorList.Text = "";
            _cbCategory.SelectedIndex = -1;
            _cbType.SelectedIndex = -1;
            _disableChangedEvent = false;
            SetStates();
        }

        /// <summary>
        /// Gives an empty string when nothing is selected. The owning list treats an empty category
        /// as an empty row. Otherwise it translates the display code in the row's first column back
        /// to a category code.
        /// </summary>
        public string GetCategoryCodeFromField()
        {
            var index = _cbCategory.SelectedIndex;
            if (index < 0)
                return "";
            string[] row;
            _cbCategory.GetDataRow(index, out row);
            return Xm8State.Translator.CatCodeFromDisplay(row[0]);
        }

        /// <summary>
        /// Rebinds the row to another item without rebuilding the combo lists.
        /// </summary>
        public void RefreshControl(ExceptionItemDoc exItemDoc)
        {
            _exItemDoc = exItemDoc;
            FillFields();
            SetStates();
        }

        public bool RemoveLinkVisible
        {
            get { return _llblRemove.Visible; }
            set { _llblRemove.Visible = value; }
        }

        public bool RemoveLinkEnabled
        {
            get { return _llblRemove.Enabled; }
            set { _llblRemove.Enabled = value; }
        }

        public bool DisableChangedEvent
        {
            get { return _disableChangedEvent; }
            set { _disableChangedEvent = value; }
        }

        #endregion

        #region Ixrerio Form Events

        private void OnChanged()
        {
            var handler = ExceptionItemChangedEvent;
            if (handler != null)
                handler(this);
        }

        private void _cbType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetStates();
            SaveCBType();
            OnChanged();
        }

        /// <summary>
        /// Saves the upper-cased text only when focus leaves the box. TextChanged merely raises the
        /// change event.
        /// </summary>
        private void _tbSelectorList_Leave(object sender, EventArgs e)
        {
            SetStates();
            _exItemDoc.SelectorsList = _tbSelectorList.Text.ToUpper();
        }

        /// <summary>
        /// The owner's remove handler runs first, so the change notification follows the removal.
        /// </summary>
        private void _llblRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var handler = RemoveLinkClickedEvent;
            if (handler != null)
                handler(this, new EventArgs());
            OnChanged();
        }

        private void _tbSelectorList_TextChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void _cbCategory_SelectedValueChanged(object sender, EventArgs e)
        {
            SetStates();
            SaveCategory();
            OnChanged();
        }

        /// <summary>
        /// Rebuilds on each open so the list reflects categories picked in sibling rows since it
        /// was last shown.
        /// </summary>
        private void _cbCategory_DropDown(object sender, EventArgs e)
        {
            CategoryComboBoxFillList();
        }

        #endregion
    }
}
