/*
 * Lists schedules with their project, dates, percent complete and critical path, and reports the
 * code of the selected schedule. FillSchedules and AddItemToRow build SchedulesSmartListRow
 * objects through UpdateScheduleData. UpdateScheduleData parses the dates and project from the
 * item's Desc, then starts two asynchronous lookups whose callbacks fill the last two columns
 * later. The row setters raise change notifications, so those late values reach the list after the
 * row is already shown. A change in selection passes the first selected row's code to
 * ScheduleSelected.
 */
using Core.Interface.ITables;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class SchedulesModel : SmartListModel
    {
        private IXm8State _xm8State;

        public IXm8State Xm8State
        {
            [NotNull]
            get { return _xm8State; }
            [NotNull]
            set { _xm8State = value; }
        }

        /// <summary>
        /// Receives the Code of the first selected row; while this is null, selection changes
        /// notify no one.
        /// </summary>
        public Action<string> ScheduleSelected;

        public SchedulesModel([NotNull] IXm8State xm8State)
        {
            Xm8State = xm8State;
            SetButtonsAndOptions();
            // The columns are appended to the inherited ColumnsList instead of replacing it.
            ColumnsList.AddRange(CreateColumnList());
        }

        public override void RowSelectionChanged ()
        {
            base.RowSelectionChanged ();

            var selectedRows = GetSelectedRows ();
            // When several rows are selected, only the first is reported; an empty selection
            // reports nothing.
            if(selectedRows.Count > 0 && ScheduleSelected != null)
            {
                // 'Code' equals SchedulesSmartListRow.COL_CODE; any other name would make
                // GetColVal throw.
                ScheduleSelected(selectedRows [0].GetColVal ("Code").ToString ());
            }
        }

        public void FillSchedules ([NotNull] IList <InstanceDataSelectionItem> items, bool selectFirstItem)
        {
            var schedules = new List <SchedulesSmartListRow>();
            foreach (var item in items)
            {
                var row = SchedulesSmartListRow.CreateEmptyInstance();
                
                UpdateScheduleData(row, item);

                schedules.Add(row);
            }

            // The list is refreshed with this batch; percent complete and critical path can still
            // arrive afterwards through the row setters.
            RefreshList (schedules);

            // FirstOrDefault returns null for an empty item list, so CurrentItem is then set to
            // null.
            if (selectFirstItem)
                CurrentItem = schedules.FirstOrDefault();
        }

        public void AddItemToRow(InstanceDataSelectionItem item)
        {
            var row = SchedulesSmartListRow.CreateEmptyInstance();
            
            UpdateScheduleData(row, item);

            // Adds to ListData directly instead of calling RefreshList, so the rows already shown
            // are kept.
            ListData.Add(row);
        }

        public void UpdateScheduleData (SchedulesSmartListRow row, InstanceDataSelectionItem item) 
        {      
            string start;
            string finish;
            string project;
            
            GetScheduleValues (item.Desc, item.Code, out start, out finish, out project);

            // Each assignment goes through a row setter, which raises OnChange for its column only
            // when the value differs.
            row.Code = item.Code;
            row.Project = project;
            row.Start = start;
            row.Finish = finish;
            row.ScheduleDocBytes = item.DocBytes;
            
            // Two lookups run for every row and each finishes in its own time. Each lambda
            // captures this row, so a result is written to the row it belongs to even when results
            // arrive out of order.
            AssignPercentComplete (item.Code, (percent) => row.PercentComplete = percent);
            AssignCriticalPath (item.Code, (criticalPath) => row.CriticalPath = criticalPath);
        }

        private void GetScheduleValues ([NotNull] string description, [NotNull] string code, 
            [NotNull] out string start, [NotNull] out string finish, [NotNull] out string project)
        {
            // All three outputs start empty, so a Desc without '|' gives an empty start, finish
            // and project.
            start = finish = project = string.Empty;

            if (description.Contains ("|"))
            {
                var parts = description.Split ('|');

                // Because description contains '|', Split returns at least two parts, so both
                // dates are parsed and only the project part is optional. Example: 'a|b' gives two
                // dates and an empty project.
                if (parts.Length > 0)
                    start = XWDateTime.FromDb (parts[0]).Date.ToShortDateString ();

                if (parts.Length > 1)
                    finish = XWDateTime.FromDb (parts[1]).Date.ToShortDateString ();

                if (parts.Length > 2)
                {
                    var tmpProject = parts[2];
                    
                    // The '*' check runs first, so a part that holds both '*' and 'MULT' gives an
                    // empty project.
                    if (tmpProject.Contains("*"))
                        tmpProject = string.Empty;

                    else if (tmpProject.Contains ("MULT"))
                        tmpProject = RS.MULT;

                    project = tmpProject;
                }
            }
        }

        private void AssignPercentComplete ([NotNull]string code, [NotNull]Action<string> onComplete)
        {
            // The computed value is passed to the caller's callback as a string.
            AdjustSchedule.CalculateAndSavePercentCompleteAsync(Xm8State, code, (percentComplete) =>
            {
                onComplete(percentComplete);
            });
        }   

        private void AssignCriticalPath ([NotNull]string code, [NotNull]Action<string> onComplete)
        {
            ScheduleMisc.GetCriticalPathStringAsync (Xm8State, code, criticalPathString =>
            {
                onComplete (criticalPathString);
            });
        }

        /// <summary>
        /// The column keys come from the row's constants, so GetColVal can resolve every column
        /// defined here.
        /// </summary>
        [NotNull]
        private static IList<SmartListColumn> CreateColumnList()
        {
            var columns    = new List <SmartListColumn> {
                new SmartListColumn(SchedulesSmartListRow.COL_CODE, RS.SCHEDULE_NAME, typeof (string)),
                new SmartListColumn(SchedulesSmartListRow.COL_PROJECT, RS.PROJECT_COL, typeof (string)), 
                new SmartListColumn(SchedulesSmartListRow.COL_START, RS.GLOBAL_START, typeof (string)),
                new SmartListColumn(SchedulesSmartListRow.COL_FINISH, RS.GLOBAL_FINISH, typeof (string)),
                new SmartListColumn(SchedulesSmartListRow.COL_PERCENT_COMPLETE, RS.PERCENT_SYMBOL_COMPLETE, typeof (string)), 
                new SmartListColumn(SchedulesSmartListRow.COL_CRITICAL_PATH, RS.CRITICAL_PATH, typeof (string))
            };

            return columns;
        }

        private void SetButtonsAndOptions ()
        {
            // Unlike ScheduleSLModel, the search panel is hidden and the row indicator is shown.
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = false;
            ShowRowIndicator = true;
            ShowComboBox = false;

            // Only OK, Open, Cancel and View are removed; unlike ScheduleSLModel, add, edit and
            // delete are left in place.
            var buttonsToRemove = new List <ButtonController>
            {
                OkButton, OpenButton,
                CancelButton, ViewButton
            };

            var optionsToRemove = new List <ContextMenuController>
            {
                DuplicateMni, CutMni,
                CopyMni, PasteMni
            };

            RemoveButtons (buttonsToRemove);
            RemoveOptions (optionsToRemove);
        }
    }
}
