/*
 * Holds profile codes as string constants, mostly two characters long, and separates real codes
 * from the four sentinels Application, Unknown, ProfileLess and NoProfile. IsRealProfileCode is
 * the single test. It rejects null, blank text and the sentinels, and it accepts any other string,
 * whether or not that string appears among the constants here. GetFirstRealProfileCode applies
 * that test to a sequence in order and returns the first element that passes, or null when none
 * does.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Busi
{

    /// <summary>
    /// The values are const, so callers compile them into their own code; a changed value reaches
    /// other assemblies only after those assemblies are rebuilt.
    /// </summary>
    public static class ProfileCodes
	{
        /// <summary>
        /// These four sentinels are the only values that IsRealProfileCode rejects besides null and
        /// whitespace-only text. A new sentinel must also be added to the switch there, or it will
        /// count as a real code.
        /// </summary>
        public const string Application = "00";
        public const string Unknown = "XX";
        public const string ProfileLess = "--";
        public const string NoProfile = "";

        /// <summary>
        /// Real codes start here. Each is two characters, mixing digits and upper-case letters, and
        /// they are grouped loosely by name rather than by value. Nothing checks input against this
        /// list, so it serves only as named values for callers.
        /// </summary>
        public const string AAAInsuranceTampaFL = "BB";
        public const string AAAMidAtlantic = "9W";
        public const string AAAMissouri = "95";
        public const string AAAOfMichigan = "8T";
        public const string ACSC = "76";
        public const string AGInsurance = "D5";
        public const string AIG = "93";
        public const string ANPACComAg = "C6";

        public const string ASIU = "AV";
        public const string AXABelgium = "E0";
        public const string AXAFrance = "ES";
        public const string AXAGeneric = "AE";
        public const string AXAInspector = "CX";
        public const string AXAUnitedKingdom = "AO";

        public const string Elsalio = "BJ";
        public const string RalmetraInsurance = "6B";
        public const string TorsarixInsuranceCompany = "71";
        public const string AmericanExpressPAndC = "98";
        public const string AmericanFamily = "72";
        public const string AmericanIntegrity = "BH";
        public const string AmericanModernInsurance = "8L";
        public const string AmericanNationalPAndC = "97";
        public const string AmericasInsurance = "BS";
        public const string Lanterex = "BM";
        public const string ArmedForcesInsurance = "C7";

        public const string AspenContracting = "CR";
        public const string AssuranceBE = "CT";
        public const string AssuranceFR = "CU";
        public const string Selrivio = "9T";
        public const string AuditServices = "AW";
        public const string AustralianInsurer = "F6";
        public const string AutoOwnersInsurance = "AZ";
        public const string AutoandGeneral = "D9";
        public const string Bellalin = "8R";
        public const string BellalinGeneral = "AG";
        /// <summary>
        /// A suffix keeps apart constants that would otherwise share a name; here it repeats the
        /// code "DN", as Progressive_CF and Progressive_CM do with theirs.
        /// </summary>
        public const string Bellalin_DN = "DN";

        public const string BAndO = "DC";

        public const string PELTEVAN = "C3";
        public const string BankOfAmerica = "B3";
        public const string BartonMutualInsurance = "9M";
        public const string BrokerDirect = "DG";
        public const string BuckeyeInsurance = "8U";

        public const string CAS = "BW";
        public const string CCN = "EU";
        public const string CIA = "BF";
        public const string CNAInsurance = "5P";
        public const string CSAA = "6E";
        public const string Carrier = "5L";
        public const string CarrierINSP = "CC";
        public const string Brimelio = "A3";
        public const string CenturyNationalInsuranceCompany = "9D";
        public const string Chase = "B7";
        public const string ChoiceSolutionsServices = "C1";
        public const string Teltavio = "CJ";
        public const string TeltavioPilot = "63";
        public const string CitizensPropertyInsurance = "9H";
        public const string Construction = "A1";
        public const string Contractor = "8D";
        public const string ContractorConnection_R = "8J";
        public const string Cooperators = "8O";
        public const string CountryInsurance = "94";
        public const string SelnetecInsurance = "D6";
        public const string Galtavex = "8H";
        public const string GaltavexUK = "AA";
        public const string MelladorJalmeria = "AB";

        public const string DGAG = "A4";
        public const string DGIG = "9Y";
        public const string DLG = "ER";
        public const string Valvonia = "ET";
        public const string Deacon = "DF";
        public const string DominionOfCanada = "8P";
        public const string QuaranoInsuranceGroup = "DK";

        public const string EMCInsurance = "C8";
        public const string EconomicalInsurance = "73";
        public const string ElectricInsurance = "9Z";
        public const string Encompass = "AR";
        public const string QuararenInsuranceGroup = "C5";
        public const string Renroro = "BK";

        public const string FACT = "9B";
        public const string FAS = "BE";
        public const string FAST = "DM";
        public const string FarmBureauPropertyAndCasualty = "9G";
        public const string FarmFamily = "9S";
        public const string FarmFamilyNY = "BA";
        public const string Farmers = "5O";
        public const string FarmersMutualHail = "AY";
        public const string MisaRix = "6C";
        public const string FirstChoice = "BG";
        public const string FirstInsuranceCompanyofHawaii = "AU";

        public const string FloodRestorationAustralia = "F5";

        public const string Foremost = "8I";

        public const string DorviRen = "AC";
        public const string GeorgiaFarmBureau = "B9";
        public const string Solvelio = "AT";
        public const string Grange = "8K";


        public const string HandymanConnection = "DS";
        public const string Quaretro = "A6";
        public const string DrataVia = "AD";
        public const string HomeRight = "DR";
        public const string BrarerixInsurance = "9L";
        public const string SelnoTo = "8Q";

        public const string ICA = "BT";
        public const string IContractorConnection = "78";
        public const string IEM = "CO";
        public const string IFM = "CI";
        public const string ING = "9E";
        public const string IndianaFarmBureau = "8W";
        public const string IndianaFarmersMutual = "BN";
        public const string IndustrielleAlliance = "CK";
        public const string Insurance = "A2";
        public const string InsuranceAT = "D4";
        public const string InsuranceAU = "CW";
        public const string InsuranceCH = "D1";
        public const string InsuranceIT = "D2";
        public const string InsuranceJP = "D3";
        public const string InsuranceNZ = "E9";
        public const string IntactInsurance = "9E";

        public const string TelviroAutoAndHome = "8S";
        public const string KentuckyFarmBureau = "AH";

        public const string LCPIC = "BQ";
        public const string LV = "DQ";
        public const string LVM = "DD";
        public const string LegalAndGeneral = "A5";
        public const string LibertyAgencyMarkets = "9O";
        public const string LibertyMutual = "6F";

        public const string Pelvevex = "B5";

        public const string ZALSANEX = "D7";
        public const string VALLERIO = "DL";
        public const string ZALVARA = "DP";
        public const string MJM = "F3";
        public const string MPIUA = "CD";
        public const string Ixdezo = "F1";
        public const string MercuryInsurance = "8X";
        public const string Dravora = "A0";
        public const string DrataTia = "5R";
        public const string MichiganFarmBureau = "CN";
        public const string Fenrato = "A8";
        public const string Motorists = "9I";
        public const string Renlevel = "DH";

        public const string NARS = "BZ";
        public const string NLCInsurance = "9N";
        public const string NWIE = "92";
        public const string NWIEFLOOD = "DZ";
        public const string NationalCatastrophePartners = "BO";
        public const string NationalFarmersUnion = "8M";
        public const string NationalGeneral = "CE";
        public const string NationalVendor = "CB";
        public const string NewJerseyManufacturers = "96";
        public const string NewJerseySkylands = "8N";
        public const string TeldeLia = "CH";

        public const string OSG = "AM";
        public const string OhioCasualtyGroup = "9F";
        public const string Minoza = "CG";
        public const string SelneLor = "99";

        public const string MITATRAInsurance = "77";
        public const string PacificSpecialtyInsuranceCo = "AS";
        public const string TorleZaSystems = "8E";
        public const string GarlaZoInsuranceGroup = "9U";
        public const string PhobosInsurance = "EQ";
        public const string PilotFlood = "CQ";
        public const string LorroZo = "F0";
        public const string Prism = "DJ";
        public const string Progressive_CF = "CF";
        public const string Progressive_CM = "CM";
        public const string ProjectPlusServices = "F4";
        public const string Prudential = "75";
        public const string Zalbevex = "66";

        public const string QBE = "AJ";
        public const string QBEFPS = "BL";

        public const string SOLLATRO = "DE";
        public const string RBS = "A9";
        public const string REO = "B4";
        /// <summary>
        /// REO and REO1 to REO4 are five distinct codes; matching is exact, so REO1 never matches
        /// REO.
        /// </summary>
        public const string REO1 = "E2";
        public const string REO2 = "E3";
        public const string REO3 = "E4";
        public const string REO4 = "E5";
        public const string RSA_AF = "AF";
        public const string RSA_B0 = "B0";
        public const string RainbowIE = "B8";
        public const string Rainbow_BC = "BC";
        public const string Rainbow_D8 = "D8";
        public const string Remodelers = "70";
        public const string Rok = "AK";
        public const string RyanDirectGroup = "EP";

        public const string SFEstimates = "CP";
        public const string SSL = "DO";
        public const string Dalletec = "5N";
        public const string Safeguard = "B2";
        public const string SafetyInsurance = "9K";
        public const string SaskatchewanPDAP = "C9";
        public const string NorvelinInsurance = "A7";
        public const string SelectiveInsurance = "C4";
        public const string SentryInsurance = "AI";
        public const string CyroNo = "67";
        public const string MidaLin = "8F";
        public const string ShelterInsurance = "BI";
        public const string SolveLio = "2T";
        public const string Velnorix = "8G";
        public const string Velnorix_DA = "DA";
        public const string SterlingNational = "B6";
        public const string Syvevex = "CA";
        public const string Solvatra = "CZ";

        public const string TANDEM = "F2";
        public const string TDMM = "9C";
        public const string TFPA = "BV";
        public const string TWIA = "AP";
        public const string TXFB = "BY";
        public const string Tempest = "DI";
        public const string TheDalbetix = "91";
        public const string TheDalbetixLP = "90";
        public const string Quadalor = "BD";
        public const string TowerGroupCompanies = "BU";
        public const string TowerHill = "5T";
        public const string Travelers = "68";
        public const string TravelersUK = "AL";
        public const string Travelers_AN = "AN";
        public const string TrinityM = "CV";

        public const string GARDERA = "5M";
        public const string USAdjusting = "C2";
        public const string DorvizoNationalInsuranceGroup = "9V";

        public const string VanVelridex = "E6";
        public const string Bradezo = "E1";
        public const string QuanoVel = "BR";
        public const string Versicherung = "CY";
        public const string Verzekering = "AQ";

        public const string WBMI = "AX";
        public const string WNS = "B1";
        public const string WPV = "DB";
        public const string Raldevo = "BP";
        public const string Bribelix = "BX";
        public const string LanravelGroup = "9J";
        public const string Privalor = "C0";
        public const string PrivalorGovtServ = "CL";

        /// <summary>
        /// A code that starts with a digit is still real; only the exact sentinel "00" is rejected,
        /// so a value such as "0A" passes.
        /// </summary>
        public const string FendanexTesting = "0A";

        public const string Dorteno = "9X";
        public const string DortenoUK = "D0";

        /// <returns>
        /// the first non empty, non system that is not Application,
        /// Unknown or ProfileLess. If not found returns null.
        /// 
        /// </returns>
        /// <param name="profileCodes">Profile codes.</param>
        public static string GetFirstRealProfileCode (IEnumerable<string> profileCodes)
        {

            // A null sequence yields null instead of throwing, the same result as a sequence with
            // no real code.
            if (profileCodes is null) {
                return null;
            }

            // Elements are checked in enumeration order, and the loop stops at the first hit, so a
            // lazy sequence is enumerated only that far. For example, ["00", "--", "9W", "BB"]
            // skips the two sentinels and returns "9W" without reading "BB".
            foreach (var code in profileCodes) {
                // The element is returned exactly as given, untrimmed, so " 9W" comes back with
                // its space; null or blank elements are skipped and do not end the loop.
                if (IsRealProfileCode (code))
                    return code;
            }

            // This is reached for an empty sequence or for one holding only sentinels, nulls or
            // blanks, for example ["XX", null, "  "].
            return null;
        }

        /// <summary>
        /// Returns true for any non-blank string that is not one of the four sentinels. Membership
        /// among the constants above is not checked, so "ZZ" also counts as real.
        /// </summary>
        public static bool IsRealProfileCode (string profileCode)
        {
            // Null, empty and whitespace-only strings are rejected first, so the switch only sees
            // text with at least one visible character.
            if (string.IsNullOrWhiteSpace (profileCode)) {
                return false;
            }
            // A switch on a string uses ordinal, case-sensitive equality. So "xx" or " XX" does
            // not match Unknown and is reported as real.
            switch (profileCode) {
            case Application:
            case Unknown:
            case ProfileLess:
            case NoProfile:
                return false;
            // Every other string falls through to here and is accepted, including codes that are
            // absent from this class.
            default:
                return true;
            }
        }

    }
}
