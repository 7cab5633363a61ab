/*
 * Carries one page of projects with paging counts, and offers static helpers that turn JSON-shaped
 * dates, phones and addresses into the document types used elsewhere. Each helper tolerates null
 * input: the date helper returns null, and the list helpers return an empty list. Items are copied
 * field by field into new documents. Integer codes are cast straight to the country and
 * address-format enums.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Ixrerio.Data.Contact;
using Core.Sys;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.Extensions.Contact;

namespace Ixrerio.Data.NetworkingModels
{
    public class GetProjectsResponse : BaseResponse
    {
        public ServicesProject[] ProjectList { get; set; }

        public int CurrentPageIndex { get; set; }

        public int TotalPages { get; set; }

        public int TotalItems { get; set; }

        #region Static Methods
        public static XWDateTime GetXWDateFromJSONDate(JSONDate jsonDate)
        {
            // A null wrapper and empty text both give null. Other text goes through
            // DateTime.Parse, which reads day and month order by the current culture and throws on
            // text it cannot read, such as "not a date".
            if (jsonDate != null && !string.IsNullOrEmpty(jsonDate.Data))
            {
                return new XWDateTime(System.DateTime.Parse(jsonDate.Data));
            }

            return null;
        }

        public static List<PhoneDoc> GetPhonesFromJSON(JSONPhone[] jsonPhones)
        {
            var phones = new List<PhoneDoc>();
            if (jsonPhones != null)
            {
                foreach (var p in jsonPhones)
                {
                    // Each phone gets its own new XactDoc, and the number is set through
                    // SetPhoneUnformatted rather than a plain property.
                    var phone = new PhoneDoc(new XactDoc());
                    phone.Type = p.Type;
                    phone.SetPhoneUnformatted(p.PhoneUnformatted);
                    phone.Extension = p.Extension;
                    phone.Primary = p.Primary;

                    phones.Add(phone);
                }
            }

            return phones;
        }

        public static List<AddressDoc> GetAddressesFromJSON(JSONAddress[] jsonAddresses)
        {
            var addresses = new List<AddressDoc>();
            if (jsonAddresses != null)
            {
                foreach (var a in jsonAddresses)
                {
                    var address = new AddressDoc();
                    address.City = a.City;
                    // Integer codes are cast without a range check, so an unknown number becomes
                    // an enum value with no name rather than an error.
                    address.Country = (Core.Sys.CountryType)a.Country;
                    address.County = a.County;
                    address.Format = (Core.Data.AddressFormats)a.Format;
                    address.Latitude = a.Latitude;
                    address.Longitude = a.Longitude;
                    address.Postal = a.Postal;
                    address.Primary = a.Primary;
                    address.State = a.State;
                    address.Street = a.Street;
                    address.Street2 = a.Street2;
                    address.Street3 = a.Street3;

                    addresses.Add(address);
                }
            }

            return addresses;
        }

        #endregion
    }
}
