/*
 * Flags for which loss and policy fields a project's settings include and which of them may be
 * edited. Has members report presence for claim, policy, cat code, loss type and cause, policy
 * dates, rooms, water categories, roof details, denial, paid-bill-only and waiver. The Modifiable
 * members cover only claim number, policy number, cat code and type of loss. IsClaimReadOnly is a
 * separate claim-wide switch, also declared on IAdminInfoModel.
 */
using Shared.Res;
using Ixrerio.Busi.EstimateData.Settings;
using Ixrerio.Busi.EstimateData.Settings.Project.Csm;
using Ixrerio.Busi.EstimateData.Settings.Project.Loss;
using Ixrerio.Busi.EstimateData.Settings.Project.Photo;
using Ixrerio.Data.ProjDoc;

// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace
namespace Shared.Project
{
    public interface ILossSettings
    {
        bool HasClaimNumber { get; }
        bool HasPolicyType { get; }
        bool HasPolicyNumber { get; }
        bool HasCatCode { get; }
        bool HasTypeOfLoss { get; }
        bool HasCauseOfLoss { get; }
        bool HasInceptionDate { get; }
        bool HasEffectiveDate { get; }
        bool HasExpirationDate { get; }
        bool HasFormattedProjectNames { get; }
        bool HasNumRoomsAffected { get; }
        bool HasWaterCategories { get; }
        bool HasLossDateIndex { get; }
        bool HasPolicyIndex { get; }
        bool HasDenial { get; }
        bool HasRoofDamageRequirement { get; }
        bool HasRoofTypeAndAge { get; }
        bool HasFullRoofReplacement { get; }
        bool HasPartialRoofReplacement { get; }
        bool HasPaidBillOnly { get; }
        bool HasWaiver { get; }
        bool ClaimNumberModifiable { get; }
        bool PolicyNumberModifiable { get; }
        bool CatCodeModifiable { get; }
        bool TypeOfLossModifiable { get; }
        bool IsClaimReadOnly { get; }
    }
}
