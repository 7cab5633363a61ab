/*
 * Presents one CompMaxInfo entry. The amount is formatted as currency. For entries that are not
 * totals, it also shows the percentage and a description looked up in the optional price list.
 */
using Core.Data.Res;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.ViewModel
{
  public class CompMaxViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    public CompMaxViewModel(CompMaxInfo info, [CanBeNull] PriceList priceList)
    {
      // A null info leaves every property unset, OkCommand included.
      if (info == null) return;

      OkCommand = new RelayCommand(OnOk);

      FormattedCost = info.Amount.ToString("c");

      // A total row shows only the cost and a total label; ShowMax and ShowDescription stay false.
      if (info.IsTotal)
      {
        Code = RS.EWD2_TOTAL;
        return;
      }

      ShowMax = ShowDescription = true;

      Code = info.Code;
      FormattedMax = info.Percentage.ToString("p");

      EquipmentComponentDoc component;
      // Description stays null when there is no price list or the code is not found in it.
      if (priceList != null && priceList.GetEquipmentComponent(info.Code, out component))
      {
        Description = component.Desc;
      }
    }

    public string Code { get; private set; }
    public string Description { get; private set; }
    public string FormattedCost { get; private set; }
    public string FormattedMax { get; private set; }
    public bool ShowMax { get; private set; }
    public bool ShowDescription { get; private set; }
    public RelayCommand OkCommand { get; private set; }

    private void OnOk()
    {
      FinishWithViewModel(null);
    }
  }
}
