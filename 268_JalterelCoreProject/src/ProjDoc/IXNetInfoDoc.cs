/*
 * Two get-only sub-documents plus settable strings for URL, rotation trade, recipient and original
 * transaction ID, and an integer estimate count.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IXNetInfoDoc
    {
        IPrudentialDoc Prudential { get; }
        string XAURL { get; set; }
        string RotationTrade { get; set; }
        int EstimateCount { get; set; }
        IXNetReinspectionInfoDoc XNetReinspectionDoc{ get;   }
        string RecipientAddress { get; set; }
        string RecipientXm8UserId { get; set; }
        string OriginalTransactionID { get; set; }
    }
}
