/*
 * Drives a single-selection pick dialog showing one of four fixed code/description lists, chosen
 * by GenericSmartListType. The constructor configures panels, columns and buttons, then loads the
 * rows synchronously through GetData. After that it preselects the code currently stored on the
 * AdminInfoDoc and sets the dialog title. DialogResult starts as Cancel. After the dialog closes,
 * callers read GetSelectedRow, which yields a row only when exactly one is selected. The rows come
 * from GenericListRow, whose Value column is the key that the preselection is matched against.
 */
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System;
using System.Collections.Generic;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class GenericListModel : SmartListModel
    {

        /// <summary>
        /// Kept as fields after being added to ColumnsList, though nothing else in this class reads
        /// them back.
        /// </summary>
        private SmartListColumn _valueCol;
        private SmartListColumn _descriptionCol;

        /// <summary>
        /// Starts as Cancel in the constructor; only code in this assembly can change it.
        /// </summary>
        public Result DialogResult { get; internal set; }
        public GenericSmartListType SmartListType;

        /// <summary>
        /// Set only by the constructor, and only when adminInfoDoc is non-null and the list type is
        /// one of the four handled cases.
        /// </summary>
        [NotNull]
        internal string Title { get; set; }

        public GenericListModel([NotNull] AdminInfoDoc adminInfoDoc, GenericSmartListType smartListType)
        {
            DialogResult = Result.Cancel;
            SmartListType = smartListType;
            // Columns and buttons are configured before any rows are loaded.
            InitSmartList();
            // GetData hands the rows to RefreshList synchronously, so the list is filled before
            // the selection keys below are added.
            GetData(RefreshList);
            // With a null adminInfoDoc the rows still load, but nothing is preselected and Title
            // is not assigned.
            if (adminInfoDoc != null)
            {
                switch (smartListType)
                {
                    case GenericSmartListType.TypeList:
                        // The key is a one-element array because GenericListRow.ColumnKeys holds
                        // only the Value column. A stored Type of "3" therefore selects the row
                        // whose Value is "3".
                        SelectedKeys.Add(new object[] { adminInfoDoc.Type });
                        Title = RS.XC_UI_GEN_SLD_TYPE;
                        break;
                    case GenericSmartListType.ReasonList:
                        SelectedKeys.Add(new object[] { adminInfoDoc.Reason });
                        Title = RS.XC_UI_GEN_SLD_REASON;
                        break;
                    case GenericSmartListType.OriginList:
                        SelectedKeys.Add(new object[] { adminInfoDoc.Origin });
                        Title = RS.XC_UI_GEN_SLD_ORIGIN;
                        break;
                    case GenericSmartListType.CoverageCodeList:
                        SelectedKeys.Add(new object[] { adminInfoDoc.Coverage });
                        Title = RS.XC_UI_GEN_SLD_COV;
                        break;
                    // Any other list type gets no preselection and no title.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sealed because it is called from the constructor, so no subclass override can run before
        /// its own constructor has run. For a list type not handled here OnComplete is never
        /// invoked, and the list receives no rows.
        /// </summary>
        protected sealed override void GetData(Action<IEnumerable<SmartListRow>> OnComplete)
        {
            switch (SmartListType)
            {
                case GenericSmartListType.TypeList:
                    OnComplete(GetTypeList());
                    break;
                case GenericSmartListType.ReasonList:
                    OnComplete(GetReasonList());
                    break;
                case GenericSmartListType.OriginList:
                    OnComplete(GetOriginList());
                    break;
                case GenericSmartListType.CoverageCodeList:
                    OnComplete(GetCoverageCodeList());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The codes are strings so that leading zeros such as "056" survive matching against the
        /// stored Coverage value. Rows appear in the order written here, not sorted.
        /// </summary>
        [NotNull]
        private IEnumerable<SmartListRow> GetCoverageCodeList()
        {
            return new List<SmartListRow>
            {
                new GenericListRow("204",RS.XC_GSLD_COV_COLUMN_204),
                new GenericListRow("205",RS.XC_GSLD_COV_COLUMN_205),
                new GenericListRow("251",RS.XC_GSLD_COV_COLUMN_251),
                new GenericListRow("252",RS.XC_GSLD_COV_COLUMN_252),
                new GenericListRow("274",RS.XC_GSLD_COV_COLUMN_274),
                new GenericListRow("278",RS.XC_GSLD_COV_COLUMN_278),
                new GenericListRow("279",RS.XC_GSLD_COV_COLUMN_279),
                new GenericListRow("284",RS.XC_GSLD_COV_COLUMN_284),
                new GenericListRow("285",RS.XC_GSLD_COV_COLUMN_285),
                new GenericListRow("541",RS.XC_GSLD_COV_COLUMN_541),
                new GenericListRow("542",RS.XC_GSLD_COV_COLUMN_542),
                new GenericListRow("543",RS.XC_GSLD_COV_COLUMN_543),
                new GenericListRow("544",RS.XC_GSLD_COV_COLUMN_544),
                new GenericListRow("545",RS.XC_GSLD_COV_COLUMN_545),
                new GenericListRow("610",RS.XC_GSLD_COV_COLUMN_610),
                new GenericListRow("612",RS.XC_GSLD_COV_COLUMN_612),
                new GenericListRow("240",RS.XC_GSLD_COV_COLUMN_240),
                new GenericListRow("247",RS.XC_GSLD_COV_COLUMN_247),
                new GenericListRow("248",RS.XC_GSLD_COV_COLUMN_248),
                new GenericListRow("280",RS.XC_GSLD_COV_COLUMN_280),
                new GenericListRow("056",RS.XC_GSLD_COV_COLUMN_056),
                new GenericListRow("057",RS.XC_GSLD_COV_COLUMN_057),
                new GenericListRow("145",RS.XC_GSLD_COV_COLUMN_145),
                new GenericListRow("146",RS.XC_GSLD_COV_COLUMN_146),
                new GenericListRow("147",RS.XC_GSLD_COV_COLUMN_147),
                new GenericListRow("149",RS.XC_GSLD_COV_COLUMN_149),
                new GenericListRow("157",RS.XC_GSLD_COV_COLUMN_157),
                new GenericListRow("158",RS.XC_GSLD_COV_COLUMN_158),
                new GenericListRow("185",RS.XC_GSLD_COV_COLUMN_185),
                new GenericListRow("186",RS.XC_GSLD_COV_COLUMN_186),
                new GenericListRow("187",RS.XC_GSLD_COV_COLUMN_187),
                new GenericListRow("188",RS.XC_GSLD_COV_COLUMN_188),
                new GenericListRow("192",RS.XC_GSLD_COV_COLUMN_192),
                new GenericListRow("286",RS.XC_GSLD_COV_COLUMN_286),
                new GenericListRow("287",RS.XC_GSLD_COV_COLUMN_287),
                new GenericListRow("288",RS.XC_GSLD_COV_COLUMN_288),
                new GenericListRow("289",RS.XC_GSLD_COV_COLUMN_289),
                new GenericListRow("290",RS.XC_GSLD_COV_COLUMN_290),
                new GenericListRow("291",RS.XC_GSLD_COV_COLUMN_291),
                new GenericListRow("292",RS.XC_GSLD_COV_COLUMN_292),
                new GenericListRow("293",RS.XC_GSLD_COV_COLUMN_293),
                new GenericListRow("294",RS.XC_GSLD_COV_COLUMN_294),
                new GenericListRow("296",RS.XC_GSLD_COV_COLUMN_296),
                new GenericListRow("297",RS.XC_GSLD_COV_COLUMN_297),
                new GenericListRow("609",RS.XC_GSLD_COV_COLUMN_609)
            };
        }

        /// <summary>
        /// Origin codes run from "1" to "7", each paired with its resource text.
        /// </summary>
        [NotNull]
        private IEnumerable<SmartListRow> GetOriginList()
        {
            return new List<SmartListRow>
            {
                new GenericListRow("1",RS.XC_GSLD_ORIGIN_1),
                new GenericListRow("2",RS.XC_GSLD_ORIGIN_2),
                new GenericListRow("3",RS.XC_GSLD_ORIGIN_3),
                new GenericListRow("4",RS.XC_GSLD_ORIGIN_4),
                new GenericListRow("5",RS.XC_GSLD_ORIGIN_5),
                new GenericListRow("6",RS.XC_GSLD_ORIGIN_6),
                new GenericListRow("7",RS.XC_GSLD_ORIGIN_7)
            };
        }

        /// <summary>
        /// Reason codes run from "1" to "6".
        /// </summary>
        [NotNull]
        private IEnumerable<SmartListRow> GetReasonList()
        {
            return new List<SmartListRow>
            {
                new GenericListRow("1",RS.XC_GSLD_REASON_1),
                new GenericListRow("2",RS.XC_GSLD_REASON_2),
                new GenericListRow("3",RS.XC_GSLD_REASON_3),
                new GenericListRow("4",RS.XC_GSLD_REASON_4),
                new GenericListRow("5",RS.XC_GSLD_REASON_5),
                new GenericListRow("6",RS.XC_GSLD_REASON_6),
            };
        }

        /// <summary>
        /// Only the codes "1", "3", "5" and "9" are offered. A stored Type outside these matches no
        /// row, so nothing is preselected.
        /// </summary>
        [NotNull]
        private IEnumerable<SmartListRow> GetTypeList()
        {
            return new List<SmartListRow>
            {
                new GenericListRow("1",RS.XC_GSLD_TYPE_1),
                new GenericListRow("3",RS.XC_GSLD_TYPE_3),
                new GenericListRow("5",RS.XC_GSLD_TYPE_5),
                new GenericListRow("9",RS.XC_GSLD_TYPE_9),
            };
        }

        /// <summary>
        /// Sets single selection, a visible search panel and a visible button panel, and hides the
        /// group panel and combo box. The button list is docked right and the grid height is fixed
        /// at 300.
        /// </summary>
        private void InitSmartList()
        {
            ShowGroupPanel = false;
            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowComboBox = false;
            AllowMultipleSelection = false;
            ButtonListDockingSide = ButtonListDockSide.Right;
            InitColumn();
            SetButtonsAndOptions();
            ForcedGridHeight = 300;
        }

        private void InitColumn()
        {
            // The column name must equal GenericListRow.VALUE_COL, because GetColVal throws for
            // any other name. This column sizes to its content with a 50-pixel floor.
            _valueCol = new SmartListColumn(GenericListRow.VALUE_COL, RS.XC_UI_GEN_SLD_VALUE, typeof(string), true, false, false, true, true, true)
            {
                AutoWidth = true,
                MinWidth = 50
            };
            ColumnsList.Add(_valueCol);

            // The description column starts at a fixed 200 pixels and keeps a 100-pixel minimum.
            _descriptionCol = new SmartListColumn(GenericListRow.DESCRIPTION_COL, RS.XC_UI_GEN_SLD_DESC, typeof(string), true, false, false, true, true, true)
            {
                Width = 200,
                MinWidth = 100
            };
            ColumnsList.Add(_descriptionCol);
        }

        /// <summary>
        /// Strips the edit, view, open, add, delete and options buttons, so the list serves only
        /// for picking an existing entry.
        /// </summary>
        private void SetButtonsAndOptions()
        {
            var buttonsToRemove = new List<ButtonController>
            {
        EditButton,
        ViewButton,
        OpenButton,
        AddButton,
        DeleteButton,
        OptionsButton,
      };

            RemoveButtons(buttonsToRemove);
        }

        /// <summary>
        /// Returns null when nothing is selected, when several rows are selected, or when the one
        /// selected row is not a GenericListRow.
        /// </summary>
        [CanBeNull]
        public GenericListRow GetSelectedRow()
        {
            var selectedRows = GetSelectedRows();
            if (selectedRows != null && selectedRows.Count == 1)
            {
                return selectedRows[0] as GenericListRow;
            }
            return null;
        }
    }
}
