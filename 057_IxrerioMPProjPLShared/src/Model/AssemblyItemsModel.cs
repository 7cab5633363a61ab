/*
 * Shows the assemblies attached to one transfer item activity as a single-select smart list and
 * keeps the list in step with the activity's ItemAssemblies collection. Construction sets the Add
 * button state and defines nine string columns. It then builds one row per assembly doc by walking
 * ItemAssemblies with GetFirst/GetNext, and finally applies the flags and button removals. Each
 * row is keyed by the component's Div followed by its Code. That key links a row, its SelectedKeys
 * entry and the assembly doc behind it when rows are updated or deleted. Setting ReadOnly,
 * Homeowner or RemoveViewButton reapplies the settings and raises SmartListSettingsChanged.
 */
namespace Ixrerio.MP.ProjPLShared.Model {
    using Core.Data;
    using Core.MP.Model;
    using Core.Sys;
    using Core.Sys.ButtonControllers;
    using Res = Ixrerio.Data.Res.RS;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Interface.ITables;
    using odt = Ixrerio.Busi.Transfer.TransferItemDoc;
    using Ixrerio.Busi.PL;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Monetary;

    public class AssemblyItemsModel : SmartListModel {
        public TransferItemDoc TransferItem { get; private set; }
        public TransferItemActivityDoc TransferItemAct { get; private set; }
        /// <summary>
        /// ED and PL decide how cost and price cells are computed. CreateAssemblyItemRow prefers ED
        /// and uses PL only when ED is null. With neither set, ComponentCost and Price are left
        /// unassigned. A change only affects rows built afterwards, for example by
        /// RefreshItemTable.
        /// </summary>
        public EstData ED { get; set; }
        public PriceList PL { get; set; }

        private const string THREE_DEC_FORMAT = "F3";
        /// <summary>
        /// Taken from the state at construction and used to turn div, component and supporting
        /// codes into display text.
        /// </summary>
        private Translator _translator;

        /// <summary>
        /// These three flags feed ModifySmartListSettings. They start false, so the settings pass
        /// made during construction sees none of them.
        /// </summary>
        private bool _readOnly, _isHomeowner, _removeView;

        // Flag to enable or disable the Add button when the Assemblies smartlist shows.
        internal bool _addEnabled;

        /// <summary>
        /// Raised from RowSelectionChanged only when a non-empty selection differs from
        /// SelectedKeys, with this model as sender and null event args.
        /// </summary>
        public EventHandler SelectedAssemblyChangedHandler;

        /// <summary>
        /// Shown as the supporting description when an assembly doc has no SuppEvent.
        /// </summary>
        private string NONE_STRING = Res.EWD2_SPT_NONE;

        /// <summary>
        /// ED and PL stay null here, so rows built by this constructor get no cost or price text.
        /// </summary>
        public AssemblyItemsModel(IXm8State xm8State, TransferItemActivityDoc trActDoc, TransferItemDoc trItem)
            : base(SmartListIDEnum.XM8AssemblyID) {
            _translator = xm8State.Translator;
            TransferItemAct = trActDoc;
            TransferItem = trItem;
            _addEnabled = true;
            Initialize();
        }

        /// <summary>
        /// With ED supplied, every row built here gets cost and price computed from the assembly
        /// doc.
        /// </summary>
        public AssemblyItemsModel(IXm8State xm8State, TransferItemActivityDoc trActDoc, TransferItemDoc trItem, EstData ed)
            : base(SmartListIDEnum.XM8AssemblyID) {
            _translator = xm8State.Translator;
            TransferItemAct = trActDoc;
            TransferItem = trItem;
            ED = ed;
            _addEnabled = true;
            Initialize();
        }

        /// <summary>
        /// Same as the constructor above, but lets the caller start with the Add button disabled.
        /// </summary>
        public AssemblyItemsModel(IXm8State xm8State, TransferItemActivityDoc trActDoc, TransferItemDoc trItem, EstData ed, bool addEnabled)
            : base(SmartListIDEnum.XM8AssemblyID) {
            _translator = xm8State.Translator;
            TransferItemAct = trActDoc;
            TransferItem = trItem;
            ED = ed;
            _addEnabled = addEnabled;
            Initialize();
        }

