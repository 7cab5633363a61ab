/*
 * Picks the data template for each custom form control from the view model's component type and,
 * for some types, a layout flag or the concrete view model class. Internal group navigation items
 * are recognised first, and every other item is treated as a base control view model and switched
 * on its Type. Text boxes split on IsMultiLine, radio and checkbox groups on DisplayInSingleRow,
 * and numbers on the view model class. Any type without its own case falls back to the text block
 * template, and an unset template property yields null.
 */
using System.Windows;
using System.Windows.Controls;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.MP.EWD.ViewModel.CustomForms;
using Ixrerio.UI.EWD.CustomForms;

namespace Ixrerio.UI.EWD.CustomForms
{
  public class JsonControlTemplateSelector : DataTemplateSelector
  {
    public DataTemplate HeaderTemplate { get; set; }
    public DataTemplate TextBlockTemplate { get; set; }
    public DataTemplate TextBoxTemplate { get; set; }
    public DataTemplate MultiLineTextBoxTemplate { get; set; }
    public DataTemplate RadioTemplate { get; set; }
    public DataTemplate CheckboxTemplate { get; set; }
    public DataTemplate DropdownTemplate { get; set; }
    public DataTemplate DateTemplate { get; set; }
    public DataTemplate IntTemplate { get; set; }
    public DataTemplate MeasurementTemplate { get; set; }
    public DataTemplate DoubleTemplate { get; set; }
    public DataTemplate SingleLineRadioTemplate { get; set; }
    public DataTemplate SingleCheckboxTemplate { get; set; }
    public DataTemplate SignatureTemplate { get; set; }
    public DataTemplate AttachImageTemplate { get; set; }
    public DataTemplate EvaluatedExpressionTemplate { get; set; }
    public DataTemplate InternalGroupNavTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // Checked before the cast below, so navigation items never reach the Type switch.
      if (item is InternalGroupNavViewModel)
      {
        return InternalGroupNavTemplate;
      }

      // Any other item must be a JsonControlBaseViewModel: a different type makes this cast throw,
      // and a null item fails when Type is read.
      switch (((JsonControlBaseViewModel) item).Type)
      {
        case ComponentType.TextBlock:
          return TextBlockTemplate;
        case ComponentType.TextBox:
          {
            // A TextBox item is expected to be a JsonControlTextViewModel; IsMultiLine true picks
            // MultiLineTextBoxTemplate, false picks TextBoxTemplate.
            var textModel = (JsonControlTextViewModel) item;
            return textModel.IsMultiLine ? MultiLineTextBoxTemplate : TextBoxTemplate;
          }
        case ComponentType.Radio:
          {
            // Radio and Checkbox both expect a JsonControlSelectionViewModel; for example, a Radio
            // with DisplayInSingleRow true gets SingleLineRadioTemplate and one with false gets
            // RadioTemplate.
            var selectionModel = (JsonControlSelectionViewModel) item;
            return selectionModel.DisplayInSingleRow ? SingleLineRadioTemplate : RadioTemplate;
          }
        case ComponentType.Checkbox:
          {
            var selectionModel = (JsonControlSelectionViewModel) item;
            return selectionModel.DisplayInSingleRow ? SingleCheckboxTemplate : CheckboxTemplate;
          }
        case ComponentType.Dropdown:
          return DropdownTemplate;
        case ComponentType.Date:
          return DateTemplate;
        case ComponentType.Number:
          return GetNumberTemplate(item);
        case ComponentType.Signature:
          return SignatureTemplate;
        case ComponentType.AttachImage:
          return AttachImageTemplate;
        case ComponentType.Expression:
          return EvaluatedExpressionTemplate;
        case ComponentType.Header:
          return HeaderTemplate;
        default:
          return TextBlockTemplate;
      }
    }

    /// <summary>
    /// Number covers int, measurement and plain double, told apart by view model type;
    /// anything else gets the double template.
    /// </summary>
    private DataTemplate GetNumberTemplate(object item)
    {
      // The int check runs first, so an item that is both an int and a measurement view model gets
      // IntTemplate.
      if (item is JsonControlIntViewModel)
      {
        return IntTemplate;
      }

      if (item is JsonControlMeasurementViewModel)
      {
        return MeasurementTemplate;
      }

      return DoubleTemplate;
    }
  }
}
