/*
 * A WinForms control shows option rows in a two-column DevExpress grid, with the name on the left
 * and an editable value on the right. The editor for each value cell is picked per row: a text
 * box, a drop-down list or a measurement editor. AssignData wraps each incoming OptionData in an
 * OptionDataUI and binds the list. SetFromDictionary and DeserializeOptions write saved values
 * into those wrapped rows, and GetHash and SerializeOptions read them back out. Both sides skip
 * rows that are not OptionDataUI, so AssignData must run before either is useful. The editor
 * change handlers update the focused row and raise PropertyValueChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.Sys;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Core.UI
{
	public class OptionEditor : UserControl
	{
		public event PropertyValueChangedEventHandler PropertyValueChanged;

		public OptionEditor()
		{
			InitializeComponent();
			_colName.Caption = Core.Data.Res.RS.OPTION_EDITOR_PROP_NAME;
			_colValue.Caption = Core.Data.Res.RS.OPTION_EDITOR_VALUE;
		}


		#region protected properties

        bool _allowNone = false;
		bool _readOnly = false;
        /// <summary>
        /// Set by AssignData and later used by SetFromDictionary when it converts comma-separated
        /// sketch-unit strings.
        /// </summary>
        bool _useMetric = false;
        /// <summary>
        /// When true, rows flagged ReadOnly can still be edited and are not given the read-only
        /// cell style.
        /// </summary>
        bool _ignoreRowReadonly = false;

		DevExpress.XtraGrid.GridControl _grid;
		DevExpress.XtraEditors.Repository.PersistentRepository _repository;
		DevExpress.XtraGrid.Views.Grid.GridView _gridView;
		DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _textEdit;
		DevExpress.XtraEditors.Repository.RepositoryItemComboBox _comboEdit;
		DevExpress.XtraGrid.Columns.GridColumn _colName;
		DevExpress.XtraGrid.Columns.GridColumn _colValue;
		DevExpress.XtraEditors.Repository.RepositoryItemSkMeasureEdit _skMeasureEdit;

		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return _readOnly; }
			// Adds or removes only the AllowEditorShowMode flag, so the other behaviour flags set
			// in InitializeComponent stay as they are.
			set
			{
				_readOnly = value;
				if (_readOnly)
					_gridView.BehaviorOptions &= ~DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowEditorShowMode;
				else
					_gridView.BehaviorOptions |= DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowEditorShowMode;
			}
		}
		[DefaultValue(false)]
        public bool IgnoreRowReadOnly
        {
            get { return _ignoreRowReadonly; }
            set { _ignoreRowReadonly = value; }
        }

        public bool AllowNone
        {
            get { return _allowNone; }
            set { _allowNone = value; }
        }

		#endregion


		#region public methods

        /// <summary>
        /// Edits the caller's list in place, and that same list becomes the grid's data source.
        /// Null entries are removed. Entries with ExcludeRemoveAct are removed when itemAct is "-"
        /// or "&amp;". Every remaining entry is replaced by an OptionDataUI wrapper. The method
        /// always returns true.
        /// </summary>
        public virtual bool AssignData(List<OptionData> data, string itemAct, bool useMetric)
		{
            _useMetric = useMetric;

			if (data.Count > 0)
			{
                // The index only advances when an entry is kept, because RemoveAt shifts the next
                // item into slot i. For example, with [A, null, B] the null at index 1 is removed,
                // B moves to index 1, and B is wrapped on the next pass.
                for (int i = 0; i < data.Count; )
                {
                    OptionData option = data[i];
                    if (option == null)
                    {
                        data.RemoveAt(i);
                        continue;
                    }
                    if (option.ExcludeRemoveAct)
                    {
                        if (itemAct == "-" || itemAct == "&")
                        {
                            data.RemoveAt(i);
                            continue;
                        }
                    }
                    // The list still has element type OptionData, so other methods cast back with
                    // "as OptionDataUI".
                    data[i] = new OptionDataUI(option, useMetric);
                    i++;
                }
			}

			_grid.DataSource = data;
			_grid.RefreshDataSource();

			return true;
		}

		/// <summary>
		/// The value column defaults to the measurement editor, but _gridView_CustomRowCellEdit
		/// overrides that choice for each row.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraEditors.Controls.EditorButton editorButton1 = new DevExpress.XtraEditors.Controls.EditorButton();
			DevExpress.XtraEditors.Controls.EditorButton editorButton2 = new DevExpress.XtraEditors.Controls.EditorButton();
			DevExpress.XtraEditors.SkMeasureData measureData1 = new DevExpress.XtraEditors.SkMeasureData();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionEditor));
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo1 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo2 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			this._grid = new DevExpress.XtraGrid.GridControl();
			this._repository = new DevExpress.XtraEditors.Repository.PersistentRepository();
			this._textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this._comboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this._skMeasureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSkMeasureEdit();
			this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._colName = new DevExpress.XtraGrid.Columns.GridColumn();
			this._colValue = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._comboEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._skMeasureEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
			this.SuspendLayout();
			// 
			// _grid
			// 
			this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grid.EditorsRepository = this._repository;
			this._grid.Location = new System.Drawing.Point(0, 0);
			this._grid.MainView = this._gridView;
			this._grid.Name = "_grid";
			this._grid.Size = new System.Drawing.Size(320, 184);
			this._grid.TabIndex = 0;
			this._grid.Text = "Properties";
			this._grid.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Always;
			this._grid.Styles.AddReplace("ReadOnlyCell", new DevExpress.Utils.ViewStyle("ReadOnlyCell", "", new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))), "Base", ((DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseBackColor)), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.WindowText));
			// 
			// _repository
			// 
			this._repository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._textEdit,
            this._comboEdit,
            this._skMeasureEdit});
			// 
			// _textEdit
			// 
			this._textEdit.Name = "_textEdit";
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.AutoHeight = false;
			this._textEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)(((DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Bottom) 
            | DevExpress.XtraEditors.Controls.BorderSide.Left) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right));
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._textEdit.Properties.ContextMenuStrip = null;
			this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Select;
			this._textEdit.ValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this._textEdit_ValueChanging);
			// 
			// _comboEdit
			// 
			this._comboEdit.Name = "_comboEdit";
			this._comboEdit.Properties.AllowFocused = false;
			this._comboEdit.Properties.AutoHeight = false;
			this._comboEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)(((DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Bottom) 
            | DevExpress.XtraEditors.Controls.BorderSide.Left) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right));
			this._comboEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			editorButton1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			editorButton1.Caption = "";
			editorButton1.Image = null;
			editorButton1.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Combo;
			this._comboEdit.Properties.Buttons.Add(editorButton1);
			this._comboEdit.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this._comboEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._comboEdit.Properties.CloseUpKey = System.Windows.Forms.Keys.F4;
			this._comboEdit.Properties.ContextMenuStrip = null;
			this._comboEdit.Properties.DropDownRows = 12;
			this._comboEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._comboEdit.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
			this._comboEdit.Properties.PopupControlsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._comboEdit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			this._comboEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this._comboEdit.Properties.UseCtrlScroll = true;
			this._comboEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Select;
			this._comboEdit.ValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this._comboEdit_ValueChanging);
			// 
			// _skMeasureEdit
			// 
			this._skMeasureEdit.Name = "_skMeasureEdit";
			this._skMeasureEdit.Properties.AllowFocused = false;
			this._skMeasureEdit.Properties.AutoHeight = false;
			this._skMeasureEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)(((DevExpress.XtraEditors.Controls.BorderSide.Top | DevExpress.XtraEditors.Controls.BorderSide.Bottom) 
            | DevExpress.XtraEditors.Controls.BorderSide.Left) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right));
			this._skMeasureEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			editorButton2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			editorButton2.Caption = "";
			editorButton2.Image = null;
			editorButton2.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Combo;
			this._skMeasureEdit.Properties.Buttons.Add(editorButton2);
			this._skMeasureEdit.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this._skMeasureEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._skMeasureEdit.Properties.CloseUpKey = System.Windows.Forms.Keys.F4;
			this._skMeasureEdit.Properties.ContextMenuStrip = null;
			measureData1.Decrement = 1;
			measureData1.Default = 12;
			measureData1.Increment = 1;
			measureData1.Maximum = 144;
			measureData1.Minimum = 0;
			measureData1.Unit = 1;
			this._skMeasureEdit.Properties.Data = measureData1;
			this._skMeasureEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._skMeasureEdit.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
			this._skMeasureEdit.Properties.PopupControlsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._skMeasureEdit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			this._skMeasureEdit.Properties.Sizeable = false;
			this._skMeasureEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this._skMeasureEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Select;
			this._skMeasureEdit.ValueChanged += new System.EventHandler(this._skMeasureEdit_ValueChanged);
			// 
			// _gridView
			// 
			this._gridView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((((((((((((((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowChangeColumnCaption | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowRowExpanding) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowRowExpandAnimation) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowEditorShowMode) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AutoSelectAllInEditor) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AutoDataSource) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.HandleMouseWheelIfRowsVisibleCountEqualsZero) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.FocusLeaveOnTab) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.MultiColumnDragDrop) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.MultiSelect) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.DragUsingLeftButton) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.ColumnNameInHint) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.PartialGroupEditorShowMode))));
			this._gridView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.HotFlat;
			this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._colName,
            this._colValue});
			this._gridView.DefaultEdit = this._textEdit;
			this._gridView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this._gridView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
			this._gridView.GroupPanelText = "";
			this._gridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._gridView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._gridView.Name = "_gridView";
			this._gridView.SelectionAnchorRowHandle = -999999;
			this._gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this._gridView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
			this._gridView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)((((((((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.AutoCalcPreviewLineCount) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.AllowCellMerge) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.AnimationAllowResizeGrid) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnHeaderAutoHeight) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.DisplayEditorInDesignMode) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.UseFixedDataSourceOnExpand) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.EnableGroupRowEvents)));
			this._gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this._gridView_CustomRowCellEdit);
			this._gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this._gridView_ShowingEditor);
			this._gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this._gridView_RowCellStyle);
			// 
			// _colName
			// 
			this._colName.BorderStyle = new DevExpress.Utils.ViewStyle("Style1", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBorderColor | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._colName.Caption = "Property Name";
			this._colName.FieldName = "UIName";
			this._colName.FilterInfo = columnFilterInfo1;
			this._colName.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.TxtAlign;
			this._colName.MinWidth = 100;
			this._colName.Name = "_colName";
			this._colName.Options = DevExpress.XtraGrid.Columns.ColumnOptions.ShowCaption | DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm;
			this._colName.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._colName.VisibleIndex = 0;
			this._colName.Width = 100;
			// 
			// _colValue
			// 
			this._colValue.BorderStyle = new DevExpress.Utils.ViewStyle("Style2", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBorderColor | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._colValue.Caption = "Value";
			this._colValue.ColumnEdit = this._skMeasureEdit;
			this._colValue.FieldName = "Value";
			this._colValue.FilterInfo = columnFilterInfo2;
			this._colValue.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.TxtAlign;
			this._colValue.MinWidth = 100;
			this._colValue.Name = "_colValue";
			this._colValue.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._colValue.VisibleIndex = 1;
			this._colValue.Width = 100;
			// 
			// OptionEditor
			// 
			this.Controls.Add(this._grid);
			this.Name = "OptionEditor";
			this.Size = new System.Drawing.Size(320, 184);
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._comboEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._skMeasureEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
			this.ResumeLayout(false);
		}

		private void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
		{
			// Copying the delegate to a local avoids a null call if the last handler unsubscribes
			// between the check and the call.
			PropertyValueChangedEventHandler eh = PropertyValueChanged;
			if (eh != null)
				eh(this, e);
		}

		public void ClearAll()
		{
			// Binds an empty list rather than null, so SetFromDictionary returns false and GetHash
			// returns an empty dictionary.
			_grid.DataSource = new List<OptionData>();
			_grid.RefreshDataSource();
		}

		public void CloseEditor()
		{
			if (_gridView != null)
				_gridView.CloseEditor();
		}

		public bool DeserializeOptions(string data)
		{
			return SetFromDictionary(XactDoc.GetDictFromNameValStr(data));
		}

        /// <summary>
        /// Returns false when no rows are bound. Rows whose names are not keys in the dictionary
        /// keep their current values. SKU rows are never changed here.
        /// </summary>
        public bool SetFromDictionary(Dictionary<string, string> dictionary)
        {
            List<OptionData> options = _grid.DataSource as List<OptionData>;
            if (options == null || options.Count == 0)
                return false;

            int cnt = options.Count;
            for (int i = 0; i < cnt; i++)
            {
                OptionDataUI opt = options[i] as OptionDataUI;
                if (opt != null && dictionary.ContainsKey(opt.Name))
                {
                    string str = dictionary[opt.Name];
                    // Only a comma after the first character counts. "12,3" is read as sketch
                    // units, while ",3" is not.
                    bool skUnits = str.IndexOf(',') > 0;
                    if (skUnits || opt.Value is SkMeasureData)
                    {
                        if (skUnits)
                            opt.Value = OptionDataUI.FromSkUnits(str, _useMetric);
                        else
                        {
                            double num = 0;
                            // Text that cannot be parsed falls back to 0.
                            if (!SysConvert.StringToDouble(str, out num))
                                num = 0;
                            // A value of -1 is stored as Default without unit conversion, and
                            // GetHash then leaves that row out.
                            if (num == -1)
                            {
                                if (opt.Value is SkMeasureData)
                                    ((SkMeasureData)opt.Value).Default = -1;
                            }
                            else
                            {
                                if (opt.Value is SkMeasureData)
                                    ((SkMeasureData)opt.Value).Default = OptionDataUI.GetUnitVal(num, (SketchDimensionUnit)((SkMeasureData)opt.Value).Unit);
                            }
                        }
                    }
                    else
                    {
                        int id;
                        // Plain list rows store the parsed integer as their option ID; text that
                        // is not an integer is ignored.
                        if (!opt.SKU && int.TryParse(str, out id))
                            opt.OptID = id;
                    }
                }
            }

            // The values changed outside any cell editor, so the grid is told to re-read its
            // layout and show them.
            _gridView.LayoutChanged();
            return true;
        }

		public string SerializeOptions()
		{
			return XactDoc.GetNameValObjFromDict(GetHash());
		}

        /// <summary>
        /// Measurement rows map to a sketch-unit value unless Default is -1. SKU rows map to
        /// SkuString. Other rows map to OptID only when it is zero or more. Dictionary.Add throws
        /// if two rows share a name.
        /// </summary>
        public virtual Dictionary<string, object> GetHash()
		{
            Dictionary<string, object> dictionary = new Dictionary<string, object>();

            List<OptionData> options = _grid.DataSource as List<OptionData>;
			if (options != null && options.Count > 0)
			{
				int optionCount = options.Count;
				for (int i = 0; i < optionCount; i++)
				{
					OptionDataUI opt = options[i] as OptionDataUI;
					if (opt != null)
					{
						if (opt.Value is SkMeasureData)
						{
							SkMeasureData smd = (SkMeasureData)opt.Value;
                            if (smd.Default != -1)
                                dictionary.Add(opt.Name, OptionDataUI.GetSkUnitVal(smd.Default, (SketchDimensionUnit)smd.Unit));
						}
						else
						{
							if (opt.SKU)
							{
								dictionary.Add(opt.Name, opt.SkuString);
							}
							else
							{
								if (opt.OptID >= 0)
                                    dictionary.Add(opt.Name, opt.OptID);
							}
						}
					}
				}
			}
            return dictionary;
		}



		#endregion


		#region private functions

		/// <summary>
		/// Every non-measurement row shares one combo repository item, so its item list is reloaded
		/// from the focused row before the editor opens. The reload happens even when editing is
		/// cancelled.
		/// </summary>
		private void _gridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			OptionDataUI option = _gridView.GetRow(_gridView.FocusedRowHandle) as OptionDataUI;
			if (option != null)
			{
                if (option.ReadOnly && !_ignoreRowReadonly)
					e.Cancel = true;
				if (!option.Measurement)
				{
					_comboEdit.Properties.Items.Clear();
					_comboEdit.Properties.Items.AddRange(option.Options);
				}
			}
		}

		/// <summary>
		/// The checks run in order: a measurement row gets the measurement editor, a SKU row gets
		/// free text, an editable row gets the drop-down list, and a read-only row falls back to
		/// plain text.
		/// </summary>
		private void _gridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
		{
			if (e.Column == _colValue)
			{
				OptionDataUI opt = _gridView.GetRow(e.RowHandle) as OptionDataUI;
				if (opt != null)				
				{
					if (opt.Measurement)
						e.RepositoryItem = _skMeasureEdit;
					else if (opt.SKU)
						e.RepositoryItem = _textEdit;
					else if (!opt.ReadOnly)
						e.RepositoryItem = _comboEdit;
					else
						e.RepositoryItem = _textEdit;
				}
			}
		}

		private void _comboEdit_ValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (_gridView.TotalRowCount > 0)
			{
				OptionDataUI option = _gridView.GetRow(_gridView.FocusedRowHandle) as OptionDataUI;
				// Choosing the value the row already shows does nothing and raises no event.
				if (option != null && option.Value.ToString() != e.NewValue.ToString())
				{
					// A trailing entry with ID -1 is dropped from both parallel arrays once a real
					// choice is made. For example, IDs [4,7,-1] with three titles become IDs [4,7]
					// with the first two titles.
					if (option.OptionIDs[option.OptionIDs.Length - 1] == -1)
					{
						List<int> ids = new List<int>(option.OptionIDs);
						ids.RemoveAt(ids.Count - 1);
						option.OptionIDs = ids.ToArray();
						List<string> titles = new List<string>(option.Options);
						titles.RemoveAt(titles.Count - 1);
						option.Options = titles.ToArray();
					}
					option.Value = e.NewValue.ToString();
					_gridView.LayoutChanged();
					PropertyValueChangedEventArgs pce = new PropertyValueChangedEventArgs(option.Name);
					OnPropertyValueChanged(pce);
				}
			}
		}

		/// <summary>
		/// This handler does not write to the row; it only refreshes the grid and notifies
		/// listeners about the focused row.
		/// </summary>
		private void _skMeasureEdit_ValueChanged(object sender, EventArgs e)
		{
			if (_gridView.TotalRowCount > 0)
			{
				OptionDataUI option = _gridView.GetRow(_gridView.FocusedRowHandle) as OptionDataUI;
				_gridView.LayoutChanged();
				PropertyValueChangedEventArgs pce = new PropertyValueChangedEventArgs(option.Name);
				OnPropertyValueChanged(pce);
			}
		}

        private void _textEdit_ValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (_gridView.TotalRowCount > 0)
            {
                // Every text change goes straight into SkuString, so GetHash always sees the
                // latest typed text.
                string newValue = e.NewValue.ToString();
                OptionDataUI option = _gridView.GetRow(_gridView.FocusedRowHandle) as OptionDataUI;
                option.SkuString = newValue;
                PropertyValueChangedEventArgs pce = new PropertyValueChangedEventArgs(option.Name);
                OnPropertyValueChanged(pce);
            }
        }


		/// <summary>
		/// The ReadOnlyCell style defined in InitializeComponent gives every cell of a read-only
		/// row the Control background colour.
		/// </summary>
		private void _gridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			OptionDataUI opt = _gridView.GetRow(e.RowHandle) as OptionDataUI;
            if (opt.ReadOnly && !_ignoreRowReadonly)
				e.CellStyle = _grid.Styles["ReadOnlyCell"];
		}




		#endregion
	}


	/// <summary>
	/// Carries the Name of the option row whose value changed.
	/// </summary>
	public class PropertyValueChangedEventArgs : System.EventArgs
	{
		private readonly string _name;

		public string Name
		{
			get { return _name; }
		}

		public PropertyValueChangedEventArgs(string name)
		{
			_name = name;
		}
	}

}
