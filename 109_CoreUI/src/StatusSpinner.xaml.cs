/*
 * Shows a status message with a spinner and switches it on and off in one of two ways. In one mode
 * the spinner keeps its layout space and fades through Opacity, and in the other it collapses.
 * IsStatusMessageVisible and TakeUpSpaceWhenNotShown share one callback, so changing either
 * re-applies the current mode. StatusMessage is copied into the inner text block when it changes.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Data.Res;
using Core.Sys;

namespace Core.UI {
	/// <summary>
	/// Interaction logic for StatusSpinner.xaml
	/// </summary>
	public partial class StatusSpinner : ControlBase {
		public StatusSpinner() {
			InitializeComponent();
		}


		public bool IsStatusMessageVisible
		{
			get { return (bool)GetValue(IsStatusMessageVisibleProperty); }
			set { SetValue(IsStatusMessageVisibleProperty, value); }
		}

		public static readonly DependencyProperty IsStatusMessageVisibleProperty =
				DependencyProperty.Register("IsStatusMessageVisible", typeof(bool), typeof(StatusSpinner), new PropertyMetadata(false, OnStatusVisibleChanged));

		/// <summary>
		/// With space reserved, the control stays Visible with Opacity 1 or 0. Otherwise Opacity is
		/// reset to 1, so leaving the reserved-space mode never keeps an invisible but shown
		/// spinner.
		/// </summary>
		private static void OnStatusVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var spinner = d as StatusSpinner;
			if (spinner != null) {
				if (spinner.TakeUpSpaceWhenNotShown) {
					spinner.Visibility = Visibility.Visible; //Just keep it visible so Layout doesnt get re-invalidated
					spinner.Opacity = spinner.IsStatusMessageVisible ? 1 : 0;
				} else {
					spinner.Opacity = 1;
					spinner.Visibility = spinner.IsStatusMessageVisible ? Visibility.Visible : Visibility.Collapsed;
				}
			}
		}

		public string StatusMessage
		{
			get { return (string)GetValue(StatusMessageProperty); }
			set { SetValue(StatusMessageProperty, value); }
		}

		public static readonly DependencyProperty StatusMessageProperty =
				DependencyProperty.Register("StatusMessage", typeof(string), typeof(StatusSpinner), new PropertyMetadata(RS.PLEASE_WAIT, OnStatusMessageChanged));

		/// <summary>
		/// This callback runs only on a change, so the default alone does not write to
		/// _statusMessage.
		/// </summary>
		private static void OnStatusMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var spinner = d as StatusSpinner;
			if (spinner != null) {
				spinner._statusMessage.Text = spinner.StatusMessage;
			}
		}

		/// <summary>
		/// The property is registered under the CLR property name, so XAML and bindings use that
		/// name.
		/// </summary>
		[NotNull]
		public static readonly DependencyProperty TakeUpSpaceWhenNotShownProperty =
				DependencyProperty.Register("TakeUpSpaceWhenNotShown", typeof(bool), typeof(StatusSpinner), new PropertyMetadata(false, OnStatusVisibleChanged));
		/// <summary>
		/// Changing this re-runs OnStatusVisibleChanged, so toggling it while hidden immediately
		/// switches between a transparent and a collapsed state.
		/// </summary>
		public bool TakeUpSpaceWhenNotShown {
			get { return (bool)GetValue(TakeUpSpaceWhenNotShownProperty); }
			set { SetValue(TakeUpSpaceWhenNotShownProperty, value); }
		}
	}
}
