using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi.EDPL;
using Jalterel.Core.Project;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using  Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.PaymentTracker;
using Ixrerio.Data.ProjDoc;

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using ItemActIDList = Jalterel.Core.Collections.ItemActIDList;
using PTInfo = Jalterel.Core.Project.PaymentTracker.PTInfo;
// ReSharper disable InconsistentNaming




namespace Ixrerio.MP.Proj.Model.PaymentTracker
{
	public class  PTRowUI : INotifyPropertyChanged
	{
		private readonly Action _estRemChangedAction;
        protected bool _selected;
		[NotNull]
		private ObservableCollection<QuickEntryNote> _notesCollection;
		public PTRowData PaymentTrackerRowData;


		
		public string Desc { get => PaymentTrackerRowData.Desc; }
        public double ACV { get => PaymentTrackerRowData.ACV; }
		public double AddOns { get => PaymentTrackerRowData.AddOns; }
		public double AdjTot { get => PaymentTrackerRowData.AdjTot; }
		public double ActRepCostMod { get => PaymentTrackerRowData.ActRepCostMod; }
		public string ActRepCostStrInitEd { get => PaymentTrackerRowData.ActRepCostStrInitEd; }
		public double MinRC { get => PaymentTrackerRowData.MinRC; }
		public string ARCToolTipACV { get => PaymentTrackerRowData.ARCToolTipACV; }
		public string ARCToolTipARC { get => PaymentTrackerRowData.ARCToolTipARC; }
		public string ARCToolTipQty { get => PaymentTrackerRowData.ARCToolTipQty; }
		public string ARCToolTipRCB { get => PaymentTrackerRowData.ARCToolTipRCB; }
		public double BaseAmount { get => PaymentTrackerRowData.BaseAmount; }
		public double BSC { get => PaymentTrackerRowData.BSC; }
  		public bool CanBePartial { get => PaymentTrackerRowData.CanBePartial; }
		public bool CanChangeArc { get => PaymentTrackerRowData.CanChangeARC; }
		public bool CanUseGroup { get => PaymentTrackerRowData.CanUseGroup; }
		public bool Deleted { get => PaymentTrackerRowData.Deleted; }
		public double NonRecDep { get => PaymentTrackerRowData.NonRecDep; }
		public int ItemGroup { get => PaymentTrackerRowData.ItemGroup; }
        public double Quantity { get => PaymentTrackerRowData.Quantity; }
		public double PendPay { get => PaymentTrackerRowData.PendPay; }
		public double EstRem { get => PaymentTrackerRowData.EstRem; }
		public double EstTot { get => PaymentTrackerRowData.EstTot; }
		public double Paid { get => PaymentTrackerRowData.Paid; }
		public double RecDep { get => PaymentTrackerRowData.RecDep; }
		public int ReceiptImagesCount { get => PaymentTrackerRowData.ReceiptImagesCount; }
		public double RepCost { get => PaymentTrackerRowData.RepCost; }
		public double SalesTax { get => PaymentTrackerRowData.SalesTax; }
		public double SalRetIns { get => PaymentTrackerRowData.SalRetIns; }
		public string Sup { get => PaymentTrackerRowData.Sup; }
		public string Cat { get => PaymentTrackerRowData.Cat; }
		public string Sublimit { get => PaymentTrackerRowData.Sublimit; }
		public bool IsReadOnly{ get => PaymentTrackerRowData.IsReadOnly; }
        public string Group { get => PaymentTrackerRowData.Group; }
		public  IPTItemActDoc PTAct
		{
			get => PaymentTrackerRowData.PTAct;
			set => PaymentTrackerRowData.PTAct = value;
		}

		public string ARCTaxString
		{
			get => PaymentTrackerRowData.ARCTaxString;
			set => PaymentTrackerRowData.ARCTaxString = value;
		}
		public bool IsDirectReplacement { get => PaymentTrackerRowData.IsDirectReplacement; }
		public bool HasReceipts { get => PaymentTrackerRowData.HasReceipts; }
		public ItemActIDList HdrIDs { get => PaymentTrackerRowData.HdrIDs; }
        public PTInfo PTInfo
		{
			get => PaymentTrackerRowData.PTInfo;
			set => PaymentTrackerRowData.PTInfo = value;
		}
		public  ItemActIDList ItmIDs { get => PaymentTrackerRowData.ItmIDs; }
		public bool ReceiptARCIncludesAllACV { get => PaymentTrackerRowData.ReceiptARCIncludesAllACV; }
		public bool IsBraveBex { get => PaymentTrackerRowData.IsBraveBex; }
		public double PriorARC { get => PaymentTrackerRowData.PriorARC; }
		public string Act { get => PaymentTrackerRowData.Act; }

