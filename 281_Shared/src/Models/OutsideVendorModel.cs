/*
 * Flattens an estimate document's adjuster, contractor, claim, client and transaction details into
 * read-only strings. Every value is computed once in the constructor and does not follow later
 * changes to the document. Most missing pieces become empty strings instead of null. The profile
 * name is looked up through the global Xm8 state using the estimate's profile code.
 */
using System;
using Shared.Data;
using Shared.Geocode;
using Shared.Xm8Operations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Shared.Models
{
	public class OutsideVendorModel
	{
        public string AdjusterEmail { get; private set; }
		public string AdjusterFax { get; private set; }
        public string AdjusterName { get; private set; }
        public string AdjusterPhone { get; private set; }
        public string AdjustingCompany { get; private set; }
        public string ContractorFax { get; private set; }
        public string ContractorName { get; private set; }
        public string ContractorPhone { get; private set; }
        public string ContractorEmail { get; private set; }
        public string CatCode { get; private set; }
        public string ClaimNumber { get; private set; }
        public string ClaimType { get; private set; }
        public string DateOfLoss { get; private set; }
        public string LocationType { get; private set; }
        public string ProfileName { get; private set; }
        public string InsuredName { get; private set; }
        public string TransactionId { get; private set; }
        public string ZipCode { get; private set; }

        /// <summary>
        /// Used only during construction to fill the properties.
        /// </summary>
        private readonly EstimateDoc _estimateDoc;

        public OutsideVendorModel(EstimateDoc estimateDoc)
        {
            _estimateDoc = estimateDoc;
            SetAdjusterInfo();
            SetContractorInfo();
            SetAdminInfo();

            var profileRetriever = new Xm8ProfileOperations(GlobalXm8StateWrapper.Xm8State);
            ProfileName = profileRetriever.GetProfileName(_estimateDoc?.Info?.ProfileCode);
            InsuredName = _estimateDoc?.Contacts?.Client.Name ?? string.Empty;
            TransactionId = _estimateDoc?.XNetInfo?.TransactionID ?? string.Empty;
            ZipCode = GetZipCode();
        }

        private void SetAdjusterInfo()
        {
            // The claim rep supplies all adjuster fields, including the adjusting company.
            var claimRep = _estimateDoc?.Contacts?.ClaimRep;
            AdjusterEmail = claimRep?.ContactMethods?.Email.Address ?? string.Empty;
            AdjusterFax = GetFaxNumber(claimRep);
            AdjusterName = claimRep?.Name ?? string.Empty;
            AdjusterPhone = GetPhoneNumber(claimRep);
            AdjustingCompany = claimRep?.Company.Name ?? string.Empty;
        }

        private void SetContractorInfo()
        {
            var contractor = _estimateDoc?.Contacts?.Contractor;
            ContractorEmail = contractor?.ContactMethods?.Email?.Address ?? string.Empty;
            ContractorFax = GetFaxNumber(contractor);
            ContractorName = contractor?.Name ?? string.Empty;
            ContractorPhone = GetPhoneNumber(contractor);
        }

        private void SetAdminInfo()
        {
            // Date of loss, catastrophe code, claim number, loss type and policy type all come
            // from the estimate's admin section.
            var adm = _estimateDoc?.Adm;
            var coverageLossInfoDoc = adm?.CoverageLossInfo;

            CatCode = coverageLossInfoDoc?.Catastrophe ?? string.Empty;
            ClaimNumber = coverageLossInfoDoc?.Claim ?? string.Empty;
            ClaimType = coverageLossInfoDoc?.TOLDesc ?? string.Empty;
            // Formatted with the current culture's short date pattern; it is empty when no date of
            // loss is set.
            DateOfLoss = adm?.DateOfLoss?.ToShortDateString() ?? string.Empty;
            // The policy type enum is turned into its name; it is empty only when the coverage
            // loss info is missing.
            LocationType = coverageLossInfoDoc?.PolicyType.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Gives an empty string when the contact, its contact methods or a primary phone is
        /// missing.
        /// </summary>
        private string GetPhoneNumber(ContactBaseDoc doc)
        {
            PhoneDoc phoneDoc = null;
            doc?.ContactMethods?.GetPrimaryPhone(out phoneDoc);
            return phoneDoc?.PhoneUnformatted() ?? string.Empty;
        }

        /// <summary>
        /// Scans every phone entry, so when several are of type "Fax" the last one wins. For
        /// example, faxes at index 0 and 2 return the number at index 2. A null contact or null
        /// contact methods give a null count, so the loop does not run.
        /// </summary>
        private string GetFaxNumber(ContactBaseDoc doc)
        {
            var faxNumber = string.Empty;
            var methodsDoc = doc?.ContactMethods;
            var phoneCount = methodsDoc?.PhoneCount;

            for (int i = 0; phoneCount != null && i < phoneCount; i++)
            {
                if (methodsDoc.GetPhone(i, out PhoneDoc phone))
                {
                    if (phone != null)
                    {
                        if (phone.Type == "Fax")
                        {
                            faxNumber = phone.PhoneUnformatted() ?? string.Empty;
                        }
                    }
                }
            }

            return faxNumber;
        }

        /// <summary>
        /// Formats the client's primary address with its country name, parses that text as a geo
        /// address, and returns the parsed postal code.
        /// </summary>
        private string GetZipCode()
        {
            AddressDoc primaryAddress = null;
            _estimateDoc?.Contacts?.Client?.Addresses?.GetPrimary(out primaryAddress);
            // Comparing with false means both a missing primary address and an empty one return an
            // empty string.
            if (primaryAddress?.IsAddressEmpty() == false)
            {
                var geoAddress = GeoAddress.FromString(primaryAddress.FullyFormatted(true, Country.GetName((Jalterel.Core.Project.CountryType)primaryAddress.Country)));
                return geoAddress.PostalCode;
            }
            return string.Empty;
        }
    }
}
