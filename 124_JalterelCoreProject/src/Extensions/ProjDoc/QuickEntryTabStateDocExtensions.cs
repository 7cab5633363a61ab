/*
 * Copies a quick-entry tab state by handing its smart lists to their own CopyTo; nothing else is
 * copied.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class QuickEntryTabStateDocExtensions
    {
        public static void CopyTo(this IQuickEntryTabStateDoc source, IQuickEntryTabStateDoc dest)
        {
            source.SmartListsDoc.CopyTo(dest.SmartListsDoc);
        }
    }
}
