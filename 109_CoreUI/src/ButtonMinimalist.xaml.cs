/*
 * A minimalist button exposes its text, tooltip and two brushes as dependency properties.
 * ForegroundColor is a plain property that switches between MouseInColor and MouseOutColor and
 * raises PropertyChanged so bindings refresh. The handlers below make it MouseOutColor on load and
 * MouseInColor on mouse enter or focus. Leaving with the mouse, or losing focus, sets it back to
 * MouseOutColor. Mouse and focus write the same value with no memory of each other, so the mouse
 * leaving a focused button still shows the out color.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;


namespace Core.UI
{

    /// <summary>
    /// Interaction logic for ButtonMinimalist.xaml
    /// </summary>
    public partial class ButtonMinimalist : ButtonMinimalistBase, INotifyPropertyChanged
    {

        #region Properties
        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register(
            "ButtonText", typeof(string), (typeof(ButtonMinimalist)), new PropertyMetadata(""));

        /// <summary>
        /// Has no default metadata, so it is null until set.
        /// </summary>
        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            "ToolTipText", typeof(string), typeof(ButtonMinimalist));

        public static readonly DependencyProperty ToolTipPlacementProperty = DependencyProperty.Register(
            "ToolTipPlacement", typeof(PlacementMode), typeof(ButtonMinimalist), new PropertyMetadata(PlacementMode.Bottom));

        public static readonly DependencyProperty ToolTipPlacementTargetProperty = DependencyProperty.Register(
            "ToolTipPlacementTarget", typeof(UIElement), typeof(ButtonMinimalist));

        /// <summary>
        /// The default brush is a single instance from the metadata, so every button that keeps the
        /// default uses the same brush.
        /// </summary>
        public static readonly DependencyProperty MouseOutColorProperty = DependencyProperty.Register(
            "MouseOutColor", typeof(Brush), typeof(ButtonMinimalist), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 100, 100, 100))));

        public static readonly DependencyProperty MouseInColorProperty = DependencyProperty.Register(
            "MouseInColor", typeof(Brush), typeof(ButtonMinimalist), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0))));


        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }
        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }
        public PlacementMode ToolTipPlacement
        {
            get { return (PlacementMode)GetValue(ToolTipPlacementProperty); }
            set { SetValue(ToolTipPlacementProperty, value); }
        }
        public UIElement ToolTipPlacementTarget
        {
            get { return (UIElement)GetValue(ToolTipPlacementTargetProperty); }
            set { SetValue(ToolTipPlacementTargetProperty, value); }
        }
        public Brush MouseOutColor
        {
            get { return (Brush)GetValue(MouseOutColorProperty); }
            set { SetValue(MouseOutColorProperty, value); }
        }
        public Brush MouseInColor
        {
            get { return (Brush)GetValue(MouseInColorProperty); }
            set { SetValue(MouseInColorProperty, value); }
        }

        /// <summary>
        /// Stays null until Loaded or one of the mouse or focus handlers assigns it.
        /// </summary>
        private Brush _foregroundColor;
        /// <summary>
        /// Not a dependency property, so the setter raises PropertyChanged itself. It raises it
        /// even when the same brush is assigned again.
        /// </summary>
        public Brush ForegroundColor
        {
            get { return _foregroundColor; }
            set
            {
                _foregroundColor = value;
                NotifyPropertyChanged("ForegroundColor");
            }
        }

        #endregion

        #region Event Handlers
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Constructor
        public ButtonMinimalist()
        {
            InitializeComponent();
        }
        #endregion




        #region Event Handlers

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            ForegroundColor = MouseInColor;
        }
        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            ForegroundColor = MouseOutColor;
        }

        /// <summary>
        /// Sets the starting color, because nothing assigns ForegroundColor before the control
        /// loads.
        /// </summary>
        private void Button_Loaded(object sender, RoutedEventArgs e)
        {
            ForegroundColor = MouseOutColor;
        }

        /// <summary>
        /// Focus uses the same highlight as hovering, so keyboard focus is visible.
        /// </summary>
        private void Button_GotFocus(object sender, RoutedEventArgs e)
        {
            ForegroundColor = MouseInColor;
        }

        private void Button_LostFocus(object sender, RoutedEventArgs e)
        {
            ForegroundColor = MouseOutColor;
        }

        #endregion


        /// <summary>
        /// Does nothing when no one has subscribed to PropertyChanged.
        /// </summary>
        protected void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

    }
}
