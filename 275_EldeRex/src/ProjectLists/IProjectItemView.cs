/*
 * Takes a display item, has a parameterless LoadData call, and accepts an IOnInitializeListener.
 */
using Shared.Models;

namespace EldeRex.ProjectLists
{
    public interface IProjectItemView
    {
        void SetDataItem(EstimateProjectListDisplayItem dataItem);
        void LoadData();
        void SetOnInitializeListener(IOnInitializeListener listener);
    }
}
