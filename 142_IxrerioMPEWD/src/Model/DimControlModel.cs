using System;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter.Dim;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Controls the dims to show on the Dimensions Control
    /// </summary>
    public class DimControlModel : SmartListModel
    {
        #region constructor
        /// <summary>
        /// Passes SmartListIDEnum.None to the base, so this list has no SmartList ID of its own.
        /// The ED, Edpl and Xm8State fields must be set before InitSmartList, because the first
        /// data load reads ED and builds rows through Edpl.Translator.
        /// </summary>
        public DimControlModel(EDPL edpl) : base(SmartListIDEnum.None)
        {
            ED  = edpl.ED;
            Edpl = edpl;
            CommonInit(edpl.ED.Xm8State);            
            InitSmartList();
            AddCommand       = new RelayCommand(this.AddDimension);
            // The Delete button goes through Delete(), so the opened-into and calculation checks
            // run before the confirmation question. The order of the selected numbers is reversed
            // inside DeleteMarkedSubrooms, not here.
            DeleteCommand    = new RelayCommand(this.Delete);
            EditCommand      = new RelayCommand(this.EditDimension); 
        }
       
        /// <summary>
        ///     Common constructor init member var.
        /// </summary>
        /// <param name="xm8State"> The ixrerio state.</param>
        private void CommonInit(IXm8State xm8State)
        {
            Xm8State        = xm8State;
            IsEnabledAddBtn = true;
        }

        #endregion

        #region Public member variables

        internal ICommand AddCommand;
        internal ICommand DeleteCommand;
        internal ICommand EditCommand;

        public Action<string> COLPropertyChanged;

        /// <summary>
        /// Runs after the base selection handling so that the button states match the new
        /// selection.
        /// </summary>
        public override void RowSelectionChanged()
        {
            base.RowSelectionChanged();
            UpdateButtons();
        }
        
        public SmartListColumn SubRoomNumCol { get; set; }
        public SmartListColumn DescNameCol { get; set; }
        public SmartListColumn DimsCol { get; set; }
        public SmartListColumn ShapeCol { get; set; }
        public SmartListColumn MissingWallCol { get; set; }

        internal IXm8State Xm8State { get; set; }
        internal EstData ED { get; set; }

        /// <summary>
        /// Holds the EDPL Object for the Estimate
        /// </summary>
        public EDPL Edpl { get; set; }

        /// <summary>
        /// Determines whether the Add button should be enabled.
        /// </summary>
        internal bool IsEnabledAddBtn
        {
            get { return _isEnabledAddBtn; }
            set
            {
                _isEnabledAddBtn = value;
                OnChange("IsEnabledAddBtn");
            }
        }

        /// <summary>
        /// Determines whether the edit button should be enabled.
        /// </summary>
        internal bool IsEnabledEditBtn
        {
            get { return _isEnabledEditBtn; }
            set
            {
                _isEnabledEditBtn = value;
                OnChange("IsEnabledEditBtn");
            }
        }

        /// <summary>
        /// Determines whether the delete button should be enabled.
        /// </summary>
        internal bool IsEnabledDeleteBtn
        {
            get { return _isEnabledDeleteBtn; }
            set
            {
                _isEnabledDeleteBtn = value;
                OnChange("IsEnabledDeleteBtn");
            }
        }

        //context menu controller
        public ContextMenuController InsertMni { get; set; }
        public ContextMenuController EditMni { get; set; }
        public ContextMenuController DeleteMni { get; set; }

        #endregion

        #region Private member variables
        private string _title;
        private DimTypeShowing _nowShowing;
        private GroupingDoc _currentGroup;
        /// <summary>
        /// manages marked groups
        /// </summary>
        private GroupMarks _marks;

        private bool _isEnabledAddBtn;
        private bool _isEnabledEditBtn;
        private bool _isEnabledDeleteBtn;
        #endregion

        #region Events

        #region Save restore point event
        private event Action<string> _saveRestorePoint;
        public event Action<string> SaveRestorePoint
        {
            add { _saveRestorePoint += value; }
            remove { _saveRestorePoint -= value; }
        }
        #endregion

        #region Dims Change Event
        public delegate void DimensionsChangedEventHandler();
        private event DimensionsChangedEventHandler _dimensionsChanged;

        public event DimensionsChangedEventHandler DimensionsChanged
        {
            add { _dimensionsChanged += value; }
            remove { _dimensionsChanged -= value; }
        }

        private event CanChangeNodeEventHandler _canChangeDim;
        public event CanChangeNodeEventHandler CanChangeDim
        {
            add { _canChangeDim += value; }
            remove { _canChangeDim -= value; }
        }
        #endregion

        #region the dim form is shown (Add or Edit)
        public Action<BaseDimensionFormPresenter> ShowDimensioningDialog { get; set; }
        #endregion

        private event Action<string, MessageBoxModel.MessageBoxDialogClosed> _deleteSubRoomsQuestion;
        /// <summary>
        /// A question is raised. If the user answers 'yes', the subroom(s) is (are) deleted.
        /// </summary>
        public event Action<string, MessageBoxModel.MessageBoxDialogClosed> DeleteSubRoomsQuestion
        {
            add { _deleteSubRoomsQuestion += value; }
            remove { _deleteSubRoomsQuestion -= value; }
        }


        #endregion Events

        #region Properties


        /// <summary>
        /// gets or sets the title.
        /// </summary>
        internal string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnChange("Title");
            }
        }

        /// <summary>
        /// Give to the control the pending modification list
        /// </summary>
        public GroupMarks Marks
        {
            // Setting the marks replaces the group manager and reloads the rows right away, so the
            // list always matches the latest marks.
            set
            {
                _marks = value;
                this.RefreshData();    //when marks the control is reset
            }
        }

        #endregion

        #region smartlist Member Variable

        /// <summary>
        /// called when a prop changed
        /// </summary>
        internal event OnChangedDelegate PropertyChanged;
        #endregion

        #region smartlist Constructor

        /// <summary>
        /// Initialization of the SmartList for the dims.
        ///  SetTitle etc... (following the structure of GroupControls)
        /// </summary>
        private void InitSmartList()
        {            
            // Starts with an empty set of marks, so the first load shows no rows until Marks is
            // assigned from outside.
            _marks = new GroupMarks();    //the list is refreshed externally
            InitColumn();

            ShowGroupPanel = false;
            ShowSearchPanel = false;
            ShowComboBox = false;
            ShowButtonsPanel = false;

            SetContextMenu();

            //deal with data
            this.OnDimensionsInitiallyRetrieved();

            // The list runs its own checks in IsDeleteAllowed, so the standard SmartList delete
            // validation is turned off.
            SkipStandardDeleteValidation = true;
        }

        
        /// <summary>
        ///     Retrieve the list to display.
        /// Also, adjust the smartlist for the group's Dim type - DEF, Shape, or Dim.
        /// </summary>
        private void OnDimensionsInitiallyRetrieved()
        {
            var rows = new List<SmartListRow>();
            // Resets the state and the current group on every load.
            _nowShowing = DimTypeShowing.None;
            _currentGroup = null;

            int[]marked = this._marks.GetMarkedGrpIDs();
            if (marked.Length > 0)
            {
                // Rows are built only when exactly one group is marked. With several marks the
                // state is Multiple and no rows are built.
                if(marked.Length == 1)
                {                
                    ED.Get(marked[0], out _currentGroup);
                    if(_currentGroup != null)
                        _nowShowing = this.GetDimTypeShowing(_currentGroup);
                }
                else
                    _nowShowing = DimTypeShowing.Multiple;

                //based on the type, create the list with the subrooms, i.e. populate rows
                if(_currentGroup != null)
                {
                    DimTypeShowing type = GetDimTypeShowing(_currentGroup);
                
                    // Only a leaf, non-root group that already has subrooms gets rows. Sketch,
                    // Header and NotYetDim groups produce an empty list.
                    if (type == DimTypeShowing.Dim)
                    {            
                        // The row number counts from 0 in enumeration order, and later code treats
                        // it as the subroom number. Delete and edit therefore depend on the
                        // subrooms staying numbered 0, 1, 2, and so on, without gaps.
                        var firstLineNum = 0;
                        DimSubroomDoc subRoom;
                        if (_currentGroup.Dim.GetFirst(out subRoom))
                        {
                            do
                            {
                                rows.Add(this.GetRowFromSubRoom(subRoom, firstLineNum));
                                firstLineNum++;
                            } while (_currentGroup.Dim.GetNext(ref subRoom));                            
                        }
                        else    //empty doc
                        {
                            // This branch gives a single placeholder row numbered 0, with no
                            // shape, the "not yet" dimension text and an empty missing-wall count.
                            rows.Add(GetRowFromSubRoom(null, firstLineNum));
                        }
                    }                    
                }
            }
         
            // Always replaces the whole list, even with an empty one, so an old group's rows never
            // stay on screen.
            this.SetListData(rows);            
        }        

        private void InitColumn()
        {
            SubRoomNumCol = new SmartListColumn(DimControlRow.COL_LINE_NUM, "#", typeof(string), true, false, false, true, true, true);
            SubRoomNumCol.AutoWidth = true;
            ColumnsList.Add(SubRoomNumCol);

            DescNameCol = new SmartListColumn(DimControlRow.COL_DESCRIPTION, RS.EWD2_DESCRIPTION, typeof(string), true, false, false, true, true, true);
            DescNameCol.AutoWidth = true;
            ColumnsList.Add(DescNameCol);

            DimsCol = new SmartListColumn(DimControlRow.COL_DIMENSIONS, RS.EWD2_DIMENSIONS, typeof(string), true, false, false, true, true, true);
            DimsCol.AutoWidth = true;
            ColumnsList.Add(DimsCol);

            ShapeCol = new SmartListColumn(DimControlRow.COL_SHAPE, RS.EWD2_SHAPE, typeof(string), true, false, false, true, true, true);
            ShapeCol.AutoWidth = true;
            ColumnsList.Add(ShapeCol);

            MissingWallCol = new SmartListColumn(DimControlRow.COL_MISSING_WALLS, RS.EWD2_MW, typeof(string), true, false, false, true, true, true);
            MissingWallCol.AutoWidth = true;
            ColumnsList.Add(MissingWallCol);
        }

        /// <summary>
        ///     Set the appropriate context menu for the 
        ///     <see cref="DimControlModel"/>
        /// </summary>
        private void SetContextMenu()
        {
            //Before we insert the new items the context menu in correct order
            //we have to remove the default standard menu items that we will not use.
            //the items are added in the default constructor
            RemoveOptions(
                new List<ContextMenuController>
                    {
                        CopyMni, 
                        CutMni, 
                        PasteMni, 
                        DuplicateMni, 
                        SendToMni,
                        OtherOptionsMni
                    });

            InsertMni         = new ContextMenuController(INSERT_MENU, RS.DIM_UI_INSERT, _insertMni_Click);
            EditMni         = new ContextMenuController(EDIT_MENU, RS.DIM_UI_EDIT, _editMni_Click);
            DeleteMni          = new ContextMenuController(DELETE_MENU, RS.DIM_UI_DELETE, _deleteMni_Click);
            // Select All is kept and given its shortcut. It is placed after the three new items,
            // and each item is inserted before the Send To entry.
            SelectAllMni.ShortCutKey = SmartListModel.SELECT_ALL_SHORTCUT;

            InsertContextMenuItem(InsertMni, SmartListModel.SEND_TO_MENU);
            InsertContextMenuItem(EditMni, SmartListModel.SEND_TO_MENU);
            InsertContextMenuItem(DeleteMni, SmartListModel.SEND_TO_MENU);
            InsertContextMenuItem(SelectAllMni, SmartListModel.SEND_TO_MENU);
        }
        #endregion

        #region smartlist Event handler

        /// <summary>
        /// notifies the property change
        /// </summary>
        /// <param name="propName"> Property that changed</param>
        private void OnChange(string propName)
        {
            OnChangedDelegate evt = PropertyChanged;
            if (evt != null)
            {
                evt(propName);
            }
        }
        public static string INSERT_MENU = "_insertMni"; 
        public static string EDIT_MENU = "_editMni"; 
        public static string DELETE_MENU = "_deleteMni"; 

        #endregion

        #region Event Handlers

        /// <summary>
        /// Double-clicking the grid means "edit current dim"
        /// </summary>
        /// <param name="sender">Component or method that called the event."/></param>
        /// <param name="eventArgs">event arguments that are sent during the important event. </param>
        public override void OnGridRowDoubleClick(object sender, EventArgs eventArgs)
        {
            this.EditDimension();
        }

        /// <summary>
        /// The Enter key behaves like a double-click: it edits the selected subroom.
        /// </summary>
        protected override void EnterKeyPressed(bool isRemoteSearchFocused)
        {
            this.EditDimension();
        }
        /// <summary>
        /// The rows the base passes in are ignored. Delete reads the current selection again.
        /// </summary>
        protected override void OnDelete(List<SmartListRow> rows)
        {
            this.Delete();
        }
        

        /// <summary>
        /// Call this method when a wizard changed something in the data
        /// </summary>
        public void RefreshData()
        {           
            this.OnDimensionsInitiallyRetrieved();
        }

        /// <summary>
        /// called by context menu
        /// </summary>
        public void DimMarkedGrouping(bool add)
        {
            //subRoomId (1st param) == 0 means "begin a new room"
            this.ShowDimensioningDlg(0, add);
        }
        /// <summary>
        /// Used from other classes
        /// </summary>
        public void DimMarkedGrouping()
        {
            this.DimMarkedGrouping(true);
        }
       

        /// <summary>
        ///     Gets the dim type from the selected group.
        /// </summary>
        /// <param name="grp"> The selected grp.</param>
        /// <returns> Returns the dim type <see cref="DimTypeShowing"/></returns>
        private DimTypeShowing GetDimTypeShowing([NotNull] GroupingDoc grp)
        {
            // Sketch-sourced groups keep the Sketch state. Groups with children and the root group
            // show as Header.
            DimTypeShowing result = DimTypeShowing.Sketch;

            if (grp.Source != GroupingSource.Sketch)
            {
                // Reads _currentGroup instead of grp. The two are the same object only because
                // every call here passes _currentGroup.
                if (_currentGroup.Count == 0    //no child grps
                    && _currentGroup.ID != ED.RootGrpID)    //not main
                {
                    if (grp.Source == GroupingSource.List && grp.Type == GroupingType.SPhase)
                    {
                        result = DimTypeShowing.Header;
                    }
                    else if (_currentGroup.Dim.Count > 0)
                    {
                        result = DimTypeShowing.Dim;
                    }
                    else
                    {
                        result = DimTypeShowing.NotYetDim;
                    }
                }
                else
                {
                    result = DimTypeShowing.Header;
                }

            }
            return result;
        }

        private SmartListRow GetRowFromSubRoom(DimSubroomDoc subRoom, int subRoomNum)
        {
            var xltr = Edpl.Translator;
            string subRoomName = TranslateSubroomName(subRoomNum, subRoom);
            SubroomTypeEnum subroomType = subRoom != null ? subRoom.Type : SubroomTypeEnum.Fictitious;
            string dimensions = subRoom == null ? RS.EWD2_DIM_NOT_YET : subRoom.PrintableDimensions;

            string mwQty = subRoom == null ? String.Empty : subRoom.TotalMissingWallQty.ToString();

            // A new DimSubroomDoc is created only to reach the shape lookup list. A missing
            // subroom is treated as Fictitious, so the placeholder row still has a translated
            // shape.
            string shapeDbVal = new DimSubroomDoc().SubroomTypeList.GetDbValue(subroomType);
            var dimUi = new DimControlRow(subRoomNum.ToString(), subRoomName,
                                               dimensions, xltr.DimShapeToDisplay(shapeDbVal), mwQty);
            return dimUi;
        }

        private string TranslateSubroomName(int subRoomNum, DimSubroomDoc subRoom)
        {
            string subRoomName;
            var xltr = Edpl.Translator;
            // Subroom 0 is named after the group description, not its own name, so a renamed group
            // also renames row 0.
            if (subRoomNum == 0 || subRoom == null)
            {
                subRoomName = ED.GetSubroom0Desc(_currentGroup.ID);
                subRoomName = xltr.GrpDescToDisplay(subRoomName);
            }
            else
            {
                subRoomName = subRoom.Name;
                subRoomName = xltr.SubroomDescToDisplay(subRoomName);
            }
            return subRoomName;
        }
        
        private void NotifyDimChange()
        {
            if (_dimensionsChanged != null)
            {
                _dimensionsChanged();
            }
        }
        #endregion Event Handlers

        /// <summary>
        /// Call this method when selection changed.
        /// </summary>
        public void UpdateButtons()
        {
            if (ReadOnly)
            {
                IsEnabledAddBtn = IsEnabledDeleteBtn = IsEnabledEditBtn = false;
                return;
            }

            // GetSelectedRows is used here without a null check, unlike in IsDeleteAllowed.
            int selectedCount = GetSelectedRows.Invoke().Count;

            IsEnabledDeleteBtn = IsDeleteActive(selectedCount);
            if (selectedCount != 1)
            {
                IsEnabledEditBtn = false;
            }
            else if (selectedCount == 1)
            {
                IsEnabledEditBtn = true;
            }
        }


        /// <summary>
        /// get the subroom numbers to delete
        /// </summary>
        private List<int> GetSelectedSubRoomNums()
        {
            var result = new List<int>();
            foreach (DimControlRow row in GetSelectedRows.Invoke())
            {
                int subRoomNum;
                // Rows whose number does not parse are skipped without notice. The result keeps
                // the selection order, which the reversal in the delete code depends on.
                if (int.TryParse(row.SubRoomNum, out subRoomNum))
                {
                    result.Add(subRoomNum);
                }
            }
            return result;
        }

        #region Contexte Menu Commands

        /// <summary>
        /// Attempts to add a dim at the current position
        /// </summary>
        public void AddDimension()
        {
            // The next subroom number is the row count. For example, with rows 0, 1 and 2, the new
            // subroom gets number 3. An empty group still has a placeholder row 0, so the count is
            // never 0 while a group is shown.
            int newRoomLineNum = base.ListData.Count;       //if no subroom exist, there will still exist fictitious subroom
            // The dialog does not open when a listener refuses the change.
            if (!this.PreChangeDim()) { return; }
            ShowDimensioningDlg(newRoomLineNum, true);
        }
        /// <summary>
        /// Attempts to edit only the current (marked) dim
        /// </summary>
        public void EditDimension()
        {
            List<SmartListRow> rows = GetSelectedRows.Invoke();
            if (rows == null || rows.Count == 0) { return; }

            if (rows.Count == 1)
            {
                var dimUi = (DimControlRow)rows[0];
                if (!this.PreChangeDim()) { return; }
                int subRoomNum;
                if (Int32.TryParse(dimUi.SubRoomNum, out subRoomNum))
                {
                    this.ShowDimensioningDlg(subRoomNum, false);
                }
            }
        }

        private void ShowDimensioningDlg(int subRoomNum, bool add)
        {
            // Does nothing when no group has been loaded.
            if (ED != null && _currentGroup != null)
            {
                var model = new BaseDimensionFormModel(ED, _currentGroup.ID, subRoomNum, add);
                var presenter = new BaseDimensionFormPresenter(model);
                if (ShowDimensioningDialog != null)
                {
                    ShowDimensioningDialog(presenter);
                }
            }
        }

        #endregion Contexte Menu Commands

        #region Save methods
        /// <summary>
        /// Notify EstData has changed, must remake calcs and inform the rest of the program
        /// </summary>
        public void RefreshForm()
        {
            ED.RecomputeVariables(_currentGroup.ID);
            this.NotifyDimChange();

            ED.UIExchange.EDCommRefreshDimensioning();
            this.OnDimensionsInitiallyRetrieved();  //refresh control list
        }
        #endregion

        #region Delete 

        private bool IsDeleteAllowed()
        {
            // Fails fast when there is no selection provider or when the delete-active rules
            // reject the selection.
            if (GetSelectedRows == null || !IsDeleteActive(GetSelectedRows.Invoke().Count))
            {
                return false;
            }

            bool result = true;

            List<int> selectedSubNums = GetSelectedSubRoomNums();

            //go through all of the subrooms in the grp, if they're in the selected list, perform validations
            DimDoc grpDimDoc = _currentGroup.Dim;
            DimSubroomDoc subRoom;
            if (grpDimDoc.GetFirst(out subRoom))
            {
                do
                {
                    // The whole group is scanned, but only selected subrooms are checked. The
                    // first one that cannot be deleted stops the loop, and the subroom name is
                    // passed on but not shown to the user.
                    if (selectedSubNums.Contains(subRoom.SubroomNum))
                    {
                        string subroomName = TranslateSubroomName(subRoom.SubroomNum, subRoom);
                        //this subroom is to be deleted, so check to see if it is opened into by any subrooms not in the list
                        if (!DeleteCheckOpenedInto(subRoom.SubroomNum, selectedSubNums, subroomName)
                            || !this.DeleteCheckCalculation(subRoom.SubroomNum, subroomName))
                        //check other calcs to make sure deleting the subroom is acceptable
                        {
                            result = false;        //at least one is encumbered
                            break;
                        }
                    }
                } while (grpDimDoc.GetNext(ref subRoom));
            }

            return result;
        }

        private bool IsDeleteActive(int selectedCount)
        {
            if (_nowShowing == DimTypeShowing.NotYetDim 
                || selectedCount == 0)
            {
                return false;
            }

            List<SmartListRow> rows = GetSelectedRows.Invoke();
            bool selectedLine0 = false;

            int lineNum;
            foreach(DimControlRow dimUi in rows)
            {
                if(int.TryParse(dimUi.SubRoomNum, out lineNum))
                {
                    if(lineNum == 0)
                    {
                        selectedLine0 = true;
                        break;
                    }
                }
            }

            // Subroom 0 may be deleted only together with all the others. For example, with 3
            // subrooms, selecting 0 and 2 is refused, while selecting 0, 1 and 2 is allowed.
            if(selectedLine0 && selectedCount < _currentGroup.Dim.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Self-consistency check
        /// </summary>
        private bool DeleteCheckOpenedInto(int subroomNum, List<int> selectedSubNums, string subroomName)
        {
            DimDoc grpDimDoc = _currentGroup.Dim;
            DimSubroomDoc subRoom;
            if (grpDimDoc.GetFirst(out subRoom))
            {
                do
                {
                    //only consider the subrooms that will not be deleted
                    if (subRoom.SubroomNum != subroomNum && !selectedSubNums.Contains(subRoom.SubroomNum))
                    {
                        DimMissingWallsDoc mws = subRoom.MissingWalls;
                        DimMissingWallDoc mw;
                        if (mws.GetFirst(out mw))
                        {
                            do
                            {
                                // Openings to the exterior are ignored. Only an interior opening
                                // that targets this subroom number blocks the delete.
                                if (!mw.OpensIntoExterior && mw.OpensInto == subroomNum)
                                {
                                    return false;
                                }
                            } while (mws.GetNext(ref mw));
                        }
                    }
                } while (grpDimDoc.GetNext(ref subRoom));
            }
            return true;
        }

        private bool DeleteCheckCalculation(int subroomNum, string subroomName)
        {
            bool result = true;
            int erroneousCalcSetNum;
            // The number of the calculation set that uses the subroom is returned but not used.
            // Any use at all blocks the delete.
            if (ED.SubroomVariableInUse(subroomNum, _currentGroup.ID, out erroneousCalcSetNum))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Question is raised and answer is handled by another method - <seealso cref="HandleYesNoQuestionDeleteSubrooms"/>
        /// </summary>
        public void Delete()
        {
            // A refused can-change check stops the delete, as does IsDeleteAllowed.
            if (!this.PreChangeDim())
            {
                return;
            }

            if (!IsDeleteAllowed())
            {
                return;
            }
            DeleteMarkedSubrooms();
        }
//________________________________ THE ACTION - DELETE ________________________________
        /// <summary>
        /// Perform deletion. Question is handled by the other method below.
        /// </summary>
        private void DeleteMarkedSubrooms()
        {
            var subRoomNum = GetSelectedSubRoomNums();

            int totalSubroomsSelected = subRoomNum.Count;
            if (totalSubroomsSelected == 0){return;}
            // Deleting from the highest number down keeps the lower numbers valid while the higher
            // subrooms slide down. This only holds when the selection comes in ascending order.
            subRoomNum.Reverse();        //after getting the list, to not mess up the indexes

            DimDoc grpDimDoc = _currentGroup.Dim;
            if (totalSubroomsSelected == 1)
            {
                //get name and ask the question using this name
                //this is always done after reversing the list, for safety
                int selectedSubNum = subRoomNum[0];
                DimSubroomDoc subRoom = grpDimDoc[selectedSubNum];
                string subroomName = TranslateSubroomName(selectedSubNum, subRoom);

                // The confirmation message mentions missing walls when the subroom has any, since
                // they are removed with it.
                string subroomDeleteConfirm = subRoom.MissingWalls.Count > 0 ? RS.EWD2_DIM_DELETE_CONFIRM_MW(subroomName) : RS.EWD2_DIM_DELETE_CONFIRM(subroomName);
                
                // With no listener, nothing is asked and nothing is deleted.
                if(_deleteSubRoomsQuestion != null)
                    _deleteSubRoomsQuestion(subroomDeleteConfirm, this.HandleYesNoQuestionDeleteSubrooms);
            }
            else if (_deleteSubRoomsQuestion != null)
            {
                _deleteSubRoomsQuestion(RS.EWD2_DIM_MULT_DELETE_CONFIRM, HandleYesNoQuestionDeleteSubrooms);
            }
        }

        /// <summary>
        /// Actual Deleting occurs here, once the question is answered (from <see cref="DeleteMarkedSubrooms"/>)
        /// </summary>
        /// <param name="result"> result from confirmation dialog</param>
        /// <param name="messageBoxModel"> Confirmation dialog</param>
        private void HandleYesNoQuestionDeleteSubrooms(Result result, MessageBoxModel messageBoxModel)
        {
            if (Result.Yes != result)
                return;

            //need to know which to delete
            var subRoomNum = GetSelectedSubRoomNums();
            bool anyDeleted = false;

            subRoomNum.Reverse();        //after getting the list, to not mess up the indexes
                                         //the actual deleting is done here
            DimDoc grpDimDoc = _currentGroup.Dim;
            // The restore point is saved before anything is removed, so one undo brings back every
            // subroom deleted in this batch.
            if (_saveRestorePoint != null)
                _saveRestorePoint(RS.DIM_UNDO_DELETE);

            DimSubroomDoc subRoom;
            foreach (int i in subRoomNum)
            {
                subRoom = grpDimDoc[i];
                anyDeleted = true;
                grpDimDoc.Remove(subRoom);
                //slide the rooms behind AFTER removing it, but don't do it for the fictitious subroom
                if (i != 0)
                {
                    // Shifts every subroom numbered i+1 and above down by one. For example, after
                    // deleting 2 of 0 to 4, subrooms 3 and 4 become 2 and 3. Subroom 0 is deleted
                    // last and nothing is slid after it.
                    ED.SlideSubrooms(_currentGroup.ID, i + 1, -1);
                }
            }

            //notify ED at once
            if (anyDeleted)
            {
                // Variables are recomputed before the list is rebuilt, so the rows show the new
                // values.
                ED.RecomputeVariables(_currentGroup.ID);
                this.RefreshData();    

                //notify events AFTER, otherwise need to redistribute events from View to UC frst
                this.NotifyDimChange();
                ED.UIExchange.EDCommRefreshDimensioning();
            }
        }
        #endregion

        /// <summary>
        /// With no listener, any change is allowed.
        /// </summary>
        private bool PreChangeDim()
        {
            if (_canChangeDim != null)
            {
                return _canChangeDim();
            }
            return true;
        }

        private void _insertMni_Click()
        {
            if (!this.PreChangeDim()) { return; }
            ShowDimensioningDlg(ListData.Count, true);
        }
        private void _editMni_Click()
        {
            if (!this.PreChangeDim()) { return; }
            // Works only with exactly one parsable selected row. Otherwise it does nothing.
            List<int> selected = GetSelectedSubRoomNums();
            if (selected.Count == 1)
                ShowDimensioningDlg(selected[0], false);
        }
        private void _deleteMni_Click()
        {
            this.Delete();
        }
    }
}
