using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Statement of loss items for a coverage. CoverageLabel can only be written.
    /// </summary>
    public interface IStatementOfLossDoc : ICollectionDoc<ISOLItemDoc>
    {
        /// <summary>
        /// Sets the coverage labels of the statement of loss. 
        /// </summary>
        string CoverageLabel { set; }
    }
}
