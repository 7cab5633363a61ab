/*
 * Hosts eight unit spinners for tray ceiling dimensions and keeps a reference picture in step with
 * whichever spinner has focus. The constructor loads the XAML. During that load, Connect stores
 * each named element, hooks every spinner's GotFocus and hooks LostFocus on the outer grid.
 * Initialize must be called next: it makes the presenter the DataContext for bindings, subscribes
 * to its message and focus events, calls its Initialized, then shows the overview picture. After
 * that, a focus change passes the spinner's Name through ImageFromControlName to the presenter's
 * SetNewImage. Presenter events come back as dialogs or as focus moves.
 */
#pragma warning disable 1591

namespace Ixrerio.UI.Dim {
    
    
    /// <summary>
    /// TrayDimControlView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class TrayDimControlView : Core.UI.ControlBase, Core.Sys.IViewControl<Ixrerio.MP.Proj.Presenter.Dim.BaseDimControlPresenter, Ixrerio.MP.Proj.Model.Dim.BaseDimControlModel>, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Typed presenter set by Initialize and null until then. Every picture change and every
        /// handler below uses it directly, so Initialize must run before focus can move.
        /// </summary>
        private Ixrerio.MP.Proj.Presenter.Dim.TrayDimControlPresenter _presenter;
        internal System.Windows.Controls.TextBlock Label1;
        internal System.Windows.Controls.TextBlock Label2;
        internal System.Windows.Controls.TextBlock Label3;
        internal System.Windows.Controls.TextBlock Label4;
        /// <summary>
        /// Spinner fields are filled in Connect. Their names must match the case labels in
        /// ImageFromControlName, because the picture is chosen by the control's Name, and a renamed
        /// spinner would fall to the overview picture.
        /// </summary>
        internal Core.UI.Extended.XactUnitUpDown _ceilLenSpinner;
        internal Core.UI.Extended.XactUnitUpDown _openLenSpinner;
        internal Core.UI.Extended.XactUnitUpDown _openHtSpinner;
        internal Core.UI.Extended.XactUnitUpDown _recCeilLengthSpinner;
        internal System.Windows.Controls.TextBlock Label5;
        internal System.Windows.Controls.TextBlock Label6;
        internal System.Windows.Controls.TextBlock Label7;
        internal System.Windows.Controls.TextBlock Label8;
        internal Core.UI.Extended.XactUnitUpDown _ceilWdthSpinner;
        internal Core.UI.Extended.XactUnitUpDown _openWdthSpinner;
        internal Core.UI.Extended.XactUnitUpDown _waHtSpinner;
        internal Core.UI.Extended.XactUnitUpDown _recCeilWdthSpinner;
        /// <summary>
        /// Set by the first InitializeComponent call so the XAML is loaded only once. Connect's
        /// default case also sets it.
        /// </summary>
        private bool _contentLoaded;
        /// <summary>
        /// Loads the XAML, so every label and spinner field is assigned before Initialize or any
        /// focus handler can run.
        /// </summary>
        public TrayDimControlView() {
			InitializeComponent();
		}
        public void Initialize(Ixrerio.MP.Proj.Presenter.Dim.BaseDimControlPresenter presenter) { //Hvis controlelr har en presenter skal der være en initialize
            // The explicit cast throws InvalidCastException if a different presenter type is
            // passed. A null presenter leaves both DataContext and _presenter null and skips
            // everything below.
            DataContext = _presenter = (Ixrerio.MP.Proj.Presenter.Dim.TrayDimControlPresenter)presenter;

            if (_presenter != null)
            {
                // Presenter events come back into the view: ShowMessage opens a dialog, and each
                // SetFocus event moves keyboard focus to one spinner. Only five spinners have such
                // an event; _ceilLenSpinner, _openHtSpinner and _waHtSpinner do not.
                _presenter.ShowMessage += ShowMessageHandler;
                _presenter.SetFocusCeilWidith += SetFocusCeilWidith;
                _presenter.SetFocusOpeningLength += SetFocusOpeningLength;
                _presenter.SetFocusOpeningWidth += SetFocusOpeningWidth;
                _presenter.SetFocusRecessedCeilingWidth += SetFocusRecessedCeilingWidth;
                _presenter.SetFocusRecessedCeilingLength += SetFocusRecessedCeilingLength;

                // Subscribing before this call means any message or focus event raised during
                // Initialized is already handled.
                _presenter.Initialized();
            }

            // An empty name matches no case, so this shows the overview picture of the whole tray
            // ceiling as the starting image. It is only set when a presenter is present.
            if (_presenter != null)
                ImageFromControlName("");//Skal være til stede på alle control views
            
        }
        /// <summary>
        /// Each focus handler calls Focus on its spinner. When focus is taken, the spinner's
        /// GotFocus runs and also switches the picture to that field.
        /// </summary>
        private void SetFocusRecessedCeilingLength() {_recCeilLengthSpinner.Focus();
        }
        private void SetFocusCeilWidith() {_ceilWdthSpinner.Focus();
        }
        private void SetFocusOpeningLength() { _openLenSpinner.Focus();
        }
        private void SetFocusOpeningWidth() {_openWdthSpinner.Focus();
        }
        private void SetFocusRecessedCeilingWidth() {_recCeilWdthSpinner.Focus();
        }
        /// <summary>
        /// Maps a spinner Name to its explanatory picture and passes that resource path to the
        /// presenter. Any name not listed gets the overview tray.jpg. For example, focus on
        /// _waHtSpinner gives tray_wall_height.jpg, and focus on _recCeilWdthSpinner gives
        /// tray_recessceiling_width.jpg.
        /// </summary>
        private void ImageFromControlName(string name) {
            switch (name) {
                case "_ceilLenSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/tray_ceiling_length.jpg");
                    break;
                case "_openLenSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/tray_opening_length.jpg");
                    break;
                case "_openHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/tray_recessceiling_height.jpg");
                    break;
                case "_recCeilLengthSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/tray_recessceiling_length.jpg");
                    break;
                case "_ceilWdthSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/tray_ceiling_width.jpg");
                    break;
                case "_openWdthSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/tray_opening_width.jpg");
                    break;
                case "_waHtSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/tray_wall_height.jpg");
                    break;
                case "_recCeilWdthSpinner":
                    _presenter.SetNewImage("/Core.UI;component/dim/tray_recessceiling_width.jpg");
                    break;
                default:
                    _presenter.SetNewImage("/Core.UI;component/dim/tray.jpg");
                    break;
            }
        }
        /// <summary>
        /// Shows the presenter's message with this view as owner: a yes/no question when
        /// YesNoOption is true, otherwise a warning. closedEvent is handed on so the presenter
        /// learns how the dialog was closed.
        /// </summary>
        private void ShowMessageHandler(bool YesNoOption, string message, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closedEvent) {
            if (YesNoOption)
                Core.UI.MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            else
                Core.UI.MessageBoxNew.Warning(this, message, closedEvent);
        }
        /// <summary>
        /// Hooked to the outer Grid's LostFocus in Connect. Because LostFocus is a bubbling routed
        /// event, this fires when any spinner inside the grid loses focus, and it resets the
        /// picture to the tray overview.
        /// </summary>
        private void StackPanel_LostFocus(object sender, System.Windows.RoutedEventArgs e) {_presenter.SetNewImage("/Core.UI;component/dim/tray.jpg");
            
        }
