/*
 * Picks a data template from an indexed list, using an int or enum property of the bound item,
 * read by reflection, as the index. With three templates, a value of 2 picks Templates[2]. Null
 * items, other types and values at or past Count get the first template, or null when the list is
 * empty.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.Proj.VendorExport
{
    public class IntTemplateSelector : DataTemplateSelector
    {
        public List<DataTemplate> Templates
        {
            get { return _templates; }
            set { _templates = value; }
        }
        private List<DataTemplate> _templates = new List<DataTemplate>();

        public string ConditionPropertyName { get; set; }

        public override DataTemplate SelectTemplate( object item , DependencyObject container )
        {
            if( item != null )
            {
                object test = item.GetType().GetProperty( ConditionPropertyName ).GetValue( item , null );

                if( test is int || test is System.Enum )
                {
                    // Unboxing a boxed enum to int works only when the enum's underlying type is
                    // int; other underlying types throw InvalidCastException.
                    int i = (int)test;
                    if( i < Templates.Count )
                        return Templates[(int)test];
                }
            }
            return Templates.Count > 0 ? Templates[0] : null;
        }
    }
}
