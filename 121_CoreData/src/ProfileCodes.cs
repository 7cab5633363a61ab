/*
 * Defines the two-character profile codes as string constants and decides which codes count as
 * real profiles. GetFirstRealProfileCode walks a sequence in order and passes each entry to
 * IsRealProfileCode. IsRealProfileCode rejects blank values and the four placeholder codes
 * (Application, Unknown, ProfileLess, NoProfile), and accepts any other string, whether or not it
 * matches a constant here. The class holds no state, so the two methods can be called in any
 * order.
 */
namespace Core.Data
{
	/// <summary>
	/// Summary description for ProfileCodes.
	/// </summary>
	public static class ProfileCodes
	{
		/// <summary>
		/// Placeholder codes: these four values, together with null or whitespace input, make
		/// IsRealProfileCode return false.
		/// </summary>
		public const string Application = "00";
		public const string Unknown = "XX";
		public const string ProfileLess = "--";
		public const string NoProfile = "";

		/// <summary>
		/// Constants for specific profiles. IsRealProfileCode does not check against them, so a
		/// code missing from this list is still treated as real.
		/// </summary>
		public const string JaldaRen = "8T";
		public const string PririFen = "9W";
		public const string DrataLor = "95";
		public const string CYLEVAN = "76";
		public const string AIG = "93";
		public const string RalmetraInsurance = "6B";
		public const string TorsarixInsuranceCompany = "71";
		public const string PrireViaPAndC = "98";
		public const string JalvoRa = "72";
		public const string ObtaNexInsurance = "8L";
		public const string CyvoVexPAndC = "97";
		public const string ASIU = "AV";
		public const string Selrivio = "9T";
		public const string DorviLioInsurance = "AZ";
		public const string Bellalin = "8R";
		public const string IXNEZOGeneric = "AE";
		public const string IXNEZOUnitedKingdom = "AO";
		public const string IXNEZOBelgium = "E0";
		public const string TortaVia = "B3";
		public const string GaltaRex = "8U";
		public const string Carrier = "5L";
		public const string Brimelio = "A3";
		public const string ValdeVioInsuranceCompany = "9D";
		public const string Chase = "B7";
		public const string Construction = "A1";
		public const string Contractor = "8D";
		public const string ContractorConnection_R = "8J";
		public const string Cooperators = "8O";
		public const string DorsaLor = "94";
		public const string Galtavex = "8H";
		public const string GaltavexUK = "AA";
		public const string IXMETO = "6E";
		public const string GaldaTra = "AB";
		public const string DalriNia = "8P";
		public const string SelvoTo = "73";
		public const string Encompass = "AR";
		public const string FACT = "9B";
		public const string Farmers = "5O";
		public const string LorneVik = "9S";
		public const string MisaRix = "6C";
		public const string Foremost = "8I";
		public const string DorviRen = "AC";
		public const string Grange = "8K";
		public const string SelnoTo = "8Q";
		public const string DrataVia = "AD";
		public const string IContractorConnection = "78";
		public const string ZenvoVik = "8W";
		/// <summary>
		/// ING and RalroTro share "9E". A lookup by code cannot tell them apart, and both count as
		/// real profile codes.
		/// </summary>
		public const string ING = "9E";
		public const string Insurance = "A2";
		public const string RalroTro = "9E";
		public const string TelviroAutoAndHome = "8S";
		public const string SelreFen = "AH";
		public const string IxveDex = "A5";
		public const string PridaNo = "9O";
		public const string ZenteLix = "6F";
		public const string Pelvevex = "B5";
		public const string QualeNix = "8X";
		public const string Merlin = "A0";
		public const string DrataTia = "5R";
		public const string ZalbeRio = "8M";
		public const string SyneVel = "96";
		public const string ZenmeVel = "8N";
		public const string ZalneFen = "9N";
		public const string ZALRERIX = "92";
		public const string OSG = "AM";
		public const string SelneLor = "99";
		public const string TorleZaSystems = "8E";
		public const string MITATRAInsurance = "77";
		public const string GarlaZoInsuranceGroup = "9U";
		public const string Prudential = "75";
		public const string Zalbevex = "66";
		public const string CALDELOR = "AJ";
		public const string SOLLATRO = "DE";
		public const string RBS = "A9";
		public const string Remodelers = "70";
		public const string REO = "B4";
		public const string Rok = "AK";
		public const string Dalletec = "5N";
		public const string Safeguard = "B2";
		public const string MidaLin = "8F";
		public const string CyroNo = "67";
		public const string SolveLio = "2T";
		public const string Velnorix = "8G";
		public const string TELTANIX = "9C";
		public const string TheDalbetix = "91";
		public const string SolneRel = "5T";
		public const string TheDalbetixLP = "90";
		public const string Travelers = "68";
		public const string TravelersUK = "AL";
		public const string TWIA = "AP";
		public const string DorvizoNationalInsuranceGroup = "9V";
		public const string GARDERA = "5M";
		public const string FendanexTesting = "0A";
		public const string Dorteno = "9X";

		/// <summary>
		/// Returns the first code in the list that is a real profile code, or null if there is none.
		/// </summary>
		public static string GetFirstRealProfileCode(System.Collections.Generic.IEnumerable<string> profileCodes)
		{
			// A null sequence is handled like an empty one and yields null instead of throwing.
			if (profileCodes != null)
			{
				// Order decides the result: for {"00", "XX", "8T", "9W"} the loop skips the two
				// placeholders and returns "8T" without ever checking "9W".
				foreach (string code in profileCodes)
				{
					if (IsRealProfileCode(code))
						return code;
				}
			}
			// Reached when the sequence is null or empty, or holds only blank or placeholder
			// codes.
			return null;
		}

		/// <summary>
		/// True if the code is not blank and is none of the application, unknown or profile-less codes.
		/// </summary>
		public static bool IsRealProfileCode(string profileCode)
		{
			// Catches null, empty and whitespace-only input such as "  ", which the switch default
			// would otherwise accept as real.
			if (string.IsNullOrWhiteSpace(profileCode))
				return false;

			// Matching is exact and case-sensitive, so "xx", or "00" with a leading space, falls
			// through to the default and counts as real.
			switch (profileCode)
			{
				case Application:
				case Unknown:
				case ProfileLess:
				case NoProfile:
					return false;
				// Any other non-blank string is accepted, including codes not declared in this
				// class.
				default:
					return true;
			}
		}
	}
}
