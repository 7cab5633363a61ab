using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison
{
    /// <summary>
    /// Modified TextBlock to act like a Hyperlink (Xaml does not support proper hyperlinks in the textblock xaml and providing navigating capabilities)
    /// </summary>
    public class XactHyperlink : TextBlock
    {
        #region Properties

        /// <summary>
        /// Gets or sets the navigat uri.
        /// </summary>
        /// <value>
        /// The navigat uri.
        /// </value>
        public Uri NavigateUri
        {
            get { return (Uri)GetValue(NavigateUriProperty); }
            set { SetValue(NavigateUriProperty, value); }
        }

        /// <summary>
        /// Occurs when [is link changed].
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsLinkChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = dependencyObject as XactHyperlink;

            // The link styling and click handler are always removed first, so turning IsLink off
            // restores plain text and turning it on never adds a second handler.
            textBlock.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            textBlock.TextDecorations.Clear();
            textBlock.ClearValue(TextBlock.ForegroundProperty);
            textBlock.ClearValue(CursorProperty);

            // The default value is true and the constructor already applies the link look, so this
            // callback runs only when the value actually changes.
            if ((bool)e.NewValue)
            {
                textBlock.TreatAsLink();
            }
        }

        /// <summary>
        /// Treats as link.
        /// </summary>
        private void TreatAsLink()
        {
            TextDecorations.Clear();
            var textDecoration = new TextDecoration();
            var pen = new Pen(Brushes.Blue, 1);
            textDecoration.Pen = pen;
            textDecoration.PenThicknessUnit = TextDecorationUnit.FontRecommended;
            TextDecorations.Add(textDecoration);
            Foreground = new SolidColorBrush(Colors.Blue);
            Cursor = Cursors.Hand;
            // Any earlier subscription must be removed before this runs, or one click would open
            // the link twice.
            MouseLeftButtonDown += OnMouseLeftButtonDown;
        }

        public bool IsLink
        {
            get { return (bool)GetValue(IsLinkProperty); }
            set { SetValue(IsLinkProperty, value); }
        }

        #endregion

        #region Dep Prop

        public static readonly DependencyProperty NavigateUriProperty =
            DependencyProperty.Register("NavigateUri", typeof(Uri), typeof(XactHyperlink), new PropertyMetadata(null));

        public static readonly DependencyProperty IsLinkProperty =
           DependencyProperty.Register(
               "IsLink", typeof(bool), typeof(XactHyperlink), new PropertyMetadata(true, OnIsLinkChanged));
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="XactHyperlink"/> class.
        /// </summary>
        public XactHyperlink()
        {
            // Applies the link look directly because the property callback does not fire for the
            // default value true.
            TreatAsLink();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the MouseLeftButtonDown event of the Hyperlink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            XactHyperlink textBlock = sender as XactHyperlink;
            if (textBlock != null)
                if (textBlock.NavigateUri != null && textBlock.NavigateUri.IsAbsoluteUri)
                {
                    // The absolute URI is handed to the shell; a relative URI, which has no
                    // AbsoluteUri, is skipped.
                    Process.Start(new ProcessStartInfo(textBlock.NavigateUri.AbsoluteUri));
                }

            // The click is marked handled even without a URI, so it never reaches parent elements.
            e.Handled = true;
        }
        #endregion
    }
}