        private void Initialize() {
            // The button reads _addEnabled once at this point, so the constructor must assign the
            // field first; later writes to the field do not reach the button.
            base.AddButton.IsEnabled = _addEnabled;
            InitSmartList();
        }

        private void InitSmartList() {
            InitColumns();
            base.ShowGroupPanel = false;
            base.ShowSearchPanel = false;
            base.ShowComboBox = false;
            base.ShowButtonsPanel = true;
            base.AllowMultipleSelection = false;
            base.ShowRowIndicator = false;
            // Rows are loaded before ModifySmartListSettings runs. During construction the
            // SmartListSettingsChanged field is still null, so no callback is raised at this
            // point.
            base.SetListData(GetDataForSmartList());
            ModifySmartListSettings();
        }

        private void InitColumns() {
            SmartListColumn slc;
            // Each column id is a constant from AssemblyItemsRow, whose GetColVal must recognise
            // it or throw. Every column is string-typed because every row value is preformatted
            // text.
            slc = new SmartListColumn(AssemblyItemsRow.CODE_COL, Res.ASSM_ITEMS_CODE,
                typeof(string), true, false, false, true, false, true);
            slc.AutoWidth = true;
            base.ColumnsList.Add(slc);

            slc = new SmartListColumn(AssemblyItemsRow.TYPE_COL, Res.ASSM_ITEMS_TYPE,
                typeof(string), true, true, false, true, true, true);
            slc.AutoWidth = true;
            base.ColumnsList.Add(slc);

            slc = new SmartListColumn(AssemblyItemsRow.DESC_COL, Res.ASSM_ITEMS_DESCRIPTION,
                typeof(string), true, false, false, true, true, true);
            slc.Width = 288;
            base.ColumnsList.Add(slc);

            slc = new SmartListColumn(AssemblyItemsRow.COMPONENT_COL, Res.ASSM_ITEMS_COMPONENT,
                typeof(string), true, false, false, true, false, true);
            slc.AutoWidth = true;
            base.ColumnsList.Add(slc);

            slc = new SmartListColumn(AssemblyItemsRow.COMPCOST_COL, Res.ASSM_ITEMS_COMPONENT_MONEY,
                typeof(string), true, false, false, true, false, true);
            slc.AutoWidth = true;
            base.ColumnsList.Add(slc);

            slc = new SmartListColumn(AssemblyItemsRow.DIRYIELD_COL, Res.ASSM_ITEMS_D_YIELD,
                typeof(string), true, false, false, true, false, true);
            slc.AutoWidth = true;
            base.ColumnsList.Add(slc);

            slc = new SmartListColumn(AssemblyItemsRow.SPT_COL, Res.ASSM_ITEMS_SPT_EVENT,
                typeof(string), true, false, false, true, false, true);
            slc.AutoWidth = true;
            base.ColumnsList.Add(slc);

            slc = new SmartListColumn(AssemblyItemsRow.YIELD_COL, Res.ASSM_ITEMS_YIELD,
                typeof(string), true, false, false, true, false, true);
            slc.AutoWidth = true;
            base.ColumnsList.Add(slc);

            slc = new SmartListColumn(AssemblyItemsRow.PRICE_COL, Res.ASSM_ITEMS_PRICE_UNIT,
                typeof(string), true, false, false, true, true, true);
            slc.AutoWidth = true;
            base.ColumnsList.Add(slc);
        }

        private void ModifySmartListSettings() {
            Flags |= SLFlags.IsEndUserContent | SLFlags.SL_READ_ONLY;

            if (_readOnly || _isHomeowner) {
                Flags |= SLFlags.ChangeColor | SLFlags.SL_NO_EDIT;
            }

            // Homeowner mode also removes the Edit button; otherwise Edit stays and the other five
            // buttons go.
            if (_isHomeowner) {
                RemoveButtons(new ButtonController[] { EditButton, CancelButton, OkButton, OptionsButton, ViewButton, OpenButton });
            } else {
                RemoveButtons(new ButtonController[] { CancelButton, OkButton, OptionsButton, ViewButton, OpenButton });
            }

            // RemoveViewButton removes the same set as homeowner mode, including Edit, whatever
            // the homeowner flag is.
            if (_removeView) {
                RemoveButtons(new ButtonController[] { EditButton, CancelButton, OkButton, OptionsButton, ViewButton, OpenButton });
            }

            // Cut, copy, paste and duplicate are taken off the context menu in every mode.
            RemoveOptions(new List<ContextMenuController>() { CutMni, CopyMni, PasteMni, DuplicateMni });

            if (this.SmartListSettingsChanged != null)
                this.SmartListSettingsChanged();
        }

