/*
 * Exposes localized label and button text as read-only properties, each getter returning a
 * resource string when read, mixing this assembly's RS resources with the shared Core.Data.Res.RS
 * ones.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.UI
{
    /// <summary>
    /// Helper class for getting the localized text.
    /// </summary>
    public class ActivityCalendarStringHelper
    {
        #region Properties

        public string ProjectLbl { get { return RS.NEW_PROJECT_LABEL_PROJECT; } }

        public string AddEditHeader { get { return RS.ADD_ACTIVITY; } }

        /// <summary>
        /// Fully qualified because a bare RS here resolves to Ixrerio.Data.Res, the only resource
        /// namespace imported by this file.
        /// </summary>
        public string DescriptionLbl { get { return Core.Data.Res.RS.DESCRIPTION_LBL; } }

        public string DueLbl { get { return Core.Data.Res.RS.DUE_LBL; } }

        public string CompletedLbl { get { return Core.Data.Res.RS.COMPLETED_LBL; } }

        public string NotesLbl { get { return RS.PROJPLSHARED_UI_NOTES; } }

        public string ExpenseListLbl { get { return RS.EXPENSE_LIST_LBL; } }

        /// <summary>
        /// Like the description, due and completed labels, this text comes from the shared Core
        /// resources rather than this assembly's.
        /// </summary>
        public string Hours { get { return Core.Data.Res.RS.HOURS_INITIAL_CAP; } }

        public string Amount { get { return RS.EWD2_AMOUNT; } }
        
        public string Code { get { return RS.EWD2_CODE; } }

        public string PaidByEmployee { get { return RS.ACTIVITY_DIARY_PAID_BY_EMPLOYEE; } }            

        public string Add { get { return RS.EWD2_ADD; } }

        public string Edit { get { return RS.EWD2_EDIT; } }

        public string Delete { get { return RS.GLOBAL_DELETE; } }

        public string RemindMe { get { return RS.REMIND_ME; } }

        public string ContinuousAdd { get { return RS.CONTINUOUS_ADD; } }

        public string OK { get { return RS.GENERIC_OK_BUTTON; } }

        public string Cancel { get { return RS.GENERIC_CANCEL_BUTTON; } }

        public string CloseProjToEdit { get { return RS.CLOSE_PROJECT_TO_EDIT_ACTIVITY; } }
        #endregion Properties
    }
}
