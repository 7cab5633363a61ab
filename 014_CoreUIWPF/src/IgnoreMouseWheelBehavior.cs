/*
 * Stops an element from scrolling with the mouse wheel and passes the wheel on to its visual
 * parent. The preview event is marked handled, which suppresses the element's own MouseWheel
 * handling. An equal MouseWheel event is then raised on the parent.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Core.UI.WPF
{
  public sealed class IgnoreMouseWheelBehavior : Behavior<UIElement>
  {
    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
      base.OnDetaching();
    }

    private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      e.Handled = true;
      var ev = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
      ev.RoutedEvent = UIElement.MouseWheelEvent;
      // The new event reports the element as its source, not the parent it is raised on.
      ev.Source = AssociatedObject;
      // A fresh bubbling MouseWheel raised from this element's parent reaches the ancestors, so an outer
      // scroll viewer scrolls instead.
      var parent = VisualTreeHelper.GetParent(AssociatedObject) as UIElement;
      if (parent != null)
        parent.RaiseEvent(ev);
    }
  }
}
