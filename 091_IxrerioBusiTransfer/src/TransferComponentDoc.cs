using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;


namespace Ixrerio.Busi.Transfer
{
// **************************************************************************************************
// TransferComponentDoc
//
// This is a generic cost estimate component. These are not stored on their own, except as temporary
// clipboard items. Lists of these are stored in the Component collection of CostBasisDoc.
// **************************************************************************************************

[Core.Sys.ClassCertified(NoMonetaryCalculations = true)]
public abstract partial class TransferComponentDoc : Core.Sys.XactDoc
  {
  // Workers Comp type attributes           
  private const string ATTR_VALUE_WCT_PERCENT = "%";
  /// <summary>
  /// These two strings are the stored form of WorkersCompType. Changing them makes existing
  /// documents fall back to Percent when read.
  /// </summary>
  private const string ATTR_VALUE_WCT_AMOUNT = "$";

  //************************************************************************************************
  // DEFINITIONS: Document attributes
  //************************************************************************************************
  private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
  private static readonly XMLTag ATTR_BASE = XMLTagStrings.GetTag("base");
  private static readonly XMLTag ATTR_MARKUP = XMLTagStrings.GetTag("markup");
  private static readonly XMLTag ATTR_CONTENTS_FLAG = XMLTagStrings.GetTag("cFlag");
  private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
  private static readonly XMLTag ATTR_REF_ID = XMLTagStrings.GetTag("refID");
  private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
  private static readonly XMLTag ATTR_PRICE_MODIFIED = XMLTagStrings.GetTag("priceModified");
  private static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
  private static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag("tax");
  private static readonly XMLTag ATTR_TAXABLE_IS_DEFAULT = XMLTagStrings.GetTag("taxIsDefault");
  /// <summary>
  /// Shares the "base" tag with ATTR_BASE, so UnitPrice and Base read and write the same stored
  /// value; setting one overwrites the other.
  /// </summary>
  private static readonly XMLTag ATTR_UNIT_PRICE = XMLTagStrings.GetTag("base");
  private static readonly XMLTag ATTR_NON_CONTRACTOR_SUPPLIED = XMLTagStrings.GetTag("ncs");
  private static readonly XMLTag ATTR_BSC_QTY = XMLTagStrings.GetTag("bscQty");
  private static readonly XMLTag ATTR_BSC_DESC = XMLTagStrings.GetTag("bscDesc");
  private static readonly XMLTag ATTR_FRINGE_BENEFITS_PERCENT = XMLTagStrings.GetTag("fbPer");
  private static readonly XMLTag ATTR_FRINGE_BENEFITS_AMOUNT = XMLTagStrings.GetTag("fbAmt");
  private static readonly XMLTag ATTR_WORKERS_COMP_TYPE = XMLTagStrings.GetTag("wcType");
  private static readonly XMLTag ATTR_WORKERS_COMP_AMOUNT = XMLTagStrings.GetTag("wcAmt");
  private static readonly XMLTag ATTR_GEN_LIABILITY_PERCENT = XMLTagStrings.GetTag("glPer");
  private static readonly XMLTag ATTR_TAGS = XMLTagStrings.GetTag("tags");

  //************************************************************************************************
  // CONSTRUCTORS
  //************************************************************************************************

  protected TransferComponentDoc(XMLTag tag)
    : base(tag)
  {
  }

  protected TransferComponentDoc([NotNull] TransferComponentDoc peer)
    : base((XactDoc) peer)
  {
  }

  protected TransferComponentDoc([NotNull] XactDoc parent, XMLTag tag)
    : base(parent, tag)
  {
  }

  //************************************************************************************************
  // PROPERTIES
  //************************************************************************************************

  // Type of component -- Material, Labor, Equipment, or L=H
  [NotNull]
  public abstract string Div { get; }


  // Autonumber. Used for identifying unsorted components, mainly for the cost estimate tree.
  // e.g. this is what TreeNodeComponent links to.
  // ID's are stable. This is used to keep track of the link between a cost estimate component and the 
  // matching project component.
  public int ID
  { get { return ReadInt(ATTR_ID); } }



  [NotNull]
  public string Code
    {
    // Holds the code without any div prefix; the Fill methods pass it on through SetRawCode for
    // that reason.
    get { return ReadString(ATTR_CODE); }
    set
      {
      Write(ATTR_CODE, value);
      // Code is the sort key among sibling components, so the position is updated right after the
      // write.
      ResortPositionFromStringAttribute(ATTR_CODE);
      }
    }


