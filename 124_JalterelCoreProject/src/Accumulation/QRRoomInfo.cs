/*
 * One room entry holds the group reference ID and action type it was created with, its categories
 * and running totals. Add files an item in Categories and adds the returned totals to Totals. The
 * room description comes from the virtualizor that matches the action type.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRRoomInfo
	{
		private readonly int _grpRefID;
		private readonly QRDataActionType _actionType;
		private readonly QrAccumEstData _qrEstData;
		private QRCategoryList _cats;
		private QRAccumTotals _totals;

		public int GroupReferenceID
		{
			get { return _grpRefID; }
		}

		public QRDataActionType ActionType
		{
			get { return _actionType; }
		}

		public QRCategoryList Categories
		{
			get { return _cats ?? (_cats = new QRCategoryList()); }
		}

		public QRAccumTotals Totals
		{
			get { return _totals ?? (_totals = new QRAccumTotals(0.0d, 0.0d, 0.0d)); }
		}

		public QRRoomInfo(int groupReferenceID, QRDataActionType actionType, QrAccumEstData qrEstData)
		{
			_grpRefID = groupReferenceID;
			_actionType = actionType;
			_qrEstData = qrEstData;
		}

		public QRAccumTotals Add(IQrDataItemDoc itemDoc)
		{
			// The item's contribution is returned so the caller can sum it too. It is zero when
			// the category list dropped the item or already held it.
			var totals = Categories.Add(_qrEstData, itemDoc);
			Totals.Add(totals);
			return totals;
		}

		public string GetRoomDescription()
		{
			// A removed room is resolved in the original estimate's virtualizor, and any other in
			// the current one.
			var virtualizor = _actionType == QRDataActionType.Removed ? _qrEstData.OriginalVirtualizor : _qrEstData.CurrentVirtualizor;
			return virtualizor.BuildGroupPath(GroupReferenceID, true, false, "  -  ");
		}
	}
}
