// A plain stand-in of the Android Support Library v4 (Android.Support.V4.App) for running the app's own code under Mono:
// a FragmentManager transaction, on commit, attaches its fragments and runs their lifecycle calls (OnAttach, OnCreate,
// OnCreateView into the container view found by id, OnViewCreated, OnActivityCreated, OnStart, OnResume), and removes
// them in reverse (OnPause, OnStop, OnDestroyView, OnDestroy, OnDetach); the back stack undoes a transaction on pop; an
// exception of those calls goes to the UI loop (where Android runs transactions). A dialog fragment goes when its dialog
// is dismissed; the fragment pager adapters add each page's fragment into the pager. A fragment with an options menu
// added or removed has the activity's options menu built again (as Android invalidates it).
// JobIntentService.EnqueueWork runs the service's OnHandleWork from the host's UI queue.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object, Android.Arch.Lifecycle.ILifecycleOwner, Android.Arch.Lifecycle.IViewModelStoreOwner
    {
        FragmentManager childManager;
        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public View View { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public FragmentManager ChildFragmentManager => childManager ?? (childManager = new FragmentManager(Activity, this));
        public Fragment ParentFragment { get; internal set; }
        public bool IsAdded { get; internal set; }
        public bool IsDetached { get; internal set; }
        public bool IsHidden { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool IsResumed { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null;
        public bool RetainInstance { get; set; }
        public bool HasOptionsMenu { get; set; }
        public Android.Content.Res.Resources Resources => (Activity ?? (Context)Android.App.Application.Context).Resources;
        public LayoutInflater LayoutInflater => new LayoutInflater(Activity);
        public Android.Arch.Lifecycle.Lifecycle Lifecycle { get; } = new Android.Arch.Lifecycle.Lifecycle();
        public Android.Arch.Lifecycle.ViewModelStore ViewModelStore { get; } = new Android.Arch.Lifecycle.ViewModelStore();
        public Android.Arch.Lifecycle.ILifecycleOwner ViewLifecycleOwner => this;
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public string GetText(int resId) => Resources.GetString(resId);
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivity(Intent intent, Bundle options) => Activity.StartActivity(intent, options);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);
        /// <summary>
        /// Every permission is granted at once, and OnRequestPermissionsResult runs before this
        /// returns; the library shows the system dialog and reports the user's choices later.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
            => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Android.Content.PM.Permission.Granted).ToArray());
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public void RegisterForContextMenu(View view) { }

        public virtual void OnAttach(Context context) { }
        public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnAttachFragment(Fragment childFragment) { }
        public virtual void OnLowMemory() { }
        public virtual Android.Views.Animations.Animation OnCreateAnimation(int transit, bool enter, int nextAnim) => null;

        internal virtual void Attach(FragmentActivity activity, FragmentManager manager, Fragment parent)
        {
            Activity = activity; FragmentManager = manager; ParentFragment = parent; IsAdded = true; IsRemoving = false;
            OnAttach((Context)activity);
            OnAttach((Android.App.Activity)activity);
            (parent as Fragment)?.OnAttachFragment(this);
            OnCreate(null);
        }

        internal virtual void CreateView(ViewGroup container)
        {
            View = OnCreateView(new LayoutInflater(Activity), container, null);
            if (View != null)
            {
                if (container != null && View.Parent == null) container.AddView(View);
                OnViewCreated(View, null);
            }
            OnActivityCreated(null);
            OnViewStateRestored(null);
        }

        bool started;
        internal void Start() { if (!started) { started = true; OnStart(); } if (!IsResumed && Activity?.IsResumed != false) { IsResumed = true; OnResume(); } childManager?.StartAll(); }

        internal virtual void Remove()
        {
            IsRemoving = true;
            childManager?.RemoveAll();
            if (IsResumed) { IsResumed = false; OnPause(); }
            if (started) { started = false; OnStop(); }
            if (View != null) { OnDestroyView(); (View.Parent as ViewGroup)?.RemoveView(View); View = null; }
            OnDestroy();
            OnDetach();
            IsAdded = false;
            Activity = null;
        }

        public sealed class SavedState : Java.Lang.Object { }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        readonly Fragment parent;
        readonly List<Fragment> fragments = new List<Fragment>();
        readonly Stack<FragmentTransaction> backStack = new Stack<FragmentTransaction>();
        internal FragmentManager(FragmentActivity activity, Fragment parent) { this.activity = activity; this.parent = parent; }

        public IList<Fragment> Fragments => fragments.ToList();
        public int BackStackEntryCount => backStack.Count;
        public bool IsDestroyed => activity?.IsDestroyed ?? false;
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) => tag == null ? null : fragments.LastOrDefault(f => f.Tag == tag);
        public Fragment FindFragmentById(int id) => fragments.LastOrDefault(f => f.Id == id);
        /// <summary>
        /// Always false, since commits here run at once and nothing is ever pending.
        /// </summary>
        public bool ExecutePendingTransactions() => false;
        public event EventHandler BackStackChanged;
        /// <summary>
        /// Pops at once, where the library only schedules the pop on the UI loop.
        /// </summary>
        public void PopBackStack() => PopBackStackImmediate();
        public void PopBackStack(string name, int flags) => PopBackStackImmediate(name, flags);
        /// <summary>
        /// The id and flags are ignored, and only the top entry is undone.
        /// </summary>
        public void PopBackStack(int id, int flags) { if (backStack.Count > 0) PopBackStackImmediate(); }
        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0) return false;
            backStack.Pop().Undo();
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }
        public bool PopBackStackImmediate(string name, int flags)
        {
            if (backStack.Count == 0) return false;
            if (name == null) { if ((flags & PopBackStackInclusive) != 0) { while (backStack.Count > 0) backStack.Pop().Undo(); } else backStack.Pop().Undo(); }
            else
            {
                if (!backStack.Any(t => t.Name == name)) return false;
                while (backStack.Count > 0 && backStack.Peek().Name != name) backStack.Pop().Undo();
                if ((flags & PopBackStackInclusive) != 0 && backStack.Count > 0) backStack.Pop().Undo();
            }
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }
        public const int PopBackStackInclusive = 1;
        /// <summary>
        /// Always null, whereas the library returns the fragment that PutFragment stored under the
        /// key.
        /// </summary>
        public Fragment GetFragment(Bundle bundle, string key) => null;

        internal void Add(Fragment f, int containerId, string tag)
        {
            f.Tag = tag; f.Id = containerId;
            // Attached before it is listed: one whose attach throws is not added (Commit reports the throw).
            f.Attach(activity, this, parent);
            fragments.Add(f);
            var root = parent?.View ?? activity?.ContentView;
            var container = containerId == 0 ? null : (root?.FindViewById(containerId) ?? activity?.FindViewById(containerId)) as ViewGroup;
            f.CreateView(container);
            f.Start();
            if (f.HasOptionsMenu) activity?.InvalidateOptionsMenu();
        }
        /// <summary>Adds a page fragment into the container view given (a pager's page).</summary>
        internal void AddInto(Fragment f, ViewGroup container, string tag)
        {
            f.Tag = tag; f.Id = container.Id;
            fragments.Add(f);
            f.Attach(activity, this, parent);
            f.CreateView(container);
            f.Start();
        }
        internal void Remove(Fragment f) { if (fragments.Remove(f)) { f.Remove(); if (f.HasOptionsMenu) activity?.InvalidateOptionsMenu(); } }
        internal void Pushed(FragmentTransaction t) { backStack.Push(t); BackStackChanged?.Invoke(this, EventArgs.Empty); }
        internal void StartAll() { foreach (var f in fragments.ToList()) if (!f.IsResumed) f.Start(); }
        internal void RemoveAll() { foreach (var f in fragments.ToList()) Remove(f); }
        public interface IBackStackEntry : IJavaObject { string Name { get; } int Id { get; } }
    }

    /// <summary>Operations run in order on Commit; AddToBackStack keeps them to undo on PopBackStack.</summary>
    public class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        readonly List<Action> undo = new List<Action>();
        bool addToBackStack, committed;
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public string Name { get; private set; }
        public int Id => GetHashCode();
        public bool IsEmpty => ops.Count == 0;

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() => { manager.Add(fragment, containerViewId, tag); undo.Insert(0, () => manager.Remove(fragment)); });
            return this;
        }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() =>
            {
                foreach (var old in manager.Fragments.Where(f => f.Id == containerViewId).ToList())
                {
                    manager.Remove(old);
                    var o = old;
                    undo.Insert(0, () => manager.Add(o, containerViewId, o.Tag));
                }
                manager.Add(fragment, containerViewId, tag);
                undo.Insert(0, () => manager.Remove(fragment));
            });
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment)
        {
            ops.Add(() => { int id = fragment.Id; string tag = fragment.Tag; manager.Remove(fragment); undo.Insert(0, () => manager.Add(fragment, id, tag)); });
            return this;
        }
        /// <summary>
        /// Hide and Show record no undo step, so popping the back stack does not reverse them as
        /// the library does.
        /// </summary>
        public FragmentTransaction Hide(Fragment fragment) { ops.Add(() => { fragment.IsHidden = true; if (fragment.View != null) fragment.View.Visibility = ViewStates.Gone; fragment.OnHiddenChanged(true); }); return this; }
        public FragmentTransaction Show(Fragment fragment) { ops.Add(() => { fragment.IsHidden = false; if (fragment.View != null) fragment.View.Visibility = ViewStates.Visible; fragment.OnHiddenChanged(false); }); return this; }
        /// <summary>
        /// Detach and Attach only flip IsDetached, while the library destroys the fragment's view
        /// on detach and rebuilds it on attach.
        /// </summary>
        public FragmentTransaction Detach(Fragment fragment) { ops.Add(() => { fragment.IsDetached = true; }); return this; }
        public FragmentTransaction Attach(Fragment fragment) { ops.Add(() => { fragment.IsDetached = false; }); return this; }
        public FragmentTransaction AddToBackStack(string name) { addToBackStack = true; Name = name; return this; }
        /// <summary>
        /// Both overloads ignore the animations.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public int Commit()
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            // Android runs a transaction from the UI loop, where an exception of a fragment's lifecycle call ends the app;
            // here it runs at once, so such an exception is handed to the UI loop rather than to the committing code.
            try { foreach (var op in ops) op(); }
            catch (Exception e) { var thrown = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e); ActivityHost.Post(thrown.Throw); return -1; }
            if (addToBackStack) manager.Pushed(this);
            return addToBackStack ? manager.BackStackEntryCount - 1 : -1;
        }
        public int CommitAllowingStateLoss() => Commit();
        /// <summary>
        /// Runs as Commit, so a transaction added to the back stack is allowed here; the library's
        /// CommitNow variants throw IllegalStateException for one.
        /// </summary>
        public void CommitNowAllowingStateLoss() => Commit();
        internal void Undo() { foreach (var u in undo.ToList()) u(); undo.Clear(); }
    }

    /// <summary>A fragment shown as a dialog: Show adds it through a transaction (its view is not in any container).</summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;
        public int Theme { get; private set; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity, Theme);
        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
        public virtual int Show(FragmentTransaction transaction, string tag) => transaction.Add(this, tag).Commit();
        bool dismissed;
        public virtual void Dismiss() { if (IsAdded && !dismissed) { dismissed = true; Dialog?.Dismiss(); FragmentManager.BeginTransaction().Remove(this).Commit(); } }
        public virtual void DismissAllowingStateLoss() => Dismiss();
        /// <summary>
        /// The style is dropped and only the theme is kept. Unlike the library, this stub never
        /// calls SetupDialog.
        /// </summary>
        public void SetStyle(int style, int theme) => Theme = theme;
        public virtual void SetupDialog(Dialog dialog, int style) { }
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        public virtual void OnCancel(IDialogInterface dialog) { }
        /// <summary>The dialog closed (a button, Cancel or Dismiss): the fragment goes too, as on Android.</summary>
        public virtual void OnDismiss(IDialogInterface dialog) => Dismiss();
        public void SetCancelable(bool cancelable) => Cancelable = cancelable;
        internal override void CreateView(ViewGroup container)
        {
            dismissed = false;
            if (ShowsDialog) { Dialog = OnCreateDialog(null); Dialog?.SetOnDismissListener(this); }
            base.CreateView(null);
            if (Dialog != null) { if (View != null) Dialog.SetContentView(View); Dialog.SetCancelable(Cancelable); Dialog.Show(); }
        }
    }

    /// <summary>An activity that hosts support fragments.</summary>
    public class FragmentActivity : Android.App.Activity, Android.Arch.Lifecycle.ILifecycleOwner, Android.Arch.Lifecycle.IViewModelStoreOwner
    {
        FragmentManager supportFragmentManager;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public FragmentManager SupportFragmentManager => supportFragmentManager ?? (supportFragmentManager = new FragmentManager(this, null));
        public LoaderManager SupportLoaderManager => LoaderManager.GetInstance(this);
        public Android.Arch.Lifecycle.Lifecycle Lifecycle { get; } = new Android.Arch.Lifecycle.Lifecycle();
        public Android.Arch.Lifecycle.ViewModelStore ViewModelStore { get; } = new Android.Arch.Lifecycle.ViewModelStore();
        public virtual void OnAttachFragment(Fragment fragment) { }
        public virtual Java.Lang.Object OnRetainCustomNonConfigurationInstance() => null;
        /// <summary>
        /// Always null, whatever OnRetainCustomNonConfigurationInstance returns.
        /// </summary>
        public Java.Lang.Object LastCustomNonConfigurationInstance => null;
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate()) base.OnBackPressed();
        }
        protected override void OnStart() { base.OnStart(); supportFragmentManager?.StartAll(); }
        /// <summary>The item goes to the activity, then to the fragments that have an options menu (as on Android).</summary>
        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
            => base.OnMenuItemSelected(featureId, item) || SupportFragmentManager.Fragments.Any(f => f.HasOptionsMenu && f.IsVisible && f.OnOptionsItemSelected(item));
        protected override void OnPostResume() { base.OnPostResume(); supportFragmentManager?.StartAll(); }
        protected override void OnDestroy() { supportFragmentManager?.RemoveAll(); base.OnDestroy(); }
    }

    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        /// <summary>
        /// Always false, whereas the library answers from the activity's permission state.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
        public static void FinishAffinity(Android.App.Activity activity) => activity.FinishAffinity();
        public static void StartActivityForResult(Android.App.Activity activity, Intent intent, int requestCode, Bundle options) => activity.StartActivityForResult(intent, requestCode, options);
        public static void InvalidateOptionsMenu(Android.App.Activity activity) => activity.InvalidateOptionsMenu();
        public interface IOnRequestPermissionsResultCallback : IJavaObject { void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults); }
    }

    /// <summary>Starts loaders on InitLoader and delivers their result to the callbacks.</summary>
    public class LoaderManager : Java.Lang.Object
    {
        readonly Dictionary<int, Android.Support.V4.Content.Loader> loaders = new Dictionary<int, Android.Support.V4.Content.Loader>();
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, LoaderManager> managers = new System.Runtime.CompilerServices.ConditionalWeakTable<object, LoaderManager>();
        public static LoaderManager GetInstance(Java.Lang.Object owner) => managers.GetValue(owner, _ => new LoaderManager());
        public Android.Support.V4.Content.Loader InitLoader(int id, Bundle args, ILoaderCallbacks callback)
        {
            if (!loaders.TryGetValue(id, out var loader))
            {
                loader = callback.OnCreateLoader(id, args);
                loaders[id] = loader;
                loader.Deliver = data => callback.OnLoadFinished(loader, data);
            }
            loader.StartLoading();
            return loader;
        }
        public Android.Support.V4.Content.Loader RestartLoader(int id, Bundle args, ILoaderCallbacks callback) { DestroyLoader(id); return InitLoader(id, args, callback); }
        /// <summary>
        /// Resets and forgets the loader without calling OnLoaderReset, which the library calls
        /// when a loader that has delivered data is destroyed.
        /// </summary>
        public void DestroyLoader(int id) { if (loaders.TryGetValue(id, out var l)) { l.Reset(); loaders.Remove(id); } }
        public interface ILoaderCallbacks : IJavaObject
        {
            Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args);
            void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data);
            void OnLoaderReset(Android.Support.V4.Content.Loader loader);
        }
    }

    public class NotificationCompat
    {
        public const int VisibilityPublic = 1, VisibilityPrivate = 0, VisibilitySecret = -1;
        public class Builder : Java.Lang.Object
        {
            /// <summary>
            /// Every setter ignores its argument, so Build gives a Notification with none of this
            /// content.
            /// </summary>
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }
            public Builder SetContentTitle(string title) => this;
            public Builder SetContentText(string text) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) => this;
            public Builder SetVisibility(int visibility) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetContentIntent(PendingIntent intent) => this;
            public Builder SetPriority(int pri) => this;
            public Builder SetStyle(Style style) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetColor(int argb) => this;
            public Builder SetProgress(int max, int progress, bool indeterminate) => this;
            public Notification Build() => new Notification();
        }
        public abstract class Style : Java.Lang.Object { }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        /// <summary>
        /// Only records the notification and drops the id, so Cancel, which does nothing, cannot
        /// remove it.
        /// </summary>
        public void Notify(int id, Notification notification) => NotificationManager.Posted.Add(notification);
        public void Cancel(int id) { }
    }

    /// <summary>Each page a fragment, added to the pager (the container) under the pager's page tag and kept.</summary>
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager fm;
        protected FragmentPagerAdapter(FragmentManager fm) { this.fm = fm; }
        public abstract Fragment GetItem(int position);
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            string tag = "android:switcher:" + container.Id + ":" + position;
            var fragment = fm.FindFragmentByTag(tag);
            if (fragment == null) { fragment = GetItem(position); fm.AddInto(fragment, container, tag); }
            return fragment;
        }
    }

    /// <summary>Each page a fragment, added to the pager (the container) and kept by position.</summary>
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager fm;
        readonly Dictionary<int, Fragment> pages = new Dictionary<int, Fragment>();
        protected FragmentStatePagerAdapter(FragmentManager fm) { this.fm = fm; }
        public abstract Fragment GetItem(int position);
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (!pages.TryGetValue(position, out var fragment)) { pages[position] = fragment = GetItem(position); fm.AddInto(fragment, container, null); }
            return fragment;
        }
    }

    public abstract class JobIntentService : Android.App.Service
    {
        /// <summary>Records the work as a started service and, as the work queue's turn comes (the host's loop: the UI
        /// queue), creates the service cls names and runs OnCreate, OnHandleWork(work), OnDestroy.</summary>
        public static void EnqueueWork(Context context, Java.Lang.Class cls, int jobId, Intent work)
        {
            ActivityHost.StartService(context, work);
            ActivityHost.Post(() =>
            {
                // OnHandleWork runs on the UI queue here, where the library runs it on a
                // background thread.
                var service = (JobIntentService)Activator.CreateInstance(cls.Type, true);
                service.OnCreate();
                service.OnHandleWork(work);
                service.OnDestroy();
            });
        }
        protected abstract void OnHandleWork(Intent intent);
        public override IBinder OnBind(Intent intent) => null;
    }

    public class TaskStackBuilder : Java.Lang.Object
    {
        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();
    }
}