		public bool CanPayRC() => PaymentTrackerRowData.CanPayRC();

		public  IPTReceiptsDoc Receipts
		{
			get => PaymentTrackerRowData.Receipts;
			set => PaymentTrackerRowData.Receipts = value;
		}
        public event PropertyChangedEventHandler PropertyChanged;
		public bool CanChangeARC { get => PaymentTrackerRowData.CanChangeARC; }
		public bool ARCEmpty { get => PaymentTrackerRowData.ARCEmpty; }
		public IPTItemDoc PTItem 
		{
            get => PaymentTrackerRowData.PTItem;
			set => PaymentTrackerRowData.PTItem = value;
		}
		public IPTHeaderDoc PtHeader
		{
            get => PaymentTrackerRowData.PtHeader;
			set => PaymentTrackerRowData.PtHeader = value;
		}

		/// <summary>
		/// Raises a PropertyChanged Event for the given property
		/// </summary>
		/// <param name="propertyName">WPF databinding property name. If this is empty then all properties on this object will be refreshed</param>
		public void OnPropertyChanged([NotNull] string propertyName)
		{
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public PTRowUI(PTRowData paymentTrackerRowData, Action estRemChangedAction)
		{
			PaymentTrackerRowData = paymentTrackerRowData;
			_estRemChangedAction = estRemChangedAction;

			(PaymentTrackerRowData.PTAct as PTItemActDoc).PropertyChanged += _ptAct_PropertyChanged;


		}



		/// <summary>
		/// Shares the same row data as the source row and adds a second handler. Each copy needs
		/// its own Reset.
		/// </summary>
		public PTRowUI(PTRowUI ptrowUI, Action estRemChangedAction)
		{
			_estRemChangedAction = estRemChangedAction;
			PaymentTrackerRowData = ptrowUI.PaymentTrackerRowData;
			(PaymentTrackerRowData.PTAct as PTItemActDoc).PropertyChanged += _ptAct_PropertyChanged;
		}

		/// <summary>
		/// Maps PTAct property names to the names this view binds to. Several names differ, such as
		/// "RCBPaid" to "Paid" and "Order" to "ItemGroup", and some changes refresh more than one
		/// property.
		/// </summary>
		private void _ptAct_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "Act":
					OnPropertyChanged("Desc");
					break;
				case "ACV":
					OnPropertyChanged("ACV");
					break;
				case "Addons":
					OnPropertyChanged("AddOns");
					break;
				case "AdjustedTotal":
					OnPropertyChanged("AdjTot");
					break;
				case "ARC":
					OnPropertyChanged("ActRepCost");
					OnPropertyChanged("ActRepCostMod");
					OnPropertyChanged("ActRepCostStrInitEd");
					OnPropertyChanged("ActRepCostStr");
					OnPropertyChanged("MinRC");
					break;
				case "ARCBase":
					OnPropertyChanged("ARCBase");
					break;
                case "ARCTax":
	                OnPropertyChanged("ARCTax");
					break;
                case "ARCToolTipACV":
					OnPropertyChanged("ARCToolTipACV");
					break;
                case "ARCToolTipARC":
	                OnPropertyChanged("ARCToolTipARC");
					break;
                case "ARCToolTipQty":
					OnPropertyChanged("ARCToolTipQty");
					break;
				case "ARCToolTipRCB":
					OnPropertyChanged("ARCToolTipRCB");
					break;
				case "BaseAmount":
					OnPropertyChanged("BaseAmount");
					break;
				case "BSCAmount":
					OnPropertyChanged("BSC");
					break;
				case "CanBePartial":
					OnPropertyChanged("CanBePartial");
					break;
				case "CanChangeARC":
					OnPropertyChanged("CanChangeARC");
					break;
                case "CanChangeARCIncludingGroupSelectedAndQtyReplacedIsGreaterThanZero":
					OnPropertyChanged("CanChangeARCIncludingGroupSelectedAndQtyReplacedIsGreaterThanZero");
					break;
                case "CanUseGroup":
					OnPropertyChanged("CanUseGroup");
					break;
                case "CanUseReceipts":
					OnPropertyChanged("CanUseReceipts");
					break;
                case "Deleted":
					OnPropertyChanged("Deleted");
					OnPropertyChanged("Selected");
					break;
                case "GroupReceiptID":
					OnPropertyChanged("Selected");
					break;
                case "IsDirectReplacement":
					OnPropertyChanged("IsDirectReplacement");
					OnPropertyChanged("Selected");
					OnPropertyChanged("Desc");
					break;
                case "IsPartial":
					OnPropertyChanged("Partial");
					break;
				case "IsPWI":
					OnPropertyChanged("Desc");
					break;
                case "NonRecDepreciation":
					OnPropertyChanged("NonRecDep");
					break;
                case "Order":
					OnPropertyChanged("ItemGroup");
					break;
                case "Quantity":
					OnPropertyChanged("Quantity");
					break;
                case "RCBDeferredPayment":
					OnPropertyChanged("PendPay");
					break;
                // This is the only change passed on to the owner's callback. The callback runs
                // through SysAction, not directly.
                case "RCBEstimatedRemaining":
					OnPropertyChanged("EstRem");
					OnPropertyChanged("EstTot");
					if (_estRemChangedAction != null)
					{
						Core.Sys.SysAction.RunAction(_estRemChangedAction);
					}

					break;
                case "RCBEstimatedTotal":
					OnPropertyChanged("EstTot");
					OnPropertyChanged("EstRem");
					break;
                case "RCBPaid":
					OnPropertyChanged("Paid");
					break;
                case "RCLocked":
					OnPropertyChanged("RCLocked");
					OnPropertyChanged("RCLockedOrDeleted");
					break;
                case "RecDepreciation":
					OnPropertyChanged("RecDep");
					break;
                case "ReceiptImagesCount":
					OnPropertyChanged("ReceiptImagesCount");
					break;
                case "Receipts":
					OnPropertyChanged("ARCBase");
					break;
                case "ReplacementCost":
					OnPropertyChanged("RepCost");
					break;
                case "SalesTax":
					OnPropertyChanged("SalesTax");
					break;
				case "SalvageInsured":
					OnPropertyChanged("SalRetIns");
					break;
				case "SupplementNum":
					OnPropertyChanged("Sup");
					break;
                default:
					break;
			}
		}
		/// <summary>
		/// Unsubscribes before clearing the references. After this, any member that reads PTAct
		/// fails.
		/// </summary>
		public void Reset()
		{
			(PTAct as PTItemActDoc).PropertyChanged -= _ptAct_PropertyChanged;

			PTAct = null;
			PTItem = null;
			PtHeader = null;
		}
		// Public properties

