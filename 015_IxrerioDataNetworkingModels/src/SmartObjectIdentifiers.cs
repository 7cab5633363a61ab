/*
 * A struct grouping two transaction ids with a project code, claim number and profile code.
 * Assigning it copies all five values.
 */
using Jalterel.Core.Pricelist;

namespace Ixrerio.Data.NetworkingModels
{
    public struct SmartObjectIdentifiers
    {
        public string TransactionID { get; set; }
        public string TransactionID2 { get; set; }
        public string ProjCode { get; set; }
        public string ClaimNumber { get; set; }
        public string ProfileCode { get; set; }
    }
}
