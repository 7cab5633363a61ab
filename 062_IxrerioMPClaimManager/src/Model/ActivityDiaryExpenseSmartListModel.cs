/*
 * Holds the state for the expense list of the activity diary: a fixed Translator given at
 * construction and a settable ExpensesDoc that starts out null.
 */
using Core.MP.Model;
using Core.Sys;
using Core.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class ActivityDiaryExpenseSmartListModel : SmartListModel
    {
        public ActivityDiaryExpenseSmartListModel([NotNull] Translator translator)
        {
            Translator = translator;
        }

        [NotNull]
        public Translator Translator { get; private set; }

        public Ixrerio.Data.ClaimDoc.ExpensesDoc ExpensesDoc { get; set; }
    }
}
