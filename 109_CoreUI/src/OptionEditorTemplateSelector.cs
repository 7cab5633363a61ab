/*
 * Chooses the editor template for an option-grid row. The flags are tested in the order ReadOnly,
 * Measurement, SKU, so a read-only measurement row gets ReadOnlyTemplate. A row with none of them
 * set gets ListTemplate, and any item that is not an OptionDataRow gets SketchMeasureTemplate.
 */
using Core.MP.Model;
using System.Windows;
using System.Windows.Controls;

namespace Core.UI
{
  public class OptionEditorTemplateSelector : DataTemplateSelector
  {
    public DataTemplate SketchMeasureTemplate { get; set; }
    public DataTemplate ListTemplate { get; set; }
    public DataTemplate EditTemplate { get; set; }
    public DataTemplate ReadOnlyTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      var row = item as OptionDataRow;

      if(row != null)
      {
        if(row.ReadOnly)
        { 
          return this.ReadOnlyTemplate; 
        }

        if(row.Measurement)
        { 
          return this.SketchMeasureTemplate; 
        }

        if(row.SKU)
        { 
          return this.EditTemplate; 
        }

        return this.ListTemplate;
      }

      return this.SketchMeasureTemplate;
    }
  }
}
