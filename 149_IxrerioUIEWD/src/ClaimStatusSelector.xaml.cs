/*
 * Dialog window for a ClaimStatusSelectorViewModel that sizes itself to content and closes when
 * its view model raises CloseWindowEvent, moving that subscription whenever the DataContext
 * changes.
 */
namespace Ixrerio.UI.EWD
{
  using System.Windows;
  using Core.Sys.MVVM;
  using Core.UI;
  using Ixrerio.MP.EWD.ViewModel;

  public class ClaimStatusSelectorWrapper : WindowBaseVM<ViewModelBaseEventArgs, ClaimStatusSelectorViewModel> { }

  public partial class ClaimStatusSelector : ClaimStatusSelectorWrapper
  {
    public ClaimStatusSelector()
    {
      InitializeComponent();
      SizeToContent = SizeToContent.WidthAndHeight;
      DataContextChanged += ContextChanged;
    }
    void ContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Detaching from the old view model stops a replaced model from closing this window.
      var oldObj = e.OldValue as ClaimStatusSelectorViewModel;
      if (oldObj != null) oldObj.CloseWindowEvent -= CloseWindow;
      if (DataContext != null) (DataContext as ClaimStatusSelectorViewModel).CloseWindowEvent += CloseWindow;
    }

    public void CloseWindow()
    {
      (DataContext as ClaimStatusSelectorViewModel).CloseWindowEvent -= CloseWindow;
      // Both handlers are detached before Close.
      DataContextChanged -= ContextChanged;
      Close();
    }
       
  }
}
