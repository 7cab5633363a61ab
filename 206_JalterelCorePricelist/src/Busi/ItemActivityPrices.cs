/*
 * Holds the stored price components of one item activity and derives the labor, material,
 * hard-cost and total figures from them through Calculate on every read. Values flow upward: the
 * labor and material parts feed Labor and Material, those plus Equipment feed HardCosts, and
 * HardCosts with MarketConditions feeds Total. Instances can be copied or combined with +.
 */
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Pricelist.Busi
{
    public class ItemActivityPrices
    {

        public ItemActivityPrices()
        { }

        /// <summary>
        /// Copies every stored component and flag; the derived values need no copying because they
        /// are recomputed from these.
        /// </summary>
        public ItemActivityPrices(ItemActivityPrices peer)
        {
            LaborBase = peer.LaborBase;
            LaborMarkup = peer.LaborMarkup;
            LaborBurden = peer.LaborBurden;
            IsLaborFromAssemblies = peer.IsLaborFromAssemblies;
            MaterialCS = peer.MaterialCS;
            MaterialNCS = peer.MaterialNCS;
            IsMaterialFromAssemblies = peer.IsMaterialFromAssemblies;
            Equipment = peer.Equipment;
            IsEquipmentFromAssemblies = peer.IsEquipmentFromAssemblies;
            MarketConditions = peer.MarketConditions;
        }

        public double LaborBase { get; set; }

        public double LaborMarkup { get; set; }

        public double LaborBurden { get; set; }

        /// <summary>
        /// Labor is not set property so is not settable using labor
        /// </summary>
        public double Labor
        {
            get
            {
                return Calculate.Lab(LaborBase, LaborMarkup, LaborBurden);
            }
        }

        public bool IsLaborFromAssemblies { get; set; }

        public double MaterialCS { get; set; }

        public double MaterialNCS { get; set; }

        /// <summary>
        /// Read-only, like Labor; change MaterialCS or MaterialNCS to move it.
        /// </summary>
        public double Material
        {
            get
            {
                return Calculate.Mat(MaterialCS, MaterialNCS);
            }
        }

        public bool IsMaterialFromAssemblies { get; set; }

        public double Equipment { get; set; }

        public bool IsEquipmentFromAssemblies { get; set; }

        public double MarketConditions { get; set; }

        public double HardCosts
        {
            get
            {
                return Calculate.HC(Labor, Material, Equipment);
            }
        }

        /// <summary>
        /// Reads the whole chain afresh, so a change to any stored component shows up here at once.
        /// </summary>
        public double Total
        {
            get
            {
                return Calculate.ItemActUnitPrice(HardCosts, MarketConditions);
            }
        }

        /// <summary>
        /// Adds each stored component pair by pair and leaves the IsLaborFromAssemblies,
        /// IsMaterialFromAssemblies and IsEquipmentFromAssemblies flags at false. The derived
        /// values of the sum are recomputed from the summed components, not added together.
        /// </summary>
        public static ItemActivityPrices operator +(ItemActivityPrices p1, ItemActivityPrices p2)
        {
            return new ItemActivityPrices
            {
                LaborBase = p1.LaborBase + p2.LaborBase,
                LaborMarkup = p1.LaborMarkup + p2.LaborMarkup,
                LaborBurden = p1.LaborBurden + p2.LaborBurden,
                MaterialCS = p1.MaterialCS + p2.MaterialCS,
                MaterialNCS = p1.MaterialNCS + p2.MaterialNCS,
                Equipment = p1.Equipment + p2.Equipment,
                MarketConditions = p1.MarketConditions + p2.MarketConditions
            };
        }
    }
}
