namespace XV
{
	using System;
	using Core.Data;
	using Core.Data.Estimation;
	using Core.Sys;
	using Ixrerio.Busi.EDPL;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Busi.PL;
	using Ixrerio.Busi.Transfer;
	using Ixrerio.Data;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.ProjPLShared;
	using Ixrerio.Data.SystemDoc;
	using Ixrerio.Data.XVRes;

	public partial class XVDataRes : XVData
	{
		#region Validation Methods
		/// <summary>
		/// Verify that the individual data can be finalized.  This is where we verify things like
		/// the minimum year built, etc.  We check validation of things that are "global" to the estimate.
		/// </summary>
		public override bool FinalValuationIsLegal(PriceList pl, ref string pInfoStr)
		{
			// Each failed check appends its message and a newline here instead of returning early,
			// so the caller gets every problem in one pass; result only goes from true to false.
			string infoStr = string.Empty;
			bool result = true;

			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			if(((ProjectDoc)EstData).PLCode.Length == 0)
			{
				infoStr += Ixrerio.Data.XVRes.XVRS.NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT;
				infoStr += "\n";
				result = false;
			}

			if(!ValidateAdminInfo(ref infoStr))
			{
				result = false;
			}

			if(this.YearBuilt < XV_MIN_YEAR)
			{
				infoStr += Ixrerio.Data.XVRes.XVRS.THE_YEAR_THE_HOME_WAS_BUILT_IS_LESS_THAN_0((object)XV_MIN_YEAR);
				infoStr += "\n";
				result = false;
			}

			// Zero finished square footage fails on its own; otherwise the additions' total must
			// not exceed the user-defined total.
			if(this.UserDefinedTotalSF == 0)
			{
				infoStr += Ixrerio.Data.XVRes.XVRS.THE_TOTAL_SQUARE_FOOTAGE_OF_FINISHED;
				infoStr += "\n";
				result = false;
			}
			else
			{
				XVDoc xv = this.NewXVDoc;
				XVAdditionsDoc xAd = xv.Additions;
				if(xAd.TotalSF > this.UserDefinedTotalSF)
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.THE_TOTAL_SQUARE_FOOTAGE_IS_LESS_THAN;
					infoStr += "\n";
					result = false;
				}
			}


			if(this.IsResidential)
			{
				string foundShape = this.FoundShape;
				// "NS" is treated the same as an empty value; both mean no foundation shape was
				// picked.
				if(foundShape == "NS" || foundShape.Length == 0)
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.THE_FOUNDATION_SHAPE_HAS_NOT_BEEN_SELECTEDDOT;
					infoStr += "\n";
					result = false;
				}

				string foundSlope = this.GetSlope();
				if(foundSlope == "NS" || foundSlope.Length == 0)
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.THE_FOUNDATION_SLOPE_HAS_NOT_BEEN_SELECTEDDOT;
					infoStr += "\n";
					result = false;
				}

