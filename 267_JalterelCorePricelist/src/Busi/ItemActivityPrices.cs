using Jalterel.Core.Pricelist.Calculations;
namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// stores the prices of an activity in an item
    /// either calculated by the pricing engine or read in from the pl xml
    /// </summary>
    public class ItemActivityPrices
    {
        public ItemActivityPrices()
        {

        }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="peer">instance to copy from</param>
        public ItemActivityPrices(ItemActivityPrices peer)
        {
            // All values are copied; the result shares no state with peer.
            this.LaborBase = peer.LaborBase;
            this.LaborMarkup = peer.LaborMarkup;
            this.LaborBurden = peer.LaborBurden;
            this.IsLaborFromAssemblies = peer.IsLaborFromAssemblies;

            this.MaterialCS = peer.MaterialCS;
            this.MaterialNCS = peer.MaterialNCS;
            this.IsMaterialFromAssemblies = peer.IsMaterialFromAssemblies;

            this.Equipment = peer.Equipment;
            this.IsEquipmentFromAssemblies = peer.IsEquipmentFromAssemblies;

            this.MarketConditions = peer.MarketConditions;
        }

        #region properties

        // labor
        public double LaborBase { get; set; }
        public double LaborMarkup { get; set; }
        public double LaborBurden { get; set; }
        /// <summary>
        /// Derived each read from the three labor parts, so it is not stored or copied.
        /// </summary>
        public double Labor
        {
            get => Calculate.Lab(LaborBase, LaborMarkup, LaborBurden);
        }
        public bool IsLaborFromAssemblies { get; set; }

        // materials
        public double MaterialCS { get; set; }
        public double MaterialNCS { get; set; }
        /// <summary>
        /// Derived from the CS and NCS parts via Calculate.Mat.
        /// </summary>
        public double Material
        {
            get => Calculate.Mat(MaterialCS, MaterialNCS);
        }
        public bool IsMaterialFromAssemblies { get; set; }

        // equipment
        public double Equipment { get; set; }
        public bool IsEquipmentFromAssemblies { get; set; }

        // market conditions
        public double MarketConditions { get; set; }

        // total hard costs
        public double HardCosts
        {
            get => Calculate.HC(Labor, Material, Equipment);
        }

        // total cost of activity
        public double Total
        {
            // Chain: labor and material feed HardCosts with equipment, which then combines with
            // market conditions.
            get => Calculate.ItemActUnitPrice(HardCosts, MarketConditions);
        }
        #endregion

        #region operator overloads
        /// <summary>
        /// operator + declared to sum components of two ItemActivityPrices
        /// </summary>
        /// <param name="p1">lhs component</param>
        /// <param name="p2">rhs component</param>
        /// <returns>resulting sum of components of lhs and rhs</returns>
        public static Busi.ItemActivityPrices operator +(ItemActivityPrices p1, ItemActivityPrices p2)
        {
            // Only the stored amounts are summed; the IsXFromAssemblies flags are left false in
            // the result. Either operand being null throws.
            return new ItemActivityPrices()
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
        #endregion
    }

}
