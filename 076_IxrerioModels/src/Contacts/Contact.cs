/*
 * Defines contact data models and the rules for which roles fit which contact type. SimpleContact
 * carries a name plus email, phone and address collections, and Contact adds identity, timestamps,
 * roles and a link to another contact. ContactTypeExtensions.HasRole decides whether a role fits
 * by calling the ContactRoleExtensions predicate for the contact's type. Each typed email, phone
 * and address entry shows its custom label only while its Type is the Custom value.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Models.Contacts
{
    public class SimpleContact
    {
        public string Name { get; set; }
        public IEnumerable<TypedEmail> Emails { get; set; }
        public IEnumerable<TypedPhoneNumber> PhoneNumbers { get; set; }
        public IEnumerable<TypedAddress> Addresses { get; set; }
    }

    public class Contact : SimpleContact
    {
        public string Id { get; set; }
        public int Instance { get; set; }
        public ContactProperties Properties { get; set; }
        public ContactType Type { get; set; }
        /// <summary>
        /// The ISet keeps each role at most once, but nothing here checks the roles against Type,
        /// so callers use HasRole for that.
        /// </summary>
        public ISet<ContactRole> Roles { get; set; }
        public Contact LinkedContact { get; set; }
        public string XactnetAddress { get; set; }
        public string QuickCode { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
    }

    public class ContactProperties
    {
        public string CompanyPosition { get; set; }
        public AdjusterInfo AdjusterInfo { get; set; }
    }

    public class AdjusterInfo
    {
        public string Number { get; set; }
        public string FloodCertificationNumber { get; set; }
        public string TaxId { get; set; }
    }

    public static class ContactTypeExtensions
    {
        /// <summary>
        /// Individual accepts only ClaimRep and Estimator, and Organization accepts only Agency,
        /// Contractor and Reference, so HasRole(Organization, Estimator) returns false.
        /// </summary>
        public static bool HasRole(this ContactType type, ContactRole role)
        {
            switch (type)
            {
                case ContactType.Individual:
                    return role.IsIndividualRole();
                case ContactType.Organization:
                    return role.IsOrganizationRole();
                default:
                    // Any other type value, including a number cast to ContactType that names no
                    // member, fits no role.
                    return false;
            }
        }
    }

    public static class ContactRoleExtensions
    {
        public static bool IsIndividualRole(this ContactRole role)
        {
            switch (role)
            {
                case ContactRole.ClaimRep:
                case ContactRole.Estimator:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsOrganizationRole(this ContactRole role)
        {
            switch (role)
            {
                case ContactRole.Agency:
                case ContactRole.Contractor:
                case ContactRole.Reference:
                    return true;
                default:
                    return false;
            }
        }
    }

    public class TypedEmail
    {
        private string _customType;
        public EmailType Type { get; set; }
        public string CustomType
        {
            // A label set while Type is anything other than Custom reads back as null, but it is
            // still stored and reappears once Type becomes Custom.
            get { return Type != EmailType.Custom ? null : _customType; }
            // The setter stores the value whatever Type is, so Type and CustomType can be assigned
            // in either order.
            set { _customType = value; }
        }
        public string Email { get; set; }
        public bool IsPrimary { get; set; }
    }

    public class TypedPhoneNumber
    {
        private string _customType;
        public PhoneNumberType Type { get; set; }
        public string CustomType {
            get { return Type != PhoneNumberType.Custom ? null : _customType; }
            set { _customType = value; }
        }
        public string PhoneNumber { get; set; }
        public bool IsPrimary { get; set; }
    }

    public class TypedAddress : Addresses.Address
    {
        private string _customType;
        public AddressType Type { get; set; }
        public string CustomType {
            // Same rule for addresses, which also inherit every member of Addresses.Address.
            get { return Type != AddressType.Custom ? null : _customType; }
            set { _customType = value; }
        }
        public bool IsPrimary { get; set; }
    }
}