  // The original component ID from the PL.
  public int RefID
  {
    get { return ReadInt(ATTR_REF_ID); }
    set { Write(ATTR_REF_ID, value); }
  }

  // This is the human-readable name.
  [NotNull]
  public string Desc
  {
    get { return ReadString(ATTR_DESC); }
    set { Write(ATTR_DESC, value); }
  }

  // Indicates whether we wrote a unit price on this component. If blank, the price comes from 
  // the price list.
  public bool PriceModified
  {
    get { return ReadBool(ATTR_PRICE_MODIFIED); }
    set { Write(ATTR_PRICE_MODIFIED, value); }
  }

  // Units in which the component is measured. For example, "CY".
  [NotNull]
  public string Unit
  {
    get { return ReadString(ATTR_UNIT); }
    set { Write(ATTR_UNIT, value); }
  }

  // Indicates whether the component is taxable. Components are taxable by default unless they're
  // overridden. Empty value means the component's tax flag hasn't been set.
  public bool Taxable
  {
    get { return ReadBool(ATTR_TAXABLE); }
    // An empty value counts as significant, so a written false is kept apart from a flag that was
    // never set.
    set { WriteEmptyIsSig(ATTR_TAXABLE, value); }
  }

  // indicates whether the component's taxable flag is set by default.  At time of writing,
  // default values are written for newly created labor components and then inherited by HCE
  // labor comptments copied from FH.
  public bool TaxableIsDefault
  {
    get { return ReadBool(ATTR_TAXABLE_IS_DEFAULT); }
    // Written the same way as Taxable, so an explicit false survives and is not treated as unset.
    set { WriteEmptyIsSig(ATTR_TAXABLE_IS_DEFAULT, value); }
  }


  /// <summary>
  /// Flag to indicate what types of contents this component will bring in when assigned.
  /// </summary>
  [NotNull]
  public string[] ContentsFlag
    {
      // An empty attribute gives a one-element array holding an empty string, never an empty
      // array.
      get
        {
          return ReadString(ATTR_CONTENTS_FLAG).Split(',');
        }
      // Joins with "," and no space, so the stored form differs from the ", " separator the
      // summaries describe.
      set
        {
          Write(ATTR_CONTENTS_FLAG, string.Join(",", value));
        }
    }

  /// <summary>
  /// A non-breaking (", ") comma separated list of flags that identifies what types of contents that
  /// this component will include when assigned.
  /// </summary>
  public string ContentsFlagString
  {
    get { return ReadString(ATTR_CONTENTS_FLAG); }
  }

  /// <summary>
  /// A non-breaking (", ") comma separated list of tags that is used to describe the component
  /// </summary>
  [NotNull]
  public string Tags
  {
    get { return ReadString(ATTR_TAGS); }
    set { Write(ATTR_TAGS, value); }
  }

  // Cost per unit.
  public double UnitPrice
  {
    get { return ReadDouble(ATTR_UNIT_PRICE); }
    set { Write(ATTR_UNIT_PRICE, value); }
  }

  public bool ContractorSupplied
  {
    // Stored inverted as "ncs", so a component with no attribute reads as contractor supplied.
    get { return !ReadBool(ATTR_NON_CONTRACTOR_SUPPLIED); }
    set { Write(ATTR_NON_CONTRACTOR_SUPPLIED, !value); }
  }

  // Base cost for Labor and Equipment, or base unit quantity for 
  // Materials
  public double Base
  {
    get { return ReadDouble(ATTR_BASE); }
    set { Write(ATTR_BASE, value); }
  }

  // Markup percent (Labor only)
  public double Markup
  {
    get { return ReadDouble(ATTR_MARKUP); }
    set { Write(ATTR_MARKUP, value); }
  }

  // For labor components, this is the quantity of the BSC item that the labor includes.
  // Usually set to 0 or 1 (0 = No BSC required for the labor item).
  public double BSCQty
  {
    get { return ReadDouble(ATTR_BSC_QTY); }
    set { Write(ATTR_BSC_QTY, value); }
  }

  // For labor components, this is the description of the BSC item that the labor 
  // includes.
  public string BSCDesc
  {
    get { return ReadString(ATTR_BSC_DESC); }
    set { Write(ATTR_BSC_DESC, value); }
  }


