/*
 * Maps countries to their state, province or county abbreviations and resource keys, building each
 * country's table on first request and keeping it in a static cache for the life of the process.
 * GetCountryInfo creates one CountryInfo per CountryType through the private factory methods under
 * one lock, and GetCountries groups those tables into a Countries set per CountryProductType under
 * a second lock, calling GetCountryInfo while holding it. Every lookup by abbreviation or display
 * name, the country guess and the validity check go through these two caches, so all callers share
 * the same CountryInfo instances. Countries.GetCountryInfo turns a product's set into sorted
 * per-country state collections and a display-name map, and StateInfo resolves its display name
 * through RC.GetStr on each read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Provides states and state abbreviations for a country.
    /// </summary>
    /// <seealso cref="CountryInfo">Conntains the countries' specific states</seealso>
    public class State
    {
        /// <summary>
        /// These codes are used by CreateCanadaList, and two of them are also passed as keys by
        /// other factories: "NL" by CreateNetherlandsList and "NT" by CreateAustraliaList, so
        /// changing a value here changes those tables too.
        /// </summary>
        public const string CANADA_NEWFL_AND_LAB_CODE = "NL";  // NL - Newfoundland and Labrador
        public const string CANADA_NW_TERRITORIES_CODE = "NT"; // NT - Northwest Territories
        public const string CANADA_NUNAVUT_CODE = "NU";        // NU - Nunavut
        public const string CANADA_YUKON_TER_CODE = "YT";      // YT - Yukon Territory
        public const string CANADA_ONTARIO_CODE = "ON";        // ON - Ontario

        /// <summary>
        /// Cache of per-country tables, filled lazily by GetCountryInfo and read or written only
        /// while _syncRoot is held.
        /// </summary>
        private static readonly Countries _countries = new Countries();
        /// <summary>
        /// Cache of per-product country sets, filled lazily by GetCountries and read or written
        /// only while _syncGetCountries is held.
        /// </summary>
        private static readonly CountryProductList _countryProducts = new CountryProductList();
        /// <summary>
        /// Guards _countries; GetCountryInfo holds it for both the lookup and the insert, so two
        /// threads asking for the same country cannot both build and add a table.
        /// </summary>
        private static readonly object _syncRoot = new object();
        /// <summary>
        /// Guards _countryProducts; it is separate from _syncRoot, and code holding it may go on to
        /// take _syncRoot, never the reverse.
        /// </summary>
        private static readonly object _syncGetCountries = new object();

        #region Country "factory" methods

        /// <summary>
        /// Creates the list for the USA and returns it.
        /// </summary>
        [NotNull]
        private static CountryInfo CreateUSAList()
        {
            // Each Add call below creates a StateInfo whose display name is resolved later from
            // the resource key given as the second argument; the list also contains "DC", "PR" and
            // "VI" alongside the states.
            CountryInfo info = new CountryInfo(CountryType.USA);
            info.Add("AK", "ALASKA");
            info.Add("AL", "ALABAMA");
            info.Add("AR", "ARKANSAS");
            info.Add("AZ", "ARIZONA");
            info.Add("CA", "CALIFORNIA");
            info.Add("CO", "COLORADO");
            info.Add("CT", "CONNECTICUT");
            info.Add("DC", "DISTRICT_OF_COLUMBIA");
            info.Add("DE", "DELAWARE");
            info.Add("FL", "FLORIDA");
            info.Add("GA", "GEORGIA");
            info.Add("HI", "HAWAII");
            info.Add("IA", "IOWA");
            info.Add("ID", "IDAHO");
            info.Add("IL", "ILLINOIS");
            info.Add("IN", "INDIANA");
            info.Add("KS", "KANSAS");
            info.Add("KY", "KENTUCKY");
            info.Add("LA", "LOUISIANA");
            info.Add("MA", "MASSACHUSETTS");
            info.Add("MD", "MARYLAND");
            info.Add("ME", "MAINE");
            info.Add("MI", "MICHIGAN");
            info.Add("MN", "MINNESOTA");
            info.Add("MO", "MISSOURI");
            info.Add("MS", "MISSISSIPPI");
            info.Add("MT", "MONTANA");
            info.Add("NC", "NORTH_CAROLINA");
            info.Add("ND", "NORTH_DAKOTA");
            info.Add("NE", "NEBRASKA");
            info.Add("NH", "NEW_HAMPSHIRE");
            info.Add("NJ", "NEW_JERSEY");
            info.Add("NM", "NEW_MEXICO");
            info.Add("NV", "NEVADA");
            info.Add("NY", "NEW_YORK");
            info.Add("OH", "OHIO");
            info.Add("OK", "OKLAHOMA");
            info.Add("OR", "OREGON");
            info.Add("PA", "PENNSYLVANIA");
            info.Add("PR", "PUERTO_RICO");
            info.Add("RI", "RHODE_ISLAND");
            info.Add("SC", "SOUTH_CAROLINA");
            info.Add("SD", "SOUTH_DAKOTA");
            info.Add("TN", "TENNESSEE");
            info.Add("TX", "TEXAS");
            info.Add("UT", "UTAH");
            info.Add("VA", "VIRGINIA");
            info.Add("VI", "VIRGIN_ISLANDS");
            info.Add("VT", "VERMONT");
            info.Add("WA", "WASHINGTON");
            info.Add("WI", "WISCONSIN");
            info.Add("WV", "WEST_VIRGINIA");
            info.Add("WY", "WYOMING");
            return info;
        }

        /// <summary>
        /// Creates the list for Canada and returns it.
        /// </summary>
        [NotNull]
        private static CountryInfo CreateCanadaList()
        {
            // Five of the codes come from the public constants, so callers comparing against those
            // constants match exactly the keys stored here.
            CountryInfo info = new CountryInfo(CountryType.CANADA);
            info.Add("AB", "ALBERTA");
            info.Add("BC", "BRITISH_COLUMBIA");
            info.Add("MB", "MANITOBA");
            info.Add("NB", "NEW_BRUNSWICK");
            info.Add(CANADA_NEWFL_AND_LAB_CODE, "NEWFOUNDLAND_AND_LABRADOR");
            info.Add("NS", "NOVA_SCOTIA");
            info.Add(CANADA_NW_TERRITORIES_CODE, "NORTHWEST_TERRITORIES");
            info.Add(CANADA_NUNAVUT_CODE, "NUNAVUT");
            info.Add(CANADA_ONTARIO_CODE, "ONTARIO");
            info.Add("PE", "PRINCE_EDWARD_ISLAND");
            info.Add("QC", "PROVINCE_OF_QUEBEC");
            info.Add("SK", "SASKATCHEWAN");
            info.Add(CANADA_YUKON_TER_CODE, "YUKON_TERRITORY");
            return info;
        }

        /// <summary>
        /// Creates the list for the UK and returns it.
        /// </summary>
        [NotNull]
        private static CountryInfo CreateUKList()
        {
            // Entries are grouped by UK nation; GetUKCountryShortAbbrev repeats the same groups,
            // so a code added or moved here has to be added or moved there as well.
            CountryInfo info = new CountryInfo(CountryType.UK);


            // ENGLAND
            info.Add("BDF", "BEDFORDSHIRE");
            info.Add("BRK", "BERKSHIRE");
            info.Add("BST", "BRISTOL");
            info.Add("BKM", "BUCKINGHAMSHIRE");
            info.Add("CAM", "CAMBRIDGESHIRE");
            info.Add("CHS", "CHESHIRE");
            info.Add("CLV", "CLEVELAND");
            info.Add("LND", "LONDON");
            info.Add("CON", "CORNWALL");
            info.Add("CMA", "CUMBRIA");
            info.Add("DBY", "DERBYSHIRE");
            info.Add("DEV", "DEVON");
            info.Add("DOR", "DORSET");
            info.Add("DUR", "DURHAM");
            info.Add("ERY", "EAST_RIDING_OF_YORKSHIRE");
            info.Add("SXE", "EAST_SUSSEX");
            info.Add("ESS", "ESSEX");
            info.Add("GLS", "GLOUCESTERSHIRE");
            info.Add("GTM", "GREATER_MANCHESTER");
            info.Add("HAM", "HAMPSHIRE");
            info.Add("HEF", "HEREFORDSHIRE");
            info.Add("HRT", "HERTFORDSHIRE");
            info.Add("IOW", "ISLE_OF_WIGHT");
            info.Add("KEN", "KENT");
            info.Add("LAN", "LANCASHIRE");
            info.Add("LEI", "LEICESTERSHIRE");
            info.Add("LIN", "LINCOLNSHIRE");
            info.Add("MDX", "MIDDLESEX");
            info.Add("MSY", "MERSEYSIDE");
            info.Add("NFK", "NORFOLK");
            info.Add("NTH", "NORTHAMPTONSHIRE");
            info.Add("NBL", "NORTHUMBERLAND");
            info.Add("NYK", "NORTH_YORKSHIRE");
            info.Add("NTT", "NOTTINGHAMSHIRE");
            info.Add("OXF", "OXFORDSHIRE");
            info.Add("RUT", "RUTLAND");
            info.Add("SAL", "SHROPSHIRE");
            info.Add("SOM", "SOMERSET");
            info.Add("SYK", "SOUTH_YORKSHIRE");
            info.Add("STS", "STAFFORDSHIRE");
            info.Add("SFK", "SUFFOLK");
            info.Add("SRY", "SURREY");
            info.Add("TEE", "TEESSIDE");
            info.Add("TWR", "TYNE_AND_WEAR");
            info.Add("WAR", "WARWICKSHIRE");
            info.Add("WMD", "WEST_MIDLANDS");
            info.Add("SXW", "WEST_SUSSEX");
            info.Add("WYK", "WEST_YORKSHIRE");
            info.Add("WIL", "WILTSHIRE");
            info.Add("WOR", "WORCESTERSHIRE");

            // NORTHERN IRELAND
            info.Add("ANT", "ANTRIM");
            info.Add("ARM", "ARMAGH");
            info.Add("DOW", "DOWN");
            info.Add("FER", "FERMANAGH");
            info.Add("LDY", "LONDONDERRY");
            info.Add("TYR", "TYRONE");
            info.Add("BLF", "BELFAST");

            // SCOTLAND
            info.Add("ABD", "ABERDEENSHIRE");
            info.Add("ANS", "ANGUS");
            info.Add("AAB", "ARGYLL_AND_BUTE");
            info.Add("AAA", "AYRSHIRE_AND_ARRAN");
            info.Add("BAN", "BANFFSHIRE");
            info.Add("BEW", "BERWICKSHIRE");
            info.Add("CAI", "CAITHNESS");
            info.Add("CLK", "CLACKMANNAN");
            info.Add("DUM", "DUMFRIES");
            info.Add("DNB", "DUNBARTONSHIRE");
            info.Add("ELN", "EAST_LOTHIAN");
            info.Add("FIF", "FIFE");
            info.Add("INV", "INVERNESS");
            info.Add("KCD", "KINCARDINESHIRE");
            info.Add("KRS", "KINROSS_SHIRE");
            info.Add("KKD", "KIRKCUDBRIGHTSHIRE");
            info.Add("LKS", "LANARKSHIRE");
            info.Add("MLN", "MIDLOTHIAN");
            info.Add("MRY", "MORAY");
            info.Add("NAI", "NAIRN");
            info.Add("OKI", "ORKNEY");
            info.Add("PAK", "PERTH_AND_KINROSS");
            info.Add("RFW", "RENFREWSHIRE");
            info.Add("ROC", "ROSS_AND_CROMARTY");
            info.Add("REL", "ROXBURGH_ETTRICK_AND_LAUDERDALE");
            info.Add("SHI", "SHETLAND");
            info.Add("SAF", "STIRLING_AND_FALKIRK");
            info.Add("SUT", "SUTHERLAND");
            info.Add("SOK", "THE_STEWARTRY_OF_KIRKCUDBRIGHT");
            info.Add("WLN", "WEST_LOTHIAN");
            info.Add("WIS", "WESTERN_ISLES");
            info.Add("WIG", "WIGTOWN");
            info.Add("COA", "ABERDEEN");
            info.Add("COG", "GLASGOW");
            info.Add("COD", "DUNDEE");
            info.Add("COE", "EDINBURGH");

            // WALES
            info.Add("CWD", "CLWYD");
            info.Add("DFD", "DYFED");
            info.Add("MGM", "MID_GLAMORGAN");
            info.Add("SGM", "SOUTH_GLAMORGAN");
            info.Add("WGM", "WEST_GLAMORGAN");
            info.Add("GWE", "GWENT");
            info.Add("GWY", "GWYNEDD");
            info.Add("POW", "POWYS");

            return info;
        }

        /// <summary>
        /// Creates the list for Ireland and returns it.
        /// </summary>
        [NotNull]
        private static CountryInfo CreateIrelandList()
        {
            // Only the Republic of Ireland counties are listed; Northern Ireland codes such as
            // "ANT" live in the UK table instead.
            CountryInfo info = new CountryInfo(CountryType.IRELAND);

            // EIRE (Republic of Ireland)
            info.Add("CAR", "CARLOW");
            info.Add("CAV", "CAVAN");
            info.Add("CLA", "CLARE");
            info.Add("COR", "CORK");
            info.Add("DON", "DONEGAL");
            info.Add("DUB", "DUBLIN");
            info.Add("GAL", "GALWAY");
            info.Add("KER", "KERRY");
            info.Add("KID", "KILDARE");
            info.Add("KIK", "KILKENNY");
            info.Add("LEX", "LAOIS");
            info.Add("LET", "LEITRIM");
            info.Add("LIM", "LIMERICK");
            info.Add("LOG", "LONGFORD");
            info.Add("LOU", "LOUTH");
            info.Add("MAY", "MAYO");
            info.Add("MEA", "MEATH");
            info.Add("MOG", "MONAGHAN");
            info.Add("OFF", "OFFALY");
            info.Add("ROS", "ROSCOMMON");
            info.Add("SLI", "SLIGO");
            info.Add("TIP", "TIPPERARY");
            info.Add("WAT", "WATERFORD");
            info.Add("WEM", "WESTMEATH");
            info.Add("WEX", "WEXFORD");
            info.Add("WIC", "WICKLOW");

            return info;
        }

        /// <summary>
        /// Creates the list for the Netherlands and returns it.
        /// </summary>
        [NotNull]
        private static CountryInfo CreateNetherlandsList()
        {
            // The single entry uses the "NL" constant as its key, so IsStateInCountry(NETHERLANDS,
            // "NL") is true and "NL" also matches Canada's table.
            CountryInfo info = new CountryInfo(CountryType.NETHERLANDS);
            info.Add(CANADA_NEWFL_AND_LAB_CODE, "NETHERLANDS");
            return info;
        }

        /// <summary>
        /// Creates the list for France and returns it.
        /// </summary>
        [NotNull]
        private static CountryInfo CreateFranceList()
        {
            // A single entry whose key is the country code itself, so the country name doubles as
            // its only state.
            CountryInfo info = new CountryInfo(CountryType.FRANCE);
            info.Add("FR", "FRANCE");
            return info;
        }

        /// <summary>
        /// Creates the list for Belgium and returns it.
        /// </summary>
        [NotNull]
        private static CountryInfo CreateBelgiumList()
        {
            // A single entry whose key is the country code itself.
            CountryInfo info = new CountryInfo(CountryType.BELGIUM);
            info.Add("BE", "BELGIUM");
            return info;
        }

        /// <summary>
        /// Creates the list for Australia and returns it
        /// </summary>
        [NotNull]
        private static CountryInfo CreateAustraliaList()
        {
            // "NT" comes from the Canada constant, and "WA" and "SA" are also keys in other
            // tables, so a guess over the Global product can resolve them to Australia.
            CountryInfo info = new CountryInfo(CountryType.AUSTRALIA);
            info.Add("ACT", "AUSTRALIAN_CAPITAL_TERRITORY");
            info.Add("NSW", "AUS_NEW_SOUTH_WALES");
            info.Add(CANADA_NW_TERRITORIES_CODE, "AUS_NORTHERN_TERRITORY");
            info.Add("QLD", "AUS_QUEENSLAND");
            info.Add("SA", "AUS_SOUTH_AUSTRALIA");
            info.Add("TAS", "AUS_TASMANIA");
            info.Add("VIC", "AUS_VICTORIA");
            info.Add("WA", "AUS_WESTERN_AUSTRALIA");
            return info;
        }

        /// <summary>
        /// Creates the list for Brazil and returns it
        /// </summary>
        [NotNull]
        private static CountryInfo CreateBrazilList()
        {
            // Several keys here, for example "AL", "MA", "MT", "PA" and "SC", are also USA keys;
            // the two never meet in GuessState because USA and Brazil belong to different
            // products.
            CountryInfo info = new CountryInfo(CountryType.BRAZIL);
            info.Add("AC", "BRAZIL_ACRE");
            info.Add("AL", "BRAZIL_ALAGOAS");
            info.Add("AP", "BRAZIL_AMAPA");
            info.Add("AM", "BRAZIL_AMAZONAS");
            info.Add("BA", "BRAZIL_BAHIA");
            info.Add("CE", "BRAZIL_CEARA");
            info.Add("DF", "BRAZIL_DISTRITO_FEDERAL");
            info.Add("ES", "BRAZIL_ESPIRITO_SANTO");
            info.Add("GO", "BRAZIL_GOIAS");
            info.Add("MA", "BRAZIL_MARANHAO");
            info.Add("MT", "BRAZIL_MATO_GROSSO");
            info.Add("MS", "BRAZIL_MATO_GROSSO_DO_SUL");
            info.Add("MG", "BRAZIL_MINAS_GERAIS");
            info.Add("PA", "BRAZIL_PARA");
            info.Add("PB", "BRAZIL_PARAIBA");
            info.Add("PR", "BRAZIL_PARANA");
            info.Add("PE", "BRAZIL_PERNAMBUCO");
            info.Add("PI", "BRAZIL_PIAUI");
            info.Add("RJ", "BRAZIL_RIO_DE_JANEIRO");
            info.Add("RN", "BRAZIL_RIO_GRANDE_DO_NORTE");
            info.Add("RS", "BRAZIL_RIO_GRANDE_DO_SUL");
            info.Add("RO", "BRAZIL_RONDONIA");
            info.Add("RR", "BRAZIL_RORAIMA");
            info.Add("SC", "BRAZIL_SANTA_CATARINA");
            info.Add("SP", "BRAZIL_SAO_PAULO");
            info.Add("SE", "BRAZIL_SERGIPE");
            info.Add("TO", "BRAZIL_TOCANTINS");

            return info;
        }

        #endregion

        /// <summary>
        /// Gets the country information or NULL if the country is unknown.
        /// </summary>
        [CanBeNull]
        public static CountryInfo GetCountryInfo(CountryType country)
        {
            // The whole check-create-add sequence runs under the lock, and it is held during table
            // creation, so concurrent first calls for different countries also wait on each other.
            lock (_syncRoot)
            {
                CountryInfo info;
                // Cache hit returns the shared table without rebuilding it; callers must therefore
                // not modify the returned CountryInfo.
                if (!_countries.TryGetValue(country, out info))
                {
                    // There is no default case, so a CountryType not listed here, such as UNKNOWN,
                    // leaves info null.
                    switch (country)
                    {
                        case CountryType.USA:
                            info = CreateUSAList();
                            break;
                        case CountryType.CANADA:
                            info = CreateCanadaList();
                            break;
                        case CountryType.AUSTRALIA:
                            info = CreateAustraliaList();
                            break;
                        case CountryType.BELGIUM:
                            info = CreateBelgiumList();
                            break;
                        case CountryType.BRAZIL:
                            info = CreateBrazilList();
                            break;
                        case CountryType.FRANCE:
                            info = CreateFranceList();
                            break;
                        case CountryType.HongKong:
                            // HongKong, Pakistan and SouthAfrica get an empty table: lookups in
                            // them never find a state.
                            info = new CountryInfo(CountryType.HongKong);
                            break;
                        case CountryType.IRELAND:
                            info = CreateIrelandList();
                            break;
                        case CountryType.NETHERLANDS:
                            info = CreateNetherlandsList();
                            break;
                        case CountryType.Pakistan:
                            info = new CountryInfo(CountryType.Pakistan);
                            break;
                        case CountryType.SouthAfrica:
                            info = new CountryInfo(CountryType.SouthAfrica);
                            break;
                        case CountryType.UK:
                            info = CreateUKList();
                            break;
                    }
                    // The result is added even when info is null, so an unmatched country is
                    // remembered and later calls return null from the cache without reaching the
                    // switch.
                    _countries.Add(country, info);
                }
                return info;
            }
        }

        /// <summary>
        /// Builds the USACAN product set from the cached USA and Canada tables; it runs inside
        /// GetCountries while _syncGetCountries is held and takes _syncRoot inside each
        /// GetCountryInfo call.
        /// </summary>
        private static Countries CreateUSACANList()
        {
            Countries countries = new Countries();

            // The same CountryInfo instance stored in _countries is placed in this set, so both
            // caches share it.
            CountryInfo countryInfo = State.GetCountryInfo(CountryType.USA);
            countries.Add(CountryType.USA, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.CANADA);
            countries.Add(CountryType.CANADA, countryInfo);
            return countries;
        }

        /// <summary>
        /// Builds the Global product set from ten countries' cached tables; USA and Canada are not
        /// included, so guesses over this product never return them.
        /// </summary>
        [NotNull]
        private static Countries CreateInternationalList()
        {
            Countries countries = new Countries();

            CountryInfo countryInfo = State.GetCountryInfo(CountryType.UK);
            countries.Add(CountryType.UK, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.IRELAND);
            countries.Add(CountryType.IRELAND, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.NETHERLANDS);
            countries.Add(CountryType.NETHERLANDS, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.FRANCE);
            countries.Add(CountryType.FRANCE, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.BELGIUM);
            countries.Add(CountryType.BELGIUM, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.AUSTRALIA);
            countries.Add(CountryType.AUSTRALIA, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.HongKong);
            countries.Add(CountryType.HongKong, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.Pakistan);
            countries.Add(CountryType.Pakistan, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.SouthAfrica);
            countries.Add(CountryType.SouthAfrica, countryInfo);

            countryInfo = State.GetCountryInfo(CountryType.BRAZIL);
            countries.Add(CountryType.BRAZIL, countryInfo);

            return countries;
        }

        /// <summary>
        /// Gets the country information or NULL if the country is unknown.
        /// </summary>
        [CanBeNull]
        public static Countries GetCountries(CountryProductType countryProduct)
        {
            // Like GetCountryInfo, the lookup, creation and insert all happen under one lock, so
            // each product's set is built once.
            lock (_syncGetCountries)
            {
                Countries ctry;
                if (!_countryProducts.TryGetValue(countryProduct, out ctry))
                {
                    // Only USACAN and Global are handled; any other product leaves ctry null,
                    // which is cached and returned.
                    switch (countryProduct)
                    {
                        case CountryProductType.USACAN:
                            ctry = CreateUSACANList();
                            break;
                        case CountryProductType.Global:
                            ctry = CreateInternationalList();
                            break;
                    }
                    // Adds the set even when ctry is null, so later calls for that product return
                    // null straight from the cache.
                    _countryProducts.Add(countryProduct, ctry);
                }
                return ctry;
            }
        }

        /// <summary>
        /// Looks up an abbreviation across every country in the product; when the product has no
        /// set it returns StateInfo.EmptyState with ct UNKNOWN, while Countries.GuessState returns
        /// null with ct UNKNOWN when nothing matches, so callers should test ct rather than the
        /// returned object.
        /// </summary>
        [NotNull]
        internal static StateInfo GuessState(CountryProductType product, string abbreviation, out CountryType ct)
        {
            Countries ctries = GetCountries(product);
            ct = CountryType.UNKNOWN;
            if (ctries != null)
            {
                return ctries.GuessState(abbreviation, out ct);
            }
            return StateInfo.EmptyState;
        }

        /// <summary>
        /// Returns the resolved display name for an abbreviation, or null when the country has no
        /// table or the key is absent; for example (CANADA, "ON") returns the text resolved from
        /// "ONTARIO".
        /// </summary>
        [CanBeNull]
        public static string GetStateNameFromAbbrev(CountryType country, string abbreviation)
        {
            CountryInfo info = GetCountryInfo(country);
            StateInfo stateInfo;
            if ((info != null) && info.TryGetValue(abbreviation, out stateInfo))
            {
                return stateInfo.DisplayName;
            }
            return null;
        }

        /// <summary>
        /// <param name="stateAbbreviation">UK state abbreviation</param>
        /// <returns>returns the country code abbreviation EN or NI or SC or WA</returns>
        /// </summary>        
        public static string GetUKCountryShortAbbrev(string stateAbbreviation)
        {
            // Matching is exact and case-sensitive; a null or unlisted code, including any Irish
            // county code, falls through every case and yields string.Empty. For example "LND"
            // gives "EN" and "COG" gives "SC".
            switch (stateAbbreviation)
            {
                // ENGLAND      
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

                // NORTHERN IRELAND
                case "ANT":
                case "ARM":
                case "DOW":
                case "FER":
                case "LDY":
                case "TYR":
                case "BLF":
                    return "NI";

                // SCOTLAND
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

                // WALES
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
            return string.Empty;
        }

        /// <summary>
        /// Returns the abbreviation whose resolved display name equals name, or null when there is
        /// no table or no match.
        /// </summary>
        [CanBeNull]
        public static string GetStateAbbrevFromName(CountryType countryType, string name)
        {
            CountryInfo info = GetCountryInfo(countryType);
            if (info != null)
            {
                // The comparison uses the resolved text, not the resource key, and ignores case
                // under the current culture, so "ontario" matches Canada's "ON"; only the first
                // match in the table's order is returned.
                foreach (StateInfo stateInfo in info.Values.Where(stateInfo => string.Compare(stateInfo.DisplayName, name, StringComparison.CurrentCultureIgnoreCase) == 0))
                {
                    return stateInfo.Abbreviation;
                }
            }
            return null;
        }

        /// <summary>
        /// Determine the country from a state abbreviation
        /// </summary>
        /// <param name="preferredCountry">Try this country first.</param>
        /// <param name="abbreviation"></param>
        /// <returns></returns>
        public static CountryType GuessCountryFromStateAbbrev(CountryProductType product, CountryType preferredCountry, string abbreviation)
        {
            // The preferred country is tried first so an abbreviation shared by several tables
            // resolves to it; for example preferred CANADA with "NT" returns CANADA. A preferred
            // country of UNKNOWN has a null table, fails here and goes straight to the
            // product-wide guess.
            if (IsStateInCountry(preferredCountry, abbreviation))
            {
                return preferredCountry;
            }
            return GuessCountryFromStateAbbrev(product, abbreviation);
        }

        /// <summary>
        /// Determine the country from a state abbreviation
        /// </summary>
        /// <param name="abbreviation"></param>
        /// <returns></returns>
        private static CountryType GuessCountryFromStateAbbrev(CountryProductType product, string abbreviation)
        {
            // The guess searches only the countries in the given product, and the first country in
            // that set's order whose table holds the key wins.
            CountryType ct;
            StateInfo stateInfo = GuessState(product, abbreviation, out ct);
            // ct is UNKNOWN both when the product has no set and when no table holds the key, so
            // this single test covers both miss cases.
            if ((stateInfo != null) && (ct != CountryType.UNKNOWN))
            {
                return ct;
            }

            // These are the nation codes GetUKCountryShortAbbrev returns; they are checked only
            // after the table lookup misses, so one that is also a state key in the product's
            // countries resolves to that country instead of UK.
            if (abbreviation == "EN" ||   // England
                abbreviation == "NI" ||   // Northern Ireland
                abbreviation == "SC" ||   // Scotland
                abbreviation == "WA")     // Wales
            {
                return CountryType.UK;
            }
            return CountryType.UNKNOWN;
        }

        /// <summary>
        /// False when the country has no table, when its table is empty, or when the key is absent;
        /// building the table on first use is a side effect of the call.
        /// </summary>
        public static bool IsStateInCountry(CountryType country, string abbreviation)
        {
            CountryInfo info = GetCountryInfo(country);
            StateInfo stateInfo;
            return ((info != null) && info.TryGetValue(abbreviation, out stateInfo));
        }

        /// <summary>
        /// Any country not listed, including BELGIUM and UNKNOWN, falls to the final return and is
        /// treated as USACAN.
        /// </summary>
        private static CountryProductType GetCountryProductTypeFromCountry(CountryType country)
        {
            switch (country)
            {
                case CountryType.USA:
                case CountryType.CANADA:
                    return CountryProductType.USACAN;
                case CountryType.UK:
                case CountryType.IRELAND:
                case CountryType.NETHERLANDS:
                case CountryType.FRANCE:
                case CountryType.HongKong:
                case CountryType.Pakistan:
                case CountryType.BRAZIL:
                case CountryType.AUSTRALIA:
                case CountryType.SouthAfrica:
                    return CountryProductType.Global;
            }
            return CountryProductType.USACAN;
        }

        public static bool IsStateValid(string state, CountryType country)
        {
            // Checks run left to right and stop at the first true: an empty or null state is
            // valid, UNKNOWN accepts anything, Global-product countries accept anything, and only
            // the remaining countries are looked up. For example ("XX", FRANCE) is true, ("XX",
            // CANADA) is false and ("BE", BELGIUM) is true through the table lookup.
            return (string.IsNullOrEmpty(state) || (country == CountryType.UNKNOWN) || (CountryProductType.Global == GetCountryProductTypeFromCountry(country)) || GetCountryInfo(country).ContainsKey(state));
        }

        /// <summary>
        /// Gets the project state codes used by the SolveLio Canadian implementation.
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSolveLioCanadianProjectStateCodes()
        {
            // Returns a new list on each call, so a caller may modify its copy without affecting
            // later callers.
            return new List<string> { "60", "61", "64" };
        }
    }

    /// <summary>
    /// Represents a list of Country Products to a Countries Class.
    /// </summary>
    public class CountryProductList : SysSortedList<CountryProductType, Countries>
    {
    }

    /// <summary>
    /// Contains the countries.
    /// </summary>
    public class Countries : SysSortedList<CountryType, CountryInfo>
    {
        /// <summary>
        /// Tries to guess what country a state is in.  Do not reuse this result for future state lookups
        /// </summary>
        /// <param name="abbreviation">The state's abbreviation.</param>
        /// <param name="ct">What country that stateinfo belonged to.</param>
        /// <returns></returns>
        /// <note>
        /// This method should only be used with extreme caution since it is only a guess!
        /// </note>
        [Obsolete("This method should only be used with extreme caution since it is only a guess", false)]
        internal StateInfo GuessState(string abbreviation, out CountryType ct)
        {
           
            //
            // try to find the state abbreviation in any country map
            //
            foreach (CountryInfo country in Values)
            {
                // Countries are searched in the order Values yields them, and the first table
                // holding the key decides both the result and ct; later countries with the same
                // key are never reached.
                StateInfo stateInfo;
                if (country.TryGetValue(abbreviation, out stateInfo))
                {
                    ct = country.CountryType;
                    return stateInfo;
                }
            }
            // A miss returns null rather than StateInfo.EmptyState, unlike the wrapper in State.
            ct = CountryType.UNKNOWN;
            return null;
        }

        /// <summary>
        /// Gets the country and state information and encapsulates that into a country to states map and a country
        /// to country display name map.
        /// </summary>
        /// 
        /// <param name="isGlobalBuild">A bool indicating whether itifs a global build or not.</param>
        /// 
        /// <param name="countryToStateMap">An out param where every key is a country and the value
        /// is that country's states, sorted by abbreviation.</param>
        /// 
        /// <param name="countryToDisplayNameMap">An out param where every key is a country 
        /// and the value is that country's display name, ordered by display name.</param>
        public static void GetCountryInfo(bool isGlobalBuild, 
                                          out Dictionary<CountryType, ObservableCollection<StateInfo>> countryToStateMap,
                                          out Dictionary<CountryType, string> countryToDisplayNameMap)
        {
            // cpt is always USACAN or Global, both handled by State.GetCountries, so countries is
            // non-null here.
            countryToStateMap = new Dictionary<CountryType, ObservableCollection<StateInfo>>();

            CountryProductType cpt = isGlobalBuild ? CountryProductType.Global : CountryProductType.USACAN;
            Countries countries = State.GetCountries(cpt);

            Dictionary<CountryType, string> unorderedCountryToDisplayNameMap = new Dictionary<CountryType, string>();

            // Each country in the product gets exactly one entry in both maps; Dictionary.Add
            // would throw on a repeated CountryType, which cannot occur since Countries is keyed
            // by it.
            foreach (CountryInfo ctryInfo in countries.Values)
            {
                ObservableCollection<StateInfo> unorderedSI = new ObservableCollection<StateInfo>();
                // The display name comes from Country.GetName, and the map is sorted by that name
                // after the loop.
                unorderedCountryToDisplayNameMap.Add(ctryInfo.CountryType, Country.GetName(ctryInfo.CountryType));

                //add to the "unordered" collection
                foreach (StateInfo statInfo in ctryInfo.Values)
                {
                    // StateInfo does not override Equals, so Contains only skips a null entry or
                    // the very same instance appearing twice; two entries with equal text are both
                    // kept.
                    if ((statInfo != null) && (!unorderedSI.Contains(statInfo)))
                    {
                        unorderedSI.Add(statInfo);
                    }
                }

                //when statInfo is populated, sort the collection and add it to an ordered collection to then add to countryToStateMap
                ObservableCollection<StateInfo> sortedSI = new ObservableCollection<StateInfo>();
                // Sorts by abbreviation with the default string ordering and copies into a fresh
                // collection, so the returned collections are not the cached StateInfo tables
                // themselves.
                foreach (StateInfo si in unorderedSI.OrderBy(si => si.Abbreviation))
                {
                    sortedSI.Add(si);
                }

                countryToStateMap.Add(ctryInfo.CountryType, sortedSI);
            }

            //order countryToDisplayNameMap and put it in an IEnumerable which we then return through the method signature
            IOrderedEnumerable<KeyValuePair<CountryType, string>> ordered_uctdnm = unorderedCountryToDisplayNameMap.OrderBy(keyValPair => keyValPair.Value);

            //put the ordered pairs into the out parameter, countryToDisplayNameMap
            countryToDisplayNameMap = new Dictionary<CountryType, string>();
            // Pairs are inserted in ascending display-name order; the dictionary itself does not
            // promise to enumerate in that order.
            foreach (KeyValuePair<CountryType, string> pair in ordered_uctdnm)
            {
                countryToDisplayNameMap.Add(pair.Key, pair.Value);
            }
        }
    }

    /// <summary>
    /// Represents a country to its states.
    /// </summary>
    public class CountryInfo : SysSortedList<string, StateInfo>
    {
        /// <summary>
        /// Set once in the constructor; it is what Countries.GuessState reports as ct when this
        /// table matches.
        /// </summary>
        private readonly CountryType _countryType;
        /// <summary>
        /// Cached result of GetValues; Add(string, string) resets it to null so the next GetValues
        /// call rebuilds it with the new entry.
        /// </summary>
        private List<string> _valList;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="country"></param>
        internal CountryInfo(CountryType country)
        {
            _countryType = country;
        }

        /// <summary>
        /// Gets the country type.
        /// </summary>
        public CountryType CountryType
        {
            get { return _countryType; }
        }

        internal void Add(string stateAb, string rcName)
        {
            // Wraps the pair in a StateInfo keyed by the same abbreviation, so entry keys and
            // StateInfo.Abbreviation always agree for entries added this way.
            Add(stateAb, new StateInfo(stateAb, rcName));
            // Clearing the cache after the insert keeps GetValues consistent with the table's
            // contents.
            _valList = null;
        }

        public bool HasValue(string val)
        {
            // Compares the resolved display name with ordinal, case-sensitive equality, unlike
            // State.GetStateAbbrevFromName, which ignores case.
            foreach (KeyValuePair<string, StateInfo> entry in this)
            {
                if (entry.Value.DisplayName == val)
                {
                    return true;
                }
            }
            return false;
        }

        public List<string> GetValues()
        {
            // Built on first call and returned as the same list instance on every later call until
            // the next Add, so changes a caller makes to it are seen by all later callers.
            if (_valList == null)
            {
                _valList = new List<string>();
                foreach (KeyValuePair<string, StateInfo> entry in this)
                {
                    // Display names are resolved once when the list is built, so a later change in
                    // what RC.GetStr returns does not show up until the cache is reset.
                    _valList.Add(entry.Value.DisplayName);
                }
            }
            return _valList;
        }

        public List<string> GetAbbreviatedStates()
        {
            // Unlike GetValues, this builds a new list on each call, in the table's enumeration
            // order.
            List<string> abbrStates = new List<string>();
            foreach (KeyValuePair<string, StateInfo> entry in this)
            {
                abbrStates.Add(entry.Value.Abbreviation);
            }
            return abbrStates;
        }
    }

    /// <summary>
    /// Holds an abbreviation and a resource key; the key is what the factory methods pass, and the
    /// text shown to users is looked up from it on each DisplayName read.
    /// </summary>
    public class StateInfo
    {
        private readonly string _abbreviation;
        private readonly string _rcString;

        internal StateInfo(string abbreviation, string rcString)
        {
            _abbreviation = abbreviation;
            _rcString = rcString;
        }

        public string Abbreviation
        {
            get { return _abbreviation; }
        }

        public string DisplayName
        {
            // An empty key is returned as is without calling RC.GetStr, so EmptyState has an empty
            // display name; any other key is passed to RC.GetStr every time the property is read.
            get { return _rcString.Length == 0 ? _rcString : RC.GetStr(_rcString); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        internal string RCString
        {
            // Returns the raw key without the lookup done by DisplayName.
            get { return _rcString; }
        }

        public static StateInfo EmptyState
        {
            // A new instance is created on every access, so two EmptyState values are different
            // objects and do not match by reference.
            get { return new StateInfo(string.Empty, string.Empty); }
        }
    }
}
