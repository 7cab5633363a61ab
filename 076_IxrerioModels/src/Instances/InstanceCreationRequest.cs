/*
 * Models a request to create an instance and the stored instance that extends it. InstanceMetadata
 * supplies the numeric Id and Name. InstanceCreationRequest adds company, contact, admin and
 * profile details. Instance adds settings, lock state, address and phone fields, and timestamps.
 * Instance redeclares several inherited properties under the same names, which hides the base
 * versions rather than replacing them.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Models.Contacts;

namespace Ixrerio.Models.Instances
{
    public class InstanceMetadata
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class InstanceCreationRequest: InstanceMetadata
    {
        public string AccountNumber { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyName { get; set; }
        public ContactInfo Contact { get; set; }
        public IEnumerable<int> CustromerAdmins { get; set; }
        public int EstimateCreated { get; set; }
        public IEnumerable<string> IpRanges { get; set; }
        public bool IsPayPerEstimate { get; set; }
        public IEnumerable<string> ProfileIds { get; set; }
        public string XNAddress { get; set; }
        public long CreatedByXid { get; set; }
        public int CompanyId { get; set; }
    }

    public class Instance : InstanceCreationRequest
    {
        public ISet<string> Profiles { get; set; }
        public bool IsLocked { get; set; }
        public ContactInfo AdminContact { get; set; }
        /// <summary>
        /// Hides the base IpRanges, so code that holds an Instance through an
        /// InstanceCreationRequest reference reads and writes the separate base property, and the
        /// two values can differ.
        /// </summary>
        public ISet<string> IpRanges { get; set; }
        public ISet<long> Admins { get; set; }
        public InstanceSettings Settings { get; set; }
        public long CreatedByXid { get; set; }
        public string XactNetAddress { get; set; }
        public string KeyCode { get; set; }
        public bool IsPayPerEstimate { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
        /// <summary>
        /// Also hides the base property and widens CompanyId from int to long. The same split
        /// between base and derived values applies to CreatedByXid, IsPayPerEstimate, AccountNumber
        /// and CompanyName.
        /// </summary>
        public long CompanyId { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string FaxNumber { get; set; }
        public string FaxCountry { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneExtension { get; set; }
        public string PhoneCountry { get; set; }
        public string AccountNumber { get; set; }
        public string CompanyName { get; set; }
        public string CompanyTypeCode { get; set; }
        public string Country { get; set; }
    }

    public class InstanceSettings
    {
        public bool AutoAssignLicenses { get; set; }
        public string DefaultUserGroup { get; set; }
        public bool MessagingEnabled { get; set; }
    }

    public class InstanceInfo
    {
    }
}
