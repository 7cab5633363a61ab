/*
 * Turns a button into a drop-down that shows DropDownContent in a separate borderless, topmost
 * window placed directly under the button. Everything hinges on IsOpen. Its change callback builds
 * and shows a fresh window when IsOpen becomes true, and detaches the content and closes the
 * window when it becomes false. Clicking the button toggles IsOpen, and the window losing
 * activation clears it unless the pointer is over the button. While KeepOpen is set, the IsOpen
 * setter ignores false, so neither clicks nor deactivation close the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Core.MP;

namespace Core.UI
{
    public class XactDropDown : RadButton
    {
        /// <summary>
        /// The window and its Border are built fresh each time the drop-down opens.
        /// </summary>
        private UIWindowBase _dropDownWindow;
        private Border _windowContent;

        public XactDropDown()
            : base()
        {
        }

        public UIElement DropDownContent { get; set; }

        /// <summary>
        /// Empty override, so changes to Content do not reach the base class handling.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        { }

        public bool KeepOpen
        {
            get { return (bool)GetValue(KeepOpenProperty); }
            set { SetValue(KeepOpenProperty, value); }
        }

        public static readonly DependencyProperty KeepOpenProperty = DependencyProperty.Register(
            "KeepOpen", typeof(bool), typeof(XactDropDown), new PropertyMetadata(false)); 
       
        /// <summary>
        /// Registered on IsOpen only: true builds and shows a new window, false detaches and closes
        /// the current one.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var element = dependencyObject as XactDropDown;
            if (null != element)
            {
                if ((bool) dependencyPropertyChangedEventArgs.NewValue)
                {
                    // DropDownContent must be assigned before opening. Its DesiredSize gives the
                    // initial window size, and MinWidth keeps the window at least as wide as the
                    // button.
                    element._dropDownWindow = new UIWindowBase();
                    element._dropDownWindow.Topmost = true;
                    element._dropDownWindow.ResizeMode = ResizeMode.NoResize;
                    element._dropDownWindow.MinWidth = element.ActualWidth;
                    element._dropDownWindow.Width = element.DropDownContent.DesiredSize.Width;
                    element._dropDownWindow.Height = element.DropDownContent.DesiredSize.Height;
                    element.DropDownContent.Visibility = Visibility.Visible;
                    element._windowContent = new Border() { Child = element.DropDownContent,
                        BorderThickness = new Thickness(1),
                        BorderBrush = new SolidColorBrush(Colors.LightGray),
                        CornerRadius = new CornerRadius(1)};
                    element._windowContent.HorizontalAlignment = HorizontalAlignment.Stretch;
                    element._windowContent.VerticalAlignment = VerticalAlignment.Stretch;
                    element._dropDownWindow.ShowInTaskbar = false;
                    element._dropDownWindow.WindowStyle = WindowStyle.None;
                    element._dropDownWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                    element._dropDownWindow.ManualSizing = true;
                    element._dropDownWindow.SizeToContent = SizeToContent.WidthAndHeight;
                    // Bottom-left corner of the button in screen coordinates, so the window opens
                    // flush under the button's left edge.
                    var position = element.PointToScreen(new Point(0, element.ActualHeight));
                    element._dropDownWindow.Top = position.Y;
                    element._dropDownWindow.Left = position.X;
                    element._dropDownWindow.Deactivated += element._dropDownWindow_Deactivated;
                    element._dropDownWindow.Content = element._windowContent;
                    // A separate window does not inherit the button's DataContext, so it is copied
                    // for bindings inside DropDownContent.
                    element._dropDownWindow.DataContext = element.DataContext;
                    element._dropDownWindow.Show();
                }
                else
                {
                    if ((bool) dependencyPropertyChangedEventArgs.OldValue)
                    {
                        element._dropDownWindow.Deactivated -= element._dropDownWindow_Deactivated;
                        // Clearing the Border's child releases DropDownContent from its parent,
                        // which lets the next opening place it in a new Border.
                        element._windowContent.Child = null;
                        element._dropDownWindow.Content = null;
                        element._dropDownWindow.Close();
                        element._dropDownWindow.DataContext = null;
                    }
                }
            }
        }
        private void _dropDownWindow_Deactivated(object sender, EventArgs e)
        {
            // A press on this button is left to OnClick, which closes the drop-down.
            if (!IsMouseOver)
                IsOpen = false;
        }
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen",
           typeof(bool), typeof(XactDropDown), new PropertyMetadata(false, PropertyChangedCallback));
        
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set
            {
                // With KeepOpen true, only true is stored. For example, a click on an open
                // drop-down computes !true = false, which is dropped, and the window stays open.
                if(!KeepOpen || value)
                    SetValue(IsOpenProperty, value);
            }
        }

        protected override void OnClick()
        {           
            IsOpen = !IsOpen;
            base.OnClick();
        }
    }
}
