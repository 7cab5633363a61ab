using System.Windows;
using System.Windows.Controls;

using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.MP.Proj.Model.Dim;
using Core.UI.Extended;

namespace Ixrerio.UI.Dim
{
    /// <summary>
    /// Interaction logic for TrapDimControlView.xaml
    /// </summary>
    /// 
    public partial class TrapDimControlView : IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        /// <summary>
        /// Held as the concrete trapezoid presenter so the SetFocus event can be reached.
        /// </summary>
        private TrapDimControlPresenter _presenter;

        /// <summary>
        /// Constructor
        /// </summary>
        public TrapDimControlView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called after the window is added to the master sheet, this passes the presenter which is the
        /// datacontext
        /// </summary>
        /// <param name="presenter"></param>
        public void Initialize(BaseDimControlPresenter presenter)
        {
            // The cast throws for a presenter of another dim type. A null presenter skips the
            // subscriptions and the default picture.
            DataContext = _presenter = (TrapDimControlPresenter)presenter;

            if (_presenter != null)
            {
                _presenter.ShowMessage += ShowMessageHandler;
                _presenter.SetFocus += SetFocus;
                // Called after the handlers are attached so messages and focus requests raised
                // during initialisation reach this view.
                _presenter.Initialized();
            }

            if (_presenter != null)
                ImageFromControlName("");
        }

        /// <summary>
        /// SetFocus
        /// </summary>
        private void SetFocus()
        {
            // Focus requests always go to the first field, the length of the parallel wall.
            _lngParWaSpinner.Focus();
        }

        /// <summary>
        /// ImageFromControlName
        /// </summary>
        /// <param name="name"></param>
        private void ImageFromControlName(string name)
        {
            // Cases must match the XAML x:Name values. Any other name, including the empty name
            // from Initialize, shows the full trapezoid diagram.
            switch (name)
            {
                case "_lngParWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_trapezoid_a.jpg");
                    break;
                case "_disSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_trapezoid_b.jpg");
                    break;
                case "_opLngParWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_trapezoid_c.jpg");
                    break;
                case "_ceilHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_trapezoid_d.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_trapezoid.jpg");
                    break;
            }
        }

        /// <summary>
        /// The message is shown here, this is the view
        /// </summary>
        /// <param name="YesNoOption"></param>
        /// <param name="message"></param>
        /// <param name="closedEvent"></param>
        private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            if (YesNoOption)
            {

                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            }
            else
            {
                MessageBoxNew.Warning(this, message, closedEvent);
            }
        }

        /// <summary>
        /// Inner CONTROL LostFocus (Note: the drawing is updated before the change to the control is comitted)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StackPanel_LostFocus(object sender, RoutedEventArgs e)
        {
            // Runs for focus leaving any child, since LostFocus bubbles to the Grid. The next
            // field's GotFocus then replaces the picture.
            _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_trapezoid.jpg");
        }

        /// <summary>
        /// Despite its name this is wired to GotFocus in the XAML. Only XactUnitUpDown senders
        /// change the picture.
        /// </summary>
        private void _rmSpinner_GotKeyboardFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var control = sender as XactUnitUpDown;

            if (control != null)
            {
                ImageFromControlName(control.Name);

            }
        }
    }
}
