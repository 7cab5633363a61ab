/*
 * Works out structure quantities and area figures for a valuation, and temporarily switches off
 * overhead, profit and permit settings around a calculation.
 * ConfigureDocForAuxiliaryStructureCalculation saves the current values into a ProjDocSettings and
 * clears them on the shared PrmDoc and Settings. RestoreDocAfterAuxiliaryStructureCalculation must
 * then be called with the same object to put them back, because the cleared values otherwise stay
 * in the document. CalculateQuantities evaluates each structure item's formula into its Qty. The
 * basement and concrete slab methods combine primary and secondary occupancy areas, storing the
 * result in BasementSF or ConcreteSlabSF as well as returning it.
 */
namespace XV
{
	using System;

	using Core.Sys;
	using Core.Data;
	using Core.Interface.ITables;

	using Ixrerio.Busi.Transfer;
	using Ixrerio.Data;
	using Ixrerio.Data.XV;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.Res;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.ProjPLShared;
	using Ixrerio.Data.XVRes;
	using Ixrerio.Data.SystemDoc;
	using Ixrerio.Data.Contact;
	using Ixrerio.Busi.EDPL;
	
	public abstract partial class XVData
	{
        /// <summary>
        /// Copies each value it is about to clear into projSettings, then zeroes or disables it, so
        /// a following calculation runs without overhead, profit or permits. The restore method
        /// reads back only the fields written here. The IsResidential, IsCommercial and IsManHome
        /// checks and the IncludeOP and IncludePermits flags must therefore give the same answers
        /// when restoring, or values that were never saved get written back.
        /// </summary>
        private void ConfigureDocForAuxiliaryStructureCalculation([NotNull] ProjDocSettings projSettings)
        {
            // the parameters of estvr are permanent, so change values and then change back
            PrmDoc prmDoc = ((ProjectDoc)EstData).Prm;

            // The branches are tested in order and at most one runs; a document that matches none
            // of the three is left unchanged.
            if (IsResidential)
            {
                if (!projSettings.IncludeOP)
                {
                    projSettings.ResIsDepreciateAddOns = prmDoc.IsDepreciateAddOns;
                    projSettings.ResOverhead = prmDoc.Overhead;
                    projSettings.ResProfit = prmDoc.Profit;
                    prmDoc.IsDepreciateAddOns = false;
                    prmDoc.Overhead = 0.0;
                    prmDoc.Profit = 0.0;
                }

                if (!projSettings.IncludePermits)
                {
                    // Only the first permit mode found enabled is recorded and cleared. If more
                    // than one flag is true, the later ones stay on, and restore turns back on
                    // only the one recorded.
                    if (Settings.ResPermitUseFlatDollarAmount)
                    {
                        projSettings.ResPermitUseFlatDollarAmount=Settings.ResPermitUseFlatDollarAmount;
                        Settings.ResPermitUseFlatDollarAmount = false;
                    }
                    else if (Settings.ResPermitUsePercentageRate)
                    {
                        projSettings.ResPermitUsePercentageRate= Settings.ResPermitUsePercentageRate;
                        Settings.ResPermitUsePercentageRate = false;
                    }
                    else if (Settings.ResPermitUseSFRate)
                    {
                        projSettings.ResPermitUseSFRate = Settings.ResPermitUseSFRate;
                        Settings.ResPermitUseSFRate = false;
                    }
                }
            }
            else if (IsCommercial)
            {
                // The commercial branch saves and zeroes Profit but leaves prmDoc.Overhead alone.
                // Overhead is removed instead by switching off CmcUseOverheadAndProfit and zeroing
                // its percentage rate in Settings.
                if (!projSettings.IncludeOP)
                {
                    projSettings.CmcIsDepreciateAddOns = prmDoc.IsDepreciateAddOns;
                    projSettings.CmcProfit = prmDoc.Profit;
                    projSettings.CmcUseOverheadAndProfit = Settings.CmcUseOverheadAndProfit;
                    projSettings.CmcOverheadAndProfitPercentageRate = Settings.CmcOverheadAndProfitPercentageRate;
                    prmDoc.IsDepreciateAddOns = false;
                    prmDoc.Profit = 0.0;
                    Settings.CmcUseOverheadAndProfit = false;
                    Settings.CmcOverheadAndProfitPercentageRate = 0.0;
                }

                if (!projSettings.IncludePermits)
                {
                    projSettings.CmcUsePermits = Settings.CmcUsePermits;
                    Settings.CmcUsePermits = false;
                }
            }
            else if (IsManHome)
            {
                if (!projSettings.IncludeOP)
                {
                    projSettings.ManHomeIsDepreciateAddOns = prmDoc.IsDepreciateAddOns;
                    projSettings.ManHomeOverhead = prmDoc.Overhead;
                    projSettings.ManHomeProfit = prmDoc.Profit;
                    prmDoc.IsDepreciateAddOns = false;
                    prmDoc.Overhead = 0.0;
                    prmDoc.Profit = 0.0;
                }

                if (!projSettings.IncludePermits)
                {
                    // The IsManHome branch keeps permits as the first permits-and-fees amount, so
                    // only that amount is saved before it is replaced with a flat 0.
                    projSettings.ManHomePermits=prmDoc.PermitsAndFees.GetFirstAmount();
                    prmDoc.PermitsAndFees.SetFirstAmount(0, PermitFeeCalcType.Flat);
                }
            }
        }

