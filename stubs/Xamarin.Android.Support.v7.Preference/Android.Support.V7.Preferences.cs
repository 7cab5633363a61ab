// A plain stand-in of the Android Support preference library (Android.Support.V7.Preferences) for running the app's own
// code under Mono: a preference screen is read from the app's preference XML (keys, titles, defaults); values are kept in
// the default SharedPreferences; a change asks the change listener first, as Android does. The fragment's list draws a
// row a visible preference (its layout, or a title and summary), again when one changes; a tap on a row clicks it (a list
// preference's opens the dialog of its entries).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Preferences
{
    using View = Android.Views.View;

    public class Preference : Java.Lang.Object
    {
        public Preference(Context context) { Context = context; }
        public Preference(Context context, IAttributeSet attrs) : this(context)
        {
            Key = XmlAttributeSet.Text(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "key"));
            Title = XmlAttributeSet.Text(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "title"));
            Summary = XmlAttributeSet.Text(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "summary"));
            DefaultValue = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "defaultValue");
            Visible = attrs?.GetAttributeValue(null, "isPreferenceVisible") != "false";
        }
        public Preference(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public Preference(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected Preference(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Context = Android.App.Application.Context; }
        public Context Context { get; }
        public string Key { get; set; }
        string title, summary;
        bool visible = true;
        public string Title { get => title; set { title = value; NotifyChanged(); } }
        public Java.Lang.ICharSequence TitleFormatted { get => Title == null ? null : new Java.Lang.String(Title); set => Title = value?.ToString(); }
        public virtual string Summary { get => summary; set { summary = value; NotifyChanged(); } }
        /// <summary>
        /// Setting Enabled only stores the flag; Android's setter also redraws the row and updates
        /// dependents, and this stub redraws nothing.
        /// </summary>
        public bool Enabled { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public bool Visible { get => visible; set { visible = value; NotifyChanged(); } }
        public bool Persistent { get; set; } = true;
        public bool IconSpaceReserved { get; set; }
        /// <summary>
        /// Order is only stored; groups keep children in the order they were added, whereas Android
        /// sorts a group's children by it.
        /// </summary>
        public int Order { get; set; }
        public string Fragment { get; set; }
        public Intent Intent { get; set; }
        public Android.Graphics.Drawables.Drawable Icon { get; set; }
        public int LayoutResource { get; set; }
        public int WidgetLayoutResource { get; set; }
        internal string DefaultValue;
        public PreferenceManager PreferenceManager { get; internal set; }
        public ISharedPreferences SharedPreferences => PreferenceManager?.SharedPreferences ?? PreferenceManager.GetDefaultSharedPreferences(Context);
        public IOnPreferenceChangeListener OnPreferenceChangeListener { get; set; }
        public IOnPreferenceClickListener OnPreferenceClickListener { get; set; }
        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;
        public event EventHandler<PreferenceClickEventArgs> PreferenceClick;
        public void SetIcon(int iconResId) { Icon = Context.GetDrawable(iconResId); }
        public void SetTitle(int titleResId) => Title = Context.GetString(titleResId);
        public void SetDefaultValue(Java.Lang.Object defaultValue) => DefaultValue = defaultValue?.ToString();
        /// <summary>Asks the change listener (and handlers) whether a new value may be set.</summary>
        public bool CallChangeListener(Java.Lang.Object newValue)
        {
            if (OnPreferenceChangeListener != null && !OnPreferenceChangeListener.OnPreferenceChange(this, newValue)) return false;
            var args = new PreferenceChangeEventArgs(true, this, newValue);
            PreferenceChange?.Invoke(this, args);
            return args.HandledValue;
        }
        /// <summary>Clicks the preference, as a tap would.</summary>
        public virtual void PerformClick()
        {
            // Only Enabled is checked here; Android also returns early when Selectable is false.
            if (!Enabled) return;
            OnClick();
            if (OnPreferenceClickListener?.OnPreferenceClick(this) == true) return;
            // Nothing follows the handlers here; Android next starts the preference's Intent when
            // one is set.
            PreferenceClick?.Invoke(this, new PreferenceClickEventArgs(true, this));
        }
        protected virtual void OnClick() { }
        /// <summary>As Android: the row's title and summary views show the preference's.</summary>
        public virtual void OnBindViewHolder(PreferenceViewHolder holder)
        {
            // Only the two texts are set; Android also binds the icon, the enabled state and hides
            // an empty summary.
            if (holder.FindViewById(Android.Resource.Id.Title) is Android.Widget.TextView t) t.Text = Title;
            if (holder.FindViewById(Android.Resource.Id.Summary) is Android.Widget.TextView v) v.Text = Summary;
        }
        /// <summary>The list showing the preference draws it again.</summary>
        protected void NotifyChanged() => PreferenceManager?.Changed?.Invoke();
        public virtual void OnAttached() { }
        /// <summary>
        /// Persistent is not consulted here; Android writes only when the preference is persistent
        /// and the value differs from the stored one.
        /// </summary>
        protected bool PersistString(string value) { if (Key == null) return false; SharedPreferences.Edit().PutString(Key, value).Apply(); return true; }
        protected bool PersistBoolean(bool value) { if (Key == null) return false; SharedPreferences.Edit().PutBoolean(Key, value).Apply(); return true; }
        protected string GetPersistedString(string defaultReturnValue) => Key == null ? defaultReturnValue : SharedPreferences.GetString(Key, defaultReturnValue);
        protected bool GetPersistedBoolean(bool defaultReturnValue) => Key == null ? defaultReturnValue : SharedPreferences.GetBoolean(Key, defaultReturnValue);
        public interface IOnPreferenceChangeListener : IJavaObject { bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue); }
        public interface IOnPreferenceClickListener : IJavaObject { bool OnPreferenceClick(Preference preference); }
        public class PreferenceChangeEventArgs : EventArgs { public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue) { HandledValue = handled; Preference = preference; NewValue = newValue; } public bool Handled { get => HandledValue; set => HandledValue = value; } internal bool HandledValue; public Preference Preference { get; } public Java.Lang.Object NewValue { get; } }
        public class PreferenceClickEventArgs : EventArgs { public PreferenceClickEventArgs(bool handled, Preference preference) { Handled = handled; Preference = preference; } public bool Handled { get; set; } public Preference Preference { get; } }
    }

    public class PreferenceGroup : Preference
    {
        readonly List<Preference> children = new List<Preference>();
        public PreferenceGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int PreferenceCount => children.Count;
        public Preference GetPreference(int index) => children[index];
        public bool AddPreference(Preference preference) { children.Add(preference); preference.PreferenceManager = PreferenceManager; preference.OnAttached(); NotifyChanged(); return true; }
        public bool RemovePreference(Preference preference) { bool removed = children.Remove(preference); NotifyChanged(); return removed; }
        public void RemoveAll() { children.Clear(); NotifyChanged(); }
        public Preference FindPreference(string key)
        {
            foreach (var p in children)
            {
                if (p.Key == key) return p;
                if (p is PreferenceGroup g) { var f = g.FindPreference(key); if (f != null) return f; }
            }
            return null;
        }
        public Preference FindPreference(Java.Lang.ICharSequence key) => FindPreference(key?.ToString());
    }

    public sealed class PreferenceScreen : PreferenceGroup
    {
        internal PreferenceScreen(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>
    /// Categories keep Enabled and Selectable true here, so their rows take clicks; Android's
    /// category always reports itself disabled.
    /// </summary>
    public class PreferenceCategory : PreferenceGroup
    {
        public PreferenceCategory(Context context) : base(context, null) { }
        public PreferenceCategory(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public PreferenceCategory(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
    }

    public class PreferenceManager : Java.Lang.Object
    {
        readonly Context context;
        internal PreferenceManager(Context context) { this.context = context; }
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => context.GetSharedPreferences(Android.App.ActivityHost.PackageName + "_preferences", FileCreationMode.Private);
        public ISharedPreferences SharedPreferences => GetDefaultSharedPreferences(context);
        public PreferenceScreen PreferenceScreen { get; internal set; }
        internal Action Changed;
        public PreferenceScreen CreatePreferenceScreen(Context context) => new PreferenceScreen(context, null) { PreferenceManager = this };
        public Preference FindPreference(string key) => PreferenceScreen?.FindPreference(key);

        /// <summary>Builds the preference tree of a preference XML file of the app's Resources folder.</summary>
        internal PreferenceScreen Inflate(int resId)
        {
            var file = Android.Content.Res.Resources.FileOf(resId) ?? throw new InflateException("Binary XML file: no preferences for resource ID #0x" + resId.ToString("x"));
            var root = XDocument.Load(file).Root;
            var screen = new PreferenceScreen(context, new XmlAttributeSet(root)) { PreferenceManager = this };
            Fill(screen, root);
            return screen;
        }
        void Fill(PreferenceGroup group, XElement e)
        {
            foreach (var c in e.Elements())
            {
                var type = LayoutInflater.ResolveAny(c.Name.LocalName);
                // A tag that resolves to no type is skipped in this stub, unlike Android, which
                // throws an InflateException.
                if (type == null) continue;
                var p = (Preference)Activator.CreateInstance(type, context, (IAttributeSet)new XmlAttributeSet(c));
                group.AddPreference(p);
                if (p is PreferenceGroup g) Fill(g, c);
            }
        }
    }

    public abstract class PreferenceFragmentCompat : Android.Support.V4.App.Fragment
    {
        public PreferenceManager PreferenceManager { get; private set; }
        public PreferenceScreen PreferenceScreen { get => PreferenceManager?.PreferenceScreen; set { if (PreferenceManager != null) { PreferenceManager.PreferenceScreen = value; PreferenceManager.Changed?.Invoke(); } } }
        public Android.Support.V7.Widget.RecyclerView ListView { get; private set; }
        public abstract void OnCreatePreferences(Bundle savedInstanceState, string rootKey);
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            PreferenceManager = new PreferenceManager(Activity);
            OnCreatePreferences(savedInstanceState, Arguments?.GetString("android.support.v7.preference.PreferenceFragmentCompat.PREFERENCE_ROOT"));
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ListView = new Android.Support.V7.Widget.RecyclerView(Activity);
            var rows = new Rows(this);
            ListView.SetAdapter(rows);
            PreferenceManager.Changed = rows.NotifyDataSetChanged;
            return ListView;
        }

        /// <summary>The list's rows, as Android's PreferenceGroupAdapter: each visible preference, a group's after it.</summary>
        sealed class Rows : Android.Support.V7.Widget.RecyclerView.Adapter
        {
            readonly PreferenceFragmentCompat fragment;
            List<Preference> shown = new List<Preference>();
            internal Rows(PreferenceFragmentCompat fragment) { this.fragment = fragment; }
            static IEnumerable<Preference> Visible(PreferenceGroup group) => Enumerable.Range(0, group.PreferenceCount).Select(group.GetPreference)
                .Where(p => p.Visible).SelectMany(p => new[] { p }.Concat(p is PreferenceGroup g ? Visible(g) : new Preference[0]));
            public override int ItemCount => (shown = fragment.PreferenceScreen == null ? new List<Preference>() : Visible(fragment.PreferenceScreen).ToList()).Count;
            public override int GetItemViewType(int position) => position;
            /// <summary>The preference's layout, or (as Android's default) its title above its summary.</summary>
            public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var p = shown[viewType];
                if (p.LayoutResource != 0) return new PreferenceViewHolder(LayoutInflater.From(parent.Context).Inflate(p.LayoutResource, parent, false));
                var row = new Android.Widget.LinearLayout(parent.Context) { Orientation = Android.Widget.Orientation.Vertical };
                row.AddView(new Android.Widget.TextView(parent.Context) { Id = Android.Resource.Id.Title });
                row.AddView(new Android.Widget.TextView(parent.Context) { Id = Android.Resource.Id.Summary });
                return new PreferenceViewHolder(row);
            }
            public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
            {
                var p = shown[position];
                p.OnBindViewHolder((PreferenceViewHolder)holder);
                holder.ItemView.Click += (s, e) => p.PerformClick();
            }
        }
        public void AddPreferencesFromResource(int preferencesResId) => PreferenceScreen = PreferenceManager.Inflate(preferencesResId);
        public Preference FindPreference(string key) => PreferenceScreen?.FindPreference(key);
        public Preference FindPreference(Java.Lang.ICharSequence key) => FindPreference(key?.ToString());
    }

    public class PreferenceViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {
        public PreferenceViewHolder(View itemView) : base(itemView) { }
        public View FindViewById(int id) => ItemView.FindViewById(id);
        public bool DividerAllowedAbove { get; set; }
        public bool DividerAllowedBelow { get; set; }
    }

    public abstract class TwoStatePreference : Preference
    {
        protected TwoStatePreference(Context context) : base(context) { }
        protected TwoStatePreference(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TwoStatePreference(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        bool? isChecked;
        /// <summary>Shows SummaryOn/SummaryOff (by Checked), else Summary, in the holder's summary view.</summary>
        protected void SyncSummaryView(PreferenceViewHolder holder)
        {
            if (holder?.FindViewById(Android.Resource.Id.Summary) is Android.Widget.TextView v) v.Text = (Checked ? SummaryOn : SummaryOff) ?? Summary;
        }
        /// <summary>
        /// Until set, each read goes back to SharedPreferences; Android reads the stored value once
        /// when the preference is attached. Setting persists and redraws even when unchanged.
        /// </summary>
        public virtual bool Checked { get => isChecked ?? GetPersistedBoolean(DefaultValue == "true"); set { isChecked = value; PersistBoolean(value); NotifyChanged(); } }
        public string SummaryOn { get; set; }
        public string SummaryOff { get; set; }
        /// <summary>
        /// Only stored; this stub has no dependency handling for it to affect.
        /// </summary>
        public bool DisableDependentsState { get; set; }
        protected override void OnClick() { var v = !Checked; if (CallChangeListener(new Java.Lang.Boolean(v))) Checked = v; }
    }

    public class CheckBoxPreference : TwoStatePreference
    {
        public CheckBoxPreference(Context context) : base(context) { }
        public CheckBoxPreference(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBoxPreference(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
    }

    public class SwitchPreferenceCompat : TwoStatePreference
    {
        public SwitchPreferenceCompat(Context context) : base(context) { }
        public SwitchPreferenceCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public abstract class DialogPreference : Preference
    {
        protected DialogPreference(Context context) : base(context) { }
        protected DialogPreference(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string DialogTitle { get; set; }
        public string DialogMessage { get; set; }
    }

    /// <summary>
    /// No OnClick override, so a tap opens no edit dialog, unlike Android; setting Text also
    /// redraws nothing.
    /// </summary>
    public class EditTextPreference : DialogPreference
    {
        public EditTextPreference(Context context) : base(context) { }
        public EditTextPreference(Context context, IAttributeSet attrs) : base(context, attrs) { }
        string text;
        public string Text { get => text ?? GetPersistedString(DefaultValue); set { text = value; PersistString(value); } }
    }

    public class ListPreference : DialogPreference
    {
        public ListPreference(Context context) : base(context) { }
        public ListPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            int entries = attrs?.GetAttributeResourceValue(XmlAttributeSet.AndroidNs, "entries", 0) ?? 0;
            int values = attrs?.GetAttributeResourceValue(XmlAttributeSet.AndroidNs, "entryValues", 0) ?? 0;
            if (entries != 0) SetEntries(context.Resources.GetStringArray(entries));
            if (values != 0) SetEntryValues(context.Resources.GetStringArray(values));
        }
        string value;
        public string[] GetEntries() => entries;
        public string[] GetEntryValues() => entryValues;
        string[] entries = new string[0], entryValues = new string[0];
        public void SetEntries(string[] entries) => this.entries = entries ?? new string[0];
        public void SetEntries(int entriesResId) => SetEntries(Context.Resources.GetStringArray(entriesResId));
        public void SetEntryValues(string[] entryValues) => this.entryValues = entryValues ?? new string[0];
        public void SetEntryValues(int entryValuesResId) => SetEntryValues(Context.Resources.GetStringArray(entryValuesResId));
        /// <summary>
        /// Setting Value does not redraw the row; Android's setter calls notifyChanged when the
        /// value changes.
        /// </summary>
        public string Value { get => value ?? GetPersistedString(DefaultValue); set { this.value = value; PersistString(value); } }
        public int FindIndexOfValue(string value) => Array.IndexOf(entryValues, value);
        public string Entry { get { int i = FindIndexOfValue(Value); return i >= 0 && i < entries.Length ? entries[i] : null; } }
        /// <summary>As Android's: a tap opens a dialog listing the entries under the title; the entry touched closes it and
        /// becomes the value if the change listener agrees.</summary>
        protected override void OnClick() => new EntriesDialog { Preference = this }.Show(((Android.Support.V4.App.FragmentActivity)Context).SupportFragmentManager, "android.support.v7.preference.PreferenceFragment.DIALOG");
        sealed class EntriesDialog : Android.Support.V4.App.DialogFragment
        {
            internal ListPreference Preference;
            public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
            {
                var list = new Android.Widget.LinearLayout(Activity) { Orientation = Android.Widget.Orientation.Vertical };
                for (int i = 0; i < Preference.entries.Length; i++)
                {
                    var value = Preference.entryValues[i];
                    var row = new Android.Widget.TextView(Activity) { Text = Preference.entries[i] };
                    row.Click += (s, e) => { Dismiss(); if (Preference.CallChangeListener(value)) Preference.Value = value; };
                    list.AddView(row);
                }
                return new Android.Support.V7.App.AlertDialog.Builder(Activity).SetTitle(Preference.DialogTitle ?? Preference.Title).SetView(list).Create();
            }
        }
    }

    public class MultiSelectListPreference : DialogPreference
    {
        public MultiSelectListPreference(Context context) : base(context) { }
        /// <summary>
        /// Entries and entry values are not read from XML here, unlike Android's and this stub's
        /// ListPreference, and a tap opens no dialog.
        /// </summary>
        public MultiSelectListPreference(Context context, IAttributeSet attrs) : base(context, attrs) { }
        ICollection<string> values;
        public ICollection<string> Values { get => values ?? SharedPreferences.GetStringSet(Key ?? "", new List<string>()); set { values = value; if (Key != null) SharedPreferences.Edit().PutStringSet(Key, value).Apply(); } }
        string[] entries = new string[0], entryValues = new string[0];
        public string[] GetEntries() => entries;
        public string[] GetEntryValues() => entryValues;
        public void SetEntries(string[] entries) => this.entries = entries;
        public void SetEntryValues(string[] entryValues) => this.entryValues = entryValues;
        public int FindIndexOfValue(string value) => Array.IndexOf(entryValues, value);
    }
}
