/*
 * Registers a string UniqueName that can be attached to any DependencyObject through the static
 * Set/Get pair. An XactDataGridColumn instance can also read or write it directly through the same
 * registered property.
 */
using System.Windows;

namespace Ixrerio.UI.DataGrid
{
    public class XactDataGridColumn : DependencyObject
    {
        /// <summary>
        /// Defaults to null, so reading it where it was never set gives null.
        /// </summary>
        public static readonly DependencyProperty UniqueNameProperty = DependencyProperty.RegisterAttached("UniqueName", typeof(string), typeof(XactDataGridColumn), 
                                                                                                new PropertyMetadata(null));

        public string UniqueName
        {
            get
            {
                return (string)GetValue(UniqueNameProperty);
            }
            set
            {
                SetValue(UniqueNameProperty, value);
            }
        }

        public static void SetUniqueName(DependencyObject obj, string uniqueName)
        {
            obj.SetValue(UniqueNameProperty, uniqueName);
        }

        public static string GetUniqueName(DependencyObject obj)
        {
            return (string)obj.GetValue(UniqueNameProperty);
        }
    }
}
