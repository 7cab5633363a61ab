/*
 * Keeps per-country lookup tables of state, province or county abbreviations, and answers
 * questions against them: abbreviation to name, name to abbreviation, whether an abbreviation
 * belongs to a country, and which country an abbreviation most likely belongs to. Each country's
 * table is built on first request by GetCountryInfo and cached in a static dictionary.
 * GetCountries groups those same cached tables into the two product lists, USACAN and Global, and
 * caches those too. Every public lookup goes through one of these two cached entry points, so a
 * table is built at most once per process.
 */
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Busi
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides state/province lookup lists for the supported countries.
    /// </summary>
    public class State
    {
        /// <summary>Canada code specifying .NEWFOUNDLAND_AND_LABRADOR state/province</summary>
        public const string CANADA_NEWFL_AND_LAB_CODE = "NL";

        /// <summary>Canada code specifying .NORTHWEST_TERRITORIES state/province</summary>
        public const string CANADA_NW_TERRITORIES_CODE = "NT";

        /// <summary>Canada code specifying .NUNAVUT state/province</summary>
        public const string CANADA_NUNAVUT_CODE = "NU";

        /// <summary>Canada code specifying .YUKON_TERRITORY state/province</summary>
        public const string CANADA_YUKON_TER_CODE = "YT";

        /// <summary>Canada code specifying .ONTARIO state/province</summary>
        public const string CANADA_ONTARIO_CODE = "ON";

        #region Private Members
        /// <summary>
        /// Cache of per-country tables, filled lazily by GetCountryInfo; only read or written while
        /// _syncRoot is held.
        /// </summary>
        private static readonly Countries _countries = new Countries( );
        /// <summary>
        /// Cache of product-wide country groups, filled lazily by GetCountries; only touched while
        /// _syncGetCountries is held.
        /// </summary>
        private static readonly CountryProductList _countryProducts = new CountryProductList( );
        /// <summary>
        /// Guards _countries so that two threads asking for the same country cannot both build it
        /// and both try to Add it.
        /// </summary>
        private static readonly object _syncRoot = new object( );
        /// <summary>
        /// Guards _countryProducts; kept separate from _syncRoot because building a product list
        /// calls GetCountryInfo, which then takes _syncRoot inside this lock.
        /// </summary>
        private static readonly object _syncGetCountries = new object( );
        #endregion

        #region United States 

        /// <summary>
        /// Creates the USA list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateUSAList( )
        {
            // Keys are two-letter postal codes. Several of them (AL, MA, MS, MT, PA, PR) also
            // appear in the Brazil table, so a bare code can match more than one country.
            var usa = new CountryInfo( CountryType.USA );
            usa.Add( "AK", "ALASKA" );
            usa.Add( "AL", "ALABAMA" );
            usa.Add( "AR", "ARKANSAS" );
            usa.Add( "AZ", "ARIZONA" );
            usa.Add( "CA", "CALIFORNIA" );
            usa.Add( "CO", "COLORADO" );
            usa.Add( "CT", "CONNECTICUT" );
            // DC, PR and VI are included alongside the states, so IsStateValid accepts them for
            // USA.
            usa.Add( "DC", "DISTRICT_OF_COLUMBIA" );
            usa.Add( "DE", "DELAWARE" );
            usa.Add( "FL", "FLORIDA" );
            usa.Add( "GA", "GEORGIA" );
            usa.Add( "HI", "HAWAII" );
            usa.Add( "IA", "IOWA" );
            usa.Add( "ID", "IDAHO" );
            usa.Add( "IL", "ILLINOIS" );
            usa.Add( "IN", "INDIANA" );
            usa.Add( "KS", "KANSAS" );
            usa.Add( "KY", "KENTUCKY" );
            usa.Add( "LA", "LOUISIANA" );
            usa.Add( "MA", "MASSACHUSETTS" );
            usa.Add( "MD", "MARYLAND" );
            usa.Add( "ME", "MAINE" );
            usa.Add( "MI", "MICHIGAN" );
            usa.Add( "MN", "MINNESOTA" );
            usa.Add( "MO", "MISSOURI" );
            usa.Add( "MS", "MISSISSIPPI" );
            usa.Add( "MT", "MONTANA" );
            usa.Add( "NC", "NORTH_CAROLINA" );
            usa.Add( "ND", "NORTH_DAKOTA" );
            usa.Add( "NE", "NEBRASKA" );
            usa.Add( "NH", "NEW_HAMPSHIRE" );
            usa.Add( "NJ", "NEW_JERSEY" );
            usa.Add( "NM", "NEW_MEXICO" );
            usa.Add( "NV", "NEVADA" );
            usa.Add( "NY", "NEW_YORK" );
            usa.Add( "OH", "OHIO" );
            usa.Add( "OK", "OKLAHOMA" );
            usa.Add( "OR", "OREGON" );
            usa.Add( "PA", "PENNSYLVANIA" );
            usa.Add( "PR", "PUERTO_RICO" );
            usa.Add( "RI", "RHODE_ISLAND" );
            usa.Add( "SC", "SOUTH_CAROLINA" );
            usa.Add( "SD", "SOUTH_DAKOTA" );
            usa.Add( "TN", "TENNESSEE" );
            usa.Add( "TX", "TEXAS" );
            usa.Add( "UT", "UTAH" );
            usa.Add( "VA", "VIRGINIA" );
            usa.Add( "VI", "VIRGIN_ISLANDS" );
            usa.Add( "VT", "VERMONT" );
            usa.Add( "WA", "WASHINGTON" );
            usa.Add( "WI", "WISCONSIN" );
            usa.Add( "WV", "WEST_VIRGINIA" );
            usa.Add( "WY", "WYOMING" );
            return usa;
        }
        #endregion

        #region Canada

        /// <summary>
        /// Creates the canada list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateCanadaList( )
        {
            // Four of the codes come from the public constants at the top of the class, so the
            // table and callers comparing against those constants stay in step.
            var canada = new CountryInfo( CountryType.Canada );
            canada.Add( "AB", "ALBERTA" );
            canada.Add( "BC", "BRITISH_COLUMBIA" );
            canada.Add( "MB", "MANITOBA" );
            canada.Add( "NB", "NEW_BRUNSWICK" );
            // The "NL" constant is also used as the only key in the Netherlands table, so changing
            // its value changes both tables.
            canada.Add( CANADA_NEWFL_AND_LAB_CODE, "NEWFOUNDLAND_AND_LABRADOR" );
            canada.Add( "NS", "NOVA_SCOTIA" );
            canada.Add( CANADA_NW_TERRITORIES_CODE, "NORTHWEST_TERRITORIES" );
            canada.Add( CANADA_NUNAVUT_CODE, "NUNAVUT" );
            canada.Add( CANADA_ONTARIO_CODE, "ONTARIO" );
            canada.Add( "PE", "PRINCE_EDWARD_ISLAND" );
            canada.Add( "QC", "PROVINCE_OF_QUEBEC" );
            canada.Add( "SK", "SASKATCHEWAN" );
            canada.Add( CANADA_YUKON_TER_CODE, "YUKON_TERRITORY" );
            return canada;
        }
        #endregion Canada

        #region UK
        /// <summary>
        /// Creates the uk list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateUKList( )
        {
            // The entries fall into blank-line separated blocks. GetUKCountryShortAbbrev maps each
            // block to a region code, so any county added here also needs a matching case there,
            // or it maps to an empty string.
            var uk = new CountryInfo( CountryType.UnitedKingdom );

            // This block is the set that GetUKCountryShortAbbrev maps to "EN".
            uk.Add( "BDF", "BEDFORDSHIRE" );
            uk.Add( "BRK", "BERKSHIRE" );
            uk.Add( "BST", "BRISTOL" );
            uk.Add( "BKM", "BUCKINGHAMSHIRE" );
            uk.Add( "CAM", "CAMBRIDGESHIRE" );
            uk.Add( "CHS", "CHESHIRE" );
            uk.Add( "CLV", "CLEVELAND" );
            uk.Add( "LND", "LONDON" );
            uk.Add( "CON", "CORNWALL" );
            uk.Add( "CMA", "CUMBRIA" );
            uk.Add( "DBY", "DERBYSHIRE" );
            uk.Add( "DEV", "DEVON" );
            uk.Add( "DOR", "DORSET" );
            uk.Add( "DUR", "DURHAM" );
            uk.Add( "ERY", "EAST_RIDING_OF_YORKSHIRE" );
            uk.Add( "SXE", "EAST_SUSSEX" );
            uk.Add( "ESS", "ESSEX" );
            uk.Add( "GLS", "GLOUCESTERSHIRE" );
            uk.Add( "GTM", "GREATER_MANCHESTER" );
            uk.Add( "HAM", "HAMPSHIRE" );
            uk.Add( "HEF", "HEREFORDSHIRE" );
            uk.Add( "HRT", "HERTFORDSHIRE" );
            uk.Add( "IOW", "ISLE_OF_WIGHT" );
            uk.Add( "KEN", "KENT" );
            uk.Add( "LAN", "LANCASHIRE" );
            uk.Add( "LEI", "LEICESTERSHIRE" );
            uk.Add( "LIN", "LINCOLNSHIRE" );
            uk.Add( "MDX", "MIDDLESEX" );
            uk.Add( "MSY", "MERSEYSIDE" );
            uk.Add( "NFK", "NORFOLK" );
            uk.Add( "NTH", "NORTHAMPTONSHIRE" );
            uk.Add( "NBL", "NORTHUMBERLAND" );
            uk.Add( "NYK", "NORTH_YORKSHIRE" );
            uk.Add( "NTT", "NOTTINGHAMSHIRE" );
            uk.Add( "OXF", "OXFORDSHIRE" );
            uk.Add( "RUT", "RUTLAND" );
            uk.Add( "SAL", "SHROPSHIRE" );
            uk.Add( "SOM", "SOMERSET" );
            uk.Add( "SYK", "SOUTH_YORKSHIRE" );
            uk.Add( "STS", "STAFFORDSHIRE" );
            uk.Add( "SFK", "SUFFOLK" );
            uk.Add( "SRY", "SURREY" );
            uk.Add( "TEE", "TEESSIDE" );
            uk.Add( "TWR", "TYNE_AND_WEAR" );
            uk.Add( "WAR", "WARWICKSHIRE" );
            uk.Add( "WMD", "WEST_MIDLANDS" );
            uk.Add( "SXW", "WEST_SUSSEX" );
            uk.Add( "WYK", "WEST_YORKSHIRE" );
            uk.Add( "WIL", "WILTSHIRE" );
            uk.Add( "WOR", "WORCESTERSHIRE" );

            // This block is the set that GetUKCountryShortAbbrev maps to "NI".
            uk.Add( "ANT", "ANTRIM" );
            uk.Add( "ARM", "ARMAGH" );
            uk.Add( "DOW", "DOWN" );
            uk.Add( "FER", "FERMANAGH" );
            uk.Add( "LDY", "LONDONDERRY" );
            uk.Add( "TYR", "TYRONE" );
            uk.Add( "BLF", "BELFAST" );

            // This block and the four city entries after it are the set that
            // GetUKCountryShortAbbrev maps to "SC".
            uk.Add( "ABD", "ABERDEENSHIRE" );
            uk.Add( "ANS", "ANGUS" );
            uk.Add( "AAB", "ARGYLL_AND_BUTE" );
            uk.Add( "AAA", "AYRSHIRE_AND_ARRAN" );
            uk.Add( "BAN", "BANFFSHIRE" );
            uk.Add( "BEW", "BERWICKSHIRE" );
            uk.Add( "CAI", "CAITHNESS" );
            uk.Add( "CLK", "CLACKMANNAN" );
            uk.Add( "DUM", "DUMFRIES" );
            uk.Add( "DNB", "DUNBARTONSHIRE" );
            uk.Add( "ELN", "EAST_LOTHIAN" );
            uk.Add( "FIF", "FIFE" );
            uk.Add( "INV", "INVERNESS" );
            uk.Add( "KCD", "KINCARDINESHIRE" );
            uk.Add( "KRS", "KINROSS_SHIRE" );
            uk.Add( "KKD", "KIRKCUDBRIGHTSHIRE" );
            uk.Add( "LKS", "LANARKSHIRE" );
            uk.Add( "MLN", "MIDLOTHIAN" );
            uk.Add( "MRY", "MORAY" );
            uk.Add( "NAI", "NAIRN" );
            uk.Add( "OKI", "ORKNEY" );
            uk.Add( "PAK", "PERTH_AND_KINROSS" );
            uk.Add( "RFW", "RENFREWSHIRE" );
            uk.Add( "ROC", "ROSS_AND_CROMARTY" );
            uk.Add( "REL", "ROXBURGH_ETTRICK_AND_LAUDERDALE" );
            uk.Add( "SHI", "SHETLAND" );
            uk.Add( "SAF", "STIRLING_AND_FALKIRK" );
            uk.Add( "SUT", "SUTHERLAND" );
            uk.Add( "SOK", "THE_STEWARTRY_OF_KIRKCUDBRIGHT" );
            uk.Add( "WLN", "WEST_LOTHIAN" );
            uk.Add( "WIS", "WESTERN_ISLES" );
            uk.Add( "WIG", "WIGTOWN" );

            // These city codes fall into the same "SC" case group as the block above.
            uk.Add( "COA", "ABERDEEN" );
            uk.Add( "COG", "GLASGOW" );
            uk.Add( "COD", "DUNDEE" );
            uk.Add( "COE", "EDINBURGH" );

            // This block is the set that GetUKCountryShortAbbrev maps to "WA". "WA" is also a key
            // in both the USA and Australia tables.
            uk.Add( "CWD", "CLWYD" );
            uk.Add( "DFD", "DYFED" );
            uk.Add( "MGM", "MID_GLAMORGAN" );
            uk.Add( "SGM", "SOUTH_GLAMORGAN" );
            uk.Add( "WGM", "WEST_GLAMORGAN" );
            uk.Add( "GWE", "GWENT" );
            uk.Add( "GWY", "GWYNEDD" );
            uk.Add( "POW", "POWYS" );
            return uk;
        }
        #endregion

        #region Ireland
        /// <summary>
        /// Creates the ireland list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateIrelandList( )
        {
            // Keys are three-letter county codes. None of them is repeated within this table.
            var ireland = new CountryInfo( CountryType.Ireland );
            ireland.Add( "CAR", "CARLOW" );
            ireland.Add( "CAV", "CAVAN" );
            ireland.Add( "CLA", "CLARE" );
            ireland.Add( "COR", "CORK" );
            ireland.Add( "DON", "DONEGAL" );
            ireland.Add( "DUB", "DUBLIN" );
            ireland.Add( "GAL", "GALWAY" );
            ireland.Add( "KER", "KERRY" );
            ireland.Add( "KID", "KILDARE" );
            ireland.Add( "KIK", "KILKENNY" );
            ireland.Add( "LEX", "LAOIS" );
            ireland.Add( "LET", "LEITRIM" );
            ireland.Add( "LIM", "LIMERICK" );
            ireland.Add( "LOG", "LONGFORD" );
            ireland.Add( "LOU", "LOUTH" );
            ireland.Add( "MAY", "MAYO" );
            ireland.Add( "MEA", "MEATH" );
            ireland.Add( "MOG", "MONAGHAN" );
            ireland.Add( "OFF", "OFFALY" );
            ireland.Add( "ROS", "ROSCOMMON" );
            ireland.Add( "SLI", "SLIGO" );
            ireland.Add( "TIP", "TIPPERARY" );
            ireland.Add( "WAT", "WATERFORD" );
            ireland.Add( "WEM", "WESTMEATH" );
            ireland.Add( "WEX", "WEXFORD" );
            ireland.Add( "WIC", "WICKLOW" );
            return ireland;
        }
        #endregion

        #region Netherlands
        /// <summary>
        /// Creates the netherlands list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateNetherlandsList( )
        {
            // Holds one entry, so IsStateInCountry for Netherlands is true only for the value of
            // CANADA_NEWFL_AND_LAB_CODE.
            var netherlands = new CountryInfo( CountryType.Netherlands );
            // Keyed by the shared constant, so the Canada and Netherlands tables share this key.
            netherlands.Add( CANADA_NEWFL_AND_LAB_CODE, "NETHERLANDS" );
            return netherlands;
        }
        #endregion

        #region France
        /// <summary>
        /// Creates the france list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateFranceList( )
        {
            // One entry keyed by the country's own two-letter code, so that code is the only
            // abbreviation IsStateInCountry accepts for France.
            var france = new CountryInfo( CountryType.France );
            france.Add( "FR", "FRANCE" );
            return france;
        }
        #endregion

        #region Belgium
        /// <summary>
        /// Creates the belgium list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateBelgiumList( )
        {
            // Same single-entry form as France, with "BE" as the only key.
            var belgium = new CountryInfo( CountryType.Belgium );
            belgium.Add( "BE", "BELGIUM" );
            return belgium;
        }
        #endregion

        #region Australia
        /// <summary>
        /// Creates the australia list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateAustraliaList( )
        {
            // Mixes two- and three-letter keys. "SA" and "WA" are also keys in other tables.
            var australia = new CountryInfo( CountryType.Australia );
            australia.Add( "ACT", "AUSTRALIAN_CAPITAL_TERRITORY" );
            australia.Add( "NSW", "AUS_NEW_SOUTH_WALES" );
            // Reuses the Canadian "NT" constant as its key, so that constant's value also controls
            // this entry.
            australia.Add( CANADA_NW_TERRITORIES_CODE, "AUS_NORTHERN_TERRITORY" );
            australia.Add( "QLD", "AUS_QUEENSLAND" );
            australia.Add( "SA", "AUS_SOUTH_AUSTRALIA" );
            australia.Add( "TAS", "AUS_TASMANIA" );
            australia.Add( "VIC", "AUS_VICTORIA" );
            australia.Add( "WA", "AUS_WESTERN_AUSTRALIA" );
            return australia;
        }
        #endregion

        #region Brazil
        /// <summary>
        /// Creates the brazil list.
        /// </summary>
        /// <returns></returns>
        private static CountryInfo CreateBrazilList( )
        {
            // The name keys carry a BRAZIL_ prefix, which keeps them apart from the USA names that
            // share the same two-letter codes.
            var brazil = new CountryInfo( CountryType.Brazil );
            // "PE" here is also the Canadian key for Prince Edward Island.
            brazil.Add( "AC", "BRAZIL_ACRE" );
            brazil.Add( "AL", "BRAZIL_ALAGOAS" );
            brazil.Add( "AP", "BRAZIL_AMAPA" );
            brazil.Add( "AM", "BRAZIL_AMAZONAS" );
            brazil.Add( "BA", "BRAZIL_BAHIA" );
            brazil.Add( "CE", "BRAZIL_CEARA" );
            brazil.Add( "DF", "BRAZIL_DISTRITO_FEDERAL" );
            brazil.Add( "ES", "BRAZIL_ESPIRITO_SANTO" );
            brazil.Add( "GO", "BRAZIL_GOIAS" );
            brazil.Add( "MA", "BRAZIL_MARANHAO" );
            brazil.Add( "MT", "BRAZIL_MATO_GROSSO" );
            brazil.Add( "MS", "BRAZIL_MATO_GROSSO_DO_SUL" );
            brazil.Add( "MG", "BRAZIL_MINAS_GERAIS" );
            brazil.Add( "PA", "BRAZIL_PARA" );
            brazil.Add( "PB", "BRAZIL_PARAIBA" );
            brazil.Add( "PR", "BRAZIL_PARANA" );
            brazil.Add( "PE", "BRAZIL_PERNAMBUCO" );
            brazil.Add( "PI", "BRAZIL_PIAUI" );
            brazil.Add( "RJ", "BRAZIL_RIO_DE_JANEIRO" );
            brazil.Add( "RN", "BRAZIL_RIO_GRANDE_DO_NORTE" );
            brazil.Add( "RS", "BRAZIL_RIO_GRANDE_DO_SUL" );
            brazil.Add( "RO", "BRAZIL_RONDONIA" );
            brazil.Add( "RR", "BRAZIL_RORAIMA" );
            brazil.Add( "SC", "BRAZIL_SANTA_CATARINA" );
            brazil.Add( "SP", "BRAZIL_SAO_PAULO" );
            brazil.Add( "SE", "BRAZIL_SERGIPE" );
            brazil.Add( "TO", "BRAZIL_TOCANTINS" );
            return brazil;
        }
        #endregion

        #region getCountryProduct
        /// <summary>
        /// Gets the country info.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <returns></returns>
        public static CountryInfo GetCountryInfo( CountryType country )
        {
            // The check and the insert below must run under one lock. Otherwise two callers could
            // both miss the cache and the second Add would find the key already present.
            lock ( _syncRoot )
            {
                CountryInfo countryInfo;
                // On a hit, the cached instance is returned as is. Every caller therefore shares
                // one CountryInfo per country and sees any change made to it.
                if ( !_countries.TryGetValue( country, out countryInfo ) )
                {
                    // A country type with no case here (for example CountryType.Unknown) leaves
                    // countryInfo as TryGetValue set it. That value is still cached and returned,
                    // which is why most callers below test for null.
                    switch ( country )
                    {
                        case CountryType.USA:
                            countryInfo = CreateUSAList( );
                            break;
                        case CountryType.Canada:
                            countryInfo = CreateCanadaList( );
                            break;
                        case CountryType.Australia:
                            countryInfo = CreateAustraliaList( );
                            break;
                        case CountryType.Belgium:
                            countryInfo = CreateBelgiumList( );
                            break;
                        case CountryType.Brazil:
                            countryInfo = CreateBrazilList( );
                            break;
                        case CountryType.France:
                            countryInfo = CreateFranceList( );
                            break;
                        // Germany, NewZealand and Spain get empty tables. IsStateInCountry is
                        // false for them whatever the abbreviation, but IsStateValid still accepts
                        // any state for them through the Global check.
                        case CountryType.Germany:
                            countryInfo = new CountryInfo( CountryType.Germany );
                            break;
                        case CountryType.Ireland:
                            countryInfo = CreateIrelandList( );
                            break;
                        case CountryType.Netherlands:
                            countryInfo = CreateNetherlandsList( );
                            break;
                        case CountryType.NewZealand:
                            countryInfo = new CountryInfo( CountryType.NewZealand );
                            break;
                        case CountryType.Spain:
                            countryInfo = new CountryInfo( CountryType.Spain );
                            break;
                        case CountryType.UnitedKingdom:
                            countryInfo = CreateUKList( );
                            break;
                    }
                    // Runs only after a cache miss inside the lock, so the key is never already
                    // present here.
                    _countries.Add( country, countryInfo );
                }

                // Returned inside the lock, but the object itself is shared and is not protected
                // once the caller has it.
                return countryInfo;
            }
        }

        /// <summary>
        /// Creates the USA can list.
        /// </summary>
        /// <returns></returns>
        private static Countries CreateUSACANList( )
        {
            // Only reached from GetCountries while _syncGetCountries is held. The GetCountryInfo
            // calls then take _syncRoot, so the lock order is always the product lock first, then
            // the country lock.
            var countries = new Countries( );
            // Uses the shared cached tables rather than building new ones, so the USACAN group and
            // the per-country cache hold the same instances.
            CountryInfo countryInfo = GetCountryInfo( CountryType.USA );
            countries.Add( CountryType.USA, countryInfo );
            countryInfo = GetCountryInfo( CountryType.Canada );
            countries.Add( CountryType.Canada, countryInfo );
            return countries;
        }

        /// <summary>
        /// Creates the international list.
        /// </summary>
        /// <returns></returns>
        private static Countries CreateInternationalList( )
        {
            // Gathers the ten non-North-American tables through GetCountryInfo, in the order added
            // here. The Global group therefore shares its instances with the per-country cache, as
            // USACAN does.
            var countries = new Countries( );
            CountryInfo countryInfo = GetCountryInfo( CountryType.UnitedKingdom );
            countries.Add( CountryType.UnitedKingdom, countryInfo );
            countryInfo = GetCountryInfo( CountryType.Ireland );
            countries.Add( CountryType.Ireland, countryInfo );
            countryInfo = GetCountryInfo( CountryType.Netherlands );
            countries.Add( CountryType.Netherlands, countryInfo );
            countryInfo = GetCountryInfo( CountryType.France );
            countries.Add( CountryType.France, countryInfo );
            countryInfo = GetCountryInfo( CountryType.Belgium );
            countries.Add( CountryType.Belgium, countryInfo );
            countryInfo = GetCountryInfo( CountryType.Australia );
            countries.Add( CountryType.Australia, countryInfo );
            countryInfo = GetCountryInfo( CountryType.Germany );
            countries.Add( CountryType.Germany, countryInfo );
            countryInfo = GetCountryInfo( CountryType.NewZealand );
            countries.Add( CountryType.NewZealand, countryInfo );
            countryInfo = GetCountryInfo( CountryType.Spain );
            countries.Add( CountryType.Spain, countryInfo );
            countryInfo = GetCountryInfo( CountryType.Brazil );
            countries.Add( CountryType.Brazil, countryInfo );
            return countries;
        }

        //--------------------------------------
        // GetCountryProduct
        //--------------------------------------
        /// <summary>
        /// Gets the countries.
        /// </summary>
        /// <param name="countryProduct">The country product.</param>
        /// <returns></returns>
        public static Countries GetCountries( CountryProductType countryProduct )
        {
            // Same build-once pattern as GetCountryInfo, but under its own lock, so a request for
            // a product list does not hold _syncRoot while the list is being assembled.
            lock ( _syncGetCountries )
            {
                Countries countries;
                // A cache hit returns the same Countries object to every caller.
                if ( !_countryProducts.TryGetValue( countryProduct, out countries ) )
                {
                    // A product type other than USACAN or Global has no case. Whatever TryGetValue
                    // left in countries is cached and returned, and GuessState tests that result
                    // for null.
                    switch ( countryProduct )
                    {
                        case CountryProductType.USACAN:
                            countries = CreateUSACANList( );
                            break;
                        case CountryProductType.Global:
                            countries = CreateInternationalList( );
                            break;
                    }

                    // Reached only after a miss under the lock, so this Add never meets a
                    // duplicate key.
                    _countryProducts.Add( countryProduct, countries );
                }
                return countries;
            }
        }
        #endregion

        #region guessState
        /// <summary>
        /// Guesses the state.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="abbreviation">The abbreviation.</param>
        /// <param name="ct">The ct.</param>
        /// <returns></returns>
        public static StateInfo GuessState( CountryProductType product, string abbreviation, out CountryType ct )
        {
            // Building the product list here may also build and cache the country tables it
            // contains.
            Countries countries = GetCountries( product );
            // Assigned before the null test so the out parameter has a defined value, Unknown, on
            // the fallback path too.
            ct = CountryType.Unknown;
            // When the product list exists, both the result and ct come entirely from
            // Countries.GuessState.
            if ( countries != null )
                return countries.GuessState( abbreviation, out ct );

            // If the don't find it we give them the empty state
            return StateInfo.EmptyState;
        }
        #endregion

        #region GetStateNameFromAbbrev
        /// <summary>
        /// Gets the name of the state name from abbrev.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <param name="abbreviation">The abbreviation.</param>
        /// <returns></returns>
        public static string GetStateNameFromAbbrev( CountryType country, string abbreviation )
        {
            // A country with no table case comes back as null, which the test below turns into a
            // null result.
            CountryInfo countryInfo = GetCountryInfo( country );
            StateInfo stateInfo;
            // Null is returned both when the country has no table and when the abbreviation is not
            // one of its keys. Callers cannot tell these two cases apart.
            if ( countryInfo != null && countryInfo.TryGetValue( abbreviation, out stateInfo ) )
            {
                return stateInfo.DisplayName;
            }
            // Callers must handle null here. An empty string comes back only when the matched
            // entry's name key is empty, because DisplayName returns the key unchanged in that
            // case.
            return null;
        }
        #endregion GetStateNameFromAbbrev

        #region GetUKCountryShortAbbrev
        /// <summary>
        /// Gets the UK country short abbrev.
        /// </summary>
        /// <param name="stateAbbreviation">The state abbreviation.</param>
        /// <returns></returns>
        public static string GetUKCountryShortAbbrev( string stateAbbreviation )
        {
            // Maps a UK county code from CreateUKList to a region code. For example, "KEN" falls
            // in the first group and returns "EN", while "POW" returns "WA". A null argument
            // matches no case and falls through to the empty string.
            switch ( stateAbbreviation )
            {
                // The case groups match the blank-line blocks of CreateUKList one for one, except
                // that the "SC" group also takes in the four city codes.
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
                    // These four region codes are also the values that the private
                    // GuessCountryFromStateAbbrev overload recognises as United Kingdom.
                    return "EN";
                case "ANT":
                case "ARM":
                case "DOW":
                case "FER":
                case "LDY":
                case "TYR":
                case "BLF":
                    return "NI";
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
            // Also returned for codes of other countries, such as the Irish "DUB". An empty result
            // therefore only means the code is not a known UK county.
            return string.Empty;
        }

        #endregion GetUKCountryShortAbbrev

        #region GetStateAbbrevFromName
        /// <summary>
        /// Gets the state abbrev from name.
        /// </summary>
        /// <param name="countryType">Type of the country.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetStateAbbrevFromName( CountryType countryType, string name )
        {
            // Reverse lookup by name. It scans the whole table, so its cost grows with the number
            // of entries in the country.
            CountryInfo countryInfo = GetCountryInfo( countryType );
            if ( countryInfo != null )
            {
                // Entries are checked in the order Values yields them, and the first match wins.
                foreach ( StateInfo stateInfo in countryInfo.Values )
                {
                    // Compares against the resolved display name, not the stored key, using the
                    // current culture and ignoring case. So "ontario" matches only if the resource
                    // lookup for ONTARIO yields that text in the active culture.
                    if ( string.Compare( stateInfo.DisplayName, name, System.StringComparison.CurrentCultureIgnoreCase ) == 0 )
                        return stateInfo.Abbreviation;
                }
            }

            // Null also results when the country has no table, or when its table is empty, as for
            // Germany.
            return null;
        }
        #endregion GetStateAbbrevFromName

        #region GuessCountryFromStateAbbrev
        /// <summary>
        /// Guesses the country from state abbrev.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="preferredCountry">The preferred country.</param>
        /// <param name="abbreviation">The abbreviation.</param>
        /// <returns></returns>
        public static CountryType GuessCountryFromStateAbbrev( CountryProductType product, CountryType preferredCountry, string abbreviation )
        {
            // The preferred country is tried first, and this settles codes that occur in more than
            // one table. For example, "AL" with preferred Brazil returns Brazil even though "AL"
            // is also a USA key.
            if ( IsStateInCountry( preferredCountry, abbreviation ) )
                return preferredCountry;
            // If the code is not in the preferred country, the choice falls back to the
            // product-wide guess, which ignores the preference.
            return GuessCountryFromStateAbbrev( product, abbreviation );
        }

        /// <summary>
        /// Guesses the country from state abbrev.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="abbreviation">The abbreviation.</param>
        /// <returns></returns>
        private static CountryType GuessCountryFromStateAbbrev( CountryProductType product, string abbreviation )
        {
            // Filled by GuessState, which sets it to Unknown when the product list is missing.
            CountryType ct;
            var state = GuessState( product, abbreviation, out ct );
            // Both conditions are needed, because GuessState can return EmptyState (not null)
            // together with an Unknown country.
            if ( state != null && ct != CountryType.Unknown )
                return ct;

            // For United Kingdom
            if ( abbreviation == "EN" || abbreviation == "NI" || abbreviation == "SC" || abbreviation == "WA" )
            {
                // Accepts the region codes produced by GetUKCountryShortAbbrev. This covers values
                // already reduced to a region, not only county codes. It is only reached when the
                // product lookup above did not yield a known country.
                return CountryType.UnitedKingdom;
            }

            // Unknown is the result for anything not found in the product list and not a UK region
            // code, including null.
            return CountryType.Unknown;
        }
        #endregion

        #region IsStateInCountry
        /// <summary>
        /// Determines whether [is state in country].
        /// </summary>
        /// <param name="country">The country.</param>
        /// <param name="abbreviation">The abbreviation.</param>
        /// <returns>
        ///   <c>true</c> if [is state in country] [the specified country]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsStateInCountry( CountryType country, string abbreviation )
        {
            // Country types without a table case give null here, so the method returns false
            // rather than throwing.
            CountryInfo countryInfo = GetCountryInfo( country );
            StateInfo stateInfo;
            // Exact key lookup in the one country's table. For example, "NT" is true for Canada
            // and for Australia, since both use the same constant as a key.
            return ( countryInfo != null && countryInfo.TryGetValue( abbreviation, out stateInfo ) );
        }

        /// <summary>
        /// Gets the type of the country product type from country.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <returns></returns>
        private static CountryProductType GetCountryProductTypeFromCountry( CountryType country )
        {
            // USA and Canada go to USACAN and the listed overseas countries to Global.
            // IsStateValid relies on this split to decide which countries get a real table check.
            switch ( country )
            {
                case CountryType.USA:
                case CountryType.Canada:
                    return CountryProductType.USACAN;

                case CountryType.UnitedKingdom:
                case CountryType.Ireland:
                case CountryType.Netherlands:
                case CountryType.France:
                case CountryType.Germany:
                case CountryType.Spain:
                case CountryType.Brazil:
                case CountryType.Australia:
                case CountryType.NewZealand:
                    return CountryProductType.Global;

                // Every other value, including Unknown, is treated as USACAN. For such values
                // IsStateValid goes on to the table lookup instead of accepting the state
                // outright.
                default:
                    return CountryProductType.USACAN;
            }

        }

        /// <summary>
        /// Determines whether [is state valid] [the specified state].
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="country">The country.</param>
        /// <returns>
        ///   <c>true</c> if [is state valid] [the specified state]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsStateValid( string state, CountryType country )
        {
            // Look to see if the person has sepecfied a state. ( Not required )
            if ( string.IsNullOrEmpty( state ) )
                return true;

            // An unknown country cannot be checked, so any non-empty state is accepted. This test
            // also runs before GetCountryInfo, which has no case for Unknown.
            if ( country == CountryType.Unknown )
                return true;

            // Special treatment for International countries.
            if ( CountryProductType.Global == GetCountryProductTypeFromCountry( country ) )
                return true;

            // Try to locate the state in our country items lists
            if ( GetCountryInfo( country ).ContainsKey( state ) )
                return true;

            // Reached only for a USACAN-classed country whose table lacks the key. For example,
            // ("ZZ", USA) is false, while ("ZZ", France) was already accepted above through the
            // Global check.
            return false;
        }

        /// <summary>
        /// Gets the list of Canadian project state codes.
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSolveLioCanadianProjectStateCodes( )
        {
            // A new list is built on each call, so callers may change the returned list without
            // affecting later calls.
            return new List<string> { "60", "61", "64" };
        }
        #endregion
    }
}
