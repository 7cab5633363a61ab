using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Subroom dimensions with their combined sums in DimVarsSum.
    /// </summary>
    public interface IDimDoc : ICollectionDoc<IDimSubroomDoc>
    {
        /// <summary>
        /// Retrieve a reference to a collection of dimensions inside of the viable space. 
        /// </summary>
        IDimVarsSumDoc DimVarsSum { get; }
    }
}
