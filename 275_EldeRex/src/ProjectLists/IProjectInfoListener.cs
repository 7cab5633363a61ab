using Android.Views;

namespace EldeRex.ProjectLists
{
    /// <summary>
    /// Given a position, supplies an anchor View or dismisses the project info there.
    /// </summary>
    public interface IProjectInfoListener
    {
        View BindAnchorView(int position);
        void DismissProjectInfo(int position);
    }
}
