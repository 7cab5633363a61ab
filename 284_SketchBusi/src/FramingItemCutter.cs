/*
 * Turns framing items into take-off purchase lines. GetTakeOffItems sorts the items longest first
 * and sends each one with a material down one of two paths. If it is a single-length material
 * priced per "EA", it gets a one-piece line. Otherwise GetMaterialsForLength picks stock lengths
 * in this order: a stored offcut, a precut, a baluster pairing, the shortest stock length that
 * fits, and then several full sticks. Offcuts left after a purchase go into _wasteBasket, one list
 * per material PersistName, kept in ascending length order, and later items use them up.
 * _materials is reset on every GetTakeOffItems call, but _wasteBasket is not, so offcuts carry
 * over between calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    [Serializable]
    public class FramingItemCutter
    {
        #region members
        /// <summary>
        /// Tolerance passed to the SktMath comparisons, so lengths this close count as equal or as
        /// fitting.
        /// </summary>
        private const double LENGTH_MARGIN = 7.9375;
        /// <summary>
        /// Divisors that turn a length into the Qty of a per-length line, one for imperial hosts
        /// and one for metric ones; for example 3048 / FEET_TO_UNITS gives Qty 2.
        /// </summary>
        private const double FEET_TO_UNITS = 1524d;
        private const double METER_TO_UNITS = 5000d;
        /// <summary>
        /// Upper bound on how far twice a baluster's length may exceed a stock length and still
        /// choose the next stock length up in the baluster pass.
        /// </summary>
        private const double BALUSTER_DIFF_LIMIT = 1524d;

        /// <summary>
        /// Offcuts keyed by material PersistName. AddWaste keeps each list sorted by ascending
        /// length, and FindWaste's binary search depends on that order.
        /// </summary>
        private readonly Dictionary<string, List<FramingItem>> _wasteBasket;
        /// <summary>
        /// Not serialized; it is recreated on deserialization and at the start of every
        /// GetTakeOffItems call.
        /// </summary>
        [NonSerialized]
        private TakeOffItemCollection _materials;
        /// <summary>
        /// Compares squared centre-line lengths, so two offcuts of equal length compare equal
        /// whatever direction their lines point.
        /// </summary>
        private IComparer<FramingItem> _wasteCompare = new WasteCompare();
        #endregion

        #region constructors
        public FramingItemCutter()
        {
            _wasteBasket = new Dictionary<string, List<FramingItem>>();
        }

        /// <summary>
        /// Without this, _materials would be null after deserialization because it is marked
        /// NonSerialized.
        /// </summary>
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            _materials = new TakeOffItemCollection();
        }

        #endregion

        #region methods
        public TakeOffItemCollection GetTakeOffItems(FramingItems items, IHost iHost, bool isBaluster)
        {
            _materials = new TakeOffItemCollection();
            // Sorts in descending order of squared length, with tolerant GT/LT comparisons. For
            // lengths 10 and 4, the 10 comes first, so offcuts from long pieces are already in the
            // basket when shorter items look for waste.
            items.Sort(delegate (FramingItem item1, FramingItem item2)
            {
                double item1LengthSq = item1.CenterLine.GetLengthSquared();
                double item2LengthSq = item2.CenterLine.GetLengthSquared();
                if (SktMathExt.GT(item1LengthSq, item2LengthSq))
                    return -1;
                return SktMathExt.LT(item1LengthSq, item2LengthSq) ? 1 : 0;
            });

            // Fetched once for the loop. When it is null, every item takes the length path.
            var prL = iHost.GetIPriceList(false);
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (item.Material == null)
                    continue;
                if (prL != null)
                {
                    var prItem = prL.GetPLItem(item.Material.PersistName);
                    // A per-piece line is used only when the price list entry found by PersistName
                    // has unit "EA" and the material is not multi-length.
                    if (prItem != null && !item.Material.IsMultiLength && prItem.Unit == "EA")
                    {
                        ProduceItem(item, iHost.HasFeature(ClientFeature.Metric));
                        continue;
                    }
                }
                GetMaterialsForLength(item, iHost, isBaluster);
            }
            return _materials;
        }

        private void ProduceItem(FramingItem pItem, bool isMetric)
        {
            if (pItem == null || pItem.Material == null)
                return;

            SKDDItem ddItem = pItem.Material;
            var item = new TakeOffItem(isMetric);
            item.Code = ddItem.ItemCode;
            item.Desc = ddItem.DisplayName;
            item.LinIDs = string.Empty;
            item.ObjectID = pItem.ObjectID;
            item.Unit = TakeOffItemUnit.EA;
            item.Qty = 1;
            _materials.Add(item);
        }

        private void GetMaterialsForLength(FramingItem pItem, IHost iHost, bool isBaluster)
        {
            // A nonzero user-specified length overrides the centre-line geometry.
            double reqLength = pItem.UserSpecifiedLength;
            double origMatLength = reqLength.EQ0() ? pItem.GetLength() : reqLength;
            // If a stored offcut covers the length, the item is served from it and no purchase
            // line is written.
            if (UseWaste(pItem, origMatLength))
                return;

            bool isMetric = iHost.HasFeature(ClientFeature.Metric);
            string unit = "";
            if (pItem.Material.IsMultiLength)
                unit = "EA";
            else
            {
                IPriceList prL = iHost.GetIPriceList(false);
                IPLItem prItem = prL?.GetPLItem(pItem.Material.ItemCode);
                if (prItem != null)
                    unit = prItem.Unit;
            }

            // Candidate stock lengths, ascending. Multi-length materials take them from the values
            // of MultLengthItemCodes; per-length materials generate them from min/max/increment.
            List<double> lengths = new List<double>();
            if (pItem.Material.IsMultiLength)
            {
                lengths.AddRange(pItem.Material.MultLengthItemCodes.Values);
                lengths.Sort();
            }
            else
            {
                if (unit == "LF" || unit == "LM")
                {
                    // For example, min 2000, max 4500 and increment 1000 give 2000, 3000, 4000,
                    // 4500; the max is always appended last.
                    if (pItem.Material.PurchaseableMinLength > 0)
                    {
                        double d = pItem.Material.PurchaseableMinLength;
                        while (d < pItem.Material.PurchaseableMaxLength)
                        {
                            lengths.Add(d);
                            d += pItem.Material.PurchaseableIncrement;
                        }
                        lengths.Add(pItem.Material.PurchaseableMaxLength);
                    }
                    else
                    {
                        // With no purchasable range, the item is billed at its exact length.
                        CreateNewFramingItem(pItem, isMetric);
                        return;
                    }
                }
                else
                {
                    // Units other than LF/LM have no stock lengths, so the exact length is billed.
                    CreateNewFramingItem(pItem, isMetric);
                    return;
                }
            }

            for (int i = 0; i < lengths.Count; i++)
            {
                // A needed length that matches an allowed precut within the margin is bought as
                // that precut, with no offcut.
                if (UsePrecut(pItem, origMatLength, iHost))
                    return;
            }

            // Buys one stock length per baluster so that its offcut can serve the next one. Need
            // 1000 with stock [1800, 2400, 3000]: diff 2000−1800=200 lies between 0 and the limit,
            // so 2400 is bought and 1400 goes to waste. Need 800: diff −200, so 1800 is bought and
            // 1000 goes to waste. The loop stops before the last index, so lengths[i + 1] always
            // exists.
            if (isBaluster)
            {
                for (int i = 0; i < lengths.Count - 1; i++)
                {
                    double diff = origMatLength * 2 - lengths[i];
                    if (diff > 0 && diff < BALUSTER_DIFF_LIMIT)
                    {
                        AddItem(pItem, lengths[i + 1], origMatLength, iHost);
                        return;
                    }
                    if (diff <= 0 && diff < BALUSTER_DIFF_LIMIT)
                    {
                        AddItem(pItem, lengths[i], origMatLength, iHost);
                        return;
                    }
                }
            }

            // Because the list is ascending, the first stock length that fits within the margin is
            // the shortest one that fits.
            for (int i = 0; i < lengths.Count; i++)
            {
                double cutLength = lengths[i];
                if (SktMathExt.LE(origMatLength, cutLength, LENGTH_MARGIN))
                {
                    AddItem(pItem, cutLength, origMatLength, iHost);
                    return;
                }
            }

            // Reached when the item is longer than every stock length, or when the list is empty.
            UseMultipleSticks(pItem, lengths, iHost);
        }

        /// <summary>
        /// Splits an over-long item into full sticks. The stick size is MaxLength × FEET_TO_UNITS,
        /// capped at the longest stock length. For example, longest 4000 and remaining 9000 give
        /// two sticks (9000→5000→1000), then the 1000 goes through waste, precut or the shortest
        /// fitting stock. Full sticks pass the stick size as the needed length, so they leave no
        /// waste.
        /// </summary>
        private void UseMultipleSticks(FramingItem pItem, List<double> lengths, IHost iHost)
        {
            FramingItem tempItem = new FramingItem();
            tempItem.Material = pItem.Material;
            double cutStickSize = pItem.MaxLength * FEET_TO_UNITS;
            // With no stock lengths, the stick size itself is the upper bound.
            double longestLength = lengths.Count == 0 ? cutStickSize : lengths[lengths.Count - 1];
            if (SktMath.DoubleGT(cutStickSize, longestLength, LENGTH_MARGIN))
                cutStickSize = longestLength;
            double reqLength = pItem.UserSpecifiedLength;
            double remainingLength = reqLength.EQ0() ? pItem.GetLength() : reqLength;

            // A zero or negative stick size would never reduce the remaining length in the loop
            // below.
            if (cutStickSize <= 0)
                return;

            while (SktMath.DoubleGT(remainingLength, longestLength, LENGTH_MARGIN))
            {
                AddItem(pItem, cutStickSize, cutStickSize, iHost);
                remainingLength -= cutStickSize;
            }

            if (UseWaste(pItem, remainingLength))
                return;

            for (int i = 0; i < lengths.Count; i++)
            {
                double cutLength = lengths[i];
                if (UsePrecut(pItem, remainingLength, iHost))
                    return;
                if (SktMathExt.LE(remainingLength, cutLength, LENGTH_MARGIN))
                {
                    AddItem(pItem, cutLength, remainingLength, iHost);
                    return;
                }
            }
        }

        /// <summary>
        /// A fresh FramingItem carrying only the material supplies the Allow8/9/10Precut flags. A
        /// match is billed with purchased length equal to needed length, so it leaves no offcut.
        /// </summary>
        private bool UsePrecut(FramingItem pItem, double matLength, IHost iHost)
        {
            FramingItem tempFramingItm = new FramingItem();
            tempFramingItm.Material = pItem.Material;
            if (matLength.EQ(BusiCore.PRE_CUT_8_LENGTH, LENGTH_MARGIN) && tempFramingItm.Allow8Precut)
            {
                AddItem(pItem, matLength, matLength, iHost);
                return true;
            }
            if (matLength.EQ(BusiCore.PRE_CUT_9_LENGTH, LENGTH_MARGIN) && tempFramingItm.Allow9Precut)
            {
                AddItem(pItem, matLength, matLength, iHost);
                return true;
            }
            if (matLength.EQ(BusiCore.PRE_CUT_10_LENGTH, LENGTH_MARGIN) && tempFramingItm.Allow10Precut)
            {
                AddItem(pItem, matLength, matLength, iHost);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the shortest stored offcut that is at least length and removes it. Offcut 3000
        /// with need 1000: 3000 is removed and 2000 is stored again in sorted position. Need 2995:
        /// the leftover 5 is within the margin and is dropped. The "NONE_OPTION" material never
        /// uses waste.
        /// </summary>
        private bool UseWaste(FramingItem pItem, double length)
        {
            string matId = pItem.Material.PersistName;
            int index = -1;
            if (matId != "NONE_OPTION")
                index = FindWaste(matId, length);

            if (index != -1)
            {
                FramingItem foundItem = new FramingItem();
                List<FramingItem> foundItems;
                if (_wasteBasket.TryGetValue(matId, out foundItems))
                    foundItem = foundItems[index];
                double foundLength = foundItem.CenterLine.GetLength();
                foundLength -= length;

                if (foundLength.LE0(LENGTH_MARGIN))
                {
                    List<FramingItem> foundItemList;
                    if (_wasteBasket.TryGetValue(matId, out foundItemList))
                        foundItemList.RemoveAt(index);
                }
                else
                {
                    List<FramingItem> foundItemList;
                    if (_wasteBasket.TryGetValue(matId, out foundItemList))
                        foundItemList.RemoveAt(index);
                    AddWaste(pItem.Material, foundLength);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes one purchase line for matLength of stock that is cut to neededLength. For
        /// multi-length materials, the item code is the key whose length equals matLength; if none
        /// matches, Code stays null. "EA" gives Qty 1. Any other unit bills only neededLength
        /// through the divisor, with the Unit set to LF.
        /// </summary>
        private void AddItem(FramingItem pItem, double matLength, double neededLength, IHost iHost)
        {
            // With no price list, nothing is billed and no offcut is recorded.
            if (pItem == null || pItem.Material == null || iHost.GetIPriceList(false) == null)
                return;
            FramingItem tempFramingItm = new FramingItem();
            tempFramingItm.Material = pItem.Material;
            string matId = null;
            if (pItem.Material.IsMultiLength)
            {
                foreach (var itemPair in pItem.Material.MultLengthItemCodes)
                {
                    if (SktMathExt.EQ(itemPair.Value, matLength))
                    {
                        matId = itemPair.Key;
                        break;
                    }
                }
            }
            else
                matId = pItem.Material.ItemCode;

            TakeOffItem item = new TakeOffItem(iHost.HasFeature(ClientFeature.Metric))
            {
                Desc = pItem.Material.DisplayName,
                Code = matId,
                LinIDs = "",
                ObjectID = pItem.ObjectID
            };

            string unit = "";
            IPLItem prItem = iHost.GetIPriceList(false).GetPLItem(matId);
            if (prItem != null)
                unit = prItem.Unit;
            if (unit == "EA")
            {
                item.Qty = 1;
                item.Unit = TakeOffItemUnit.EA;
            }
            else
            {
                if (!iHost.HasFeature(ClientFeature.Metric))
                {
                    item.Qty = neededLength / FEET_TO_UNITS;
                }
                else
                {
                    item.Qty = neededLength / METER_TO_UNITS;
                }
                item.Unit = TakeOffItemUnit.LF;
            }
            _materials.Add(item);
            // For example, matLength 3048 and neededLength 2000 store a 1048 offcut for later
            // items.
            if (matLength - neededLength > 0)
                AddWaste(pItem.Material, matLength - neededLength);
        }

        /// <summary>
        /// Bills the exact length as a per-length line. For example, 3048 on an imperial host gives
        /// Qty 2. No offcut is recorded.
        /// </summary>
        private void CreateNewFramingItem(FramingItem pItem, bool isMetric)
        {
            FramingItem tempFramingItem = new FramingItem();
            tempFramingItem.Material = pItem.Material;
            double reqLength = pItem.UserSpecifiedLength;
            var length = reqLength > 0 ? reqLength : pItem.GetLength();
            TakeOffItem item = new TakeOffItem(isMetric)
            {
                Desc = pItem.Material.DisplayName,
                Code = pItem.Material.ItemCode,
                LinIDs = "",
                ObjectID = pItem.ObjectID
            };
            if (!isMetric)
                item.Qty = length / FEET_TO_UNITS;
            else
                item.Qty = length / METER_TO_UNITS;
            item.Unit = TakeOffItemUnit.LF;
            _materials.Add(item);
        }

        /// <summary>
        /// Stores an offcut as a FramingItem whose centre line runs from the origin along x for the
        /// given length. The first offcut of a material creates its list; later ones are inserted
        /// in ascending order.
        /// </summary>
        private void AddWaste(SKDDItem ddItem, double length)
        {
            if (length <= 0)
                return;

            PointD pt2 = new PointD(length, 0, 0);
            LineSeg line = new LineSeg(PointD.Origin, pt2);

            List<FramingItem> foundItems;
            List<FramingItem> foundList;
            string matId = ddItem.PersistName;
            FramingItem wasteItem = new FramingItem();
            wasteItem.Material = ddItem;
            wasteItem.CenterLine = line;
            if (!_wasteBasket.TryGetValue(matId, out foundList))
            {
                List<FramingItem> newList = new List<FramingItem> { wasteItem };
                _wasteBasket.Add(matId, newList);
            }
            else
            {
                FramingItem dummyItem = new FramingItem();
                // The probe line runs along z, but only its squared length is compared, so it
                // matches the offcut's length.
                dummyItem.CenterLine = new LineSeg(PointD.Origin, new PointD(0, 0, length));
                foundItems = _wasteBasket[matId];
                int index = foundItems.BinarySearch(dummyItem, _wasteCompare);
                // A negative BinarySearch result is the complement of the insertion point. An
                // equal length is inserted before the matching entry.
                if (index < 0)
                {
                    foundItems.Insert(~index, wasteItem);
                }
                else
                {
                    foundItems.Insert(index, wasteItem);
                }
            }
        }

        /// <summary>
        /// Returns a starting index in the ascending list for neededLength. An exact match within
        /// the margin returns mid. Otherwise the range narrows, and once it shrinks to an edge the
        /// boundary is returned. That result may equal the list count. For [1000, 2000, 3000] and
        /// need 2500: mid=1 is shorter, mid+1 ≥ last, so it returns 2.
        /// </summary>
        private int RBinarySearch(int first, int last, double neededLength, string materialId)
        {
            int mid = -1;
            if (!_wasteBasket.ContainsKey(materialId))
                return -1;
            if (first <= last)
            {
                mid = (first + last) / 2;
                double midLength = _wasteBasket[materialId][mid].CenterLine.GetLength();

                if (SktMathExt.EQ(midLength, neededLength, LENGTH_MARGIN))
                    return mid;
                if (neededLength < midLength)
                {
                    if (mid - 1 <= first)
                        return mid;
                    return RBinarySearch(first, mid - 1, neededLength, materialId);
                }
                if (mid + 1 >= last)
                    return mid + 1;
                return RBinarySearch(mid + 1, last, neededLength, materialId);
            }
            return mid + 1;
        }

        /// <summary>
        /// Returns the index of the first offcut at or after the search position whose length is at
        /// least the requested length, or −1.
        /// </summary>
        private int FindWaste(string materialId, double length)
        {
            if (!_wasteBasket.ContainsKey(materialId))
                return -1;
            int count = _wasteBasket[materialId].Count;
            if (count == 0)
                return -1;

            // Quick reject: the last entry is the longest, so if it is not long enough within the
            // margin, no entry is.
            if (!SktMathExt.GE(_wasteBasket[materialId][count - 1].CenterLine.GetLength(), length, LENGTH_MARGIN))
                return -1;

            int index = RBinarySearch(0, count - 1, length, materialId);
            while (index < count)
            {
                double wasteLength = _wasteBasket[materialId][index].CenterLine.GetLength();
                // This strict comparison has no margin, so the scan can still end at −1 when the
                // longest offcut is only within the margin.
                if (length <= wasteLength)
                    return index;
                ++index;
            }
            return -1;
        }
        #endregion
    }

    #region helpers
    /// <summary>
    /// Orders framing items by ascending squared centre-line length; it keeps the waste lists
    /// sorted.
    /// </summary>
    public class WasteCompare : IComparer<FramingItem>
    {
        public int Compare(FramingItem x, FramingItem y)
        {
            return x.CenterLine.GetLengthSquared().CompareTo(y.CenterLine.GetLengthSquared());
        }
    }
    #endregion
}
