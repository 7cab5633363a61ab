/*
 * Copies a field map entry's name, then refills the destination's existing mapped value with
 * copies of the source's translations.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ItemFieldMapEntryDocExtensions
    {
        public static void CopyTo(this IItemFieldMapEntryDoc source, IItemFieldMapEntryDoc dest)
        {
            dest.FieldName = source.FieldName;
            source.MappedValue.CopyTo(dest.MappedValue);
        }
    }
}
