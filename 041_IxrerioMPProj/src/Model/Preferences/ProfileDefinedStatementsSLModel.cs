/*
 * Shows the profile's default statements as an editable list, with one row per StatementDoc in
 * projDefaults.StatementsDefault and columns for state, opening statement and closing statement.
 * The constructor builds the columns, sets the flags and trims the menus and buttons, then fills
 * the list from the statements document. AddStatement and OnDelete change the statements document
 * and the row list together, so the two stay in step. EditStatement changes only rows, but each
 * row setter writes the new value into the StatementDoc that row wraps. Rows are matched to
 * documents by State, so State acts as the key throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class ProfileDefinedStatementsSLModel : SmartListModel
    {
        public ProfileDefinedStatementsSLModel(
                bool readOnly,
                [NotNull]ProjDefaultsDoc projDefaults,
                [NotNull]IXm8State xm8State)
        {
            this.DefaultStatements = projDefaults.StatementsDefault;
            this.XM8State = xm8State;

            // InitColumns reads XM8State to decide the closing column, so it must run after the
            // two assignments above; called earlier, it would dereference a null state.
            this.InitColumns();

            this.Flags = SLFlags.SL_NONE; // HasKeys, SummaryRow: no SLFlags member of that meaning, and nothing reads them
            if (readOnly)
                this.Flags |= SLFlags.SL_READ_ONLY;

            ShowGroupPanel = false;
            ShowButtonsPanel = true;
            ShowSearchPanel = false;
            ShowRowIndicator = false;

            // The options and buttons listed in these two calls are taken out, so these lists
            // decide which actions the user can reach from the grid.
            this.RemoveOptions(new List<ContextMenuController>()
                               {
                                       DuplicateMni,
                                       CutMni,
                                       CopyMni,
                                       PasteMni,
                                       SendToMni,
                                       PrintSmartListMni,
                                       PrintPreviewMni,
                                       ExcelMni,
                                       CountMni,
                                       SelectAllMni,
                                       RefreshMni,
                                       ResetToDefaultsMni,
                                       OtherOptionsMni
                               });
            this.RemoveButtons(new List<ButtonController>()
                               {
                                       CancelButton,
                                       ViewButton,
                                       OpenButton,
                                       OkButton,
                                       OptionsButton
                               });

            // Rows are built only once, here. Later changes go through AddStatement, EditStatement
            // and OnDelete, which update ListData directly.
            SetListData(CreateRows());
        }

        /// <summary>
        /// Each StatementDoc is wrapped in a row that keeps a reference to it, so row edits write
        /// back into DefaultStatements. An empty statements document gives an empty list.
        /// </summary>
        private IEnumerable<SmartListRow> CreateRows()
        {
            List<SmartListRow> rows = new List<SmartListRow>();
            foreach (StatementDoc doc in DefaultStatements)
            {
                rows.Add(new ProfileDefinedStatementsSLRow(doc));
            }

            return rows;
        }

        private void InitColumns()
        {
            ColumnsList.Add(new SmartListColumn(ProfileDefinedStatementsSLRow.STATE_COL, RS.CONTACT_STATE, typeof(string),
                                                true, false, false, true, true, true));
            ColumnsList.Add(new SmartListColumn(ProfileDefinedStatementsSLRow.OPENING_COL, RS.PROJ_UI_MOS, typeof(string),
                                                true, false, false, true, true, true));
            // The closing column is shown only when this feature is available. Rows still hold and
            // write the closing statement either way.
            if (XM8State.IsAvailable(AvailableEnum.ProfileDefinedClosingStatements))
            {
                ColumnsList.Add(new SmartListColumn(ProfileDefinedStatementsSLRow.CLOSING_COL, RS.PROJ_UI_MCS,
                                                    typeof(string), true, false, false, true, true, true));
            }
        }

        #region Accessors

        internal StatementsDoc DefaultStatements { get; private set; }

        internal IXm8State XM8State { get; private set; }

        #endregion // End of Accessors.

        #region Methods

        /// <summary>
        /// Adds the statement to both the statements document and the list, so the grid and the
        /// saved defaults match. No check is made here for a State that is already present.
        /// </summary>
        internal void AddStatement([NotNull]StatementDoc statement)
        {
            DefaultStatements.Add(statement);
            ListData.Add(new ProfileDefinedStatementsSLRow(statement));
        }

        /// <summary>
        /// Finds rows by their current State, which is the old key, and copies all three fields
        /// from editedDetails. The row setters also update each row's StatementDoc. If two rows
        /// share the state, both are updated; if none matches, nothing changes. Example: editing
        /// state "TX" to "OK" renames that row and its document.
        /// </summary>
        internal void EditStatement(string state, [NotNull]StatementDoc editedDetails)
        {
            IEnumerable<ProfileDefinedStatementsSLRow> selectedRows =
                    ListData.Select(smartListRow => smartListRow as ProfileDefinedStatementsSLRow).Where(
                            row => row != null && row.State == state);
            foreach (ProfileDefinedStatementsSLRow selectedRow in selectedRows)
            {
                selectedRow.State = editedDetails.State;
                selectedRow.OpeningStatementName = editedDetails.OpeningStatement;
                selectedRow.ClosingStatementName = editedDetails.ClosingStatement;
            }
        }

        /// <summary>
        /// Builds a new StatementDoc from the first selected row's values instead of returning the
        /// row's own document, so changing the result does not change the list. Returns null when
        /// nothing is selected or the first selected row is not a statements row.
        /// </summary>
        [CanBeNull]
        internal StatementDoc GetSelectedStatementDoc()
        {
            List<SmartListRow> selectedRows = GetSelectedRows();
            if (selectedRows.Count > 0)
            {
                ProfileDefinedStatementsSLRow selectedRow = selectedRows[0] as ProfileDefinedStatementsSLRow;
                if (selectedRow != null)
                {
                    StatementDoc doc = new StatementDoc
                                       {
                                               ClosingStatement = selectedRow.ClosingStatementName,
                                               State = selectedRow.State,
                                               OpeningStatement = selectedRow.OpeningStatementName
                                       };
                    return doc;
                }
            }

            return null;
        }

        #endregion // End of Methods.

        #region Overridden Methods

        /// <summary>
        /// Each row's document is looked up by State in DefaultStatements. The row leaves the list
        /// only when that lookup succeeds, so a row whose state has no document stays visible.
        /// </summary>
        protected override void OnDelete(List<SmartListRow> rows)
        {
            foreach (var row in rows)
            {
                ProfileDefinedStatementsSLRow statementRow = row as ProfileDefinedStatementsSLRow;
                if (statementRow != null)
                {
                    StatementDoc doc;
                    if (DefaultStatements.Get(statementRow.State, out doc))
                    {
                        DefaultStatements.Remove(doc);
                        ListData.Remove(statementRow);
                    }
                }
            }
        }

        #endregion // End of Overridden Methods.
    }
}
