/*
 * Shows the expense codes in a smart list dialog and lets the user pick one, add one, edit one or
 * delete a selection. OK copies the first selected row's code and description into the model. Add
 * and Edit build a GenExpenseCodesAddEditPresenter and hand it to the view through
 * ShowAddEditGenExpenseCodes, reloading the list when that dialog closes with a true result. Edit
 * and Delete first ask the Lists table which selected codes are non-deletable and stop with a
 * warning if any are; Delete keeps the selected codes in a field so its continuation can issue one
 * asynchronous delete per code.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using System;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.Data.Res;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.Global.Presenter.Low
    {

    public class GenExpenseCodesSlPresenter : PresenterDialog<GenExpenseCodesSlModel>
    {
        /// <summary>
        /// Set by the view to display the add or edit dialog; called through SysAction.RunAction.
        /// </summary>
        public Action<GenExpenseCodesAddEditPresenter> ShowAddEditGenExpenseCodes;
        /// <summary>
        /// Codes collected by DeleteBtnClick and read by ContinueAfterIsDeletableCheck after the
        /// asynchronous check returns.
        /// </summary>
        private ObservableCollection<string> _selectedCodes;

        public GenExpenseCodesSlPresenter(GenExpenseCodesSlModel model) : base(model)
        {
            // Created before InitializeSmartlist, which adds columns and handlers to it.
            SLPresenter = new SmartListPresenter(model, false);
            InitializeSmartlist();
        }

        public override void Initialized()
        {
            
        } // Initialized()

        private void InitializeSmartlist()
        {
            // The raw code and description columns use their field names as captions, while the
            // two display columns below take resource captions.
            SLPresenter.ColumnsList.Add(CodeColumn = new SmartListColumn("code", "code", typeof(string), true, false, false, true, false, true));

            SLPresenter.ColumnsList.Add(DescColumn = new SmartListColumn("desc", "desc", typeof(string), true, false, false, true, false, true));

            SLPresenter.ColumnsList.Add(CodeDisplayColumn = new SmartListColumn("ExpenseCode", RS.XC_UI_GEN_EXP_SL_EXP_CODE,
                typeof(string), true, false, false, true, true, true));

            SLPresenter.ColumnsList.Add(DescDisplayColumn = new SmartListColumn("Description", RS.XC_UI_GEN_EXP_SL_DESC,
                typeof(string), true, false, false, true, true, true));

            // Edit and Delete receive the selected-row event signature; OK, Cancel and Add take
            // plain EventArgs.
            SLPresenter.OkButtonClick += new EventHandler(OkButtonClick);
            SLPresenter.CancelButtonClick += new EventHandler(CancelButtonClick);
            SLPresenter.AddButtonClick += new EventHandler(AddBtnClick);
            SLPresenter.EditButtonClick += new SmartListModel.SelectedRowEventHandler(EditBtnClick);
            SLPresenter.DeleteButtonClick += new SmartListModel.SelectedRowEventHandler(DeleteBtnClick);

            // Loads the rows once the columns and handlers are in place.
            RefreshSLData();
        } // InitializeSmartlist()

        private void RefreshSLData()
        {
            _model.RefreshSLData();
        } // RefreshSLData()

        private void OkButtonClick(object sender, EventArgs e)
        {
            // Uses only the first selected row, even if several are selected.
            GenExpenseCodesSlRow row = (GenExpenseCodesSlRow)_model.GetSelectedRows()[0];
            if (row != null)
            {
                _model.SelectedCode = row.Code;
                _model.SelectedDesc = row.Desc;
            }
            _model.DialogResult = true;
            CloseWindow();
        } // OkButtonClick()

        private void CancelButtonClick(object sender, EventArgs e)
        {
            _model.DialogResult = false;
            CloseWindow();
        } // CancelButtonClick()

        private void AddBtnClick(object sender, EventArgs e)
        {
            GenExpenseCodesAddEditModel AddMod = new GenExpenseCodesAddEditModel(this.Xm8State, true);
            GenExpenseCodesAddEditPresenter AddP = new GenExpenseCodesAddEditPresenter(AddMod);

            AddP.WindowClosedEvent += new Presenter<GenExpenseCodesAddEditModel>.ClosedAction((returnedModel) =>
                {
                // Reloads only when the add dialog closed with a true result, so a cancelled add
                // leaves the list untouched.
                if (returnedModel.DialogResult)
                    {
                    RefreshSLData();
                    } // if (returnedModel.DialogResult)
                }); // lambda

            SysAction.RunAction(ShowAddEditGenExpenseCodes, AddP);

        } // AddBtnClick()

        private void EditBtnClick(object sender, SelectedRowEventArg selectedroweventarg)
        {
            var rows = _model.GetSelectedRows();

            // Should never happen
            if (rows == null || rows.Count == 0)
                {
                return;
                }

            // All selected codes are checked, but only the first row is edited afterwards.
            ObservableCollection<string> CodesToCheck = new ObservableCollection<string>();
            foreach (SmartListRow row in rows)
                {
                CodesToCheck.Add(((GenExpenseCodesSlRow)row).Code);
                }

            var lists = this._model.Xm8State.CoreTables.Lists;
            lists.AreNonDeleteableAsync(ListsType.ExpenseCodes, CodesToCheck, ContinueAfterIsEditableCheck);
        }

        /// <summary>
        /// Runs as the callback of AreNonDeleteableAsync; a non-null, non-empty result means at
        /// least one selected code is protected and may not be edited.
        /// </summary>
        private void ContinueAfterIsEditableCheck(ObservableCollection<string> nonDeletableCodes)
        {
            if (nonDeletableCodes != null && nonDeletableCodes.Count > 0)
            {
                SendWarning(RS.XC_UI_GEN_EXP_CANNOT_EDIT_PRE_TYPES);
                return;
            }

            // The selection is read again here, after the asynchronous check, and its first row
            // seeds the edit model's code and description.
            GenExpenseCodesSlRow row = (GenExpenseCodesSlRow)_model.GetSelectedRows()[0];
            GenExpenseCodesAddEditModel EditMod = new GenExpenseCodesAddEditModel(Xm8State, false);
            EditMod.Code = row.Code;
            EditMod.Description = row.Desc;

            GenExpenseCodesAddEditPresenter EditP = new GenExpenseCodesAddEditPresenter(EditMod);

            EditP.WindowClosedEvent += new Presenter<GenExpenseCodesAddEditModel>.ClosedAction((returnedModel) =>
                {
                if (returnedModel.DialogResult)
                    {
                    RefreshSLData();
                    } // if (returnedModel.DialogResult)
                }); // lambda

            SysAction.RunAction(ShowAddEditGenExpenseCodes, EditP);
        }

        private void DeleteBtnClick(object sender, SelectedRowEventArg selectedroweventarg)
        {

            var rows = _model.GetSelectedRows();
            // Should never happen
            if (rows == null || rows.Count == 0)
                {
                return;
                }

            // A fresh collection on each delete, kept in a field because the continuation runs
            // later.
            _selectedCodes = new ObservableCollection<string>();

            foreach (SmartListRow row in rows)
                {
                _selectedCodes.Add(((GenExpenseCodesSlRow)row).Code);
                }

            var lists = this._model.Xm8State.CoreTables.Lists;
            lists.AreNonDeleteableAsync(ListsType.ExpenseCodes,
                _selectedCodes, ContinueAfterIsDeletableCheck);
        }

        private void ContinueAfterIsDeletableCheck(ObservableCollection<string> nonDeletableCodes)
        {

            // Any protected code blocks the whole delete, not just that code.
            if (nonDeletableCodes != null && nonDeletableCodes.Count > 0)
            {
                SendWarning(RS.XC_UI_GEN_EXP_CANNOT_DEL_PRE_TYPES);
                return;
            }

            if (nonDeletableCodes != null)
            {
                foreach (string code in nonDeletableCodes)
                {
                    _selectedCodes.Remove(code);
                }
            }

            var lists = this._model.Xm8State.CoreTables.Lists;
            // count is shared with every callback and counts deletes issued, not completed; for
            // three codes, a callback that runs after the loop sees 3 equal to the selection size
            // of 3 and reloads the list.
            int count = 0;
            foreach (string code in _selectedCodes)
            {
                count++;
                lists.DeleteItemAsync(ListsType.ExpenseCodes,
                     code,
                     (wasDeleted) =>
                         {
                             if (count == _selectedCodes.Count)
                                 {
                                 RefreshSLData();
                                 }
                         }
                );
            }
        }



        public string WindowTitle { get { return RS.XC_UI_GEN_EXP_SL; } }

        public SmartListPresenter SLPresenter { get; private set; }

        /// <summary>
        /// Passed to each add or edit model this presenter creates.
        /// </summary>
        public IXm8State Xm8State { get { return _model.Xm8State; } }

        internal SmartListColumn CodeColumn { get; private set; }

        internal SmartListColumn DescColumn { get; private set; }

        internal SmartListColumn CodeDisplayColumn { get; private set; }

        internal SmartListColumn DescDisplayColumn { get; private set; }

    } // class GenExpenseCodesSlPresenter
    } // namespace Ixrerio.MP.Global.Presenter.Low
