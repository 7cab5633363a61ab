/*
 * Picks a DataTemplate for a custom field description by its runtime type, testing the types in
 * the order shown. Text fields are split into note and plain text by their Type. A null item or an
 * unmatched type yields null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Proj.Presenter.VendorExport;

namespace Ixrerio.UI.Proj.VendorExport
{
  public class ItemsControlTemplateSelector : DataTemplateSelector
  {
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (item == null)
        return null;

      // Tests run in sequence, so if one description type derived from another, the first match
      // would win.
      if (item is TextFieldDesc)
      {
        if (((TextFieldDesc)item).Type == TextType.NOTE)
          return NoteDataTemplate;

        return TextDataTemplate;
      }
      else if (item is EmailFieldDesc)
        return EmailDataTemplate;
      else if (item is PhoneFieldDesc)
        return PhoneNumberDataTemplate;
      else if (item is CheckboxFieldDesc)
        return CheckboxDataTemplate;
      else if (item is MultiFieldDesc)
        return ComboboxDataTemplate;
      else if (item is DateTimeFieldDesc)
        return DateTimeDataTemplate;
      else if (item is ContactFieldDesc)
        return ContactDataTemplate;
      else if (item is AddressFieldDesc)
        return AddressDataTemplate;

      return null;
    }

    /// <summary>
    /// Set from XAML; any left unset makes its field type get a null template.
    /// </summary>
    public DataTemplate DateTimeDataTemplate { get; set; }

    public DataTemplate NoteDataTemplate { get; set; }

    public DataTemplate TextDataTemplate { get; set; }
    public DataTemplate PhoneNumberDataTemplate { get; set; }
    public DataTemplate EmailDataTemplate { get; set; }
    public DataTemplate CheckboxDataTemplate { get; set; }
    public DataTemplate ComboboxDataTemplate { get; set; }
    public DataTemplate ContactDataTemplate { get; set; }
    public DataTemplate AddressDataTemplate { get; set; }
  }
}
