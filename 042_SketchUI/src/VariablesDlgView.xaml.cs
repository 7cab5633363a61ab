namespace Sketch.UI {
	#region Using_Directives

	using System;
	using System.Windows;
	using System.Windows.Threading;
	using System.Windows.Forms;

	using Core.UI;
	using Core.UI.Extended;
	using Sketch.MP.Presenter;
	using Core.Sys;
	using Telerik.Windows.Controls;
	using System.Windows.Controls;

	#endregion
	/// <summary>
	/// Interaction logic for VariablesDlgView.xaml
	/// </summary>
	public partial class VariablesDlgView {
		private DispatcherTimer _timer;
		double _screenMaxHeight;

		public VariablesDlgView() {
			InitializeComponent();
			SizeToContent = SizeToContent.WidthAndHeight;
		}

		protected override void OnInitialize([NotNull] VariablesDlgPresenter presenter) {
			_presenter = presenter;
			_smartList.Initialize(_presenter.SmartListPresenter);
			base.OnInitialize(presenter);
		}

		private void _btnClose_Click(object sender, RoutedEventArgs e) {
			Close();
		}

		// Setting the Max Height in the constructor causes the dialog box to be positioned
		// differently than desired.  For this reason, we must override the MaxHeight here,
		// shortly after the Window is displayed.  To picky coders, this is called the 
		// "Fever Dream algorithm".  Other notes: ViewModel cannot access the window directly;
		// that is why the window is deriving from ViewWrapper, which derives from Window.
		void TimerOnTick(object sender, EventArgs eventArgs) {
			if(_timer == null) {
				return;
			}
			// Stopping the timer and unhooking the handler makes this a one-shot. Clearing _timer
			// also makes any late tick return early.
			_timer.Stop();
			_timer.Tick -= TimerOnTick;
			_timer = null;
			// Allow space for bottom margin, with a little padding
			MaxHeight = _screenMaxHeight - 4;
		}

		private void PriceNoteSmartListViewLoaded(object sender, RoutedEventArgs e) {
			// Loaded can fire more than once. Each time a new timer replaces _timer, and the
			// MaxHeight override runs again about 500 ms later.
			_timer = new DispatcherTimer {
				Interval = TimeSpan.FromMilliseconds(500)
			};
			_timer.Tick += TimerOnTick;
			_timer.Start();
		}

		public void InitializePositionAndSize(Int32 initTop, Int32 initLeft) {
			// ReSharper disable CompareOfFloatsByEqualityOperator
			Top = initTop < 4 ? 4 : initTop;
			Left = initLeft < 4 ? 4 : initLeft;
			// ReSharper restore CompareOfFloatsByEqualityOperator
		}

		public void InitializePositionAndSize(Int32 initTop, Int32 initLeft, IntPtr hwnd) {
			InitializePositionAndSize(initTop, initLeft);
			// This uses the monitor that owns hwnd, not the one under the dialog, so the height
			// limit follows the caller's window.
			var targetMonitorRect = Screen.FromHandle(hwnd).WorkingArea;
			_screenMaxHeight = targetMonitorRect.Height;
			// Height of shape maximum reduced by value of top offset
			// Increase result by top of containing monitor
			// (top coordinates may not be 0, especially if there are two monitors)
			// ReSharper disable CompareOfFloatsByEqualityOperator
			var screenMaxHeight = _screenMaxHeight;
			  // Subtracting Top and adding the monitor's Y keeps the dialog's bottom inside the
			  // working area, e.g. height 1040, Y 0, Top 200 gives 840.
			  screenMaxHeight -= Top;
			  screenMaxHeight += targetMonitorRect.Y;
			// ReSharper restore CompareOfFloatsByEqualityOperator
			if(screenMaxHeight < 300) {
				screenMaxHeight = 300;
			}
			MaxHeight = screenMaxHeight;
			_screenMaxHeight = screenMaxHeight;
		}
	}

}
