// A plain stand-in of the Android Support Library v4 (Android.Support.V4.Content, .View, .Widget, .Graphics.Drawable) for
// running the app's own code under Mono: compat calls forward to the platform stand-in; LocalBroadcastManager delivers
// a sent Intent to the receivers registered for its action; a Loader runs its work when started and delivers the result;
// a ViewPager makes the pages around its current one through its adapter; a DrawerLayout tells its listeners of the
// drawer view it opens and closes (its LayoutParams keep Android's private onScreen field, read by reflection).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Color GetColor(Context context, int id) => context.Resources.GetColor(id);
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id) => Android.Content.Res.ColorStateList.ValueOf(GetColor(context, id));
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    /// <summary>Shares files as content uris; here the uri names the file's own path.</summary>
    public class FileProvider : ContentProvider
    {
        /// <summary>
        /// On Android the uri names the file under one of the provider's configured path roots, and
        /// a file outside them throws; this stub just appends the file's absolute path to the
        /// authority.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
            => Android.Net.Uri.Parse("content://" + authority + file.AbsolutePath);
    }

    /// <summary>Delivers broadcasts to the receivers registered for their action, at once, on the sender's thread.</summary>
    public class LocalBroadcastManager : Java.Lang.Object
    {
        static readonly LocalBroadcastManager instance = new LocalBroadcastManager();
        readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();
        public static LocalBroadcastManager GetInstance(Context context) => instance;
        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { lock (receivers) receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter)); }
        public void UnregisterReceiver(BroadcastReceiver receiver) { lock (receivers) receivers.RemoveAll(r => r.Key == receiver); }
        /// <summary>
        /// On Android, SendBroadcast queues delivery to the main thread and returns at once
        /// (SendBroadcastSync delivers in place), and it matches each full IntentFilter; this stub
        /// delivers on the calling thread and matches the action only.
        /// </summary>
        public bool SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> to;
            lock (receivers) to = receivers.Where(r => r.Value.HasAction(intent.Action)).Select(r => r.Key).ToList();
            foreach (var r in to) r.OnReceive(Android.App.Application.Context, intent);
            return to.Count > 0;
        }
    }

    public class Loader : Java.Lang.Object
    {
        public Loader(Context context) { Context = context; }
        protected Loader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context Context { get; }
        public int Id { get; internal set; }
        public bool IsStarted { get; private set; }
        public bool IsReset { get; private set; }
        internal Action<Java.Lang.Object> Deliver;
        public void StartLoading() { IsStarted = true; IsReset = false; OnStartLoading(); }
        public void Reset() { OnReset(); IsReset = true; IsStarted = false; }
        public void ForceLoad() => OnForceLoad();
        public bool CancelLoad() => false;
        public bool TakeContentChanged() => false;
        /// <summary>
        /// On Android, DeliverResult passes the data to the registered listener without checking
        /// IsStarted; this stub drops a result that arrives after Reset or before StartLoading.
        /// </summary>
        public virtual void DeliverResult(Java.Lang.Object data) { if (IsStarted) Deliver?.Invoke(data); }
        protected virtual void OnStartLoading() { }
        protected virtual void OnStopLoading() { }
        protected virtual void OnReset() { }
        protected virtual void OnForceLoad() { }
    }

    /// <summary>Runs LoadInBackground on a worker and delivers the result on the host's UI queue.</summary>
    public abstract class AsyncTaskLoader : Loader
    {
        protected AsyncTaskLoader(Context context) : base(context) { }
        protected AsyncTaskLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract Java.Lang.Object LoadInBackground();
        protected override void OnForceLoad()
        {
            // A LoadInBackground that throws here delivers nothing and raises no error; OnCanceled
            // is never called by this stub.
            Task.Run(() => LoadInBackground()).ContinueWith(t => ActivityHost.Post(() => { if (t.Exception == null) DeliverResult(t.Result); }));
        }
        public virtual void OnCanceled(Java.Lang.Object data) { }
    }
}

