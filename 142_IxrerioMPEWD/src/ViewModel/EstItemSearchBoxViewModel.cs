/*
 * Drives a go-to-line box. The typed text is parsed as a line number, checked against the estimate
 * lines currently visible, and colored black or red. Changed then makes sure only the item's
 * grouping is selected before asking the quick-entry presenter to select the item's row.
 * GroupingControlModel and QuickEntryPresenter must both be assigned after construction, or
 * Changed does nothing.
 */
using System.Windows.Media;
using Core.Sys.MVVM;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using RS = Core.Data.Res.RS;

namespace Ixrerio.MP.EWD.ViewModel
{
  public class EstItemSearchBoxViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    public GroupingControlModel GroupingControlModel { get; set; }
    public QuickEntryPresenter QuickEntryPresenter { get; set; }

    public EstItemSearchBoxViewModel(EDPL edpl)
    {
      _edpl = edpl;
      _estData = _edpl.ED;
    }

    public string Text
    {
      get
      {
        return _text;
      }
      set
      {
        _text = value;
        OnChange("Text");
      }
    }

    public SolidColorBrush TextColor
    {
      get
      {
        return _textColor;
      }
      set
      {
        _textColor = value;
        OnChange("TextColor");
      }
    }

    public void Cleanup()
    {
    }

    public void Changed()
    {
      int itemID;
      if (GroupingControlModel == null || QuickEntryPresenter == null || !Validate(out itemID))
        return;
      // Example: if grouping 7 alone is selected and the item belongs to 7, only the row is
      // selected. A selection such as {3,7} or {3} is cleared first, then 7 is marked and the
      // change is announced.
      int groupingIDForItem = _estData.GetGroupingIDForItem(itemID);
      GroupMarks selectedIDs = GroupingControlModel.GetSelectedIDs();
      if (selectedIDs.Count == 1 && selectedIDs[0] == groupingIDForItem)
      {
        QuickEntryPresenter.SelectRowFromID(itemID);
      }
      else
      {
        System.Collections.Generic.List<int> intList = new System.Collections.Generic.List<int>();
        for (int index = 0; index < selectedIDs.Count; ++index)
          intList.Add(selectedIDs[index]);
        GroupingControlModel.UnMarkSelections(intList);
        GroupingControlModel.SelectGroupingItem(true, groupingIDForItem);
        GroupingControlModel.NotifySelectionChanged();
        QuickEntryPresenter.SelectRowFromID(itemID);
      }
    }

    private bool Validate(out int itemID)
    {
      itemID = -1;
      // Empty text is not an error, so it stays black, but Changed stops here.
      if (string.IsNullOrEmpty(Text))
      {
        TextColor = new SolidColorBrush(Colors.Black);
        return false;
      }

      int lineNumber;
      if (!int.TryParse(Text, out lineNumber))
      {
        TextColor = new SolidColorBrush(Colors.Red);
        return false;
      }

      bool isValid = GoToLineNumberUtils.IsValidLineNumber(lineNumber, _edpl);
      if (isValid)
      {
        TextColor = new SolidColorBrush(Colors.Black);

        // Scans every item, so if several share the line number, the last one's RefItemID wins. If
        // none matches, itemID stays -1 even though the line number was valid.
        foreach (var item in _edpl.ED.GetAllItems())
        {
          if (item.LineNumber != lineNumber) continue;
          itemID = item.RefItemID;
        }
      }
      else
      {
        TextColor = new SolidColorBrush(Colors.Red);
      }
      return isValid;
    }

    private string _text;
    private SolidColorBrush _textColor = new SolidColorBrush(Colors.Black);
    private EstData _estData;
    private EDPL _edpl;
  }
}
