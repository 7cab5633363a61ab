/*
 * Wraps a line item category in a fixed prefix.
 */
namespace Core.Analytics.Windows.AnalyticsString
{
    public class LineItemDescription : BaseDescription
    {
        #region Public methods
        /// <summary>
        /// The prefix is added on every read, e.g. category "DRY" gives "Item Cat: DRY".
        /// </summary>
        public override string Value => $"Item Cat: {base.Value}";
        public LineItemDescription(string category) : base(category)
        {
        }
        #endregion
    }
}