namespace Android.Support.V4.Content.Res
{
    public static class ResourcesCompat
    {
        /// <summary>
        /// The theme argument is ignored here, unlike Android, which applies it to themed
        /// drawables.
        /// </summary>
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id);
        public static Color GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id);
        /// <summary>
        /// This stub always gives the default typeface instead of loading the font resource.
        /// </summary>
        public static Typeface GetFont(Context context, int id) => Typeface.Default;
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) => drawable?.SetTint(tint);
        public static void SetTintList(Android.Graphics.Drawables.Drawable drawable, Android.Content.Res.ColorStateList tint) => drawable?.SetTintList(tint);
        /// <summary>
        /// This stub sets no tint mode, unlike Android, which sets it on the drawable.
        /// </summary>
        public static void SetTintMode(Android.Graphics.Drawables.Drawable drawable, PorterDuff.Mode mode) { }
    }
}

namespace Android.Support.V4.View
{
    public static class ViewCompat
    {
        public static void SetNestedScrollingEnabled(Android.Views.View view, bool enabled) => view.NestedScrollingEnabled = enabled;
        public static bool IsAttachedToWindow(Android.Views.View view) => view.IsAttachedToWindow;
        /// <summary>
        /// Always true in this stub; on Android it is false until the view has been through a
        /// layout pass.
        /// </summary>
        public static bool IsLaidOut(Android.Views.View view) => true;
        public static int GenerateViewId() => Android.Views.View.GenerateViewId();
        public static Android.Views.ViewPropertyAnimator Animate(Android.Views.View view) => view.Animate();
        public static void PostOnAnimation(Android.Views.View view, Action action) => view.Post(action);
    }

    public class GestureDetectorCompat : Java.Lang.Object
    {
        /// <summary>
        /// The listener is ignored and OnTouchEvent always returns false, so no gesture callback
        /// ever runs here; Android detects gestures and calls the listener.
        /// </summary>
        public GestureDetectorCompat(Context context, GestureDetector.IOnGestureListener listener) { }
        public bool OnTouchEvent(MotionEvent e) => false;
        public void SetOnDoubleTapListener(GestureDetector.IOnDoubleTapListener listener) { }
        public bool IsLongpressEnabled { get; set; }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        /// <summary>
        /// On Android the base InstantiateItem throws when it is not overridden; here it returns
        /// null.
        /// </summary>
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        /// <summary>
        /// Empty here, so the pager neither makes nor removes pages when the data changes; on
        /// Android it makes the pager check its items again.
        /// </summary>
        public virtual void NotifyDataSetChanged() { }
        public const int PositionUnchanged = -1, PositionNone = -2;
    }

    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        PagerAdapter adapter;
        int current;
        readonly HashSet<int> made = new HashSet<int>();
        /// <summary>Setting the adapter makes its pages around the first one (as Android's ViewPager does on layout).</summary>
        public PagerAdapter Adapter { get => adapter; set { adapter = value; current = 0; made.Clear(); Populate(); } }
        public int CurrentItem
        {
            get => current;
            // The value is not clamped to the adapter's range as Android does, and listeners only
            // ever get OnPageSelected, never OnPageScrolled or OnPageScrollStateChanged.
            set { if (value == current) return; current = value; Populate(); foreach (var l in listeners.ToArray()) l.OnPageSelected(value); PageSelected?.Invoke(this, new PageSelectedEventArgs(value)); }
        }
        // The pages within OffscreenPageLimit of the current one, each made once through the adapter.
        void Populate()
        {
            if (adapter == null) return;
            for (int i = Math.Max(0, current - OffscreenPageLimit); i <= current + OffscreenPageLimit && i < adapter.Count; i++)
                if (made.Add(i)) adapter.InstantiateItem(this, i);
        }
        public void SetCurrentItem(int item, bool smoothScroll) => CurrentItem = item;
        /// <summary>
        /// Changing the limit does not make the newly covered pages until the next page change, and
        /// values below 1 are not raised to 1 as on Android.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;
        public int PageMargin { get; set; }
        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
        public class PageSelectedEventArgs : EventArgs { public PageSelectedEventArgs(int position) { Position = position; } public int Position { get; } }
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int LockModeUnlocked = 0, LockModeLockedClosed = 1, LockModeLockedOpen = 2;
        // The drawers open, each with the view its listeners are told of (the drawer view given, or this layout).
        readonly Dictionary<int, Android.Views.View> open = new Dictionary<int, Android.Views.View>();
        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        /// <summary>
        /// Listeners get this layout instead of the drawer child, and a gravity with no drawer does
        /// not throw as it does on Android.
        /// </summary>
        public void OpenDrawer(int gravity) => Open(gravity, this);
        /// <summary>
        /// The drawer is always taken as the start one, whatever the view's layout gravity.
        /// </summary>
        public void OpenDrawer(Android.Views.View drawerView) => Open(GravityCompatStart, drawerView);
        void Open(int gravity, Android.Views.View drawerView)
        {
            if (open.ContainsKey(gravity)) return;
            open[gravity] = drawerView;
            foreach (var l in listeners.ToArray()) l.OnDrawerOpened(drawerView);
        }
        public void CloseDrawer(int gravity) { if (open.TryGetValue(gravity, out var drawerView)) Close(gravity, drawerView); }
        public void CloseDrawer(Android.Views.View drawerView) { if (open.ContainsKey(GravityCompatStart)) Close(GravityCompatStart, drawerView); }
        void Close(int gravity, Android.Views.View drawerView)
        {
            open.Remove(gravity);
            foreach (var l in listeners.ToArray()) l.OnDrawerClosed(drawerView);
        }
        public bool IsDrawerOpen(int drawerGravity) => open.ContainsKey(drawerGravity);
        /// <summary>
        /// True when any drawer is open, whichever view is given.
        /// </summary>
        public bool IsDrawerOpen(Android.Views.View drawer) => open.Count > 0;
        public void SetDrawerLockMode(int lockMode) { }
        public void SetDrawerLockMode(int lockMode, int edgeGravity) { }
        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);
        public void RemoveDrawerListener(IDrawerListener listener) => listeners.Remove(listener);
        public void SetScrimColor(int color) { }
        const int GravityCompatStart = 8388611;
        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(Android.Views.View drawerView);
            void OnDrawerOpened(Android.Views.View drawerView);
            void OnDrawerSlide(Android.Views.View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public int Gravity { get; set; }
            /// <summary>How far the drawer is on screen (0 closed .. 1 open): Android's private field, read by reflection.</summary>
            float onScreen;
        }
    }

    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        IOnRefreshListener listener;
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        /// <summary>
        /// Nothing in this class calls the listener or raises Refresh; Android calls them when the
        /// user pulls to refresh.
        /// </summary>
        public void SetOnRefreshListener(IOnRefreshListener listener) => this.listener = listener;
        public void SetColorSchemeResources(params int[] colorResIds) { }
        public interface IOnRefreshListener : IJavaObject { void OnRefresh(); }
    }
}

