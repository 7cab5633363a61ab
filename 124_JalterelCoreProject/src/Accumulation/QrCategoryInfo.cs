/*
 * One category within a room or user entry. It keeps the category code, the items filed under it
 * and their running totals. Add passes the item to Items and adds whatever totals come back.
 * GetCategoryDescription builds a display string from the translated category code and
 * description.
 */
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRCategoryInfo
	{
		private readonly QrAccumEstData _qrEstData;
		private QRItemList _items;
		private QRAccumTotals _totals;

		public string CategoryCode { get; private set; }

		public QRItemList Items
		{
			get { return _items ?? (_items = new QRItemList()); }
		}

		public QRAccumTotals Totals
		{
			get { return _totals ?? (_totals = new QRAccumTotals(0.0d, 0.0d, 0.0d)); }
		}

		public QRCategoryInfo(string categoryCode, QrAccumEstData qrEstData)
		{
			CategoryCode = categoryCode;
			_qrEstData = qrEstData;
		}

		public QRAccumTotals Add(ITransferItemDoc trItem, IQrDataItemDoc itemDoc)
		{
			var totals = Items.Add(trItem, itemDoc, _qrEstData);
			Totals.Add(totals);
			return totals;
		}

		public string GetCategoryDescription()
		{
			string catDesc;
			// The current estimate is tried first and the original one only if that fails, so a
			// category found only in the original still gets a description.
			if (!_qrEstData.CurrentVirtualizor.GetCategoryDescription(CategoryCode, out catDesc))
			{
				_qrEstData.OriginalVirtualizor.GetCategoryDescription(CategoryCode, out catDesc);
			}

			// Only a non-empty description is translated; otherwise catDesc goes into the resource
			// string as the lookup left it.
			if (!string.IsNullOrEmpty( catDesc ))
			{
				catDesc = _qrEstData.CurrentEstData.GetGeneralDataProvider()
									.GetTranslator()
									.CatDescToDisplay(CategoryCode, catDesc, _qrEstData.CurrentEstData.Estimate.EmbeddedPL.NonEnglishBased);
			}

			// The category code is translated as well, with the same EmbeddedPL.NonEnglishBased
			// flag as the description.
			return ResourceStrings.Data.RS.ITEM_AVAILABLE_UPDATED(_qrEstData.CurrentEstData.GetGeneralDataProvider().GetTranslator().CatCodeToDisplay(CategoryCode, _qrEstData.CurrentEstData.Estimate.EmbeddedPL.NonEnglishBased), catDesc);
		}
	}
}
