/*
 * Builds the privacy-policy address for a culture by appending a locale-specific path to one
 * shared base address, with the path chosen by the culture's exact name.
 */
using System.Globalization;

namespace Shared.Util
{
    public static class PrivacyPolicyUtil
    {
        public static string GetPrivacyPolicyLink(CultureInfo info)
        {
            const string privacy = @"https://www.vendor.example";
            // Matching is on the full culture name and is case-sensitive, so a neutral culture
            // such as "en" or an unlisted one such as "es-ES" goes to the default branch; a null
            // info throws before the switch is reached.
            switch (info.Name)
            {
                case ("en-US"):
                    return privacy + @"/en-us/privacy-notice/";
                case ("en-CA"):
                    return privacy + @"/en-ca/privacy-notice/";
                case ("en-AU"):
                    return privacy + @"/en-au/privacy-policy/";
                case ("en-NZ"):
                    return privacy + @"/en-nz/fendanex-australia-privacy-policy/";
                case ("en-GB"):
                    return privacy + @"/en-gb/privacy-policy/";
                case ("en-IE"):
                    return privacy + @"/en-ie/privacy-policy/";
                case ("fr-CA"):
                    return privacy + @"/fr-ca/politique-sur-la-vie-privee/";
                case ("fr-FR"):
                    return privacy + @"/fr-fr/enonce-de-confidentialite/";
                case ("de-DE"):
                    return privacy + @"/de-de/privacy-policy/";
                case ("nl-BE"):
                    return privacy + @"/nl-be/privacybeleid/";
                case ("nl-NL"):
                    return privacy + @"/nl-nl/privacybeleid/";
                // The fallback uses the same path as en-US.
                default:
                    return privacy + @"/en-us/privacy-notice/";
            }
        }
    }
}
