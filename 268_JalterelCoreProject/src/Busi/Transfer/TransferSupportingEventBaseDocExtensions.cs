/*
 * Maps and compares supporting-event transfer records, which are labor, material or equipment
 * entries carrying a price-list id, code, description and rates. Records are filled either from a
 * project supporting event or from a price-list entry. Labor records carry two extra
 * description/rate pairs, and GetRate picks among the three rates using a labor component's
 * efficiency. EqualsIgnoringID and CopyTo are the pair the collection extensions use to copy
 * records and to find duplicates.
 */
using System;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    using Extensions.ProjDoc.SuppEvent;

    public static class TransferSupportingEventBaseDocExtensions
    {
        /// <summary>
        /// A labor record read with a labor component returns the Normal, Rest or Total rate. It
        /// returns 0 for any other component or efficiency. Non-labor records always return the
        /// plain Rate.
        /// </summary>
        public static double GetRate(this ITransferSupportingEventBaseDoc doc, ITransferComponentDoc component)
        {
            if (doc is ITransferLaborSupportingEventDoc lborSptDoc)
            {
                if (component is ITransferLaborComponentDoc lborComp)
                {
                    // Normal reads the plain Rate, which both GetPropertiesFromProject and the
                    // labor GetFromPL set.
                    switch (lborComp.LaborEfficiency)
                    {
                        case Pricelist.LaborEfficienciesType.Normal: return doc.Rate;
                        case Pricelist.LaborEfficienciesType.Rest: return doc.RSRBreakoutRate;
                        case Pricelist.LaborEfficienciesType.Total: return doc.NewConstructionRate;
                    }
                }
                return 0;
            }

            return doc.Rate;
        }

        public static void GetPropertiesFromProject(this ITransferSupportingEventBaseDoc doc, ISuppEventDoc projSuppEventDoc)
        {
            doc.Code = projSuppEventDoc.Code;
            doc.PLId = projSuppEventDoc.PLId;
            doc.Desc = projSuppEventDoc.Desc;
            doc.Rate = projSuppEventDoc.Rate;
            doc.RefID = projSuppEventDoc.ID;

            // The breakout and new-construction pairs are filled only for contractor or homeowner
            // labor; for other kinds they keep whatever the record already held.
            if (projSuppEventDoc.IsContractorLabor() || projSuppEventDoc.IsHomeownerLabor())
            {
                doc.RSRBreakoutDesc = projSuppEventDoc.RSRBreakoutDesc;
                doc.RSRBreakoutRate = projSuppEventDoc.RSRBreakoutRate;
                doc.NewConstructionDesc = projSuppEventDoc.NewConstructionDesc;
                doc.NewConstructionRate = projSuppEventDoc.NewConstructionRate;
            }
        }

        /// <summary>
        /// Compares every field CopyTo copies except ID, so two records differing only in ID count
        /// as the same entry; the rates are compared as doubles with exact equality.
        /// </summary>
        public static bool EqualsIgnoringID(this ITransferSupportingEventBaseDoc doc, ITransferSupportingEventBaseDoc other)
        {
            bool retVal = (doc.Code == other.Code) &&
                    (doc.PLId == other.PLId) &&
                    (doc.Desc == other.Desc) &&
                    (doc.Rate == other.Rate) &&
                    (doc.RefID == other.RefID) &&
                    (doc.RSRFactorDesc == other.RSRFactorDesc) &&
                    (doc.RSRBreakoutDesc == other.RSRBreakoutDesc) &&
                    (doc.RSRBreakoutRate == other.RSRBreakoutRate) &&
                    (doc.NewConstructionDesc == other.NewConstructionDesc) &&
                    (doc.NewConstructionRate == other.NewConstructionRate);

            return retVal;
        }

        /// <summary>
        /// Unlike EqualsIgnoringID, this copies ID as well.
        /// </summary>
        public static void CopyTo(this ITransferSupportingEventBaseDoc source, ITransferSupportingEventBaseDoc dest)
        {
            dest.ID = source.ID;
            dest.PLId = source.PLId;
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
        /// The caller supplies the instance through createFunc, typically a collection's
        /// CreateItem. The price list's Rest pair becomes the RSR breakout pair and Total becomes
        /// new construction, matching the efficiency mapping in GetRate.
        /// </summary>
        public static ITransferLaborSupportingEventDoc GetFromPL(Pricelist.ILaborSupportingEventDoc plSpt, Func<ITransferLaborSupportingEventDoc> createFunc)
        {
            var data = createFunc();
            data.PLId = plSpt.IdString;
            data.Code = plSpt.Code;
            data.Desc = plSpt.Desc;
            data.Rate = plSpt.Rate;
            data.RSRBreakoutDesc = plSpt.RestDesc;
            data.RSRBreakoutRate = plSpt.RestRate;
            data.NewConstructionDesc = plSpt.TotalDesc;
            data.NewConstructionRate = plSpt.TotalRate;
            return data;
        }

        public static ITransferMaterialSupportingEventDoc GetFromPL(Pricelist.IMaterialSupportingEventDoc plSpt, Func<ITransferMaterialSupportingEventDoc> createFunc)
        {
            var data = createFunc();
            data.PLId = plSpt.IdString;
            data.Code = plSpt.Code;
            data.Desc = plSpt.Desc;
            data.Rate = plSpt.Rate;
            return data;
        }

        public static ITransferEquipmentSupportingEventDoc GetFromPL(Pricelist.IEquipmentSupportingEventDoc plSpt, Func<ITransferEquipmentSupportingEventDoc> createFunc)
        {
            var data = createFunc();
            data.PLId = plSpt.IdString;
            data.Code = plSpt.Code;
            data.Desc = plSpt.Desc;
            data.Rate = plSpt.Rate;
            return data;
        }
    }
}