				if(!ValidateSection(vars, (int)XVDataRes.ResQuestSection.Foundation,
					this.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.Foundation)))
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.FOUNDATION_CONSTRUCTION_DO_NOT_ADD_TO_100PERCENTDOT;
					infoStr += "\n";
					result = false;
				}
				// Foundation wall percentages are required only when at least one of these
				// foundation types has a positive share; other foundation mixes skip this check.
				if(this.GetPercentFoundConstr("B")>0 ||
					this.GetPercentFoundConstr(FOUNDATION_TYPE_TAG_CRAWLSPACE)>0 ||
					this.GetPercentFoundConstr("E")>0 || this.GetPercentFoundConstr(FOUNDATION_TYPE_TAG_ELEVATED_POST_SWEEP_AWAY)>0 ||
					this.GetPercentFoundConstr(FOUNDATION_TYPE_TAG_PILE)>0 || this.GetPercentFoundConstr(FOUNDATION_TYPE_TAG_HALF_BASEMENT)>0)
				{
					if(!ValidateSection(vars, (int)XVDataRes.ResQuestSection.FoundationMaterial,
						this.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.FoundationMaterial)))
					{
						infoStr += Ixrerio.Data.XVRes.XVRS.FOUNDATION_WALL_DO_NOT_ADD_UP_TO_100PERCENTDOT;
						infoStr += "\n";
						result = false;
					}
				}


				string roofType = this.RoofType;
				if(roofType == "NS" || roofType.Length == 0)
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.THE_ROOF_TYPE_HAS_NOT_BEEN_SELECTEDDOT;
					infoStr += "\n";
					result = false;
				}

				if(!ValidateSection(vars, (int)XVDataRes.ResQuestSection.ExteriorWallFinish,
					this.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.ExteriorWallFinish),
					true, false))
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.EXTERIOR_WALL_FINISH_ADD_TO_LESS_THAN_100PERCENTDOT;
					infoStr += "\n";																	
					result = false;
				}

				if(!ValidateSection(vars, (int)XVDataRes.ResQuestSection.RoofCovering,
					this.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.RoofCovering)))
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.ROOF_COVERING_DO_NOT_ADD_TO_100PERCENTDOT;
					infoStr += "\n";
					result = false;
				}

			}

			if(this.XVRooms.Count() == 0)
			{
				infoStr += Ixrerio.Data.XVRes.XVRS.NO_FINISHED_ROOMS_HAVE_BEEN_DEFINEDDOT;
				infoStr += "\n";
				result = false;
			}
			else
			{
				bool anyAttachedGarage = false;
				bool validKitchens = true;
				bool validBathrooms = true;
				// Kitchen and bathroom percentages are checked only for residential, or for condo
				// bare walls-in coverage that includes cabinets and countertops.
				bool kitchensAndBathroomsExists = this.IsResidential ||
					(this.IsCondoBWI && this.CondoIncludesCabinetsAndCountertops);
				XVRoomDoc room = new XVRoomDoc();
				if(XVRooms.GetFirst(room))
				{
					do
					{
						// This flag becomes true once any room is not an attached type; if none
						// is, the no-finished-rooms message below is added even though rooms
						// exist.
						if(!GroupingRoutines.IsAttachedType(room.Type) && !anyAttachedGarage)
						{
							anyAttachedGarage = true;
						}

						if(kitchensAndBathroomsExists)
						{
							if(room.Type == GroupingType.Kitchen)
							{
								// Once one kitchen fails, the rest are not checked; one message
								// covers them all.
								if(validKitchens)
								{
									validKitchens = SurfaceItemPercentageIsValid(room);
								}
							}

							if(room.IsBathType)
							{
								if(validBathrooms)
								{
									validBathrooms = SurfaceItemPercentageIsValid(room);
								}
							}
						}

					} while(XVRooms.GetNext(room, room));
				}

				if(kitchensAndBathroomsExists)
				{
					if(!validKitchens)
					{
						infoStr += Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_KITCHEN + "\n";
						result = false;
					}

					if(!validBathrooms)
					{
						infoStr += Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_BATHROOM + "\n";
						result = false;
					}
				}

				if(!anyAttachedGarage)
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.NO_FINISHED_ROOMS_HAVE_BEEN_DEFINEDDOT;
					infoStr += "\n";
					result = false;
				}
			}

			if(this.IsResidential ||
				(this.IsCondoBWI && this.CondoIncludesInteriorWallMaterials))
			{
				// tempVars is the same XpertVars tree as vars; FillInputDataFromMRIArray writes
				// the wall material data into it, so this must run before the wall material
				// section is validated.
				ABSymbolTree3Doc tempVars = ((ProjectDoc)EstData).Info.XpertVars;
				XVRoomsDoc rooms = new XVRoomsDoc(this.XVRooms);
				MultiRoomInfoArray mriArray = new MultiRoomInfoArray();
				GroupMarks gMarks = new GroupMarks();
				XVRoomDoc tempRoom = new XVRoomDoc();

				if(rooms.GetFirst(tempRoom))
				{
					bool gotMainRoom = false;
					do
					{
						GroupingType type = tempRoom.Type;
						if(!GroupingRoutines.IsAttachedType(type))
						{
							gotMainRoom = true;
						}
					} while(rooms.GetNext(tempRoom, tempRoom) && !gotMainRoom);

					
					if(gotMainRoom)
					{
						// Attached rooms and garages are excluded from rooms, not from
						// this.XVRooms, before the rooms are marked and the wall material data is
						// filled.
						rooms.ExcludeAttachedAndGarages();
						rooms.MarkAll(gMarks);
						FillMRIArray(mriArray, rooms, gMarks);
						FillInputDataFromMRIArray(tempVars, mriArray, XVDataRes.ResQuestSection.WallMaterial);
					}
				}

				if(!ValidateSection(tempVars, (int)XVDataRes.ResQuestSection.WallMaterial,
					this.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.WallMaterial)))
				{
					infoStr += Ixrerio.Data.XVRes.XVRS.INTERIOR_WALL_MATERIAL_DO_NOT_ADD_TO_100PERCENTDOT;
					infoStr += "\n";
					result = false;
				}
			}

			if(!ValidateSection(vars, (int)XVDataRes.ResQuestSection.FloorCovering,
				this.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.FloorCovering)))
			{
				infoStr += Ixrerio.Data.XVRes.XVRS.INTERIOR_FLOOR_MATERIAL_DOES_NOT_TOTAL_100PERCENTDOT;
				infoStr += "\n";
				result = false;
			}

			if(!ValidateSection(vars, (int)XVDataRes.ResQuestSection.InteriorWallFinish,
				this.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.InteriorWallFinish),
				true, false))
			{
				infoStr += Ixrerio.Data.XVRes.XVRS.INTERIOR_WALL_FINISH_DOES_NOT_TOTAL_100PERCENTDOT;
				infoStr += "\n";
				result = false;
			}

			if(!ValidateSection(vars, (int)XVDataRes.ResQuestSection.CeilingFinish,
				this.GetQuestionSectionTag((int)XVDataRes.ResQuestSection.CeilingFinish),
				true, false))
			{
				infoStr += Ixrerio.Data.XVRes.XVRS.INTERIOR_CEILING_FINISH_DOES_NOT_TOTAL_100PERCENTDOT;
				infoStr += "\n";
				result = false;
			}

			// Messages are appended to the caller's string rather than replacing it; a null
			// pInfoStr gets nothing, even when checks fail, though the return value still reports
			// them.
			if(!string.IsNullOrEmpty(infoStr) && pInfoStr != null)
			{
				pInfoStr = pInfoStr + infoStr;
			}

			return result;
		}

		private bool SurfaceItemPercentageIsValid(XVRoomDoc room)
		{
			ABPairSet pSet = new ABPairSet();
			XVData.CreateSectionFilter(pSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.CounterVanityTops]);
			Questions questions = this.GetQuestions((int)XVDataRes.ResQuestSection.CounterVanityTops);
			int totalPercentage = 0;
			foreach(Question ques in questions)
			{
				totalPercentage += room.GetItemValue(pSet, ques.Tag);
			}

			// The counter and vanity top question values for the room must total exactly 100, so 60 + 40 passes
			// and 60 + 30 fails; a room with no values sums to 0 and also fails.
			return totalPercentage == 100;
		}

		#endregion

		#region Valuation Methods

		/// <summary>
		/// Calculate the total valuation.  Return TRUE if the calculation was performed
		/// successfully, else FALSE (not very often since this
		/// is such a basic process).
		/// </summary>
		protected override bool CalculateTotalValuation(PriceList pl, ref double grandTotal,
			ref double acvGrandTotal, bool writeItems, ref string pErrStr)
		{
		    // Both flags are cleared first, so a quality change cannot trigger another
		    // recalculation while this one runs.
		    this.RecalculateForNewQuality = false;
			this.ShouldCalculateQualityPoints = false;

			XWDateTime overallTime = new XWDateTime(true);

			// Setup the log so that it can log calculation information.
			this.ClearCalcLogResults();

			this.LogCalcResult("Quality Points = {0}", this.QualityPoints);
			this.LogCalcResult("");

			if(!BuildType.IsEldaVio)
			{
				this.LogCalcResult("Zip Code = {0}", this._zipStr);
			}
			this.LogCalcResult("Climate Code = {0}", this.ClimateCode);
			this.LogCalcResult("Seismic Zone = {0}", this.SeismicZone);
			this.LogCalcResult("Accessibility = {0}", this.Accessibility);
			this.LogCalcResult("Finish Indicator = {0}", this.FinishIndicator);
			this.LogCalcResult("Supervision = {0}", this.Supervision);
			this.LogCalcResult("");

			bool acvIsComponentBased = this.Settings.ResUseComponentBased;
			if(this.IsCondoBWI)
			{
				acvIsComponentBased = this.Settings.CndUseComponentBased;

				LogCalcResult("Condo Bare Walls In Coverage");
				this.LogCalcResult("Include Exterior Doors = {0}", CondoIncludesExteriorDoors);
				this.LogCalcResult("Include Windows = {0}", CondoIncludesWindows);
				this.LogCalcResult("Include Interior Wall Materials = {0}", CondoIncludesInteriorWallMaterials);
				this.LogCalcResult("Include Light Fixtures = {0}", CondoIncludesLightFixtures);
				this.LogCalcResult("Include Interior Doors = {0}", CondoIncludesInteriorDoorsAndMolding);
				this.LogCalcResult("Include Interior Trim = {0}", CondoIncludesInteriorDoorsAndMolding);
				this.LogCalcResult("Include Appliances = {0}", CondoIncludesAppliances);
				this.LogCalcResult("Include Cabinets and Countertops = {0}", CondoIncludesCabinetsAndCountertops);
				this.LogCalcResult("Include Plumbing Fixtures = {0}", CondoIncludesPlumbingFixtures);
				this.LogCalcResult("Include Garage Finishes = {0}", CondoIncludesGarageFinishes);
				this.LogCalcResult("Include Other Attached Structures = {0}", CondoIncludesOtherAttachedStructures);
				this.LogCalcResult("Include Electrical Rough-In = {0}", CondoIncludesElectricalRoughIn);
				this.LogCalcResult("Include Plumbing Rough-In = {0}", CondoIncludesPlumbingRoughIn);
				this.LogCalcResult("Include Heating/Cooling Rough-In = {0}", CondoIncludesHeatingRoughIn);
			}

			// Setup the progress window to keep the user informed of calc progress.  Default is "Gathering User Input".
			this._dataCalc = new XVDataResCalc(this);
			this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.GATHERING_USER_INPUT);

			// Gather the user input for this calculation.  The total calculation
			// relies on this total information.
			this.GetCalculationInputData(this._dataCalc.InputData);
			this.LogTimeResult("Time After gathering user input = ", overallTime);

			// Setup the progress window to keep the user informed of calc progress.
			this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.REMOVING_EXISTING_DATA_RECORDS);

			// NOTE: Call this *AFTER* the Gathering of Input Data in case we need to delete
			// the XV_ITEMS group.
			// Remove all line items for this estimate - we recalculate so
			// we must remove all current items from the database.
			//
			// Many of the methods of gathering input data used to recalculate totals
			// at this time.  This caused a problem with '1+' and '2+' basement level
			// because the total sf/lf data needed to be (potentially) recalculated
			// after the recalc. sf factor.  This is no longer the case in OpenXpert
			// so that we can move the clearing of line items to right after input
			// data has been gathered.
			((ProjectDoc)this.EstData).RemoveAllLineItems();
			// The quick-lookup total is zeroed with the items, so a calculation that returns early
			// does not leave the old total showing.
			this.EstData.QuickLookup.SetTotalToZero();
			this.LogTimeResult("Time After removal of existing data records = ", overallTime);

			string invPLItemInfoStr = "";
			ResEvalHandler resHandler = new ResEvalHandler(this, this._dataCalc, this._dataCalc.InputData, new DimVars());
			// we calculate auxiliary structures
			// before calculating the qualities for the main homestead
			// this was to fix incorrect roof pitch calculations
			bool success = this.CalculateAuxiliaryStructures(pl,
				writeItems, ref pErrStr, overallTime, ref invPLItemInfoStr, this._dataCalc.InputData,
				resHandler, true);

			// In auxiliary-only mode the main structure is never priced; missing-item notices from
			// the auxiliary pass are still reported before returning.
			if(this.CalculateAuxiliaryStructuresOnly)
			{
				if (!string.IsNullOrEmpty(invPLItemInfoStr))
				{
					this.NotifyMissingItems(invPLItemInfoStr, ref pErrStr);
				}
				return success;
			}

			// Setup the progress window to keep the user informed of calc progress.
			this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.GATHERING_STRUCTURE_INFORMATION);

			// Gather all of the structure information for this calculation.  This information
			// is necessary to determine which items are to be inserted for the breakdown.
			this.GatherStructureInfo(this._dataCalc);
			PLRoomItemsInfoArray roomItemsInfoArray = new PLRoomItemsInfoArray();
			this.PopulateRoomItemsArray(roomItemsInfoArray);
			this.LogTimeResult("Time After gathering structure information = ", overallTime);

			// Create the array of items that we will use in the XV_ITEMS group
			// when we finish the calculations and write the calc. data to the project.
			PLItemArray plItemArray = new PLItemArray();

			// Reset before the item pass so a value from an earlier calculation does not carry
			// over.
			this.LastSmoothingFactor = 0;

			string invalidPLItemInfoStr = string.Empty;
			// pageStr stays null in this method, so only invalidPLItemInfoStr reaches the
			// missing-items notice below.
			string pageStr = null; // Not used for EldaVio
			double pageTotal = 0;

			// Depreciation schedule (if straight line is being used)
			StraightLineDepreciationInfoArray straightLineDepArray = new StraightLineDepreciationInfoArray();

			string usedQuality = this.StructQuality;
			// With an unknown quality tag the whole price-list item pass is skipped, and the
			// totals come only from additional features, labour, subtotals and fees.
			if(!this.IsUnknownQualityTag(usedQuality))
			{
				// Set the used quality in the dataCalc so when we are gathering item prices,
				// we can base these prices on the home quality and not the overall quality.
				this._dataCalc.UsedHomeQuality = usedQuality;

				// Setup the progress window to keep the user informed of calc progress.
				this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.CALCULATING_THE_STRUCTURE_VARIABLES);

				// Set all the dataCalc variables for the structure.  This sets sf variables, perimeter
				// variables, condition variables, etc.
				this.CalculateAllSF(this._dataCalc, usedQuality);

				this.LogTimeResult("Time After calculating the structure variables = ", overallTime);

				// Setup the progress window to keep the user informed of calc progress.
				this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.GATHERING_PRICE_LIST_ITEMS);

				// Get item ids for the carat codes setup in the item heirarchy under:
				// ITEMS -> DATA -> FUNCTION
				//
				// This gets the Items ids from "DEL XX GCW DEPRECIATION" and "DEL XX STORM FLAG"
				// and puts them in the appropriate place in DataCalc class.  This must be set regardless
				// of whether or not straight line depreciation will be used.
				if(!this.IsCondoBWI)
				{
					// The ACV values are set before the item prices are gathered, whether or not
					// straight-line depreciation is used; condo bare walls-in uses the Cnd
					// settings in place of the Res ones.
					this.SetACVValues(this.Settings.ResUseStraightLine,
						this.Settings.ResUseEffectiveAge, null);
				}
				else
				{
					this.SetACVValues(this.Settings.CndUseStraightLine,
						this.Settings.CndUseEffectiveAge, null);
				}

				if(BuildType.IsEldaVio)
				{
					this.SetFunctions();
				}

				// Get the price list items for the XV (residential) calc.
				if(!this.GetPLItemsFromInfo(plItemArray, this._dataCalc.InputData))
				{
					// An early false return leaves the estimate with its line items already
					// removed and its total set to zero.
					return false;
				}
				this.LogTimeResult("Time After gathering price list items = ", overallTime);

				// Setup the progress window to keep the user informed of calc progress.
				this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.CALCULATING_THE_QUANTITIES);

				// Do all the drudgery for calculating the quantities and adding to the
				// page.
				// Pass 1 - Add items that DO have a room surface.
				//   For each item:
				//     Calculate quantity.
				//     Get the room provider and ask it to add the item to the surface with the calc qty.
				// Pass 2 - Add items that DO NOT have a room surface.
				//   For each item:
				//     Call AddItemQty AND ask item to add itself to the page.
				//	
				// See void HouseInfoDataProvider.AddItemQty(PortData.PageItem item) in Xcalc32
				// for the explanation of the breakdown methods.
				if(!this.CalculateQuantitiesForResidential(plItemArray, this._dataCalc, ref pErrStr))
				{
					return false;
				}
				this.LogTimeResult("Time After calculating quantities = ", overallTime);

				// Setup the progress window to keep the user informed of calc progress.
				this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.COLLAPSING_THE_LIKE_ITEMS);

				// Remove all of the like items from the item array.  This does not
				// affect the actual page.
				this.CollapsePLItems(ref plItemArray);

				this.LogTimeResult("Time After collapsing like items = ", overallTime);

				// Setup the progress window to keep the user informed of calc progress.
				this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.GATHERING_ITEM_PRICES);

				double pageBase = 0;
				// Total all of the valid items on the current page - add to the appropriate totals.
				// After the call to this method, all fields that relateTE to the total object are
				// set to correct values that can be written to the project and the breakdown.
				this.CalculateTotalFromPLItems(plItemArray, pl, ref pageBase,
					/* ResidentialSpecific out values */ ref pageTotal, roomItemsInfoArray, ref invalidPLItemInfoStr,
					straightLineDepArray, acvIsComponentBased);

				this.LogCalcResult("Total Base amount = {0:F2}", pageBase);

				this.LogTimeResult("Time After calculating total from PL items = ", overallTime);
			}

			// Setup the progress window to keep the user informed of calc progress.
			this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.ADDING_USER_DEFINED_ADDITIONAL_FEATURES);

			// Get the user defined additional features - we need to do this after
			// we get the items from the quantity calc because we will need to
			// append the add features to the same items array for each page.
			XVDoc xv = this.NewXVDoc;
			XVAddFeaturesDoc xAddFeatures = xv.AddFeatures;
			this.AddUserDefinedAdditionalFeatures(pl, xAddFeatures, roomItemsInfoArray, acvIsComponentBased);
			this.LogTimeResult(string.Format("Time After adding user defined additional features = "), overallTime);

			//
			// Keep these lines at the bottom of all calculations!!
			//---------------
			// Setup the progress window to keep the user informed of calc progress.
			if(BuildType.IsEldaVio)
			{
				// Additional labour runs only in EldaVio builds and before the subtotals, so the
				// labour line is included in them.
				this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.ADDING_ADDITIONAL_LABOR);

				this.AddAdditionalLabor(pl, roomItemsInfoArray, acvIsComponentBased);

				this.LogTimeResult(string.Format("Time after calculating additional labor = "), overallTime);
			}

			this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.CALCULATING_SUBTOTALS);

			Subtotals estSubtotals = new Subtotals(this.EstData);
			Subtotals acvSubtotals = new Subtotals(this.EstData);
			this.CalculateSubTotals(estSubtotals, acvSubtotals, roomItemsInfoArray, acvIsComponentBased);
			this.LogTimeResult(string.Format("Time After calculating subTotals = "), overallTime);

			// Setup the progress window to keep the user informed of calc progress.
			this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.CALCULATING_ARCHITECT_FEES);

			// Architect fees are figured from the subtotals and so must follow CalculateSubTotals.
			this.CalculateArchitectFees(pl, roomItemsInfoArray, estSubtotals, acvSubtotals, acvIsComponentBased);
			this.LogTimeResult(string.Format("Time After calculating architect fees = "), overallTime);
			this.CalculateTotal(estSubtotals, acvSubtotals, acvIsComponentBased);

			if(writeItems)
			{
				// Setup the progress window to keep the user informed of calc progress.
				this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.WRITING_THE_ITEMS_TO_THE_PROJECT);

				// Write the data to the project document.
				//
				this.WriteItemsToEstimate(roomItemsInfoArray, "XV_ITEMS", "Valuation Items");
				this.LogTimeResult(string.Format("Time After writing items to project = "), overallTime);
			}

			// Setup the progress window to keep the user informed of calc progress.
			// Write the valuation variables to the project.
			if(writeItems)
			{
				this.SaveCalculatedValues(this._dataCalc);
				this.WriteResults(estSubtotals);
			}
			// The total is rounded before it is read so the returned grand total matches the shown
			// value.
			estSubtotals.TotalEPD.Round(); // Round because we have this value displayed...
			grandTotal = estSubtotals.TotalEPD.TotalPrice;

			// With component-based ACV the depreciated total comes from acvSubtotals; otherwise it
			// is derived from the straight-line schedule filled while totalling the items.
			if(acvIsComponentBased)
			{
				acvSubtotals.TotalEPD.Round(); // Round because we have this value displayed...
				acvGrandTotal = acvSubtotals.TotalEPD.TotalPrice;
			}
			else
			{
				CalculateStraightLineDepreciation(straightLineDepArray,
					estSubtotals, ref acvGrandTotal);
			}

			
			// Setup the progress window to keep the user informed of calc progress.
			this.OnCalcProgressSetLine1Text(Ixrerio.Data.XVRes.XVRS.DONE);

			// Figure out how long the decision tree took.  Just to gather stats.
			this.LogTimeResult(string.Format("Total Time = "), overallTime);

			// Close the progress window.
			this.OnCalcProgressClose();

			// The error box is shown only outside EldaVio builds, but the message is always
			// written to the calculation log.
			if(this._pcc != null && this._pcc.HasError)
			{
				if(!BuildType.IsEldaVio)
				{
					this.OnShowErrorBox(this._pcc.ErrorMsg);
				}

				this.LogCalcResult("");
				this.LogCalcResult(this._pcc.ErrorMsg);
				this.LogCalcResult("");
			}

			if(!string.IsNullOrEmpty(invalidPLItemInfoStr) || !string.IsNullOrEmpty(pageStr))
			{
				string result = "";
				result += invalidPLItemInfoStr;
				result += pageStr;

				this.NotifyMissingItems(result, ref pErrStr);
			}

			
			if(this.PromptForNewVersionCalculations)
			{
				this.PromptForNewVersionCalculations = false;
			}

			// Reaching this point returns true even when items were missing or the price
			// calculation reported an error; those are passed back only through pErrStr and the
			// log.
			return true;
		}

		private double CalcSiteAccessLaborFactorFromItemHierarchy()
		{
			// The site access factor is read from a fixed path in the current profile's item
			// hierarchy.
			string siteAccessFactorStr = string.Format(@"ELDAVIO\{0}\{1}\SITE_ACCESS",
				RES_ITEM_HIER_BRANCH, DATA_ITEM_HIER_BRANCH);

			ItemHierarchy idb = ItemHierarchy.OpenCurrentProfileDatabase(this.ProfileCode);
			IHBaseDoc root;
			if(!idb.FindPath(siteAccessFactorStr, out root))
			{
				this.OnShowErrorBox(Ixrerio.Data.XVRes.XVRS.THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_0((object)siteAccessFactorStr));
				// A missing path shows an error and yields 0, which makes AddAdditionalLabor add
				// no line.
				return 0;
			}

			double siteAccessFactor = 0;

			// Retrieve the commands stored in the Data field
			IHDataDoc data = root as IHDataDoc;
			if(data != null)
			{
				int index = 0;
				bool isOn;
				bool expressionIsNextTerm = false;
				string condition, expression;

				string binaryTree = data.Data;
				// Terms come in pairs: an expression that evaluates as true arms the next term,
				// and a following numeric expression is added to the factor. With 0.05 and 0.03
				// each armed, the factor is 0.08. Any non-evaluated term clears the flag, so a
				// number that is not armed is ignored.
				while(this.ParseCommand(out condition, out expression, ref index, out isOn, binaryTree, "", ""))
				{
					bool exprIsEval = false;
					if(this.GetExpressionIsValid(XVDataRes.ResQuestSection.SiteAccess, ref exprIsEval, ref expression))
					{
						if(exprIsEval)
						{
							expressionIsNextTerm = true;
						}
						else
						{
							if(expressionIsNextTerm)
							{
								double flatDollarAmount;
								// Translate the string to a double
								if(SysConvert.StringToDouble(expression, out flatDollarAmount))
								{
									siteAccessFactor += flatDollarAmount;
								}
							}
							// Set the flags back to their default values.
							expressionIsNextTerm = false;
						}
					}
				}
			}

			return siteAccessFactor;
		}

		protected void AddAdditionalLabor(PriceList pl,
			PLRoomItemsInfoArray roomItemsInfoArray, bool acvIsComponentBased)
		{
			if(!this.IsResidential)
			{
				return;
			}

			double siteAccessFactor = CalcSiteAccessLaborFactorFromItemHierarchy();
			// The factor scales the labour total: 20,000 × 0.08 gives 1,600 of additional labour.
			double additionalLabor = this._laborTotal * siteAccessFactor;

			// A zero or negative factor adds no line item, so an empty or failing hierarchy lookup
			// changes nothing.
			if(siteAccessFactor<=0)
			{
				return;
			}

			TransferItemDoc transferItem = TransferItemDoc.Create();
			// The labour is written as a specialty line under the FEE group, so it flows into the
			// subtotals like other fees.
			this.AddSpecialtyLineItem(pl, roomItemsInfoArray, ref transferItem,
				acvIsComponentBased, additionalLabor, "FEE", "Permits and Fees",
				"DEL", "Additional Labor", "+", "SAL");

			this.LogCalcResult("Labor total = {0:F2}", this._laborTotal);
			this.LogCalcResult("Site Access Labor Factor = {0:F2}", siteAccessFactor);
			this.LogCalcResult("Additional Site Access Labor = {0:F2}", this._laborTotal*siteAccessFactor);
		}
		
		#endregion

		protected override void SetFunctions()
		{
			const string functionsPath = @"ELDAVIO\RESIDENTIAL\DATA\FUNCTIONS";

			ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(this.ProfileCode);
			IHBaseDoc root;
			if(!ih.FindPath(functionsPath, out root))
			{
				this.LogCalcResult(Ixrerio.Data.XVRes.XVRS.THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_0((object)functionsPath));
				return;
			}

			// A new dictionary is built on each call, so a hierarchy without this path leaves the
			// earlier value in place.
			this._functionHash = new System.Collections.Generic.Dictionary<string, double>();

			// Loop through the commands and put their settings into the United variables
			IHBaseDoc record;
			if(root.GetFirst(out record))
			{
				do
				{
					string description = record.Description;

					// Only records whose description equals DATA_ITEM_HIER_BRANCH are parsed;
					// other records under the path are passed over.
					if(description == DATA_ITEM_HIER_BRANCH)
					{
						if(record.Type != IHDocTypes.Data)
						{
							this.LogCalcResult(Ixrerio.Data.XVRes.XVRS.INVALID_IH_ENTRY_0_UNDER_1((object)description,
								(object)functionsPath));
							// A wrong record type ends the whole scan; functions already added
							// stay in the dictionary.
							return;
						}

						IHDataDoc data = (IHDataDoc)record;
						string binaryTree = data.Data;

						string condition, expression;
						int index = 0;
						bool isOn;

						ResEvalHandlerS resEvalHandlerS = new ResEvalHandlerS(this, this._dataCalc);
						while(this.ParseCommand(out condition, out expression, ref index, out isOn, binaryTree,
							functionsPath, description))
						{
							// Check for either condition or expression being ""
							if(condition.Length > 0 && expression.Length > 0)
							{
								try
								{
									// The result is scaled by 100 and rounded to 2 places, so
									// 0.123456 is stored as 12.35.
									double result = (double)Evaluator.Calculate(expression, resEvalHandlerS)*100;
									result = SysMath.Round(result, 2);
									// A condition that repeats within the record makes
									// Dictionary.Add throw ArgumentException, which the catch
									// below does not handle.
									this._functionHash.Add(condition, result);
								}
								catch(EvaluatorErrorException)
								{
									// An expression that cannot be evaluated is logged and
									// skipped, and the rest of the commands still load.
									string resultStr = string.Format("*****Unable to evaluate {0} in path {1}",
										expression, functionsPath);
									this.LogCalcResult(resultStr);
								}
							}
							else
							{
								this.LogCalcResult(Ixrerio.Data.XVRes.XVRS.UNKNOWN_COMMAND_0_USED_IN_ITEM_HIERARCHY_1_2((object)condition,
									(object)functionsPath, (object)description));
								return;
							}
						}
					}
				} while(root.GetNext(ref record));
			}
		}


		/// <summary>
		/// Always false for residential; no section is limited by occupancy here.
		/// </summary>
		public override bool ValidateQuestionSection(int questionSection, XVSecondaryOccupancyDoc occDoc)
		{
			// There are currently no residential sections that are only allowed for certain occupancies
			// so return false no matter what.
			return false;
		}

		#region Settings Methods
		/// <summary>
		/// The current estimation settings are passed through the parameters.  This
		/// can be used to set the settings to the current estimate doc.  This method
		/// should ONLY be called when no estimate doc can be obtained from the interfaces
		/// (i.g. ProfileSettings Menu).
		/// </summary>
		protected override void ReadSettings(XTSettingsDoc settings)
		{
			XVDoc xv = this.NewXVDoc;
			XTSettingsDoc localSettings = xv.XTSettings;

			// CopySettings takes the destination first, so this fills the passed settings from the
			// project's settings.
			this.CopySettings(settings, localSettings);
		}

		/// <summary>
		/// dest is written and src is read. Permit settings are copied for every valuation type in
		/// EldaVio builds, but outside EldaVio only for residential. Settings for the type that
		/// is not current are left untouched.
		/// </summary>
		private void CopySettings(XTSettingsDoc dest, XTSettingsDoc src)
		{
			if(BuildType.IsEldaVio)
			{
				dest.ResPermitFlatDollarAmount = src.ResPermitFlatDollarAmount;
				dest.ResPermitPercentageRate = src.ResPermitPercentageRate;
				dest.ResPermitSFRate = src.ResPermitSFRate;
				dest.ResPermitUseFlatDollarAmount = src.ResPermitUseFlatDollarAmount;
				dest.ResPermitUsePercentageRate = src.ResPermitUsePercentageRate;
				dest.ResPermitUseSFRate = src.ResPermitUseSFRate;
			}

			// Residential-Specific settings - also include the Additional Feature settings
			// that are RESIDENTIAL ONLY.
			if(this.IsResidential)
			{
				if(!BuildType.IsEldaVio)
				{
					dest.ResPermitFlatDollarAmount = src.ResPermitFlatDollarAmount;
					dest.ResPermitPercentageRate = src.ResPermitPercentageRate;
					dest.ResPermitSFRate = src.ResPermitSFRate;
					dest.ResPermitUseFlatDollarAmount = src.ResPermitUseFlatDollarAmount;
					dest.ResPermitUsePercentageRate = src.ResPermitUsePercentageRate;
					dest.ResPermitUseSFRate = src.ResPermitUseSFRate;
				}

				dest.ResAllowNegativeUserDefinedFeatures = src.ResAllowNegativeUserDefinedFeatures;
				dest.ResAllowUserDefinedOverallQuality = src.ResAllowUserDefinedOverallQuality;
				dest.ResConvert = src.ResConvert;
				dest.ResFlatDollarAmount = src.ResFlatDollarAmount;
				dest.ResHideMultiplexAlert = src.ResHideMultiplexAlert;
				dest.ResIncludeAdditionalFeatures = src.ResIncludeAdditionalFeatures;
				dest.ResIncludeFoundationValue = src.ResIncludeFoundationValue;
                dest.ResIncludeUndergroundFootingsValue = src.ResIncludeUndergroundFootingsValue;
				dest.ResIncludeDebrisRemoval = src.ResIncludeDebrisRemoval;
				dest.ResMaximumDepreciationPercentage = src.ResMaximumDepreciationPercentage;
				dest.ResPercentageRate = src.ResPercentageRate;
				dest.ResSFRate = src.ResSFRate;
				dest.ResIncludeOP = src.ResIncludeOP;
				dest.ResIncludePermits = src.ResIncludePermits;

				dest.ResStartupModeInterview = src.ResStartupModeInterview;
				dest.ResStartupModeWorksheet = src.ResStartupModeWorksheet;
				dest.ResUseACV = src.ResUseACV;
				dest.ResUseArchitectFees = src.ResUseArchitectFees;
				dest.ResUseComponentBased = src.ResUseComponentBased;
				dest.ResUseCondition = src.ResUseCondition;
				dest.ResUseDefaults = src.ResUseDefaults;
				dest.ResUseEffectiveAge = src.ResUseEffectiveAge;
				dest.ResUseFlatDollarAmount = src.ResUseFlatDollarAmount;
				dest.ResUseOldHomeAssumptions = src.ResUseOldHomeAssumptions;
				dest.ResUsePercentageACV = src.ResUsePercentageACV;
				dest.ResUsePercentageRate = src.ResUsePercentageRate;
				dest.ResUseSFRate = src.ResUseSFRate;
				dest.ResUseStraightLine = src.ResUseStraightLine;

				// In EldaVio builds the maximum depreciation percent is also pushed into the
				// project parameters so that they agree with the settings.
				if(BuildType.IsEldaVio)
				{
					((ProjectDoc)this.EstData).Prm.MaxDepPercent = dest.ResMaximumDepreciationPercentage;
				}
			}
				// Else we must be doing Condo BWI - assign the applicable settings - everything else
				// will be left to the defaults.
			else if(this.IsCondoBWI)
			{
				dest.CndUseDefaults = src.CndUseDefaults;
				dest.CndIncludeExteriorDoors = src.CndIncludeExteriorDoors;
				dest.CndIncludeWindows = src.CndIncludeWindows;
				dest.CndIncludeIWM = src.CndIncludeIWM;
				dest.CndIncludeLightFixtures = src.CndIncludeLightFixtures;
				dest.CndIncludeDoorsAndMolding = src.CndIncludeDoorsAndMolding;
				dest.CndIncludeAppliances = src.CndIncludeAppliances;
				dest.CndIncludeCabinetsAndCountertops = src.CndIncludeCabinetsAndCountertops;
				dest.CndIncludePlumbingFixtures = src.CndIncludePlumbingFixtures;
				dest.CndIncludeIFForGarages = src.CndIncludeIFForGarages;
				dest.CndIncludeIFForPatiosAndDecks = src.CndIncludeIFForPatiosAndDecks;
				dest.CndIncludeElectricalRough = src.CndIncludeElectricalRough;
				dest.CndIncludePlumbingRough = src.CndIncludePlumbingRough;
				dest.CndIncludeHeatingAndCoolingRough = src.CndIncludeHeatingAndCoolingRough;
				dest.CndInterview = src.CndInterview;
				dest.CndWorksheet = src.CndWorksheet;
				dest.CndAllowNegativeUserDefinedFeatures = src.CndAllowNegativeUserDefinedFeatures;
				dest.CndMaximumDepreciationPercentage = src.CndMaximumDepreciationPercentage;
				dest.CndUseACV = src.CndUseACV;
				dest.CndUseComponentBased = src.CndUseComponentBased;
				dest.CndUseStraightLine = src.CndUseStraightLine;
				dest.CndUseCondition = src.CndUseCondition;
				dest.CndUseEffectiveAge = src.CndUseEffectiveAge;
				dest.CndUsePercentageACV = src.CndUsePercentageACV;

				if(BuildType.IsEldaVio)
				{
					((ProjectDoc)this.EstData).Prm.MaxDepPercent = dest.CndMaximumDepreciationPercentage;
				}
			}
		}

		/// <summary>
		/// Write the passed in settings back to the project.  This method
		/// relies on the fact that the settings object passed in contains
		/// all of the settings for the project.
		/// </summary>
		protected override void WriteSettings(XTSettingsDoc settings)
		{
			XVDoc xv = this.NewXVDoc;
			XTSettingsDoc localSettings = xv.XTSettings;

			// Here the project's settings are the destination and the passed settings are the
			// source, the reverse of ReadSettings.
			this.CopySettings(localSettings, settings);
		}

		public override bool CompareSettings(IWindowHandle parentWin, out bool cancelled,
			ref bool startupModeChanged, ref bool startupModeIsNowInterview)
		{
			// This comparison is not supported in EldaVio builds and always throws there.
			if(BuildType.IsEldaVio)
			{
				throw new System.InvalidOperationException("");
			}

			// cancelled is never set to true here, and the method always returns true.
			cancelled = false;

			XTSettingsDoc estSettings = this.EstData.Xm8State.XTSettings;

			// Determine if the Startup Mode has changed - we can only tell this if the
			// ResUseDefaults are unchanged and we are not in 'Force Defaults' mode.
			if(this.Settings.ResStartupModeInterview != estSettings.ResStartupModeInterview
				&& this.Settings.ResStartupModeInterview == this.OrigSettings.ResStartupModeInterview)
			{
				startupModeChanged = true;
				if(this.Settings.ResStartupModeInterview)
				{
					startupModeIsNowInterview = false;
				}
				else
				{
					startupModeIsNowInterview = true;
				}
			}

			// Determine if the Startup Mode has changed - we can only tell this if the
			// ResUseDefaults are unchanged and we are not in 'Force Defaults' mode.
			if(this.Settings.ResStartupModeWorksheet != estSettings.ResStartupModeWorksheet
				&& this.Settings.ResStartupModeWorksheet == this.OrigSettings.ResStartupModeWorksheet)
			{
				startupModeChanged = true;
				if(this.Settings.ResStartupModeWorksheet)
				{
					startupModeIsNowInterview = true;
				}
				else
				{
					startupModeIsNowInterview = false;
				}
			}
			return true;
		}

		#endregion
	}
}
