/*
 * Picks a translation from a LocalizedStringDoc for a culture code, falling back to the first
 * stored translation, and returns null when the document holds none.
 */
using Core.Data.SollaTro;
using Core.Sys;

namespace Ixrerio.Busi.Collaboration
{
    public static class LocalizedStringExtensions
    {
        public static string GetTranslationOrDefaultValue(
            [NotNull] this LocalizedStringDoc doc, 
            string LCID)
        {
            LCID = LCID ?? string.Empty;
            // The lowered code is compared with each stored LCID by exact ordinal equality, so
            // only stored codes in lower case can match; a null code becomes empty and usually
            // takes the first-entry fallback.
            LCID = LCID.ToLower();
            string value = null;
            var trans = doc.GetTranslationDoc(LCID);
            if (trans == null && doc.Count > 0)
            {
                trans = doc[0];
            }
            if (trans != null)
            {
                value = trans.Value;
            }
            return value;
        }

        private static StringTranslationDoc GetTranslationDoc(
            [NotNull] this LocalizedStringDoc doc,
            [NotNull] string LCID)
        {
            StringTranslationDoc result = null;
            foreach (StringTranslationDoc trans in doc)
            {
                if (string.Equals(LCID, trans.LCID))
                {
                    result = trans;
                    break;
                }
            }
            return result;
        }
    }
}