  // The percent of this labor component's burden that consists of fringe benefits.
  public double FringeBenefitsPercent
  {
    get { return ReadDouble(ATTR_FRINGE_BENEFITS_PERCENT); }
    set { Write(ATTR_FRINGE_BENEFITS_PERCENT, value); }
  }

  // The amount added to burden that represents fringe benefits.  
  public double FringeBenefitsAmount
  {
    get { return ReadDouble(ATTR_FRINGE_BENEFITS_AMOUNT); }
    set { Write(ATTR_FRINGE_BENEFITS_AMOUNT, value); }
  }

  /// <summary>
  /// The manner in which the burden for worker's compensation should be calculated.
  /// </summary>
  public WorkersCompType WorkersCompType
  {
    // Any stored value other than "$", including an empty or missing attribute, reads as Percent.
    get
      {
      string wtcVal = ReadString(ATTR_WORKERS_COMP_TYPE);
      switch (wtcVal)
        {
        case ATTR_VALUE_WCT_PERCENT:
          return WorkersCompType.Percent;
        case ATTR_VALUE_WCT_AMOUNT:
          return WorkersCompType.Amount;
        default:
          return WorkersCompType.Percent;
        }        
    }
    // Enum values other than Percent and Amount write nothing and leave the stored type unchanged.
    set
      {
      switch (value)
        {
        case WorkersCompType.Percent:
          Write(ATTR_WORKERS_COMP_TYPE, ATTR_VALUE_WCT_PERCENT);
          break;
        case WorkersCompType.Amount:
          Write(ATTR_WORKERS_COMP_TYPE, ATTR_VALUE_WCT_AMOUNT);
          break;
        }
    }
  }

  /// <summary>
  /// Amount to be added to the burden related to worker's compensation.
  /// </summary>
  public double WorkersCompAmount
  {
    get { return ReadDouble(ATTR_WORKERS_COMP_AMOUNT); }
    set { Write(ATTR_WORKERS_COMP_AMOUNT, value); }
  }

  /// <summary>
  /// General liability percent to be added to burden amount.
  /// </summary>
  public double GeneralLiabilityPercent
  {
    get { return ReadDouble(ATTR_GEN_LIABILITY_PERCENT); }
    set { Write(ATTR_GEN_LIABILITY_PERCENT, value); }
  }

  //************************************************************************************************
  // METHODS
  //************************************************************************************************

  internal void SetID(int id)
  {
  // The ID links a cost estimate component to its project component, so it has to stay stable once
  // assigned.
  Write(ATTR_ID, id);
  }

  /// <summary>
  /// Calculates the burden for a labor component using fringe benefits percent and amounts and fixed amounts from workers compensation and general liability percents.
  /// </summary>
  /// <param name="cmp"></param>
  /// <returns></returns>
  public static double ComputeLabBur([NotNull] TransferLaborComponentDoc cmp)
  {
    // Uses the component's own burden tax multiplier. The overload below takes the multiplier from
    // a price list instead, so the two can give different results for the same component.
    return Calculate.CmpLabBrd(cmp.Base,
                                cmp.GetBurdenTaxAccum(),
                                cmp.WorkersCompType,
                                cmp.WorkersCompAmount,
                                cmp.FringeBenefitsAmount,
                                cmp.FringeBenefitsPercent,
                                cmp.GeneralLiabilityPercent);
  }

  /// <summary>
  /// Returns the calculated burden amount for a labor component using the PriceList's BurdenTaxAccum multiplier.
  /// </summary>
  /// <param name="cmp">The component from which the base is pulled and the burden components.</param>
  /// <returns>The calculated burden amount.</returns>
  public static double ComputeLabBur([NotNull] TransferLaborComponentDoc cmp, [NotNull] PriceList pl)
  {
    double wrkDollars = cmp.Base;
    return Calculate.CmpLabBrd(wrkDollars,
                                pl.BurdenTaxAccum,
                                cmp.WorkersCompType,
                                cmp.WorkersCompAmount,
                                cmp.FringeBenefitsAmount,
                                cmp.FringeBenefitsPercent,
                                cmp.GeneralLiabilityPercent);
  }

