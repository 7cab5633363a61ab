/*
 * Builds the models for showing uploaded assignment rows in a list: one class only carries the row
 * list, and the other sets up a smart list and loads those rows into it. The list constructor sets
 * the panel flags, removes the open, view, add, edit and delete buttons and the clipboard and
 * duplicate menu items, and assigns the columns. Only then does it pass the rows to RefreshList.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Stores the list passed in by reference, so later changes to that list show through
    /// AssignmentRows.
    /// </summary>
    public class UploadAssignmentSLManagerModel : IModel
    {
        #region Constructors

        public UploadAssignmentSLManagerModel(
            [NotNull] List<AssignmentRow> rows)
        {
            AssignmentRows = rows;
        }

        #endregion

        #region Properties

        [NotNull]
        public List<AssignmentRow> AssignmentRows { get; set; }

        #endregion
    }

    public class UploadAssignmentSLModel : SmartListModel
    {
        #region Constructors

        public UploadAssignmentSLModel([NotNull] List<AssignmentRow> rows)
        {
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = false;
            ShowRowIndicator = false;
            ShowComboBox = false;
            AllowMultipleSelection = false;
            SetButtonsAndOptions();
            // The column list is assigned before ShowAssignments loads the rows, so both columns
            // exist when the first refresh runs.
            ColumnsList = CreateColumnList();

            ShowAssignments(rows);
        }

        #endregion

        #region Creational logic

        [NotNull]
        private List<SmartListColumn> CreateColumnList()
        {
            // Two text columns keyed "Assignment" and "Profile", each 100 wide, with captions
            // taken from the RS resources.
            var columnList = new List<SmartListColumn>{
                new SmartListColumn(
                    "Assignment", 
                    RS.NAME, 
                    typeof(string), 
                    true, 
                    false, 
                    false, 
                    true, 
                    true,
                    true)
                {
                    Width = 100
                },
                new SmartListColumn(
                    "Profile", 
                    RS.IXRERIO_PROFILE, 
                    typeof(string), 
                    true, 
                    false, 
                    false, 
                    true, 
                    true,
                    true)
                {
                    Width = 100
                }                
            };
 
            return columnList;
        }

        [NotNull]
        private void SetButtonsAndOptions()
        {
            // Removes every button that opens, views, adds, edits or deletes a row, so the list
            // only displays rows and keeps whatever buttons the base list has beyond these.
            var buttonsToRemoveList = new List<Core.Sys.ButtonControllers.ButtonController> 
            {
                EditButton, 
                DeleteButton, 
                AddButton, 
                ViewButton, 
                OpenButton
            };

            var optionsToRemoveList = new List<ContextMenuController>
            {
                CutMni, 
                CopyMni, 
                PasteMni, 
                DuplicateMni
            };

            RemoveButtons(buttonsToRemoveList);
            RemoveOptions(optionsToRemoveList);
        }

        /// <summary>
        /// Public so callers can reload the list with a new row set after construction; the rows go
        /// straight to RefreshList.
        /// </summary>
        public void ShowAssignments([NotNull] List<AssignmentRow> rows)
        {
            RefreshList(rows);
        }

        #endregion
    }    
}
