/*
 * Lists the products a schema spec can apply to; Unknown is the zero default.
 */
namespace Sketch.Utils
{
    public enum SktSchemaProduct
    {
        Unknown,

        Project,
        GenericRoughDraft,
        SolveLioRoughDraft,
        VariationReport,
        FloodAdvancePaymentReport,
        FloodFinalReport,
        FloodPreliminaryReport,
        FloodProofOfLossReport
    }
}
