/*
 * Carries one supporting event as a SUPP_EVENT XML element whose attributes hold a division, code,
 * description and rate, plus a breakout and a new-construction description and rate for the labor
 * divisions L and H. GetFromProj and the GetFromPL overloads build an event from a project or
 * price-list event, and FillProjSuppEvent and the Fill overloads copy it back out. GetRate and
 * GetDesc choose which rate or description applies from a component's labor efficiency.
 * IsDifferent and ModifyPL compare a project event with a price-list event and push project values
 * into the price list. The RSRFactor properties are aliases of Desc and Rate, so the factor
 * portion and the default portion share one pair of attributes.
 */
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.Transfer
	{
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class TransferSupportingEventDoc : XactDoc
		{
		/// <summary>
		/// Creates an empty event under the SUPP_EVENT tag; GetFromProj and the GetFromPL overloads
		/// start from this.
		/// </summary>
		public TransferSupportingEventDoc()
			: base(TAG_ID)
			{
			}

		public TransferSupportingEventDoc(XMLTag tag)
			: base(tag)
			{
			}

		/// <summary>
		/// Copy constructor used by Clone, by the list's duplicate check and by
		/// AddFromOtherContainer.
		/// </summary>
		public TransferSupportingEventDoc(TransferSupportingEventDoc peer)
			: base(peer)
			{
			}

		// The root-element constructor the three division documents call (as the project's SuppEventDoc has it).
		public TransferSupportingEventDoc(int empty)
			: base(empty)
			{
			}

		public TransferSupportingEventDoc(XactDoc parent, XMLTag tag)
			: base(parent, tag)
			{
			}

		/// <summary>
		/// The setter goes through SetID, the same call the list uses to stamp the IDs it hands
		/// out.
		/// </summary>
		public int ID
			{
			get { return ReadInt(ATTR_ID); }
			set { SetID(value); }
			}

		/// <summary>
		/// A detached copy of this event (TransferSupportingEventListDoc&lt;T&gt;.Add compares a new event
		/// with it, its ID cleared).
		/// </summary>
		public TransferSupportingEventDoc Clone()
			{
			return new TransferSupportingEventDoc(this);
			}

		public string Div
			{
			get { return ReadString(ATTR_DIV); }
			set { Write(ATTR_DIV, value); }
			}

		public string Code
			{
			get { return ReadString(ATTR_CODE); }
			set
				{
				Write(ATTR_CODE, value);
				// The write comes first so that the position is re-sorted from the new code value.
				ResortPositionFromStringAttribute(ATTR_CODE);
				}
			}

		/// <summary>
		/// GetFromProj fills this with the ID of the project event the copy was built from.
		/// </summary>
		public int RefID
			{
			get { return ReadInt(ATTR_REF_ID); }
			set { Write(ATTR_REF_ID, value); }
			}

		public string Desc
			{
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
			}

		public double Rate
			{
			get { return ReadDouble(ATTR_RATE); }
			set { Write(ATTR_RATE, value); }
			}

		/// <summary>
		/// None of the copy, fill or compare methods in this class carry this flag across.
		/// </summary>
		public bool IsHomeowner
			{
			get { return ReadBool(ATTR_IS_HOMEOWNER); }
			set { Write(ATTR_IS_HOMEOWNER, value); }
			}

		/// <summary>
		/// Alias of Desc: the factor portion has no attribute of its own, so setting it also
		/// changes the default description.
		/// </summary>
		public string RSRFactorDesc
			{
			get { return Desc; }
			set { Desc = value; }
			}

		/// <summary>
		/// Alias of Rate, so the RSRWithFactor cases in GetRate and PutRate read and write the
		/// default rate.
		/// </summary>
		public double RSRFactorRate
			{
			get { return Rate; }
			set { Rate = value; }
			}

		/// <summary>
		/// Stored under restDesc; GetFromPL and Fill map it to and from the price list's RestDesc.
		/// </summary>
		public string RSRBreakoutDesc
			{
			get { return ReadString(ATTR_REST_DESC); }
			set { Write(ATTR_REST_DESC, value); }
			}

		public double RSRBreakoutRate
			{
			get { return ReadDouble(ATTR_REST_RATE); }
			set { Write(ATTR_REST_RATE, value); }
			}

		/// <summary>
		/// Stored under totalDesc; GetFromPL and Fill map it to and from the price list's
		/// TotalDesc.
		/// </summary>
		public string NewConstructionDesc
			{
			get { return ReadString(ATTR_TOTAL_DESC); }
			set { Write(ATTR_TOTAL_DESC, value); }
			}

		public double NewConstructionRate
			{
			get { return ReadDouble(ATTR_TOTAL_RATE); }
			set { Write(ATTR_TOTAL_RATE, value); }
			}

		/// <summary>
		/// The list's Add calls this with a fresh container ID, while AddFromOtherContainer and the
		/// duplicate check reset it to 0.
		/// </summary>
		internal void SetID(int id)
			{
			Write(ATTR_ID, id);
			}


		/// <summary>
		/// Finds the rate in COST for a given SUPP_EVENT and, in the case of LAB, the labor efficiency of the
		/// TransferComponent.
		/// </summary>
		/// <param name="component">The TransferComponent parent of this event, or one with the same
		/// LaborEfficiency as the parent component.</param>
		/// <returns>The rate.</returns>
		public double GetRate(TransferComponentDoc component)
			{
			// Only divisions L and H carry rates per efficiency; every other division returns Rate
			// whatever the component.
			if (Div == "L" || Div == "H")
				{
				// A fresh labor component takes the given component's reference so that its
				// LaborEfficiency can be read; with a null component no reference is taken, and
				// the fresh component's own efficiency decides.
				TransferLaborComponentDoc cmp = new TransferLaborComponentDoc();
				if (component != null)
					cmp.CloneReferenceFrom(component);
				// Example: with Rate 1.10, breakout 1.25 and new construction 1.40,
				// RSRWithBreakout gives 1.25, RSRWithFactor gives 1.10 through the alias, and any
				// other efficiency gives 0.0.
				switch (cmp.LaborEfficiency)
					{
					case (LaborEfficienciesType.RSRWithFactor):
						return RSRFactorRate;
					case (LaborEfficienciesType.RSRWithBreakout):
						return RSRBreakoutRate;
					case (LaborEfficienciesType.NewConstruction):
						return NewConstructionRate;
					default:
						return 0.0;
					}
				}
			return Rate;
			}


		/// <summary>
		/// Sets the rate in the SUPP_EVENT, for either the default rate portion or one of the
		/// labor efficiency portions.
		/// </summary>
		/// <param name="type">The labor efficiency to modify, or Unknown for the default rate or
		/// for materials or equipment.</param>
		/// <param name="rate">The rate.</param>
		public void PutRate(LaborEfficienciesType type, double rate)
			{
			// For L and H only the three named efficiencies write anything, and RSRWithFactor
			// writes Rate through its alias; Unknown or any other type leaves the event unchanged.
			// Other divisions write Rate whatever type is passed.
			if (Div == "L" || Div == "H")
				{
				switch (type)
					{
					case (LaborEfficienciesType.RSRWithFactor):
						RSRFactorRate = rate;
						break;
					case (LaborEfficienciesType.RSRWithBreakout):
						RSRBreakoutRate = rate;
						break;
					case (LaborEfficienciesType.NewConstruction):
						NewConstructionRate = rate;
						break;
					}
				}
			else
				Rate = rate;
			}


		/// <summary>
		/// Retrieves the description for a specific labor efficiency type.
		/// </summary>
		/// <param name="type">The labor efficiency type.</param>
		/// <returns>The description.</returns>
		public string GetDesc(LaborEfficienciesType type)
			{
			// For L and H an efficiency outside the three named ones gives an empty string rather
			// than Desc; other divisions always return Desc.
			if (Div == "L" || Div == "H")
				{
				switch (type)
					{
					case (LaborEfficienciesType.RSRWithFactor):
						return RSRFactorDesc;
					case (LaborEfficienciesType.RSRWithBreakout):
						return RSRBreakoutDesc;
					case (LaborEfficienciesType.NewConstruction):
						return NewConstructionDesc;
					default:
						return "";
					}
				}
			return Desc;
			}


		/// <summary>
		/// Calculates the labor efficiency type, and returns the appropriate description.
		/// </summary>
		/// <param name="component">The TransferComponent parent of this event, or one with the same
		/// LaborEfficiency as the parent component.</param>
		/// <returns>The description.</returns>
		public string GetDesc(TransferComponentDoc component)
			{
			// Same selection as GetDesc(LaborEfficienciesType), with the efficiency read from the
			// component the way GetRate reads it.
			if (Div == "L" || Div == "H")
				{
				TransferLaborComponentDoc cmp = new TransferLaborComponentDoc();
				cmp.CloneReferenceFrom(component);
				switch (cmp.LaborEfficiency)
					{
					case (LaborEfficienciesType.RSRWithFactor):
						return RSRFactorDesc;
					case (LaborEfficienciesType.RSRWithBreakout):
						return RSRBreakoutDesc;
					case (LaborEfficienciesType.NewConstruction):
						return NewConstructionDesc;
					default:
						return "";
					}
				}
			return Desc;
			}


		/// <summary>
		/// Copies code, description and rate, adding the breakout and new-construction fields for L
		/// and H; Div, RefID, IsHomeowner and the ID are not copied, and the factor portion arrives
		/// through Desc and Rate.
		/// </summary>
		public void FillProjSuppEvent(SuppEventDoc spt)
			{
			spt.Code = Code;
			spt.Desc = Desc;
			spt.Rate = Rate;
			if (Div == "L" || Div == "H")
				{
				spt.RSRBreakoutDesc = RSRBreakoutDesc;
				spt.RSRBreakoutRate = RSRBreakoutRate;
				spt.NewConstructionDesc = NewConstructionDesc;
				spt.NewConstructionRate = NewConstructionRate;
				}
			}

		/// <summary>
		/// The division is copied first so that the L/H test below uses the project's division; the
		/// project event's ID goes into RefID, not ID, so the list can still assign its own ID.
		/// </summary>
		public static TransferSupportingEventDoc GetFromProj(SuppEventDoc suppEvent)
			{
			TransferSupportingEventDoc tSpt = new TransferSupportingEventDoc();
			string div = suppEvent.Div;
			tSpt.Div = div;
			tSpt.Code = suppEvent.Code;
			tSpt.Desc = suppEvent.Desc;
			tSpt.Rate = suppEvent.Rate;
			tSpt.RefID = suppEvent.ID;
			if (div == "L" || div == "H")
				{
				tSpt.RSRBreakoutDesc = suppEvent.RSRBreakoutDesc;
				tSpt.RSRBreakoutRate = suppEvent.RSRBreakoutRate;
				tSpt.NewConstructionDesc = suppEvent.NewConstructionDesc;
				tSpt.NewConstructionRate = suppEvent.NewConstructionRate;
				}
			return tSpt;
			}

		/// <summary>
		/// Returns null when the price list has no event for this division and code; for M, L and E
		/// the found event is handed to the matching overload below.
		/// </summary>
		public static TransferSupportingEventDoc GetFromPL(PriceList pl, string div, string code)
			{
			SupportingEventDoc suppEvent;
			if (pl.GetSupportingEvent(div, code, out suppEvent))
				{
				TransferSupportingEventDoc tSpt = new TransferSupportingEventDoc();
				// The cast throws InvalidCastException if the event returned for the division is
				// not of that derived type.
				if (div == "M")
					return GetFromPL((MaterialSupportingEventDoc)suppEvent);
				if (div == "L")
					return GetFromPL((LaborSupportingEventDoc)suppEvent);
				if (div == "E")
					return GetFromPL((EquipmentSupportingEventDoc)suppEvent);
				return tSpt;
				}
			return null;
			}

		/// <summary>
		/// Maps the price list's Rest fields to the RSR breakout pair and its Total fields to the
		/// new-construction pair; the division is set to L whatever the source.
		/// </summary>
		public static TransferSupportingEventDoc GetFromPL(LaborSupportingEventDoc plSpt)
			{
			TransferSupportingEventDoc tSpt = new TransferSupportingEventDoc();
			tSpt.Div = "L";
			tSpt.Code = plSpt.Code;
			tSpt.Desc = plSpt.Desc;
			tSpt.Rate = plSpt.Rate;
			tSpt.RSRBreakoutDesc = plSpt.RestDesc;
			tSpt.RSRBreakoutRate = plSpt.RestRate;
			tSpt.NewConstructionDesc = plSpt.TotalDesc;
			tSpt.NewConstructionRate = plSpt.TotalRate;
			return tSpt;
			}

		/// <summary>
		/// Material and equipment events have only code, description and rate, so no breakout
		/// fields are copied.
		/// </summary>
		public static TransferSupportingEventDoc GetFromPL(MaterialSupportingEventDoc plSpt)
			{
			TransferSupportingEventDoc tSpt = new TransferSupportingEventDoc();
			tSpt.Div = "M";
			tSpt.Code = plSpt.Code;
			tSpt.Desc = plSpt.Desc;
			tSpt.Rate = plSpt.Rate;
			return tSpt;
			}

		/// <summary>
		/// Same as the material overload, with division E.
		/// </summary>
		public static TransferSupportingEventDoc GetFromPL(EquipmentSupportingEventDoc plSpt)
			{
			TransferSupportingEventDoc tSpt = new TransferSupportingEventDoc();
			tSpt.Div = "E";
			tSpt.Code = plSpt.Code;
			tSpt.Desc = plSpt.Desc;
			tSpt.Rate = plSpt.Rate;
			return tSpt;
			}

		/// <summary>
		/// Reverse of GetFromPL(LaborSupportingEventDoc): the breakout fields go to Rest and the
		/// new-construction fields to Total; Div and RefID have no counterpart and are not written.
		/// </summary>
		public void Fill(LaborSupportingEventDoc plSpt)
			{
			plSpt.Code = Code;
			plSpt.Desc = Desc;
			plSpt.Rate = Rate;
			plSpt.RestDesc = RSRBreakoutDesc;
			plSpt.RestRate = RSRBreakoutRate;
			plSpt.TotalDesc = NewConstructionDesc;
			plSpt.TotalRate = NewConstructionRate;
			}

		public void Fill(MaterialSupportingEventDoc plSpt)
			{
			plSpt.Code = Code;
			plSpt.Desc = Desc;
			plSpt.Rate = Rate;
			}

		public void Fill(EquipmentSupportingEventDoc plSpt)
			{
			plSpt.Code = Code;
			plSpt.Desc = Desc;
			plSpt.Rate = Rate;
			}


		/// <summary>
		/// Checks in a fixed order and stops at the first difference. A code difference sets
		/// codeDifferent, a difference in any of the three rates sets needsReprice, and a
		/// description difference returns true with both flags false. Example: equal codes, Rate
		/// 1.10 on both sides and RSRBreakoutRate 1.20 against RestRate 1.25 give true with
		/// needsReprice set, and the descriptions are never looked at. Rates are compared with
		/// exact equality.
		/// </summary>
		public static bool IsDifferent(SuppEventDoc projSpt, LaborSupportingEventDoc plSpt,
				out bool codeDifferent, out bool needsReprice)
			{
			needsReprice = false;
			codeDifferent = false;
			if (projSpt.Code != plSpt.Code)
				return (codeDifferent = true);
			if (projSpt.Rate != plSpt.Rate)
				return (needsReprice = true);
			if (projSpt.RSRBreakoutRate != plSpt.RestRate)
				return (needsReprice = true);
			if (projSpt.NewConstructionRate != plSpt.TotalRate)
				return (needsReprice = true);
			if (projSpt.Desc != plSpt.Desc)
				return true;
			if (projSpt.RSRBreakoutDesc != plSpt.RestDesc)
				return true;
			if (projSpt.NewConstructionDesc != plSpt.TotalDesc)
				return true;
			return false;
			}

		/// <summary>
		/// Works only when the codes match; otherwise it returns false and changes nothing.
		/// Descriptions are copied unless priceFieldsOnly is set, and all three rates always go to
		/// pl.SetRates together with notify and keepItemUnitPrices.
		/// </summary>
		public static bool ModifyPL(PriceList pl, SuppEventDoc projSpt, LaborSupportingEventDoc plSpt,
				bool priceFieldsOnly, PriceList.SupportingEventModifyProgressNotify notify, bool keepItemUnitPrices)
			{
			if (projSpt.Code != plSpt.Code)
				return false;
			if (!priceFieldsOnly)
				{
				plSpt.Desc = projSpt.Desc;
				plSpt.RestDesc = projSpt.RSRBreakoutDesc;
				plSpt.TotalDesc = projSpt.NewConstructionDesc;
				}
			pl.SetRates(plSpt, notify, projSpt.Rate, projSpt.RSRBreakoutRate, projSpt.NewConstructionRate, keepItemUnitPrices);
			return true;
			}
		
		/// <summary>
		/// Checks only code, Rate and Desc, in that order, with the same flag rules as the labor
		/// overload.
		/// </summary>
		public static bool IsDifferent(SuppEventDoc projSpt, MaterialSupportingEventDoc plSpt,
				out bool codeDifferent, out bool needsReprice)
			{
			needsReprice = false;
			codeDifferent = false;
			if (projSpt.Code != plSpt.Code)
				return (codeDifferent = true);
			if (projSpt.Rate != plSpt.Rate)
				return (needsReprice = true);
			if (projSpt.Desc != plSpt.Desc)
				return true;
			return false;
			}

		/// <summary>
		/// Same contract as the labor ModifyPL, with the single rate passed to pl.SetRate.
		/// </summary>
		public static bool ModifyPL(PriceList pl, SuppEventDoc projSpt, MaterialSupportingEventDoc plSpt,
				bool priceFieldsOnly, PriceList.SupportingEventModifyProgressNotify notify, bool keepItemUnitPrices)
			{
			if (projSpt.Code != plSpt.Code)
				return false;
			if (!priceFieldsOnly)
				plSpt.Desc = projSpt.Desc;
			pl.SetRate(plSpt, notify, projSpt.Rate, keepItemUnitPrices);
			return true;
			}
		
		public static bool IsDifferent(SuppEventDoc projSpt, EquipmentSupportingEventDoc plSpt,
				out bool codeDifferent, out bool needsReprice)
			{
			needsReprice = false;
			codeDifferent = false;
			if (projSpt.Code != plSpt.Code)
				return (codeDifferent = true);
			if (projSpt.Rate != plSpt.Rate)
				return (needsReprice = true);
			if (projSpt.Desc != plSpt.Desc)
				return true;
			return false;
			}

		/// <summary>
		/// Same as the material overload, for an equipment event.
		/// </summary>
		public static bool ModifyPL(PriceList pl, SuppEventDoc projSpt, EquipmentSupportingEventDoc plSpt,
				bool priceFieldsOnly, PriceList.SupportingEventModifyProgressNotify notify, bool keepItemUnitPrices)
			{
			if (projSpt.Code != plSpt.Code)
				return false;
			if (!priceFieldsOnly)
				plSpt.Desc = projSpt.Desc;
			pl.SetRate(plSpt, notify, projSpt.Rate, keepItemUnitPrices);
			return true;
			}
		
		/// <summary>
		/// Element and attribute names; RSRFactorDesc and RSRFactorRate have none of their own and
		/// use desc and rate.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SUPP_EVENT");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		private static readonly XMLTag ATTR_DIV = XMLTagStrings.GetTag("div");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private static readonly XMLTag ATTR_REF_ID = XMLTagStrings.GetTag("refID");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag("rate");
		private static readonly XMLTag ATTR_IS_HOMEOWNER = XMLTagStrings.GetTag("isHomeowner");
		private static readonly XMLTag ATTR_REST_DESC = XMLTagStrings.GetTag("restDesc");
		private static readonly XMLTag ATTR_REST_RATE = XMLTagStrings.GetTag("restRate");
		private static readonly XMLTag ATTR_TOTAL_DESC = XMLTagStrings.GetTag("totalDesc");
		private static readonly XMLTag ATTR_TOTAL_RATE = XMLTagStrings.GetTag("totalRate");
		}
	}
