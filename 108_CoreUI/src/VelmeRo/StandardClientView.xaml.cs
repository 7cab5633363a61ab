using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.MP.VelmeRo.Presenter;
using Telerik.Windows.Controls;

namespace Core.UI.VelmeRo {
	public partial class StandardClientView {

		/// <summary>
		/// Hides the base presenter with a typed view of it; yields null if the base presenter is
		/// not a StandardClientPresenter.
		/// </summary>
		new private StandardClientPresenter _presenter { get { return base._presenter as StandardClientPresenter; } }

		public StandardClientView() {
			this.InitializeComponent();

            // Window grows to fit its content, so the placement in OnInitialize waits for the
            // layout's size (ActualWidth and ActualHeight once loaded).
            this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;

            // Telerik: Define the style used for the abort button
            var wndStyle = new Style();
            Setter setter = new Setter(FrameworkElement.MarginProperty, new Thickness(5));
            wndStyle.Setters.Add(setter);
            setter = new Setter(StyleManager.ThemeProperty, DefaultStyle.APP_THEME);
            wndStyle.Setters.Add(setter);
            setter = new Setter(FrameworkElement.WidthProperty, DefaultStyle.BUTTON_WIDTH);
            wndStyle.Setters.Add(setter);
            setter = new Setter(FrameworkElement.HeightProperty, DefaultStyle.BUTTON_HEIGHT);
            wndStyle.Setters.Add(setter);
            // The style is built in code and set directly, so it overrides any theme style for
            // this one button.
            this._abortButton.Style = wndStyle;
        }

        protected override void OnInitialize(ClientPresenter presenter) {
            base.OnInitialize(presenter);

            // These handlers stay attached until CleanUp removes them; keep the two lists
            // matching.
            _presenter.FocusView += ActivateView;
            _presenter.ShowErrorLogView += ShowErrorLogView;
            _presenter.ShowMinimizeBoxInView += ShowMinimizeBox;

            Rect workArea = SystemParameters.WorkArea;
            // The auto-closing (mini) style is pinned to the bottom-right corner of the work area, which leaves the
            // taskbar uncovered.
            if (_presenter.Style == Core.MP.VelmeRo.Model.ClientStyleEnum.NormalAutoClose) {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Loaded += (s, e) => {
                    this.Left = workArea.Right - this.ActualWidth;
                    this.Top = workArea.Bottom - this.ActualHeight;
                };
            }
            // The status-only (startup) style docks to the bottom-left only when SideWin is set, otherwise the
            // startup location is kept.
            if (_presenter.Style == Core.MP.VelmeRo.Model.ClientStyleEnum.StatusOnly && _presenter.SideWin) {
                this.Left = workArea.Left;
                this.Loaded += (s, e) => this.Top = workArea.Bottom - this.ActualHeight;
            }
        }
        /// <summary>
        /// Activate the view (bring it to front)
        /// </summary>
        private void ActivateView() {
            this.Activate();
        }

        /// <summary>
        /// Sets whether the view can be minimized
        /// </summary>
        /// <param name="canMinimize">True to allow minimizing the view</param>
        private void ShowMinimizeBox(bool canMinimize) {
            this.CanMinimize = canMinimize;
        }

        /// <summary>
        /// Cleanup listeners from presenter 
        /// </summary>
        public override void CleanUp() {
            // Detaching stops the presenter from keeping this closed view alive and calling into
            // it.
            _presenter.FocusView -= ActivateView;
            _presenter.ShowErrorLogView -= ShowErrorLogView;
            _presenter.ShowMinimizeBoxInView -= ShowMinimizeBox;
        }

        /// <summary>
        /// Shows the error log
        /// </summary>
        private void ShowErrorLogView(ErrorLogFormPresenter presenter) {
            // Calling this dialog instead of the presenter because this is the only place where this view is used.
            ErrorLogFormView form = new ErrorLogFormView();
            form.Initialize(presenter);

            // Modal: blocks this view until the error log is closed.
            form.ShowDialog();
        }
	}
}
