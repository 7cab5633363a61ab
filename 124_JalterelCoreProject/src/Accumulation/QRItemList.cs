/*
 * Holds the distinct line items of one category in insertion order, with a dictionary from
 * LineItemReferenceID to list index. Add creates a QRItemInfo only the first time an ID is seen
 * and returns its totals. A repeated ID returns zero totals and leaves the first entry unchanged,
 * so callers summing the results count each item once.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRItemList
	{
		private readonly Dictionary<int, int> _idToIdxLookup = new Dictionary<int, int>();
		private readonly List<QRItemInfo> _itemInfoList = new List<QRItemInfo>();

		public int Count
		{
			get { return _itemInfoList.Count; }
		}

		public QRAccumTotals Add(ITransferItemDoc trItem, IQrDataItemDoc itemDoc, QrAccumEstData qrEstData)
		{
			QRItemInfo itemInfo;
			var itemID = itemDoc.LineItemReferenceID;
			if (!GetByItemID(itemID, out itemInfo))
			{
				itemInfo = new QRItemInfo(trItem, itemDoc, qrEstData);
                
				_itemInfoList.Add(itemInfo);
				// The index is the slot just appended, which keeps the dictionary and the list in
				// step.
				_idToIdxLookup.Add(itemID, _itemInfoList.Count - 1);
				return itemInfo.Totals;
			}
			return new QRAccumTotals(0.0d, 0.0d, 0.0d);
		}

		public bool GetByIndex(int index, out QRItemInfo itemInfo)
		{
			// Only the upper bound is checked.
			if (index < _itemInfoList.Count)
			{
				itemInfo = _itemInfoList[index];
				return true;
			}
			itemInfo = null;
			return false;
		}

		public bool GetByItemID(int itemID, out QRItemInfo itemInfo)
		{
			int idx;
			if (_idToIdxLookup.TryGetValue(itemID, out idx))
			{
				return GetByIndex(idx, out itemInfo);
			}
			itemInfo = null;
			return false;
		}
	}
}
