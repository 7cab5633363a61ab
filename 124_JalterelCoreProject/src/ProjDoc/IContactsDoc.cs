using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ProjDoc
{
	/// <summary>
	/// Agent, claimRep, client, Contract, Estimator, Management, Reference, property contact, textEditBox
	/// </summary>
	public interface IContactsDoc
    {
        /// <summary>
        /// Fixed contact roles of the project; each property gives one role.
        /// </summary>
        IClientDoc Client { get; }
        IClaimRepDoc ClaimRep { get; }
        IContactDoc Estimator { get; }
        IContactDoc SalesRep { get; }
        IReferenceDoc Reference { get; }
        IContractorDoc Contractor { get; }
        IEstAgencyDoc Agency { get; }
        IContactDoc Claimant { get; }
        IPropertyContactDoc PropertyContact { get; }
        IContactDoc KeyHolder { get; }
	}
}
