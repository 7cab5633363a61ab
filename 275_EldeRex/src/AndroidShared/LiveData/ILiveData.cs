/*
 * Observation tied to a lifecycle owner: the plain form calls an Action, the generic form passes a
 * T value, and observers are removed per owner.
 */
using System;
using Android.Arch.Lifecycle;

namespace EldeRex.AndroidShared.LiveData
{
	public interface ILiveData
	{
		void Observe(ILifecycleOwner owner, Action action);
		void RemoveObservers(ILifecycleOwner owner);
	}

	public interface ILiveData<T>
	{
		void Observe(ILifecycleOwner owner, Action<T> action);
		void RemoveObservers(ILifecycleOwner owner);
	}
}
