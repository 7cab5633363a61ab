/*
 * Converts equipment components between three shapes: the price-list EquipmentComponentDoc, the
 * project ComponentDoc in division "E", and this transfer document. CreateFromPL and
 * CreateFromEquProj build a transfer copy through the FillFrom methods, and WriteToEquPL and
 * WriteToEquProj push its fields back the other way. IsDifferent and ModifyPL work directly on a
 * project and price-list pair without a transfer object: the first detects a change and the second
 * applies it to the price list. Match compares two transfer copies, checking the unit price here
 * before handing over to TransferComponentDoc.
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
using EquipmentComponentDoc=Ixrerio.Data.PLDoc.EquipmentComponentDoc;
namespace Ixrerio.Busi.Transfer
{
[ClassCertified(NoMonetaryCalculations=true)]
public partial class TransferEquipmentComponentDoc:TransferComponentDoc
{
	/// <summary>
	/// Element tag for this kind, passed to the base by the parameterless and parent constructors
	/// and returned by EleTag.
	/// </summary>
	internal static readonly XMLTag TAG_ID=XMLTagStrings.GetTag("ECMP");

	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::TransferEquipmentComponentDoc
	//-----------------------------------------------------
	public TransferEquipmentComponentDoc()
		: base(TAG_ID)
	{
	}
	//-----------------------------------------------------
	//-----------------------------------------------------
	public TransferEquipmentComponentDoc([NotNull] TransferEquipmentComponentDoc peer)
		: base(peer)
	{
	}
	//-----------------------------------------------------
	public TransferEquipmentComponentDoc([NotNull] XactDoc parent)
		: base(parent,TAG_ID)
	{
	}
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::CreateFromPL
	//-----------------------------------------------------
	[NotNull]
	public static TransferEquipmentComponentDoc CreateFromPL([NotNull] EquipmentComponentDoc plEquCmp)
	{
		TransferEquipmentComponentDoc cmp=new TransferEquipmentComponentDoc();
		cmp.FillFromEquPL(plEquCmp);
		return cmp;
	}

	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::CreateFromEquProj
	//-----------------------------------------------------
	public static TransferEquipmentComponentDoc CreateFromEquProj([NotNull] ComponentDoc projCmp,ItemFlags flags)
	{
		// Only project components in division "E" are converted; any other division yields null,
		// so callers must check the result, unlike CreateFromPL, which always returns a new
		// object.
		if(projCmp.Div=="E")
		{
			TransferEquipmentComponentDoc cmp=new TransferEquipmentComponentDoc();
			cmp.FillFromEquProj(projCmp,flags);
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
			// Fixed, unlike the labor class, whose division follows an attribute; WriteToEquProj
			// requires the same value on the project side.
			return "E";
		}		
	}
	#endregion
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::Assign
	//-----------------------------------------------------
	public void Assign([NotNull] TransferEquipmentComponentDoc peer)
	{
		base.Assign(peer);
	}
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::FillFromEquPL
	//-----------------------------------------------------
	public void FillFromEquPL([NotNull] EquipmentComponentDoc plCmp)
	{
		// Copies the fields one for one; the price list's UnitPrice maps to UnitPrice here, while
		// the project side stores the same value as Base.
		this.Code=plCmp.Code;
		this.Desc=plCmp.Desc;
		this.Unit=plCmp.Unit;
		this.UnitPrice=plCmp.UnitPrice;
		this.Taxable=plCmp.Taxable;
		this.Tags=plCmp.Tags;
	}
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::WriteToEquPL
	//-----------------------------------------------------
	public void WriteToEquPL([NotNull] PriceList pl,[NotNull] EquipmentComponentDoc plCmp)
	{
		// The code goes through the price list's setter rather than a direct assignment, while the
		// other fields are set on plCmp itself.
		pl.SetEquipmentComponentCode(plCmp,Code);
		plCmp.Desc=Desc;
		plCmp.Unit=Unit;
		plCmp.UnitPrice=UnitPrice;
		plCmp.Taxable=Taxable;
		plCmp.Tags=Tags;
	}
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::FillFromEquProj
	//-----------------------------------------------------
	public void FillFromEquProj([NotNull] ComponentDoc projCmp,ItemFlags flags)
	{
		// With MinimalComponentQty set, Code, Desc and Unit are not copied and keep their current
		// values (the defaults on a new instance); price, PriceModified, Taxable, RefID and Tags
		// are copied either way.
		if((flags&ItemFlags.MinimalComponentQty)==0)
		{
			Code=projCmp.Code;
			Desc=projCmp.Desc;
			Unit=projCmp.Unit;
		}
		// The project's Base is the unit price; WriteToEquProj maps it back the same way.
		UnitPrice=projCmp.Base;
		PriceModified=projCmp.PriceModified;
		Taxable=projCmp.Taxable;
		RefID=projCmp.ID;
		Tags=projCmp.Tags;
	}
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::WriteToEquProj
	//-----------------------------------------------------
	public void WriteToEquProj([NotNull] ComponentDoc projCmp)
	{
		// An empty division means the project component has none yet, so it is set to "E" through
		// ParentLessDiv; any other division than "E" throws before any field is written, so a
		// mismatch leaves projCmp unchanged.
		string div=projCmp.Div;
		if(div.Length==0)
		{
			div="E";
			projCmp.ParentLessDiv=div;
		}
		else
		{
			if(div!="E")
			{
				throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
			}
		}

		projCmp.Code=Code;

		projCmp.Desc=Desc;
		projCmp.Unit=Unit;
		projCmp.Base=UnitPrice;
		projCmp.PriceModified=PriceModified;
		projCmp.Taxable=Taxable;
		projCmp.Tags=Tags;
	}
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::IsDifferent
	//-----------------------------------------------------
	public static bool IsDifferent([NotNull] ComponentDoc projCmp,[NotNull] EquipmentComponentDoc plCmp,out bool codeDifferent,out bool needsReprice)
	{
		// Fields are checked in a fixed order and the first difference returns, so at most one of
		// codeDifferent and needsReprice is true; a new code with a new price reports
		// codeDifferent only.
		needsReprice=false;
		codeDifferent=false;
		if(projCmp.Code!=plCmp.Code)
		{
			codeDifferent=true;
			return true;
		}
		// Only a unit price change asks for a reprice; description, taxable or unit changes return
		// true with both out flags false. Values are compared with != here, not with
		// SysMath.CompareDoubles as in Match.
		if(projCmp.Base!=plCmp.UnitPrice)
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
		if(projCmp.Unit!=plCmp.Unit)
		{
			return true;
		}
		return false;
	}
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::ModifyPL
	//-----------------------------------------------------
	public static bool ModifyPL
		(
		[NotNull] ComponentDoc projCmp,
		[NotNull] PriceList pl,
		[NotNull] EquipmentComponentDoc plCmp,
		bool priceFieldsOnly,
		PriceList.ComponentModifyProgressNotify notify,
		bool keepItemUnitPrices
		)
	{
		// A code mismatch returns false before any field of plCmp is touched.
		if(projCmp.Code!=plCmp.Code)
		{
			return false;
		}
		// priceFieldsOnly skips the descriptive fields; the price is written in both cases.
		if(!priceFieldsOnly)
		{
			plCmp.Desc=projCmp.Desc;
			plCmp.Taxable=projCmp.Taxable;
			plCmp.Unit=projCmp.Unit;
		}
		// The price goes through the price list together with notify and keepItemUnitPrices,
		// rather than by plain assignment as in WriteToEquPL.
		pl.SetUnitPrice(plCmp,notify,projCmp.Base,keepItemUnitPrices);
		return true;
	}
	//-----------------------------------------------------
	// TransferEquipmentComponentDoc::Match
	//-----------------------------------------------------
	public override ItemFlags Match(TransferComponentDoc peer,ItemFlags flags,out bool priceDifference)
	{
		// The cast assumes peer is also an equipment component; another kind throws
		// InvalidCastException.
		TransferEquipmentComponentDoc tCmp=(TransferEquipmentComponentDoc)peer;
		// A unit price difference is reported as ItemFlags.Components with priceDifference set,
		// and the base comparison is skipped; otherwise priceDifference comes from base.Match.
		if(SysMath.CompareDoubles(UnitPrice,tCmp.UnitPrice)!=0)
		{
			priceDifference=true;
			return ItemFlags.Components;
		}
		ItemFlags componentDifference=base.Match(peer,flags,out priceDifference);
		if(componentDifference!=ItemFlags.MatchOK)
		{
			return componentDifference;
		}
		return ItemFlags.MatchOK;
	}
}
}
