/*
 * Connects a dimension panel to its presenter in the same way as the peak panel. Initialize casts
 * the presenter, binds it as the data context, subscribes to its message event and its single
 * focus event, and then signals that initialization is done. Moving focus between spinners changes
 * the illustration the presenter exposes, and leaving the panel restores the default picture.
 */
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.UI.Dim
{
    public partial class SlCeilDimControlView : IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        SlCeilDimControlPresenter _presenter;

        public SlCeilDimControlView()
        {
            InitializeComponent();
        }

        public void Initialize(BaseDimControlPresenter presenter)
        {
            // A presenter of another subtype makes the cast throw, and null leaves the view
            // without a data context.
            DataContext = _presenter = (SlCeilDimControlPresenter) presenter;

            if (_presenter != null)
            {
                _presenter.ShowMessage += ShowMessageHandler;

                // Subscribed before Initialized, so a focus request raised during initialization
                // is still handled.
                _presenter.SetFocus += SetFocus;

                _presenter.Initialized();
            }


            // Only with a presenter; the empty name selects the default picture.
            if (_presenter != null)
                ImageFromControlName("");
        }

        /// <summary>
        /// The presenter's one focus request always targets _shtWaHtSpinner.
        /// </summary>
        void SetFocus()
        {
            _shtWaHtSpinner.Focus();
        }
        /// <summary>
        /// Four spinner names have their own pictures. Every other name, including the empty one,
        /// yields propcsl.jpg, so a renamed spinner shows the default picture without any error.
        /// </summary>
        void ImageFromControlName(string name)
        {
            switch (name)
            {
                case "_taWaHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcsl4.jpg");
                    break;
                case "_slpWaLeSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcsl5.jpg");
                    break;
                case "_nonSlpWaLeSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcsl6.jpg");
                    break;
                case "_shtWaHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcsl3.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/propcsl.jpg");
                    break;
            }
        }

        /// <summary>
        /// True gives a yes/no question and false a warning, and either way closedEvent reports how
        /// the dialog closed.
        /// </summary>
        void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            if (YesNoOption)
                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            else MessageBoxNew.Warning(this, message, closedEvent);
        }

        void StackPanel_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses the same path as the switch's default branch.
            _presenter.SetNewImage("/Core.UI;component/dim/propcsl.jpg");
        }

        void _rmSpinner_GotFocus(object sender, System.Windows.RoutedEventArgs routedEventArgs)
        {
            // Any sender that is not an XactUnitUpDown is skipped, and the picture stays
            // unchanged.
            var spinner = sender as XactUnitUpDown;
            if (spinner != null) ImageFromControlName(spinner.Name);
        }
    }
}
