/*
 * Observation with separate success and error callbacks, where the error callback receives the
 * Exception, and observers are removed per lifecycle owner.
 */
using System;
using Android.Arch.Lifecycle;

namespace EldeRex.AndroidShared.LiveData
{
	public interface ILiveResult<T>
	{
		void Observe(ILifecycleOwner owner, Action<T> successAction, Action<Exception> errorAction);
		void RemoveObservers(ILifecycleOwner owner);
	}
}
