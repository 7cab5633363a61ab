/*
 * Converts registration data between the serialized RegistrationInfoDoc form and an editable
 * object with address, phone and fax models. Bytes are deserialized into the document and copied
 * across in FromRegistrationInfoDoc; ToRegistrationInfoDoc copies the values back, and ToBytes and
 * ToString serialize the result, with ToString giving base64 that FromString reads. In both
 * directions, RegionUtil.IsGlobal selects unformatted postal codes and digit-only phone numbers
 * instead of the formatted forms.
 */
using Ixrerio.Data;
using Shared.Models;
using Shared.Util;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;
using System;

namespace Shared.Data
{
	public class RegistrationInfoDocWrapper
	{
        /// <summary>
        /// Type labels written onto the address and phone models built on import.
        /// </summary>
        public const string ADDRESS_TYPE = "Main";
        public const string PHONE_TYPE = "Phone";
        public const string FAX_TYPE = "Fax";

		public static RegistrationInfoDocWrapper FromBytes(byte[] bytes)
		{ 
			Core.Data.XactNet.RegistrationInfoDoc doc = new Core.Data.XactNet.RegistrationInfoDoc();
			doc.Deserialize(bytes);
			return FromRegistrationInfoDoc(doc);
		}

		public static RegistrationInfoDocWrapper FromString(string serialized)
		{
			// Expects base64 as produced by ToString; any other text makes
			// Convert.FromBase64String throw FormatException.
			return FromBytes(Convert.FromBase64String(serialized));
		}

		public static RegistrationInfoDocWrapper FromRegistrationInfoDoc(Core.Data.XactNet.RegistrationInfoDoc doc)
		{
			RegistrationInfoDocWrapper wrapper = new RegistrationInfoDocWrapper();

			wrapper.CompanyName = doc.CompanyName;

		    // Global regions reformat the unformatted postal code through ZipCodeFormatting; other
		    // regions take the document's formatted form unchanged.
		    string zipCode = RegionUtil.IsGlobal
		        ? ZipCodeFormatting.FormatGlobalPostalCode(doc.GetPostal(AddressFormats.Unformatted))
		        : doc.GetPostal(AddressFormats.Formatted);

			AddressModel addressModel = new AddressModel(new Ixrerio.Data.Contact.AddressDoc()
			{
				Type = RegistrationInfoDocWrapper.ADDRESS_TYPE,
				Street = doc.Address,
				Street2 = doc.Address2,
				Street3 = doc.Address3,
				City = doc.City,
				State = doc.State,
				County = doc.County,
				Postal = zipCode,
                Country = CountryModel.GetCountryType(doc.Country),
				Primary = false
			});

		    wrapper.AddressData = addressModel;

			PhoneModel phoneModel = new PhoneModel()
			{
			    Number =
			        doc.GetPhone(RegionUtil.IsGlobal ? PhoneFormats.Digits : PhoneFormats.Formatted),
				Extension = doc.PhoneExt,
				PhoneType = RegistrationInfoDocWrapper.PHONE_TYPE,
				IsPrimary = false
			};
			wrapper.PhoneData = phoneModel;

			phoneModel = new PhoneModel()
			{
                Number = doc.GetFax(RegionUtil.IsGlobal ? PhoneFormats.Digits : PhoneFormats.Formatted),
				Extension = null,
				PhoneType = RegistrationInfoDocWrapper.FAX_TYPE,
				IsPrimary = false
			};
			wrapper.FaxData = phoneModel;

			wrapper.Email = doc.Email;
			wrapper.Contact = doc.Contact;
			wrapper.XactNetAddress = doc.XactNetAddress;
			wrapper.UserName = doc.UserName;
		    // Only the exact text "Yes" counts as true; "yes", "No", empty or null all give false,
		    // which overrides the constructor's default of true.
		    wrapper.IsFirstRegistration = string.Equals(doc.IsFirstRegistration, "Yes", StringComparison.Ordinal);

			return wrapper;
		}

