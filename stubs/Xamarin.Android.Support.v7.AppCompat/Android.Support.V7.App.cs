// A plain stand-in of the Android Support Library v7 AppCompat (Android.Support.V7.App, .Widget, .View.Menu) for running
// the app's own code under Mono: AppCompatActivity's action bar is the Toolbar the activity sets (its title and state are
// kept), its options menu is built when the activity is resumed and after InvalidateOptionsMenu; dialogs keep their
// buttons, and the code (or the host) clicks them; a popup menu shown is the host's to tap (ActivityHost.Popup); the
// drawer toggle opens and closes the drawer on the home button.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    using View = Android.Views.View;

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        ActionBar supportActionBar;
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ActionBar SupportActionBar => supportActionBar;
        public AppCompatDelegate Delegate { get; } = new AppCompatDelegate();
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => supportActionBar = toolbar == null ? null : new ActionBar(toolbar);
        public override void InvalidateOptionsMenu() { if (IsResumed) BuildOptionsMenu(); }
        protected override void OnPostResume() { base.OnPostResume(); BuildOptionsMenu(); }
        void BuildOptionsMenu()
        {
            var menu = new Menu(this);
            // The return value is ignored, so a false result still keeps the menu; on Android
            // false means the menu is not shown.
            OnCreateOptionsMenu(menu);
            foreach (var f in SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.IsVisible)) f.OnCreateOptionsMenu(menu, MenuInflater);
            OnPrepareOptionsMenu(menu);
            foreach (var f in SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.IsVisible)) f.OnPrepareOptionsMenu(menu);
            OptionsMenu = menu;
        }
    }

    public class AppCompatDelegate : Java.Lang.Object
    {
    }

    /// <summary>The action bar over the activity's Toolbar.</summary>
    public class ActionBar : Java.Lang.Object
    {
        readonly Android.Support.V7.Widget.Toolbar toolbar;
        internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar) { this.toolbar = toolbar; }
        public string Title { get => toolbar.Title; set => toolbar.Title = value; }
        public Java.Lang.ICharSequence TitleFormatted { get => toolbar.TitleFormatted; set => toolbar.TitleFormatted = value; }
        public string Subtitle { get => toolbar.Subtitle; set => toolbar.Subtitle = value; }
        public void SetTitle(int resId) => Title = toolbar.Context.GetString(resId);
        public bool IsShowing { get; private set; } = true;
        public void Show() { IsShowing = true; toolbar.Visibility = ViewStates.Visible; }
        public void Hide() { IsShowing = false; toolbar.Visibility = ViewStates.Gone; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
        public bool HomeAsUp { get; private set; }
        public void SetHomeButtonEnabled(bool enabled) { }
        /// <summary>
        /// Ignored here, so the title stays whatever the toolbar holds; on Android false hides it.
        /// </summary>
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetHomeAsUpIndicator(Drawable indicator) { }
        public void SetBackgroundDrawable(Drawable d) { }
        public void SetIcon(int resId) { }
        public void SetLogo(int resId) { }
        public float Elevation { get; set; }
        public View CustomView { get; set; }
        /// <summary>
        /// Always 0 in this stub, unlike Android's measured bar height.
        /// </summary>
        public int Height => 0;
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
    {
        readonly Android.Support.V4.Widget.DrawerLayout drawerLayout;
        public ActionBarDrawerToggle(Android.App.Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { this.drawerLayout = drawerLayout; }
        /// <summary>
        /// The toolbar is ignored; on Android this constructor makes the toolbar's navigation
        /// button toggle the drawer.
        /// </summary>
        public ActionBarDrawerToggle(Android.App.Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { this.drawerLayout = drawerLayout; }
        public bool DrawerIndicatorEnabled { get; set; } = true;
        /// <summary>
        /// Does nothing here; on Android it updates the indicator to match the drawer's state.
        /// </summary>
        public void SyncState() { }
        /// <summary>The home (drawer) button opens the start drawer, or closes it when it is open.</summary>
        public bool OnOptionsItemSelected(IMenuItem item)
        {
            // Unlike Android, the start drawer's lock mode is not consulted before opening or
            // closing (the DrawerLayout stub keeps none), so the toggle still works when the
            // drawer is locked.
            if (item?.ItemId != Android.Resource.Id.Home || !DrawerIndicatorEnabled || drawerLayout == null) return false;
            const int start = 8388611;
            if (drawerLayout.IsDrawerOpen(start)) drawerLayout.CloseDrawer(start); else drawerLayout.OpenDrawer(start);
            return true;
        }
        public void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
        public void SetHomeAsUpIndicator(int resId) { }
        public View.IOnClickListener ToolbarNavigationClickListener { get; set; }
    }

    /// <summary>An alert dialog that keeps its title, message and buttons; Show marks it showing; a button click runs its handler and dismisses it.</summary>
    public class AlertDialog : AppCompatDialog
    {
        readonly Dictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons = new Dictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context) { }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public View View { get; private set; }
        public string[] Items { get; private set; }
        public new void SetTitle(string title) => Title = title;
        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => View = view;
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
        readonly Dictionary<int, Button> buttonViews = new Dictionary<int, Button>();
        /// <summary>The dialog's button of that DialogButtonType value: one per value, made on first ask, also for a
        /// button no text was set for (Android keeps all three and hides the unused ones).</summary>
        public Button GetButton(int whichButton)
        {
            // On Android GetButton returns null until the dialog has been shown; here a button is
            // made at the first call, even before Show.
            if (!buttonViews.TryGetValue(whichButton, out var button))
                buttonViews[whichButton] = button = new Button(Context) { Text = buttons.TryGetValue(whichButton, out var b) ? b.Key : null };
            return button;
        }
        /// <summary>Clicks a button (DialogButtonType value): a Click handler the app put on the button runs instead of
        /// the dialog's own (as on Android, where it replaces the button's listener); otherwise the button's handler
        /// runs and the dialog is dismissed.</summary>
        public void Click(int whichButton)
        {
            if (buttonViews.TryGetValue(whichButton, out var view) && (!view.Enabled || view.PerformClick())) return;
            if (buttons.TryGetValue(whichButton, out var b)) b.Value?.Invoke(this, new DialogClickEventArgs(whichButton));
            Dismiss();
        }
        public ListView ListView { get; } = new ListView(Android.App.Application.Context);

        public class Builder : Java.Lang.Object
        {
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();
            bool cancelable = true;
            public Builder(Context context) { Context = context; }
            public Builder(Context context, int themeResId) { Context = context; }
            public Context Context { get; }
            Builder Step(Action<AlertDialog> a) { steps.Add(a); return this; }
            public Builder SetTitle(string title) => Step(d => d.Title = title);
            public Builder SetTitle(int titleId) => SetTitle(Context.GetString(titleId));
            public Builder SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());
            public Builder SetMessage(string message) => Step(d => d.Message = message);
            public Builder SetMessage(int messageId) => SetMessage(Context.GetString(messageId));
            public Builder SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());
            public Builder SetView(View view) => Step(d => d.View = view);
            public Builder SetView(int layoutResId) => Step(d => d.View = new LayoutInflater(Context).Inflate(layoutResId, null));
            public Builder SetCustomTitle(View customTitleView) => this;
            public Builder SetIcon(int iconId) => this;
            public Builder SetIcon(Drawable icon) => this;
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonPositive, text, handler));
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Context.GetString(textId), handler);
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => SetPositiveButton(text, Wrap(listener));
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener) => SetPositiveButton(textId, Wrap(listener));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonNegative, text, handler));
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => SetNegativeButton(text, Wrap(listener));
            public Builder SetNegativeButton(int textId, IDialogInterfaceOnClickListener listener) => SetNegativeButton(textId, Wrap(listener));
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonNeutral, text, handler));
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(Context.GetString(textId), handler);
            public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener) => SetNeutralButton(text, Wrap(listener));
            public Builder SetNeutralButton(int textId, IDialogInterfaceOnClickListener listener) => SetNeutralButton(textId, Wrap(listener));
            /// <summary>
            /// The handler is dropped, so tapping an item never reaches the app; on Android it is
            /// called with the item's index. The single- and multi-choice overloads below likewise
            /// keep only the item texts and drop their handlers.
            /// </summary>
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Step(d => d.Items = items);
            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler) => SetItems(Context.Resources.GetStringArray(itemsId), handler);
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) => Step(d => d.Items = items);
            /// <summary>
            /// These overloads, with SetAdapter, SetCustomTitle, SetIcon and SetOnKeyListener,
            /// change nothing in the dialog built.
            /// </summary>
            public Builder SetSingleChoiceItems(IListAdapter adapter, int checkedItem, EventHandler<DialogClickEventArgs> handler) => this;
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, IDialogInterfaceOnClickListener listener) => SetSingleChoiceItems(items, checkedItem, Wrap(listener));
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler) => Step(d => d.Items = items);
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, IDialogInterfaceOnMultiChoiceClickListener listener) => SetMultiChoiceItems(items, checkedItems,
                listener == null ? null : (EventHandler<DialogMultiChoiceClickEventArgs>)((s, e) => listener.OnClick((IDialogInterface)s, e.Which, e.IsChecked)));
            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler) => this;
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => Step(d => d.SetOnDismissListener(listener));
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => Step(d => d.SetOnCancelListener(listener));
            public Builder SetOnKeyListener(IDialogInterfaceOnKeyListener listener) => this;
            static EventHandler<DialogClickEventArgs> Wrap(IDialogInterfaceOnClickListener l) => l == null ? null : (EventHandler<DialogClickEventArgs>)((s, e) => l.OnClick((IDialogInterface)s, e.Which));
            public AlertDialog Create()
            {
                var d = new AlertDialog(Context);
                foreach (var s in steps) s(d);
                d.SetCancelable(cancelable);
                return d;
            }
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }

        public const int DialogButtonPositive = -1, DialogButtonNegative = -2, DialogButtonNeutral = -3;
    }

    public class DialogMultiChoiceClickEventArgs : EventArgs
    {
        public DialogMultiChoiceClickEventArgs(int which, bool isChecked) { Which = which; IsChecked = isChecked; }
        public int Which { get; }
        public bool IsChecked { get; }
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
        public AppCompatDialog(Context context, int theme) : base(context) { }
        public ActionBar SupportActionBar => null;
    }

    public class AppCompatDialogFragment : Android.Support.V4.App.DialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(Activity, Theme);
    }
}

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    /// <summary>A toolbar: its title, navigation icon and menu are kept; items are clicked by the code.</summary>
    public class Toolbar : ViewGroup
    {
        IOnMenuItemClickListener menuItemClickListener;
        public Toolbar(Context context) : base(context) { Menu = new Menu(context); }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { Menu = new Menu(context); }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Menu = new Menu(Context); }
        public string Title { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { get => Title == null ? null : new Java.Lang.String(Title); set => Title = value?.ToString(); }
        public string Subtitle { get; set; }
        public void SetTitle(int resId) => Title = Context.GetString(resId);
        public Drawable NavigationIcon { get; set; }
        public string NavigationContentDescription { get; set; }
        public Drawable OverflowIcon { get; set; }
        public Drawable Logo { get; set; }
        public IMenu Menu { get; }
        public void SetTitleTextAppearance(Context context, int resId) { }
        public void SetTitleTextColor(int color) { }
        public event EventHandler<NavigationClickEventArgs> NavigationClick;
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        /// <summary>
        /// Each call adds one more handler, so earlier listeners keep running; on Android a new
        /// listener replaces the old. Nothing in this class raises NavigationClick.
        /// </summary>
        public void SetNavigationOnClickListener(View.IOnClickListener listener) { if (listener != null) NavigationClick += (s, e) => listener.OnClick(this); }
        /// <summary>
        /// Kept but never called here, and MenuItemClick is never raised; on Android a tap on a
        /// toolbar menu item calls this listener.
        /// </summary>
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener) => menuItemClickListener = listener;
        public interface IOnMenuItemClickListener : IJavaObject { bool OnMenuItemClick(IMenuItem item); }
        public class NavigationClickEventArgs : EventArgs { public NavigationClickEventArgs(View view) { View = view; } public View View { get; } }
        public class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public IMenuItem Item { get; } }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public LayoutParams(int gravity) : base(WrapContent, MatchParent) { Gravity = gravity; }
            public int Gravity { get; set; }
        }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    /// <summary>The support search view: its query and listeners; SetQuery with submit runs the submit listener.</summary>
    public class SearchView : LinearLayout
    {
        IOnQueryTextListener queryListener;
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Query { get; private set; } = "";
        public string QueryHint { get; set; }
        public bool Iconified { get; set; } = true;
        public bool IconifiedByDefault { get; set; } = true;
        public int MaxWidth { get; set; }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
        public void SetIconifiedByDefault(bool iconified) => IconifiedByDefault = iconified;
        public void SetQuery(string query, bool submit)
        {
            Query = query ?? "";
            queryListener?.OnQueryTextChange(Query);
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, Query));
            // Submits even an empty or blank query, unlike Android, which ignores a submit whose
            // trimmed text is empty.
            if (submit) { queryListener?.OnQueryTextSubmit(Query); QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(false, Query)); }
        }
        public void SetQuery(Java.Lang.ICharSequence query, bool submit) => SetQuery(query?.ToString(), submit);
        public void SetOnQueryTextListener(IOnQueryTextListener listener) => queryListener = listener;
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        /// <summary>
        /// Never raised here; on Android the close button raises it.
        /// </summary>
        public event EventHandler<CloseEventArgs> Close;
        public interface IOnQueryTextListener : IJavaObject { bool OnQueryTextChange(string newText); bool OnQueryTextSubmit(string query); }
        public class QueryTextChangeEventArgs : EventArgs { public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; } public bool Handled { get; set; } public string NewText { get; } }
        public class QueryTextSubmitEventArgs : EventArgs { public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; } public bool Handled { get; set; } public string Query { get; } }
        public class CloseEventArgs : EventArgs { public bool Handled { get; set; } }
    }

    /// <summary>A support popup menu: its Menu is filled and items are clicked by the code; nothing is shown.</summary>
    public class PopupMenu : Java.Lang.Object
    {
        readonly Context context;
        IOnMenuItemClickListener listener;
        public PopupMenu(Context context, View anchor) { this.context = context; Menu = new Android.Support.V7.View.Menu.MenuBuilder(context) { ItemAction = PerformItemClick }; }
        public PopupMenu(Context context, View anchor, int gravity) : this(context, anchor) { }
        public PopupMenu(Context context, View anchor, int gravity, int popupStyleAttr, int popupStyleRes) : this(context, anchor) { }
        protected PopupMenu(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { context = Android.App.Application.Context; Menu = new Android.Support.V7.View.Menu.MenuBuilder(context) { ItemAction = PerformItemClick }; }
        public IMenu Menu { get; }
        public MenuInflater MenuInflater => new MenuInflater(context);
        public void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, Menu);
        public int Gravity { get; set; }
        public void Show() => ActivityHost.ShowPopup(Menu, PerformItemClick);
        public void Dismiss() { ActivityHost.DismissPopup(Menu); DismissEvent?.Invoke(this, new DismissEventArgs(this)); }
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener) => this.listener = listener;
        public bool PerformItemClick(IMenuItem item)
        {
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
            return (listener?.OnMenuItemClick(item) ?? false) || MenuItemClick != null;
        }
        public interface IOnMenuItemClickListener : IJavaObject { bool OnMenuItemClick(IMenuItem item); }
        public interface IOnDismissListener : IJavaObject { void OnDismiss(PopupMenu menu); }
        public void SetOnDismissListener(IOnDismissListener listener) { if (listener != null) DismissEvent += (s, e) => listener.OnDismiss(this); }
        public class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public IMenuItem Item { get; } }
        public class DismissEventArgs : EventArgs { public DismissEventArgs(PopupMenu menu) { Menu = menu; } public PopupMenu Menu { get; } }
    }

    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatAutoCompleteTextView : AutoCompleteTextView
    {
        public AppCompatAutoCompleteTextView(Context context) : base(context) { }
        public AppCompatAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public class AppCompatDrawableManager : Java.Lang.Object
    {
        /// <summary>
        /// Gives a new instance on each call, while Android's Get returns one shared instance.
        /// </summary>
        public static AppCompatDrawableManager Get() => new AppCompatDrawableManager();
        public Drawable GetDrawable(Context context, int resId) => context.Resources.GetDrawable(resId);
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public float Radius { get; set; }
    }

    public class ListPopupWindow : Android.Widget.ListPopupWindow
    {
        public ListPopupWindow(Context context) : base(context) { }
    }
}

namespace Android.Support.V7.View.Menu
{
    public class MenuBuilder : Android.Views.Menu
    {
        public MenuBuilder(Context context) : base(context) { }
        /// <summary>What a tap on an item does (a popup menu's item click).</summary>
        internal Func<IMenuItem, bool> ItemAction;
    }

    /// <summary>Shows a menu as a popup: the host sees it (ActivityHost.Popup) and taps its items.</summary>
    public class MenuPopupHelper : Java.Lang.Object
    {
        readonly MenuBuilder menu;
        public MenuPopupHelper(Context context, MenuBuilder menu, Android.Views.View anchorView) { this.menu = menu; }
        public MenuPopupHelper(Context context, MenuBuilder menu) { this.menu = menu; }
        public void SetForceShowIcon(bool forceShowIcon) { }
        /// <summary>
        /// A MenuBuilder not made by a PopupMenu has no ItemAction, so a tap returns false and runs
        /// nothing; on Android a tap runs the item's own click listener or intent.
        /// </summary>
        public void Show() => ActivityHost.ShowPopup(menu, item => menu?.ItemAction?.Invoke(item) ?? false);
        public void Dismiss() => ActivityHost.DismissPopup(menu);
        public int Gravity { get; set; }
    }
}