/*
 * Ændrer billedet til det element som fokus er på og lægges i presenteren
 */
        private void _rmSpinner_GotKeyboardFocus(object sender, System.Windows.RoutedEventArgs routedEventArgs) {
            // Hooked to every spinner's GotFocus in Connect. The as-cast ignores any other sender
            // type, and the spinner's Name picks the picture.
            var xmSpin = sender as Core.UI.Extended.XactUnitUpDown;
            if (xmSpin != null) ImageFromControlName(xmSpin.Name);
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.Dim;component/traydimcontrolview.xaml", System.UriKind.Relative);

#line 1 "..\..\..\Dim\TrayDimControlView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }

        /// <summary>
        /// WPF calls Connect while LoadComponent reads the XAML, once for each id the markup
        /// assigns, passing the matching element as target.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            // Id 1 hooks the grid's LostFocus. Ids 2 to 5 and 10 to 13 store the labels. Ids 6 to
            // 9 and 14 to 17 store the spinners and hook their GotFocus.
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
                    this.Label3 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 5:
                    this.Label4 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 6:
                    this._ceilLenSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 48 "..\..\..\Dim\TrayDimControlView.xaml"
                    // All eight spinners share this one GotFocus handler, which tells them apart
                    // only by Name.
                    this._ceilLenSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 7:
                    this._openLenSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 50 "..\..\..\Dim\TrayDimControlView.xaml"
                    this._openLenSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 8:
                    this._openHtSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 52 "..\..\..\Dim\TrayDimControlView.xaml"
                    this._openHtSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 9:
                    this._recCeilLengthSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 54 "..\..\..\Dim\TrayDimControlView.xaml"
                    this._recCeilLengthSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 10:
                    this.Label5 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 11:
                    this.Label6 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 12:
                    this.Label7 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 13:
                    this.Label8 = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 14:
                    this._ceilWdthSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 62 "..\..\..\Dim\TrayDimControlView.xaml"
                    this._ceilWdthSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 15:
                    this._openWdthSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 64 "..\..\..\Dim\TrayDimControlView.xaml"
                    this._openWdthSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 16:
                    this._waHtSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 66 "..\..\..\Dim\TrayDimControlView.xaml"
                    this._waHtSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
                    #line default
                    #line hidden
                    break;
                case 17:
                    this._recCeilWdthSpinner = ((Core.UI.Extended.XactUnitUpDown)(target));
                    
                    #line 68 "..\..\..\Dim\TrayDimControlView.xaml"
                    this._recCeilWdthSpinner.GotFocus += new System.Windows.RoutedEventHandler(this._rmSpinner_GotKeyboardFocus);
                    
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
