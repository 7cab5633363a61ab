using System.Text;
using System.Xml;

namespace VALDANOR.Forms.Busi.Utils
{
    public static class Sanitizer
    {
        /// <summary>
        /// Drops the characters an XML document cannot hold (control characters other than tab,
        /// line feed and carriage return, lone surrogates, U+FFFE and U+FFFF), so typed answers can
        /// be stored. Null stays null.
        /// </summary>
        public static string Sanitize(string text)
        {
            if (text == null)
            {
                return null;
            }

            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (char.IsHighSurrogate(ch) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    // A complete surrogate pair is a valid character outside the basic plane.
                    result.Append(ch).Append(text[i + 1]);
                    i++;
                }
                else if (XmlConvert.IsXmlChar(ch))
                {
                    result.Append(ch);
                }
            }
            return result.ToString();
        }
    }
}
