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
    public partial class ElevationDimControlView : ControlBase, IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        #region Constructors

        public ElevationDimControlView()
        {
            InitializeComponent();
        }

        #endregion

        #region Instance Fields

        private ElevationDimControlPresenter _presenter;

        #endregion

        #region IViewControl<BaseDimControlPresenter,BaseDimControlModel> Members

        public void Initialize(BaseDimControlPresenter presenter)
        {
            DataContext = _presenter = (ElevationDimControlPresenter) presenter;

            if (_presenter != null)
                _presenter.ShowMessage += ShowMessageHandler;

            if (_presenter != null)
                ImageFromControlName("");
        }

        #endregion

        #region Private

        private void ImageFromControlName(string name)
        {
            switch (name)
            {
                case "_eleLenSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_elev_a.jpg");
                    break;
                case "_eleHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_elev_b.jpg");
                    break;
                case "_gabHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_elev_c.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_elev.jpg");
                   break;
            }
        }


        private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {

            if (YesNoOption)
                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            else
                MessageBoxNew.Warning(this, message);
        }

        #endregion

        private void StackPanel_LostFocus(object sender, RoutedEventArgs e)
        {
           _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_elev.jpg");
        }

        private void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var un = sender as XactUnitUpDown;

            if (un != null)
                ImageFromControlName(un.Name);
        }
    }
}
