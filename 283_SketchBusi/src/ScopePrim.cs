/*
 * Scoping of one line item (_pItem, plus optional related items) onto a set of selected variable
 * references on sketch objects. Scope first calls ItemMatch. If the item's like line items in the
 * selections' groups already reference a selected variable, those references are removed;
 * otherwise AddItem builds a calc from the selections (or from the locked variable) and adds or
 * merges line items through the document host. LoadHighlightedObjects precomputes _matchingItems
 * for the current view level, and DisplayTemp draws them and then highlights the selections.
 * ItemMatch results are cached per item in _variableRefCache, and every change to _selections
 * clears that cache, so selections must be set before matching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Data.Res;

namespace Sketch.Busi
{
    [Serializable]
    public class ScopePrim : EditPrimitive, IScopePrim
    {
        #region Private Members

        private ISketchTransferItemDoc _pItem = null; // current scoped item
        private readonly List<ISketchTransferItemDoc> _relatedItems; // the second, third, etc items that are scoped
        private readonly VariableRefs _selections = new VariableRefs();// current objects scoped
        private readonly VariableRefs _matchingItems = new VariableRefs();// == variables that match the selections for the current scoped item. Items from objects in any sublevels (above or below the current view) must be included.
        private bool _locked = false; // item is locked to a variable
        /// <summary>
        /// Text given to LockVariable. AddItem uses it as the calc and GetToolTipText shows it as
        /// the tooltip, but only while _locked is true. UnLockVariable resets it to empty.
        /// </summary>
        private string _lockedVar = "";
        /// <summary>
        /// Captured by the Item setter from the item's Calc at the moment of assignment and
        /// returned unchanged by GetOrigCalc; nothing else in this class writes it.
        /// </summary>
        private string _origCalc = "";
        /// <summary>
        /// Mirrors the view's DF_UNDERLAY flag and is refreshed in LoadHighlightedObjects and
        /// HighlightSelections. AddItem refuses an item whose calc is a below-stair variable while
        /// this is false, so its value depends on which of those ran last.
        /// </summary>
        private bool _showUnderlay;
        /// <summary>
        /// One calc per selection group, built by GetItemGroups as the ' + ' sum of the group's
        /// attaching variables. pRef is the selection last accepted when the group was built, and
        /// it may be null or carried over from an earlier group.
        /// </summary>
        private class ItemGroup
        {
            public String calc;
            public VariableRef pRef;
        }

        //This cache was added to optimize performance when using the ScopePrim from the .NET codebase.
        //It is necessary because the ScopePrim object has state that can change and this could lead 
        //to behavioral changes in this method if it is called twice from the same objects.  It was 
        //determined that it is much better to cache and reuse past results rather than compute
        //again with (potentially) different result.
        private readonly Dictionary<ISketchTransferItemDoc, List<VariableRef>> _variableRefCache;

        #endregion

        #region Private Functions

        /// <summary>
        /// Creates the primitive with the scope edit type. Selections, matches and the lock all
        /// start empty, and Item must be assigned before the methods that read _pItem are used.
        /// </summary>
        public ScopePrim(Document doc, bool isMetric)
            : base(SKT_EP_TYPE.EPT_SCOPE, doc)
        {
            _relatedItems = new List<ISketchTransferItemDoc>();
            _variableRefCache = new Dictionary<ISketchTransferItemDoc, List<VariableRef>>();  //Added to optimize performance in ItemMatch()
            // Stored in the base-class field; AddItem reads it to reject SQ and SY as locked
            // variables in metric mode.
            _isMetric = isMetric;
        }

        /// <summary>
        /// Public reset of the selection set. Dropping the cache here keeps ItemMatch from
        /// returning matches that were computed for the old selections.
        /// </summary>
        public void ClearSelections()
        {
            _selections.Clear();
            ClearVariableRefCache();
        }

        /// <summary>
        /// Every change to _selections goes through one of these helpers, so the ItemMatch cache is
        /// always invalidated together with the selection set.
        /// </summary>
        private void AddSelection(VariableRef sel)
        {
            _selections.Add(sel);
            ClearVariableRefCache();
        }

        private void AddSelections(VariableRefs selections)
        {
            _selections.AddRange(selections);
            ClearVariableRefCache();
        }

        private void ClearVariableRefCache()
        {
            _variableRefCache.Clear();
        }
        #endregion

        #region IScopePrim Members

        /// <summary>
        /// Draws the precomputed _matchingItems, so LoadHighlightedObjects must have run first, and
        /// then highlights the current selections. Fill alpha is raised to fully opaque while the
        /// matches draw and set to 200 afterwards.
        /// </summary>
        public void DisplayTemp(DisplayParams dp)
        {
            //The top level wire selections are filled with red color. 
            SktMath.ClearFlag(ref dp.dispFlags, DisplayFlags.DRAW_UNSET);//You need to tell the code that it can fill.
            SktMath.SetFlag(ref dp.dispFlags, DisplayFlags.DRAW_SET_UNREAD);//must support fill transparency

            dp.engine.SetFillAlpha(255);

            foreach (VariableRef pVar in _matchingItems)
            {
                //display the dim only, not the pSel because the pSel might be subsets of the dim is an idem like wires, or a line on a wire
                dp.attachRef.var = pVar.var; // must set the attach ref because this stuff relies on this for display 
                // A roof wire face in wire-face group mode draws only its transparent fill;
                // otherwise it uses its scope drawing. Every other matched object uses its normal
                // plan display, with the attach ref already pointing at the matched variable.
                if (pVar.pDim.IsA(TypeID.RoofWireFace))
                {
                    RoofWireFace pRwf = (RoofWireFace)pVar.pDim;
                    if (pRwf.IsWireFaceGroupMode)
                    {
                        // this will call polygon->fill when wireGroupMode is true..
                        pRwf.PlanDisplayOnlyFillTransparent(dp);
                    }
                    else
                    {
                        pRwf.ScopePlanDisplay(dp);
                    }
                }
                else
                    pVar.pDim.PlanDisplay(dp);
            }

            dp.engine.SetFillAlpha(200);//reset back to normal
            SktMath.ClearFlag(ref dp.dispFlags, DisplayFlags.DRAW_SET_UNREAD);//must support fill transparency

            // highlights 
            HighlightSelections(dp);
        }

        /// <summary>
        /// Rebuilds _matchingItems for the view's level. It keeps the objects whose group the host
        /// reports as holding a duplicate of _pItem, turns each kept group's variables into
        /// selections, and collects the ItemMatch results. _selections is used as scratch space and
        /// is cleared at the end, so any selections held before the call are lost and must be set
        /// again with SetSelections afterwards.
        /// </summary>
        public void LoadHighlightedObjects(DisplayParams dp)
        {
            _matchingItems.Clear();
            ClearVariableRefCache();

            //need item to be set
            if (_pItem == null)
                return;

            // Captured here so that AddItem, called later, knows whether below-stair calcs may be
            // placed.
            _showUnderlay = dp.view.IsDisplayFlagOn(DisplayFlags.DF_UNDERLAY);

            //if you're looking at an images for example, the level ID is 0, because
            // there is no view
            SktID levelId = dp.view.LevelID;
            IEnumerable<Dimensioned> dims;
            // With no valid level ID the object list stays empty, so no group is tested and
            // _matchingItems stays empty.
            if(levelId.IsValid())
            {
                Level pLevel = _doc.GetByID<Level>(levelId);
                // Elevation views with display flag 64 set walk the level's structure recursively.
                // Every other view takes the level object itself plus everything below it, so
                // variables that belong to the level also become selections.
                if (dp.view.Type == View.ViewType.Elevation && dp.view.IsDisplayFlagOn(64u))
                {
                    // panel views are guaranteed to have the same view level as the level, so just run a full recursive
                    // loop in all Dimenioned items below the level.
                    dims = pLevel.GetStructure().AllRecursive<Dimensioned>();
                }
                else
                {
                    //pRoot variable needs to be put in the selections, because we need to 
                    //Add the pRoot matching items because this function does not go through the
                    //roots level group filter colection and its matched items could never get into the 
                    //scoped matched collection and its sublevels and other levels wont get scoped
                    dims = new List<Dimensioned> { pLevel };
                    dims = dims.Concat(pLevel.AllRecursive<Dimensioned>());
                }
            }
            else
            {
                dims = new List<Dimensioned>();
            }

            IHost pHost = _doc.Host;
            HashSet<int> grpIds = new HashSet<int>();
            HashSet<int> validGroups = new HashSet<int>();
            var grpIdToDim = new Dictionary<int, List<Dimensioned>>(); 
            // First pass: objects are bucketed by group ID. IsDuplicateItem is asked only until a
            // group passes once; after that, validGroups answers without calling the host. Only
            // objects of passing groups are stored, and a failing group still gets an empty list.
            foreach (Dimensioned pDim in dims)
            {
                int grpId = pDim.GetGroup().GrpID;
                grpIds.Add(grpId);
                List<Dimensioned> objVarList;
                if (!grpIdToDim.TryGetValue(grpId, out objVarList))
                {
                    objVarList = new List<Dimensioned>();
                    grpIdToDim.Add(grpId, objVarList);
                }
                if ((validGroups.Contains(grpId)) || (pHost.IsDuplicateItem((uint)grpId, _pItem)))
                {
                    validGroups.Add(grpId);
                    objVarList.Add(pDim);
                }
            }
            
            // Second pass, one group at a time. Selections are reset for each group, so ItemMatch
            // searches only that group's line items, and each matching run starts with an empty
            // cache.
            foreach (int grp in grpIds)
            {
                List<Dimensioned> objVarList;
                if (grpIdToDim.TryGetValue(grp, out objVarList))
                {
                    ClearSelections();
                    foreach (Dimensioned dim in objVarList)
                    {
                        // GetVariableDefs may return null, and such an object contributes no
                        // selections.
                        VariableDefs vds = dim.GetVariableDefs(false, false);
                        if (vds != null)
                        {
                            for (int i = 0; i < vds.Count; i++)
                            {
                                // Each variable is added in its raw, short and long formatted
                                // forms, so a calc token written in any of those forms can match
                                // in ItemMatch. The three references may be equal strings.
                                string var = vds[i].name;
                                string shortVar = dim.FormatShortVarName(var);
                                string longVar = dim.FormatLongVarName(var);
                                AddSelection(dim.CreateVariableRef(var));
                                AddSelection(dim.CreateVariableRef(shortVar));
                                AddSelection(dim.CreateVariableRef(longVar));
                            }
                        }
                    }

                    // A group whose objects gave no variable definitions is skipped; with empty
                    // selections ItemMatch would return null anyway.
                    if (_selections.Count > 0)
                    {
                        List<VariableRef> sels = ItemMatch();
                        if (sels != null)
                        {
                            //SKCIR-2605: When we scope items, we need to handle showing related lines on 
                            //shared roof face walls like we do when we really edit items.
                            foreach (VariableRef varRef in sels)
                            {
                                // For a Roof2 with sub-faces, a matched face variable is parsed
                                // with the pattern F, digits, then SQ, SF or M2. For example, F3SQ
                                // gives the digit text 3 for the face ID. Every other roof that
                                // shares that face is appended to the match's otherDims.
                                if (varRef.pDim != null && varRef.pDim.IsA(TypeID.Roof2))
                                {
                                    Roof2 roof = (Roof2)varRef.pDim;
                                    if (roof.GetSubFaceCount() > 0)
                                    {
                                        Match match = Regex.Match(varRef.var, @"F(\d+)(SQ|SF|M2)");
                                        SktFaceID faceID;
                                        if (match.Success && IDMethods.TryParse(match.Groups[1].Value, out faceID))
                                        {
                                            foreach (Roof2 otherRoof in roof.GetOtherRoofsWithSharedFace(faceID))
                                                varRef.otherDims.Add(otherRoof);
                                        }
                                    }
                                }
                            }
                            // sels is the list object stored in the cache; only its entries are
                            // copied here, so clearing the cache later does not empty
                            // _matchingItems.
                            _matchingItems.AddRange(sels);
                        }
                    }
                }
            }

            ClearSelections();
        }

        /// <summary>
        /// Toggles the item on the current selections. When ItemMatch finds references, the tooltip
        /// text is computed first, while the matches still exist; then each reference is removed,
        /// the related items are handled, and a delete-success result carrying that text is
        /// returned. With no match, control falls through to AddItem.
        /// </summary>
        public Result Scope(out uint updateFlags)
        {
            updateFlags = 0;
            List<VariableRef> ItemRefs = ItemMatch();
            if (ItemRefs != null)
            {
                string toolTip;
                GetToolTipText(out toolTip, ItemRefs);
                foreach (VariableRef pSel in ItemRefs)
                {
                    // RemoveItem unformats pSel.var in place. Passing a new reference built from
                    // the match leaves the entries of ItemRefs unchanged while the loop is still
                    // walking them.
                    VariableRef tmpPSel = pSel.pDim.CreateVariableRef(pSel.var);
                    RemoveItem(tmpPSel, pSel.pItem, ref updateFlags);
                }

                // Related items are matched against the same selections only after the primary
                // item's references are gone.
                RemoveRelatedItems(ref updateFlags);
                string str = RC.GetStr("SKSCOPE2_REMOVE_ITEMS");
                //this will remove all items that are scoped.... matching the primary item only! 
                str = str.Replace("{0}", toolTip);
                Result result = new Result();
                result.Set(ResultCodes.RC_SCOPE_DEL_SUCCESS, str);
                return result;
            }
            return AddItem(out updateFlags);
        }

        /// <summary>
        /// Repeats the primary removal for each related item. ItemMatch(item) gives each item its
        /// own cache entry, and an item with no reference to a selected variable returns null and
        /// is skipped.
        /// </summary>
        private void RemoveRelatedItems(ref uint updateFlags)
        {
            foreach (ISketchTransferItemDoc item in _relatedItems)
            {
                List<VariableRef> sameItemRefs = ItemMatch(item);
                if (sameItemRefs != null)
                {
                    foreach (VariableRef pSel in sameItemRefs)
                    {
                        VariableRef tmpPSel = pSel.pDim.CreateVariableRef(pSel.var);
                        RemoveItem(tmpPSel, pSel.pItem, ref updateFlags);
                    }
                }
            }
        }

        /// <summary>
        /// True when a remove would act, that is, when the primary item already references at least
        /// one selected variable; this reuses the cached ItemMatch result.
        /// </summary>
        public bool ValidRemove()
        {
            return (ItemMatch() != null);
        }

        /// <summary>
        /// Adds one item to the selections and reports, through attachStr, either the placed
        /// location text or the failure reason. A non-default lockedVar becomes the calc directly:
        /// names are mapped back to the selections' formatted names and the host validates the
        /// result. Otherwise GetItemGroups builds one calc per selection group from the item
        /// definition's attach rules. Returns true when at least one group produced an add or a
        /// modify.
        /// </summary>
        private bool AddItem(ISketchTransferItemDoc pItem, String lockedVar,  ref string attachStr)
        {
            attachStr = "";
            IItemDef2 itemDef = pItem.ItemDef;
            string calc;
            int count = 0;
            List<ItemGroup> itemGroups = new List<ItemGroup>();

            // In metric mode SQ and SY cannot be used as the calc; the message is the
            // INVALID_GLOBAL_VAR format with the rejected name filled in.
            if (_isMetric)
                if (lockedVar == "SQ" || lockedVar == "SY")
                {
                    attachStr = String.Format(RC.GetStr("INVALID_GLOBAL_VAR"), lockedVar);
                    return (false);
                }

            // The comparison with the localized DEFAULT text ignores case. An empty or DEFAULT
            // value falls through to the item-definition path. count is set to 1 so the single
            // locked group passes the count test below.
            if (!String.IsNullOrEmpty(lockedVar) &&
                    0 != string.Compare(lockedVar, RC.GetStr("DEFAULT"), true))
            {
                calc = lockedVar;
                count++;
                VariableRefs tmpVarRefs = GetLockedSelections();
                // Walks the tokens of the typed calc. Each string or number token selects a
                // candidate name, which is compared with the unformatted names of the locked
                // selections; on a match, that text in calc is replaced by the selection's
                // formatted name.
                Tokenizer tok = new Tokenizer(calc);
                Tokenizer.TOKEN token = tok.GetNext();
                while (token != Tokenizer.TOKEN.TK_END) // user typed it in, or SketchVars match
                {
                    if ((token == Tokenizer.TOKEN.TK_STRING) || (token == Tokenizer.TOKEN.TK_NUMBER))
                    {
                        int backStartPos = -1, backEndPos = -1;
                        int aheadStartPos = -1, aheadEndPos = -1;
                        string previousTokenString = "";
                        string nextTokenString = "";

                        Tokenizer.TOKEN previousToken = tok.PeekBack(ref backStartPos, ref backEndPos, ref previousTokenString);
                        Tokenizer.TOKEN nextToken = tok.PeekAhead(ref aheadStartPos, ref aheadEndPos, ref nextTokenString);

                        string prev;
                        // A calc made of one token has no previous token and nothing ahead, so the
                        // whole calc is the candidate. Otherwise the previous token's text is
                        // used, or, when that text is empty, the calc up to where the next token
                        // starts.
                        if ((previousToken == default(Tokenizer.TOKEN)) && (nextToken == Tokenizer.TOKEN.TK_END))
                        {
                            prev = calc;
                        }
                        else
                        {
                            prev = string.IsNullOrEmpty(previousTokenString) ? calc.Substring(0, aheadStartPos) : previousTokenString;
                        }

                        foreach (VariableRef tmpVar in tmpVarRefs)
                        {
                            string var = tmpVar.var;
                            tmpVar.pDim.UnformatVarName(ref var);
                            if (prev.Equals(var))
                            {
                                // Replace substitutes every occurrence of the candidate in calc,
                                // not only this token. The first selection whose unformatted name
                                // equals the candidate wins.
                                calc = calc.Replace(prev, tmpVar.var);
                                break;
                            }
                        }
                    }
                    if (token != Tokenizer.TOKEN.TK_END)
                        token = tok.GetNext();
                }

                // The host validates the rewritten calc against the first selection's group and
                // returns its value and a message. On a failing status the message goes back in
                // attachStr and nothing is added. The public AddItem has already returned when
                // _selections is empty.
                IHost pHost = _doc.Host;
                int grpId = _selections[0].pDim.GetGroup().GrpID;
                double val;
                string validateMsg;
                Status status = pHost.ValidateLineItemCalc(calc, (uint)grpId, pItem, out val, out validateMsg);
                if (status != Status.OK)
                {
                    attachStr = validateMsg;
                    return (false);
                }

                // The locked path yields exactly one ItemGroup. Its pRef is a new reference on the
                // first selection's object, with the whole calc as its variable name.
                ItemGroup itemGroup = new ItemGroup();
                itemGroup.calc = calc;
                itemGroup.pRef = _selections[0].pDim.CreateVariableRef(calc);
                itemGroups.Add(itemGroup);
            }
            else if (itemDef != null)
            {
                // GetLockedSelections narrows the selections to the locked one when a lock
                // matches, and otherwise returns them all. count receives the number of attaching
                // selections summed over every group.
                GetItemGroups(itemDef, GetLockedSelections(), itemGroups, out count);
            }

            bool retVal = false;

            foreach (ItemGroup itemGroup in itemGroups)
            {
                VariableRef pSel = itemGroup.pRef;
                calc = itemGroup.calc;
                // A calc ending in ':' marks a user-defined global, the same test used by
                // ItemMatch and DoScope. A group is acted on when any selection attached (count >
                // 0) or when the calc is a global.
                bool tmpLookup = (calc != null) && calc.EndsWith(":");
                if ((count > 0) | tmpLookup)
                {
                    ExpressionEvaluator evaluator = new ExpressionEvaluator();
                    //can decide to modifying if only 1 group, or all selected groups.
                    //mod only 1 gorup. fails when no selections present--ie, dont know which group to attach to.
                    //SKCIR-2578 lockVariable bypasses count and allows setting the formula consistently
                    if (tmpLookup && ((count == 0) || _locked))
                    {
                        _selections[0].pDim.GetGroup().GetVariableRules(evaluator);
                        IHost pHost = _doc.Host;
                        int grpId = _selections[0].pDim.GetGroup().GrpID;

                        ISketchTransferItemDoc newItemDoc = _pItem.SketchClone();
                        if ((newItemDoc.Qty == 0) && (!pHost.RunCalcFormulaDialog(newItemDoc, grpId)))
                        {
                            return false;
                        }
                        // Every host add and modify in this class is bracketed by
                        // ItemModificationInProgress, which is set back to false right after the
                        // call.
                        pHost.ItemModificationInProgress = true;
                        pHost.AddLineItem(newItemDoc, pHost.GetNextAvailLinID(), (uint)grpId);
                        pHost.ItemModificationInProgress = false;
                        pItem.Qty = 0;
                    }
                    else
                    {
                        // Ordinary path: the calc is simplified with the variable rules of the
                        // group that owns pRef, or of the first selection's group when pRef is
                        // null, and is then merged into like line items or added by
                        // AddOrModifyItem.
                        Dimensioned varDim = (pSel != null) ? pSel.pDim : _selections[0].pDim;
                        varDim.GetGroup().GetVariableRules(evaluator);
                        calc = evaluator.Simplify(calc);
                        AddOrModifyItem(pItem, calc, varDim, evaluator);
                    }
                    // The reported text is a readable location from GetVariableText for normal
                    // attaches, and the raw calc for globals or when no selection was accepted.
                    if (!tmpLookup && (pSel != null))
                    {
                        attachStr = GetVariableText(pSel, MultipleSelections(_selections));
                    }
                    else
                    {
                        attachStr = calc;
                    }
                    retVal = true;
                }
                else if (pItem.IsTransferItemTypeImage || pItem.IsTransferItemTypeNote || pItem.IsTransferItemTypeSound)
                {
                    IHost pHost = _doc.Host;
                    int grpId = _selections[0].pDim.GetGroup().GrpID;
                    pHost.ItemModificationInProgress = true;
                    pHost.AddLineItem(pItem, pHost.GetNextAvailLinID(), (uint)grpId);
                    pHost.ItemModificationInProgress = false;
                    retVal = true;
                }
            }

            // With several groups, the caller sees attachStr from the last group handled; retVal
            // is true if any group succeeded.
            return (retVal);
        }

        /// <summary>
        /// Returns the unsimplified calc of the first group built by GetItemGroups, or an empty
        /// string when the item has no definition or no selection attaches. count is summed over
        /// all groups, so the first group's calc can be empty while count is positive.
        /// </summary>
        public static string GetItemDefaultSketchCalc(ISketchTransferItemDoc pItem, VariableRefs selections)
        {
            IItemDef2 itemDef = pItem.ItemDef;

            string defaultStr = "";

            if (itemDef != null)
            {
                List<ItemGroup> itemGroups = new List<ItemGroup>();
                int count;
                GetItemGroups(itemDef, selections, itemGroups, out count);

                if (itemGroups.Count > 0 && count > 0)
                {
                    defaultStr = itemGroups[0].calc;
                }
            }

            return (defaultStr);
        }

        /// <summary>
        /// Like GetItemDefaultSketchCalc, but a single group's calc is simplified with that group's
        /// variable rules. With more than one group and any attachment it returns the localized
        /// multiple text in braces. When nothing attaches it returns an empty string rather than
        /// null.
        /// </summary>
        public static string GetEvaluatedSketchCalc(ISketchTransferItemDoc item, VariableRefs selections)
        {
            IItemDef2 itemDef = item.ItemDef;

            //this was previously returning null if no selections are available (which is the default state 
            //for global item) and this broke the code elsewhere which expects a non-null object.
            string defaultStr = "";
            int count = 0;
            List<ItemGroup> itemGroups = new List<ItemGroup>();

            if (itemDef != null)
            {
                GetItemGroups(itemDef, selections, itemGroups, out count);
            }

            if (itemGroups.Count == 1 && count > 0)
            {
                ItemGroup itemGroup = itemGroups[0];
                defaultStr = itemGroup.calc;
                ExpressionEvaluator evaluator = new ExpressionEvaluator();
                (itemGroup.pRef != null ? itemGroup.pRef.pDim : selections[0].pDim).GetGroup().GetVariableRules(evaluator);
                defaultStr = evaluator.Simplify(defaultStr);
            }
            else if (itemGroups.Count > 1 && count > 0)
            {
                defaultStr = "{ " + RS.MULTIPLE + " }";
            }

            return defaultStr;
        }

        /// <summary>
        /// Buckets the selections by group ID, then builds one ItemGroup per group by appending
        /// each accepted selection's formatted var with ' + '. A selection is accepted only if its
        /// unformatted name passes AttachesTo or AttachesToDefaultRefObj, and only if it is the
        /// first accepted name or equals it. defaultStr, fString and count are declared outside the
        /// per-group loop, so the chosen name and the running count carry across groups. For
        /// example, two surfaces in one group with the same accepted name give calc 'a + b' and
        /// count 2.
        /// </summary>
        private static void GetItemGroups(IItemDef2 pItemDef, VariableRefs selections, List<ItemGroup> itemGroups, out int count)
        {
            Dictionary<int, List<VariableRef>> groups = new Dictionary<int, List<VariableRef>>();
            count = 0;
            string defaultStr = "";
            VariableRef fString = null;
            foreach (VariableRef var in selections)
            {
                int groupId = var.pDim.GetGroup().GrpID;
                if (!groups.ContainsKey(groupId))
                {
                    List<VariableRef> groupedSelections = new List<VariableRef>(1);
                    groupedSelections.Add(var);
                    groups.Add(groupId, groupedSelections);
                }
                else
                {
                    groups[groupId].Add(var);
                }
            }

            foreach (List<VariableRef> grouping in groups.Values)
            {
                //We want to consolidate the variables that match the calc/attach string
                string calc = "";
                foreach (VariableRef pSel in grouping)
                {
                    string var = pSel.var;
                    string tmpVar = var;

                    pSel.pDim.UnformatVarName(ref tmpVar);
                    // A roof face variable is reduced to its SF, SQ or M2 suffix, so the attach
                    // test and the same-name check see the measurement kind rather than the face
                    // number.
                    RoofFaceFormatUnformatVarName(ref tmpVar);

                    // Roof wire frames, lines and faces are passed to AttachesTo with isRoof set.
                    bool isRoof = ((pSel.pDim.IsA(TypeID.RoofWireFrame)) ||
                                    (pSel.pDim.IsA(TypeID.RoofWireLine)) ||
                                    (pSel.pDim.IsA(TypeID.RoofWireFace)));

                    // We want to attach to the pSel: the next highest in heirarchy
                    if (defaultStr.Length == 0 || tmpVar == defaultStr)
                    {
                        // SKCIR-36 - make sure the variable that this item is generated from matches the items attach rules
                        if ((pItemDef.AttachesTo(TypeIDs.GetItemDefName(pSel.pDim), tmpVar, isRoof)) || pItemDef.AttachesToDefaultRefObj(TypeIDs.GetItemDefName(pSel.pDim), tmpVar))
                        {
                            count = count + 1;
                            // The separator depends on the running count across all groups, so the
                            // first term of a later group is also preceded by ' + '.
                            calc += (count > 1 ? " + " : "");
                            calc += pSel.var;
                            defaultStr = tmpVar;
                            fString = pSel;
                        }
                    }
                }

                ItemGroup itemGroup = new ItemGroup();
                itemGroup.calc = calc;
                itemGroup.pRef = fString;
                itemGroups.Add(itemGroup);
            }
        }

        //seems to match what happens in Dimensioned::FormatVarName() w/ params
        private static void RoofFaceFormatUnformatVarName(ref string name)
        {
            string linkStr;
            SktFaceID faceID;
            if (StdRoof2.GetFaceIDFromVar(name, out faceID, out linkStr))
            {
                if (linkStr == "SF" || linkStr == "SQ" || linkStr == "M2")
                    name = linkStr;
            }
        }

        /// <summary>
        /// Finds the formatted variable name of an attaching selection, using the grouping and
        /// attach rules of GetItemGroups but without the roof-face reduction. Returns null for null
        /// arguments or when nothing attaches, so that the caller uses the item calc.
        /// </summary>
        public static string GetItemDefaultAttachVariable(ISketchTransferItemDoc item, VariableRefs selections)
        {
            if (item == null || selections == null)
                return null;
            IItemDef2 itemDef = item.ItemDef;

            Dictionary<int, List<VariableRef>> groups = new Dictionary<int, List<VariableRef>>();
            string defaultStr = "";
            foreach (VariableRef var in selections)
            {
                int groupId = var.pDim.GetGroup().GrpID;
                if (!groups.ContainsKey(groupId))
                {
                    List<VariableRef> groupedSelections = new List<VariableRef>(1);
                    groupedSelections.Add(var);
                    groups.Add(groupId, groupedSelections);
                }
                else
                {
                    groups[groupId].Add(var);
                }
            }

            foreach (List<VariableRef> grouping in groups.Values)
            {
                foreach (VariableRef pSel in grouping)
                {
                    string var = pSel.var;
                    string tmpVar = var;

                    pSel.pDim.UnformatVarName(ref tmpVar);

                    bool isRoof = ((pSel.pDim.IsA(TypeID.RoofWireFrame)) ||
                                    (pSel.pDim.IsA(TypeID.RoofWireLine)) ||
                                    (pSel.pDim.IsA(TypeID.RoofWireFace)));

                    // defaultStr holds a formatted name once set, so a later selection replaces it
                    // only when its unformatted name equals that stored text.
                    if (defaultStr.Length == 0 || tmpVar == defaultStr)
                    {
                        if ((itemDef.AttachesTo(TypeIDs.GetItemDefName(pSel.pDim), tmpVar, isRoof)) || itemDef.AttachesToDefaultRefObj(TypeIDs.GetItemDefName(pSel.pDim), tmpVar))
                            defaultStr = var;
                    }
                }
            }
            if (!String.IsNullOrEmpty(defaultStr))
                return defaultStr;

            return null;// use the item calc.           
        }

        /// <summary>
        /// Convenience overload for callers that do not need the update flags.
        /// </summary>
        public Result AddItem()
        {
            uint updateFlags;
            return AddItem(out updateFlags);
        }

        /// <summary>
        /// Public add path. It adds _pItem, using the lock text when locked, then each related
        /// item, and builds a result whose message lists the placed locations and any related items
        /// that could not be placed. On success updateFlags gets CHANGED, plus FLOORING for
        /// flooring items.
        /// </summary>
        public Result AddItem(out uint updateFlags)
        {
            updateFlags = 0;
            if (_selections.Count == 0)
            {
                // really dont know how this got called, but 0 selections canot scope
                return new Result(ResultCodes.RC_OK, "");
            }
            string attachStr = "";
            // Below-stair calcs are refused while the last recorded underlay flag is off.
            // attachStr is still empty when this message is formatted.
            if(Staircase.IsBelowStairVariable(_pItem.Calc) && !_showUnderlay)
            {
                string msg = string.Format(RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_ONE_LINE"), _pItem.Desc, _lockedVar, attachStr);
                return new Result(ResultCodes.RC_SCOPE_ADD_FAILURE, msg);
            }
            // When not locked, the empty lock text sends the private AddItem down the
            // item-definition path.
            if (AddItem(_pItem, _locked ? _lockedVar : "", ref attachStr))
            {
                string placedItems = attachStr;
                string nots = "", strErrs = "";
                // Each related item tries three calcs in order: its own Calc, then its Unit, then
                // the literal '0', which is tried only when its Calc is the DEFAULT text. When
                // every attempt fails, a line naming the item and the last failure reason is added
                // to strErrs.
                foreach (ISketchTransferItemDoc item in _relatedItems)
                {
                    bool add = true;
                    if (!AddItem(item, item.Calc, ref attachStr))
                    {
                        attachStr = "";
                        if (!AddItem(item, item.Unit, ref attachStr))
                        {
                            if( ! (
                                (0 == string.Compare(item.Calc, RC.GetStr("DEFAULT"), true) )
                                && AddItem(item, "0", ref attachStr)))
                            {
                                string itemtype = (item.Cat + item.Sel) + " - " + item.Desc;
                                strErrs += "\n" + RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_MULT_ITEMS", itemtype, item.Calc, attachStr);
                                add = false;
                            }
                        }
                    }
                    if (add)
                    {
                        // Placed locations are comma-joined after the primary item's text, for
                        // example 'A,B' for a primary at A and a related item at B.
                        placedItems += "," + attachStr;
                    }
                }
                string info = "";
                ResultCodes ret = ResultCodes.RC_SCOPE_ADD_SUCCESS;
                if (!String.IsNullOrEmpty(placedItems))
                {
                    info = string.Format(RC.GetStr("SKSCOPE2_ADD_ITEMS_PLACED"), placedItems);
                }
                // Any related-item failure turns the code into partial success, even though the
                // primary item was placed.
                if (!String.IsNullOrEmpty(strErrs))
                {
                    info += "\n\n" + RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_MULT_HEADER");
                    info += "\n" + strErrs;
                    ret = ResultCodes.RC_SCOPE_ADD_PARTIAL_SUCCESS;
                }
                Result result = new Result();
                result.Set(ret, info);
                if (_pItem.ItemDef != null && _pItem.ItemDef.IsFlooring || _pItem.SketchAlgorithmType == (int)AlgorithmType.Flooring) // flooring selected or added, dont show flooring dialog once we get sketch back
                {
                    SktMath.SetFlag(ref updateFlags, (uint)UpdateType.FLOORING);
                }
                SktMath.SetFlag(ref updateFlags, (uint)UpdateType.CHANGED);
                return result;
            }

            // Failure without a lock. The message names the location of the first selection
            // returned by GetLockedSelections, or uses the no-location variant when that text is
            // blank. Literal backslash-n sequences from the resource become real newlines.
            if (!_locked)
            {
                VariableRefs selections = GetLockedSelections();

                string msg;
                string var = GetVariableText(selections[0], MultipleSelections(_selections));

                if ((var == null) || (var.Trim().Length == 0))
                    msg = RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_NO_LOCATION", _pItem.Desc);
                else
                    msg = RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED", _pItem.Desc, var);
                msg = msg.Replace("\\n", "\n");
                return new Result(ResultCodes.RC_SCOPE_ADD_FAILURE, msg);
            }

            else
            {
                // Failure with a lock reports the item description, the lock text and the last
                // reason written to attachStr by AddItem.
                string msg = string.Format(RC.GetStr("SKSCOPE2_ADD_ITEMS_NOT_PLACED_BAD_CALC_ONE_LINE"), _pItem.Desc, _lockedVar, attachStr);
                return new Result(ResultCodes.RC_SCOPE_ADD_FAILURE, msg);
            }
        }

        /// <summary>
        /// Merges a calc into the group's line items. If the host finds an existing like item, that
        /// item gets this calc prepended through ModifyItem; otherwise a clone of addItem carrying
        /// this calc is added. A remove-and-replace item is looked up as separate replace and
        /// remove items, and only the half that is missing is added.
        /// </summary>
        private void AddOrModifyItem(ISketchTransferItemDoc addItem, String calc, Dimensioned pDim, ExpressionEvaluator evaluator)
        {
            IHost pHost = _doc.Host;
            pHost.ItemModificationInProgress = true;
            int grpId = pDim.GetGroup().GrpID;
            List<ISketchTransferItemDoc> groupedItems = new List<ISketchTransferItemDoc>();
            pHost.GetLinItemsLikeItem(grpId, addItem, groupedItems);
            bool modified = false;

            // Code piggybacks on AddLinItem calls...all pethods check AddLinItem return. when an item is DE696 modified, the success return needs to be set to false to avid add dbl items
            // long as the 'modified' variable is not yet set. better architecture would include more code structure and possibly a refactor of this routine

            ISketchTransferItemDoc item = pHost.GetLinItemLikeItem(addItem, groupedItems);
            if (item != null)
            {
                ModifyItem(pHost, item, calc, pDim, evaluator);
                modified = true;
            }
            else
            {
                // Remove-and-replace outcomes: with both halves found, both are modified and
                // nothing is added. With only the remove found, the replace clone is added; with
                // only the replace found, the remove clone is added. With neither found, the
                // original REMOVE_REPLACE item is added below.
                if (addItem.Act == SktActivity.REMOVE_REPLACE)
                {
                    ISketchTransferItemDoc replaceItem = addItem.SketchClone();
                    replaceItem.Act = SktActivity.REPLACE;
                    ISketchTransferItemDoc removeItem = addItem.SketchClone();
                    removeItem.Act = SktActivity.REMOVE;
                    bool replaceModified = false, removeModified = false;
                    ISketchTransferItemDoc tmpItem = pHost.GetLinItemLikeItem(replaceItem, groupedItems);
                    if (tmpItem != null)
                    {
                        ModifyItem(pHost, tmpItem, calc, pDim, evaluator);
                        replaceModified = true;
                    }
                    ISketchTransferItemDoc tmpItemRem = pHost.GetLinItemLikeItem(removeItem, groupedItems);
                    if (tmpItemRem != null)
                    {
                        ModifyItem(pHost, tmpItemRem, calc, pDim, evaluator);
                        removeModified = true;
                    }

                    if (replaceModified && removeModified)
                    {
                        // found existing items, update both the instances
                        modified = true;
                    }
                    else if (!replaceModified && removeModified)
                    {
                        // replace not found, remove found, add the replace item
                        addItem = replaceItem;
                    }
                    else if (replaceModified)
                    {// remove item was not find, replace was, handle adding remove item
                        addItem = removeItem;// this will be added below
                    }
                }
            }

            // New line item path: the clone carries the already simplified calc, and flooring or
            // exclude-remove definitions get extra handling before the add.
            if (!modified)
            {
                ISketchTransferItemDoc tmpItem = addItem.SketchClone();
                tmpItem.Calc = calc;
                IItemDef2 pItemDef = tmpItem.ItemDef;
                if (pItemDef != null)
                {
                    if (pItemDef.IsFlooring)
                    {
                        // A flooring calc that mentions FLR_RPL or FLR_RMV marks the clone with
                        // the flooring algorithm type, which RemoveItem and the public AddItem
                        // later read to raise the FLOORING flag.
                        if ((tmpItem.Calc.Contains("FLR_RPL"))
                            || (tmpItem.Calc.Contains("FLR_RMV")))
                        {
                            tmpItem.SketchAlgorithmType = (int)AlgorithmType.Flooring;
                        }
                    }
                    // convert remove to remove/replace for flooring items
                    if (pItemDef.IsFlooring
                        && tmpItem.Act == SktActivity.REMOVE
                        && tmpItem.Calc.Contains("FLR_RPL"))
                    {
                        // For example, a REMOVE flooring calc 'FLR_RPL + 2' becomes 'FLR_RMV + 2';
                        // every occurrence is replaced.
                        tmpItem.Calc = tmpItem.Calc.Replace("FLR_RPL", "FLR_RMV");
                    }
                    // DEV-69476 Hollow ceiling + Hollow core door scoped together, when fusing the window
                    // owner is wall, hence header CHL gets selected, which has the flag on that attribute 
                    // set to true, this is putting non ceiling items in top row. While adding new items that
                    // will not be modified later, setting this flag on new items to clear the top-row rule.
                    if (pItemDef.HasExcludeRemoveActAttrib)
                    {
                        // When the clone's category or selection differs from the primary item's,
                        // the primary's sketch options are copied onto it. RoofClass is copied
                        // under the key RoofMaterial, RoofAddon and RoofMaterial themselves are
                        // not copied, and every other option keeps its key.
                        if (_pItem.Cat != tmpItem.Cat || _pItem.Sel != tmpItem.Sel)
                        {
                            //check options and carry over valid options
                            if (_pItem.SketchOptionsList != null && tmpItem.SketchOptionsList != null)
                            {
                                foreach (KeyValuePair<string, string> option in _pItem.SketchOptionsList)
                                {
                                    if (option.Key == "RoofClass")
                                    {
                                        tmpItem.SetSketchOption("RoofMaterial", option.Value);
                                    }
                                    else if (option.Key != "RoofAddon" && option.Key != "RoofMaterial")
                                    {
                                        tmpItem.SetSketchOption(option.Key, option.Value);
                                    }
                                }
                            }
                        }
                    }
                    if (pItemDef.HasExcludeRemoveActAttrib || pItemDef.IsFlooring)
                    {
                        // A REMOVE_REPLACE clone for a flooring or exclude-remove definition is
                        // split into two line items. First a REMOVE is added, with FLR_RPL
                        // rewritten to FLR_RMV. Then the clone is turned into a REPLACE with the
                        // saved calc restored and is added below, each with its own next available
                        // line ID.
                        if (tmpItem.Act == SktActivity.REMOVE_REPLACE)
                        {
                            tmpItem.Act = SktActivity.REMOVE;
                            String saveCalc = tmpItem.Calc;
                            if (tmpItem.Calc.IndexOf("FLR_RPL") != -1)
                            {
                                tmpItem.Calc = tmpItem.Calc.Replace("FLR_RPL", "FLR_RMV");
                            }
                            pHost.AddLineItem(tmpItem, pHost.GetNextAvailLinID(), (uint)grpId);
                            tmpItem.Act = SktActivity.REPLACE;
                            tmpItem.Calc = saveCalc;
                        }
                    }
                }
                // Every path that did not modify an existing item ends with exactly one add here;
                // when the item was split, this is the REPLACE half.
                pHost.AddLineItem(tmpItem, pHost.GetNextAvailLinID(), (uint)grpId);
            }
            pHost.ItemModificationInProgress = false;
        }

        /// <summary>
        /// Prepends the new calc to the existing item's calc with ' + '; for example, a new 'W'
        /// onto an existing 'C' gives 'W + C'. For a flooring REMOVE item any FLR_RPL then becomes
        /// FLR_RMV. The simplified result is written back to the item and sent to the host.
        /// </summary>
        private static void ModifyItem(IHost iHost, ISketchTransferItemDoc item, String calc, Dimensioned pDim, ExpressionEvaluator evaluator)
        {
            string strToAdd = item.Calc.Insert(0, calc + " + ");// this insert happenes even for items whoes group has the attribute set to exclude... convoluted but works.

            if ((item.SketchAlgorithmType == (int)AlgorithmType.Flooring )
                && (item.Act == SktActivity.REMOVE) 
                && (strToAdd.IndexOf("FLR_RPL") != -1))
            {
                strToAdd = strToAdd.Replace("FLR_RPL", "FLR_RMV");
            }
            item.Calc = evaluator.Simplify(strToAdd);
            iHost.ModifyLineItem(item);
        }

        // remove an item in between no longer selected and included in the scope
        public Result RemoveItem(VariableRef pSel, ISketchTransferItemDoc pItem, ref uint updateFlags)
        {
            // The calc is expanded with the variable rules of pSel's group, so composite names are
            // broken into their parts before tokens are compared.
            ExpressionEvaluator evaluator = new ExpressionEvaluator();
            pSel.pDim.GetGroup().GetVariableRules(evaluator);// need expression evaluator to expand the calc for simplification later below (Z1W3 for example)
            string expandedCalc = evaluator.Expand(pItem.Calc);
            String strToRemove = "";
            Tokenizer tok = new Tokenizer(expandedCalc);
            Tokenizer.TOKEN token = tok.GetNext();
            while (token != Tokenizer.TOKEN.TK_END) // user typed it in, or SketchVars match
            {
                // The token is upper-cased but pSel.var is compared as it stands. Each equal token
                // is replaced by 0 and every other token is copied as text; for example, an
                // expanded 'A + B' with pSel.var B becomes 'A + 0' before simplification.
                if (token == Tokenizer.TOKEN.TK_STRING && tok.TokenAsStr.ToUpper() == pSel.var)
                {
                    strToRemove += "0"; // remove the dim from the calc
                }
                else
                {
                    strToRemove += tok.TokenAsStr;
                }
                token = tok.GetNext();
            }
            strToRemove = evaluator.Simplify(strToRemove);

            IHost pHost = pSel.pDim.Host;
            pHost.ItemModificationInProgress = true;
            bool hasVariable = false;
            // Scans the simplified text for any string or number token to decide below whether
            // anything meaningful is left.
            Tokenizer tok3 = new Tokenizer(strToRemove);
            Tokenizer.TOKEN token3 = tok3.GetNext();
            while (token3 != Tokenizer.TOKEN.TK_END) // user typed it in, or SketchVars match
            {
                if ((token3 == Tokenizer.TOKEN.TK_STRING || token3 == Tokenizer.TOKEN.TK_NUMBER))
                {
                    hasVariable = true;
                }
                token3 = tok3.GetNext();
            }

            bool removedItemIsFlooring = false;
            double result;
            // An empty result, a plain number such as '0', or text with no string or number token
            // deletes the whole line item. Any other result that differs from the old calc,
            // ignoring case, rewrites the item's calc instead.
            if(((strToRemove.Length == 0 || Double.TryParse(strToRemove, out result)) || !hasVariable))
            {
                pHost.DeleteLineItem((uint)pItem.RefItemID);
                removedItemIsFlooring = pItem.SketchAlgorithmType == (int)AlgorithmType.Flooring;
            }
            else if (string.Compare(strToRemove, pItem.Calc, true) != 0)  // only modify if something changed
            {
                pItem.Calc = strToRemove;
                pHost.ModifyLineItem(pItem);
                // After a rewrite, pSel.var is unformatted in place and the cache is cleared. When
                // pSel's object is an available line-item object and the primary item no longer
                // matches any selection, that object is deleted through Copy.Delete, which may add
                // to updateFlags.
                pSel.pDim.UnformatVarName(ref pSel.var);
                ClearVariableRefCache();
                if (pSel.pDim.Available && pSel.pDim.IsLineItem)
                {
                    if ((ItemMatch() == null))
                    {
                        Sketch.Busi.Copy pCopier = new Busi.Copy(pSel.pDim);
                        pCopier.Delete(ref updateFlags);
                    }
                }
                removedItemIsFlooring = pItem.SketchAlgorithmType == (int)AlgorithmType.Flooring;
            }
            // FLOORING is raised when the deleted or rewritten item has the flooring algorithm
            // type.
            if (removedItemIsFlooring)
            {
                SktMath.SetFlag(ref updateFlags, (uint)UpdateType.FLOORING);
            }
            pHost.ItemModificationInProgress = false;
            return new Result();
        }

        /// <summary>
        /// Matches the primary item; returns null when there are no selections, no item or no
        /// match.
        /// </summary>
        public List<VariableRef> ItemMatch()
        {
            return ItemMatch(_pItem);
        }


        /// <summary>
        /// Returns the selection references whose names appear as tokens in the expanded calcs of
        /// the item's like line items within the selections' groups. Each returned reference has
        /// pItem set to the line item it was found in. Null means no selections, no item or no
        /// match. Results are cached per item until the selections change, so repeated calls return
        /// the same list object.
        /// </summary>
        public List<VariableRef> ItemMatch(ISketchTransferItemDoc matchItem)
        {
            if (_selections.Count == 0 || matchItem == null)
                return null;

            //Add a cache to optimize performance ... See Also _variableRefCache declaration above at the1 top of this class.
            List<VariableRef> returnVariableRefs;
            if(_variableRefCache.TryGetValue(matchItem, out returnVariableRefs))
                return returnVariableRefs;
            
            IHost pHost = _doc.Host;

            // Distinct groups of all selections, so each group's like line items are searched
            // exactly once.
            List<Group> filterGroupIDs = new List<Group>();
            foreach (VariableRef pSel in _selections)
            {
                Group selGrp = pSel.pDim.GetGroup();
                if (!filterGroupIDs.Contains(selGrp))
                {
                    filterGroupIDs.Add(selGrp);
                }
            }

            foreach (Group grp in filterGroupIDs)
            {
                List<ISketchTransferItemDoc> grpItems = new List<ISketchTransferItemDoc>();
                pHost.GetLinItemsLikeItem(grp.GrpID, matchItem, grpItems);

                //Is this a user defined global item?
                string itemCalc = matchItem.Calc;
                // A global calc (ending in ':') matches any like line item whose calc contains the
                // global text, giving one group-level reference per such line item; the token
                // search is skipped for it.
                bool isUserDefinedGlobal = !string.IsNullOrEmpty(itemCalc) && itemCalc.Trim().EndsWith(":");

                foreach (ISketchTransferItemDoc gItem in grpItems)
                {
                    if (isUserDefinedGlobal)
                    {
                        if (!string.IsNullOrEmpty(gItem.Calc) && gItem.Calc.Contains(itemCalc))
                        {
                            //nothing else matters but the group..... as long as the group and item selected 
                            //is present, then the global is present
                            if (returnVariableRefs == null)
                            {
                                returnVariableRefs = new List<VariableRef>();
                            }
                            returnVariableRefs.Add(new VariableRef(itemCalc, grp.ID, grp, gItem));
                        }
                        continue;
                    }
                    // The references and their breakdowns are rebuilt for every line item, and the
                    // variable rules always come from the first selection's group, whichever group
                    // is being searched.
                    ExpressionEvaluator evaluator = new ExpressionEvaluator();

                    List<VariableRef> selToMatch = new List<VariableRef>(_selections.Count);
                    bool first = true;
                    foreach (VariableRef varRef in _selections)
                    {
                        if (first)
                        {
                            varRef.pDim.GetGroup().GetVariableRules(evaluator);
                            first = false;
                        }
                        // New references are created here, so setting pItem below never changes
                        // the objects held in _selections.
                        selToMatch.Add(varRef.pDim.CreateVariableRef(varRef.var));//first level of breakdowns
                        varRef.pDim.GetVariableBreakdown(varRef.var, selToMatch);//second level of breakdown...for example a wall that had a lij item attached by the surface - the wall var would
                        //be in the first level, and the wall surface would be in the second level
                    }
                    string calc = evaluator.Expand(gItem.Calc);
                    Tokenizer tok = new Tokenizer(calc);
                    Tokenizer.TOKEN token = tok.GetNext();
                    while (token != Tokenizer.TOKEN.TK_END)
                    {
                        if (token == Tokenizer.TOKEN.TK_STRING)
                        {
                            foreach (VariableRef pSel in selToMatch)
                            {
                                // Each token adds at most one reference, the first whose var
                                // equals the upper-cased token. A variable that appears twice in a
                                // calc therefore adds a reference twice.
                                if (tok.TokenAsStr.ToUpper() == pSel.var)
                                {
                                    pSel.pItem = gItem; // the correct item
                                    if (returnVariableRefs == null)
                                    {
                                        returnVariableRefs = new List<VariableRef>();
                                    }
                                    returnVariableRefs.Add(pSel);
                                    break;
                                }
                            }
                        }
                        token = tok.GetNext();
                    }
                }
            }
            //Cache returnVariableRefs to optimize performance ... See Also _variableRefCache declaration above at the top of this class.
            _variableRefCache[matchItem] = returnVariableRefs;
            return returnVariableRefs;
        }

        /// <summary>
        /// Returns list of scoped and variable matching objects
        /// </summary>
        /// <param name="tip"></param>
        public void GetToolTipText(out string tip, List<VariableRef> variables)
        {
            // Builds the readable scope location. With variables null it tries ItemMatch first. If
            // that is also null, it falls back to the locked selections filtered by the item's
            // AttachesTo rule. A locked variable always wins as the text; otherwise distinct
            // labels are joined with ' & '.
            tip = "";
            if (_selections.Count == 0)
                return;
            //Added to support detecting multiple selections of different types.
            bool multipleSelections = false;
            //First we'll try to call ItemMatch...if that yields no results we are dealing with
            //a global item, so try and figure out the attach caption information below...
            if (variables == null)
            {
                variables = ItemMatch();

                // Added by SKCIR-3196 to support showing variable name
                // only if we know there are > 1 selections
                if (variables != null)
                {
                    string sel = "";
                    // Only the first two matched references are compared; multiple is true when
                    // their variable names differ.
                    foreach (VariableRef var in variables)
                    {
                        if (sel.Length == 0)
                        {
                            sel = var.var;
                        }
                        else
                        {
                            multipleSelections = (0 != string.Compare(sel, var.var));
                            break;
                        }
                    }
                }
            }
            if (variables == null)
            {
                //locked variables is represnted as a separate object from the variable
                variables = GetLockedSelections();
                IItemDef2 pItemDef = _pItem.ItemDef;
                if (pItemDef != null)
                {
                    // Walks backward so that RemoveAt does not skip entries. GetLockedSelections
                    // returns a new list, so the removals never touch _selections.
                    for (int i = variables.Count - 1; i >= 0; i--)
                    {
                        VariableRef pVarRef = variables[i];
                        var tmpVar = pVarRef.var;
                        pVarRef.pDim.UnformatVarName(ref tmpVar);
                        bool isRoof = ((pVarRef.pDim.IsA(TypeID.RoofWireFrame)) ||
                                    (pVarRef.pDim.IsA(TypeID.RoofWireLine)) ||
                                    (pVarRef.pDim.IsA(TypeID.RoofWireFace)));

                        if (!(pItemDef.AttachesTo(TypeIDs.GetItemDefName(pVarRef.pDim), tmpVar, isRoof)))
                        {
                            variables.RemoveAt(i);
                        }
                    }
                }
                //catch the case where the user has selected multiple wires, but they don't match
                //the item they scoped, so it is in the locked state.
                multipleSelections = MultipleSelections(variables);
            }

            // When locked, the tip is just the lock text. With no variables and no lock it stays
            // empty.
            if (_locked || variables.Count == 0)
            {
                if (_locked)
                {
                    tip = _lockedVar;
                    return;
                }
            }
            else
            {
                Dimensioned pDim = null;
                string dimStr = "";
                List<String> temp = new List<String>();
                foreach (VariableRef pVarRef in variables)
                {
                    string var = GetVariableText(pVarRef, multipleSelections);
                    // The first label is kept. After that, a label is kept only when it differs
                    // from the last kept label and comes from a different object of a different
                    // sketch type. The loop below also drops any label already contained in the
                    // tip text.
                    if (dimStr.Length == 0 || (dimStr != var && pDim != null && (pDim.ID != pVarRef.pDim.ID) && pDim.SketchType != pVarRef.pDim.SketchType))
                    {
                        //allow duplicate descriptions, but have a different dim type.
                        //for example, a line item ON a wall name and wall both scoped
                        temp.Add(var);
                        pDim = pVarRef.pDim;
                        dimStr = var;
                    }
                }
                foreach (string targetString in temp)
                {
                    if (!tip.Contains(targetString))
                    {
                        tip += targetString + " & ";
                    }
                }
                if (tip.Length > 0)
                {
                    // TrimEnd with that character set strips trailing spaces and ampersands, which
                    // removes the final ' & ' separator.
                    tip = tip.TrimEnd(" & ".ToCharArray());
                }
            }
        }
        /// <summary>
        /// True when the references span more than one object ID, with the first nonzero ID as the
        /// baseline. For example, references on objects 5, 5, 7 give true, and references all on 5
        /// give false.
        /// </summary>
        private static bool MultipleSelections(List<VariableRef> selections)
        {
            SktID dimID = 0;
            bool multipleSelections = false;
            foreach (VariableRef pVarRef in selections)
            {
                if (dimID == 0)
                {
                    dimID = pVarRef.dimID;
                }
                else
                {
                    if (dimID != pVarRef.dimID)
                    {
                        multipleSelections = true;
                        break;
                    }
                }
            }
            return multipleSelections;
        }

        /// <summary>
        /// Turns a variable reference into a localized, title-cased label, chosen by the
        /// unformatted variable name and the object's sketch type. Text containing ':' (a global
        /// calc) is returned unchanged. A specific label for a single surface or line gets the
        /// object's Code appended in parentheses, as in 'Label(code)'.
        /// </summary>
        private string GetVariableText(VariableRef var, bool multiple)
        {
            string retVal = "";
            string tmpVar = var.var;
            if (!string.IsNullOrEmpty(tmpVar) && tmpVar.Contains(":"))
                return tmpVar;
            bool specific = false;
            var.pDim.UnformatVarName(ref tmpVar);
            // A name not listed, or a listed name on an object type with no branch, leaves retVal
            // empty; the roof-face and EA checks below may still set it.
            if (tmpVar != null)
                switch (tmpVar)
                {
                    case "WC":
                        retVal = RC.GetStr("APDUI_WALLSURF_CEILING"); break;
                    case "F+WC":
                        retVal = RC.GetStr("APDUI_FLOOR_WALLSURF_CEILING"); break;
                    case "FLR_RMV":
                    case "FLR_RPL":
                    case "F":
                        retVal = RC.GetStr(var.pDim.SketchType == TypeID.Staircase ? "APDUI_FLOOR_ABOVE_STAIRCASE" : "APDUI_FLOOR"); break;
                    case "W":
                        retVal = RC.GetStr("SKWSURF_WALL_SURFACES"); break;
                    case "C":
                        retVal = RC.GetStr("CEILING"); break;
                    case "PC":
                        if (var.pDim.SketchType == TypeID.WallSurface)
                        {
                            if (multiple)
                                retVal = RC.GetStr("PERIMETER_OF_CEILING");
                            else
                            {
                                retVal = RC.GetStr("APDUI_CEILING_LINE");
                                specific = true;
                            }
                        }
                        else
                        {
                            retVal = RC.GetStr("PERIMETER_OF_CEILING");
                        }
                        break;
                    case "PF":
                        if (var.pDim.SketchType == TypeID.WallSurface)
                        {
                            if (multiple)
                                retVal = RC.GetStr("PERIMETER_OF_FLOOR");
                            else
                            {
                                retVal = RC.GetStr("APDUI_FLOOR_LINE");
                                specific = true;
                            }
                        }
                        else
                        {
                            retVal = RC.GetStr("PERIMETER_OF_FLOOR");
                        }
                        break;
                    case "CF":
                    case "CY":
                    case "V":
                        retVal = RC.GetStr("VOLUME"); break;
                    case "P":
                        {
                            if (var.pDim.SketchType == TypeID.WallOpening)
                                retVal = RC.GetStr("SKWOPEN_WALL_OPENING");
                            else if (var.pDim.SketchType == TypeID.Roof2
                                || var.pDim.SketchType == TypeID.RoofWireFrame)
                                retVal = RC.GetStr("SKROOFPERIMETER_ROOF_PERIMETER");
                            else if (var.pDim.SketchType == TypeID.RoofWireLine)
                            {
                                retVal = multiple ? RC.GetStr("SKROOFLINE_EDGE_LINES") : RC.GetStr("SKROOFLINE_EDGE_LINE"); 
                            }
                            break;
                        }
                    case "R":
                        retVal = multiple ? RC.GetStr("SKROOFLINE_RIDGE_LINES") : RC.GetStr("SKROOFLINE_RIDGE_LINE"); 
                        break; 
                    case "HIP":
                        retVal = multiple ? RC.GetStr("SKROOFLINE_HIP_LINES") : RC.GetStr("SKROOFLINE_HIP_LINE"); 
                        break;
                    case "VAL":
                        retVal = multiple ? RC.GetStr("SKROOFLINE_VALLEY_LINES") : RC.GetStr("SKROOFLINE_VALLEY_LINE"); 
                        break;
                    case "FLASH":
                        retVal = multiple ? RC.GetStr("SKROOFLINE_FLASH_LINES") : RC.GetStr("SKROOFLINE_FLASH_LINE"); 
                        break;
                    case "SF":
                    case "M2":
                        {
                            if (var.pDim.SketchType == TypeID.WallSurface)
                            {
                                if (multiple)
                                    retVal = RC.GetStr("SKWSURF_WALL_SURFACES");
                                else
                                {
                                    retVal = RC.GetStr("SKWSURF_WALL_SURFACE");
                                    specific = true;
                                }
                            }
                            else if (var.pDim.SketchType == TypeID.ExteriorSurface)
                            {
                                if (multiple)
                                    retVal = RC.GetStr("SKWALL_EXTERIORS");
                                else
                                {
                                    retVal = RC.GetStr("SKWALL_EXTERIOR");
                                    specific = true;
                                }
                            }
                            else if (var.pDim.SketchType == TypeID.Room || var.pDim.IsA(TypeID.Sector))
                            {
                                retVal = RC.GetStr("AREA");
                            }
                            else if (var.pDim.SketchType == TypeID.Roof2)
                            {
                                retVal = multiple ? RC.GetStr("ROOFS_LOWERCASE") : RC.GetStr("ROOF_LOWERCASE");
                            }
                            else if (var.pDim.SketchType == TypeID.WallOpening)
                            {
                                retVal = RC.GetStr("SKWOPEN_WALL_OPENING");
                            }
                            else if (var.pDim.SketchType == TypeID.Wall)
                            {
                                retVal = RC.GetStr("SKWALL_WALL");
                            }
                            else if (var.pDim.SketchType == TypeID.RoofWall)
                            {
                                retVal = RC.GetStr("ROOF_WALL");
                            }
                            else if (var.pDim.SketchType == TypeID.Deck)
                            {
                                retVal = RC.GetStr("SKDECK_DECK");
                            }

                            break;
                        }
                    case "LF":
                    case "LM":
                        {
                            if (var.pDim.SketchType == TypeID.RefLine)
                            {
                                retVal = RC.GetStr("SKREFLINE_REFERENCE_LINE");
                            }
                            else if (var.pDim.SketchType == TypeID.Wall)
                            {
                                retVal = RC.GetStr("SKWALL_WALL");
                            }
                            else if (var.pDim.SketchType == TypeID.RoofWall)
                            {
                                retVal = RC.GetStr("ROOF_WALL");
                            }
                            else if (var.pDim.SketchType == TypeID.WallOpening)
                            {
                                retVal = RC.GetStr("SKWOPEN_WALL_OPENING");
                            }
                            break;
                        }
                    case "SQ":
                        {
                            if (var.pDim.SketchType == TypeID.Room || var.pDim.IsA(TypeID.Sector))
                            {
                                retVal = RC.GetStr("AREA");
                            }
                            else if (var.pDim.SketchType == TypeID.Roof2
                                || var.pDim.SketchType == TypeID.RoofWireFrame)
                            {
                                retVal = multiple ? RC.GetStr("ROOFS_LOWERCASE") : RC.GetStr("ROOF_LOWERCASE");
                            }
                            break;
                        }
                    case "FLR_RPL_AS":
                    case "FLR_RMV_AS":
                    case "FAS":
                        retVal = RC.GetStr("APDUI_FLOOR_ABOVE_STAIRCASE"); break;
                    case "FLR_RPL_BS":
                    case "FLR_RMV_BS":
                    case "FBS":
                        retVal = RC.GetStr("APDUI_FLOOR_BELOW_STAIRCASE"); break;
                    case "FWCAS":
                        retVal = RC.GetStr("APDUI_FLOOR_WALLSURF_CEILING_ABOVE_STAIRCASE"); break;
                    case "WCAS":
                        retVal = RC.GetStr("APDUI_WALLSURF_CEILING_ABOVE_STAIRCASE"); break;
                    case "WAS":
                        retVal = RC.GetStr("APDUI_WALLSURF_ABOVE_STAIRCASE"); break;
                    case "FWCBS":
                        retVal = RC.GetStr("APDUI_FLOOR_WALLSURF_CEILING_BELOW_STAIRCASE"); break;
                    case "WCBS":
                        retVal = RC.GetStr("APDUI_WALLSURF_CEILING_BELOW_STAIRCASE"); break;
                    case "WBS":
                        retVal = RC.GetStr("APDUI_WALLSURF_BELOW_STAIRCASE"); break;
                    case "CAS":
                        retVal = RC.GetStr("APDUI_CEILING_ABOVE_STAIRCASE"); break;
                    case "CBS":
                        retVal = RC.GetStr("APDUI_CEILING_BELOW_STAIRCASE"); break;
                    case "PBS":
                        if (var.pDim.SketchType == TypeID.WallSurface)
                        {
                            if (multiple)
                                retVal = RC.GetStr("ADUI_PERIMETER_FLOOR_BELOW_STAIRCASE");
                            else
                            {
                                retVal = RC.GetStr("ADUI_FLOOR_LINE_BELOW_STAIRCASE");
                                specific = true;
                            }
                        }
                        else
                        {
                            retVal = RC.GetStr("ADUI_PERIMETER_FLOOR_BELOW_STAIRCASE");
                        }
                        break;
                    case "PAS":
                        if (var.pDim.SketchType == TypeID.WallSurface)
                        {
                            if (multiple)
                                retVal = RC.GetStr("ADUI_PERIMETER_FLOOR_ABOVE_STAIRCASE");
                            else
                            {
                                retVal = RC.GetStr("ADUI_FLOOR_LINE_ABOVE_STAIRCASE");
                                specific = true;
                            }
                        }
                        else
                        {
                            retVal = RC.GetStr("ADUI_PERIMETER_FLOOR_ABOVE_STAIRCASE");
                        }
                        break;
                    case "PCBS":
                        if (var.pDim.SketchType == TypeID.WallSurface)
                        {
                            if (multiple)
                                retVal = RC.GetStr("ADUI_PERIMETER_CEILING_BELOW_STAIRCASE");
                            else
                            {
                                retVal = RC.GetStr("ADUI_CEILING_LINE_BELOW_STAIRCASE");
                                specific = true;
                            }
                        }
                        else
                        {
                            retVal = RC.GetStr("ADUI_PERIMETER_CEILING_BELOW_STAIRCASE");
                        }
                        break;
                    case "PCAS":
                        if (var.pDim.SketchType == TypeID.WallSurface)
                        {
                            if (multiple)
                                retVal = RC.GetStr("ADUI_PERIMETER_CEILING_ABOVE_STAIRCASE");
                            else
                            {
                                retVal = RC.GetStr("ADUI_CEILING_LINE_ABOVE_STAIRCASE");
                                specific = true;
                            }
                        }
                        else
                        {
                            retVal = RC.GetStr("ADUI_PERIMETER_CEILING_ABOVE_STAIRCASE");
                        }
                        break;
                    case "VAS":
                        retVal = RC.GetStr("ADUI_VOLUME_ABOVE_STAIRCASE"); break;
                    case "VBS":
                        retVal = RC.GetStr("ADUI_VOLUME_BELOW_STAIRCASE"); break;
                    case "SFAS":
                    case "M2AS":
                        if (multiple)
                            retVal = RC.GetStr("ADUI_WALLSURFACES_ABOVE_STAIRCASE");
                        else
                        {
                            retVal = RC.GetStr("ADUI_WALLSURFACE_ABOVE_STAIRCASE");
                            specific = true;
                        }
                        break;
                    case "SFBS":
                    case "M2BS":
                        if (multiple)
                            retVal = RC.GetStr("ADUI_WALLSURFACES_BELOW_STAIRCASE");
                        else
                        {
                            retVal = RC.GetStr("ADUI_WALLSURFACE_BELOW_STAIRCASE");
                            specific = true;
                        }
                        break;
                }

            // A name that starts with F and contains SF, SQ or M2 overrides the switch result.
            // With multiple set, the label is roof or roofs, depending on whether _selections span
            // several objects. Otherwise the digits after F become the face number; for example,
            // F12SF gives the roof-face label followed by ' 12'.
            if (tmpVar.Length > 0 && tmpVar[0] == 'F') //Roof Faces
            {
                //roof faces are based on the type of roof selected
                if (tmpVar.Contains("SF") || tmpVar.Contains("SQ") || tmpVar.Contains("M2"))
                {
                    if (multiple)
                    {
                        retVal = MultipleSelections(_selections) ? RC.GetStr("ROOFS_LOWERCASE") : RC.GetStr("ROOF_LOWERCASE");
                    }
                    else
                    {
                        int i = 1;
                        for (; Char.IsDigit(tmpVar[i]) && i < tmpVar.Length; i++) ; // advance...         
                        string sub = tmpVar.Substring(1, i - 1);
                        retVal = RC.GetStr("SKROOFFACE_ROOF_FACE") + " " + sub;
                    }
                }
            }

            // EA labels depend on the object type: wall opening, reference point, area for rooms
            // and sectors, or deck; any other type keeps the earlier result.
            if (tmpVar == "EA")
            {
                if (var.pDim.SketchType == TypeID.WallOpening)
                {
                    retVal = RC.GetStr("SKWOPEN_WALL_OPENING");
                }
                else if (var.pDim.SketchType == TypeID.RefPoint)
                {
                    retVal = RC.GetStr("SKREFPT_REFERENCE_POINT");
                }
                else if (var.pDim.SketchType == TypeID.Room || var.pDim.IsA(TypeID.Sector))
                {
                    retVal = RC.GetStr("AREA");
                }
                else if (var.pDim.SketchType == TypeID.WallOpening)
                {
                    retVal = RC.GetStr("SKROOM_ROOM");
                }
                else if (var.pDim.SketchType == TypeID.Deck)
                {
                    retVal = RC.GetStr("SKDECK_DECK");
                }
            }

            // Every label is title-cased, and a specific label gets its code suffix after casing.
            string val = Sys.SysCore.StringToTitle(retVal);
            if (specific)
            {
                val = val + "(" + var.pDim.Code + ")";
            }
            return val;
        }

        /// <summary>
        /// Tells whether scoping can act. It is true when the item already matches, so a remove is
        /// possible; when its calc is a user-defined global; or when a selection in an unfiltered
        /// group satisfies AttachesTo. Only AttachesTo is consulted here, not
        /// AttachesToDefaultRefObj. It is false without selections, an item or a definition.
        /// </summary>
        public bool DoScope()
        {
            if(_selections.Count == 0 || _pItem == null)
                return false;

            //if there are any matched scoped items, return true
            if (ValidRemove())
                return true;

            //If the scoped item has a user defined global calculation, return true
            string itemCalc = _pItem.Calc;
            if (!string.IsNullOrEmpty(itemCalc) && itemCalc.Trim().EndsWith(":"))
                return true;

            IItemDef2 pItemDef = _pItem.ItemDef;
            if (pItemDef == null)
                return false;

            foreach (VariableRef pVarRef in _selections)
            {
                var var = pVarRef.var;
                pVarRef.pDim.UnformatVarName(ref var);
                Group grp = pVarRef.pDim.GetGroup();
                // Selections in filtered groups are skipped; a selection with a null group is
                // still tested.
                if (grp != null && grp.IsFiltered)
                    continue;
                bool isRoof = ((pVarRef.pDim.IsA(TypeID.RoofWireFrame)) ||
                            (pVarRef.pDim.IsA(TypeID.RoofWireLine)) ||
                            (pVarRef.pDim.IsA(TypeID.RoofWireFace)));

                if (pItemDef.AttachesTo(TypeIDs.GetItemDefName(pVarRef.pDim), var, isRoof))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Highlights every non-level selection and its variable breakdown, collecting objects to
        /// plan-draw into ids, keyed by object ID, so each is drawn once. Each object is in the
        /// view's highlight set only while its own highlight drawing runs. Afterwards the collected
        /// objects are drawn, and wire lines that match the item's roof-wire group rules are drawn
        /// again.
        /// </summary>
        private void HighlightSelections(DisplayParams dp)
        {
            // shared code for highlights
            SktMath.SetFlag(ref dp.dispFlags, 16384u);
            _showUnderlay = dp.view.IsDisplayFlagOn(DisplayFlags.DF_UNDERLAY);
            var ids = new Dictionary<SktID, Dimensioned>();
            foreach (VariableRef pSel in _selections)
            {
                Dimensioned pDim = pSel.pDim;
                if (!pDim.IsA(TypeID.Level))
                {
                    VariableRefs breakdownSels = new VariableRefs();
                    pDim.GetVariableBreakdown(pSel.var, breakdownSels);

                    dp.attachRef.var = pSel.var;
                    var id = pDim.ID;
                    dp.view.AddHighlightedObj(id, 0);
                    // A Roof2 draws its highlighted face and joins ids. A wire face uses its scope
                    // drawing and is not stored. A wire line is drawn by HighlightSelectionsHelper
                    // and stored. A wall surface draws itself and adds every overlapping opening
                    // of its wall to ids, but not itself.
                    if (pDim.IsA(TypeID.Roof2))
                    {
                        ((Roof2)pDim).HighlightRoofFace(dp);
                        if (!ids.ContainsKey(id))
                        {
                            ids.Add(id, pDim);
                        }
                    }
                    else if (pDim.IsA(TypeID.RoofWireFace))
                    {
                        ((RoofWireFace)pDim).ScopePlanDisplay(dp);
                    }
                    else if (pDim.IsA(TypeID.RoofWireLine)) 
                    {
                        //Highlight the wire line selection...
                        HighlightSelectionsHelper(pDim, dp, id);
                        if (!ids.ContainsKey(id))
                        {
                            ids.Add(id, pDim);
                        }                        
                    }
                    else if (pDim.IsA(TypeID.WallSurface))
                    {
                        //Highlight the wall surface .... 
                        pDim.PlanDisplay(dp);
                        WallSurface ws = pDim as WallSurface;
                        if (ws != null)
                        {
                            foreach (var wo in ws.GetWall().GetAllOverlappingWallOpenings())
                            {
                                if (!ids.ContainsKey(wo.ID))
                                {
                                    ids.Add(wo.ID, wo);
                                }
                            }
                        }
                    }
                    else if (!ids.ContainsKey(id))
                    {
                        ids.Add(id, pDim);
                    }
                    // Clearing right after each object keeps the highlight set limited to the
                    // object that is currently drawing.
                    dp.view.ClearHighlightedObjs();
                    foreach (VariableRef pSel2 in breakdownSels)
                    {
                        dp.attachRef.var = pSel2.var;
                        Dimensioned pDim2 = pSel2.pDim;
                        var id2 = pDim2.ID;
                        dp.view.AddHighlightedObj(id2, 0);
                        if (pDim2.IsA(TypeID.Roof2))
                        {
                            ((Roof2)pDim2).HighlightRoofFace(dp);
                            if (!ids.ContainsKey(id2))
                            {
                                ids.Add(id2, pDim2);
                            }
                        }
                        else if (!pDim2.IsA(TypeID.RoofWireFrame) && !ids.ContainsKey(id2))
                        {
                            ids.Add(id2, pDim2);
                        }
                        dp.view.ClearHighlightedObjs();
                    }
                }
            }

            if (ids.Count > 0)
            {
                foreach (KeyValuePair<SktID, Dimensioned> pair in ids)
                {
                    // Wire lines are skipped here because HighlightSelectionsHelper and
                    // HighlightRoofGroupLines draw them.
                    if (pair.Value != null && !pair.Value.IsA(TypeID.RoofWireLine))
                    {
                        pair.Value.PlanDisplay(dp);
                    }
                }
            }

            HighlightRoofGroupLines(dp, ids);
        }

        //Process all of the selected Roof Wires and see if they have lines selected.
        //If they do, then highlight the whole roof wire so the user can see which roof the
        //scoped item has been scoped to.
        private void HighlightRoofGroupLines(DisplayParams dp, Dictionary<SktID, Dimensioned> objs)
        {
            if (objs == null)
                return;

            foreach (KeyValuePair<SktID, Dimensioned> obj in objs)
            {
                Dimensioned objValue = obj.Value;
                if (objValue != null && objValue.IsA(TypeID.RoofWireLine))
                {
                    RoofWireLine roofWireLine = (RoofWireLine)objValue;
                    string objDefName = TypeIDs.GetItemDefName(roofWireLine);
                    // The rules are fetched again for each wire line, and the line is drawn when
                    // one rule has the line's definition name and a variable matching its line
                    // type; at most one draw happens per line.
                    List<Sketch.CoreInterface.AttachTo> attachToRules = _pItem.ItemDef.ConvertRoofWireGroupAttachTo();
                    if (attachToRules != null)
                    {
                        foreach (Sketch.CoreInterface.AttachTo attachToRule in attachToRules)
                        {
                            if (attachToRule.ObjDefName.Equals(objDefName) &&
                                        roofWireLine.DoesVariableMatchLineType(attachToRule.Variable))
                            {
                                HighlightSelectionsHelper(objValue, dp, obj.Key);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a roof wire line with scoped highlighting only when the item definition attaches
        /// to at least one of its variables with isRoof set. pDim is cast to RoofWireLine for the
        /// drawing call.
        /// </summary>
        private void HighlightSelectionsHelper(Dimensioned pDim, DisplayParams dp, SktID pDimID)
        {
            SketchVars variables;
            bool isMatch = false;
            pDim.GetVariables(out variables, false);
            for (int i = 0; (i < variables.Count); i++)
            {
                string variableName = variables[i].Key;
                //to determine if we need to recalc other formulas that use parts of this attach object
                // because they are "virtual breakdowns", we check if the item can attach directly
                if (_pItem.ItemDef.AttachesTo(TypeIDs.GetItemDefName(pDim), variableName, true))
                {
                    isMatch = true;
                    break;
                }
            }

            if (isMatch)
            {
                dp.view.AddHighlightedObj(pDimID, 0);
                RoofWireFrame.DrawScopedLineSelection(dp, (RoofWireLine)pDim);
            }
        }

        /// <summary>
        /// Replaces the selection set; both steps clear the match cache.
        /// </summary>
        public void SetSelections(VariableRefs newSels)
        {
            ClearSelections();
            AddSelections(newSels);
        }

        /// <summary>
        /// An empty or DEFAULT (case-insensitive) value unlocks instead. Any other text becomes the
        /// lock used by AddItem, GetLockedSelections and the tooltip.
        /// </summary>
        public void LockVariable(String var)
        {
            if (!String.IsNullOrEmpty(var) &&
                    0 != string.Compare(var, RC.GetStr("DEFAULT"), true))
            {
                _locked = true;
                _lockedVar = var;
            }
            else
            {
                UnLockVariable();
            }
        }

        public void UnLockVariable()
        {
            _locked = false;
            _lockedVar = "";
        }

        public bool IsVarLocked()
        {
            return _locked;
        }

        #endregion

        #region ScopePrim Members

        /// <summary>
        /// Setting the item also records its current calc for GetOrigCalc. The match cache is not
        /// cleared, because its entries are keyed by item.
        /// </summary>
        public ISketchTransferItemDoc Item
        {
            get
            {
                return _pItem;
            }
            set
            {
                _pItem = value;
                _origCalc = value.Calc; // keep track of orig item calc, because this calc might
            }
        }

        public bool Loaded()
        {
            return (_pItem != null);
        }

        /// <summary>
        /// Clears the caller's list and then copies in the current selection references.
        /// </summary>
        public void GetSelections(VariableRefs selections)
        {
            selections.Clear();
            selections.AddRange(_selections);
        }

        /// <summary>
        /// When locked, returns only the first selection whose var equals the lock text, compared
        /// with case sensitivity. If none matches, or when not locked, it returns every selection.
        /// The result is always a new list.
        /// </summary>
        private VariableRefs GetLockedSelections()
        {
            VariableRefs lockedSels = new VariableRefs();
            if (_locked)
            {
                foreach (VariableRef var in _selections)
                {
                    if (0 == string.Compare(_lockedVar, var.var))
                    {
                        lockedSels.Add(var);
                        break;
                    }
                }
            }
            if (lockedSels.Count == 0)
            {
                lockedSels.AddRange(_selections);
            }
            return lockedSels;
        }

        /// <summary>
        /// Stores clones of the given items, so later changes to the caller's items do not reach
        /// the scope. Passing the list returned by GetRelatedItems changes nothing, and passing
        /// null clears the list.
        /// </summary>
        public void SetRelatedItems(List<ISketchTransferItemDoc> relatedItems)
        {
            if (relatedItems != _relatedItems)
            {
                _relatedItems.Clear();
                if (relatedItems != null)
                {
                    foreach (ISketchTransferItemDoc item in relatedItems)
                    {
                        _relatedItems.Add(item.SketchClone());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by callers affect later adds and
        /// removes.
        /// </summary>
        public List<ISketchTransferItemDoc> GetRelatedItems()
        {
            return _relatedItems;
        }

        public string GetOrigCalc()
        {
            return _origCalc;
        }

        /// <summary>
        /// Returns all of the matched items that have been scoped.  This is caculated
        /// asynchronously during the HighlightObjects phase (efficiency).
        /// </summary>       
        public void GetMatchedItems(VariableRefs items)
        {
            // Appends without clearing the caller's list. The entries are those left by the last
            // LoadHighlightedObjects.
            items.AddRange(_matchingItems);
        }

        #endregion
    }
}
