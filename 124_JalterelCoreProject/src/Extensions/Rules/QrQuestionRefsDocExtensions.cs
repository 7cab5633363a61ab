/*
 * Translates question text keyed by its US English wording. Get finds the first item whose en-US
 * description equals the input. GetQuestionDesc returns that item's text for the lower-cased
 * culture and falls back to en-US when the result is empty and the culture is not exactly en-US.
 * Text with no matching item is returned unchanged.
 */
using System;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrQuestionRefsDocExtensions
    {
        public static bool Get(this IQrQuestionRefsDoc self, string englishStr, out IQrQuestionRefDoc doc)
        {
            foreach(IQrQuestionRefDoc item in self.Items)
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

        public static string GetQuestionDesc(this IQrQuestionRefsDoc self, string englishStr, string culture)
        {
            IQrQuestionRefDoc doc;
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
    }
}
