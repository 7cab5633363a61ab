/*
 * Product kinds a schema applies to: projects, rough drafts, variation reports and flood reports,
 * with Unknown at 0.
 */
namespace Core.Sys
{
    public enum SchemaProduct
    {
        Unknown,
        Project,
        GenericRoughDraft,
        SolveLioRoughDraft,
        VariationReport,
        FloodAdvancePaymentReport,
        FloodFinalReport,
        FloodPreliminaryReport,
        FloodProofOfLossReport,
    };
}
