namespace Ixrerio.Data
{
    /// <summary>
    /// A holder of names used to identify the typeface of the font.
    /// The prefix of an image source identifies which font it belongs to.
    /// </summary>
    public class CustomFontInfo
    {
        /// <summary>
        /// The prefix of Vibranium icons.
        /// </summary>
        public const string VibraniumPrefix = "V";

        /// <summary>
        /// The prefix of Material icons.
        /// </summary>
        public const string MaterialsPrefix = "M";

        /// <summary>
        /// The prefix of Roboto Light icons.
        /// </summary>
        public const string RobotoLightPrefix = "RL";

        /// <summary>
        /// The prefix of Roboto Regular icons.
        /// </summary>
        public const string RobotoRegularPrefix = "RR";

        /// <summary>
        /// The prefix of Roboto Medium icons.
        /// </summary>
        public const string RobotoMediumPrefix = "RM";

        /// <summary>
        /// The prefix of Roboto Thin icons.
        /// </summary>
        public const string RobotoThinPrefix = "RT";

        /// <summary>
        /// The font name of Material icons.
        /// </summary>
        public const string MaterialsFontName = "Material Icons";

        /// <summary>
        /// The font name of Vibranium icons.
        /// </summary>
        public const string VibraniumFontName = "vibranium-icons";

        /// <summary>
        /// The font name of Roboto Light.
        /// </summary>
        public const string RobotoLightFontName = "Roboto Light";

        /// <summary>
        /// The font name of Roboto Regular.
        /// </summary>
        public const string RobotoRegularFontName = "Roboto";

        /// <summary>
        /// The font name of Roboto Medium.
        /// </summary>
        public const string RobotoMediumFontName = "Roboto Medium";

        /// <summary>
        /// The font name of Roboto Thin.
        /// </summary>
        public const string RobotoThinFontName = "Roboto Thin";

        /// <summary>
        /// Maps an image source to the font that renders it by checking its prefix. Returns false
        /// with a null name for null, empty or unknown sources.
        /// </summary>
        public static bool TryGetFontName(string imageSource, out string fontName)
        {
            fontName = null;

            if (string.IsNullOrEmpty(imageSource))
            {
                return false;
            }

            // The two-letter prefix is tested before the one-letter ones, so "RL..." never reaches
            // the "M" or "V" tests.
            if (imageSource.StartsWith(RobotoLightPrefix))
            {
                fontName = RobotoLightFontName;
            }
            else if (imageSource.StartsWith(MaterialsPrefix))
            {
                fontName = MaterialsFontName;
            }
            else if (imageSource.StartsWith(VibraniumPrefix))
            {
                fontName = VibraniumFontName;
            }
            else if (imageSource.StartsWith(RobotoRegularPrefix))
            {
                fontName = RobotoRegularFontName;
            }
            else if (imageSource.StartsWith(RobotoMediumPrefix))
            {
                fontName = RobotoMediumFontName;
            }
            else if (imageSource.StartsWith(RobotoThinPrefix))
            {
                fontName = RobotoThinFontName;
            }
            // Success depends only on whether a name was set, so any prefix left unmatched returns
            // false.
            return ! string.IsNullOrEmpty(fontName);
        }

        /// <summary>
        /// Applies the same prefix order as TryGetFontName but returns the matched prefix instead
        /// of a font.
        /// </summary>
        public static bool TryGetFontPrefix(string imageSource, out string prefix)
        {
            prefix = null;

            if (string.IsNullOrEmpty(imageSource))
            {
                return false;
            }

            if (imageSource.StartsWith(RobotoLightPrefix))
            {
                prefix = RobotoLightPrefix;
            }
            else if (imageSource.StartsWith(MaterialsPrefix))
            {
                prefix = MaterialsPrefix;
            }
            else if (imageSource.StartsWith(VibraniumPrefix))
            {
                prefix = VibraniumPrefix;
            }
            else if (imageSource.StartsWith(RobotoRegularPrefix))
            {
                prefix = RobotoRegularPrefix;
            }
            else if (imageSource.StartsWith(RobotoMediumPrefix))
            {
                prefix = RobotoMediumPrefix;
            }
            else if (imageSource.StartsWith(RobotoThinPrefix))
            {
                prefix = RobotoThinPrefix;
            }
            return !string.IsNullOrEmpty(prefix);
        }

        /// <summary>
        /// Strips a recognised prefix, for example "V" from "Vhome" gives "home". Unrecognised,
        /// null or empty input is returned unchanged.
        /// </summary>
        public static string RemovePrefix(string imageSource)
        {
            string prefix;
            return TryGetFontPrefix(imageSource, out prefix) ? imageSource.Substring( prefix.Length ) : imageSource;
        }
    }
}
