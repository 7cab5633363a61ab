/*
 * Rebuilds a localized string's translation list: the destination is cleared, then each
 * translation is copied and appended in source order. Order matters because
 * GetTranslationOrDefaultValue falls back to the first translation.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class LocalizedStringDocExtensions
    {
        public static void CopyTo(this ILocalizedStringDoc source, ILocalizedStringDoc dest)
        {
            dest.Items.Clear();

            foreach (IStringTranslationDoc item in source.Items)
            {
                IStringTranslationDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