  // Checks other TransferComponentDocs to see if this one matches. This ignores defaults.
  public virtual ItemFlags Match([NotNull]TransferComponentDoc peer, ItemFlags flags, out bool priceDifferent)
    {
    // Default priceDifferent
    priceDifferent = false;

    // Compares only identity and tax fields; price, base, markup and burden fields are ignored.
    // The flags argument is not read, and priceDifferent always stays false here.
    if (Div != peer.Div
     || Code != peer.Code
     || Desc != peer.Desc
     || Unit != peer.Unit
     || Taxable != peer.Taxable)
      {
      // Any difference among these five fields reports the whole component as mismatched.
      return ItemFlags.Components;
      }
    return ItemFlags.MatchOK;
    }




  // Fill this document using component in an active PL, based on objType and code.
  public ErrorStatus FillFromPL([NotNull]PriceList pl, string div, string code, LaborEfficienciesType labEff)
    {
    // A div that matches none of the three branches leaves this document unchanged and still
    // returns Success.
    if (div == Core.Data.DivType.LaborCode)
      {
      LaborComponentDoc cmpDoc;
      // A missing code returns an error status. A div that does not fit this document's concrete
      // type throws instead.
      if (!pl.GetLaborComponent(code, out cmpDoc))
        {
          return ErrorStatus.ComponentNotFound;
        }
      TransferLaborComponentDoc thisLabor = this as TransferLaborComponentDoc;
      if (thisLabor != null)
        {
          thisLabor.FillFromLabPL(cmpDoc, labEff, pl);
        }
      else
        {
          // Reached when, for example, a material transfer doc is asked to fill from a labor
          // component.
          throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
        }
      }
    else if (div == Core.Data.DivType.MaterialCode)
      {
      MaterialComponentDoc cmpDoc;
      if (!pl.GetMaterialComponent(code, out cmpDoc))
        {
          return ErrorStatus.ComponentNotFound;
        }
      TransferMaterialComponentDoc thisMat = this as TransferMaterialComponentDoc;
      if (thisMat != null)
        {
          thisMat.FillFromMatPL(cmpDoc);
        }
      else
        {
        throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
        }
      }
    else if (div == Core.Data.DivType.EquipmentCode)
      {
      EquipmentComponentDoc cmpDoc;
      if (!pl.GetEquipmentComponent(code, out cmpDoc))
        {
          return ErrorStatus.ComponentNotFound;
        }
      TransferEquipmentComponentDoc thisEqu = this as TransferEquipmentComponentDoc;
      if (thisEqu != null)
        {
          thisEqu.FillFromEquPL(cmpDoc);
        }
      else
        {
        throw new Exception(RS.IXRERIO_XFR_DIV_TYPE_MISMATCH);
        }
      }

    return ErrorStatus.Success;
    }


  /// <summary>
  /// Both the labor and the homeowner div create a labor component. IsHomeowner is true only for
  /// the homeowner div. An unknown div returns null.
  /// </summary>
  public static TransferComponentDoc Create(string div)
    {
      switch (div)
      {
        case Core.Data.DivType.MaterialCode:
          return new TransferMaterialComponentDoc();
        case Core.Data.DivType.EquipmentCode:
          return new TransferEquipmentComponentDoc();
        case Core.Data.DivType.LaborCode:
          {
            // In this branch div is the labor value, so IsHomeowner is always false.
            return new TransferLaborComponentDoc
              { IsHomeowner = div == Core.Data.DivType.HomeownerLaborCode };
          }
        case Core.Data.DivType.HomeownerLaborCode:
          {
            // In this branch div is the homeowner value, so IsHomeowner is always true.
            return new TransferLaborComponentDoc
              { IsHomeowner = div == Core.Data.DivType.HomeownerLaborCode };
          }
      }
    return null;
    }

  /// <summary>
  /// Returns null when the component is none of the three known kinds. Only the labor branch needs
  /// the price list, for its labor efficiency type and burden values.
  /// </summary>
  public static TransferComponentDoc CreateFromPL(ComponentDoc component, [NotNull] PriceList pl)
    {
    if (component is MaterialComponentDoc)
      {
      return TransferMaterialComponentDoc.CreateFromPL((MaterialComponentDoc) component);  
      }
    if (component is LaborComponentDoc)
      {
      return TransferLaborComponentDoc.CreateFromPL((LaborComponentDoc) component,
                                                    pl.PLDoc.LaborEfficienciesType,
                                                    pl);
      }
    if (component is EquipmentComponentDoc)
      {
      return TransferEquipmentComponentDoc.CreateFromPL((EquipmentComponentDoc) component);
      }
    return null;    
    }

