using Core.Sys.NoRes;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// The information data for the material discount inspection result.
    /// </summary>
    public class ComponentDiscountInspectionData
    {
        /// <summary>
        /// The component doc.
        /// </summary>
        public MatComponentDoc ComponentDoc { get; set; }

        /// <summary>
        /// The discount percentage.
        /// </summary>
        public double DiscountPercent { get; set; }

        /// <summary>
        /// The PL base unit price.
        /// </summary>
        public double PLBaseUnitPrice { get; set; }

        /// <summary>
        /// The note.
        /// </summary>
        public string Note { get; set; }
    }
}
