/*
 * Backs a stairway dimension panel in which each focused input swaps the explanatory drawing shown
 * beside it. Initialize casts the shared presenter to the stairway presenter, makes it the binding
 * source and subscribes to its message and focus-request events before calling Initialized. The
 * got-focus handlers pass the focused control's Name to ImageFromControlName, which asks the
 * presenter to show a picture chosen from that name and the presenter's current ceiling type.
 * Leaving the inner panel resets the drawing to the general stairs picture, so the presenter holds
 * the only image state.
 */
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
    /// Interaction logic for StairwaysDimControlView.xaml
    /// </summary>
    /// 
    public partial class StairwayDimControlView : IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        /// <summary>
        /// Set only by Initialize. The focus and image handlers dereference it without a null
        /// check, so they assume Initialize has run with a stairway presenter.
        /// </summary>
        private StairwayDimControlPresenter _presenter;

        /// <summary>
        /// Constructor
        /// </summary>
        public StairwayDimControlView()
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
            // The explicit cast throws for a presenter of another dimension type, while null
            // passes through and skips both blocks below. DataContext is assigned first so
            // bindings see the presenter before Initialized runs.
            DataContext = _presenter = (StairwayDimControlPresenter)presenter;

            if (_presenter != null)
            {
                _presenter.ShowMessage += ShowMessageHandler;
                _presenter.SetFocusNumRisers += SetFocusNumRisers;
                _presenter.SetFocusRiserHeight += SetFocusRiserHeight;
                // Called after the three subscriptions, so messages or focus requests raised from
                // inside it already reach this view's handlers.
                _presenter.Initialized();
            }

            // An empty name matches no case, so this selects the default stairs.jpg picture as the
            // starting drawing.
            if (_presenter != null)
                ImageFromControlName("");
        }

        /// <summary>
        /// SetFocusNumRisers
        /// </summary>
        private void SetFocusNumRisers()
        {
            _nmRisersSpinner.Focus();
        }

        /// <summary>
        /// SetFocusRiserHeight
        /// </summary>
        private void SetFocusRiserHeight()
        {
            _riserHtSpinner.Focus();
        }

        /// <summary>
        /// ImageFromControlName
        /// </summary>
        /// <param name="name"></param>
        private void ImageFromControlName(string name)
        {
            // Names are the spinners' Name values, so renaming a spinner makes it silently fall
            // through to the general picture. For example, "_widthSpinner" with a SLOPED ceiling
            // gives stairs_slopedceiling_b.jpg.
            switch (name)
            {
                case "_lengthSpinner":
                    // CeilingTypeIndex is cast straight to the enum, so an index with no matching
                    // member takes the default branch and shows the flat-ceiling picture.
                    switch ((CeilingTypeEnum)_presenter.CeilingTypeIndex)
                    {
                        case CeilingTypeEnum.FLAT:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_a.jpg");
                            break;
                        case CeilingTypeEnum.SLOPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_slopedceiling_a.jpg");
                            break;
                        case CeilingTypeEnum.STEPPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_a.jpg");
                            break;
                        default:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_a.jpg");
                            break;
                    }
                    break;
                case "_widthSpinner":
                    switch ((CeilingTypeEnum)_presenter.CeilingTypeIndex)
                    {
                        case CeilingTypeEnum.FLAT:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_b.jpg");
                            break;
                        case CeilingTypeEnum.SLOPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_slopedceiling_b.jpg");
                            break;
                        case CeilingTypeEnum.STEPPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_b.jpg");
                            break;
                        default:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_b.jpg");
                            break;
                    }
                    break;
                case "_htTopSpinner":
                    switch ((CeilingTypeEnum)_presenter.CeilingTypeIndex)
                    {
                        case CeilingTypeEnum.FLAT:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_c.jpg");
                            break;
                        case CeilingTypeEnum.SLOPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_slopedceiling_c.jpg");
                            break;
                        case CeilingTypeEnum.STEPPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_c.jpg");
                            break;
                        default:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_c.jpg");
                            break;
                    }
                    break;
                case "_htBaseSpinner":
                    switch ((CeilingTypeEnum)_presenter.CeilingTypeIndex)
                    {
                        case CeilingTypeEnum.FLAT:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_d.jpg");
                            break;
                        case CeilingTypeEnum.SLOPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_slopedceiling_d.jpg");
                            break;
                        case CeilingTypeEnum.STEPPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_d.jpg");
                            break;
                        default:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_d.jpg");
                            break;
                    }
                    break;
                // This picture does not depend on the ceiling type, so there is no inner switch.
                case "_stepLnSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_e.jpg");
                    break;
                case "_nmRisersSpinner":
                    //landing/riser count text box in stair section
                    switch ((CeilingTypeEnum)_presenter.CeilingTypeIndex)
                    {
                        case CeilingTypeEnum.FLAT:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_riser.jpg");
                            break;
                        case CeilingTypeEnum.SLOPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_slopedceiling_riser.jpg");
                            break;
                        case CeilingTypeEnum.STEPPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_riser.jpg");
                            break;
                        default:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_riser.jpg");
                            break;
                    }
                    break;
                // For STEPPED the letters run one step later than for FLAT and SLOPED (h instead
                // of g), because stairs_stepceiling_e.jpg is taken by the step length spinner.
                case "_trdOvhngSpinner":
                    switch ((CeilingTypeEnum)_presenter.CeilingTypeIndex)
                    {
                        case CeilingTypeEnum.FLAT:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_g.jpg");
                            break;
                        case CeilingTypeEnum.SLOPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_slopedceiling_g.jpg");
                            break;
                        case CeilingTypeEnum.STEPPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_h.jpg");
                            break;
                        default:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_g.jpg");
                            break;
                    }
                    break;
                // The same one-letter shift applies to STEPPED: f here, while FLAT and SLOPED use
                // e.
                case "_riserHtSpinner":
                    switch ((CeilingTypeEnum)_presenter.CeilingTypeIndex)
                    {
                        case CeilingTypeEnum.FLAT:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_e.jpg");
                            break;
                        case CeilingTypeEnum.SLOPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_slopedceiling_e.jpg");
                            break;
                        case CeilingTypeEnum.STEPPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_f.jpg");
                            break;
                        default:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_e.jpg");
                            break;
                    }
                    break;
                // STEPPED uses g and the other ceiling types use f, continuing the shifted
                // letters.
                case "_totRiseSpinner":
                    switch ((CeilingTypeEnum)_presenter.CeilingTypeIndex)
                    {
                        case CeilingTypeEnum.FLAT:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_f.jpg");
                            break;
                        case CeilingTypeEnum.SLOPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_slopedceiling_f.jpg");
                            break;
                        case CeilingTypeEnum.STEPPED:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_stepceiling_g.jpg");
                            break;
                        default:
                            _presenter.SetNewImage("/Core.UI;component/dim/stairs_flatceiling_f.jpg");
                            break;
                    }
                    break;
                // Any other focused control, including one whose name is not listed, falls back to
                // the general stairs drawing.
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/stairs.jpg");   
                    break;
            }

            
        }

        /// <summary>
        /// The message is shown here, this is the view
        /// </summary>
        /// <param name="YesNoOption"></param>
        /// <param name="message"></param>
        /// <param name="closedEvent"></param>
        private void ShowMessageHandler(bool YesNoOption,string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // The presenter's flag picks a yes/no question or a plain warning. closedEvent is
            // handed on unchanged so the presenter learns how the box was closed.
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
            // This path must stay equal to the default branch of ImageFromControlName so that
            // leaving the panel and starting up show the same picture.
            _presenter.SetNewImage("/Core.UI;component/dim/stairs.jpg");
        }

        /// <summary>
        /// Only XactUnitUpDown senders are handled, and any other sender is ignored without
        /// changing the picture.
        /// </summary>
        private void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var control = sender as XactUnitUpDown;

            if (control != null)
            {
                ImageFromControlName(control.Name);

            }
        }

        /// <summary>
        /// Accepts any Control, so inputs that are not XactUnitUpDown also select their picture
        /// through their Name.
        /// </summary>
        private void _rmCountUpDown_GotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            var control = sender as Control;

            if (control != null)
            {
                ImageFromControlName(control.Name);

            }
        }

        
    }
}
