/*
 * Translates reason text in both directions. GetReasonDesc goes from US English to a culture: it
 * finds the first item whose en-US description matches, reads the lower-cased culture, and falls
 * back to en-US for empty results outside en-US. GetEnglishReasonDesc goes back to English by
 * matching the description stored for the culture.
 */
using System;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrReasonRefsDocExtensions
    {
        public static bool Get(this IQrReasonRefsDoc self, string englishStr, out IQrReasonRefDoc doc)
        {
            foreach(IQrReasonRefDoc item in self.Items)
            {
                if(item.GetDesc("en-US") == englishStr)
                {
                    doc = item;
                    return true;
                }
            }
            doc = null;
            return false;
        }

        public static string GetReasonDesc(this IQrReasonRefsDoc self, string englishStr, string culture)
        {
            IQrReasonRefDoc doc;
            if(self.Get(englishStr, out doc))
            {
                String str = doc.GetDesc(culture.ToLower());
                if(culture != "en-US" && str.Length == 0)
                {
                    str = doc.GetDesc("en-US");
                }
                return str;
            }
            return englishStr;
        }

        /// <summary>
        /// The culture is used as passed, without lower-casing. Text that matches no item in that
        /// culture is returned unchanged.
        /// </summary>
        public static string GetEnglishReasonDesc(this IQrReasonRefsDoc self, string str, string culture)
        {
            foreach(IQrReasonRefDoc item in self.Items)
            {
                if(item.GetDesc(culture) == str)
                {
                    return item.GetDesc("en-US");
                }
            }
            return str;
        }
    }
}
