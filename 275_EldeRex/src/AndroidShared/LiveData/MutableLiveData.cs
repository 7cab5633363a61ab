using System;
using Android.Arch.Lifecycle;
using Java.Lang;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.LiveData
{
    /// <summary>
    /// A wrapper around the Android lifecycle MutableLiveData and our own ILiveData, allowing the use of Actions.
    /// </summary>
    /// <typeparam name="T">The type of the variable that will be set to this livedata variable.</typeparam>
    public class MutableLiveData<T> : Android.Arch.Lifecycle.MutableLiveData, ILiveData<T>
    {
        /// <summary>
        /// Inherit the default functionality as well as adding a JavaObject wrapper to the variable.
        /// </summary>
        public new virtual void SetValue(T value)
        {
            // Android LiveData holds only Java objects, so the managed value is boxed in
            // JavaObject; observers must unwrap the same type.
            base.SetValue(new JavaObject<T>(value));
        }

        /// <summary>
        /// Inherit the default functionality.
        /// </summary>
        public override void PostValue(Java.Lang.Object value)
        {
            base.PostValue(value);
        }

        /// <summary>
        /// Inherit the default functionality as well as adding a JavaObject wrapper to the variable.
        /// </summary>
        public virtual void PostValue(T value)
        {
            base.PostValue(new JavaObject<T>(value));
        }

        /// <summary>
        /// Returns the Value as the requested type, using JavaObject to convert the Android LiveData value to the requested type used in this wrapper class.
        /// </summary>
        public T GetValue()
        {
            var javaObject = Value as JavaObject<T>;
            // Returns default(T) when nothing was set or the stored value is not a JavaObject of
            // T, e.g. one passed through the raw PostValue.
            return javaObject == null ? default(T) : javaObject.Value;
        }

        /// <summary>
        /// An implementation of observing LiveData using an Action to make it more convenient to use.
        /// </summary>
        /// <param name="owner">The object that implements ILifecycleOwner.</param>
        /// <param name="action">An Action, containing instructions on how to update the user interface when the data has changed.</param>
        public virtual void Observe(ILifecycleOwner owner, Action<T> action)
        {
            var observer = new ActionObserver<T>(action);
            base.Observe(owner, observer);
        }

        /// <summary>
        /// Inherit the Android Observe live data method, so we can use observers as well as lambda expressions when we need to override the method.
        /// </summary>
        public override void Observe(ILifecycleOwner owner, IObserver observer)
        {
            base.Observe(owner, observer);
        }

        /// <summary>
        /// This class will invoke the Action provided.
        /// </summary>
        /// <typeparam name="O">The type of variable that will be used to invoke the observing Action.</typeparam>
        protected class ActionObserver<O> : Java.Lang.Object, IObserver
        {
            private Action<O> _action;

            /// <summary>
            /// Initiates a new instance of this class.
            /// </summary>
            public ActionObserver(Action<O> action)
            {
                _action = action;
            }

            /// <summary>
            /// IObserver implied method, that gets inherited through the Object part of this generic class.
            /// </summary>
            public void OnChanged(Java.Lang.Object p0)
            {
                // Values of another wrapper type, including raw Java objects, are silently
                // ignored.
                if (p0 is JavaObject<O> jo)
                {
                    var obj = jo.Value;
                    _action?.Invoke(obj);
                }
            }
        }
    }
}
