/*
 * Lets an object hand its ICoreState to callers that need one.
 */
namespace Core.Interface.ITables
{
    public interface IHasCoreState
    {
        ICoreState GetCoreState();
    }
}