		/// <summary>
		/// Gives every property a non-null starting value and sets IsFirstRegistration to true.
		/// </summary>
		public RegistrationInfoDocWrapper ()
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

		public Core.Data.XactNet.RegistrationInfoDoc ToRegistrationInfoDoc()
		{
			Core.Data.XactNet.RegistrationInfoDoc doc = new Core.Data.XactNet.RegistrationInfoDoc();

			doc.CompanyName = this.CompanyName;

			AddressModel addressModel = this.AddressData;

			if (null != addressModel)
			{
				doc.Address = addressModel.Street;
				doc.Address2 = addressModel.Street2;
				doc.Address3 = addressModel.Street3;
				doc.City = addressModel.City;
				// Both fields take the same StateCounty value, so a document with different State
				// and County values does not keep them separate after a round trip.
				doc.County = addressModel.StateCounty;
				doc.State = addressModel.StateCounty;
				doc.Country = Jalterel.Core.Project.Busi.CountryCode.GetCode(addressModel.CountryType);
			    doc.SetPostal(addressModel.Postal,
			        RegionUtil.IsGlobal ? AddressFormats.Unformatted : AddressFormats.Formatted);
			}

			if (null != PhoneData)
			{
				doc.SetPhone(PhoneData.Number,
				    RegionUtil.IsGlobal ? PhoneFormats.Digits : PhoneFormats.Formatted);
				doc.PhoneExt = PhoneData.Extension;
			}

			// Only the fax number is written; on import, the fax extension is set to null.
			if (null != FaxData)
			{
				doc.SetFax(FaxData.Number,
                    RegionUtil.IsGlobal ? PhoneFormats.Digits : PhoneFormats.Formatted);
			}

			doc.Email = this.Email;
			doc.Contact = this.Contact;
			doc.XactNetAddress = this.XactNetAddress;
			doc.UserName = this.UserName;
			// Writes "Yes" or "No" to match the exact-text test used on import.
			doc.IsFirstRegistration = this.IsFirstRegistration ? "Yes" : "No";

			return doc;
		}

		public byte[] ToBytes()
		{
			Core.Data.XactNet.RegistrationInfoDoc doc = this.ToRegistrationInfoDoc();
			return doc.Serialize();
		}

		public override string ToString()
		{
			return Convert.ToBase64String(this.ToBytes());
		}

		public String CompanyName { get; set; }
		public AddressModel AddressData { get; set; }
		public PhoneModel PhoneData { get; set; }
		public PhoneModel FaxData { get; set; }
		public String Email { get; set; }
		public String Contact { get; set; }

		private string _xactNetAddress;
		public string XactNetAddress
		{
			// A null or empty stored address falls back to the configured default, so setting an
			// empty string still yields the default, and ToRegistrationInfoDoc writes that default
			// into the document.
			get
			{
				if (!string.IsNullOrEmpty(_xactNetAddress))
				{
					return _xactNetAddress;
				}
				
				return GetDefaultXactNetAddress();
			}
			set
			{
				_xactNetAddress = value;
			}
		}

		/// <summary>
		/// Gets the default XactNet address from the instance settings,
		/// with the Windows user id filled in.
		/// </summary>
		/// <returns>The default xact net address.</returns>
		private string GetDefaultXactNetAddress()
		{
			string addr = GlobalXm8StateWrapper.Xm8State.InstanceSettings.DefaultXactNetAddress;
			if (String.IsNullOrEmpty(addr))
			{
				return String.Empty;
			}

			// Replace is ordinal and case-sensitive, so only the exact lower-case placeholder is
			// filled; for example, "pre_<windows_user_id>" with OS user "abc" becomes "pre_ABC".
			addr = addr.Replace("<windows_user_id>", Core.Data.ApplicationData.OSUser.ToUpper());

			return addr;
		}
		public String UserName { get; set; }
		public bool IsFirstRegistration { get; set; }
	}
}
