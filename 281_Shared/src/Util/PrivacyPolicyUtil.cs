/*
 * Maps a culture to the privacy notice address for its locale by an exact, case-sensitive match on
 * the culture's full name, with the US English address used for any culture not listed.
 */
using System.Globalization;

namespace Shared.Util
{
	public static class PrivacyPolicyUtil
	{
		public static string GetPrivacyPolicyLink(CultureInfo info)
		{
			// Only full culture names listed here match; a neutral culture such as "fr", or a
			// region pair not listed such as "fr-BE", falls to the default branch, and a null info
			// throws before the switch.
			switch (info.Name)
			{
				case "en-US":
					return "https://www.privacy-notices.example/en-us/privacy-notice/";
				case "en-CA":
					return "https://www.privacy-notices.example/en-ca/privacy-notice/";
				case "en-AU":
					return "https://www.privacy-notices.example/en-au/privacy-policy/";
				case "en-NZ":
					return "https://www.privacy-notices.example/en-nz/australia-privacy-policy/";
				case "en-GB":
					return "https://www.privacy-notices.example/en-gb/privacy-policy/";
				case "en-IE":
					return "https://www.privacy-notices.example/en-ie/privacy-policy/";
				case "fr-CA":
					return "https://www.privacy-notices.example/fr-ca/politique-sur-la-vie-privee/";
				case "fr-FR":
					return "https://www.privacy-notices.example/fr-fr/enonce-de-confidentialite/";
				case "de-DE":
					return "https://www.privacy-notices.example/de-de/privacy-policy/";
				case "nl-BE":
					return "https://www.privacy-notices.example/nl-be/privacybeleid/";
				case "nl-NL":
					return "https://www.privacy-notices.example/nl-nl/privacybeleid/";
				default:
					return "https://www.privacy-notices.example/en-us/privacy-notice/";
			}
		}
	}
}
