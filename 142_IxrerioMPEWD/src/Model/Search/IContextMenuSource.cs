/*
 * Declares whether a context menu should be attached to the implementing source.
 */
namespace Ixrerio.MP.EWD.Model.Search
{
    public interface IContextMenuSource
    {
        bool ContextMenuShouldBeAttached();
    }
}