        /// <summary>
        /// Returns early while SuppressSLSelectionChanged is set, when nothing is selected, or when
        /// the selected codes match SelectedKeys. For example, clicking the row that is already
        /// selected does nothing. Otherwise it records the new code, notifies
        /// SelectedAssemblyChangedHandler, and only then lets the base class handle the change.
        /// </summary>
        public override void RowSelectionChanged() {
            if (this.SuppressSLSelectionChanged)
                return;

            var selectedRows = this.GetSelectedRows();
            if (selectedRows.Count == 0 || RowsAreEqualToCurrentSelection(selectedRows))
                return;

            // set selected code so we can delete the right one later
            this.SetSelectedKeys(selectedRows);

            if (this.SelectedAssemblyChangedHandler != null)
                this.SelectedAssemblyChangedHandler(this, null);

            base.RowSelectionChanged();
        }

        /// <summary>
        /// Every assignment, even of the same value, reapplies all settings and raises
        /// SmartListSettingsChanged.
        /// </summary>
        public bool ReadOnly {
            get { return _readOnly; }
            set {
                _readOnly = value;
                // alters the SmartList settings to disable user input
                // and remove context menu actions
                ModifySmartListSettings();
            }
        }

        public bool Homeowner {
            get { return _isHomeowner; }
            set {
                _isHomeowner = value;
                ModifySmartListSettings();
            }
        }

        public bool RemoveViewButton {
            get { return _removeView; }
            set {
                _removeView = value;
                ModifySmartListSettings();
            }
        }

        public bool SuppressSLSelectionChanged { get; set; } // set to true when setting Selected Code manually to avoid recursive calls to RowSelectionChanged

        public int TotalRowCount { get { return this.ListData.Count; } }

        /// <summary>
        /// SelectedKeys entries are one-element string arrays built by SetSelectedKeys, so element
        /// [0] is a row code. With zero keys or more than one, the result is null.
        /// </summary>
        public string GetSelectedRowCode() { // called by view model to do stuff
            return this.SelectedKeys.Count == 1 ? (string)SelectedKeys[0][0] : null;
        }

        /// <summary>
        /// Only the displayed list changes; asmDoc is not added to ItemAssemblies here. The new row
        /// becomes the selection directly, not through RowSelectionChanged, so
        /// SelectedAssemblyChangedHandler is not raised.
        /// </summary>
        public void AddAssemblyItemRow(TransferItemAssemblyDoc asmDoc) {
            AssemblyItemsRow row = this.CreateAssemblyItemRow(asmDoc);
            this.ListData.Add(row);
            this.SetSelectedKeys(new AssemblyItemsRow[] { row });
        }

        /// <summary>
        /// Removes the first row and the first assembly doc whose Div+Code key matches. If no doc
        /// matches, only the list changes. SelectedKeys is left untouched.
        /// </summary>
        public void DeleteSelectedCode(string codeToDelete) {
            AssemblyItemsRow selectedRow = this.GetRowFromList(codeToDelete);
            this.ListData.Remove(selectedRow);
            TransferItemAssemblyDoc asmToRemove = this.GetItemAssemblyDoc(codeToDelete);
            if (asmToRemove == null)
                return;

            this.TransferItemAct.ItemAssemblies.Remove(asmToRemove);
        }

        /// <summary>
        /// Builds a fresh row from asmDoc and copies its cells into the existing selected row
        /// object. The list therefore keeps the same instance, and each setter raises its change
        /// notice. Code is overwritten too, so the selection is reset from the updated row
        /// afterwards. Nothing happens when there is no single selection or asmDoc is null.
        /// </summary>
        public void UpdateSelectedRow(TransferItemAssemblyDoc asmDoc) {
            string selectedRowCode = this.GetSelectedRowCode();
            if (string.IsNullOrEmpty(selectedRowCode) || asmDoc == null)
                return;

            var selectedRow = this.GetRowFromList(selectedRowCode);
            var newRow = this.CreateAssemblyItemRow(asmDoc);
            CopyAssemblyRow(newRow, selectedRow);
            this.SetSelectedKeys(new AssemblyItemsRow[] { selectedRow });
        }

