/*
 * A request started by BeginGetResponse that exposes its state and a covariant context.
 */
namespace Core.Busi
{
    public interface IRequest<out T>
    {
        RequestState.State CurrentState { get; }
        T CurrentContext { get; }
        void BeginGetResponse();
    }
}
