using Core.Sys;
using System.Windows;

namespace Core.UI {
	/// <summary>
	/// Represents an attached property that binds the actual size of a <see cref="FrameworkElement"/> in
	/// two attached properties that exposes the actual size of the element.
	/// 
	/// Events are exposed that updates those dependency properties when the element is resized.
	/// </summary>
	public class SizeChangeBinding : DependencyObject {

		[NotNull]
		public static readonly DependencyProperty IsEnabledProperty =
			DependencyProperty.RegisterAttached(
			"IsEnabled", typeof(bool), typeof(SizeChangeBinding), new PropertyMetadata(false, OnIsEnabledChanged));

		[NotNull]
		public static readonly DependencyProperty ActualHeightProperty =
			DependencyProperty.RegisterAttached("ActualHeight", typeof(double), typeof(SizeChangeBinding), null);

		[NotNull]
		public static readonly DependencyProperty ActualWidthProperty =
			DependencyProperty.RegisterAttached("ActualWidth", typeof(double), typeof(SizeChangeBinding), null);

		public static bool GetIsEnabled([NotNull] DependencyObject obj) {
			return (bool)obj.GetValue(IsEnabledProperty);
		}

		public static void SetIsEnabled([NotNull] DependencyObject obj, bool value) {
			obj.SetValue(IsEnabledProperty, value);
		}

		public static double GetActualHeight([NotNull] DependencyObject obj) {
			return (double)obj.GetValue(ActualHeightProperty);
		}

		public static void SetActualHeight([NotNull] DependencyObject obj, double value) {
			obj.SetValue(ActualHeightProperty, value);
		}

		public static double GetActualWidth([NotNull] DependencyObject obj) {
			return (double)obj.GetValue(ActualWidthProperty);
		}

		public static void SetActualWidth([NotNull] DependencyObject obj, double value) {
			obj.SetValue(ActualWidthProperty, value);
		}

		/// <summary>
		/// Responds to the property changed event of the <see cref="IsEnabledProperty"/>.
		/// </summary>
		/// <param name="obj">The dependency object instance whose property has changed.</param>
		/// <param name="args">The that triggered the event.</param>
		private static void OnIsEnabledChanged([NotNull] DependencyObject obj, [NotNull] DependencyPropertyChangedEventArgs args) {
			var element = obj as FrameworkElement;
			if (element == null) {
				return;
			}

			if ((args.NewValue != null) && (bool)args.NewValue) {
				AttachListener(element);
			} else {
				DetachListener(element);
			}
		}

		private static void AttachListener([NotNull] FrameworkElement element) {
			// Setting true twice subscribes twice. Each resize then writes the size twice, which
			// gives the same values.
			element.SizeChanged += element_SizeChanged;
		}

		private static void DetachListener([NotNull] FrameworkElement element) {
			element.SizeChanged -= element_SizeChanged;
		}

		/// <summary>
		/// Copies the new size into the attached ActualHeight and ActualWidth so bindings can read
		/// it. Until the first resize, both hold the default value 0.
		/// </summary>
		private static void element_SizeChanged([NotNull] object sender, [NotNull] SizeChangedEventArgs args) {
			var element = sender as FrameworkElement;
			if (element == null) {
				return;
			}

			double height = args.NewSize.Height;
			double width = args.NewSize.Width;

			SetActualHeight(element, height);
			SetActualWidth(element, width);
		}
	}
}
