/*
 * Backs a dialog that adds a new expense code or edits the description of an existing one in the
 * core Lists table. The text box properties translate between the model's stored code and
 * description and their display form. OK validates the input, sets IsBusy while the asynchronous
 * call runs, and closes with DialogResult true when the call completes, except when an add reports
 * an error. Cancel closes with false.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model.Low;
using System.Linq.Expressions;

namespace Ixrerio.MP.Global.Presenter.Low
{
    public class GenExpenseCodesAddEditPresenter : PresenterDialog<GenExpenseCodesAddEditModel>
    {
        /// <summary>
        /// Backing field for IsBusy, whose setter raises a change notice for the view.
        /// </summary>
        private bool _isBusy;

        public RelayCommandBase OkCommand
        {
            get; private set;
        }

        public RelayCommandBase CancelCommand
        {
            get; private set;
        }

        public GenExpenseCodesAddEditPresenter(GenExpenseCodesAddEditModel model)
            : base(model)
        {
            OkCommand = new RelayCommand(OnOkClicked);
            CancelCommand = new RelayCommand(OnCancelClicked);
        }

        public override void Initialized()
        {
        }

        void OnOkClicked()
        {
            var code = _model.Code;
            var displayDesc = _model.Description;

            var lists = _model.Xm8State.CoreTables.Lists;

            // Add needs both a code and a description; edit only checks the description, since the
            // code is kept as it is.
            if (IsAdd)
            {
                if (string.IsNullOrEmpty(code))
                {
                    SendWarning(RS.XC_UI_GEN_EXP_ENTER_CODE);
                    return;
                }
                if (string.IsNullOrEmpty(displayDesc))
                {
                    SendWarning(RS.XC_UI_GEN_EXP_ENTER_CODE_DESC);
                    return;
                }
                // Set before the call so the dialog shows it is busy; it is cleared again only on
                // the add error path, since every other outcome closes the window.
                IsBusy = true;
                lists.AddItemIfNotExistAsync(ListsType.ExpenseCodes,
                     code,
                     displayDesc,
                     (addResults) =>
                         {
                             // Only AddError counts as failure and is reported as an existing
                             // code; any other result closes the dialog as saved.
                             if (addResults == ListsAddResults.AddError)
                             {
                                 SendWarning(RS.XC_UI_GEN_EXP_ENTER_CODE_EXISTS);
                                 IsBusy = false;
                                 return;
                             }
                         _model.DialogResult = true;
                         CloseWindow();
                     }
                );
            }
            else
            {
                // The edit path tests the translated display text after trimming, so a description
                // of only spaces is refused here, while the add path tests the raw model value.
                if (string.IsNullOrEmpty(DescriptionTextboxText.Trim()))
                {
                    SendWarning(RS.XC_UI_GEN_EXP_ENTER_CODE_DESC);
                    return;
                }
                IsBusy = true;
                // The same code is passed in both code positions, so the item keeps its code and
                // only the description changes; the callback's flag is not read.
                lists.UpdateItemAsync(ListsType.ExpenseCodes,
                    code,
                    code,
                     displayDesc,
                     (wasAdded) =>
                         {
                             _model.DialogResult = true;
                             CloseWindow();
                         }
                );
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }

        void OnCancelClicked()
        {
            _model.DialogResult = false;
            CloseWindow();
        }

        public string DescriptionTextboxText
        {
            get
            {
                // The description's display form depends on the current code, so the code should
                // be set before the description.
                return _model.Xm8State.Translator.ExpenseDescToDisplay(_model.Code, _model.Description);
            }
            set
            {
                _model.Description = _model.Xm8State.Translator.ExpenseDescFromDisplay(_model.Code, value);
                OnChange(() => DescriptionTextboxText);
            }
        }

        public string CodeTextboxText
        {
            get
            {
                return _model.Xm8State.Translator.ExpenseCodeToDisplay(_model.Code);
            }
            set
            {
                _model.Code = _model.Xm8State.Translator.ExpenseCodeFromDisplay(value);
                OnChange(() => CodeTextboxText);
            }
        }

        public bool IsAdd
        {
            get
            {
                return _model.IsAdd;
            }
        }

        /// <summary>
        /// Edit title when not adding, otherwise the add title.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                if (!_model.IsAdd)
                {
                    return RS.XC_UI_GEN_EXP_EDIT_EXPENSE_CODE;
                }
                return RS.XC_UI_GEN_EXP_ADD_EXPENSE_CODE;
            }
        }
    }
}
