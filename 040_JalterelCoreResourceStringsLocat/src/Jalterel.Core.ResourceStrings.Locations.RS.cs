/*
 * Exposes one read-only static string property per resource key, and each getter passes its own
 * name, via nameof, to RC.GetStr and returns the text it gets back. RS holds no state, so every
 * read repeats the lookup through the single ResourceBase that RC builds on first use. The
 * property name is the whole contract: the resource entry must carry the identifier's spelling,
 * including prefixes and underscores. Callers that need the culture or format-argument overloads
 * call RC directly and pass nameof of the RS property as the key.
 */
namespace Jalterel.Core.ResourceStrings.Locations
{
    /// <summary>
    /// This is a strongly typed resource key class.
    /// This makes resource string access easier within code -- 
    /// access is mostly compile time safe; one exception is
    /// that the resource file must exist in the correct namespace
    /// for the access to function.
    /// </summary>
    public static class RS
    {
        /// <summary>
        /// The first read of any property here calls RC.GetStr, which runs RC's static constructor
        /// once, so the ResourceBase exists before the first lookup; the runtime runs that
        /// constructor only once even under concurrent first access.
        /// </summary>
        public static string ABERDEEN =>
            RC.GetStr(nameof(ABERDEEN));

        /// <summary>
        /// ABERDEENSHIRE is a separate key, not a variant of ABERDEEN, because the key passed is
        /// the whole identifier, so each needs its own resource entry.
        /// </summary>
        public static string ABERDEENSHIRE =>
            RC.GetStr(nameof(ABERDEENSHIRE));

        public static string ALABAMA =>
            RC.GetStr(nameof(ALABAMA));

        public static string ALASKA =>
            RC.GetStr(nameof(ALASKA));

        public static string ALBERTA =>
            RC.GetStr(nameof(ALBERTA));

        public static string ANGUS =>
            RC.GetStr(nameof(ANGUS));

        public static string ANTRIM =>
            RC.GetStr(nameof(ANTRIM));

        /// <summary>
        /// nameof keeps underscores as written, so this looks up ARGYLL_AND_BUTE; an entry named
        /// with spaces instead would not match.
        /// </summary>
        public static string ARGYLL_AND_BUTE =>
            RC.GetStr(nameof(ARGYLL_AND_BUTE));

        public static string ARIZONA =>
            RC.GetStr(nameof(ARIZONA));

        public static string ARKANSAS =>
            RC.GetStr(nameof(ARKANSAS));

        public static string ARMAGH =>
            RC.GetStr(nameof(ARMAGH));

        /// <summary>
        /// The AUS_ prefix is part of the key, since nameof yields the full identifier; an entry
        /// named without it will not be found by this getter.
        /// </summary>
        public static string AUS_NEW_SOUTH_WALES =>
            RC.GetStr(nameof(AUS_NEW_SOUTH_WALES));

        public static string AUS_NORTHERN_TERRITORY =>
            RC.GetStr(nameof(AUS_NORTHERN_TERRITORY));

        public static string AUS_QUEENSLAND =>
            RC.GetStr(nameof(AUS_QUEENSLAND));

        public static string AUS_SOUTH_AUSTRALIA =>
            RC.GetStr(nameof(AUS_SOUTH_AUSTRALIA));

        public static string AUS_TASMANIA =>
            RC.GetStr(nameof(AUS_TASMANIA));

        public static string AUS_VICTORIA =>
            RC.GetStr(nameof(AUS_VICTORIA));

        public static string AUS_WESTERN_AUSTRALIA =>
            RC.GetStr(nameof(AUS_WESTERN_AUSTRALIA));

        /// <summary>
        /// This sits after the AUS_ keys because the list is sorted with an underscore before
        /// letters; order has no effect on lookup. This key has no AUS_ prefix, so its entry does
        /// not follow that group's naming.
        /// </summary>
        public static string AUSTRALIAN_CAPITAL_TERRITORY =>
            RC.GetStr(nameof(AUSTRALIAN_CAPITAL_TERRITORY));

        public static string AYRSHIRE_AND_ARRAN =>
            RC.GetStr(nameof(AYRSHIRE_AND_ARRAN));

        /// <summary>
        /// The returned text depends only on the resource data, so two keys could resolve to
        /// identical text without anything here noticing.
        /// </summary>
        public static string BANFFSHIRE =>
            RC.GetStr(nameof(BANFFSHIRE));

