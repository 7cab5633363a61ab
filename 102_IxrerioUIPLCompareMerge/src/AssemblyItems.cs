/*
 * Shows the assemblies of one transfer item activity in a SmartList3 grid with nine text columns,
 * and relays the grid's add, edit, delete and selection events to its owner. Call Initialize first
 * to get the translator and set up the grid. Then set TransferItem, TransferItemAct and either ED
 * or PL before FillAssemblyItemTable, which turns each assembly into a row through
 * CreateAssemblyItemRow. ED takes precedence over PL when pricing a row. Setting ReadOnly,
 * Homeowner or RemoveViewButton reapplies the grid's button and option settings at once.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;

using Ixrerio.Data.Res;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WinForms;
using Core.UI.Reporting;
using Core.Data;
using Core.MP.Model;
using Core.Interface.ITables;

using Ixrerio.Interface.ITables;

using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Monetary;


namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// User control listing the assemblies of a transfer item activity.
	/// </summary>
    public class AssemblyItems : System.Windows.Forms.UserControl
    {// members
        /// <summary>
        /// Format for every numeric cell: three decimals, so 1.5 becomes "1.500" with the current
        /// culture's decimal separator.
        /// </summary>
        private const string THREE_DEC_FORMAT = "F3";

        private SmartListColumn _codeCol;
        private SmartListColumn _typeCol;
        private SmartListColumn _componentCol;
        private SmartListColumn _compCost;
        private SmartListColumn _dirYieldCol;
        private SmartListColumn _sptEvCol;
        private SmartListColumn _yieldCol;
        private SmartListColumn _priceCol;
        private SmartListColumn _descColumn;

        /// <summary>
        /// Constant
        /// </summary>
        string NONE_STRING = RS.EWD2_SPT_NONE;

        /// <summary>
        /// Transfer item user is currently assembling
        /// </summary>
        TransferItemDoc _trItemDoc;

        /// <summary>
        /// Transfer item activity user is currently viewing in MP
        /// </summary>
        TransferItemActivityDoc _trActDoc;

        /// <summary>
        /// Transfer item assembly(s) user is currently working on
        /// </summary>
        TransferItemAssemblyDoc _trItmAsmDoc;

        /// <summary>
        /// Estimate data doc
        /// </summary>
        EstData _ed;

        /// <summary>
        /// Price List doc
        /// </summary>
        PriceList _pl;

        /// <summary>
        /// Determines if view button shown
        /// </summary>
        bool _removeView = false;

        /// <summary>
        /// Blocks editing while user is in view mode 
        /// </summary>
        bool _readOnly = false;

        /// <summary>
        /// Enforces buttons based on user security level
        /// </summary>
        bool _isHomeowner = false;

        /// <summary>
        /// Grid listing the assemblies
        /// </summary>
        private SmartList3 _smartList;

        /// <summary>
        /// Flag to suppress events when updating _smartList
        /// </summary>
        bool _suppressSLSelectionChanged = false;

        /// <summary>
        /// Gets translations
        /// </summary>
        Ixrerio.Interface.ITables.Translator _translator;

        #region Events
		
        /// <summary>
        /// Event raised when the delete button is clicked
        /// </summary>
        public event EventHandler DeleteClicked;

        /// <summary>
        /// Event raised when the edit button is clicked
        /// </summary>
        public event EventHandler EditClicked;

        /// <summary>
        /// Event raised when the add button is clicked
        /// </summary>
        public event EventHandler AddClicked;
		
        /// <summary>
        /// Event raised when the selection changes
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion

        #region Constructor

		/// <summary>
		/// The columns and grid are built by InitializeComponent. Their designer display names are
		/// replaced later by the resource strings set in Initialize.
		/// </summary>
		public AssemblyItems()
		{
			InitializeComponent();

            Core.UI.LanguageReplacer.Replace(this);
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize event
        /// </summary>
        /// <param name="xm8State"></param>
        public void Initialize(IXm8State xm8State)
        {
            // Row building reads this translator, so Initialize must run before any fill or row
            // creation.
            _translator = xm8State.Translator;

            _codeCol.DisplayName = RS.ASSM_ITEMS_CODE;
            _typeCol.DisplayName = RS.ASSM_ITEMS_TYPE;
            _componentCol.DisplayName = RS.ASSM_ITEMS_COMPONENT;
            _yieldCol.DisplayName = RS.ASSM_ITEMS_YIELD;
            _dirYieldCol.DisplayName = RS.ASSM_ITEMS_D_YIELD;
            _priceCol.DisplayName = RS.ASSM_ITEMS_PRICE_UNIT;
            _descColumn.DisplayName = RS.ASSM_ITEMS_DESCRIPTION;
            _compCost.DisplayName = RS.ASSM_ITEMS_COMPONENT_MONEY;
            _sptEvCol.DisplayName = RS.ASSM_ITEMS_SPT_EVENT;

            // Columns get their display names before the grid is initialized, so the grid picks up
            // the translated names.
            _smartList.Initialize(xm8State);

            _smartList.InitForm(true);

            // Setters may already have applied these settings before Initialize; running them
            // again after InitForm keeps them in force.
            ModifySmartListSettings();
        }

        /// <summary>
        /// Removes the Edit, Add, Delete and Assignment buttons if needed
        /// </summary>
        private void ModifySmartListSettings()
        {
            // Settings are only ever added, never cleared. Switching ReadOnly or Homeowner back to
            // false therefore leaves MenuBarOnly and any removed buttons as they were.
            _smartList.Flags |= SmartListModel.SLFlags.DisableAssignment | SmartListModel.SLFlags.Use2DecForDim;

            if (_readOnly || _isHomeowner)
            {
                _smartList.Flags |= SmartListModel.SLFlags.MenuBarOnly;
            }

            if (_isHomeowner)
            {
                // Homeowners lose the Add button and also have add, delete and edit disabled,
                // unlike the else branch, which keeps Add.
                _smartList.RemoveFromButtons(
                    ButtonEnum.Add,
                    ButtonEnum.View,
                    ButtonEnum.Assignment,
                    ButtonEnum.Cancel,
                    ButtonEnum.OK);

                _smartList.AddButtonEnabled = false;
                _smartList.DeleteButtonEnabled = false;
                _smartList.EditButtonEnabled = false;
            }
            else
            {
                _smartList.RemoveFromButtons(
                    ButtonEnum.View,
                    ButtonEnum.Assignment,
                    ButtonEnum.Cancel,
                    ButtonEnum.OK);
            }
            // This runs after either branch above, so it removes Add even for users who are not
            // homeowners.
            if (_removeView)
            {
                _smartList.RemoveFromButtons(ButtonEnum.Add,
                    ButtonEnum.View,
                    ButtonEnum.Assignment,
                    ButtonEnum.Cancel,
                    ButtonEnum.OK);
            }

            // Turns off multi-select, extended select, misc add and checkboxes in the grid
            // options.
            OptionEnum[] optEnum = new OptionEnum[]{
                OptionEnum.MultiSelect, 
                OptionEnum.ExtendedSelect, 
                OptionEnum.AllowMiscAdd, 
                OptionEnum.CheckBoxes };

            _smartList.RemoveFromOptions(optEnum);

        }

        /// <summary>
        /// Write-only pass-through to the grid's print setting.
        /// </summary>
        public bool PrintLandscape
        {
            set
            {
                _smartList.PrintLandscape = value;
            }
        }

        public GridColScaleTypes PrintColScaling
        {
            set
            {
                _smartList.PrintColScaling = value;
            }
        }

        /// <summary>
        /// Plain store with no refresh. Row text reads its Unit, so set it before filling or
        /// updating rows.
        /// </summary>
        public TransferItemDoc TransferItem
        {
            get
            {
                return _trItemDoc;
            }
            set
            {
                _trItemDoc = value;
            }
        }

        /// <summary>
        /// Source of the assemblies listed by FillAssemblyItemTable. It must be non-null before
        /// that call.
        /// </summary>
        public TransferItemActivityDoc TransferItemAct
        {
            get
            {
                return _trActDoc;
            }
            set
            {
                _trActDoc = value;
            }
        }

        /// <summary>
        /// When set, prices come from the assembly's own computation; PL is used only when this is
        /// null.
        /// </summary>
        public EstData ED
        {
            get
            {
                return _ed;
            }
            set
            {
                _ed = value;
            }
        }

        public PriceList PL
        {
            get
            {
                return _pl;
            }
            set
            {
                _pl = value;
            }
        }

        /// <summary>
        /// The setter reapplies grid settings immediately. A true value adds MenuBarOnly, which
        /// stays set afterward.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }

            set
            {
                _readOnly = value;
                ModifySmartListSettings();
            }
        }

        public bool Homeowner
        {
            get
            {
                return _isHomeowner;
            }

            set
            {
                _isHomeowner = value;
                ModifySmartListSettings();
            }
        }

        public bool RemoveViewButton
        {
            get
            {
                return _removeView;
            }

            set
            {
                _removeView = value;
                ModifySmartListSettings();
            }
        }

        /// <summary>
        /// The assembly that UpdateSLRow writes into the focused row. Set it before calling
        /// UpdateSLRow.
        /// </summary>
        public TransferItemAssemblyDoc TransItemAsm
        {
            get
            {
                return _trItmAsmDoc;
            }
            set
            {
                _trItmAsmDoc = value;
            }
        }

        /// <summary>
        /// Set true by callers to make FillAssemblyItemTable return without refilling.
        /// </summary>
        public bool SuppressSLSelectionChanged
        {
            get
            {
                return _suppressSLSelectionChanged;
            }
            set
            {
                _suppressSLSelectionChanged = value;
            }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Initialize component designer generated code
        /// </summary>
        private void InitializeComponent()
        {
            this._codeCol = new Core.UI.WinForms.SmartListColumn();
            this._typeCol = new Core.UI.WinForms.SmartListColumn();
            this._componentCol = new Core.UI.WinForms.SmartListColumn();
            this._compCost = new Core.UI.WinForms.SmartListColumn();
            this._dirYieldCol = new Core.UI.WinForms.SmartListColumn();
            this._sptEvCol = new Core.UI.WinForms.SmartListColumn();
            this._yieldCol = new Core.UI.WinForms.SmartListColumn();
            this._priceCol = new Core.UI.WinForms.SmartListColumn();
            this._descColumn = new Core.UI.WinForms.SmartListColumn();
            this._smartList = new Core.UI.WinForms.SmartList3();
            this.SuspendLayout();
            // 
            // code
            // 
            this._codeCol.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._codeCol.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.Key,
        ColumnStyleEnum.AlwaysIncrementForBlanks};
            this._codeCol.DisplayName = "Code";
            this._codeCol.FieldName = "Code";
            this._codeCol.FormatString = "";
            this._codeCol.Type = Core.UI.WinForms.DataType.String;
            this._codeCol.Unique = false;
            this._codeCol.Width = 80;
            // 
            // type
            // 
            this._typeCol.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._typeCol.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.ReadOnly};
            this._typeCol.DisplayName = "Type";
            this._typeCol.FieldName = "Type";
            this._typeCol.FormatString = "";
            this._typeCol.Type = Core.UI.WinForms.DataType.String;
            this._typeCol.Unique = false;
            this._typeCol.Width = 60;
            // 
            // component
            // 
            this._componentCol.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._componentCol.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.ReadOnly};
            this._componentCol.DisplayName = "Component";
            this._componentCol.FieldName = "Component";
            this._componentCol.FormatString = "";
            this._componentCol.Type = Core.UI.WinForms.DataType.String;
            this._componentCol.Unique = false;
            this._componentCol.Width = 110;
            // 
            // componentCost
            // 
            this._compCost.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._compCost.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.Money,
        ColumnStyleEnum.ReadOnly};
            this._compCost.DisplayName = "Component Amount";
            this._compCost.FieldName = "CompCost";
            this._compCost.FormatString = "";
            this._compCost.Type = Core.UI.WinForms.DataType.String;
            this._compCost.Unique = false;
            this._compCost.Width = 90;
            // 
            // directYield
            // 
            this._dirYieldCol.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._dirYieldCol.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.Money,
        ColumnStyleEnum.ReadOnly};
            this._dirYieldCol.DisplayName = "Direct Yield";
            this._dirYieldCol.FieldName = "DirectYield";
            this._dirYieldCol.FormatString = "";
            this._dirYieldCol.Type = Core.UI.WinForms.DataType.String;
            this._dirYieldCol.Unique = false;
            this._dirYieldCol.Width = 100;
            // 
            // suptEvent
            // 
            this._sptEvCol.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._sptEvCol.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.Money,
        ColumnStyleEnum.ReadOnly};
            this._sptEvCol.DisplayName = "Spt Event (%)";
            this._sptEvCol.FieldName = "SptEvent";
            this._sptEvCol.FormatString = "";
            this._sptEvCol.Type = Core.UI.WinForms.DataType.String;
            this._sptEvCol.Unique = false;
            this._sptEvCol.Width = 110;
            // 
            // yield
            // 
            this._yieldCol.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._yieldCol.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.Money,
        ColumnStyleEnum.ReadOnly};
            this._yieldCol.DisplayName = "Yield";
            this._yieldCol.FieldName = "Yield";
            this._yieldCol.FormatString = "";
            this._yieldCol.Type = Core.UI.WinForms.DataType.String;
            this._yieldCol.Unique = false;
            this._yieldCol.Width = 60;
            // 
            // price
            // 
            this._priceCol.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._priceCol.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.Money,
        ColumnStyleEnum.ReadOnly};
            this._priceCol.DisplayName = "Price Per Unit";
            this._priceCol.FieldName = "Price";
            this._priceCol.FormatString = "";
            this._priceCol.Type = Core.UI.WinForms.DataType.String;
            this._priceCol.Unique = false;
            this._priceCol.Width = 100;
            // 
            // _description
            // 
            this._descColumn.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this._descColumn.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        ColumnStyleEnum.ReadOnly};
            this._descColumn.DisplayName = "Description";
            this._descColumn.FieldName = "Description";
            this._descColumn.FormatString = "";
            this._descColumn.Type = Core.UI.WinForms.DataType.String;
            this._descColumn.Unique = false;
            this._descColumn.Width = 125;
            // 
            // _smartList
            // 
            this._smartList.AddButtonEnabled = true;
            this._smartList.AddButtonVisible = true;
            this._smartList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._smartList.ButtonDockSide = Core.UI.WinForms.ButtonListDockSide.Left;
            this._smartList.CancelButtonEnabled = true;
            this._smartList.Columns = new Core.UI.WinForms.SmartListColumn[] {
        this._codeCol,
        this._typeCol,
        this._componentCol,
        this._compCost,
        this._dirYieldCol,
        this._sptEvCol,
        this._yieldCol,
        this._priceCol,
        this._descColumn};
            this._smartList.ComboBoxDataSource = null;
            this._smartList.ComboBoxDisplayMember = "";
            this._smartList.ComboBoxSelectedIndex = -1;
            this._smartList.ComboBoxSelectedValue = null;
            this._smartList.ComboBoxValueMember = "";
            this._smartList.ComboBoxVisible = false;
            this._smartList.ControlGroups = new Core.UI.WinForms.ControlGroupEnum[] {
        Core.UI.WinForms.ControlGroupEnum.SingleRow};
            this._smartList.DeleteButtonEnabled = false;
            this._smartList.DownButtonEnabled = true;
            this._smartList.EditButtonEnabled = true;
            this._smartList.ID = Core.UI.WinForms.SmartListIDEnum.Assemblies;
            this._smartList.Keys = new int[1];
            this._smartList.Location = new System.Drawing.Point(0, 0);
            this._smartList.Name = "_smartList";
            this._smartList.NoneItemText = "";
            this._smartList.OKButtonEnabled = true;
            this._smartList.OptionsButtonEnabled = true;
            this._smartList.RenamedButtons = new Core.UI.ButtonNameEnum[0];
            this._smartList.SelectAllButtonEnabled = true;
            this._smartList.ShortName = "Assemblies";
            this._smartList.Size = new System.Drawing.Size(496, 160);
            this._smartList.SmartSize = new System.Drawing.Size(496, 160);
            this._smartList.TabIndex = 1;
            this._smartList.UpButtonEnabled = true;
            this._smartList.SLDeleteButtonClick += new System.EventHandler(this._smartList_SLDeleteButtonClick);
            this._smartList.SLEditButtonClick += new System.EventHandler(this._smartList_SLEditButtonClick);
            this._smartList.SLAddButtonClick += new System.EventHandler(this._smartList_SLAddButtonClick);
            this._smartList.SLSelectionChanged += new System.EventHandler(this.OnSelectedAssemblyChanged);
            // 
            // AssemblyItems
            // 
            this.Controls.Add(this._smartList);
            this.Name = "AssemblyItems";
            this.Size = new System.Drawing.Size(496, 160);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Adds a grid row for the given assembly and selects it
        /// </summary>
        /// <param name="asmDoc"></param>
        public void CreateAssemblyItemRow(TransferItemAssemblyDoc asmDoc)
        {
            // One call adds exactly one row. Cells for code, type, component and description go
            // through the translator, while the numbers are formatted with three decimals.
            DataRow newRow = _smartList.NewRow();

            TransferComponentDoc compDoc = asmDoc.Component;
            double directYield = asmDoc.DirectYield;
            // With no support event, the rate stays 0 and the text is the none resource string.
            // The cell then reads that text followed by "(0.000)".
            double rate = 0.0;
            string sptString = NONE_STRING;
            if( asmDoc.SuppEvent != null )
            {
                rate = asmDoc.GetSptRate();
                sptString = _translator.SptCodeToDisplay( compDoc.Div, asmDoc.GetSptCode() );
            }

            newRow[_codeCol.FieldName] = BuildCode( asmDoc );
            newRow[_typeCol.FieldName] = _translator.DivTypeToDisplay( DivType.GetDivString(compDoc.Div) );
            newRow[_componentCol.FieldName] = _translator.CmpCodeToDisplay( compDoc.Div, compDoc.Code );

            if (_ed != null)
            {
                // If neither ED nor PL is set, the amount and price cells are left unset.
                newRow[_compCost.FieldName] = asmDoc.ComputeUnitPrice(false).ToString(THREE_DEC_FORMAT);
            }
            else if (_pl != null)
            {
                newRow[_compCost.FieldName] = asmDoc.ComputeUnitPrice(_pl, false).ToString(THREE_DEC_FORMAT);
            }
            
            // For example, a direct yield of 2.5, an item unit of SF and a component unit of EA
            // give "2.500 SF/EA".
            newRow[_dirYieldCol.FieldName] = directYield.ToString(THREE_DEC_FORMAT) + ' ' + _trItemDoc.Unit + '/' + compDoc.Unit;
            newRow[_sptEvCol.FieldName] = sptString + '(' + rate.ToString(THREE_DEC_FORMAT) + ')';
            newRow[_yieldCol.FieldName] = Calculate.Yield(directYield, rate).ToString(THREE_DEC_FORMAT);
            if (_ed != null)
            {
                newRow[_priceCol.FieldName] = asmDoc.ComputePricePerUnit(false).ToString(THREE_DEC_FORMAT);
            }
            else if (_pl != null)
            {
                newRow[_priceCol.FieldName] = asmDoc.ComputePricePerUnit(_pl, false).ToString(THREE_DEC_FORMAT);
            }
            
            newRow[_descColumn.FieldName] = _translator.CmpDescToDisplay(compDoc.Div, compDoc.Code, compDoc.Desc);
            _smartList.AddRow(newRow, false);
            // Commits the new row so it counts as unchanged rather than added.
            _smartList.DataTable.AcceptChanges();

            //row might be sorted differently now
            //try to find and select the new row
            int hash = newRow.GetHashCode();
            // Finds the new row by comparing hash codes, because the grid may have moved it while
            // sorting. If no match is found, the selection is left unchanged.
            int rowCount = _smartList.Grid.GridView.RowCount;
            for (int i = 0; i < rowCount; i++)
            {
                DataRow row = _smartList.Grid.GridView.GetDataRow(i);
                if (row.GetHashCode() == hash)
                {
                    _smartList.Grid.GridView.ClearSelection();
                    // Clearing first leaves the new row as the only selected and focused row.
                    _smartList.Grid.GridView.FocusedRowHandle = i;
                    _smartList.Grid.GridView.SelectRow(i);
                    return;
                }
            }

        }


        /// <summary>
        /// Row key: the component's Div followed by its Code, e.g. Div "A" and Code "100" give
        /// "A100". SelectedCodes and DeleteSelectedCode compare against this value.
        /// </summary>
        public static string BuildCode( TransferItemAssemblyDoc asmDoc )
        {
            string divType;
            string key;

            TransferComponentDoc compDoc = asmDoc.Component;
            divType = compDoc.Div;
            key = compDoc.Code;
            
            return divType + key;
        }

        /// <summary>
        /// Fill the Item Assembly data table
        /// </summary>
        public void FillAssemblyItemTable()
        {
            // The flag guards against reentry: a call made while a fill is running, or while a
            // caller holds the flag, returns without touching the table.
            if (_suppressSLSelectionChanged)
            {
                return;
            }
            _suppressSLSelectionChanged = true;
            // Existing rows are dropped before refilling, so repeated calls do not duplicate rows.
            _smartList.DataTable.Clear();

            TransferItemAssemblyDoc itemAsmDoc;
            // GetFirst/GetNext walk the activity's assemblies in order and return false when there
            // are none left. FillTable runs only if at least one assembly exists.
            if (_trActDoc.ItemAssemblies.GetFirst(out itemAsmDoc))
            {
                do
                {
                    CreateAssemblyItemRow(itemAsmDoc);
                }
                while (_trActDoc.ItemAssemblies.GetNext(ref itemAsmDoc));

                _smartList.FillTable();
            }

            // Selects the first grid row after every fill, including when no assemblies were
            // added.
            _smartList.Grid.GridView.SelectRange(0, 0);


            _suppressSLSelectionChanged = false;
        }


        /// <summary>
        /// Update current row after save in AssemblyItem 
        /// </summary>
        public void UpdateSLRow()
        {
            // Unlike CreateAssemblyItemRow, this writes the raw support code, or an empty string
            // when there is no event, rather than translated text. Both values are computed before
            // the focused-row check, so TransItemAsm must be set.
            string rateDisplay = (_trItmAsmDoc.SuppEvent != null) ? _trItmAsmDoc.GetSptCode() : string.Empty;
            double rateValue = (_trItmAsmDoc.SuppEvent != null) ? _trItmAsmDoc.GetSptRate() : 0.0;

            // Nothing is written if no row has focus. Only the yield, support and price cells are
            // refreshed; the code, type, component, amount and description cells keep their
            // values.
            DataRow row = _smartList.FocusedRow;
            if (row == null)
            {
                return;
            }
            
            row[_dirYieldCol.FieldName] = _trItmAsmDoc.DirectYield.ToString(THREE_DEC_FORMAT) + ' ' + _trItemDoc.Unit + '/' + _trItmAsmDoc.Component.Unit;
            row[_sptEvCol.FieldName] = rateDisplay + '(' + rateValue.ToString(THREE_DEC_FORMAT) + ')';
            row[_yieldCol.FieldName] = Calculate.Yield(_trItmAsmDoc.DirectYield, rateValue).ToString(THREE_DEC_FORMAT);

            if (_ed != null)
            {
                row[_priceCol.FieldName] = _trItmAsmDoc.ComputePricePerUnit(false).ToString(THREE_DEC_FORMAT);
            }
            else if (_pl != null)
            {
                row[_priceCol.FieldName] = _trItmAsmDoc.ComputePricePerUnit(_pl, false).ToString(THREE_DEC_FORMAT);
            }
          
        }

        /// <summary>
        /// Gets a list of the assembly codes that are currently selected
        /// </summary>
        public List<string> SelectedCodes
        {
            get
            {
                // The list is pre-sized to the number of selected rows. View indexes that map to
                // no data row are skipped, so the list can be shorter.
                int rowCount = _smartList.Grid.GridView.SelectedRowsCount;

                List<string> selectedCodes = new List<string>(rowCount);

                if (rowCount > 0)
                {
                    DataRow dr;
                    foreach (int viewIndex in _smartList.Grid.GridView.GetSelectedRows())
                    {
                        dr = (DataRow)_smartList.Grid.GridView.GetDataRow(viewIndex);
                        if (dr != null)
                        {
                            selectedCodes.Add((string)dr[_codeCol.FieldName]);
                        }
                    }
                }

                return selectedCodes;
            }
        }

        /// <summary>
        /// Looks only at selected rows and deletes every one whose code equals codeToDelete. Call
        /// AcceptChanges afterward to commit the deletions.
        /// </summary>
        public void DeleteSelectedCode(string codeToDelete)
        {
            string code;
            foreach (DataRow dr in _smartList.GetSelectedRows(true))
            {
                if (dr != null)
                {
                    code = ((string)dr[_codeCol.FieldName]);
                    if (code == codeToDelete)
                    {
                        // Deletes the data row itself, so the grid order does not matter.
                        dr.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the total rows in the item assembly grid
        /// </summary>
        public int TotalRowCount
        {
            get
            {
                // Counts the rows the grid view reports, not the selected ones.
                return _smartList.Grid.GridView.TotalRowCount;
            }
        }
          

		/// <summary>
		/// Pass-throughs that let the owner drive the grid's table directly.
		/// </summary>
		public void FillTable()
        {
            _smartList.FillTable();
		}

        public void AcceptChanges()
        {
            _smartList.DataTable.AcceptChanges();
        }

        public void Clear()
        {
            _smartList.Clear();
        }

        /// <summary>
        /// Deletes to view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _smartList_SLDeleteButtonClick(object sender, EventArgs e) 
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot cause a null call. The sender becomes this control
            // instead of the grid.
            EventHandler methods = DeleteClicked;
            if (methods != null)
                methods(this, e);
        }

        /// <summary>
        /// Edits an item in the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _smartList_SLEditButtonClick(object sender, EventArgs e) 
        {
            // Same forwarding pattern; the owner decides what editing means.
            EventHandler methods = EditClicked;
            if (methods != null)
                methods(this, e);
        }

        /// <summary>
        /// Adds to view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _smartList_SLAddButtonClick(object sender, EventArgs e) 
        {
            // Raised only if Add was not removed by the settings above.
            EventHandler methods = AddClicked;
            if (methods != null)
                methods(this, e);
        }
        /// <summary>
        /// Selects an item in the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
	    public void OnSelectedAssemblyChanged(object sender, System.EventArgs e)
	    {
            // Raised for every selection change the grid reports, including those caused by
            // FillAssemblyItemTable, because this handler does not check the suppress flag.
            EventHandler methods = SelectionChanged;
            if (methods != null)
                methods(this, e);
	    }

        #endregion

    }
}
