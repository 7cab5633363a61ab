/*
 * Shows a vertical list of text-with-options entries above an add text and an error text, and
 * relays clicks from all of them to one listener. Add gives each entry a new id, the viewer's
 * enabled state and the viewer as its listener, then stores it both in the container view and in
 * _entries under that id; Remove undoes both. UpdateUI runs after every change to the entries, the
 * limit or the enabled state. It hides the container when there are no entries and shows the add
 * text only while enabled, requested and under MaxEntries. Entry and option clicks are forwarded
 * only while enabled.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using System.Collections.Generic;
using System.Linq;

using Ixrerio.Data;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.AndroidShared.Controls
{
    public class XactViewer : XactControl, VelroFenTextViewWithOptionsListener, View.IOnClickListener, IErrorView
    {
        private const int NormalView = 0;
        private const int ErrorView = 1;

        /// <summary>
        /// MaxEntries value meaning no limit; it is also the starting limit.
        /// </summary>
        public static int UnlimitedEntries = -1;

        private VelroFenViewerListener _listener;

        /// <summary>
        /// Maps each id from GetUniqueId to its entry; it must stay in step with _container's
        /// children, which Add and Remove update together.
        /// </summary>
        protected Dictionary<int, XactTextViewWithOptions> _entries = new Dictionary<int, XactTextViewWithOptions>();
        private bool _enabled;
        private bool _showOptions;

        protected LinearLayout _container;
        private TextView _textView;
        private int _maxEntries;
        private bool _showAddButton;
        private TextView _tvErrorText;

        public string Text
        {
            get { return _textView.Text; }
            set { _textView.Text = value; }
        }

        public int MaxEntries
        {
            get { return _maxEntries; }
            set
            {
                _maxEntries = value;
                UpdateUI();
            }
        }

        public bool ShowAddButton
        {
            get { return _showAddButton; }
            set
            {
                _showAddButton = value;
                // The null check covers assignment before Initialize has inflated the layout. Here
                // the flag alone sets visibility; the entry limit and enabled state apply again on
                // the next UpdateUI.
                if(_textView != null) _textView.SetVisibility(_showAddButton);
            }
        }

        public bool ShowOptions
        {
            get { return _showOptions; }

            set
            {
                _showOptions = value;

                // Applies only to the entries currently in the container.
                for (int i = 0; i < _container.ChildCount; i++)
                {
                    var entry = _container.GetChildAt(i) as XactTextViewWithOptions;

                    if (entry != null)
                    {
                        entry.ShowOptions = _showOptions;
                    }
                }
            }
        }

        public override bool Enabled
        {
            get { return _enabled; }

            set
            {
                _enabled = value;
                // Enable also pushes the state to every entry and refreshes the add text.
                Enable(_enabled);
            }
        }

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.None; }
        }

        public XactViewer(Context context)
            : base(context)
        {
        }

        public XactViewer(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public XactViewer(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        protected override void Initialize(IAttributeSet attrs, int defStyle)
        {
            base.Initialize(attrs, defStyle);

            _enabled = true;
            // Starts unlimited and enabled with ShowAddButton false, so the first UpdateUI hides
            // the add text.
            _maxEntries = UnlimitedEntries;
            Orientation = Orientation.Vertical;

            var inflater = (LayoutInflater)GetContext().GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.xact_layout_viewer, this, true);

            // The root of the inflated layout must hold the container, add text and error text at
            // indexes 0, 1 and 2.
            var layout = (LinearLayout)GetChildAt(0);

            _container = (LinearLayout)layout.GetChildAt(0);
            _textView = (TextView)layout.GetChildAt(1);
            _textView.SetOnClickListener(this);
            _tvErrorText = (TextView)layout.GetChildAt(2);
            _tvErrorText.SetOnClickListener(this);

            UpdateUI();
        }

        public void SetListener(VelroFenViewerListener listener)
        {
            _listener = listener;
        }

        public void Add(XactTextViewWithOptions entry, int position = -1)
        {
            // A fresh id is computed from the existing keys, and it also replaces the entry's view
            // Id.
            var id = GetUniqueId();

            entry.Id = id;
            entry.Enabled = _enabled;
            entry.SetListener(this);

            // A negative position, the default, appends at the end; otherwise the entry is
            // inserted at that child index.
            if (position < 0)
            {
                _container.AddView(entry);
            }
            else
            {
                _container.AddView(entry, position);
            }

            _entries.Add(id, entry);

            UpdateUI();
        }

        public virtual void Remove(XactTextViewWithOptions entry)
        {
            // Found by a linear search of _entries; an entry not added through Add gives -1 and
            // the call does nothing.
            var id = GetEntryId(entry);

            if (id != -1)
            {
                _container.RemoveView(entry);
                _entries.Remove(id);

                UpdateUI();
            }
        }

        public XactTextViewWithOptions GetEntry(int id)
        {
            if (!_entries.ContainsKey(id))
            {
                return null;
            }

            return _entries[id];
        }

        public XactTextViewWithOptions GetTopEntry()
        {
            if (!_entries.Any())
            {
                return null;
            }

            // Takes the first pair the dictionary enumerates; this does not depend on the position
            // given to Add.
            return _entries.First().Value;
        }

        public int GetEntryId(XactTextViewWithOptions entryIn)
        {
            foreach (KeyValuePair<int,XactTextViewWithOptions> kvp in _entries)
            {
                if (kvp.Value == entryIn)
                {
                    return kvp.Key;
                }
            }

            return -1;
        }

        protected virtual void UpdateUI()
        {
            // The container is shown only while there is at least one entry.
            _container.SetVisibility(_entries.Count != 0);

            if (MaxEntries == UnlimitedEntries)
            {
                _textView.SetVisibility(_enabled && ShowAddButton);
            }
            else
            {
                // With a limit set, the add text disappears once the count reaches it. For
                // example, with MaxEntries 3, three entries hide it, while two entries show it if
                // the viewer is enabled and ShowAddButton is set.
                _textView.SetVisibility(_entries.Count < MaxEntries && _enabled && ShowAddButton);
            }
        }

        /// <summary>
        /// Returns one more than the largest existing id, or 0 when there are none: keys 0, 1 and 4
        /// give 5. Ids of removed entries below the maximum are not reused, and removing every
        /// entry restarts the ids at 0.
        /// </summary>
        private int GetUniqueId()
        {
            var ids = new List<int>();

            foreach (KeyValuePair<int,XactTextViewWithOptions> kvp in _entries)
            {
                ids.Add(kvp.Key);
            }

            if (ids.Count == 0)
            {
                return 0;
            }

            ids.Sort();
            return ids[ids.Count - 1] + 1;
        }

        private void Enable(bool value)
        {
            _enabled = value;

            foreach (KeyValuePair<int, XactTextViewWithOptions> kvp in _entries)
            {
                kvp.Value.Enabled = value;
            }

            UpdateUI();
        }

        public void SetContentDescription(string contentDescription)
        {
            _textView.ContentDescription = contentDescription;
        }

        /// <summary>
        /// Handles taps on both the add text and the error text: a visible error is hidden first,
        /// then the listener is told, whichever of the two was tapped.
        /// </summary>
        public void OnClick(View view)
        {
            if (Enabled)
            {
                if(_tvErrorText.Visibility == ViewStates.Visible)
                {
                    HideError();
                }

                if (_listener != null)
                {
                    _listener.OnClick(this);
                }
            }
        }

        /// <summary>
        /// Receives entry clicks and forwards them with the entry, but only while the viewer is
        /// enabled.
        /// </summary>
        void VelroFenTextViewWithOptionsListener.OnClick(XactTextViewWithOptions entry)
        {
            if (Enabled && _listener != null)
            {
                _listener.OnEntryClick(this, entry);
            }
        }

        /// <summary>
        /// Forwards the entry together with the option id it reported, under the same enabled and
        /// listener checks.
        /// </summary>
        void VelroFenTextViewWithOptionsListener.OnOptionClick(XactTextViewWithOptions entry, int id)
        {
            if (Enabled && _listener != null)
            {
                _listener.OnOptionClick(this, entry, id);
            }
        }

        public void ShowError(string msg)
        {
            _tvErrorText.Visibility = ViewStates.Visible;
            _tvErrorText.Text = msg;
        }

        public void HideError()
        {
            _tvErrorText.Visibility = ViewStates.Gone;
        }
    }
}
