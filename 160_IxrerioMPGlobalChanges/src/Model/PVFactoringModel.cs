/*
 * Backs the page of activity factoring changes. It shows ChangeItems.NewActFactoring as rows in a
 * nested smart-list model, lets them be edited and writes them back on commit. Rows load along
 * this path: SetFieldsForCurrentItem, then _slModel.Update, then GetData, which runs PassData
 * (PopulateData) with RefreshList as the callback. FactorBy is stored on ActFactoring as a percent
 * number (15) and on FactoringRow as a fraction (0.15). The column shows it with the P2 format,
 * cell editing shows 15 again, and commit multiplies the row value by 100 to restore it.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using System;

namespace Ixrerio.MP.GlobalChanges.Model {
    public class PVFactoringModel : PVBaseModel {
        #region Constructors

        public PVFactoringModel([NotNull] GlobalEstChangesItems items)
            : base(items) {
            Init();
        }

        #endregion

        #region Properties

        internal PVFactoringSLModel SlModel { get { return _slModel; } }

        #endregion

        #region Private Functions

        private void Init() {
            // PassData points at PopulateData, so the nested model pulls its rows from ChangeItems
            // without holding a reference to this class.
            _slModel = new PVFactoringSLModel {PassData = PopulateData};
        }

        private void PopulateData(Action<IEnumerable<SmartListRow>> onGetDataComplete) {
            // Each ActFactoring becomes a FactoringRow; FactorBy is passed as stored and the row
            // constructor divides it by 100. The Cast matches the callback's SmartListRow element
            // type.
            List<SmartListRow> factoringRows =
                ChangeItems.NewActFactoring.Select((ActFactoring actFactoring) => new FactoringRow(actFactoring.Symbol, actFactoring.Description, actFactoring.Action, actFactoring.FactorBy)).Cast<SmartListRow>().ToList();
            onGetDataComplete(factoringRows);
        }

        protected override void SetFieldsForCurrentItem() {
            base.SetFieldsForCurrentItem();

            // The rows are reloaded every time a new item is shown.
            _slModel.Update();
        }

        protected override void CommitChangesForCurrentItem() {
            // NewActFactoring is rebuilt from the grid rather than patched, so any row no longer
            // in ListData is dropped. Example: a row FactorBy of 0.15 is written back as 15, and
            // the row's Act text becomes Description.
            ChangeItems.NewActFactoring.Clear();
            foreach (FactoringRow row in _slModel.ListData) {
                ChangeItems.NewActFactoring.Add(new ActFactoring {
                                                                     Symbol = row.Symbol,
                                                                     Description = row.Act,
                                                                     Action = row.Action,
                                                                     FactorBy = (row.FactorBy*100),
                                                                 });
            }

            // The factoring change is applied to the current item before the base commit runs.
            ChangeItems.MakeFactoringChangesForCurrentItem();
            base.CommitChangesForCurrentItem();
        }

        #endregion

        #region Private Field Declarations

        private PVFactoringSLModel _slModel;

        #region Nested type: PVFactoringSLModel

        internal class PVFactoringSLModel : SmartListModel {
            #region Constructors

            public PVFactoringSLModel() {
                Init();
            }

            #endregion

            #region Public Functions

            public void Update() {
                GetData(RefreshList);
            }

            public override string ModifyCellEditContents(SmartListRow parentRow, string cellName, string currentText) {
                // When editing FactorBy, the cell text shows the fraction times 100, so 0.15 edits
                // as "15" and matches the percent display; other columns, or a value that is not a
                // double, go to the base.
                if (cellName == FactoringRow.FACTOR_BY_COL) {
                    var factorBy = parentRow.GetColVal(cellName);
                    if (factorBy is double) {
                        // ToString uses the current culture, so the decimal separator follows the
                        // user's settings.
                        return ((double)factorBy * 100).ToString();
                    }
                }
                return base.ModifyCellEditContents(parentRow, cellName, currentText);
            }

            #endregion

            #region Internal Properties

            internal Action<Action<IEnumerable<SmartListRow>>> PassData;

            internal SmartListColumn ActSignCol;
            internal SmartListColumn ActCol;
            internal SmartListColumn ActionCol;
            internal SmartListColumn FactorByCol;

            #endregion

            #region Private Functions

            private void Init() {
                // The list shows only its grid: no group, button or search panel and no combo box.
                ShowGroupPanel = false;
                ShowButtonsPanel = false;
                ShowSearchPanel = false;
                ShowComboBox = false;
                Flags = SLFlags.SL_NONE;

                CreateColumns();
            }

            private void CreateColumns() {
                // The symbol column has an empty header and a fixed width of 30 on both bounds.
                ActSignCol = new SmartListColumn(FactoringRow.SYMBOL_COL, string.Empty, typeof (string),
                                                 false, false, false, false, true, true) {
                                                                                             MinWidth = 30,
                                                                                             MaxWidth = 30
                                                                                         };
                ColumnsList.Add(ActSignCol);

                ActCol = new SmartListColumn(FactoringRow.ACTIVITY_COL, RS.GEC_ACTIVITY, typeof (string),
                                             false, false, false, true, true, true) {
                                                                                        MinWidth = 150,
                                                                                        AutoWidth = true
                                                                                    };
                ColumnsList.Add(ActCol);

                ActionCol = new SmartListColumn(FactoringRow.ACTION_COL, RS.GEC_ACTION, typeof (ActFactoring.ActionType),
                                                false, false, false, true, true, false) {
                                                                                            MinWidth = 120,
                                                                                            AutoWidth = true
                                                                                        };
                ColumnsList.Add(ActionCol);

                // The "P2" format multiplies by 100 for display, so a stored 0.15 appears as 15.00
                // with a percent sign placed by culture.
                FactorByCol = new SmartListColumn(FactoringRow.FACTOR_BY_COL, RS.GEC_FAC, typeof (double),
                                                  false, false, false, true, true, false) {
                                                                                              MinWidth = 100,
                                                                                              FormatString = "P2",
                                                                                              AutoWidth = true
                                                                                          };
                ColumnsList.Add(FactorByCol);
            }

            #endregion

            #region Overrides of SmartListModel

            protected override void GetData(Action<IEnumerable<SmartListRow>> onGetDataComplete) {
                // WaitingForData is true only while the RunAction call is in progress.
                WaitingForData = true;
                SysAction.RunAction(PassData, onGetDataComplete);
                WaitingForData = false;
            }

            #endregion
        }

        #endregion

        #endregion
    }

    public class FactoringRow : SmartListRow {
        #region Constructors

        public FactoringRow(string symbol, string act, ActFactoring.ActionType action, double factorBy) {
            _symbol = symbol;
            _act = act;
            _action = action;
            // Example: a factorBy of 15 is stored as 0.15, the form the P2 column format expects.
            _factorBy = factorBy / 100;

            // Each row offers the Increase and Decrease names for its action dropdown.
            ActionList = new List<string>{
                ActFactoring.ActionType.Increase.ToString(),
                ActFactoring.ActionType.Decrease.ToString()
            };
        }

        #endregion

        #region Public Properties

        #region Columns

        public const string SYMBOL_COL = "Symbol";
        public const string ACTIVITY_COL = "Act";
        public const string ACTION_COL = "Action";
        public const string FACTOR_BY_COL = "FactorBy";

        #endregion

        public static string[] KeyColumns;

        public string Symbol {
            get { return _symbol; }
        }

        public string Act { get { return _act; } }

        public ActFactoring.ActionType Action { get { return _action; } }

        public double FactorBy { get { return _factorBy; } }

        public List<string> ActionList
        {
            get { return _actionList; }
            set
            {
                _actionList = value;
                OnChange("ActionList");
            }
        }

        #endregion

        #region Overrides of SmartListRow

        /// <summary>
        /// Any unknown column name throws.
        /// </summary>
        public override object GetColVal(string columnName) {
            switch (columnName) {
                case SYMBOL_COL:
                    return _symbol;
                case ACTIVITY_COL:
                    return _act;
                case ACTION_COL:
                    return _action;
                case FACTOR_BY_COL:
                    // FactorBy is returned as the stored fraction, not the percent number.
                    return _factorBy;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        #endregion

        #region Overrides of SmartListRow

        /// <summary>
        /// Rows are keyed only by the activity text, so two rows with the same activity share a
        /// key.
        /// </summary>
        public override string[] ColumnKeys { get { return _keyColumns; } }

        #endregion

        #region Private Properties

        private List<string> _actionList;
        #endregion

        #region Private Field Declarations

        private readonly string _symbol;
        private readonly string _act;
        private readonly ActFactoring.ActionType _action;
        private readonly double _factorBy;

        private static readonly string[] _keyColumns = new[] {
                ACTIVITY_COL
            };

        #endregion
    }
}
