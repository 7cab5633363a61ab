/*
 * Drives a selection list of type-of-loss entries. It loads items from an IProfileData source,
 * shows them in display form through the translator, and returns the chosen code and description
 * in stored form when OK is pressed. Add and Edit build a TypeOfLossFormModel and hand it to
 * EventShowAddEdit. AddEditClosing must follow, and it uses the _oldCode/_oldDesc pair captured at
 * click time to choose between adding a new entry and updating an existing one. Delete and save
 * requests run asynchronously and patch ListData in their callbacks instead of reloading the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
    public class TypeOfLossSLModel : SmartListModel
    {
        public delegate void CloseFormDelegate();
        /// <summary>
        /// Invoked by OkButtonPressed on an accepted selection and by CancelClicked, always through
        /// ?., so a host may leave it unset.
        /// </summary>
        public CloseFormDelegate CloseForm;

        public delegate void DelegateAddEditTypeOfLossShowDialog(TypeOfLossFormModel addEditModel);
        /// <summary>
        /// Called by the Add and Edit handlers with the new form model; AddEditClosing later reads
        /// DialogAccepted, NewCode and NewDesc from that same model.
        /// </summary>
        public DelegateAddEditTypeOfLossShowDialog EventShowAddEdit { get; set; }

        /// <summary>
        /// Stored-form code and description of the entry being edited; both empty makes the next
        /// save an add. Set by the Add/Edit handlers and cleared after each save.
        /// </summary>
        private string _oldCode;
        private string _oldDesc;
        /// <summary>
        /// Form model from the latest Add or Edit click; AddEditClosing dereferences it, so that
        /// method must only be called after one of those clicks.
        /// </summary>
        private TypeOfLossFormModel _pCurrentAddEditModel;

        #region Constructor

        /// <summary>
        /// defPos/defDesc are the caller's current stored code and description. Pos keeps their
        /// display form and becomes the single preselected key, while OrigCode/OrigDesc keep the
        /// stored form for GetData's check that the entry is still listed. Columns, buttons, flags
        /// and selection are all set before the first GetData call.
        /// </summary>
        public TypeOfLossSLModel(string defPos, string defDesc, IProfileData tolList, SLFlags flags, bool estimateOnlyCheckbox, IXm8State xm8State)
        {
            _oldCode = string.Empty;
            _oldDesc = string.Empty;
            this.Xm8State = xm8State;
            TypeOfLossList = tolList;
            Pos = Xm8State.Translator.TOLCodeToDisplay(defPos, defDesc);
            // Combined mode gets a different resource title.
            Title = Xm8State.IsAvailable(AvailableEnum.Ewd2Combined) ? RS.SYSINFO_TOE_SL : RS.SYSINFO_TOL_SL;

            OrigCode = defPos;
            OrigDesc = defDesc;

            InitColumns();
            InitButtonsAndOptions();
            Flags = flags;
            // One key value per selected row, matching the single Code key column declared by the
            // row class.
            SelectedKeys = new List<object[]>() {new object[] {Pos}};

            GetData(RefreshList);
        }

        #endregion

        #region public Properties

        public bool DialogAccepted { get; internal set; }
        public string Pos { get; set; }         // initial selected code
        public SmartListColumn CodeColumn { get; set; }
        public SmartListColumn DescColumn { get; set; }
        public IProfileData TypeOfLossList { get; set; }
        public IXm8State Xm8State { get; set; }

        #endregion

        #region Internal Properties

        internal string Title { get; set; }
        public string SelectedCode { get; internal set; }
        public string SelectedDesc { get; internal set; }
        internal string OrigCode { get; private set; }
        internal string OrigDesc { get; private set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads asynchronously, and WaitingForData stays true from the request until the callback
        /// has passed the rows to onGetDataComplete. Items with an empty code or description are
        /// not shown, yet they can still count as the original entry. Example: if OrigCode "A1"
        /// matches no item, one extra row built from OrigCode/OrigDesc is appended; an empty
        /// OrigCode adds nothing.
        /// </summary>
        protected sealed override void GetData(Action<IEnumerable<SmartListRow>> onGetDataComplete)
        {
            // Set here because GetTypeOfLossData and the delete, add and update calls all pass
            // TypeOfLossList.Type.
            TypeOfLossList.Type = ProfileDataTypes.TypeOfLoss;
            WaitingForData = true;

            TypeOfLossList.GetSelectionItemsAsync(ProfileDataTypes.TypeOfLoss, lossItems =>
                                                  {
                                                      bool hasOrigCode = false;
                                                      List<SmartListRow> lossRows = new List<SmartListRow>();

                                                      foreach (var item in lossItems)
                                                      {
                                                          if (item.Code.Length != 0 && item.Desc.Length != 0)
                                                              lossRows.Add(new TypeOfLossListRow(Xm8State.Translator.TOLCodeToDisplay(item.Code, item.Desc),
                                                                                                 Xm8State.Translator.TOLDescToDisplay(item.Code, item.Desc)));

                                                          // Compared in stored form, before any display
                                                          // conversion.
                                                          if (item.Code == OrigCode && item.Desc == OrigDesc)
                                                              hasOrigCode = true;
                                                      }

                                                      // Keeps the caller's current type of loss selectable
                                                      // even when the profile no longer lists it; this row
                                                      // is shown in display form like the others.
                                                      if (!hasOrigCode && !string.IsNullOrEmpty(OrigCode))
                                                          lossRows.Add(new TypeOfLossListRow(Xm8State.Translator.TOLCodeToDisplay(OrigCode, OrigDesc),
                                                                                             Xm8State.Translator.TOLDescToDisplay(OrigCode, OrigDesc)));

                                                      onGetDataComplete.RunAction(lossRows);
                                                      WaitingForData = false;
                                                  });
        }

        /// <summary>
        /// Synchronous variant that yields rows in stored form, without the display conversion
        /// GetData applies. It is lazy, so the query runs only when the result is enumerated, and a
        /// null item set yields nothing.
        /// </summary>
        internal IEnumerable<SmartListRow> GetTypeOfLossData()
        {
            var profDataItems = TypeOfLossList.GetSelectionItems(TypeOfLossList.Type);
            if (profDataItems != null)
            {
                foreach (var row in profDataItems)
                {
                    var code = row.Code;
                    var desc = row.Desc;
                    if (code.Length != 0 && desc.Length != 0)
                        yield return new TypeOfLossListRow(row.Code, row.Desc);
                }
            }
        }

        /// <summary>
        /// Returns the first selected row cast to TypeOfLossListRow. It returns null for a null or
        /// empty list, or when the first row is of another type.
        /// </summary>
        [CanBeNull]
        private static TypeOfLossListRow GetSingleSelectedRow([CanBeNull]List<SmartListRow> selectedRows)
        {
            if (selectedRows != null && selectedRows.Count >= 1)
                return selectedRows[0] as TypeOfLossListRow;

            return null;
        }

        /// <summary>
        /// Saves with the pair captured by the last Add/Edit click, then clears it so a later save
        /// starts as an add. The values were already passed as arguments, so clearing them does not
        /// change the request.
        /// </summary>
        private void SaveOrUpdateTypeOfLoss(string newCodeText, string newDescText)
        {
            SaveOrUpdateCodeAndDescText(_oldCode, newCodeText, _oldDesc, newDescText);
            _oldCode = string.Empty;
            _oldDesc = string.Empty;
        }

        #endregion

        #region TypeOfLossSLModel Events

        /// <summary>
        /// Converts the chosen display row back to stored form before exposing it as
        /// SelectedCode/SelectedDesc and closing. With no usable selection, both are reset to
        /// empty, the form stays open and DialogAccepted is left as it was.
        /// </summary>
        public void OkButtonPressed(object obj, EventArgs e)
        {
            var selectedRows = GetSelectedRows();
            var tolRow = GetSingleSelectedRow(selectedRows);

            if (tolRow != null && selectedRows.Count >= 1)
            {
                SelectedCode = Xm8State.Translator.TOLCodeFromDisplay(tolRow.Code, tolRow.Description);
                SelectedDesc = Xm8State.Translator.TOLDescFromDisplay(tolRow.Code, tolRow.Description);
                DialogAccepted = true;
                CloseForm?.Invoke();
            }
            else
            {
                SelectedCode = string.Empty;
                SelectedDesc = string.Empty;
            }
        }

        /// <summary>
        /// Empty old values make the save in AddEditClosing take the add path.
        /// </summary>
        internal void AddButtonClicked(object obj, EventArgs e)
        {
            _oldCode = string.Empty;
            _oldDesc = string.Empty;
            _pCurrentAddEditModel = new TypeOfLossFormModel(TypeOfLossList, _oldCode, _oldDesc, true, false, ReadOnly, false, Xm8State);
            if (EventShowAddEdit != null)
                EventShowAddEdit(_pCurrentAddEditModel);
        }

        /// <summary>
        /// Does nothing when there is no selection.
        /// </summary>
        internal void EditButtonClicked(object obj, EventArgs e)
        {
            var selectedRows = GetSelectedRows();
            var selectedRow = GetSingleSelectedRow(selectedRows);

            if (selectedRow != null)
            {
                // Row values are in display form, so they are converted back to stored form for
                // the update lookup.
                _oldCode = Xm8State.Translator.TOLCodeFromDisplay(selectedRow.Code, selectedRow.Description);
                _oldDesc = Xm8State.Translator.TOLDescFromDisplay(selectedRow.Code, selectedRow.Description);
                _pCurrentAddEditModel = new TypeOfLossFormModel(TypeOfLossList, _oldCode, _oldDesc, true, false, ReadOnly, false, Xm8State);
                if (EventShowAddEdit != null)
                    EventShowAddEdit(_pCurrentAddEditModel);
            }
        }

        /// <summary>
        /// Issues one DeleteAsync per selected row and removes a row from ListData only when its
        /// delete reports success. Notifications are suppressed for the batch and resumed when the
        /// counter, started at the number of selected rows, reaches zero in a callback. The lock
        /// serializes the callbacks' changes to ListData and the counter. Example: 3 selected rows
        /// start countLock at 3, and the third completing callback brings it to 0 and resumes
        /// notifications.
        /// </summary>
        internal void DeleteSelectedTypeOfLoss(object obj, EventArgs e)
        {
            var selectedRows = GetSelectedRows();
            var listDataLock = new object();
            int countLock = selectedRows.Count();
            ListData.SuppressNotifications();

            foreach (var row in selectedRows)
            {
                var selectedRow = row as TypeOfLossListRow;
                if (selectedRow != null)
                {
                    // Row values are in display form, so the code is converted back to stored form.
                    var code = Xm8State.Translator.TOLCodeFromDisplay(selectedRow.Code, selectedRow.Description);

                    TypeOfLossList.DeleteAsync(TypeOfLossList.Type, code, wasDeleted =>
                                               {
                                                   lock (listDataLock)
                                                   {
                                                       if (wasDeleted)
                                                           ListData.Remove(selectedRow);

                                                       if (--countLock == 0)
                                                           ListData.StopSuppressingNotifications();
                                                   }
                                               });
                }
            }
        }

        /// <summary>
        /// Saves only when the add/edit form was accepted, using its NewCode/NewDesc.
        /// </summary>
        internal void AddEditClosing()
        {
            if (_pCurrentAddEditModel.DialogAccepted)
                SaveOrUpdateTypeOfLoss(_pCurrentAddEditModel.NewCode, _pCurrentAddEditModel.NewDesc);
        }

        /// <summary>
        /// Closes without touching SelectedCode/SelectedDesc.
        /// </summary>
        internal void CancelClicked(object obj, EventArgs e)
        {
            DialogAccepted = false;
            CloseForm?.Invoke();
        }

        /// <summary>
        /// Both originals empty means add: AddOrUpdateAsync is called, and a display-form row is
        /// appended if it reports success. Otherwise UpdateAsync is keyed by the original stored
        /// code. On success, the list row is found by comparing the original's display code with
        /// row.Code, and its code and description are replaced in display form. Example: editing
        /// stored ('A','Old') to ('B','New') looks for the row whose Code equals
        /// TOLCodeToDisplay('A','Old').
        /// </summary>
        internal void SaveOrUpdateCodeAndDescText(string originalCodeText, string newCodeText, string originalDescText, string newDescText)
        {
            if (string.IsNullOrEmpty(originalCodeText) && string.IsNullOrEmpty(originalDescText))
                TypeOfLossList.AddOrUpdateAsync(false, TypeOfLossList.Type, newCodeText, newDescText, null, wasAdded =>
                                                                                                             {
                                                                                                                 if (wasAdded)
                                                                                                                     ListData.Add(new TypeOfLossListRow(Xm8State.Translator.TOLCodeToDisplay(newCodeText, newDescText),
                                                                                                                                                        Xm8State.Translator.TOLDescToDisplay(newCodeText, newDescText)));
                                                                                                             });
            else
                TypeOfLossList.UpdateAsync(TypeOfLossList.Type, originalCodeText, newCodeText, newDescText, wasUpdated =>
                                                                                            {
                                                                                                if (wasUpdated)
                                                                                                {
                                                                                                    var originalDisplayCode = Xm8State.Translator.TOLCodeToDisplay(originalCodeText, originalDescText);
                                                                                                    // Cast<TypeOfLossListRow> throws if any row is of
                                                                                                    // another type; GetData and the add path only create
                                                                                                    // TypeOfLossListRow.
                                                                                                    var selectedRow = ListData.Cast<TypeOfLossListRow>().FirstOrDefault(row => originalDisplayCode == row.Code);
                                                                                                    if (selectedRow != null)
                                                                                                        {
                                                                                                            selectedRow.Code = Xm8State.Translator.TOLCodeToDisplay(newCodeText, newDescText);
                                                                                                            selectedRow.Description = Xm8State.Translator.TOLDescToDisplay(newCodeText, newDescText);
                                                                                                        }
                                                                                                }
                                                                                            });
        }

        #endregion


        #region Private Internal Methods

        #region Load Helpers

        /// <summary>
        /// The column names "Code" and "Description" must match the names GetColVal accepts in the
        /// row class, or reading a cell throws ArgumentException.
        /// </summary>
        private void InitColumns()
        {
            CodeColumn = new SmartListColumn("Code", RS.EWD2_CODE, typeof(string), true, false, false, true, true, true);
            DescColumn = new SmartListColumn("Description", RS.EWD2_DESCRIPTION, typeof(string), true, false, false, true, true, true);
            // MinWidth is not very well named (this is never a proper graphical min width)
            // it is rather a minimum number of characters that should fit in the column
            CodeColumn.MinWidth = 100;
            DescColumn.MinWidth = 200;
            CodeColumn.IsResizable = false;
            DescColumn.IsResizable = false;

            ColumnsList.Add(CodeColumn);
            ColumnsList.Add(DescColumn);
        }

        /// <summary>
        /// Add, Edit and Delete join Open and View in the list passed to RemoveButtons only when
        /// the Ewd2Library feature is available. The cut, copy, paste and duplicate menu items are
        /// passed to RemoveOptions in every case.
        /// </summary>
        private void InitButtonsAndOptions()
        {
            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowGroupPanel = false;
            ShowComboBox = false;

            List<ButtonController> buttons = new List<ButtonController>() {OpenButton, ViewButton};

            if (Xm8State.IsAvailable(AvailableEnum.Ewd2Library))
            {
                buttons.Add(AddButton);
                buttons.Add(EditButton);
                buttons.Add(DeleteButton);
            }

            RemoveButtons(buttons);
            RemoveOptions(new List<ContextMenuController>() {CutMni, CopyMni, PasteMni, DuplicateMni});
        }

        #endregion Load Helpers

        #endregion
    }
}
