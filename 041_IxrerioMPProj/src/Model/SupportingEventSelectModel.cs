/*
 * Lets the user pick supporting events of one division from a price list in a searchable list. The
 * abstract base sets up the list and its three columns, applies the flag checks that decide how
 * many selections are acceptable, and turns the chosen code back into a SupportingEventModel. Each
 * subclass constructor loads rows from its division's collection through GetData, then marks the
 * entries already held in the shared SptKeys. As the user selects, RowSelectionChanged rewrites
 * both SelectedKeys and that SptKeys, so the caller sees the current selection in the object it
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP.Model;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;


namespace Ixrerio.MP.Proj.Model
{
    public abstract class SupportingEventSelectModel : SmartListModel
    {
        protected PriceList _pl;
        /// <summary>
        /// Kept by reference from the caller; InitSelections reads it, and RowSelectionChanged
        /// clears and refills it.
        /// </summary>
        protected SptKeys _selected;

        protected LaborEfficienciesType _labEff;
        protected IXm8State _xm8State;
       
        protected SupportingEventSelectModel(PriceList pl, SptKeys selected, SLFlags flags, DivTypeEnum div,
          LaborEfficienciesType labEff, IXm8State xm8State, SmartListIDEnum smartListID)
            :
            base(smartListID)
        {
            _pl = pl;
            _selected = selected;
            _xm8State = xm8State;
            _labEff = labEff;

            // Or-ing keeps any flags already set on the list and adds the caller's; HasFlags later
            // tests the combined value.
            Flags |= flags;
            Div = div;

            InitSmartListProperties();
            InitColumn();           
        }

        /// <summary>
        /// Init smart list properties
        /// </summary>
        private void InitSmartListProperties()
        {
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowComboBox = false;
            ShowButtonsPanel = true;
            AllowMultipleSelection = false;           
            ShowRowIndicator = false;
            ButtonListDockingSide = ButtonListDockSide.Bottom;
            RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });
            RemoveButtons(new List<ButtonController> { OpenButton, OptionsButton });
        }

        private void InitColumn()
        {
            // The column names must match the SupportingEventListRow constants, because rows
            // answer GetColVal only for those names.
            SmartListColumn column = new SmartListColumn(SupportingEventListRow.CODE_COL, RS.PL_UI_CODE, typeof(string), true, false, false, true, true, true);
            column.AutoWidth = true;           
            ColumnsList.Add(column);

            column = new SmartListColumn(SupportingEventListRow.DESCRIPTION_COL, RS.PL_UI_DESCRIPTION, typeof(string), false, false, false, true, true, true);
            column.AutoWidth = true;            
            ColumnsList.Add(column);

            column = new SmartListColumn(SupportingEventListRow.RATE_COL, RS.PL_UI_RATE, typeof(double), false, false, false, true, true, true);
            column.AutoWidth = true;            
            ColumnsList.Add(column);          
        }       
             

        /// <summary>
        /// DialogAccepted property
        /// </summary>      
        public bool DialogAccepted { get; set; }
               
        /// <summary>
        /// Div property
        /// </summary>      
        public DivTypeEnum Div { get; protected set; }
       

        /// <summary>
        /// Util method to chk if selection is valid
        /// </summary>
        /// <param name="reason"></param>
        /// <returns></returns>
        internal bool IsSelectionValid(out string reason)
        {
            reason = String.Empty;

            // Zero selections pass only with SL_OK_NONE_SELECTED, two or more only with
            // SL_OK_MULTIPLE, and one selection always passes; for example, with only
            // SL_OK_MULTIPLE set and nothing selected, the result is false with the at-least-one
            // message.
            switch (SelectedKeys.Count)
            {
                case 0:
                    if (!HasFlags(SLFlags.SL_OK_NONE_SELECTED))
                    {
                        reason = RS.PL_UI_SEL_AT_LEAST_1_SPT;
                        return false;
                    }                    
                    break;

                case 1:
                    return true;       // Only One selected

                default:
                    if (!HasFlags(SLFlags.SL_OK_MULTIPLE))
                    {
                        reason = RS.PL_UI_SEL_ONLY_1_SPT;
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Get the selected SupportingEventModel
        /// </summary>
        /// <returns></returns>
        internal SupportingEventModel GetSelectedSupportingEventModel(out string error)
        {
            // Returns null in two ways: with an error when the selection is invalid, and with an
            // empty error when nothing is selected but the flags allow it. With several
            // selections, only the first key is used.
            if (!IsSelectionValid(out error))
            {
                return null;
            }

            if (SelectedKeys.Count < 1)
            {
                return null;
            }

            // Each key is an object array holding the code, as built by InitSelections and
            // RowSelectionChanged.
            string code = (String)SelectedKeys[0][0];
            error = string.Empty;
            SupportingEventDoc sptDoc;
            bool result;

            // Any Div other than Equipment and Material, including Labor, is looked up as a labor
            // event.
            switch (Div)
            {
                case DivTypeEnum.Equipment:
                    EquipmentSupportingEventDoc eCodeDoc;
                    result = _pl.GetEquipmentSupportingEvent(code, out eCodeDoc);
                    sptDoc = eCodeDoc;
                    break;

                case DivTypeEnum.Material:
                    MaterialSupportingEventDoc mCodeDoc;
                    result = _pl.GetMaterialSupportingEvent(code, out mCodeDoc);
                    sptDoc = mCodeDoc;
                    break;
                
                default:
                    LaborSupportingEventDoc codeDoc;
                    result = _pl.GetLaborSupportingEvent(code, out codeDoc);
                    sptDoc = codeDoc;
                    break;
            }

            // Requires both a true result and a non-null document; otherwise the error names the
            // code that was not found.
            if (result && sptDoc != null)
            {               
                SupportingEventModel model = new SupportingEventModel(sptDoc, _labEff, _xm8State);
                return model;
            }

            error = RS.PL_UI_CANT_FIND_SPT(code);
            return null;
        }

        /// <summary>
        /// Init selections
        /// </summary>
        protected void InitSelections()
        {
            // Copies each code in the shared SptKeys into SelectedKeys as a one-element key, in
            // the order Get returns them; the type part of each SptKey is dropped.
            SelectedKeys.Clear();
            for (int i = 0; i < _selected.Count; i++)
            {
                var key = _selected.Get(i);
                this.SelectedKeys.Add(new object[] { key.Code });
            }
        }

        private bool HasFlags(SLFlags flags)
        {
            // True only when every bit of flags is set in Flags: with flags A|B and Flags A,
            // (A|B)&A is A, which differs from A|B, so the result is false.
            return flags == (flags & Flags);
        }

        /// <summary>
        /// Override to provide selection update in _selected
        /// </summary>
        public override void  RowSelectionChanged()
        {
            // Both selections are emptied first, so rows no longer selected drop out; if
            // GetSelectedRows returns null, both stay empty and the base handler is not called.
            this.SelectedKeys.Clear();
            _selected.Clear();

            List<SmartListRow> rows = GetSelectedRows();
            if (rows == null)
            {
                return;
            }

            // Each stored SptKey pairs the division's type code with the row's Code; SptKeys.Add
            // ignores a pair it already holds.
            String sptType = DivType.GetDivTypeCode(Div) ;

            foreach (SmartListRow row in rows)
            {
                // The cast expects every row in this list to be a SupportingEventListRow, which is
                // how GetData builds them.
                SupportingEventListRow sptRow = (SupportingEventListRow)row;
                this.SelectedKeys.Add(new object[] { sptRow.Code });
                _selected.Add(sptType, sptRow.Code);
            }

            base.RowSelectionChanged();        }
    }

    public class EquipmentSupEventSelectModel : SupportingEventSelectModel
    {
       public EquipmentSupEventSelectModel(PriceList pl, SptKeys selected, SLFlags flags, LaborEfficienciesType labEff, IXm8State xm8State)
            :
            base(pl, selected, flags, DivTypeEnum.Equipment, labEff, xm8State, SmartListIDEnum.SptEquipment)
        {
            // Rows are loaded before InitSelections writes SelectedKeys from the shared SptKeys.
            GetData(RefreshList);           
            InitSelections();
        }

        /// <summary>
        /// Walks the price list's equipment events with a GetFirst/GetNext cursor and builds one
        /// row per event, with the code and description passed through the translator. It hands the
        /// rows to the callback before returning, and an empty collection yields an empty list.
        /// </summary>
        protected sealed override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            EquipmentSupportingEventDoc eCodeDoc;
            List<SmartListRow> rows = new List<SmartListRow>();

            if (_pl.PLDoc.SupportingEvents.EquipmentSupportingEvents.GetFirst(out eCodeDoc))
            {
                do
                {  
                    SupportingEventListRow row = new SupportingEventListRow(_xm8State.Translator.CmpCodeToDisplay("E", eCodeDoc.Code),
                        _xm8State.Translator.CmpDescToDisplay("E", eCodeDoc.Code, eCodeDoc.Desc), eCodeDoc.Rate);
                    rows.Add(row);
                }
                while (_pl.PLDoc.SupportingEvents.EquipmentSupportingEvents.GetNext(ref eCodeDoc));
            }
            OnGetDataComplete(rows);
        }
    }

    public class MaterialSupEventSelectModel : SupportingEventSelectModel
    {
        public MaterialSupEventSelectModel(PriceList pl, SptKeys selected, SLFlags flags, LaborEfficienciesType labEff, IXm8State xm8State)
            :
            base(pl, selected, flags, DivTypeEnum.Material, labEff, xm8State, SmartListIDEnum.SptMaterial)
        {
            GetData(RefreshList);
            InitSelections();
        }

        /// <summary>
        /// Builds rows from the price list's material events with the same cursor pattern as the
        /// equipment list.
        /// </summary>
        protected sealed override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            MaterialSupportingEventDoc eCodeDoc;
            List<SmartListRow> rows = new List<SmartListRow>();

            if (_pl.PLDoc.SupportingEvents.MaterialSupportingEvents.GetFirst(out eCodeDoc))
            {
                do
                {
                    SupportingEventListRow row = new SupportingEventListRow(_xm8State.Translator.CmpCodeToDisplay("E", eCodeDoc.Code),
                        _xm8State.Translator.CmpDescToDisplay("E", eCodeDoc.Code, eCodeDoc.Desc), eCodeDoc.Rate);
                    rows.Add(row);
                }
                while (_pl.PLDoc.SupportingEvents.MaterialSupportingEvents.GetNext(ref eCodeDoc));
            }
            OnGetDataComplete(rows);
        }
    }

    public class LaborSupEventSelectModel : SupportingEventSelectModel
    {
        public LaborSupEventSelectModel(PriceList pl, SptKeys selected, SLFlags flags, LaborEfficienciesType labEff, IXm8State xm8State)
            :
            base(pl, selected, flags, DivTypeEnum.Labor, labEff, xm8State, SmartListIDEnum.SptLabor)
        {
            GetData(RefreshList);            
            InitSelections();
        }

        protected sealed override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            LaborSupportingEventDoc eCodeDoc;
            List<SmartListRow> rows = new List<SmartListRow>();

            if (_pl.PLDoc.SupportingEvents.LaborSupportingEvents.GetFirst(out eCodeDoc))
            {
                do
                {
                    // Description and rate come from GetDesc and GetRate for the efficiency type
                    // passed to the constructor, unlike the equipment and material lists, which
                    // show the plain Desc and Rate.
                    SupportingEventListRow  row = new SupportingEventListRow(_xm8State.Translator.CmpCodeToDisplay("L", eCodeDoc.Code), 
                        _xm8State.Translator.CmpDescToDisplay("L", eCodeDoc.Code, eCodeDoc.GetDesc(_labEff)), eCodeDoc.GetRate(_labEff));
                    rows.Add(row);
                }
                while (_pl.PLDoc.SupportingEvents.LaborSupportingEvents.GetNext(ref eCodeDoc));
            }
            OnGetDataComplete(rows);
        }
    }
}
