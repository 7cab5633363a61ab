/*
 * Wraps one AddressDoc as an editable address whose behaviour depends on its country: whether a
 * state or a county is stored, whether the state and postal fields are shown, and which postal
 * mask applies. Every constructor ends in Init, which takes a doc, settles a Default country from
 * the user's preferences and rebuilds the country and postal helpers and the visibility flags from
 * it. Most property setters write straight through to AddressDoc, while the postal code is kept in
 * both the postal helper and the doc. Address types are stored as fixed English codes but read and
 * written as localized strings. The model round-trips through AddressJSON and a JSON string.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Newtonsoft.Json;
using Shared.Geocode;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.Contact;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
	public class AddressModel
	{
		/// <summary>
		/// Rebuilt by Init; the CountryType setter keeps its country equal to AddressDoc.Country.
		/// </summary>
		private CountryModel _countryModel;
		/// <summary>
		/// Holds the displayed postal code and its mask; the Postal setter keeps it in step with
		/// AddressDoc.Postal.
		/// </summary>
		private PostalCodeModel _postalModel;
		/// <summary>
		/// True when the country keeps its region in AddressDoc.County instead of AddressDoc.State;
		/// set in Init and recomputed by SetCountry.
		/// </summary>
		private bool _useCountyInsteadOfState;

		/// <summary>
		/// Gets a value indicating whether this address postal field is visible.
		/// </summary>
		/// <value><c>true</c> if this postal field is visible; otherwise, <c>false</c>.</value>
		public bool IsPostalVisible { get; private set; } = true;

		/// <summary>
		/// Gets a value indicating whether this address state field is visible.
		/// </summary>
		/// <value><c>true</c> if this state field is visible; otherwise, <c>false</c>.</value>
		public bool IsStateVisible { get; private set; } = true;

		/// <summary>
		/// Field initializers run before any constructor body, so this is already set when Init
		/// calls SetCountryType.
		/// </summary>
		private readonly IPreferences _preferences = FactoryManager.PreferenceFactory.Create();

		public AddressModel(AddressDoc addressDoc)
		{
			Init(addressDoc);
		}

		public AddressModel()
			: this(new AddressDoc { Country = (Core.Sys.CountryType)CountryType.Default })
		{
		}

		public AddressModel(CountryType countryType)
			: this(new AddressDoc { Country = (Core.Sys.CountryType)countryType })
		{
		}

		public AddressModel(AddressModel model)
		{
			Copy(model);
		}

		public AddressModel(GeoAddress address, string longitude, string latitude)
		{
			FromGPS(address, longitude, latitude);
		}

		public AddressModel(AddressJSON addressJsonObject)
		{
			FromAddressJSON(addressJsonObject);
		}

		public AddressModel(string jsonString)
		{
			var addressJson = JsonConvert.DeserializeObject<AddressJSON>(jsonString);
			FromAddressJSON(addressJson);
		}

		/// <summary>
		/// Replaces the whole backing doc and recomputes all derived state from its country, so
		/// Copy and the JSON and GPS loaders rely on it to reset the model. It also sets
		/// IsAddressModifiable and ZipEnabled back to true.
		/// </summary>
		private void Init(AddressDoc addressDoc)
		{
			AddressDoc = addressDoc;

			// Must run before CountryModel is built so a Default country is already replaced by a
			// real one.
			SetCountryType();

			ZipEnabled = true;
			IsAddressModifiable = true;

			_countryModel = new CountryModel((CountryType)AddressDoc.Country);
			AddressDoc.Format = (Core.Data.AddressFormats)(RegionUtil.IsGlobal ? AddressFormats.Global : AddressFormats.USA);

			_useCountyInsteadOfState = Country.CountryUsesCountiesNotStates((CountryType)AddressDoc.Country);

			IsStateVisible = MobileFeatureFlags.StateFieldIsVisible(_countryModel.Country);

			_postalModel = new PostalCodeModel();
			_postalModel.SetUpPostalCodeMask(_countryModel.Country);

			IsPostalVisible = MobileFeatureFlags.PostalFieldIsVisible(_countryModel.Country);

			// A hidden postal field leaves the postal helper without the doc's postal value.
			if (IsPostalVisible)
			{
				_postalModel.Postal = AddressDoc.PostalUnformatted();
			}

			// A doc without a type defaults to the untranslated "Property" code.
			if(string.IsNullOrEmpty(AddressDoc.Type))
			{
				AddressDoc.Type = "Property";
			}
		}

		private void SetCountryType()
		{
			if ((CountryType)AddressDoc.Country == CountryType.Default)
			{
				// Picks the closest country from the stored country code and culture code.
				var countryType = RegionUtil.GetBestMatchCountryType(_preferences.CurrentCountryCode, _preferences.CultureCode);
				AddressDoc.Country = (Core.Sys.CountryType)countryType;
			}
		}

		public string Latitude
		{
			get { return AddressDoc.Latitude; }
			set { AddressDoc.Latitude = value; }
		}

		public string Longitude
		{
			get { return AddressDoc.Longitude; }
			set { AddressDoc.Longitude = value; }
		}

		public bool IsPrimary
		{
			get { return AddressDoc.Primary; }
			set { AddressDoc.Primary = value; }
		}

		public bool IsAddressModifiable { get; set; }

		public bool ZipEnabled { get; set; }

		[CanBeNull]
		public string AddressType
		{
			// Stored codes other than the four known ones read back as an empty string.
			get { return TranslateAddressType(AddressDoc.Type); }
			// The localized name is mapped back to its code before storing; see
			// UntranslateAddressType.
			set { AddressDoc.Type = UntranslateAddressType(value); }
		}

		/// <summary>
		/// Builds a new list on every access, in the same order as the codes handled by
		/// TranslateAddressType.
		/// </summary>
		public static List<string> AddressTypesTranslated => new List<string>
		{
			RS.ADDRESS_TYPE_PROPERTY,
			RS.ADDRESS_TYPE_HOME,
			RS.ADDRESS_TYPE_BUSINESS,
			RS.ADDRESS_TYPE_BILLING
		};

		[NotNull]
		public string PostalCodeMask => _postalModel.PostalCodeMask;

		[NotNull]
		public AddressDoc AddressDoc { get; private set; }

		public bool IsStreet2Visible => RegionUtil.IsGlobal;

		[NotNull]
		public bool IsStreet3Visible => MobileFeatureFlags.Street3IsVisible(CountryType);

		[NotNull]
		public CountryType CountryType
		{
			get { return _countryModel.Country; }
			// Private so that country changes go through SetCountry, which also resets the flags,
			// the region fields and the mask.
			private set
			{
				_countryModel.Country = value;
				AddressDoc.Country = (Core.Sys.CountryType)value;
			}
		}

		/// <summary>
		/// Uses the abbreviation when State knows one for the stored name, else the stored text;
		/// empty when the state field is hidden.
		/// </summary>
		private string AbbreviatedStateOrCounty => IsStateVisible ? State.GetStateAbbrevFromName(CountryType, StateCounty) ?? StateCounty : "";

		public string StateCounty
		{
			get
			{
				// A hidden state field reads as empty even if the doc holds a value.
				return IsStateVisible
					? (_useCountyInsteadOfState ? AddressDoc.County : AddressDoc.State)
					: "";
			}
			private set { SetStateCountyInternal(value); }
		}

		[NotNull]
		public string Postal
		{
			get { return _postalModel.Postal; }
			set
			{
				// Only non-empty input is formatted; null or empty is stored unchanged in both
				// places.
				if (!string.IsNullOrEmpty(value))
				{
					value = ZipCodeFormatting.FormatPostal(RegionUtil.IsGlobal ? AddressFormats.Global : AddressFormats.USA, value);
				}
				_postalModel.Postal = value;
				AddressDoc.Postal = value;
			}
		}

		[NotNull]
		public string UnformattedPostal => AddressDoc.PostalUnformatted();

		[NotNull]
		public string Street
		{
			get { return AddressDoc.Street; }
			set { AddressDoc.Street = value; }
		}

		[NotNull]
		public string Street2
		{
			get { return AddressDoc.Street2; }
			set { AddressDoc.Street2 = value; }
		}

		[NotNull]
		public string Street3
		{
			get { return AddressDoc.Street3; }
			set { AddressDoc.Street3 = value; }
		}

		[NotNull]
		public string City
		{
			get { return AddressDoc.City; }
			set { AddressDoc.City = value; }
		}


		/// <summary>
		/// Checks only the street lines, city and postal code; state and country are ignored.
		/// </summary>
		public bool AreAllFieldsEmpty => string.IsNullOrEmpty(StreetDisplay) && string.IsNullOrEmpty(City) && string.IsNullOrEmpty(Postal);

		/// <summary>
		/// Compares the untranslated code, so the user's language does not matter.
		/// </summary>
		public bool CanAddMeasurementRequest => AddressDoc.Type == "Property" && !RegionUtil.IsGlobal && _preferences.IsLoggedIn;

		private string StreetDisplay
		{
			get
			{
				// Joins only the non-empty extra lines, e.g. Street "1 Main", Street2 "Apt 4",
				// Street3 "" gives "1 Main\nApt 4".
				var line = Street;

				if (!string.IsNullOrEmpty(Street2))
				{
					line += "\n" + Street2;
				}

				if (!string.IsNullOrEmpty(Street3))
				{
					line += "\n" + Street3;
				}

				return line;
			}
		}

		public string SameAsType
		{
			get { return TranslateAddressType(AddressDoc.SameAsType); }
			set { AddressDoc.SameAsType = UntranslateAddressType(value); }
		}

		public string UntranslatedAddressType => AddressDoc.Type;

		public string UntranslatedSameAsType => AddressDoc.SameAsType;

		#region Methods

		/// <summary>
		/// Init runs first so the state and postal setters below see the right country flags.
		/// </summary>
		private void FromGPS(GeoAddress address, string longitude, string latitude)
		{
			var countryModel = new CountryModel(address.Country);

			var addressDoc = new AddressDoc
			{
				Country = (Core.Sys.CountryType)countryModel.Country
			};

			Init(addressDoc);

			Street = address.Street1;
			// The number is prefixed only when both parts exist, e.g. "12" and "High St" give "12
			// High St".
			if (!string.IsNullOrEmpty(address.StreetNumber) && !string.IsNullOrEmpty(Street))
			{
				Street = address.StreetNumber + " " + Street;
			}

			Street2 = address.Street2;
			Street3 = address.Street3;

			City = address.CityTown;
			// Goes through validation, so outside global builds a region not known for the country
			// is dropped.
			SetStateCounty(address.StateProvince);

			Postal = address.PostalCode;

			Longitude = longitude;
			Latitude = latitude;
		}

		private string TranslateAddressType(string addressType)
		{
			switch (addressType)
			{
				case "Property":
					return RS.ADDRESS_TYPE_PROPERTY;
				case "Home":
					return RS.ADDRESS_TYPE_HOME;
				case "Business":
					return RS.ADDRESS_TYPE_BUSINESS;
				case "Billing":
					return RS.ADDRESS_TYPE_BILLING;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Null becomes empty; a localized name maps to its code, and any other text is stored as
		/// given.
		/// </summary>
		private string UntranslateAddressType(string addressType)
		{
			if (addressType == null)
			{
				return string.Empty;
			}

			var dict = new Dictionary<string, string>
			{
				{ RS.ADDRESS_TYPE_PROPERTY, "Property" },
				{ RS.ADDRESS_TYPE_HOME, "Home" },
				{ RS.ADDRESS_TYPE_BUSINESS, "Business" },
				{ RS.ADDRESS_TYPE_BILLING, "Billing" }
			};

			string untranslatedAddressType;
			if (dict.TryGetValue(addressType, out untranslatedAddressType))
			{
				return untranslatedAddressType;
			}

			return addressType;
		}

		public List<string> GetCountries() => _countryModel.GetCountries();

		/// <summary>
		/// The country list depends on whether the build is global or USA.
		/// </summary>
		public List<string> GetAddressCountryOptions() => _countryModel.GetAddressCountryNames(RegionUtil.IsGlobal ? CountryProductType.Global : CountryProductType.USA);

		public string GetAddressTypeWithPrimaryDisplayString() => IsPrimary
			? AddressType + " (" + RS.PRIMARY + ")"
			: AddressType;

		[CanBeNull]
		public List<string> GetStateCountyNames()
		{
			// Global builds list full names and the others list abbreviations; null when the state
			// field is hidden or the country has no region info.
			var stateCountyNames = RegionUtil.IsGlobal
				? GetStateCountyFullNames()
				: GetStateCountyAbbreviatedNames();
			stateCountyNames?.Sort();
			return stateCountyNames;
		}

		[CanBeNull]
		public List<string> GetStateCountyAbbreviatedNames()
		{
			List<string> abbreviatedStateList = null;
			if (IsStateVisible)
			{
				abbreviatedStateList = _countryModel.CountryInfo?.GetAbbreviatedStates();
			}
			abbreviatedStateList?.Sort();
			return abbreviatedStateList;
		}

		[CanBeNull]
		public List<string> GetStateCountyFullNames()
		{
			List<string> stateList = null;
			if (IsStateVisible)
			{
				stateList = _countryModel.CountryInfo?.GetValues();
			}
			stateList?.Sort();
			return stateList;
		}

		public void SetCountry(CountryType countryType)
		{
			// Returns early for the same country so State and County are not cleared.
			if (CountryType == countryType)
			{
				return;
			}

			CountryType = countryType;
			_useCountyInsteadOfState = Country.CountryUsesCountiesNotStates(countryType);

			IsStateVisible = MobileFeatureFlags.StateFieldIsVisible(_countryModel.Country);

			IsPostalVisible = MobileFeatureFlags.PostalFieldIsVisible(_countryModel.Country);
			// Clear out the odl one.
			if (countryType != CountryType.Default)
			{
				AddressDoc.State = string.Empty;
				AddressDoc.County = string.Empty;
			}

			// The mask is rebuilt only when the postal field is shown; an existing postal value is
			// not reformatted.
			if (IsPostalVisible)
			{
				_postalModel.SetUpPostalCodeMask(countryType);
			}
		}

		public void SetStateCounty(string stateCounty)
		{
			// Hidden state fields and invalid names are ignored without error;
			// SetStateCountyInternal writes without these checks.
			if (IsStateVisible && IsStateCountyValid(stateCounty))
			{
				SetStateCountyInternal(stateCounty);
			}
		}

		/// <summary>
		/// _useCountyInsteadOfState is set in Init and recomputed by SetCountry.
		/// </summary>
		private void SetStateCountyInternal(string stateCounty)
		{
			// A name for which State knows an abbreviation is stored as that abbreviation,
			// otherwise the text is stored as given.
			var abbrev = State.GetStateAbbrevFromName(_countryModel.Country, stateCounty) ?? stateCounty;
			if (_useCountyInsteadOfState)
			{
				AddressDoc.County = abbrev;
			}
			else
			{
				AddressDoc.State = abbrev;
			}
		}

		/// <summary>
		/// Check if the state/county is valid for this model.
		/// </summary>
		/// <param name="state">County or State name.</param>
		public bool IsStateCountyValid(string state)
		{
			// Global builds accept any value, including empty.
			if (RegionUtil.IsGlobal)
				return true;

			if (string.IsNullOrEmpty(state))
			{
				return false;
			}

			return State.IsStateInCountry(_countryModel.Country, state);
		}

		/// <summary>
		/// Checks street, then region, then postal code, and returns on the first failure with its
		/// message in error. A model that is not modifiable always passes with an empty error.
		/// </summary>
		public bool IsValid(out string error)
		{
			error = string.Empty;

			if (!IsAddressModifiable)
			{
				return true;
			}

			if (string.IsNullOrEmpty(Street))
			{
				error = RS.ENTER_STREET;
				return false;
			}

			if (!IsStateCountyValid(StateCounty))
			{
				// Canada gets the province wording and every other country the state wording.
				error = CountryType == CountryType.Canada
					? RS.THE_PROVINCE_FIELD_CANNOT_BE_BLANK
					: RS.THE_STATE_FIELD_CANNOT_BE_BLANK;
				return false;
			}

			return _postalModel.IsPostalValid(_countryModel.Country, out error);
		}

		/// <summary>
		/// Clones the source doc into a new AddressDoc and runs Init on it, so derived state comes
		/// from the copied country and the two models do not share a doc instance.
		/// </summary>
		public void Copy(AddressModel model)
		{
			var addressDoc = new AddressDoc();
			addressDoc.CloneReferenceFrom(model.AddressDoc);
			Init(addressDoc);
		}

		/// <summary>
		/// Copies location fields into this model's existing doc, keeping its address type and
		/// primary flag. SetCountry runs first so the old region is cleared and the state-or-county
		/// choice matches before the region is written, and the region is written without
		/// validation.
		/// </summary>
		public void CopyAddressFields(AddressModel model)
		{
			SetCountry(model.CountryType);
			Street = model.Street;
			Street2 = model.Street2;
			Street3 = model.Street3;
			City = model.City;
			SetStateCountyInternal(model.StateCounty);
			Postal = model.Postal;
			// Keeps this address's SameAsType when the source has none.
			SameAsType = !string.IsNullOrEmpty(model.SameAsType) ? model.SameAsType : SameAsType;
			Latitude = model.Latitude;
			Longitude = model.Longitude;
		}

		/// <summary>
		/// AddressType and SameAsType are written in their localized form and StateCounty is empty
		/// when the state field is hidden.
		/// </summary>
		public AddressJSON CreateAddressJSON()
		{
			return new AddressJSON
			{
				CountryType = (int)CountryType,
				AddressType = AddressType,
				City = City,
				IsPrimary = IsPrimary,
				Latitude = Latitude,
				Longitude = Longitude,
				Postal = Postal,
				StateCounty = StateCounty,
				Street = Street,
				Street2 = Street2,
				Street3 = Street3,
				SameAsType = SameAsType
			};
		}

		/// <summary>
		/// Init runs first so the flags used by the postal and region setters match the JSON's
		/// country. The type setters turn the localized names back into codes, and a null
		/// AddressType replaces Init's "Property" default with an empty string.
		/// </summary>
		public void FromAddressJSON(AddressJSON addressJSON)
		{
			var countryType = (CountryType)addressJSON.CountryType;
			var addressDoc = new AddressDoc { Country = (Core.Sys.CountryType)countryType };

			Init(addressDoc);

			AddressType = addressJSON.AddressType;
			City = addressJSON.City;
			IsPrimary = addressJSON.IsPrimary;
			Latitude = addressJSON.Latitude;
			Longitude = addressJSON.Longitude;
			// The postal value is formatted again on the way in.
			Postal = addressJSON.Postal;
			SetStateCountyInternal(addressJSON.StateCounty);
			Street = addressJSON.Street;
			Street2 = addressJSON.Street2;
			Street3 = addressJSON.Street3;
			SameAsType = addressJSON.SameAsType;
		}

		/// <summary>
		/// Counterpart of the string constructor, which deserializes the same AddressJSON shape.
		/// </summary>
		public string ToJsonString()
		{
			return JsonConvert.SerializeObject(CreateAddressJSON());
		}
		#endregion

		#region Static Functions
		#nullable enable
		/// <summary>
		/// Reads region info straight from State without a model; the result is unsorted and is
		/// null when the country has no info.
		/// </summary>
		public static List<string>? GetStateCountyAbbreviatedNames(CountryType countryType)
		{
			return State.GetCountryInfo(countryType)?.GetAbbreviatedStates();
		}

		public static List<string>? GetStateCountyFullNames(CountryType countryType)
		{
			return State.GetCountryInfo(countryType)?.GetValues();
		}

		#endregion

		#region Overridden Functions

		/// <summary>
		/// Returns a single line address.
		/// </summary>
		public override string ToString()
		{
			return ToString(false);
		}

		/// <summary>
		/// Returns a single, multi-line address.
		/// </summary>
		/// <param name="compact">If <c>true</c> then the string will be separated with spaces (instead of a "\n"); 
		/// otherwise the string will be separated and formatted by "\n".</param>
		public string ToString(bool compact)
		{
			string newline = compact ? "    " : "\n";

			switch (CountryType)
			{
				case CountryType.Canada:
				case CountryType.USA:
					return string.Format(
						"{0}\n{1}, {2} {3}{4}{5}",
						StreetDisplay, City, StateCounty, Postal, newline, CountryModel.GetFullCountryName(CountryType));
				case CountryType.UK:
				case CountryType.Poland:
				case CountryType.Belgium:
				case CountryType.Germany:
				// These formats leave out the region and the country name, so compact has no
				// effect here.
				case CountryType.Ireland:
				{
					var postal = Postal;
					// A Belgian code not starting with 'B' gets a prefix, e.g. "1000" becomes
					// "BE-1000"; German codes not starting with 'D' get "DE-" the same way.
					if (CountryType == CountryType.Belgium && !string.IsNullOrEmpty(postal) && postal[0] != 'B')
					{
						postal = "BE-" + postal;
					}

					if (CountryType == CountryType.Germany && !string.IsNullOrEmpty(postal) && postal[0] != 'D')
					{
						postal = "DE-" + postal;
					}

					var format = "{0}\n{1} {2}";
					return string.Format(format, StreetDisplay, postal, City);
				}
				case CountryType.SouthAfrica:
					return string.Format(
						"{0}\n{1}-{2}\n{3}{4}{5}", StreetDisplay, City, AbbreviatedStateOrCounty, Postal,
						newline, CountryModel.GetFullCountryName(CountryType));
				case CountryType.NewZealand:
					return string.Format(
						"{0}\n{1} {2} {3}{4}{5}", StreetDisplay, City, AbbreviatedStateOrCounty, Postal, newline,
						CountryModel.GetFullCountryName(CountryType));
				case CountryType.Singapore:
					return string.Format("{0}\n{1} {2}{3}{4}", StreetDisplay, City, Postal, newline,
						CountryModel.GetFullCountryName(CountryType));
				case CountryType.Australia:
				case CountryType.India:
					return string.Format(
						"{0}\n{1}\n{2} {3}{4}{5}",
						StreetDisplay, City, AbbreviatedStateOrCounty, Postal, newline,
						CountryModel.GetFullCountryName(CountryType));

				default:
					return string.Empty;
			}
		}
		#endregion
	}
}
