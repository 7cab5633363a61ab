/*
 * Finds question group references by numeric ID, using the first item with that ID, and returns
 * their description in a requested culture. The culture is lower-cased for the lookup. Any culture
 * other than exactly en-US falls back to the en-US text when the result is empty. An unknown ID
 * gives an empty string rather than echoing the input.
 */
using System;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrQuestionGroupRefsDocExtensions
    {
        public static bool Get(this IQrQuestionGroupRefsDoc self, int id, out IQrQuestionGroupRefDoc doc)
        {
            foreach(IQrQuestionGroupRefDoc item in self.Items)
            {
                if(item.ID == id)
                {
                    doc = item;
                    return true;
                }
            }
            doc = null;
            return false;
        }

        public static string GetQuestionDesc(this IQrQuestionGroupRefsDoc self, int id, string culture)
        {
            IQrQuestionGroupRefDoc doc;
            if(self.Get(id, out doc))
            {
                String str = doc.GetDesc(culture.ToLower());
                if(culture != "en-US" && str.Length == 0)
                {
                    str = doc.GetDesc("en-US");
                }
                return str;
            }
            return string.Empty;
        }
    }
}