        /// <summary>
        /// Reverses ConfigureDocForAuxiliaryStructureCalculation by copying the saved values from
        /// projSettings back onto prmDoc and Settings. It must follow that call with the same
        /// projSettings and unchanged include flags.
        /// </summary>
        private void RestoreDocAfterAuxiliaryStructureCalculation([NotNull] ProjDocSettings projSettings)
        {
            // the parameters of estvr are permanent, so change values and then change back
            PrmDoc prmDoc = ((ProjectDoc)EstData).Prm;

            if (IsResidential)
            {
                if (!projSettings.IncludeOP)
                {
                    prmDoc.IsDepreciateAddOns = projSettings.ResIsDepreciateAddOns;
                    prmDoc.Overhead = projSettings.ResOverhead;
                    prmDoc.Profit = projSettings.ResProfit;
                }

                if (!projSettings.IncludePermits)
                {
                    // Configure cleared exactly one permit flag and recorded it as true in
                    // projSettings, so restoring only needs to set that one flag back to true.
                    if (projSettings.ResPermitUseFlatDollarAmount)
                    {
                        Settings.ResPermitUseFlatDollarAmount = true;
                    }
                    else if (projSettings.ResPermitUsePercentageRate)
                    {
                        Settings.ResPermitUsePercentageRate = true;
                    }
                    else if (projSettings.ResPermitUseSFRate)
                    {
                        Settings.ResPermitUseSFRate = true;
                    }
                }
            }
            else if (IsCommercial)
            {
                if (!projSettings.IncludeOP)
                {
                    prmDoc.IsDepreciateAddOns = projSettings.CmcIsDepreciateAddOns;
                    prmDoc.Profit = projSettings.CmcProfit;
                    Settings.CmcUseOverheadAndProfit = projSettings.CmcUseOverheadAndProfit;
                    Settings.CmcOverheadAndProfitPercentageRate = projSettings.CmcOverheadAndProfitPercentageRate;
                }

                if (!projSettings.IncludePermits)
                {
                    Settings.CmcUsePermits = projSettings.CmcUsePermits;
                }
            }
            else if (IsManHome)
            {
                if (!projSettings.IncludeOP)
                {
                    prmDoc.IsDepreciateAddOns = projSettings.ManHomeIsDepreciateAddOns;
                    prmDoc.Overhead = projSettings.ManHomeOverhead;
                    prmDoc.Profit = projSettings.ManHomeProfit;
                }

                if (!projSettings.IncludePermits)
                {
                    // Both the clear and the restore pass PermitFeeCalcType.Flat; only the amount
                    // is kept in projSettings.
                    prmDoc.PermitsAndFees.SetFirstAmount(projSettings.ManHomePermits, PermitFeeCalcType.Flat);
                }
            }
        }

		// Data
		protected bool CalculateQuantities(PLItemArray plItems, EvalHandler evalHandler, ref string pErrStr)
		{
			// The item index and structure-item count are not needed by this caller, so throwaway
			// locals receive them and result logging stays on.
			int numStructureItems = 0, plItemIndex = 0;
			return CalculateQuantities(plItems, evalHandler, ref pErrStr, ref numStructureItems, ref plItemIndex, true);
		}

