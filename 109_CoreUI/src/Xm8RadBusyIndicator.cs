/*
 * Busy indicator whose busy content is a grid holding a hidden 1x1 text box under a status text
 * block, with the text set from BusyContentType through localized RS strings. When IsBusy turns
 * true it remembers the control that has focus inside it. When IsBusy turns false, a 200 ms
 * DispatcherTimer waits until the busy overlay is no longer shown. It then returns focus to that
 * control if DoesRedirectFocus is true and the control is visible and enabled.
 */
using System;
using Core.Data;
using Core.Data.Res;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Sys;
using Telerik.Windows.Controls;

namespace Core.UI {
	public class Xm8RadBusyIndicator : RadBusyIndicator {
		private TextBox _boxToTextFocus;
		private TextBlock _busyContentBlock;
		/// <summary>
		/// Set when busy starts, and cleared once focus is restored or when the control is not
		/// inside this indicator.
		/// </summary>
		private Control _objectToReturnFocusToWhenBusyComplete;

		public static readonly DependencyProperty DoesRedirectFocusProperty = DependencyProperty.Register("DoesRedirectFocus", typeof(bool), typeof(Xm8RadBusyIndicator), new PropertyMetadata(true));
		public bool DoesRedirectFocus {
			get { return (bool) GetValue(DoesRedirectFocusProperty); }
			set { SetValue(DoesRedirectFocusProperty, value); }
		}

		public Xm8RadBusyIndicator() {
			InitializeCustomComponents();
			// A zero delay makes the indicator show as soon as IsBusy becomes true.
			DisplayAfter = new TimeSpan(0);
			// Set here because BusyContentChanged only runs when BusyContentType changes from its
			// default.
			_busyContentBlock.Text = RS.LOADING;
		}

		private void InitializeCustomComponents() {

			var backgroundBrush = new SolidColorBrush(Colors.Transparent);

			// Transparent brushes and a 1x1 size keep it invisible; AcceptsReturn and AcceptsTab
			// make Enter and Tab count as text input while it has focus.
			_boxToTextFocus = new TextBox {
				AcceptsReturn = true, AcceptsTab = true,
				Width = 1, Height = 1,
				BorderBrush = backgroundBrush,
				Background = backgroundBrush,
				Foreground = backgroundBrush,
				IsEnabled = true,
				VerticalAlignment = VerticalAlignment.Center,
				HorizontalAlignment = HorizontalAlignment.Center
			};

			_busyContentBlock = new TextBlock {
				Width = double.NaN,
				Height = double.NaN,
				HorizontalAlignment = HorizontalAlignment.Center,
				VerticalAlignment = VerticalAlignment.Center
			};

			var grid = new Grid();
			grid.Children.Add(_boxToTextFocus);
			grid.Children.Add(_busyContentBlock);
			BusyContent = grid;
		}

		/// <summary>
		/// The metadata gives only a callback, so the default is the enum's zero value and the
		/// callback does not run for it.
		/// </summary>
		public static readonly DependencyProperty BusyContentTypeProperty = DependencyProperty.Register("BusyContentType", typeof(BusyIndicatorType), typeof(Xm8RadBusyIndicator), new PropertyMetadata(BusyContentChanged));

		private static void BusyContentChanged([CanBeNull] DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var indicator = d as Xm8RadBusyIndicator;
			if (indicator == null) {
				return;
			}

			var textBlock = indicator._busyContentBlock;
			var type = (BusyIndicatorType) e.NewValue;
			switch (type) {
				case BusyIndicatorType.Loading: textBlock.Text = RS.LOADING; break;
				case BusyIndicatorType.Starting: textBlock.Text = RS.STARTING; break;
				case BusyIndicatorType.Printing: textBlock.Text = RS.PRINTING; break;
				case BusyIndicatorType.Opening: textBlock.Text = RS.OPENING; break;
				case BusyIndicatorType.Saving: textBlock.Text = RS.BUSY_SAVING; break;
				case BusyIndicatorType.Adding: textBlock.Text = RS.BUSY_ADDING; break;
				case BusyIndicatorType.Deleting: textBlock.Text = RS.BUSY_DELETING; break;
				case BusyIndicatorType.GeneratingReport: textBlock.Text = RS.BUSY_GENERATING_REPORT; break;
				case BusyIndicatorType.None: textBlock.Text = string.Empty; break;
				// Unlisted values replace the whole grid with a plain string, so the text block
				// and hidden text box stop being shown.
				default: indicator.BusyContent = RS.LOADING; break;
			}
		}

		public BusyIndicatorType BusyContentType {
			get { return (BusyIndicatorType) GetValue(BusyContentTypeProperty); }
			set { SetValue(BusyContentTypeProperty, value); }
		}

		protected override void OnIsBusyChanged(DependencyPropertyChangedEventArgs e) {
			// A value that is not a bool returns before base.OnIsBusyChanged is called.
			var maybeBool = e.NewValue as bool?;
			if (maybeBool == null) {
				return;
			}

			var newVal = (bool) maybeBool;

			// Only the first capture counts: a repeated true keeps the control already remembered.
			// FocusManager returns null for a focused element that is not a Control.
			if (newVal && _objectToReturnFocusToWhenBusyComplete == null) {
				_objectToReturnFocusToWhenBusyComplete = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as Control;
			}

			// Runs on both true and false, so focus is only ever restored to a descendant of this
			// indicator.
			if (_objectToReturnFocusToWhenBusyComplete != null && IsAncestorOf(_objectToReturnFocusToWhenBusyComplete) == false) {
				_objectToReturnFocusToWhenBusyComplete = null;
			}

			if (!newVal) {
				// Each switch to not-busy that has a remembered control starts a new timer.
				StartTimerToFocusOnLastFocused();
			}

			base.OnIsBusyChanged(e);
		}

		private void StartTimerToFocusOnLastFocused() {
			if (_objectToReturnFocusToWhenBusyComplete != null) {
				var timer = new DispatcherTimer {
					Interval = TimeSpan.FromMilliseconds(200)
				};
				timer.Tick += FocusAfterNotBusy;
				timer.Start();
			}
		}

		private void FocusAfterNotBusy(object sender, EventArgs e) {
			//Track changes with delegate on method so that we can potentially unregister as necessary.
			var maybeTimer = sender as DispatcherTimer;
			// With DoesRedirectFocus false, the timer is stopped and unhooked but the remembered
			// control is kept.
			if (DoesRedirectFocus) {
				if (maybeTimer != null) {
					//If it's still busy lets continue to try to refocus until it's not busy
					if (IsBusyIndicationVisible) {
						maybeTimer.Start();
						return;
					}

					//Stop focusing since we're not busy anymore we'll try to refocus at some other time.
					maybeTimer.Stop();
					maybeTimer.Tick -= FocusAfterNotBusy;
				}

				//Try to focus back onto it
				if (_objectToReturnFocusToWhenBusyComplete != null && _objectToReturnFocusToWhenBusyComplete.Visibility == Visibility.Visible && _objectToReturnFocusToWhenBusyComplete.IsEnabled) {
					_objectToReturnFocusToWhenBusyComplete.Focus();
				}

				_objectToReturnFocusToWhenBusyComplete = null;
			} else if (maybeTimer != null) {
				maybeTimer.Stop();
				maybeTimer.Tick -= FocusAfterNotBusy;
			}
		}
	}
}