namespace Android.Support.V4.Provider
{
    /// <summary>A document: here a file of the host.</summary>
    public class DocumentFile : Java.Lang.Object
    {
        readonly Java.IO.File file;
        DocumentFile(Java.IO.File file) { this.file = file; }
        public static DocumentFile FromFile(Java.IO.File file) => new DocumentFile(file);
        public string Name => file.Name;
        public long Length() => file.Length();
        public bool Exists() => file.Exists();
        public bool IsDirectory => file.IsDirectory;
        public Android.Net.Uri Uri => Android.Net.Uri.FromFile(file);
        public bool Delete() => file.Delete();
    }
}

namespace Android.Support.Media
{
    /// <summary>The support library's EXIF reader (Xamarin.Android.Support.Exif), kept here with the v4 stand-in: no tags are read.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation", TagImageWidth = "ImageWidth", TagImageLength = "ImageLength", TagDatetime = "DateTime";
        public const int OrientationUndefined = 0, OrientationNormal = 1, OrientationRotate90 = 6, OrientationRotate180 = 3, OrientationRotate270 = 8;
        readonly Dictionary<string, string> tags = new Dictionary<string, string>();
        /// <summary>
        /// Neither constructor reads the image, so every tag is absent until SetAttribute is
        /// called, and SaveAttributes writes nothing.
        /// </summary>
        public ExifInterface(string filename) { }
        public ExifInterface(System.IO.Stream inputStream) { }
        public string GetAttribute(string tag) => tags.TryGetValue(tag, out var v) ? v : null;
        public int GetAttributeInt(string tag, int defaultValue) => int.TryParse(GetAttribute(tag), out var i) ? i : defaultValue;
        public void SetAttribute(string tag, string value) => tags[tag] = value;
        public void SaveAttributes() { }
    }
}
