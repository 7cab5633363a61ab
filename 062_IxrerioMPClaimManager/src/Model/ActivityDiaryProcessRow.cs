/*
 * Wraps one ActivityDoc as a SmartList row and exposes process, activity, due date, completed date
 * and description in raw and display forms. GetColVal maps each key in ColumnKeys to its property,
 * and every property is recomputed from the current ActivityDoc and Translator on each read. Dates
 * appear three ways: the stored XWDateTime, its DateTime, and a short date string that stays blank
 * for a zero-tick date. Swapping the document or the translator through a setter calls Refresh, so
 * the base class raises a change notification.
 */
using System;
using System.ComponentModel;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class ActivityDiaryProcessRow : SmartListRow
    {
        /// <summary>
        /// Each constant is both a column key in _keyColumns and a case label in GetColVal; all
        /// three places must be changed together.
        /// </summary>
        public const string PROPERTY_NAME_PROCESS_CODE = "ProcessCode";
        public const string PROPERTY_NAME_PROCESS_CODE_FORMATTED = "ProcessCodeFormatted";
        public const string PROPERTY_NAME_ACTIVITY_CODE = "ActivityCode";
        public const string PROPERTY_NAME_ACTIVITY_CODE_FORMATTED = "ActivityCodeFormatted";
        public const string PROPERTY_NAME_DATE_DUE = "DateDue";
        public const string PROPERTY_NAME_DATE_DUE_SYSTEM = "DateDueSystem";
        public const string PROPERTY_NAME_DATE_DUE_FORMATTED = "DateDueFormatted";
        public const string PROPERTY_NAME_DATE_COMPLETED = "DateCompleted";
        public const string PROPERTY_NAME_DATE_COMPLETED_SYSTEM = "DateCompletedSystem";
        public const string PROPERTY_NAME_DATE_COMPLETED_FORMATTED = "DateCompletedFormatted";
        public const string PROPERTY_NAME_DESCRIPTION_CODE = "DescriptionCode";
        public const string PROPERTY_NAME_DESCRIPTION_CODE_FORMATTED = "DescriptionCodeFormatted";
        /// <summary>
        /// Shared across every row and returned by ColumnKeys as the same instance.
        /// </summary>
        private static readonly string[] _keyColumns
            = new string[]
                  {
                      PROPERTY_NAME_PROCESS_CODE,
                      PROPERTY_NAME_PROCESS_CODE_FORMATTED,
                      PROPERTY_NAME_ACTIVITY_CODE,
                      PROPERTY_NAME_ACTIVITY_CODE_FORMATTED,
                      PROPERTY_NAME_DATE_DUE,
                      PROPERTY_NAME_DATE_DUE_SYSTEM,
                      PROPERTY_NAME_DATE_DUE_FORMATTED,
                      PROPERTY_NAME_DATE_COMPLETED,
                      PROPERTY_NAME_DATE_COMPLETED_SYSTEM,
                      PROPERTY_NAME_DATE_COMPLETED_FORMATTED,
                      PROPERTY_NAME_DESCRIPTION_CODE,
                      PROPERTY_NAME_DESCRIPTION_CODE_FORMATTED
                  };

        [NotNull]
        private ActivityDoc _activityDoc;

        [NotNull]
        private Translator _translator;

        /// <summary>
        /// Setter order matters for Refresh: assigning ActivityDoc first triggers a notification
        /// while Translator is still unassigned, and a second one follows after Translator is set.
        /// </summary>
        public ActivityDiaryProcessRow([NotNull] ActivityDoc activityDoc, [NotNull] Translator translator)
        {
            ActivityDoc = activityDoc;
            Translator = translator;
        }

        #region Public Properties

        [NotNull]
        public ActivityDoc ActivityDoc
        {
            get { return _activityDoc; }
            set
            {
                _activityDoc = value;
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

        public string ProcessCode
        {
            get { return ActivityDoc.Process; }
        }

        public string ProcessCodeFormatted
        {
            get { return Translator.ProcessCodeToDisplay(ProcessCode); }
        }

        public string ActivityCode
        {
            get { return ActivityDoc.Activity; }
        }

        public string ActivityCodeFormatted
        {
            // Returns null when ProcessCode is null without calling the translator; otherwise both
            // codes are passed, so the activity text depends on the process it belongs to.
            get { return (ProcessCode == null) ? null : Translator.ProcessActivityToDisplay(ProcessCode, ActivityCode); }
        }

        public XWDateTime DateDue
        {
            get { return ActivityDoc.Due; }
        }

        public DateTime DateDueSystem
        {
            // Unwraps the XWDateTime so this column yields a System.DateTime instead of the
            // wrapper type.
            get { return DateDue.DateTime; }
        }

        public string DateDueFormatted
        {
            // Only positive Ticks count as a set date: a date with 0 ticks renders as
            // String.Empty, while any later date renders through ToShortDateString.
            get { return (DateDue.Ticks > 0) ? DateDue.ToShortDateString() : String.Empty; }
        }

        public XWDateTime DateCompleted
        {
            get { return ActivityDoc.Completed; }
        }

        public DateTime DateCompletedSystem
        {
            get { return DateCompleted.DateTime; }
        }

        public string DateCompletedFormatted
        {
            // Same rule as DateDueFormatted: zero or negative Ticks give an empty string.
            get { return (DateCompleted.Ticks > 0) ? DateCompleted.ToShortDateString() : String.Empty; }
        }

        public string DescriptionCode
        {
            get { return ActivityDoc.Description; }
        }

        public string DescriptionCodeFormatted
        {
            // Translated through the Translator on every read, so no cached text outlives a
            // translator swap.
            get { return Translator.ProcessActivityDescToDisplay(DescriptionCode); }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Matches the column name exactly and case-sensitively. Date columns return the
        /// XWDateTime, the DateTime or a string, depending on the key. An unknown or null name
        /// reaches the default branch and throws ArgumentException for columnName.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case PROPERTY_NAME_PROCESS_CODE:
                    return ProcessCode;
                case PROPERTY_NAME_PROCESS_CODE_FORMATTED:
                    return ProcessCodeFormatted;
                case PROPERTY_NAME_ACTIVITY_CODE:
                    return ActivityCode;
                case PROPERTY_NAME_ACTIVITY_CODE_FORMATTED:
                    return ActivityCodeFormatted;
                case PROPERTY_NAME_DATE_DUE:
                    return DateDue;
                case PROPERTY_NAME_DATE_DUE_SYSTEM:
                    return DateDueSystem;
                case PROPERTY_NAME_DATE_DUE_FORMATTED:
                    return DateDueFormatted;
                case PROPERTY_NAME_DATE_COMPLETED:
                    return DateCompleted;
                case PROPERTY_NAME_DATE_COMPLETED_SYSTEM:
                    return DateCompletedSystem;
                case PROPERTY_NAME_DATE_COMPLETED_FORMATTED:
                    return DateCompletedFormatted;
                case PROPERTY_NAME_DESCRIPTION_CODE:
                    return DescriptionCode;
                case PROPERTY_NAME_DESCRIPTION_CODE_FORMATTED:
                    return DescriptionCodeFormatted;
                default:
                    throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        /// <summary>
        /// Called from both setters after the new value is stored, passing null to the inherited
        /// OnChange.
        /// </summary>
        public void Refresh()
        {
            OnChange(null);
        }

        #endregion Public Methods
    }
}
