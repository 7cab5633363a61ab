/*
 * Presents one summary-sheet item as a quick-entry grid row. It wraps a SumItemDoc, builds a
 * TransferItemDoc from it, and totals quantity and amounts over the linked line items in the
 * groups marked by EstData.EstItemsGroupMarks. Where those items disagree on depreciation fields
 * or calculation, the row shows RS.EWD2_MULTI instead of a single value. Editable setters follow
 * one pattern: SetItemForModify, change TransferItemDoc, SaveItem, then OnChange. After a save,
 * OnSavingItem reloads the row from the newly created summary item and raises RowSaved. Many
 * IQuickEntryRow members return fixed values because a summary row has no such data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Estimation;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi.EDPL
{
	public class QuickEntrySummaryRow : QuickEntryRowBase, IQuickEntryModifyRow, IQuickEntryRow
	{
		#region QuickEntryRow Related
		/// <summary>
		/// Raised only after a save has produced new IDs and the last of them was found as a
		/// SumItemDoc and loaded into this row.
		/// </summary>
		public event Action RowSaved;

		private Ixrerio.Interface.ITables.Translator Translator
		{
			get { return _translator; }
		}

		/// <summary>
		/// A single instance that ActivityCollection refills in place, so the SelectedActivity
		/// setter can check that a chosen value is one of its items.
		/// </summary>
		[NotNull] private ObservableCollection<LegalActivity> _activityCollection = new ObservableCollection<LegalActivity>();

		/// <summary>
		/// Displayed amount
		/// </summary>
		private double _displayAmount;

		/// <summary>
		/// Created on first read of LaborMinimumOptions and then rebuilt in place on every later
		/// read.
		/// </summary>
		private ObservableCollection<LaborMinimumOptionRow> _laborMinimumOptions;

		/// <summary>
		/// True while LaborMinimumOptions is rebuilding; during that time the LaborMinimum setter
		/// only raises its change notification and does not modify or save the item.
		/// </summary>
		private bool _updatingLaborMinimumOptions;

		public SumItemDoc SumItemDoc { get; private set; }

		/// <summary>
		/// The base is initialised first, then UpdateRowFromSumItem sets SumItemDoc and
		/// TransferItemDoc, which almost every other member reads.
		/// </summary>
		public QuickEntrySummaryRow(LineItemData lineItemData, SumItemDoc sumItem, Dispatcher dispatcher) : base(lineItemData, dispatcher)
		{
			UpdateRowFromSumItem(sumItem);
		}

		/// <summary>
		/// Translated but unexpanded description; the Description setter compares new text against
		/// this value, so it is null until the getter has run once.
		/// </summary>
		private string _description;

		/// <summary>
		/// Cache for the expanded description; null means the cache must be rebuilt on the next
		/// read.
		/// </summary>
		private string _expandedDescription;

		/// <summary>
		/// Resets DeprecType and DeprecUse, then returns early when EstData has no quick-lookup sum
		/// for this summary, leaving quantity, totals, depreciation and calc as they were.
		/// </summary>
		private void LoadTransferItemValuesFromSumItem()
		{
			double qty = 0;
			double amt = 0;
			double displayAmt = 0;
			double depreciation = 0;
			TransferItemDoc.DeprecType = DeprecType.Unknown;
			TransferItemDoc.DeprecUse = DeprecUse.Normal;
			bool depr = true;
			bool calc = true;
			string real_calc = RS.GLOBAL_UNKNOWN;

			QuickLookupSum linkedSum = EstData.QuickLookup.GetQLSum(SumItemDoc.ID);
			if (linkedSum == null) return;

			// everything is true until proven false
			bool first=true;
			
			// get the lin items for this summary item.  if they are all the same, we have a "real" value to show.  otherwise we show MULTIPLE
			List<int> linIDs = linkedSum.GetLinIDsInGroups(EstData.EstItemsGroupMarks);
			// The first linked item seeds the depreciation fields and calc, and each later item is
			// compared with them. For example, calcs "A" then "B" clear calc, so the calc shows
			// EWD2_MULTI. With no linked items the totals are 0, depreciation is 0, and
			// RS.GLOBAL_UNKNOWN is written as the calc.
			foreach (int linID in linIDs)
			{
				QLLinItem QLLinItem = linkedSum.GetLinLink(linID);
				if (first)
				{
					// The first call's equality result is ignored because it compares against the
					// reset defaults rather than against another linked item.
					SetAmounts(QLLinItem, ref qty, ref displayAmt, ref amt);
					SetTransferDocFromLinItem(QLLinItem, ref depreciation);
					real_calc = QLLinItem.Calc;
					first = false;
				}
				else
				{
					SetAmounts(QLLinItem, ref qty, ref displayAmt, ref amt);
					// Each call compares against the previous item's values and then stores this
					// item's values, so one mismatch anywhere in the chain keeps depr false.
					if (!SetTransferDocFromLinItem(QLLinItem, ref depreciation)) depr = false;
					if (real_calc != QLLinItem.Calc) calc = false;
				}
			}
			
			// After the loop, TransferItemDoc holds the last linked item's depreciation type, use,
			// age and recoverable values.
			Quantity = qty;
			RealItemTotal = amt;
			_displayAmount = displayAmt;
			// The flags are inverted because both setters take "has multiple" rather than "all
			// equal".
			SetDepreciation(depreciation, !depr);
			SetRealCalcValue(real_calc, !calc);

		}

		/// <summary>
		/// Sets the Amounts based on the values of the QLLinelineItem
		/// </summary>
		/// <param name="qty">Quantity</param>
		/// <param name="amt">Amount</param>
		/// <param name="linItem">QLLineItem</param>
		/// <param name="displayAmt">Displayed amount</param>
		private void SetAmounts(QLLinItem linItem, ref double qty, ref double displayAmt, ref double amt)
		{
			// Every linked item adds to qty and displayAmt, but only items that accumulate in
			// initial settlement add to amt. For example, extended costs of 30 and 20, with only
			// the first accumulating, give displayAmt 50 and amt 30.
			double qtyDouble = linItem.Qty;
			qty = qty + qtyDouble;
			// Prices each item with the summary's unit price rather than a per-item price.
			double displayAmount = Calculate.ExtendedCost(EstData.SUM_GetUnitPrice(SumItemDoc), qtyDouble, 2);
			displayAmt = displayAmt + displayAmount;
			if (linItem.ItemAccumulatesInInitialSettlement) amt = amt + displayAmount;
		}

		/// <summary>
		///  Checks whether the TransferItemDocs and QLLinItem are same.
		///  If there is a dissimilarity then the correlated sum cannot be tied to any one line item and
		///  hence all fields in the GridRowData are marked as EWD2_MULTI indicating such dissimilarity
		/// </summary>
		/// <param name="linItem">Linitem</param>
		/// <param name="depreciation">Depreciation of the linitem</param>
		/// <returns>Returns true if the TransferItemDocs and QLLinItem are same</returns>
		private bool SetTransferDocFromLinItem(QLLinItem linItem, ref double depreciation)
		{
			// TransferItemDoc and depreciation still hold the previous item's values here. They
			// are compared with this item before being overwritten, so the next call compares
			// against this one.
			bool test =
				TransferItemDoc.DeprecType == linItem.DeprecType
				&& Core.Sys.SysMath.CompareDoubles(depreciation, linItem.Deprec) == 0
				&& Core.Sys.SysMath.CompareDoubles(TransferItemDoc.Age, linItem.Age) == 0
				&& TransferItemDoc.DeprecUse == linItem.DeprecUse
				&& TransferItemDoc.Recoverable == linItem.Recoverable;
			TransferItemDoc.DeprecType = linItem.DeprecType;
			depreciation = linItem.Deprec;
			TransferItemDoc.DeprecUse = linItem.DeprecUse;
			TransferItemDoc.Age = linItem.Age;
			TransferItemDoc.Recoverable = linItem.Recoverable;
			return test;
		}

		/// <summary>
		/// Hands the row's TransferItemDoc to LineItemData for modification under the summary ID,
		/// then reads back whatever LineItemData now holds. Setters call this before changing
		/// TransferItemDoc so that their edits land on that object.
		/// </summary>
		public void SetItemForModify()
		{
			LineItemData.TransferItem = TransferItemDoc;
			LineItemData.ModifyItem(TransferItemDoc.RefSumItemID);
			TransferItemDoc = LineItemData.TransferItem;
		}

		protected override void OnSavingItem()
		{
			// The callback takes the last new ID as the created summary item and rebuilds the row
			// from it. If the list is null or empty, or the lookup fails, the row is left
			// unchanged and RowSaved is not raised.
			LineItemData.AcceptItem(false, delegate(List<int> newIds)
				{
					if (newIds != null && newIds.Count > 0)
					{
						//  Use the newly created SumItem and transfer item
						SumItemDoc sumItem;
						if (((ProjectDoc)EstData).Get(newIds.Last(), out sumItem))
						{
							UpdateRowFromSumItem(sumItem);
							OnChange(string.Empty);
							SysAction.RunAction(RowSaved);
						}
					}
				},
				false,
				false,
				false,
				false);
		}

		/// <summary>
		/// SumItemDoc must be assigned before GetFromSum and LoadTransferItemValuesFromSumItem,
		/// which both read it. A fresh TransferItemDoc replaces the old one, so unsaved changes on
		/// the previous object are dropped.
		/// </summary>
		public void UpdateRowFromSumItem(SumItemDoc sumItem)
		{
			//  Update the summary doc
			SumItemDoc = sumItem;
			//  Update the transfer items and name
			TransferItemDoc = Busi.Transfer.TransferItemDoc.Create();
			TransferItemDoc.GetFromSum(EstData, SumItemDoc);
			LoadTransferItemValuesFromSumItem();
		}
		#endregion

		#region Is Properties - Checkbox properties
		public bool IsSummary { get { return true; } }

		public bool IsReadOnly { get { return false; } }

		public bool IsBold
		{
			get { return TransferItemDoc.Bold; }
			set
			{
				TransferItemDoc.Bold = value;
				OnChange(PROPERTY_IS_BOLD);
			}
		}

		public bool IsUnderline
		{
			get { return TransferItemDoc.Underline; }
			set
			{
				TransferItemDoc.Underline = value;
				OnChange(PROPERTY_IS_UNDERLINE);
			}
		}

		public bool IsSelected
		{
			// Selection is stored in EstData.SelectedEstimateItems under RefItemID. Without a
			// TransferItemDoc, the getter reports false and the setter does nothing.
			get { return TransferItemDoc != null && EstData.SelectedEstimateItems.Contains(TransferItemDoc.RefItemID); }
			set
			{
				if (TransferItemDoc != null)
				{
					if (value)
					{
						EstData.SelectedEstimateItems.Add(TransferItemDoc.RefItemID);
					}
					else
					{
						EstData.SelectedEstimateItems.Remove(TransferItemDoc.RefItemID);
					}
					OnChange("IsSelected");
				}
			}
		}
		#endregion
		#region Display Data - IQuickEntryRow

		public int ID
		{
			// The summary item ID, which IsUpgrade and DoesItemAccumulateInInitialSettlement pass
			// to EstData.
			get { return TransferItemDoc.RefSumItemID; }
		}

		public int DisplayID
		{
			get { return TransferItemDoc.LineNumber; }
		}

		public int NoteCount { get { return 0; } }

		public ObservableCollection<QuickEntryNote> NotesCollection { get { return null; } }

		public DateTime? Date { get { return null; } }

		public bool UseDummy { get; set; }

		public CategoryInfo Category
		{
			get
			{
				var categoryInfo = new CategoryInfo
				{
					DisplayCode = Translator.CatCodeToDisplay(SumItemDoc.Cat),
					Code = SumItemDoc.Cat,
				};
				return categoryInfo;
			}
		}

		public SelectorInfo Selector
		{
			get
			{
				string selCode = Translator.SelCodeToDisplay(SumItemDoc.Cat, SumItemDoc.Sel);
				var selectorInfo = new SelectorInfo(selCode);
				return selectorInfo;
			}
			set { }
		}

		public ObservableCollection<LegalActivity> ActivityCollection
		{
			get
			{
				// Every read refills the shared collection from the price list's legal activities
				// for the item's category and selector. If there are none, or Translator is null,
				// the existing contents are returned unchanged.
				string legalActivities = EstDataPriceList.GetLegalActivities(TransferItemDoc.Cat, TransferItemDoc.Sel, false);
				if (string.IsNullOrEmpty(legalActivities) || Translator == null) return _activityCollection;
				LinActions.SetActivityCollection(_activityCollection, legalActivities, Translator);
				return _activityCollection;
			}
		}

		public LegalActivity SelectedActivity
		{
			get
			{
			 	// Matches on display text translated from SumItemDoc.Act; the result is null when
			 	// no legal activity has that text.
			 	string displayActivity = Translator.ActCodeToDisplay(SumItemDoc.Act);
				var activity = ActivityCollection.FirstOrDefault(legalActivity => legalActivity.Activity == displayActivity);
				return activity;
			}
			set
			{
				// Changes and saves the item only when the value belongs to the current collection
				// and differs. The notification below is raised in every case, so the grid rereads
				// the selection.
				if (value != null && _activityCollection.Contains(value) && value.Activity != TransferItemDoc.Act)
				{
					SetItemForModify();
					LinActions.ChangeActivity(TransferItemDoc, EstData, Translator.ActCodeFromDisplay(value.Activity));
					SaveItem();
				}
				OnChange(PROPERTY_ACTIVITY);
			}
		}

		public string RefreshImageSource { get { return null; } }

		public double Age { get { return 0; } }

		public string Description
		{
			get
			{
				// The display text is built once and reused until the setter clears the cache.
				if (_expandedDescription == null)
				{
					_description = Translator.ItemDescToDisplay(TransferItemDoc.Cat, TransferItemDoc.Sel, TransferItemDoc.Desc);
					_expandedDescription = EstData.ExpandSummaryDesc(_description, TransferItemDoc.RefSumItemID, true);
				}
				return _expandedDescription;
			}
			set
			{
				// The incoming text is compared with the unexpanded translation, not with the
				// expanded text the getter returns. Clearing the cache makes the next read rebuild
				// it from the saved description.
				if (_description != value)
				{
					_expandedDescription = null;
					SetItemForModify();
					TransferItemDoc.Desc = Translator.ItemDescFromDisplay(TransferItemDoc.Cat, TransferItemDoc.Sel, value);
					SaveItem();
				}
			}
		}

		public string Use
		{
			get { return DeprecUseMethods.GetName(TransferItemDoc.DeprecUse); }
		}

	

		#region  CoverageCollection

		public ObservableCollection<CoverageDataRow> CoverageCollection
		{
			get
			{
				// Every read calls GetFromSum before building a new collection, so Coverage and
				// IsCoverageEnabled repeat that work each time they run.
				TransferItemDoc.GetFromSum(EstData, SumItemDoc);

				return new ObservableCollection<CoverageDataRow>(EstData.GetCoveragesUsedInEstimate(true, false, true));
			}
		}

		public CoverageDataRow Coverage
		{
			get
			{
				// A KnownSubLimitCoverageID of 0 accepts any sub-coverage. For example, coverage 5
				// with sub-limit 0 returns the first row with CoverageID 5, and null if there is
				// none.
				var firstOrDefault = CoverageCollection.FirstOrDefault(coverage => coverage.CoverageID == TransferItemDoc.KnownCoverageID &&
					(TransferItemDoc.KnownSubLimitCoverageID == 0 || coverage.SubCoverageID == TransferItemDoc.KnownSubLimitCoverageID));
				return firstOrDefault;
			}
			set
			{
				if (value == null) return;
				SetItemForModify();
				LinActions.ChangeCoverage(TransferItemDoc, EstData, value);
				SaveItem();
			}
		}

		#endregion

		public bool IsCoverageEnabled
		{
			get
			{
				bool isCoverageEnabled = EstData.IsCoverageComboEnabled(IsReadOnly, IsSummary, EstData.EstItemsGroupMarks, TransferItemDoc,
					CoverageCollection.Count, LineItemData.GetReplacesIDs(EstData).Count);
				return isCoverageEnabled;
			}
		}

		public string Associations
		{
			get
			{
				string assoc = EstData.GetAssociationsDisplayValue(TransferItemDoc, LineItemData.GetReplacesIDs(EstData));
				return assoc;
			}
		}

		public void SetAssociationReplacesIDs(IDRefList replacesIDs)
		{
			// SetSummaryReplacesSortedListFromItemGroup
			// Don't use since we don't have a summary
		}

		public void SetSummaryAssociationReplacesIDs(SysSortedList<int, IDRefList> replacesIDs)
		{
			// SetSummaryReplacesSortedListFromItemGroup
			SetItemForModify();
			LineItemData.SummaryReplacesSortedList = replacesIDs;
			// For paid-if-incurred items, availability is set from the association count before
			// SaveItem. For example, two entries give UpgradePwiWithAssociations and an empty list
			// gives UpgradePwiNoAssociations.
			if (TransferItemDoc.PaidIfIncurred)
			{
				TransferItemDoc.Availability = replacesIDs.Count > 0
					? ItemAvailabilityType.UpgradePwiWithAssociations
					: ItemAvailabilityType.UpgradePwiNoAssociations;
			}
			SaveItem();
			OnChange(PROPERTY_ASSOCIATIONS);
		}

		/// <summary>
		/// Keeps track of the selected index in the labor minimum combobox
		/// </summary>
		private int LaborMinimumSelectedIndex { get; set; }

		/// <summary>
		/// Property used for displaying labor mimimum option items in the combobox
		/// </summary>
		public ObservableCollection<LaborMinimumOptionRow> LaborMinimumOptions
		{
			get
			{
				if (_laborMinimumOptions == null)
				{
					_laborMinimumOptions = new ObservableCollection<LaborMinimumOptionRow>();
				}
				// The guard is set for the whole rebuild. A result of -1 leaves the previous
				// selected index unchanged.
				_updatingLaborMinimumOptions = true;
				int selectedIndex;
				EstData.BuildLaborMinimumOptions(_laborMinimumOptions, TransferItemDoc, TransferItemDoc.Minimum, LineItemData.EstDataPriceList.PL, out selectedIndex, true);
				if (selectedIndex != -1)
					LaborMinimumSelectedIndex = selectedIndex;
				_updatingLaborMinimumOptions = false;
				return _laborMinimumOptions;
			}
		}

		/// <summary>
		/// Selected Labor minimum option
		/// </summary>
		public LaborMinimumOptionRow LaborMinimum
		{
			get
			{
				// Each reference to LaborMinimumOptions rebuilds the list. With an empty list the
				// default index 0 is out of range, so the getter returns null.
				if (LaborMinimumSelectedIndex >= LaborMinimumOptions.Count) return null;
				return LaborMinimumOptions[LaborMinimumSelectedIndex];
			}
			set
			{
				if (value == null) return;
				if (!_updatingLaborMinimumOptions)
				{
					// Options are matched by Name and LineNumber. If none matches, the previous
					// index is kept and still written to the item and saved.
					for (int i = 0; i < LaborMinimumOptions.Count; i++)
					{
						LaborMinimumOptionRow option = LaborMinimumOptions[i];
						if (option.Name == value.Name && option.LineNumber == value.LineNumber)
						{
							LaborMinimumSelectedIndex = i;
							break;
						}
					}

					SetItemForModify();
					EstData.SetLaborMinimumToTransferItem(LaborMinimumSelectedIndex, LaborMinimumOptions, LineItemData.EstDataPriceList.PL, TransferItemDoc);
					SaveItem();
				}
				OnChange(PROPERTY_LABOR_MINIMUM);
			}
		}

		/// <summary>
		/// True if the Labor Minimum option is enabled
		/// </summary>
		public bool IsLaborMinimumEnabled
		{
			get
			{
				// Enabled only for non-credit items with an empty PriceNote for which
				// EstData.IsDefaultNoLaborMinForFemaFlood is false.
				bool returnVar = !TransferItemDoc.CreditItem && string.IsNullOrEmpty(TransferItemDoc.PriceNote) && !EstData.IsDefaultNoLaborMinForFemaFlood(TransferItemDoc);
				return returnVar;
			}
		}

		/// <summary>
		/// Calculation value in display format
		/// </summary>
		public string Calc
		{
			// _calc holds RS.EWD2_MULTI when the linked items' calcs differ.
			get { return Translator.CalcToDisplay(_calc); }
			set
			{
				// Writing the multi marker back, as the grid may do when redisplaying it, changes
				// nothing.
				if (value == RS.EWD2_MULTI)
				{
					return;
				}
				if (!ValidateCalc(value))
				{
					// Reset the display to what it was, the calc (and new summary sum) are not valid.
					OnChange(PROPERTY_CALC);
					return;
				}
				SetItemForModify();
				SetRealCalcValue(Translator.CalcFromDisplay(value), false);
				SaveItem();
				OnChange(PROPERTY_CALC);
			}
		}

		private bool ValidateCalc(string calc)
		{
			// Evaluates the calc against every linked item in a marked group, or against all
			// linked items when there are no group marks. The first evaluation failure returns
			// false, and having no linked sum counts as valid.
			QuickLookupSum linkedSum = EstData.QuickLookup.GetQLSum(SumItemDoc.ID);
			GroupMarks groupMarks = EstData.EstItemsGroupMarks;
			if (linkedSum == null) return true;
			for (int i = 0; i < linkedSum.LinLinkCount; i++)
			{
				QLLinItem QLLinItem = linkedSum.GetNthLinLink(i);
				if (groupMarks == null || groupMarks.IsMarked(QLLinItem.GrpID))
				{
					double amt;
					bool forceRecalc;
					string errorMessage;
					if (!EstDataPriceList.ED.EvaluateCalculationAndFormula(null, TransferItemDoc, calc, QLLinItem.GrpID, QLLinItem.LinID, out amt, out forceRecalc, true, true, out errorMessage, false)) return false;
				}
			}
			return true;
		}

		private string _calc;

		private void SetRealCalcValue(string realCalcValue, bool hasMultiple)
		{
			// With multiple values, TransferItemDoc.Calc keeps whatever it held, and only the
			// display becomes the multi marker.
			_calc = RS.EWD2_MULTI;
			if (!hasMultiple)
			{
				_calc = realCalcValue;
				TransferItemDoc.Calc = _calc;
			}
		}

		/// <summary>
		/// Unit Price
		/// </summary>
		public double UnitPrice
		{
			get { return TransferItemDoc.GetUnitPrice(TransferItemDoc.Act, 2); }
		}

		/// <summary>
		/// True if the unit price is modified
		/// </summary>
		public bool IsUnitPriceModified
		{
			get { return TransferItemDoc.UnitPriceModified; }
		}

		public double Tax { get { return 0; } }

		private double _quantity;

		/// <summary>
		/// Quantity
		/// </summary>
		public double Quantity
		{
			get { return _quantity; }
			// Only stores the value and notifies. Nothing is saved, so this holds the summed
			// quantity computed by the load.
			set
			{
				_quantity = value;
				OnChange(PROPERTY_QUANTITY); 
			}
		}

		public bool IsMarkedForReplacement { get { return false; } }

		/// <summary>
		/// Selected Unit Of Measure
		/// </summary>
		public UnitOfMeasureInfo SelectedUnit
		{
			get
			{
				// A new info object is built on every read, which is why the setter compares
				// display codes rather than objects.
				var displayCode = Xm8Translator.UnitCodeToDisplay(TransferItemDoc.Unit);
				var ret = new UnitOfMeasureInfo(TransferItemDoc.Unit, displayCode, "");
				return ret;
			}
			set
			{
				if (value != null && value.DisplayCode != SelectedUnit.DisplayCode)
				{
					SetItemForModify();
					TransferItemDoc.Unit = Xm8Translator.UnitCodeFromDisplay(value.DisplayCode);
					SaveItem();
					OnChange(PROPERTY_UNIT);
				}
			}
		}

		private string _depreciation;

		/// <summary>
		/// Depreciation in display format
		/// </summary>
		public string Depreciation
		{
			// Holds either the multi marker or the ToString() of the single shared depreciation
			// value.
			get { return FormatDepreciationSummary(_depreciation); }
		}

		/// <summary>
		/// Sets the values for the depreciation
		/// </summary>
		/// <param name="depreciation">depreciation double value</param>
		/// <param name="hasMultiple">has multiple is true if the depreciation for all the groups are not same</param>
		private void SetDepreciation(double depreciation, bool hasMultiple)
		{
			_depreciation = RS.EWD2_MULTI;
			if (!hasMultiple)
			{
				// The shared value is written to the item only when all linked items agree.
				TransferItemDoc.Deprec = depreciation;
				_depreciation = depreciation.ToString();
			}
			OnChange(PROPERTY_DEPRECIATION);
		}

		/// <summary>
		/// True if the depreciation options are enabled
		/// </summary>
		public bool IsDepreciationEnabled
		{
			get { return !EstData.LIN_ShouldDisableDepreciationOptions(TransferItemDoc, IsSummary); }
		}


		/// <summary>
		/// Real item total
		/// </summary>
		public double RealItemTotal { get; private set; }

		public double ReportedCost
		{
			get { return 0; }
			set { }
		}

		public double LifeExpectancy { get { return 0; } }

		public double SalesTax { get { return 0; } }

		public string RCV { get { return "0.0"; } }

		public double ACV { get { return 0; } }

		public bool CanSalvage { get { return false; } }

		public double Salvage { get { return 0; } }

		public bool PWI { get { return false; } }

		public bool IsPWIEnabled { get { return false; } }

		/// <summary>
		/// Includes every linked item, unlike RealItemTotal, which counts only items that
		/// accumulate in initial settlement.
		/// </summary>
		public double ItemTotal { get { return _displayAmount; } }

		public bool IsGreen { get { return TransferItemDoc.Green; } }

		/// <summary>
		/// &amp;&amp; binds tighter than ||. The row is struck out when the summary does not fully
		/// accumulate in initial settlement, or when it is paid-if-incurred and
		/// EstData.IsNonSFPWI() is true.
		/// </summary>
		public bool IsStrikeOut { get { return !EstData.DoesSummaryCompletelyAccumulateInInitialSettlement(EstData.EstItemsGroupMarks, SumItemDoc.ID) || TransferItemDoc != null && TransferItemDoc.PaidIfIncurred && EstData.IsNonSFPWI(); } }

		/// <summary>
		/// Tax is included
		/// </summary>
		public bool IsTaxIncluded
		{
			get { return TransferItemDoc.Taxable; }
			set
			{
				// Saves only on an actual change, then notifies every tax-dependent display
				// column.
				if (TransferItemDoc.Taxable != value)
				{
					SetItemForModify();
					TransferItemDoc.Taxable = value;
					SaveItem();
					OnChange(PROPERTY_SALES_TAX);
					OnChange(PROPERTY_IS_TAX_INCLUDED);
					OnChange(PROPERTY_RCV);
					OnChange(PROPERTY_ACV);
				}
			}
		}

		/// <summary>
		/// Is this item a credit item
		/// </summary>
		public bool IsCreditItem
		{
			get { return TransferItemDoc.CreditItem; }
		}

		/// <summary>
		/// Owner of this object
		/// </summary>
		public string Owner
		{
			get { return null; }
		}

		/// <summary>
		/// User of this object
		/// </summary>
		[CanBeNull]
		public string User
		{
			get { return null; }
		}

		/// <summary>
		/// Indicates if the item is highlighted.
		/// </summary>
		public bool IsHighlighted
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true if the summary sheet has an item that is an upgrade or is being upgraded
		/// </summary>
		public bool IsUpgrade
		{
			get
			{
				return EstData.IsSummaryItemUpgradedOrUpgrade(EstData.EstItemsGroupMarks, ID, false);
			}
		}

		/// <summary>
		/// Returns true if the value of the summary item is completely calculated via the summary sheet.
		/// </summary>
		public bool DoesItemAccumulateInInitialSettlement
		{
			get
			{
				return EstData.DoesSummaryCompletelyAccumulateInInitialSettlement(EstData.EstItemsGroupMarks, ID);
			}
		}

		public Note OrigDescNote { get; set; }

		/// <summary>
		/// Status Indicator
		/// </summary>
		public StatusColorEnum StatusIndicator { get; set; }

		public object GetPresenter(LinPresenters presenter)
		{
			// Prepares the item for modification before building the presenter; the popup
			// calculator below skips that step and passes the current TransferItemDoc as it
			// stands.
			SetItemForModify();

			return LinGet.GetPresenter(presenter, LineItemData, TransferItemDoc, _dispatcher, -1, null);
		}

		public object GetPopupCalculatorPresenter()
		{
			return LinGet.GetPresenter(LinPresenters.PopupCalculatorPresenter, LineItemData, TransferItemDoc, _dispatcher, -1, null);
		}
		#endregion
	}
}
