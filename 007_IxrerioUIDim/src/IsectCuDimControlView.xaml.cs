#region

using System.CodeDom.Compiler;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Properties;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter.Dim;

#endregion

namespace Ixrerio.UI.Dim
{
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class IsectCuDimControlView : ControlBase, IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        #region Constructors

        public IsectCuDimControlView()
        {
            InitializeComponent();
        }

        #endregion

        #region Instance Fields

        private IsectCuDimControlPresenter _presenter;

        #endregion

        #region IViewControl<BaseDimControlPresenter,BaseDimControlModel> Members

        public void Initialize(BaseDimControlPresenter presenter)
        {
            DataContext = _presenter = (IsectCuDimControlPresenter) presenter;

            if (_presenter != null)
            {
                _presenter.ShowMessage += ShowMessageHandler;
                _presenter.SetFocusLongWallLen += SetFocusLongWallLen;
                _presenter.SetFocusOppWall2 += SetFocusOppWall2;
                _presenter.Initialized();
            }

            if (_presenter != null)
                ImageFromControlName("");
        }

        #endregion

        #region Private

        private void SetFocusLongWallLen()
        {
           _lonWaLeSpinner.Focus();
        }

        private void SetFocusOppWall2()
        {
            _opWa2Spinner.Focus();
        }

        private void ImageFromControlName(string name)
        {
            switch (name)
            {
                case "_lonWaLeSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/anglecorner_long.jpg");
                    break;
                case "_widWaLeSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/anglecorner_wide.jpg");
                    break;
                case "_ceilHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/anglecorner_height.jpg");
                    break;
                case "_opWa1Spinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/anglecorner_opplong.jpg");
                    break;
                case "_opWa2Spinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/anglecorner_oppWide.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/anglecorner.jpg");
                    break;
            }
        }


        private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {

            if (YesNoOption)
                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            else
                MessageBoxNew.Warning(this, message, closedEvent);
        }

        #endregion

        private void StackPanel_LostFocus(object sender, RoutedEventArgs e)
        {
            _presenter.SetNewImage("/Core.UI;component/dim/anglecorner.jpg");
        }


        private void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var un = sender as XactUnitUpDown;

            if (un != null)
                ImageFromControlName(un.Name);
        }
    }
}
