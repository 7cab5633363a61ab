/*
 * Picks the text of a localized string for one language. It uses the translation whose LCID
 * matches the lowercased lcid, otherwise the first translation, otherwise null.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class LocalizedStringExtensions
    {
        public static string GetTranslationOrDefaultValue(this ILocalizedStringDoc doc, string lcid)
        {
            lcid = lcid ?? string.Empty;
            // GetTranslationDoc compares exactly, so only LCIDs stored in lowercase can match. For
            // example, "EN-US" becomes "en-us", which finds "en-us" but not "en-US".
            lcid = lcid.ToLower();

            string translatedValue = null;
            IStringTranslationDoc activeTranslation = doc.GetTranslationDoc(lcid);

            if (activeTranslation == null && doc.Items.Count > 0)
            {
                activeTranslation = doc.Items[0];
            }

            if (activeTranslation != null)
            {
                translatedValue = activeTranslation.Value;
            }

            return translatedValue;
        }

        private static IStringTranslationDoc GetTranslationDoc(this ILocalizedStringDoc doc, string lcid)
        {
            IStringTranslationDoc translationDoc = null;
            // With duplicate LCIDs, the earliest translation wins because the loop stops at the
            // first match.
            foreach (IStringTranslationDoc translation in doc.Items)
            {
                if (string.Equals(lcid, translation.LCID))
                {
                    translationDoc = translation;
                    break;
                }
            }

            return translationDoc;
        }
    }
}
