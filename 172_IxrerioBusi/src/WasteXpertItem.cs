/*
 * Holds one item's waste figures for a room. Its ID, description, calculation text and quantity
 * are taken from a TransferItemDoc at construction. The copy constructor duplicates those fields,
 * and CompareTo lets a list of items sort by Waste.
 */
using System;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi
{
    [Serializable]
    public class WasteXpertItem : IComparable<WasteXpertItem>
    {
        #region private data
        private int _grpID;
        private int _itemID;
        private String _roomName;
        private String _desc;
        private String _displayDesc;
        private Double _waste;
        private Double _oldWaste;
        private Double _newWaste;
        private String _calc;
        private String _displayCalc;
        // number of instances of this item in room as determined by transfer code
        private Double _qty;
        private Boolean _isValid;
        private TransferItemDoc _trItem;
        #endregion
        #region public data
        public int ItemID { get { return _itemID; } set { _itemID = value; } }
        public int GrpID { get { return _grpID; } set { _grpID = value; } }
        public String RoomName { get { return _roomName; } set { _roomName = value; } }
        public String Desc { get { return _desc; } set { _desc = value; } }
        public String Calc { get { return _calc; } set { _calc = value; } }
        public String DisplayDesc { get { return _displayDesc; } set { _displayDesc = value; } }
        public String DisplayCalc { get { return _displayCalc; } set { _displayCalc = value; } }
        public Double Qty { get { return _qty; } set { _qty = value; } }
        public Double Waste { get { return _waste; } set { _waste = value; } }
        public Double OldWaste { get { return _oldWaste; } set { _oldWaste = value; } }
        public Double NewWaste { get { return _newWaste; } set { _newWaste = value; } }
        public Boolean IsValid { get { return _isValid; } set { _isValid = value; } }
        public TransferItemDoc TrItem { get { return _trItem; } set { _trItem = value; } }
        #endregion

        #region public methods
        /// <summary>
        /// Values read from trItem are stored once, so changing trItem's properties later doesn't
        /// update these fields. Neither constructor sets NewWaste, DisplayDesc or DisplayCalc, so
        /// they keep their defaults until set.
        /// </summary>
        public WasteXpertItem(TransferItemDoc trItem, int grpID, String roomName, Double waste, Double oldWaste, Boolean isValid)
        {
            _trItem = trItem;
            _grpID = grpID;
            _itemID = _trItem.RefItemID;
            _desc = _trItem.Desc;
            _calc = _trItem.Calc;
            _qty = _trItem.Qty;
            _roomName = roomName;
            _waste = waste;
            _oldWaste = oldWaste;
            _isValid = isValid;
        }
        /// <summary>
        /// Copies each field the other constructor sets, reading them straight from wstItm's
        /// fields.
        /// </summary>
        public WasteXpertItem(WasteXpertItem wstItm)
        {
            _trItem = wstItm._trItem;
            _grpID = wstItm._grpID;
            _itemID = wstItm._itemID;
            _roomName = wstItm._roomName;
            _desc = wstItm._desc;
            _waste = wstItm._waste;
            _oldWaste = wstItm._oldWaste;
            _calc = wstItm._calc;
            _qty = wstItm._qty;
            _isValid = wstItm._isValid;
        }
        /// <summary>
        /// Ascending by Waste, so a sort puts the smallest waste first; items with equal Waste
        /// compare as 0 whatever their other fields.
        /// </summary>
        public int CompareTo(WasteXpertItem item)
        {
            return Waste.CompareTo(item.Waste);
        }
        #endregion
    }
}