        /// <summary>
        /// Calculates the quantities.
        /// </summary>
        /// <param name="plItems">The pl items.</param>
        /// <param name="evalHandler">The eval handler.</param>
        /// <param name="pErrStr">The error string.</param>
        /// <param name="plItemIndex">Index of the pl item.</param>
        /// <param name="structItemsCount">Number of structure items.</param>
        /// <param name="logResults">if set to <c>true</c> [log results].</param>
        /// <returns></returns>
        protected bool CalculateQuantities(
            PLItemArray plItems,
            EvalHandler evalHandler,
            ref string pErrStr,
            ref int plItemIndex,
            ref int structItemsCount,
            bool logResults)
		{
			// Walks plItems from index 0 and stops at the first item with a nonzero RoomID, so
			// structure items must come before room items in the array. On return plItemIndex
			// points at that first room item, or equals Count if there is none. structItemsCount
			// holds how many items got a positive quantity.
			LogCalcResult("Calculating quantities:");

		    structItemsCount = 0;

			// don't calc contents (qty determined in FindAndQuoteContents)
			// don't calc equipment (future development)
			int count = plItems.Count;
		    plItemIndex = 0;
            while (plItemIndex < count)
            {
                PLItem plItem = plItems[plItemIndex];
                // only want to calculate the data if the item has no room. The component data is
                //  processed add whenever the item is processed

                if (plItems[plItemIndex].RoomID != 0) // stop at the room
                {
                    // plItemIndex is left on the room item so a caller can carry on from there.
                    break;
                }
                // Updates the progress text only every 20th item, at indices 0, 20, 40 and so on,
                // rather than for every item.
                if (plItemIndex % 20 == 0)
                {
                    string temp = XVRS.ITEMS_EQUALS_0(plItemIndex);
                    OnCalcProgressSetLine2Text(temp);
                }
                double fNum;
                try
                {
                    // The item's Calc expression is evaluated with evalHandler, and the result is
                    // cast to double.
                    fNum = (double)Evaluator.Calculate(plItem.Calc, evalHandler);
                }
                catch (EvaluatorErrorException)
                {
                    string temp = XVRS.UNABLE_TO_EVALUATE_0_NEWLINE(plItem.Calc);
                    // A non-null pErrStr collects the message for the caller; a null one means the
                    // error is shown directly in a box.
                    if (pErrStr != null)
                    {
                        pErrStr += temp;
                    }
                    else
                    {
                        OnShowErrorBox(temp);
                    }
                    // Stops at the first failure. Earlier items keep their new Qty, later items
                    // are not touched, and plItemIndex stays on the failing item.
                    return false;
                }

                // Quantities are kept to two decimals, for example 12.3456 becomes 12.35. Zero and
                // negative results are still stored in Qty but are not logged or counted.
                fNum = SysMath.Round(fNum, 2);
                plItem.Qty = fNum;
                if (fNum > 0)
                {
                    LogPLItemString(plItem);
                    structItemsCount += 1;
                }

                plItemIndex += 1;
            }
            // Callers pass false to leave the progress line and the count message to their own
            // logging.
            if (logResults)
			{
				OnCalcProgressSetLine2Text("");
				LogCalcResult("Number of Structure items = {0}", structItemsCount);
			}
			return true;
		}

		/// <summary>
		/// Builds a readable list of a room's nonzero answers in question section qs. Each entry is
		/// the answer, then "%" unless the section holds counts, then the question description. For
		/// example, answers 40 and 60 in a percentage section give "40% Brick, 60% Siding". The
		/// result is empty when every answer is 0.
		/// </summary>
		protected string GetLogInformationForRoomAndQS(XVRoomDoc room, int qs)
		{
			string s = "";
			Questions questions = GetQuestions(qs);
			ABPairSet xVSet = new ABPairSet();
			int max = questions.Count;
			CreateSectionFilter(xVSet, GetQuestionSectionTag(qs));
			for (int r = 0; r < max; r++)
			{
				string tag = questions[r].Tag;
				string desc = questions[r].Desc;
				// Each question gets a new filter set for its section, and a pair whose answer
				// starts at 0; GetAnswer is expected to fill in that pair.
				ABPairSet newSet = new ABPairSet();
				ABPair pair = new ABPair(tag, 0);
				CreateSectionFilter(newSet, GetQuestionSectionTag(qs));
				room.XpertVars.GetAnswer(newSet, pair);
				int ans = pair.Answer.GetInt();
				if (ans != 0)
				{
					// The separator goes in only before the second and later entries, so the list
					// has no leading comma.
					if (s.Length > 0)
					{
						s += ", ";
					}
					s = s + ans;
					if (! IsQuestionSectionCount(qs))
					{
						s += "%";
					}
					s += " ";
					s += desc;
				}
			}
			return s;
		}

