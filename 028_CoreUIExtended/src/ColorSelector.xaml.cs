/*
 * A color picker control in which a palette of standard colors and a custom-color dialog both
 * write to the SelectedColor dependency property. The property's change callback repaints the
 * preview rectangle and raises PropertyChanged. AllowTransparent adds Transparent to the end of
 * the palette list or removes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;
using System.Globalization;

namespace Core.UI.Extended
{
	public partial class ColorSelector : ControlBase, INotifyPropertyChanged
	{
		/// <summary>
		/// Each instance has its own list, bound as the palette's ItemsSource in the constructor;
		/// because the list is observable, adding or removing Transparent updates the palette on
		/// screen.
		/// </summary>
		private ObservableCollection<Color> _standardColors = new ObservableCollection<Color>() 
		{                                                                                            
			Colors.Black,
			Colors.White,
			Colors.Red,
			Colors.Orange,
			Colors.Yellow,
			Colors.Green,
			Colors.Blue,
			Colors.Violet
		};
		/// <summary>
		/// The default is White. WPF runs the change callback only when the value actually changes,
		/// so the default alone does not fill the preview rectangle, and setting the same color
		/// again raises no notification.
		/// </summary>
		public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorSelector), new PropertyMetadata(Colors.White, OnSelectedColorDPChanged));
		public static readonly DependencyProperty AllowTransparentProperty = DependencyProperty.Register("AllowTransparent", typeof(bool), typeof(ColorSelector), new PropertyMetadata(false, OnAllowTransparentDPChanged));

        public ColorSelector()
            : base()
        {
            InitializeComponent();
            this._stdPalette.ItemsSource = this._standardColors;
        }

		public Color SelectedColor
		{ get { return (Color)GetValue(SelectedColorProperty); } set { SetValue(SelectedColorProperty, value); } }

		public bool AllowTransparent
		{ get { return (bool)GetValue(AllowTransparentProperty); } set { SetValue(AllowTransparentProperty, value); } }

		private void standardPalette_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only the first newly selected item is used; a change that only deselects, with no
			// added items, leaves SelectedColor as it was.
			if (e.AddedItems.Count > 0)
			{
				if (e.AddedItems[0] is Color)
				{
					SelectedColor = (Color)e.AddedItems[0];
				}
			}
		}

		private void OnSelectedColorChanged(Color newColor)
		{
			// The converter is looked up only in this control's own Resources. If it is missing,
			// the preview keeps its old fill, but the change is still announced.
			IValueConverter converter = this.Resources["ColorPaletteConverter"] as IValueConverter;
			if (converter != null)
			{
				this._selectedColorRect.Fill = converter.Convert(newColor, typeof(Brush), null, CultureInfo.CurrentCulture) as Brush;
			}
			OnChange("SelectedColor");
		}

		private static void OnSelectedColorDPChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
		{
			ColorSelector colorSel = obj as ColorSelector;
			if (colorSel != null)
			{
				colorSel.OnSelectedColorChanged((Color)eventArgs.NewValue);
			}
		}

		private static void OnAllowTransparentDPChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
		{
			ColorSelector colorSel = obj as ColorSelector;
			bool newVal = (bool)eventArgs.NewValue;
			if (colorSel != null)
			{
				Color transparent = Colors.Transparent;
				ObservableCollection<Color> colorList = colorSel._standardColors;
				if (colorList.Count > 0)
				{
					// Only the last item is checked, so repeated settings do nothing extra: with
					// the 8 standard colors, true appends Transparent for 9 items, true again does
					// nothing, and false removes it, leaving 8.
					if (newVal && transparent != colorList[colorList.Count - 1])
					{
						colorList.Add(transparent);
					}
					else if ((transparent == colorList[colorList.Count - 1]) && !newVal)
					{
						colorList.RemoveAt(colorList.Count - 1);
					}
				}
				else if (newVal)
				{
					colorList.Add(transparent);
				}
			}
		}

		#region rule checking

		/// <summary>
		/// implementation of INotifyPropertyChanged.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// provides notification to subscribed handlers that a property has changed.
		/// </summary>
		/// <param name="propertyName">name of changed property</param>
		private void OnChange(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

        private void CustomColorPickerClosed(object sender, EventArgs e)
        {
            CustomColorPickerDialog dialog = sender as CustomColorPickerDialog;
            if (dialog != null)
            {
                // DialogResult is null or false when the dialog is cancelled or closed without
                // accepting, so only an accepted dialog changes the selection.
                if (dialog.DialogResult.GetValueOrDefault(false))
                {
                    this.SelectedColor = dialog.SelectedColor;
                }
            }
        }

        private void _customColorSelectorSquare_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each click creates a new dialog, so the Closed handler is attached once per dialog
            // instance; ShowDialog blocks until that dialog closes.
            CustomColorPickerDialog dialog = new CustomColorPickerDialog();
            dialog.SetOwner(this);
            dialog.Closed +=new EventHandler(CustomColorPickerClosed);
            dialog.ShowDialog();
        }
    }
}
