/*
 * Connects a dormer dimension entry view to its presenter. The presenter's message event and two
 * focus events are bound, so it can show dialogs and send keyboard focus to the rafter-length or
 * fascia-length spinner. After that, the presenter is told that it is initialized. Focus on a
 * spinner picks a dormer diagram by the spinner's XAML name, and the general dormer diagram
 * appears until a listed spinner gains focus.
 */
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter.Dim;
using RoutedEventArgs = System.Windows.RoutedEventArgs;

namespace Ixrerio.UI.Dim
{
    /// <summary>
    /// Interaction logic for DormerDimControlView.xaml
    /// </summary>
    public partial class DormerDimControlView : ControlBase, IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        private DormerDimControlPresenter _presenter;
        public DormerDimControlView()
        {
            InitializeComponent();
        }

        public void Initialize(BaseDimControlPresenter presenter)
        {
            // The cast throws for any other BaseDimControlPresenter subtype. A null presenter
            // leaves DataContext null and skips the blocks below.
            DataContext = _presenter = (DormerDimControlPresenter)presenter;
            if (_presenter != null)
            {
                _presenter.ShowMessage += ShowMessageHandler;
                _presenter.SetFocusRaftLen += SetFocusRaftLen;
                _presenter.SetFocusFasciaLen += SetFocusFasciaLen;
                // This call comes after the focus and message handlers are attached, so any
                // request raised during Initialized already reaches this view.
                _presenter.Initialized();
            }
            // The empty name selects the default branch, which shows the general dormer diagram at
            // start.
            if (_presenter != null)
                ImageFromControlName("");
        }

        /// <summary>
        /// These two methods move keyboard focus to a named spinner when the presenter raises
        /// SetFocusRaftLen or SetFocusFasciaLen.
        /// </summary>
        void SetFocusRaftLen()
        {
            _rftLenSpinner.Focus();
        }
        void SetFocusFasciaLen()
        {
            _facLenSpinner.Focus();
        }
        void ImageFromControlName(string name)
        {
            // Matching is exact and case-sensitive on XAML names; an unlisted name shows the
            // general diagram.
            switch (name)
            {
                case "_drWdthSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_dormer_a.jpg");
                    break;
                case "_facLenSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_dormer_b.jpg");
                    break;
                case "_rftLenSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_dormer_c.jpg");
                    break;
                // _numDorDimSpinner and _dmHtSpinner both show the same d diagram.
                case "_numDorDimSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_dormer_d.jpg");
                    break;
                case "_dmHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_dormer_d.jpg");
                    break;
                case "_ovHngSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_dormer_e.jpg");
                    break;
                case "_ridgeLengthSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_dormer_f.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_dormer.jpg");
                    break;
            }
        }

        private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // A yes/no request passes closedEvent on so that the presenter gets the answer; a
            // warning passes the same callback.
            if (YesNoOption)
            {
                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            }
            else
            {
                MessageBoxNew.Warning(this, message, closedEvent);
            }
        }


        void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            // Only XactUnitUpDown senders change the image; any other sender is ignored.
            var spinner = sender as Core.UI.Extended.XactUnitUpDown;
            if (spinner != null)
                ImageFromControlName(spinner.Name);
        }

    }
}
