/*
 * Wraps a price-list document and a Cache built from it to answer lookups and to price item
 * activities. Lookups cover items, categories, components, supporting events and labor minimum
 * groups, and the async interface members each return their synchronous result in an
 * already-completed task. Pricing starts in GetActInstance, which either takes a stored activity
 * from the item or builds the calculated "&", "M" and "I" activities from the stored "+" and "-"
 * ones. MakeActivityInst turns the activity's labor, material and equipment assembly references
 * into contents through the cache's ID-to-code maps, then sums per-assembly prices for each
 * division. A division with no assemblies uses the activity's stored totals instead. Labor
 * component prices are memoized in a dictionary held on the cache and guarded by a per-instance
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Data;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.ResourceStrings;
using Calc = Jalterel.Core.Pricelist.Calculations.Calculate;

namespace Jalterel.Core.Pricelist.Busi
{
    public class PriceListBase : IPriceListBaseAsync
    {
        /// <summary>
        /// Progress callback for the category scan. It receives a running count: the index plus one
        /// of each matching entry, then the full list count at the end.
        /// </summary>
        public delegate void FilterProgressInfo(int processedCount);

        protected readonly IPLDoc _plDoc;
        /// <summary>
        /// Holds the ID/code maps, the base burden rate and the labor price memo. The constructor
        /// builds it from the same document held in _plDoc.
        /// </summary>
        protected readonly Cache _cache;
        CategoryList _catList;

        public PriceListBase(IPLDoc plDoc)
        {
            _plDoc = plDoc;
            _cache = new Cache(plDoc);
        }

        /// <summary>
        /// Returns a task that is already completed and holds the result. The work has already run
        /// on the caller's thread by the time the task is returned.
        /// </summary>
        private System.Threading.Tasks.Task<T> TaskDone<T>(T result)
        {
            System.Threading.Tasks.TaskCompletionSource<T> tcs = new System.Threading.Tasks.TaskCompletionSource<T>();
            tcs.SetResult(result);
            return tcs.Task;
        }

        /// <summary>
        /// Each explicit IPriceListBaseAsync member calls its synchronous counterpart before
        /// TaskDone. An exception from the lookup therefore escapes from the call itself rather
        /// than being stored in the returned task.
        /// </summary>
        System.Threading.Tasks.Task<bool> IPriceListBaseAsync.IsNonEnglishBased()
        {
            return TaskDone(IsNonEnglishBased());
        }

        System.Threading.Tasks.Task<string> IPriceListBaseAsync.GetDefaultUnit()
        {
            return TaskDone(GetDefaultUnit());
        }

        System.Threading.Tasks.Task<double> IPriceListBaseAsync.GetBurdenTaxAccum()
        {
            return TaskDone(GetBurdenTaxAccum());
        }

        System.Threading.Tasks.Task<ActivityInstance> IPriceListBaseAsync.GetActInstance(IItemDocBase item, string act)
        {
            return TaskDone(GetActInstance(item, act));
        }

        System.Threading.Tasks.Task<IEquipmentComponentDoc> IPriceListBaseAsync.GetEquipmentComponent(string code)
        {
            return TaskDone(GetEquipmentComponent(code));
        }

        System.Threading.Tasks.Task<IEquipmentSupportingEventDoc> IPriceListBaseAsync.GetEquipmentSupportingEvent(string code)
        {
            return TaskDone(GetEquipmentSupportingEvent(code));
        }

        System.Threading.Tasks.Task<IItemDoc> IPriceListBaseAsync.GetItem(string cat, string sel)
        {
            return TaskDone(GetItem(cat, sel));
        }

        System.Threading.Tasks.Task<IItemDoc> IPriceListBaseAsync.GetItemByItemId(string itemId)
        {
            return TaskDone(GetItemByItemId(itemId));
        }

        System.Threading.Tasks.Task<ILaborComponentDoc> IPriceListBaseAsync.GetLaborComponent(string code)
        {
            return TaskDone(GetLaborComponent(code));
        }

        System.Threading.Tasks.Task<IPlMinimumDoc> IPriceListBaseAsync.GetLaborMinGroupByID(int id)
        {
            return TaskDone(GetLaborMinGroupByID(id));
        }

        System.Threading.Tasks.Task<ILaborSupportingEventDoc> IPriceListBaseAsync.GetLaborSupportingEvent(string code)
        {
            return TaskDone(GetLaborSupportingEvent(code));
        }

        System.Threading.Tasks.Task<IMaterialComponentDoc> IPriceListBaseAsync.GetMaterialComponent(string code)
        {
            return TaskDone(GetMaterialComponent(code));
        }

        System.Threading.Tasks.Task<IMaterialSupportingEventDoc> IPriceListBaseAsync.GetMaterialSupportingEvent(string code)
        {
            return TaskDone(GetMaterialSupportingEvent(code));
        }

        System.Threading.Tasks.Task<ICategoryDoc> IPriceListBaseAsync.GetCategory(string code)
        {
            return TaskDone(GetCategory(code));
        }

        System.Threading.Tasks.Task<IBurdenTaxesDoc> IPriceListBaseAsync.GetBurdenTaxes()
        {
            return TaskDone(GetBurdenTaxes());
        }

        System.Threading.Tasks.Task<string> IPriceListBaseAsync.GetName()
        {
            return TaskDone(GetName());
        }

        public double GetBurdenTaxAccum()
        {
            return BurdenTaxAccum;
        }

        /// <summary>
        /// The same accumulated rate feeds GetLaborBurden and the item-level burden in
        /// GetItemActivityLaborPrices, so all burden figures share one rate.
        /// </summary>
        public double BurdenTaxAccum { get { return _cache.BaseBurdenAccumRate; } }

        /// <summary>
        /// Collects, from the cache's complete key list, the contiguous run of keys that start with
        /// cat. The run is found by binary search, so the list must be sorted in the default string
        /// comparer's order.
        /// </summary>
        public List<string> GetItemListForCategory(FilterProgressInfo progInfo, string cat)
        {
            var full = GetCompleteItemList();
            var partial = new List<string>();

            GetItemListForCategory(progInfo, full, partial, cat);

            return partial;
        }

        /// <summary>
        /// Starts at the index from GetCatIndex and copies entries while their prefix equals cat.
        /// For example, with full = {"AAA", "ABC01", "ABC02", "ABD01"} and cat = "ABC", the scan
        /// starts at 1 and adds "ABC01" and "ABC02", then stops at "ABD01". progInfo receives 2,
        /// then 3, then 4.
        /// </summary>
        static void GetItemListForCategory(FilterProgressInfo progInfo, List<string> full, List<string> partial, string cat)
        {
            // This function should not be called with strings shorter than 3 characters
            int pos = GetCatIndex(full, cat);

            int count = full.Count;

            // When the start index is past the last entry, nothing is added and progInfo is never
            // called, not even with the final count.
            if (pos >= count)
                return;

            string line = full[pos];

            // The loop ends at the first entry with a different prefix. An entry shorter than
            // cat.Length makes Substring throw ArgumentOutOfRangeException.
            while (line.Substring(0, cat.Length) == cat)
            {
                partial.Add(line);
                if (progInfo != null)
                    progInfo(pos + 1);

                pos++;

                if (pos >= count)
                    break;

                line = full[pos];
            }

            // The final report is always the full count, even when the scan stopped early, so a
            // progress display reaches completion.
            if (progInfo != null)
                progInfo(count);
        }

        /// <summary>
        /// Pads a short code to three characters with spaces and returns the bitwise complement of
        /// BinarySearch. For a missing key that gives the insertion point, which is the first entry
        /// sorting after cat. For example, with full = {"AAA", "ABC01", "ABC02"} and cat = "ABC",
        /// the search returns ~1, so this returns 1. If cat itself is an entry, BinarySearch
        /// returns its index i and this returns i, so the scan starts at that entry.
        /// </summary>
        static int GetCatIndex(List<string> full, string cat)
        {
            if (cat.Length < 3)
                cat = cat.PadRight(3, ' ');

            int idx = full.BinarySearch(cat);
            return idx >= 0 ? idx : ~idx;
        }

        /// <summary>
        /// The found flag is discarded, and the caller gets whatever the cache wrote to the out
        /// parameter.
        /// </summary>
        public IItemDoc GetItem(string cat, string sel)
        {
            GetItem(cat, sel, out IItemDoc item);
            return item;
        }

        /// <summary>
        /// The cache's return value is ignored here as well; only the out parameter is passed back.
        /// </summary>
        public IItemDoc GetItemByItemId(string itemId)
        {
            _cache.GetItemByItemId(itemId, out IItemDoc item);
            return item;
        }

        public bool GetItem(string cat, string sel, out IItemDoc item)
        {
            return _cache.GetItemFromKey(cat, sel, out item);
        }

        public IItemDoc GetItem(string key)
        {
            return _cache.GetItemFromKey(key);
        }

        public List<string> GetCompleteItemList()
        {
            return _cache.GetCompleteItemList();
        }

        public IPlMinimumDoc GetLaborMinGroupByID(int id)
        {
            // The extension method fills the out parameter. Its own result is not used, so a miss
            // shows only through the value it leaves in plMinDoc.
            PlMinimumsDocExtensions.Get(_plDoc.Minimums, id, out IPlMinimumDoc plMinDoc);
            return plMinDoc;
        }

        public IPlMinimumDoc GetLaborMinGroupByKey(string key)
        {
            PlMinimumsDocExtensions.Get(_plDoc.Minimums, key, out IPlMinimumDoc plMinDoc);
            return plMinDoc;
        }

        /// <summary>
        /// Success is judged by a non-null document, not by what the extension method returns.
        /// </summary>
        public bool GetLaborMinGroupByKey(string key, out IPlMinimumDoc doc)
        {
            PlMinimumsDocExtensions.Get(_plDoc.Minimums, key, out doc);
            return doc != null;
        }

        public IPLDoc PLDoc => _plDoc;

        /// <summary>
        /// A null document counts as non-English based, so this is true when _plDoc is null.
        /// </summary>
        public bool NonEnglishBasedPL =>
            _plDoc == null || _plDoc.NonEnglishBased;

        public string GetCategoryDescription(string catCode, ITranslator translator = null)
        {
            // When a category list is loaded, it takes precedence over the document. A code not
            // found in it gives an empty string without falling back to the document.
            if (_catList != null)
            {
                foreach (var catInfo in _catList)
                {
                    if (catInfo.Code == catCode)
                        return catInfo.DisplayDesc;
                }

                return "";
            }

            // Without a loaded list, the first document category with this code supplies the text.
            // It is the raw Desc when no translator is given, otherwise the translated display
            // text. An unknown code gives "".
            foreach (var category in _plDoc.Categories.Items)
            {
                if (catCode != category.Code)
                    continue;

                if (translator == null)
                    return category.Desc;

                return translator.CatDescToDisplay(catCode, category.Desc, NonEnglishBasedPL);
            }
            return "";
        }

        /// <summary>
        /// Builds the entry for the user-defined category. The translator picks its code according
        /// to the language base, the description comes from the resource strings, and both display
        /// fields go through the translator.
        /// </summary>
        public static CategoryInfo CreateUsrCategoryInfo(ITranslator translator, bool nonEnglishBase)
        {
            var c = new CategoryInfo();
            c.Code = translator.GetUserDefinedCategory(nonEnglishBase);
            c.Desc = MiscStrings.MILCategoryDesc;
            c.DisplayCode = translator.CatCodeToDisplay(c.Code, nonEnglishBase);
            c.DisplayDesc = translator.CatDescToDisplay(c.Code, c.Desc, nonEnglishBase);

            c.IsContents = true; // For lack of any better class field to set...

            return c;
        }

        /// <summary>
        /// With translation active, the codes are ordered by the SysSortedList keyed on each
        /// category's translated display code. Values are read back by position. Without
        /// translation, the codes come back in document order with no sorting.
        /// </summary>
        public string[] GetSortedCatList(ITranslator translator)
        {
            string[] sortedCats;

            if (translator.TranslationActive)
            {
                var dispSortedList = new SysSortedList<string, string>();
                foreach (var cat in _plDoc.Categories.Items)
                    dispSortedList.Add(translator.CatCodeToDisplay(cat.Code, NonEnglishBasedPL), cat.Code);

                int count = dispSortedList.Count;
                sortedCats = new string[dispSortedList.Count];
                for (int i = 0; i < count; i++)
                    sortedCats[i] = dispSortedList.Values[i];
            }
            else
                sortedCats = _plDoc.Categories.Items.Select(cat => cat.Code).ToArray();
            return sortedCats;
        }

        public bool IsNonEnglishBased()
        {
            return NonEnglishBasedPL;
        }

        public string GetDefaultUnit()
        {
            // The language base chooses which unit the document's unit table reports as the
            // default.
            return PLDoc.Units.GetDefaultUnit(NonEnglishBasedPL);
        }

        public ICategoryDoc GetCategory(string code)
        {
            // Matching is by exact code equality, and null is returned when no category has the
            // code.
            return PLDoc.Categories.Items.FirstOrDefault(x => x.Code == code);
        }

        public IBurdenTaxesDoc GetBurdenTaxes()
        {
            return PLDoc.BurdenTaxes;
        }

        public string GetName()
        {
            return PLDoc.PLInfo.Name;
        }

        /// <summary>
        /// Maps a division letter to a component kind: "L" and "H" both mean labor, "M" means
        /// material and "E" means equipment. Any other letter leaves doc null and returns false.
        /// </summary>
        public bool GetComponent(string div, string code, out IComponentDoc doc)
        {
            doc = null;

            if (div == "L" || div == "H")
            {
                if (GetLaborComponent(code, out ILaborComponentDoc cmpDoc))
                    doc = cmpDoc;
            }

            else if (div == "M")
            {
                if (GetMaterialComponent(code, out IMaterialComponentDoc cmpDoc))
                    doc = cmpDoc;
            }

            else if (div == "E")
            {
                if (GetEquipmentComponent(code, out IEquipmentComponentDoc cmpDoc))
                    doc = cmpDoc;
            }

            return doc != null;
        }

        public double GetLaborBurden(ILaborComponentDoc labCmp)
        {
            // Uses the component's own LabBase as the base amount.
            return GetLaborBurden(labCmp, labCmp.LabBase);
        }

        public double GetLaborBurden(ILaborComponentDoc labCmp, double baseAmt)
        {
            // The burden combines the base amount, the cache's accumulated burden tax rate, and
            // the component's workers comp, fringe benefit and general liability fields.
            return Calc.CmpLabBrd(baseAmt, _cache.BaseBurdenAccumRate, labCmp.WorkersCompType, labCmp.WorkersCompAmount, labCmp.FringeBenefitsAmount,
                labCmp.FringeBenefitsPercent, labCmp.GeneralLiabilityPercent);
        }

        public ILaborComponentDoc GetLaborComponent(string code)
        {
            GetLaborComponent(code, out ILaborComponentDoc doc);
            return doc;
        }

        public bool GetLaborComponent(string code, out ILaborComponentDoc doc)
        {
            // Despite its name, the cache method returns the component document itself, and a null
            // result means the code is unknown.
            doc = _cache.GetLabCmpIDFromCode(code);

            return doc != null;
        }

        public IMaterialComponentDoc GetMaterialComponent(string code)
        {
            GetMaterialComponent(code, out IMaterialComponentDoc doc);
            return doc;
        }

        public bool GetMaterialComponent(string code, out IMaterialComponentDoc doc)
        {
            doc = _cache.GetMatCmpIDFromCode(code);

            return doc != null;
        }

        public IEquipmentComponentDoc GetEquipmentComponent(string code)
        {
            return _cache.GetEquCmpIDFromCode(code);
        }

        public bool GetEquipmentComponent(string code, out IEquipmentComponentDoc doc)
        {
            doc = _cache.GetEquCmpIDFromCode(code);

            return doc != null;
        }

        /// <summary>
        /// Codes that are not calculated are read from the item's stored activities. The calculated
        /// codes "&amp;", "M" and "I" are derived from the stored "+" (and, for "&amp;", "-")
        /// activities. A null result comes from a missing stored activity, a calculated code
        /// outside these three, or a null act on the calculated path.
        /// </summary>
        public ActivityInstance GetActInstance(IItemDocBase item, string act)
        {
            if (!ActivityInfo.GetActivityInfo(act).IsCalculated)
            {
                if (item.Get(act, out IItemActivityDoc itemAct))
                    return MakeActivityInst(itemAct);
            }
            else if (act != null)
                switch (act)
                {
                    case "&":
                        return MakeRemoveAndReplaceActivityInst(item);
                    case "M":
                        return MakeMaterialActivityInst(item);
                    case "I":
                        return MakeInstallActivityInst(item);
                }

            return null;
        }

        ActivityInstance MakeActivityInst(IItemDocBase item, string act)
        {
            // Returns null when the item has no activity with this code.
            if (item.Get(act, out IItemActivityDoc itemAct))
                return MakeActivityInst(itemAct);

            return null;
        }

        ActivityInstance MakeActivityInst(IItemActivityDoc itemAct)
        {
            var actInst = new ActivityInstance();
            actInst.Act = itemAct.Act;
            actInst.Empty = false;
            actInst.Info = ActivityInfo.GetActivityInfo(actInst.Act);
            actInst.ItemActivity = itemAct;
            actInst.Unused = false;
            actInst.AsmList = new AssemblyList();
            // The assembly list must be filled before prices are computed, because
            // GetItemActivityPrices reads its three division lists.
            GetFullAssemblyListFromItemAct(itemAct, actInst.AsmList);
            actInst.Prices = GetItemActivityPrices(itemAct, actInst.AsmList);
            return actInst;
        }

        ActivityInstance MakeRemoveAndReplaceActivityInst(IItemDocBase item)
        {
            // "&" needs both the "+" and the "-" activity. If either is missing, the combined
            // activity is not built.
            var plus = MakeActivityInst(item, "+");
            var minus = MakeActivityInst(item, "-");
            if (plus != null && minus != null)
                return MakeRemoveAndReplaceActivityInst(plus, minus);

            return null;
        }

        static ActivityInstance MakeRemoveAndReplaceActivityInst(ActivityInstance replaceAct, ActivityInstance removeAct)
        {
            var actInst = new ActivityInstance { Act = "&", Empty = false };
            actInst.Info = ActivityInfo.GetActivityInfo(actInst.Act);
            actInst.ItemActivity = replaceAct.ItemActivity;
            // The combined price is the sum of the replace and remove prices, while the item
            // activity reference is taken from the replace side.
            actInst.Prices = replaceAct.Prices + removeAct.Prices;
            return actInst;
        }

        private ActivityInstance MakeMaterialActivityInst(IItemDocBase item)
        {
            var replaceAct = MakeActivityInst(item, "+");
            if (replaceAct != null)
                return MakeMaterialActivityInst(replaceAct);

            return null;
        }

        /// <summary>
        /// Keeps only the material side of the "+" activity. Material assemblies are retained, and
        /// labor base, markup, burden, equipment and market conditions are zeroed. For example, a
        /// "+" with LaborBase 10 and MaterialCS 5 gives an "M" with LaborBase 0 and MaterialCS 5.
        /// </summary>
        static ActivityInstance MakeMaterialActivityInst(ActivityInstance replaceAct)
        {
            var actInst = new ActivityInstance { Act = "M", Empty = false };
            actInst.Info = ActivityInfo.GetActivityInfo(actInst.Act);
            actInst.ItemActivity = replaceAct.ItemActivity;
            actInst.AsmList = new AssemblyList(replaceAct.AsmList);
            actInst.AsmList.StripNonMaterials();
            actInst.Prices = new ItemActivityPrices(replaceAct.Prices);
            actInst.Prices.LaborBase = 0.0;
            actInst.Prices.LaborMarkup = 0.0;
            actInst.Prices.LaborBurden = 0.0;
            actInst.Prices.Equipment = 0.0;
            actInst.Prices.MarketConditions = 0.0;
            return actInst;
        }

        private ActivityInstance MakeInstallActivityInst(IItemDocBase item)
        {
            var replaceAct = MakeActivityInst(item, "+");
            if (replaceAct != null)
                return MakeInstallActivityInst(replaceAct);

            return null;
        }

        /// <summary>
        /// The complement of the material activity. Material assemblies are stripped and only
        /// MaterialCS and MaterialNCS are zeroed, so labor, equipment and market conditions carry
        /// over from "+".
        /// </summary>
        static ActivityInstance MakeInstallActivityInst(ActivityInstance replaceAct)
        {
            var actInst = new ActivityInstance { Act = "I", Empty = false };
            actInst.Info = ActivityInfo.GetActivityInfo(actInst.Act);
            actInst.ItemActivity = replaceAct.ItemActivity;
            actInst.AsmList = new AssemblyList(replaceAct.AsmList);
            actInst.AsmList.StripMaterials();
            actInst.Prices = new ItemActivityPrices(replaceAct.Prices);
            actInst.Prices.MaterialCS = 0.0;
            actInst.Prices.MaterialNCS = 0.0;
            return actInst;
        }

        /// <summary>
        /// Each division is priced on its own from its assembly list. Market conditions come
        /// straight from the activity document, whatever the assemblies are.
        /// </summary>
        internal ItemActivityPrices GetItemActivityPrices(IItemActivityDoc itemAct, AssemblyList asmList)
        {
            var prices = new ItemActivityPrices();
            GetItemActivityLaborPrices(itemAct, prices, asmList.LabAsmList);
            GetItemActivityMaterialPrices(itemAct, prices, asmList.MatAsmList);
            GetItemActivityEquipmentPrices(itemAct, prices, asmList.EquAsmList);
            prices.MarketConditions = itemAct.MarketConditions;
            return prices;
        }

        /// <summary>
        /// With no labor assemblies, the stored base and markup are used, and burden is computed
        /// from the stored base at the accumulated rate. Otherwise the per-assembly base, markup
        /// and burden are summed, and each sum goes through ItemActConstituentFromAsmSum. For
        /// example, assembly bases 1.5 and 2.25 give ItemActConstituentFromAsmSum(3.75, 2).
        /// </summary>
        void GetItemActivityLaborPrices(IItemActivityDoc itemAct, ItemActivityPrices prices, List<AssemblyInstance> labAsmList)
        {
            int count = labAsmList.Count;

            if (count == 0)
            {
                prices.LaborBase = itemAct.LaborBase;
                prices.LaborMarkup = itemAct.LaborMarkup;
                double brdTaxAccum = _cache.BaseBurdenAccumRate;
                prices.LaborBurden = Calc.ItemActLabBrd(itemAct.LaborBase, brdTaxAccum);
            }
            else
            {
                double[] sum =
                {
                    // Here LaborBase, LaborMarkup and LaborBurden are all summed separately
                    0.0, 0.0, 0.0
                };

                for (int i = 0; i < count; ++i)
                {
                    AssemblyInstance asmInst = labAsmList[i];

                    GetAssemblyLaborPrices(asmInst.contents,
                                            out double asmBase,
                                            out double asmMarkup,
                                            out double asmBurden);

                    sum[0] += asmBase;
                    sum[1] += asmMarkup;
                    sum[2] += asmBurden;
                }

                prices.LaborBase = Calc.ItemActConstituentFromAsmSum(sum[0], 2);
                prices.LaborMarkup = Calc.ItemActConstituentFromAsmSum(sum[1], 2);
                prices.LaborBurden = Calc.ItemActConstituentFromAsmSum(sum[2], 2);
            }
        }

        /// <summary>
        /// With no material assemblies, the stored CS and NCS totals are used. Otherwise each
        /// assembly's price falls wholly into either the CS or the NCS sum, according to its
        /// component.
        /// </summary>
        void GetItemActivityMaterialPrices(IItemActivityDoc itemAct, ItemActivityPrices prices,
            List<AssemblyInstance> matAsmList)
        {
            int count = matAsmList.Count;

            if (count == 0)
            {
                prices.MaterialCS = itemAct.MaterialCS;
                prices.MaterialNCS = itemAct.MaterialNCS;
                return;
            }

            double[] sum =
            {
                // See the GetItemActivityLaborPrices
                0.0 /*CS*/, 0.0 /*NCS*/
            };

            for (int i = 0; i < count; ++i)
            {
                AssemblyInstance asmInst = matAsmList[i];

                GetAssemblyMaterialPrices(asmInst.contents, out double asmCS, out double asmNCS);

                sum[0] += asmCS;
                sum[1] += asmNCS;
            }

            prices.MaterialCS = Calc.ItemActConstituentFromAsmSum(sum[0], 2);
            prices.MaterialNCS = Calc.ItemActConstituentFromAsmSum(sum[1], 2);
        }

        /// <summary>
        /// Same pattern for equipment: the stored total is used when there are no assemblies,
        /// otherwise the per-assembly prices are summed and passed through
        /// ItemActConstituentFromAsmSum.
        /// </summary>
        void GetItemActivityEquipmentPrices(IItemActivityDoc itemAct, ItemActivityPrices prices, List<AssemblyInstance> equAsmList)
        {
            int count = equAsmList.Count;

            if (count == 0)
            {
                prices.Equipment = itemAct.Equipment;
                return;
            }

            double sum = 0.0;

            for (int i = 0; i < count; ++i)
            {
                AssemblyInstance asmInst = equAsmList[i];

                GetAssemblyEquipmentPrices(asmInst.contents, out double asmEq);

                sum += asmEq;
            }

            prices.Equipment = Calc.ItemActConstituentFromAsmSum(sum, 2);
        }

        /// <summary>
        /// The supporting event rate depends on the document's LaborEfficienciesType. Base, markup
        /// and burden are each scaled by the same yield and rate, so they stay in the same
        /// proportion as the component's memoized values.
        /// </summary>
        void GetAssemblyLaborPrices(AssemblyContents asm, out double baseAmt, out double markup, out double burden)
        {
            string component = asm.component;
            double spRate = 0.0;
            // A null or empty supporting event leaves the rate at 0. A named event that cannot be
            // found throws.
            if (!string.IsNullOrEmpty(asm.supportingEvent))
            {
                string spt = asm.supportingEvent;
                if (!GetLaborSupportingEvent(spt, out ILaborSupportingEventDoc sptDoc))
                    throw new System.Exception($"Labor Supporting Event \"{spt}\" missing in GetAssemblyLaborPrices");

                spRate = sptDoc.GetRate(_plDoc.LaborEfficienciesType);
            }

            // Get pricing for the component from either the full O&P or labor components
            GetLaborComponentPrices(component, out double cmpBase, out double cmpMarkup, out double cmpBurden);

            baseAmt = Calc.AsmPricePerUnit(cmpBase, asm.directYield, spRate, true, true);
            markup = Calc.AsmPricePerUnit(cmpMarkup, asm.directYield, spRate, true, true);
            burden = Calc.AsmPricePerUnit(cmpBurden, asm.directYield, spRate, true, true);
        }

        /// <summary>
        /// A missing component throws before the supporting event is looked up. The scaled unit
        /// price goes entirely to CS when the component is contractor-supplied, otherwise entirely
        /// to NCS.
        /// </summary>
        void GetAssemblyMaterialPrices(AssemblyContents asm, out double matCS, out double matNCS)
        {
            string component = asm.component;

            if (!GetMaterialComponent(component, out IMaterialComponentDoc cmpDoc))
                throw new System.Exception($"Material Component \"{component}\" missing in GetAssemblyMaterialPrices");

            double spRate = 0.0;
            if (!string.IsNullOrEmpty(asm.supportingEvent))
            {
                string spt = asm.supportingEvent;
                if (!GetMaterialSupportingEvent(spt, out IMaterialSupportingEventDoc sptDoc))
                    throw new System.Exception($"Material Supporting Event \"{spt}\" missing in GetAssemblyMaterialPrices");

                spRate = sptDoc.Rate;
            }

            double price = Calc.AsmPricePerUnit(cmpDoc.UnitPrice, asm.directYield, spRate, true, false);

            if (cmpDoc.ContractorSupplied)
            {
                matCS = price;
                matNCS = 0.0;
            }
            else
            {
                matNCS = price;
                matCS = 0.0;
            }
        }

        /// <summary>
        /// Public because it prices a single equipment assembly on its own. It fails the same way
        /// as the material version on a missing component or event.
        /// </summary>
        public void GetAssemblyEquipmentPrices(AssemblyContents asm, out double equip)
        {
            string component = asm.component;
            if (!GetEquipmentComponent(component, out IEquipmentComponentDoc cmpDoc))
                throw new System.Exception($"Equipment Component \"{component}\" missing in GetAssemblyEquipmentPrices");

            double spRate = 0.0;
            if (!string.IsNullOrEmpty(asm.supportingEvent))
            {
                string spt = asm.supportingEvent;
                if (!GetEquipmentSupportingEvent(spt, out IEquipmentSupportingEventDoc sptDoc))
                    throw new System.Exception($"Equipment Supporting Event \"{spt}\" missing in GetAssemblyEquipmentPrices");

                spRate = sptDoc.Rate;
            }

            equip = Calc.AsmPricePerUnit(cmpDoc.UnitPrice, asm.directYield, spRate, true, false);
        }

        /// <summary>
        /// Memoizes base, markup and burden per labor component code on the shared cache.
        /// Dictionary creation is under the lock. The check and the add are separate lock
        /// sections, so two callers may both compute a code; the later write replaces the earlier
        /// one with the same values. The cached value is read together with the check.
        /// </summary>
        void GetLaborComponentPrices(string code, out double baseAmt, out double markup, out double burden)
        {
            Cache.LabCmpPricesInstance found;
            bool alreadyCached;
            lock (_lockLabCmpPricesForAdd)
            {
                if (_cache._labCmpPrices == null)
                    _cache._labCmpPrices = new Dictionary<string, Cache.LabCmpPricesInstance>();

                alreadyCached = _cache._labCmpPrices.TryGetValue(code, out found);
            }

            // On a miss, an unknown code throws, so nothing is cached for it.
            if (!alreadyCached)
            {
                if (!GetLaborComponent(code, out ILaborComponentDoc cmpDoc))
                    throw new System.Exception($"Labor Component \"{code}\" missing in GetLaborComponentPrices");

                baseAmt = cmpDoc.LabBase;
                markup = cmpDoc.LabMarkup;

                // Burden is derived from the component's LabBase through GetLaborBurden, so it
                // reflects the cache's burden rate at that moment.
                burden = GetLaborBurden(cmpDoc);
                var cached = new Cache.LabCmpPricesInstance(baseAmt, markup, burden);
                lock (_lockLabCmpPricesForAdd)
                {
                    // Uses the indexer rather than Add, so two callers that computed the same code
                    // overwrite each other instead of throwing on a duplicate key.
                    _cache._labCmpPrices[code] = cached;
                }
            }
            else
            {
                baseAmt = found.LabBase;
                markup = found.LabMarkup;
                burden = found.LabBrd;
            }
        }

        /// <summary>
        /// Appends labor, then material, then equipment assemblies. Each division is read by index
        /// from 0 until the Nth lookup reports no entry.
        /// </summary>
        public void GetFullAssemblyListFromItemAct(IItemActivityDoc itemAct, AssemblyList asmList)
        {
            AssemblyContents asm;
            int n = 0;
            // The post-increment passes 0, 1, 2 and so on. A null reference ends the scan for that
            // division, because it is treated as the end of the list.
            while (GetNthLaborAssemblyFromItemAct(itemAct, n++, out asm))
            {
                asmList.AddLaborAssembly(asm);
            }

            n = 0;
            while (GetNthMaterialAssemblyFromItemAct(itemAct, n++, out asm))
            {
                asmList.AddMaterialAssembly(asm);
            }

            n = 0;
            while (GetNthEquipmentAssemblyFromItemAct(itemAct, n++, out asm))
            {
                asmList.AddEquipmentAssembly(asm);
            }
        }

        public bool GetNthLaborAssemblyFromItemAct(IItemActivityDoc itemAct, int n, out AssemblyContents asm)
        {
            // On failure, the out parameter still gets a fresh AssemblyContents so the caller
            // always has a value.
            if (!GetNthLaborAssemblyReference(itemAct, n, out AssemblyReference reference))
            {
                asm = new AssemblyContents();
                return false;
            }

            asm = ChangeLaborAssemblyReferenceToContents(reference);
            return true;
        }

        static bool GetNthLaborAssemblyReference(IItemActivityDoc itemAct, int n, out AssemblyReference asm)
        {
            asm = itemAct.LaborAssemblyList.ElementAtOrDefault(n);
            return asm != null;
        }

        /// <summary>
        /// Turns component and supporting event IDs into codes through the cache. A supporting
        /// event ID of 0 means none, and the event code is then left unassigned.
        /// </summary>
        internal AssemblyContents ChangeLaborAssemblyReferenceToContents(AssemblyReference reference)
        {
            var contents = new AssemblyContents();
            contents.component = _cache.GetLabCmpCodeFromID(reference.Component);
            contents.directYield = reference.DirectYield;
            if (reference.SupportingEvent != 0)
                contents.supportingEvent = _cache.GetLabSptCodeFromID(reference.SupportingEvent);
            return contents;
        }

        public bool GetNthMaterialAssemblyFromItemAct(IItemActivityDoc itemAct, int n, out AssemblyContents asm)
        {
            if (!GetNthMaterialAssemblyReference(itemAct, n, out AssemblyReference reference))
            {
                asm = new AssemblyContents();
                return false;
            }

            asm = ChangeMaterialAssemblyReferenceToContents(reference);
            return true;
        }

        public bool GetNthMaterialAssemblyReference(IItemActivityDoc itemAct, int n, out AssemblyReference asm)
        {
            asm = itemAct.MaterialAssemblyList.ElementAtOrDefault(n);
            return asm != null;
        }

        internal AssemblyContents ChangeMaterialAssemblyReferenceToContents(AssemblyReference reference)
        {
            var contents = new AssemblyContents();
            contents.component = _cache.GetMatCmpCodeFromID(reference.Component);
            contents.directYield = reference.DirectYield;
            if (reference.SupportingEvent != 0)
                contents.supportingEvent = _cache.GetMatSptCodeFromID(reference.SupportingEvent);
            return contents;
        }

        public bool GetNthEquipmentAssemblyFromItemAct(IItemActivityDoc itemAct, int n, out AssemblyContents asm)
        {
            if (!GetNthEquipmentAssemblyReference(itemAct, n, out AssemblyReference reference))
            {
                asm = new AssemblyContents();
                return false;
            }

            asm = ChangeEquipmentAssemblyReferenceToContents(reference);
            return true;
        }

        static bool GetNthEquipmentAssemblyReference(IItemActivityDoc itemAct, int n, out AssemblyReference asm)
        {
            asm = itemAct.EquipmentAssemblyList.ElementAtOrDefault(n);
            return asm != null;
        }

        internal AssemblyContents ChangeEquipmentAssemblyReferenceToContents(AssemblyReference reference)
        {
            var contents = new AssemblyContents();
            contents.component = _cache.GetEquCmpCodeFromID(reference.Component);
            contents.directYield = reference.DirectYield;
            if (reference.SupportingEvent != 0)
                contents.supportingEvent = _cache.GetEquSptCodeFromID(reference.SupportingEvent);
            return contents;
        }

        public ILaborSupportingEventDoc GetLaborSupportingEvent(string code)
        {
            GetLaborSupportingEvent(code, out ILaborSupportingEventDoc doc);
            return doc;
        }

        public bool GetLaborSupportingEvent(string code, out ILaborSupportingEventDoc doc)
        {
            // The lookup has two steps: the cache maps the code to an ID, where a negative ID
            // means unknown, and then the document's labor supporting events are searched for that
            // ID. Both steps must succeed.
            int id = _cache.GetLabSptIDFromCode(code);

            if (id < 0)
            {
                doc = null;
                return false;
            }

            doc = _plDoc.SupportingEvents.LaborSupportingEvents.Items.FirstOrDefault(d => d.ID == id);

            return doc != null;
        }

        public IMaterialSupportingEventDoc GetMaterialSupportingEvent(string code)
        {
            GetMaterialSupportingEvent(code, out IMaterialSupportingEventDoc doc);
            return doc;
        }

        public bool GetMaterialSupportingEvent(string code, out IMaterialSupportingEventDoc doc)
        {
            // Same two-step lookup against the material supporting events.
            int id = _cache.GetMatSptIDFromCode(code);

            if (id < 0)
            {
                doc = null;
                return false;
            }

            doc = _plDoc.SupportingEvents.MaterialSupportingEvents.Items.FirstOrDefault(d => d.ID == id);

            return doc != null;
        }

        public IEquipmentSupportingEventDoc GetEquipmentSupportingEvent(string code)
        {
            GetEquipmentSupportingEvent(code, out IEquipmentSupportingEventDoc doc);
            return doc;
        }

        public bool GetEquipmentSupportingEvent(string code, out IEquipmentSupportingEventDoc doc)
        {
            // Same two-step lookup against the equipment supporting events.
            int id = _cache.GetEquSptIDFromCode(code);

            if (id < 0)
            {
                doc = null;
                return false;
            }

            doc = _plDoc.SupportingEvents.EquipmentSupportingEvents.Items.FirstOrDefault(d => d.ID == id);

            return doc != null;
        }

        #region Label Pricing

        SysSortedList<LabelFilters, List<CompItemData>> _cmpItemsTAM
            = new SysSortedList<LabelFilters, List<CompItemData>>();
        SysSortedList<LabelFilters, List<CompItemData>> _cmpItemsNotTAM
            = new SysSortedList<LabelFilters, List<CompItemData>>();
        /// <summary>
        /// Lock for the labor price memo kept on _cache. Both are created per instance, so the lock
        /// and the dictionary it guards share a lifetime.
        /// </summary>
        private object _lockLabCmpPricesForAdd = new object();

        #endregion Label Pricing
    }
}
