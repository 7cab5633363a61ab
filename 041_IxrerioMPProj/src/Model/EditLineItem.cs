/*
 * Mutable holder grouping an item ID, a transfer item document and a violation editor; the
 * constructor sets all three, and each is then exposed through a plain get/set property.
 */
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.Proj.Model
{
  public class EditLineItem
  {
    private int _itemID;
    private TransferItemDoc _trItem;
    private ViolationEditor _violationEditor;

    public EditLineItem(int itemID, TransferItemDoc trItem, ViolationEditor violationEditor)
    {
      _itemID = itemID;
      _trItem = trItem;
      _violationEditor = violationEditor;
    }

    public int ItemID
    {
      get { return _itemID; }
      set { _itemID = value; }
    }

    public TransferItemDoc TrItem
    {
      get { return _trItem; }
      set { _trItem = value; }
    }

    public ViolationEditor ViolationEditor
    {
      get { return _violationEditor; }
      set { _violationEditor = value; }
    }
  }
}
