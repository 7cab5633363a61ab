using System.Collections.Generic;
using System.Linq;
using Shared.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.Project.Personnel
{
    /// <summary>
    /// Exposes a project's personnel contacts, grouped for display, and edits them.
    /// </summary>
    public class PersonnelModel
    {
        private readonly EstData _estData;
        private readonly IXm8EstimateOperations _xm8Operations;
        private readonly ContactsJSONDataSource _contactsDataSource;
        private readonly IFemaContactsModel _mortgageesModel;
        private readonly IFemaContactsModel _lossPayeesModel;
        private List<List<ContactIdent>> _personnelOrderBySection;

        public PersonnelModel(EstData estData, IXm8EstimateOperations xm8Operations, ContactsJSONDataSource localContactsDataSource)
        {
            _estData = estData;
            _xm8Operations = xm8Operations;
            _contactsDataSource = localContactsDataSource;
            // The mortgagee model also takes whether the project has a parent.
            _mortgageesModel = new MortgageesModel(Contacts, ((ProjectDoc)estData.EstimateDoc).Info.HasParent);
            _lossPayeesModel = new LossPayeesModel(Contacts);
            // The section order is built once here and does not change when ContactIdentities
            // changes later.
            _personnelOrderBySection = BuildExpectedOrderBySectionList();
        }

        public bool IsFemaFloodProject
        {
            get { return ((ProjectDoc)EstimateData.EstimateDoc).Info.IsFemaFlood; }
        }

        public EstData EstimateData
        {
            get { return _estData; }
        }

        public ContactsDoc Contacts
        {
            get { return ((ProjectDoc)_estData.EstimateDoc).Contacts; }
        }

        public IFemaContactsModel Mortgagees
        {
            get { return _mortgageesModel; }
        }

        public IFemaContactsModel LossPayees
        {
            get { return _lossPayeesModel; }
        }

        public bool IsContractorType
        {
            get { return _xm8Operations.IsAvailable(AvailableEnum.Contractor); }
        }

        public List<ContactIdent> ContactIdentities
        {
            // Each read calls into the operations layer and returns a new list.
            get { return _xm8Operations.GetContactIdentities(_estData); }
        }

        public ContactsJSONDataSource LocalContacts
        {
            get { return _contactsDataSource; }
        }

        public List<List<ContactIdent>> OrderedContacts
        {
            get { return _personnelOrderBySection; }
        }

        /// <summary>
        /// Returns null for contact types not handled below; CLAIM_REP gets its own model type.
        /// </summary>
        public ContactModel GetContactTypeInfo(ContactIdent contact)
        {
            ContactsDoc contacts = Contacts;
            ContactBaseDoc contactDoc = null;
            switch (contact.Type)
            {
                case AdminContactType.ClaimRep:
                    return new ClaimRepContactModel(contacts.ClaimRep);
                case AdminContactType.Reference:
                    contactDoc = contacts.Reference;
                    break;
                case AdminContactType.Agent:
                    contactDoc = contacts.Agency;
                    break;
                case AdminContactType.Contractor:
                    contactDoc = contacts.Contractor;
                    break;
                case AdminContactType.Estimator:
                    contactDoc = contacts.Estimator;
                    break;
                case AdminContactType.Claimant:
                    contactDoc = contacts.Claimant;
                    break;
#if false // The built AdminContactType and ContactsDoc hold no key holder, claim handler, insurer, loss adjuster, broker/agent or contractor rep (ContactLayout never lists them).
                case AdminContactType.KEY_HOLDER:
                    contactDoc = contacts.KeyHolder;
                    break;
                case AdminContactType.CLAIM_HANDLER:
                    contactDoc = contacts.ClaimHandler;
                    break;
                case AdminContactType.INSURER:
                    contactDoc = contacts.Insurer;
                    break;
                case AdminContactType.LOSS_ADJUSTER:
                    contactDoc = contacts.LossAdjuster;
                    break;
                case AdminContactType.BROKER_AGENT:
                    contactDoc = contacts.BrokerAgent;
                    break;
                case AdminContactType.CONTRACTOR_REP:
                    contactDoc = contacts.ContractorRep;
                    break;
#endif
                default:
                    return null;
            }
            return new ContactModel(contact.Type, contactDoc);
        }

        public AdminContactType FillOtherContactType(ContactModel originalContact)
        {
            AdminContactType adminContactType;
            FillOtherContactType(originalContact, out adminContactType);
            return adminContactType;
        }

        /// <summary>
        /// Copies the contact into its counterpart, claim rep and estimator, only when that
        /// counterpart is empty. The out value is None when the copy was made; otherwise it is the
        /// counterpart type, which is also None for other contact types.
        /// </summary>
        public bool FillOtherContactType(ContactModel originalContact, out AdminContactType adminContactType)
        {
            AdminContactType otherType = GetOtherType(originalContact.ContactType);
            bool didUpdate = UpdateOtherContactType(otherType, originalContact);
            adminContactType = didUpdate ? AdminContactType.None : otherType;
            return didUpdate;
        }

        /// <summary>
        /// Clears every contact type whose quick code matches, so one code can clear several slots.
        /// Types without a model compare as null.
        /// </summary>
        public void RemoveContact(string quickCode)
        {
            IEnumerable<AdminContactType> typesToRemove = ContactIdentities
                .Select(contactType => new { contactType, contact = GetContactTypeInfo(contactType) })
                .Where(pair => pair.contact?.QuickCode == quickCode)
                .Select(pair => pair.contactType.Type);

            foreach (AdminContactType type in typesToRemove)
            {
                RemoveContact(type);
            }
        }

        public void RemoveContact(AdminContactType type)
        {
            // Only these six types can be cleared; any other type is left unchanged.
            switch (type)
            {
                case AdminContactType.Agent:
                    Contacts.Agency.Assign(new ContactDoc());
                    return;
                case AdminContactType.Claimant:
                    Contacts.Claimant.Assign(new ContactDoc());
                    return;
                case AdminContactType.ClaimRep:
                    Contacts.ClaimRep.Assign(new ContactDoc());
                    return;
                case AdminContactType.Contractor:
                    Contacts.Contractor.Assign(new ContactDoc());
                    return;
                case AdminContactType.Estimator:
                    Contacts.Estimator.Assign(new ContactDoc());
                    return;
                case AdminContactType.Reference:
                    Contacts.Reference.Assign(new ContactDoc());
                    return;
                default:
                    return;
            }
        }

        private AdminContactType GetOtherType(AdminContactType originalContactType)
        {
            AdminContactType otherType = AdminContactType.None;
            if (originalContactType == AdminContactType.ClaimRep)
            {
                otherType = AdminContactType.Estimator;
            }
            else if (originalContactType == AdminContactType.Estimator)
            {
                otherType = AdminContactType.ClaimRep;
            }
            return otherType;
        }

        private bool UpdateOtherContactType(AdminContactType otherContactType, ContactModel originalContact)
        {
            ContactIdent otherIdent = ContactIdentities.FirstOrDefault(contactIdent => contactIdent.Type == otherContactType);
            if (otherIdent != null)
            {
                ContactModel otherContact = GetContactTypeInfo(otherIdent);
                // GetContactTypeInfo returns null for unhandled types, so this assumes the
                // counterpart type is one it handles.
                if (otherContact.IsEmpty())
                {
                    otherContact.UpdateContact(originalContact);
                    otherContact.SaveToContactDoc(true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places claim rep and estimator in the first section and all others in the second. With
        /// no identities the result is an empty list, not two empty sections.
        /// </summary>
        private List<List<ContactIdent>> BuildExpectedOrderBySectionList()
        {
            List<List<ContactIdent>> sections = new List<List<ContactIdent>>();
            List<ContactIdent> primaryContacts = new List<ContactIdent>();
            List<ContactIdent> otherContacts = new List<ContactIdent>();

            if (ContactIdentities != null && ContactIdentities.Any())
            {
                foreach (ContactIdent contactIdent in ContactIdentities)
                {
                    if (contactIdent.Type == AdminContactType.ClaimRep || contactIdent.Type == AdminContactType.Estimator)
                    {
                        primaryContacts.Add(contactIdent);
                    }
                    else
                    {
                        otherContacts.Add(contactIdent);
                    }
                }
                sections.Add(primaryContacts);
                sections.Add(otherContacts);
            }
            return sections;
        }
    }
}
