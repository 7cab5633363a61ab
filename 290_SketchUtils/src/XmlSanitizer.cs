/*
 * Removes characters that XmlConvert rejects as XML characters, keeps the rest in order, and
 * throws on null input.
 */
using System;
using System.Text;
using System.Xml;

namespace Sketch.Utils
{
    public static class XmlSanitizer
    {
        public static string Clean(string data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            var str = new StringBuilder();
            var d = data;
            for (int i = 0; i < d.Length; i++)
            {
                char ch = d[i];
                // Each UTF-16 unit is tested alone, so both halves of a surrogate pair are
                // dropped.
                if (XmlConvert.IsXmlChar(ch))
                {
                    str.Append(ch);
                }
            }
            return str.ToString();
        }
    }
}
