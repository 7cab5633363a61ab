/*
 * Tab state that exposes one get-only smart lists document.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQuickEntryTabStateDoc
    {
        ISmartListsDoc SmartListsDoc { get; }
    }
}