        /// <summary>
        /// Rebuilds every row from the current ItemAssemblies and the current ED/PL. SelectedKeys
        /// is not cleared.
        /// </summary>
        public void RefreshItemTable() {
            this.Clear();
            var rows = GetDataForSmartList();
            foreach (var row in rows) {
                this.ListData.Add(row);
            }
        }

        public void Clear() {
            this.ListData.Clear();
        }

        /// <summary>
        /// The key is plain concatenation. For example, Div "L" and Code "ABC" give "LABC".
        /// </summary>
        public static string BuildCode(TransferItemAssemblyDoc asmDoc) {
            TransferComponentDoc component = asmDoc.Component;
            return component.Div + component.Code;
        }

        /// <summary>
        /// Null clears the selection. Otherwise only the first AssemblyItemsRow found is kept, and
        /// rows of any other type are skipped.
        /// </summary>
        internal void SetSelectedKeys(IList<SmartListRow> selectedRows) {
            this.SelectedKeys.Clear();
            if (selectedRows == null)
                return;
            AssemblyItemsRow row;
            foreach (SmartListRow srRow in selectedRows) {
                row = srRow as AssemblyItemsRow;
                if (row != null) {
                    this.SelectedKeys.Add(new string[] { row.Code }); // add the first and only row because this SmartList is single select
                    break;
                }
            }
        }

        /// <summary>
        /// Compares the two selections as sets of codes: each code in one list must appear in the
        /// other, so order and repeats are ignored. For example, current {"LABC"} against new
        /// {"LABC"} gives true; against {"MX1"} it gives false.
        /// </summary>
        private bool RowsAreEqualToCurrentSelection(List<SmartListRow> rows) {
            var currentSelection = new List<string>();
            foreach (object[] selected in this.SelectedKeys)
                currentSelection.Add(selected[0].ToString());

            var newSelection = new List<string>();
            AssemblyItemsRow row;
            foreach (SmartListRow slRow in rows) {
                row = slRow as AssemblyItemsRow;
                if (row != null)
                    newSelection.Add(row.Code);
            }

            // determine if there is a difference between the two lists
            bool isDifferent = false;
            foreach (var newCode in newSelection) {
                if (!currentSelection.Contains(newCode))
                    isDifferent = true;
            }
            foreach (var currentCode in currentSelection) {
                if (!newSelection.Contains(currentCode))
                    isDifferent = true;
            }

            return !isDifferent;
        }

        /// <summary>
        /// Copies all nine display fields, and each assignment raises OnChange for its column on
        /// the destination.
        /// </summary>
        private static void CopyAssemblyRow([NotNull] AssemblyItemsRow source, [NotNull] AssemblyItemsRow destination) {
            destination.Code = source.Code;
            destination.Component = source.Component;
            destination.ComponentCost = source.ComponentCost;
            destination.Description = source.Description;
            destination.DirectYield = source.DirectYield;
            destination.Price = source.Price;
            destination.SupportingEvent = source.SupportingEvent;
            destination.Type = source.Type;
            destination.Yield = source.Yield;
        }

        /// <summary>
        /// A null activity gives an empty list. Otherwise rows follow the order in which
        /// GetFirst/GetNext return the assembly docs.
        /// </summary>
        private IEnumerable<SmartListRow> GetDataForSmartList() {
            List<SmartListRow> rows = new List<SmartListRow>();
            if (this.TransferItemAct == null)
                return rows;

            TransferItemAssemblyDoc asmDoc;
            // GetFirst returns false for an empty collection, so the do-while body runs only when
            // at least one doc exists. GetNext then advances asmDoc by reference.
            if (this.TransferItemAct.ItemAssemblies.GetFirst(out asmDoc)) {
                do {
                    rows.Add(this.CreateAssemblyItemRow(asmDoc)); // we have a doc, create the row
                } while (this.TransferItemAct.ItemAssemblies.GetNext(ref asmDoc));
            }

            return rows;
        }

