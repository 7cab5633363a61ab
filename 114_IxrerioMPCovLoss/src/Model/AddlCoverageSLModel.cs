using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
    /// <summary>
    /// Smart list of additional coverages that are read from the profile lists and shown as Code
    /// and Type columns.
    /// </summary>
    public class AddlCoverageSLModel : SmartListModel
    {
        #region module variables and constants

        #region public event Action EventWarningMessage;

        /// <summary>
        /// Add a message when some error occurs.
        /// </summary>
        public event Action<string> EventWarningMessage;

        #endregion // public event Action EventWarningMessage;

        #endregion // module variables and constants
        #region constructor

        public AddlCoverageSLModel([NotNull] IXm8State state, ProfileListType type,
            List<CoverageDoc> covList, string origName, SLFlags flags)
        {
            State = state;

            Type = type;
            CovList = covList;
            OrigName = origName;
            // The flags passed in are added to those already set, and none are removed.
            Flags |= flags;

            // A filtered copy for this list type is kept, and deletes go through it.
            AddlCovList = State.CoreTables.ProfileLists.ConstructFilteredCopy(Type);

            CodeColumn = new SmartListColumn("Code", "Code", typeof(string), true, false, false, true, true, true);
            CodeColumn.Width = 160;
            TypeColumn = new SmartListColumn("Type", "Type", typeof(string), true, false, false, true, true, true);
            TypeColumn.Width = 105;

            ColumnsList.Add(CodeColumn);
            ColumnsList.Add(TypeColumn);

            // enable list search control.
            ShowButtonsPanel = true;
            ShowSearchPanel = true;

            //Remove open and view buttons
            RemoveButtons(new List<Core.Sys.ButtonControllers.ButtonController>()
                {
                    OpenButton,
                    ViewButton,
                });

            RemoveOptions(new List<ContextMenuController>()
            {
                CutMni,
                CopyMni,
                PasteMni,
            });

            // get the data and refresh the grid at the same time
            GetData(RefreshList);
        }
        #endregion // constructor

        #region public SmartListColumn CodeColumn { get; }

        public SmartListColumn CodeColumn { get; private set; }

        #endregion // public SmartListColumn CodeColumn { get; }

        #region public SmartListColumn TypeColumn { get; }

        public SmartListColumn TypeColumn { get; private set; }

        #endregion // public SmartListColumn TypeColumn { get; }

        #region public string EditTitle { get; }

        public string EditTitle
        {
            get { return RS.ADDL_COVERAGE_SL; }
        }

        #endregion // public string EditTitle { get; }

        #region public string OrigName { get; internal set; }

        public string OrigName { get; private set; }

        #endregion // public string OrigName { get; internal set; }

        #region public IXm8State State { get; }

        /// <summary>
        /// The shared state information for the application.
        /// </summary>
        public IXm8State State { get; private set; }

        #endregion // public IXm8State State { get; }

        #region public ProfileListType Type { get; }

        /// <summary>
        /// The type of profile list that the item belongs to.
        /// </summary>
        public ProfileListType Type { get; private set; }

        #endregion // public ProfileListType Type { get; }

        #region public List<CoverageDoc> CovList { get; }

        /// <summary>
        /// The List of additional Coverages.
        /// </summary>
        public List<CoverageDoc> CovList { get; private set; }

        #endregion // public List<CoverageDoc> CovList { get; }

        #region public IProfileLists AddlCovList { get; }

        /// <summary>
        /// The parent profile list object to which the item belongs.
        /// </summary>
        public IProfileLists AddlCovList { get; private set; }

        #endregion // public IProfileLists AddlCovList { get; }

        #region public Action ListDataChanged { get; set; }

        /// <summary>
        /// Action to be executed when the data changes.
        /// </summary>
        public Action ListDataChanged { get; set; }

        #endregion // public Action ListDataChanged { get; set; }

        #region public bool IsReadOnly { get; }

        /// <summary>
        /// Determines if this instance will run in read-only mode.
        /// </summary>
        public bool IsReadOnly
        {
            get { return ReadOnly; }
        }

        #endregion // public bool IsReadOnly { get; }

        #region public bool DialogAccepted { get; set; }

        /// <summary>
        /// Set/Gets the value that determines if the edit/add dialog was accepted.
        /// </summary>
        public bool DialogAccepted { get; set; }

        #endregion // public bool DialogAccepted { get; set; }
        
        #region public bool AlreadyInUsed()

        /// <summary>
        /// Return true if and only if the additional coverage we are trying to add
        /// has already been asigned to another coverage item.
        /// </summary>
        /// <returns></returns>
        public bool AlreadyInUsed()
        {
            // When same items are allowed, reusing a coverage is never reported.
            if (SysMath.IsFlagOn((ulong)Flags, (ulong)SLFlags.AllowSameItems))
                return false;

            // Get the new Addl Cov Name.
            List<SmartListRow> rows = GetSelectedRows();
            // Only the first selected row is checked, and at least one row must be selected or
            // this throws.
            string code = rows[0].GetColVal("Code").ToString();
            // Keeping the item's own original name does not count as reuse.
            if (code != OrigName)
            {
                foreach(CoverageDoc cov in CovList)
                {
                    // Compared without regard to letter case, matching the duplicate check in the
                    // add dialog.
                    if (((BaseCoverageDoc)cov).Name.ToUpper() == code.ToUpper())
                    {
                        ShowMessage(RS.ADDL_COV_SL_ALREADY_USED(code));
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion // public bool AlreadyInUsed()

        #region protected override void GetData(Action<IEnumerable<SmartListRow>> onGetDataComplete)

        protected sealed override void GetData(Action<IEnumerable<SmartListRow>> onGetDataComplete)
        {
            // show the Waiting Data.
            WaitingForData = true;

            State.CoreTables.ProfileLists.GetSelectionItemsAsync(Type,
                (IEnumerable<ProfileListsSelectionItem> selectionItems) =>
                {
                    // convert to smart row list
                    List<SmartListRow> list = new List<SmartListRow>();
                    int i; // needed for a TryParse
                    foreach (ProfileListsSelectionItem item in selectionItems)
                    {
                        // Items whose description is not an integer type id are skipped and never
                        // appear in the list.
                        if (int.TryParse(item.Desc, out i))
                        {
                            AddlCoverageSLRow row;
                            row = new AddlCoverageSLRow(
                                State.Translator.CoverageDescToDisplay(item.Code),
                                Coverage.GetDescriptionFromType((AdditionalCovType)i));
                            list.Add(row);
                        }
                    }

                    // call the event passed into the function
                    SysAction.RunAction(onGetDataComplete, list);

                    // hide the FormInProgress control.
                    WaitingForData = false;
                }
            );
        }

        #endregion // protected override void GetData(Action<IEnumerable<SmartListRow>> onGetDataComplete)

        #region protected override void OnDelete([NotNull]List<SmartListRow> deleteRows)

        protected override void OnDelete([NotNull]List<SmartListRow> deleteRows)
        {
            // passing the list of the Addl Cov to the delete method to save it in the database.
            var list = new ObservableCollection<string>(deleteRows.OfType<AddlCoverageSLRow>().Select(row => row.Code));
            AddlCovList.DeleteItemsAsync(list, (failedToDeleteRows, success) =>
            {
                if (success)
                {
                    //Remove the items in the delete list
                    ObservableCollection<SmartListRow> removedItems =
                         new ObservableCollection<SmartListRow>(ListData.OfType<AddlCoverageSLRow>().Where(
                            item => !failedToDeleteRows.Contains(item.Code)));
                    
                    RefreshList(removedItems);
                }
            });
        }

        #endregion // protected override void OnDelete([NotNull]List<SmartListRow> deleteRows)

        #region private void ShowMessage(string msg)

        /// <summary>
        /// Show a message to the user.
        /// </summary>
        /// <param name="msg">The message to be displayed</param>
        private void ShowMessage(string msg)
        {
            SysAction.RunAction(EventWarningMessage, msg);
        }

        #endregion // private void ShowMessage(string msg)
    }
}
