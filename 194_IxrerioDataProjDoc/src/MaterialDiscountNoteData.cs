namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// The information data for the material discount inspection result.
    /// </summary>
    public class MaterialDiscountNoteData
    {
        /// <summary>
        /// The note.
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// The original price from plapi.
        /// </summary>
        public double OriginalPrice { get; set; }

        /// <summary>
        /// The customized discount price.Component*Discount percent
        /// </summary>
        public double DiscountedPrice { get; set; }

        /// <summary>
        /// The price difference between OriginalPrice and DiscountedPrice.
        /// </summary>
        public double PriceDifference { get; set; }
    }
}
