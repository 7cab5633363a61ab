/*
 * Does the same merge as for item tags, applied to units: price list units overwrite embedded
 * units of equal name in place, and are appended otherwise.
 */
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Busi.EDPL.EmbeddedPriceList
{
    public class UpdatesUnits
    {
        public static void UpdateUnits(IPLDoc plDoc, IEmbeddedPLDoc embeddedPLDoc)
        {
            var plDocUnits = embeddedPLDoc.Units.Items;

            // Indices stay valid through the loop because entries are only replaced or appended.
            // Appended units are not added to the map, so two new units with one name are both
            // appended.
            var plDocUnitHash = plDocUnits.Select((unit, index) => new {
                Index = index,
                PriceListUnit = unit}).
                ToDictionary(properties => properties.PriceListUnit.Name);

            var priceListUnits = plDoc.Units.Items;

            foreach (var priceListUnit in priceListUnits)
            {
                var name = priceListUnit.Name;
                if (plDocUnitHash.ContainsKey(name))
                {
                    var index = plDocUnitHash[name].Index;
                    plDocUnits[index] = priceListUnit; // update units
                }
                else // add unit
                {
                    plDocUnits.Add(priceListUnit);
                }
            }
        }
    }
}
