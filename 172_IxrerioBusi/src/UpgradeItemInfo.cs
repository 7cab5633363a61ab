/*
 * Collects, for one transfer item, the upgrade items and the original items they replace, and sums
 * each side's extended prices. GatherItemData clears both lists and reads the item's replaced-by
 * links from the estimate's quick lookup. It then fills the lists either from the item's own
 * Replaces IDs or from the IDs that replace it. Each ID is loaded through AddItemsToListData, and
 * AddItemToListData skips IDs already in the target list before adding an ItemInfo row and adding
 * its price to UpgradeTotal or OriginalTotal. ItemInfo holds one row's values and formats its
 * price as currency text.
 */
using System.Collections.Generic;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi {
    public class UpgradeItemInfo {

        private readonly EstData _estData;
        private readonly TransferItemDoc _trItem;

        private List<ItemInfo> _upgrades;
        private List<ItemInfo> _originals;

        public UpgradeItemInfo(EstData estData, TransferItemDoc trItem) {
            _estData = estData;
            _trItem = trItem;
        }

        public List<ItemInfo> UpgradeItems {
            get { return _upgrades ?? (_upgrades = new List<ItemInfo>()); }
        }

        public List<ItemInfo> OriginalItems {
            get { return _originals ?? (_originals = new List<ItemInfo>()); }
        }

        public double UpgradeTotal { get; private set; }

        public double OriginalTotal { get; private set; }

        /// <summary>
        /// Positive when the upgrades cost more; for example, 150 upgrade minus 100 original gives
        /// 50.
        /// </summary>
        public double TotalDifference {
            get { return UpgradeTotal - OriginalTotal; }
        }

        public bool GatherItemData() {
            // Clearing through the properties also creates the backing lists, which the code below
            // then uses directly through the _upgrades and _originals fields.
            UpgradeItems.Clear();
            OriginalItems.Clear();

            // With no estimate or no item, both lists are left empty and the caller gets false.
            if (_estData == null || _trItem == null) {
                return false;
            }

            IDRefList replacedByIDs;
            ItemReplacedByType replacedByType;
            // replacedByIDs may come back null, which the else-if branch checks before using it.
            _estData.QuickLookup.GetReplacedBy(_trItem.RefItemID, out replacedByIDs, out replacedByType);

            // Items that are neither upgrade-available nor marked as upgraded by their replaced-by
            // type fall through with both lists empty, but still return true.
            if (_trItem.Availability == ItemAvailabilityType.Upgrade || _trItem.Availability == ItemAvailabilityType.UpgradePwiWithAssociations || ItemDoc.IsUpgradedItem(replacedByType)) {
                if (_trItem.Replaces.Count > 0) {       // item replaces one or more items - add originals
                    AddItemsToListData(_trItem.Replaces, _originals, false);
                    // With exactly one original, every item that also replaces that original is
                    // added as an upgrade, so sibling upgrades show up together. This item itself
                    // is skipped there or below by the duplicate-ID check.
                    if (_trItem.Replaces.Count == 1) {
                        TransferItemDoc trTemp = TransferItemDoc.Create();
                        if (trTemp.GetFromLinObj(_estData, _trItem.Replaces[0]) == ErrorStatus.Success) {
                            IDRefList replaces;
                            ItemReplacedByType replacedBy;
                            if (_estData.QuickLookup.GetReplacedBy(trTemp.RefItemID, out replaces, out replacedBy)) {
                                AddItemsToListData(replaces, _upgrades, true);
                            }
                        }
                    }
                    AddItemToListData(_trItem, _upgrades, true);

                } else if (replacedByIDs != null && replacedByIDs.Count > 0) {               // item is replaced
                    AddItemsToListData(replacedByIDs, _upgrades, true);
                    // With a single replacement, the originals are everything that replacement
                    // replaces; with several replacements, this item alone is listed as the
                    // original.
                    if (replacedByIDs.Count == 1) {
                        TransferItemDoc trTemp = TransferItemDoc.Create();
                        if (trTemp.GetFromLinObj(_estData, replacedByIDs[0]) == ErrorStatus.Success) {
                            AddItemsToListData(trTemp.Replaces, _originals, false);
                        }
                    } else {
                        AddItemToListData(_trItem, _originals, false);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A null ID list adds nothing, and IDs that fail to load are skipped without error.
        /// </summary>
        private void AddItemsToListData(IDRefList idRefList, [NotNull] List<ItemInfo> listData, bool isUpgradeList) {
            if (idRefList == null) {
                return;
            }

            TransferItemDoc trItem;
            foreach (int id in idRefList) {
                trItem = TransferItemDoc.Create();
                if (trItem.GetFromLinObj(_estData, id) == ErrorStatus.Success) {
                    AddItemToListData(trItem, listData, isUpgradeList);
                }
            }
        }

        /// <summary>
        /// The price comes from the item's activity, quantity and the estimate's unit-price decimal
        /// places. Each added row raises the matching total, so a duplicate ID is never counted
        /// twice.
        /// </summary>
        private void AddItemToListData([NotNull] TransferItemDoc trItem, [NotNull] List<ItemInfo> listData, bool isUpgradeList) {
            if (ListContainsItem(trItem, listData)) {
                return;
            }

            double extendPrice = trItem.GetExtendedPrice(trItem.Act, trItem.Qty, _estData.QuickLookup.UnitPriceDecPlaces);
            listData.Add(new ItemInfo(trItem.RefItemID, trItem.Cat, trItem.Sel, trItem.Act, trItem.Desc, extendPrice));
            if (isUpgradeList) {
                UpgradeTotal += extendPrice;
            } else {
                OriginalTotal += extendPrice;
            }
        }

        /// <summary>
        /// Linear scan by ID, so building a list of n items costs O(n²) comparisons.
        /// </summary>
        private static bool ListContainsItem([NotNull] TransferItemDoc trItem, [NotNull] List<ItemInfo> listData) {
            foreach (ItemInfo itemInfo in listData) {
                if (itemInfo.ID == trItem.RefItemID) {
                    return true;
                }
            }
            return false;
        }
    }


    /// <summary>
    /// One display row; RCVAsDouble holds the extended price computed by UpgradeItemInfo.
    /// </summary>
    public class ItemInfo {
        public int ID { get; set; }

        public string Cat { get; set; }

        public string Sel { get; set; }

        public string Act { get; set; }

        public string Description { get; set; }

        public double RCVAsDouble { get; set; }

        public ItemInfo(int id, string cat, string sel, string act, string description, double rcv) {
            ID = id;
            Cat = cat;
            Sel = sel;
            Act = act;
            Description = description;
            RCVAsDouble = rcv;
        }

        /// <summary>
        /// Uses the current culture's currency format; for example, 12.5 becomes "$12.50" under
        /// en-US.
        /// </summary>
        public string RCV {
            get { return string.Format("{0:C}", RCVAsDouble); }
        }
    }
}
