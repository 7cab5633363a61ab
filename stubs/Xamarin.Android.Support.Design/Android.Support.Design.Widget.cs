// A plain stand-in of the Android Support Design library (Android.Support.Design.Widget) for running the app's own code
// under Mono: tabs keep their order and selection (selecting runs the listeners), a bottom sheet keeps its state (setting
// it runs the callback), a snackbar is recorded (Shown) with its action (nothing here clicks it).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    public class TabLayout : HorizontalScrollView
    {
        readonly List<Tab> tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> listeners = new List<IOnTabSelectedListener>();
        Tab selected;
        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int TabCount => tabs.Count;
        public int SelectedTabPosition => selected?.Position ?? -1;
        public Tab NewTab() => new Tab(this);
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        public void AddTab(Tab tab) => AddTab(tab, tabs.Count == 0);
        public void AddTab(Tab tab, bool setSelected) { tabs.Add(tab); if (setSelected) Select(tab); }
        public void AddTab(Tab tab, int position) { tabs.Insert(position, tab); if (tabs.Count == 1) Select(tab); }
        /// <summary>
        /// Removing the selected tab leaves no tab selected and runs no listener, whereas the
        /// library selects the tab before it, or the new first tab.
        /// </summary>
        public void RemoveTab(Tab tab) { tabs.Remove(tab); if (selected == tab) selected = null; }
        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => listeners.Add(listener);
        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;
        public event EventHandler<TabReselectedEventArgs> TabReselected;
        /// <summary>
        /// Both colour setters ignore their arguments, where the library recolours the tab text and
        /// the indicator.
        /// </summary>
        public void SetTabTextColors(Color normalColor, Color selectedColor) { }
        public void SetSelectedTabIndicatorColor(Color color) { }
        /// <summary>
        /// Both overloads do nothing, unlike the library, which fills the tabs from the pager
        /// adapter's page titles and keeps tab and page selection in step.
        /// </summary>
        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager) { }
        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager, bool autoRefresh) { }
        internal void Select(Tab tab)
        {
            if (selected == tab) { foreach (var l in listeners.ToArray()) l.OnTabReselected(tab); TabReselected?.Invoke(this, new TabReselectedEventArgs(tab)); return; }
            var old = selected;
            selected = tab;
            if (old != null) { foreach (var l in listeners.ToArray()) l.OnTabUnselected(old); TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old)); }
            foreach (var l in listeners.ToArray()) l.OnTabSelected(tab);
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }
        internal int IndexOf(Tab tab) => tabs.IndexOf(tab);
        internal bool IsSelected(Tab tab) => selected == tab;

        public sealed class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;
            internal Tab(TabLayout parent) { this.parent = parent; }
            public string Text { get; private set; }
            public Java.Lang.ICharSequence TextFormatted => Text == null ? null : new Java.Lang.String(Text);
            public Drawable Icon { get; private set; }
            public View CustomView { get; private set; }
            public Java.Lang.Object Tag { get; private set; }
            public string ContentDescription { get; private set; }
            public int Position => parent.IndexOf(this);
            public bool IsSelected => parent.IsSelected(this);
            public Tab SetText(string text) { Text = text; return this; }
            public Tab SetText(int resId) { Text = parent.Context.GetString(resId); return this; }
            public Tab SetText(Java.Lang.ICharSequence text) { Text = text?.ToString(); return this; }
            /// <summary>
            /// Gives an empty ColorDrawable, not the drawable that resId names, which the library
            /// would load.
            /// </summary>
            public Tab SetIcon(int resId) { Icon = new ColorDrawable(); return this; }
            public Tab SetIcon(Drawable icon) { Icon = icon; return this; }
            public Tab SetTag(Java.Lang.Object tag) { Tag = tag; return this; }
            public Tab SetContentDescription(string description) { ContentDescription = description; return this; }
            public void Select() => parent.Select(this);
        }

        public interface IOnTabSelectedListener : IJavaObject
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }

        public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
        public class TabUnselectedEventArgs : EventArgs { public TabUnselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
        public class TabReselectedEventArgs : EventArgs { public TabReselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
        public int Size { get; set; }
    }

    public abstract class BaseTransientBottomBar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
    }

    /// <summary>A snackbar: Show records its text (Shown); the action it is given is kept (nothing here clicks it).</summary>
    public sealed class Snackbar : Java.Lang.Object
    {
        public static readonly List<string> Shown = new List<string>();
        public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
        readonly List<BaseCallback> callbacks = new List<BaseCallback>();
        Action<View> action;
        readonly TextView textView;
        /// <summary>Its view holds the message text and the action button under the design library's ids (snackbar_text,
        /// snackbar_action), as the app's Resource class names them.</summary>
        Snackbar(View view, string text, int duration)
        {
            var layout = new FrameLayout(view.Context);
            textView = new TextView(view.Context) { Id = Android.Content.Res.Resources.IdOf("@id/snackbar_text"), Text = text };
            layout.AddView(textView);
            layout.AddView(new Button(view.Context) { Id = Android.Content.Res.Resources.IdOf("@id/snackbar_action") });
            View = layout;
            Text = text;
            Duration = duration;
        }
        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);
        public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view, view.Context.GetString(resId), duration);
        public static Snackbar Make(View view, Java.Lang.ICharSequence text, int duration) => new Snackbar(view, text?.ToString(), duration);
        public View View { get; }
        public string Text { get; private set; }
        public int Duration { get; set; }
        public bool IsShown { get; private set; }
        public Snackbar SetText(string message) { Text = message; textView.Text = message; return this; }
        /// <summary>
        /// Each SetAction overload only stores the handler; the action button gets no label, where
        /// the library sets the label and shows the button.
        /// </summary>
        public Snackbar SetAction(string text, Action<View> clickHandler) { action = clickHandler; return this; }
        public Snackbar SetAction(int resId, Action<View> clickHandler) { action = clickHandler; return this; }
        public Snackbar SetAction(string text, View.IOnClickListener listener) { action = v => listener.OnClick(v); return this; }
        public Snackbar SetAction(int resId, View.IOnClickListener listener) { action = v => listener.OnClick(v); return this; }
        public Snackbar SetDuration(int duration) { Duration = duration; return this; }
        public Snackbar AddCallback(BaseCallback callback) { callbacks.Add(callback); return this; }
        /// <summary>
        /// OnShown runs at once, and neither a duration nor a newer snackbar ever dismisses this
        /// one. In the library the bar times out unless it is LengthIndefinite, and a newer
        /// snackbar dismisses the older one.
        /// </summary>
        public void Show() { IsShown = true; lock (Shown) Shown.Add(Text); foreach (var c in callbacks.ToArray()) c.OnShown(this); }
        public void Dismiss() { if (!IsShown) return; IsShown = false; foreach (var c in callbacks.ToArray()) c.OnDismissed(this, BaseCallback.DismissEventManual); }
        public abstract class BaseCallback : Java.Lang.Object
        {
            public const int DismissEventSwipe = 0, DismissEventAction = 1, DismissEventTimeout = 2, DismissEventManual = 3, DismissEventConsecutive = 4;
            public virtual void OnDismissed(Java.Lang.Object transientBottomBar, int @event) { }
            public virtual void OnShown(Java.Lang.Object transientBottomBar) { }
        }
        public class Callback : BaseCallback
        {
            public virtual void OnDismissed(Snackbar transientBottomBar, int @event) { }
            public virtual void OnShown(Snackbar sb) { }
            public override void OnDismissed(Java.Lang.Object transientBottomBar, int @event) => OnDismissed((Snackbar)transientBottomBar, @event);
            public override void OnShown(Java.Lang.Object transientBottomBar) => OnShown((Snackbar)transientBottomBar);
        }
    }

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            /// <summary>
            /// The attrs are not read, so a layout_behavior attribute creates no Behavior, as it
            /// would in the library.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public Behavior Behavior { get; set; }
            public int Gravity { get; set; }
        }
        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
            protected Behavior(Context context, IAttributeSet attrs) { }
            public virtual bool OnInterceptTouchEvent(CoordinatorLayout parent, Java.Lang.Object child, MotionEvent ev) => false;
            public virtual bool OnTouchEvent(CoordinatorLayout parent, Java.Lang.Object child, MotionEvent ev) => false;
            public virtual IParcelable OnSaveInstanceState(CoordinatorLayout parent, Java.Lang.Object child) => null;
            public virtual void OnRestoreInstanceState(CoordinatorLayout parent, Java.Lang.Object child, IParcelable state) { }
        }
    }

    /// <summary>A bottom sheet's state; setting it runs the callback's OnStateChanged.</summary>
    public class BottomSheetBehavior : CoordinatorLayout.Behavior
    {
        public const int StateDragging = 1, StateSettling = 2, StateExpanded = 3, StateCollapsed = 4, StateHidden = 5, StateHalfExpanded = 6;
        int state = StateCollapsed;
        BottomSheetCallback callback;
        View sheet;
        public BottomSheetBehavior() { }
        public BottomSheetBehavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Never throws, and a view without CoordinatorLayout params gets new ones that carry the
        /// new behavior. The library throws IllegalArgumentException when the view is not a child
        /// of a CoordinatorLayout or has no BottomSheetBehavior.
        /// </summary>
        public static BottomSheetBehavior From(View view)
        {
            var p = view.LayoutParameters as CoordinatorLayout.LayoutParams;
            var b = p?.Behavior as BottomSheetBehavior;
            if (b == null)
            {
                b = new BottomSheetBehavior();
                if (p != null) p.Behavior = b; else view.LayoutParameters = new CoordinatorLayout.LayoutParams(view.LayoutParameters ?? new ViewGroup.LayoutParams(-1, -2)) { Behavior = b };
            }
            b.sheet = view;
            return b;
        }
        public int State
        {
            get => state;
            // Any value is accepted and set at once with one OnStateChanged and no OnSlide;
            // nothing runs before From sets the sheet. The library settles through StateSettling,
            // calls OnSlide, and rejects StateDragging and StateSettling.
            set { if (state == value) return; state = value; if (sheet != null) callback?.OnStateChanged(sheet, value); }
        }
        public int PeekHeight { get; set; }
        public void SetBottomSheetCallback(BottomSheetCallback callback) => this.callback = callback;
        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }

    public class BottomSheetDialog : Android.Support.V7.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
        public BottomSheetDialog(Context context, int theme) : base(context) { }
    }

    public class BottomSheetDialogFragment : Android.Support.V7.App.AppCompatDialogFragment
    {
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(Activity, Theme);
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Neither overload moves the bar, the offset listeners are never called, and
        /// TotalScrollRange is always 0.
        /// </summary>
        public void SetExpanded(bool expanded) { }
        public void SetExpanded(bool expanded, bool animate) { }
        public int TotalScrollRange => 0;
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) { }
        public void RemoveOnOffsetChangedListener(IOnOffsetChangedListener listener) { }
        public interface IOnOffsetChangedListener : IJavaObject { void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset); }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public const int ScrollFlagScroll = 1, ScrollFlagExitUntilCollapsed = 2, ScrollFlagEnterAlways = 4, ScrollFlagEnterAlwaysCollapsed = 8, ScrollFlagSnap = 16;
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public int ScrollFlags { get; set; }
        }
    }

    public class CollapsingToolbarLayout : FrameLayout
    {
        public CollapsingToolbarLayout(Context context) : base(context) { }
        public CollapsingToolbarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Title { get; set; }
        public void SetContentScrimColor(int color) { }
    }

    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public EditText EditText => Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<EditText>().FirstOrDefault();
        public string Hint { get; set; }
        public Java.Lang.ICharSequence HintFormatted { get => Hint == null ? null : new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
        /// <summary>
        /// Error, Hint and Helper are only stored and never shown; a non-null Error leaves
        /// ErrorEnabled false, where the library turns it on.
        /// </summary>
        public string Error { get; set; }
        public Java.Lang.ICharSequence ErrorFormatted { get => Error == null ? null : new Java.Lang.String(Error); set => Error = value?.ToString(); }
        public bool ErrorEnabled { get; set; }
        public bool PasswordVisibilityToggleEnabled { get; set; }
        public void SetPasswordVisibilityToggleTintList(Android.Content.Res.ColorStateList tintList) { }
        public string Helper { get; set; }
        public void SetHintTextAppearance(int resId) { }
    }

    public class TextInputEditText : Android.Support.V7.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