        /// <summary>
        /// Calculates the basement square footage.
        /// </summary>
        /// <param name="addBuiltInSecondaryOccupancies">if set to <c>true</c> [add built in secondary occupancies].</param>
        /// <param name="addAttachedSecondaryOccupancies">if set to <c>true</c> [add attached secondary occupancies].</param>
        /// <param name="secondaryOccupancies">The secondary occupancies.</param>
        /// <returns>Returns the calculated basement square footage as a double.</returns>
        protected double CalculateBasementSquareFootage(bool addBuiltInSecondaryOccupancies, bool addAttachedSecondaryOccupancies, XVSecondaryOccupanciesDoc secondaryOccupancies)
		{
			double finalBasementSF;
		    // Commercial basements start from the BasementSF already held, then add each secondary
		    // occupancy's own BasementSF. Built-in ones have SFIsInAddition false and attached
		    // ones have it true. The result is written back to BasementSF.
		    if (IsCommercial)
		    {
                finalBasementSF = BasementSF;

		        if (addBuiltInSecondaryOccupancies)
		        {
		            var secondaryOccupancy = new XVSecondaryOccupancyDoc();
		            // GetFirst and GetNext fill the same XVSecondaryOccupancyDoc in place, so the
		            // do-while body runs only when at least one occupancy exists.
		            if (secondaryOccupancies.GetFirst(secondaryOccupancy))
		            {
		                do
		                {
		                    if (! (secondaryOccupancy.SFIsInAddition))
		                        finalBasementSF += secondaryOccupancy.BasementSF;
		                } while (secondaryOccupancies.GetNext(secondaryOccupancy, secondaryOccupancy));
		            }
		        }

		        if (addAttachedSecondaryOccupancies)
                {
                    var secondaryOccupancy = new XVSecondaryOccupancyDoc();
                    if (secondaryOccupancies.GetFirst(secondaryOccupancy))
                    {
                        do
                        {
                            if (secondaryOccupancy.SFIsInAddition)
                                finalBasementSF += secondaryOccupancy.BasementSF;
                        } while (secondaryOccupancies.GetNext(secondaryOccupancy, secondaryOccupancy));
                    }
                }

                BasementSF = finalBasementSF;
                return finalBasementSF;
		    }
			
		    // For non-commercial buildings, the primary area plus built-in secondary areas is
		    // treated as a total spread over the stories and the below-grade fraction.
		    double totalSF = PrimaryOccupancySF;
			if (addBuiltInSecondaryOccupancies)
			{ // add Built-In 2nd Ocs
				var secondaryOccupancy = new XVSecondaryOccupancyDoc();
			    if (secondaryOccupancies.GetFirst(secondaryOccupancy))
			    {
			        do
			        {
			            if (!secondaryOccupancy.SFIsInAddition)
			            {
			                var calculatedSquareFootage = secondaryOccupancy.CalculatedSF;
			                totalSF += calculatedSquareFootage;
			            }
			        } while (secondaryOccupancies.GetNext(secondaryOccupancy, secondaryOccupancy));
			    }
			}
			
			int foundationQS = FSection; // foundation section
			// The three foundation answers are percentages, summed and turned into a fraction. A
			// total of 0 means no basement area comes from the primary building.
			double belowGradePerc = GetValueForQuestionSectionAndExpression(GetQuestionSectionTag(foundationQS), "B") / 100.0;
			belowGradePerc += GetValueForQuestionSectionAndExpression(GetQuestionSectionTag(foundationQS), "HB") / 100.0;
			belowGradePerc += GetValueForQuestionSectionAndExpression(GetQuestionSectionTag(foundationQS), "BB") / 100.0;
			if (belowGradePerc == 0.0)
			{
				finalBasementSF = 0;
			}
			else
			{
                double stories = NumberOfStories;
                // The below-grade fraction counts as extra levels. For example, totalSF 3000, 2
                // stories and 100% gives a divider of 3, 1000 per level, and a basement of 1000.
                // At 50% the divider is 2.5, giving 1200 per level and a basement of 600.
                double divider = belowGradePerc + stories;
                double calc = totalSF / divider;
				finalBasementSF = calc * belowGradePerc;
			}
			
			if (addAttachedSecondaryOccupancies)
			{ // add Attached 2nd Ocs
                var secondaryOccupancy = new XVSecondaryOccupancyDoc();
                if (secondaryOccupancies.GetFirst(secondaryOccupancy))
                {
                    do
                    {
                        if (secondaryOccupancy.SFIsInAddition)
                        {
                            // Attached occupancies add their own below-grade area. IsCommercial is
                            // always false here because commercial buildings returned earlier.
                            var basementSQ = secondaryOccupancy.GetBelowGradeSquareFootage(IsCommercial);
                            finalBasementSF += basementSQ;
                        }
                    } while (secondaryOccupancies.GetNext(secondaryOccupancy, secondaryOccupancy));
                }
            }

            // The result is stored in BasementSF as well as returned, so later reads of the
            // property see this value.
            BasementSF = finalBasementSF;
            return finalBasementSF;
		}

