using System.Windows;

namespace Core.UI
{
    /// <summary>
    /// The window that logically owns a view placed in it (the print window sets itself on the report views of its
    /// tabs), kept as an attached property; callable as view.SetLogicalOwner(owner) too.
    /// </summary>
    public static class LogicalOwnerAttachedProperty
    {
        public static readonly DependencyProperty LogicalOwnerProperty = DependencyProperty.RegisterAttached(
            "LogicalOwner", typeof(object), typeof(LogicalOwnerAttachedProperty), new PropertyMetadata(null));

        public static void SetLogicalOwner(this DependencyObject element, object owner)
        {
            element.SetValue(LogicalOwnerProperty, owner);
        }
    }
}
