/*
 * Builds the list of takeoff components that a sketch's takeoff items expand to, and defines
 * holders for trade summary totals. Takeoff walks each sketch item's pipe-separated line IDs,
 * loads each line through a container factory supplied by the caller, and passes it to
 * AddComponents. AddComponents chooses, per division, which assembly components to list and with
 * which description and quantity. Every candidate goes through AddTakeoffComponent, which merges
 * entries with equal code and description by adding quantities once per line ID. The trade summary
 * classes keep row totals keyed by category, tax number and coverage ID; their fields are
 * internal, so only code in this assembly can set them.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project.Accumulation
{
	using ContainerWithItem = Busi.Transfer.ITransferContainerWithItem;
	using ItemAct = Busi.Transfer.ITransferItemActivityDoc;

	public class Takeoff
	{
		/// <summary>
		/// Division filter value that lets every division pass the checks in AddComponents.
		/// </summary>
		public const string ALL = "*";

		/// <summary>
		/// While components are being generated, this list is kept sorted by _comparer (code, then
		/// description) so that BinarySearch in AddTakeoffComponent is valid; GenerateComponents
		/// re-sorts it by description only after all items are added.
		/// </summary>
		private readonly List<TakeoffComponent> _components = new List<TakeoffComponent>();
		private TakeoffCompCodeComparer _comparer = new TakeoffCompCodeComparer();
        private global::Sketch.CoreInterface.TakeOffItemCollection _skTakeoffItems;
        private Busi.EstDataBase _estData;
        private IProjectDoc _projectDoc;
        private Pricelist.ITranslator _translator;

		public Takeoff(global::Sketch.CoreInterface.TakeOffItemCollection skTakeoffItems, TakeOff takeoffType, Busi.EstDataBase estData, Pricelist.ITranslator translator) 
        {
            _skTakeoffItems = skTakeoffItems;
			TakeoffType = takeoffType;
            _estData = estData;
            // _projectDoc is read from estData, so estData must not be null.
            _projectDoc = estData.Estimate;
			this._translator = translator;
		}

		// note: newtransItemWithContainer is so we can be delegate agnostic 
		public bool GenerateComponents(string div, Func<ContainerWithItem> newtransferContainerWithItem) 
        {
			// Each call rebuilds the list from scratch, so Components, ComponentsGenerated and
			// DivGenerated describe only the most recent call.
			_components.Clear();

			foreach (var skTakeoffItem in _skTakeoffItems) 
            {
				// LinIDs holds line IDs separated by '|'; for example "12||30" splits into "12",
				// "" and "30", and the length check below skips the empty piece.
				var linIDSs = skTakeoffItem.LinIDs.Split('|');
                
                foreach (var id in linIDSs) 
                {
					if (id.Length > 0) 
                    {
                        // Convert.ToInt32 throws on a piece that is not numeric, and that ends the
                        // whole generation.
                        var lineRef = Convert.ToInt32(id);
                        // Each line ID gets a new container from the delegate, so every line loads
                        // into its own container whatever concrete type the caller supplies.
                        var containerWithItem = newtransferContainerWithItem();

                        // Only lines that load with Success add components; lines that fail to
                        // load are skipped without notice.
                        if (containerWithItem.Item.GetFromLinObj(containerWithItem.Container, this._estData.GetGeneralDataProvider().GetTranslator(),
													this._projectDoc, lineRef, "+", ItemFlags.LinFill) == ErrorStatus.Success) {
							AddComponents(skTakeoffItem, containerWithItem, div);
						}
					}
				}
			}

			// sort by Description
			_components.Sort(new TakeoffCompDescComparer());
			// These are set only when the loop finishes without throwing.
			ComponentsGenerated = true;
			_divGenerated = div;

			// Returns false when no line produced a component, which includes the case of no
			// sketch items.
			return _components.Count > 0;
		}

		public List<TakeoffComponent> Components { get { return _components; } }
		public bool ComponentsGenerated     { get; private set; }

		private string _divGenerated = "";
		public string DivGenerated { get { return _divGenerated; } }

        public TakeOff TakeoffType          { get; private set; }

		/// <summary>
		/// add components for a skTakeoffItem - may be several of them if a division component exists but selected component does not e.g. M&L does not exist
		/// </summary>
		private void AddComponents(global::Sketch.CoreInterface.TakeOffItem skTakeoffItem, ContainerWithItem trContainer , string div) 
        {

			var linItem = trContainer.Item;
            var infoItem = skTakeoffItem;
			var linID  = -1;

			int linID2 = -1;
			int linIDMat = -1;

			// First Look for the selected component
			// Then with a Division Inst(L), and/or Mat (M) and/or Equ (E)
			// If selected component does not exist, for division specified select the most expensive by division component
			linID = linItem.RefItemID;

			// Only the "+" activity is examined; an item without it adds nothing.
			var linItemAct = linItem.ItemActivities.GetByActivity("+");
			if (linItemAct == null) {
				return;
			}
            var linAssemblyItems = linItemAct.ItemAssemblies;
			// An item counts as having labor if it is a labor item or has a labor description.
			bool hasLabor = (infoItem.IsLabor || infoItem.LaborDesc.Length > 0);

            if (hasLabor)
            {
                if (div == "L" || div == ALL)
                {
                    // Picks the most expensive labor component across the L and H divisions; only
                    // this component is given the sketch item's own description below.
                    linID2 = GetMostExpComponent("L", "H", linAssemblyItems, trContainer.Container);
                }
            }

            if (!infoItem.IsLabor)
            {
                if (div == "M" || div == ALL)
                {
                    // A material is picked only for items that are not labor items; the picked
                    // material is reported with the sketch quantity and unit instead of the
                    // assembly quantity.
                    linIDMat = GetMostExpComponent("M", "", linAssemblyItems, trContainer.Container);
                }
            }

            foreach (var itemAsm in linAssemblyItems.Items)
            {
                var cmpDoc = trContainer.Container.Components.GetByID(itemAsm.CmpID);
                var compDiv = cmpDoc.GetDiv();
                var compID = cmpDoc.ID;

                // ALL accepts every component, and a request for "L" also accepts "H" components;
                // for example, with div "L" the L and H components pass while M and E are skipped.
                if (div == ALL || compDiv == div || (compDiv == "H" && div == "L"))
                {
                    var desc = "";

                    if (compDiv == "M")
                    {
                        // The picked material takes the item description and the sketch item's
                        // quantity; other materials use their own component description and the
                        // assembly quantity.
                        if (!infoItem.IsLabor && compID == linIDMat)
                        {
                            desc = _translator.ItemDescToDisplay(linItem.Cat, linItem.Sel, infoItem.Desc, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
							this.AddCompUsingSkItemInfo(compDiv, cmpDoc.Code, desc, infoItem, linID);
                        }
                        else
                        {
                            desc = _translator.CmpDescToDisplay(compDiv, cmpDoc.Code, cmpDoc.Desc, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
							AddCompUsingAsmInfo(trContainer, linItemAct, itemAsm, desc);
						}
                    }
                    else if (compDiv == "L" || compDiv == "H")
                    { 
                        if (hasLabor && compID == linID2)
                        {
                            // The picked labor component uses LaborDesc when it is not empty and
                            // falls back to the item description; its quantity still comes from
                            // the assembly.
                            desc = infoItem.LaborDesc.Length > 0 ? infoItem.LaborDesc : infoItem.Desc;
                            desc = _translator.ItemDescToDisplay(linItem.Cat, linItem.Sel, desc, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
                        }
                        else
                        {
                            desc = _translator.CmpDescToDisplay(compDiv, cmpDoc.Code, cmpDoc.Desc, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
                        }
						AddCompUsingAsmInfo(trContainer, linItemAct, itemAsm, desc);
                    }
					else if (compDiv == "E") {
						// Equipment always uses the component description. Components in any
						// division other than M, L, H or E are never added, even when ALL is
						// requested.
						desc = _translator.CmpDescToDisplay(compDiv, cmpDoc.Code, cmpDoc.Desc, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
						AddCompUsingAsmInfo(trContainer, linItemAct, itemAsm, desc);
					}
                }
            }
		}

        /// <summary>
        /// Returns the ID of the component in div1 or div2 with the highest per-unit price, or -1
        /// if none qualifies. Because maxPrice starts at 0 and only a strictly greater price
        /// replaces it, components priced at zero or below are never chosen, and on a tie the first
        /// one wins; for example, prices 5, 8, 8 select the second component.
        /// </summary>
        private static int GetMostExpComponent(string div1, string div2, Busi.Transfer.ITransferItemAssembliesDoc assemblies, Busi.Transfer.ITransferContainerDoc container)
        {
			double maxPrice = 0;
            int cmpID = -1;
			foreach (var item in assemblies.Items) {
                var cmpDoc = container.Components.GetByID(item.CmpID);
				var div = cmpDoc.GetDiv();
				if (div == div1 || div == div2) {
					double price = item.ComputePricePerUnit(container, div1 == "H" || div2 == "L");
                    if (SysMath.CompareDoubles(price, maxPrice) > 0)
                    {
						maxPrice = price;
						cmpID    = cmpDoc.ID;
					}
				}
			}
			return cmpID;
		}

		/// <summary>
		/// Builds a component from the sketch item instead of the assembly, so quantity, unit and
		/// description follow the drawing.
		/// </summary>
		private void AddCompUsingSkItemInfo(string div, string compCode, string itemDesc, global::Sketch.CoreInterface.TakeOffItem skTakeoffItem, int linID) {

			if (skTakeoffItem.Ext.ContainsKey("location")) {
				// For example, "Shingles" with location "Roof" becomes "Shingles, Roof".
				itemDesc = itemDesc + ", " + Convert.ToString(skTakeoffItem.Ext["location"]);
			}

            var qty = 0.0;
            var unitDisplay = "";

            if (skTakeoffItem.Ext.ContainsKey("sheets"))
            {
                // A sheet count overrides the sketch quantity, and the unit becomes the name of
                // the Sheets value before it is translated.
                qty = Convert.ToDouble(skTakeoffItem.Ext["sheets"]);
                unitDisplay = TakeOffItemUnit.Sheets.ToString();
            }
            else
            {
                qty = skTakeoffItem.Qty;
                unitDisplay = skTakeoffItem.UnitDisplay;
            }

            var itemCode = this._translator.CmpCodeToDisplay(div, compCode, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
            var itemUnit = unitDisplay;
			var comp = new TakeoffComponent(itemCode, itemDesc, qty, this._translator.UnitCodeToDisplay(itemUnit, this._estData.Estimate.EmbeddedPL.NonEnglishBased), linID);
			AddTakeoffComponent(comp);
		}

		/// <summary>
		/// Builds a component from an assembly entry, using the component's code and unit and the
		/// line item's RefItemID as its line ID.
		/// </summary>
		private void AddCompUsingAsmInfo(ContainerWithItem trContainer, ItemAct trItemAct, Busi.Transfer.ITransferItemAssemblyDoc asmDoc, string desc) {
            var linItemDoc = trContainer.Item;
            var cmpDoc = trContainer.Container.Components.GetByID(asmDoc.CmpID);

            // A component with a zero unit price takes its quantity from the assembly applied to
            // the item quantity. Otherwise it takes the project-accumulation total, which also
            // receives the item's activities and its homeowner and credit flags.
            var qty = (SysMath.IsZero(cmpDoc.GetComponentUnitPrice())) ? asmDoc.GetQty(trContainer.Container, linItemDoc.Qty) :  this._estData.GetTotalComponentQtyAsUsedInProjAccum(trItemAct, linItemDoc.ItemActivities,trContainer.Container, cmpDoc.RefID, linItemDoc.Qty, linItemDoc.Homeowner, linItemDoc.CreditItem);
			var itemCode = this._translator.CmpCodeToDisplay(cmpDoc.GetDiv(), cmpDoc.Code, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
			var itemUnit = cmpDoc.Unit;
			itemUnit = this._translator.UnitCodeToDisplay(itemUnit, this._estData.Estimate.EmbeddedPL.NonEnglishBased);
			var comp = new TakeoffComponent(itemCode, desc, qty, itemUnit, linItemDoc.RefItemID);
			AddTakeoffComponent(comp);
		}

		/// <summary>
		/// Add a takeoff Component to the list
		/// If already in list and its line item is not yet counted, add to the Qty of the existing item, otherwise
		/// we ignore it
		/// </summary>
		void AddTakeoffComponent(TakeoffComponent comp) {
			// BinarySearch returns a non-negative index when a component with the same code and
			// description exists, and a negative value otherwise; this relies on the list being
			// sorted by _comparer.
			var index = _components.BinarySearch(comp, _comparer);

			if (index < 0) {
				_components.Add(comp);
				// make sure they are sorted according to code using a comparer
				_components.Sort(_comparer);
			} else {
				// TakeoffComponent is a struct, so the indexer returns a copy; _linIDs is a
				// reference, though, so this is the stored list itself. The updated struct must be
				// written back at the index for the new quantity to be kept.
				var copyOfLineItems = _components[index]._linIDs;
				var id = comp._linIDs[0];

				if(!copyOfLineItems.Contains(comp._linIDs[0])) {
					comp._qty += _components[index]._qty;
					copyOfLineItems.Add(id);
					comp._linIDs = copyOfLineItems;
					_components[index] = comp;
				}
			}
		}
	}



	public class TakeoffCompCodeComparer : IComparer<TakeoffComponent> {
		/// <summary>
		/// Orders by code, then by description, which makes the pair the identity used for merging
		/// in AddTakeoffComponent; string.CompareTo is culture-sensitive.
		/// </summary>
		public int Compare(TakeoffComponent comp1, TakeoffComponent comp2) {
		    int i = comp1._code.CompareTo(comp2._code);
		    return (i != 0) ? i : comp1._desc.CompareTo(comp2._desc);
		}
	}

	public class TakeoffCompDescComparer : IComparer<TakeoffComponent> {
		/// <summary>
		/// Orders by description only, for the final display order; List.Sort is not stable, so
		/// components with equal descriptions have no fixed relative order.
		/// </summary>
		public int Compare(TakeoffComponent comp1, TakeoffComponent comp2) {
			return comp1._desc.CompareTo(comp2._desc);
		}
	}

	/// <summary>
	/// Copies of this struct share the same _linIDs list, and a default instance has a null
	/// _linIDs.
	/// </summary>
	public struct TakeoffComponent {
		public string _code;
		public string _desc;
		public double _qty;
		public string _unit;
		public List<int> _linIDs;

		/// <summary>
		/// The line ID list starts with exactly one entry, which AddTakeoffComponent reads as
		/// _linIDs[0].
		/// </summary>
		public TakeoffComponent(string code, string desc, double qty, string unit, int linID) {
			_code = code;
			_desc = desc;
			_qty = qty;
			_unit = unit;
			_linIDs = new List<int>();
			_linIDs.Add(linID);
		}
	}

	public class TradeSummaryByOP
	{
        /// <summary>
        /// Rows keyed by category string.
        /// </summary>
        internal SysSortedList<String, TradeSummaryRowWithCovInfo> _categories;

        /// <summary>
        /// key is taxNum
        /// </summary>
        internal SysSortedList<int, TradeSummaryRowWithCovInfo> _taxes;


        internal TradeSummaryRowInfo _catSubtotal;
        internal TradeSummaryRowInfo _addon1;
        internal TradeSummaryRowInfo _addon2;
        internal TradeSummaryRowInfo _subtotal;

		public TradeSummaryByOP()
		{
			_categories = new SysSortedList<String, TradeSummaryRowWithCovInfo>();
            _catSubtotal = new TradeSummaryRowInfo();
			_taxes = new SysSortedList<int, TradeSummaryRowWithCovInfo>();
            _addon1 = new TradeSummaryRowInfo();
            _addon2 = new TradeSummaryRowInfo();
            _subtotal = new TradeSummaryRowInfo();
		}

		public SysSortedList<String, TradeSummaryRowWithCovInfo> Categories { get { return _categories; } }

		public SysSortedList<int, TradeSummaryRowWithCovInfo> Taxes { get { return _taxes; } }

        public TradeSummaryRowWithCovInfo GetCatInfo(string cat)
        {
			// A missing category yields a new empty row that is not stored, so changes made to it
			// are not kept.
			TradeSummaryRowWithCovInfo catInfo;
			if (!_categories.TryGetValue(cat, out catInfo)) catInfo = null;
            if (catInfo == null) catInfo = new TradeSummaryRowWithCovInfo();
            return catInfo;
 		}
       public TradeSummaryRowInfo CatSubtotal { get { return _catSubtotal; } }

        public TradeSummaryRowWithCovInfo GetTaxInfo(int taxNum)
        {
			// Works like GetCatInfo: a missing tax number yields an unstored empty row.
			TradeSummaryRowWithCovInfo taxInfo;
            if (!_taxes.TryGetValue(taxNum, out taxInfo)) taxInfo = null;
            if (taxInfo == null) taxInfo = new TradeSummaryRowWithCovInfo();
            return taxInfo;
        }

        public TradeSummaryRowInfo Addon1 { get { return _addon1; } }
        public TradeSummaryRowInfo Addon2 { get { return _addon2; } }
        public TradeSummaryRowInfo Subtotal { get { return _subtotal; } }
}

	public class TradeSummaryCoverageInfo
	{
		internal double _rcv = 0;
		internal double _rcvMinusPwi = 0;
		internal double _percent = 0;
		internal double _minusPwiPercent = 0;

		public double RCV { get { return _rcv; } }
		public double RcvMinusPwi { get { return _rcvMinusPwi; } }
		public double RcvWithAddonsOnTaxTaxNoPwi { get; internal set; }
		public double Percent { get { return _percent; } }
		public double MinusPwiPercent { get { return _minusPwiPercent; } }
		public double RcvWithAddonsOnTaxTaxNoPwiPercent { get; internal set; }
	}

	public class TradeSummaryRowInfo
	{
		internal double _rcv = 0;
		internal double _pwi = 0;
		internal double _rcvMinusPWI = 0;
		internal double _nonRecDepr = 0;
		internal double _recDepr = 0;
		internal double _acv = 0;
		internal double _acvMinusPWI = 0;

		public TradeSummaryRowInfo() { }

        public TradeSummaryRowInfo(TradeSummaryRowInfo peer) 
        {
            // A null peer leaves every value at zero.
            if (peer != null) 
            {
                _rcv = peer._rcv;
                _rcvMinusPWI = peer._rcvMinusPWI;
                RcvWithAddonsOnTaxTaxNoPwi = peer.RcvWithAddonsOnTaxTaxNoPwi;
                DeprecWithAddonsOnTaxTax = peer.DeprecWithAddonsOnTaxTax;
                _nonRecDepr = peer._nonRecDepr;
                _recDepr = peer._recDepr;
                _pwi = peer._pwi;
                _acv = peer._acv;
                _acvMinusPWI = peer._acvMinusPWI;
                AcvWithAddonsOnTaxTaxNoPwi = peer.AcvWithAddonsOnTaxTaxNoPwi;
            }
		}

		public double RCV { get { return _rcv; } }
		public double PWI { get { return _pwi; } }
		public double RCVMinusPWI { get { return _rcvMinusPWI; } }
		public double RcvWithAddonsOnTaxTaxNoPwi { get; internal set; }
		/// <summary>
		/// Total depreciation is the sum of the non-recoverable and recoverable parts.
		/// </summary>
		public double Deprec { get { return _nonRecDepr + _recDepr; } }
		public double DeprecWithAddonsOnTaxTax { get; internal set; }
		public double NonRecDeprec { get { return _nonRecDepr; } }
		public double RecDeprec { get { return _recDepr; } }
		public double ACV { get { return _acv; } }
		public double ACVMinusPWI { get { return _acvMinusPWI; } }
		public double AcvWithAddonsOnTaxTaxNoPwi { get; internal set; }
		public static TradeSummaryRowInfo operator + (TradeSummaryRowInfo left, TradeSummaryRowInfo right) {
			// Returns a new instance and leaves both operands unchanged; for example, RCV 100 plus
			// RCV 50 gives 150. A null operand throws a NullReferenceException.
			return new TradeSummaryRowInfo() {
				_rcv = left._rcv + right._rcv,
				_pwi = left._pwi + right._pwi,
				_rcvMinusPWI = left._rcvMinusPWI + right._rcvMinusPWI,
				RcvWithAddonsOnTaxTaxNoPwi = left.RcvWithAddonsOnTaxTaxNoPwi + right.RcvWithAddonsOnTaxTaxNoPwi,
				DeprecWithAddonsOnTaxTax = left.DeprecWithAddonsOnTaxTax + right.DeprecWithAddonsOnTaxTax,
				_nonRecDepr = left._nonRecDepr + right._nonRecDepr,
				_recDepr = left._recDepr + right._recDepr,
				_acv = left._acv + right._acv,
				_acvMinusPWI = left._acvMinusPWI + right._acvMinusPWI,
				AcvWithAddonsOnTaxTaxNoPwi = left.AcvWithAddonsOnTaxTaxNoPwi + right.AcvWithAddonsOnTaxTaxNoPwi,
			};
		}
	}

	public class TradeSummaryRowWithCovInfo
	{
		internal TradeSummaryRowInfo _rowInfo = new TradeSummaryRowInfo();

		// key is coverage ID
		readonly SysSortedList<int, TradeSummaryCoverageInfo> _covInfo = new SysSortedList<int, TradeSummaryCoverageInfo>();

		public TradeSummaryRowInfo RowInfo { get { return _rowInfo; } }

		public TradeSummaryCoverageInfo GetCoverageInfo(int covID) 
        {
			TradeSummaryCoverageInfo coverageInfo;
			// Unlike GetCatInfo, a missing coverage ID gets a new entry that is stored, so later
			// changes to the returned object are kept.
			if (!_covInfo.TryGetValue(covID, out coverageInfo))
			{
				coverageInfo = new TradeSummaryCoverageInfo();
				_covInfo.Add(covID, coverageInfo);
				return coverageInfo;
			}
			return coverageInfo;
		}

        public void SetCoverageInfo(int covID, double RCV, double percent, double rcvMinusPwi, double minusPwiPercent, double rcvWithAddonsOnTaxTaxNoPwi, double rcvWithAddonsOnTaxTaxNoPwiPercent)
        {
			TradeSummaryCoverageInfo coverageInfo;
			// Creates the entry when it is missing, replaces it when the stored value is null,
			// then overwrites all six values.
			if (!_covInfo.TryGetValue(covID, out coverageInfo))
			{
				// No existing Coverage Item
				coverageInfo = new TradeSummaryCoverageInfo();

				_covInfo.Add(covID, coverageInfo);
			}
			else if (coverageInfo == null) // coverageInfo exist
			{
				coverageInfo = new TradeSummaryCoverageInfo();
				_covInfo[covID] = coverageInfo;
			}
			coverageInfo._rcv = RCV;
			coverageInfo._percent = percent;
			coverageInfo._rcvMinusPwi = rcvMinusPwi;
			coverageInfo._minusPwiPercent = minusPwiPercent;
			coverageInfo.RcvWithAddonsOnTaxTaxNoPwi = rcvWithAddonsOnTaxTaxNoPwi;
			coverageInfo.RcvWithAddonsOnTaxTaxNoPwiPercent = rcvWithAddonsOnTaxTaxNoPwiPercent;
		}
	}

	public class TradeSummaryTotals
	{
		/// <summary>
		/// Each member holds its own category, tax and subtotal rows; this class only creates them
		/// empty.
		/// </summary>
		internal TradeSummaryByOP _op;
		internal TradeSummaryByOP _opNoLabMins;
		internal TradeSummaryByOP _nonOP;
		internal TradeSummaryByOP _nonOpNoLabMins;
		internal TradeSummaryByOP _homeowner;
		internal TradeSummaryByOP _opAndNonOP;
		internal TradeSummaryRowInfo _subTotal;
		internal TradeSummaryRowInfo _total;

		public TradeSummaryTotals() {
			_op = new TradeSummaryByOP();
			_opNoLabMins = new TradeSummaryByOP();
			_nonOP = new TradeSummaryByOP();
			_nonOpNoLabMins = new TradeSummaryByOP();
			_homeowner = new TradeSummaryByOP();
			_opAndNonOP = new TradeSummaryByOP();
			_subTotal = new TradeSummaryRowInfo();
			_total = new TradeSummaryRowInfo();
		}

		public TradeSummaryByOP OP { get { return _op; } }
		public TradeSummaryByOP OpNoLabMins { get { return _opNoLabMins; } }
		public TradeSummaryByOP NonOP { get { return _nonOP; } }
		public TradeSummaryByOP NonOpNoLabMins { get { return _nonOpNoLabMins; } }
		public TradeSummaryByOP Homeowner { get { return _homeowner; } }
		public TradeSummaryByOP OPAndNonOP { get { return _opAndNonOP; } }
		public TradeSummaryRowInfo SubTotal { get { return _subTotal; } }
		public TradeSummaryRowInfo Total { get { return _total; } }
	}

}
