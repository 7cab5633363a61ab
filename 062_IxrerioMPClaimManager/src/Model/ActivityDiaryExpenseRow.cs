/*
 * Wraps one ExpenseDoc as a row for a SmartList grid and exposes each field both raw and as
 * display text. A grid reads a cell by passing a column name from ColumnKeys to GetColVal, which
 * dispatches to the matching property. Every property reads the current ExpenseDoc or Translator
 * on each call, so nothing is cached. Replacing either the document or the translator through its
 * setter calls Refresh, which raises the base class's change notification.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class ActivityDiaryExpenseRow : SmartListRow
    {
        /// <summary>
        /// Each name constant is both a column key and a case label in GetColVal, so renaming or
        /// adding a column means changing the constant, _keyColumns and the switch together.
        /// </summary>
        public const string PROPERTY_NAME_EXPENSE_CODE = "ExpenseCode";
        public const string PROPERTY_NAME_EXPENSE_CODE_FORMATTED = "ExpenseCodeFormatted";
        public const string PROPERTY_NAME_HOURS = "Hours";
        public const string PROPERTY_NAME_HOURS_FORMATTED = "HoursFormatted";
        public const string PROPERTY_NAME_AMOUNT = "Amount";
        public const string PROPERTY_NAME_AMOUNT_FORMATTED = "AmountFormatted";
        public const string PROPERTY_NAME_PAID_BY_EMPLOYEE = "PaidByEmployee";
        public const string PROPERTY_NAME_PAID_BY_EMPLOYEE_FORMATTED = "PaidByEmployeeFormatted";
        public const string PROPERTY_NAME_MILES = "Miles";
        public const string PROPERTY_NAME_MILES_FORMATTED = "MilesFormatted";
        public const string PROPERTY_NAME_PERSONAL_CAR = "PersonalCar";
        public const string PROPERTY_NAME_PERSONAL_CAR_FORMATTED = "PersonalCarFormatted";

        /// <summary>
        /// One static array shared by every row; ColumnKeys hands out this same instance rather
        /// than a copy.
        /// </summary>
        private static readonly string[] _keyColumns
            = new string[]
                  {
                      PROPERTY_NAME_EXPENSE_CODE,
                      PROPERTY_NAME_EXPENSE_CODE_FORMATTED,
                      PROPERTY_NAME_HOURS,
                      PROPERTY_NAME_HOURS_FORMATTED,
                      PROPERTY_NAME_AMOUNT,
                      PROPERTY_NAME_AMOUNT_FORMATTED,
                      PROPERTY_NAME_PAID_BY_EMPLOYEE,
                      PROPERTY_NAME_PAID_BY_EMPLOYEE_FORMATTED,
                      PROPERTY_NAME_MILES,
                      PROPERTY_NAME_MILES_FORMATTED,
                      PROPERTY_NAME_PERSONAL_CAR,
                      PROPERTY_NAME_PERSONAL_CAR_FORMATTED
                  };

        [NotNull]
        private ExpenseDoc _expenseDoc;

        [NotNull]
        private Translator _translator;

        /// <summary>
        /// Both assignments go through the property setters, so Refresh runs twice during
        /// construction, the first time before Translator has been assigned.
        /// </summary>
        public ActivityDiaryExpenseRow([NotNull] ExpenseDoc expenseDoc, [NotNull] Translator translator)
        {
            ExpenseDoc = expenseDoc;
            Translator = translator;
        }

        [NotNull]
        public ExpenseDoc ExpenseDoc
        {
            get { return _expenseDoc; }
            set
            {
                _expenseDoc = value;
                Refresh();
            }
        }

        [NotNull]
        public Translator Translator
        {
            get { return _translator; }
            set
            {
                _translator = value;
                Refresh();
            }
        }

        public string ExpenseCode
        {
            get { return ExpenseDoc.Code; }
        }

        public string ExpenseCodeFormatted
        {
            get { return Translator.ExpenseCodeToDisplay(ExpenseCode); }
        }

        public decimal Hours
        {
            get { return ExpenseDoc.Hours; }
        }

        public string HoursFormatted
        {
            // Fixed-point with one decimal in the current culture, rounding the decimal value,
            // e.g. 7.46 hours shows as "7.5" and 3 as "3.0".
            get { return Hours.ToString("F1"); }
        }

        public double Amount
        {
            get { return ExpenseDoc.Amount; }
        }

        public string AmountFormatted
        {
            // Currency format of the current culture; under en-US an Amount of 12.5 shows as
            // "$12.50".
            get { return Amount.ToString("C"); }
        }

        public bool PaidByEmployee
        {
            get { return ExpenseDoc.PaidByEmployee; }
        }

        public string PaidByEmployeeFormatted
        {
            // Only false maps to RS.XC_UI_NO; true gives RS.XC_UI_YES.
            get { return (PaidByEmployee == false) ? RS.XC_UI_NO : RS.XC_UI_YES; }
        }

        public decimal Miles
        {
            get { return ExpenseDoc.Miles; }
        }

        public string MilesFormatted
        {
            // Same one-decimal format as HoursFormatted, e.g. 12.04 miles shows as "12.0".
            get { return Miles.ToString("F1"); }
        }

        public bool PersonalCar
        {
            get { return ExpenseDoc.PersonalCar; }
        }

        public string PersonalCarFormatted
        {
            get { return (PersonalCar == false) ? RS.XC_UI_NO : RS.XC_UI_YES; }
        }

        /// <summary>
        /// Matches the column name exactly and case-sensitively. Raw columns return boxed decimal,
        /// double or bool values, and the Formatted columns return strings. Any other name,
        /// including null, falls to the default branch and throws ArgumentException naming the
        /// columnName parameter.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case PROPERTY_NAME_EXPENSE_CODE:
                    return ExpenseCode;
                case PROPERTY_NAME_EXPENSE_CODE_FORMATTED:
                    return ExpenseCodeFormatted;
                case PROPERTY_NAME_HOURS:
                    return Hours;
                case PROPERTY_NAME_HOURS_FORMATTED:
                    return HoursFormatted;
                case PROPERTY_NAME_AMOUNT:
                    return Amount;
                case PROPERTY_NAME_AMOUNT_FORMATTED:
                    return AmountFormatted;
                case PROPERTY_NAME_PAID_BY_EMPLOYEE:
                    return PaidByEmployee;
                case PROPERTY_NAME_PAID_BY_EMPLOYEE_FORMATTED:
                    return PaidByEmployeeFormatted;
                case PROPERTY_NAME_MILES:
                    return Miles;
                case PROPERTY_NAME_MILES_FORMATTED:
                    return MilesFormatted;
                case PROPERTY_NAME_PERSONAL_CAR:
                    return PersonalCar;
                case PROPERTY_NAME_PERSONAL_CAR_FORMATTED:
                    return PersonalCarFormatted;
                default:
                    throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        /// <summary>
        /// Called by both setters after the field is stored, so the notification is raised once the
        /// new value is already readable; it passes null to the inherited OnChange.
        /// </summary>
        public void Refresh()
        {
            OnChange(null);
        }
    }
}
