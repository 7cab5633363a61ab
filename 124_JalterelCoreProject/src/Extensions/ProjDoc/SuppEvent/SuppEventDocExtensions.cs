using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent
{
    /// <summary>
    /// Extension methods for SuppEventDoc objects
    /// </summary>
    public static class SuppEventDocExtensions
    {
        /// <summary>
        /// Copy all the supplement values to a supp event doc.
        /// </summary>
        public static void CopyTo(this ISuppEventDoc source, ISuppEventDoc dest)
        {
            // PLId and ID are copied too, so a clone added to another collection keeps the
            // source's ID unless the caller reassigns it.
            dest.PLId = source.PLId;
            dest.ID = source.ID;
            dest.Code = source.Code;
            dest.Desc = source.Desc;
            dest.Rate = source.Rate;

            // The RSR and new-construction fields are copied for every supplement type, even
            // though only contractor labor reads them through GetRate and GetDesc.
            dest.RSRBreakoutDesc = source.RSRBreakoutDesc;
            dest.RSRBreakoutRate = source.RSRBreakoutRate;

            dest.NewConstructionDesc = source.NewConstructionDesc;
            dest.NewConstructionRate = source.NewConstructionRate;
        }

        /// <summary>
        /// Compares and sorts the supplement amongst its peers in the same collection
        /// </summary>
        public static int Compare(this ISuppEventDoc doc, ISuppEventDoc peer)
        {
            // Base
            var comp = string.CompareOrdinal(doc.Code, peer.Code);
            // Ordering is code, then description, then rate, then the RSR and new-construction
            // pairs; ordinal string comparison keeps it culture-independent.
            if (comp != 0) return comp;

            comp = string.CompareOrdinal(doc.Desc, peer.Desc);
            if (comp != 0) return comp;

            // Rates are doubles, so two rates that differ only by rounding still compare as
            // unequal.
            comp = doc.Rate.CompareTo(peer.Rate);
            if (comp != 0) return comp;

            // RSR
            comp = string.CompareOrdinal(doc.RSRBreakoutDesc, peer.RSRBreakoutDesc);
            if (comp != 0) return comp;

            comp = doc.RSRBreakoutRate.CompareTo(peer.RSRBreakoutRate);
            if (comp != 0) return comp;

            // New
            comp = string.CompareOrdinal(doc.NewConstructionDesc, peer.NewConstructionDesc);
            if (comp != 0) return comp;

            comp = doc.NewConstructionRate.CompareTo(peer.NewConstructionRate);
            if (comp != 0) return comp;

            // Zero means every compared field matches; PLId and ID are not compared, so two
            // supplements with different IDs can still compare equal.
            return 0;
        }

        /// <summary>
        /// Clone a supplement to another estimate doc
        /// </summary>
        public static ISuppEventDoc Clone(this ISuppEventDoc eventDoc, ISuppEventsDoc eventsDoc)
        {
            // The type tests run in the same order as GetDiv; a supplement that matches none of
            // the four interfaces yields null and nothing is created.
            ISuppEventDoc clone = null;
            if (IsContractorLabor(eventDoc))
            {
                // CreateItem only builds the item; this method never adds it to the collection, so
                // the caller must add it.
                clone = eventsDoc.ContractorLabSuppEvents.CreateItem();
            }
            else if (IsHomeownerLabor(eventDoc))
            {
                clone = eventsDoc.HomeownerLabSuppEvents.CreateItem();
            }
            else if (IsEquipment(eventDoc))
            {
                clone = eventsDoc.EquSuppEvents.CreateItem();
            }
            else if (IsMaterial(eventDoc))
            {
                clone = eventsDoc.MatSuppEvents.CreateItem();
            }

            if (clone != null)
            {
                // Copy the settings
                eventDoc.CopyTo(clone);
            }

            return clone;
        }

        /// <summary>
        /// Returns whether the supplement is a contractor supplement type
        /// </summary>
        public static bool IsContractorLabor(this ISuppEventDoc eventDoc)
        {
            return eventDoc is IContractorLabSuppEventDoc;
        }

        /// <summary>
        /// Returns whether the supplement is a homeowner supplement type
        /// </summary>
        public static bool IsHomeownerLabor(this ISuppEventDoc eventDoc)
        {
            return eventDoc is IHomeownerLabSuppEventDoc;
        }

        /// <summary>
        /// Returns whether the supplement is a material supplement type
        /// </summary>
        public static bool IsMaterial(this ISuppEventDoc eventDoc)
        {
            return eventDoc is IMatSuppEventDoc;
        }

        /// <summary>
        /// Returns whether the supplement is a equipment supplement type
        /// </summary>
        public static bool IsEquipment(this ISuppEventDoc eventDoc)
        {
            return eventDoc is IEquSuppEventDoc;
        }

        /// <summary>
        /// Returns the one-letter division key that Get on the events doc switches on: L contractor
        /// labor, H homeowner labor, E equipment, M material, or empty for any other type.
        /// </summary>
        public static string GetDiv(this ISuppEventDoc doc)
        {
            if (doc.IsContractorLabor())
            {
                return "L";
            }
            if (doc.IsHomeownerLabor())
            {
                return "H";
            }
            if (doc.IsEquipment())
            {
                return "E";
            }
            if (doc.IsMaterial())
            {
                return "M";
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the rate of a corresponding event for a specific labor efficiency type
        /// </summary>
        public static double GetRate(this ISuppEventDoc doc, LaborEfficienciesType type)
        {
            // Only contractor labor keeps separate rates per efficiency mode; every other type
            // returns the base Rate whatever mode is asked for.
            if (doc.IsContractorLabor() == false)
            {
                return doc.Rate;
            }

            switch (type)
            {
                case LaborEfficienciesType.RSRWithFactor:
                    return doc.Rate;
                case LaborEfficienciesType.RSRWithBreakout:
                    return doc.RSRBreakoutRate;
                case LaborEfficienciesType.NewConstruction:
                    return doc.NewConstructionRate;
                default:
                    // An efficiency value outside the three known modes reads as a zero rate
                    // rather than throwing.
                    return 0;
            }
        }

        /// <summary>
        /// Puts the rate of a corresponding event for a specific labor efficiency type
        /// </summary>
        public static void PutRate(this ISuppEventDoc doc, LaborEfficienciesType type, double rate)
        {
            // Non-contractor supplements always take the base Rate, so the mode argument is
            // ignored for them.
            if (doc.IsContractorLabor() == false)
            {
                doc.Rate = rate;
            }
            else
            {
                // An unknown mode leaves every rate unchanged.
                switch (type)
                {
                    case LaborEfficienciesType.RSRWithFactor:
                        doc.Rate = rate;
                        break;
                    case LaborEfficienciesType.RSRWithBreakout:
                        doc.RSRBreakoutRate = rate;
                        break;
                    case LaborEfficienciesType.NewConstruction:
                        doc.NewConstructionRate = rate;
                        break;
                }
            }
        }

        /// <summary>
        /// Puts the description of a corresponding event for a specific labor efficiency type
        /// </summary>
        public static void PutDesc(this ISuppEventDoc doc, LaborEfficienciesType type, string desc)
        {
            if (doc.IsContractorLabor() == false)
            {
                doc.Desc = desc;
            }
            else
            {
                // An unknown mode leaves every description unchanged.
                switch (type)
                {
                    case LaborEfficienciesType.RSRWithFactor:
                        doc.Desc = desc;
                        break;
                    case LaborEfficienciesType.RSRWithBreakout:
                        doc.RSRBreakoutDesc = desc;
                        break;
                    case LaborEfficienciesType.NewConstruction:
                        doc.NewConstructionDesc = desc;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the description of a corresponding event for a specific labor efficiency type
        /// </summary>
        public static string GetDesc(this ISuppEventDoc doc, LaborEfficienciesType type)
        {
            if (doc.IsContractorLabor() == false)
            {
                return doc.Desc;
            }

            switch (type)
            {
                case LaborEfficienciesType.RSRWithFactor:
                    return doc.Desc;
                case LaborEfficienciesType.RSRWithBreakout:
                    return doc.RSRBreakoutDesc;
                case LaborEfficienciesType.NewConstruction:
                    return doc.NewConstructionDesc;
                default:
                    // An unknown mode reads as an empty description rather than null.
                    return "";
            }
        }
    }
}
