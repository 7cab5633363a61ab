/*
 * Support SearchView query text listener with an added call to remove the search listener.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
namespace EldeRex.Estimate.Interfaces
{
    public interface ISearchView : SearchView.IOnQueryTextListener
    {
        void RemoveSearchListener();
    }
}
