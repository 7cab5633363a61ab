/*
 * Builds a multi-select, searchable smart list of activities with a code column and a description
 * column, where each character of the legal activities string is one activity code. Codes and
 * descriptions go through the state's Translator for display, and the marked activities become the
 * initial SelectedKeys in display form. GetSelectedActivites reverses this: it reads the display
 * code from each selected row and converts it back with ActCodeFromDisplay. Add, Edit, Open, View
 * and Delete, along with copy, cut, paste and duplicate, are removed, so the list only selects.
 */
namespace Ixrerio.MP.Global.Model.Low
{
    using System.Collections.Generic;

    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    using Core.Sys.ButtonControllers;

    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    public class ActivitySLModel : SmartListModel
    {
        private string _legalActivities;
        private IXm8State _state;

        public SmartListColumn CodeCol { get; private set; }

        public SmartListColumn DescCol { get; private set; }

        public bool DialogAccepted { get; set; }

        /// <summary>
        /// Wraps a single default activity in a KeyList; an empty or null default then selects
        /// nothing, because SetSelections skips empty codes.
        /// </summary>
        public ActivitySLModel(string defaultAct,
                               string legalActivities,
                               IXm8State xm8State)
        {
            var markedActs = new KeyList();
            markedActs.Add(defaultAct);

            InitializeFromConstructor(legalActivities, markedActs, xm8State);
        }

        public ActivitySLModel(string legalActivities, [CanBeNull] KeyList markedActs, IXm8State xm8State)
        {
            InitializeFromConstructor(legalActivities, markedActs, xm8State);
        }

        /// <summary>
        /// Order matters here: _legalActivities and _state are assigned at the top because
        /// FillSmartListRows reads both, and the columns and buttons are set up before the rows are
        /// filled.
        /// </summary>
        public void InitializeFromConstructor(string legalActivities, [CanBeNull] KeyList markedActs, IXm8State xm8State)
        {
            _legalActivities = legalActivities;
            _state = xm8State;

            AllowMultipleSelection = true;
            Flags |= SLFlags.SearchAllColumns;

            AddColumns();

            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowComboBox = false;

            SetButtons();

            FillSmartListRows(markedActs);
        }

        private void AddColumns()
        {
            CodeCol = new SmartListColumn("Code", RS.EWD2_CODE, typeof(string), true, false, false, true, true, true) { AutoWidth = true };
            DescCol = new SmartListColumn("Desc", RS.EWD2_ACTIVITY, typeof(string), true, false, false, true, true, true) { AutoWidth = true };
            ColumnsList.Add(CodeCol);
            ColumnsList.Add(DescCol);
        }

        private void SetButtons()
        {
            RemoveButtons(new List<ButtonController> { AddButton, EditButton, OpenButton, ViewButton, DeleteButton });
            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni });
        }

        /// <summary>
        /// legalActivities must not be null, since its Length is read. A three-character string
        /// builds three rows, one per single-character code, each showing the translated code and
        /// description.
        /// </summary>
        private void FillSmartListRows([CanBeNull] KeyList markedActs)
        {
            // Old keys are cleared first, so a call with no marked activities leaves nothing
            // selected.
            SelectedKeys.Clear();

            var state = _state;
            var translator = state.Translator;
            var rows = new List<ActivitySLRow>();
            int n = _legalActivities.Length;

            for (int i = 0; i < n; i++)
            {
                string code = _legalActivities.Substring(i, 1);
                string codeDisplay = translator.ActCodeToDisplay(code);
                string description = Core.Data.Act.GetActivityDescription(code);
                string descDisplay = translator.ActDescToDisplay(code, description);
                ActivitySLRow row = new ActivitySLRow(codeDisplay, descDisplay);
                rows.Add(row);
            }

            // Keys are set before RefreshList, so they are already in place when the rows are
            // handed to the list.
            SetSelections(markedActs);

            RefreshList(rows as IEnumerable<ActivitySLRow>);
        }

        private void SetSelections([CanBeNull] KeyList markedActs)
        {
            if (markedActs == null || markedActs.Count == 0)
            {
                return;
            }

            var selKeys = new List<object[]>();

            foreach (var markedAct in markedActs)
            {
                //skip empty description in classBaseListBoxParams.SelectedKeys
                //unless null, created a crash on repeat opens of autocalc dialog.
                if (string.IsNullOrEmpty(markedAct))
                    continue;

                // Keys use the display form of the code, matching the value each row's Code column
                // holds.
                selKeys.Add(new object[]
                            {
                                _state.Translator.ActCodeToDisplay(markedAct),
                            });
            }

            // SelectedKeys is replaced only when at least one non-empty code was marked; otherwise
            // it stays cleared.
            if (selKeys.Count > 0)
            {
                SelectedKeys = selKeys;
            }
        }

        #region List Box stuff

        /// <summary>
        /// Returns an empty KeyList when GetSelectedRows is unassigned. Null rows and rows without
        /// a string code are skipped.
        /// </summary>
        public KeyList GetSelectedActivites()
        {
            var keys = new KeyList();

            if (GetSelectedRows != null)
            {
                List<SmartListRow> rows = GetSelectedRows();
                foreach (SmartListRow row in rows)
                {
                    if (row != null)
                    {
                        var key = row.GetColVal("Code") as string;
                        if (key != null)
                        {
                            keys.Add(_state.Translator.ActCodeFromDisplay(key));
                        }
                    }
                }
            }

            return keys;
        }

        #endregion
    }
}