        // Save Highlight
        public bool Highlight
        {
	        get => PTAct.Highlight;
	        set
	        {
		        if (PTAct.Highlight != value)
		        {
			        PTAct.Highlight = value;
			        OnPropertyChanged("Highlight");
		        }
	        }
        }

		/// <summary>
		/// The actual handling of ARCBase in the UI layer.
		/// </summary>
		public double ARCBase
		{
			get
			{
				// When receipts exist and do not cover all of the ACV, the base shown is the
				// receipts' total base, not the stored ARCBase.
				if (!PaymentTrackerRowData.ReceiptARCIncludesAllACV && PaymentTrackerRowData.PTAct.HasReceipts())
					return PTItemActDocExtensions.GetTotalReceiptsBase(PaymentTrackerRowData.PTAct.Receipts);
				return PaymentTrackerRowData.PTAct.ARCBase;
			}
			set
			{
				double dPriorValue = PaymentTrackerRowData.PTAct.ARCBase;
				// The base is clamped to PriorARC, which is the same floor ActRepCost uses, so an
				// edit cannot go below an amount already paid.
				value = Math.Max(value, PaymentTrackerRowData.PriorARC);

				// As with the ARC setters, a zero with nothing paid clears the ARC to null instead
				// of storing a zero base.
				if (SysMath.CompareDoubles(value, 0) == 0 && SysMath.CompareDoubles (PaymentTrackerRowData.Paid,0) == 0)
					PaymentTrackerRowData.PTAct.ARC = null;
				else
					PaymentTrackerRowData.PTAct.ARCBase = value;
				if (SysMath.CompareDoubles (value, dPriorValue) != 0)
				{// deductions have been changed - the deferred amount should be recalculated. 
					PaymentTrackerRowData.PTAct.ClearOverrideDeferredAmount();
				}
				// Everything listing our properties should now be recalculated for display
				OnPropertyChanged("ARCBase");
				OnPropertyChanged("CanUseReceipts");
			}
		}