        public static string BEDFORDSHIRE =>
            RC.GetStr(nameof(BEDFORDSHIRE));

        public static string BELFAST =>
            RC.GetStr(nameof(BELFAST));

        /// <summary>
        /// Keys such as BELGIUM share one flat key space with every other key here; RS does not
        /// group or nest them.
        /// </summary>
        public static string BELGIUM =>
            RC.GetStr(nameof(BELGIUM));

        public static string BERKSHIRE =>
            RC.GetStr(nameof(BERKSHIRE));

        public static string BERWICKSHIRE =>
            RC.GetStr(nameof(BERWICKSHIRE));

        /// <summary>
        /// Every BRAZIL_ key keeps its prefix in the resource name. Renaming a property with a
        /// refactoring tool updates its nameof key but not the resx entry, so both must be renamed
        /// together.
        /// </summary>
        public static string BRAZIL_ACRE =>
            RC.GetStr(nameof(BRAZIL_ACRE));

        public static string BRAZIL_ALAGOAS =>
            RC.GetStr(nameof(BRAZIL_ALAGOAS));

        public static string BRAZIL_AMAPA =>
            RC.GetStr(nameof(BRAZIL_AMAPA));

        public static string BRAZIL_AMAZONAS =>
            RC.GetStr(nameof(BRAZIL_AMAZONAS));

        public static string BRAZIL_BAHIA =>
            RC.GetStr(nameof(BRAZIL_BAHIA));

        public static string BRAZIL_CEARA =>
            RC.GetStr(nameof(BRAZIL_CEARA));

        public static string BRAZIL_DISTRITO_FEDERAL =>
            RC.GetStr(nameof(BRAZIL_DISTRITO_FEDERAL));

        public static string BRAZIL_ESPIRITO_SANTO =>
            RC.GetStr(nameof(BRAZIL_ESPIRITO_SANTO));

        public static string BRAZIL_GOIAS =>
            RC.GetStr(nameof(BRAZIL_GOIAS));

        public static string BRAZIL_MARANHAO =>
            RC.GetStr(nameof(BRAZIL_MARANHAO));

        /// <summary>
        /// BRAZIL_MATO_GROSSO and BRAZIL_MATO_GROSSO_DO_SUL are two distinct lookups; the shorter
        /// name does not match the longer entry.
        /// </summary>
        public static string BRAZIL_MATO_GROSSO =>
            RC.GetStr(nameof(BRAZIL_MATO_GROSSO));

        public static string BRAZIL_MATO_GROSSO_DO_SUL =>
            RC.GetStr(nameof(BRAZIL_MATO_GROSSO_DO_SUL));

        public static string BRAZIL_MINAS_GERAIS =>
            RC.GetStr(nameof(BRAZIL_MINAS_GERAIS));

        /// <summary>
        /// BRAZIL_PARA, BRAZIL_PARAIBA and BRAZIL_PARANA differ only in their endings, and each
        /// getter sends its complete identifier, so no prefix matching occurs between them.
        /// </summary>
        public static string BRAZIL_PARA =>
            RC.GetStr(nameof(BRAZIL_PARA));

        public static string BRAZIL_PARAIBA =>
            RC.GetStr(nameof(BRAZIL_PARAIBA));

        public static string BRAZIL_PARANA =>
            RC.GetStr(nameof(BRAZIL_PARANA));

        public static string BRAZIL_PERNAMBUCO =>
            RC.GetStr(nameof(BRAZIL_PERNAMBUCO));

        public static string BRAZIL_PIAUI =>
            RC.GetStr(nameof(BRAZIL_PIAUI));

        public static string BRAZIL_RIO_DE_JANEIRO =>
            RC.GetStr(nameof(BRAZIL_RIO_DE_JANEIRO));

        public static string BRAZIL_RIO_GRANDE_DO_NORTE =>
            RC.GetStr(nameof(BRAZIL_RIO_GRANDE_DO_NORTE));

        public static string BRAZIL_RIO_GRANDE_DO_SUL =>
            RC.GetStr(nameof(BRAZIL_RIO_GRANDE_DO_SUL));

        public static string BRAZIL_RONDONIA =>
            RC.GetStr(nameof(BRAZIL_RONDONIA));

        public static string BRAZIL_RORAIMA =>
            RC.GetStr(nameof(BRAZIL_RORAIMA));

