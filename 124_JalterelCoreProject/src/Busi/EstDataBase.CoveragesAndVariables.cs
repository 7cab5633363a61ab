/*
 * EstData - root class for classes that contain project data. The main purpose of this
 *              is to provide methods for accessing data in a convenient way.
 * 
 * This class basically just owns the project, but also provides some functionality useful
 * for all classes that contain project data.
 */

using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.Busi
{
    using Transfer;
    using Jalterel.Core.Pricelist.Calculations;
    using Jalterel.Core.Calculations;
    

    public abstract partial class EstDataBase
    {
        /// <remarks>
        /// This method uses ITransferItemADocs to do all its magic.  But since it calculates the Yield
        /// based on the passed itemQty, when it is used to tell the user how much material was used (by any
        /// changes to the item), it will in some cases report less than the description of the components
        /// would say.  For example, a solid wood door will have a 'material' component, whose description
        /// is 'Door, interior'.  That isn't entirely accurate, since it will have a material and a labor
        /// component for the revised cost, but none for the proprietary entry.  If a solid wood door is
        /// added, and in some way edited (like revising labor), the description will still say 
        /// 'Door, interior', but the number this method returns will only account for part of the
        /// assembly.  Future work towards calcuating the *other* assemblies for these implied (one sided)
        /// prices would be needed to correct the problem.
        /// </remarks>
        public double GetTotalComponentQtyAsUsedInProjAccum(ITransferItemActivityDoc itemAct, ITransferItemActivitiesDoc parent, ITransferContainerDoc container, int cmpID, double itemQty, bool isHomeowner, bool isCredit)
        {
            double qtyUsed = 0;
            // The scratch copy is repriced and its labor burden recomputed, so its totals serve
            // below as the denominators of the share ratios; itemAct itself is never modified.
            var tia = parent.CreateItem(); // tia means 'ITransferItemActivityDoc'
            
            // need to make a (temporary) copy because we don't want to modify the original 
            // (which by the way is an illegal operation since the doc is read only)
            itemAct.CopyTo(tia);

            // Calculates dollars. These need to be accurate for future Labor Burden calculations.
            tia.RepriceFromComponents(container, null);

            // don't RepriceFromBurden - it assumes the Labor Burden (if there is one) has already been
            // calculated and applied, so it gives answers that are wrong (like negative labor).
            tia.RecomputeLabBurForProjItemActUnrounded(container, Estimate);

            // Assemblies are read from the original activity, not from the scratch copy.
            var asms = itemAct.ItemAssemblies;
            if (!asms.Items.Any())  // if there are no assemblies, there are no components, so we are done
            {
                // With no assemblies qtyUsed is still zero, so a credit returns negative zero,
                // which compares equal to zero.
                if (isCredit)
                {
                    return (-qtyUsed);
                }
                return qtyUsed;
            }

            foreach (var asm in asms.Items) // asm is short for 'ITransferItemAssemblyDoc'
            {
                // A component missing from the container gives a RefID of 0, so its assembly only
                // counts when cmpID is 0.
                var cmp = container.Components.GetByID(asm.CmpID);// cmp is short for 'ITransferComponentDoc'
                var refID = cmp != null ? cmp.RefID : 0;
                if (cmpID != refID)
                {
                    continue;
                }
                var spt = asm.GetSptRate(container);
                // Yield comes from the direct yield and the assembly's rate; a zero yield leaves
                // compQty at zero rather than dividing by it.
                var yld = Calculate.Yield(asm.DirectYield, spt);
                double compQty = 0;
                
                // Some items cost zero labor. Yield can be zero. 
                // itemQty/zeroYield = int.Max so protect against it.
                if (SysMath.CompareDoubles(yld, 0) != 0)
                {
                    // For example, an item quantity of 96 with a yield of 32 gives 3 units of the
                    // component before any share ratio is applied.
                    compQty = itemQty / yld; // this gives quantity in terms of something like 'material sheets(4x8)'
                    
                    if (cmp is ITransferLaborComponentDoc)
                    {
                        // The labor share is the original activity's labor dollars over the
                        // repriced copy's labor dollars; when the copy has zero labor the share is
                        // zero, so the component adds nothing.
                        var totalLabor = tia.GetLabTotal(isHomeowner); // (totalLabor is in dollars)
                        double laborRatio = SysMath.CompareDoubles(totalLabor, 0) == 0 ? 0 :
                            itemAct.GetLabTotal(isHomeowner) / totalLabor;

                        // For example, 3 units with 40 dollars of original labor against 80
                        // dollars recomputed gives 1.5 units.
                        compQty *= laborRatio;
                    }
                    else if (cmp is ITransferMaterialComponentDoc) 
                    {
                        // Non-contractor-supplied and contractor-supplied material are scaled by
                        // their own dollar totals, so each kind is measured only against matching
                        // dollars.
                        if (cmp.ContractorSupplied == false)
                        {
                            var totalNCS = tia.MatNCS; // (totalNCS is in dollars)
                            var ncsRatio = SysMath.CompareDoubles(totalNCS, 0) == 0 ? 0 :
                                itemAct.MatNCS / totalNCS;

                            compQty *= ncsRatio;
                        }
                        else
                        {
                            var totalCS = tia.MatCS; // (totalCS is in dollars)
                            var csRatio = SysMath.CompareDoubles(totalCS, 0) == 0 ? 0 :
                                itemAct.MatCS / totalCS;

                            compQty *= csRatio;
                        } 
                    }
                    else if (cmp is ITransferEquipmentComponentDoc) 
                    {
                        // Equipment uses the same ratio rule; a component of any other kind keeps
                        // the unscaled itemQty / yld.
                        var totalEquipment = tia.Equipment; // (totalEquipment is in dollars)
                        var equipmentRatio = SysMath.CompareDoubles(totalEquipment, 0) == 0 ? 0 :
                            itemAct.Equipment / totalEquipment;

                        compQty *= equipmentRatio;
                    }
                }

                // Several assemblies may point at components sharing the requested RefID, and all
                // of them are summed.
                qtyUsed += compQty;
            }
            
            // The sign flips only after every assembly has been added, so the ratios themselves
            // always stay non-negative.
            if (isCredit) // if its a credit, a negative amount will help (for example) Solid Wall Removal
            {
                return -qtyUsed;
            }
            return qtyUsed;
        }

        public bool SummaryItemBSCIsAvailable(ISumItemDoc sumItem)
        {
            return this.SummaryItemBSCIsAvailable(sumItem, true);
        }


        public bool SummaryItemBSCIsAvailable(ISumItemDoc sumItem, bool onlyIfApplied)
        {
            // Credits, homeowner items and items with a price note never qualify; BSCDontApply
            // only rules an item out when onlyIfApplied is set.
            if (sumItem.IsCredit || sumItem.IsHomeowner
                || (sumItem.PriceNote.Length > 0) || (sumItem.BSCDontApply && onlyIfApplied))
            {
                return false;
            }

            int sumItemId = sumItem.ID;

            // With onlyIfApplied false the exclusion and quantity checks are skipped entirely;
            // otherwise the item must not be fully excluded and its total quantity must be
            // strictly positive.
            return !onlyIfApplied || (!this.IsSummaryItemCompletelyExcluded(null, sumItemId)
                && (SysMath.CompareDoubles(this.GetSumItemTotalQty(sumItemId), 0) > 0));
        }

        /// <summary>
        /// Returns false without touching anything when the two IDs are the same, since relinking a
        /// component to itself would remove its own links.
        /// </summary>
        public bool CollapseComponent(int oldCmpID, int newCmpID)
        {
            if (newCmpID == oldCmpID)
            {
                return false;
            }

            QuickLookup ql = this.QuickLookup;

            int numSumLinks = ql.GetCmpNumSumLinks(oldCmpID);
            // The links are copied into an array first because the loop below removes and adds
            // links on the same lookup while walking them.
            int[] sumArray = new int[numSumLinks];
            
            for (int i = 0; i < numSumLinks; ++i)
            {
                sumArray[i] = ql.GetCmpNthSumLink(oldCmpID, i);
            }
            
            for (int i = 0; i < numSumLinks; ++i)
            {
                int sumItemID = sumArray[i];
                // Every linked summary is expected to exist, since the result of Get is not
                // checked before sumItem is used.
                ISumItemDoc sumItem;
                Estimate.Get(sumItemID, out sumItem);
                foreach (var sa in sumItem.SumActivities.Items)
                {
                    
                    foreach (var sa3 in sa.SumAssemblies.Items)
                    {
                        if (sa3.CmpRef == oldCmpID)
                        {
                            // hack to ensure correct calculation
                            // we need a better solution (possibly ref counts)
                            // if the summary gets added back
                            sa3.CmpRef = newCmpID;
                            // The link move runs once per matching assembly, so a summary with
                            // several matching assemblies requests the removal and addition more
                            // than once.
                            ql.RemoveCmpSumLink(oldCmpID, sumItemID);
                            ql.AddCmpSumLink(newCmpID, sumItemID);
                        }
                    }
                }
            }
            
            // its theoretically possible to have collapsed everything
            // this should work gracefully anyway (since the the quicklook is empty).
            Estimate.RemoveComponent(oldCmpID);
            return true;
        }
        
        /// <summary>
        /// Gets the coverage id for the given item.
        /// </summary>
        /// <param name="itemID">For a summary reference item, this is the SumRef. For a note, image, or sound, the itemId</param>
        /// <returns>The specified item's CoverageID</returns>
        public int GetCoverageID(int itemID)
        {
            IItemDoc item;
            if (!Estimate.Get(itemID, out item))
            {
                // An unknown item ID yields 0, the same value used for "no coverage".
                return 0;
            }
            return this.GetCoverageID(item);
        }
        
        public int GetCoverageID(IItemDoc item)
        {
            switch (item.Type)
            {
            case ItemDocType.SummaryRef:
                IItemSummaryRefDoc sumRef;
                // A summary reference whose summary cannot be read gives 0; notes, images and
                // sounds assume their getter succeeds.
                if (item.GetSummaryRef(out sumRef))
                {
                    return this.GetCoverageIDFromSum(sumRef.SumRef);
                }
                return 0;
            case ItemDocType.Note:
                IItemNoteDoc note;
                item.GetNote(out note);
                return note.CoverageID;
            case ItemDocType.Image:
                IItemImageDoc image;
                item.GetImage(out image);
                return image.CoverageID;
            case ItemDocType.Sound:
                IItemSoundDoc sound;
                item.GetSound(out sound);
                return sound.CoverageID;
            default:
                // Any other item type is treated as a programming error rather than mapped to 0.
                throw new Exception("Unknown Item type in GetCoverage");
            }
        }

        //-----------------------------------------------------------------------
        //  GetCoverageIDFromSum
        //      It's simple: it gets the coverage ID from a summary item ID
        //  Params:
        //      sumID           id of the summary in question
        //  Returns:
        //      coverageID
        //      If the method fails, this method returns zero
        //-----------------------------------------------------------------------
        public int GetCoverageIDFromSum(int sumID){

            ISumItemDoc sum;
            if (!Estimate.Get(sumID, out sum))
            {
                return 0;
            }
            return sum.CoverageID;
        }

        //-----------------------------------------------------------------------
        //  GetSubCoverageIDFromSum
        //      It's simple: it gets the sublimit coverage ID from a summary item ID
        //  Params:
        //      sumID           id of the summary in question
        //  Returns:
        //      sublimit coverageID
        //      If the method fails, this method returns zero
        //-----------------------------------------------------------------------
        public int GetSubCoverageIDFromSum(int sumID)
        {
            ISumItemDoc sum;
            if (!Estimate.Get(sumID, out sum))
            {
                return 0;
            }
            return sum.SublimitCoverage;
        }
        //-----------------------------------------------------------------------
        //  GetCoverageIDAndType
        //      This method finds a coverage by passed name and returns the ID.
        //      It is a shortcut method when the Coverage Type isn't known.
        //  Params:
        //      covName   name of the coverage
        //      out covID       coverage ID OUT parameter
        //      out covType     coverage type out parameter
        //  Returns:
        //      a boolean value indicating success.
        //-----------------------------------------------------------------------
        public bool GetCoverageIDAndType(string covName, out int covID, out Jalterel.Core.Pricelist.CovBaseType covType)
        {
            ICoverageDoc cov = this.Estimate.Adm.CoverageLossInfo.Coverages.GetByName(covName);
            if (cov != null)
            {
                covID = cov.ID;
                covType = cov.Type; 
                return true;
            }
            covID = 0;
            // On failure both out values are zeroed, so callers must check the return value and
            // not a zero ID.
            covType = 0;
            return false;
        }

        //-----------------------------------------------------------------------
        //  GetCoverageIDs
        //      Like GetCoverageID but gets the subcoverage as well
        //  Params:
        //      item            The item.  This item can be any of the 4 main
        //                          item types: Summary, Note, Image, Sound
        //      out covID       coverage ID OUT parameter
        //      out subCovID    coverage ID OUT parameter
        //  Throws:
        //      An exception if the item is not of the above valid types.
        //-----------------------------------------------------------------------
        public void GetCoverageIDs(IItemDoc item, out int covID, out int subCovID)
        {
            // Both outputs start at 0, so a failed lookup leaves 0; images and sounds never carry
            // a sublimit and always report 0 for it.
            covID = subCovID = 0;
            switch (item.Type)
            {
            case ItemDocType.SummaryRef:
                IItemSummaryRefDoc sumRef;
                ISumItemDoc sum;
                if (item.GetSummaryRef(out sumRef) && 
                    Estimate.Get(sumRef.SumRef, out sum))
                {
                    covID = sum.CoverageID;
                    subCovID = sum.SublimitCoverage; 
                }
                break;
            case ItemDocType.Note:
                IItemNoteDoc note;
                if (item.GetNote(out note))
                {
                    covID = note.CoverageID;
                    subCovID = note.SublimitCoverage;
                }
                break;
            case ItemDocType.Image:
                IItemImageDoc image;
                if (item.GetImage(out image))
                {
                    covID = image.CoverageID;
                }
                break;
            case ItemDocType.Sound:
                IItemSoundDoc sound;
                if (item.GetSound(out sound))
                {
                    covID = sound.CoverageID;
                }
                break;
            default:
                // Unlike the cases above, an unknown item type throws instead of returning zeros.
                throw new Exception("Unknown Item type in GetCoverageIDs");
            }
        }

        public bool GetFirstCoverageItem(int coverageID, int? sublimitID, IGroupingDoc grp, out IItemDoc item)
		{
			var items = grp.Items;
			// If no item matches, item is still set to the last item visited, so callers must rely
			// on the return value.
			item = null;
			foreach (var eachItem in items.Items)
			{
				item = eachItem;
				int covID, subCovID;
				this.GetCoverageIDs(item, out covID, out subCovID);
				// A null sublimitID matches any sublimit; a non-null one must match exactly.
				if (covID == coverageID)
				{
					if ((sublimitID != null) && (subCovID != sublimitID))
					{
						continue;
					}
					return true;
				}
			}
			return false;
		}


        public bool GetNextCoverageItem(int coverageID, int? sublimitID, IGroupingDoc grp, IItemDoc prevItem, out IItemDoc nextItem)
        {
            var items = grp.Items;
            nextItem = null;
            if (items.Items.Count == 0)
            {
                return false;
            }
            // If prevItem is not in the list IndexOf gives -1, so the search restarts from the
            // first item.
            foreach (var item in items.Items.Skip(items.Items.IndexOf(prevItem) + 1))
            {
                // As with GetFirstCoverageItem, nextItem is left on the last item visited when
                // nothing matches.
                nextItem = item;
                int covID, subCovID;
                this.GetCoverageIDs(nextItem, out covID, out subCovID);
                if (covID == coverageID)
                {
                    if ((sublimitID != null) && (subCovID != sublimitID))
                    {
                        continue;
                    }
                    return true;
                }
            }
            return false;
        }

        public string GetCovDisplayName(int coverageID)
        {
            ICoverageDoc cov;
            if (Estimate.Get(coverageID, out cov))
            {
                return GetCovDisplayName(cov);
            }
            return string.Empty;
        }

        public void ResolveCoverageIDs(ITransferItemDoc trItem, bool allowZeroCovID, out int coverageID, out int subCoverageID)
        {
            this.Estimate.ResolveUnknownCoverageIDs(trItem.KnownCoverageID, trItem.CoverageName, trItem.CoverageBaseType, trItem.KnownSubLimitCoverageID, trItem.SubLimitCoverageName, allowZeroCovID, out coverageID, out subCoverageID);
        }
        
        public void SetVariableValueForSubroom(int grpID, int srNum, string var, object result)
        {
            IGroupingDoc grp;
            if(!this.Estimate.Get(grpID, out grp))
            {
                // A missing grouping asserts in debug builds and throws in every build.
                System.Diagnostics.Debug.Assert(false, "Grouping not found in SetVariableValueForSubroom");
                throw new Exception("Grouping not found in SetVariableValueForSubroom");
            }

            SetVariableValue(grp.Dim, srNum, var, result);
        }

        // Check ED2_DIM.cpp line 3313 to see which variables can be changed
        // by the user. These should be the ones the xpert engine can assign
        // values to.
        private void SetVariableValue(IDimDoc dim, int srNum, string var, Object result)
        {
            // Validate subroom
            IDimSubroomDoc sub = dim.Items.ElementAtOrDefault(srNum);
            if (sub == null)
            {
                System.Diagnostics.Debug.Assert(false, "Subroom not found in SetVariableValue");
                throw new Exception("Subroom not found in SetVariableValue");
            }

            IDimSubroomVarsIXVIVANDoc ixvivan = sub.DimVarsIXVIVAN;

            // Built-in variable
            var = var.ToUpper();
            switch (var)
            {
            case "C":
                // Every built-in case casts result with an unboxing cast, so the boxed value must
                // be exactly a double; a boxed int or other numeric type throws.
                ixvivan.CeilingSquareFootage = (double)result;
                break;
            case "F":
                ixvivan.FloorSquareFootage = (double)result;
                break;
            case "HH":
                ixvivan.RoomHeight = (double)result;
                break;
            case "LL":
                ixvivan.RoomLength = (double)result;
                break;
            case "LW":
                // "LW" stores the long-wall square footage.
                ixvivan.LongWallSquareFootage = (double)result;
                break;
            case "PC":
                ixvivan.PerimeterOfCeiling = (double)result;
                break;
            case "PF":
                ixvivan.PerimeterOfFloor = (double)result;
                break;
            case "R":
                ixvivan.Ridge = (double)result;
                break;
            case "SH":
                ixvivan.HeightOfShortWall = (double)result;
                break;
            case "SQ":
                ixvivan.Square = (double)result;
                break;
            case "SW":
                ixvivan.ShortWallSquareFootage = (double)result;
                break;
            case "W":
                ixvivan.WallSquareFootage = (double)result;
                break;
            case "WW":
                ixvivan.WallWidth = (double)result;
                break;
            case "WC":
            case "SY":
                // "WC" and "SY" are only ever derived and read, never assigned.
                throw new Exception("WC and SY should never be set");
            case "V":
                ixvivan.VolumeOfRoom = (double)result;
                break;
            default:
                // Printable dimensions stored in ABPair
                if (var == Jalterel.Core.ResourceStrings.Data.RS.ED2_DIM_STR)
                {
                    sub.PrintableDimensions = result as string;
                    break;
                }

                // Must be a user variable, convert into ABPair
                ABSymbolTree3Doc.ABQuestion question = new ABSymbolTree3Doc.ABQuestion(var);
                ABSymbolTree3Doc.ABAnswer answer = new ABSymbolTree3Doc.ABAnswer(result);
                ABSymbolTree3Doc.ABPair pair = new ABSymbolTree3Doc.ABPair(question, answer);

                // Save
                sub.XpertVars.SaveAnswer(pair);
                break;
            }
        }

        public bool GetSubroom0Desc(int grpID, out string desc)
        {
            // The root group has no grouping description, so the project code stands in for it.
            if (grpID == Estimate.RootGroup.ID)
            {
                desc = Estimate.Info.ProjCode;
                return true;
            }

            IGroupingDoc grp;
            if (Estimate.Get(grpID, out grp))
            {
                // An empty description falls back to the group code; otherwise the description is
                // translated for display.
                if (grp.Desc.Length == 0)
                {
                    desc = grp.Code;
                }
                else
                {
                    desc = GetGeneralDataProvider().GetTranslator().GrpDescToDisplay(grp.Desc);
                }
                return true;
            }
            desc = null;
            return false;
        }

        public string GetSubroom0Desc(int grpID)
        {
            string tempDesc;
            if (!this.GetSubroom0Desc(grpID, out tempDesc))
            {
                return string.Empty;
            }
            return tempDesc;
        }
        
        /// <summary>
        /// Given an item id, find the value associated with a given variable.
        /// </summary>
        /// <param name="itemID">Item containing the variable.</param>
        /// <param name="variable">The variable to find.</param>
        /// <param name="retValue">The found value.</param>
        /// <param name="provider">General Data Provider interface.  This is used to determine the classname (Dwelling, manufacture house, fire, water, etc.).</param>
        /// <returns>True if the value is found, false if it is not.</returns>
        /// <remarks>
        /// This method calls one of the two overloads.  This method specifies false for the treatMissingAsOK value for the 
        /// two methods and they specify false for the trySketchOnly value.  This makes the callers of this method throw
        /// if the item or its subitem is not found.
        /// </remarks>
        public bool GetVariableValueForGrp(int groupId, int itemId, string variable, out object retValue, bool trySketchOnly, IGeneralDataProvider provider, ITransferItemDoc trItem = null)
        {
            return GetVariableValueForGrp(groupId, itemId, variable, out retValue, trySketchOnly, false, provider, trItem);
        }

        /// <summary>
        /// Given an item id, find the value associated with a given variable, allowing for missing subitems to be treated as OK.
        /// </summary>
        /// <param name="itemID">Item containing the variable.</param>
        /// <param name="variable">The variable to find.</param>
        /// <param name="retValue">The found value.</param>
        /// <param name="treatMissingAsOK">
        /// If set to true, this method will return True and populate retValue with zero for any missing sub-items.
        /// </param>
        /// <param name="provider">General Data Provider interface.  This is used to determine the classname (Dwelling, manufacture house, fire, water, etc.).</param>
        /// <returns>True if the value is found, false if it is not.</returns>
        /// <remarks>
        /// treatMissingAsOK will only return true for subitems where the group item (grouping doc) exists.  If the group item itself is missing, this
        /// method returns false no matter how treatMissingAsOK is set.  treatMissingAsOK is used for the sketch variable.  Whenever sketch level or
        /// roof type group doesn't exist, this method it called with treatMissingAsOK == true.  This all happens in GetSketchVariable().  Here's a quote from
        /// the original C++ code that this method is based on:
        /// ----------QUOTE----------
        ///		// Some things don't exist yet
        ///		// changed to return true with a zero result because all
        ///		// ROOF and LEVEL GROUPING ITEMS have a default, non-sketch built subroom
        ///		// item that doesn't change. This is a recent change (1/5/98) made to support
        ///		// showing test values in the report (which will hopefully be removed soon)
        ///		if(style != pctRoof && !Valid()) 
        ///           return 1;
        ///		
        ///		int grpRefID = GetRefIDFromGroupItemID(pCAPI_Project, nGrpID);
        ///		int retVal = (grpRefID == 0) ? 1 : 0;
        ///		SR_EDSubroom	*pSubroom = 0;
        ///		pCAPI_Project->GetSubroom((int)grpRefID, &pSubroom);
        ///		if (pSubroom == NULL )
        ///			return retVal;
        ///		pSubroom->GetVarByName(szVar, retValue);
        ///      return 1;
        /// -----END QUOTE---------
        /// </remarks>
        public bool GetVariableValueForGrp(int grpID, int itemID, string variable, out object retValue, bool trySketchOnly, bool treatMissingAsOK, IGeneralDataProvider provider, ITransferItemDoc trItem = null)
        {
            // retValue starts as a boxed 0.0, so callers see zero on every false return except
            // where the lookup below has set it.
            retValue = 0.0d;
            // Validate grouping
            IGroupingDoc grp;
            if (!Estimate.Get(grpID, out grp))
            {
                return false;
            }

            // first check for the special (non-existant) variable "GLA"
            if (string.Compare(variable, "GLA", StringComparison.CurrentCultureIgnoreCase) == 0 &&
                provider.IsAvailable(AvailableEnum.GrossLivingArea))
            {
                retValue = Estimate.Prm.GrossLivingArea;

                return true;
            }

            if (grp.Source != GroupingSource.Sketch)
            {
                // For groups not built from sketch, trySketchOnly reports success with retValue
                // left at zero instead of looking anything up.
                return trySketchOnly || GetVariableValue(grp.Dim, variable, out retValue);
            }

            if (!trySketchOnly && GetVariableValue(grp.Dim, variable, out retValue))
            {
                return true;
            }

            // For sketch groups, "SW" and "LW" never go to the sketch and succeed with whatever
            // value the failed lookup above left, which is zero. The match is case-sensitive.
            if (variable == "SW" || variable == "LW")
            {
                return true;
            }

            // get the value from the sketch
            double dblRetValue;
            // treatMissingAsOK is passed on only here, so it affects only the sketch lookup.
            if(!GetSketchVariable((uint)grpID, itemID, variable, out dblRetValue, treatMissingAsOK, trItem))
            {
                return false;
            }

            retValue = dblRetValue;
            return true;
        }

        // Call this method to get values from subrooms in a group.
        // This method does NOT search for BMWs.
        public bool GetVariableValue(IDimDoc dim, string var, out object result)
        {
            result = (double)0;

            // Find last digit
            int i = var.Length - 1;
            // A trailing number selects a subroom, so "W2" reads variable "W" of subroom 2;
            // without one the value is summed over all subrooms.
            if (Char.IsDigit(var[i]))
            {
                // The scan stops at index 0, so a name made only of digits leaves the first digit
                // in the name.
                for (; Char.IsDigit(var[i]) && i > 0; i--) ;

                try
                {
                    // A number too large for Int32 returns false rather than throwing.
                    int srNum = Convert.ToInt32(var.Substring(i + 1));
                    string name = var.Substring(0, i + 1);

                    return GetVariableValue(dim, srNum, name, out result);
                }
                catch (System.OverflowException)
                {
                    return false;
                }
            }
            else
            {
                // Summarized variables:
                // Built-in symbols summed across subrooms
                IDimVarsSumDoc sum = dim.DimVarsSum;
                double value;
                bool rc;
                var = var.ToUpper();
                switch (var)
                {
                case "W":
                {
                    rc = sum.GetWallSquareFootage(out value);
                    break;
                }
                case "C":
                {
                    rc = sum.GetCeilingSquareFootage(out value);
                    break;
                }
                case "WC":
                {
                    rc = sum.GetSquareFootageOfWallsAndCeiling(out value);
                    break;
                }
                case "F":
                {
                    rc = sum.GetFloorSquareFootage(out value);
                    break;
                }
                case "PC":
                {
                    rc = sum.GetPerimeterOfCeiling(out value);
                    break;
                }
                case "PF":
                {
                    rc = sum.GetPerimeterOfFloor(out value);
                    break;
                }
                case "SY":
                {
                    rc = sum.GetSquareYards(out value);
                    break;
                }
                case "LW":
                {
                    rc = sum.GetLongWallSquareFootage(out value);
                    break;
                }
                case "SW":
                {
                    rc = sum.GetShortWallSquareFootage(out value);
                    break;
                }
                case "SH":
                case "HH":
                case "WW":
                case "LL":
                case "SQ":
                case "R":
                {
                    // These dimensions are not summed; they come from subroom 0 alone, and result
                    // is set by that call.
                    rc = GetVariableValue(dim, 0, var, out result);
                    return rc;
                }
                case "V":
                {
                    rc = sum.GetVolume(out value);
                    break;
                }
                default:
                {
                    // An unknown summary name fails here; user variables are only found through a
                    // numbered subroom name.
                    rc = false;
                    value = 0.0;
                    break;	
                }
                }

                // result keeps the zero default when the summary getter fails.
                if (rc)
                {
                    result = value;
                }

                return rc;
            }
        }
        
        // Call this method to get values for subrooms.
        // Implements aliasing needed to support
        // Subroom 0.
        public bool GetVariableValue(IDimDoc dim, int srNum, string var, out Object result)
        {
            result = (double)0;

            // Valid subroom?
            IDimSubroomDoc sub = dim.Items.ElementAtOrDefault(srNum);
            if (sub == null)
            {
                return false;
            }

            // Built-in symbol
            var = var.ToUpper();
            double value = 0.0;
            bool rc;
            
            switch (var)
            {
            case "W":
            {
                rc = sub.GetWallSquareFootage(out value);
                break;
            }
            case "C":
            {
                rc = sub.GetCeilingSquareFootage(out value);
                break;
            }
            case "WC":
            {
                rc = sub.GetSquareFootageOfWallsAndCeiling(out value);
                break;
            }
            case "F":
            {
                rc = sub.GetFloorSquareFootage(out value);
                break;
            }
            case "PC":
            {
                rc = sub.GetCeilingPerimeter(out value);
                break;
            }
            case "PF":
            {
                rc = sub.GetFloorPerimeter(out value);
                break;
            }
            case "SY":
            {
                rc = sub.GetSquareYards(out value);
                break;
            }
            case "LW":
            {
                rc = sub.GetLongWallSquareFootage(out value);
                break;
            }
            case "SW":
            {
                rc = sub.GetShortWallSquareFootage(out value);
                break;
            }
            case "LL":
            {
                rc = sub.GetRoomLength(out value);
                break;
            }
            case "WW":
            {
                rc = sub.GetWallWidth(out value);
                break;
            }
            case "HH":
            {
                rc = sub.GetRoomHeight(out value);
                break;
            }
            case "SH":
            {
                rc = sub.GetHeightOfShortWall(out value);
                break;
            }
            case "SQ":
            {
                rc = sub.GetSquare(out value);
                break;
            }
            case "R":
            {
                rc = sub.GetRidge(out value);
                break;
            }
            case "V":
            {
                rc = sub.GetVolumeOfRoom(out value);
                break;
            }
            default:
            {
                ABSymbolTree3Doc.ABQuestion question = new ABSymbolTree3Doc.ABQuestion(var);
                ABSymbolTree3Doc.ABAnswer answer = new ABSymbolTree3Doc.ABAnswer();
                ABSymbolTree3Doc.ABPair pair = new ABSymbolTree3Doc.ABPair(question, answer);

                // User variables return the stored answer object as is, which may not be a double.
                if (!sub.XpertVars.GetAnswer(pair))
                {
                    return false;
                }
                result = pair.Answer.Answer;
                return true;
            }
            }
            // value is returned even when the getter fails, but rc reports the failure.
            result = value;
            return rc;
        }

        public double GetSketchVariableForGroup(int grpID, string var, bool recurseChildren, bool includeSelf)
        {
            double value = 0.0;

            // Look for IXVIVAN first
            object result;
            // For a level read together with its children, "HIP", "R" and "P" are not taken from
            // the level itself, leaving them to come from the children; only double results are
            // added.
            if (includeSelf && Estimate.SketchDocument != null && Estimate.SketchDocument.IsLevelOrRoof((uint)grpID)
                && !((Estimate.SketchDocument.IsLevel((uint)grpID) && recurseChildren) &&
                     (var == "HIP" || var == "R" || var == "P"))
                && GetVariableValueForGrp(grpID, 0, var, out result, true, GetGeneralDataProvider()) && result is double)
            {
                value += (double)result;
            }

            // Recurse children
            IGroupingDoc grp;
            if (recurseChildren && Estimate.Get(grpID, out grp))
            {
                foreach (IGroupingDoc child in grp.GroupingItems)
                {
                    // Children are always read with includeSelf true, so only the starting group
                    // can be skipped.
                    value += GetSketchVariableForGroup(child.ID, var, true, true);
                }
            }

            return value;
        }

        //-----------------------------------------------------------------------
        //  ds methods (aka DataSource methods)
        //      These methods help to support the partial viewer.
        //-----------------------------------------------------------------------
        public GroupMarks EstItemsGroupMarks
        {
            get
            {
                // The marks are built once and cached; later changes to the marked members or
                // current grouping are not picked up.
                if (this._estItemsGroupMarks != null)
                {
                    return this._estItemsGroupMarks;
                }
                this._estItemsGroupMarks = string.IsNullOrEmpty(this.Estimate.UI.MarkedGroupingMembers) ? new GroupMarks() : new GroupMarks(this.Estimate.UI.MarkedGroupingMembers);
                int num = this.Estimate.UI.CurrentGrouping;
                // A current grouping of 0 means the root group is marked.
                if (num == 0)
                {
                    num = this.Estimate.RootGroup.ID;
                }
                this._estItemsGroupMarks.Mark(num);
                return this._estItemsGroupMarks;

            }
        }

        public bool GetVariableValueForSubroom(int grpID, int srNum, string var, out object result)
        {
            //Validate grouping
            IGroupingDoc grp;
            if (this.Estimate.Get(grpID, out grp))
            {
                return this.GetVariableValue(grp.Dim, srNum, var, out result);
            }
            // Unlike the other lookups, a missing grouping yields a null result here rather than
            // zero.
            result = null;
            return false;
        }

        /// <summary>
        /// The path is collected from the group up toward the root, so it is in reverse order; an
        /// unknown grpID gives an empty list.
        /// </summary>
        private void BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp, out List<string> grpPath)
        {
            grpPath = new List<string>();
            IGroupingDoc grp;
            if (!Estimate.Get(grpID, out grp))
            {
                return;
            }

            while (true)
            {
                IGroupingDoc parent;
                if (!Estimate.GetParentOfGroupingDoc(grp, out parent))
                {
                    // When the root is excluded, the project code is still added if nothing else
                    // was, so the path is never empty for a group that exists.
                    if (!includeRootGrp && grpPath.Count != 0)
                    {
                        break;
                    }
                    grpPath.Add(Estimate.Info.ProjCode);
                    break;
                }
                string str = "";
                if (useDesc)
                {
                    str = grp.Desc;
                    str = this.GetGeneralDataProvider().GetTranslator().GrpDescToDisplay(str);
                    if (str.Length > 0)
                    {
                        grpPath.Add(str);
                    }
                }
                // A group with no displayable description, or when useDesc is false, is shown by
                // its code.
                if (str.Length == 0)
                {
                    str = grp.Code;
                    grpPath.Add(str);
                }
                // Moves one level up; the loop ends when the root, which has no parent, is
                // reached.
                Estimate.GetParentOfGroupingDoc(grp, out grp);
            }
        }
        public string BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp)
        {
            return this.BuildGroupPath(grpID, useDesc, includeRootGrp, GROUP_PATH_DELIMITER);
        }

        public string BuildGroupPath(int grpID, bool useDesc, bool includeRootGrp, string delimiter)
        {
            List<string> grpPath;
            this.BuildGroupPath(grpID, useDesc, includeRootGrp, out grpPath);
            string ret = "";
            // The list is walked backwards so the root comes first, and the delimiter goes only
            // between entries.
            for (int i = grpPath.Count - 1; i >= 0; i--)
            {
                ret += grpPath[i];
                if (i > 0)
                {
                    ret += delimiter;
                }
            }
            return ret;
        }

        // Given item id, get the group id
        public int GetGroupingIDForItem(int itemID)
        {
            IItemDoc itm;
            IGroupingDoc grp;
            if (this.Estimate.Get(itemID, out itm, out grp))
            {
                return grp.ID;
            }
            return 0;
        }

        // Given a root group, pull all groups out into one list. This is all children and children's children.
        // This method doesn't recurse items, only groups (note point)
        static void GetGroupIDs(IGroupingDoc grp, List<int> grps, string description)
        {
            // A null description collects every group; otherwise only groups whose description
            // matches exactly, though children of unmatched groups are still searched.
            if (description == null || grp.Desc == description)
            {
                grps.Add(grp.ID);
            }
            foreach (IGroupingDoc child in grp.GroupingItems)
            {
                EstDataBase.GetGroupIDs(child, grps, description);
            }
        }

        // Helper method that collects the group IDs starting at the root group
        public List<int> GetGroupIDs(string description)
        {
            List<int> list = new List<int>();
            GetGroupIDs(this.Estimate.RootGroup, list, description);
            return list;
        }
    }
}
