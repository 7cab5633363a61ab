/*
 * Collects claim, contact and location data for a submission form from the estimate. All values
 * are copied once in the constructor from the custom-items document, the loss info, the contacts
 * and the client. It then builds a sample item model for each flagged summary item that at least
 * one estimate item refers to.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class LanneraSubmitModel
    {
        [NotNull]
        public IXm8State Xm8State { get; private set; }

        [NotNull]
        public EstData EstData { get; private set; }

        [CanBeNull]
        public string CatCode { get; set; }

        [CanBeNull]
        public XWDateTime LossDate { get; set; }

        public bool IsSameDayService { get; set; }

        public bool IsInvoicedToInsurance { get; set; }

        public bool IsInvoicedToThirdParty { get; set; }


        public bool IsReturnToServer { get; set; }

        [CanBeNull]
        public string InsuranceCompany { get; set; }

        [CanBeNull]
        public string ClaimOffice { get; set; }

        [CanBeNull]
        public string Adjuster { get; set; }

        [CanBeNull]
        public string AdjusterPhone { get; set; }

        [CanBeNull]
        public string ThirdPartyCompany { get; set; }

        [CanBeNull]
        public string ThirdPartyName { get; set; }

        [CanBeNull]
        public string ThirdPartyPhone { get; set; }

        [CanBeNull]
        public string ThirdPartyFax { get; set; }

        [CanBeNull]
        public string ThirdPartyEmail { get; set; }

        public LANNERACompletedBy CompletedBy { get; set; }

        [CanBeNull]
        public string OtherName { get; set; }

        [CanBeNull]
        public string ClaimNumber { get; set; }
        
        [CanBeNull]
        public string InsuredName { get; set; }

        [CanBeNull]
        public string LossCityStateZip { get; set; }

        [CanBeNull]
        public string City { get; set; }

        [CanBeNull]
        public string State { get; set; }

        [CanBeNull]
        public string Zip { get; set; }

        public LANNERAClaimType ClaimType { get; set; }

        /// <summary>
        /// Set only in the constructor: Commercial for commercial-type policies, Residential
        /// otherwise.
        /// </summary>
        public LANNERALocationType LocationType { get; private set; }

        [NotNull]
        public List<LanneraSampleItemModel> LanneraSampleItems { get; set; }

        
        public LanneraSubmitModel([NotNull] EstData estData)
        {
            EstData = estData;
            Xm8State = estData.Xm8State;
            CustomItemsDoc customItemsDoc = EstData.CustomItems;
            CatCode = EstData.Adm.CoverageLossInfo.Catastrophe;
            LossDate = EstData.Adm.DateOfLoss;

            IsSameDayService = customItemsDoc.Express;
            IsInvoicedToThirdParty = customItemsDoc.InvoiceToThirdParty;
            IsInvoicedToInsurance = customItemsDoc.InvoiceToInsuranceAttrExists;
            IsReturnToServer = customItemsDoc.ServerOwned;

            // An empty stored company under profile "2T" is replaced by the RS.SOLVELIO resource
            // string. Otherwise the stored value is used, even if it is empty.
            InsuranceCompany = customItemsDoc.InsuranceCompany.Length == 0 && EstData.Xm8State.ProfileCode == "2T"
                                   ?
                                       (InsuranceCompany = RS.SOLVELIO)
                                   :
                                       customItemsDoc.InsuranceCompany;
            ClaimOffice = customItemsDoc.ClaimOffice;

            Adjuster = EstData.Contacts.ClaimRep.Name;

            PhoneDoc phone;
            // Uses the claim rep's primary phone when one exists and is not empty, otherwise the
            // stored adjuster phone. The && reads phone only after GetPrimaryPhone returns true.
            AdjusterPhone = EstData.Contacts.ClaimRep.ContactMethods.GetPrimaryPhone(out phone) && !phone.IsPhoneEmpty()
                                ? phone.Phone
                                : customItemsDoc.AdjusterPhone;

            ThirdPartyCompany = customItemsDoc.ThirdPartyCompany;
            ThirdPartyName = customItemsDoc.ThirdParty;
            ThirdPartyPhone = customItemsDoc.ThirdPartyPhone;
            ThirdPartyFax = customItemsDoc.ThirdPartyFax;
            ThirdPartyEmail = customItemsDoc.ThirdPartyEmail;
            OtherName = customItemsDoc.OtherCompletedBy;
            CompletedBy = customItemsDoc.CompletedBy;

            ClaimNumber = EstData.Adm.CoverageLossInfo.Claim;
            InsuredName = EstData.Client.Name;

            AddressDoc address;
            // With no primary client address, the four address properties stay null.
            if (EstData.Contacts.Client.Addresses.GetPrimary(out address))
            {
                LossCityStateZip = address.CityStatePostal;
                City = address.City;
                State = address.State;
                Zip = address.Postal;
            }

            ClaimType = customItemsDoc.ClaimType;
            LocationType = EstData.Adm.CoverageLossInfo.IsCommercialTypePolicy
                               ? LANNERALocationType.Commercial
                               : LANNERALocationType.Residential;

            // Runs last because it reads EstData, which is assigned above.
            LoadLanneraItems();
        }

        /// <summary>
        /// Makes two passes. The first collects the referenced flagged IDs in order of first
        /// reference, and the second builds a model for each one.
        /// </summary>
        void LoadLanneraItems()
        {
            Dictionary<int, SumItemDoc> lanneraItemsDictionary = GetLanneraItemDocs();

            LanneraSampleItems = new List<LanneraSampleItemModel>();

            var enumerator = EstData.GetAllItems().GetEnumerator();
            // Keeps each ID once, in first-seen order. For example, items referring to 12, 5, 12
            // give [12, 5]; flagged summary items that no estimate item refers to get no model.
            List<int> repeatedItemsChecker = new List<int>();
            while (enumerator.MoveNext())
            {
                int sumItemID = enumerator.Current.RefSumItemID;
                if (lanneraItemsDictionary.ContainsKey(sumItemID) && !repeatedItemsChecker.Contains(sumItemID))
                {
                    repeatedItemsChecker.Add(sumItemID);
                }

            }

            foreach(int sumItemID in repeatedItemsChecker)
            {
                SumItemDoc sumItemDoc = lanneraItemsDictionary[sumItemID];
                // Starts at the enum default; whether GetLanneraItemSampleType changes it depends
                // on that call.
                LANNERAItemSampleType lanneraSampleType = default(LANNERAItemSampleType);
                EstData.GetLanneraItemSampleType(out lanneraSampleType, sumItemDoc.SketchClass, sumItemDoc.SketchGroup);

                var lanneraModel = new LanneraSampleItemModel(EstData, sumItemDoc, lanneraSampleType);
                LanneraSampleItems.Add(lanneraModel);
            }
        }

        /// <summary>
        /// Walks SumItems with GetFirst and GetNext and keys each flagged item by its ID. An empty
        /// collection gives an empty dictionary.
        /// </summary>
        [NotNull]
        Dictionary<int, SumItemDoc> GetLanneraItemDocs()
        {
            Dictionary<int, SumItemDoc> lanneraItemNames = new Dictionary<int, SumItemDoc>();

            SumItemsDoc allSumItems = EstData.SumItems;
            SumItemDoc sumItem;
            if (allSumItems.GetFirst(out sumItem))
            {
                do
                {
                    if (sumItem.IsLANNERA)
                    {
                        // Dictionary.Add throws ArgumentException on a repeated key, so flagged
                        // summary item IDs must be unique.
                        lanneraItemNames.Add(sumItem.ID, sumItem);
                    }
                }
                while (allSumItems.GetNext(ref sumItem));
            }

            return lanneraItemNames;
        }
    }
}
