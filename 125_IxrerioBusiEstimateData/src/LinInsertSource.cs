using Core.Data;
using Core.Sys;
using Core.Trail;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Tells line-item insertion why an item is being added.
    /// </summary>
    public enum LinInsertSource { Standard, Reprice, Modify, Copy, Replace }
}