        public static string BRAZIL_SANTA_CATARINA =>
            RC.GetStr(nameof(BRAZIL_SANTA_CATARINA));

        public static string BRAZIL_SAO_PAULO =>
            RC.GetStr(nameof(BRAZIL_SAO_PAULO));

        public static string BRAZIL_SERGIPE =>
            RC.GetStr(nameof(BRAZIL_SERGIPE));

        public static string BRAZIL_TOCANTINS =>
            RC.GetStr(nameof(BRAZIL_TOCANTINS));

        /// <summary>
        /// Each getter is evaluated on every read, because RS caches nothing, so store the value in
        /// a local when it is used repeatedly in a loop.
        /// </summary>
        public static string BRISTOL =>
            RC.GetStr(nameof(BRISTOL));

        public static string BRITISH_COLUMBIA =>
            RC.GetStr(nameof(BRITISH_COLUMBIA));

        public static string BUCKINGHAMSHIRE =>
            RC.GetStr(nameof(BUCKINGHAMSHIRE));

        public static string CAITHNESS =>
            RC.GetStr(nameof(CAITHNESS));

        /// <summary>
        /// Like every property here it uses the one-argument RC overload, so no culture or format
        /// arguments reach BaseResourceClass.GetStr from RS.
        /// </summary>
        public static string CALIFORNIA =>
            RC.GetStr(nameof(CALIFORNIA));

        public static string CAMBRIDGESHIRE =>
            RC.GetStr(nameof(CAMBRIDGESHIRE));

        public static string CARLOW =>
            RC.GetStr(nameof(CARLOW));

        public static string CAVAN =>
            RC.GetStr(nameof(CAVAN));

        public static string CHESHIRE =>
            RC.GetStr(nameof(CHESHIRE));

        public static string CLACKMANNAN =>
            RC.GetStr(nameof(CLACKMANNAN));

        public static string CLARE =>
            RC.GetStr(nameof(CLARE));

        public static string CLEVELAND =>
            RC.GetStr(nameof(CLEVELAND));

        public static string CLWYD =>
            RC.GetStr(nameof(CLWYD));

        public static string COLORADO =>
            RC.GetStr(nameof(COLORADO));

        public static string CONNECTICUT =>
            RC.GetStr(nameof(CONNECTICUT));

        public static string CORK =>
            RC.GetStr(nameof(CORK));

        public static string CORNWALL =>
            RC.GetStr(nameof(CORNWALL));

        public static string CUMBRIA =>
            RC.GetStr(nameof(CUMBRIA));

        public static string DELAWARE =>
            RC.GetStr(nameof(DELAWARE));

        public static string DERBYSHIRE =>
            RC.GetStr(nameof(DERBYSHIRE));

        public static string DEVON =>
            RC.GetStr(nameof(DEVON));

        public static string DISTRICT_OF_COLUMBIA =>
            RC.GetStr(nameof(DISTRICT_OF_COLUMBIA));

        public static string DONEGAL =>
            RC.GetStr(nameof(DONEGAL));

        public static string DORSET =>
            RC.GetStr(nameof(DORSET));

        /// <summary>
        /// The identifier only names the entry; the caller receives whatever
        /// BaseResourceClass.GetStr returns for it, which need not be the text DOWN.
        /// </summary>
        public static string DOWN =>
            RC.GetStr(nameof(DOWN));

        public static string DUBLIN =>
            RC.GetStr(nameof(DUBLIN));

        public static string DUMFRIES =>
            RC.GetStr(nameof(DUMFRIES));

        public static string DUNBARTONSHIRE =>
            RC.GetStr(nameof(DUNBARTONSHIRE));

        public static string DUNDEE =>
            RC.GetStr(nameof(DUNDEE));

        public static string DURHAM =>
            RC.GetStr(nameof(DURHAM));

        public static string DYFED =>
            RC.GetStr(nameof(DYFED));

        public static string EAST_LOTHIAN =>
            RC.GetStr(nameof(EAST_LOTHIAN));

        public static string EAST_RIDING_OF_YORKSHIRE =>
            RC.GetStr(nameof(EAST_RIDING_OF_YORKSHIRE));

        public static string EAST_SUSSEX =>
            RC.GetStr(nameof(EAST_SUSSEX));

        public static string EDINBURGH =>
            RC.GetStr(nameof(EDINBURGH));

