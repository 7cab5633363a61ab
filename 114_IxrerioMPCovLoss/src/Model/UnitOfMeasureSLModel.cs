using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
	/// <summary>
	/// List model for picking a unit of measure. Rows hold codes and descriptions in display form,
	/// and the translator converts them back to interface form whenever a value leaves the list.
	/// </summary>
	public class UnitOfMeasureSLModel: SmartListModel
    {
        #region Constructor

        /// <summary>
        /// Constructor of the Unit of Measurement dialog
        /// </summary>
        /// <param name="estDataList">The collection of unit of measure data</param>
        /// <param name="defPos">position of the selected item, can be null</param>
        public UnitOfMeasureSLModel(
            ILists estDataList, [CanBeNull] string defPos, [CanBeNull] SLFlags? flags, [NotNull] IXm8State xm8State)
            : base(SmartListIDEnum.XM8UnitOfMeasureID)
        {
            _oldCode = string.Empty;
            _oldDesc = string.Empty;
            Title = RS.EWD2_MEASURE_UNIT_SL;
            Xm8State = xm8State;
            ListTable = estDataList;
            // The incoming position is an interface code, so it is translated to display form
            // here. That lets it match the display codes the rows hold when it is used as the
            // selected key.
            Pos = xm8State.Translator.UnitCodeToDisplay(defPos);
            // Must run after Pos is set, because InitList builds SelectedKeys from Pos.
            InitList();
            Flags = flags != null ? flags.Value : SLFlags.SL_NONE;
            // Populates the list container - call to model function
            GetUnitOfMeasureData(RefreshList);
        }
        #endregion

        #region Initialize

        private void InitList()
        {
            InitColumns();
            ShowGroupPanel = false;
            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowComboBox = false;
            // Select the unit in the list
            SelectedKeys = new List<object[]> { new object[] { Pos } };
            InitButtonsAndOptions();
        }
        /// <summary>
        /// Initialize unit of measurement list/grid columns
        /// </summary>
        private void InitColumns()
        {
            CodeColumn = new SmartListColumn(
                "Code", RS.EWD2_CODE, typeof(string), true, false, false, true, true, true)
            { AutoWidth = true };
            DescColumn = new SmartListColumn(
                "Description", RS.EWD2_DESCRIPTION, typeof(string), true, false, false, true, true, true)
            { FillWidthProportion = 60, MinWidth = 50 };

            ColumnsList.Add(CodeColumn);
            ColumnsList.Add(DescColumn);
        }
        /// <summary>
        /// Initializes buttons and options
        /// </summary>
        private void InitButtonsAndOptions()
        {
            ShowButtonsPanel = true;
            // remove unwanted buttons from form
            var unwantedButtons = new List<Core.Sys.ButtonControllers.ButtonController>
                                {
                                    OpenButton,
                                    ViewButton
                                };
            RemoveButtons(unwantedButtons);
            var unwantedOptions = new List<ContextMenuController>
                                {
                                    CopyMni,
                                    CutMni,
                                    PasteMni,
                                    DuplicateMni
                                };
            RemoveOptions(unwantedOptions);
        }
        #endregion

        #region Public Function
        public delegate void CloseFormDelegate();
        public CloseFormDelegate CloseForm;

        public bool DialogAccepted { get; internal set; } // used to determine if dialog was canceled

        /// <summary>
        /// To pass tree control "Pos" search string to model
        /// </summary>
        public string Pos { get; set; }

        /// <summary>
        /// The list Entering or editing the existing unit of measurement data
        /// </summary>
        public ILists ListTable { get; set; }

        /// <summary>
        /// Represents the unit of measure code column
        /// </summary>
        public SmartListColumn CodeColumn { get; set; }

        /// <summary>
        /// Represents the unit of measure description column
        /// </summary>
        public SmartListColumn DescColumn { get; set; }

        /// <summary>
        /// To pass tree control UOMCode string (OutLander/OurUnit/etc) back from model
        /// </summary>
        public string SelectedCode { get; internal set; }

        /// <summary>
        /// To pass tree control UOMDesc string (Outlander/Our Unit/etc) back from model
        /// </summary>
        public string SelectedDesc { get; internal set; }

        /// <summary>
        /// State that provides the translator for unit of measure codes and descriptions
        /// </summary>
        public IXm8State Xm8State { get; set; }

        internal string Title { get; set; }
        #endregion

        #region Setting Up Lists

        /// <summary>
        /// Create datasource query and populate list data
        /// </summary>
        internal void GetUnitOfMeasureData(Action<List<SmartListRow>> OnCreateRowsComplete)
        {
            // Rows arrive asynchronously. A null result still calls OnCreateRowsComplete with an
            // empty list, so the list is always refreshed.
            ListTable.GetSelectionItemsAsync(ListsType.Units,
                returnedList =>
                {
                    var UnitOfMeasures = new List<SmartListRow>();

                    if (returnedList != null)
                    {
                        foreach (var top in returnedList)
                        {
                            var code = top.Code;
                            var codeForDisplay = Xm8State.Translator.UnitCodeToDisplay(code);
                            var descForDisplay = Xm8State.Translator.UnitDescToDisplay(code, top.Desc);

                            UnitOfMeasures.Add(new UnitOfMeasureListRow(codeForDisplay, descForDisplay));
                        }
                    }
                    OnCreateRowsComplete(UnitOfMeasures);

                });
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Ok button pressed, save state and exit
        /// Get the selected items in the list
        /// </summary>
        public void OkButtonPressed(object obj, EventArgs e)
        {
            var selectedRows = GetSelectedRows();
            // Returns the first selected row even when several are selected. The Count == 1 check
            // below is what rejects a multi-selection.
            UnitOfMeasureListRow singleSelectedRow = GetSingleSelectedRow(selectedRows);
            // OK does nothing unless exactly one unit of measure row is selected, and the dialog
            // stays open in that case.
            if (singleSelectedRow != null && selectedRows.Count == 1)
            {
                // The selected values are passed back in interface form, not display form.
                SelectedCode = Xm8State.Translator.UnitCodeFromDisplay(singleSelectedRow.Code);
                SelectedDesc = Xm8State.Translator.UnitDescFromDisplay(SelectedCode, singleSelectedRow.Description);

                DialogAccepted = true;
                if (CloseForm != null)
                {
                    CloseForm();
                }
            }
        }

        internal void AddButtonClicked(object obj, EventArgs e)
        {
            // Clearing both old values marks the next save as an add. SaveOrUpdateCodeAndDescText
            // treats an empty original code and an empty description as a new unit.
            _oldCode = string.Empty;
            _oldDesc = string.Empty;

            _currentAddEditModel = new UnitOfMeasureFormModel(ListTable, _oldCode, _oldDesc, ReadOnly, Xm8State);

            var handler = EventShowAddEdit;
            if (handler != null)
            {
                handler(_currentAddEditModel);
            }
        }
        /// <summary>
        /// Edit uses the first selected row when several are selected. It does nothing when no unit
        /// of measure row is selected.
        /// </summary>
        internal void EditButtonClicked(object obj, EventArgs e)
        {
            var selectedRows = GetSelectedRows();
            UnitOfMeasureListRow selectedRow = GetSingleSelectedRow(selectedRows);

            if (selectedRow != null)
            {
                // The old values are kept in interface form so the later update can find the
                // stored item.
                _oldCode = Xm8State.Translator.UnitCodeFromDisplay(selectedRow.Code);
                _oldDesc = Xm8State.Translator.UnitDescFromDisplay(_oldCode, selectedRow.Description);

                _currentAddEditModel = new UnitOfMeasureFormModel(ListTable, _oldCode, _oldDesc, ReadOnly, Xm8State);

                var handler = EventShowAddEdit;
                if (handler != null)
                {
                    handler(_currentAddEditModel);
                }
            }
        }

        [CanBeNull]
        private static UnitOfMeasureListRow GetSingleSelectedRow([CanBeNull] List<SmartListRow> selectedRows)
        {
            if (selectedRows != null && selectedRows.Count >= 1)
            {
                var singleSelectedRow = selectedRows[0] as UnitOfMeasureListRow;
                return singleSelectedRow;
            }
            return null;
        }

        public delegate void DelegateAddEditUnitOfMeasureShowDialog(UnitOfMeasureFormModel addEditModel);

        public DelegateAddEditUnitOfMeasureShowDialog EventShowAddEdit { get; set; }

        /// <summary>
        /// Relies on _currentAddEditModel having been set by an earlier Add or Edit click.
        /// Cancelling the form leaves the list unchanged.
        /// </summary>
        internal void AddEditClosing()
        {
            //check if changes were saved and apply to estimate data
            if (_currentAddEditModel.DialogAccepted)
            {
                var code = Xm8State.Translator.UnitCodeFromDisplay(_currentAddEditModel.DispCode);
                var desc = Xm8State.Translator.UnitDescFromDisplay(code, _currentAddEditModel.DispDescription);
                SaveOrUpdateUnitOfMeasure(code, desc);
            }
        }

        /// <summary>
        /// After the save, the old values are reset so a later Add is not treated as an edit of
        /// this unit.
        /// </summary>
        private void SaveOrUpdateUnitOfMeasure(string newCodeText, string newDescText)
        {
            //item.Code now contains new values from the DialogForm - just save that to the base estimate.
            SaveOrUpdateCodeAndDescText(_oldCode, newCodeText, _oldDesc, newDescText);
            _oldCode = string.Empty;
            _oldDesc = string.Empty;
        }

        /// <summary>
        /// cancel button clicked, close window
        /// </summary>
        internal void CancelClicked(object obj, EventArgs e)
        {
            DialogAccepted = false;
            if (CloseForm != null)
            {
                CloseForm();
            }
        }

        /// <summary>
        /// Delete one or more selected unit of measurements
        /// </summary>
        internal void DeleteSelectedUnitsOfMeasure(object obj, EventArgs e)
        {
            // Each selected row is removed from the list only after its own asynchronous delete
            // reports success. A failed delete leaves its row visible.
            var selectedRows = GetSelectedRows();
            foreach (var row in selectedRows)
            {
                var selectedRow = row as UnitOfMeasureListRow;

                if (selectedRow != null)
                {
                    var codeForInterface = Xm8State.Translator.UnitCodeFromDisplay(selectedRow.Code);

                    ListTable.DeleteItemAsync(ListsType.Units, codeForInterface,
                        deleted =>
                        {
                            if (deleted)
                            {
                                ListData.Remove(selectedRow);
                            }
                        });
                }
            }
        }
        #endregion

        #region Other Function
        /// <summary>
        /// An empty original code together with an empty original description means an add, and a
        /// row is appended right away. In both the add and the edit case the update is then sent to
        /// ListTable, and the matching row gets the new values when it completes.
        /// </summary>
        internal void SaveOrUpdateCodeAndDescText(
            string originalCodeText, string newCodeText, string originalDescText, string newDescText)
        {
            var translator = Xm8State.Translator;

            if (string.IsNullOrEmpty(originalCodeText) && string.IsNullOrEmpty(originalDescText))  //This is a new unit, not an edit
            {
                var codeForDisplay = translator.UnitCodeToDisplay(newCodeText);
                var descForDisplay = translator.UnitDescToDisplay(newCodeText, newDescText);

                ListData.Add(new UnitOfMeasureListRow(codeForDisplay, descForDisplay));
            }

            // Update unit of measure regardless
            ListTable.UpdateItemAsync(ListsType.Units, originalCodeText, newCodeText, newDescText,
                wasUpdated =>
                {
                    // The match uses the original code, so for an add the row appended above is
                    // found only if its code equals the empty original code.
                    var row = ListData
                        .Cast<UnitOfMeasureListRow>()
                        .FirstOrDefault(r => originalCodeText == translator.UnitCodeFromDisplay(r.Code));

                    if (row != null)
                    {
                        row.Code = translator.UnitCodeToDisplay(newCodeText);
                        row.Description = translator.UnitDescToDisplay(newCodeText, newDescText);
                    }
                });
        }
        #endregion

        #region Properties (private)

        private string _oldCode;
        private string _oldDesc;
        private UnitOfMeasureFormModel _currentAddEditModel;
        #endregion
    }
}
