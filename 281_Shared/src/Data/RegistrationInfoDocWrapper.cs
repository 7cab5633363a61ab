/*
 * Converts registration details between the serialized RegistrationInfoDoc and editable model
 * objects for address, phone and fax. Reading runs FromString, which decodes base64, into
 * FromBytes, which deserializes, and then into FromRegistrationInfoDoc, which copies the fields
 * into a new wrapper. Writing runs the reverse chain: ToString, ToBytes, ToRegistrationInfoDoc.
 * RegionUtil.IsGlobal picks international postal and free-form phone formats, or North American
 * ones, and is read at each conversion in both directions. An empty XactNetAddress is replaced
 * when read by a default built from instance settings.
 */
using Ixrerio.Data.Contact;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Calculations;
using Shared.Models;
using System;
using Core.Data;
using Core.Sys.XactDocs;
using Core.Data.XactNet;
using Jalterel.Core.Project;
using Shared.Util;

namespace Shared.Data
{
    /// <summary>
    /// Wrapper around the RegistrationInfoDoc to get and set values in the correct format
    /// </summary>
    public class RegistrationInfoDocWrapper
    {
        /// <summary>
        /// These values tag the models built here: the address Type, and the PhoneType that tells
        /// the phone and fax models apart.
        /// </summary>
        public const string ADDRESS_TYPE = "Main";
        public const string PHONE_TYPE = "Phone";
        public const string FAX_TYPE = "Fax";

        private string _xactNetAddress;

        public static RegistrationInfoDocWrapper FromBytes(byte[] bytes)
        {
            var doc = new RegistrationInfoDoc();
            doc.Deserialize(bytes);
            return FromRegistrationInfoDoc(doc);
        }
        
        public static RegistrationInfoDocWrapper FromString(string serialized)
        {
            // Convert.FromBase64String throws FormatException for text that is not valid base64
            // and ArgumentNullException for null.
            return FromBytes(Convert.FromBase64String(serialized));
        }
        
        public static RegistrationInfoDocWrapper FromRegistrationInfoDoc(RegistrationInfoDoc doc)
        {
            var wrapper = new RegistrationInfoDocWrapper
            {
                CompanyName = doc.CompanyName
            };

            // Global regions read the international postal form and pass it through
            // FormatGlobalPostalCode. Other regions take the North American form as is.
            string postal = RegionUtil.IsGlobal ? Core.Data.ZipCodeFormatting.FormatGlobalPostalCode(doc.GetPostal(Core.Data.AddressFormats.International)) : doc.GetPostal(Core.Data.AddressFormats.NorthAmerica);
            var addr = new AddressModel(new AddressDoc
            {
                Type = ADDRESS_TYPE,
                Street = doc.Address,
                Street2 = doc.Address2,
                Street3 = doc.Address3,
                City = doc.City,
                State = doc.State,
                County = doc.County,
                Postal = postal,
                Country = (Core.Sys.CountryType)CountryModel.GetCountryType(doc.Country),
                Primary = false,
            });
            wrapper.AddressData = addr;

            var phone = new PhoneModel {
                Number = doc.GetPhone(RegionUtil.IsGlobal ? Core.Data.PhoneFormats.FreeForm : Core.Data.PhoneFormats.NorthAmerica),
                Extension = doc.PhoneExt,
                PhoneType = PHONE_TYPE,
                IsPrimary = false,
            };
            wrapper.PhoneData = phone;

            // The fax model carries only a number; ToRegistrationInfoDoc writes no fax extension
            // either.
            phone = new PhoneModel {
                Number = doc.GetFax(RegionUtil.IsGlobal ? Core.Data.PhoneFormats.FreeForm : Core.Data.PhoneFormats.NorthAmerica),
                Extension = null,
                PhoneType = FAX_TYPE,
                IsPrimary = false,
            };
            wrapper.FaxData = phone;

            wrapper.Email = doc.Email;
            wrapper.Contact = doc.Contact;
            // Goes through the property setter, so if the doc holds an empty address, the getter
            // later returns the default. Writing the wrapper back then stores that default in
            // place of the empty value.
            wrapper.XactNetAddress = doc.XactNetAddress;
            wrapper.UserName = doc.UserName;

            // Only "Yes", in any letter case, reads as true; "No", null or any other text reads as
            // false. ToRegistrationInfoDoc writes back "Yes" or "No".
            wrapper.IsFirstRegistration = string.Equals(doc.IsFirstRegistration, "Yes", StringComparison.OrdinalIgnoreCase);

            return wrapper;
        }