        public static string ESSEX =>
            RC.GetStr(nameof(ESSEX));

        public static string FERMANAGH =>
            RC.GetStr(nameof(FERMANAGH));

        public static string FIFE =>
            RC.GetStr(nameof(FIFE));

        /// <summary>
        /// Every property has this same shape, so a new one copied from here needs only its
        /// identifier changed, and nameof then supplies the matching key.
        /// </summary>
        public static string FLORIDA =>
            RC.GetStr(nameof(FLORIDA));

        public static string FRANCE =>
            RC.GetStr(nameof(FRANCE));

        public static string GALWAY =>
            RC.GetStr(nameof(GALWAY));

        public static string GEORGIA =>
            RC.GetStr(nameof(GEORGIA));

        public static string GLASGOW =>
            RC.GetStr(nameof(GLASGOW));

        public static string GLOUCESTERSHIRE =>
            RC.GetStr(nameof(GLOUCESTERSHIRE));

        public static string GREATER_MANCHESTER =>
            RC.GetStr(nameof(GREATER_MANCHESTER));

        public static string GWENT =>
            RC.GetStr(nameof(GWENT));

        public static string GWYNEDD =>
            RC.GetStr(nameof(GWYNEDD));

        public static string HAMPSHIRE =>
            RC.GetStr(nameof(HAMPSHIRE));

        /// <summary>
        /// The nameof expression is fixed at compile time, so no getter here builds a key string at
        /// run time.
        /// </summary>
        public static string HAWAII =>
            RC.GetStr(nameof(HAWAII));

        public static string HEREFORDSHIRE =>
            RC.GetStr(nameof(HEREFORDSHIRE));

        public static string HERTFORDSHIRE =>
            RC.GetStr(nameof(HERTFORDSHIRE));

        /// <summary>
        /// The getter returns RC.GetStr's result unchanged; what happens when an entry is missing
        /// is decided inside BaseResourceClass, not here.
        /// </summary>
        public static string IDAHO =>
            RC.GetStr(nameof(IDAHO));

        public static string ILLINOIS =>
            RC.GetStr(nameof(ILLINOIS));

        public static string INDIANA =>
            RC.GetStr(nameof(INDIANA));

        public static string INVERNESS =>
            RC.GetStr(nameof(INVERNESS));

        public static string IOWA =>
            RC.GetStr(nameof(IOWA));

        public static string ISLE_OF_WIGHT =>
            RC.GetStr(nameof(ISLE_OF_WIGHT));

        public static string KANSAS =>
            RC.GetStr(nameof(KANSAS));

        public static string KENT =>
            RC.GetStr(nameof(KENT));

        public static string KENTUCKY =>
            RC.GetStr(nameof(KENTUCKY));

        public static string KERRY =>
            RC.GetStr(nameof(KERRY));

        public static string KILDARE =>
            RC.GetStr(nameof(KILDARE));

        public static string KILKENNY =>
            RC.GetStr(nameof(KILKENNY));

        public static string KINCARDINESHIRE =>
            RC.GetStr(nameof(KINCARDINESHIRE));

        /// <summary>
        /// Here the underscore splits a single word, so the entry must be KINROSS_SHIRE; it sorts
        /// before KIRKCUDBRIGHTSHIRE because N precedes R.
        /// </summary>
        public static string KINROSS_SHIRE =>
            RC.GetStr(nameof(KINROSS_SHIRE));

        /// <summary>
        /// THE_STEWARTRY_OF_KIRKCUDBRIGHT further down is a different key with its own entry, so
        /// editing one leaves the other's text unchanged.
        /// </summary>
        public static string KIRKCUDBRIGHTSHIRE =>
            RC.GetStr(nameof(KIRKCUDBRIGHTSHIRE));

        public static string LANARKSHIRE =>
            RC.GetStr(nameof(LANARKSHIRE));

        public static string LANCASHIRE =>
            RC.GetStr(nameof(LANCASHIRE));

        public static string LAOIS =>
            RC.GetStr(nameof(LAOIS));

        public static string LEICESTERSHIRE =>
            RC.GetStr(nameof(LEICESTERSHIRE));

        public static string LEITRIM =>
            RC.GetStr(nameof(LEITRIM));

        public static string LIMERICK =>
            RC.GetStr(nameof(LIMERICK));

        public static string LINCOLNSHIRE =>
            RC.GetStr(nameof(LINCOLNSHIRE));

