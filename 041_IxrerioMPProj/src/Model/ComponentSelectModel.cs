/*
 * Builds a read-only, single-selection pick list of the price-list components of one division
 * (equipment, labor or material). It also keeps a set of component keys in step with the row the
 * user selects. Construction stores the price list, initial keys and flags, and settles the
 * division and its display name. It then sets the title, columns and panels, loads the rows and
 * marks the initial keys as selected. Row text comes from the price list document through the
 * translator of the injected state, which turns codes, descriptions and units into display text.
 * Each selection change rebuilds SelectedCmpKeys from the selected rows' Code values, tagged with
 * the division's type letter.
 */
using Core.Data;
using Core.Data.Enums;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System;
using System.Collections.Generic;
using System.Windows;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    public class ComponentSelectModel : SmartListModel
    {
        #region Static Fields

        private const int DEVICE_INDEPENDENT_UNITS_PER_INCH = 96;

        #endregion

        #region Fields

        /// <summary>
        /// Supplies the Translator used for every row's code, description and unit, so it must be
        /// assigned before GetData runs; InitComponentSelectModel sets it before InitSmartList.
        /// </summary>
        IXm8State _xm8State;

        /// <summary>
        /// Display name of the division, set by SetTypes and read by InitTitle to build the title.
        /// </summary>
        string _smartListTypeName;

        /// <summary>
        /// When true and the division is labor, InitColumn adds the BSCHours column.
        /// </summary>
        bool _showBsc;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes DivTypeEnum.Unknown, so SetTypes derives the division from the first selected
        /// key, or falls back to labor when no keys are given.
        /// </summary>
        public ComponentSelectModel(PriceList pl, [NotNull] CmpKeys selected, SLFlags flags, [NotNull] IXm8State xm8State, bool showBsc)
            : base(SmartListIDEnum.XM8CmpDlgID)
        {
            InitComponentSelectModel(pl, selected, flags, DivTypeEnum.Unknown, xm8State, showBsc);
        }

        public ComponentSelectModel(PriceList pl, [NotNull] CmpKeys selected, SLFlags flags, DivTypeEnum div, [NotNull] IXm8State xm8State, bool showBsc)
            : base(SmartListIDEnum.XM8CmpDlgID)
        {
            InitComponentSelectModel(pl, selected, flags, div, xm8State, showBsc);
        }

        void InitComponentSelectModel(PriceList pl, [NotNull] CmpKeys selected, SLFlags flags, DivTypeEnum div, [NotNull] IXm8State xm8State, bool showBsc)
        {
            Pricelist = pl;
            SelectedCmpKeys = selected;
            // Keeps flags already set on the base, adds the caller's, and always adds SL_NO_EDIT,
            // so the list stays non-editable whatever the caller passes.
            Flags |= flags | SLFlags.SL_NO_EDIT;
            Div = div;
            this._xm8State = xm8State;
            _showBsc = showBsc;

            // SetTypes must run before InitSmartList because the title reads _smartListTypeName
            // and both InitColumn and GetData branch on Div.
            SetTypes();
            InitSmartList();
        }

        void InitSmartList()
        {
            InitTitle();
            InitColumn();

            // Setting 
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowComboBox = false;
            ShowButtonsPanel = true;

            AllowMultipleSelection = false;
            ShowRowIndicator = false;
            ButtonListDockingSide = ButtonListDockSide.Bottom;

            RemoveOptions(new List<ContextMenuController>{ CutMni, CopyMni, PasteMni, DuplicateMni });
            RemoveButtons(new List<ButtonController>{ OpenButton, this.OptionsButton });

            // GetData calls RefreshList synchronously with the loaded rows, so the list is filled
            // before InitSelections marks the initial keys.
            GetData(RefreshList);
            InitSelections();
        }

        void InitTitle()
        {
            string title = RS.PL_UI_COMPONENT_SMARTLIST(_smartListTypeName);
            Title = title;
        }

        void SetTypes()
        {
            // Only an Unknown division is inferred, and the first key alone decides it. Type "M"
            // gives Material, "E" gives Equipment, and any other type gives Labor; later keys are
            // not examined. For example, keys [E:101, M:7] resolve to Equipment. With no keys the
            // division is Labor.
            if (Div == DivTypeEnum.Unknown)
            {
                if (SelectedCmpKeys.Count > 0)
                {
                    CmpKey aKey = SelectedCmpKeys.Get(0);
                    if (aKey.Type == "M")
                        Div = DivTypeEnum.Material;
                    else if (aKey.Type == "E")
                        Div = DivTypeEnum.Equipment;
                    else
                        Div = DivTypeEnum.Labor;
                }
                else
                    Div = DivTypeEnum.Labor;
            }

            // Any division other than Material or Equipment gets the labor display name, including
            // values that GetData has no case for.
            if (Div == DivTypeEnum.Material)
                _smartListTypeName = RS.PL_UI_MATERIAL;
            else if (Div == DivTypeEnum.Equipment)
                _smartListTypeName = RS.PL_UI_EQUIPMENT;
            else
                _smartListTypeName = RS.PL_UI_LABOR;

        }

        void InitColumn()
        {
            // Column names must equal the ComponentSmartListRow column constants, since rows
            // answer GetColVal by exactly these strings.
            CodeColumn = new SmartListColumn("Code",
                RS.PL_UI_CODE,
                typeof(string), true, false, true, true, true, true);
            CodeColumn.AutoWidth = true;
            ColumnsList.Add(CodeColumn);

            // Columns
            this.DescColumn = new SmartListColumn("Description",
               RS.PL_UI_DESCRIPTION,
               typeof(string), false, false, false, true, true, true);

            this.DescColumn.Width = 288;
            ColumnsList.Add(this.DescColumn);

            this.UnitPriceColumn = new SmartListColumn("UnitPrice",
              RS.PL_UI_UNIT_PRICE,
              typeof(string), false, false, false, true, true, true);
            this.UnitPriceColumn.AutoWidth = true;
            ColumnsList.Add(this.UnitPriceColumn);

            this.UnitColumn = new SmartListColumn("Unit",
              RS.PL_UI_UNIT,
              typeof(string), false, false, false, false, true, true);
            this.UnitColumn.AutoWidth = true;
            ColumnsList.Add(this.UnitColumn);

            this.TaxableColumn = new SmartListColumn("Taxable",
               RS.PL_UI_TAXABLE,
               typeof(string), false, false, false, true, true, true);

            this.TaxableColumn.AutoWidth = true;
            ColumnsList.Add(this.TaxableColumn);

            // BSCHours appears only for labor lists with _showBsc set; LaborSmartListRow carries
            // the value in every case, but it is visible only when this column exists.
            if (DivTypeEnum.Labor == this.Div && this._showBsc)
            {
                this.BSCHoursColumn = new SmartListColumn("BSCHours",
                    RS.PL_UI_BSC_HOURS,
                    typeof(string), false, false, false, true, true, true);

                this.BSCHoursColumn.AutoWidth = true;
                ColumnsList.Add(this.BSCHoursColumn);
            }

            // ContractorSupplied is added for every material list, matching the extra value
            // carried by MaterialSmartListRow.
            if (DivTypeEnum.Material == this.Div)
            {
                this.ContractorSuppliedColumn = new SmartListColumn("ContractorSupplied",
                  RS.PL_UI_CS,
                  typeof(string), false, false, false, true, true, true);
                this.ContractorSuppliedColumn.AutoWidth = true;
                this.ColumnsList.Add(this.ContractorSuppliedColumn);
            }

        }

        void InitSelections()
        {
            // Each initial key becomes a one-element key array holding only its code, matching the
            // single Code key column that ComponentSmartListRow reports; the key's type letter is
            // not used here.
            SelectedKeys.Clear();
            for (int i = 0; i < SelectedCmpKeys.Count; i++)
            {
                CmpKey key = SelectedCmpKeys.Get(i);
                SelectedKeys.Add(new object[]{ key.Code });
            }
        }

        #endregion

        #region Properties

        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// The instance passed to the constructor is kept and is cleared and refilled in place on
        /// each selection change, so the caller sees the current selection through its own
        /// reference.
        /// </summary>
        public CmpKeys SelectedCmpKeys { get; private set; }
        internal string Title { get; private set; }
        internal PriceList Pricelist { get; private set; }

        public DivTypeEnum Div { get; private set; }

        public SmartListColumn CodeColumn { get; set; }

        public SmartListColumn DescColumn { get; set; }
        public SmartListColumn UnitColumn { get; set; }
        public SmartListColumn UnitPriceColumn { get; set; }
        public SmartListColumn TaxableColumn { get; set; }
        public SmartListColumn BSCHoursColumn { get; set; }
        public SmartListColumn ContractorSuppliedColumn { get; set; }
 
        #endregion
       
        #region SmartListModel Members
        #region Data
        /// <summary>
        /// Lazily yields one row per equipment component, in document order. The unit price is
        /// formatted with "F"; for example, 12.5 becomes "12.50" under a culture with two default
        /// decimals.
        /// </summary>
        [NotNull]
        IEnumerable<SmartListRow> GetEquipmentDataForSmartList()
        {
            foreach (EquipmentComponentDoc cmp in Pricelist.PLDoc.Components.EquipmentComponents)
            {
                string code = _xm8State.Translator.CmpCodeToDisplay("E", cmp.Code);
                string desc = _xm8State.Translator.CmpDescToDisplay("E", cmp.Code, cmp.Desc);
                string unit = cmp.Unit;
                unit = _xm8State.Translator.UnitCodeToDisplay(unit);
                EquipmentSmartListRow row = new EquipmentSmartListRow(
                    code,
                    desc,
                    unit,
                    cmp.UnitPrice.ToString("F"),
                    SysString.GetYesNoDisplay(cmp.Taxable));
                yield return row;
            }
        }

        /// <summary>
        /// Labor rows have no stored unit price. Calculate.Lab derives it from the component's base
        /// rate, markup and the burden the price list returns for that component, and the result is
        /// formatted with "F". BSCQty fills the BSCHours value whether or not that column is shown.
        /// </summary>
        [NotNull]
        IEnumerable<SmartListRow> GetLaborDataForSmartList()
        {
            foreach (LaborComponentDoc cmp in Pricelist.PLDoc.Components.LaborComponents)
            {
                string code = _xm8State.Translator.CmpCodeToDisplay("L", cmp.Code);
                string desc = _xm8State.Translator.CmpDescToDisplay("L", cmp.Code, cmp.Desc);
                string unit = cmp.Unit;
                unit = _xm8State.Translator.UnitCodeToDisplay(unit);
                LaborSmartListRow row = new LaborSmartListRow(
                    code,
                    desc,
                    unit,
                    Calculate.Lab(cmp.LabBase, cmp.LabMarkup, Pricelist.GetLaborBurden(cmp)).ToString("F"),
                    SysString.GetYesNoDisplay(cmp.Taxable),
                    cmp.BSCQty.ToString("F")
                    );
                yield return row;
            }
        }

        /// <summary>
        /// Material rows add the contractor-supplied flag as Yes/No display text, alongside the
        /// same code, description, unit, price and taxable values that equipment rows carry.
        /// </summary>
        [NotNull]
        IEnumerable<SmartListRow> GetMaterialDataForSmartList()
        {
            foreach (MaterialComponentDoc cmp in Pricelist.PLDoc.Components.MaterialComponents)
            {
                string code = _xm8State.Translator.CmpCodeToDisplay("M", cmp.Code);
                string desc = _xm8State.Translator.CmpDescToDisplay("M", cmp.Code, cmp.Desc);
                string unit = cmp.Unit;
                unit = _xm8State.Translator.UnitCodeToDisplay(unit);
                MaterialSmartListRow row = new MaterialSmartListRow(
                    code,
                    desc,
                    unit,
                    cmp.UnitPrice.ToString("F"),
                    SysString.GetYesNoDisplay(cmp.Taxable),
                    SysString.GetYesNoDisplay(cmp.ContractorSupplied)
                    );
                yield return row;
            }
        }

        /// <summary>
        /// After the selection is changed, this method will be called. 
        /// </summary>
        public override void RowSelectionChanged()
        {
            base.RowSelectionChanged();

            // A null or empty selection clears the keys and returns. Otherwise the keys are
            // cleared and rebuilt from the rows, so old and new selections never mix.
            List<SmartListRow> rows = GetSelectedRows();

            if (rows == null || rows.Count < 1)
            {
                SelectedCmpKeys.Clear();
                return;
            }

            SelectedCmpKeys.Clear();
            setSelectedItemKeys(rows);
        }

        void setSelectedItemKeys([NotNull]List<SmartListRow> selectedRows)
        {
            // The type letter mirrors the mapping in SetTypes: equipment gives "E", material gives
            // "M", and every other division gives "L".
            string type;
            switch (Div)
            {
                case(DivTypeEnum.Equipment):
                    {
                        type = "E";
                        break;
                    }
                case (DivTypeEnum.Material):
                    {
                        type = "M";
                        break;
                    }
                default:
                    {
                        type = "L";
                        break;
                    }
            }

            foreach (SmartListRow row in selectedRows)
            {
                // Rows that aren't component rows are skipped. The code read back is the row's
                // Code value, which is the display code produced by CmpCodeToDisplay when the row
                // was built.
                ComponentSmartListRow cRow = row as ComponentSmartListRow;
                if (cRow != null)
                {
                    string code = (string)cRow.GetColVal("Code");
                    SelectedCmpKeys.Add(type, code);
                }
            }
        }
        
        /// <summary>
        /// Materializes the lazy row sequence for the current division into a list and passes it to
        /// the callback synchronously. A Div outside the three cases leaves the list empty, and the
        /// callback still runs with no rows.
        /// </summary>
        protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            var rows = new List<SmartListRow>();
            switch(Div)
            {
                case(DivTypeEnum.Equipment):
                    {
                        rows = new List<SmartListRow>(GetEquipmentDataForSmartList());
                        break;
                    }
                case (DivTypeEnum.Labor):
                    {
                        rows = new List<SmartListRow>(GetLaborDataForSmartList());
                        break;
                    }
                case (DivTypeEnum.Material):
                    {
                        rows = new List<SmartListRow>(GetMaterialDataForSmartList());
                        break;
                    }
            }

            OnGetDataComplete(rows);
        }
        #endregion

        #endregion

    }
}
