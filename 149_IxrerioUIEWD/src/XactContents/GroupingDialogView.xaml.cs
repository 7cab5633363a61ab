/*
 * Window hosting a grouping control. Initialize passes the presenter straight to that control, so
 * the control gets its presenter only through this call.
 */
using Ixrerio.MP.EWD.Presenter;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.EWD.XactContents
{
    /// <summary>
    /// Interaction logic for GroupingDialogView.xaml
    /// </summary>
    public partial class GroupingDialogView : UIWindowBase
    {
        #region ctor
        public GroupingDialogView()
        {
            InitializeComponent();
        }
        #endregion
        #region Initialize
        public void Initialize([NotNull] GroupingControlPresenter presenter)
        {
            _groupingControl.Initialize(presenter);
        }
        #endregion
    }
}
