namespace Core.Sys.Windows
{

    public class TabStripNavigationController : IToolBarController
    {
        /// <summary>
        /// Maximum width in pixels for these tabs.  The TabStrip automagically determines
        /// the <see cref="Width"/> parameter, clips some tabs, then re-flows them.  The
        /// <see cref="Width"/> property is set externally and is merely informational to the
        /// controller and does not alter behavior or appearance.
        /// </summary>
        double Width
        {
            get;
            set;
        }
    }
}
