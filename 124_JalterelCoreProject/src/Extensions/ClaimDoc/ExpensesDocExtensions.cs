using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IExpensesDoc extensions.
    /// </summary>
    public static class ExpensesDocExtensions
    {
        /// <summary>
        /// Gets the total amount.
        /// </summary>
        /// <returns>The total amount.</returns>
        /// <param name="expensesDoc">Expenses document.</param>
        /// <param name="parentActivity">Parent activity doc.</param>
        public static double GetTotalAmount(this IExpensesDoc expensesDoc, IActivityDoc parentActivity)
        {
            var runningTotalAmount = 0.0;

            // A null or uncompleted parent activity gives a total of zero, so expenses only count
            // once their activity is completed.
            if (parentActivity != null && parentActivity.Completed != System.DateTime.MinValue)
            {
                // Every item counts, with no per-item filter, once the parent activity is
                // completed.
                foreach (var expenseDoc in expensesDoc.Items)
                {
                    runningTotalAmount += expenseDoc.Amount;
                }
            }

            return runningTotalAmount;
        }

        /// <summary>
        /// Gets the total hours.
        /// </summary>
        /// <returns>The total hours.</returns>
        /// <param name="expensesDoc">Expenses document.</param>
        /// <param name="parentActivity">Parent activity doc.</param>
        public static double GetTotalHours(this IExpensesDoc expensesDoc, IActivityDoc parentActivity)
        {
            var runningTotalHours = 0.0;

            // Uses the same completion rule as the amount total, so hours stay at zero for an open
            // activity.
            if (parentActivity != null && parentActivity.Completed != System.DateTime.MinValue)
            {
                foreach (var expenseDoc in expensesDoc.Items)
                {
                    // Hours are converted to double before adding, for example items of 1.5 and 2
                    // give 3.5.
                    runningTotalHours += System.Convert.ToDouble(expenseDoc.Hours);
                }
            }

            return runningTotalHours;
        }

        /// <summary>
        /// Gets the total miles.
        /// </summary>
        /// <returns>The total miles.</returns>
        /// <param name="expensesDoc">Expenses document.</param>
        /// <param name="parentActivity">Parent activity doc.</param>
        public static double GetTotalMiles(this IExpensesDoc expensesDoc, IActivityDoc parentActivity)
        {
            var runningTotalMiles = 0.0;

            // Uses the same completion rule, so miles stay at zero until the parent activity is
            // completed.
            if (parentActivity != null && parentActivity.Completed != System.DateTime.MinValue)
            {
                foreach (var expenseDoc in expensesDoc.Items)
                {
                    runningTotalMiles += System.Convert.ToDouble(expenseDoc.Miles);
                }
            }

            return runningTotalMiles;
        }

		/// <summary>
		/// Copies the source to destination.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="dest">Destination.</param>
		public static void CopyTo(this IExpensesDoc source, IExpensesDoc dest)
        {
            // The list is rebuilt from the source, and the destination's earlier expenses are
            // dropped.
            dest.Items.Clear();

            foreach (var sourceExpenseDoc in source.Items)
            {
                var newExpenseDoc = dest.CreateItem();
                sourceExpenseDoc.CopyTo(newExpenseDoc);
                dest.Items.Add(newExpenseDoc);
            }
        }
    }
}
