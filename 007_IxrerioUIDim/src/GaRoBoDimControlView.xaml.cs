#region

using System.CodeDom.Compiler;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Properties;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter.Dim;

#endregion

namespace Ixrerio.UI.Dim
{
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class GaRoBoDimControlView : ControlBase, IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        #region Constructors

        public GaRoBoDimControlView()
        {
            InitializeComponent();
        }

        #endregion

        #region Instance Fields

        private GaRoBoDimControlPresenter _presenter;

        #endregion

        #region IViewControl<BaseDimControlPresenter,BaseDimControlModel> Members

        public void Initialize(BaseDimControlPresenter presenter)
        {
            DataContext = _presenter = (GaRoBoDimControlPresenter) presenter;

            if (_presenter != null)
            {
                _presenter.ShowMessage += ShowMessageHandler;
                _presenter.Initialized();
            }

            if (_presenter != null)
                ImageFromControlName("");
        }

        #endregion

        #region Private

        private void ImageFromControlName(string name)
        {
            switch (name)
            {
                case "_gaEndWaLnSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_gable_roofbox_a.jpg");
                    break;
                case "_sdWaLnSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_gable_roofbox_b.jpg");
                    break;
                case "_coOvSiWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_gable_roofbox_c.jpg");
                    break;
                case "_slopeSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_gable_roofbox_f.jpg");
                    break;
                case "_coOhngGaEndSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_gable_roofbox_d.jpg");
                    break;
                case "_sdWaHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_gable_roofbox_e.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_gable_roofbox.jpg");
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
            _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_gable_roofbox.jpg");
        }


        private void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs)
        {

            var un = sender as XactUnitUpDown;
            if (un != null)
                ImageFromControlName(un.Name); else
            {
                var rn = sender as RadNumericUpDown;
                if (rn != null)
                    ImageFromControlName(rn.Name);
            }



        }
    }
}
