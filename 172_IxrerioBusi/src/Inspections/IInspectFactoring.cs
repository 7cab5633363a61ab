
namespace Ixrerio.Busi.Inspections
{
    /// <summary>
    /// Describes an Object that can have FactorState.
    /// Depricate this interface as soon as possible.
    /// </summary>
    public interface IInspectFactoring : Identifiable, ICategory, ICanBeFactored
    {
        /// <summary>
        /// Current factoring state of the item.
        /// </summary>
        FactorState FactorState { get; }
    }
}
