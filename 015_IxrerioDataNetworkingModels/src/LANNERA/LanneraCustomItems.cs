using Jalterel.Core.Pricelist;
using Core.Sys;
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;

namespace Ixrerio.Data.NetworkingModels.LANNERA
{
    /// <summary>
    /// Whole custom item form state for a project, along with its item rows.
    /// </summary>
    public class LanneraCustomItems
    {
        /// <summary>
        /// This is used to locate the category when the user tried to add specific item. If the lanneraItems.Count = 0 this 
        /// will be used to populate the items.
        /// </summary>
        public string CatCode { get; set; }

        /// <summary>
        /// Indicates whether the projects is Xpress or not.
        /// </summary>
        public bool Express { get; set; }

        /// <summary>
        /// Used to populate the Today's date label.
        /// </summary>
        public DateTime TodaysDate { get; set; }

        /// <summary>
        /// Populated from the project file Xdata item values.
        /// </summary>
        public bool InvoiceToInsuranceAttrExists { get; set; }
        /// <summary>
        /// InvoiceToInsurance only has meaning when InvoiceToInsuranceAttrExists is true.
        /// </summary>
        public bool InvoiceToInsurance { get; set; }
        /// <summary>
        /// Third party invoicing has its own flag, separate from insurance invoicing.
        /// </summary>
        public bool InvoiceToThirdParty { get; set; }
        public DateTime DateOfLoss { get; set; }
        public string InsuredName { get; set; }
        public string ClaimNumber { get; set; }
        public string InsuranceCompany { get; set; }
        /// <summary>
        /// Location, claim type and completed by are enums; OtherCompletedBy holds free text.
        /// </summary>
        public LANNERALocationType LocationType { get; set; }
        public LANNERAClaimType ClaimType { get; set; }
        public LANNERACompletedBy CompletedBy { get; set; }
        public string OtherCompletedBy { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Adjuster { get; set; }
        public string AdjusterPhone { get; set; }
        public string AdjusterFax { get; set; }
        public string AdjusterEmail { get; set; }
        public string ThirdParty { get; set; }
        public string ThirdPartyCompany { get; set; }
        public string ThirdPartyPhone { get; set; }
        public string ThirdPartyFax { get; set; }
        public string ThirdPartyEmail { get; set; }
        public string ClaimOffice { get; set; }

        /// <summary>
        /// Used to split out the server owned custom items.
        /// </summary>
        public bool ServerOwned { get; set; }

        /// <summary>
        /// The custom items file entries. 
        /// </summary>
        public List<LanneraCustomItem> CustomItems { get; set; }
    }
}
