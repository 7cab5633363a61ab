/*
 * Presents a dialog that adds or edits one expense, reading and writing straight through to the
 * model's ExpenseDoc. Most setters call UpdateOkEnabledState, so OK is enabled only while
 * IsReportValid holds. The constructor creates the commands, fills the four work-type choices
 * synchronously, and starts an asynchronous load of expense codes. That load fills AllCodes and
 * selects the item matching the current code. Choosing from the expense-code smart list sets the
 * code and selects the matching combo item, or reloads the code list when nothing matches. OK and
 * Cancel only set SaveChanges before closing.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Ixrerio.MP.Global.Presenter
{
    public class AddEditExpensePresenter : PresenterDialog<AddEditExpenseModel>
    {
        #region Class Data Members

        /// <summary>
        /// Stays null until the asynchronous expense-code load fills it. ItemExists and
        /// OnGenExpenseClosed both allow for that.
        /// </summary>
        private ObservableCollection<ExpenseCodeItem> _allCodes;
        private ExpenseCodeItem _selectedCode;
        private WorkTypeItem _selectedWorkType;

        #endregion

        #region Public Methods

        public AddEditExpensePresenter([NotNull] AddEditExpenseModel model)
            : base(model)
        {
            // The commands must exist before InitWorkType runs. Assigning SelectedWorkType there
            // reaches the WorkType setter, which calls UpdateOkEnabledState and reads OkCommand.
            OkCommand = new RelayCommand(AcceptChangesAndClose);
            CancelCommand = new RelayCommand(RejectChangesAndClose);
            ExpenseCodeSmartListCommand = new RelayCommand(OnCodeSmartListClicked);
            InitWorkType();
            InitExpenseCode();
        }

        public override void Initialized()
        {
            // Sets the initial OK state, including for an edit where no setter has run yet.
            UpdateOkEnabledState();
        }

        #endregion

        #region Properties

        public RelayCommandBase CancelCommand { get; private set; }
        public RelayCommandBase OkCommand { get; private set; }
        public RelayCommandBase ExpenseCodeSmartListCommand { get; private set; }

        public double Amount
        {
            get
            {
                return _model.Report.Amount;
            }
            set
            {
                // Values above 99999 are capped, so 123456 is stored as 99999. Negative values
                // pass through unchanged.
                _model.Report.Amount = value > 99999d ? 99999d : value;
                UpdateOkEnabledState();
            }
        }

        [NotNull]
        public IXm8State Xm8State
        {
            get
            {
                return _model.State;
            }
        }

        public bool IsReportValid
        {
            get
            {
                // For a Galtavex report, it is valid when the work-type code is non-empty and the
                // amount is exactly zero or the code is in AllCodes. For any other report, a
                // non-empty code is always valid. An empty code is valid only with a zero amount
                // and at least one of hours, miles or the four flags. For example, an empty code
                // with amount 0 and 2 hours is valid, while an empty code with amount 10 is not.
                ExpenseDoc ed = _model.Report;

                // Don't save an empty expense.
                return IsGaltavex
                           ? (ed.Amount == 0 || ItemExists(ed.Code)) && ed.WorkTypeCode.Length > 0
                           : (ed.Code.Length <= 0 ? (SysMath.CompareDoubles(ed.Amount, 0d) == 0 && (ed.Hours > 0 || ed.Miles > 0 || ed.PersonalCar || ed.PaidByEmployee || ed.NoCharge || ed.Prorated)) : true);
            }
        }
        
        private bool ItemExists(string code)
        {
            // Returns false until the asynchronous code list has arrived, so a Galtavex expense
            // with an amount cannot be accepted before then.
            if (AllCodes == null)
            {
                return false;
            }
            
            // The match ignores case under the current culture, so "mil" matches an item coded
            // "MIL".
            return AllCodes.Any(item => string.Compare(item.Code, code, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase) == 0);
        }

        public ObservableCollection<ExpenseCodeItem> AllCodes
        {
            get
            {
                return _allCodes;
            }
            set
            {
                _allCodes = value;
                OnChange(() => AllCodes);
            }
        }

        public ExpenseCodeItem SelectedCode
        {
            get
            {
                return _selectedCode;
            }
            set
            {
                // A null selection is ignored. A real one also writes its description and code
                // into the report, and the ExpenseCode setter then re-evaluates OK.
                if (value != null)
                {
                    _selectedCode = value;
                    ExpenseCodeDesc = value.Desc;
                    ExpenseCode = value.Code;
                    OnChange(() => SelectedCode);
                }
            }
        }

        public string SmartListLinkText
        {
            get { return RS.GLOBAL_SMART_LIST; }
        }

        public string ExpenseCode
        {
            get
            {
                return _model.Report.Code;
            }
            set
            {
                _model.Report.Code = value;
                OnChange(() => ExpenseCode);
                UpdateOkEnabledState();
            }
        }

        public string ExpenseCodeDesc
        {
            get
            {
                return _model.Report.CodeDesc;
            }
            set
            {
                _model.Report.CodeDesc = value;
                OnChange(() => ExpenseCodeDesc);
            }
        }

        public double Hours
        {
            get
            {
                return (double)_model.Report.Hours;
            }
            set
            {
                // Converting a double to decimal throws OverflowException for NaN or values
                // outside the decimal range. The same applies to Miles.
                _model.Report.Hours = (decimal)value;
                UpdateOkEnabledState();
            }
        }

        public bool IsGaltavex
        {
            get { return _model.IsGaltavex; }
        }

        public bool MileageNoCharge
        {
            get
            {
                return _model.Report.NoCharge;
            }
            set
            {
                // NoCharge and Prorated are kept mutually exclusive: turning one on turns the
                // other off, and MileageNone is true only while both are off.
                _model.Report.NoCharge = value;
                if (_model.Report.NoCharge)
                {
                    _model.Report.Prorated = false;
                }
                UpdateOkEnabledState();
            }
        }

        public bool MileageNone
        {
            get
            {
                return _model.Report.Prorated == false && _model.Report.NoCharge == false;
            }
            set
            {
                // Assigning false does nothing here. Only true clears both mileage flags.
                if (value == true)
                {
                    _model.Report.NoCharge = false;
                    _model.Report.Prorated = false;
                }
            }
        }

        public bool MileageProrated
        {
            get
            {
                return _model.Report.Prorated;
            }
            set
            {
                _model.Report.Prorated = value;
                if (_model.Report.Prorated)
                {
                    _model.Report.NoCharge = false;
                }
                UpdateOkEnabledState();
            }
        }

        public double Miles
        {
            get
            {
                return (double)_model.Report.Miles;
            }
            set
            {
                _model.Report.Miles = (decimal)value;
                UpdateOkEnabledState();
            }
        }

        public bool PaidByEmployee
        {
            get
            {
                return _model.Report.PaidByEmployee;
            }
            set
            {
                _model.Report.PaidByEmployee = value;
                UpdateOkEnabledState();
            }
        }

        public bool PersonalCar
        {
            get
            {
                return _model.Report.PersonalCar;
            }
            set
            {
                _model.Report.PersonalCar = value;
                UpdateOkEnabledState();
            }
        }

        public ObservableCollection<WorkTypeItem> AllWorkTypes { get; set; }

        public WorkTypeItem SelectedWorkType
        {
            get
            {
                return _selectedWorkType;
            }
            set
            {
                // A null selection leaves the previous work type in place.
                if (value == null) 
                    return;
                _selectedWorkType = value;
                // The WorkType setter stores the enum on the report and re-evaluates OK.
                WorkType = value.Value;
            }
        }
        
        public WorkTypeEnum WorkType
        {
            get { return _model.Report.WorkType; }
            set
            {
                _model.Report.WorkType = value;
                UpdateOkEnabledState();
            }
        }

        public string WindowTitle
        {
            get
            {
                return _model.WindowTitle;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called from nearly every setter, so OK always reflects the latest edit.
        /// </summary>
        private void UpdateOkEnabledState()
        {
            OkCommand.IsEnabled = IsReportValid;
        }

        /// <summary>
        /// Adds four fixed work types in this order and selects the one that equals the report's
        /// current value. If none equals it, SelectedWorkType stays null.
        /// </summary>
        private void InitWorkType()
        {
            
            AllWorkTypes = new ObservableCollection<WorkTypeItem>();
            WorkTypeItem newWorkTypeItem = new WorkTypeItem(WorkTypeEnum.OTHER_WORK_BETWEEN_RATE_FINAL);
            AllWorkTypes.Add(newWorkTypeItem);
            if (WorkType == WorkTypeEnum.OTHER_WORK_BETWEEN_RATE_FINAL)
            {
                SelectedWorkType = newWorkTypeItem;
            }

            newWorkTypeItem = new WorkTypeItem(WorkTypeEnum.OTHER_WORK_WHILE_RATE_FINAL);
            AllWorkTypes.Add(newWorkTypeItem);
            if (WorkType == WorkTypeEnum.OTHER_WORK_WHILE_RATE_FINAL)
            {
                SelectedWorkType = newWorkTypeItem;
            }

            newWorkTypeItem = new WorkTypeItem(WorkTypeEnum.PRIOR_RATE_RESTORATION_WORK);
            AllWorkTypes.Add(newWorkTypeItem);
            if (WorkType == WorkTypeEnum.PRIOR_RATE_RESTORATION_WORK)
            {
                SelectedWorkType = newWorkTypeItem;
            }

            newWorkTypeItem = new WorkTypeItem(WorkTypeEnum.SET_UP_COSTS);
            AllWorkTypes.Add(newWorkTypeItem);
            if (WorkType == WorkTypeEnum.SET_UP_COSTS)
            {
                SelectedWorkType = newWorkTypeItem;
            }
        }

        private void InitExpenseCode()
        {
            // The callback replaces AllCodes with a new collection on every run, so calling this
            // again rebuilds the list from scratch. Unlike ItemExists, the match against
            // ExpenseCode here is case-sensitive.
            Xm8State.CoreTables.Lists.ConstructFilteredCopy(ListsType.ExpenseCodes).GetSelectionItemsAsync(ListsType.ExpenseCodes,
                (items) =>
                {
                    AllCodes = new ObservableCollection<ExpenseCodeItem>();
                    foreach (ListsSelectionItem item in items)
                    {
                        ExpenseCodeItem clientItem = new ExpenseCodeItem(item, Xm8State.Translator.ExpenseCodeToDisplay(item.Code));
                        AllCodes.Add(clientItem);
                        if (ExpenseCode == item.Code)
                        {
                            // Selecting the item writes its code and description back into the
                            // report through the SelectedCode setter.
                            SelectedCode = clientItem;
                        }
                    }
                });
        }

        public void AcceptChangesAndClose()
        {
            // The dialog only records the choice; the caller reads SaveChanges after the window
            // closes.
            _model.SaveChanges = true;
            CloseWindow();
        }

        public void RejectChangesAndClose()
        {
            _model.SaveChanges = false;
            CloseWindow();
        }

        private void OnCodeSmartListClicked()
        {
            // Passes IsGaltavex so the code list dialog is built for the same kind of report.
            var genExpenseCodesSlModel = new GenExpenseCodesSlModel(_model.State, IsGaltavex);
            var presenter = new GenExpenseCodesSlPresenter(genExpenseCodesSlModel);
            presenter.WindowClosedEvent += OnGenExpenseClosed;
            // Showing the dialog is delegated to the ShowGenExpenseCodesSl field, with the
            // presenter as its argument.
            SysAction.RunAction(ShowGenExpenseCodesSl, presenter);
        }

        private void OnGenExpenseClosed(GenExpenseCodesSlModel returnedModel)
        {
            // A null model or a false DialogResult leaves the current code untouched.
            if (returnedModel == null || returnedModel.DialogResult == false)
            {
                return;
            }

            ExpenseCode = returnedModel.SelectedCode;
            ExpenseCodeDesc = returnedModel.SelectedDesc;
            bool foundEmptyValue = false;
            // AllCodes may still be null if the first load has not finished. It is then treated as
            // empty, which leads to a reload below.
            foreach (ExpenseCodeItem itm in AllCodes ?? Enumerable.Empty<ExpenseCodeItem>())
            {
                if (itm.Code == returnedModel.SelectedCode)
                {
                    foundEmptyValue = true;
                    SelectedCode = itm;
                }
            }

            if (!foundEmptyValue)
            {
                // This is an unknown item code. Must be user defined.
                // Get us a new list for the combo box.
                InitExpenseCode();
            }
        }

        /// <summary>
        /// Must be assigned for the smart-list link to display anything.
        /// </summary>
        public Action<GenExpenseCodesSlPresenter> ShowGenExpenseCodesSl;

        #endregion
    }

    public class ExpenseCodeItem : ListsSelectionItem
    {
        /// <summary>
        /// Copies the code and description only when copy is non-null. DisplayCode is set in either
        /// case.
        /// </summary>
        public ExpenseCodeItem([NotNull] ListsSelectionItem copy, [NotNull] string displayCode)
        {
            if (copy != null)
            {
                Code = copy.Code;
                Desc = copy.Desc;
            }
            DisplayCode = displayCode;
        }

        public string DisplayCode { get; set; }
    }

    public class WorkTypeItem
    {
        public WorkTypeItem(WorkTypeEnum value)
        {
            // A new ExpenseDoc is built only to read display text from its WorkTypeList.
            DisplayValue = (new ExpenseDoc()).WorkTypeList.GetDisplayText(value);
            Value = value;
        }

        public WorkTypeEnum Value { get; private set; }
        public string DisplayValue { get; set; }
    }
}