        public static string LONDON =>
            RC.GetStr(nameof(LONDON));

        public static string LONDONDERRY =>
            RC.GetStr(nameof(LONDONDERRY));

        public static string LONGFORD =>
            RC.GetStr(nameof(LONGFORD));

        public static string LOUISIANA =>
            RC.GetStr(nameof(LOUISIANA));

        public static string LOUTH =>
            RC.GetStr(nameof(LOUTH));

        /// <summary>
        /// These members are properties, not constants, so they cannot appear in attribute
        /// arguments or switch case labels; nameof(RS.MAINE) gives the constant key string there.
        /// </summary>
        public static string MAINE =>
            RC.GetStr(nameof(MAINE));

        public static string MANITOBA =>
            RC.GetStr(nameof(MANITOBA));

        public static string MARYLAND =>
            RC.GetStr(nameof(MARYLAND));

        public static string MASSACHUSETTS =>
            RC.GetStr(nameof(MASSACHUSETTS));

        public static string MAYO =>
            RC.GetStr(nameof(MAYO));

        /// <summary>
        /// MEATH and WESTMEATH are unrelated lookups. A misspelled resource entry surfaces only at
        /// run time, because nameof checks the identifier and not the resx file.
        /// </summary>
        public static string MEATH =>
            RC.GetStr(nameof(MEATH));

        public static string MERSEYSIDE =>
            RC.GetStr(nameof(MERSEYSIDE));

        public static string MICHIGAN =>
            RC.GetStr(nameof(MICHIGAN));

        /// <summary>
        /// MID_GLAMORGAN precedes MIDDLESEX because the underscore sorts ahead of D in this list.
        /// </summary>
        public static string MID_GLAMORGAN =>
            RC.GetStr(nameof(MID_GLAMORGAN));

        public static string MIDDLESEX =>
            RC.GetStr(nameof(MIDDLESEX));

        public static string MIDLOTHIAN =>
            RC.GetStr(nameof(MIDLOTHIAN));

        public static string MINNESOTA =>
            RC.GetStr(nameof(MINNESOTA));

        public static string MISSISSIPPI =>
            RC.GetStr(nameof(MISSISSIPPI));

        public static string MISSOURI =>
            RC.GetStr(nameof(MISSOURI));

        public static string MONAGHAN =>
            RC.GetStr(nameof(MONAGHAN));

        public static string MONTANA =>
            RC.GetStr(nameof(MONTANA));

        public static string MORAY =>
            RC.GetStr(nameof(MORAY));

        public static string NAIRN =>
            RC.GetStr(nameof(NAIRN));

        public static string NEBRASKA =>
            RC.GetStr(nameof(NEBRASKA));

        public static string NETHERLANDS =>
            RC.GetStr(nameof(NETHERLANDS));

        public static string NEVADA =>
            RC.GetStr(nameof(NEVADA));

        public static string NEW_BRUNSWICK =>
            RC.GetStr(nameof(NEW_BRUNSWICK));

        public static string NEW_HAMPSHIRE =>
            RC.GetStr(nameof(NEW_HAMPSHIRE));

        public static string NEW_JERSEY =>
            RC.GetStr(nameof(NEW_JERSEY));

        public static string NEW_MEXICO =>
            RC.GetStr(nameof(NEW_MEXICO));

        /// <summary>
        /// NEW_YORK sits before NEWFOUNDLAND_AND_LABRADOR under the same underscore-first order, so
        /// any new NEW_ key belongs in this run.
        /// </summary>
        public static string NEW_YORK =>
            RC.GetStr(nameof(NEW_YORK));

        public static string NEWFOUNDLAND_AND_LABRADOR =>
            RC.GetStr(nameof(NEWFOUNDLAND_AND_LABRADOR));

        public static string NORFOLK =>
            RC.GetStr(nameof(NORFOLK));

        public static string NORTH_CAROLINA =>
            RC.GetStr(nameof(NORTH_CAROLINA));

        public static string NORTH_DAKOTA =>
            RC.GetStr(nameof(NORTH_DAKOTA));

        public static string NORTH_YORKSHIRE =>
            RC.GetStr(nameof(NORTH_YORKSHIRE));

        public static string NORTHAMPTONSHIRE =>
            RC.GetStr(nameof(NORTHAMPTONSHIRE));

