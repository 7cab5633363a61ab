/*
 * Sets the brush for selected items from the TraditionalView flag: black when the flag is set,
 * otherwise a fixed colour parsed from a hex string. A change to TraditionalView goes through the
 * registered static callback to the instance update, which stores the brush and raises
 * PropertyChanged so bindings reread the control's properties.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ixrerio.MP.Low.Menu;

namespace Ixrerio.UI.Low.Menu
{
    public partial class DashboardNavBar : ItemsControl, INotifyPropertyChanged
    {
        public DashboardNavBar()
        {
            InitializeComponent();
            // The change callback fires only when TraditionalView changes from its default false,
            // so this call gives SelectedForeground a value for the default state.
            UpdateStyle();
        }
        public bool TraditionalView
        {
            get => (bool)GetValue(TraditionalViewProperty);
            set => SetValue(TraditionalViewProperty, value);
        }

        private Brush SelectedForeground
        {
            get => (Brush)GetValue(SelectedForegroundProperty);
            set => SetValue(SelectedForegroundProperty, value);
        }
        /// <summary>
        /// Static change callback named in the TraditionalView registration; it forwards to the
        /// instance update when the sender is this control type.
        /// </summary>
        private static void UpdateStyle(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DashboardNavBar control)
            {
                control.UpdateStyle();
            }
        }

        private void UpdateStyle()
        {
            SelectedForeground = TraditionalView ? Brushes.Black : new BrushConverter().ConvertFrom("#0086A5") as SolidColorBrush;
            // An empty property name in PropertyChanged tells WPF bindings that every property may
            // have changed.
            OnPropertyChanged(string.Empty);
        }

        static readonly DependencyProperty TraditionalViewProperty =
            DependencyProperty.Register("TraditionalView", typeof(bool), typeof(DashboardNavBar),
                new UIPropertyMetadata(UpdateStyle));

        static readonly DependencyProperty SelectedForegroundProperty =
            DependencyProperty.Register("SelectedForeground", typeof(Brush), typeof(DashboardNavBar),
                new UIPropertyMetadata(null));

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
