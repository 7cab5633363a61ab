/*
 * Initialize puts a custom forms view model in DataContext and hooks its ShowMessage event to this
 * view's ShowMessage handler. CleanUpControl reads the view model back from DataContext, unhooks
 * that handler and calls the view model's CleanUp, so it only releases whatever DataContext holds
 * at that time.
 */
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.CustomForms;

namespace Ixrerio.UI.EWD.CustomForms
{
  public partial class CustomFormsView : IRefresh
  {
    #region Constructor
    public CustomFormsView()
    {
      InitializeComponent();
    }

    public void Refresh()
    {
    }
    #endregion

    public override void CleanUpControl()
    {
      var form = DataContext as CustomFormsViewModel;
      if (form != null)
      {
        form.ShowMessage -= ShowMessage;

        form.CleanUp();
      }
    }

    #region Initialize
    public void Initialize(CustomFormsViewModel customFormsViewModel)
    {
      if (customFormsViewModel != null)
      {
        customFormsViewModel.ShowMessage += ShowMessage;
      }

      DataContext = customFormsViewModel;
    }
    #endregion
  }
}
