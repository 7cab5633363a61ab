/*
 * Keeps a per-coverage breakdown of extended prices and labor components. FillFromTransferItem
 * reads a transfer item's prices into ExtPrice, resolves its coverage ID and adds the qualifying
 * assembly components to that coverage's CovInfo. Breakdowns combine through Assign, Add and
 * Subtract, which act on both the price data and the coverage list. CovInfoList stores CovInfo by
 * coverage ID and creates an empty entry whenever a missing ID is looked up. Query methods return
 * RCV, ACV, depreciation, quantity or salvage amounts by value type, with ACV formed by
 * subtracting the chosen depreciation either before or after per-piece conversion.
 */
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Core.Sys;
using Core.Data.Estimation;

namespace Ixrerio.Busi.ProjAccum {
	//------------------------------------------------------------------------------------------
	// coverage breakdown

	public class CovBreakdown {
		public CovBreakdown([NotNull]EstData estData) {
			ExtPrice = new ProjExtendedPriceData();
			EstData = estData;
		}
		/// <summary>
		/// Assign replaces the initializer's empty list with a copy of the peer's list.
		/// </summary>
		public CovBreakdown([NotNull]CovBreakdown peer) {
			Assign(peer);
			EstData = peer.EstData;
		}

		[NotNull]CovInfoList _covInfoList = new CovInfoList();

		//------------------------------
		// contained data

		[NotNull]public ProjExtendedPriceData ExtPrice { get; private set; }

		[NotNull]public EstData EstData { get; private set; }

		//------------------------------
		// add/subtract/assign

		public void Assign([NotNull]CovBreakdown peer) {
			// The coverage list is rebuilt from copied CovInfo entries, so later changes here
			// don't reach the peer's list. EstData is shared.
			ExtPrice = new ProjExtendedPriceData(peer.ExtPrice);
			_covInfoList = new CovInfoList(peer._covInfoList);
			EstData = peer.EstData;
		}
		public void Add([NotNull]CovBreakdown peer) {
			ExtPrice += peer.ExtPrice;
			_covInfoList.Add(peer._covInfoList);
		}
		public void Subtract([NotNull]CovBreakdown peer) {
			ExtPrice -= peer.ExtPrice;
			_covInfoList.Subtract(peer._covInfoList);
		}

		//------------------------------
		// CovInfo

		public CovInfo GetCovInfoByID(int covID) {
			return _covInfoList.GetByCovID(covID);
		}

		//------------------------------
		// filling

		internal void FillFromTransferItem([NotNull]ItemFillParams itemFillParams) {
			string cmp;
			// A failed read throws with the message returned in cmp, before the coverage list is
			// touched.
			if(!ExtPrice.GetFromTransferItem(itemFillParams.Settings.ExtPriceCalc, itemFillParams._trItem,
					itemFillParams._actCode, out cmp)) {
				throw new System.Exception(cmp);
			}
			int covID;int ar;
			// Only covID is used. A coverage not yet in the list is created by GetByCovID.
			EstData.ResolveCoverageIDs(itemFillParams._trItem, false, out covID, out ar);

			// The quantity from ExtPrice is the base from which each assembly derives its labor
			// sub-quantity.
			_covInfoList.GetByCovID(covID).FillFromExtDiv(itemFillParams, ExtPrice.GetQty());
		}

		//------------------------------
		// lab comp

		public LaborComponentList GetLabCompList(Settings settings, int doCov) {
			LaborComponentList tlst = new LaborComponentList();
			SysSortedList<int, CovBaseType> covIDs = 
				settings.EstData.GetCoverageIDsAndTypes();
			// A negative doCov collects every coverage the estimate knows; otherwise only that ID
			// is collected. Looking up a coverage with no data adds an empty CovInfo to this
			// breakdown.
			for(int i=0, n=covIDs.Count;i<n; i++) {
				int t = covIDs.Keys[i];
				if(doCov<0 || doCov==t) {
					CovInfo covInfo=GetCovInfoByID(t);
					tlst.Add(covInfo.LabCompList);
				}
			}
			return tlst;
		}

		//------------------------------
		// monetary

