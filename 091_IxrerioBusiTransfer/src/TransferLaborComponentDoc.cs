/*
 * Converts labor components between the price-list LaborComponentDoc, the project ComponentDoc in
 * division "L" or "H", and this transfer document, whose division follows the IsHomeowner
 * attribute. The FillFrom and CreateFrom methods build a transfer copy, WriteToLabPL and
 * WriteToLabProj copy it back, and IsDifferent and ModifyPL compare or update a project and
 * price-list pair directly. Besides base and markup, the component carries fringe benefit, workers
 * comp, general liability and BSC fields, plus a burden tax list held in a lazily created child
 * document. Match compares two transfer copies on price, then on base fields, then optionally on
 * BSC info.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.Busi;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Monetary;
using ComponentDoc=Ixrerio.Data.ProjDoc.ComponentDoc;
using BurdenTaxesDoc=Ixrerio.Data.ProjDoc.BurdenTaxesDoc;
using BurdenTaxDoc=Ixrerio.Data.ProjDoc.BurdenTaxDoc;
using LaborComponentDoc=Ixrerio.Data.PLDoc.LaborComponentDoc;
namespace Ixrerio.Busi.Transfer
{
[ClassCertified(NoMonetaryCalculations=true)]
public partial class TransferLaborComponentDoc:TransferComponentDoc
{
	/// <summary>
	/// Element tag for labor components; the tags below name the attributes read and written by the
	/// properties further down.
	/// </summary>
	internal static readonly XMLTag TAG_ID=XMLTagStrings.GetTag("LCMP");
	private static readonly XMLTag ATTR_IS_HOMEOWNER=XMLTagStrings.GetTag("isHomeowner");

	internal static readonly XMLTag ATTR_BASE=XMLTagStrings.GetTag("base");
	internal static readonly XMLTag ATTR_MARKUP=XMLTagStrings.GetTag("markup");
	private static readonly XMLTag ATTR_BSC_APPLIES=XMLTagStrings.GetTag("bscApplies");
	private static readonly XMLTag ATTR_BSC_APPLIES_USER_ANSWER=XMLTagStrings.GetTag("bscAppliesUserAnswer");
	private static readonly XMLTag ATTR_BSC_QTY_MODIFIED=XMLTagStrings.GetTag("bscQtyModified");
	private static readonly XMLTag ATTR_LAB_EFF=XMLTagStrings.GetTag("labEff");

	/// <summary>
	/// Cache for the burden tax child document, built on first access to BurdenTaxes and dropped by
	/// DestroySubElements.
	/// </summary>
	private BurdenTaxesDoc _burdenTaxesDoc;
	//-----------------------------------------------------
	// TransferLaborComponentDoc::TransferLaborComponentDoc
	//-----------------------------------------------------
	public TransferLaborComponentDoc()
		: base(TAG_ID)
	{
	}
	//-----------------------------------------------------
	//-----------------------------------------------------
	public TransferLaborComponentDoc([NotNull] TransferLaborComponentDoc peer)
		: base(peer)
	{
	}
	//-----------------------------------------------------
	public TransferLaborComponentDoc([NotNull] XactDoc parent)
		: base(parent,TAG_ID)
	{
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::CreateFromPL
	//-----------------------------------------------------
	[NotNull]
	public static TransferLaborComponentDoc CreateFromPL([NotNull] LaborComponentDoc plCmp,LaborEfficienciesType labEff,[NotNull] PriceList pl)
	{
		TransferLaborComponentDoc cmp=new TransferLaborComponentDoc();
		cmp.FillFromLabPL(plCmp,labEff,pl);
		return cmp;
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::CreateFromLabProj
	//-----------------------------------------------------
	/// <summary>
	/// Создает копию компонента 
	/// </summary>
	public static TransferLaborComponentDoc CreateFromLabProj([NotNull] ComponentDoc projCmp,ItemFlags flags)
	{
		string div=projCmp.Div;
		// Both "L" and "H" divisions become labor copies, with FillFromLabProj setting IsHomeowner
		// for "H"; anything else returns null.
		if((div=="L")||(div=="H"))
		{
			TransferLaborComponentDoc cmp=new TransferLaborComponentDoc();
			cmp.FillFromLabProj(projCmp,flags);
			return cmp;
		}
		return null;
	}
	//-----------------------------------------------------
	//-----------------------------------------------------
	protected override XMLTag EleTag
	{
		get {return TAG_ID;}
	}
	//-----------------------------------------------------
	#region *** Div ***
	//-----------------------------------------------------
	public override string Div
	{
		get
		{
			// Derived, not stored: IsHomeowner true gives "H", false gives "L".
			return IsHomeowner ? "H":"L";
		}
	}
	#endregion
	//-----------------------------------------------------
	#region *** IsHomeowner ***
	//-----------------------------------------------------
	public bool IsHomeowner
	{
		// Kept as an attribute under ATTR_IS_HOMEOWNER; Div and WriteToLabProj derive the division
		// from it.
		get {return ReadBool(ATTR_IS_HOMEOWNER);}
		set {Write(ATTR_IS_HOMEOWNER,value);}
	}
	#endregion
	//-----------------------------------------------------
	#region *** BSCApplies ***
	//-----------------------------------------------------
	public bool BSCApplies
	{
		// Filled only from the project component and written only back to it; FillFromLabPL and
		// WriteToLabPL do not touch it, and neither do the BSCAppliesUserAnswer and BSCQtyModified
		// flags below.
		get {return ReadBool(ATTR_BSC_APPLIES);}
		set {Write(ATTR_BSC_APPLIES,value);}
	}
	#endregion
	//-----------------------------------------------------
	#region *** BSCAppliesUserAnswer ***
	//-----------------------------------------------------
	public bool BSCAppliesUserAnswer
	{
		get {return ReadBool(ATTR_BSC_APPLIES_USER_ANSWER);}
		set {Write(ATTR_BSC_APPLIES_USER_ANSWER,value);}
	}
	#endregion
	//-----------------------------------------------------
	#region *** BSCQtyModified ***
	//-----------------------------------------------------
	public bool BSCQtyModified
	{
		get {return ReadBool(ATTR_BSC_QTY_MODIFIED);}
		set {Write(ATTR_BSC_QTY_MODIFIED,value);}
	}
	#endregion
	//-----------------------------------------------------
	#region *** LaborEfficiency ***
	//-----------------------------------------------------
	public LaborEfficienciesType LaborEfficiency
	{
		// Stored as an int attribute and cast back to the enum, so a stored number outside the
		// enum's members still comes back as that number.
		get {return(LaborEfficienciesType)ReadInt(ATTR_LAB_EFF);}
		set {Write(ATTR_LAB_EFF,(int)value);}
	}
	#endregion
	//-----------------------------------------------------
	// TransferLaborComponentDoc::BurdenTaxes
	//-----------------------------------------------------
	[NotNull]
	public BurdenTaxesDoc BurdenTaxes
	{
		get
		{
			// Created on first read with this document as parent, so the getter never returns
			// null.
			if(_burdenTaxesDoc==null)
			{
				_burdenTaxesDoc=new BurdenTaxesDoc(this);
			}
			return _burdenTaxesDoc;
		}
		set
		{
			// Assigning copies value's contents into this component's own child document through
			// Assign instead of storing the reference; reading BurdenTaxes first makes sure the
			// target exists.
			BurdenTaxes.Assign(value);
		}
	}

	//-----------------------------------------------------
	//-----------------------------------------------------
	public void Assign([NotNull] TransferLaborComponentDoc peer)
	{
		base.Assign(peer);
	}
	//-----------------------------------------------------
	//-----------------------------------------------------
	protected override void DestroySubElements()
	{
		// Dropping the cache makes the next BurdenTaxes read build a fresh child document.
		_burdenTaxesDoc=null;
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::FillFromLabPL
	//-----------------------------------------------------
	public void FillFromLabPL([NotNull] LaborComponentDoc plCmp,LaborEfficienciesType laborEffType,[NotNull] PriceList pl)
	{
		this.Code=plCmp.Code;
		this.Desc=plCmp.Desc;
		this.Unit=plCmp.Unit;
		// The price list keeps base and markup as LabBase and LabMarkup; they map to Base and
		// Markup here.
		this.Base=plCmp.LabBase;
		this.Markup=plCmp.LabMarkup;
		this.Taxable=plCmp.Taxable;
		this.BSCDesc=plCmp.BSCDesc;
		this.BSCQty=plCmp.BSCQty;
		// The efficiency comes from the caller, not from plCmp.
		this.LaborEfficiency=laborEffType;
		this.FringeBenefitsAmount=plCmp.FringeBenefitsAmount;
		this.FringeBenefitsPercent=plCmp.FringeBenefitsPercent;
		this.WorkersCompType=plCmp.WorkersCompType;
		this.WorkersCompAmount=plCmp.WorkersCompAmount;
		this.GeneralLiabilityPercent=plCmp.GeneralLiabilityPercent;
		this.Tags=plCmp.Tags;
		// Burden taxes come from the whole price list (pl.PLDoc), not from plCmp: each entry's
		// Type and Rate become a project BurdenTaxDoc, with Rate stored as Percent. An empty list
		// skips the loop and yields an empty set.
		BurdenTaxesDoc burdenTaxes=new BurdenTaxesDoc();
		Ixrerio.Data.PLDoc.BurdenTaxesDoc plBurdenTaxes=pl.PLDoc.BurdenTaxes;
		Ixrerio.Data.PLDoc.BurdenTaxDoc plBurdenTax;
		// GetFirst and GetNext walk the list and return false once no entry is left, so the
		// do-while body runs only after GetFirst has found one.
		if(plBurdenTaxes.GetFirst(out plBurdenTax))
		{
			do
			{
				BurdenTaxDoc burdenTax=new BurdenTaxDoc();
				burdenTax.Type=plBurdenTax.Type;
				burdenTax.Percent=plBurdenTax.Rate;
				burdenTaxes.Add(burdenTax);
			}
			while(plBurdenTaxes.GetNext(ref plBurdenTax));
		}
		// Goes through the BurdenTaxes setter, so the entries are copied into the owned child
		// document and the temporary one is not kept.
		this.BurdenTaxes=burdenTaxes;
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::GetBurdenTaxAccum
	//-----------------------------------------------------
	public double GetBurdenTaxAccum()
	{
		// Reads through BurdenTaxes, so a component with no taxes yet gets an empty child document
		// before AccumulatedRate is taken.
		return BurdenTaxes.AccumulatedRate;
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::WriteToLabPL
	//-----------------------------------------------------
	public void WriteToLabPL([NotNull] PriceList pl,[NotNull] LaborComponentDoc plCmp)
	{
		// Code, base, markup, fringe benefit, workers comp and general liability values go through
		// price-list setters; description, unit, taxable, BSC and tag values are set on plCmp
		// directly. Burden taxes and labor efficiency are not written here.
		pl.SetLaborComponentCode(plCmp,Code);
		plCmp.Desc=Desc;
		plCmp.Unit=Unit;
		pl.SetLaborComponentLabBase(plCmp,Base);
		pl.SetLaborComponentLabMarkup(plCmp,Markup);
		plCmp.Taxable=Taxable;
		plCmp.BSCDesc=BSCDesc;
		plCmp.BSCQty=BSCQty;
		pl.SetLaborComponentFringeBenefitsAmount(plCmp,FringeBenefitsAmount);
		pl.SetLaborComponentFringeBenefitsPercent(plCmp,FringeBenefitsPercent);
		pl.SetLaborComponentWorkersCompType(plCmp,WorkersCompType);
		pl.SetLaborComponentWorkersCompAmount(plCmp,WorkersCompAmount);
		pl.SetLaborComponentGeneralLiabilityPercent(plCmp,GeneralLiabilityPercent);
		plCmp.Tags=Tags;
	}

	//-----------------------------------------------------
	// TransferLaborComponentDoc::FillFromLabProj
	//-----------------------------------------------------
	public void FillFromLabProj([NotNull] ComponentDoc projCmp,ItemFlags flags)
	{
		// With MinimalComponentQty set, three groups are skipped: Code, Desc and Unit here, the
		// BSC fields below, and the burden taxes at the end; prices, the division flag, RefID,
		// fringe, workers comp and liability fields and Tags are copied either way.
		if((flags&ItemFlags.MinimalComponentQty)==0)
		{
			Code=projCmp.Code;
			Desc=projCmp.Desc;
			Unit=projCmp.Unit;
		}
		Base=projCmp.Base;
		Markup=projCmp.LabMarkup;
		PriceModified=projCmp.PriceModified;
		Taxable=projCmp.Taxable;
		if((flags&ItemFlags.MinimalComponentQty)==0)
		{
			BSCDesc=projCmp.BscDesc;
			BSCQty=projCmp.BscQty;
			BSCApplies=projCmp.BscApplies;
			BSCAppliesUserAnswer=projCmp.BscAppliesUserAnswer;
			BSCQtyModified=projCmp.BscQtyModified;
		}
		LaborEfficiency=projCmp.LaborEfficiency;
		// The division is folded into IsHomeowner; WriteToLabProj restores it only when the
		// project component has no division.
		IsHomeowner=projCmp.Div=="H";
		RefID=projCmp.ID;
		FringeBenefitsAmount=projCmp.FringeBenefitsAmount;
		FringeBenefitsPercent=projCmp.FringeBenefitsPercent;
		WorkersCompType=projCmp.WorkersCompType;
		WorkersCompAmount=projCmp.WorkersCompAmount;
		GeneralLiabilityPercent=projCmp.GeneralLiabilityPercent;
		if((flags&ItemFlags.MinimalComponentQty)==0)
		{
			// The setter copies projCmp's taxes into this document's own child rather than sharing
			// them.
			BurdenTaxes=projCmp.BurdenTaxes;
		}
		Tags=projCmp.Tags;
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::WriteToLabProj
	//-----------------------------------------------------
	public void WriteToLabProj([NotNull] ComponentDoc projCmp)
	{
		// An empty division is filled from IsHomeowner through ParentLessDiv. An existing "L" or
		// "H" is kept as is, even if it disagrees with IsHomeowner, and any other division throws
		// before any field is written.
		string div=projCmp.Div;
		if(div.Length==0)
		{
			div=IsHomeowner ? "H":"L";
			projCmp.ParentLessDiv=div;
		}
		else
		{
			if((div!="L")&&(div!="H"))
			{
				throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
			}
		}

		projCmp.Code=Code;

		projCmp.Desc=Desc;
		projCmp.Unit=Unit;
		projCmp.Base=Base;
		projCmp.LabMarkup=Markup;
		projCmp.PriceModified=PriceModified;
		projCmp.Taxable=Taxable;
		projCmp.BscDesc=BSCDesc;
		projCmp.BscQty=BSCQty;
		projCmp.BscApplies=BSCApplies;
		projCmp.BscAppliesUserAnswer=BSCAppliesUserAnswer;
		projCmp.LaborEfficiency=LaborEfficiency;
		projCmp.BscQtyModified=BSCQtyModified;
		projCmp.FringeBenefitsAmount=FringeBenefitsAmount;
		projCmp.FringeBenefitsPercent=FringeBenefitsPercent;
		projCmp.WorkersCompType=WorkersCompType;
		projCmp.WorkersCompAmount=WorkersCompAmount;
		projCmp.GeneralLiabilityPercent=GeneralLiabilityPercent;
		// Unlike WriteToLabPL, burden taxes and labor efficiency are carried back to the project
		// side.
		projCmp.BurdenTaxes=BurdenTaxes;
		projCmp.Tags=Tags;
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::IsDifferent
	//-----------------------------------------------------
	public static bool IsDifferent([NotNull] ComponentDoc projCmp,[NotNull] LaborComponentDoc plCmp,out bool codeDifferent,out bool needsReprice)
	{
		// The first difference wins in the listed order, so at most one out flag is set. Only base
		// and markup changes ask for a reprice: with the same code and base but markup 0.1 against
		// 0.2, the result is true with needsReprice true and codeDifferent false.
		needsReprice=false;
		codeDifferent=false;
		if(projCmp.Code!=plCmp.Code)
		{
			codeDifferent=true;
			return true;
		}
		if(projCmp.Base!=plCmp.LabBase)
		{
			needsReprice=true;
			return true;
		}
		if(projCmp.LabMarkup!=plCmp.LabMarkup)
		{
			needsReprice=true;
			return true;
		}
		if(projCmp.Desc!=plCmp.Desc)
		{
			return true;
		}
		if(projCmp.Taxable!=plCmp.Taxable)
		{
			return true;
		}
		if(projCmp.BscDesc!=plCmp.BSCDesc)
		{
			return true;
		}
		if(projCmp.BscQty!=plCmp.BSCQty)
		{
			return true;
		}
		if(projCmp.Unit!=plCmp.Unit)
		{
			return true;
		}
		// The fringe, workers comp and liability checks report a difference without a reprice.
		// Labor efficiency, the BSC flags and burden taxes are not compared.
		if(projCmp.FringeBenefitsAmount!=plCmp.FringeBenefitsAmount)
		{
			return true;
		}
		if(projCmp.FringeBenefitsPercent!=plCmp.FringeBenefitsPercent)
		{
			return true;
		}
		if(projCmp.WorkersCompType!=plCmp.WorkersCompType)
		{
			return true;
		}
		if(projCmp.WorkersCompAmount!=plCmp.WorkersCompAmount)
		{
			return true;
		}
		if(projCmp.GeneralLiabilityPercent!=plCmp.GeneralLiabilityPercent)
		{
			return true;
		}
		return false;
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::ModifyPL
	//-----------------------------------------------------
	public static bool ModifyPL
		(
		[NotNull] ComponentDoc projCmp,
		[NotNull] PriceList pl,
		[NotNull] LaborComponentDoc plCmp,
		bool priceFieldsOnly,
		PriceList.ComponentModifyProgressNotify notify,
		bool keepItemUnitPrices
		)
	{
		// A code mismatch returns false with plCmp unchanged.
		if(projCmp.Code!=plCmp.Code)
		{
			return false;
		}
		// priceFieldsOnly leaves description, taxable, BSC and unit values as they are; the
		// fringe, workers comp and liability values are not written in either case.
		if(!priceFieldsOnly)
		{
			plCmp.Desc=projCmp.Desc;
			plCmp.Taxable=projCmp.Taxable;
			plCmp.BSCDesc=projCmp.BscDesc;
			plCmp.BSCQty=projCmp.BscQty;
			plCmp.Unit=projCmp.Unit;
		}
		// Base and markup go to the price list together through SetCosts, along with notify and
		// keepItemUnitPrices.
		pl.SetCosts(plCmp,notify,projCmp.Base,projCmp.LabMarkup,keepItemUnitPrices);
		return true;
	}
	//-----------------------------------------------------
	// TransferLaborComponentDoc::Match
	//-----------------------------------------------------
	public override ItemFlags Match(TransferComponentDoc peer,ItemFlags flags,out bool priceDifference)
	{
		TransferLaborComponentDoc tCmp=(TransferLaborComponentDoc)peer;
		// A differing base or markup reports ItemFlags.Components with priceDifference set and
		// skips the base comparison.
		if(SysMath.CompareDoubles(Base,tCmp.Base)!=0||
			SysMath.CompareDoubles(Markup,tCmp.Markup)!=0)
		{
			priceDifference=true;
			return ItemFlags.Components;
		}
		ItemFlags componentDifference=base.Match(peer,flags,out priceDifference);
		if(componentDifference!=ItemFlags.MatchOK)
		{
			return componentDifference;
		}

		// BSC info is compared only when the caller asks for it with CalcComponentBSCInfo and
		// everything else matched; a BSCQty of 1 against 2 then returns ComponentBSCInfo, while
		// without that flag the same pair returns MatchOK.
		if((flags&ItemFlags.CalcComponentBSCInfo)>0)
		{
			if(BSCDesc!=tCmp.BSCDesc||SysMath.CompareDoubles(BSCQty,tCmp.BSCQty)!=0)
			{
				return ItemFlags.ComponentBSCInfo;
			}
		}
		return ItemFlags.MatchOK;
	}
}
}
