/*
 * Connects a clerestory dimension entry view to its presenter. The presenter's message event and
 * four focus events are bound here, so the presenter can raise dialogs and move keyboard focus to
 * particular spinners. Only after these bindings is the presenter told that it is initialized.
 * Focus on a spinner picks one of seven clerestory diagrams by the spinner's XAML name. When the
 * stack panel loses focus, the general clerestory diagram is restored.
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
    /// Interaction logic for ClerestoryDimControlView.xaml
    /// </summary>
    public partial class ClerestoryDimControlView : ControlBase, IViewControl<BaseDimControlPresenter, BaseDimControlModel>
    {
        private ClerestoryDimControlPresenter _presenter;
        public ClerestoryDimControlView()
        {
            InitializeComponent();
        }

        public void Initialize(BaseDimControlPresenter presenter)
        {
            // The cast throws for any other BaseDimControlPresenter subtype. A null presenter
            // leaves DataContext null and skips both blocks below.
            DataContext = _presenter = (ClerestoryDimControlPresenter)presenter;            
            if (_presenter != null)
            {                
                _presenter.ShowMessage += ShowMessageHandler; 
                _presenter.SetFocusHW += SetFocusHW;
                _presenter.SetFocusDistApart += SetFocusDistApart;
                _presenter.SetFocusDistHighPoint += SetFocusDistHighPoint;
                _presenter.SetFocusHighLowTrans += SetFocusHighLowTrans;
                // Initialized is called only after every handler is attached, so any focus or
                // message request it raises already reaches this view.
                _presenter.Initialized();
            }
            // An empty name matches no case, so the general clerestory diagram is shown at start.
            if (_presenter != null)
                ImageFromControlName("");
        }

        /// <summary>
        /// Each SetFocus method moves keyboard focus to one named spinner when the presenter raises
        /// the matching event.
        /// </summary>
        void SetFocusHW()
        {
            _hgWaSpinner.Focus();            
        }

        void SetFocusDistApart()
        {            
            _distApartSpinner.Focus();
        }
        void SetFocusDistHighPoint()
        {
            _distToHgPtSpinner.Focus();
        }
        void SetFocusHighLowTrans()
        {           
            _hgLwTransWaSpinner.Focus();
        }

        void ImageFromControlName(string name)
        {
            // Names are compared exactly and case-sensitively, so a renamed spinner gets the
            // default diagram.
            switch (name)
            {
                case "_constWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory_a.jpg");
                    break;
                case "_hgWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory_b.jpg");
                    break;
                case "_distToHgPtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory_c.jpg");
                    break;
                case "_distApartSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory_d.jpg");
                    break;
                case "_irrWallSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory_e.jpg");
                    break;
                case "_lowSupWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory_f.jpg");
                    break;
                case "_hgLwTransWaSpinner":
                    // The file name for this diagram ends in an upper-case G, unlike the others.
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory_G.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory.jpg");
                    break;
            }
        }

        private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // A yes/no request passes closedEvent so that the presenter learns the answer; a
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

        void StackPanel_LostFocus(object sender, RoutedEventArgs e)
        {

            _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_Clerestory.jpg");

        }

        void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            // Non-XactUnitUpDown senders leave the image unchanged.
            var spinner = sender as Core.UI.Extended.XactUnitUpDown;
            if (spinner != null)
                ImageFromControlName(spinner.Name);
        }


        
    }
}
