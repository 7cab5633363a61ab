/*
 * Copies a whole notice of loss and brings its adjuster docs and property address in line with the
 * free-text fields they mirror. CopyTo assigns scalar fields and hands each nested part (building,
 * contents, other insurance, property address, adjuster docs, contacts) to that part's CopyTo
 * helper. The Set...FirstTime methods read ECAdjuster, ForwardedAdjuster or PropertyLocation from
 * the notice and write into the doc the caller passes, changing it only when the values differ.
 */
using System;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NoticeOfLossDocExtensions {
        /// <summary>
        /// The ECAdjuster and ForwardedAdjuster strings and their adjuster docs are copied
        /// independently; CopyTo does not call the Set...FirstTime methods to bring them in line.
        /// </summary>
        public static void CopyTo(this INoticeOfLossDoc source, INoticeOfLossDoc dest) {
            source.Building.CopyTo(dest.Building);
            dest.CatSerialNo = source.CatSerialNo;
            dest.CatZone = source.CatZone;
            source.Contents.CopyTo(dest.Contents);
            dest.Copy1 = source.Copy1;
            dest.Copy2 = source.Copy2;
            dest.Copy3 = source.Copy3;
            dest.ECAdjuster = source.ECAdjuster;
            dest.EstimatedLoss = source.EstimatedLoss;
            dest.Flood = source.Flood;
            dest.ForwardedAdjuster = source.ForwardedAdjuster;
            dest.LossPayeeAddress = source.LossPayeeAddress;
            dest.MortgageeAddress = source.MortgageeAddress;
            dest.Mudslide = source.Mudslide;
            source.OtherInsurance.CopyTo(dest.OtherInsurance);
            dest.ProbableLoss = source.ProbableLoss;
            dest.PropertyLocation = source.PropertyLocation;
            dest.Remarks = source.Remarks;
            dest.ReportDate = source.ReportDate;
            dest.EstimatedFloodLoss = source.EstimatedFloodLoss;
            source.PropertyAddress.CopyTo(dest.PropertyAddress);
            source.ECAdjusterDoc.CopyTo(dest.ECAdjusterDoc);
            source.ForwardedAdjusterDoc.CopyTo(dest.ForwardedAdjusterDoc);
            source.Contacts.CopyTo(dest.Contacts);
        }

        /// <summary>
        /// Overwrites the doc's Name with the notice's ECAdjuster whenever the two differ, also
        /// when ECAdjuster is null or empty; the comparison is ordinal string equality.
        /// </summary>
        public static void SetEcAdjusterDocNameFirstTime<T>(this INoticeOfLossDoc source, T ecAdjusterDoc) where T : INOLAdjusterDoc {
            var ecAdjName = source.ECAdjuster;
            if (ecAdjusterDoc.Name != ecAdjName)
                ecAdjusterDoc.Name = ecAdjName;
        }

        /// <summary>
        /// Same rule as above, applied to the forwarded adjuster doc and ForwardedAdjuster.
        /// </summary>
        public static void SetForwardedAdjusterDocNameFirstTime<T>(this INoticeOfLossDoc source, T forwardedAdjusterDoc) where T : INOLAdjusterDoc {
            var forwardedAdjName = source.ForwardedAdjuster;
            if (forwardedAdjusterDoc.Name != forwardedAdjName)
                forwardedAdjusterDoc.Name = forwardedAdjName;
        }

        
        /// <summary>
        /// Fills the address from PropertyLocation unless the location is blank after trimming or
        /// already equals the address's fully formatted text with its country name, so calling it
        /// again once the address matches leaves it untouched.
        /// </summary>
        public static void SetPropertyAddressFirstTime<T>(this INoticeOfLossDoc source, T propertyAddress) where T : IAddressDoc {

            var propertyLocation = source.PropertyLocation;

            // The comparison uses the untrimmed location, so text that differs from the formatted
            // address only by surrounding spaces is still parsed again.
            if (!string.IsNullOrEmpty(propertyLocation.Trim()) && propertyLocation !=
                propertyAddress.FullyFormatted(false, Country.GetName(propertyAddress.Country))) {
                // try to parse it
                string tmpStreet, tmpCity, tmpState, tmpPostal;
                if (!AddressDocExtensions.ParseStreetCityStateZip(propertyLocation, out tmpStreet, out tmpCity, out tmpState, out tmpPostal)) {
                    tmpStreet = propertyLocation; // if the parsing failed, then assume the whole string is the street
                }
                // All four parts are overwritten even when parsing failed; in that case City,
                // State and Postal take whatever values the parser gave its out parameters.
                propertyAddress.Street = tmpStreet;
                propertyAddress.City = tmpCity;
                propertyAddress.State = tmpState;
                propertyAddress.Postal = tmpPostal;
            }
        }


    }
}
