/*
 * Converts a metadata response into display strings. The address is fully formatted with its
 * country's name, and the grand total becomes currency text.
 */
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;

namespace EldeRex.ProjectLists
{
    public class ProjectMetadata
    {
        public string Address { get; private set; }
        public string ClaimNumber { get; private set; }
        public string GrandTotal { get; private set; }
        public string JobType { get; private set; }
        public string TypeOfLoss { get; private set; }
        
        public ProjectMetadata(ProjectMetadataResponse metadataResponse)
        {
            Address = metadataResponse.Address.FullyFormatted(true, Core.Data.Country.GetName(metadataResponse.Address.Country));
            ClaimNumber = metadataResponse.ClaimNumber;
            // Totals below 0.01, including zero and negative values, become an empty string. For
            // example, 0.004 gives "" and 12.5 gives currency text.
            GrandTotal = metadataResponse.GrandTotal >= 0.01m ? Shared.Util.CurrencyUtil.ToString(metadataResponse.GrandTotal) : "";
            JobType = metadataResponse.JobType;
            TypeOfLoss = metadataResponse.TypeOfLoss;
        }
    }
}
