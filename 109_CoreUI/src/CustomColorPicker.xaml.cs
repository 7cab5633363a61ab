/*
 * A color picker whose editable palette is, by default, one static list shared by every instance.
 * Picking a palette entry converts it to HSV, moves the hue slider, and moves the pad thumb to
 * match. Moving the slider or clicking the pad rebuilds the color from hue, saturation and value,
 * writes it back into the selected slot and raises ColorChange. The _selectionChanging flag stops
 * that write-back while a selection is being loaded. The _padUpdating flag makes the selection
 * handler ignore selection events raised while the write-back happens. The slider runs inverted,
 * so hue is 6 minus the slider value.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;

namespace Core.UI
{
	/// <summary>
	/// Interaction logic for CustomColorPicker.xaml
	/// </summary>
	public partial class CustomColorPicker : ControlBase, INotifyPropertyChanged
	{
		#region Member Variables

		/// <summary>
		/// The constructor and the property default both use this one collection, so a color edited
		/// in one picker shows in every picker that keeps the default list.
		/// </summary>
		static readonly ObservableCollection<Color> SharedColors;
		/// <summary>
		/// Saturation and value lie in 0..1 and come from the pad position; hue is held only by the
		/// slider.
		/// </summary>
		double _value, _saturation;
		bool _padUpdating;
		bool _selectionChanging;
		/// <summary>
		/// Palette slot that pad edits overwrite; a negative value (no selection) is treated as
		/// slot 0.
		/// </summary>
		int _selectedColorIndex;

		#endregion // Member Variables


		#region Construction

		static CustomColorPicker()
		{
			SharedColors = new ObservableCollection<Color>
			{
				Colors.Black,
				Colors.White,
				Colors.Brown,
				Colors.Red,
				Colors.Yellow,
				Colors.Blue,
				Colors.Orange,
				Colors.Green,
				Colors.Purple
			};
		}

		public CustomColorPicker()
		{
			CustomColorList = SharedColors;
			InitializeComponent();

			var b = new Binding("CustomColorList") {Source = this};
			// Binding ItemsSource to this control's own property means that assigning a new
			// CustomColorList also refreshes the palette.
			_customColors.SetBinding(ItemsControl.ItemsSourceProperty, b);

			// The flag makes UpdatePad return early, so painting the initial hue does not
			// overwrite slot 0 with black from the still-zero value and saturation.
			_selectionChanging = true;
			_hueSlider_ValueChanged(null, null);
			_selectionChanging = false;
		}

		#endregion Construction

		#region Event handlers

		void RadColorPaletteView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Selection changes caused by UpdatePad replacing the selected item are ignored here.
			if (e.AddedItems.Count > 0 && !_padUpdating)
			{
				var color = (Color) e.AddedItems[0];

				_selectionChanging = true;
				var hsv = HSVColor.FromRgbBytes(color.R, color.G, color.B);

				// Because the slider is inverted, a hue of 1 becomes a slider value of 5.
				_hueSlider.Value = 6 - hsv.Hue;
				_value = hsv.Value;
				_saturation = hsv.Saturation;

				_selectionChanging = false;

				_selectedColorIndex = _customColors.SelectedIndex;
				ResetColorSelector(null, null);
			}
		}

		void _hueSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			var hue = new HSVColor {Value = 1, Saturation = 1};
			hue.Hue = Convert.ToSingle(6 - _hueSlider.Value);

			byte r, g, b;
			hue.ToRgbBytes(out r, out g, out b);
			_paletteRect.Fill = new SolidColorBrush(Color.FromRgb(r, g, b));

			UpdatePad();
		}

		void MakeColorSelection(object sender, MouseButtonEventArgs e)
		{
			var rect = sender as FrameworkElement;
			if (rect != null)
			{
				double x, y;
				x = e.GetPosition(rect).X;
				y = e.GetPosition(rect).Y;

				// For example, a click at x=50 on a 200-wide pad gives saturation 0.25; y is
				// measured from the top, so y=0 gives value 1.
				_saturation = x/rect.ActualWidth;
				_value = 1 - y/rect.ActualHeight;

				Canvas.SetLeft(_colorSelectionThumb, x);
				Canvas.SetTop(_colorSelectionThumb, y);

				UpdatePad();
			}
		}

		void _colorPicker_Loaded(object sender, RoutedEventArgs e)
		{
			// The thumb is repositioned whenever the canvas is resized, so it keeps the same
			// saturation and value fractions.
			_canvas.SizeChanged += ResetColorSelector;
		}

		void ResetColorSelector(object sender, EventArgs e)
		{
			double x = _canvas.ActualWidth*_saturation;
			Canvas.SetLeft(_colorSelectionThumb, x);

			//Invert since Y axis 0 is top
			double y = _canvas.ActualHeight*(1 - _value);
			Canvas.SetTop(_colorSelectionThumb, y);
		}

		#endregion Event handlers


		#region Properties

		public ObservableCollection<Color> CustomColorList
		{
			get { return (ObservableCollection<Color>) GetValue(CustomColorListProperty); }

			set { SetValue(CustomColorListProperty, value); }
		}

		public Color SelectedColor
		{
			get
			{
				// Out-of-range slots fall back to White rather than throwing.
				int index = _selectedColorIndex > 0 ? _selectedColorIndex : 0;

				if (index < CustomColorList.Count)
				{
					return CustomColorList[index];
				}

				return Colors.White;
			}
		}

		#endregion Properties


		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// 	This will change when the color selector color changes - each time it changes while moving around the pad.
		/// </summary>
		public event EventHandler ColorChange;

		#endregion // Events

		void OnChange(string propName)
		{
			var h = PropertyChanged;
			if (h != null)
				h(this, new PropertyChangedEventArgs(propName));
		}

		void OnColorChanged()
		{
			var h = ColorChange;
			if (h != null)
				h(this, new EventArgs());
		}

		void UpdatePad()
		{
			// Returning here while a selection loads stops the slider change from writing stale
			// saturation and value into the slot.
			if (_selectionChanging)
				return;

			_padUpdating = true;

			var hsv = new HSVColor
			{
				Hue = 6 - Convert.ToSingle(_hueSlider.Value),
				Saturation = Convert.ToSingle(_saturation),
				Value = Convert.ToSingle(_value)
			};

			int index = _selectedColorIndex > 0 ? _selectedColorIndex : 0;
			byte red, green, blue;
			hsv.ToRgbBytes(out red, out green, out blue);
			// Replacing the item raises a change notification on the shared collection, which
			// updates the palette swatch.
			CustomColorList[index] = Color.FromRgb(red, green, blue);

			_padUpdating = false;


			OnColorChanged();
		}

		static void OnCustomColorListChanged(DependencyObject dependencyObject,
			DependencyPropertyChangedEventArgs e)
		{
			var colorPicker = dependencyObject as CustomColorPicker;
			if (colorPicker != null)
				colorPicker.OnChange(e.Property.Name);
		}


		#region Dependency Properties

		/// <summary>
		/// The default value is the shared list; every change to the property raises
		/// PropertyChanged with the name CustomColorList.
		/// </summary>
		public static readonly DependencyProperty CustomColorListProperty =
			DependencyProperty.Register("CustomColorList", typeof (ObservableCollection<Color>),
			                            typeof (CustomColorPicker), new PropertyMetadata(SharedColors, OnCustomColorListChanged));

		#endregion
	}
}
