/*
 * Copies an insured location of a preliminary damage assessment and converts its address's city,
 * state and postal to and from one combined string; these helpers back the flat assessment doc's
 * CityStZip fields. Key returns the location's ID.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class PrelimDmgAssessmentLocationDocExtensions {
        /// <summary>
        /// The address goes through the contact address CopyTo; the remaining ID, insured, policy
        /// and cost fields are assigned directly.
        /// </summary>
        public static void CopyTo(this IPrelimDmgAssessmentLocationDoc source, IPrelimDmgAssessmentLocationDoc dest) {
            source.Address.CopyTo(dest.Address);
            dest.ID = source.ID;
            dest.RepairCost = source.RepairCost;
            dest.RepairCostContents = source.RepairCostContents;
            dest.ACVContents = source.ACVContents;
            dest.RepairCostOtherStructureContents = source.RepairCostOtherStructureContents;
            dest.RepairCostOtherStructures = source.RepairCostOtherStructures;
            dest.Insured = source.Insured;
            dest.PolicyNo = source.PolicyNo;
            dest.RCV = source.RCV;
            dest.ACV = source.ACV;
            dest.RCVOtherStructures = source.RCVOtherStructures;
            dest.ACVOtherStructures = source.ACVOtherStructures;
            dest.ACVOtherStructuresContents = source.ACVOtherStructuresContents;
        }

        /// <summary>
        /// Null or empty input changes nothing; otherwise City, State and Postal are all replaced
        /// by the parser's out values, so parts missing from the string end up as whatever the
        /// parser set.
        /// </summary>
        public static void AssignInsuredCityStateZip(this IPrelimDmgAssessmentLocationDoc insured, string cityStateZip) {
            if (!string.IsNullOrEmpty(cityStateZip)) {
                AddressDocExtensions.ParseCityStateZip(cityStateZip, out var tmpCity,
                    out var tmpState, out var tmpPostal);
                insured.Address.City = tmpCity;
                insured.Address.State = tmpState;
                insured.Address.Postal = tmpPostal;
            }
        }


        public static string Key(this IPrelimDmgAssessmentLocationDoc source) {
            return source.ID;
        }


        /// <summary>
        /// Passes county, format and country as well as city, state and postal to
        /// FormatCityStatePostal, so the result depends on all six.
        /// </summary>
        public static string CityStZip(this IPrelimDmgAssessmentLocationDoc source) {
            return AddressDocExtensions.FormatCityStatePostal(source.Address.City, source.Address.State,
                source.Address.Postal, source.Address.County, source.Address.Format, source.Address.Country);
        }

    }
}
