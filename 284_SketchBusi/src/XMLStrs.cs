/*
 * Holds string constants for writing sketch XML. Plain characters are paired with their standard
 * XML entity forms (&quot;, &apos;, &amp;, &lt;, &gt;, &#13;), alongside typographic curly quotes,
 * a type-name prefix and a blank. As const fields, their values are compiled into each place that
 * uses them.
 */
namespace Sketch.Busi
{
    /////////////////////////////////////////////////////////////////////////////
    // Constant strings used in the XML
    internal static class XMLStrs
    {
        public const string SKETCH_TYPE_PREFIX = "SKETCH";

        public const string DBL_QUOTE_RIGHT = "”";

        public const string DBL_QUOTE_LEFT = "“";

        public const string DBL_QUOTE = "\"";

        public const string ESCAPED_DBL_QUOTE = "&quot;";

        /// <summary>
        /// APOSTROPHE and SINGLE_QUOTE_RIGHT hold the same character, so a comparison against
        /// either one matches both.
        /// </summary>
        public const string APOSTROPHE = "’";

        public const string SINGLE_QUOTE_RIGHT = "’";

        public const string SINGLE_QUOTE_LEFT = "‘";

        public const string SINGLE_QUOTE = "'";

        public const string ESCAPED_SINGLE_QUOTE = "&apos;";

        public const string AMPERSAND = "&";

        public const string ESCAPED_AMPERSAND = "&amp;";

        public const string LESS_THAN = "<";

        public const string ESCAPED_LESS_THAN = "&lt;";

        public const string GREATER_THAN = ">";

        public const string ESCAPED_GREATER_THAN = "&gt;";

        public const string CARRIAGE_RETURN = "\n";

        public const string ESCAPED_CARRIAGE_RETURN = "&#13;";

        public const string BLANK = " ";

    }  /* class XMLStrs */

}
