using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Interfaces;

namespace Jalterel.Core.Project.Calculations
{
    /// <summary>
    /// A class to pass array of these types to Arcanum
    /// </summary>
    public class EvalTypeHolder
    {
        /// <summary>
        /// Holds no state; instances are only used for their type.
        /// </summary>
        public EvalTypeHolder()
        {
        }
    }
}
