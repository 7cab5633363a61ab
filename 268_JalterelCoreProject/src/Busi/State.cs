/*
 * Builds per-country tables of state and province codes, caches them under locks, and answers
 * lookups between codes and display names. It also keeps a sorted sum of extended price data per
 * sublimit id, and maps a subroom enum to and from database strings. Each Create*List method fills
 * a CountryInfo once; GetCountryInfo caches the result in _countries. GetCountries then groups
 * those cached CountryInfo objects per product type in _countryProducts. GetCountries holds
 * _syncGetCountries while it calls GetCountryInfo, which takes _syncRoot, so the two locks are
 * always taken in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi.Data;
using Jalterel.Core.ResourceStrings.Locations;
using S = System;

namespace Jalterel.Core.Project.Busi
{
  /// <summary>
  /// All members are static, so every caller shares the same two caches and the CountryInfo
  /// instances inside them.
  /// </summary>
  public class State
  {
    #region State data

    /// <summary>
    /// Holds each country's state list, keyed by CountryType, once GetCountryInfo has built it. It
    /// is read and written only under _syncRoot.
    /// </summary>
    private static readonly Countries _countries = new Countries();

    /// <summary>
    /// Cache dictionary of state list for each product
    /// </summary>
    private static readonly CountryProductList _countryProducts = new CountryProductList();

    /// <summary>
    /// Used for ensuring thread-safe creation of country information
    /// </summary>
    private static readonly object _syncRoot = new object();

    /// <summary>
    /// Used for ensuring thread-safe creation of country products information
    /// </summary>
    private static readonly object _syncGetCountries = new object();

    #endregion

    #region State list functions

    /// <summary>
    /// Each call pairs a two-letter code with an uppercase key that StateInfo.DisplayName resolves.
    /// Two of the codes are DC and PR, so a test for a valid state code counts them too.
    /// </summary>
    private static CountryInfo CreateUSAList()
    {
      CountryInfo list = new CountryInfo(CountryType.USA);
      list.Add("AK", "ALASKA");
      list.Add("AL", "ALABAMA");
      list.Add("AR", "ARKANSAS");
      list.Add("AZ", "ARIZONA");
      list.Add("CA", "CALIFORNIA");
      list.Add("CO", "COLORADO");
      list.Add("CT", "CONNECTICUT");
      list.Add("DC", "DISTRICT_OF_COLUMBIA");
      list.Add("DE", "DELAWARE");
      list.Add("FL", "FLORIDA");
      list.Add("GA", "GEORGIA");
      list.Add("HI", "HAWAII");
      list.Add("IA", "IOWA");
      list.Add("ID", "IDAHO");
      list.Add("IL", "ILLINOIS");
      list.Add("IN", "INDIANA");
      list.Add("KS", "KANSAS");
      list.Add("KY", "KENTUCKY");
      list.Add("LA", "LOUISIANA");
      list.Add("MA", "MASSACHUSETTS");
      list.Add("MD", "MARYLAND");
      list.Add("ME", "MAINE");
      list.Add("MI", "MICHIGAN");
      list.Add("MN", "MINNESOTA");
      list.Add("MO", "MISSOURI");
      list.Add("MS", "MISSISSIPPI");
      list.Add("MT", "MONTANA");
      list.Add("NC", "NORTH_CAROLINA");
      list.Add("ND", "NORTH_DAKOTA");
      list.Add("NE", "NEBRASKA");
      list.Add("NH", "NEW_HAMPSHIRE");
      list.Add("NJ", "NEW_JERSEY");
      list.Add("NM", "NEW_MEXICO");
      list.Add("NV", "NEVADA");
      list.Add("NY", "NEW_YORK");
      list.Add("OH", "OHIO");
      list.Add("OK", "OKLAHOMA");
      list.Add("OR", "OREGON");
      list.Add("PA", "PENNSYLVANIA");
      list.Add("PR", "PUERTO_RICO");
      list.Add("RI", "RHODE_ISLAND");
      list.Add("SC", "SOUTH_CAROLINA");
      list.Add("SD", "SOUTH_DAKOTA");
      list.Add("TN", "TENNESSEE");
      list.Add("TX", "TEXAS");
      list.Add("UT", "UTAH");
      list.Add("VA", "VIRGINIA");
      list.Add("VI", "VIRGIN_ISLANDS");
      list.Add("VT", "VERMONT");
      list.Add("WA", "WASHINGTON");
      list.Add("WI", "WISCONSIN");
      list.Add("WV", "WEST_VIRGINIA");
      list.Add("WY", "WYOMING");

      return list;
    }

    /// <summary>
    /// Builds the Canadian province and territory list. The codes are separate from the US list, so
    /// "NT" here does not clash with "NT" in the Australian list.
    /// </summary>
    private static CountryInfo CreateCanadaList()
    {
      CountryInfo list = new CountryInfo(CountryType.Canada);
      list.Add("AB", "ALBERTA");
      list.Add("BC", "BRITISH_COLUMBIA");
      list.Add("MB", "MANITOBA");
      list.Add("NB", "NEW_BRUNSWICK");
      list.Add("NL", "NEWFOUNDLAND_AND_LABRADOR");
      list.Add("NS", "NOVA_SCOTIA");
      list.Add("NT", "NORTHWEST_TERRITORIES");
      list.Add("NU", "NUNAVUT");
      list.Add("ON", "ONTARIO");
      list.Add("PE", "PRINCE_EDWARD_ISLAND");
      list.Add("QC", "PROVINCE_OF_QUEBEC");
      list.Add("SK", "SASKATCHEWAN");
      list.Add("YT", "YUKON_TERRITORY");

      return list;
    }

    /// <summary>
    /// The codes are grouped by nation. GetUKCountryShortAbbrev repeats these same codes in the
    /// same groups, so a county added or moved here must also be changed there, or it maps to an
    /// empty string.
    /// </summary>
    private static CountryInfo CreateUKList()
    {
      CountryInfo list = new CountryInfo(CountryType.UnitedKingdom);

      //England
      list.Add("BDF", "BEDFORDSHIRE");
      list.Add("BRK", "BERKSHIRE");
      list.Add("BST", "BRISTOL");
      list.Add("BKM", "BUCKINGHAMSHIRE");
      list.Add("CAM", "CAMBRIDGESHIRE");
      list.Add("CHS", "CHESHIRE");
      list.Add("CLV", "CLEVELAND");
      list.Add("LND", "LONDON");
      list.Add("CON", "CORNWALL");
      list.Add("CMA", "CUMBRIA");
      list.Add("DBY", "DERBYSHIRE");
      list.Add("DEV", "DEVON");
      list.Add("DOR", "DORSET");
      list.Add("DUR", "DURHAM");
      list.Add("ERY", "EAST_RIDING_OF_YORKSHIRE");
      list.Add("SXE", "EAST_SUSSEX");
      list.Add("ESS", "ESSEX");
      list.Add("GLS", "GLOUCESTERSHIRE");
      list.Add("GTM", "GREATER_MANCHESTER");
      list.Add("HAM", "HAMPSHIRE");
      list.Add("HEF", "HEREFORDSHIRE");
      list.Add("HRT", "HERTFORDSHIRE");
      list.Add("IOW", "ISLE_OF_WIGHT");
      list.Add("KEN", "KENT");
      list.Add("LAN", "LANCASHIRE");
      list.Add("LEI", "LEICESTERSHIRE");
      list.Add("LIN", "LINCOLNSHIRE");
      list.Add("MDX", "MIDDLESEX");
      list.Add("MSY", "MERSEYSIDE");
      list.Add("NFK", "NORFOLK");
      list.Add("NTH", "NORTHAMPTONSHIRE");
      list.Add("NBL", "NORTHUMBERLAND");
      list.Add("NYK", "NORTH_YORKSHIRE");
      list.Add("NTT", "NOTTINGHAMSHIRE");
      list.Add("OXF", "OXFORDSHIRE");
      list.Add("RUT", "RUTLAND");
      list.Add("SAL", "SHROPSHIRE");
      list.Add("SOM", "SOMERSET");
      list.Add("SYK", "SOUTH_YORKSHIRE");
      list.Add("STS", "STAFFORDSHIRE");
      list.Add("SFK", "SUFFOLK");
      list.Add("SRY", "SURREY");
      list.Add("TEE", "TEESSIDE");
      list.Add("TWR", "TYNE_AND_WEAR");
      list.Add("WAR", "WARWICKSHIRE");
      list.Add("WMD", "WEST_MIDLANDS");
      list.Add("SXW", "WEST_SUSSEX");
      list.Add("WYK", "WEST_YORKSHIRE");
      list.Add("WIL", "WILTSHIRE");
      list.Add("WOR", "WORCESTERSHIRE");

      //Northern Ireland
      list.Add("ANT", "ANTRIM");
      list.Add("ARM", "ARMAGH");
      list.Add("DOW", "DOWN");
      list.Add("FER", "FERMANAGH");
      list.Add("LDY", "LONDONDERRY");
      list.Add("TYR", "TYRONE");
      list.Add("BLF", "BELFAST");

      //Scotland
      list.Add("ABD", "ABERDEENSHIRE");
      list.Add("ANS", "ANGUS");
      list.Add("AAB", "ARGYLL_AND_BUTE");
      list.Add("AAA", "AYRSHIRE_AND_ARRAN");
      list.Add("BAN", "BANFFSHIRE");
      list.Add("BEW", "BERWICKSHIRE");
      list.Add("CAI", "CAITHNESS");
      list.Add("CLK", "CLACKMANNAN");
      list.Add("DUM", "DUMFRIES");
      list.Add("DNB", "DUNBARTONSHIRE");
      list.Add("ELN", "EAST_LOTHIAN");
      list.Add("FIF", "FIFE");
      list.Add("INV", "INVERNESS");
      list.Add("KCD", "KINCARDINESHIRE");
      list.Add("KRS", "KINROSS_SHIRE");
      list.Add("KKD", "KIRKCUDBRIGHTSHIRE");
      list.Add("LKS", "LANARKSHIRE");
      list.Add("MLN", "MIDLOTHIAN");
      list.Add("MRY", "MORAY");
      list.Add("NAI", "NAIRN");
      list.Add("OKI", "ORKNEY");
      list.Add("PAK", "PERTH_AND_KINROSS");
      list.Add("RFW", "RENFREWSHIRE");
      list.Add("ROC", "ROSS_AND_CROMARTY");
      list.Add("REL", "ROXBURGH_ETTRICK_AND_LAUDERDALE");
      list.Add("SHI", "SHETLAND");
      list.Add("SAF", "STIRLING_AND_FALKIRK");
      list.Add("SUT", "SUTHERLAND");
      list.Add("SOK", "THE_STEWARTRY_OF_KIRKCUDBRIGHT");
      list.Add("WLN", "WEST_LOTHIAN");
      list.Add("WIS", "WESTERN_ISLES");
      list.Add("WIG", "WIGTOWN");
      list.Add("COA", "ABERDEEN");
      list.Add("COG", "GLASGOW");
      list.Add("COD", "DUNDEE");
      list.Add("COE", "EDINBURGH");

      //Wales Councils
      list.Add("CWD", "CLWYD");
      list.Add("DFD", "DYFED");
      list.Add("MGM", "MID_GLAMORGAN");
      list.Add("SGM", "SOUTH_GLAMORGAN");
      list.Add("WGM", "WEST_GLAMORGAN");
      list.Add("GWE", "GWENT");
      list.Add("GWY", "GWYNEDD");
      list.Add("POW", "POWYS");

      return list;
    }

    /// <summary>
    /// Builds the Irish county list with three-letter codes. Each code is unique within this list
    /// only, so codes shared with other countries do not clash.
    /// </summary>
    private static CountryInfo CreateIrelandList()
    {
      CountryInfo list = new CountryInfo(CountryType.Ireland);

      list.Add("CAR", "CARLOW");
      list.Add("CAV", "CAVAN");
      list.Add("CLA", "CLARE");
      list.Add("COR", "CORK");
      list.Add("DON", "DONEGAL");
      list.Add("DUB", "DUBLIN");
      list.Add("GAL", "GALWAY");
      list.Add("KER", "KERRY");
      list.Add("KID", "KILDARE");
      list.Add("KIK", "KILKENNY");
      list.Add("LEX", "LAOIS");
      list.Add("LET", "LEITRIM");
      list.Add("LIM", "LIMERICK");
      list.Add("LOG", "LONGFORD");
      list.Add("LOU", "LOUTH");
      list.Add("MAY", "MAYO");
      list.Add("MEA", "MEATH");
      list.Add("MOG", "MONAGHAN");
      list.Add("OFF", "OFFALY");
      list.Add("ROS", "ROSCOMMON");
      list.Add("SLI", "SLIGO");
      list.Add("TIP", "TIPPERARY");
      list.Add("WAT", "WATERFORD");
      list.Add("WEM", "WESTMEATH");
      list.Add("WEX", "WEXFORD");
      list.Add("WIC", "WICKLOW");

      return list;
    }

    /// <summary>
    /// Holds a single entry whose code is the country code itself, so the only valid "state" for
    /// this country is "NL".
    /// </summary>
    private static CountryInfo CreateNetherlandsList()
    {
      CountryInfo list = new CountryInfo(CountryType.Netherlands);

      list.Add("NL", "NETHERLANDS");

      return list;
    }

    /// <summary>
    /// Like the Netherlands and Belgium lists, this has one entry keyed by the country code, "FR".
    /// </summary>
    private static CountryInfo CreateFranceList()
    {
      CountryInfo list = new CountryInfo(CountryType.France);

      list.Add("FR", "FRANCE");

      return list;
    }

    /// <summary>
    /// Holds one entry, "BE", so any other state code is rejected for this country.
    /// </summary>
    private static CountryInfo CreateBelgiumList()
    {
      CountryInfo list = new CountryInfo(CountryType.Belgium);

      list.Add("BE", "BELGIUM");

      return list;
    }

    /// <summary>
    /// Several codes here ("NT", "SA", "WA") also appear in other countries' lists. Lookups are
    /// always scoped by CountryType, so they do not conflict.
    /// </summary>
    private static CountryInfo CreateAustraliaList()
    {
      CountryInfo list = new CountryInfo(CountryType.Australia);

      list.Add("ACT", "AUSTRALIAN_CAPITAL_TERRITORY");
      list.Add("NSW", "AUS_NEW_SOUTH_WALES");
      list.Add("NT", "AUS_NORTHERN_TERRITORY");
      list.Add("QLD", "AUS_QUEENSLAND");
      list.Add("SA", "AUS_SOUTH_AUSTRALIA");
      list.Add("TAS", "AUS_TASMANIA");
      list.Add("VIC", "AUS_VICTORIA");
      list.Add("WA", "AUS_WESTERN_AUSTRALIA");

      return list;
    }

    /// <summary>
    /// Holds the Brazilian state codes; "AL", "MT", "MS", "PA", "PR" and "SC" also exist in the US
    /// list with other meanings.
    /// </summary>
    private static CountryInfo CreateBrazilList()
    {
      CountryInfo list = new CountryInfo(CountryType.Brazil);

      list.Add("AC", "BRAZIL_ACRE");
      list.Add("AL", "BRAZIL_ALAGOAS");
      list.Add("AP", "BRAZIL_AMAPA");
      list.Add("AM", "BRAZIL_AMAZONAS");
      list.Add("BA", "BRAZIL_BAHIA");
      list.Add("CE", "BRAZIL_CEARA");
      list.Add("DF", "BRAZIL_DISTRITO_FEDERAL");
      list.Add("ES", "BRAZIL_ESPIRITO_SANTO");
      list.Add("GO", "BRAZIL_GOIAS");
      list.Add("MA", "BRAZIL_MARANHAO");
      list.Add("MT", "BRAZIL_MATO_GROSSO");
      list.Add("MS", "BRAZIL_MATO_GROSSO_DO_SUL");
      list.Add("MG", "BRAZIL_MINAS_GERAIS");
      list.Add("PA", "BRAZIL_PARA");
      list.Add("PB", "BRAZIL_PARAIBA");
      list.Add("PR", "BRAZIL_PARANA");
      list.Add("PE", "BRAZIL_PERNAMBUCO");
      list.Add("PI", "BRAZIL_PIAUI");
      list.Add("RJ", "BRAZIL_RIO_DE_JANEIRO");
      list.Add("RN", "BRAZIL_RIO_GRANDE_DO_NORTE");
      list.Add("RS", "BRAZIL_RIO_GRANDE_DO_SUL");
      list.Add("RO", "BRAZIL_RONDONIA");
      list.Add("RR", "BRAZIL_RORAIMA");
      list.Add("SC", "BRAZIL_SANTA_CATARINA");
      list.Add("SP", "BRAZIL_SAO_PAULO");
      list.Add("SE", "BRAZIL_SERGIPE");
      list.Add("TO", "BRAZIL_TOCANTINS");

      return list;
    }

    /// <summary>
    /// Gets the list of countries and states contained in the supported countries.
    /// </summary>
    /// <param name="country">The country to check.</param>
    /// <returns>A list of states/provinces for the given country.</returns>
    public static CountryInfo GetCountryInfo(CountryType country)
    {
      // The lock makes check, build and store one step, so two threads asking for the same country
      // get the same CountryInfo instance, and a list is built only once.
      lock (_syncRoot)
      {
        CountryInfo countryStates;
        // On a cache miss TryGetValue sets countryStates to null. A CountryType with no case in
        // the switch below keeps that null, which is then passed to _countries.Add and returned.
        // This is why callers test the result for null.
        if (!_countries.TryGetValue(country, out countryStates))
        {
          switch (country)
          {
            case CountryType.USA:
              countryStates = CreateUSAList();
              break;

            case CountryType.Canada:
              countryStates = CreateCanadaList();
              break;

            case CountryType.Australia:
              countryStates = CreateAustraliaList();
              break;

            case CountryType.Belgium:
              countryStates = CreateBelgiumList();
              break;

            case CountryType.Brazil:
              countryStates = CreateBrazilList();
              break;

            case CountryType.France:
              countryStates = CreateFranceList();
              break;

            // Germany, New Zealand and Spain get an empty CountryInfo. IsStateInCountry is then
            // false for any code, and both name lookups return null.
            case CountryType.Germany:
              countryStates = new CountryInfo(CountryType.Germany);
              break;

            case CountryType.Ireland:
              countryStates = CreateIrelandList();
              break;

            case CountryType.Netherlands:
              countryStates = CreateNetherlandsList();
              break;

            case CountryType.NewZealand:
              countryStates = new CountryInfo(CountryType.NewZealand);
              break;

            case CountryType.Spain:
              countryStates = new CountryInfo(CountryType.Spain);
              break;

            case CountryType.UnitedKingdom:
              countryStates = CreateUKList();
              break;
          }
          // Storing the result, even an empty list, means later calls for this country skip the
          // switch and return the cached object.
          _countries.Add(country, countryStates);
        }

        return countryStates;
      }
    }

    /// <summary>
    /// Reuses the cached instances from GetCountryInfo, so this product's list shares the same
    /// CountryInfo objects as _countries rather than owning copies.
    /// </summary>
    private static Countries CreateUSACANList()
    {
      Countries list = new Countries();
      CountryInfo country = GetCountryInfo(CountryType.USA);
      list.Add(CountryType.USA, country);

      country = GetCountryInfo(CountryType.Canada);
      list.Add(CountryType.Canada, country);

      return list;
    }

    /// <summary>
    /// Gathers ten countries from the shared cache in a fixed order. Each GetCountryInfo call takes
    /// _syncRoot while the caller already holds _syncGetCountries.
    /// </summary>
    private static Countries CreateInternationalList()
    {
      Countries list = new Countries();
      CountryInfo country = GetCountryInfo(CountryType.UnitedKingdom);
      list.Add(CountryType.UnitedKingdom, country);

      country = GetCountryInfo(CountryType.Ireland);
      list.Add(CountryType.Ireland, country);

      country = GetCountryInfo(CountryType.Netherlands);
      list.Add(CountryType.Netherlands, country);

      country = GetCountryInfo(CountryType.France);
      list.Add(CountryType.France, country);

      country = GetCountryInfo(CountryType.Belgium);
      list.Add(CountryType.Belgium, country);

      country = GetCountryInfo(CountryType.Australia);
      list.Add(CountryType.Australia, country);

      country = GetCountryInfo(CountryType.Germany);
      list.Add(CountryType.Germany, country);

      country = GetCountryInfo(CountryType.NewZealand);
      list.Add(CountryType.NewZealand, country);

      country = GetCountryInfo(CountryType.Spain);
      list.Add(CountryType.Spain, country);

      country = GetCountryInfo(CountryType.Brazil);
      list.Add(CountryType.Brazil, country);

      return list;
    }

    /// <summary>
    /// Returns the cached set of countries for a product type. It builds the set on first use under
    /// its own lock, separate from _syncRoot.
    /// </summary>
    public static Countries GetCountries(Pricelist.Busi.CountryProductType countryProduct)
    {
      lock (_syncGetCountries)
      {
        Countries countries;
        // A product type without a case below leaves countries null from TryGetValue; that null is
        // passed to _countryProducts.Add and returned.
        if (!_countryProducts.TryGetValue(countryProduct, out countries))
        {
          switch (countryProduct)
          {
            case Pricelist.Busi.CountryProductType.USACANS:
              countries = CreateUSACANList();
              break;

            case Pricelist.Busi.CountryProductType.International:
              countries = CreateInternationalList();
              break;
          }
          // Stores the set for this product type, so repeated calls for a product return the same
          // Countries object.
          _countryProducts.Add(countryProduct, countries);
        }

        return countries;
      }
    }

    /// <summary>
    /// Gets country state name from abbreviation
    /// </summary>
    /// <param name="country">The country to check</param>
    /// <param name="abbreviation">Abbreviation of state</param>
    /// <returns>Returns the name of the state from abbreviation</returns>
    public static string GetStateNameFromAbbrev(CountryType country, string abbreviation)
    {
      // Example: (USA, "TX") finds the entry added with key "TEXAS" and returns its DisplayName.
      // An unbuilt country or a missing code gives null.
      StateInfo state;
      CountryInfo states = GetCountryInfo(country);
      if (states != null)
        if (states.TryGetValue(abbreviation, out state))
          return state.DisplayName;

      return null;
    }

    

    /// <summary>
    /// Returns the short name(abbrev) for a UK County or Region of England etc.
    /// </summary>
    /// <param name="stateAbbreviation"></param>
    /// <returns></returns>
    public static string GetUKCountryShortAbbrev(string stateAbbreviation)
    {

      // Null is checked first because a switch on a null string matches no case. The null then
      // falls through to the same empty-string result as an unknown code.
      if (stateAbbreviation != null)
      {
        // String switch cases compare exactly, so "ldy" does not match "LDY" and gets
        // string.Empty. For example, "LDY" returns "NI" and "POW" returns "WA".
        switch (stateAbbreviation)
        {
          //England
          case "BDF":
          case "BRK":
          case "BST":
          case "BKM":
          case "CAM":
          case "CHS":
          case "CLV":
          case "LND":
          case "CON":
          case "CMA":
          case "DBY":
          case "DEV":
          case "DOR":
          case "DUR":
          case "ERY":
          case "SXE":
          case "ESS":
          case "GLS":
          case "GTM":
          case "HAM":
          case "HEF":
          case "HRT":
          case "IOW":
          case "KEN":
          case "LAN":
          case "LEI":
          case "LIN":
          case "MDX":
          case "MSY":
          case "NFK":
          case "NTH":
          case "NBL":
          case "NYK":
          case "NTT":
          case "OXF":
          case "RUT":
          case "SAL":
          case "SOM":
          case "SYK":
          case "STS":
          case "SFK":
          case "SRY":
          case "TEE":
          case "TWR":
          case "WAR":
          case "WMD":
          case "SXW":
          case "WYK":
          case "WIL":
          case "WOR":
            return "EN";


          //Northern Ireland
          case "ANT":
          case "ARM":
          case "DOW":
          case "FER":
          case "LDY":
          case "TYR":
          case "BLF":
            return "NI";

          //Scotland
          case "ABD":
          case "ANS":
          case "AAB":
          case "AAA":
          case "BAN":
          case "BEW":
          case "CAI":
          case "CLK":
          case "DUM":
          case "DNB":
          case "ELN":
          case "FIF":
          case "INV":
          case "KCD":
          case "KRS":
          case "KKD":
          case "LKS":
          case "MLN":
          case "MRY":
          case "NAI":
          case "OKI":
          case "PAK":
          case "RFW":
          case "ROC":
          case "REL":
          case "SHI":
          case "SAF":
          case "SUT":
          case "SOK":
          case "WLN":
          case "WIS":
          case "WIG":
          case "COA":
          case "COG":
          case "COD":
          case "COE":
            return "SC";


          //Wales Councils
          case "CWD":
          case "DFD":
          case "MGM":
          case "SGM":
          case "WGM":
          case "GWE":
          case "GWY":
          case "POW":
            return "WA";
        }
      }

      // Unknown and null input both give string.Empty rather than null, unlike the other lookups
      // in this class, so callers should test for an empty string.
      return string.Empty;
    }

    /// <summary>
    /// Searches from a name back to a code, the reverse of GetStateNameFromAbbrev, by scanning
    /// every entry. Its cost grows with the size of the country's list.
    /// </summary>
    public static string GetStateAbbrevFromName(CountryType countryType, string name)
    {
      CountryInfo country = GetCountryInfo(countryType);
      if (country != null)
      {
        foreach (StateInfo state in country.Values)
        {
          // The comparison uses DisplayName, so the match depends on the text DisplayName yields
          // at call time; case is ignored under the current culture. The first entry that matches
          // wins, and null is returned if none matches.
          if (S.String.Compare(state.DisplayName, name, S.StringComparison.CurrentCultureIgnoreCase) == 0)
            return state.Abbreviation;
        }
      }
      return null;
    }

    /// <summary>
    /// Is the given abbreviation a valid state or province for the given country?
    /// </summary>
    /// <param name="country">The country code to check.</param>
    /// <param name="abbreviation">State or province abbreviation to validate.</param>
    /// <returns>Whether the given state or province abbreviation is valid</returns>
    public static bool IsStateInCountry(CountryType country, string abbreviation)
    {
      // The discard drops the StateInfo; only the result of the lookup matters here. A null
      // CountryInfo short-circuits to false before TryGetValue runs.
      CountryInfo states = GetCountryInfo(country);
      return states != null && states.TryGetValue(abbreviation, out _);
    }

    /// <summary>
    /// Get a list of the canadian project state codes used for one insurer
    /// </summary>
    /// <returns>List of state codes</returns>
    public static System.Collections.Generic.List<string> GetSolveLioCanadianProjectStateCodes()
    {
      // A new list is built on each call, so a caller can change its copy without affecting other
      // callers.
      return new System.Collections.Generic.List<string>() 
           { 
             "60",
             "61",
             "64"
           };
    }

    #endregion
  }

  /// <summary>
  /// Class to support state information, both for the state itself and for a list of all the states, etc.
  /// </summary>
  public class StateInfo
  {
    #region Member data

    /// <summary>
    /// Both fields are set only in the constructor and never change afterwards.
    /// </summary>
    private readonly string _abbreviation;
    private readonly string _rcString;

    #endregion

    #region Constructors

    /// <summary>
    /// Stores the arguments as given, with no checks. The second argument is the key that
    /// DisplayName later resolves.
    /// </summary>
    public StateInfo(string abbreviation, string rcString)
    {
      _abbreviation = abbreviation;
      _rcString = rcString;
    }

    #endregion

    #region Properties

    /// <summary>
    /// State Abbreviation - Immutable
    /// </summary>
    public string Abbreviation
    {
      get { return _abbreviation; }
    }

    /// <summary>
    /// Full state name - Immutable
    /// </summary>
    public string DisplayName
    {
      get
      {
        // A non-empty key is passed to RC.GetStr; an empty key is returned unchanged, as an empty
        // string.
        if (_rcString.Length > 0)
          return RC.GetStr(_rcString);
        return _rcString;
      }
    }
    #endregion
  }

  /// <summary>
  /// Record the price data for a sublimit to an item
  /// </summary>
  public class SublimitExtendedAmounts : Collections.SysSortedList<int, Transfer.ExtendedPriceData>
  {
    /// <summary>
    /// The second constructor starts from the entries of another instance, and operator + and
    /// operator - rely on it to leave their operands untouched.
    /// </summary>
    public SublimitExtendedAmounts() : base() { }
    public SublimitExtendedAmounts(SublimitExtendedAmounts peer) : base(peer) { }

    /// <summary>
    /// Unlike a plain Add, a repeated sublimit id sums into the existing entry instead of adding a
    /// second one. Example: Add(5, a) then Add(5, b) leaves one entry for 5 holding a + b.
    /// </summary>
    public void Add(int sublimitID, Transfer.ExtendedPriceData itemEPD)
    {
      Transfer.ExtendedPriceData epData;
      // The existing amount is replaced through the indexer with the sum, using
      // ExtendedPriceData's + operator.
      if (this.TryGetValue(sublimitID, out epData))
      {
        this[sublimitID] = epData + itemEPD;
      }
      else
      {
        // base.Add is called by name so this overload does not call itself.
        base.Add(sublimitID, itemEPD);
      }
    }

    /// <summary>
    /// Sums price data for the given sublimits, or for all of them when the set is null. Ids with
    /// no entry add nothing. Example: entries {1:a, 2:b, 3:c} and ids {1, 3, 9} give a freshly
    /// constructed value + a + c.
    /// </summary>
    public Transfer.ExtendedPriceData GetExtPriceData(ISet<int> sublimitIDs)
    {
      // An empty set is not the same as null: it skips the loop below and returns a freshly
      // constructed ExtendedPriceData.
      if (sublimitIDs == null) // No sublimits means return all EPD values
      {
        // With exactly one entry, the stored value is returned directly instead of being summed
        // into a new ExtendedPriceData.
        if (this.Count == 1)
          return this.Values[0];

        Transfer.ExtendedPriceData total = new Transfer.ExtendedPriceData();
        // Aggregate starts from a new ExtendedPriceData and adds each value in key order. With no
        // entries the seed itself is returned.
        return this.Values.Aggregate(total, (current, epd) => current + epd);
      }

      Transfer.ExtendedPriceData ePriceData = new Transfer.ExtendedPriceData();
      // Only ids present in this list add to the total; ids in the set but not in the list are
      // skipped silently.
      foreach (int sublimitID in sublimitIDs)
      {
        Transfer.ExtendedPriceData epd;
        if (this.TryGetValue(sublimitID, out epd))
          ePriceData += epd;
      }

      return ePriceData;
    }

    /// <summary>
    /// Merges right into left in place: each key of right is added to left's value for that key, or
    /// to a new ExtendedPriceData if left lacks it. Keys found only in left keep their values.
    /// </summary>
    internal static void Add(SublimitExtendedAmounts left, SublimitExtendedAmounts right)
    {
      for (int iKey = 0; iKey < right.Count; ++iKey)
      {
        int sublimitID = right.Keys[iKey];
        Transfer.ExtendedPriceData epData; // Extended price data
        // A key missing from left starts from a freshly constructed ExtendedPriceData, so the
        // result for that key is that value + right's value.
        if (!left.TryGetValue(sublimitID, out epData))
          epData = new Transfer.ExtendedPriceData();

        left[sublimitID] = epData + right[sublimitID];
      }
    }

    /// <summary>
    /// Builds the result from a new list created with the copy constructor, then merges right into
    /// it, so the left list object is not the one being changed.
    /// </summary>
    public static SublimitExtendedAmounts operator +(SublimitExtendedAmounts left, SublimitExtendedAmounts right)
    {
      SublimitExtendedAmounts ret = new SublimitExtendedAmounts(left);
      Add(ret, right);
      return ret;
    }

    /// <summary>
    /// The mirror of Add: for each key of right, left's value for that key becomes its old value
    /// minus right's value, modifying left in place.
    /// </summary>
    internal static void Subtract(SublimitExtendedAmounts left, SublimitExtendedAmounts right)
    {
      for (int iKey = 0; iKey < right.Count; ++iKey)
      {
        int sublimitID = right.Keys[iKey];
        Transfer.ExtendedPriceData epData; // Extended price data
        if (!left.TryGetValue(sublimitID, out epData))
          epData = new Transfer.ExtendedPriceData();

        // Example: left {1:a} and right {1:b, 2:c} give {1: a - b, 2: (new ExtendedPriceData) -
        // c}. Keys only in right therefore appear in left, holding a difference.
        left[sublimitID] = epData - right[sublimitID];
      }
    }

    /// <summary>
    /// Subtracts right from a copy of left, using the same copy-then-merge pattern as operator +.
    /// </summary>
    public static SublimitExtendedAmounts operator -(SublimitExtendedAmounts left, SublimitExtendedAmounts right)
    {
      SublimitExtendedAmounts ret = new SublimitExtendedAmounts(left);
      Subtract(ret, right);
      return ret;
    }
  }

  /// <summary>
  /// Both lookups go through one shared EnumDbUIList, built on first use by the Lazy field _list.
  /// </summary>
  public static class SubroomTypeEnumUtil
  {
    #region Methods

    public static SubroomTypeEnum GetEnumValue(string dbValue)
    {
      return _list.Value.GetEnumValue(dbValue);
    }

    public static string GetDbValue(SubroomTypeEnum subroomType)
    {
      return _list.Value.GetDbValue(subroomType);
    }

    private static Collections.EnumDbUIList<SubroomTypeEnum> CreateTypeList()
    {
      // Each entry pairs an enum value with its database string and a resource id.
      // SubroomTypeEnum.Unknown is passed first, ahead of the entries; a new subroom type needs an
      // entry here for GetEnumValue and GetDbValue to cover it.
      return new Collections.EnumDbUIList<SubroomTypeEnum>
      (SubroomTypeEnum.Unknown, new Collections.EnumDbUI<SubroomTypeEnum>[]
      {
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.BayWindow, "Bay Window", ResourceStrings.Data.RS.DIM_BAY),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Box, "Box", ResourceStrings.Data.RS.DIM_BOX),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Circle, "Circle", ResourceStrings.Data.RS.DIM_CIRCLE),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Clerestory, "Clerestory", ResourceStrings.Data.RS.DIM_CLER),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Dormer, "Dormer", ResourceStrings.Data.RS.DIM_DORMER),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Elevation, "Elevation", ResourceStrings.Data.RS.DIM_ELEVATION),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.GableRoofBox, "Gable Roof & Box", ResourceStrings.Data.RS.DIM_G_ROOF),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.HipRoofBox, "Hip Roof & Box", ResourceStrings.Data.RS.DIM_H_ROOF),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.IntersectingCubes, "Intersecting Cubes", ResourceStrings.Data.RS.DIM_INT_CUBE),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Peaked, "Peaked", ResourceStrings.Data.RS.DIM_PEAK),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.SlopedCeiling, "Sloped Ceiling", ResourceStrings.Data.RS.DIM_SLOPE),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Stairway, "Stairway", ResourceStrings.Data.RS.DIM_STAIR),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Trapezoid, "Trapezoid", ResourceStrings.Data.RS.DIM_TRAP),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Tray, "Tray", ResourceStrings.Data.RS.DIM_TRAY),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Triangle, "Triangle", ResourceStrings.Data.RS.DIM_TRI),
        new Collections.EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.LShaped, "L-Shaped", ResourceStrings.Data.RS.DIM_L_SHAPED)
      });
    }

    #endregion

    #region Data

    /// <summary>
    /// Lazy with its default mode runs CreateTypeList once, even when several threads call
    /// GetEnumValue or GetDbValue first. All later calls share that one list.
    /// </summary>
    private static readonly Lazy<Collections.EnumDbUIList<SubroomTypeEnum>> _list =
      new Lazy<Collections.EnumDbUIList<SubroomTypeEnum>>(CreateTypeList);

    #endregion
  }
}
