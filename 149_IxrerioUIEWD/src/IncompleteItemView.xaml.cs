/*
 * Code-behind for the incomplete item dialog, which loads its markup and passes each category
 * picked in the selector column combo box on to the presenter.
 */
namespace Ixrerio.UI.EWD
{
  using Ixrerio.MP.EWD.Presenter;
  using Ixrerio.UI.EWD.XactContents;

  /// <summary>
  /// Incomplete item dialog
  /// </summary>
  public partial class IncompleteItemView : IncompleteItemViewWrapper
  {
    public IncompleteItemView()
    {
      this.InitializeComponent();
    }

    private void SelectorColumnComboBox_CategoryChanged(object sender, CategorySelectedEventArgs e)
    {
      // Each change overwrites the presenter's DisplayCategory with the newly selected category.
      _presenter.DisplayCategory = e.Category;
    }
  }
}
