using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IALHousingDoc helpers. </summary>
    public static class ALHousingDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IALHousingDoc source, IALHousingDoc dest)
        {
            // The two Temp fields are the only housing-specific values; the shared expense fields
            // are copied afterwards.
            dest.TempIncurred = source.TempIncurred;
            dest.TempNormal = source.TempNormal;
            ALExpenseDocExtensions.CopyToInternal(source, dest);
        }

        /// <summary> Returns the normal total. </summary>
        public static double GetNormalTotal(this IALHousingDoc source)
        {
            // Example: a base total of 200 plus TempNormal 300 gives a normal total of 500.
            return ALExpenseDocExtensions.GetNormalTotalInternal(source) + source.TempNormal;
        }

        /// <summary> Returns the incurred total. </summary>
        public static double GetIncurredTotal(this IALHousingDoc source)
        {
            // Sums the base incurred total and TempIncurred. It mirrors the normal total field for
            // field.
            return ALExpenseDocExtensions.GetIncurredTotalInternal(source) + source.TempIncurred;
        }
    }
}