        public static string NORTHUMBERLAND =>
            RC.GetStr(nameof(NORTHUMBERLAND));

        public static string NORTHWEST_TERRITORIES =>
            RC.GetStr(nameof(NORTHWEST_TERRITORIES));

        public static string NOTTINGHAMSHIRE =>
            RC.GetStr(nameof(NOTTINGHAMSHIRE));

        public static string NOVA_SCOTIA =>
            RC.GetStr(nameof(NOVA_SCOTIA));

        /// <summary>
        /// Deleting a property breaks its callers at compile time, while deleting only the resx
        /// entry leaves the code compiling, and the gap shows up only when the key is read.
        /// </summary>
        public static string NUNAVUT =>
            RC.GetStr(nameof(NUNAVUT));

        public static string OFFALY =>
            RC.GetStr(nameof(OFFALY));

        public static string OHIO =>
            RC.GetStr(nameof(OHIO));

        public static string OKLAHOMA =>
            RC.GetStr(nameof(OKLAHOMA));

        /// <summary>
        /// To read this text for a given culture, call RC.GetStr(nameof(RS.ONTARIO), cultureName);
        /// a string second argument binds to the culture overload.
        /// </summary>
        public static string ONTARIO =>
            RC.GetStr(nameof(ONTARIO));

        public static string OREGON =>
            RC.GetStr(nameof(OREGON));

        public static string ORKNEY =>
            RC.GetStr(nameof(ORKNEY));

        public static string OXFORDSHIRE =>
            RC.GetStr(nameof(OXFORDSHIRE));

        public static string PENNSYLVANIA =>
            RC.GetStr(nameof(PENNSYLVANIA));

        public static string PERTH_AND_KINROSS =>
            RC.GetStr(nameof(PERTH_AND_KINROSS));

        public static string POWYS =>
            RC.GetStr(nameof(POWYS));

        public static string PRINCE_EDWARD_ISLAND =>
            RC.GetStr(nameof(PRINCE_EDWARD_ISLAND));

        /// <summary>
        /// The key is PROVINCE_OF_QUEBEC and not a bare name, so a key built from a plain name at
        /// run time will not reach this entry.
        /// </summary>
        public static string PROVINCE_OF_QUEBEC =>
            RC.GetStr(nameof(PROVINCE_OF_QUEBEC));

        public static string PUERTO_RICO =>
            RC.GetStr(nameof(PUERTO_RICO));

        public static string RENFREWSHIRE =>
            RC.GetStr(nameof(RENFREWSHIRE));

        public static string RHODE_ISLAND =>
            RC.GetStr(nameof(RHODE_ISLAND));

        public static string ROSCOMMON =>
            RC.GetStr(nameof(ROSCOMMON));

        public static string ROSS_AND_CROMARTY =>
            RC.GetStr(nameof(ROSS_AND_CROMARTY));

        /// <summary>
        /// Long identifiers are used in full as keys; nameof neither shortens nor alters them.
        /// </summary>
        public static string ROXBURGH_ETTRICK_AND_LAUDERDALE =>
            RC.GetStr(nameof(ROXBURGH_ETTRICK_AND_LAUDERDALE));

        public static string RUTLAND =>
            RC.GetStr(nameof(RUTLAND));

        public static string SASKATCHEWAN =>
            RC.GetStr(nameof(SASKATCHEWAN));

        public static string SHETLAND =>
            RC.GetStr(nameof(SHETLAND));

        public static string SHROPSHIRE =>
            RC.GetStr(nameof(SHROPSHIRE));

        public static string SLIGO =>
            RC.GetStr(nameof(SLIGO));

        public static string SOMERSET =>
            RC.GetStr(nameof(SOMERSET));

        /// <summary>
        /// Paired names such as SOUTH_CAROLINA and NORTH_CAROLINA are independent keys, and nothing
        /// derives one from the other.
        /// </summary>
        public static string SOUTH_CAROLINA =>
            RC.GetStr(nameof(SOUTH_CAROLINA));

        public static string SOUTH_DAKOTA =>
            RC.GetStr(nameof(SOUTH_DAKOTA));

        public static string SOUTH_GLAMORGAN =>
            RC.GetStr(nameof(SOUTH_GLAMORGAN));

        public static string SOUTH_YORKSHIRE =>
            RC.GetStr(nameof(SOUTH_YORKSHIRE));