        public double ARCTax
		{
			get => PTAct.ARCTax;
			set
			{
				PTAct.ARCTax = value;
				OnPropertyChanged("ARCTax");
				OnPropertyChanged("CanUseReceipts");
			}
		}

        public string ARCTaxStr
		{
			get => ARCTaxString;
			set
			{
				// The text is kept only when it parses and differs from the stored tax. The stored
				// ARCTax itself is not updated here.
				if (double.TryParse(value, out var fv)
				    && PTAct.ARCTax != fv)
				{
					ARCTaxString = value;
					OnPropertyChanged("ARCTaxStr");
				}
			}
		}

		public bool Selected
		{
			// A row never reads as selected once it is deleted, is a direct replacement, or
			// already belongs to a receipt group (GroupReceiptID >= 0). The stored flag stays as
			// it was, and the "Deleted", "IsDirectReplacement" and "GroupReceiptID" handlers raise
			// "Selected" so the view reads it again.
			get => _selected && !Deleted && !IsDirectReplacement && PTAct.GroupReceiptID < 0;
			set
			{
				// Rows that have receipts cannot join a group. Setting Selected on them is
				// ignored.
				if (_selected != value  && CanBeInGroup)
				{
					_selected = value;
					OnPropertyChanged("Selected");
					// The shared message hub is told as well, so totals that cover several rows
					// can be recalculated.
					PaymentTrackerMessages.GetInstance().BoundDataChanged("Selected");
					OnPropertyChanged("CanUseReceipts");
				}
			}
		}

		public bool CanBeInGroup => !HasReceipts;
   

		public bool Partial
		{
			get => PTAct.IsPartial;
            set
			{
				if (PTAct.IsPartial != value)
				{
					PTAct.IsPartial = value;
					OnPropertyChanged("Partial");
				}
			}
		}

        public bool HdrPartial
		{
			get => PTInfo.IsPartialPayment(HdrIDs);
            set
			{

			    PTInfo.SetPartialPayment(HdrIDs, value);
				OnPropertyChanged("HdrPartial");
			}
		}

        public bool ItmPartial
		{
			get => PTInfo.IsPartialPayment(ItmIDs);
            set
			{
			    PTInfo.SetPartialPayment(ItmIDs, value);
				OnPropertyChanged("ItmPartial");
			}
		}

		public virtual string ARCBaseStr
		{
			get
			{
				IPTItemActDoc pta = PTAct;
				if (!ReceiptARCIncludesAllACV && pta?.HasReceipts() == true)
					return PTItemActDocExtensions.GetTotalReceiptsBase(pta.Receipts).ToString("c2");

				// "---" means no recoverable depreciation is left to recover. "?" means there is
				// some, but the ARC is not yet set.
				if (!pta.ARC.HasValue)
				{// ARC not calculated as yet.
					if (SysMath.CompareDoubles(RecDep, 0) == 0)
					{
						return "---";
					}

					return "?";
				}

				// A calculated ARC whose base is zero is shown as "---" instead of "$0.00".
				if (SysMath.CompareDoubles(PTAct.ARCBase, 0) == 0)
				{
					return "---";
				}

				return pta.ARCBase.ToString("c2");
			}
			set
			{
				if (value.Length != 0)
				{
					double old = ARCBase;
					// A string that does not parse gives 0. With nothing paid, that clears the ARC
					// just like an entry of zero.
					double.TryParse(value, out var newValue);
					if (SysMath.CompareDoubles(newValue, 0) == 0 && SysMath.CompareDoubles(Paid,0) == 0)
						PTAct.ARC = null;
					else
					{
						if (SysMath.CompareDoubles(newValue, old) != 0)
						{// deductions were changed - clear the pay override to make sure the deferred amount is calculated.
							// The base is zeroed before it is written, so the store sees a change
							// even when the old base is close to the new value.
							PTAct.ARCBase = 0;
						}
						PTAct.ARCBase = newValue;
					}
					if (SysMath.CompareDoubles(newValue, old) != 0)
					{// deductions have been changed - the deferred amount should be recalculated. 
						PTAct.ClearOverrideDeferredAmount();
					}


					OnPropertyChanged("ARCBaseStr");
				}
			}
		}

