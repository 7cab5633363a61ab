/*
 * Code-behind for the vendor export view: two buttons swap visibility to act as one
 * expand/collapse-all toggle, menu buttons change opacity on hover, and the navigation and key
 * hooks handle nothing.
 */
using System.Windows;
using System.Windows.Input;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Proj.Presenter.VendorExport;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Proj.VendorExport
{
  public partial class VendorExportView : NotifyControl
  {
    public VendorExportView()
    {
      InitializeComponent();
    }

    private void ToggleExpand(object sender, RoutedEventArgs e)
    {
      //I know this is a dirty hack, but I worry about making them depencency properties.
      var localVis = _toggleExpandBtn.Visibility;
      _toggleExpandBtn.Visibility = _toggleExpand2Btn.Visibility;
      _toggleExpand2Btn.Visibility = localVis;
      var expand = localVis == Visibility.Visible;
      foreach (var item in _vendorList.Items)
      {
        // Assumes every list item is a VendorInfoPresenter; any other item throws here.
        var presenter = (VendorInfoPresenter)item;
        presenter.IsExpanded = expand;
      }
    }

    private void MenuButtonHover(object sender, MouseEventArgs e)
    {
      // Enabled buttons go to full opacity on hover and back to 0.7 on exit, while disabled ones
      // stay at 0.5.
      if (sender is RadButton btn)
        btn.Opacity = btn.IsEnabled ? 1 : 0.5;
    }

    private void MenuButtonExitHover(object sender, MouseEventArgs e)
    {
      if (sender is RadButton btn)
        btn.Opacity = btn.IsEnabled ? 0.7 : 0.5;
    }

    /// <summary>
    /// Returns false for every request, handling no navigation.
    /// </summary>
    public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
    {
      return false;
    }

    /// <summary>
    /// Returns false for every key, handling none.
    /// </summary>
    public override bool ProcessKey(KeyPressedData data)
    {
      return false;
    }
  }
}
