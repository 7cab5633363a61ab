/*
 * Works out prices for the activities of items in a price-list tree and keeps per-item flags tidy
 * up that tree. The normalize methods walk the tree from the bottom up: when every header and item
 * at one level shares the same OPable or Taxable value, they move that value up to the parent and
 * reset the children to their defaults. Activity instances are built from each item activity's
 * assembly list, and that list also includes the assemblies inherited from the ancestor item's
 * activity with the same code. Prices are summed per assembly from labor, material and equipment
 * components, or taken from the item activity itself when it has no assemblies of a category. The
 * calculated activities "&", "M" and "I" are built from the "+" and "-" instances. Shared state is
 * `_plDoc`, `_cache` (component prices, code/ID maps, the `_actOnheaders` switch) and the lock
 * that guards the labor price cache.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi.PL
{
    public partial class PriceList : IPriceList
    {
        #region IPriceList

        /// <summary>
        /// Recursive and bottom-up: each header's child list is normalized before this level is
        /// examined, so a header's OPable is already updated when it is compared here. Returns true
        /// with the common value in OPable when every header and item at this level agrees, and
        /// only then resets them to default. Returns false and leaves them untouched on any
        /// mismatch. An empty level returns true with OPable = true. Example: items true, true
        /// gives OPable = true and both items reset; items true, false returns false.
        /// </summary>
        private static Boolean NormalizeOPFlag(
            ItemsDoc items,
            ItemTreeDoc.FilterProgressInfo progInfo,
            ref Int32 processedCount,
            out Boolean OPable)
        {
            // The out value has to be set before the early mismatch returns; callers only use it
            // when the method returns true.
            OPable = false;

            HeaderDoc header;
            if (items.GetFirst(out header))
            {
                do
                {
                    if (header.Items != null)
                    {
                        Boolean headerOPable;
                        if (NormalizeOPFlag(header.Items, progInfo, ref processedCount, out headerOPable))
                            header.OPable = headerOPable;
                    }
                }
                while (items.GetNext(ref header));
            }

            // The count grows after the children are processed, so progress accumulates across the
            // whole traversal, one level at a time.
            processedCount += items.ItemCount;
            progInfo?.Invoke(processedCount);

            // first records whether a reference value has been taken. Headers supply it when there
            // are any, and items are then compared against the first header's value.
            Boolean first = false;
            Boolean opable = true; // If all of our items are null, we are OPable. OP regardless of our parent.

            if (items.GetFirst(out header))
            {
                opable = header.OPable;
                first = true;

                // The loop starts at the second header because the first one set the reference
                // value.
                while (items.GetNext(ref header))
                {
                    if (header.OPable != opable) return false;
                }
            }

            ItemDoc item;
            if (items.GetFirst(out item))
            {
                do
                {
                    if (!first)
                    {
                        opable = item.OPable;
                        first = true;
                    }

                    if (item.OPable != opable) return false;
                }
                while (items.GetNext(ref item));
            }

            // Resetting happens only after both loops found no mismatch. Resetting earlier would
            // lose the children's values whenever the method returns false.
            if (items.GetFirst(out header))
            {
                do { header.SetOPableToDefault(); }
                while (items.GetNext(ref header));
            }

            if (items.GetFirst(out item))
            {
                do { item.SetOPableToDefault(); }
                while (items.GetNext(ref item));
            }

            OPable = opable;
            return true;
        }

        /// <summary>
        /// Sets Taxable on each listed item, then renormalizes the whole tree from the root.
        /// processedCount carries on from the item loop into the normalization, so progress covers
        /// both phases. If a code cannot be found, an exception is thrown and any items already
        /// changed stay changed.
        /// </summary>
        public void ChangeTaxFlag(ItemTreeDoc.FilterProgressInfo progInfo, List<String> itemCodes, Boolean taxable)
        {
            Int32 processedCount = 0;
            for (Int32 i = 0, isize = itemCodes.Count; i < isize; ++i)
            {
                String itemObj, phaseObj;
                // Splits a combined code into its item and phase parts, which GetItem needs as
                // separate keys.
                Core.Data.Item.ExtractCodePieces(itemCodes[i], out itemObj, out phaseObj);

                ItemDoc item;
                if (!GetItem(itemObj, phaseObj, out item)) throw new Exception("Unable to find item " + itemObj + " " + phaseObj + " in ChangeTaxFlag");

                item.Taxable = taxable;
                ++processedCount;
                progInfo?.Invoke(processedCount);
            }

            NormalizeTaxableFlag(progInfo, ref processedCount);
        }

        /// <summary>
        /// Root wrapper: the tree's own Taxable is set only when the whole top level agrees;
        /// otherwise it keeps its current value.
        /// </summary>
        private void NormalizeTaxableFlag(ItemTreeDoc.FilterProgressInfo progInfo, ref Int32 processedCount)
        {
            Boolean itemTaxable;
            if (NormalizeTaxableFlag(_plDoc.ItemTree.Items, progInfo, ref processedCount, out itemTaxable))
                _plDoc.ItemTree.Taxable = itemTaxable;
        }

        /// <summary>
        /// Uses the same algorithm as NormalizeOPFlag but on Taxable. Recursion first, then a
        /// uniformity check across headers and items, and a reset to default only when they all
        /// agree. An empty level reports taxable = true.
        /// </summary>
        private static Boolean NormalizeTaxableFlag(
            ItemsDoc items,
            ItemTreeDoc.FilterProgressInfo progInfo,
            ref Int32 processedCount,
            out Boolean taxable)
        {
            taxable = false;

            HeaderDoc header;
            if (items.GetFirst(out header))
            {
                do
                {
                    if (header.Items != null)
                    {
                        Boolean headerTaxable;
                        if (NormalizeTaxableFlag(header.Items, progInfo, ref processedCount, out headerTaxable))
                            header.Taxable = headerTaxable;
                    }
                }
                while (items.GetNext(ref header));
            }

            processedCount += items.ItemCount;
            progInfo?.Invoke(processedCount);

            Boolean first = false;
            Boolean isTaxable = true; // If all of our items are null, we are taxable. Taxable regardless of our parent.

            if (items.GetFirst(out header))
            {
                isTaxable = header.Taxable;
                first = true;

                while (items.GetNext(ref header))
                {
                    if (header.Taxable != isTaxable) return false;
                }
            }

            ItemDoc item;
            if (items.GetFirst(out item))
            {
                do
                {
                    if (!first)
                    {
                        isTaxable = item.Taxable;
                        first = true;
                    }

                    if (item.Taxable != isTaxable) return false;
                }
                while (items.GetNext(ref item));
            }

            if (items.GetFirst(out header))
            {
                do { header.SetTaxableToDefault(); }
                while (items.GetNext(ref header));
            }

            if (items.GetFirst(out item))
            {
                do { item.SetTaxableToDefault(); }
                while (items.GetNext(ref item));
            }

            taxable = isTaxable;
            return true;
        }

        /// <summary>
        /// Expands item codes into one code per activity the item has, built from item, phase and
        /// activity. Codes whose item cannot be found are skipped without error, unlike
        /// ChangeTaxFlag. Example: one item with two activities yields two output codes, and an
        /// unknown code yields none.
        /// </summary>
        public List<String> GetItemActivityList(List<String> itemList)
        {
            List<String> qitemList = new List<String>();
            for (Int32 i = 0, isize = itemList.Count; i < isize; ++i)
            {
                String item = itemList[i];
                String itemObj, phaseObj;
                Core.Data.Item.ExtractCodePieces(item, out itemObj, out phaseObj);

                ItemDoc itemDoc;
                if (GetItem(itemObj, phaseObj, out itemDoc))
                {
                    ItemActivityDoc actDoc;
                    if (itemDoc.GetFirst(out actDoc))
                    {
                        do
                        {
                            String act = actDoc.Act;
                            String key = Core.Data.Item.BuildCode(itemObj, phaseObj, act);
                            qitemList.Add(key);
                        }
                        while (itemDoc.GetNext(ref actDoc));
                    }
                }
            }

            return qitemList;
        }

        /// <summary>
        /// Builds an empty placeholder for each legal activity that is not EstimateOnly, in
        /// LegalActivityList order, then adds an instance for each activity the item actually has.
        /// After that it derives "&amp;" when both "+" and "-" are present and non-empty, and "M"
        /// plus "I" when "+" is non-empty.
        /// </summary>
        public ActivityList GetFullActivityList(ItemDoc item)
        {
            ActivityList actList = new ActivityList();

            foreach (ActivityInfo actInfo in Act.LegalActivityList)
            {
                if (actInfo.EstimateOnly) continue;

                ActivityInstance actInst = new ActivityInstance();
                actInst._actInfo = actInfo;
                actInst._act = actInfo.Act;
                actInst._empty = true;
                actList.AddActivityToEnd(actInst);
            }

            ItemActivityDoc itemAct;
            if (item.GetFirst(out itemAct))
            {
                do
                {
                    ActivityInstance actInst = MakeActivityInst(itemAct);
                    actList.AddActivity(actInst);
                }
                while (item.GetNext(ref itemAct));
            }

            // GetActivity can return null, so the checks below test for null before Empty.
            ActivityInstance replaceAct = actList.GetActivity("+");
            ActivityInstance removeAct = actList.GetActivity("-");

            if (replaceAct != null && removeAct != null &&
                !replaceAct.Empty && !removeAct.Empty)
            {
                ActivityInstance removeAndReplaceAct = MakeRemoveAndReplaceActivityInst(replaceAct, removeAct);
                actList.AddActivity(removeAndReplaceAct);
            }

            if (replaceAct != null && !replaceAct.Empty)
            {
                ActivityInstance materialAct = MakeMaterialActivityInst(replaceAct);
                actList.AddActivity(materialAct);
                materialAct = MakeInstallActivityInst(replaceAct);
                actList.AddActivity(materialAct);
            }

            return actList;
        }

        /// <summary>
        /// Stored activities are looked up directly. Calculated ones are rebuilt from the item's
        /// "+" and "-" activities. Returns null when a stored activity is absent, when the parts a
        /// calculated activity needs are missing, or when the calculated code is not "&amp;", "M"
        /// or "I".
        /// </summary>
        public ActivityInstance GetActInstance(ItemDoc item, String act)
        {
            if (!Core.Data.Act.GetActivityInfo(act).IsCalculated)
            {
                ItemActivityDoc itemAct;
                if (item.Get(act, out itemAct))
                    return MakeActivityInst(itemAct);
            }
            else
            {
                switch (act)
                {
                    case "&": return MakeRemoveAndReplaceActivityInst(item);
                    case "M": return MakeMaterialActivityInst(item);
                    case "I": return MakeInstallActivityInst(item);
                }
            }

            return null;
        }

        private ActivityInstance MakeActivityInst(ItemDoc item, String act)
        {
            ItemActivityDoc itemAct;
            if (item.Get(act, out itemAct))
                return MakeActivityInst(itemAct);
            return null;
        }

        /// <summary>
        /// Fills an instance from a stored item activity. It builds the full assembly list,
        /// including inherited ancestor assemblies, and prices it. It then compares the result with
        /// the same activity on the parent item, if any, and sets the differ flags. Example: parent
        /// Total 100 with MarketConditions 10, this one Total 105 with MarketConditions 15. Market
        /// conditions differ, but hard costs are 90 and 90, so _hardCostsDiffer stays false.
        /// </summary>
        private ActivityInstance MakeActivityInst(ItemActivityDoc itemAct)
        {
            ActivityInstance actInst = new ActivityInstance();

            actInst._act = itemAct.Act;
            actInst._empty = false;
            actInst._actInfo = Core.Data.Act.GetActivityInfo(actInst.Act);

            actInst._itemAct = itemAct;
            actInst._unused = false;

            actInst._asmList = new AssemblyList();
            GetFullAssemblyListFromItemAct(itemAct, actInst.AsmList);

            actInst._prices = GetItemActivityPrices(itemAct, actInst.AsmList);

            ItemDoc parentItem;
            ItemActivityDoc parentItemAct;
            if (itemAct.GetParentItem(out parentItem) &&
                parentItem.Get(actInst.Act, out parentItemAct))
            {
                // The parent's prices come from the public overload, which rebuilds the parent's
                // own assembly list rather than reusing this one.
                ItemActivityPrices parentPrices = GetItemActivityPrices(parentItemAct);

                if (parentPrices.MarketConditions != actInst.Prices.MarketConditions)
                    actInst._marketConditionsDiffers = true;

                if (parentPrices.Total - parentPrices.MarketConditions !=
                    actInst.Prices.Total - actInst.Prices.MarketConditions)
                    actInst._hardCostsDiffer = true;
            }

            return actInst;
        }

        /// <summary>
        /// Needs both "+" and "-" on the item; returns null if either is absent.
        /// </summary>
        private ActivityInstance MakeRemoveAndReplaceActivityInst(ItemDoc item)
        {
            ActivityInstance actInst = MakeActivityInst(item, "+");
            ActivityInstance removeAct = MakeActivityInst(item, "-");

            if (actInst != null && removeAct != null)
                return MakeRemoveAndReplaceActivityInst(actInst, removeAct);

            return null;
        }

        /// <summary>
        /// Prices are added together with the ItemActivityPrices + operator. The item activity
        /// reference is taken from replaceAct, and each differ flag is set if either source has it
        /// set.
        /// </summary>
        private static ActivityInstance MakeRemoveAndReplaceActivityInst(ActivityInstance replaceAct, ActivityInstance removeAct)
        {
            ActivityInstance actInst = new ActivityInstance();

            actInst._act = "&";
            actInst._empty = false;
            actInst._actInfo = Core.Data.Act.GetActivityInfo(actInst._act);

            actInst._itemAct = replaceAct._itemAct;
            actInst._prices = replaceAct._prices + removeAct._prices;
            actInst._marketConditionsDiffers = replaceAct._marketConditionsDiffers | removeAct._marketConditionsDiffers;
            actInst._hardCostsDiffer = replaceAct._hardCostsDiffer | removeAct._hardCostsDiffer;

            return actInst;
        }

        private ActivityInstance MakeMaterialActivityInst(ItemDoc item)
        {
            ActivityInstance actInst = MakeActivityInst(item, "+");
            if (actInst != null)
                return MakeMaterialActivityInst(actInst);

            return null;
        }

        /// <summary>
        /// Keeps only the material side of replaceAct. The assembly list is copied and then
        /// stripped of non-material assemblies. The price copy has labor, equipment and market
        /// conditions zeroed. Example: labor base 50, materials 30, equipment 10 leaves materials
        /// 30 and everything else 0.
        /// </summary>
        private static ActivityInstance MakeMaterialActivityInst(ActivityInstance replaceAct)
        {
            ActivityInstance actInst = new ActivityInstance();

            actInst._act = "M";
            actInst._empty = false;
            actInst._actInfo = Core.Data.Act.GetActivityInfo(actInst._act);

            actInst._itemAct = replaceAct._itemAct;
            actInst._asmList = new AssemblyList(replaceAct.AsmList);
            actInst._asmList.StripNonMaterials();

            // The prices are copied first, so zeroing fields here does not change replaceAct's
            // prices.
            actInst._prices = new ItemActivityPrices(replaceAct._prices);
            actInst._prices._laborBase = 0;
            actInst._prices._laborMarkup = 0;
            actInst._prices._laborBurden = 0;
            actInst._prices._equipment = 0;
            actInst._prices._marketConditions = 0;

            return actInst;
        }

        private ActivityInstance MakeInstallActivityInst(ItemDoc item)
        {
            ActivityInstance actInst = MakeActivityInst(item, "+");
            if (actInst != null)
                return MakeInstallActivityInst(actInst);

            return null;
        }

        /// <summary>
        /// The counterpart of the material instance: material assemblies are stripped, and both
        /// material price fields are zeroed. Labor, equipment and market conditions stay as in
        /// replaceAct.
        /// </summary>
        private static ActivityInstance MakeInstallActivityInst(ActivityInstance replaceAct)
        {
            ActivityInstance actInst = new ActivityInstance();

            actInst._act = "I";
            actInst._empty = false;
            actInst._actInfo = Core.Data.Act.GetActivityInfo(actInst._act);

            actInst._itemAct = replaceAct._itemAct;
            actInst._asmList = new AssemblyList(replaceAct.AsmList);
            actInst._asmList.StripMaterials();

            actInst._prices = new ItemActivityPrices(replaceAct._prices);
            actInst._prices._materialCS = 0;
            actInst._prices._materialNCS = 0;

            return actInst;
        }

        /// <summary>
        /// Convenience overload that builds the full assembly list itself before pricing.
        /// </summary>
        public ItemActivityPrices GetItemActivityPrices(ItemActivityDoc itemAct)
        {
            AssemblyList asmList = new AssemblyList();
            GetFullAssemblyListFromItemAct(itemAct, asmList);

            return GetItemActivityPrices(itemAct, asmList);
        }

        /// <summary>
        /// Each category is priced independently from its own sub-list. Market conditions always
        /// come straight from the item activity, whatever assemblies exist.
        /// </summary>
        internal ItemActivityPrices GetItemActivityPrices(ItemActivityDoc itemAct, AssemblyList asmList)
        {
            ItemActivityPrices prices = new ItemActivityPrices();

            GetItemActivityLaborPrices(itemAct, prices, asmList.LabAsmList);
            GetItemActivityMaterialPrices(itemAct, prices, asmList.MatAsmList);
            GetItemActivityEquipmentPrices(itemAct, prices, asmList.EquAsmList);
            prices._marketConditions = itemAct.MarketConditions;

            return prices;
        }

        /// <summary>
        /// With no labor assemblies, the item activity's stored base and markup are used, and
        /// burden is derived from the stored base and the cached base burden accumulation rate.
        /// Otherwise the per-assembly amounts are summed first, and each sum is passed through
        /// ItemActConstituentFromAsmSum with 2 decimal places, so rounding applies to the total and
        /// not to each assembly.
        /// </summary>
        private void GetItemActivityLaborPrices(ItemActivityDoc itemAct, ItemActivityPrices prices, List<AssemblyInstance> labAsmList)
        {
            Int32 count = labAsmList.Count;

            if (count == 0)
            {
                prices._laborBase = itemAct.LaborBase;
                prices._laborMarkup = itemAct.LaborMarkup;
                Double bbar = _cache.BaseBurdenAccumRate;
                prices._laborBurden = Calculate.ItemActLabBrd(itemAct.LaborBase, bbar);
                return;
            }

            Double itemBase = 0, itemMarkup = 0, itemBurden = 0;
            for (Int32 i = 0; i < count; ++i)
            {
                AssemblyInstance inst = labAsmList[i];
                Double asmBase, asmMarkup, asmBurden;
                GetAssemblyLaborPrices(inst.contents, out asmBase, out asmMarkup, out asmBurden);
                itemBase += asmBase;
                itemMarkup += asmMarkup;
                itemBurden += asmBurden;
            }

            prices._laborBase = Calculate.ItemActConstituentFromAsmSum(itemBase, 2/*decPlaces*/);
            prices._laborMarkup = Calculate.ItemActConstituentFromAsmSum(itemMarkup, 2/*decPlaces*/);
            prices._laborBurden = Calculate.ItemActConstituentFromAsmSum(itemBurden, 2/*decPlaces*/);
        }

        /// <summary>
        /// Same fallback pattern as labor: the stored MaterialCS and MaterialNCS apply only when
        /// there are no material assemblies. Otherwise the per-assembly CS and NCS amounts are
        /// summed separately and each total is rounded to 2 places.
        /// </summary>
        private void GetItemActivityMaterialPrices(ItemActivityDoc itemAct, ItemActivityPrices prices, List<AssemblyInstance> matAsmList)
        {
            Int32 count = matAsmList.Count;

            if (count == 0)
            {
                prices._materialCS = itemAct.MaterialCS;
                prices._materialNCS = itemAct.MaterialNCS;
                return;
            }

            Double itemCs = 0, itemNCs = 0;
            for (Int32 i = 0; i < count; ++i)
            {
                AssemblyInstance inst = matAsmList[i];
                Double cs, ncs;
                GetAssemblyMaterialPrices(inst.contents, out cs, out ncs);
                itemCs += cs;
                itemNCs += ncs;
            }

            prices._materialCS = Calculate.ItemActConstituentFromAsmSum(itemCs, 2/*decPlaces*/);
            prices._materialNCS = Calculate.ItemActConstituentFromAsmSum(itemNCs, 2/*decPlaces*/);
        }

        /// <summary>
        /// Stored Equipment is used only without equipment assemblies; otherwise the assembly
        /// amounts are summed and rounded to 2 places.
        /// </summary>
        private void GetItemActivityEquipmentPrices(ItemActivityDoc itemAct, ItemActivityPrices prices, List<AssemblyInstance> equAsmList)
        {
            Int32 count = equAsmList.Count;

            if (count == 0)
            {
                prices._equipment = itemAct.Equipment;
                return;
            }

            Double itemEqu = 0;
            for (Int32 i = 0; i < count; ++i)
            {
                AssemblyInstance inst = equAsmList[i];
                Double equip;
                GetAssemblyEquipmentPrices(inst.contents, out equip);
                itemEqu += equip;
            }

            prices._equipment = Calculate.ItemActConstituentFromAsmSum(itemEqu, 2/*decPlaces*/);
        }

        /// <summary>
        /// Labor efficiency rate les stays 0 when the assembly has no supporting event. A
        /// supporting event that names nothing known throws. Base, markup and burden for the
        /// component all go through AsmPricePerUnit with the same yield, rate and flags.
        /// </summary>
        private void GetAssemblyLaborPrices(AssemblyContents asm,
                                            out Double baseAmt,
                                            out Double markup,
                                            out Double burden)
        {
            String component = asm.component;

            Double les = 0;
            String supportingEvent = asm.supportingEvent;
            if (!String.IsNullOrEmpty(supportingEvent))
            {
                LaborSupportingEventDoc sptDoc;
                if (!GetLaborSupportingEvent(supportingEvent, out sptDoc))
                {
                    String err = "Labor Supporting Event \"" + supportingEvent + "\" missing in GetAssemblyLaborPrices";
                    throw new Exception(err);
                }

                // The rate is selected by the price list's LaborEfficienciesType, so the same
                // event can give different rates under different settings.
                les = sptDoc.GetRate(_plDoc.LaborEfficienciesType);
            }

            Double base_, markup_, burdenRaw;
            GetLaborComponentPrices(component, out base_, out markup_, out burdenRaw);
            baseAmt = Calculate.AsmPricePerUnit(base_, asm.directYield, les, true, true);
            markup = Calculate.AsmPricePerUnit(markup_, asm.directYield, les, true, true);
            burden = Calculate.AsmPricePerUnit(burdenRaw, asm.directYield, les, true, true);
        }

        /// <summary>
        /// The component must exist, or an exception is thrown. The supporting event's Rate is the
        /// mark, or 0 without an event. The whole computed amount goes into exactly one output:
        /// matCS when the component is ContractorSupplied, matNCS otherwise, and the other output
        /// is 0.
        /// </summary>
        private void GetAssemblyMaterialPrices(AssemblyContents asm,
                                               out Double matCS,
                                               out Double matNCS)
        {
            String component = asm.component;
            MaterialComponentDoc cmpDoc;
            if (!GetMaterialComponent(component, out cmpDoc))
            {
                String err = "Material Component \"" + component + "\" missing in GetAssemblyMaterialPrices";
                throw new Exception(err);
            }

            Double mark = 0.0;
            String supportingEvent = asm.supportingEvent;
            if (!String.IsNullOrEmpty(supportingEvent))
            {
                MaterialSupportingEventDoc sptDoc;
                if (!GetMaterialSupportingEvent(supportingEvent, out sptDoc))
                {
                    String err = "Material Supporting Event \"" + supportingEvent + "\" missing in GetAssemblyMaterialPrices";
                    throw new Exception(err);
                }

                mark = sptDoc.Rate;
            }

            Double matAndMarkRawCost = Calculate.AsmPricePerUnit(cmpDoc.UnitPrice, asm.directYield, mark, true, false);
            if (cmpDoc.ContractorSupplied)
            {
                matNCS = 0.0;
                matCS = matAndMarkRawCost;
            }
            else
            {
                matNCS = matAndMarkRawCost;
                matCS = 0.0;
            }
        }

        /// <summary>
        /// Same lookup-and-mark steps as the material case, with a single output. Missing
        /// components or supporting events throw.
        /// </summary>
        public void GetAssemblyEquipmentPrices(AssemblyContents asm, out Double equip)
        {
            String component = asm.component;
            EquipmentComponentDoc cmpDoc;
            if (!GetEquipmentComponent(component, out cmpDoc))
            {
                String err = "Equipment Component \"" + component + "\" missing in GetAssemblyEquipmentPrices";
                throw new Exception(err);
            }

            Double mark = 0.0;
            String supportingEvent = asm.supportingEvent;
            if (!String.IsNullOrEmpty(supportingEvent))
            {
                EquipmentSupportingEventDoc sptDoc;
                if (!GetEquipmentSupportingEvent(supportingEvent, out sptDoc))
                {
                    String err = "Equipment Supporting Event \"" + supportingEvent + "\" missing in GetAssemblyEquipmentPrices";
                    throw new Exception(err);
                }

                mark = sptDoc.Rate;
            }

            equip = Calculate.AsmPricePerUnit(cmpDoc.UnitPrice, asm.directYield, mark, true, false);
        }

        /// <summary>
        /// Memoizes component base, markup and burden by code in _cache._labCmpPrices. The lookup
        /// and the store each happen under _lockLabCmpPricesForAdd, and the component is read
        /// between them without the lock. Concurrent callers missing the same code can therefore
        /// each compute it, and the later store replaces the earlier one. A code with no component
        /// throws and caches nothing.
        /// </summary>
        private void GetLaborComponentPrices(String code, out Double baseAmt, out Double markup, out Double burden)
        {
            if (_cache._labCmpPrices == null)
                _cache._labCmpPrices = new Dictionary<String, Cache.LabCmpPricesInstance>();

            Cache.LabCmpPricesInstance labPricesInstance;
            Boolean exists;
            lock (_lockLabCmpPricesForAdd)
            {
                exists = _cache._labCmpPrices.TryGetValue(code, out labPricesInstance);
            }

            if (!exists)
            {
                LaborComponentDoc cmpDoc;
                if (!GetLaborComponent(code, out cmpDoc))
                {
                    String err = "Labor Component \"" + code + "\" missing in GetLaborComponentPrices";
                    throw new Exception(err);
                }

                baseAmt = cmpDoc.LabBase;
                markup = cmpDoc.LabMarkup;
                burden = GetLaborBurden(cmpDoc);

                labPricesInstance = new Cache.LabCmpPricesInstance(baseAmt, markup, burden);

                lock (_lockLabCmpPricesForAdd)
                {
                    _cache._labCmpPrices[code] = labPricesInstance;
                }
            }
            else
            {
                baseAmt = labPricesInstance.LabBase;
                markup = labPricesInstance.LabMarkup;
                burden = labPricesInstance.LabBrd;
            }
        }

        /// <summary>
        /// When _cache._actOnheaders is set, this always reports no ancestor, which turns off
        /// inheritance of assemblies in every list builder below. Otherwise it asks the owning item
        /// for the nearest ancestor activity with the given code. An activity with no owning item
        /// also yields false.
        /// </summary>
        private Boolean GetAncestorItemActivity(ItemActivityDoc itemAct, out ItemActivityDoc ancItemAct, String act)
        {
            if (_cache._actOnheaders)
            {
                ancItemAct = null;
                return false;
            }

            ItemDoc item;
            if (!itemAct.GetItem(out item))
            {
                ancItemAct = null;
                return false;
            }

            return item.GetAncestorItemActivity(out ancItemAct, act);
        }

        /// <summary>
        /// Recursion fills the list from the farthest ancestor downward. Before each level adds its
        /// own assemblies, TagAllAsParent marks everything already present. Example: grandparent A,
        /// parent B, own C gives [A], then A tagged plus B, then A and B tagged plus C. Only the
        /// starting activity's own assemblies end untagged.
        /// </summary>
        public void GetFullAssemblyListFromItemAct(ItemActivityDoc itemAct, AssemblyList asmList)
        {
            ItemActivityDoc ancItemAct;
            if (GetAncestorItemActivity(itemAct, out ancItemAct, itemAct.Act))
                GetFullAssemblyListFromItemAct(ancItemAct, asmList);

            asmList.TagAllAsParent();

            AssemblyContents asm;
            Int32 n;

            // n++ passes the current index and then advances, so the loop reads indices 0, 1, 2
            // and so on until extraction fails.
            n = 0;
            while (GetNthLaborAssemblyFromItemAct(itemAct, n++, out asm))
                asmList.AddLaborAssembly(asm);

            n = 0;
            while (GetNthMaterialAssemblyFromItemAct(itemAct, n++, out asm))
                asmList.AddMaterialAssembly(asm);

            n = 0;
            while (GetNthEquipmentAssemblyFromItemAct(itemAct, n++, out asm))
                asmList.AddEquipmentAssembly(asm);
        }

        /// <summary>
        /// Same walk as GetFullAssemblyListFromItemAct, but assemblies keep their stored ID form
        /// instead of being turned into codes.
        /// </summary>
        internal void GetFullAssemblyListRawFromItemAct(ItemActivityDoc itemAct, AssemblyList asmList)
        {
            ItemActivityDoc ancItemAct;
            if (GetAncestorItemActivity(itemAct, out ancItemAct, itemAct.Act))
                GetFullAssemblyListRawFromItemAct(ancItemAct, asmList);

            asmList.TagAllAsParent();

            AssemblyContents asm;
            Int32 n;

            n = 0;
            while (GetNthLaborAssemblyRaw(itemAct, n++, out asm))
                asmList.AddLaborAssembly(asm);

            n = 0;
            while (GetNthMaterialAssemblyRaw(itemAct, n++, out asm))
                asmList.AddMaterialAssembly(asm);

            n = 0;
            while (GetNthEquipmentAssemblyRaw(itemAct, n++, out asm))
                asmList.AddEquipmentAssembly(asm);
        }

        /// <summary>
        /// Component and supporting event codes are turned into IDs through the cache before
        /// storing. sptID stays -1 when there is no supporting event. An unknown supporting event
        /// code throws, while the component ID is passed on without a check here.
        /// </summary>
        public void AddLaborAssemblyToItemAct(ItemActivityDoc itemAct, AssemblyContents asm)
        {
            Int32 cmpID = _cache.GetLabCmpIDFromCode(asm.component);
            Int32 sptID = -1;
            if (!String.IsNullOrEmpty(asm.supportingEvent))
            {
                sptID = _cache.GetLabSptIDFromCode(asm.supportingEvent);
                if (sptID < 0)
                    throw new Exception("Labor Supporting Event not found");
            }

            itemAct.AddLaborAssembly(asm, cmpID, sptID);
        }

        /// <summary>
        /// Only the activity's own assemblies are searched, not inherited ones. The first assembly
        /// whose component matches is removed by its index. Returns false when none matches.
        /// </summary>
        public Boolean RemoveLaborAssemblyFromItemAct(ItemActivityDoc itemAct, String cmp)
        {
            if (GetLaborAssemblyFromItemAct(itemAct, cmp, out var asm, out var n))
            {
                itemAct.RemoveNthAssemblyForLabor(n);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Labor-only version of the full list builder, with the same ancestor-first order and
        /// parent tagging.
        /// </summary>
        public void GetLaborAssemblyListFromItemAct(ItemActivityDoc itemAct, AssemblyList asmList)
        {
            ItemActivityDoc ancItemAct;
            if (GetAncestorItemActivity(itemAct, out ancItemAct, itemAct.Act))
                GetLaborAssemblyListFromItemAct(ancItemAct, asmList);

            asmList.TagAllAsParent();

            AssemblyContents asm;
            Int32 n = 0;

            while (GetNthLaborAssemblyFromItemAct(itemAct, n++, out asm))
                asmList.AddLaborAssembly(asm);
        }

        /// <summary>
        /// On success, n is the index of the first own labor assembly whose component matches. On
        /// failure, n ends at the first index where extraction failed, which is the count of own
        /// labor assemblies.
        /// </summary>
        public Boolean GetLaborAssemblyFromItemAct(ItemActivityDoc itemAct, String component, out AssemblyContents asm, out Int32 n)
        {
            for (n = 0; GetNthLaborAssemblyFromItemAct(itemAct, n, out asm); ++n)
            {
                if (asm.component == component)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the raw entry at index n and converts its IDs to codes; false means n is past the
        /// end.
        /// </summary>
        public Boolean GetNthLaborAssemblyFromItemAct(ItemActivityDoc itemAct, Int32 n, out AssemblyContents asm)
        {
            if (!GetNthLaborAssemblyRaw(itemAct, n, out asm))
                return false;

            ChangeRawLaborAssemblyToCoded(ref asm);
            return true;
        }

        private static Boolean GetNthLaborAssemblyRaw(ItemActivityDoc itemAct, Int32 n, out AssemblyContents asm)
        {
            String asms = itemAct.GetRawLaborAssemblyList();
            if (!ExtractAsm(asms, n, out asm))
                return false;

            return true;
        }

        /// <summary>
        /// The raw component and supporting event fields hold stripped string IDs. Each is turned
        /// into a numeric ID and then into a code through the cache. The supporting event is
        /// converted only when present.
        /// </summary>
        internal void ChangeRawLaborAssemblyToCoded(ref AssemblyContents asm)
        {
            Int32 cmpID = ComponentDoc.GetIDFromStrippedStringID(asm.component);
            asm.component = _cache.GetLabCmpCodeFromID(cmpID);
            if (!String.IsNullOrEmpty(asm.supportingEvent))
            {
                Int32 sptID = SupportingEventDoc.GetIDFromStrippedStringID(asm.supportingEvent);
                asm.supportingEvent = _cache.GetLabSptCodeFromID(sptID);
            }
        }

        /// <summary>
        /// Walks the raw labor list piece by piece. semiPos and atPos carry ExtractAsmPieces's
        /// position from one call to the next, so each piece continues where the last one ended. A
        /// supporting event code is appended only when present, so supEvts can be shorter than
        /// codes and the indices need not line up.
        /// </summary>
        private void GetLaborAssemblyCodesRaw(ItemActivityDoc itemAct, List<String> codes, List<String> supEvts)
        {
            ItemActivityDoc ancItemAct;
            if (_cache._actOnheaders &&
                GetAncestorItemActivity(itemAct, out ancItemAct, itemAct.Act))
                GetLaborAssemblyCodesRaw(ancItemAct, codes, supEvts);

            String asm = itemAct.GetRawLaborAssemblyList();

            Int32 semiPos = 0;
            Int32 atPos = -1;
            String cmpID = null, dyield = null, supEvtID = null;
            for (Int32 n = 0;; ++n)
            {
                if (!ItemActivityDoc.ExtractAsmPieces(asm, ref semiPos, ref atPos, n, out cmpID, out dyield, out supEvtID))
                    break;

                // The raw component ID gets the prefix "4", and the supporting event ID gets the
                // prefix "1", before their code attribute is looked up in the document.
                codes.Add(_plDoc.GetAttrFromID("4" + cmpID, ComponentDoc.CodeTag));

                if (supEvtID != null)
                    supEvts.Add(_plDoc.GetAttrFromID("1" + supEvtID, ComponentDoc.CodeTag));
            }
        }

        /// <summary>
        /// Mirrors AddLaborAssemblyToItemAct using the material ID maps. An unknown supporting
        /// event code throws, and sptID is -1 without an event.
        /// </summary>
        public void AddMaterialAssemblyToItemAct(ItemActivityDoc itemAct, AssemblyContents asm)
        {
            Int32 cmpID = _cache.GetMatCmpIDFromCode(asm.component);
            Int32 sptID = -1;
            if (!String.IsNullOrEmpty(asm.supportingEvent))
            {
                sptID = _cache.GetMatSptIDFromCode(asm.supportingEvent);
                if (sptID < 0)
                    throw new Exception("Material Supporting Event not found");
            }

            itemAct.AddMaterialAssembly(asm, cmpID, sptID);
        }

        /// <summary>
        /// Removes the first own material assembly whose component matches; inherited assemblies
        /// are not searched.
        /// </summary>
        public Boolean RemoveMaterialAssemblyFromItemAct(ItemActivityDoc itemAct, String cmp)
        {
            if (GetMaterialAssemblyFromItemAct(itemAct, cmp, out var asm, out var n))
            {
                itemAct.RemoveNthAssemblyForMaterial(n);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Material-only list builder, with ancestor assemblies first and tagged as parent before
        /// this level's own are added.
        /// </summary>
        public void GetMaterialAssemblyListFromItemAct(ItemActivityDoc itemAct, AssemblyList asmList)
        {
            ItemActivityDoc ancItemAct;
            if (GetAncestorItemActivity(itemAct, out ancItemAct, itemAct.Act))
                GetMaterialAssemblyListFromItemAct(ancItemAct, asmList);

            asmList.TagAllAsParent();

            AssemblyContents asm;
            Int32 n = 0;

            while (GetNthMaterialAssemblyFromItemAct(itemAct, n++, out asm))
                asmList.AddMaterialAssembly(asm);
        }

        /// <summary>
        /// Same search contract as the labor version. n is the matching index on success, or the
        /// own material assembly count on failure.
        /// </summary>
        public Boolean GetMaterialAssemblyFromItemAct(ItemActivityDoc itemAct, String component, out AssemblyContents asm, out Int32 n)
        {
            for (n = 0; GetNthMaterialAssemblyFromItemAct(itemAct, n, out asm); ++n)
            {
                if (asm.component == component)
                    return true;
            }

            return false;
        }
        #endregion
    }
}
