// A plain stand-in of the Android Architecture Components' lifecycle types (Android.Arch.Lifecycle) for running the app's
// own code under Mono: a ViewModelProvider keeps one view model a class per owner's store; LiveData calls its observers
// when a value is set.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Arch.Lifecycle
{
    public interface ILifecycleOwner : IJavaObject { Lifecycle Lifecycle { get; } }
    public interface ILifecycleObserver : IJavaObject { }
    public interface IViewModelStoreOwner : IJavaObject { ViewModelStore ViewModelStore { get; } }

    public class Lifecycle : Java.Lang.Object
    {
        readonly List<ILifecycleObserver> observers = new List<ILifecycleObserver>();
        public State CurrentState { get; set; } = State.Resumed;
        /// <summary>
        /// The observer is only kept: no lifecycle event ever reaches it, unlike the real
        /// Lifecycle, which calls the observer's marked handlers to bring it up to the current
        /// state and on each later change.
        /// </summary>
        public void AddObserver(ILifecycleObserver observer) => observers.Add(observer);
        public sealed class State : Java.Lang.Object
        {
            readonly int order;
            State(int order) { this.order = order; }
            public static readonly State Destroyed = new State(0), Initialized = new State(1), Created = new State(2), Started = new State(3), Resumed = new State(4);
        }
        /// <summary>The lifecycle events, as the attributes that mark an observer's handler of each.</summary>
        public sealed class Event : Java.Lang.Object
        {
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnCreateAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnStartAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnResumeAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnPauseAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnStopAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnDestroyAttribute : Attribute { }
        }
    }

    public abstract class ViewModel : Java.Lang.Object
    {
        protected ViewModel() { }
        protected ViewModel(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected internal virtual void OnCleared() { }
    }

    public class AndroidViewModel : ViewModel
    {
        readonly Android.App.Application application;
        public AndroidViewModel(Android.App.Application application) { this.application = application; }
        public Java.Lang.Object Application => application;
    }

    public class ViewModelStore : Java.Lang.Object
    {
        internal readonly Dictionary<string, ViewModel> models = new Dictionary<string, ViewModel>();
        public void Clear() { foreach (var m in models.Values) m.OnCleared(); models.Clear(); }
    }

    public class ViewModelProvider : Java.Lang.Object
    {
        readonly ViewModelStore store;
        readonly IFactory factory;
        public ViewModelProvider(ViewModelStore store, IFactory factory) { this.store = store; this.factory = factory; }
        public ViewModelProvider(IViewModelStoreOwner owner, IFactory factory) : this(owner.ViewModelStore, factory) { }
        public Java.Lang.Object Get(Java.Lang.Class modelClass) => Get("android.arch.lifecycle.ViewModelProvider.DefaultKey:" + modelClass.Name, modelClass);
        public Java.Lang.Object Get(string key, Java.Lang.Class modelClass)
        {
            if (!store.models.TryGetValue(key, out var model))
                store.models[key] = model = (ViewModel)factory.Create(modelClass);
            return model;
        }
        public interface IFactory : IJavaObject { Java.Lang.Object Create(Java.Lang.Class modelClass); }

        /// <summary>Creates a view model by its constructor taking the Application, else by its default constructor.</summary>
        public class AndroidViewModelFactory : NewInstanceFactory
        {
            readonly Android.App.Application application;
            public AndroidViewModelFactory(Android.App.Application application) { this.application = application; }
            public static AndroidViewModelFactory GetInstance(Android.App.Application application) => new AndroidViewModelFactory(application);
            public override Java.Lang.Object Create(Java.Lang.Class modelClass)
            {
                var ctor = modelClass.Type.GetConstructor(new[] { typeof(Android.App.Application) });
                return ctor != null ? (Java.Lang.Object)ctor.Invoke(new object[] { application }) : base.Create(modelClass);
            }
        }

        public class NewInstanceFactory : Java.Lang.Object, IFactory
        {
            public virtual Java.Lang.Object Create(Java.Lang.Class modelClass) => (Java.Lang.Object)Activator.CreateInstance(modelClass.Type);
        }
    }

    public static class ViewModelProviders
    {
        public static ViewModelProvider Of(IViewModelStoreOwner owner) => Of(owner, null);
        public static ViewModelProvider Of(IViewModelStoreOwner owner, ViewModelProvider.IFactory factory)
            => new ViewModelProvider(owner.ViewModelStore, factory ?? ViewModelProvider.AndroidViewModelFactory.GetInstance(Android.App.Application.Context as Android.App.Application));
    }

    public interface IObserver : IJavaObject { void OnChanged(Java.Lang.Object t); }

    public abstract class LiveData : Java.Lang.Object
    {
        readonly List<IObserver> observers = new List<IObserver>();
        Java.Lang.Object value;
        public virtual Java.Lang.Object Value { get => value; set { this.value = value; foreach (var o in observers.ToArray()) o.OnChanged(value); } }
        public bool HasObservers => observers.Count > 0;
        /// <summary>
        /// The owner's lifecycle is ignored: the observer is called at once with any non-null value
        /// and again on every set, unlike the real LiveData, which delivers only while the owner is
        /// started and drops the observer when the owner is destroyed.
        /// </summary>
        public virtual void Observe(ILifecycleOwner owner, IObserver observer) { observers.Add(observer); if (value != null) observer.OnChanged(value); }
        /// <summary>
        /// Every observer is removed, whatever owner it was added with, unlike the real LiveData,
        /// which removes only the observers tied to this owner.
        /// </summary>
        public virtual void RemoveObservers(ILifecycleOwner owner) => observers.Clear();
        protected virtual void PostValue(Java.Lang.Object value) => Android.App.ActivityHost.Post(() => Value = value);
        protected virtual void SetValue(Java.Lang.Object value) => Value = value;
    }

    public class MutableLiveData : LiveData
    {
        public MutableLiveData() { }
        public override Java.Lang.Object Value { get => base.Value; set => base.Value = value; }
        public new virtual void PostValue(Java.Lang.Object value) => base.PostValue(value);
        public new virtual void SetValue(Java.Lang.Object value) => base.SetValue(value);
    }

    /// <summary>The whole process's lifecycle (lifecycle-process's ProcessLifecycleOwner); observers added to it are kept.</summary>
    public class ProcessLifecycleOwner : Java.Lang.Object, ILifecycleOwner
    {
        static readonly ProcessLifecycleOwner instance = new ProcessLifecycleOwner();
        public static ILifecycleOwner Get() => instance;
        public Lifecycle Lifecycle { get; } = new Lifecycle();
    }
}
