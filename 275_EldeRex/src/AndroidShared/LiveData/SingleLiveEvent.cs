using System;
using Android.Arch.Lifecycle;

namespace EldeRex.AndroidShared.LiveData
{
    /// <summary>
    /// Allows the application to use MVVM Pattern and observe and react to events,
    /// despite these events could go undetected due to device rotation or others.
    /// </summary>
    /// <typeparam name="T">The type of the variable that will be set/posted to.</typeparam>
    public class SingleLiveEvent<T> : MutableLiveData<T>
    {
        /// <summary>
        /// The lock makes test-and-clear of the pending flag atomic, so with several observers only
        /// one runs the action per value.
        /// </summary>
        private readonly object _lock = new object();
        private volatile bool _pending;

        /// <summary>
        /// This implementation of the base Observe adds logic to an Action to only execute the action when pending = true, 
        /// meaning the data has changed.
        /// </summary>
        /// <param name="owner">The object that implements ILifecycleOwner.</param>
        /// <param name="action">An Action, containing instructions on how to update the user interface when the data has changed.</param>
        public override void Observe(ILifecycleOwner owner, Action<T> action)
        {
            // LiveData redelivers the last value to observers that become active again, e.g. after
            // rotation; the pending flag stops that replay from running the action twice.
            Action<T> singleAction = (observable) =>
            {
                var wasPending = false;
                lock (_lock)
                {
                    if (_pending)
                    {
                        _pending = false;
                        wasPending = true;
                    }
                }

                if (wasPending)
                {
                    action(observable);
                }
            };
            base.Observe(owner, singleAction);
        }

        /// <summary>
        /// This is an implementation of an overloadning method that sets an internal boolean (pending) to true,
        /// so that the app knows to do something with this event, if the app is actively listeing for events.
        /// </summary>
        public override void PostValue(T value)
        {
            // The flag is set before posting because the main-thread delivery may run before this
            // method returns.
            _pending = true;
            base.PostValue(value);
        }

        /// <summary>
        /// This is an implementation of an overloadning method that sets an internal boolean (pending) to true,
        /// so that the app knows to do something with this event, if the app is actively listeing for events.
        /// </summary>
        public override void SetValue(T value)
        {
            _pending = true;
            base.SetValue(value);
        }
    }

    /// <summary>
    /// This is a special implementation class, that is not necessary since (value) is also allowed here,
    /// but makes the app paradigm cleaner and easier to use by the App Developer.
    /// </summary>
    public class SingleLiveEvent : ILiveData
    {
        /// <summary>
        /// The bool payload is always true and is discarded; only the event's arrival matters.
        /// </summary>
        private readonly SingleLiveEvent<bool> _singleLiveEvent = new SingleLiveEvent<bool>();

        /// <summary>
        /// An implementation of observing SingleLiveEvent using an Action to make it more convenient to use.
        /// </summary>
        /// <param name="owner">The object that implements ILifecycleOwner.</param>
        /// <param name="action">An Action, containing instructions on how to update the user interface when the data has changed.</param>
        public void Observe(ILifecycleOwner owner, Action action)
        {
            _singleLiveEvent.Observe(owner, (_) =>
            {
                action();
            });
        }

        /// <summary>
        /// Simple method to post an event, without knowing what data the action is looking for.
        /// </summary>
        public void PostValue()
        {
            _singleLiveEvent.PostValue(true);
        }

        /// <summary>
        /// Clears the list of observers, so nothing else happens.
        /// </summary>
        /// <param name="owner">The object that implements ILifecycleOwner.</param>
        public void RemoveObservers(ILifecycleOwner owner)
        {
            _singleLiveEvent.RemoveObservers(owner);
        }
    }

    /// <summary>
    /// A special implementation of the SingleLiveEvent, that will return an success (Result) or Exception.
    /// </summary>
    /// <typeparam name="T">The type of the result if it is OK.</typeparam>
    public class SingleLiveResult<T> : SingleLiveEvent<ResultOrException<T>>, ILiveResult<T>
    {
        /// <summary>
        /// An implementation of observing SingleLiveEvent using an Action to make it more convenient to use.
        /// </summary>
        /// <param name="owner">The object that implements ILifecycleOwner.</param>
        /// <param name="successAction">An Action, containing instructions on how to continue if the Action was a success.</param>
        /// <param name="errorAction">An Action, containing instructions on how to continue if the Action failed.</param>
        public void Observe(ILifecycleOwner owner, Action<T> successAction, Action<System.Exception> errorAction)
        {
            // Exactly one of the two actions runs per delivered value, chosen by HasResult set in
            // the constructor used.
            Action<ResultOrException<T>> action = (observable) =>
            {
                if (observable.HasResult)
                {
                    successAction(observable.Result);
                }
                else
                {
                    errorAction(observable.Exception);
                }
            };
            base.Observe(owner, action);
        }

        /// <summary>
        /// Does the same as post, but because of the generic type, we neeed a new name for this one.
        /// </summary>
        public void PostResult(T value)
        {
            base.PostValue(new ResultOrException<T>(value));
        }

        /// <summary>
        /// Does the same as SetValue, but because of the generic type, we neeed a new name for this one.
        /// </summary>
        public void SetResult(T value)
        {
            base.SetValue(new ResultOrException<T>(value));
        }

        /// <summary>
        /// Does the same as post, but because of the generic type, we neeed a new name for this one.
        /// </summary>
        public void PostException(Exception exception)
        {
            base.PostValue(new ResultOrException<T>(exception));
        }

        /// <summary>
        /// Does the same as SetValue, but because of the generic type, we neeed a new name for this one.
        /// </summary>
        public void SetException(Exception exception)
        {
            base.SetValue(new ResultOrException<T>(exception));
        }
    }

    /// <summary>
    /// Holds wither a Result object, or an Exception object. This class is used with SingleLiveResult.
    /// </summary>
    public class ResultOrException<Type>
    {
        /// <summary>
        /// The Result of the action.
        /// </summary>
        public Type Result { get; private set; }

        /// <summary>
        /// The exception in case the action failed.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Boolean to tell if the object has the expected result or if exception is present.
        /// </summary>
        public bool HasResult { get; private set; }

        /// <summary>
        /// Setup this object for a success.
        /// </summary>
        public ResultOrException(Type result)
        {
            HasResult = true;
            Result = result;
        }

        /// <summary>
        /// Setup this object for a failure.
        /// </summary>
        public ResultOrException(Exception exception)
        {
            HasResult = false;
            Exception = exception;
        }
    }
}