		public virtual string ActRepCostStr
		{
			get
			{
				IPTItemActDoc pta = PTAct;
				double dTotal;
				if (!ReceiptARCIncludesAllACV && pta?.HasReceipts() == true)
				{
					dTotal = pta.Receipts.GetTotalReceiptsTotal();
					return dTotal.ToString("c2");
				}
				if (!pta.ARC.HasValue)
				{// ARC not calculated as yet.
					if (SysMath.CompareDoubles(RecDep, 0) == 0)
					{
						// second check - if no receipts are used but this is the bravebex floating point claim, then the ARC
						// can still pay out the entire replacement cost.. So set the cost instead - the ARC later on will be updated with this
						// value.
						if (IsBraveBex)
						{
							dTotal = pta.GetReplacementCost();
							return dTotal.ToString("c2");
						}

						return "---";
					}

					return "?";
				}
				dTotal = pta.ARC ?? 0.0;
				return dTotal.ToString("c2");
			}
			set
			{
				if (value.Length != 0)
				{
					double old = ActRepCost;
					// As with the base string, input that does not parse counts as 0. This string
					// setter does not apply the PriorARC floor that ActRepCost uses.
					double.TryParse(value, out var newValue);
					if (SysMath.CompareDoubles(newValue, 0) == 0 && SysMath.CompareDoubles(Paid,0) == 0)
						PTAct.ARC = null;
					else
					{
						if (SysMath.CompareDoubles(newValue, old) != 0)
						{// deductions were changed - clear the pay override to make sure the deferred amount is calculated.
							PTAct.ARCBase = 0;
						}
						PTAct.ARC = newValue;
					}
					if (SysMath.CompareDoubles(newValue, old) != 0)
					{// deductions have been changed - the deferred amount should be recalculated. 
						PTAct.ClearOverrideDeferredAmount();
					}
					OnPropertyChanged("ActRepCostStr");
				}
			}
		}

		public double ActRepCost
		{
			get
			{
				IPTItemActDoc pta = PTAct;
				if (!ReceiptARCIncludesAllACV && pta?.HasReceipts()==true)
					return pta.Receipts.GetTotalReceiptsTotal();
				return pta.ARC ?? 0;
			}
			set
			{
				// set it so it can't go lower than what's already paid
				double old = PTAct.ARC ?? 0;
				value = Math.Max(value, PriorARC);
				// A zero ARC is stored as null (not calculated) only when nothing has been paid.
				// Once Paid is non-zero, zero is kept as a real value.
				if (SysMath.CompareDoubles(value, 0) == 0 && SysMath.CompareDoubles(Paid,0) == 0)
					PTAct.ARC = null;
				else
				{
					if (SysMath.CompareDoubles(value, old) != 0)
					{// deductions were changed - clear the pay override to make sure the deferred amount is calculated.
						// When the ARC changes, ARCBase is reset to 0 before the new ARC is
						// written. ARCBase therefore does not keep a value from the old ARC.
						PTAct.ARCBase = 0;
					}
					PTAct.ARC = value;
				}
				// The test uses the value after clamping to PriorARC. A typed value that clamps
				// back to the old ARC leaves the deferred override in place.
				if (SysMath.CompareDoubles(value, old) != 0)
				{// deductions have been changed - the deferred amount should be recalculated. 
					PTAct.ClearOverrideDeferredAmount();
				}
				// Besides ActRepCost, every property that depends on the ARC is raised, because
				// bindings on those names also read the changed PTAct state.
				OnPropertyChanged("ActRepCost");
				OnPropertyChanged("CanUseReceipts");
				OnPropertyChanged("Override");
				OnPropertyChanged("AllowedRC");
				OnPropertyChanged("RCLocked");
				OnPropertyChanged("RCLockedOrDeleted");
			}
		
		}