        //NOTE: we have access to the parent transaction item to get the unit string
        // we also have access to the component and EstimateItem Doc
        private AssemblyItemsRow CreateAssemblyItemRow([NotNull] TransferItemAssemblyDoc asmDoc) {
            // Turns one assembly doc into display strings. It reads the component for div, code,
            // unit and description, the parent TransferItem for its unit, and the supporting event
            // for rate and code when one exists.
            AssemblyItemsRow row = new AssemblyItemsRow();

            TransferComponentDoc comp = asmDoc.Component;
            double directYield = asmDoc.DirectYield;

            //translate these props
            double supportingYield = 0;
            string supportingDescription = NONE_STRING;

            string div = comp.Div;

            // Without a SuppEvent the supporting yield stays 0, so the cell reads as the none text
            // followed by "(0.000)".
            if (asmDoc.SuppEvent != null) {
                supportingYield = asmDoc.GetSptRate();
                supportingDescription = this._translator.SptCodeToDisplay(div, asmDoc.GetSptCode());
            }

            row.Code = AssemblyItemsModel.BuildCode(asmDoc);
            row.Type = UserFriendlyDivTypeFromDivCode(div);
            row.Component = _translator.CmpCodeToDisplay(div, comp.Code);

            // ED takes precedence over PL. Both calls pass false, and the results are formatted to
            // three decimals.
            if (this.ED != null) {
                row.ComponentCost = asmDoc.ComputeUnitPrice(false).ToString(THREE_DEC_FORMAT);
                row.Price = asmDoc.ComputePricePerUnit(false).ToString(THREE_DEC_FORMAT);
            } else if(this.PL != null) {
                row.ComponentCost = asmDoc.ComputeUnitPrice(this.PL, false).ToString(THREE_DEC_FORMAT);
                row.Price = asmDoc.ComputePricePerUnit(this.PL, false).ToString(THREE_DEC_FORMAT);
            }

            // With directYield 2.5, item unit "SF" and component unit "EA", this gives "2.500
            // SF/EA".
            row.DirectYield = string.Format("{0} {1}/{2}", directYield.ToString(THREE_DEC_FORMAT), TransferItem.Unit, comp.Unit);
            row.SupportingEvent = string.Format("{0}({1})", supportingDescription, supportingYield.ToString(THREE_DEC_FORMAT));

            // The combined yield comes from Calculate.Yield using the direct and supporting
            // values, including the 0 used when there is no supporting event.
            row.Yield = Calculate.Yield(directYield, supportingYield).ToString(THREE_DEC_FORMAT);

            // component description
            row.Description = this._translator.CmpDescToDisplay(div, comp.Code, comp.Desc);

            return row;
        }

        /// <summary>
        /// Only the four single-letter codes map to labels. Any other value, including null, falls
        /// through to an empty string.
        /// </summary>
        internal static string UserFriendlyDivTypeFromDivCode(string divCode) {
            switch (divCode) {
                case "L":
                    return Res.IXRERIO_UI_LABOR;
                case "H":
                    return Res.IXRERIO_UI_HOMEOWNER_LABOR;
                case "E":
                    return Res.IXRERIO_UI_EQUIPMENT;
                case "M":
                    return Res.IXRERIO_UI_MATERIAL;
            }
            return string.Empty;
        }

        /// <summary>
        /// Cast throws if ListData holds anything other than AssemblyItemsRow. With no match the
        /// result is null.
        /// </summary>
        private AssemblyItemsRow GetRowFromList(string code) {
            return this.ListData.Cast<AssemblyItemsRow>().FirstOrDefault(row => row.Code == code);
        }

        /// <summary>
        /// Linear scan that rebuilds each doc's key with BuildCode and returns the first doc that
        /// matches.
        /// </summary>
        private TransferItemAssemblyDoc GetItemAssemblyDoc(string selectedCode) {
            TransferItemAssemblyDoc asmDoc;
            if (this.TransferItemAct.ItemAssemblies.GetFirst(out asmDoc)) {
                do {
                    string code = AssemblyItemsModel.BuildCode(asmDoc);
                    if (code == selectedCode)
                        return asmDoc;
                } while (this.TransferItemAct.ItemAssemblies.GetNext(ref asmDoc));
            }
            return null;
        }

        internal delegate void SmartListSettingsChangedDelegate();
        /// <summary>
        /// Invoked at the end of each ModifySmartListSettings call, but only when a handler has
        /// been assigned.
        /// </summary>
        internal SmartListSettingsChangedDelegate SmartListSettingsChanged;
    }
}
