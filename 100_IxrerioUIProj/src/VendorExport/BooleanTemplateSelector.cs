/*
 * Picks one of two WPF data templates by reading the bound item's property named by
 * ConditionPropertyName through reflection. A bool picks TrueTemplate when true, and an XWDateTime
 * picks it when not empty. Null items and values of any other type get FalseTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;

namespace Ixrerio.UI.Proj.VendorExport
{
    public class BooleanTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TrueTemplate { get; set; }
        public DataTemplate FalseTemplate { get; set; }
        public string ConditionPropertyName{ get; set; }

        public override DataTemplate SelectTemplate( object item , DependencyObject container )
        {
            if( item != null )
            {
                // GetProperty returns null when the item has no property with this name, so
                // GetValue then throws instead of falling back.
                object test = item.GetType().GetProperty( ConditionPropertyName ).GetValue( item , null );

                if( test is bool )
                {
                    bool b = (bool)test;
                    return b == false ?FalseTemplate : TrueTemplate;
                }
                else if( test is XWDateTime )
                {
                    XWDateTime d = (XWDateTime)test;
                    return d.IsEmpty ? FalseTemplate : TrueTemplate;
                }
            }
            return FalseTemplate;
        }
    }
}
