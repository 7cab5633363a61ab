using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using static Ixrerio.Data.PLDoc.ItemTreeDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi.PL
{
    /// <summary>
    /// This is the primary application object for the Pricing Professional application.
    /// It represents an entire Price List object instance.
    /// All of the comonents - Item Tree, Settings, Components, 
    /// </summary>
    public partial class PriceList : IPriceList
	{
        #region LaborComponent

        /// <summary>
        /// Makes a duplicate of the given labor component and returns it
        /// </summary>
        /// <param name="labCmp">Labor component to duplicate</param>
        public LaborComponentDoc DuplicateLaborComponent(LaborComponentDoc labCmp)
        {
            // The free code is picked first so that AddLaborComponent registers the copy under a
            // code that is not already in the cache.
            string code = _cache.GetNextAvailLabCmpCode(labCmp.Code);

            var newLabCmp = new LaborComponentDoc(labCmp);
            // The copy still carries the source's code until this call, so it must be renamed
            // before it is added.
            newLabCmp.SetRawCode(code);

            this.AddLaborComponent(newLabCmp);
            return newLabCmp;
        }

        /// <summary>
        /// Removes the lab cmp doc from the price list with the given code. 
        /// NOTE: this method is dangerous because it doesn't remove all usages of the labor component code
        /// from item activities. So unless you do that, you'll get exceptions when saving the price list.
        /// </summary>
        /// <param name="code">Lab cmp code</param>
        public void RemoveLaborComponentNoItemAffect(string code)
        {
            LaborComponentDoc doc;
            if (GetLaborComponent(code, out doc))
                RemoveLaborComponentNoItemAffect(doc);
        }

        /// <summary>
        /// Removes the given labor component doc from the price list. 
        /// NOTE: this method is dangerous because it doesn't remove all usages of the labor component code
        /// from item activities. So unless you do that, you'll get exceptions when saving the price list.
        /// </summary>
        public void RemoveLaborComponentNoItemAffect(LaborComponentDoc doc)
        {
            // The cache's last used ID is reset here and the code mapping is removed, so a later
            // Add computes its next ID from the cache's new state.
            _cache.ResetLastUsedLabCmpID();
            _cache.RemoveLabCmpCode(doc.Code);
            _plDoc.Components.LaborComponents.Remove(doc);
        }

        /// <summary>
        /// For a labor component that may be associated with items/item activities,
        /// gives a list of the item activities that contain the labor component.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the labor component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="completeItemList">
        /// A complete list of items in the entire price list. If this is not given (i.e. null), then
        /// this function will call GetCompleteItemList to get it.
        /// </param>
        /// <param name="startIndex">
        /// Filter out all item activities from an index into the complete list of item activities.
        /// For example, to get all the item activities following the first 11, pass in 11.
        /// To get all of them, pass in 0.
        /// </param>
        /// <param name="count">
        /// The maximum number of item activities to get. To get everything starting from
        /// startIndex, pass in -1.
        /// </param>
        /// <param name="compCode">The component code of the labor component to search for</param>
        public List<string> GetItemActivitiesUsingLaborComponent(FilterProgressInfo progInfo, string compCode,
            List<string> completeItemList, int startIndex, int count)
        {
            // A single code is wrapped in a list so that both overloads share the multi-code
            // search.
            var compCodes = new List<string> { compCode };

            return GetItemActivitiesUsingLaborComponent(progInfo, compCodes, completeItemList, startIndex, count);
        }

        /// <summary>
        /// For a list of labor components that may be associated with items/item activities,
        /// gives a list of item activities that contain any one of the labor components in the given list.
        /// This function actually operates on the fact that the ALIAS column of the ItemAct table
        /// contains an encoded list of all comopnents used in each item activity, and does an SQLite search
        /// on it using a LIKE '%labor/code%' clause.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the labor component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="completeItemList">
        /// A complete list of items in the entire price list. If this is not given (i.e. null), then
        /// this function will call GetCompleteItemList to get it.
        /// </param>
        /// <param name="startIndex">
        /// Filter out all item activities from an index into the complete list of item activities.
        /// For example, to get all the item activities following the first 11, pass in 11.
        /// To get all of them, pass in 0.
        /// </param>
        /// <param name="count">
        /// The maximum number of item activities to get. To get everything starting from
        /// startIndex, pass in -1.
        /// </param>
        /// <param name="compCodes">The list of components codes of the labor components to search for</param>
        public List<string> GetItemActivitiesUsingLaborComponent(FilterProgressInfo progInfo, List<string> compCodes,
            List<string> completeItemList, int startIndex, int count)
        {
            return GetItemActivitiesUsingComponent(progInfo, COMPONENT_TYPE.LABOR, compCodes, completeItemList, startIndex, count);
        }

        /// <summary>
        /// Searches through all items and their item activities and returns true if any labor components are found that
        /// have the given component code found in its component document.
        /// </summary>
        public bool DoAnyItemsUseLaborComponent(string compCode, List<string> completeItemList)
        {
            // "L" selects labor assemblies in the shared search.
            return DoAnyItemsUseComponent("L", compCode, completeItemList);
        }

        /// <param name="baseServiceChargeOnly">true if to get only labor components whose base is service charge, false to get all</param>
        public Dictionary<string, List<string>> GetItemsUsingLaborComponent(List<string> completeItemList, bool baseServiceChargeOnly)
        {
            // "L" selects labor. Only labor passes baseServiceChargeOnly through, while material
            // and equipment always pass false.
            return GetItemsUsingComponentType("L", completeItemList, baseServiceChargeOnly);
        }

        /// <summary>
        /// Modifies a labor component that may already be assigned to item activities,
        /// by setting the base and adding the labor (with no fuel, taxes, etc) as a markup.
        /// If the labor component is assigned to item activities, then every item activity
        /// using the labor component will be updated with new unit prices.
        /// </summary>
        /// <param name="labCmp">
        /// Labor component to be modified. 
        /// </param>
        /// <param name="notifyFunc">
        /// A function called when labor components are being affected. This function should be quick,
        /// because it is called in between long operations. This function should accept 3 arguments:
        /// a code indicating what step is being performed on how many labor components total, and the current
        /// number of components affected.
        /// </param>
        /// <param name="baseAmt">
        /// Base to add to the labor component.
        /// </param>
        /// <param name="markup">
        /// Markup of the base amount to set for the labor components.
        /// </param>
        /// <param name="keepItemUnitPrices">
        /// True to update item activities' sale price of item so as to keep
        /// the item's total costs above and underlying the same. False if
        /// the entire estimate can change its price (smaller or greater)
        /// based on the mods.
        /// </param>
        public void SetCosts(LaborComponentDoc labCmp, ComponentModifyProgressNotify notifyFunc, double baseAmt, double markup, 
            bool keepItemUnitPrices)
        {
            // set up update process

            _curModifyCmpNotify = notifyFunc;

            // get the item activities using the specified labor component
            //
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_COMPONENTS;
            List<string> completeItemList = GetCompleteItemList();
            // The total is set before the search, so CmpFilterProgressFunc reports each callback
            // against the item count for this step.
            _curModifyCmpTotalCount = completeItemList.Count;
            var progInfo = new FilterProgressInfo(CmpFilterProgressFunc);

            var compCodes = new List<string> { labCmp.Code };
            // Passing startIndex 0 and count -1 returns every matching item activity, with no
            // paging.
            List<string> itemActivities = GetItemActivitiesUsingLaborComponent(progInfo, compCodes,
                    completeItemList, 0, -1);

            // get the unit prices
            List<double> unitPrices = null; // just avoid a silly error

            // Prices are captured before the component changes, so SetUnitPrices can later restore
            // each activity's old price. When keepItemUnitPrices is false, unitPrices stays null
            // and is never read.
            if (keepItemUnitPrices)
            {
                // The progress total switches to the number of matching activities, since prices
                // are read only for those.
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
                _curModifyCmpTotalCount = itemActivities.Count;
                unitPrices = GetItemActivityUnitPrices(progInfo, itemActivities);
            }

            //update the component

            SetLaborComponentLabBase(labCmp, baseAmt);
            SetLaborComponentLabMarkup(labCmp, markup);

            // finally, update the unit prices of the item activities
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.SETTING_ITEM_PRICES;
                _curModifyCmpTotalCount = itemActivities.Count;
                SetUnitPrices(progInfo, itemActivities, unitPrices);
            }
        }

        // removes a list of labors at once
        public void RemoveLaborComponents(ComponentModifyProgressNotify notifyFunc, List<string> compCodes, bool keepItemUnitPrices)
        {
            // The count is taken once. Progress for the removal step is reported against this
            // number.
            int numCodes = compCodes.Count;
            // set up update process

            _curModifyCmpNotify = notifyFunc;

            // get the item activities using the specified labor components
            //
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_COMPONENTS;
            List<string> completeItemList = GetCompleteItemList();
            _curModifyCmpTotalCount = completeItemList.Count;
            var progInfo = new FilterProgressInfo(CmpFilterProgressFunc);
            // Passing startIndex 0 and count -1 returns all item activities that use any of the
            // codes.
            List<string> itemActivities = GetItemActivitiesUsingLaborComponent(progInfo, compCodes,
                    completeItemList, 0, -1);

            // get the unit prices
            List<double> unitPrices = null; // just avoid a silly error

            // Prices must be read before any usage is removed. After removal the item activities
            // no longer contain these components, and the old totals could no longer be captured.
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
                _curModifyCmpTotalCount = itemActivities.Count;
                unitPrices = GetItemActivityUnitPrices(progInfo, itemActivities);
            }


            //update the component
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.REMOVING_COMPONENTS_FROM_ITEMS;
            // Usage removal walks every item in the tree, so progress is measured against the
            // complete item list rather than the matching activities.
            _curModifyCmpTotalCount = completeItemList.Count;
            RemoveAllLaborComponentUsages(progInfo, compCodes);

            // The component documents are deleted only after every item activity has been cleared
            // of these codes.
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.REMOVING_COMPONENTS;
            _curModifyCmpTotalCount = numCodes;
            for (int i = 0; i < numCodes; i++)
            {
                // A code not found in the cache is skipped silently by the by-code overload, so
                // unknown or duplicate codes in the list do nothing here.
                RemoveLaborComponentNoItemAffect(compCodes[i]);
                // The index passed here is zero-based. For example, with 3 codes the calls report
                // 0, 1 and 2 against a total of 3, so the final call never equals the total.
                if (notifyFunc != null)
                    notifyFunc(_curModifyCmpStep, i, _curModifyCmpTotalCount);
            }

            // finally, update the unit prices of the item activities
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.SETTING_ITEM_PRICES;
                _curModifyCmpTotalCount = itemActivities.Count;
                SetUnitPrices(progInfo, itemActivities, unitPrices);
            }
        }

        /// <summary>
        /// Removes all labor components with the given component code from every item activity that uses it.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the labor component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="compCodes">The list of codes of the labor components to remove from the items.</param>
        private void RemoveAllLaborComponentUsages(FilterProgressInfo progInfo, List<string> compCodes)
        {
            int itemsProcessed = 0;
            RemoveAllLaborComponentUsages(_plDoc.ItemTree.Items, progInfo, compCodes, ref itemsProcessed);
        }

        /// <summary>
        /// Recursive function to remove all labor components with the given codes from an items collection.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the labor component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="compCodes">The list of codes of the labor components to remove from the items.</param>
        /// <param name="itemsProcessed">Current count of the number of items processed</param>
        private void RemoveAllLaborComponentUsages(ItemsDoc items, FilterProgressInfo progInfo,
            List<string> compCodes, ref int itemsProcessed)
        {

            HeaderDoc header;
            // Headers are walked before items at each level. Their nested Items collections are
            // recursed into, so every item in the tree is reached.
            if (items.GetFirst(out header))
            {
                do
                {
                    // A header's own activities are cleared as well as its children's.
                    RemoveAllLaborComponentUsages(header, compCodes);
                    RemoveAllLaborComponentUsages(header.Items, progInfo, compCodes, ref itemsProcessed);
                } while (items.GetNext(ref header));
            }

            ItemDoc item;
            if (items.GetFirst(out item))
            {
                do
                {
                    RemoveAllLaborComponentUsages(item, compCodes);
                    // Only items count toward progress, not headers, so the final count equals the
                    // number of items in the whole tree.
                    itemsProcessed++;
                    if (progInfo != null)
                        progInfo(itemsProcessed);
                } while (items.GetNext(ref item));
            }
        }

        /// <summary>
        /// Removes all labor components with the given code from the item MEST activities.
        /// </summary>
        private void RemoveAllLaborComponentUsages(ItemDoc item, List<string> compCodes)
        {
            ItemActivityDoc itemAct;
            // The NoAncestors traversal limits this to the item's own activities.
            if (item.GetFirstNoAncestors(out itemAct))
            {
                do
                {
                    RemoveAllLaborComponentUsages(itemAct, compCodes);
                } while (item.GetNextNoAncestors(ref itemAct));
            }
        }

        /// <summary>
        /// Removes all labor components with the given code from a MEST item activity.
        /// </summary>
        /// <param name="compCodes">The list of codes of the labor components to remove</param>
        private void RemoveAllLaborComponentUsages(ItemActivityDoc itemAct, List<string> compCodes)
        {
            int size = compCodes.Count;
            AssemblyContents lab;
            int index = 0;
            // This loop ends only when GetNthLaborAssemblyFromItemAct finds nothing at index. Each
            // pass either removes an assembly or advances index, so the loop always ends. An empty
            // compCodes list removes nothing and simply walks every labor assembly once.
            while (GetNthLaborAssemblyFromItemAct(itemAct, index, out lab))
            {
                bool found = false;
                for (int i = 0; i < size; i++)
                {
                    if (compCodes[i] == lab.component)
                    {
                        RemoveLaborAssemblyFromItemAct(itemAct, lab.component);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    index++; // only increment if not found, since the removal of an assembly automatically moves later assemblies down one in index
            }
        }        

        #endregion

        #region MaterialComponent
        /// <summary>
        /// Modifies the component code of an existing material component.
        /// Only modifies the component code so far. Description is updated
        /// by the items, labor copmonents that use the material component.
        /// Unlike labor and equipment, this does not return a duplicate
        /// mat cmp object, since material component objects contain a reference
        /// to a buying unit, which would complicate the creation of another
        /// mat cmp document object.
        /// </summary>
        public void SetMaterialComponentCode(MaterialComponentDoc matCmp, string newCode)
        {
            // The cache is updated using the old code, which is still on matCmp at this point.
            // Setting the raw code first would make the lookup use the new code.
            _cache.ModifyMatCmpCode(matCmp.Code, newCode);
            matCmp.SetRawCode(newCode);
        }

        public bool GetMaterialComponent(string code, out MaterialComponentDoc doc)
        {
            MaterialComponentsDoc matCmp = _plDoc.Components.MaterialComponents;
            int ID = _cache.GetMatCmpIDFromCode(code);
            // A negative ID means the cache has no such code. doc is null and nothing is read from
            // the collection.
            if (ID < 0)
            {
                doc = null;
                return false;
            }
            // A fresh document is filled from storage on each call. The result of GetDocFromID
            // decides the return value, so doc can be non-null even when this returns false.
            doc = new MaterialComponentDoc();
            return matCmp.GetDocFromID(MaterialComponentDoc.GetStringID(ID), doc);

        }

        /// <summary>
        /// Adds a material component to a price list, updating
        /// the cache in the process. The material component must
        /// have a unique component code already.
        /// </summary>
        /// <param name="matCmp">Material component document to add</param>
        public void AddMaterialComponent(MaterialComponentDoc matCmp)
        {
            MaterialComponentsDoc matCmpDoc = _plDoc.Components.MaterialComponents;
            // The new ID is one past the cache's last used ID. The cache entry is added before the
            // document, so the code-to-ID mapping exists by the time the document is stored.
            int ID = _cache.LastUsedMatCmpID + 1; // this is guaranteed to be unused and no cache issue
            _cache.AddMatCmpCode(matCmp.Code, ID); // only sets last used mat cmp ID if this succeeds

            // ID 0 marks the document as new for the Add call. The real ID is written back only
            // after Add returns, so Add never sees the ID that is already registered in the cache.
            matCmp.ID = 0; // signal new
            matCmpDoc.Add(matCmp);
            matCmp.ID = ID;
        }

        /// <summary>
        /// Removes the mat cmp doc from the price list with the given code. 
        /// NOTE: this method is dangerous because it doesn't remove all usages of the mat component code
        /// from item activities. So unless you do that, you'll get exceptions when saving the price list.
        /// </summary>
        /// <param name="code">Mat cmp code</param>
        public void RemoveMaterialComponentNoItemAffect(string code)
        {
            MaterialComponentDoc doc;
            if (GetMaterialComponent(code, out doc))
                RemoveMaterialComponentNoItemAffect(doc);
        }

        /// <summary>
        /// Removes the given material component doc from the price list. 
        /// NOTE: this method is dangerous because it doesn't remove all usages of the material component code
        /// from item activities. So unless you do that, you'll get exceptions when saving the price list.
        /// </summary>
        public void RemoveMaterialComponentNoItemAffect(MaterialComponentDoc doc)
        {
            // The code is removed from the cache before the last used ID is reset, and the
            // document itself is removed from the collection last.
            _cache.RemoveMatCmpCode(doc.Code);
            _cache.ResetLastUsedMatCmpID();
            _plDoc.Components.MaterialComponents.Remove(doc);
        }
        
        /// <summary>
        /// Makes a duplicate of the given material component and returns it
        /// </summary>
        /// <param name="matCmp">Material component to duplicate</param>
        public MaterialComponentDoc DuplicateMaterialComponent(MaterialComponentDoc matCmp)
        {
            // The free code is picked before the copy is added, so the cache never sees two
            // documents with the same code.
            string code = _cache.GetNextAvailMatCmpCode(matCmp.Code);

            var newMatCmp = new MaterialComponentDoc(matCmp);
            newMatCmp.SetRawCode(code);

            this.AddMaterialComponent(newMatCmp);
            return newMatCmp;
        }

        /// <summary>
        /// For a material component that may be associated with items/item activities,
        /// gives a list of the item activities that contain the material component.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the material component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="completeItemList">
        /// A complete list of items in the entire price list. If this is not given (i.e. null), then
        /// this function will call GetCompleteItemList to get it.
        /// </param>
        /// <param name="startIndex">
        /// Filter out all item activities from an index into the complete list of item activities.
        /// For example, to get all the item activities following the first 11, pass in 11.
        /// To get all of them, pass in 0.
        /// </param>
        /// <param name="count">
        /// The maximum number of item activities to get. To get everything starting from
        /// startIndex, pass in -1.
        /// </param>
        /// <param name="compCode">The component code of the material component to search for</param>
        public List<string> GetItemActivitiesUsingMaterialComponent(FilterProgressInfo progInfo,
            string compCode, List<string> completeItemList, int startIndex, int count)
        {
            var compCodes = new List<string> { compCode };

            return GetItemActivitiesUsingMaterialComponent(progInfo, compCodes, completeItemList, startIndex, count);
        }


        /// <summary>
        /// For a list of material components that may be associated with items/item activities,
        /// gives a list of item activities that contain any one of the material components in the given list.
        /// This function actually operates on the fact that the ALIAS column of the ItemAct table
        /// contains an encoded list of all comopnents used in each item activity, and does an SQLite search
        /// on it using a LIKE '%material/code%' clause.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the material component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="completeItemList">
        /// A complete list of items in the entire price list. If this is not given (i.e. null), then
        /// this function will call GetCompleteItemList to get it.
        /// </param>
        /// <param name="startIndex">
        /// Filter out all item activities from an index into the complete list of item activities.
        /// For example, to get all the item activities following the first 11, pass in 11.
        /// To get all of them, pass in 0.
        /// </param>
        /// <param name="count">
        /// The maximum number of item activities to get. To get everything starting from
        /// startIndex, pass in -1.
        /// </param>
        /// <param name="compCodes">The list of components codes of the material components to search for</param>
        public List<string> GetItemActivitiesUsingMaterialComponent(FilterProgressInfo progInfo,
            List<string> compCodes, List<string> completeItemList, int startIndex, int count)
        {
            return GetItemActivitiesUsingComponent(progInfo, COMPONENT_TYPE.MATERIAL, compCodes, completeItemList, startIndex, count);
        }

        /// <summary>
        /// Searches through all items and their item activities and returns true if any material components are found that
        /// have the given component code found in its component document.
        /// </summary>
        public bool DoAnyItemsUseMaterialComponent(string compCode, List<string> completeItemList)
        {
            // "M" selects material assemblies in the shared search.
            return DoAnyItemsUseComponent("M", compCode, completeItemList);
        }

        public Dictionary<string, List<string>> GetItemsUsingMaterialComponent(List<string> completeItemList)
        {
            // Material has no service-charge base, so the filter is always false.
            return GetItemsUsingComponentType("M", completeItemList, false);
        }

        /// <summary>
        /// Modifies a material component that may already be assigned to item activities,
        /// by changing its price per its buying units and general markup. 
        /// If the material component is assigned to item activities, then every item activity
        /// using the material component will be updated with new unit prices.
        /// </summary>
        /// <param name="matCmp">
        /// gets the mat cmp unit price before you call this
        /// </param>
        /// <param name="notifyFunc">
        /// A function called when labor components are being affected. This function should be quick,
        /// because it is called in between long operations. This function should accept 3 arguments:
        /// a code indicating what step is being performed on how many labor components total, and the current
        /// number of components affected.
        /// </param>
        /// <param name="unitPrice">The new computed price of the material per its unit</param>
        /// <param name="contractorSupplied">If true, the item activity unit prices will not be affected. False
        /// if the unmodified unit prices are multiplied by prm changes. Required if user wants
        /// item activities to have same costs as before, even after mod, and underlying amounts like labor
        /// also stay the same.</param>
        /// <param name="keepItemUnitPrices">
        /// True to update item activities' sale price of item so as to keep
        /// the item's total costs above and underlying the same. False if
        /// the entire estimate can change its price (smaller or greater)
        /// based on the mods.
        /// </param>
        public void SetUnitPrice(MaterialComponentDoc matCmp, ComponentModifyProgressNotify notifyFunc,
            double unitPrice, bool contractorSupplied, bool keepItemUnitPrices)
        {
            // set up update process

            _curModifyCmpNotify = notifyFunc;

            // get the item activities using the specified material component
            //
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_COMPONENTS;
            List<string> completeItemList = GetCompleteItemList();
            _curModifyCmpTotalCount = completeItemList.Count;
            var progInfo = new FilterProgressInfo(CmpFilterProgressFunc);

            var compCodes = new List<string> { matCmp.Code };
            // Passing startIndex 0 and count -1 returns every activity that uses this material.
            List<string> itemActivities = GetItemActivitiesUsingMaterialComponent(progInfo, compCodes,
                    completeItemList, 0, -1);

            // get the unit prices
            List<double> unitPrices = null; // just avoid a silly error

            // Prices are captured before UnitPrice and ContractorSupplied change. Afterwards the
            // activity totals would already reflect the new material price.
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
                _curModifyCmpTotalCount = itemActivities.Count;
                unitPrices = GetItemActivityUnitPrices(progInfo, itemActivities);
            }

            //update the component

            matCmp.UnitPrice = unitPrice; // new price with prm changes
            // Changing ContractorSupplied also changes how item activity prices are computed, so
            // it is set together with the price, inside the window between capturing and restoring
            // prices.
            matCmp.ContractorSupplied = contractorSupplied; // affects item unit prices

            // finally, update the unit prices of the item activities
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.SETTING_ITEM_PRICES;
                _curModifyCmpTotalCount = itemActivities.Count;
                SetUnitPrices(progInfo, itemActivities, unitPrices);
            }
        }

        public void RemoveMaterialComponents(ComponentModifyProgressNotify notifyFunc, List<string> compCodes, bool keepItemUnitPrices)
        {
            int numCodes = compCodes.Count;
            // set up update process

            _curModifyCmpNotify = notifyFunc;

            // get the item activities using the specified material components
            //
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_COMPONENTS;
            List<string> completeItemList = GetCompleteItemList();
            _curModifyCmpTotalCount = completeItemList.Count;
            var progInfo = new FilterProgressInfo(CmpFilterProgressFunc);
            List<string> itemActivities = GetItemActivitiesUsingMaterialComponent(progInfo, compCodes,
                    completeItemList, 0, -1);

            // get the unit prices
            List<double> unitPrices = null; // just avoid a silly error

            // Prices must be captured before the material usages are removed. Once removed, the
            // activities' old totals cannot be recovered.
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
                _curModifyCmpTotalCount = itemActivities.Count;
                unitPrices = GetItemActivityUnitPrices(progInfo, itemActivities);
            }


            //update the component
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.REMOVING_COMPONENTS_FROM_ITEMS;
            // Usage removal visits every item, so the total is the full item count, not just the
            // activities that matched.
            _curModifyCmpTotalCount = completeItemList.Count;
            RemoveAllMaterialComponentUsages(progInfo, compCodes);

            _curModifyCmpStep = COMPONENT_MODIFY_STEP.REMOVING_COMPONENTS;
            _curModifyCmpTotalCount = numCodes;
            for (int i = 0; i < numCodes; i++)
            {
                // Unknown codes, and codes repeated in the list, are skipped because
                // GetMaterialComponent returns false for them.
                RemoveMaterialComponentNoItemAffect(compCodes[i]);
                // The index is zero-based. The last notification reports numCodes - 1 against a
                // total of numCodes.
                if (notifyFunc != null)
                    notifyFunc(_curModifyCmpStep, i, _curModifyCmpTotalCount);
            }

            // finally, update the unit prices of the item activities
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.SETTING_ITEM_PRICES;
                _curModifyCmpTotalCount = itemActivities.Count;
                SetUnitPrices(progInfo, itemActivities, unitPrices);
            }
        }

        /// <summary>
        /// Removes all material components with the given component code from every item activity that uses it.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the material component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="compCodes">The codes of the material components to remove from the items.</param>
        private void RemoveAllMaterialComponentUsages(FilterProgressInfo progInfo, List<string> compCodes)
        {
            int itemsProcessed = 0;
            RemoveAllMaterialComponentUsages(_plDoc.ItemTree.Items, progInfo, compCodes, ref itemsProcessed);
        }

        /// <summary>
        /// Recursive function to remove all material components with the given codes from an
        /// items collection.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the material component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="compCodes">The list of codes of material components to remove from the items.</param>
        /// <param name="itemsProcessed">Current count of the number of items processed</param>
        private void RemoveAllMaterialComponentUsages(ItemsDoc items, FilterProgressInfo progInfo,
            List<string> compCodes, ref int itemsProcessed)
        {

            HeaderDoc header;
            // Headers are recursed first, then the items at this level. The count passed by ref
            // accumulates across the whole tree.
            if (items.GetFirst(out header))
            {
                do
                {
                    RemoveAllMaterialComponentUsages(header, compCodes);
                    RemoveAllMaterialComponentUsages(header.Items, progInfo, compCodes, ref itemsProcessed);
                } while (items.GetNext(ref header));
            }

            ItemDoc item;
            if (items.GetFirst(out item))
            {
                do
                {
                    RemoveAllMaterialComponentUsages(item, compCodes);
                    // Only items advance the progress count, because headers are not counted.
                    itemsProcessed++;
                    if (progInfo != null)
                        progInfo(itemsProcessed);
                } while (items.GetNext(ref item));
            }
        }

        /// <summary>
        /// Removes all material components with the given code from the item MEST activities.
        /// </summary>
        /// <param name="compCodes">The codes of material componentss to remove from the MEST
        /// activities.
        /// </param>
        private void RemoveAllMaterialComponentUsages(ItemDoc item, List<string> compCodes)
        {
            ItemActivityDoc itemAct;
            // The NoAncestors traversal limits this to the item's own activities.
            if (item.GetFirstNoAncestors(out itemAct))
            {
                do
                {
                    RemoveAllMaterialComponentUsages(itemAct, compCodes);
                } while (item.GetNextNoAncestors(ref itemAct));
            }
        }

        /// <summary>
        /// Removes all material components with the given code from a MEST item activity.
        /// </summary>
        /// <param name="compCodes">The list of codes of the material components to remove</param>
        private void RemoveAllMaterialComponentUsages(ItemActivityDoc itemAct, List<string> compCodes)
        {
            int size = compCodes.Count;
            AssemblyContents mat;
            int index = 0;
            // This has the same loop rule as the labor version. Each pass either removes the
            // matching material assembly or advances index, and the loop stops when no assembly
            // exists at index.
            while (GetNthMaterialAssemblyFromItemAct(itemAct, index, out mat))
            {
                bool found = false;
                for (int i = 0; i < size; i++)
                {
                    if (compCodes[i] == mat.component)
                    {
                        RemoveMaterialAssemblyFromItemAct(itemAct, mat.component);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    index++; // only increment if not found, since the removal of an assembly automatically moves later assemblies down one in index
            }
        }
        
        #endregion

        #region EquipmentComponent
        /// <summary>
        /// Modifies the component code of an existing equipment component.
        /// Only modifies the component code so far. Description is updated
        /// by the items, labor copmonents that use the equipment component.
        /// This method has the side effect of modifying the component code
        /// of the given equipment component object.
        /// </summary>
        /// <param name="newCode">New code for equipment component</param>
        public void SetEquipmentComponentCode(EquipmentComponentDoc equCmp, string newCode)
        {
            // The old code is read from equCmp before SetRawCode overwrites it, so the cache can
            // find the entry to rename.
            _cache.ModifyEquCmpCode(equCmp.Code, newCode);
            equCmp.SetRawCode(newCode);
        }

        public bool GetEquipmentComponent(string code, out EquipmentComponentDoc doc)
        {
            EquipmentComponentsDoc equCmp = _plDoc.Components.EquipmentComponents;
            int ID = _cache.GetEquCmpIDFromCode(code);
            // A negative ID means the code is unknown to the cache. doc is set to null and false
            // is returned.
            if (ID < 0)
            {
                doc = null;
                return false;
            }
            // A new document object is filled by ID on each call, so callers never get a shared
            // instance.
            doc = new EquipmentComponentDoc();
            return equCmp.GetDocFromID(EquipmentComponentDoc.GetStringID(ID), doc);
        }

        /// <summary>
        /// Adds an equipment component to a price list, updating
        /// the cache in the process. The equipment component must
        /// have a unique component code already.
        /// </summary>
        /// <param name="componentDoc">Equipment component document to add</param>
        public void AddEquipmentComponent(EquipmentComponentDoc componentDoc)
        {
            EquipmentComponentsDoc equCmpDoc = _plDoc.Components.EquipmentComponents;
            // The new ID is one past the cache's last used equipment ID. The code is registered in
            // the cache before the document is added to the collection.
            int ID = _cache.LastUsedEquCmpID + 1; // this is guaranteed to be unused and no cache issue
            _cache.AddEquCmpCode(componentDoc.Code, ID); // only sets last used equ cmp ID if this succeeds

            // ID 0 marks the document as new for the Add call. The real ID is assigned only after
            // Add returns, matching the value the cache already holds for this code.
            componentDoc.ID = 0; // signal new
            equCmpDoc.Add(componentDoc);
            componentDoc.ID = ID;
        }

        /// <summary>
        /// Removes the equ cmp doc from the price list with the given code. 
        /// NOTE: this method is dangerous because it doesn't remove all usages of the equipment component code
        /// from item activities. So unless you do that, you'll get exceptions when saving the price list.
        /// </summary>
        /// <param name="code">Equ cmp code</param>
        public void RemoveEquipmentComponentNoItemAffect(string code)
        {
            EquipmentComponentDoc doc; 
            if (GetEquipmentComponent(code, out doc))
                RemoveEquipmentComponentNoItemAffect(doc);
        }

        /// <summary>
        /// Removes the given equ cmp doc from the price list. 
        /// NOTE: this method is dangerous because it doesn't remove all usages of the equipment component code
        /// from item activities. So unless you do that, you'll get exceptions when saving the price list.
        /// </summary>
        public void RemoveEquipmentComponentNoItemAffect(EquipmentComponentDoc doc)
        {
            // The code is removed from the cache before the last used ID is reset, and the
            // document itself is removed from the collection last.
            _cache.RemoveEquCmpCode(doc.Code);
            _cache.ResetLastUsedEquCmpID();
            _plDoc.Components.EquipmentComponents.Remove(doc);
        }

        /// <summary>
        /// Makes a duplicate of the given equipment component and returns it
        /// </summary>
        /// <param name="equCmp">Equipment component to duplicate</param>
        public EquipmentComponentDoc DuplicateEquipmentComponent(EquipmentComponentDoc equCmp)
        {
            // The free code is picked before the copy is added, so the cache never sees two
            // documents with the same code.
            string code = _cache.GetNextAvailEquCmpCode(equCmp.Code);

            var newEquCmp = new EquipmentComponentDoc(equCmp);
            newEquCmp.SetRawCode(code);

            this.AddEquipmentComponent(newEquCmp);
            return newEquCmp;
        }

        /// <summary>
        /// For an equipment component that may be associated with items/item activities,
        /// gives a list of the item activities that contain the equipment component.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the equipment component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="completeItemList">
        /// A complete list of items in the entire price list. If this is not given (i.e. null), then
        /// this function will call GetCompleteItemList to get it.
        /// </param>
        /// <param name="startIndex">
        /// Filter out all item activities from an index into the complete list of item activities.
        /// For example, to get all the item activities following the first 11, pass in 11.
        /// To get all of them, pass in 0.
        /// </param>
        /// <param name="count">
        /// The maximum number of item activities to get. To get everything starting from
        /// startIndex, pass in -1.
        /// </param>
        /// <param name="compCode">The component code of the equipment component to search for</param>
        public List<string> GetItemActivitiesUsingEquipmentComponent(FilterProgressInfo progInfo,
            string compCode, List<string> completeItemList, int startIndex, int count)
        {
            var compCodes = new List<string> { compCode };

            return GetItemActivitiesUsingEquipmentComponent(progInfo, compCodes, completeItemList, startIndex, count);
        }

        /// <summary>
        /// For a list of equipment components that may be associated with items/item activities,
        /// gives a list of item activities that contain any one of the equipment components in the given list.
        /// This function actually operates on the fact that the ALIAS column of the ItemAct table
        /// contains an encoded list of all comopnents used in each item activity, and does an SQLite search
        /// on it using a LIKE '%equipment/code%' clause.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the equipment component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="completeItemList">
        /// A complete list of items in the entire price list. If this is not given (i.e. null), then
        /// this function will call GetCompleteItemList to get it.
        /// </param>
        /// <param name="startIndex">
        /// Filter out all item activities from an index into the complete list of item activities.
        /// For example, to get all the item activities following the first 11, pass in 11.
        /// To get all of them, pass in 0.
        /// </param>
        /// <param name="count">
        /// The maximum number of item activities to get. To get everything starting from
        /// startIndex, pass in -1.
        /// </param>
        /// <param name="compCodes">The list of components codes of the equipment components to search for</param>
        public List<string> GetItemActivitiesUsingEquipmentComponent(FilterProgressInfo progInfo, 
            List<string> compCodes, List<string> completeItemList, int startIndex, int count)
        {
            return GetItemActivitiesUsingComponent(progInfo, COMPONENT_TYPE.EQUIPMENT, compCodes, completeItemList, startIndex, count);
        }

        /// <summary>
        /// Searches through all items and their item activities and returns true if any equipment components are found that
        /// have the given component code found in its component document.
        /// </summary>
        public bool DoAnyItemsUseEquipmentComponent(string compCode, List<string> completeItemList)
        {
            // "E" selects equipment assemblies in the shared search.
            return DoAnyItemsUseComponent("E", compCode, completeItemList);
        }

        public Dictionary<string, List<string>> GetItemsUsingEquipmentComponent(List<string> completeItemList)
        {
            // Equipment has no service-charge base, so the filter is always false.
            return GetItemsUsingComponentType("E", completeItemList, false);
        }

        /// <summary>
        /// Modifies an equipment component that may already be assigned to item activities,
        /// by changing its price (per hour) per its ownership cost setup or general markup. 
        /// If the equipment component is assigned to item activities, then every item activity
        /// using the equipment component will be updated with new unit prices.
        /// </summary>
        /// <param name="equDoc">gets the equ cmp unit price before you call this</param>
        /// <param name="notifyFunc">
        /// A function called when labor components are being affected. This function should be quick,
        /// because it is called in between long operations. This function should accept 3 arguments:
        /// a code indicating what step is being performed on how many labor components total, and the current
        /// number of components affected.
        /// </param>
        /// <param name="unitPrice">The new computed price of the equipment, priced per its unit (per hour)</param>
        /// <param name="keepItemUnitPrices">
        /// True to update item activities' sale price of item so as to keep
        /// the item's total costs above and underlying the same. False if
        /// the entire estimate can change its price (smaller or greater)
        /// based on the mods.
        /// </param>
        public void SetUnitPrice(EquipmentComponentDoc equDoc, ComponentModifyProgressNotify notifyFunc,
            double unitPrice, bool keepItemUnitPrices)
        {
            // set up update process

            _curModifyCmpNotify = notifyFunc;

            // get the item activities using the specified equipment component
            //
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_COMPONENTS;
            List<string> completeItemList = GetCompleteItemList();
            _curModifyCmpTotalCount = completeItemList.Count;
            var progInfo = new FilterProgressInfo(CmpFilterProgressFunc);

            var compCodes = new List<string> { equDoc.Code };
            // Passing startIndex 0 and count -1 returns every activity that uses this equipment.
            List<string> itemActivities = GetItemActivitiesUsingEquipmentComponent(progInfo, compCodes,
                    completeItemList, 0, -1);

            // get the unit prices
            List<double> unitPrices = null; // just avoid a silly error

            // Prices are captured before UnitPrice changes, because after the change the activity
            // totals would already include the new equipment price.
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
                _curModifyCmpTotalCount = itemActivities.Count;
                unitPrices = GetItemActivityUnitPrices(progInfo, itemActivities);
            }

            //update the component

            equDoc.UnitPrice = unitPrice; // prm changes to price

            // finally, update the unit prices of the item activities
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.SETTING_ITEM_PRICES;
                _curModifyCmpTotalCount = itemActivities.Count;
                SetUnitPrices(progInfo, itemActivities, unitPrices);
            }
        }

        public void RemoveEquipmentComponents(ComponentModifyProgressNotify notifyFunc, List<string> compCodes, bool keepItemUnitPrices)
        {
            int numCodes = compCodes.Count;
            // set up update process

            _curModifyCmpNotify = notifyFunc;

            // get the item activities using the specified equipment components
            //
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_COMPONENTS;
            List<string> completeItemList = GetCompleteItemList();
            _curModifyCmpTotalCount = completeItemList.Count;
            var progInfo = new FilterProgressInfo(CmpFilterProgressFunc);
            List<string> itemActivities = GetItemActivitiesUsingEquipmentComponent(progInfo, compCodes,
                    completeItemList, 0, -1);

            // get the unit prices
            List<double> unitPrices = null; // just avoid a silly error

            // Prices must be captured before the equipment usages are removed. Once removed, the
            // activities' old totals cannot be recovered.
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS;
                _curModifyCmpTotalCount = itemActivities.Count;
                unitPrices = GetItemActivityUnitPrices(progInfo, itemActivities);
            }


            //update the component
            _curModifyCmpStep = COMPONENT_MODIFY_STEP.REMOVING_COMPONENTS_FROM_ITEMS;
            // Usage removal visits every item, so the total is the full item count.
            _curModifyCmpTotalCount = completeItemList.Count;
            RemoveAllEquipmentComponentUsages(progInfo, compCodes);

            _curModifyCmpStep = COMPONENT_MODIFY_STEP.REMOVING_COMPONENTS;
            _curModifyCmpTotalCount = numCodes;
            for (int i = 0; i < numCodes; i++)
            {
                // Unknown codes, and codes repeated in the list, are skipped because
                // GetEquipmentComponent returns false for them.
                RemoveEquipmentComponentNoItemAffect(compCodes[i]);
                // The index is zero-based. The last notification reports numCodes - 1 against a
                // total of numCodes.
                if (notifyFunc != null)
                    notifyFunc(_curModifyCmpStep, i, _curModifyCmpTotalCount);
            }

            // finally, update the unit prices of the item activities
            if (keepItemUnitPrices)
            {
                _curModifyCmpStep = COMPONENT_MODIFY_STEP.SETTING_ITEM_PRICES;
                _curModifyCmpTotalCount = itemActivities.Count;
                SetUnitPrices(progInfo, itemActivities, unitPrices);
            }
        }

        /// <summary>
        /// Removes all equipment components with the given component code from every item activity that uses it.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the equipment component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="compCodes">The list of codes of the equipment component to remove from the items.</param>
        private void RemoveAllEquipmentComponentUsages(FilterProgressInfo progInfo, List<string> compCodes)
        {
            int itemsProcessed = 0;
            RemoveAllEquipmentComponentUsages(_plDoc.ItemTree.Items, progInfo, compCodes, ref itemsProcessed);
        }

        /// <summary>
        /// Recursive function to remove all equipment components with the given codes from an
        /// items collection.
        /// </summary>
        /// <param name="progInfo">
        /// Delegate function of type <see cref="FilterProgressInfo"/> to be called as each item is examined
        /// to accumulate the item activities using the equipment component. The function
        /// must accept one int argument which will represent the current number of items examined
        /// so far.
        /// </param>
        /// <param name="compCodes">The list of codes of the equipment components to remove from the items.</param>
        /// <param name="itemsProcessed">Current count of the number of items processed</param>
        private void RemoveAllEquipmentComponentUsages(ItemsDoc items, FilterProgressInfo progInfo,
            List<string> compCodes, ref int itemsProcessed)
        {

            HeaderDoc header;
            // Headers are recursed first, then the items at this level. The count passed by ref
            // accumulates across the whole tree.
            if (items.GetFirst(out header))
            {
                do
                {
                    RemoveAllEquipmentComponentUsages(header, compCodes);
                    RemoveAllEquipmentComponentUsages(header.Items, progInfo, compCodes, ref itemsProcessed);
                } while (items.GetNext(ref header));
            }

            ItemDoc item;
            if (items.GetFirst(out item))
            {
                do
                {
                    RemoveAllEquipmentComponentUsages(item, compCodes);
                    // Only items advance the progress count, because headers are not counted.
                    itemsProcessed++;
                    if (progInfo != null)
                        progInfo(itemsProcessed);
                } while (items.GetNext(ref item));
            }
        }

        /// <summary>
        /// Removes all equipment components with the given code from the item MEST activities.
        /// </summary>
        /// <param name="compCodes">The codes of the equipment components to remove from the MEST
        /// activities.
        /// </param>
        private void RemoveAllEquipmentComponentUsages(ItemDoc item, List<string> compCodes)
        {
            ItemActivityDoc itemAct;
            // The NoAncestors traversal limits this to the item's own activities.
            if (item.GetFirstNoAncestors(out itemAct))
            {
                do
                {
                    RemoveAllEquipmentComponentUsages(itemAct, compCodes);
                } while (item.GetNextNoAncestors(ref itemAct));
            }
        }

        /// <summary>
        /// Removes all equipment components with the given code from a MEST item activity.
        /// </summary>
        /// <param name="compCodes">The list of codes of the equipment components to remove</param>
        private void RemoveAllEquipmentComponentUsages(ItemActivityDoc itemAct, List<string> compCodes)
        {
            int size = compCodes.Count;
            AssemblyContents equ;
            int index = 0;
            // This has the same loop rule as the labor version. Each pass either removes the
            // matching equipment assembly or advances index, and the loop stops when no assembly
            // exists at index.
            while (GetNthEquipmentAssemblyFromItemAct(itemAct, index, out equ))
            {
                bool found = false;
                for (int i = 0; i < size; i++)
                {
                    if (compCodes[i] == equ.component)
                    {
                        RemoveEquipmentAssemblyFromItemAct(itemAct, equ.component);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    index++; // only increment if not found, since the removal of an assembly automatically moves later assemblies down one in index
            }
        }
        
        #endregion
    }
}