        /// <summary>
        /// Starts with non-null models and empty strings, so ToRegistrationInfoDoc works on a new
        /// wrapper; a new registration counts as first.
        /// </summary>
        public RegistrationInfoDocWrapper()
        {
            AddressData = new AddressModel();
            PhoneData = new PhoneModel();
            FaxData = new PhoneModel();
            CompanyName = string.Empty;
            Email = string.Empty;
            Contact = string.Empty;
            UserName = string.Empty;
            XactNetAddress = string.Empty;
            IsFirstRegistration = true;
        }
        
        public string CompanyName { get; set; }
        /// <summary>
        /// Address, City, State, Postal, Country
        /// </summary>
        public AddressModel AddressData { get; set; }
        public PhoneModel PhoneData { get; set; }
        public PhoneModel FaxData { get; set; }
        public string Email { get; set; }
        public string Contact { get; set; }

        public string XactNetAddress {
            // The default is rebuilt on every read while the backing field is empty, so it follows
            // changes to instance settings; setting "" or null brings the fallback back.
            get => string.IsNullOrEmpty(_xactNetAddress) ? GetDefaultXactNetAddress() : _xactNetAddress;
            set => _xactNetAddress = value;
        }
        public string UserName { get; set; }
        public bool IsFirstRegistration { get; set; }
        
        public RegistrationInfoDoc ToRegistrationInfoDoc()
        {
            var doc = new RegistrationInfoDoc {
                CompanyName = CompanyName,
            };

            AddressModel address = AddressData;
            if (address != null)
            {
                doc.Address     = address.Street;
                doc.Address2    = address.Street2;
                doc.Address3    = address.Street3;
                doc.City        = address.City;
                // Both doc fields receive the same StateCounty value.
                doc.County      = address.StateCounty;
                doc.State       = address.StateCounty;
                doc.Country     = CountryCode.GetCode(address.CountryType);
                doc.SetPostal(address.Postal, RegionUtil.IsGlobal ? Core.Data.AddressFormats.International : Core.Data.AddressFormats.NorthAmerica);
            }

            if (PhoneData != null)
            {
                doc.SetPhone(PhoneData.Number, RegionUtil.IsGlobal ? Core.Data.PhoneFormats.FreeForm : Core.Data.PhoneFormats.NorthAmerica);
                doc.PhoneExt = PhoneData.Extension;
            }
            if (FaxData != null)
            {
                doc.SetFax(FaxData.Number, RegionUtil.IsGlobal ? Core.Data.PhoneFormats.FreeForm : Core.Data.PhoneFormats.NorthAmerica);
            }

            doc.Email               = Email;
            doc.Contact             = Contact;
            doc.XactNetAddress      = XactNetAddress;
            doc.UserName            = UserName;

            doc.IsFirstRegistration = IsFirstRegistration ? "Yes" : "No";

            return doc;
        }

        public byte[] ToBytes()
        {
            return ToRegistrationInfoDoc().Serialize();
        }

        public override string ToString()
        {
            return Convert.ToBase64String(ToBytes());
        }

        private string GetDefaultXactNetAddress()
        {
            var xactNetAddress = GlobalXm8StateWrapper.Xm8State.InstanceSettings.DefaultXactNetAddress;

            if (string.IsNullOrEmpty(xactNetAddress))
            {
                return string.Empty;
            }

            // Replace is case-sensitive. With the setting "ABC_<windows_user_id>" and OS user
            // "user1", the result is "ABC_USER1".
            xactNetAddress = xactNetAddress.Replace("<windows_user_id>", ApplicationData.OSUser.ToUpper());

            return xactNetAddress;
        }
    }
}
