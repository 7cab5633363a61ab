using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IExpenseDoc extensions.
    /// </summary>
    public static class ExpenseDocExtensions
    {
        /// <summary>
        /// Gets the code associated with the document's work type.
        /// </summary>
        /// <returns>The work type code.</returns>
        /// <param name="doc">Document.</param>
        public static string GetWorkTypeCode(this IExpenseDoc doc)
        {
            // Same code mapping as the day card expense; unlisted work types return an empty
            // string.
            switch (doc.WorkType)
            {
                case WorkTypeEnum.CostPlus:
                    return "CP";
                case WorkTypeEnum.FlatRate:
                    return "FR";
                case WorkTypeEnum.LimitedAssignment:
                    return "LA";
                case WorkTypeEnum.TimeAndExpenses:
                    return "TE";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IExpenseDoc source, IExpenseDoc dest)
        {
            // Copies only the expense fields; rate, dates and file data are not part of
            // IExpenseDoc.
            dest.CodeDesc = source.CodeDesc;
            dest.Amount = source.Amount;
            dest.Code = source.Code;
            dest.Hours = source.Hours;
            dest.Miles = source.Miles;
            dest.NoCharge = source.NoCharge;
            dest.PaidByEmployee = source.PaidByEmployee;
            dest.PersonalCar = source.PersonalCar;
            dest.Prorated = source.Prorated;
            dest.WorkType = source.WorkType;
        }
    }
}
