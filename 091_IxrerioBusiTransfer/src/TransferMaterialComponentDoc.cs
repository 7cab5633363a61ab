/*
 * Converts material components between the price-list MaterialComponentDoc, the project
 * ComponentDoc in division "M", and this transfer document. CreateFromPL and CreateFromMatProj
 * fill a new transfer copy, WriteToMatPL and WriteToMatProj copy it back, and IsDifferent and
 * ModifyPL compare or update a project and price-list pair directly. ContractorSupplied is treated
 * together with the unit price as price data in IsDifferent, ModifyPL and Match, and the contents
 * flag also counts as a price difference in Match.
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
using MaterialComponentDoc=Ixrerio.Data.PLDoc.MaterialComponentDoc;
namespace Ixrerio.Busi.Transfer
{
[ClassCertified(NoMonetaryCalculations=true)]
public partial class TransferMaterialComponentDoc:TransferComponentDoc
{
	/// <summary>
	/// Element tag for material components, used by the parameterless and parent constructors and
	/// by EleTag.
	/// </summary>
	internal static readonly XMLTag TAG_ID=XMLTagStrings.GetTag("CMP");

	//-----------------------------------------------------
	// TransferMaterialComponentDoc::TransferMaterialComponentDoc
	//-----------------------------------------------------
	public TransferMaterialComponentDoc()
		: base(TAG_ID)
	{
	}
	//-----------------------------------------------------
	//-----------------------------------------------------
	public TransferMaterialComponentDoc([NotNull] TransferMaterialComponentDoc peer)
		: base(peer)
	{
	}
	//-----------------------------------------------------
	public TransferMaterialComponentDoc([NotNull] XactDoc parent)
		: base(parent,TAG_ID)
	{
	}
	//-----------------------------------------------------
	// TransferMaterialComponentDoc::CreateFromPL
	//-----------------------------------------------------
	[NotNull]
	public static TransferMaterialComponentDoc CreateFromPL([NotNull] MaterialComponentDoc plCmp)
	{
		TransferMaterialComponentDoc cmp=new TransferMaterialComponentDoc();
		cmp.FillFromMatPL(plCmp);
		return cmp;
	}

	//-----------------------------------------------------
	// TransferMaterialComponentDoc::CreateFromMatProj
	//-----------------------------------------------------
	public static TransferMaterialComponentDoc CreateFromMatProj([NotNull] ComponentDoc projCmp,ItemFlags flags)
	{
		// Only division "M" is converted; any other division returns null.
		if(projCmp.Div=="M")
		{
			TransferMaterialComponentDoc cmp=new TransferMaterialComponentDoc();
			cmp.FillFromMatProj(projCmp,flags);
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
			// Fixed; WriteToMatProj requires the same value on the project side.
			return "M";
		}		
	}
	#endregion
	//-----------------------------------------------------
	// TransferMaterialComponentDoc::Assign
	//-----------------------------------------------------
	public void Assign([NotNull] TransferMaterialComponentDoc peer)
	{
		base.Assign(peer);
	}
	//-----------------------------------------------------
	// TransferMaterialComponentDoc::FillFromMatPL
	//-----------------------------------------------------
	public void FillFromMatPL([NotNull] MaterialComponentDoc plCmp)
	{
		this.Code=plCmp.Code;
		this.Desc=plCmp.Desc;
		this.Unit=plCmp.Unit;
		this.UnitPrice=plCmp.UnitPrice;
		this.Taxable=plCmp.Taxable;
		// The contents flag is moved through GetContentsFlag and SetContentsFlag on both sides,
		// whereas the comparisons use ContentsFlagString.
		this.ContractorSupplied=plCmp.ContractorSupplied;
		this.ContentsFlag=plCmp.GetContentsFlag();
		this.Tags=plCmp.Tags;
	}
	//-----------------------------------------------------
	// TransferMaterialComponentDoc::WriteToMatPL
	//-----------------------------------------------------
	public void WriteToMatPL([NotNull] PriceList pl,[NotNull] MaterialComponentDoc plCmp)
	{
		// Only the code goes through a price-list setter; the unit price and other fields are
		// assigned on plCmp directly, unlike ModifyPL, which sets the price through
		// pl.SetUnitPrice.
		pl.SetMaterialComponentCode(plCmp,Code);
		plCmp.Desc=Desc;
		plCmp.Unit=Unit;
		plCmp.UnitPrice=UnitPrice;
		plCmp.Taxable=Taxable;
		plCmp.ContractorSupplied=ContractorSupplied;
		plCmp.SetContentsFlag(ContentsFlag);
		plCmp.Tags=Tags;
	}

	//-----------------------------------------------------
	// TransferMaterialComponentDoc::FillFromMatProj
	//-----------------------------------------------------
	public void FillFromMatProj([NotNull] ComponentDoc projCmp,ItemFlags flags)
	{
		// MinimalComponentQty skips Code, Desc and Unit, leaving their current values; price,
		// ContractorSupplied, contents flag, RefID and Tags are copied either way.
		if((flags&ItemFlags.MinimalComponentQty)==0)
		{
			Code=projCmp.Code;
			Desc=projCmp.Desc;
			Unit=projCmp.Unit;
		}
		// The project's Base is the unit price; WriteToMatProj maps it back the same way.
		UnitPrice=projCmp.Base;
		PriceModified=projCmp.PriceModified;
		Taxable=projCmp.Taxable;
		ContractorSupplied=projCmp.ContractorSupplied;
		RefID=projCmp.ID;
		ContentsFlag=projCmp.GetContentsFlag();
		Tags=projCmp.Tags;
	}
	//-----------------------------------------------------
	// TransferMaterialComponentDoc::WriteToMatProj
	//-----------------------------------------------------
	public void WriteToMatProj([NotNull] ComponentDoc projCmp)
	{
		// An empty division is set to "M" through ParentLessDiv; any other division than "M"
		// throws before any field is written.
		string div=projCmp.Div;
		if(div.Length==0)
		{
			div="M";
			projCmp.ParentLessDiv=div;
		}
		else
		{
			if(div!="M")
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
		projCmp.ContractorSupplied=ContractorSupplied;
		projCmp.SetContentsFlag(ContentsFlag);
		projCmp.Tags=Tags;
	}

	//-----------------------------------------------------
	// TransferMaterialComponentDoc::IsDifferent
	//-----------------------------------------------------
	public static bool IsDifferent([NotNull] ComponentDoc projCmp,[NotNull] MaterialComponentDoc plCmp,out bool codeDifferent,out bool needsReprice)
	{
		// The first difference in order wins. Unit price and ContractorSupplied ask for a reprice,
		// while description, taxable, unit and contents flag differences return true with both out
		// flags false; with the same code and price but ContractorSupplied flipped, the result is
		// true with needsReprice true.
		needsReprice=false;
		codeDifferent=false;
		if(projCmp.Code!=plCmp.Code)
		{
			codeDifferent=true;
			return true;
		}
		if(projCmp.Base!=plCmp.UnitPrice)
		{
			needsReprice=true;
			return true;
		}
		if(projCmp.ContractorSupplied!=plCmp.ContractorSupplied)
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
		if(projCmp.ContentsFlagString!=plCmp.ContentsFlagString)
		{
			return true;
		}
		return false;
	}
	//-----------------------------------------------------
	// TransferMaterialComponentDoc::ModifyPL
	//-----------------------------------------------------
	public static bool ModifyPL
		(
		[NotNull] ComponentDoc projCmp,
		[NotNull] PriceList pl,
		[NotNull] MaterialComponentDoc plCmp,
		bool priceFieldsOnly,
		PriceList.ComponentModifyProgressNotify notify,
		bool keepItemUnitPrices
		)
	{
		// Returns false with plCmp untouched on a code mismatch.
		if(projCmp.Code!=plCmp.Code)
		{
			return false;
		}
		// priceFieldsOnly skips description, taxable and unit; ContractorSupplied is always passed
		// on with the price, and the contents flag is not written here.
		if(!priceFieldsOnly)
		{
			plCmp.Desc=projCmp.Desc;
			plCmp.Taxable=projCmp.Taxable;
			plCmp.Unit=projCmp.Unit;
		}
		pl.SetUnitPrice(plCmp,notify,projCmp.Base,projCmp.ContractorSupplied,keepItemUnitPrices);
		return true;
	}
	//-----------------------------------------------------
	// TransferMaterialComponentDoc::Match
	//-----------------------------------------------------
	public override ItemFlags Match(TransferComponentDoc peer,ItemFlags flags,out bool priceDifference)
	{
		TransferMaterialComponentDoc tCmp=(TransferMaterialComponentDoc)peer;
		// A differing unit price, ContractorSupplied or contents flag counts as a price difference
		// and returns ItemFlags.Components without the base comparison; the cast above assumes
		// peer is a material component.
		if(SysMath.CompareDoubles(UnitPrice,tCmp.UnitPrice)!=0||
			ContractorSupplied!=tCmp.ContractorSupplied||
			ContentsFlagString!=tCmp.ContentsFlagString)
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
