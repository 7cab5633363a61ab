/*
 * Declares the additional-living-expense part of a claim and its parts. IAddlLivingExpDoc links
 * start and end dates to read-only circumstance, family, food, housing, services, transport and
 * utility documents. The expense documents all extend IALExpenseDoc, which holds an incurred and
 * normal total, one "other" line and an extra AdditionalOther document, and each adds its own
 * incurred-and-normal pairs. Three enums give explicit integer values with Unknown at zero.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Only the two dates are settable; every sub-document is get-only and is edited through the
    /// object returned.
    /// </summary>
    public interface IAddlLivingExpDoc
    {
        IALCircumstancesDoc Circumstances { get; }
        IALFamilyInfoDoc FamilyInfo { get; }
        DateTime EndDate { get; set; }
        IALFoodDoc Food { get; }
        IALHousingDoc Housing { get; }
        IALServicesDoc Services { get; }
        DateTime StartDate { get; set; }
        IALTransportDoc Transportation { get; }
        IALUtilitiesDoc Utilities { get; }
    }

    /// <summary>
    /// Unknown = 0 makes it the default for an unassigned field; the explicit numbers keep each
    /// member's value fixed if the members are reordered.
    /// </summary>
    public enum AlterationTypeEnum : int
    {
        Unknown = 0,
        Improvement = 1,
        Reconstruction = 2,
        Repair = 3,
    }

    /// <summary>
    /// Same layout as AlterationTypeEnum: Unknown is zero and the other values are fixed
    /// explicitly.
    /// </summary>
    public enum BestTimeToContactEnum : int
    {
        Unknown = 0,
        Morning = 1,
        Afternoon = 2,
        Evening = 3,
    }

    /// <summary>
    /// Base of every expense document here; Incurred and Normal sit beside a single named "other"
    /// line, and further other lines live in AdditionalOther.
    /// </summary>
    public interface IALExpenseDoc
    {
        double Incurred { get; set; }
        double Normal { get; set; }
        string OtherDesc { get; set; }
        double OtherIncurred { get; set; }
        double OtherNormal { get; set; }

        IALAdditionalOtherDoc AdditionalOther { get; }
    }

    /// <summary>
    /// Repeats the three "other" members of IALExpenseDoc but is a separate interface;
    /// IALExpenseDoc does not inherit it.
    /// </summary>
    public interface IALOtherDoc
    {
        string OtherDesc { get; set; }
        double OtherIncurred { get; set; }
        double OtherNormal { get; set; }
    }

    /// <summary>
    /// Each added expense comes as an Incurred and Normal pair, as in the sibling expense
    /// documents.
    /// </summary>
    public interface IALServicesDoc : IALExpenseDoc
    {
        double LaundryIncurred { get; set; }
        double LaundryNormal { get; set; }
        double DryCleanIncurred { get; set; }
        double DryCleanNormal { get; set; }
    }

    public interface IALHousingDoc : IALExpenseDoc
    {
        double TempIncurred { get; set; }
        double TempNormal { get; set; }
    }

    /// <summary>
    /// Miles are an Int32 while the rate and incurred amount are doubles; the interface does not
    /// tie the incurred amount to miles and rate.
    /// </summary>
    public interface IALTransportDoc : IALExpenseDoc
    {
        double AutoIncurred { get; set; }
        double AutoNormal { get; set; }
        double TaxiIncurred { get; set; }
        double TaxiNormal { get; set; }
        Int32 AdditionalMileageMiles { get; set; }
        double AdditionalMileageRatePerMile { get; set; }
        double AdditionalMileageIncurred { get; set; }
    }

    public interface IALUtilitiesDoc : IALExpenseDoc
    {
        double HeatIncurred { get; set; }
        double HeatNormal { get; set; }
        double GasIncurred { get; set; }
        double GasNormal { get; set; }
        double PhoneIncurred { get; set; }
        double PhoneNormal { get; set; }
        double WaterIncurred { get; set; }
        double WaterNormal { get; set; }
    }

    /// <summary>
    /// Unknown = 0 again, so an unassigned filing value reads as Unknown.
    /// </summary>
    public enum FilingEnum : int
    {
        Unknown = 0,
        Initial = 1,
        Additional = 2,
    }

    #region ALCircumstancesDoc

    /// <summary>
    /// ResidenceTypeAsString and TimeToRestore are free strings rather than enums, and the agreed
    /// flags are plain bools beside their amounts.
    /// </summary>
    public interface IALCircumstancesDoc
    {
        double ACV { get; set; }
        double   Contents { get; set; }
        bool     ContAgreed { get; set; }
        double   EstimatedLoss { get; set; }
        double   InsCarried { get; set; }
        bool     InsuredAgreed { get; set; }
        string ResidenceTypeAsString { get; set; }
        Int32    NumOccupants { get; set; }
        Int32    NumRooms { get; set; }
        double RCV { get; set; }
        double RentalValue { get; set; }
        string TimeToRestore { get; set; }
    }
    #endregion

    #region Family Info
    /// <summary>
    /// All contact and address values are strings; only FamilyIncome is numeric.
    /// </summary>
    public interface IALFamilyInfoDoc
    {
        double     FamilyIncome { get; set; }
        string     InsuredBusPhone { get; set; }
        string     InsuredBusPhoneExt { get; set; }
        string     InsuredOccupation { get; set; }
        string     SpouseBusPhone { get; set; }
        string     SpouseBusPhoneExt { get; set; }
        string     SpouseOccupation { get; set; }
        string     TempAddr1 { get; set; }
        string     TempAddr2 { get; set; }
        string     TempPhone { get; set; }
        string     TempPhoneExt { get; set; }
    }

    /// <summary>
    /// Extends IALExpenseDoc like the other expense documents, though it sits inside the Family
    /// Info region.
    /// </summary>
    public interface IALFoodDoc : IALExpenseDoc
    {
        double CostIncurred { get; set; }
        double CostNormal { get; set; }
        double MotelIncurred { get; set; }
        double MotelNormal { get; set; }
    }

    #endregion Family Info
}
