/*
 * Wraps any UIElement with a 16×16 error icon that can be shown or hidden. The control's content
 * is a single-cell grid holding a StackPanel for the wrapped Child and the icon on top of it. Four
 * dependency properties drive it, each through a static change callback that calls one instance
 * method. Showing the icon also pushes the child container to the right so the two do not overlap.
 * The Text value becomes the icon's tooltip, and the right margin value sets the icon's right
 * margin.
 */
using Core.Data.Res;
using Core.Sys;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Core.UI
{
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true)]
    public class WarningWrapperWPF : ControlBase
    {

    #region Properties
        /// <summary>
        /// Each change callback below casts the sender back to this control and does nothing for
        /// any other type. WPF runs these callbacks only when a value actually changes, never for
        /// the metadata default.
        /// </summary>
        [NotNull]
        public static DependencyProperty ChildProperty = DependencyProperty.Register("Child", typeof(UIElement), typeof(WarningWrapperWPF), 
                                                                                              new PropertyMetadata(null, ChildChangedCallback));
        [NotNull]
        public static DependencyProperty IsErrorImageVisibleProperty = DependencyProperty.Register("IsErrorImageVisible", typeof(bool), typeof(WarningWrapperWPF),
                                                                                                            new PropertyMetadata(false, ErrorImageVisibleChangedCallback));

        /// <summary>
        /// Because the default does not trigger the callback, the icon has no tooltip until Text is
        /// assigned.
        /// </summary>
        [NotNull]
        public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(WarningWrapperWPF),
                                                                                             new PropertyMetadata(RS.INVALID_VALUE, ErrorTextChangedCallback));

        /// <summary>
        /// The default of 15 likewise reaches the icon's right margin only after the value is
        /// changed.
        /// </summary>
        [NotNull]
        public static DependencyProperty ErrorIconRightMarginProperty = DependencyProperty.Register("ErrorIconRightMargin", typeof(int), typeof(WarningWrapperWPF),
                                                                                                              new PropertyMetadata(15, ErrorMarginChangedCallback));
        
        public UIElement Child
        {
            get { return (UIElement)GetValue(ChildProperty); }
            set { SetValue(ChildProperty, value); }
        }

        public bool IsErrorImageVisible
        {
            get { return (bool)GetValue(IsErrorImageVisibleProperty); }
            set { SetValue(IsErrorImageVisibleProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public int RightMargin
        {
            get { return (int)GetValue(ErrorIconRightMarginProperty); }
            set { SetValue(ErrorIconRightMarginProperty, value); }
        }
        
    #endregion Properties
    #region Methoded
        
    #region Constructors
        

        public WarningWrapperWPF()
        {
           
            // Both children sit in the grid's only cell, so the icon overlays the container's left
            // edge unless the container is shifted.
            var grid = new Grid();
            _childControlContainer = new StackPanel();
            _errorImage = new Image();

            VerticalAlignment = VerticalAlignment.Center;

            // set the image
            System.Drawing.Bitmap img = global::Core.UI.Properties.Resources.invalid;
            _errorImage.Stretch = System.Windows.Media.Stretch.Fill;
            // GetHbitmap creates a GDI handle that the caller must release.
            // CreateBitmapSourceFromHBitmap copies the pixels, and Int32Rect.Empty takes the whole
            // bitmap, so the handle can be deleted right away and the BitmapSource stays usable.
            System.IntPtr hBitmap = img.GetHbitmap();
            BitmapSource imgPng = Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                                                                           System.IntPtr.Zero,
                                                                           System.Windows.Int32Rect.Empty,
                                                                           System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            Core.Win32.Gdi32.DeleteObject(hBitmap);

            _errorImage.Source = imgPng;
            
            _errorImage.HorizontalAlignment = HorizontalAlignment.Left;
            _errorImage.VerticalAlignment = VerticalAlignment.Top;            
            // This 16-pixel width is what the 17-pixel left shift in SetErrorVisibility is sized
            // against.
            _errorImage.Width = 16;
            _errorImage.Height = 16;

            // no error yet...
            _errorImage.Visibility = Visibility.Collapsed;

            grid.Children.Add(_childControlContainer);
            grid.Children.Add(_errorImage);
            
            Content = grid;
            Child = null;

            // IsErrorImageVisible still holds its default false, which fires no callback, so the
            // icon state and container margin are applied explicitly here.
            SetErrorVisibility();

        }
    #endregion Constructors
    #region Methods

        private static void ChildChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var WarningWrapperWPFControl = d as WarningWrapperWPF;
            if (WarningWrapperWPFControl != null)
                WarningWrapperWPFControl.SetChildElement();
        }
        public static void ErrorImageVisibleChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var switchDrawingFile = d as WarningWrapperWPF;
            if (switchDrawingFile != null)
                switchDrawingFile.SetErrorVisibility();
        }
        public static void ErrorTextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var switchDrawingFile = d as WarningWrapperWPF;
            if (switchDrawingFile != null)
                switchDrawingFile.SetErrorText();
        }
        private static void ErrorMarginChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var switchDrawingFile = d as WarningWrapperWPF;
            if (switchDrawingFile != null)
                switchDrawingFile.SetMargin();
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
        }

        private void SetChildElement()
        {
            // Clearing first keeps at most one element in the container, the current Child. A null
            // Child leaves it empty.
            _childControlContainer.Children.Clear();
            if (Child != null)
                _childControlContainer.Children.Add(Child);
        }

        private void SetErrorVisibility()
        {
            // When the icon is shown, the child moves 17 pixels right: the icon fills the first 16
            // pixels and one pixel is left as a gap.
            _errorImage.Visibility = (IsErrorImageVisible) ? Visibility.Visible : Visibility.Collapsed;

            if (IsErrorImageVisible)
            {
                _childControlContainer.Margin = new Thickness(17, 0, 0, 0);
            }
            else
            {
                _childControlContainer.Margin = new Thickness(0, 0, 0, 0);
            }

        }

        private void SetErrorText()
        {
            // The message is reachable only by hovering over the icon.
            _errorImage.ToolTip = Text;
        }

        private void SetMargin()
        {
            // Only the right side is replaced and the other three keep their current values. For
            // example, a zero margin with RightMargin = 15 becomes (0,0,15,0).
            _errorImage.Margin = new Thickness(_errorImage.Margin.Left, _errorImage.Margin.Top,RightMargin,_errorImage.Margin.Bottom);
        }

    #endregion Methods
    #region Fields
        public const string ERROR_IMG_SRC = @"/Core.UI;component/Resources/error.png";
        private System.Windows.Controls.StackPanel _childControlContainer;
        private System.Windows.Controls.Image _errorImage;

        
    #endregion Fields

    #endregion Methoded

    }
}
