#region


#endregion

namespace Jalterel.Core.Project.WorkOrder
{
    public interface ISetupInfoDoc
    {
        /// <summary>
        /// Corresponds to the <Addon1> element
        /// </summary>
        double Addon1 { get; set; }

        /// <summary>
        /// Corresponds to the <Addon2> element
        /// </summary>
        double Addon2 { get; set; }

        /// <summary>
        /// Corresponds to the <Profit is Margin Applied> element
        /// </summary>
        bool IsMargin { get; set; }

        /// <summary>
        /// Corresponds to the <Cumulative OP Applied> element
        /// </summary>
        bool CumulativeOP { get; set; }

        /// <summary>
        /// Corresponds to the <Labor Min Amount Applied> element
        /// </summary>
        double LaborMinimums { get; set; }

        /// <summary>
        /// Corresponds to the <Sales Tax> element
        /// </summary>
        double Taxes { get; set; }

        /// <summary>
        /// Corresponds to the <Instructions> element
        /// </summary>
        string JobInstructions { get; set; }

        /// <summary>
        /// Corresponds to the <Name> element
        /// </summary>
        string JobName { get; set; }

        /// <summary>
        /// Returns the contractor doc to get at the <Contractor.Company> element
        /// </summary>
        Contact.IContractorDoc Contractor { get; }

        /// <summary>
        /// Returns the Job Address doc to get at the <Job_Site_Address> elements
        /// </summary>
        Contact.IAddressDoc JobAddress { get; }

        /// <summary>
        /// Returns the Cat Doc to get at the <Price_Lists.Category_Specific_Property_Adds> elements
        /// </summary>
        ProjDoc.ICategoryAddonsDoc CategoryAddons { get; }
    }
}
