namespace Shared.Project
{
    /// <summary>
    /// Which claim, policy, loss and roof fields apply to the project, and which of them can be
    /// edited.
    /// </summary>
    public interface ILossSettings
    {
        bool HasClaimNumber { get; }

        // Policy
        bool HasPolicyType { get; }

        bool HasPolicyNumber { get; }

        // Loss Category and Type
        bool HasCatCode { get; }

        bool HasTypeOfLoss { get; }

        // Loss Cause
        bool HasCauseOfLoss { get; }

        // Coverage Dates
        bool HasInceptionDate { get; }

        bool HasEffectiveDate { get; }

        bool HasExpirationDate { get; }

        bool HasFormattedProjectNames { get; }

        bool HasNumRoomsAffected { get; }
        bool HasWaterCategories { get; }
        bool HasDenial { get; }
        bool HasRoofDamageRequirement { get; }
        bool HasRoofTypeAndAge { get; }
        bool HasFullRoofReplacement { get; }
        bool HasPartialRoofReplacement { get; }
        bool HasPaidBillOnly { get; }
        bool HasWaiver { get; }
        // From 260's copy (the other version of this interface): the loss page's index fields.
        bool HasLossDateIndex { get; }
        bool HasPolicyIndex { get; }

        // Claim Number
        bool ClaimNumberModifiable { get; }

        // Policy Number
        bool PolicyNumberModifiable { get; }

        // Cat Code
        bool CatCodeModifiable { get; }

        // Type of Loss
        bool TypeOfLossModifiable { get; }

        /// <summary>
        /// When true, claim fields are shown but not editable.
        /// </summary>
        bool IsClaimReadOnly { get; }
    }
}
