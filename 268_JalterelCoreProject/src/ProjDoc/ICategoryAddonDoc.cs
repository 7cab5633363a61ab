namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Overhead and profit add-ons per category. Each UseDefault flag decides whether the matching
    /// Addon value or the default applies.
    /// </summary>
    public interface ICategoryAddonDoc
    {
        /// <summary>
        /// Retrieve the category code as a string representation ("C" in C&P). 
        /// </summary>
        string CatCode { get; set; }
        /// <summary>
        /// Set or Get whether the first Add on is the Default.
        /// </summary>
        bool UseDefault1 { get; set; }
        /// <summary>
        /// Set or Get the value of the first Add on Overhead & Profit.
        /// </summary>
        double Addon1 { get; set; }
        /// <summary>
        /// Set or get whether the second Add on is the Default.
        /// </summary>
        bool UseDefault2 { get; set; }
        /// <summary>
        /// Set or Get the value of the second Add on Overhead & Profit.
        /// </summary>
        double Addon2 { get; set; }
    }
}
