using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IEvvezoDayCardDoc extensions.
    /// </summary>
    public static class EvvezoDayCardDocExtensions
    {
        /// <summary>
        /// Gets the total amount.
        /// </summary>
        /// <returns>The total amount.</returns>
        /// <param name="doc">Document.</param>
        public static double GetTotalAmount(this IEvvezoDayCardDoc doc)
        {
            // Only completed items count, so an expense with no completed date adds nothing until
            // it is completed.
            return GetCompletedExpenseDocs(doc).Sum(x => x.Amount);
        }

        /// <summary>
        /// Gets the total hours.
        /// </summary>
        /// <returns>The total hours.</returns>
        /// <param name="doc">Document.</param>
        public static double GetTotalHours(this IEvvezoDayCardDoc doc)
        {
            // Hours are converted to double before summing, so whole or decimal hour values add
            // the same way.
            return GetCompletedExpenseDocs(doc).Sum(x => Convert.ToDouble(x.Hours));
        }

        /// <summary>
        /// Gets the total miles.
        /// </summary>
        /// <returns>The total miles.</returns>
        /// <param name="doc">Document.</param>
        public static double GetTotalMiles(this IEvvezoDayCardDoc doc)
        {
            return GetCompletedExpenseDocs(doc).Sum(x => Convert.ToDouble(x.Miles));
        }

		/// <summary>
		/// Gets the total HoursxRate.
		/// </summary>
		/// <returns>The total amount.</returns>
		/// <param name="doc">Document.</param>
		public static double GetTotalHours_X_Rate(this IEvvezoDayCardDoc doc)
		{
			// Each item's rate times hours is summed over completed items only; two completed
			// items at 2 h × 50 and 1 h × 40 give 140.
			return GetCompletedExpenseDocs(doc).Sum(x => x.GetHours_X_Rate());
		}

        /// <summary>
        /// Gets the completed expense documents.
        /// </summary>
        /// <returns>The completed expense docs.</returns>
        /// <param name="doc">Document.</param>
        private static IEnumerable<IDayCardExpenseDoc> GetCompletedExpenseDocs(IEvvezoDayCardDoc doc)
        {
            // DateTime.MinValue marks an item that was never completed, and such items are left
            // out of every total.
            return doc.Items.Where(x => x.DayCardCompletedDate != DateTime.MinValue);
        }

        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IEvvezoDayCardDoc source, IEvvezoDayCardDoc dest)
        {
            // The header fields are copied directly, and the items are then rebuilt, replacing any
            // existing ones.
            dest.EmployeeName = source.EmployeeName;
            dest.EmployeeNumber = source.EmployeeNumber;
            dest.BranchNumber = source.BranchNumber;
            dest.StartDate = source.StartDate;
            dest.FinishDate = source.FinishDate;
            dest.Items.Clear();

			foreach (var sourceExpenseDoc in source.Items)
            {
                var newExpenseDoc = dest.CreateItem();
                sourceExpenseDoc.CopyTo(newExpenseDoc);
                dest.Items.Add(newExpenseDoc);
			}
		}

		/// <summary>
		/// Add sorted.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="newDoc">New document.</param>
        public static void Add(this IEvvezoDayCardDoc source, IDayCardExpenseDoc newDoc)
        {
            // Keeps the list ordered by completed date, inserting the new item before the first
            // item with a later date.
            var newDocIndex = 0;
            var insertedFlag = false;
			foreach (var expenseDoc in source.Items)
			{
                // Strict greater-than places an item after any existing items with the same date,
                // so ties keep the order they were added in.
                if (expenseDoc.DayCardCompletedDate > newDoc.DayCardCompletedDate)
                {
                    insertedFlag = true;
                    // Breaking right after the insert is required, because changing the list while
                    // it is being enumerated would throw on the next step.
                    source.Items.Insert(newDocIndex, newDoc);
                    break;
                }

				newDocIndex++;
			}

            if (!insertedFlag)
            {
                // When no later item exists, or the list is empty, the new item goes at the end.
                source.Items.Add(newDoc);
            }
        }
    }
}
