/*
 * Generic field state whose T Val hides the untyped object Val through the new modifier.
 */
namespace Ixdalor.Helpers.States
{
    public interface IFieldState<T> : IFieldState
    {
        new T Val { get; set; }
    }
}
