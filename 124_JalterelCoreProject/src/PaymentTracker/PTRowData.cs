/*
 * Wraps one item activity of an estimate as a payment tracker row, exposing display strings,
 * amounts and permission flags. Most values come in up to three scopes: the single activity (ID
 * and PTAct), the activities of its item (ItmIDs, fetched from PTInfo in the constructor) and
 * those of its header (HdrIDs, passed in). PTInfo answers the item and header scopes. The
 * activity, item and header documents are held as references and reloaded from the estimate by
 * their stored IDs whenever the field is null. The BraveBex and receipt-ARC flags are copied from
 * PTInfo once at construction, so replacing PTInfo later does not change them.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Pricelist;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.PaymentTracker
{
	public class PTRowData
	{
		/// <summary>
		/// Placeholder texts for ARC cells: EMPTY_NOEDIT where nothing can be entered, and
		/// EMPTY_EDIT for an editable group whose ARC is missing while recoverable depreciation
		/// exists.
		/// </summary>
		public const string EMPTY_NOEDIT = "---";
		public const string EMPTY_EDIT = "?";

		protected int _id;
		protected int _itmID;
		protected int _hdrID;
		protected int _num;
		protected string _group;
		protected string _cat;
		protected string _itemCode;
		protected IPTItemActDoc _ptAct;
		protected IPTItemDoc _ptItm;
		protected IPTHeaderDoc _ptHdr;
		protected PTInfo _ptInfo;
		protected ItemActIDList _itmIDs;
		protected ItemActIDList _hdrIDs;
		protected bool _selected;
		private readonly bool _isBraveBex;
		private readonly bool _receiptARCIncludesAllACV;
		/// <summary>
		/// Cache for IsDirectReplacementHdr; it is null until the first read and is never reset
		/// afterwards.
		/// </summary>
		private bool? _hdrDR = null;

		public PTRowData(int num, string group, IPTItemActDoc ptAct, IPTItemDoc ptItm, IPTHeaderDoc ptHdr, PTInfo ptInfo,
			ItemActIDList hdrIDs)
		{
			_num = num;
			_group = group;
			// The item code is built once from the item's category and selection; after that it
			// changes only through the ItemCode setter.
			_itemCode = Jalterel.Core.Pricelist.Extensions.Item.BuildCode(ptItm.Cat, ptItm.Sel);
			_cat = ptItm.Cat;
			_id = ptAct.ID;
			_itmID = ptItm.ID;
			_hdrID = ptHdr.ID;
			_ptAct = ptAct;
			_ptItm = ptItm;
			_ptHdr = ptHdr;
			_ptInfo = ptInfo;
			_hdrIDs = hdrIDs;
			// Item-level IDs come from PTInfo, while header-level IDs are supplied by the caller.
			_itmIDs = _ptInfo.GetItemActIDs(_ptItm, _ptHdr);
			_isBraveBex = _ptInfo.IsBraveBex;
			_receiptARCIncludesAllACV = _ptInfo.ReceiptARCIncludesAllACV;
		}

		public string ItemCode
		{
			get
			{
				return _itemCode;
			}

			set
			{
				_itemCode = value;
			}
		}

		public bool IsBraveBex
		{
			get
			{
				return _isBraveBex;
			}
		}

		public IPTHeaderDoc PtHeader
		{
			get
			{
				return _ptHdr;
			}

			set
			{
				_ptHdr = value;
			}
		}

		public PTInfo PTInfo
		{
			get
			{
				return _ptInfo;
			}
			set
			{
				_ptInfo = value;
			}
		}
		public IPTItemDoc PTItem
		{
			get
			{
				return _ptItm;
			}

			set
			{
				_ptItm = value;
			}
		}

		public int LineItemNumber
		{
			get
			{
				if (Item != null)
				{
					return Item.LineNumber;
				}
				// -1 when the item document is null.
				return -1;
			}
		}

		public IPTItemActDoc PTAct
		{
			get
			{
				// A null field triggers a lookup by the ID stored at construction, so setting
				// PTAct to null forces a reload on the next read.
				if (_ptAct == null)
				{
					_ptInfo.EstData.Estimate.Get(ID, out _ptAct);
				}

				return _ptAct;
			}

			set
			{
				_ptAct = value;
			}
		}

		public int ID
		{
			get
			{
				return _id;
			}
		}

		public string IDStr
		{
			get
			{
				return ID.ToString();
			}
		}

		public ItemActIDList ItmIDs
		{
			get
			{
				return _itmIDs;
			}
		}
		public ItemActIDList HdrIDs
		{
			get
			{
				return _hdrIDs;
			}
		}

		public int Num
		{
			get
			{
				return _num;
			}
		}

		public string Sup
		{
			get
			{
				// Example: supplement 2 gives the supplement character followed by "2"; supplement
				// 0 gives empty text.
				if (PTAct.SupplementNum == 0)
				{
					return string.Empty;
				}
				else
				{
					return RS.PMT_TRACKER_SUP_CHAR + PTAct.SupplementNum;
				}
			}
		}

		public string Group
		{
			get
			{
				return _group;
			}
		}

		public string Cat
		{
			get
			{
				return _cat;
			}
		}

		public virtual int ItemGroup {
			get
			{
				return PTAct.Order;
			}
		}

		public IPTItemDoc Item
		{
			get
			{
				if (_ptItm == null)
				{
					_ptInfo.EstData.Estimate.Get(_itmID, out _ptItm);
				}

				return _ptItm;
			}
		}

		public IPTHeaderDoc Header
		{
			get
			{
				if (_ptHdr == null)
				{
					_ptInfo.EstData.Estimate.Get(_hdrID, out _ptHdr);
				}

				return _ptHdr;
			}
		}

		public string AdditionalCoverage
		{
			get
			{
                ICoverageDoc coverageDoc;
                int itemCoverageID = Item.CoverageID;
                // Returns the coverage name only when the lookup succeeds and the coverage is
                // additional; otherwise it returns empty text.
                if (_ptInfo.EstData.Estimate.Get(itemCoverageID, out coverageDoc) && coverageDoc.IsAdditionalCoverage())
				{
					return coverageDoc.Name;
				}

				return "";
			}
		}

		public string Desc
		{
			get
			{
				string result = _ptInfo.GetTranslatedItemDesc(Item, PTAct.Act, PTAct.IsPWI, false);

				// Line numbers above 0 are prefixed using the activity's numbering for this item;
				// the direct replacement marker is appended last, after the prefix.
				if(Item.LineNumber > 0)
				{
					result = PTAct.LineNumber(Item) + ". " + result;
				}

				if (PTAct.IsDirectReplacement)
				{
					return RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(result);
				}
				return result;
			}
		}

		public string Notes
		{
			get
			{
				return Item.Notes;
			}
		}

		public int ReceiptImagesCount
		{
			get
			{
				return PTAct.ReceiptImagesCount();
			}
		}

		public string ARCToolTipQty
		{
			get
			{
				double quantityReplaced = PTAct.GetQuantityReplaced(PTAct.Receipts);
				double quantity = PTAct.Quantity;
				// Whole-quantity items format with no decimals (n0), others with three (n3); for
				// example, 2.5 replaced of 4 shows 2.500 and 4.000.
				string format = PTAct.IsWholeQuantity(Item, _ptInfo.EstData.Estimate) ? "n0" : "n3";
				return string.Format(RS.PMT_TRACKER_QTY_REPLACED(quantityReplaced.ToString(format), quantity.ToString(format)));
			}
		}

		public string ARCToolTipACV
		{
			get
			{
				IPTReceiptsDoc receipts = PTAct.Receipts;
				// NewQtyCalc chooses between two formulas. The newer one adds the ACV of
				// unpurchased items to the ACV total when receipt ARC includes all ACV. The older
				// one starts from the full ACV and subtracts unpurchased-item ACV when it does
				// not. Either result is rounded to cents before currency formatting.
				return SysMath.Round(_ptInfo.PaymentTracker.NewQtyCalc ? PTAct.GetACVTotal(_ptInfo.PaymentTracker, receipts)
					+ (_receiptARCIncludesAllACV ? PTAct.GetACVOfUnpurchasedItems(receipts) : 0.0)
					: PTAct.GetACV() - (_receiptARCIncludesAllACV ? 0.0 : PTAct.GetACVOfUnpurchasedItems(receipts)), 2).ToString("c2");
			}
		}

		public string ARCToolTipRCB
		{
			get
			{
				return PTAct.GetRCBenefitsTotal(PTAct.Receipts, _ptInfo.PaymentTracker).ToString("c2");
			}
		}

		public string ARCToolTipARC
		{
			get
			{
				// When receipt ARC includes all ACV, the full actual replacement cost is shown;
				// otherwise the total allowed across the receipts is shown.
				return (_receiptARCIncludesAllACV ? PTAct.GetActualReplacementCost(_ptInfo.PaymentTracker, PTAct.Receipts)
					: PTAct.GetTotalAllowedTotal(PTAct.Receipts, _ptInfo.PaymentTracker)).ToString("c2");
			}
		}

		public string ARCTaxString
		{
			get
			{
				// Receipt tax is used only when receipts exist and the receipt ARC does not
				// include all ACV; otherwise the activity's own ARCTax is shown.
				if (!_receiptARCIncludesAllACV && PTAct.HasReceipts())
				{
					double outstanding;
					if (PTAct.Receipts.GetTotalReceiptsTaxPct(out outstanding))
					{
						// The receipts report a percent number, so it is scaled for the p3 format:
						// 7.5 becomes 0.075 and shows as 7.500 %.
						outstanding *= 0.01;
						return outstanding.ToString("p3");
					}
					else
					{
						// When the call reports false, the MULT text is shown instead of a rate.
						return MiscStrings.MULTString;
					}
				}
				else
				{
					// ARCTax is held as a fraction, so p3 shows 0.075 as 7.500 %.
					return PTAct.ARCTax.ToString("p3");
				}
			}
			set
			{
				double taxValue;
				// Text that fails to parse is ignored. The number goes to the document as parsed;
				// the document's ARCTax setter reads 1 or more as a percent (7.5 is kept as 0.075).
				if (double.TryParse(value, out taxValue))
				{
					if (PTAct.ARCTax != taxValue)
					{
						PTAct.ARCTax = taxValue;
					}
				}
			}
		}

		public string ItemDesc
		{
			get
			{
				// Unlike Desc, this uses the item document's own line number, PWI and direct
				// replacement flags, and passes no activity for translation.
				string result = _ptInfo.GetTranslatedItemDesc(Item, null, Item.IsPWI(), false);
				if(Item.LineNumber > 0)
				{
					result = Item.LineNumber + ". " + result;
				}

				if (Item.IsDirectReplacement())
				{
					return RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(result);
				}
				return result;
			}
		}
		public string Act
		{
			get
			{
				return PTAct.Act;
			}
		}

		public double BaseAmount
		{
			get
			{
				return PTAct.BaseAmount;
			}
		}

		public double BSC
		{
			get
			{
				return PTAct.BSCAmount;
			}
		}

		public double AddOns
		{
			get
			{
				return PTAct.GetAddons();
			}
		}

		public double SalesTax
		{
			get
			{
				return PTAct.GetSalesTax();
			}
		}

		public double RepCost
		{
			get
			{
				return PTAct.GetReplacementCost();
			}
		}

		public double RecDep
		{
			get
			{
				return PTAct.RecDepreciation;
			}
		}

		public double NonRecDep
		{
			get
			{
				return PTAct.NonRecDepreciation;
			}
		}

		public double ACV
		{
			get
			{
				return PTAct.GetACV();
			}
		}

		public double SalRetIns
		{
			get
			{
				return PTAct.SalvageInsured;
			}
		}

		public double AdjTot
		{
			get
			{
				return PTAct.AdjustedTotal();
			}
		}

		public double PriorARC
		{
			get
			{
				return PTAct.ARCAtLastPayment;
			}
		}

		public void ClearOverDef()
		{
			PTAct.ClearOverrideDeferredAmount();
		}

		public bool RCBDeferredPaymentOverwritten
		{
			get
			{
				return PTAct.RCBDeferredPaymentOverwritten;
			}
		}

		public bool ARCLocked
		{
			get
			{
				return PTAct.ARCLocked;
			}
		}

		public virtual double ActRepCostMod
		{
			get
			{
				// Order matters here. Receipt totals win first. Then, for BraveBex with no ARC and
				// zero recoverable depreciation, the full replacement cost is used. Otherwise the
				// result is the entered ARC, or 0 when none is set.
				if (!this._receiptARCIncludesAllACV && PTAct.HasReceipts())
				{
					return PTAct.Receipts.GetTotalReceiptsTotal();
				}
				double? aRC = PTAct.ARC;
				if (aRC == null && SysMath.CompareDoubles(RecDep, 0) == 0 && this._isBraveBex)
				{
					return PTAct.GetReplacementCost();
				}
				aRC = PTAct.ARC;
				return (aRC == null) ? 0.0 : aRC.GetValueOrDefault();
			}
		}


		public virtual string ActRepCostStrInitEdHdr
		{
			get
			{
				// Returns empty text for a modifiable group with no ARC; otherwise the group ARC
				// in default number format, without currency.
				if (_ptInfo.IsModifiable(HdrIDs) && _ptInfo.IsARCEmpty(HdrIDs))
				{
					return string.Empty;
				}
				else
				{
					return _ptInfo.GetActualReplacementCost(HdrIDs).ToString();
				}
			}
		}

		public virtual string ActRepCostStrInitEdItm
		{
			get
			{
				// Item-level counterpart of ActRepCostStrInitEdHdr.
				if (_ptInfo.IsModifiable(ItmIDs) && _ptInfo.IsARCEmpty(ItmIDs))
				{
					return string.Empty;
				}
				else
				{
					return _ptInfo.GetActualReplacementCost(ItmIDs).ToString();
				}
			}
		}

		public virtual string ActRepCostStrInitEd
		{
			get
			{
				// The activity's own ARC as plain number text, or empty text when unset.
				if (PTAct.ARC.HasValue)
				{
					return PTAct.ARC.ToString();
				}

				return string.Empty;
			}
		}

		public string ActRepCostStrItm
		{
			get
			{
				// Display rule: "---" means not editable. "?" means ARC is missing but recoverable
				// depreciation exists. BraveBex with nothing recoverable shows the replacement
				// cost. Once ARC is set, the text is empty.
				if (!_ptInfo.IsModifiable(ItmIDs))
				{
					return EMPTY_NOEDIT;
				}

				if (_ptInfo.IsARCEmpty(ItmIDs))
				{
					if (_ptInfo.HasRecoverable(ItmIDs))
					{
						return EMPTY_EDIT;
					}
					else if (_isBraveBex)
					{
						return _ptInfo.GetReplacementCost(ItmIDs).ToString("c2");
					}
					else
					{
						return EMPTY_NOEDIT;
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Header-level counterpart of ActRepCostStrItm, with the same display rule applied to
		/// HdrIDs.
		/// </summary>
		public string ActRepCostStrHdr
		{
			get
			{
				if (!_ptInfo.IsModifiable(HdrIDs))
				{
					return EMPTY_NOEDIT;
				}

				if (_ptInfo.IsARCEmpty(HdrIDs))
				{
					if (_ptInfo.HasRecoverable(HdrIDs))
					{
						return EMPTY_EDIT;
					}
					else if (_isBraveBex)
					{
						return _ptInfo.GetReplacementCost(HdrIDs).ToString("c2");
					}
					else
					{
						return EMPTY_NOEDIT;
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public bool ARCEmpty
		{
			get
			{
				return PTAct.ARC.HasValue == false;
			}
		}

		/// <summary>
		/// Same as ActRepCostStrItm, except a group that cannot be modified shows empty text and
		/// there is no BraveBex branch.
		/// </summary>
		public string ARCBaseStrItm
		{
			get
			{
				if (!_ptInfo.IsModifiable(ItmIDs))
				{
					return string.Empty;
				}

				if (_ptInfo.IsARCEmpty(ItmIDs))
				{
					if (_ptInfo.HasRecoverable(ItmIDs))
					{
						return EMPTY_EDIT;
					}
					else
					{
						return EMPTY_NOEDIT;
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}
		/// <summary>
		/// Header-level counterpart of ARCBaseStrItm.
		/// </summary>
		public string ARCBaseStrHdr
		{
			get
			{
				if (!_ptInfo.IsModifiable(HdrIDs))
				{
					return string.Empty;
				}

				if (_ptInfo.IsARCEmpty(HdrIDs))
				{
					if (_ptInfo.HasRecoverable(HdrIDs))
					{
						return EMPTY_EDIT;
					}
					else
					{
						return EMPTY_NOEDIT;
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Partial payment checks run per activity, per item group and per header group.
		/// </summary>
		public bool CanBePartial
		{
			get
			{
				return _ptInfo.CanBePartialPayment(ID);
			}
		}

		public bool CanBePartialItm
		{
			get
			{
				return _ptInfo.CanBePartialPayment(ItmIDs);
			}
		}

		public bool CanBePartialHdr
		{
			get
			{
				return _ptInfo.CanBePartialPayment(HdrIDs);
			}
		}

		public double EstTot
		{
			get
			{
				// The activity computes its own estimated total; EstTotItm asks PTInfo for the
				// item group. Both take the item document.
				return PTAct.RCBEstimatedTotal(_ptInfo.PaymentTracker, Item);
			}
		}

		public double EstTotItm
		{
			get
			{
				return _ptInfo.GetRCBEstimatedTotal(ItmIDs, Item);
			}
		}

		public double Paid
		{
			get
			{
				return PTAct.RCBPaid;
			}
		}

		public double EstRem
		{
			get
			{
				return PTAct.RCBEstimatedRemaining(_ptInfo.PaymentTracker, Item);
			}
		}

		public double EstRemItm
		{
			get
			{
				return _ptInfo.GetRCBEstimatedRemaining(ItmIDs, Item);
			}
		}

		public double PendPay
		{
			get
			{
				return PTAct.GetRCBDeferredPayment(_ptInfo.PaymentTracker);
			}
		}

		public double MinRC
		{
			get
			{
				// Zero when the ARC (unset counts as 0) does not exceed the ACV, or when the ACV
				// is negative. Otherwise it takes the smaller of ARC minus ACV and replacement
				// cost minus ACV, subtracts RC benefits paid, floors the result at 0 and rounds to
				// cents. Example: ARC 120, ACV 80, RC 100 and paid 10 give min(40, 20) - 10 = 10.
				if (SysMath.CompareDoubles(PTAct.ARC ?? 0, PTAct.GetACV()) <= 0 || SysMath.CompareDoubles(PTAct.GetACV(), 0) < 0)
				{
					return 0.0;
				}
				else
				{
					return SysMath.Round(Math.Max(Math.Min((PTAct.ARC ?? 0) - PTAct.GetACV(), PTAct.GetReplacementCost() - PTAct.GetACV()) - PTAct.RCBPaid, 0.0), 2);
				}
			}
		}

		public double MinRCItm
		{
			get
			{
				// Same rule as MinRC, using ARC, ACV, replacement cost and RC paid computed by
				// PTInfo over the item group.
				double arc = _ptInfo.GetActualReplacementCost(ItmIDs);
				double acv = _ptInfo.GetACV(ItmIDs);

				if (SysMath.CompareDoubles(arc, acv) <= 0 || SysMath.CompareDoubles(acv, 0) < 0)
				{
					return 0.0;
				}
				else
				{
					return SysMath.Round(Math.Max(Math.Min((arc - acv), (_ptInfo.GetReplacementCost(ItmIDs) - acv)) - _ptInfo.GetRCBPaid(ItmIDs), 0.0), 2);
				}
			}
		}

		public double MinRCHdr
		{
			get
			{
				// Same rule as MinRCItm, applied to the header group.
				double arc = _ptInfo.GetActualReplacementCost(HdrIDs);
				double acv = _ptInfo.GetACV(HdrIDs);

				if (SysMath.CompareDoubles(arc, acv) <= 0 || SysMath.CompareDoubles(acv, 0) < 0)
				{
					return 0.0;
				}
				else
				{
					return SysMath.Round(Math.Max(Math.Min((arc - acv), (_ptInfo.GetReplacementCost(HdrIDs) - acv)) - _ptInfo.GetRCBPaid(HdrIDs), 0.0), 2);
				}
			}
		}

		public double MaxRC
		{
			get
			{
				// The maximum override amount comes from PTInfo per activity; MaxRCItem and
				// MaxRCHeader ask for the item and header groups.
				return _ptInfo.GetMaximumOverrideAmount(ID);
			}
		}

		public double MaxRCItem
		{
			get
			{
				return _ptInfo.GetMaximumOverrideAmount(ItmIDs);
			}
		}

		public double MaxRCHeader
		{
			get
			{
				return _ptInfo.GetMaximumOverrideAmount(HdrIDs);
			}
		}

		public bool Deleted
		{
			get
			{
				return PTAct.Deleted;
			}
		}

		public bool ItmDeleted
		{
			get
			{
				return Item.Deleted();
			}
		}

		public bool HdrDeleted
		{
			get
			{
				return Header.Deleted();
			}
		}

		public bool IsDirectReplacement
		{
			get
			{
				return PTAct.IsDirectReplacement;
			}
		}

		public bool IsDirectReplacementHdr
		{
			get
			{
				// Computed once: true unless some header activity that loads from the estimate is
				// not a direct replacement. IDs that fail to load are skipped, and an empty header
				// list gives true. Later changes to the activities are not seen.
				if (!_hdrDR.HasValue)
				{
					_hdrDR = true;

					foreach (int id in HdrIDs)
					{
						IPTItemActDoc ptAct;
						if (_ptInfo.EstData.Estimate.Get(id, out ptAct) && !ptAct.IsDirectReplacement)
						{
							_hdrDR = false;
							break;
						}
					}
				}

				return _hdrDR.Value;
			}
		}

		public bool ModifiableItm
		{
			get
			{
				return _ptInfo.IsModifiable(ItmIDs);
			}
		}

		public bool ModifiableHdr
		{
			get
			{
				return _ptInfo.IsModifiable(HdrIDs);
			}
		}

		public bool CanChangeARC
		{
			get
			{
				// ARC can change only for a shown, undeleted, unlocked activity that is not a
				// direct replacement and has no receipt items yet.
				return !Deleted && !IsDirectReplacement && ActDoc.Receipts.Items.Count == 0
					&& !ActDoc.ARCLocked
					&& ActDoc.Show();
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return _ptInfo.EstData.IsReadOnly();
			}
		}

		public bool ReceiptARCIncludesAllACV
		{
			get
			{
				return _receiptARCIncludesAllACV;
			}
		}

		public bool CanChangeItmARC
		{
			get
			{
				bool value = _ptInfo.CanARCBeSet(ItmIDs);
				return value;
			}
		}

		public bool CanChangeHdrARC
		{
			get
			{
				bool value = _ptInfo.CanARCBeSet(HdrIDs);
				return value;
			}
		}

		public bool HasReceipts
		{
			get
			{
				return PTAct.HasReceipts();
			}
		}

		public IPTReceiptsDoc Receipts
		{
			get
			{
				return PTAct.Receipts;
			}

			set
			{
				// Copies the given receipts into the activity's existing receipts document instead
				// of replacing the reference.
				value.CopyTo(PTAct.Receipts);
			}
		}

		public double Quantity
		{
			get
			{
				return PTAct.Quantity;
			}
		}

		public IPTItemActDoc ActDoc
		{
			get
			{
				return PTAct;
			}
		}

		public bool ExcessPayment
		{
			get
			{
				return _ptInfo.ExcessARC(ID);
			}
		}

		public bool ExcessPaymentItm
		{
			get
			{
				return _ptInfo.ExcessARC(ItmIDs);
			}
		}

		public bool ExcessPaymentHdr
		{
			get
			{
				return _ptInfo.ExcessARC(HdrIDs);
			}
		}

		public bool CanUseGroup
		{
			get
			{
				// Grouping is offered only to a shown, undeleted activity that is not a direct
				// replacement, has no ARC and has a negative GroupReceiptID.
				return PTAct.GroupReceiptID < 0 && ARCEmpty && !Deleted && !IsDirectReplacement
					&& PTAct.Show();
			}
		}

		public string Sublimit
		{
			get
			{
				// Resolves the item's subcoverage name and converts it to display text through the
				// translator.
				string name = _ptInfo.EstData.GetSubCovName(Item.CoverageID, Item.SubCoverage);
				return _ptInfo.EstData.GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(name);
			}
		}

		public bool CanPayRC()
		{
			return PTAct.IsPayRCBenefitsOptionAvailable();
		}

		public bool CanPayRCItm()
		{
			return _ptInfo.IsPayRCBenefitsOptionAvailable(ItmIDs);
		}

		public bool CanPayRCHdr()
		{
			return _ptInfo.IsPayRCBenefitsOptionAvailable(HdrIDs);
		}

		public bool PayRCBenefitsItm()
		{
			// Returns true only when the option is available and the payment call is made;
			// otherwise nothing is called.
			bool result = false;
			if (CanPayRCItm())
			{
				result = true;
				_ptInfo.PayRCBenefits(ItmIDs);
			}
			return result;
		}

		public bool PayRCBenefitsHdr()
		{
			bool result = false;
			if (CanPayRCHdr())
			{
				result = true;
				_ptInfo.PayRCBenefits(HdrIDs);
			}
			return result;
		}

		public bool CanUseReceipts
		{
			get
			{
				// True when receipts already exist, or when ARC can be changed and the activity
				// has no ARC and a negative GroupReceiptID.
				return Receipts.Items.Count > 0 || (CanChangeARC && PTAct.GroupReceiptID < 0 && ARCEmpty);
			}
		}

		public bool UseReceipts(bool selected)
		{
			// Combines the caller's selection with CanUseReceipts.
			return CanUseReceipts && selected;
		}

		public void RCOverride(double amt, string note, string overrideReason, string overrideReasonOther)
		{
			// Passes the deferred amount override, its note and its reasons to the activity.
			PTAct.OverrideDeferredAmount(amt, note, overrideReason, overrideReasonOther);
		}

		public void SetActualReplacementCostIsEmpty()
		{
			_ptAct.ClearActualReplacementCost();
		}

		public bool AnyReceiptAmountExceedsTotalAllowed()
		{
			// Paid receipts are skipped. The first unpaid receipt whose total exceeds its total
			// allowed, or which has a positive overage, returns true; with no receipts the result
			// is false.
			foreach (IPTReceiptDoc receipt in Receipts.Items)
			{
				if (!receipt.IsPaid())
				{
					if ((receipt.ReceiptTotal > PTAct.GetTotalAllowed(Receipts, receipt, _ptInfo.PaymentTracker)) ||
						(PTAct.GetTotalAllowedOverage(receipt, _ptInfo.PaymentTracker) > 0))
					{
						return true;
					}
				}
			}

			return false;
	}
	}
}
