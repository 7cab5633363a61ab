/*
 * Turns an estimate selection item's raw fields into values for display and mapping: coordinates
 * parsed from text, a dialable phone string, a combined key, a status label and a display name.
 * Each method reads only the item it is given and shared resource strings, keeps no state, and can
 * be called in any order.
 */
using Shared.Util;
using System;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared.Res;

namespace Shared.Extensions
{
    public static class ESIExtensions
    {
        /// <summary>
        /// Parses the latitude text with the invariant culture and allows only a sign and a decimal
        /// point. "-33.87" gives -33.87, while "33,87", " 33.87" or "1e2" fail. Null, empty or
        /// unparsable text all return 0.0, because TryParse writes zero to val when it fails.
        /// </summary>
        public static double PrimaryAddressLatitude(this EstimateSelectionItem item)
        {
            double val = 0.0;
            if(!string.IsNullOrEmpty(item.PrimaryAddress.Latitude))
            {
                double.TryParse(item.PrimaryAddress.Latitude, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out val);
            }
            return val;
        }

        public static double PrimaryAddressLongitude(this EstimateSelectionItem item)
        {
            double val = 0.0;
            if(!string.IsNullOrEmpty(item.PrimaryAddress.Longitude))
            {
                double.TryParse(item.PrimaryAddress.Longitude, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out val);
            }
            return val;
        }

        public static string FormattedPrimaryPhoneNumber(this EstimateSelectionItem item)
        {
            var phone = item.PrimaryPhoneNumber;
            // Spaces are stripped from both parts and the extension is joined after a comma, so an
            // unformatted "555 0100" with extension "1 2" gives "5550100,12". A blank extension
            // leaves the number alone.
            var phoneNumber = phone.PhoneUnformatted().Replace(" ", string.Empty);
            var extension = phone.Extension.Replace(" ", string.Empty);
            return phoneNumber + (string.IsNullOrWhiteSpace(extension) ? string.Empty : ("," + extension));
        }

        public static string UniqueName(this EstimateSelectionItem item)
        {
            return item.Profile + item.Name;
        }

        public static string ProjectStatusDescription(this EstimateSelectionItem item)
        {
            // Pending mobile upload, sync or delete actions take precedence, and only otherwise is
            // the text built from the project status.
            switch (item.MobileUpdateAction)
            {
                case MobileUpdateAction.UploadDelete: 
                    return RS.MOBILE_ACTION_DEL_PENDING;
                case MobileUpdateAction.Sync: 
                    return RS.MOBILE_ACTION_UPDATE_PENDING;
                case MobileUpdateAction.Upload: 
                    return RS.MOBILE_ACTION_UPLOAD_PENDING;
                default:
                   // A null assignment counts as empty, so all three assignment flags passed below
                   // are false. The two code comparisons are case-sensitive.
                   var assignment = item.AssignmentName ?? string.Empty;
                   return ProjectStatusUtil.ProjectStatusString(item.ProjectStatus, assignment.Length > 0, assignment == "XFLDESTX",assignment.Equals("QR", System.StringComparison.Ordinal), item.Collaborate, item.ProgressLock);
            }
        }

        public static string DisplayName(this EstimateSelectionItem item)
        {
            return !string.IsNullOrEmpty(item.Description)? item.Description : item.Name;
        }
    }
}
