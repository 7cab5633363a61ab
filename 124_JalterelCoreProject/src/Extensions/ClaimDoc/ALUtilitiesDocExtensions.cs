/*
 * Copies and totals utilities expense documents. Each of heat, gas, phone and water has an
 * incurred and a normal amount, and the shared base fields and AdditionalOther go through
 * ALExpenseDocExtensions.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IALUtilitiesDoc helpers. </summary>
    public static class ALUtilitiesDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IALUtilitiesDoc source, IALUtilitiesDoc dest)
        {
            dest.HeatIncurred = source.HeatIncurred;
            dest.HeatNormal = source.HeatNormal;
            dest.GasIncurred = source.GasIncurred;
            dest.GasNormal = source.GasNormal;
            dest.PhoneIncurred = source.PhoneIncurred;
            dest.PhoneNormal = source.PhoneNormal;
            dest.WaterIncurred = source.WaterIncurred;
            dest.WaterNormal = source.WaterNormal;
            // The base fields are copied last through the shared helper, and dest's
            // AdditionalOther is filled in place.
            ALExpenseDocExtensions.CopyToInternal(source, dest);
        }

        /// <summary> Returns the normal total. </summary>
        public static double GetNormalTotal(this IALUtilitiesDoc source)
        {
            // Example: a base of 150 plus heat 60, gas 40, phone 30 and water 20 gives 300.
            return ALExpenseDocExtensions.GetNormalTotalInternal(source) + source.HeatNormal + source.GasNormal + source.PhoneNormal + source.WaterNormal;
        }

        /// <summary> Returns the incurred total. </summary>
        public static double GetIncurredTotal(this IALUtilitiesDoc source)
        {
            // The incurred total uses the same four utility terms with their incurred values,
            // added to the base incurred total.
            return ALExpenseDocExtensions.GetIncurredTotalInternal(source) + source.HeatIncurred + source.GasIncurred + source.PhoneIncurred + source.WaterIncurred;
        }
    }
}