        /// <summary>
        /// These differences makes code look ugly, so this function eliminates that.
        /// </summary>
        protected double CalculateConcreteSlabSquareFootage(bool addBuiltInSecondaryOccupancies, bool addAttachedSecondaryOccupancies, XVSecondaryOccupanciesDoc secondaryOccupancies)
        {
            // Only commercial and agricultural buildings set a starting area and a divider; for
            // any other type both stay 0.
            double finalTotalConcreteSlabSF;
            double divider = 0.0;
            double totalSF = 0.0;
            // hasBelowGrade is true only when BelowGradeLevels is 2 or more. Commercial buildings
            // then measure the slab from above-grade area, and otherwise from total area.
            bool hasBelowGrade = BelowGradeLevels > 1;

            if (IsCommercial)
            {
                totalSF = hasBelowGrade
                    ? AboveGradeSF
                    : TotalSF;
            }
            else if (IsAgricultural)
            {
                totalSF = PrimaryOccupancySF;
            }

            if (addBuiltInSecondaryOccupancies)
            { // add Built-In 2nd Ocs
                var secondaryOccupancy = new XVSecondaryOccupancyDoc();
                if (secondaryOccupancies.GetFirst(secondaryOccupancy))
                {
                    do
                    {
                        if (!secondaryOccupancy.SFIsInAddition)
                        {
                            double calculatedSquareFootage;
                            if (IsCommercial)
                            {
                                // Commercial built-in secondaries follow the same above-grade
                                // versus total choice as the primary building, so both areas are
                                // measured the same way.
                                calculatedSquareFootage = hasBelowGrade  ? secondaryOccupancy.AboveGradeSF : secondaryOccupancy.SF;
                            }
                            else
                            {
                                calculatedSquareFootage = secondaryOccupancy.CalculatedSF;
                            }
                            totalSF += calculatedSquareFootage;
                        }
                    } while (secondaryOccupancies.GetNext(secondaryOccupancy, secondaryOccupancy));
                }
            }

            int foundationQS = FSection; // foundation section
            // The slab answer from the foundation section is a percentage, turned into a fraction;
            // 0 gives no slab area from the primary building.
            double tcssPercentage = GetValueForQuestionSectionAndExpression(GetQuestionSectionTag(foundationQS), FOUNDATION_TAG_CONCRETE_SLAB) / 100.0;
            if (tcssPercentage == 0.0)
            {
                finalTotalConcreteSlabSF = 0;
            }
            else
            {
                if (IsCommercial)
                {
                    divider = Profile;
                }
                else if (IsAgricultural)
                {
                    divider = NumberOfStories;
                }
                // The total is reduced to one level and then scaled by the slab fraction. For
                // example, a commercial totalSF of 20000 with Profile 2 and 50% gives 10000 per
                // level and 5000 of slab.
                double reallyTotalSF = totalSF / divider;
                finalTotalConcreteSlabSF = reallyTotalSF * tcssPercentage;
            }

            if (addAttachedSecondaryOccupancies)
            { // add Attached 2nd Ocs
                var secondaryOccupancy = new XVSecondaryOccupancyDoc();
                if (secondaryOccupancies.GetFirst(secondaryOccupancy))
                {
                    do
                    {
                        if (secondaryOccupancy.SFIsInAddition)
                        {
                            // Attached occupancies add their own slab area, passing the commercial
                            // flag so they can choose how to measure it.
                            double sqr = secondaryOccupancy.GetConcreteSlabSquareFootage(IsCommercial);
                            finalTotalConcreteSlabSF += sqr;
                        }
                    } while (secondaryOccupancies.GetNext(secondaryOccupancy, secondaryOccupancy));
                }
            }

            // Stored in ConcreteSlabSF as well as returned.
            ConcreteSlabSF = finalTotalConcreteSlabSF;
            return finalTotalConcreteSlabSF;
        }

        protected void CalculateSubTotals(Subtotals subTotals, Subtotals subTotalsACV, PLRoomItemsInfoArray roomItemsInfoArray, bool acvIsComponentBased)
        {
            // Forwards with a starting total of 0.0.
            CalculateSubTotals(subTotals, subTotalsACV, roomItemsInfoArray, acvIsComponentBased, 0.0);
        }

        protected void CalculateSubTotals(Subtotals subTotals,
									Subtotals subTotalsACV,
									PLRoomItemsInfoArray roomItemsInfoArray,
									bool acvIsComponentBased,
									double total)
		{
			// Forwards to the fuller overload with both trailing flags set to true.
			CalculateSubTotals(subTotals, subTotalsACV, roomItemsInfoArray, acvIsComponentBased, total, true, true);
		}
    }
}
