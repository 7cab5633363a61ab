/*
 * Contract for a contents sub-page view; XactContentsTab sets its visibility flag and calls
 * RefreshData whenever it loads that page.
 */
namespace Ixrerio.UI.EWD.XactContents
{
    public interface IContentsSubTab
    {
        bool IsCurrentlyVisible { get; set; }

        bool IsViewInitialized { get; }

        void RefreshData();
    }
}
