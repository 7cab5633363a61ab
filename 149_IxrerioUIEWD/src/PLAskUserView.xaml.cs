/*
 * Adjusts the ask-user dialog from its presenter's flags before base initialization. In
 * show-to-all mode the don't-ask-again box moves to the top with a 20-unit left margin, and the
 * maximize, minimize and close buttons all follow one flag.
 */
using System.Windows;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public partial class PLAskUserView
    {
        public PLAskUserView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(PLAskUserPresenter presenter)
        {
            if(presenter.ShowToAll)
            {
                _chkDontAskAgain.VerticalAlignment = VerticalAlignment.Top;
                _chkDontAskAgain.Margin = new Thickness(20, 0, 0, 0);
            }

            CanMaximize = CanMinimize = CanClose = presenter.ShowWindowButtons;

            base.OnInitialize(presenter);
        }
    }
}