		public string ItemCode
		{
			get => PaymentTrackerRowData.ItemCode;
            set
			{
				if (value != PaymentTrackerRowData.ItemCode)
				{
					PaymentTrackerRowData.ItemCode = value;
					OnPropertyChanged("ItemCode");
				}
			}
		}

        public bool PayRCBenefits()
        {
            if (CanPayRC())
			{
				// The row is deselected before paying, so it leaves any group that is being built.
				Selected = false;
                return PTAct.PayRCBenefits();

			}
            return false;
        }

		/// <summary>
		/// Receipts can be used if some already exist. Otherwise the ARC must be changeable and
		/// empty, and the row must not be grouped or selected.
		/// </summary>
		public bool CanUseReceipts => Receipts.Items.Count > 0 || (CanChangeARC && PTAct.GroupReceiptID < 0 && !Selected && ARCEmpty);
		public bool CanChangeARCIncludingGroupSelected => CanChangeARC && PTAct.GroupReceiptID < 0 && !Selected && !IsReadOnly;

		public bool CanChangeARCIncludingGroupSelectedAndQtyReplacedIsGreaterThanZero
		{
			get
            {
	            // When nothing has been replaced yet, the ARC is always editable, whatever the
	            // group or read-only state.
	            if (PTAct.GetQuantityReplaced(PTAct.Receipts) == 0.0)
		            return true;
	            return CanChangeARCIncludingGroupSelected;
            }
		}
		/// <summary>
		/// Notes are the attached items that directly follow the item in its grouping. Collecting
		/// stops at the first item that is not attached. They are numbered from 1, as "1.  ", "2.
		/// ", and so on.
		/// </summary>
		public  ObservableCollection<QuickEntryNote> GetNotesForItem(int id)
        {
			var notesForItemCollection = new ObservableCollection<QuickEntryNote>();
#if false // Written for a tree where PTInfo's EstDataBase is an EstData; here Jalterel's EstDataBase and 125's EstData are apart, so QuickEntryNote cannot be given the estimate.
			// If the id is not found, an empty collection is returned.
			if (PTInfo.EstData.Estimate.Get(id, out IItemDoc itemDoc, out IGroupingDoc groupingDoc))
			{
				var indexOfItemDoc = groupingDoc.Items.Items.IndexOf(itemDoc);
				int noteNumber = 1;
				foreach (var item in groupingDoc.Items.Items.Skip(indexOfItemDoc+1))
				{
                    if (!item.Attached) break;
                    notesForItemCollection.Add(new QuickEntryNote((EstData)PTInfo.EstData) { ItemDoc = item as ItemDoc, NoteNumberForDisplay = $"{noteNumber++}.  " });
                }
            }
#endif
            return notesForItemCollection;
        }

		[NotNull]
		public ObservableCollection<QuickEntryNote> NotesCollection => _notesCollection ?? (_notesCollection = GetNotesForItem(PTItem.RefID));
		public bool HasImageNote => NotesCollection.Any(note => note.ItemDoc.Type == Ixrerio.Data.ProjDoc.ItemType.Image);
        [NotNull]
		public IEnumerable<QuickEntryNote> LimitedNotesCollection
        {
			get
			{
				// Above ten notes, only the first ten are shown, followed by a marker entry that
				// says the list was cut short. This getter reads the cache filled through
				// NotesCount.
				if(NotesCount <= 10)
					return _notesCollection;
				return _notesCollection.Take(10).Concat(new[] {new QuickEntryNote(RS.TRUNCATED_NOTES_LIST)});
			}
        }

		public int NotesCount { get => NotesCollection.Count; }
        public virtual string ActRepCostStrInitEdItm => PaymentTrackerRowData.ActRepCostStrInitEdItm;
        public string ActRepCostStrItm => PaymentTrackerRowData.ActRepCostStrItm;
		public string ActRepCostStrHdr => PaymentTrackerRowData.ActRepCostStrHdr;

		public void InvalidateARC()
        {
            ((PTItemActDoc)PaymentTrackerRowData.PTAct).InvalidateARC();
            // Only "ARC" is raised. Properties built from the ARC, such as ActRepCostStr, are not
            // refreshed by this call.
            OnPropertyChanged("ARC");
        }
	}
}
