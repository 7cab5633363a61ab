/*
 * Hosts a list screen with header, footer, command and grid regions. Each region's ControlTemplate
 * is exposed as a dependency property, and the change callback forwards that template to the
 * matching named inner part. The dependency properties do not copy values themselves, so a
 * template reaches its part only through a change callback. Since every default is null, nothing
 * is forwarded at construction. GridName keeps no value of its own and reads and writes the inner
 * content part directly.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;

namespace Core.UI {
	/// <summary>
	/// Interaction logic for SmartListLayout.xaml
	/// </summary>
	public partial class SmartListLayout : UserControl {
		public static readonly DependencyProperty HeaderTemplateProperty = 
			DependencyProperty.Register("HeaderTemplate", typeof(ControlTemplate), typeof(SmartListLayout), new PropertyMetadata(null, HeaderTemplateChangedCallback));
		public static readonly DependencyProperty FooterTemplateProperty =
			DependencyProperty.Register("FooterTemplate", typeof(ControlTemplate), typeof(SmartListLayout), new PropertyMetadata(null, FooterTemplateChangedCallback));
		public static readonly DependencyProperty CommandTemplateProperty =
			DependencyProperty.Register("CommandTemplate", typeof(ControlTemplate), typeof(SmartListLayout), new PropertyMetadata(null, CommandTemplateChangedCallback));
		public static readonly DependencyProperty GridTemplateProperty =
			DependencyProperty.Register("GridTemplate", typeof(ControlTemplate), typeof(SmartListLayout), new PropertyMetadata(null, GridTemplateChangedCallback));

 
		public SmartListLayout() {
			InitializeComponent();
			LanguageReplacer.Replace(this);
			// Makes the grid region's content fill the available height instead of sizing to its
			// content.
			_content.VerticalContentAlignment = VerticalAlignment.Stretch;
		}


		#region Templates

		public ControlTemplate HeaderTemplate {
			get { return (ControlTemplate)GetValue(HeaderTemplateProperty); }
			set { SetValue(HeaderTemplateProperty, value); }
		}
		/// <summary>
		/// The "as" casts mean that clearing the property gives the header part a null template.
		/// The three callbacks below follow the same pattern for their own parts.
		/// </summary>
		private static void HeaderTemplateChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
			var layout = dependencyObject as SmartListLayout;
			if (layout != null)
				layout._header.Template = dependencyPropertyChangedEventArgs.NewValue as ControlTemplate;
		}

		public ControlTemplate FooterTemplate {
			get { return (ControlTemplate)GetValue(FooterTemplateProperty); }
			set { SetValue(FooterTemplateProperty, value); }
		}
		private static void FooterTemplateChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
			var layout = dependencyObject as SmartListLayout;
			if (layout != null)
				layout._footer.Template = dependencyPropertyChangedEventArgs.NewValue as ControlTemplate;
		}

		public ControlTemplate CommandTemplate {
			get { return (ControlTemplate)GetValue(CommandTemplateProperty); }
			set { SetValue(CommandTemplateProperty, value); }
		}
		private static void CommandTemplateChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
			var layout = dependencyObject as SmartListLayout;
			if (layout != null)
				layout._commandPanel.Template = dependencyPropertyChangedEventArgs.NewValue as ControlTemplate;
		}

		public ControlTemplate GridTemplate {
			get { return (ControlTemplate)GetValue(GridTemplateProperty); }
			set { SetValue(GridTemplateProperty, value); }
		}
		private static void GridTemplateChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
			var layout = dependencyObject as SmartListLayout;
			if (layout != null)
				layout._content.Template = dependencyPropertyChangedEventArgs.NewValue as ControlTemplate;
		}
		#endregion

		#region GridName Expose from inner control

		/// <summary>
		/// Pass-through to the inner content part. It is usable only after InitializeComponent has
		/// created _content.
		/// </summary>
		public string GridName {
			get {
				return _content.GridName;
			}
			set {
				_content.GridName = value;
			}
		}

		#endregion
	}
}
