using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Combined coverage; only its limit can be read.
    /// </summary>
    public interface ICombinedCoverageDoc
    {
        
        /// <summary>
        /// Retrieve the current limit of the policy
        /// </summary>
        double PolicyLimit { get; }

    }
}