		[CanBeNull]
		public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues) {
			// Returns null when no base item exists for the requested coverages or when the type
			// isn't a price-data type. The ACV variants subtract overall, recoverable or
			// non-recoverable depreciation, and return the item unchanged when that depreciation
			// is null.
			switch(cValues.vType) {
			case ValueType.RCV: return ExtPrice.GetItem(cValues.CoveragesAndSublimits); // RCV
			case ValueType.ACV: { //ACV
				ExtendedPriceData item = ExtPrice.GetItem(cValues.CoveragesAndSublimits); 
				if(item == null) return null;
				ExtendedPriceData deprec=ExtPrice.GetDeprec(cValues.CoveragesAndSublimits); 
				if(deprec == null) return item;
				return item- deprec;
			}
			case ValueType.ACVOnlySubtractRecoverable: { //ACV Only - Subtract Recoverable Deprec
				ExtendedPriceData item = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
				if(item == null) return null;
				ExtendedPriceData recDepr = ExtPrice.GetRecDeprec(cValues.CoveragesAndSublimits);
				if(recDepr == null) return item;
				return item- recDepr;
			}
			case ValueType.ACVOnlySubtractNonRecoverable: { //ACV Only - Subtract Non-Recoverable Deprec
				ExtendedPriceData item = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
				if(item == null) return null;
				ExtendedPriceData nonrecDepr = ExtPrice.GetNonRecDeprec(cValues.CoveragesAndSublimits);
				if(nonrecDepr == null) return item;
				return item- nonrecDepr;
			}	
			case ValueType.Deprec: return ExtPrice.GetDeprec(cValues.CoveragesAndSublimits); // deprec
			case ValueType.RecoverableDeprec: return ExtPrice.GetRecDeprec(cValues.CoveragesAndSublimits); //recoverable deprec
			case ValueType.NonRecoverableDeprec: return ExtPrice.GetNonRecDeprec(cValues.CoveragesAndSublimits); //non-recoverable deprec
			default: return null;
			}
		}

		public double CalculateSum([NotNull]ActBDCalcSumValues cValues) {
			// Qty and salvage types filter by CoverageIDs. All other types go through price data
			// filtered by CoveragesAndSublimits.
			switch(cValues.vType) {
			case ValueType.Qty: return ExtPrice.GetQty(cValues.CoverageIDs);
			case ValueType.SalvageInsured: return ExtPrice.GetSalvage(cValues.CoverageIDs,SalvageType.Insured);
			case ValueType.SalvageSalvor: return ExtPrice.GetSalvage(cValues.CoverageIDs,SalvageType.Salvor);
			case ValueType.Salvage: return ExtPrice.GetSalvageTotal(cValues.CoverageIDs);
			case ValueType.ACV:   // can't do ACV here, we have to do the individual items
				// Without piece rounding, the subtraction is done on price data through
				// GetExtPriceData before conversion. With it, CalculateAcvSum converts the item
				// and the depreciation separately and then subtracts.
				if(!cValues.roundPiecesInAcvCalculation) return CalculateSumAmount(cValues);
				return CalculateAcvSum(cValues, ExtPrice.GetDeprec);
			case ValueType.ACVOnlySubtractRecoverable:
				if(!cValues.roundPiecesInAcvCalculation) return CalculateSumAmount(cValues);
				return CalculateAcvSum(cValues, ExtPrice.GetRecDeprec);
			case ValueType.ACVOnlySubtractNonRecoverable:
				if (!cValues.roundPiecesInAcvCalculation) return CalculateSumAmount(cValues);
				return CalculateAcvSum(cValues, ExtPrice.GetNonRecDeprec);			
			default: return CalculateSumAmount(cValues);
			}
		}

		/// <summary>
		/// Lets the three ACV cases share CalculateAcvSum by passing GetDeprec, GetRecDeprec or
		/// GetNonRecDeprec.
		/// </summary>
		private delegate ExtendedPriceData ExtPriceGetDeprecMethod(CoverageAndSublimitCollection coveragesAndSublimits);


		private double CalculateSumAmount([NotNull]ActBDCalcSumValues cValues) {
			ExtendedPriceData piece = GetExtPriceData(cValues);
			if(piece!=null) return ProjAmounts.GetExtPricePiece(piece,cValues);
			// Missing price data counts as zero.
			return 0;
		}

		//
		// remember why we can't just use pieces here, we have already got the totals for
		// the ExtendedPrice (and those we can use the pieces for), now we can also
		// use the pieces for the depreciation
		// but we can't do:
		//   roundOff( extPrice ) - roundOff( depr )
		// we have to do:
		//   roundOff( exprPrice - depr )
		// so we're not back where we started which would be
		//   roundOff( roundOff( extPrice ) - roundOff( depr ) )
		//
		private double CalculateAcvSum([NotNull]ActBDCalcSumValues cValues, [NotNull]ExtPriceGetDeprecMethod getDeprecMethod) {
			// get the amounts
			ExtendedPriceData piece = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
			// No base item gives 0, and a null depreciation leaves the converted item value as the
			// result.
			if (piece == null) return 0;
			double val = ProjAmounts.GetExtPricePiece(piece,cValues); 
			ExtendedPriceData deprec = getDeprecMethod(cValues.CoveragesAndSublimits);
			if (deprec != null) return Calculate.Acv(val, ProjAmounts.GetExtPricePiece(deprec,cValues), 2);
			return val;
		}

		//------------------------------
		// misc

