/*
 * The enclosures list for the general loss report: five numbered slots, each a flag with a
 * matching description, and one flag per standard attachment.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IGREnclosuresDoc
    {
        bool Enclosure1 { get; set; }
        bool Enclosure2 { get; set; }
        bool Enclosure3 { get; set; }
        bool Enclosure4 { get; set; }
        bool Enclosure5 { get; set; }
        string EnclosureDesc1 { get; set; }
        string EnclosureDesc2 { get; set; }
        string EnclosureDesc3 { get; set; }
        string EnclosureDesc4 { get; set; }
        string EnclosureDesc5 { get; set; }
        bool Estimate { get; set; }
        bool StatementOfLoss { get; set; }
        bool ReplacementCostReport { get; set; }
        bool BillForServices { get; set; }
        bool Photos { get; set; }
        /// <summary>
        /// NumPhotos is a count stored apart from the Photos flag, so nothing here keeps the two in
        /// agreement, and a count can sit beside an unchecked flag.
        /// </summary>
        int NumPhotos { get; set; }
        bool Diagrams { get; set; }
        bool FloorPlan { get; set; }
        bool ContractorsEstimate { get; set; }
        bool ContractorsInvoice { get; set; }
        bool Receipts { get; set; }
    }
}
