/*
 * Reads, fills, copies and compares transfer supporting-event docs. A labor event carries three
 * rate and description pairs, and the component's LaborEfficiency selects one of them; other
 * events use Rate and Desc. Docs are filled either from a project supporting event or, through
 * GetFromPL with a caller-supplied factory, from a price-list event.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent;
using Jalterel.Core.Project.ProjDoc;
using System;

namespace Jalterel.Core.Project.Busi.Transfer
{
  public static class TransferSupportingEventBaseDocExtensions
  {
    /// <summary>
    /// A labor event never falls back to Rate. If the component is not a labor component, or its
    /// efficiency is none of the three listed, the result is 0. A non-labor event returns Rate
    /// whatever the component. For example, a labor event with a NewConstruction component gives
    /// NewConstructionRate.
    /// </summary>
    public static double GetRate(this ITransferSupportingEventBaseDoc doc, ITransferComponentDoc component)
    {
      if (doc is ITransferLaborSupportingEventDoc)
      {
        var laborComponentDoc = component as ITransferLaborComponentDoc;

        if (laborComponentDoc != null)
          switch (laborComponentDoc.LaborEfficiency)
          {
            case LaborEfficienciesType.RSRWithFactor:
              return doc.RSRFactorRate;
            case LaborEfficienciesType.RSRWithBreakout:
              return doc.RSRBreakoutRate;
            case LaborEfficienciesType.NewConstruction:
              return doc.NewConstructionRate;
          }

        return 0;
      }
      return doc.Rate;
    }

    /// <summary>
    /// Unlike GetRate, a labor event paired with a non-labor component falls back to Desc. An
    /// unmatched efficiency on a labor component gives an empty string.
    /// </summary>
    public static string GetDesc(this ITransferSupportingEventBaseDoc doc, ITransferComponentDoc component)
    {
      if (doc is ITransferLaborSupportingEventDoc && component is ITransferLaborComponentDoc)
        switch ((component as ITransferLaborComponentDoc).LaborEfficiency)
        {
          case LaborEfficienciesType.RSRWithFactor:
            return doc.RSRFactorDesc;
          case LaborEfficienciesType.RSRWithBreakout:
            return doc.RSRBreakoutDesc;
          case LaborEfficienciesType.NewConstruction:
            return doc.NewConstructionDesc;
          default:
            return "";
        }

      return doc.Desc;
    }

    /// <summary>
    /// Same selection as the component overload, but with the efficiency passed directly. Non-labor
    /// events always return Desc.
    /// </summary>
    public static string GetDesc(this ITransferSupportingEventBaseDoc doc, LaborEfficienciesType type)
    {
      if (doc is ITransferLaborSupportingEventDoc)
        switch (type)
        {
          case LaborEfficienciesType.RSRWithFactor:
            return doc.RSRFactorDesc;
          case LaborEfficienciesType.RSRWithBreakout:
            return doc.RSRBreakoutDesc;
          case LaborEfficienciesType.NewConstruction:
            return doc.NewConstructionDesc;
          default:
            return "";
        }

      return doc.Desc;
    }

    /// <summary>
    /// RSR breakout and new-construction values are copied only for contractor or homeowner labor;
    /// otherwise they keep their previous values. The RSR factor fields, ID and PLId are not
    /// touched.
    /// </summary>
    public static void GetPropertiesFromProject(this ITransferSupportingEventBaseDoc doc, ISuppEventDoc projSuppEventDoc)
    {
        doc.Code = projSuppEventDoc.Code;
        doc.Desc = projSuppEventDoc.Desc;
        doc.Rate = projSuppEventDoc.Rate;

        doc.RefID = projSuppEventDoc.ID;

        if (projSuppEventDoc.IsContractorLabor() || projSuppEventDoc.IsHomeownerLabor())
        {
          doc.RSRBreakoutDesc = projSuppEventDoc.RSRBreakoutDesc;
          doc.RSRBreakoutRate = projSuppEventDoc.RSRBreakoutRate;

          doc.NewConstructionDesc = projSuppEventDoc.NewConstructionDesc;
          doc.NewConstructionRate = projSuppEventDoc.NewConstructionRate;
        }
    }

    /// <summary>
    /// Compares with exact ==, including doubles, and excludes ID and PLId.
    /// </summary>
    public static bool EqualsIgnoringID(this ITransferSupportingEventBaseDoc doc, ITransferSupportingEventBaseDoc other)
    {
      return
        doc.Code == other.Code &&
        doc.Desc == other.Desc &&
        doc.Rate == other.Rate && 
        doc.RefID == other.RefID &&
        doc.RSRFactorDesc == other.RSRFactorDesc &&
        doc.RSRBreakoutDesc == other.RSRBreakoutDesc &&
        doc.RSRBreakoutRate == other.RSRBreakoutRate &&
        doc.NewConstructionDesc == other.NewConstructionDesc &&
        doc.NewConstructionRate == other.NewConstructionRate;
    }

    /// <summary>
    /// Copies ID as well, but not PLId, so dest keeps its own PLId.
    /// </summary>
    public static void CopyTo(this ITransferSupportingEventBaseDoc source, ITransferSupportingEventBaseDoc dest)
    {
      dest.ID = source.ID;
      dest.Code = source.Code;
      dest.Desc = source.Desc;
      dest.Rate = source.Rate;
      dest.RefID = source.RefID;
      dest.RSRFactorDesc = source.RSRFactorDesc;
      dest.RSRBreakoutDesc = source.RSRBreakoutDesc;
      dest.RSRBreakoutRate = source.RSRBreakoutRate;
      dest.NewConstructionDesc = source.NewConstructionDesc;
      dest.NewConstructionRate = source.NewConstructionRate;
    }



    /// <summary>
    /// The factory decides which collection or owner the new doc belongs to. The price list's Rest
    /// pair maps to RSR breakout and its Total pair to new construction. The RSR factor fields and
    /// ID are left unset.
    /// </summary>
    public static ITransferLaborSupportingEventDoc GetFromPL(ILaborSupportingEventDoc plSpt, Func<ITransferLaborSupportingEventDoc> createFunc)
    {
      var newSpt = createFunc();

      newSpt.PLId = plSpt.IdString;
      newSpt.Code = plSpt.Code;
      newSpt.Desc = plSpt.Desc;
      newSpt.Rate = plSpt.Rate;
      newSpt.RSRBreakoutDesc = plSpt.RestDesc;
      newSpt.RSRBreakoutRate = plSpt.RestRate;
      newSpt.NewConstructionDesc = plSpt.TotalDesc;
      newSpt.NewConstructionRate = plSpt.TotalRate;

      return newSpt;
    }

    /// <summary>
    /// Only PLId, Code, Desc and Rate are filled, and GetRate and GetDesc use just Rate and Desc
    /// for non-labor events.
    /// </summary>
    public static ITransferMaterialSupportingEventDoc GetFromPL(IMaterialSupportingEventDoc plSpt, Func<ITransferMaterialSupportingEventDoc> createFunc)
    {
      var newSpt = createFunc();

      newSpt.PLId = plSpt.IdString;
      newSpt.Code = plSpt.Code;
      newSpt.Desc = plSpt.Desc;
      newSpt.Rate = plSpt.Rate;

      return newSpt;
    }

    /// <summary>
    /// Like the material overload, this fills only PLId, Code, Desc and Rate and leaves ID to the
    /// caller.
    /// </summary>
    public static ITransferEquipmentSupportingEventDoc GetFromPL(IEquipmentSupportingEventDoc plSpt, Func<ITransferEquipmentSupportingEventDoc> createFunc)
    {
      var newSpt = createFunc();

      newSpt.PLId = plSpt.IdString;
      newSpt.Code = plSpt.Code;
      newSpt.Desc = plSpt.Desc;
      newSpt.Rate = plSpt.Rate;

      return newSpt;
    }
  }
}