  public static TransferComponentDoc CreateFromProj([NotNull] Ixrerio.Data.ProjDoc.ComponentDoc component)
    {
    return CreateFromProj(component, ItemFlags.None);
    }

  /// <summary>
  /// Homeowner components are created through the labor path. An unknown Div returns null.
  /// </summary>
  public static TransferComponentDoc CreateFromProj([NotNull] Ixrerio.Data.ProjDoc.ComponentDoc component, ItemFlags flags)
    {
    switch (component.Div)
      {
      case Core.Data.DivType.MaterialCode:
        return TransferMaterialComponentDoc.CreateFromMatProj(component, flags);
      case Core.Data.DivType.LaborCode:
      case Core.Data.DivType.HomeownerLaborCode:
        return TransferLaborComponentDoc.CreateFromLabProj(component, flags);
      case Core.Data.DivType.EquipmentCode:
        return TransferEquipmentComponentDoc.CreateFromEquProj(component, flags);
      }
    return null;
    }

  // Write the TransferComponentDoc out into a project component
  public void WriteToProj([NotNull] Ixrerio.Data.ProjDoc.ComponentDoc projCmp)
    {
    // Dispatches on the runtime type, not on Div. A subclass outside these three throws.
    if (this is TransferLaborComponentDoc)
      {
      ((TransferLaborComponentDoc) this).WriteToLabProj(projCmp);
      }
    else if (this is TransferMaterialComponentDoc)
      {
      ((TransferMaterialComponentDoc) this).WriteToMatProj(projCmp);
      }
    else if (this is TransferEquipmentComponentDoc)
      {
      ((TransferEquipmentComponentDoc) this).WriteToEquProj(projCmp);
      }
    else
      {
      throw new Exception(RS.IXRERIO_XFR_UNKNOWN_DERIVED_CLASS);
      }
    }

  /// <summary>
  /// Copies only the fields a material component holds. Base, markup and the burden fields are not
  /// transferred.
  /// </summary>
  public void Fill([NotNull] MaterialComponentDoc cmpDoc)
    {
    // the code is already stripped of any div specification, so use
    // SetRawCode()
    cmpDoc.SetRawCode(Code);
    cmpDoc.Desc = Desc;
    cmpDoc.Taxable = Taxable;
    cmpDoc.Unit = Unit;
    cmpDoc.ContractorSupplied = ContractorSupplied;
    cmpDoc.UnitPrice = UnitPrice;
    }

  /// <summary>
  /// Equipment has no contractor-supplied flag, so only the shared fields are copied.
  /// </summary>
  public void Fill([NotNull] EquipmentComponentDoc cmpDoc)
    {
    cmpDoc.SetRawCode(Code);
    cmpDoc.Desc = Desc;
    cmpDoc.Taxable = Taxable;
    cmpDoc.Unit = Unit;
    cmpDoc.UnitPrice = UnitPrice;
    }

  /// <summary>
  /// The raw setters copy the stored burden values as they are. UnitPrice is not copied, because
  /// the labor price comes from base, markup and burden.
  /// </summary>
  public void Fill([NotNull] LaborComponentDoc cmpDoc)
    {
    cmpDoc.SetRawCode(Code);
    cmpDoc.Desc = Desc;
    cmpDoc.Taxable = Taxable;
    cmpDoc.Unit = Unit;
    
    cmpDoc.BSCDesc = BSCDesc;
    cmpDoc.BSCQty = BSCQty;
    cmpDoc.SetRawFringeBenefitsAmount(FringeBenefitsAmount);
    cmpDoc.SetRawFringeBenefitsPercent(FringeBenefitsPercent);
    cmpDoc.SetRawGeneralLiabilityPercent(GeneralLiabilityPercent);
    cmpDoc.SetRawLabBase(Base);
    cmpDoc.SetRawLabMarkup(Markup);
    cmpDoc.SetRawWorkersCompType(WorkersCompType);
    cmpDoc.SetRawWorkersCompAmount(WorkersCompAmount);
    }

  public bool HasTag(string tag)
  {
    // The existence check keeps a component without a tags attribute from matching any tag, even
    // an empty one.
    return AttributeExists(ATTR_TAGS) && SysString.StringListContainsString(Tags, tag);
  }

  }
}
