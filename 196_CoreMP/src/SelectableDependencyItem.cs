/*
 * Selectable item whose Value and ItemIsSelected are stored in dependency properties, so bindings
 * and styles can set them; the wrappers only pass through to GetValue and SetValue.
 */
using System.Windows;
using Core.Sys;

namespace Core.MP
{
  public class SelectableDependencyItem : DependencyObject
  {
    #region Properties

    public bool ItemIsSelected
    {
      get
      {
        // The cast holds because the property is registered as bool with a default of false.
        return (bool) GetValue(ItemIsSelectedProperty);
      }
      set
      {
        SetValue(ItemIsSelectedProperty, value);
      }
    }

    public string Value
    {
      [return: CanBeNull]
      get
      {
        return (string) GetValue(ValueProperty);
      }
      [param: CanBeNull]
      set
      {
        SetValue(ValueProperty, value);
      }
    }

    #endregion Properties

    #region Dependency properties

    /// <summary>
    /// The registered names must match the wrapper properties for bindings to find them; the
    /// defaults are null text and not selected.
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(@"Value",
                                                     typeof (string), typeof (SelectableDependencyItem),
                                                     new PropertyMetadata(null));
    public static readonly DependencyProperty ItemIsSelectedProperty = DependencyProperty.Register(@"ItemIsSelected",
                                                            typeof (bool), typeof (SelectableDependencyItem),
                                                            new PropertyMetadata(false));

    #endregion Dependency properties
  }
}
