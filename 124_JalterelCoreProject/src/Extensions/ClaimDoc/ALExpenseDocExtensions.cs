/*
 * Shared copy and total logic for the base fields of IALExpenseDoc. The public food, services,
 * transport and utilities extensions call these helpers and then add their own fields on top.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IALExpenseDoc helpers. </summary>
    public static class ALExpenseDocExtensions
    {
        /// <summary>
        /// Overwrites dest's base fields. AdditionalOther is filled through its own CopyTo into
        /// dest's existing object; the reference is never reassigned.
        /// </summary>
        internal static void CopyToInternal(IALExpenseDoc source, IALExpenseDoc dest)
        {
            dest.Incurred = source.Incurred;
            dest.Normal = source.Normal;
            dest.OtherDesc = source.OtherDesc;
            dest.OtherIncurred = source.OtherIncurred;
            dest.OtherNormal = source.OtherNormal;
            source.AdditionalOther.CopyTo(dest.AdditionalOther);
        }

        internal static double GetNormalTotalInternal(IALExpenseDoc source)
        {
            // Example: Normal 100, OtherNormal 20 and an AdditionalOther normal total of 30 give
            // 150. GetIncurredTotalInternal does the same with the incurred fields.
            return source.Normal + source.OtherNormal + source.AdditionalOther.GetNormalTotal();
        }

        internal static double GetIncurredTotalInternal(IALExpenseDoc source)
        {
            return source.Incurred + source.OtherIncurred + source.AdditionalOther.GetIncurredTotal();
        }
    }
}
