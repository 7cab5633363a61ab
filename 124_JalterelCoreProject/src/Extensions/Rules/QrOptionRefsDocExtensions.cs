/*
 * Looks up option reference entries by their US English description and translates them. Get scans
 * Items for the first exact en-US match. GetOptionDesc asks that match for the lower-cased culture
 * and falls back to the en-US text when the result is empty and the culture is not exactly en-US.
 * Unknown options return the input string unchanged.
 */
using System;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrOptionRefsDocExtensions
    {
        public static bool Get(this IQrOptionRefsDoc self, string usEnglishString, out IQrOptionRefDoc doc)
        {
            foreach(IQrOptionRefDoc item in self.Items)
            {
                if(item.GetDesc("en-US") == usEnglishString)
                {
                    doc = item;
                    return true;
                }
            }
            doc = null;
            return false;
        }

        public static string GetOptionDesc(this IQrOptionRefsDoc self, string usEnglishString, string culture)
        {
            IQrOptionRefDoc doc;
            if(self.Get(usEnglishString, out doc))
            {
                String str = doc.GetDesc(culture.ToLower());
                if(culture != "en-US" && str.Length == 0)
                {
                    str = doc.GetDesc("en-US");
                }
                return str;
            }
            return usEnglishString;
        }
    }
}
