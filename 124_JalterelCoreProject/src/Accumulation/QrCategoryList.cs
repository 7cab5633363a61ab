/*
 * Files items by category code, keeping one QRCategoryInfo per code in a SysSortedList. Add looks
 * up the item's transfer item through a virtualizor, finds or creates the category and returns the
 * totals its item list reports.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRCategoryList
	{
		private readonly SysSortedList<string, QRCategoryInfo> _catInfoList = new SysSortedList<string, QRCategoryInfo>();

		public int Count
		{
			get { return _catInfoList.Count; }
		}

		public QRAccumTotals Add(QrAccumEstData qrEstData, IQrDataItemDoc itemDoc)
		{
			// Removed items are looked up in the original estimate's virtualizor, all others in
			// the current one.
			var vz = itemDoc.Removed ? qrEstData.OriginalVirtualizor : qrEstData.CurrentVirtualizor;
			Busi.Transfer.ITransferContainerWithItem trContainerItem;
			// When no transfer item is found, the item is dropped: no category is created and zero
			// totals are returned.
			if (!vz.GetTransferItem(itemDoc, out trContainerItem))
			{
				return new QRAccumTotals(0.0d, 0.0d, 0.0d);
			}

			// A null category is stored under the empty string, because Get never matches a null
			// code.
			var catInfoCode = trContainerItem.Item.Cat ?? string.Empty;

			QRCategoryInfo catInfo;
			if (!Get(catInfoCode, out catInfo))
			{
				catInfo = new QRCategoryInfo(catInfoCode, qrEstData);
				_catInfoList.Add(catInfoCode, catInfo);
			}

			return catInfo.Add(trContainerItem.Item, itemDoc);
		}

		/// <summary>
		/// A null code never matches.
		/// </summary>
		public bool Get(string catCode, out QRCategoryInfo catInfo)
		{
			if (catCode != null && _catInfoList.TryGetValue(catCode, out catInfo))
			{
				return true;
			}
			catInfo = null;
			return false;
		}

		public bool Get(int index, out QRCategoryInfo catInfo)
		{
			// Only the upper bound is checked; the index runs over the list's Values.
			if (index < Count)
			{
				catInfo = _catInfoList.Values[index];
				return true;
			}
			catInfo = null;
			return false;
		}
	}
}
