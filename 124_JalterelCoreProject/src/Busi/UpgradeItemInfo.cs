/*
 * Collects the upgrade and original sides of an item replacement and totals each side's extended
 * price. The caller builds it with estimate data and one item, then calls GatherItemData. That
 * method clears earlier results and loads related items by reference ID. Each item goes through
 * AddItemToListData, which skips IDs already in the target list and adds the price to the matching
 * total.
 */
namespace Jalterel.Core.Project.Busi
{
	using System.Collections.Generic;
	using System.Linq;
	using Jalterel.Core.Collections;
	using Jalterel.Core.Project.Busi.Transfer;
	using Jalterel.Core.Project.Extensions.ProjDoc;

	public class UpgradeItemInfo
	{
		/// <summary>
		/// Created lazily by the properties below, so the lists are never null once read.
		/// </summary>
		private List<ItemInfo> _upgrades;
		private List<ItemInfo> _originals;

		private readonly EstDataBase _estData;
		private readonly ITransferContainerWithItem _trItem;

		public UpgradeItemInfo(EstDataBase estData, ITransferContainerWithItem trItem)
		{
			_estData = estData;
			_trItem = trItem;
		}

		public List<ItemInfo> UpgradeItems => _upgrades ?? (_upgrades = new List<ItemInfo>());

		public List<ItemInfo> OriginalItems => _originals ?? (_originals = new List<ItemInfo>());

		public double UpgradeTotal { get; private set; }

		public double OriginalTotal { get; private set; }

		/// <summary>
		/// Positive when the upgrade side costs more. For example, upgrades of 150 and originals of
		/// 100 give 50.
		/// </summary>
		public double TotalDifference => UpgradeTotal - OriginalTotal;

		/// <summary>
		/// Returns false only when the estimate or item is missing. Returns true otherwise, even
		/// when nothing was gathered. The lists and totals are reset first so repeated calls never
		/// accumulate.
		/// </summary>
		public bool GatherItemData()
		{
			UpgradeItems.Clear();
			OriginalItems.Clear();
			UpgradeTotal = 0;
			OriginalTotal = 0;

			if (_estData == null || _trItem == null)
				return false;

			IReadOnlySet<int> replacedBySet;
			ItemReplacedByType replacedByType;
			// The return value is ignored here. Only the out set and type are used below.
			_estData.GetReplacedBy(_trItem.Item.RefItemID, out replacedBySet, out replacedByType);

			// An item counts as an upgrade through its own availability or because the estimate
			// records it as replaced by upgrades.
			var isUpgradeItem = _trItem.Item.Availability == ItemAvailabilityType.Upgrade
				|| _trItem.Item.Availability == ItemAvailabilityType.UpgradePwiWithAssociations
				|| ItemDocExtensions.IsUpgradedItem(replacedByType);

			if (!isUpgradeItem)
				return true;

			// When the item replaces others, it is the upgrade and what it replaces are the
			// originals.
			if (_trItem.Item.Replaces.Count > 0)
			{
				AddItemsToListData(_trItem.Item.Replaces, OriginalItems, false);

				// With exactly one original, that original is loaded so that all of its
				// replacements join the upgrade list. This gathers sibling upgrades, not just the
				// current item.
				if (_trItem.Item.Replaces.Count == 1)
				{
					var newTransferItem = _estData.CreateNewTransferContainerWithItem();
					var status = newTransferItem.Item.GetFromLinObj(newTransferItem.Container,
						_estData.GetGeneralDataProvider().GetTranslator(),
						_estData.Estimate,
						_trItem.Item.Replaces.First(),
						null,
						ItemFlags.LinFill);

					if (status == 0)
					{
						IReadOnlySet<int> replacedBySet2;
						ItemReplacedByType replacedByType2;

						if (_estData.GetReplacedBy(newTransferItem.Item.RefItemID, out replacedBySet2, out replacedByType2))
							AddItemsToListData(replacedBySet2, UpgradeItems, true);
					}
				}

				// Added last, so if the sibling pass already listed this ID the duplicate check
				// skips it and the total is not counted twice.
				AddItemToListData(_trItem, UpgradeItems, true);
			}
			else if (replacedBySet != null && replacedBySet.Count > 0)
			{
				// Otherwise the item is an original and the items that replace it are the
				// upgrades.
				AddItemsToListData(replacedBySet, UpgradeItems, true);

				// With a single upgrade, everything that upgrade replaces becomes the original
				// side, which can include this item.
				if (replacedBySet.Count == 1)
				{
					var newTransferItem = _estData.CreateNewTransferContainerWithItem();
					var status = newTransferItem.Item.GetFromLinObj(newTransferItem.Container,
						_estData.GetGeneralDataProvider().GetTranslator(),
						_estData.Estimate,
						replacedBySet.First(),
						null,
						ItemFlags.LinFill);

					if (status == 0)
						AddItemsToListData(newTransferItem.Item.Replaces, OriginalItems, false);
				}
				else
				{
					// With several upgrades, only this item is recorded as the original.
					AddItemToListData(_trItem, OriginalItems, false);
				}
			}

			return true;
		}

		/// <summary>
		/// Loads each referenced item into a fresh transfer container. A null list adds nothing.
		/// </summary>
		private void AddItemsToListData(IEnumerable<int> idRefList, List<ItemInfo> listData, bool isUpgradeList)
		{
			if (idRefList == null)
				return;

			foreach (var id in idRefList)
			{
				var newTransferItem = _estData.CreateNewTransferContainerWithItem();
				var status = newTransferItem.Item.GetFromLinObj(newTransferItem.Container,
					_estData.GetGeneralDataProvider().GetTranslator(),
					_estData.Estimate,
					id,
					null,
					ItemFlags.LinFill);

				// Only a zero status from GetFromLinObj is used. Items that fail to load are
				// skipped silently and add nothing to the totals.
				if (status == 0)
					AddItemToListData(newTransferItem, listData, isUpgradeList);
			}
		}

		/// <summary>
		/// The extended price uses the item's actual value, quantity and the estimate's unit-price
		/// decimal places. That price is added to exactly one of the two totals.
		/// </summary>
		private void AddItemToListData(ITransferContainerWithItem trItem, List<ItemInfo> listData, bool isUpgradeList)
		{
			if (ListContainsItem(trItem, listData))
				return;

			var extPrice = trItem.Item.GetExtendedPrice(trItem.Item.Act, trItem.Item.Qty, _estData.GetUnitPriceDecPlaces());
			listData.Add(new ItemInfo(trItem.Item.RefItemID, trItem.Item.Cat, trItem.Item.Sel, trItem.Item.Act, trItem.Item.Desc, extPrice));

			if (isUpgradeList)
				UpgradeTotal += extPrice;
			else
				OriginalTotal += extPrice;
		}

		/// <summary>
		/// A linear scan by reference ID. The ID alone decides whether an item is a duplicate.
		/// </summary>
		static private bool ListContainsItem(ITransferContainerWithItem trItem, List<ItemInfo> listData)
		{
			foreach (var itemInf in listData)
			{
				if (itemInf.ID == trItem.Item.RefItemID)
					return true;
			}

			return false;
		}
	}
}
