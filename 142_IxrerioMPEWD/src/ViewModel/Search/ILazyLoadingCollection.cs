/*
 * Declares loading data on demand for the item at a given index.
 */
namespace Ixrerio.MP.EWD.ViewModel.Search
{
    public interface ILazyLoadingCollection
    {
        void LoadIfNeeded(int index);
    }
}
