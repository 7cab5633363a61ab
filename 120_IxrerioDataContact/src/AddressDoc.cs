/*
 * Wraps one ADDRESS element of an XML-backed document. Each address field is read and written as
 * an attribute through ReadString, Write and the other base readers, keyed by the static XMLTag
 * fields. Some getters change values on the way out: Format is forced for three countries, and
 * State rewrites two older abbreviations, so a value read back can differ from what is stored.
 * AllStreets, CityStatePostal and the static FormatCityStatePostal build display strings with help
 * from ZipCodeFormatting and AppendWithSeparator. Several predicates decide whether an address
 * counts as empty, complete or valid for a request, and each requires its own set of fields.
 */
#region Imports

using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.Data.Contact
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class AddressDoc : UserPreferenceXactDocContained, Jalterel.Core.Project.Contact.IAddressDoc
	{
		/// <summary>
		/// Both explicit interface members convert between this namespace's enums and the
		/// interface's enums by casting. A cast converts by underlying integer value, so the two
		/// enum types must keep matching values for every member.
		/// </summary>
		Jalterel.Core.Project.AddressFormats Jalterel.Core.Project.Contact.IAddressDoc.Format { get { return (Jalterel.Core.Project.AddressFormats)Format; } set { Format = (AddressFormats)value; } }
		Jalterel.Core.Project.CountryType Jalterel.Core.Project.Contact.IAddressDoc.Country { get { return (Jalterel.Core.Project.CountryType)Country; } set { Country = (CountryType)value; } }

		#region Definitions

		public const string	BillingType			= "Billing";
		public const string	BusinessType		= "Business";
		public const string	HomeType			= "Home";
		public const string	PropertyType		= "Property";

		/// <summary>
		/// No setter in this class checks these length limits.
		/// </summary>
		public const int	MaxTypeLength		= 12;
		public const int	MaxStreetLength		= 60;
		public const int	MaxCityLength		= 30;
		public const int	MaxStateLength		= 2;
		public const int	MaxPostalLength		= 10;

		/// <summary>
		/// These are the attribute names under which each property is stored. Street2 is stored
		/// under street2 through ATTR_FIRST_STREET, and Street3 under street3 through
		/// ATTR_THIRD_STREET.
		/// </summary>
		internal static readonly XMLTag TAG_NAME						= XMLTagStrings.GetTag("ADDRESS");

		internal static readonly XMLTag ATTR_TYPE						= XMLTagStrings.GetTag("type");
		internal static readonly XMLTag ATTR_SAME_AS_TYPE				= XMLTagStrings.GetTag("sameAstype");
		internal static readonly XMLTag ATTR_FORMAT						= XMLTagStrings.GetTag("format");
		internal static readonly XMLTag ATTR_THIRD_STREET				= XMLTagStrings.GetTag("street3");
		internal static readonly XMLTag ATTR_FIRST_STREET				= XMLTagStrings.GetTag("street2");
		internal static readonly XMLTag ATTR_STREET						= XMLTagStrings.GetTag("street");
		internal static readonly XMLTag ATTR_CITY						= XMLTagStrings.GetTag("city");
		internal static readonly XMLTag ATTR_COUNTY						= XMLTagStrings.GetTag("county");
		internal static readonly XMLTag ATTR_STATE						= XMLTagStrings.GetTag("state");
		internal static readonly XMLTag ATTR_POSTAL						= XMLTagStrings.GetTag("postal");
		internal static readonly XMLTag ATTR_COUNTRY					= XMLTagStrings.GetTag("country");
		internal static readonly XMLTag ATTR_LATITUDE					= XMLTagStrings.GetTag("lat");
		internal static readonly XMLTag ATTR_LONGITUDE					= XMLTagStrings.GetTag("lon");
		internal static readonly XMLTag ATTR_PRIMARY					= XMLTagStrings.GetTag("primary");
		internal static readonly XMLTag ATTR_COORDINATE_CHANGED			= XMLTagStrings.GetTag("coordinateChanged");
		internal static readonly XMLTag ATTR_MSR_REQUESTED_LAT			= XMLTagStrings.GetTag("msrRequestedLat");
		internal static readonly XMLTag ATTR_MSR_REQUESTED_LON			= XMLTagStrings.GetTag("msrRequestedLon");
		internal static readonly XMLTag ATTR_HAS_MSR_REQUESTED_COORDS	= XMLTagStrings.GetTag("hasMsrRequestedCoords");

		#endregion

		/// <summary>
		/// Per-instance list that pairs each stored type constant with a display resource. The
		/// constant is what gets stored, not the resource text.
		/// </summary>
		public DbUIList AddressTypeList = new DbUIList(new [] 
		{
			new DbUI(BillingType, RS.CONT_BILLING), 
			new DbUI(BusinessType, RS.CONT_BUSINESS), 
			new DbUI(HomeType, RS.CONT_HOME), 
			new DbUI(PropertyType, RS.CONT_PROPERTY),

		});

		/// <summary>
		/// The parameterless form makes a detached ADDRESS element. The peer form defers to the
		/// base copy constructor, and the parent form creates the element under an existing
		/// document.
		/// </summary>
		public AddressDoc() : base(TAG_NAME)
		{
		}

		public AddressDoc(AddressDoc peer) : base (peer)
		{
		}

		public AddressDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Type is this address's key inside AddressesDoc. GetKey upper-cases it, so two types that
		/// differ only in case map to the same key.
		/// </summary>
		public string Type
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }
		}

		[NotNull]
		public string SameAsType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_SAME_AS_TYPE); }
			set { Write(ATTR_SAME_AS_TYPE, value); }
		}

		public AddressFormats Format
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				// Addresses in Cuba, the UK and the Czech Republic always report CanadaFormat,
				// whatever is stored. The setter still writes the attribute, so after setting
				// another format for one of these countries, reading Format returns CanadaFormat.
				switch (Country)
				{
					case CountryType.CUBA:
					case CountryType.UK:
					case CountryType.CZECH_REPUBLIC:
						return AddressFormats.CanadaFormat;
					default:
						return (AddressFormats)ReadInt(ATTR_FORMAT);
				}
			}
			set { Write(ATTR_FORMAT, (int) value); }
		}

		public string Street
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_STREET); }
			set { Write(ATTR_STREET, value); }
		}

		public string Street2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_FIRST_STREET); }
			set { Write(ATTR_FIRST_STREET, value); }
		}

		public string Street3
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_THIRD_STREET); }
			set { Write(ATTR_THIRD_STREET, value); }
		}

		public string City
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_CITY); }
			set { Write(ATTR_CITY, value); }
		}

		public string County
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_COUNTY); }
			set { Write(ATTR_COUNTY, value); }
		}

		[MethodCertified(Review = MethodReview.ContainsLegacyCode)]
		[NotNull]
		public string State
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				// A stored NF or PQ is reported as NL or QC, and the stored attribute is left as
				// it was. Code that writes State back from this getter, such as Copy, stores the
				// newer code.
				if (ReadString(ATTR_STATE) == "NF")
				{
					return "NL";
				}

				if (ReadString(ATTR_STATE) == "PQ")
				{
					return "QC";
				}

				return ReadString(ATTR_STATE);
			}
			set
			{
				Write(ATTR_STATE, value);
			}
		}

        public virtual string Postal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
				return ReadString(ATTR_POSTAL);
			}

			set
			{
				// The unformatted value is captured before the write so the check below can tell a
				// real change from a change in formatting only.
				string postalUnformatted = PostalUnformatted;

				// Prevent dirtying this.. anything. Beware of use of PostalUnformatted vs. Postal.
				bool xmlChanged = XMLChanged;
				Write(ATTR_POSTAL, value);
				// The clean state is restored only when the document was clean before this write
				// and the value seen through ZipCodeFormatting.Unformatted has not changed. For
				// example, a rewrite that differs only in characters Unformatted drops leaves
				// XMLChanged false. Any other difference keeps it set.
				if (!xmlChanged && XMLChanged && postalUnformatted == PostalUnformatted)
				{
					XMLChanged = false;
				}
			}
		}

		public string StatePostal
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// Joins State and the postal code with ", ", leaving out the separator when either
				// part is empty. The postal part is checked on the stored Postal but shown
				// re-formatted for Format from its unformatted form, so the stored punctuation is
				// not shown as-is.
				string statePostal = "";
				bool itemFound = false;

				if (State.Length > 0)
				{
					statePostal += State;
					itemFound = true;
				}
				if (Postal.Length > 0)
				{
					if (itemFound)
					{
						statePostal += ", ";
					}
					statePostal += ZipCodeFormatting.FormatPostal(Format, PostalUnformatted);
				}

				return statePostal;
			}
		}

		public string CityStatePostal
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// Passes the county display name rather than the raw County, so the county slot
				// shows a looked-up name when one exists.
				return FormatCityStatePostal(City, State, Postal, GetCountyDisplayName(), Format, Country);
			}
		}

		public CountryType Country
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadCountry(ATTR_COUNTRY); }
			set { Write(ATTR_COUNTRY, value); }
		}

		public bool Primary
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_PRIMARY); }
			set
			{
				// Writes only on an actual change, so setting true on an address that is already
				// primary does not call MoveToFront again. Setting true here does not clear
				// Primary on sibling addresses.
				if (Primary != value)
				{
					Write(ATTR_PRIMARY, value);
					if (value)
					{
						MoveToFront();
					}
				}
			}
		}

		/// <summary>
		/// The getter strips the stored Postal through ZipCodeFormatting.Unformatted. The setter
		/// formats the given value with the current Format and stores it through Postal, so the
		/// Postal setter's dirty-flag handling applies.
		/// </summary>
		public string PostalUnformatted
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return ZipCodeFormatting.Unformatted(Postal);
			}
			set
			{
				Postal = ZipCodeFormatting.FormatPostal(Format, value);
			}
		}

		#region Geocoding

		/// <summary>
		/// Coordinates are kept as strings. IsAddressEmpty parses them to decide whether
		/// coordinates count as entered.
		/// </summary>
		public string Latitude
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_LATITUDE); }
			set { Write(ATTR_LATITUDE, value); }
		}

		public string Longitude
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_LONGITUDE); }
			set { Write(ATTR_LONGITUDE, value); }
		}

		public bool CoordinateChanged
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_COORDINATE_CHANGED); }
			set { Write(ATTR_COORDINATE_CHANGED, value); }
		}

		// Coordinates the property measurement report was requested for; a double pair, unlike
		// Latitude and Longitude.
		public double MsrRequestedLat
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_MSR_REQUESTED_LAT); }
			set { Write(ATTR_MSR_REQUESTED_LAT, value); }
		}

		public double MsrRequestedLon
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_MSR_REQUESTED_LON); }
			set { Write(ATTR_MSR_REQUESTED_LON, value); }
		}

		public bool HasMsrRequestedCoords
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_HAS_MSR_REQUESTED_COORDS); }
			set { Write(ATTR_HAS_MSR_REQUESTED_COORDS, value); }
		}
		#endregion

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Upper-cases Type. AddressesDoc.Get upper-cases its key too, so lookups match whatever
		/// the case of the stored type.
		/// </summary>
		public override string GetKey()
		{
			return Type.ToUpper();
		}

		/// <summary>
		/// Declares the type attribute as the key field, matching GetKey.
		/// </summary>
		public override List<XMLTag> GetKeyTags()
		{
			return new List<XMLTag>(new XMLTag[] { ATTR_TYPE });
		}

		public void Assign(AddressDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// This is not an ordering. The optional type check gives an ordinal sign on the
		/// upper-cased types; after that, every difference yields 1 and only a full match yields 0.
		/// Primary is compared only when comparePrimary is set. Coordinates, Format and SameAsType
		/// are never compared, so two addresses that differ only in coordinates compare as 0.
		/// </summary>
		public int Compare(AddressDoc peer, bool compareType, bool comparePrimary)
		{
			if (compareType)
			{
				int typeCompare = string.CompareOrdinal(Type.ToUpper(), peer.Type.ToUpper());
				if (typeCompare != 0)
				{
					return typeCompare;
				}
			}

			if (comparePrimary && Primary != peer.Primary)
			{
				return 1;
			}

			if (Street == peer.Street && Street2 == peer.Street2 && Street3 == peer.Street3 && City == peer.City &&
				State == peer.State && Postal == peer.Postal && Country == peer.Country && County == peer.County)
			{
				return 0;
			}

			return 1;
		}

        #region Formatting

		/// <summary>
		/// Returns only the type, not the address text. FullyFormatted gives the address itself.
		/// </summary>
		public override string ToString()
		{
            return Type;
		}

		/// <summary>
		/// Returns all addresses (Address, Address2, and Address3) seperated by
		/// the supplied delimiter. For example, AllStreets("\x000D\x000A") returns
		/// the addresses but with carriage returns between them.
		/// </summary>
		public string AllStreets(string delimiter)
		{
            return AllStreets(delimiter, delimiter);
		}

		/// <summary>
		/// delimiter1 separates Street from the next non-blank line, and delimiter2 is used only
		/// between Street2 and Street3. With ", " and " / ", the streets "1 Main", "" and "Unit 4"
		/// give "1 Main, Unit 4", and with all three set the result is "1 Main, Suite 2 / Unit 4".
		/// Street is always placed first without a blank check, while Street2 and Street3 are
		/// skipped when they hold only whitespace.
		/// </summary>
		public string AllStreets(string delimiter1, string delimiter2)
		{
			string street2 = Street2;
			string street3 = Street3;
			string allStreets = Street;
			string delimiter = delimiter1;

			if (street2.Trim().Length > 0)
			{
				allStreets = allStreets + delimiter + street2;
				delimiter = delimiter2;
			}

			if (street3.Trim().Length > 0)
			{
				allStreets = allStreets + delimiter + street3;
			}

			return allStreets;
        }

		public bool IsComplete()
		{
			// With an empty delimiter, AllStreets returns an empty string only when Street is
			// empty and Street2 and Street3 are blank. City, State and Postal are checked
			// untrimmed, so whitespace-only values count as present.
			if (string.IsNullOrEmpty(AllStreets("")) || string.IsNullOrEmpty(City) || string.IsNullOrEmpty(State) || string.IsNullOrEmpty(Postal))
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Format the address as all streets, City, State, Postal and country
		/// on a fully comma seperated line. (ie. in a single string).
		/// If there is no data available for a particular field, then none of the comma
		/// seperation is used. For instance, if there are no streets, but all other items
		/// are present, then the format ends up being city, state.
		/// </summary>
		public string FullyFormatted(bool includeCountry)
		{
			// Each non-empty part is added after ", ". For example, streets "1 Main" plus a
			// non-empty CityStatePostal give "1 Main, " followed by that text. With includeCountry
			// set, ", " and the name from Core.Data.Country.GetName follow. An UNKNOWN country is
			// never added.
			string allInOne = "";
			bool itemFound = false;

			string streets = AllStreets(", ");
			if (streets.Length > 0)
			{
				allInOne += streets;
				itemFound = true;
			}

			string cityStatePostal = CityStatePostal;
			if (cityStatePostal.Length > 0)
			{
				if (itemFound)
				{
					allInOne += ", ";
				}
				allInOne += cityStatePostal;
				itemFound = true;
			}

			if (includeCountry && Country != CountryType.UNKNOWN)
			{
				if (itemFound)
				{
					allInOne += ", ";
				}
				allInOne += Core.Data.Country.GetName(Country);
			}
			return allInOne;
		}

        /// <summary>
        /// Streets are always joined with ", ". The delimiter is added only when streets exist, and
        /// it is added even when CityStatePostal is empty, which then leaves a trailing delimiter.
        /// </summary>
        public string StreetCityStatePostal(string delimiter)
        {
			string allInOne = "";
			bool itemFound = false;

			string streets = AllStreets(", ");
			if (streets.Length > 0)
			{
				allInOne = streets;
				itemFound = true;
			}

			if (itemFound)
			{
				allInOne += delimiter;
			}

			allInOne += CityStatePostal;

			return allInOne;
        }

        /// <summary>
        /// Works like the single-delimiter form, except the caller chooses the text placed between
        /// street lines; AllStreets receives streetsDelimiter for both of its delimiters.
        /// </summary>
        public string StreetCityStatePostal(string streetsDelimiter, string cityDelimiter)
		{
			string allInOne = "";
			bool itemFound = false;

            string streets = AllStreets(streetsDelimiter);
			if (streets.Length > 0)
			{
				allInOne = streets;
				itemFound = true;
			}

			if (itemFound)
			{
				allInOne += cityDelimiter;
			}

			allInOne += CityStatePostal;

			return allInOne;
		}
		#endregion

		/// <summary>
		/// Builds a detached AddressDoc holding only the assigned fields. County, Primary and all
		/// coordinate and measurement fields are not carried over. Format and State are copied
		/// through their getters, so a forced CanadaFormat, or NL or QC in place of NF or PQ,
		/// becomes the stored value.
		/// </summary>
		public AddressDoc Copy()
		{
			AddressDoc addressDoc = new AddressDoc();
			addressDoc.Type = Type;
			addressDoc.SameAsType = SameAsType;
			addressDoc.Format = Format;
			addressDoc.Street = Street;
			addressDoc.Street2 = Street2;
			addressDoc.Street3 = Street3;
			addressDoc.City = City;
			addressDoc.State = State;
			addressDoc.Country = Country;
			addressDoc.Postal = Postal;
			return addressDoc;
		}

		public bool IsAddressEmpty()
		{
			bool isLatitudeOrLongitudeEntered = false;
			double number;

			// A coordinate counts as entered only when it parses and is non-zero, so unparsable
			// text or 0 leaves it not entered. Longitude is examined only if Latitude did not
			// already count as entered.
			if (SysConvert.StringToDouble(Latitude ?? string.Empty, out number))
			{
				isLatitudeOrLongitudeEntered = !number.Equals(0);
			}

			if (!isLatitudeOrLongitudeEntered)
			{
				if (SysConvert.StringToDouble(Longitude ?? string.Empty, out number))
				{
					isLatitudeOrLongitudeEntered = !number.Equals(0);
				}
			}

			// State is not part of this test, so an address holding only a state counts as empty.
			// The coordinate clause passes when both strings are blank or when neither parses to a
			// non-zero number; for example, Latitude "0" with Longitude "abc" still counts as
			// empty.
			return (Street.Trim().Length == 0 &&

					Street2.Trim().Length == 0 &&

					Street3.Trim().Length == 0 &&

					City.Trim().Length == 0 &&

					PostalUnformatted.Trim().Length == 0 &&

					(Latitude.Trim().Length == 0 && Longitude.Trim().Length == 0 || !isLatitudeOrLongitudeEntered) &&

					County.Trim().Length == 0);
		}

		/// <summary>
		/// This test is narrower than IsAddressEmpty. Street2, Street3, County and the coordinates
		/// are ignored, but State is checked.
		/// </summary>
		public bool IsSimpleAddressEmpty()
		{
			return ( Street.Trim().Length == 0 &&

					 City.Trim().Length == 0 &&

					 State.Trim().Length == 0 &&

					 PostalUnformatted.Trim().Length == 0 );
		}

		public bool IsValidForRoofingRequest()
		{
			// At least one street line must be non-blank after Trim, and City, State and Postal
			// must each be non-blank.
			if ((Street.Trim().Length == 0) && (Street2.Trim().Length == 0) && (Street3.Trim().Length == 0))
			{
				return false;
			}

			if (City.Trim().Length == 0 || State.Trim().Length == 0 || Postal.Trim().Length == 0)
			{
				return false;
			}

			return true;
		}

		public bool IsValidForXV()
		{
			// For any build other than Envision, Street and City must be non-empty. These checks
			// use untrimmed length, so whitespace passes them.
			if (BuildType.Product != BuildProductEnum.Envision)
			{
				if ((Street.Length == 0) || (City.Length == 0))
				{
					return false;
				}
			}

			string stateTrimmed = State;
			stateTrimmed = stateTrimmed.Trim();
			int stateTrimmedLen = stateTrimmed.Length;

			// The state must keep at least two characters after trimming. No upper limit is
			// checked.
			if ((stateTrimmed.Length == 0) || (stateTrimmedLen < 2))
			{
				return false;
			}

			string pCode = Postal;

            if (!IsPostalCodeValidForXV(pCode, Country))
            {
                return false;
            }

			return true;
		}

		/// <summary>
		/// Only lengths are checked, never which characters appear. For the USA with a dash, the
		/// part before it (spaces removed) needs at least 5 characters, and the part after it
		/// (dashes and spaces removed) must be empty or at least 4: "12345-" and "12345-6789" pass,
		/// "12345-67" and "1234-5678" fail. Without a dash, at least 5 characters must remain after
		/// removing spaces. Canada needs at least 6 after removing spaces. Every other country
		/// fails.
		/// </summary>
		public static bool IsPostalCodeValidForXV(string postalCode, CountryType countryType)
		{
			bool isValidPCode = true;

			if (countryType == CountryType.USA)
			{
				int indexOfDash = postalCode.IndexOf('-');
				if (indexOfDash > -1)
				{
					string temp = postalCode.Substring(0, indexOfDash);
					temp = temp.Replace(" ", "");
					if (temp.Length < 5)
					{
						isValidPCode = false;
					}

					if (isValidPCode)
					{
						temp = postalCode.Substring(indexOfDash);
						temp = temp.Replace("-", "");
						temp = temp.Replace(" ", "");

						if (temp.Length != 0 && temp.Length < 4)
						{
							isValidPCode = false;
						}
					}
				}
				else
				{
					postalCode = postalCode.Replace(" ", "");
					int pCodeLen = postalCode.Length;

					if (pCodeLen < 5)
					{
						isValidPCode = false;
					}
				}
			}
			else if (countryType == CountryType.CANADA)
			{
				postalCode = postalCode.Replace(" ", "");
				int pCodeLen = postalCode.Length;

				if (pCodeLen < 6)
				{
					isValidPCode = false;
				}
			}
			else
			{
				isValidPCode = false;
			}

            return isValidPCode;
		}

		/// <summary>
		/// Uses NorthAmerica format, an empty county and UNKNOWN country, so the postal-first order
		/// never applies.
		/// </summary>
		public static string FormatCityStatePostalNorthAmerica(string city, string state, string formattedPostal)
        {
            return FormatCityStatePostal(city, state, formattedPostal, "", AddressFormats.NorthAmerica, CountryType.UNKNOWN);
        }

        // New function for handling Czech Repulic postal codes vs. North American
        public static string FormatCityStatePostal(string city, string state, string formattedPostal, string county, AddressFormats format, CountryType countryType)
        {
            string cityStatePostal = "";
            string delimiter = ", ";

            // For the Czech Republic the order is postal, county, city, joined by single spaces,
            // with formattedPostal used exactly as given.
            if (PostCodeBeforeCity(countryType) == true)
            {
                delimiter = " ";

                cityStatePostal = formattedPostal;
                cityStatePostal = AppendWithSeparator(cityStatePostal, county, delimiter);
                cityStatePostal = AppendWithSeparator(cityStatePostal, city, delimiter);
            }
            else
            {
                // Otherwise the order is city, then state for NorthAmerica format or county for
                // any other format, after ", ". The postal code comes last after a single space,
                // re-formatted for format. For example, "Springfield" and "IL" with NorthAmerica
                // give "Springfield, IL" followed by a space and the formatted postal code.
                cityStatePostal = AppendWithSeparator(cityStatePostal, city, delimiter);
                cityStatePostal = AppendWithSeparator(cityStatePostal, (format == AddressFormats.NorthAmerica ? state : county), delimiter);
                cityStatePostal = AppendWithSeparator(cityStatePostal, ZipCodeFormatting.FormatPostal(format, ZipCodeFormatting.Unformatted(formattedPostal)), " ");
            }

            return cityStatePostal;
        }

		/// <summary>
		/// Adds the separator only when both parts are non-empty: ("", "x") gives "x", ("a", "")
		/// gives "a", and ("a", "x") gives "a", the separator, then "x". current is read for Length
		/// first, so it must not be null.
		/// </summary>
		internal static string AppendWithSeparator(string current, string addition, string seperator)
		{
			if (current.Length > 0)
			{
				return addition.Length > 0 ? current + seperator + addition : current;
			}

			return addition;
		}

		public static bool PostCodeBeforeCity(CountryType countryType)
		{
			return countryType == CountryType.CZECH_REPUBLIC;
		}

		/// <summary>
		/// Matches HomeType and PropertyType case-sensitively, so "HOME" returns false.
		/// </summary>
		public static bool isLockedAssignmentType([NotNull] string type)
		{
			return type.Equals(HomeType) || type.Equals(PropertyType);
		}

		public string GetCountyDisplayName()
		{
			// Looks County up as an abbreviation within Country. When the lookup returns null, the
			// raw County text is used instead.
			return Core.Data.State.GetStateNameFromAbbrev(Country, County) ?? County;
		}

		public bool IsUnformattedPostalCodeDifferent(string unformattedPostal)
		{
			// The candidate is formatted with the current Format and then stripped again, so it is
			// compared in the same form as the stored Postal. The result is false when the two
			// differ only in what that round trip removes.
			return ZipCodeFormatting.Unformatted(ZipCodeFormatting.FormatPostal(Format, unformattedPostal)) != ZipCodeFormatting.Unformatted(Postal);
		}
	}
}
