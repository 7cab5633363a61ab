/*
 * Gathers the contractor, claim and client details for a purchase order's admin information and
 * keeps the order's client address in step with the chosen address type. The constructor fills
 * everything once, in a fixed order. Address types come first, because the client details read
 * SelectedClientAddressType, which PopulateAddressTypes sets. When another type is picked,
 * SelectedClientAddressTypeChanged reloads the client fields and copies the matching client
 * address into the purchase order.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Print.Model {
    public class SFPurchaseOrderAdminInfoModel : IModel {
        [NotNull]
        private readonly EstData _estData;

        public string ContractorName {
            get;
            private set;
        }

        public string ContractorInformation {
            get;
            private set;
        }

        public string ClaimNumber {
            get;
            private set;
        }

        public string ClientName {
            get;
            private set;
        }

        public ObservableCollection<string> ClientAddressTypes {
            get;
            private set;
        }

        public string SelectedClientAddressType {
            get;
            set;
        }

        public string ClientAddress {
            get;
            private set;
        }

        public string ClientCity {
            get;
            private set;
        }

        public string ClientState {
            get;
            private set;
        }

        public string ClientZip {
            get;
            private set;
        }

        public SFPurchaseOrderAdminInfoModel([NotNull] EstData estData) {
            if (estData == null) {
                throw new ArgumentNullException(nameof(estData));
            }

            _estData = estData;

            PopulateData();
        }

        private void PopulateData() {
            PopulateAddressTypes();
            PopulateContractorInformation();
            PopulateEstimateInformation();
            PopulateClientInformation();
        }

        /// <summary>
        /// Each client address type that is not empty is listed, in address order. The primary
        /// address's type is kept; if several addresses are marked primary, the last one wins.
        /// </summary>
        private void PopulateAddressTypes() {
            ClientAddressTypes = new ObservableCollection<string>();
            string primaryAddressType = string.Empty;

            foreach (AddressDoc address in _estData.EstimateDoc.Contacts.Client.Addresses) {
                string addressType = address.Type;

                if (addressType.Length > 0) {
                    ClientAddressTypes.Add(addressType);

                    if (address.Primary) {
                        primaryAddressType = addressType;
                    }
                }
            }

            // A type already stored on the purchase order wins over the primary. With the stored
            // type empty and the primary 'Home', 'Home' is selected. If both are empty,
            // SelectedClientAddressType stays null on first build.
            string selectedAddressType = _estData.EstimateDoc.SFPurchaseOrder.ClientAddress.Type;

            if (selectedAddressType.Length > 0) {
                SelectedClientAddressType = selectedAddressType;

                return;
            }

            if (primaryAddressType.Length > 0) {
                SelectedClientAddressType = primaryAddressType;
            }
        }

        /// <summary>
        /// Builds up to three lines: primary street, city/state/postal text and the formatted
        /// primary phone. Each is kept only if it is not empty, and they are joined by the platform
        /// newline, so with no primary address or phone the text is empty.
        /// </summary>
        private void PopulateContractorInformation() {
            ContractorDoc contractor = _estData.EstimateDoc.Contacts.Contractor;

            ContractorName = contractor.Name;

            List<string> contractorInformationList = new List<string>(3);

            if (contractor.Addresses.GetPrimary(out IAddressDoc primaryAddress)) {
                string street = primaryAddress.Street;

                if (street.Length > 0) {
                    contractorInformationList.Add(street);
                }

                string cityStatePostal = primaryAddress.CityStatePostal();

                if (cityStatePostal.Length > 0) {
                    contractorInformationList.Add(cityStatePostal);
                }
            }

            if (contractor.ContactMethods.GetPrimaryPhone(out IPhoneDoc primaryPhone)) {
                // The number alone: no extension, so no extension label.
                string phoneNumber = Jalterel.Core.Project.Calculations.PhoneFormatting.FormatPhone(primaryPhone.PhoneUnformatted(), string.Empty, RS.CONTACT_EXT_, true, primaryPhone.Format);

                if (phoneNumber.Length > 0) {
                    contractorInformationList.Add(phoneNumber);
                }
            }

            ContractorInformation = string.Join(Environment.NewLine, contractorInformationList);
        }

        private void PopulateEstimateInformation() {
            ClaimNumber = _estData.EstimateDoc.Adm.CoverageLossInfo.Claim;
        }

        /// <summary>
        /// The four address fields are cleared first, so a type with no matching address leaves
        /// them null instead of showing the previous address.
        /// </summary>
        private void PopulateClientInformation() {
            ClientDoc client = _estData.EstimateDoc.Contacts.Client;
            ClientName = client.Name;

            ClientAddress = null;
            ClientCity = null;
            ClientState = null;
            ClientZip = null;

            string selectedClientAddressType = SelectedClientAddressType;

            // On a match the address is shown and also copied onto the purchase order's client
            // address, which writes the choice into the estimate document. A null type looks
            // nothing up and copies nothing.
            if (selectedClientAddressType != null && client.Addresses.Get(selectedClientAddressType, out AddressDoc clientAddress)) {
                ClientAddress = clientAddress.Street;
                ClientCity = clientAddress.City;
                ClientState = clientAddress.State;
                ClientZip = clientAddress.Postal;
                clientAddress.CopyTo(_estData.EstimateDoc.SFPurchaseOrder.ClientAddress);
            }
        }

        /// <summary>
        /// Call this after setting SelectedClientAddressType, because that auto-property setter
        /// does nothing else.
        /// </summary>
        public void SelectedClientAddressTypeChanged() {
            PopulateClientInformation();
        }
    }
}
