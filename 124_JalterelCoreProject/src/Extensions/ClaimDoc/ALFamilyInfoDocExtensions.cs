/*
 * Copies one family-information document onto an existing destination, one property at a time:
 * family income, the insured's and spouse's business phones, extensions and occupations, and the
 * temporary address and phone. No values are derived and nothing nested is copied.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IALFamilyInfoDoc helpers. </summary>
    public static class ALFamilyInfoDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IALFamilyInfoDoc source, IALFamilyInfoDoc dest)
        {
            // Source is left unchanged, and any dest property not assigned here keeps its old
            // value.
            dest.FamilyIncome = source.FamilyIncome;
            dest.InsuredBusPhone = source.InsuredBusPhone;
            dest.InsuredBusPhoneExt = source.InsuredBusPhoneExt;
            dest.InsuredOccupation = source.InsuredOccupation;
            dest.SpouseBusPhone = source.SpouseBusPhone;
            dest.SpouseBusPhoneExt = source.SpouseBusPhoneExt;
            dest.SpouseOccupation = source.SpouseOccupation;
            dest.TempAddr1 = source.TempAddr1;
            dest.TempAddr2 = source.TempAddr2;
            dest.TempPhone = source.TempPhone;
            dest.TempPhoneExt = source.TempPhoneExt;
        }
    }
}
