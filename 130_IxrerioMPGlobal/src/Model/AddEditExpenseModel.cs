/*
 * Carries the inputs and the outcome of an add/edit expense window: the state context, a flag, the
 * title and the ExpenseDoc being edited. The first constructor starts from a blank ExpenseDoc. The
 * second passes the given report to the ExpenseDoc constructor and edits that new instance.
 * SaveChanges starts false and is the only property callers can set afterwards.
 */
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
	public class AddEditExpenseModel : IModel
	{
		public AddEditExpenseModel([NotNull] string title, [NotNull] IXm8State context, bool isGaltavex)
		{
            this.SaveChanges = false;
            this.State = context;
            this.IsGaltavex = isGaltavex;
            Report = new ExpenseDoc();
            this.WindowTitle = title;
		}

        public AddEditExpenseModel([NotNull] string title, [NotNull] IXm8State context, bool isGaltavex, [NotNull] ExpenseDoc report)
		{
            this.SaveChanges = false;
            this.State = context;
            this.IsGaltavex = isGaltavex;
            Report = new ExpenseDoc(report);
            this.WindowTitle = title;
		}

        [NotNull]
        public IXm8State State { get; private set; }

        public bool IsGaltavex { get; private set; }

        [NotNull]
		public ExpenseDoc Report { get; private set; }

        public bool SaveChanges
        {
            get;
            set;
        }

        public string WindowTitle { get; private set; }
	}
}
