/*
 * Wires a peak-dimension editing panel to its presenter. Initialize casts the generic presenter,
 * makes it the data context, subscribes the view's handlers to its message and focus events, and
 * then tells it that initialization is done. While the user edits, each spinner that gains focus
 * switches the illustration the presenter exposes to the one for that dimension. Leaving the panel
 * restores the default picture.
 */
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.UI.Dim
{
    public partial class PeakDimControlView : IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        /// <summary>
        /// Held as the concrete type so that the peak-specific focus events can be reached.
        /// </summary>
        PeakDimControlPresenter _presenter;

        public PeakDimControlView()
        {
            InitializeComponent();
        }

        public void Initialize(BaseDimControlPresenter presenter)
        {
            // The cast throws if a different BaseDimControlPresenter subtype is passed, while a
            // null presenter passes through and leaves both DataContext and the field null.
            DataContext = _presenter = (PeakDimControlPresenter) presenter;

            if (_presenter != null)
            {
                // Handlers are attached before Initialized is called, so any message or focus
                // request raised during that call reaches this view.
                _presenter.ShowMessage += ShowMessageHandler;

                _presenter.SetFocusTallWallHeight += SetFocusTallWallHeight;
                _presenter.SetFocusHeightPeak += SetFocusHeightPeak;
                _presenter.SetFocusShortWallToPeakDistance += SetFocusShortWallToPeakDistance;

                _presenter.Initialized();
            }

            // Only with a presenter; the empty name selects the default picture.
            if (_presenter != null)
                ImageFromControlName("");
        }

        /// <summary>
        /// Each of these three handlers lets the presenter move keyboard focus onto one particular
        /// spinner.
        /// </summary>
        void  SetFocusTallWallHeight()
        {
            _taWaHtSpinner.Focus();
        }
        void SetFocusHeightPeak()
        {
            _htPkSpinner.Focus();
        }
        void SetFocusShortWallToPeakDistance()
        {
            _shtWaPkDiSpinner.Focus();
        }

        /// <summary>
        /// Maps a spinner's Name to its explanatory picture, and the case strings must equal the
        /// Name values exactly. Any other name, including the empty string, falls to the default
        /// image; for example, a spinner named _htPkSpinner selects propcpk3.jpg, while a renamed
        /// one would get propcpk.jpg.
        /// </summary>
        void ImageFromControlName(string name)
        {
            switch (name)
            {
                case "_pkdWaLeSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcpk5.jpg");
                    break;
                case "_npkdWaLeSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcpk6.jpg");
                    break;
                case "_taWaHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcpk2.jpg");
                    break;
                case "_shtWaHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcpk1.jpg");
                    break;
                case "_htPkSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcpk3.jpg");
                    break;
                case "_shtWaPkDiSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/propcpk4.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/propcpk.jpg");
                    break;
            }
        }

        /// <summary>
        /// YesNoOption chooses a yes/no question over a plain warning, and closedEvent is handed to
        /// the message box so the presenter is called back when the dialog closes.
        /// </summary>
        void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            if (YesNoOption)
                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            else MessageBoxNew.Warning(this, message, closedEvent);
        }

        /// <summary>
        /// Resets to the same picture that ImageFromControlName uses for names it does not
        /// recognise.
        /// </summary>
        void StackPanel_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            _presenter.SetNewImage("/Core.UI;component/dim/propcpk.jpg");
        }

        void _rmSpinner_GotFocus(object sender, System.Windows.RoutedEventArgs routedEventArgs)
        {
            // Works from the sender's Name, so one handler can serve every spinner; senders that
            // are not XactUnitUpDown are ignored and the current picture stays.
            var spinner = sender as XactUnitUpDown;
            if (spinner != null) ImageFromControlName(spinner.Name);
        }
    }
}