		public void AccumLabCompList([NotNull]ActBDCalcSumValues cValues, [NotNull]LaborComponentList labCompList) {
			IEnumerable<int> covIDs = cValues.CoverageIDs;
			// A null CoverageIDs means every coverage already held. An explicit ID list creates
			// empty entries for IDs not yet present.
			if (covIDs==null) { // null => all
				for(int i=0,n=_covInfoList.Count;i<n;i++) {
					labCompList.Add(_covInfoList.GetNth(i).LabCompList);
				}
			} else {
				foreach (int covID in covIDs) {
					labCompList.Add(_covInfoList.GetByCovID(covID).LabCompList);
				}
			}
		}
	}


	//------------------------------------------------------------------------------------------
	// coverage specific data

	public class CovInfo {
		public CovInfo() {
			LabCompList = new LaborComponentList();
		}
		/// <summary>
		/// Copies the peer's labor component list, so the two CovInfo objects don't share it.
		/// </summary>
		public CovInfo(CovInfo peer) {
			Assign(peer);
			LabCompList = new LaborComponentList(peer.LabCompList);
		}

		public LaborComponentList LabCompList { get; private set; }

		//------------------------------
		// assign, add, subtract

		public void Assign(CovInfo peer) {
			LabCompList = new LaborComponentList(peer.LabCompList);
		}

		public void Add(CovInfo peer) {
			LabCompList.Add(peer.LabCompList);
		}

		public void Subtract(CovInfo peer) {
			LabCompList.Subtract(peer.LabCompList);
		}

		//------------------------------
		// filling

		internal void FillFromExtDiv(ItemFillParams itemFillParams, double qty) {
			// Only non-null components whose Div is "L" or "H" are added, keyed by the assembly's
			// CmpID and the component code, with the sub-quantity the assembly derives from qty.
			TransferItemAssembliesDoc itemAssemblies = itemFillParams._itemAct.ItemAssemblies;
			TransferItemAssemblyDoc trItemAssembly;
			if(itemAssemblies.GetFirst(out trItemAssembly)) {
				do {
					TransferComponentDoc comp = trItemAssembly.Component;
					if(comp != null) {
						if(comp.Div=="L" || comp.Div=="H") {
							double subQty=trItemAssembly.GetQty(qty);
							LabCompList.Add(trItemAssembly.CmpID,comp.Code,subQty);
						}
					}
				} while(itemAssemblies.GetNext(ref trItemAssembly));
			}
		}
	}

	//------------------------------------------------------------------------------------------
	// coverage info list

	public class CovInfoList {

		//------------------------------
		// structor

		public CovInfoList(){ }

		/// <summary>
		/// Each entry is copied through CovInfo's copy constructor under the same coverage ID.
		/// </summary>
		public CovInfoList(CovInfoList peer) {
			for(int i=0; i<peer.Count; i++) {
				int covID = peer._data.Keys[i];
				CovInfo covInfo = new CovInfo(peer.GetNth(i));
				Set(covID, covInfo);
			}
		}

		//------------------------------
		// contained data

		SysSortedList<int,CovInfo> _data = new SysSortedList<int,CovInfo>();

		//------------------------------
		// query

		public int Count { get { return _data.Count; } }
		
		//------------------------------
		// misc
		
		public void Set(int covID, CovInfo covInfo) {
			// Replaces any existing entry for covID.
			_data[covID] = covInfo;
		}

		public void Add(CovInfoList covInfoList) {
			for(int i = 0; i < covInfoList.Count; i++) {
				int covID = covInfoList._data.Keys[i];
				CovInfo peerCovInfo = covInfoList._data.Values[i];
				CovInfo covInfo;
				if(_data.TryGetValue(covID, out covInfo)) {
					covInfo.Add(peerCovInfo);
				} else {
					// This stores a copy of the peer's CovInfo, so later changes through either
					// list stay separate.
					_data[covID] = new CovInfo(peerCovInfo);
				}
			}
		}

		public void Subtract(CovInfoList covInfoList) {
			for(int i = 0;i<covInfoList.Count;i++) {
				int covID = covInfoList._data.Keys[i];
				CovInfo peerCovInfo = covInfoList._data.Values[i];
				CovInfo covInfo;
				if(!_data.TryGetValue(covID, out covInfo)) {
					// A coverage missing here starts empty, so the result is an empty list minus
					// the peer's components.
					covInfo = new CovInfo();	
					_data[covID] = covInfo;
				}
				covInfo.Subtract(peerCovInfo);
			}
		}

		public CovInfo GetByCovID(int covID) {
			CovInfo covInfo;
			if(_data.TryGetValue(covID, out covInfo)) {
				return covInfo;
			}
			covInfo = new CovInfo();
			// The new entry is stored, so repeated calls for the same ID return the same CovInfo.
			_data.Add(covID, covInfo);
			return covInfo;
		}

		public CovInfo GetNth(int pos) { 
			// pos indexes the stored values in the list's own order; together with Count it
			// enumerates every entry.
			return _data.Values[pos]; 
		}
	}
}
