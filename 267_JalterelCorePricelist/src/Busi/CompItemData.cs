namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// pricelist grid item info used for cell level data binds
    /// </summary>
    public class CompItemData
    {
        //fields
        private string _unit;

        //properties
        public string Div { get; set; }
        /// <summary>
        /// Plain data row for a pricelist grid cell.
        /// </summary>
        public string Code { get; set; }
        public string Description { get; set; }
        public string Cat { get; set; }
        /// <summary>
        /// Write-only: the unit is stored but no member of this class exposes it.
        /// </summary>
        public string Unit { set => _unit = value; }
        public double UnitCost { get; set; }

        #region constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="div">division code</param>
        /// <param name="code">component code</param>
        /// <param name="desc">component description</param>
        /// <param name="cat">component category</param>
        /// <param name="unit">component unit</param>
        /// <param name="unitCost">component unit cost</param>
        public CompItemData(string div, string code, string desc, string cat, string unit,
            double unitCost)
        {
            this.Div = div;
            this.Code = code;
            this.Description = desc;
            this.Cat = cat;
            this.Unit = unit;
            this.UnitCost = unitCost;
        }

        #endregion
    }
}
