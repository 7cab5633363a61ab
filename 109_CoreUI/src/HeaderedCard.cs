/*
 * Wraps whatever content is declared inside the control in a styled card with a text header above
 * it, building the whole layout once, during initialization. Three resource dictionaries are
 * merged first, because the label's style and font are looked up by key from them. A two-row grid
 * then gets a label bound to Header and a Material Design card. The original Content is moved into
 * the card, and only then does the grid become the control's Content. Reading Content before
 * replacing it is what carries the declared content into the card.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;

namespace Core.UI
{
    /// <summary>
    /// container to display a card with a header with consistent styling across the application.
    /// </summary>
    public class HeaderedCard : ContentControl
    {
        /// <summary>
        /// No default is given, so the header label is empty until Header is set.
        /// </summary>
        private static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(string), typeof(HeaderedCard), new PropertyMetadata(null));

        public string Header
        {
            get { return (string) GetValue(HeaderProperty); } 
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Runs once, after markup properties are applied, so Content here is the declared inner
        /// content; setting Content later replaces the whole built grid.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.IsTabStop = false;
            // Assigning a new dictionary discards any resources given to the control in markup
            // before initialization.
            this.Resources = new ResourceDictionary();
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                                                      {
                                                          Source =
                                                              new Uri(
                                                              "pack://application:,,,/Core.UI;component/BaseStyleResource.xaml")
                                                      });
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                                                      {
                                                          Source =
                                                              new Uri(
                                                              "pack://application:,,,/MaterialDesignThemes.Wpf;component/Themes/MaterialDesignTheme.Label.xaml")
                                                      });
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                                                      {
                                                          Source =
                                                              new Uri(
                                                              "pack://application:,,,/MaterialDesignThemes.Wpf;component/Themes/MaterialDesignTheme.Card.xaml")
                                                      });

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            // The keyed lookups only resolve because of the dictionaries merged above; with a
            // missing key, the as-cast yields null and the label keeps its default style or font.
            var header = new Label
                             {
                                 Style = Resources["MaterialDesignLabel"] as Style,
                                 FontSize = 14,
                                 FontFamily = Resources["RobotoRegular"] as FontFamily,
                                 Margin = new Thickness(0, 20, 0, 5)
                             };
            // Source is the control itself rather than the DataContext, so later changes to Header
            // show in the label.
            header.SetBinding(Label.ContentProperty, new Binding(nameof(Header)) { Source = this});
            var card = new MaterialDesignThemes.Wpf.Card()
                           {
                               Background = new SolidColorBrush(Colors.White),
                               HorizontalAlignment = HorizontalAlignment.Stretch,
                               IsTabStop = false
                           };
            grid.Children.Add(header);
            grid.Children.Add(card);
            Grid.SetRow(header, 0);
            Grid.SetRow(card, 1);

            card.Content = this.Content;
            var fe = this.Content as FrameworkElement;
            if (fe != null)
            {
                // Only content with the default zero margin takes the control's Padding; for
                // example, Padding 16 gives 16 on every side, while content with its own margin
                // keeps it.
                if (Thickness.Equals(fe.Margin, new Thickness()))
                {
                    fe.Margin = this.Padding;
                }
            }

            // NaN means no Width was set, so the card gets a fixed 592 width; an explicit Width is
            // left alone.
            if (double.IsNaN(this.Width))
            {
                this.Width = 592;
            }

            // Replaced last, after the original content has been handed to the card.
            this.Content = grid;
        }
    }
}
