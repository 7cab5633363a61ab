/*
 * A window that hosts the color picker, sizes its height to the content and exposes the picker's
 * chosen color. OK sets DialogResult to true and Cancel sets it to false; either one closes the
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Core.UI
{
	/// <summary>
	/// Interaction logic for CustomColorPickerDialog.xaml
	/// </summary>
	public partial class CustomColorPickerDialog : UIWindowBase
	{
		#region Construction

		public CustomColorPickerDialog()
		{
			InitializeComponent();
			this.SizeToContent = SizeToContent.Height;
		}

		#endregion // Construction

		#region Properties

		public Color SelectedColor
		{
			get { return _colorPicker.SelectedColor; }
		}

		#endregion // Properties


		#region Event handlers

		void RadButton_Click(object sender, RoutedEventArgs e)
		{
			var button = sender as RadButton;
			if (button != null)
			{
				if (button == _okBtn)
					DialogResult = true;
				else if (button == _cancelBtn)
					DialogResult = false;
				// A button other than OK or Cancel leaves DialogResult unset, so the window stays
				// open.
				if (DialogResult.HasValue)
					Close();
			}
		}

		#endregion // Event handlers
	}
}
