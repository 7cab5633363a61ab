/*
 * Control with an IsOpen flag and a wheel handler that forwards mouse-wheel input to
 * _notificationScrollview.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using Core.UI;
using Ixrerio.UI.ControlCenter.Dialogs;

namespace Ixrerio.UI.ControlCenter
{
    public partial class NotificationButton : ControlBase, IComponentConnector
    {
        public NotificationButton()
        {
            InitializeComponent();
        }

        public bool IsOpen
        {
            get { return (bool) GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// No metadata, so IsOpen starts false and binds one-way unless a binding asks for two-way.
        /// </summary>
        private static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof (bool), typeof (NotificationButton));

        private void MouseScrollingFix(object sender, MouseWheelEventArgs e)
        {
            // this prevents scrolling overwrite behavior when scrolling is near boundaries, e.g. top or bottom
            // where nested scrollview do not support bubbling
            if(e.Handled == false)
            {
                // Marking the original event handled stops it from bubbling further. A fresh
                // MouseWheelEvent with the same device, timestamp and delta is then raised on the
                // scroll viewer, so an inner element at its scroll limit no longer swallows the
                // wheel.
                e.Handled = true;
                var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = UIElement.MouseWheelEvent;
                eventArg.Source = sender;
                _notificationScrollview.RaiseEvent(eventArg);
            }
        }
    }
}
