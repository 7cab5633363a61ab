/*
 * Picks an editor template for each option row. The flags are tested in order, ReadOnly, then
 * Measurement, then SKU, so a read-only measurement row still gets ReadOnlyTemplate and a row with
 * no flag set gets ListTemplate. Any item that is not an OptionDataRow, null included, gets
 * SketchMeasureTemplate. A template property that was never assigned yields null.
 */
using Core.MP.Model;
using System.Windows;
using System.Windows.Controls;

namespace Core.UI.Extended
{
    public class OptionEditorTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SketchMeasureTemplate
        {
            get;
            set;
        }

        public DataTemplate ListTemplate
        {
            get;
            set;
        }

        public DataTemplate EditTemplate
        {
            get;
            set;
        }

        public DataTemplate ReadOnlyTemplate
        {
            get;
            set;
        }
        
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            OptionDataRow row = item as OptionDataRow;
            if (row != null)
            {
                if (row.ReadOnly)
                {
                    return ReadOnlyTemplate;
                }
                else if (row.Measurement)
                {
                    return SketchMeasureTemplate;
                }
                else if (row.SKU)
                {
                    return EditTemplate;
                }
                else
                {
                    return ListTemplate;
                }
            }
            else
            {
                return SketchMeasureTemplate;
            }
        }
    }
}
