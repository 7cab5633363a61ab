/*
 * Chooses a tab's template: a CustomFormTabViewModel of Json type gets FormTemplate, and one of
 * Xml type gets XmlFormTemplate. A null item, any other item type, or any other tab type falls
 * back to AddFormTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel.CustomForms;

namespace Ixrerio.UI.EWD.CustomForms
{
  public class TabTemplateSelector : DataTemplateSelector
  {
    public DataTemplate AddFormTemplate { get; set; }
    public DataTemplate FormTemplate { get; set; }
    public DataTemplate XmlFormTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      var customformsource = item as CustomFormTabViewModel;
      if (customformsource == null)
      {
        return AddFormTemplate;
      }
      switch (customformsource.Type)
      {
        case CustomFormTabType.Json :
            return FormTemplate;
        case CustomFormTabType.Xml :
          return XmlFormTemplate;
        default:
            return AddFormTemplate;
      }
    }
  }
}
