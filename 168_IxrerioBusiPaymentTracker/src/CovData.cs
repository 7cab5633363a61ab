/*
 * Exposes the payment tracker figures and worksheet rows for a single coverage ID. The constructor
 * stores the claim, policy and coverage labels. It then builds the row collection by walking
 * worksheets, then items, then actions. Last, it wraps the deductible record for the coverage,
 * creating that record if needed. Most amount properties are recomputed on every read from a
 * WorksheetAmounts object that is fetched lazily from PTInfo and cached until ResetWSAmounts drops
 * it; -1 is passed as the trailing argument in every such lookup.
 */
namespace Ixrerio.Busi.PaymentTracker
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Core.Sys;
	using Ixrerio.Data.ProjDoc;

	public class CovData
	{
		/// <summary>
		/// Coverage ID used as the key for every amount lookup and to pick which items produce rows
		/// in GenWSData.
		/// </summary>
		readonly int _covID;
		readonly PTInfo _ptInfo;
		readonly PTDeductDoc _deductDoc;

		/// <summary>
		/// Cache behind WSAmounts; null until the first read and again after ResetWSAmounts.
		/// </summary>
		WorksheetAmounts _wsAmounts;

		/// <summary>
		/// Read once in the constructor; OverpaidRC uses the reduced RC paid on deleted items when
		/// it is set and the total when it is not.
		/// </summary>
		readonly bool _d50982;

		#region Properties

		/// <summary>
		/// The setter replaces the instance, so GenWSData, ResetWS and ClearGroupSelect act on
		/// whichever collection is held when they are called.
		/// </summary>
		public BatchObservableCollection<PTRow> WSData { get { return _wsData; } set { _wsData = value; } }

		public string ClaimNum { get; set; }
		public string PolicyNum { get; set; }
		public string CoverageName { get; set; }

		WorksheetAmounts WSAmounts
		{
			get
			{
				// Fetches lazily, so a fresh PTInfo amounts object is picked up on the first read
				// after ResetWSAmounts.
				if (_wsAmounts == null)
				{
					_wsAmounts = _ptInfo.Amounts.WSAmounts;
				}

				return _wsAmounts;
			}
		}

		public double EstAmt
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.BaseAmount, _covID, -1); }
		}

		public double ReplaceCost
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, _covID, -1); }
		}

		public double Depreciation
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.Depreciation, _covID, -1); }
		}

		public double PermFee
		{
			get { return WSAmounts.GetPermitsAndFees(_covID); }
		}

		public double RecDepreciation
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.RecoverableDepreciation, _covID, -1); }
		}
		
		public double NonRecDepreciation
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.NonRecoverableDepreciation, _covID, -1); }
		}

		public double BSC
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.BSC, _covID, -1); }
		}

		public double OnP
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.Addons, _covID, -1); }
		}

		public double SalesTax
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.SalesTax, _covID, -1); }
		}

		public double SalRetIns
		{
			get { return WSAmounts.GetSalvageInsured(_covID); }
		}

		public double Deductible
		{
			get { return _deductDoc.Deduct; }
		}

		public double ACV
		{
			get { return WSAmounts.GetACVTotal(_covID, -1); }
		}

		public double AdjACVSet
		{
			get { return WSAmounts.GetAdjACVSet(_covID, -1); }
		}

		public double OutACVSet
		{
			get
			{
				// Falls back to 0 when the coverage list has no entry for this ID.
				PTCoverageInfo coverageInfo = WSAmounts.GetCoverageList().GetFromCoverageID(_covID);
				return coverageInfo != null ? coverageInfo.OutstandingACV : 0;
			}
		}

		public double EstTotRCBen
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.RCBEstimatedTotal, _covID, -1); }
		}

		public double EstRemRCPay
		{
			get { return WSAmounts.GetRCBEstRem(_covID); }
		}

		public double ReplacedAmountOverLimits
		{
			get { return WSAmounts.PTBenefitsWithinCoverage ? WSAmounts.PTBenefitsWithinCoverageItems.GetTotalReplacedAmountOverLimits(_covID) : 0; }
		}

		/// <summary>
		/// With benefits within coverage, the result is pending payment minus RC already paid, e.g.
		/// 500 pending and 200 paid gives 300. Otherwise it is the coverage's OutstandingDeferred,
		/// or 0 when the coverage list has no entry.
		/// </summary>
		public double RCBenPend
		{
			get
			{
				return WSAmounts.PTBenefitsWithinCoverage
				       	? WSAmounts.PTBenefitsWithinCoverageItems.GetTotalPendingPayment(_covID) - WSAmounts.GetRCPaid(_covID)
				       	: WSAmounts.GetCoverageList().GetFromCoverageID(_covID) != null ? WSAmounts.GetCoverageList().GetFromCoverageID(_covID).OutstandingDeferred : 0;
			}
		}

		/// <summary>
		/// Same subtraction as RCBenPend but over grouped pending payments; without benefits within
		/// coverage it reads the RCBPendGrouped worksheet piece instead.
		/// </summary>
		public double RCBenPendGrouped
		{
			get
			{
				return WSAmounts.PTBenefitsWithinCoverage
				       	? WSAmounts.PTBenefitsWithinCoverageItems.GetTotalGroupedPendingPayment(_covID) - WSAmounts.GetRCPaid(_covID)
				       	: WSAmounts.GetWorksheetDataPiece(PTDataPiece.RCBPendGrouped, _covID, -1);
			}
		}

		/// <summary>
		/// Ungrouped counterpart of RCBenPendGrouped, falling back to the RCBPendUnGrouped
		/// worksheet piece.
		/// </summary>
		public double RCBenPendUngrouped
		{
			get
			{
				return WSAmounts.PTBenefitsWithinCoverage
				       	? WSAmounts.PTBenefitsWithinCoverageItems.GetTotalUnGroupedPendingPayment(_covID) - WSAmounts.GetRCPaid(_covID)
				       	: WSAmounts.GetWorksheetDataPiece(PTDataPiece.RCBPendUnGrouped, _covID, -1);
			}
		}

		public double Salvage
		{
			get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.SalvageTotal, _covID, -1); }
		}

		public double Overpaid
		{
			get { return WSAmounts.GetOverpayment(_covID); }
		}

		public double OverpaidRC
		{
			get { return _d50982 ? WSAmounts.GetReducedRCBPaidOfDeletedItems(_covID, -1) : WSAmounts.GetTotalRCBPaidOfDeletedItems(_covID, -1); }
		}

		public double TotPend
		{
			get { return WSAmounts.GetTotalPaymentPending(_covID); }
		}

		/// <summary>
		/// True only when outstanding ACV plus pending RC compares greater than zero, e.g. 120 + 0
		/// gives true and 0 + 0 gives false.
		/// </summary>
		public bool CanSubmitPayment
		{
			get { return SysMath.CompareDoubles(OutACVSet + RCBenPend, 0) > 0; }
		}

		public double CoInsACV
		{
			get
			{
				return _deductDoc.CoInsACV;
			}
		}

		public double CoInsRC
		{
			get
			{
				return _deductDoc.CoInsRC;
			}
		}

		public double ExcessACV
		{
			get
			{
				return _deductDoc.ExcessACV;
			}
		}

		public double ExcessRC
		{
			get
			{
				return _deductDoc.ExcessRC;
			}
		}
		
		public double SettlementFactor
		{
			get
			{
				return _deductDoc.SettlementFactor;
			}
		}

		/// <summary>
		/// None of these Contains flags are assigned inside this class; they hold whatever callers
		/// set.
		/// </summary>
		public bool ContainsDifferentRCVFromBase { get; set; }
		public bool ContainsNonZeroBSC { get; set; }
		public bool ContainsDifferentRCVFromBaseAndContainsNonZeroBSC { get; set; }

		public bool ContainsNonZeroAddons { get; set; }
		public bool ContainsDifferentRCVFromBaseAndContainsNonZeroAddons { get; set; }

		public bool ContainsNonZeroSalesTax { get; set; }
		public bool ContainsDifferentRCVFromBaseAndContainsNonZeroSalesTax { get; set; }

		public bool ContainsPermitsAndFees { get; set; }

		public bool ContainsDifferentACVFromRCV { get; set; }
		public bool ContainsNonZeroRecoverableDeprec { get; set; }
		public bool ContainsDifferentACVFromRCVAndContainsNonZeroRecoverableDeprec { get; set; }
		public bool ContainsNonZeroNonRecoverableDeprec { get; set; }
		public bool ContainsDifferentACVFromRCVAndContainsNonZeroNonRecoverableDeprec { get; set; }

		public bool ContainsCoInsACV { get; set; }
		public bool ContainsCoInsRC { get; set; }
		public bool ContainsDeductible { get; set; }
		public bool ContainsExcessACV { get; set; }
		public bool ContainsExcessRC { get; set; }
		public bool ContainsSalvage { get; set; }
		public bool ContainsSettlementFactor { get; set; }

		public bool ContainsDirectReplacement { get; set; }

		public bool ContainsRCOverPay { get; set; }

		public bool CoverageHasTaxColumn { get; set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Initialized inline, so the collection already exists when the constructor calls
		/// GenWSData.
		/// </summary>
		BatchObservableCollection<PTRow> _wsData = new BatchObservableCollection<PTRow>();

		/// <summary>
		/// _ptInfo and _covID must be assigned before GenWSData, which reads both; ptInfo must not
		/// be null since the constructor dereferences it.
		/// </summary>
		public CovData(string claimNum, string polNum, string coverageName, [NotNull] PTInfo ptInfo, int covID, List<String> catFilter)
		{
			ClaimNum = claimNum;
			PolicyNum = polNum;
			CoverageName = coverageName;
			_ptInfo = ptInfo;
			_covID = covID;
			_d50982 = _ptInfo.EstData.IsDefect50982FlagSet();
			GenWSData(catFilter);
			_deductDoc = new PTDeductDoc(_ptInfo.PaymentTracker.Deducts.GetByIDCreateIfNecessary(covID));
		}

		#endregion

		/// <summary>
		/// Rebuilds WSData from scratch; a null or empty filter disables category filtering. Change
		/// notifications are suppressed during the clear and the adds and resumed at the end, and
		/// rows are numbered from 1 in walk order.
		/// </summary>
		public void GenWSData(List<String> catFilter)
		{
			bool filterByCat = catFilter != null && catFilter.Count > 0;
			_wsData.SuppressNotifications(); 
			_wsData.Clear();
			PTHeaderDoc wsDoc;
			PTItemDoc itemDoc;
			PTItemActDoc fieldDoc;
			int num = 0;

			bool isBraveBex = _ptInfo.IsBraveBex;

			// GetFirst and GetNext return false when there is no further element, which ends each
			// do-while loop.
			if (_ptInfo.PaymentTracker.Worksheet.GetFirst(out wsDoc))
			{
				do
				{
					// Visibility checks on worksheets, items and actions apply only when
					// IsBraveBex is set; otherwise everything is included.
					if (!isBraveBex || wsDoc.Show(_covID))
					{
						if (wsDoc.GetFirst(out itemDoc))
						{
							string name = wsDoc.Name;

							// Per-worksheet cache so GetItemActIDs runs once per coverage ID per
							// worksheet. It is filled for every item passing the category filter,
							// including items of other coverages.
							Dictionary<int, ItemActIDList> covItemActLookup = new Dictionary<int, ItemActIDList>();
							do
							{
								if (!filterByCat || catFilter.Contains(itemDoc.Cat))
								{
									int itemCovId = itemDoc.CoverageID;
									if (!covItemActLookup.ContainsKey(itemCovId))
									{
										covItemActLookup.Add(itemCovId, PTInfo.GetItemActIDs(wsDoc, itemCovId));
									}
									ItemActIDList itemActIds = covItemActLookup[itemCovId];

									// Only items belonging to this coverage produce rows.
									if (_covID == itemCovId)
									{
										if (itemDoc.Show() || !isBraveBex)
										{
											if (itemDoc.GetFirst(out fieldDoc))
											{
												do
												{
													if (fieldDoc.Show() || !isBraveBex)
													{
														// Marks the action document itself when its default
														// RCB payment is nonzero; nothing here clears the
														// mark.
														if (SysMath.CompareDoubles(fieldDoc.DefaultRCBPayment, 0) != 0)
														{
															fieldDoc.Highlight = true;
														}

														// Pre-increment makes the first row number 1.
														_wsData.Add(new PTRow(++num, name, fieldDoc, itemDoc, wsDoc, _ptInfo, itemActIds));
													}
												} while (itemDoc.GetNext(ref fieldDoc));
											}
										}
									}
								}
							} while (wsDoc.GetNext(ref itemDoc));
						}
					}
				} while (_ptInfo.PaymentTracker.Worksheet.GetNext(ref wsDoc));
			}

			_wsData.StopSuppressingNotifications();
		}

		/// <summary>
		/// Calls Reset on each row currently in WSData.
		/// </summary>
		public void ResetWS()
		{
			foreach (var wsPkg in _wsData)
			{
				wsPkg.Reset();
			}
		}

		/// <summary>
		/// Dropping the cache makes the next amount property read fetch the amounts object again.
		/// </summary>
		public void ResetWSAmounts()
		{
			_wsAmounts = null;
		}

		/// <summary>
		/// Deselects every row; PTRow's own setter decides whether a change is raised.
		/// </summary>
		public void ClearGroupSelect()
		{
			foreach (PTRow wsPkg in _wsData)
			{
				wsPkg.Selected = false;
			}
		}
	}
}
