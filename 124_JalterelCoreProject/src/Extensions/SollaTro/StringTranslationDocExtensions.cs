/*
 * Copies one translation's LCID and text onto another translation. The LCID is kept exactly as
 * stored, with no case change.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class StringTranslationDocExtensions
    {
        public static void CopyTo(this IStringTranslationDoc source, IStringTranslationDoc dest)
        {
            dest.LCID = source.LCID;
            dest.Value = source.Value;
        }
    }
}