        public static string STAFFORDSHIRE =>
            RC.GetStr(nameof(STAFFORDSHIRE));

        public static string STIRLING_AND_FALKIRK =>
            RC.GetStr(nameof(STIRLING_AND_FALKIRK));

        public static string SUFFOLK =>
            RC.GetStr(nameof(SUFFOLK));

        public static string SURREY =>
            RC.GetStr(nameof(SURREY));

        public static string SUTHERLAND =>
            RC.GetStr(nameof(SUTHERLAND));

        public static string TEESSIDE =>
            RC.GetStr(nameof(TEESSIDE));

        public static string TENNESSEE =>
            RC.GetStr(nameof(TENNESSEE));

        public static string TEXAS =>
            RC.GetStr(nameof(TEXAS));

        /// <summary>
        /// The leading THE_ is part of the key and places it among the T entries rather than under
        /// S or K.
        /// </summary>
        public static string THE_STEWARTRY_OF_KIRKCUDBRIGHT =>
            RC.GetStr(nameof(THE_STEWARTRY_OF_KIRKCUDBRIGHT));

        public static string TIPPERARY =>
            RC.GetStr(nameof(TIPPERARY));

        public static string TYNE_AND_WEAR =>
            RC.GetStr(nameof(TYNE_AND_WEAR));

        public static string TYRONE =>
            RC.GetStr(nameof(TYRONE));

        public static string UTAH =>
            RC.GetStr(nameof(UTAH));

        public static string VERMONT =>
            RC.GetStr(nameof(VERMONT));

        /// <summary>
        /// VIRGIN_ISLANDS comes before VIRGINIA because the underscore sorts ahead of the following
        /// letter; the two are independent lookups.
        /// </summary>
        public static string VIRGIN_ISLANDS =>
            RC.GetStr(nameof(VIRGIN_ISLANDS));

        public static string VIRGINIA =>
            RC.GetStr(nameof(VIRGINIA));

        public static string WARWICKSHIRE =>
            RC.GetStr(nameof(WARWICKSHIRE));

        /// <summary>
        /// Adding a key means adding a property in this form plus a matching entry under the
        /// ResxFiles base name RC gives to ResourceBase; without that entry the getter has nothing
        /// to resolve.
        /// </summary>
        public static string WASHINGTON =>
            RC.GetStr(nameof(WASHINGTON));

        public static string WATERFORD =>
            RC.GetStr(nameof(WATERFORD));

        public static string WEST_GLAMORGAN =>
            RC.GetStr(nameof(WEST_GLAMORGAN));

        public static string WEST_LOTHIAN =>
            RC.GetStr(nameof(WEST_LOTHIAN));

        public static string WEST_MIDLANDS =>
            RC.GetStr(nameof(WEST_MIDLANDS));

        public static string WEST_SUSSEX =>
            RC.GetStr(nameof(WEST_SUSSEX));

        public static string WEST_VIRGINIA =>
            RC.GetStr(nameof(WEST_VIRGINIA));

        public static string WEST_YORKSHIRE =>
            RC.GetStr(nameof(WEST_YORKSHIRE));

        /// <summary>
        /// WESTERN_ISLES follows the WEST_ run because an underscore sorts before E here, so new
        /// WEST_ keys go above it.
        /// </summary>
        public static string WESTERN_ISLES =>
            RC.GetStr(nameof(WESTERN_ISLES));

        public static string WESTMEATH =>
            RC.GetStr(nameof(WESTMEATH));

        public static string WEXFORD =>
            RC.GetStr(nameof(WEXFORD));

        public static string WICKLOW =>
            RC.GetStr(nameof(WICKLOW));

        public static string WIGTOWN =>
            RC.GetStr(nameof(WIGTOWN));

        public static string WILTSHIRE =>
            RC.GetStr(nameof(WILTSHIRE));

        public static string WISCONSIN =>
            RC.GetStr(nameof(WISCONSIN));

        public static string WORCESTERSHIRE =>
            RC.GetStr(nameof(WORCESTERSHIRE));

        public static string WYOMING =>
            RC.GetStr(nameof(WYOMING));

        /// <summary>
        /// This is the last key in sorted order. Removing a property does not remove its resx
        /// entry, which stays reachable through RC.GetStr with the literal name.
        /// </summary>
        public static string YUKON_TERRITORY =>
            RC.GetStr(nameof(YUKON_TERRITORY));
    }
}
