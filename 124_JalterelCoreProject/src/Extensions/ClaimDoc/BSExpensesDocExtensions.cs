using Jalterel.Core.Project.ClaimDoc;
using System;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSExpensesDoc helpers. </summary>
    public static class BSExpensesDocExtensions
    {
        /// <summary> Returns the net total. </summary>
        public static double GetNetTotal(this IBSExpensesDoc doc)
        {
            // Free units are subtracted and the result is never below zero. Example: Total 5 with
            // Free 8 gives 0.
            return Math.Max(doc.Total - doc.Free, 0);
        }

        /// <summary> Returns the total expense. </summary>
        public static double GetTotalExpense(this IBSExpensesDoc doc)
        {
            // Clamped to at least zero and rounded to cents. Example: (120 - 20) * 0.575 gives
            // 57.5, stored as 57.50.
            return Math.Round(Math.Max((doc.Total - doc.Free) * doc.Price, 0), 2);
        }
    }
}
