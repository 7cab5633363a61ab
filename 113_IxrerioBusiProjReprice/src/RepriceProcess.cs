using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjReprice
{
	public enum CheckSituation {PriceDiffers,DescriptionDiffers,NotInPriceList};
	public enum RepriceReason { ItemNotFound, DescDiffers, PriceDiffers, NoDifference,
		// Named by 149 (Ixrerio.UI.EWD: the reprice progress dialog), which no version of the enum held; added at the end, no number moved.
		RepriceAll};
	public enum RepriceAction { Skip, Pause, AutoReprice};

	public delegate void CheckRepricePLJurisdictionEvent(ref RepriceParams rprParams);
	public delegate void ProcessFinishedEvent();
	public delegate void NumberOfItemsToProcessCalculatedEvent(int count);
	public delegate bool ItemBeingProcessedEvent(SumItemDoc sumItem,TransferItemDoc source,TransferItemDoc target, RepriceReason reason,RepriceAction action,out bool abort);
	public delegate void ItemBeingRepricedEvent();

	public class RepriceProcess
	{
#region Events
		public event ProcessFinishedEvent ProcessFinished;
		public event NumberOfItemsToProcessCalculatedEvent NumberOfItemsToProcessCalculated;
		public event ItemBeingProcessedEvent ItemBeingProcessed;
		public event ItemBeingRepricedEvent ItemBeingRepriced;
#endregion

#region Ivars
		private RepriceParams _rprParams; 	// HOLD COMMAND LINE INFO
		private PriceList _priceList;    	// TARGET PRICE LIST
		private readonly List<int> _ids;	// IDS FOR ITEMS BEING PROCESSED
		private readonly List<RepriceRecord> _queuedToProcess; // RECORDS QUEUED FOR ACTUAL REPRICE

		private readonly RepriceProjDoc _repriceProj = new RepriceProjDoc();  // MAIN REPORT DOC FOR OUTPUT
#endregion

#region Infrastructure
		public RepriceProcess(RepriceParams rprParams)
		{
			_rprParams = rprParams;
			
			_ids = new List<int>();                 // IDS FOR ITEMS BEING PROCESSED
			_queuedToProcess = new List<RepriceRecord>(); // QUEUED ITEMS IN REPRICE PROCESS
		}
		private EDPL.EDPL EdPL { get { return _rprParams.EdPL; } } // EDPL IN PROGRESS
		private EstData EstData { get { return EdPL.ED; } }   // ED IN PROGRESS
		
		public RepriceProjDoc RepriceProjDoc { get { return _repriceProj; } }
		
		// RETURN COUNT OF ITEMS CHANGED IN RE-PRICE
		public int ItemCount { get { return _repriceProj != null ? _repriceProj.Items.Count : 0; } } 
#endregion

#region Going To Work
		public bool Go(out string reason)
		{
			try { return GoSingle(out reason); }
			finally { if (ProcessFinished != null) ProcessFinished(); }
		}	
		private bool GoSingle(out string reason)
		{
			reason = "";
			
			// get project info
			string profile = EstData.Info.ProfileCode;
			string projCode = EstData.Info.ProjCode;
			string oldPlCode = EstData.PLCode;
			
			// save estimate total before
			double estTotalBefore = EstData.FilteredEstimateTotal;

			// get BSC hours and total
			double bscHoursBefore, bscTotalBefore;
			GetBscHours(
				false,
				out bscHoursBefore, out bscTotalBefore);

			// set estimate total change before
			_rprParams.EstTotalBefore = estTotalBefore;
			
			// determine pricelist to use
			string plCode = _rprParams.PLCode ?? EstData.Prm.PriceList;
			if (_rprParams.UseCurrentPlCode && EdPL.PL != null)
			{
				_priceList = EdPL.PL;
			}
			else
			{
				Ixrerio.Data.PLDoc.PLDoc plDoc = null;
				if (!EstData.Xm8Tables.PriceList.SelectDoc(plCode, out plDoc, out reason)) return false;

				_priceList = new PriceList(plDoc);
			}
			
			// proceed to any location that has to be processed
			if (!ProcessItemsForQueue()) return false;

			// do actual
			ActualReprice();

			// refresh conversion internals
			EstData.SetAccumulationConvertFlags();

			// save estimate total after
			double estTotalAfter = EstData.FilteredEstimateTotal;

			// calculate 'after' BSC hours & totals
			double bscHoursAfter, bscTotalAfter;
			GetBscHours(
				true, 
				out bscHoursAfter, out bscTotalAfter);

			// must update MILDate if the info is getting updated
			if (_rprParams.RepriceMIL)
				EstData.Xm8State.MILGetGreatestPriceDateAsync(milDate => EstData.Prm.MILDate = milDate);

			// determine what the reprice project doc holds
			_repriceProj.Profile = profile;						// PROFILE FOR THE PROJECT BEING REPRICED
			_repriceProj.ProjCode = projCode;					// PROJECT CODE FOR THE PROJECT BEING REPRICED
			_repriceProj.PlBefore = 
				_rprParams.OrigPLCode.Length > 0 ?				// IF THE PL CHANGED WHILE IN PROCESS
				_rprParams.OrigPLCode :			
				oldPlCode;										// PRICELIST CODE BEFORE THE REPRICE PROCESS	
			_repriceProj.PlAfter = _rprParams.PLCode;			// PRICELIST CODE AFTER IN THE REPRICE PROCESS 
			_repriceProj.TotalBefore = estTotalBefore;			// ESTIMATE VALUE BEFORE THE REPRICE PROCESS	
			_repriceProj.TotalAfter = estTotalAfter;			// ESTIMATE VALUE ENDING IN THE REPRICE PROCESS
			_repriceProj.BscHoursBefore = bscHoursBefore;		// BSC HOURS BEFORE THE REPRICE PROCESS		
			_repriceProj.BscTotalBefore = bscTotalBefore;		// BSC TOTAL BEFORE THE REPRICE PROCESS		
			_repriceProj.BscHoursAfter = bscHoursAfter;			// BSC HOURS ENDING THE REPRICE PROCESS		
			_repriceProj.BscTotalAfter = bscTotalAfter;			// BSC TOTAL ENDING  THE REPRICE PROCESS		

			// get currency info
			CurrencyDoc currencyDoc;
			if (EstData.Xm8State.CurrencyInfo.Currencies.Get(_priceList.PLDoc.PLInfo.Currency, out currencyDoc))
				_repriceProj.NewCurSym = currencyDoc.Symbol;

			return true;
		}
		
		// GET BSC HOURS OR TOTAL OF RELATED ITEMS
		private void GetBscHours(bool repriced,out double hours,out double total)
		{
			RepriceEstimate.GetBscHours(EstData,_repriceProj.Bscs,
				repriced,out hours,out total);
		}
		
		// PROCESS ITEMS IN THE QUEUE
		private bool ProcessItemsForQueue()
		{
			// LOAD ALL THE IDS FOR ITEMS BEING PROCESSED
			LoadIDsInArray();
			
			// NOTIFY CALLER WE'RE ABOUT TO BEGIN THE PROCESS OF REEXAMINING
			// ITEMS FOR ANY PRICE DIFFERENCE
			int total = _ids.Count;
			if (NumberOfItemsToProcessCalculated != null)
				NumberOfItemsToProcessCalculated(total);
			
			// PROCESS EACH ESTIMATE ITEM IN ORDER OF CATEGORY/SELECTION
			for (int i = 0; i < total; i++)
				if (!ProcessItem(_ids[i])) 
					return false;

			return true;
		}
		
		// PROCESS ITEM FROM SUMMARY AT 'ID'
		private bool ProcessItem(int sumID)
		{
			// GET THE PROJECT SUMMARY ITEM RECORD
			SumItemDoc sumItemDoc;
			if (!EstData.Get(sumID, out sumItemDoc)) 
				return true; // NOT THERE???
			
			// SET UP A PRICE + SUMMARY ITEM TO COMPARE WHAT'S IN THE ESTIMATE TO WHAT'S IN THR PL
			TransferItemDoc summaryTrItem;
			TransferItemDoc plTrItem;

			// MAKE SURE SUMMARY RECORD IS COMPLETE
			if (!String.IsNullOrEmpty(sumItemDoc.TaskProjectGUID)) return true; // UNCOMPLETE TASK

			// NO REPRICE OF PERMIT ITEMS
			if (sumItemDoc.Source == SearchResultItem.SourceEnum.Permit) 	return true;
			// NO REPRICE OF OTHER PROJECTS WE HAVE NO ACCESS TO
			if (sumItemDoc.Source == SearchResultItem.SourceEnum.VCDProject) return true;
			// NO REPRICE OF GQUOTE ITEMS
			if(sumItemDoc.Source == SearchResultItem.SourceEnum.GeneralQuoteItems) return true;

			// BASED ON ASL THERE BETTER BE A TARGET PRICE LIST RECORD
			if (sumItemDoc.IsFromMIL)
			{
				if (!SetupTrItemFromSummaryRecordMIL(sumItemDoc, out summaryTrItem, out plTrItem))
					return true;
			}
			else if(sumItemDoc.FromComponent)
			{
				if(!SetupTrItemFromSummaryRecordComponent(sumItemDoc, out summaryTrItem, out plTrItem))
					return true;
			}
			else if (!SetupTrItemFromSummaryRecordPL(sumItemDoc, out summaryTrItem, out plTrItem))
			{
				if(!_rprParams.PauseNotExist) return true;
			}

			// LIMIT THE REPRICE SCOPE?
			if (_rprParams.Categories != null && _rprParams.Categories.Count > 0 && !_rprParams.Categories.Contains(summaryTrItem.Cat))
				return true;

			// GET ACTIVITY IMPLIED WITH THE ITEM
			string act = sumItemDoc.Act;

			// ESTIMATE UNITPRICE
			double estUnitPrice = summaryTrItem.GetUnitPrice(act, EstData.QuickLookup.UnitPriceDecPlaces);
			
			double plUnitPrice;			// PRICE LIST UNIT PRICE FOR THE ITEM
			if (plTrItem != null)
			{
				plTrItem.CreditItem = summaryTrItem.CreditItem;	// IN CASE '&' IN EFFECT
				plUnitPrice = plTrItem.GetUnitPrice(act, EstData.QuickLookup.UnitPriceDecPlaces);
			}
			else
			{
				return NotExistsProcess(sumItemDoc, summaryTrItem);
			}

			// STILL NOTHING => TREAT AS FOUND
			if (SysMath.CompareDoubles(plTrItem.GetUnitPrice(act, EstData.QuickLookup.UnitPriceDecPlaces), 0) == 0) 
				return true;
			
			// DESCRIPTION DIFFERS - SPAWN CHECK
			bool bDescDiffers = sumItemDoc.Desc != plTrItem.Desc;

			// PRICE DIFFERS - SPAWN CHECK
			bool bPriceDiffers = 
				SysMath.CompareDoubles(plUnitPrice, 0) != 0 &&
				(SysMath.CompareDoubles(estUnitPrice, plUnitPrice) != 0 ||
				!PriceAttributesMatch(summaryTrItem, plTrItem)
				|| !EdPL.RepriceIsGenItemStructuralMatch(summaryTrItem, plTrItem)); // PRICE DIFFERS

			// When PauseDescDiffers is set and the description differs, the item goes to the
			// description check; otherwise a price difference is offered here.
			if (bPriceDiffers && (!_rprParams.PauseDescDiffers || !bDescDiffers)) // OFFER TO REPRICE
			{
				// This is the change as a percent of the estimate price. For example, 80.00 in the
				// estimate against 100.00 in the price list gives |(80-100)/80|*100 = 25. A zero
				// estimate price gives 0, which avoids a divide by zero.
				double percentDiff = (SysMath.CompareDoubles(estUnitPrice, 0) != 0 ? 
					 Math.Abs(((estUnitPrice-plUnitPrice)/estUnitPrice)*100) :0);
				return UnitPriceDiffersProcess(sumItemDoc, summaryTrItem, plTrItem, percentDiff);
			}
			if (bDescDiffers)
			{
				TransferCategoryDoc cat = new TransferCategoryDoc();
				EdPL.GetTransferCatDoc(sumItemDoc.Cat, cat);
				// A contents item, or one with a misc coverage type of Contents, whose description
				// differs is skipped unless it came from a favorite or from MIL.
				if (cat.IsContents || (
					!cat.MiscCovTypeEmpty && cat.MiscCovType == CovBaseType.Contents))
				{
					if (sumItemDoc.Source != SearchResultItem.SourceEnum.Favorite && !sumItemDoc.IsFromMIL)
						return true;
				}

				// REPRICE ANYWAY? (SPAWN ALSO)
				return DescriptionDiffersProcess(sumItemDoc, summaryTrItem, plTrItem);
			}
			
			// NO DIFFERENCES
			return SameProcess(sumItemDoc, summaryTrItem, plTrItem);
		}
		private bool NotExistsProcess(SumItemDoc sumItem, TransferItemDoc sTr)
		{
			if (ItemBeingProcessed == null) 
				return true; // TAKE ON FAITH EVERYONE WANTS IN

			// USING A TRANSFERITEMDOC
			TransferItemDoc dummyPLTrItem = sTr.Clone();

			// ASSUME BY DEFAULT WE DON'T ABORT
			bool abort = false;
			
			// SHOULD SKIP THIS ITEM?
			if (_rprParams.SkipNotExist)
			{
				ItemBeingProcessed(sumItem, sTr, dummyPLTrItem,RepriceReason.ItemNotFound,RepriceAction.Skip,out abort);
			}
				// DESCRIPTION DIFFERS AND WE SHOULD QUEUE IT UP
			else if (_rprParams.PauseNotExist && ItemBeingProcessed(sumItem, sTr, dummyPLTrItem, 
				RepriceReason.ItemNotFound, RepriceAction.Pause, out abort))
			{
				// QUEUE UP THE ITEM
				QueueItem(sumItem, sTr, dummyPLTrItem);
			}

			return !abort;		// RESPONSE -- ENTER INTO THE ESTIMATE
		}
		private bool DescriptionDiffersProcess(SumItemDoc sumItem, TransferItemDoc sTr, TransferItemDoc plTr)
		{
			// ASSUME BY DEFAULT WE DON'T ABORT
			bool abort = false;

			// REPRICING?
			if (_rprParams.RepriceDescDiffers)
			{
				// NOTIFY SPAWN?
				if (ItemBeingProcessed != null) 
					ItemBeingProcessed(sumItem, sTr, plTr,RepriceReason.DescDiffers,RepriceAction.AutoReprice,out abort);
				
				// Under AutoReprice the item is queued even when the handler sets abort. The
				// caller still gets false back, which stops the scan.
				QueueItem(sumItem, sTr, plTr);
				return !abort;		// RESPONSE -- ENTER INTO THE ESTIMATE
			}
			
			// NO SPAWN FUNCTION?
			if (ItemBeingProcessed == null) 
				return true; // TAKE ON FAITH EVERYONE WANTS IN

			// SHOULD SKIP THIS ITEM?
			if (_rprParams.SkipDescDiffers) 
			{
				ItemBeingProcessed(sumItem, sTr, plTr,
					RepriceReason.DescDiffers,RepriceAction.Skip,out abort);
			}
			// DESCRIPTION DIFFERS AND WE SHOULD QUEUE IT UP
			else if (_rprParams.PauseDescDiffers && ItemBeingProcessed(sumItem, sTr, plTr, 
				RepriceReason.DescDiffers, RepriceAction.Pause, out abort)) 
			{
				// QUEUE UP THE ITEM
				QueueItem(sumItem, sTr, plTr);
			}

			return !abort;		// RESPONSE -- ENTER INTO THE ESTIMATE
		}
		private bool UnitPriceDiffersProcess(SumItemDoc sumItem,TransferItemDoc sTr, TransferItemDoc plTr,
			double percentDiff)
		{
			// ASSUME BY DEFAULT WE DON'T ABORT
			bool abort = false;

			// REPRICING?
			if (_rprParams.RepricePriceDiffers)
			{
				// NOTIFY SPAWN?
				if (ItemBeingProcessed != null) 
					ItemBeingProcessed(sumItem, sTr, plTr, RepriceReason.PriceDiffers,RepriceAction.AutoReprice,out abort);
				
				QueueItem(sumItem, sTr, plTr);
				return !abort;		// RESPONSE -- ENTER INTO THE ESTIMATE
			}

			// NO SPAWN FUNCTION?
			if (ItemBeingProcessed == null) 
				return true; // TAKE ON FAITH EVERYONE WANTS IN

			// PRICE DIFFERS
			if (percentDiff >= _rprParams.PercentDiff)
			{
				if (ItemBeingProcessed(sumItem, sTr, plTr, RepriceReason.PriceDiffers, RepriceAction.Pause, out abort)) // SPAWN FOR RESPONSE
					QueueItem(sumItem, sTr, plTr); // QUEUE ANSWER FOR ACTUAL REPRICE
			}
			else
			{
				ItemBeingProcessed(sumItem, sTr, plTr,
					RepriceReason.PriceDiffers, RepriceAction.Skip, out abort);
			}
			
			return !abort;		// RESPONSE -- ENTER INTO THE ESTIMATE
		}
		
		// NO DIFFERENCES
		private bool SameProcess(SumItemDoc sumItem,TransferItemDoc sTr,TransferItemDoc plTr)
		{
			// REPORT ITEM ...
			bool abort = false;
			if (ItemBeingProcessed != null)
				ItemBeingProcessed(sumItem, sTr, plTr, 
					RepriceReason.NoDifference,RepriceAction.Skip,out abort);
			return !abort;
		}
		
		// ENQUEUE ITEM FOR RE-REPRICE
		private void QueueItem(SumItemDoc sumItem,TransferItemDoc sTr,TransferItemDoc plTr)
		{
			RepriceRecord rec 	= new RepriceRecord(); // GENERIC RECORD FOR QUEUING
			
			rec.sumID   = sumItem.ID;					// ID OF THE SUMMARY RECORD
			rec.sTr 	= sTr;							// TRANSFER ITEM FROM ESTIMATE
			rec.plTr    = plTr;							// TRANSFER ITEM FROM PRICE LIST

			// ENQUEUE THE ITEM
			_queuedToProcess.Add(rec);

			// MUST HANG ON TO THE CHANGE IN PRICE TO ADJUST FOR FINAL ESTIMATE TOTAL VALIDATION

			int j;
			double p1, p2, p3;

			// GET THE TOTAL VALUE FOR THIS ESTIMATE SUMMARY ITEM
			_rprParams.EdPL.ED.GetExtendedSummaryInfo(sumItem.ID, null, null, true, false, out j, out p3, out p1, 
				sTr); 

			// GET THE TOTAL VALUE FOR THIS PRICELIST ITEM
			_rprParams.EdPL.ED.GetExtendedSummaryInfo(sumItem.ID, null, null, true, false, out j, out p3, out p2, 
				plTr); 

			// CALCULATE CHANGE
			double estChange = p2 - p1;

			// SEE WHATS UP . . .
			_rprParams.EstChange += estChange;
			
		}
		
		// MAKE REPRICE ACTUAL
		private void ActualReprice()
		{
			// POSITION TO PL
			string plCode = _rprParams.PLCode;
			string oldPlCode = EstData.Prm.PriceList;
			string curJurisdiction = EstData.Prm.Jurisdiction;
			// A null PLCode in the params means the estimate keeps its current price list.
			if (plCode == null) plCode = oldPlCode;

			// RESET PRICELIST IF NEW PRICELIST
			if (!_rprParams.UseCurrentPlCode) 
			{
				ChangePriceList(plCode);
			}

			// ESTIMATE JURISDICTION AFTER ANY PRICELIST CHANGE
			string jurisdiction = EstData.Prm.Jurisdiction;
			
			// MUST UPDATE SALES TAXES NOW RIGHT HERE
			if (oldPlCode == plCode)
			{
				// If there was no jurisdiction before and there is none now, sales taxes are left
				// as they are.
				if (curJurisdiction.Length > 0 || jurisdiction.Length > 0) // no cur && no new ==> nothing to set
					EdPL.SetSalesTaxesFromPL(_priceList,true);

				// tax 1 - 9 are worked out with NEW jurisdiction anyway
				EdPL.SetTaxesExceptSalesFromPL(_priceList);
			}

		// UPDATE EST FLOORING WITHOUT REPRICE TO DETERMINE SQFT AGAIN

        if (EstData.SketchDocument != null)
            EstData.SketchDocument.UpdateFlooringNoItemModify();

			// DO ACTUAL UPDATE OF ITEMS
			SummaryModify();

			// MUST PERFORM PRICELIST FILTER
			PLFilterData plfData = new PLFilterData(EstData.Xm8State, _priceList.PLDoc.PLInfo.Name);
			plfData.FilterPricelist(_priceList, plfData, EstData.Prm.PLFilterSelection);


			// UIExchange may be null, for example when no UI is attached, so the UI refresh is
			// optional. The grand totals below are recalculated either way.
			if (EstData.UIExchange != null) 
			{
				// FOR UI
				EstData.UIExchange.EDCommSetChanged();
				EstData.UIExchange.EDCommNewPricelistSelected(plCode);
				EstData.UIExchange.EDCommRefreshLineItems();
				EstData.UIExchange.EDCommRefreshTotals();
			}

			// REFRESH UI AND ACCUMULATORS
			ProjectUtils.CalculateAndSetGrandTotalAmounts(EstData, true);
		}
		
		// TEST PROCESS FOR CHANGING THE ESTIMATE PL
		private void ChangePriceList(string plCode)
		{
			// GET THE OLD PL CODE
			string oldPlCode = EstData.PLCode;

			// NOW SET NEW PL CODE
			EdPL.PL = _priceList;

			// GET PARAMS RECORD
			PrmDoc prm = EstData.Prm;

			// RELEASE OLD PL CODE
			if (prm.PriceList.Length > 0)
				EstData.Xm8Tables.PriceList.Unlock(prm.PriceList);

			// LOCK NEW PL CODE
			string[] lockPathS;
			EstData.Xm8Tables.PriceList.Lock(plCode, LockTypeEnum.Shared, null, out lockPathS);
			prm.PriceList = plCode;
			prm.PriceListModified = new XWDateTime(true, SaveFormat.DateTime);

			JurisdictionsDoc jurisdictionsDoc = _priceList.PLDoc.Jurisdictions;

			// Only the project's default price list receives the default jurisdiction. If that
			// jurisdiction is not in the list, the primary or only one is used instead.
			if (plCode == EstData.Xm8State.ProjDefaults.PriceList)
			{
				string defaultJurisdiction = EstData.Xm8State.ProjDefaults.PriceListJurisdiction;
				JurisdictionDoc jurisdictionDoc;

				if (!jurisdictionsDoc.Get(defaultJurisdiction, out jurisdictionDoc))
					prm.Jurisdiction = jurisdictionsDoc.PrimaryOrOnly;
				else
					prm.Jurisdiction = defaultJurisdiction;
			}
			else
			{
				// NOW THAT IN R7, ONLY THE DEFAULT PRICELIST GETS DEFAULTED TO A JURISDICITON
				// IF THIS IS A DIFFERENT PRICELIST, WE NEED TO CLEAR IT OUT.
	
				if (jurisdictionsDoc.PrimaryOrOnly == null) // IF NO JURIS IN THE PL
				{
					if (!String.IsNullOrEmpty(_rprParams.Jurisdiction)) // ONLY IF HANDED IN
					{
						// THIS ALLOWS REPRICE PROCESS TO SET A NON-PL JURISDICTION AS THE DEFAULT
						prm.Jurisdiction = _rprParams.Jurisdiction;
						prm.NoJurisdiction = _rprParams.Jurisdiction == Strings.NoneString;
					}
					else // VALIDATE EXISTENCE
					{
						JurisdictionDoc jurisdictionDoc;
						if (!String.IsNullOrEmpty(prm.Jurisdiction) && !jurisdictionsDoc.Get(prm.Jurisdiction, out jurisdictionDoc))
							prm.Jurisdiction = jurisdictionsDoc.PrimaryOrOnly;
					}
				}
				else
				{
					prm.Jurisdiction = jurisdictionsDoc.PrimaryOrOnly;
				}
			}
			
			// SET TAXES FROM NEW PL...
			EdPL.SetTaxesFromPL(EdPL.PL,true);
			
			// AUDIT THIS CHANGE...
			EstData.ProjectAuditTrailFromTo(AuditType.Pl,oldPlCode,plCode,"","","");

			// SET CHECK POINT PL
			if (EDPL.EDPL.SetCheckpointPLtoPL(EstData.Xm8State, EstData, _priceList.PLDoc.PLInfo.FendanexPricing))
				EdPL.CheckPointPL = _priceList;

			// CHG THE DOC OVERRIDE TO ALLOW SUCH A CONDITION
			EstData.UserConfirmedEmptyPL = true;
		}
		
		// DO ACTUAL REPRICE OF ALL ITEMS THAT EXIST IN THE PL RECORD 
		// AND MAKE CHANGES BASED ON PROCESS RULES
		private void SummaryModify()
		{
			// NUMBER OF THINGS TO REPRICE
			int total = _queuedToProcess.Count;
			
			// ALERT TO TOTAL TO REPRICE
			if (NumberOfItemsToProcessCalculated != null)
				NumberOfItemsToProcessCalculated(total);
			
			// PROCESS THE QUEUED ITEMS
			for (int i = 0; i < total; i++)
			{
				RepriceRecord rec = _queuedToProcess[i];

				int sumID = rec.sumID;
				TransferItemDoc sTr = rec.sTr;

				// INCLUDE ON REPORTING ANY MISC COVERAGE TYPE ITEMS
				if (sTr.CoverageBaseType != CovBaseType.Contents || //  MISC COV TYPE ITEMS ALWAYS GET REPORTED...
					sTr.Source == SearchResultItem.SourceEnum.Favorite || // UNLESS IS A FAV (USER FORGOT TO PUT PL ASL	
					sTr.Source == SearchResultItem.SourceEnum.Desc ||     // SAME
					sTr.Source == SearchResultItem.SourceEnum.UPC || // or UPC
					sTr.Source == SearchResultItem.SourceEnum.ManualLabor
					)
				{
					TransferItemDoc plTr = rec.plTr;


                    RepriceItemDoc repItem = new RepriceItemDoc(); // TO SAVE PRICING CHANGES

					// DEFAULT UNIT PRICES FOR THE BASIS OF THE REPIRCE
					double plUnitPriceMin = 0;
					double plUnitPriceMax = 0;

					// ACT HAS TO MATCH
					string act = sTr.Act;
					// The "&" activity uses both the "-" and "+" prices. "-" uses only the minimum
					// price, and any other activity uses only the maximum. The price not used is
					// passed as 0, and both are passed as absolute values.
					if (act == "&") // SPECIAL CASE
					{
						plUnitPriceMin = plTr.GetUnitPrice("-", EstData.QuickLookup.UnitPriceDecPlaces);
						plUnitPriceMax = plTr.GetUnitPrice("+", EstData.QuickLookup.UnitPriceDecPlaces);
					}
					else if (act == "-")
					{
						plUnitPriceMin = plTr.GetUnitPrice("-", EstData.QuickLookup.UnitPriceDecPlaces);
					}
					else
					{
						plUnitPriceMax = plTr.GetUnitPrice(act, EstData.QuickLookup.UnitPriceDecPlaces);
					}

					// DO AN UPDATE OF THE SUMMARY ITEM WITH THE TRAN ITEM
					bool result = EdPL.RepriceSumFromPL(sumID, _priceList, repItem, true, 
						Math.Abs(plUnitPriceMin),Math.Abs(plUnitPriceMax));

					

						// ADD A CHANGE IF REQUESTED

					if (result) // ADD CHANGE REPORT LINE
						_repriceProj.Items.Add(repItem);

					// ALERT THAT AN ITEM IS BEING REPRICED
					if (ItemBeingRepriced != null) ItemBeingRepriced();
				}
			}
		}
		#endregion

		#region Support Functions
		// DOES PRICE ATTRIBUTE MATCH
		private static bool PriceAttributesMatch(TransferItemDoc sTr, TransferItemDoc plTr)
		{
			if (sTr.Taxable != plTr.Taxable || // DOES TAXABLE MATCH?
				sTr.OPable != plTr.OPable)   // DOES OP MATCH?
				return false;
			
			return true;
		}
		// SET UP A TRANSFER ITEM AS THE ESTIMATE SUMMARY AND 
		// SET UP A TRANSFER ITEM AS THE PRICE FROM THE PRICE LIST
		private bool SetupTrItemFromSummaryRecordPL(SumItemDoc sumItem, out TransferItemDoc sTr, out TransferItemDoc plTr)
		{
			// CREATE BOTH ITEMS
			sTr = TransferItemDoc.Create();
			plTr = TransferItemDoc.Create();

			// BUILD THE ESTIMATE ITEM FROM THE SUMMARY
			sTr.GetFromSum(EstData, sumItem.ID, null, ItemFlags.SumFill);


			// BUILD THE PRICELIST ITEM FROM THE SUMMARY
			ItemDoc plItemDoc;
			if (!_priceList.GetItem(sTr.Cat, sTr.Sel, out plItemDoc) || !ItemContainsActivity(plItemDoc, sumItem.Act))
			{
				plTr = null;
				return false;
			}

	
			// AUGMENT OR OVERRIDE PRICELIST INFO FROM WHAT'S IN THE ESTIMATE
	
				plTr.GetFromPLAsUsedInEstimate(EstData.Xm8State, EstData, _priceList, 
					0,sumItem.Cat,sumItem.Sel,sumItem.Act,               
					ItemFlags.PLItem);

			// USE ESIMATE GRAPHIC VIA SUMMARY OVER WHAT WAS IN THE PRICELIST
			// WE MUST USE THE SUMMARY'S GRAPHIC
			sTr.DefinitionGraphic =  plTr.DefinitionGraphic;

			return true;
		}
        private bool SetupTrItemFromSummaryRecordMIL(SumItemDoc sumItem, out TransferItemDoc sTr, out TransferItemDoc mlTr)
        {
            sTr = TransferItemDoc.Create();
            sTr.GetFromSum(EstData, sumItem, null, ItemFlags.SumFill);

            //Don't do anthing if the item is already priced to a BUILD.
            if (sTr.IsFromMIL && sTr.SearchResultItem.VendorID == -1)
            {
                mlTr = null;
                return false;
            }

            mlTr = TransferItemDoc.Create();
            if (mlTr.GetFromMIL(EstData.Xm8State, EstData, 0, sTr.SearchResultItem) !=  ErrorStatus.Success ||
                !ItemContainsActivityMIL(sTr, sumItem.Act))
            {
                mlTr = null;
                return false;
            }
            
            return true;
        }
        private bool SetupTrItemFromSummaryRecordComponent(SumItemDoc sumItem, out TransferItemDoc sTr, out TransferItemDoc compTr)
        {
            sTr = TransferItemDoc.Create();
            sTr.GetFromSum(_rprParams.EdPL.ED, sumItem, null, ItemFlags.SumFill);

			ComponentDoc compDoc;
			// Any failure while reaching the first activity's first assembly component, such as an
			// empty list, is caught and treated as not found.
			try
			{
				TransferComponentDoc comp =
					sTr.ItemActivities[0].ItemAssemblies[0].Component;
				if(!_priceList.GetComponent(comp.Div,comp.Code,out compDoc))
				{
					compTr = null;
					return false;
				}
			}
			catch
			{
				compTr = null;
				return false;
			}

			compTr = TransferItemDoc.Create();
			if(compTr.GetFromComponent(_rprParams.EdPL.ED.Xm8State,
				EstData,_priceList,0,compDoc,ItemFlags.LinFill,EstData.IsTAM) != ErrorStatus.Success)
			{
				compTr = null;
				return false;
			}

            return true;
        }


		// IS ACT CONTAINED IN PL ITEM
		private static bool ItemContainsActivity(ItemDoc plItemDoc,string act)
		{
			// ACTIVITY CHECK
			if (act == "&") 
			{
				// "&" needs both the "+" and "-" activities in the price list item. "M" and "I"
				// need only "+".
				if (!plItemDoc.Get("+", out _) || !plItemDoc.Get("-", out _)) 
					return false; // ONE ITEM IS MISSING FROM THE PL ITEM NEEDED
			}
			else if(act=="M" || act=="I")
			{
				if (!plItemDoc.Get("+", out _)) return false; 
			}
			else
			{
				if (!plItemDoc.Get(act, out _)) return false; // ONE ITEM IS MISSING FROM THE PL ITEM NEEDED
			}

			return true;
		}
        /// <summary>
        /// This is the MIL version of ItemContainsActivity, checked against the MIL transfer item.
        /// It has no "M"/"I" mapping.
        /// </summary>
        private static bool ItemContainsActivityMIL(TransferItemDoc trItem, string act)
        {
            // ACTIVITY CHECK
            if (act == "&")
            {
                if (trItem.FindActivity("+") == null || trItem.FindActivity("-") == null)
                    return false; // ONE ITEM IS MISSING FROM THE PL ITEM NEEDED
            }
            else
            {
                if (trItem.FindActivity(act) == null) return false; // ONE ITEM IS MISSING FROM THE PL ITEM NEEDED
            }

            return true;
        }

		// LOAD THE IDS FROM PROJECT SUMMARY FILE INTO THE IDS ARRAY FOR PROCESSING
		private void LoadIDsInArray()
		{
			_ids.Clear();

			SumItemsDoc sumItemsDoc = EstData.SumItems;
			SumItemDoc sumItem;

			if (sumItemsDoc.GetFirst(out sumItem))     
			{	
				// IF WE DON'T HAVE A PRICE LIST, SET IT TO THE REPRICE PROJ PRICELIST
				if (EdPL.PL == null) 
					EdPL.PL = _priceList;

				do // WRITE ONLY THOSE ITEMS THAT FIT THE FILTER(S) IF ANY
				{	
					TransferItemDoc sTr, plTr;
					SetupTrItemFromSummaryRecordPL(sumItem, out sTr, out plTr);
					bool IsContents = sTr != null && EdPL.IsContentsItem(sTr);
					bool IsMIL = sumItem.IsFromMIL;
					// Items are kept according to which groups are enabled: MIL, contents (GQ), or
					// plain price list. Items with a price note or the misc selection are always
					// left out.
					if (((IsMIL && _rprParams.RepriceMIL) || //only MIL items
						(!IsMIL && IsContents && _rprParams.RepriceGQ) || //only GQ items
						(!IsMIL && !IsContents && _rprParams.RepricePL)) && // only PL items
						sumItem.PriceNote.Length == 0 && sumItem.Sel!=Ixrerio.Data.Res.RS.EWD2_MISC)
					{
						_ids.Add(sumItem.ID);
                    }
				} 
				while (sumItemsDoc.GetNext(ref sumItem));
			}
		}
	#endregion
	}
}
