/*
 * Copies the enclosures checklist of a report by direct assignment. It covers five numbered
 * enclosure slots with their descriptions and the flags for estimate, statement of loss,
 * replacement cost report, bill, photos, diagrams, floor plan, contractor papers and receipts.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GREnclosuresDocExtensions
    {
        public static void CopyTo(this IGREnclosuresDoc source, IGREnclosuresDoc dest)
        {
            // Slots 1 to 5 pair EnclosureN with EnclosureDescN; both halves of each pair must be
            // copied for the slot to survive intact.
            dest.Enclosure1 = source.Enclosure1;
            dest.Enclosure2 = source.Enclosure2;
            dest.Enclosure3 = source.Enclosure3;
            dest.Enclosure4 = source.Enclosure4;
            dest.Enclosure5 = source.Enclosure5;
            dest.EnclosureDesc1 = source.EnclosureDesc1;
            dest.EnclosureDesc2 = source.EnclosureDesc2;
            dest.EnclosureDesc3 = source.EnclosureDesc3;
            dest.EnclosureDesc4 = source.EnclosureDesc4;
            dest.EnclosureDesc5 = source.EnclosureDesc5;
            dest.Estimate = source.Estimate;
            dest.StatementOfLoss = source.StatementOfLoss;
            dest.ReplacementCostReport = source.ReplacementCostReport;
            dest.BillForServices = source.BillForServices;
            dest.Photos = source.Photos;
            // NumPhotos is copied next to the Photos flag so the count matches the checklist in
            // dest.
            dest.NumPhotos = source.NumPhotos;
            dest.Diagrams = source.Diagrams;
            dest.FloorPlan = source.FloorPlan;
            dest.ContractorsEstimate = source.ContractorsEstimate;
            dest.ContractorsInvoice = source.ContractorsInvoice;
            dest.Receipts = source.Receipts;
        }
    }
}
