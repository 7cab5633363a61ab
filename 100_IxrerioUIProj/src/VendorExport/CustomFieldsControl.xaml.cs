/*
 * Exposes a collection of custom field descriptions and a vendor id as dependency properties for
 * the control's XAML to bind against, registering both once in the static constructor.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Presenter.VendorExport;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Proj.VendorExport
{
  public partial class CustomFieldsControl : ControlBase
  {
    /// <summary>
    /// Assigned in the static constructor rather than inline.
    /// </summary>
    private static readonly DependencyProperty CustomFieldsProperty;

    public ObservableCollection<DynamicFieldDesc> CustomFields
    {
      get { return (ObservableCollection<DynamicFieldDesc>)GetValue(CustomFieldsProperty); }
      set { SetValue(CustomFieldsProperty, value); }
    }

    private static readonly DependencyProperty VendorIdProperty;

    public int VendorId
    {
      // The cast is sound because the property is registered as int, which defaults to 0 when
      // unset.
      get { return (int)GetValue(VendorIdProperty); }
      set { SetValue(VendorIdProperty, value); }
    }

    static CustomFieldsControl()
    {
      var cType = typeof(CustomFieldsControl);
      // No metadata is given, so the defaults are null and 0 and there are no change callbacks.
      CustomFieldsProperty = DependencyProperty.Register("CustomFields", typeof(ObservableCollection<DynamicFieldDesc>), cType);
      VendorIdProperty = DependencyProperty.Register("VendorId", typeof(int), cType);
    }

    public CustomFieldsControl()
    {
      InitializeComponent();
    }
  }
}
