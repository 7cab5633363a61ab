/*
 * Shows schedules in a list that allows several to be selected and has a search panel. The
 * constructor sets up the panels, removes the opening, editing and clipboard actions, and defines
 * four string columns. ShowSchedules turns each selection item into a row: the item's Code becomes
 * the name, and its Desc, when it holds a '|', is split into a start date, a finish date and a
 * project. The list is then refreshed with all new rows in one call.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.ProjMan.Model
{
    public class ScheduleSLModel : SmartListModel
    {
        public ScheduleSLModel()
        {
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = false;
            ShowComboBox = false;
            AllowMultipleSelection = true;
            Flags = SLFlags.SL_OK_MULTIPLE;
            
            // Buttons and menu entries are removed before the column list is assigned; both
            // operate on members inherited from SmartListModel.
            SetButtonsAndOptions();
            ColumnsList = CreateColumnList();
        }

        public void ShowSchedules ([NotNull] List <InstanceDataSelectionItem> items)
        {
            var slRows              = new List <ScheduleRow>();
            
            foreach (var item in items)
            {
                var name            = item.Code ;
                var start           = String.Empty;
                var finish          = String.Empty;
                var tmp             = item.Desc;
                var project         = String.Empty;
                
                // Without a '|' only the name is filled and start, finish and project stay empty;
                // Desc must be non-null, because Contains is called on it.
                if (tmp.Contains ("|"))
                {
                    var parts = tmp.Split ('|');
                    
                    // Because Desc contains '|', Split returns at least two parts, so both dates
                    // are parsed here; each is read as a database value and shown as a short date
                    // without the time.
                    if (parts.Length > 0)
                    {
                        var date    = XWDateTime.FromDb (parts[0]).Date;
                        start       = date.ToShortDateString ();
                    }

                    if (parts.Length > 1) 
                        finish      = XWDateTime.FromDb(parts [1]).Date.ToShortDateString ();

                    // Example: a Desc of 'd1|d2|MULT' gives a start from d1, a finish from d2 and
                    // the project RS.MULT. A third part that contains '*' gives an empty project,
                    // even if it also holds 'MULT'. Any other text is used as it is. 'd1|d2'
                    // leaves the project empty.
                    if (parts.Length > 2)
                    {
                        tmp         = parts [2];

                        if(tmp.Contains("*"))
                            tmp     = String.Empty;

                        else if (tmp.Contains ("MULT")) 
                            tmp     = RS.MULT;

                        project     = tmp;
                    }
                }
                
                var row = new ScheduleRow(name, project, start, finish);
                slRows.Add (row);
            }
            
            RefreshList (slRows);
        }
        

        [NotNull]
        private static List<SmartListColumn> CreateColumnList ()
        {
            // The columns are listed in the same order as the arguments passed to ScheduleRow:
            // name, project, start, finish. Every value is an already formatted string.
            var columns = new List <SmartListColumn>
                {
                    new SmartListColumn ("Name", RS.SCHEDULE_NAME, typeof (string)),
                    new SmartListColumn ("Project", RS.PROJECT_COL, typeof (string)),
                    new SmartListColumn ("Start", RS.GLOBAL_START, typeof (string)),
                    new SmartListColumn ("Finish", RS.GLOBAL_FINISH, typeof (string))
                };

            return columns;
        }

        [NotNull]
        private void SetButtonsAndOptions ()
        {
            // Open, view, edit, options, delete and add are removed, so rows can be picked from
            // this list but not opened or changed.
            var buttonsToRemove = new List<ButtonController>
            {
                OpenButton,
                ViewButton, EditButton, OptionsButton,
                DeleteButton, AddButton
            };

            var optionsToRemove = new List <ContextMenuController>
            {
                CutMni,
                CopyMni,
                PasteMni,
                DuplicateMni
            };

            RemoveButtons(buttonsToRemove);
            RemoveOptions(optionsToRemove);
        }
    }
}
