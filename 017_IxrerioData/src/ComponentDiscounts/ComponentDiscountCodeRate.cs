namespace Ixrerio.Data.ComponentDiscounts
{
    /// <summary>
    /// Standardized component discount for use while calculating building report
    /// </summary>
    public class ComponentDiscountCodeRate
    {
        public string Code { get; set; }
        public double DiscountRate { get; set; }
        public string Note { get; set; }
    }
}
