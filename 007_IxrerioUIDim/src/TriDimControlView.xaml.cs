/*
 * Hosts four unit spinners, each tied to one triangle picture, and shows the picture for whichever
 * spinner has focus. The constructor loads the XAML, and Connect stores the labels and spinners,
 * hooks each spinner's GotFocus and hooks the grid's LostFocus. Initialize then sets the presenter
 * as DataContext, subscribes to its ShowMessage and SetFocus events, calls Initialized and shows
 * the overview picture.
 */
#pragma warning disable 1591

namespace Ixrerio.UI.Dim {
    
    
    /// <summary>
    /// TriDimControlView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class TriDimControlView : Core.UI.ControlBase, Core.Sys.IViewControl<Ixrerio.MP.Proj.Presenter.Dim.BaseDimControlPresenter, Ixrerio.MP.Proj.Model.Dim.BaseDimControlModel>, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Typed presenter set by Initialize. The handlers below use it directly, so Initialize
        /// must run before any spinner takes focus.
        /// </summary>
        private Ixrerio.MP.Proj.Presenter.Dim.TriDimControlPresenter _presenter;
        internal System.Windows.Controls.TextBlock Label1;
        internal System.Windows.Controls.TextBlock Label2;
        internal Core.UI.Extended.XactUnitUpDown _lngstWaSpinner;
        internal Core.UI.Extended.XactUnitUpDown _lngWaSpinner;
        internal System.Windows.Controls.TextBlock Label3;
        internal System.Windows.Controls.TextBlock Label4;
        internal Core.UI.Extended.XactUnitUpDown _shtWaSpinner;
        internal Core.UI.Extended.XactUnitUpDown _ceilHtSpinner;
        /// <summary>
        /// Set by the first InitializeComponent call so the XAML loads once; Connect's default case
        /// also sets it.
        /// </summary>
        private bool _contentLoaded;
        /// <summary>
        /// Loads the XAML, so the spinner fields exist before Initialize or any focus handler runs.
        /// </summary>
        public TriDimControlView() {
			InitializeComponent();
		}
        public void Initialize(Ixrerio.MP.Proj.Presenter.Dim.BaseDimControlPresenter presenter) { //Hvis controlelr har en presenter skal der være en initialize
            // The explicit cast throws InvalidCastException for another presenter type. A null
            // presenter leaves DataContext and _presenter null and skips the subscriptions and the
            // picture.
            DataContext = _presenter = (Ixrerio.MP.Proj.Presenter.Dim.TriDimControlPresenter)presenter;

            if (_presenter != null)
            {
                _presenter.ShowMessage += ShowMessageHandler;
                // This presenter has a single focus event, and it always targets _lngstWaSpinner.
                _presenter.SetFocus += SetFocus;
                

                // Subscribing first means a message or focus event raised during Initialized is
                // already handled.
                _presenter.Initialized();
            }
            // An empty name gives the default overview picture of the triangle as the starting
            // image; it is only set when a presenter is present.
            if (_presenter != null)
                ImageFromControlName("");//Skal være til stede på alle control views

 
           
        }
        /// <summary>
        /// Focus on _lngstWaSpinner raises its GotFocus, which also switches the picture to
        /// xm8ex_triangle_a.jpg.
        /// </summary>
        private void SetFocus() { _lngstWaSpinner.Focus();
        }
        /// <summary>
        /// Maps a spinner Name to a picture path sent to the presenter. For example, _shtWaSpinner
        /// gives xm8ex_triangle_c.jpg, and any unlisted name gives xm8ex_triangle.jpg. The case
        /// labels must match the spinners' names in the XAML.
        /// </summary>
        private void ImageFromControlName(string name) {
            switch (name)
            {
                case "_lngstWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_triangle_a.jpg");
                    break;
                case "_lngWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_triangle_b.jpg");
                    break;
                case "_shtWaSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_triangle_c.jpg");
                    break;
                case "_ceilHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_triangle_d.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/xm8ex_triangle.jpg");
                    break;
            }
        }
        /// <summary>
        /// Uses this view as dialog owner: a yes/no question when YesNoOption is true, otherwise a
        /// warning. closedEvent passes the result back to the presenter.
        /// </summary>
        private void ShowMessageHandler(bool YesNoOption, string message, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closedEvent) {
            if (YesNoOption)
                Core.UI.MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            else
                Core.UI.MessageBoxNew.Warning(this, message, closedEvent);
        }
        /// <summary>
        /// Hooked to the grid's LostFocus, which bubbles, so any spinner losing focus resets the
        /// overview picture.
        /// </summary>
        private void StackPanel_LostFocus(object sender, System.Windows.RoutedEventArgs e) {_presenter.SetNewImage("/Core.UI;component/dim/xm8ex_triangle.jpg");
        }
        /// <summary>
        /// Shared GotFocus handler for all four spinners. Senders of other types are ignored.
        /// </summary>
        private void _rmSpinner_GotKeyboardFocus(object sender, System.Windows.RoutedEventArgs e) {
            var xmSpin = sender as Core.UI.Extended.XactUnitUpDown;
            if (xmSpin!=null)
                ImageFromControlName(xmSpin.Name);
        }
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.Dim;component/tridimcontrolview.xaml", System.UriKind.Relative);

#line 1 "..\..\..\Dim\TriDimControlView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }

        /// <summary>
        /// WPF calls this while LoadComponent reads the XAML, once per connection id, passing the
        /// matching element.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            // Id 1 hooks the grid's LostFocus. Ids 2, 3, 6 and 7 store labels. Ids 4, 5, 8 and 9
            // store spinners and hook their GotFocus.
            switch (connectionId) {
                case 1:
                    ((System.Windows.Controls.Grid)(target)).LostFocus += new System.Windows.RoutedEventHandler(this.StackPanel_LostFocus);
                    break;
                case 2:
                    this.Label1 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 3:
                    this.Label2 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 4:
                    this._lngstWaSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 48 "..\..\..\Dim\TriDimControlView.xaml"
                    this._lngstWaSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 5:
                    this._lngWaSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 50 "..\..\..\Dim\TriDimControlView.xaml"
                    this._lngWaSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 6:
                    this.Label3 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 7:
                    this.Label4 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 8:
                    this._shtWaSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 58 "..\..\..\Dim\TriDimControlView.xaml"
                    this._shtWaSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 9:
                    this._ceilHtSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 60 "..\..\..\Dim\TriDimControlView.xaml"
                    this._ceilHtSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                default:
                    // An id outside the known set only marks the content as loaded.
                    this._contentLoaded = true;
                    break;
            }
        }
    }
}

#pragma warning restore 1591
