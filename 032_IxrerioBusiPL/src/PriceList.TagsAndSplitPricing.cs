namespace Ixrerio.Busi.PL
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Sketch.Interface;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Class that contains a price list.
    /// </summary>
    public partial class PriceList : Sketch.Interface.IPriceList
    {
        /// <summary>
        /// This method will get the latest price list for the current profile levels in xm8State,
        /// if one exists.  Use when you want to get the latest price list associated with the
        /// current profile.  Typical usage:
        /// 
        ///   _pricelist = null;
        ///   Core.SettingsManager.SettingsCoreState.GetLatestPriceListAsync(xm8State, this.PriceListCompletionCallback);
        /// </summary>
        /// <param name="xm8State">Xm8State.</param>
        /// <param name="onComplete">User supplied callback when async operation is complete.
        /// Will be given the PriceList.</param>
        public static void GetLatestPriceListAsync([CanBeNull] IXm8State xm8State, [CanBeNull] Action<PriceList> onComplete)
        {
            // With no state the callback is never invoked, so callers waiting on onComplete get no
            // answer.
            if (xm8State == null)
            {
                return;
            }

            Ixrerio.Interface.ITables.IPriceList priceList = xm8State.Xm8Tables.PriceList;
            xm8State.GetPriceListProfilesAsync(true, profiles =>
                priceList.GetMostRecentlyModifiedPLAsync(new List<string>(profiles), name =>
                {
                    // No matching list, or a failed document load, is reported as a null PriceList
                    // through the same callback.
                    if (string.IsNullOrEmpty(name))
                    {
                        SysAction.RunAction(onComplete, (PriceList)null);
                    }
                    else
                    {
                        priceList.SelectDocAsync(name, (doc, reason) =>
                        {
                            if (doc == null)
                            {
                                SysAction.RunAction(onComplete, (PriceList)null);
                            }
                            else
                            {
                                SysAction.RunAction(onComplete, new PriceList(doc));
                            } }); } })); }

        /// <summary>
        /// This method will build the complete list of price list tags for the SketchUp items if
        /// we have not already built it.  It will return the list.
        ///
        /// The list value should not be changed outside of this class.
        /// </summary>
        /// <param name="listName">Tag name the SketchUp description items begin with of price
        /// list items.</param>
        /// <param name="profileCode">Profile code</param>
        /// <param name="translator">Translator the items show their names through</param>
        /// <returns>
        /// List of TagName, tag's value returned where the tag name is the SketchUp description
        /// items begin with of a price list item from all items.
        /// </returns>
        public SKDDItems GetTranslatedTaggedPLItemList(string listName, string profileCode, ISketchTranslator translator)
        {
            // This blocks while CategorizeItems is rebuilding (it resets _mre) and passes once the
            // event is set. The dictionary key combines the current UI culture with the list name,
            // for example "en-US|SKDDSR", so each culture keeps its own sorted copy.
            _mre.WaitOne();

            // Lazy load create the tagged price list items' list.
            if (_translatedSketchItemsLists == null)
            {
                _translatedSketchItemsLists = new Dictionary<string, SKDDItems>();
            }

            string translationCulture = Thread.CurrentThread.CurrentUICulture.Name;
            string translationListName = string.Format("{0}|{1}", translationCulture, listName);
            SKDDItems items;

            if (!_translatedSketchItemsLists.TryGetValue(translationListName, out items))
            {
                items = new SKDDItems(GetTaggedPLItemList(listName, profileCode, translator));
                // Sorting happens on the cached copy only. The untranslated list in
                // _sketchItemsLists keeps its original order.
                items.Sort(SKDDItemComparer.GetInstance());
                _translatedSketchItemsLists.Add(translationListName, items);
            }

            return items;
        }

        /// <summary>
        /// The same list for a core state: its profile code, and its translator, which Ixrerio's
        /// states hold as an ISketchTranslator.
        /// </summary>
        public SKDDItems GetTranslatedTaggedPLItemList(string listName, ICoreState coreState)
        {
            return GetTranslatedTaggedPLItemList(listName, coreState?.ProfileCode, coreState?.Translator as ISketchTranslator);
        }

        /// <summary>
        /// This method will build the complete list of price list tags for the SketchUp items if
        /// we have not already built it.  It will return the list.
        ///
        /// The list value should not be changed outside of this class.
        /// </summary>
        /// <param name="listName">Tag name the SketchUp description items begin with of price
        /// list items.</param>
        /// <param name="profileCode">Profile code</param>
        /// <param name="translator">Translator the items show their names through</param>
        /// <returns>
        /// List of TagName, tag's value returned where the tag name is the SketchUp description
        /// items begin with of a price list item from all items.
        /// </returns>
        public SKDDItems GetTaggedPLItemList(string listName, string profileCode, ISketchTranslator translator)
        {
            _mre.WaitOne();

            // Lazy load create the tagged price list items' list.
            if (_sketchItemsLists == null)
            {
                _sketchItemsLists = new Dictionary<string, SKDDItems>();
            }

            SKDDItems items;
            // For profiles "71" and "5R" the cache key gets the profile code appended, for example
            // "SKDDSR71". These profiles then get separate lists, because
            // ProcessSpecialProfileDefaultItem alters defaults for them.
            profileCode = profileCode ?? "";
            string sptag = "";
            if (IsSpecialProfile(profileCode))
            {
                sptag = profileCode;
            }

            string specialListName = listName + sptag;
            if (!_sketchItemsLists.TryGetValue(specialListName, out items))
            {
                // Populate sketch tags for old tag versions.
                if (_plDoc.PLInfo.SketchTagsVersion < 2)
                {
                    // Old-version tags are repopulated only when the special-profile tag changes.
                    // All ordinary profiles share the empty tag, so after the first run they do
                    // not repopulate again.
                    if (_prevProfileCode == null || _prevProfileCode != sptag)
                    {
                        PopulateTags pt = new PopulateTags();
                        pt.Process(this, profileCode);  // Only need for old tags.
                        _prevProfileCode = sptag;
                    }
                }

                if (_categorizedPlItems == null)
                {
                    CategorizeItems();
                }

                items = GetMatchingTagPriceListItems(listName, profileCode, translator);
                // An empty result is not cached, so the lookup repeats on later calls. A missing
                // category never reaches this point empty, because it returns a single NONE_OPTION
                // item.
                if (items.Count != 0)
                {
                    AddListToDictionaryCache(listName, items, profileCode, translator);
                }
            }

            return items;
        }

        private static bool IsSpecialProfile(string profileCode)
        {
            // The same profiles ProcessSpecialProfileDefaultItem alters defaults for.
            if (profileCode == "71" || profileCode == "5R")
            {
                return true;
            }

            return false;
        }

        private void CategorizeItems()
        {
            // The event is reset before the null check. If this method is entered while
            // _categorizedPlItems is already set, it returns with _mre still reset, and later
            // WaitOne calls will block.
            _mre.Reset();
            if (_categorizedPlItems != null)
            {
                return;
            }

            _categorizedPlItems = new List<CategorizedPLItems>();
            List<string> items = GetCompleteItemList();
            foreach (string item in items)
            {
                string cat;
                string sel;
                Item.ExtractCodePieces(item, out cat, out sel);
                ItemDoc itemDoc;
                if (GetItem(cat, sel, out itemDoc))
                {
                    TagCollection tags = new TagCollection(itemDoc.Tags);
                    if (tags.ContainsSketchTags())
                    {
                        foreach (Tag tag in tags)
                        {
                            // Only "SKDD..." tags become categories. SKDEFAULTS is excluded
                            // because it lists defaults, and "_MLID" tags are excluded because
                            // they carry multi-length grouping IDs rather than categories.
                            if (tag.Name.StartsWith("SKDD") && tag.Name != "SKDEFAULTS" && !tag.Name.EndsWith("_MLID"))
                            {
                                // New category tag.
                                string tgname = tag.Name;
                                bool bfound = false;
                                int n = 0;
                                // This is a linear search for an existing category. Cat, Sel and
                                // Items are appended together so that index i refers to the same
                                // item in all three.
                                for (; n < _categorizedPlItems.Count; n++)
                                {
                                    if (_categorizedPlItems[n].TagName == tgname)
                                    {
                                        bfound = true;
                                        break;
                                    }
                                }

                                if (bfound)
                                {
                                    _categorizedPlItems[n].Items.Add(itemDoc);
                                    _categorizedPlItems[n].Cat.Add(cat);
                                    _categorizedPlItems[n].Sel.Add(sel);
                                }
                                else
                                {
                                    CategorizedPLItems cpi = new CategorizedPLItems();
                                    cpi.TagName = tgname;
                                    cpi.Items.Add(itemDoc);
                                    cpi.Cat.Add(cat);
                                    cpi.Sel.Add(sel);
                                    _categorizedPlItems.Add(cpi);
                                }
                            }
                        }
                    }
                }
            }

            _mre.Set();
        }

        /// <summary>
        /// This method will return tagged items in the current price list that pertain to the
        /// SketchUp item.  If an item already exists in the opening, the opening item is returned.
        /// 
        /// Return is never null.
        /// </summary>
        /// <param name="listName">Tag name the SketchUp description items begin with of price
        /// list items.</param>
        /// <param name="profileCode">Profile code</param>
        /// <param name="translator">Translator</param>
        /// <returns>SKDDItem for the SketchUp item.  Never null.</returns>
        public SKDDItem GetTaggedPLSingleItem(string listName, string profileCode, ISketchTranslator translator)
        {
            SKDDItems items = GetTaggedPLItemList(listName, profileCode, translator);
            if (items.Count > 0)
            {
                return items[0];
            }

            // When nothing is found, a placeholder is returned flagged NotFoundInPL, so callers
            // never get null.
            return new SKDDItem(listName, string.Empty, translator)
                { NotFoundInPL = true };
        }

        /// <summary>
        /// This method will return the default persist name for a price list item.
        /// </summary>
        /// <param name="listName">Name of the sketch item group for the item.</param>
        /// <param name="profileCode">Profile code</param>
        /// <param name="translator">Translator</param>
        /// <returns>Persist name of the default item.</returns>
        public string GetDefaultPersistName(string listName, string profileCode, ISketchTranslator translator)
        {
            SKDDItems items = GetTaggedPLItemList(listName, profileCode, translator);
            foreach (SKDDItem item in items)
            {
                if (item.IsDefault)
                {
                    return item.PersistName;
                }
            }

            // With no explicit default, the order of preference is NONE, then AUTO, then the first
            // item. An empty list gives "".
            if (items.Count > 0)
            {
                if (SKDDTags.AddNoneOption(listName))
                {
                    return "NONE_OPTION";
                }

                if (SKDDTags.AddAutoOption(listName))
                {
                    return "AUTO_OPTION";
                }

                return items[0].PersistName;
            }

            return "";
        }

        private void AddListToDictionaryCache(string listName, SKDDItems values, string profileCode, ISketchTranslator translator)
        {
            if (listName == null || values == null || values.Count == 0)
            {
                return;
            }

            // AUTO is inserted first and NONE afterwards, both at index 0. When both apply, the
            // order ends up as NONE, AUTO, then the price list items.
            if (SKDDTags.AddAutoOption(listName) && !values.ContainsPersistName("AUTO_OPTION"))
            {
                SKDDItem pli = new SKDDItem(listName, "AUTO_OPTION", translator);
                values.Insert(0, pli);
            }

            if (SKDDTags.AddNoneOption(listName) && !values.ContainsPersistName("NONE_OPTION"))
            {
                SKDDItem pli = new SKDDItem(listName, "NONE_OPTION", translator);
                values.Insert(0, pli);
            }

            if (IsSpecialProfile(profileCode))
            {
                listName += profileCode;
            }

            // The key is suffixed the same way as in GetTaggedPLItemList, so later lookups hit it.
            // Dictionary.Add throws if the key already exists.
            _sketchItemsLists.Add(listName, values);
        }

        internal SKDDItems GetMatchingTagPriceListItems(string listName, string profileCode, ISketchTranslator translator)
        {
            _mre.WaitOne();

            SKDDItems pliItems = new SKDDItems();
            List<SKDDItem> addl = new List<SKDDItem>();
            List<string> relatedItemTags = new List<string>();
            string[] relatedItemTagsArray = SKDDTags.GetDDTagInfo(listName).RelatedItemTags;
            if (relatedItemTagsArray != null)
            {
                relatedItemTags.AddRange(relatedItemTagsArray);
            }

            CategorizedPLItems mipt = null;
            // A single pass finds the target category and gathers items for every related tag. It
            // stops early once the target is found and no related tags are left.
            for (int i = 0; i < _categorizedPlItems.Count; i++)
            {
                if (mipt == null && _categorizedPlItems[i].TagName == listName)
                {
                    mipt = _categorizedPlItems[i];
                }

                // The loop iterates over a copy so that matched names can be removed from
                // relatedItemTags without changing the collection being enumerated.
                List<string> names = new List<string>(relatedItemTags);
                foreach (string name in names)
                {
                    if (_categorizedPlItems[i].TagName == name)
                    {
                        addl.AddRange(LoadAdditionalItems(name, _categorizedPlItems[i], translator));
                        relatedItemTags.Remove(name);
                    }
                }

                if (mipt != null && relatedItemTags.Count == 0)
                {
                    break;
                }
            }

            if (mipt == null)
            {
                SKDDItem blank = new SKDDItem(listName, "NONE_OPTION", translator);
                pliItems.Add(blank);
                return pliItems;
            }

            for (int i = 0; i < mipt.Items.Count; i++)
            {
                ItemDoc item = mipt.Items[i];
                string cat = mipt.Cat[i];
                string sel = mipt.Sel[i];
                TagCollection tc = new TagCollection(item.Tags);
                Tag kt;
                tc.GetTagByName(listName, out kt);
                bool isDefault;
                // For profiles "71" and "5R", the fixed rules decide the default when they cover
                // this list. Otherwise the SKDEFAULTS tag decides, defaulting to false.
                if (!ProcessSpecialProfileDefaultItem(cat + sel, listName, profileCode, out isDefault))
                {
                    isDefault = false;
                    Tag utag;
                    if (tc.GetTagByName("SKDEFAULTS", out utag) && utag.TagStringValue != null)
                    {
                        SketchTagValues ste = new SketchTagValues(utag.TagStringValue);
                        isDefault = ste.Contains(listName);
                    }
                }

                string code = Item.BuildCode(cat, sel);

                Tag mlk;
                if (tc.GetTagByName(SKDDTags.GetMultiLengthTag(listName), out mlk))
                {
                    // Items that share a multi-length ID are merged into one SKDDItem, and each
                    // code is stored with its length. A later item's default flag overwrites the
                    // earlier one's.
                    SKDDItem mls = pliItems.FindMultiLengthID(mlk.TagStringValue);
                    if (mls == null)
                    {
                        string pname = kt.TagStringValue;
                        SKDDItem nitem;
                        // A tag value of empty or "1" counts as a plain flag rather than a display
                        // name, so the item gets an empty persist name.
                        if (string.IsNullOrEmpty(pname) || pname == "1")
                        {
                            nitem = new SKDDItem(listName, "", translator);
                        }
                        else
                        {
                            nitem = new SKDDItem(listName, pname, translator);
                            nitem.SetUntranslatedName(pname);
                        }

                        nitem.MultiLengthID = mlk.TagStringValue;
                        nitem.MultLengthItemCodes.Add(code, SKDDTags.GetItemLength(item));

                        nitem.IsDefault = isDefault;
                        nitem.LoadItemProperties(tc);
                        pliItems.Add(nitem);
                    }
                    else
                    {
                        mls.IsDefault = isDefault;
                        mls.MultLengthItemCodes.Add(code, SKDDTags.GetItemLength(item));
                    }
                }
                else
                {
                    SKDDItem nitem = new SKDDItem(listName, code, translator);
                    nitem.SetUntranslatedName(item.Description);
                    nitem.IsDefault = isDefault;
                    nitem.LoadItemProperties(tc);
                    pliItems.Add(nitem);
                }
            }

            foreach (SKDDItem pli in pliItems)
            {
                foreach (SKDDItem ai in addl)
                {
                    // An additional item attaches to every main item whose persist name occurs as
                    // a substring of its tag value.
                    if (ai.TagValue.Contains(pli.PersistName))
                    {
                        pli.AdditionalItems.Add(ai);
                    }
                }
            }

            return pliItems;
        }

        /// <summary>
        /// This method will check for and process special profiles. Special Profiles are
        /// profiles that will use different codes for items was are the same.
        /// </summary>
        /// <param name="code">This items code i.e. [STRRISER].</param>
        /// <param name="listName">The sketch/desc tag i.e. [SKDDSR].</param>
        /// <param name="profileCode">State profile code.</param>
        /// <param name="isDefault">True or False.</param>
        /// <returns>True if special profile code is found.</returns>
        public static bool ProcessSpecialProfileDefaultItem(string code, string listName, string profileCode, out bool isDefault)
        {
            isDefault = false;
            bool use71 = profileCode == "71";
            bool use5R = profileCode == "5R";

            if (!use71 && !use5R)
            {
                return false;
            }

            bool rc = false;
            if (use71)
            {
                switch (listName)
                {
                    case "SKDDRT":
                        isDefault = code == "STRTRD";
                        rc = true;
                        break;
                    case "SKDDSS":
                        isDefault = code == "STRSTR";
                        rc = true;
                        break;
                    case "SKDDSR":
                        isDefault = code == "STRRISER";
                        rc = true;
                        break;
                    // For SKDDFNC the return value is true only for FENCL6. Other fence codes fall
                    // back to the SKDEFAULTS tag, and FENCL6 itself is never the default.
                    case "SKDDFNC":
                        isDefault = false;
                        rc = code == "FENCL6";
                        break;
                }
            }

            if (use5R)
            {
                switch (listName)
                {
                    case "SKDDDP":
                        isDefault = code == "FRM5/4T8+" || code == "FRM5/4T10+" || code == "FRM5/4T12+" || code == "FRM5/4T14+" || code == "FRM5/4T16+";
                        rc = true;
                        break;
                    case "SKDDDJ":
                        isDefault = code == "FRM2X8X8T" || code == "FRM2X8X10T" || code == "FRM2X8X12T" || code == "FRM2X8X14T" || code == "FRM2X8X16T" || code == "FRM2X8X18T" || code == "FRM2X8X20T";
                        rc = true;
                        break;
                    case "SKDDDH":
                    case "SKDDDRC":
                        isDefault = code == "FRM2X4X8T" || code == "FRM2X4X10T" || code == "FRM2X4X12T" || code == "FRM2X4X14T" || code == "FRM2X4X16T" || code == "FRM2X4X18T" || code == "FRM2X4X20T";
                        rc = true;
                        break;
                }
            }

            return rc;
        }

        /// <summary>
        /// This function today only processes items that need and have mutliple
        /// options for items, such as bathroom vanity tops.  You can have multiple
        /// options that while different in name/cost' etc. have the same price
        /// list tag, like VTTOP.  You need to wrap each different name-cost-etc. under
        /// a multi-length ID tag, like VTTOPVTTOP1, so as to differentiate.
        /// </summary>
        /// <param name="tagName">Tag name, i.e. "SKDDCD".</param>
        /// <param name="items">Items pertaining to tag name.</param>
        /// <param name="translator">Translator</param>
        /// <returns>Items as list of Keyed list items.</returns>
        public static List<SKDDItem> LoadAdditionalItems(
                                            string tagName,
                                            CategorizedPLItems items,
                                            ISketchTranslator translator)
        {
            List<SKDDItem> sketchItems = new List<SKDDItem>();
            foreach (ItemDoc item in items.Items)
            {
                TagCollection tc = new TagCollection(item.Tags);
                Tag kt;
                if (tc.GetTagByName(tagName, out kt))
                {
                    SKDDItem pli = new SKDDItem(kt.Name, Item.BuildCode(item.Category, item.Selector), translator);
                    pli.TagValue = kt.TagStringValue;
                    pli.SetUntranslatedName(item.Description);
                    pli.LoadItemProperties(tc);
                    sketchItems.Add(pli);
                }
            }

            return sketchItems;
        }

        /// <summary>
        /// This method will get any item in the price list with the given key.  So long as you
        /// have the key, it will get an item with the key.  It will attempt to get a system
        /// item.  If it fails, it will munge the key into a user item key.
        ///
        /// It will not work if the price list is being created when this is being called.  It
        /// is safe to costum-build the list before using this to get an item.
        /// </summary>
        /// <param name="key">Category\Selector for a standard items, category\selector for a user item.</param>
        /// <returns>The item or whatever comes back with the key.</returns>
        public IPLItem GetPLItem(string key)
        {
            return GetItem(key);
        }

        /// <summary>
        /// The sketch definition of the item with the given code, read from its tags and sketch
        /// properties; null when the price list has no such item.
        /// </summary>
        public Sketch.CoreInterface.IItemDef2 GetItemDef(string code)
        {
            ItemDoc item = GetItem(code);
            return item == null ? null : new ItemDef2(item);
        }

        /// <summary>
        /// Loads the sketch definition of every item with its load messages on, and hands back
        /// their errors and warnings, each after the item's code.
        /// </summary>
        public void CheckSketchItems(out List<string> errors, out List<string> warnings)
        {
            errors = new List<string>();
            warnings = new List<string>();
            foreach (string code in GetCompleteItemList())
            {
                ItemDoc item = GetItem(code);
                ItemDef2 def = new ItemDef2(new TagCollection(item.Tags), item.SketchProperties, item.Unit, true);
                foreach (string msg in def.LoadErrors ?? new List<string>())
                {
                    errors.Add(code + ": " + msg);
                }

                foreach (string msg in def.LoadWarnings ?? new List<string>())
                {
                    warnings.Add(code + ": " + msg);
                }
            }
        }

        /// <summary>
        /// This method will get the item from the list of tagged price list items if the item
        /// has been added to the opening.
        /// </summary>
        /// <param name="algoTag">Tag of the calling algorithm method e.g. SKDDDH.</param>
        /// <param name="persistName">Persist name of the item as a string e.g. FJMSDK:6825WR.</param>
        /// <param name="profileCode">Profile code</param>
        /// <param name="translator">Translator</param>
        /// <returns>SKDDItem.  May be null.</returns>
        public SKDDItem GetDDItem(string algoTag, string persistName, string profileCode, ISketchTranslator translator)
        {
            if (!string.IsNullOrEmpty(persistName))
            {
                SKDDItems items = GetTranslatedTaggedPLItemList(algoTag, profileCode, translator);
                return items.FindPersistName(persistName);
            }

            return null;
        }

        /// <summary>
        /// Splits off the price list into a composite object.  Exports the object fields
        /// that we want to separate, then strips them from the main object.  The object
        /// will be completely changed, as if it is being created for the first time.
        /// </summary>
        /// <param name="includeCodes">True to include the component codes.</param>
        /// <param name="newSplitPL">Returned built new SplitPl</param>
        public void SplitPricing(bool includeCodes, out SplitPricingPLDoc newSplitPL)
        {
            // This is a hack, we need to do this for materials too.
            LaborComponentsDoc laborComps = _plDoc.Components.LaborComponents;
            LaborComponentDoc lc;
            if (laborComps.GetFirst(out lc))
            {
                do
                {
                    // Every labor component's workers comp type is stored raw first. This runs
                    // before the labor extractor reads WorkersCompType and before EmptyCosts
                    // clears it.
                    lc.SetRawWorkersCompType(lc.WorkersCompType);
                }
                while (laborComps.GetNext(ref lc));
            }

            // Begin the split
            newSplitPL = new SplitPricingPLDoc();
            // The split copy takes PLInfo, BurdenTaxes and Jurisdictions before they are reset on
            // _plDoc a few lines below. Swapping that order would copy empty sections.
            newSplitPL.PLInfo.Assign(_plDoc.PLInfo);   // Copy all this stuff for AII fields like update date etc.
            newSplitPL.BurdenTaxes.Assign(_plDoc.BurdenTaxes);
            newSplitPL.Jurisdictions.Assign(_plDoc.Jurisdictions);

            ExtractMaterialComponentPricing(newSplitPL, _plDoc.Components.MaterialComponents, includeCodes);
            ExtractLaborComponentPricing(newSplitPL, _plDoc.Components.LaborComponents, includeCodes);
            ExtractEquipmentComponentPricing(newSplitPL, _plDoc.Components.EquipmentComponents, includeCodes);
            ExtractItemPricing(newSplitPL, includeCodes);
            ExtractLaborMinimimAmounts(newSplitPL, _plDoc.Minimums, includeCodes);

            // We want to keep everything in place but the actual prices.
            _plDoc.PLInfo.Assign(new PLInfoDoc());
            _plDoc.BurdenTaxes.Assign(new BurdenTaxesDoc());
            _plDoc.Jurisdictions.Assign(new JurisdictionsDoc());

            // The CRC is taken after PLInfo, BurdenTaxes and Jurisdictions are reset and every
            // extractor has emptied its prices, so it covers only the price-free structure.
            // Combine compares this value against the stripped document, so moving this line above
            // any of the resets or extractions would make every later Combine fail.
            uint pricingOrderedCrc = _plDoc.GetOrderedCRCDepricated();
            newSplitPL.SharedCRC = pricingOrderedCrc;
        }

        private static void ExtractMaterialComponentPricing(SplitPricingPLDoc splitPL, MaterialComponentsDoc matCmps, bool includeCodes)
        {
            System.Text.StringBuilder lineBuilder = new System.Text.StringBuilder(20000);
            bool first = true;
            MaterialComponentDoc mc;
            if (matCmps.GetFirst(out mc))
            {
                do
                {
                    if (!first)
                    {
                        lineBuilder.Append(",");
                    }
                    else
                    {
                        first = false;
                    }

                    if (includeCodes)
                    {
                        lineBuilder.Append(mc.Code);
                        lineBuilder.Append("|");
                    }

                    // This is a hack to make this function perform faster, but it brings problems if PL is not saved.
                    // This would ensure locks are not hit but would also affect the PL if pricingDoc.Save is not called.
                    double unitPrice = mc.UnitPrice;

                    // Zero is written as an empty field so that the separator keeps its position
                    // while the string stays short.
                    if (SysMath.CompareDoubles(unitPrice, 0) != 0)
                    {
                        lineBuilder.Append(unitPrice.ToString());
                    }

                    // Costs are cleared in the live document as they are exported. After
                    // SplitPricing, this price list carries no material prices until Combine puts
                    // them back.
                    mc.EmptyCosts();
                }
                while (matCmps.GetNext(ref mc));
            }

            splitPL.MaterialComponentPricesStr = lineBuilder.ToString();
        }

        private static void ExtractLaborComponentPricing(SplitPricingPLDoc splitPL, LaborComponentsDoc labCmps, bool includeCodes)
        {
            System.Text.StringBuilder lineBuilder = new System.Text.StringBuilder(5000);
            bool first = true;
            LaborComponentDoc lc;
            if (labCmps.GetFirst(out lc))
            {
                do
                {
                    if (!first)
                    {
                        lineBuilder.Append(",");
                    }
                    else
                    {
                        first = false;
                    }

                    if (includeCodes)
                    {
                        lineBuilder.Append(lc.Code);
                        lineBuilder.Append("|");
                    }

                    // This is a hack to make this function perform faster, but it brings problems if PL is not saved.
                    // This would ensure locks are not hit but would also affect the PL if pricingDoc.Save is not called.
                    double labBase = lc.LabBase;
                    double labMarkup = lc.LabMarkup;
                    int wct = (int)lc.WorkersCompType;
                    double wca = lc.WorkersCompAmount;
                    double fbp = lc.FringeBenefitsPercent;
                    double fba = lc.FringeBenefitsAmount;
                    double glp = lc.GeneralLiabilityPercent;

                    // Each labor entry always has seven '|'-separated fields in a fixed order:
                    // base, markup, workers comp type, workers comp amount, fringe percent, fringe
                    // amount and liability percent. A zero leaves its field empty, for example
                    // "12.5|||||| " becomes "12.5||||||" for a base-only component. The reader
                    // must use the same order.
                    if (SysMath.CompareDoubles(labBase, 0) != 0)
                    {
                        lineBuilder.Append(labBase.ToString());
                    }

                    lineBuilder.Append('|');
                    if (SysMath.CompareDoubles(labMarkup, 0) != 0)
                    {
                        lineBuilder.Append(labMarkup.ToString());
                    }

                    lineBuilder.Append('|');
                    if (wct != 0)
                    {
                        lineBuilder.Append(wct.ToString());
                    }

                    lineBuilder.Append('|');
                    if (SysMath.CompareDoubles(wca, 0) != 0)
                    {
                        lineBuilder.Append(wca.ToString());
                    }

                    lineBuilder.Append('|');
                    if (SysMath.CompareDoubles(fbp, 0) != 0)
                    {
                        lineBuilder.Append(fbp.ToString());
                    }

                    lineBuilder.Append('|');
                    if (SysMath.CompareDoubles(fba, 0) != 0)
                    {
                        lineBuilder.Append(fba.ToString());
                    }

                    lineBuilder.Append('|');
                    if (SysMath.CompareDoubles(glp, 0) != 0)
                    {
                        lineBuilder.Append(glp.ToString());
                    }

                    lc.EmptyCosts();
                }
                while (labCmps.GetNext(ref lc));
            }

            splitPL.LaborComponentPricesStr = lineBuilder.ToString();
        }

        private static void ExtractEquipmentComponentPricing(
                                    SplitPricingPLDoc splitPL, 
                                    EquipmentComponentsDoc equCmps, 
                                    bool includeCodes)
        {
            System.Text.StringBuilder lineBuilder = new System.Text.StringBuilder(1000);
            bool first = true;
            EquipmentComponentDoc ec;
            if (equCmps.GetFirst(out ec))
            {
                do
                {
                    if (!first)
                    {
                        lineBuilder.Append(",");
                    }
                    else
                    {
                        first = false;
                    }

                    if (includeCodes)
                    {
                        lineBuilder.Append(ec.Code);
                        lineBuilder.Append("|");
                    }

                    // This is a hack to make this function perform faster, but it brings problems if PL is not saved.
                    // This would ensure locks are not hit but would also affect the PL if pricingDoc.Save is not called.
                    double unitPrice = ec.UnitPrice;

                    if (SysMath.CompareDoubles(unitPrice, 0) != 0)
                    {
                        lineBuilder.Append(unitPrice.ToString());
                    }

                    ec.EmptyCosts();
                }
                while (equCmps.GetNext(ref ec));
            }

            splitPL.EquipmentComponentPricesStr = lineBuilder.ToString();
        }

        private void ExtractItemPricing(SplitPricingPLDoc splitPL, bool includeCodes)
        {
            System.Text.StringBuilder lineBuilder = new System.Text.StringBuilder(30000);
            bool first = true;
            List<string> items = GetCompleteItemList();

            int count = items.Count;
            for (int i = 0; i < count; i++)
            {
                string item = items[i];
                string cat;
                string sel;
                Item.ExtractCodePieces(item, out cat, out sel);
                ItemDoc itemDoc;
                // The return value is not checked here. itemDoc must be non-null for every code in
                // GetCompleteItemList, or GetFirst below will throw.
                GetItem(cat, sel, out itemDoc);

                ItemActivityDoc ia;
                if (itemDoc.GetFirst(out ia))
                {
                    do
                    {
                        double marketConditions = ia.MarketConditions;

                        if (includeCodes)
                        {
                            // When codes are included, only activities with a non-zero market
                            // condition are written, each as "cat/sel/act code|value". Without
                            // codes, every activity gets a slot, empty for zero, so that position
                            // alone identifies the activity.
                            if (SysMath.CompareDoubles(marketConditions, 0) != 0)
                            {
                                if (!first)
                                {
                                    lineBuilder.Append(",");
                                }
                                else
                                {
                                    first = false;
                                }

                                string code = Item.BuildCode(cat, sel, ia.Act);
                                lineBuilder.Append(code);
                                lineBuilder.Append("|");
                                lineBuilder.Append(marketConditions.ToString());
                                // The value is emptied only once it has been written out. A zero
                                // value is left in place in both formats.
                                ia.EmptyMarketConditions();
                            }
                        }
                        else
                        {
                            if (!first)
                            {
                                lineBuilder.Append(",");
                            }
                            else
                            {
                                first = false;
                            }

                            if (SysMath.CompareDoubles(marketConditions, 0) != 0)
                            {
                                lineBuilder.Append(marketConditions.ToString());
                                ia.EmptyMarketConditions();
                            }
                        }
                    }
                    while (itemDoc.GetNext(ref ia));
                }
            }

            splitPL.ItemPricesStr = lineBuilder.ToString();
        }

        /// <summary>
        /// This does not include MDS minimums.  The minimums are hierarchical by activity, as is the original in PLDoc.
        /// </summary>
        private static void ExtractLaborMinimimAmounts([NotNull] SplitPricingPLDoc splitPL, [NotNull] PlMinimumsDoc labMins, bool includeCodes)
        {
            System.Text.StringBuilder lineBuilder = new System.Text.StringBuilder(30000);
            bool first = true;
            PlMinimumDoc mi;
            if (labMins.GetFirst(out mi))
            {
                do
                {
                    if (!first)
                    {
                        lineBuilder.Append(",");
                    }
                    else
                    {
                        first = false;
                    }

                    if (includeCodes)
                    {
                        lineBuilder.Append(mi.GetKey());
                        lineBuilder.Append("|");
                    }

                    // This is a hack to make this function perform faster, but it brings problems if PL is not saved.
                    // This would ensure locks are not hit but would also affect the PL if pricingDoc.Save is not called.
                    double amt = mi.Amount;
                    if (SysMath.CompareDoubles(amt, 0) != 0)
                    {
                        lineBuilder.Append(mi.Amount.ToString());
                    }

                    mi.EmptyAmount();
                }
                while (labMins.GetNext(ref mi));
            }

            splitPL.LaborMinimumAmountsStr = lineBuilder.ToString();
        }

        /// <summary>
        /// Combines a pricing doc with this WebAPI document.  The resulting document will match the pricing in
        /// the supplied WebAPI doc, it will not matter what the transient WebAPI doc is after Combine.
        /// 
        /// If you want to create an object A, that is the same as object B, just create a transient B0, then
        /// split the object import B0 and export B1, to create B, then do A.Combine(ref B2, should be same as B).
        /// </summary>
        /// <param name="splitPL">Split PL with settings only.</param>
        /// <returns>True or False.</returns>
        public bool Combine(SplitPricingPLDoc splitPL)
        {
            // Combine only proceeds when the structure matches the one the split was taken from. A
            // mismatch means the positional price strings would land on the wrong components, so
            // false is returned before anything is changed.
            if (_plDoc.GetOrderedCRCDepricated() != splitPL.SharedCRC)
            {
                return false;
            }

            // MDS set pricing doc price settings before parent doc is put together.
            _plDoc.PLInfo.Assign(splitPL.PLInfo);   // Copy all this stuff for AII fields like update date etc.
            _plDoc.BurdenTaxes.Assign(splitPL.BurdenTaxes);
            _plDoc.Jurisdictions.Assign(splitPL.Jurisdictions);

            // The fill steps run in order and stop at the first failure. PLInfo, BurdenTaxes,
            // Jurisdictions and any earlier sections will already have been overwritten when false
            // is returned.
            if (!FillMaterialComponentPricing(splitPL, _plDoc.Components.MaterialComponents))
            {
                return false;
            }

            if (!FillLaborComponentPricing(splitPL, _plDoc.Components.LaborComponents))
            {
                return false;
            }

            if (!FillEquipmentComponentPricing(splitPL, _plDoc.Components.EquipmentComponents))
            {
                return false;
            }

            if (!FillItemPricing(splitPL))
            {
                return false;
            }

            if (!FillLaborMinimumAmounts(splitPL, _plDoc.Minimums))
            {
                return false;
            }

            return true;
        }

        private static bool FillMaterialComponentPricing(SplitPricingPLDoc splitPL, MaterialComponentsDoc matCmps)
        {
            string[] priceStrings = splitPL.MaterialComponentPricesStr.Split(',');

            int count = priceStrings.Length;
            // A string with no commas still splits into one element, so an empty price string
            // gives a count of 1. With zero components it is taken as no elements, so the
            // count == 0 branch is reached.
            if (count == 1 && priceStrings[0].Length == 0 && matCmps.Count == 0)
            {
                count = 0;
            }

            if (matCmps.Count != count)
            {
                return false;
            }

            if (count == 0)
            {
                return true;
            }

            MaterialComponentDoc mc;
            // The format is decided from the first entry alone. A '|' there means the split was
            // made with includeCodes, so every entry is read as "code|price". Otherwise the
            // entries are bare prices matched by position in enumeration order.
            if (priceStrings[0].IndexOf('|') >= 0)
            {
                SysDictionary<string> codesSeen = new SysDictionary<string>();
                for (int i = 0; i < count; i++)
                {
                    string[] pieces = priceStrings[i].Split('|');

                    // We need to ensure that the split pricing doc is in the right hierarchical order
                    string code = pieces[0];
                    if (!matCmps.Get(code, out mc))
                    {
                        return false;
                    }

                    // A repeated code is rejected. Together with the count check, this means each
                    // component is priced exactly once.
                    if (codesSeen.Contains(code))
                    {
                        return false;
                    }

                    codesSeen.Add(code);

                    string val = pieces[1];
                    double v1;
                    // An empty value, written by the extractor for a zero price, does not parse.
                    // In that case the emptied price is left as it stands.
                    if (SysConvert.StringToDouble(val, out v1))
                    {
                        // Prices are rounded to 3 decimals on the way back in. For example,
                        // 12.34567 is stored as 12.346.
                        mc.UnitPrice = SysMath.Round(v1, 3);
                    }
                }
            }
            else
            {
                int index = 0;
                if (matCmps.GetFirst(out mc))
                {
                    do
                    {
                        // Entries are consumed in the same GetFirst/GetNext order the extractor
                        // wrote them. The earlier count check keeps index within the array bounds.
                        string val = priceStrings[index++];
                        double v1;
                        if (SysConvert.StringToDouble(val, out v1))
                        {
                            mc.UnitPrice = SysMath.Round(v1, 3);
                        }
                    }
                    while (matCmps.GetNext(ref mc));
                }
            }

            return true;
        }
    }
}
