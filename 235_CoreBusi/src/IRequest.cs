/*
 * Defines a request that exposes its state and context, and starts with BeginGetResponse.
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
