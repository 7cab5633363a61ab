using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSTAndEDoc helpers. </summary>
    public static class BSTAndEDocExtensions
    {
        /// <summary> Returns the clerical total. </summary>
        public static double GetClericalTotal(this IBSTAndEDoc doc)
        {
            // Not rounded, unlike the base total from GetTotal.
            return doc.ClericalRate * doc.ClericalHours;
        }

        /// <summary> Returns the total amount. </summary>
        public static double GetTotalAmount(this IBSTAndEDoc doc)
        {
            // Example: a base total of 300 plus 2 clerical hours at 25 gives 350.
            return doc.GetTotal() + doc.GetClericalTotal();
        }

        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSTAndEDoc source, IBSTAndEDoc dest)
        {
            // Copies the clerical inputs along with the base hours and rate.
            dest.ClericalHours = source.ClericalHours;
            dest.ClericalRate = source.ClericalRate;
            dest.Hours = source.Hours;
            dest.IsChecked = source.IsChecked;
            dest.Rate = source.Rate;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
