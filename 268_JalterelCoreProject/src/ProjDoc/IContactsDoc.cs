using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Every contact role on a project. The roles use different interfaces, so Client, ClaimRep,
    /// Contractor and the others expose different fields even though many use plain IContactDoc.
    /// </summary>
    public interface IContactsDoc
    {
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Claimant.
        /// </summary>
        IClientDoc Client { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Claim's Representative.
        /// </summary>
        IClaimRepDoc ClaimRep { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Estimator.
        /// </summary>
        IContactDoc Estimator { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Sales Representative.
        /// </summary>
        IContactDoc SalesRep { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Referencer.
        /// </summary>
        IReferenceDoc Reference { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Comapny of the Contractor.
        /// </summary>
        IContractorDoc Contractor { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Agency.
        /// </summary>
        IEstAgencyDoc Agency { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Claimant.
        /// </summary>
        IContactDoc Claimant { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Property Contact.
        /// </summary>
        IPropertyContactDoc PropertyContact { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Key Holder.
        /// </summary>
        IContactDoc KeyHolder { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Claim Handler.
        /// </summary>
        IContactDoc ClaimHandler { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Insurer.
        /// </summary>
        IContactDoc Insurer { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Loss Adjuster.
        /// </summary>
        ICompanyDoc LossAdjuster { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Company.
        /// </summary>
        ICompanyDoc BrokerAgent { get; }
        /// <summary>
        /// Retrives a reference to a collection of the aggregrate information from the Contractor's Representative.
        /// </summary>
        IContactDoc ContractorRep { get; }


    }
}   // End namespace Jalterel.Core.Project.ProjDoc
