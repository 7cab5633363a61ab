/*
 * Backs an additional-living-expenses form for a claim. The constructor takes the family,
 * circumstances and five expense-category sub-documents from the claim info, and most properties
 * read and write straight through to them, so form edits change the claim data itself. The claim's
 * AutoUpdateCM flag decides where loss recap amounts and the insured business phone come from:
 * coverage and contact data, or values kept on the form's own documents. A company-type check on
 * the estimate state picks the report template and fills the file and form number text. Totals add
 * the normal and incurred columns, and SaveData clears invalid free-form phone numbers and trims
 * extensions.
 */
using System.Text.RegularExpressions;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AdditionalLivingExpensesModel : ClaimManagerModel
    {
        /// <summary>
        /// The order of steps matters here. Circumstances and Cov must both be assigned before
        /// RefreshLossRecapValues runs, because its two branches read one or the other. FamilyInfo
        /// must be set before the phone block's else branch reads it.
        /// </summary>
        public AdditionalLivingExpensesModel([NotNull] EstData estData) : base(estData)
        {
            // These are references to the claim's own sub-documents, not copies made here, so the
            // pass-through setters below write into the claim info.
            AddlLivingExpDoc addl_living_expenses = estData.ClaimInfo.AddlLivingExpenses;
            FamilyInfo = addl_living_expenses.FamilyInfo;
            Circumstances = addl_living_expenses.Circumstances;
            Housing = addl_living_expenses.Housing;
            Utilities = addl_living_expenses.Utilities;
            Food = addl_living_expenses.Food;
            Services = addl_living_expenses.Services;
            Transportation = addl_living_expenses.Transportation;

            // Cov is assigned before the company-type block because that block reads Cov.Forms.
            Cov = estData.Adm.CoverageLossInfo;

            if (IsGaltavex)
            {
                // The branch and file numbers are joined with a hyphen, so branch "12" and file
                // "345" give "12-345". OurFileText and FormNumberText are only set on this path
                // and stay null for other company types.
                OurFileText = estData.Adm.BranchNumber + "-" + estData.Adm.FileNumber;

                // With zero or one form, the text comes from the forms list itself. With two or
                // more, it is the resource string RS.XC_CM_MULT.
                FormNumberText = (Cov.Forms.Count <= 1 ? Cov.Forms.FormWithOutDateList() : RS.XC_CM_MULT);
            }

            // The recap strings have private setters and are computed only here and in later calls
            // to RefreshLossRecapValues, so they do not follow later edits to Circumstances on
            // their own.
            RefreshLossRecapValues();

            if (estData.ClaimInfo.AutoUpdateCM)
            {
                PhoneDoc phone;
                // GetPhone returns the match through an out parameter. If the client has no
                // business phone, phone is null and both insured business phone properties stay
                // null.
                estData.Contacts.Client.ContactMethods.GetPhone(RS.XC_CM_BUSINESS, out phone);
                if (phone != null)
                {
                    // This strips parentheses, hyphens and spaces, so "(555) 123-4567" becomes
                    // "5551234567". Other characters, such as dots, are kept.
                    InsuredBusinessPhone = Regex.Replace(phone.Phone, @"[\(\)\- ]", string.Empty);
                    InsuredBusinessPhoneExt = phone.Extension;
                }
            }
            else
            {
                // This wraps the stored unformatted number in a PhoneDoc, so both branches take
                // their text from PhoneDoc.Phone and then go through the same character stripping.
                PhoneDoc pDoc = new PhoneDoc { PhoneUnformatted = FamilyInfo.InsuredBusPhone, Extension = FamilyInfo.InsuredBusPhoneExt };
                InsuredBusinessPhone = Regex.Replace(pDoc.Phone, @"[\(\)\- ]", string.Empty);
                InsuredBusinessPhoneExt = pDoc.Extension;
            }
        }

        /// <summary>
        /// Only the temporary and spouse phone fields are handled here, because the insured
        /// business phone has no public setter and is never written back. A number that fails
        /// free-form validation is replaced by null. Extensions are trimmed but never validated.
        /// </summary>
        protected override void SaveData()
        {
            // The TempPhone setter writes to FamilyInfo.TempPhone, so setting null here clears the
            // stored value in the claim document.
            if (TempPhone != null && !PhoneFormatting.ValidatePhone(PhoneFormats.FreeForm, TempPhone))
                TempPhone = null;

            if (TempPhoneExt != null)
                TempPhoneExt = TempPhoneExt.Trim();

            if (SpouseBusinessPhone != null && !PhoneFormatting.ValidatePhone(PhoneFormats.FreeForm, SpouseBusinessPhone))
                SpouseBusinessPhone = null;

            if (SpouseBusinessPhoneExt != null)
                SpouseBusinessPhoneExt = SpouseBusinessPhoneExt.Trim();
        }

        /// <summary>
        /// This is internal, so code in the same assembly can call it again after coverage or
        /// circumstance values change, to rebuild the four display strings.
        /// </summary>
        internal void RefreshLossRecapValues()
        {
            if (EstData.ClaimInfo.AutoUpdateCM)
            {
                CoveragesDoc coverages = Cov.Coverages;

                // The "C" format uses the current culture's currency style. For example, 1234.5
                // appears as "$1,234.50" under en-US.
                RCVText = coverages.GetFirstStructuralRCVValuation().ToString("C");
                ACVText = coverages.GetFirstStructuralACVValuation().ToString("C");
                // Unlike the other three values, the policy limit comes from EstData rather than
                // from the coverages document.
                InsuranceCarried = EstData.GetFirstStructuralPolicyLimit().ToString("C");
                EstimatedLossText = coverages.GetFirstStructuralRCL().ToString("C");
            }
            else
            {
                // In manual mode, the figures typed on the form's circumstances document are shown
                // in place of the coverage-derived values.
                RCVText = Circumstances.RCV.ToString("C");
                ACVText = Circumstances.ACV.ToString("C");
                InsuranceCarried = Circumstances.InsCarried.ToString("C");
                EstimatedLossText = Circumstances.EstimatedLoss.ToString("C");
            }
        }

        /// <summary>
        /// The template name depends only on IsGaltavex, which is evaluated again on every read.
        /// </summary>
        public override string Template { get { return IsGaltavex ? "ADDL_LIVING_EXP_EVVEZO" : "ADDL_LIVING_EXP"; } }
        public IXm8State State { get { return EstData.Xm8State; } }

        public ALFamilyInfoDoc FamilyInfo { get; set; }
        public ALCircumstancesDoc Circumstances { get; set; }
        public ALHousingDoc Housing { get; set; }
        public ALUtilitiesDoc Utilities { get; set; }
        public ALFoodDoc Food { get; set; }
        public ALServicesDoc Services { get; set; }
        public ALTransportDoc Transportation { get; set; }

        public CovLossInfoDoc Cov { get; set; }
        /// <summary>
        /// This is recomputed from the current Xm8State on each access rather than cached, so it
        /// follows any change to that state.
        /// </summary>
        public bool IsGaltavex { get { return CoreStateBase.IsGaltavexCompanyType(State); } }

        /// <summary>
        /// This is read-only and comes from the client record, not from FamilyInfo.
        /// </summary>
        public string InsuredNameText { get { return EstData.Client.Name; } }
        public string InsuredsOccupationText { get { return FamilyInfo.InsuredOccupation; } set { FamilyInfo.InsuredOccupation = value; } }
        public string SpouseOccupationText { get { return FamilyInfo.SpouseOccupation; } set { FamilyInfo.SpouseOccupation = value; } }
        public string OurFileText { get; set; }
        public string FormNumberText { get; set; }
        public string TemporaryAddress1 { get { return FamilyInfo.TempAddr1; } set { FamilyInfo.TempAddr1 = value; } }
        public string TemporaryAddress2 { get { return FamilyInfo.TempAddr2; } set { FamilyInfo.TempAddr2 = value; } }
        public double FamilyIncome { get { return FamilyInfo.FamilyIncome; } set { FamilyInfo.FamilyIncome = value; } }
        public string TempPhone { get { return FamilyInfo.TempPhone; } set { FamilyInfo.TempPhone = value; } }
        public string TempPhoneExt { get { return FamilyInfo.TempPhoneExt; } set { FamilyInfo.TempPhoneExt = value; } }
        /// <summary>
        /// These two are set once in the constructor from the phone lookup. They are not saved to
        /// FamilyInfo, so changes to the client contact only show up in a newly built model.
        /// </summary>
        public string InsuredBusinessPhone { get; private set; }
        public string InsuredBusinessPhoneExt { get; private set; }
        public string SpouseBusinessPhone { get { return FamilyInfo.SpouseBusPhone; } set { FamilyInfo.SpouseBusPhone = value; } }
        public string SpouseBusinessPhoneExt { get { return FamilyInfo.SpouseBusPhoneExt; } set { FamilyInfo.SpouseBusPhoneExt = value; } }

        /// <summary>
        /// OtherResidenceTypeAsString holds free text alongside the enum value. Both are stored on
        /// Circumstances.
        /// </summary>
        public ResidenceTypeEnum ResidenceType { get { return Circumstances.ResidenceType; } set { Circumstances.ResidenceType = value; } }
        public string OtherResidenceTypeAsString { get { return Circumstances.ResidenceTypeAsString; } set { Circumstances.ResidenceTypeAsString = value; } }
        /// <summary>
        /// These are formatted currency strings for display, not numbers, and they are filled by
        /// RefreshLossRecapValues.
        /// </summary>
        public string RCVText { get; private set; }
        public string ACVText { get; private set; }
        public string InsuranceCarried { get; private set; }
        public string EstimatedLossText { get; private set; }
        public double RentalValue { get { return Circumstances.RentalValue; } set { Circumstances.RentalValue = value; } }
        public int NumOfRooms { get { return Circumstances.NumRooms; } set { Circumstances.NumRooms = value; } }
        public int NumberLivingAtLocation { get { return Circumstances.NumOccupants; } set { Circumstances.NumOccupants = value; } }
        public double ContentsValue { get { return Circumstances.Contents; } set { Circumstances.Contents = value; } }
        public string TimeToRestoreText { get { return Circumstances.TimeToRestore; } set { Circumstances.TimeToRestore = value; } }

        public bool InsuredAgreedChecked { get { return Circumstances.InsuredAgreed; } set { Circumstances.InsuredAgreed = value; } }
        public bool ContractorAgreedChecked { get { return Circumstances.ContAgreed; } set { Circumstances.ContAgreed = value; } }

        /// <summary>
        /// Each expense category has a base Normal/Incurred pair plus named sub-items and an
        /// "Other" pair with a description. Every one of the numeric pairs feeds into the two
        /// totals below.
        /// </summary>
        public double HousingNormalVal { get { return Housing.Normal; } set { Housing.Normal = value; } }
        public double HousingIncurredVal { get { return Housing.Incurred; } set { Housing.Incurred = value; } }
        public double HousingTempNormalVal { get { return Housing.TempNormal; } set { Housing.TempNormal = value; } }
        public double HousingTempIncurredVal { get { return Housing.TempIncurred; } set { Housing.TempIncurred = value; } }
        public double HousingOtherNormalVal { get { return Housing.OtherNormal; } set { Housing.OtherNormal = value; } }
        public double HousingOtherIncurredVal { get { return Housing.OtherIncurred; } set { Housing.OtherIncurred = value; } }
        public string HousingOtherText { get { return Housing.OtherDesc; } set { Housing.OtherDesc = value; } }

        /// <summary>
        /// The utilities rows follow the same pattern. The base row plus heat, electric and gas,
        /// water, telephone and other give six values per column.
        /// </summary>
        public double UtilitiesNormalVal { get { return Utilities.Normal; } set { Utilities.Normal = value; } }
        public double UtilitiesIncurredVal { get { return Utilities.Incurred; } set { Utilities.Incurred = value; } }
        public double HeatNormalVal { get { return Utilities.HeatNormal; } set { Utilities.HeatNormal = value; } }
        public double HeatIncurredVal { get { return Utilities.HeatIncurred; } set { Utilities.HeatIncurred = value; } }
        public double ElectricAndGasNormalVal { get { return Utilities.GasNormal; } set { Utilities.GasNormal = value; } }
        public double ElectricAndGasIncurredVal { get { return Utilities.GasIncurred; } set { Utilities.GasIncurred = value; } }
        public double WaterNormalVal { get { return Utilities.WaterNormal; } set { Utilities.WaterNormal = value; } }
        public double WaterIncurredVal { get { return Utilities.WaterIncurred; } set { Utilities.WaterIncurred = value; } }
        public double TelephoneNormalVal { get { return Utilities.PhoneNormal; } set { Utilities.PhoneNormal = value; } }
        public double TelephoneIncurredVal { get { return Utilities.PhoneIncurred; } set { Utilities.PhoneIncurred = value; } }
        public double UtilitesOtherNormalVal { get { return Utilities.OtherNormal; } set { Utilities.OtherNormal = value; } }
        public double UtilitiesOtherIncurredVal { get { return Utilities.OtherIncurred; } set { Utilities.OtherIncurred = value; } }
        public string UtilitesOtherText { get { return Utilities.OtherDesc; } set { Utilities.OtherDesc = value; } }

        /// <summary>
        /// The food rows have the base row plus residence, motel and other, giving four values per
        /// column.
        /// </summary>
        public double FoodNormalVal { get { return Food.Normal; } set { Food.Normal = value; } }
        public double FoodIncurredVal { get { return Food.Incurred; } set { Food.Incurred = value; } }
        public double ResidenceFoodNormalVal { get { return Food.CostNormal; } set { Food.CostNormal = value; } }
        public double ResidenceFoodIncurredVal { get { return Food.CostIncurred; } set { Food.CostIncurred = value; } }
        public double MotelFoodNormalVal { get { return Food.MotelNormal; } set { Food.MotelNormal = value; } }
        public double MotelFoodIncurredVal { get { return Food.MotelIncurred; } set { Food.MotelIncurred = value; } }
        public double FoodOtherNormalVal { get { return Food.OtherNormal; } set { Food.OtherNormal = value; } }
        public double FoodOtherIncurredVal { get { return Food.OtherIncurred; } set { Food.OtherIncurred = value; } }
        public string FoodOtherText { get { return Food.OtherDesc; } set { Food.OtherDesc = value; } }

        /// <summary>
        /// The services rows have the base row plus laundry, dry cleaning and other, giving four
        /// values per column.
        /// </summary>
        public double ServicesNormalVal { get { return Services.Normal; } set { Services.Normal = value; } }
        public double ServicesIncurredVal { get { return Services.Incurred; } set { Services.Incurred = value; } }
        public double LaundryNormalVal { get { return Services.LaundryNormal; } set { Services.LaundryNormal = value; } }
        public double LaundryIncurredVal { get { return Services.LaundryIncurred; } set { Services.LaundryIncurred = value; } }
        public double DryCleaningNormalVal { get { return Services.DryCleanNormal; } set { Services.DryCleanNormal = value; } }
        public double DryCleaningIncurredVal { get { return Services.DryCleanIncurred; } set { Services.DryCleanIncurred = value; } }
        public double ServicesOtherNormalVal { get { return Services.OtherNormal; } set { Services.OtherNormal = value; } }
        public double ServicesOtherIncurredVal { get { return Services.OtherIncurred; } set { Services.OtherIncurred = value; } }
        public string ServicesOtherText { get { return Services.OtherDesc; } set { Services.OtherDesc = value; } }

        /// <summary>
        /// The transportation rows have the base row plus automobile, taxi and other, giving four
        /// values per column.
        /// </summary>
        public double TransportationNormalVal { get { return Transportation.Normal; } set { Transportation.Normal = value; } }
        public double TransportationIncurredVal { get { return Transportation.Incurred; } set { Transportation.Incurred = value; } }
        public double AutomobileNormalVal { get { return Transportation.AutoNormal; } set { Transportation.AutoNormal = value; } }
        public double AutomobileIncurredVal { get { return Transportation.AutoIncurred; } set { Transportation.AutoIncurred = value; } }
        public double TaxiNormalVal { get { return Transportation.TaxiNormal; } set { Transportation.TaxiNormal = value; } }
        public double TaxiIncurredVal { get { return Transportation.TaxiIncurred; } set { Transportation.TaxiIncurred = value; } }
        public double TransOtherNormalVal { get { return Transportation.OtherNormal; } set { Transportation.OtherNormal = value; } }
        public double TransOtherIncurredVal { get { return Transportation.OtherIncurred; } set { Transportation.OtherIncurred = value; } }
        public string TransOtherText { get { return Transportation.OtherDesc; } set { Transportation.OtherDesc = value; } }

        /// <summary>
        /// This adds all 21 "normal" values: three for housing, six for utilities and four each for
        /// food, services and transportation. It is recomputed on every read from the underlying
        /// documents.
        /// </summary>
        public double NormalTotal
        {
            get
            {
                return HousingNormalVal + HousingTempNormalVal + HousingOtherNormalVal +
                                UtilitiesNormalVal + HeatNormalVal + ElectricAndGasNormalVal + WaterNormalVal + TelephoneNormalVal + UtilitesOtherNormalVal +
                                FoodNormalVal + ResidenceFoodNormalVal + MotelFoodNormalVal + FoodOtherNormalVal +
                                ServicesNormalVal + LaundryNormalVal + DryCleaningNormalVal + ServicesOtherNormalVal +
                                TransportationNormalVal + AutomobileNormalVal + TaxiNormalVal + TransOtherNormalVal;
            }
        }
        /// <summary>
        /// This adds the same 21 rows in the "incurred" column, so each normal value has a matching
        /// incurred value in the sum.
        /// </summary>
        public double IncurredTotal
        {
            get
            {
                return HousingIncurredVal + HousingTempIncurredVal + HousingOtherIncurredVal + UtilitiesIncurredVal +
                    HeatIncurredVal + ElectricAndGasIncurredVal + WaterIncurredVal + TelephoneIncurredVal + UtilitiesOtherIncurredVal +
                    FoodIncurredVal + ResidenceFoodIncurredVal + MotelFoodIncurredVal + FoodOtherIncurredVal +
                    ServicesIncurredVal + LaundryIncurredVal + DryCleaningIncurredVal + ServicesOtherIncurredVal +
                    TransportationIncurredVal + AutomobileIncurredVal + TaxiIncurredVal + TransOtherIncurredVal;
            }
        }
        /// <summary>
        /// The loss is the incurred total minus the normal total, passed through
        /// SysMath.AtLeastZero. For example, an incurred total of 1500 and a normal total of 1200
        /// give a difference of 300.
        /// </summary>
        public double AdditionalLivingExpenseLossTotal { get { return SysMath.AtLeastZero(IncurredTotal - NormalTotal); } }
    }
}
