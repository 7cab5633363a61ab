/*
 * A busy indicator whose busy content is a padded TextBlock that shows the Text dependency
 * property, with the template's progress bar hidden so only the text is drawn.
 */
using System.Windows;
using System.Windows.Controls;

using Core.Sys;


namespace Core.UI
{
	public class EmptyIndicator : Telerik.Windows.Controls.RadBusyIndicator
	{
		[NotNull]
		private TextBlock text;

		public EmptyIndicator()
		{
			// One TextBlock is created per control and kept, so SetText can update it in place;
			// the top padding of 10 separates it from the indicator above.
			text = new TextBlock { Padding = new Thickness( 0, 10, 0, 0 ) };
			BusyContent = text;
		}

		[NotNull]
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EmptyIndicator), new PropertyMetadata(SetText));
		
		[CanBeNull]
		public string Text
		{
			get => (string)GetValue( TextProperty );
		    set => SetValue( TextProperty, value );
		}

		private static void SetText( [NotNull] DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs )
		{
			EmptyIndicator indicator = dependencyObject as EmptyIndicator;
			indicator.text.Text      = dependencyPropertyChangedEventArgs.NewValue as string;
		}

		public override void OnApplyTemplate()
		{
			// If the template has no part named ProgressBar, or it is not a RadProgressBar,
			// nothing is collapsed.
			var progressBar = GetTemplateChild("ProgressBar") as Telerik.Windows.Controls.RadProgressBar;
			if (null != progressBar)
			{
				progressBar.Visibility = Visibility.Collapsed;
			}
			base.OnApplyTemplate();
		}
	}
}
