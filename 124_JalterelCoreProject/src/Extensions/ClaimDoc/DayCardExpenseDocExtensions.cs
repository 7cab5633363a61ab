using System;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IDayCardExpenseDoc extensions.
    /// </summary>
    public static class DayCardExpenseDocExtensions
    {
        /// <summary>
        /// Gets the hours multiplied by the rate.
        /// </summary>
        /// <returns>The hours x rate.</returns>
        /// <param name="doc">Document.</param>
        public static double GetHours_X_Rate(this IDayCardExpenseDoc doc)
        {
			// Hours are converted to double before multiplying, for example rate 45 and 2.5 hours
			// give 112.5.
			return doc.Rate * Convert.ToDouble(doc.Hours);
        }

        /// <summary>
        /// Gets the code associated with the document's work type.
        /// </summary>
        /// <returns>The work type code.</returns>
        /// <param name="doc">Document.</param>
        public static string GetWorkTypeCode(this IDayCardExpenseDoc doc)
        {
            // Unlisted work types map to an empty string rather than throwing.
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
        public static void CopyTo(this IDayCardExpenseDoc source, IDayCardExpenseDoc dest)
        {
			// Carries over the completed date too, so a copied item is counted in the day card
			// totals exactly as the original was.
			dest.ActivityCode = source.ActivityCode;
			dest.ObjectCode = source.ObjectCode;
			dest.Updated = source.Updated;
			dest.FileNumber = source.FileNumber;
			dest.Rate = source.Rate;
			dest.DayCardCompletedDate = source.DayCardCompletedDate;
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
