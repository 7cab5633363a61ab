/*
 * A message window with an OK button: the Text and ButtonContent properties are bound in code to
 * the _text box and to the _button content. OK sets DialogResult to true and closes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Core.UI
{
	/// <summary>
	/// Interaction logic for InformationWindow.xaml
	/// </summary>
	public partial class InformationWindow : SharedWindow
	{
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(InformationWindow), null);

		public string Text
		{
			get { return (string)this.GetValue(TextProperty); }
			set { this.SetValue(TextProperty, value); }
		}

		public static readonly DependencyProperty ButtonContentProperty = DependencyProperty.Register("ButtonContent", typeof(object), typeof(InformationWindow), null);

		public object ButtonContent
		{
			get { return this.GetValue(ButtonContentProperty); }
			set { this.SetValue(ButtonContentProperty, value); }
		}

		public InformationWindow()
		{
			// The dictionary is merged before InitializeComponent so that resources referenced by
			// the XAML already exist when it loads.
			Resources.MergedDictionaries.Add(ResourceDictionaryBase.GetDictionaryForDesignTime());
			InitializeComponent();
			this._button.SetBinding(ContentControl.ContentProperty, new Binding("ButtonContent") { Source = this });
			this._text.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = this });
		}

		private void OnOkClicked(object sender, RoutedEventArgs e)
		{
			// WPF allows DialogResult to be set only while the window was opened with ShowDialog.
			DialogResult = true;
			Close();
		}
	}
}
