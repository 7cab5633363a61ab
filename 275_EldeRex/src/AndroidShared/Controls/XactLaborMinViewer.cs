using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.Project;
using Shared.Res;
using System.Collections.Generic;

namespace EldeRex.AndroidShared.Controls
{
#if false // a repeat: ILaborMinViewerListener with the same members builds from Adapters/XactControlInterfaces.cs
	public interface ILaborMinViewerListener
	{
		void OnLaborMinClick (XactLaborMinViewer view, int id, LaborMinimumItem selectedLaborMin);
        void OnDeleteEntry(XactLaborMinViewer view, int id, LaborMinimumItem selectedLaborMin);
	}
#endif

	/// <summary>
	/// Vertical list of labor minimum rows keyed by an id that stays fixed while the row exists;
	/// turns row events into listener calls carrying that id and model.
	/// </summary>
	public class XactLaborMinViewer : LinearLayout, EldeRex.AndroidShared.Controls.VelroFenLaborMinListener, Android.Widget.PopupMenu.IOnMenuItemClickListener, IDataEntryType
	{
		#region Properties

		/// <summary>
		/// Id for an entry not yet in the list; never given out by GetUniqueId, which starts at 0.
		/// </summary>
		public static int NewId = -1;

        private readonly IDictionary<int, XactLaborMinEntry> _laborMins = new Dictionary<int,XactLaborMinEntry>();

        private System.Collections.Generic.List<string> _laborMinTypes = new List<string>();

        public System.Collections.Generic.List<string> LaborMinTypes
        {
            get { return _laborMinTypes; }
            set {_laborMinTypes = value; }
        }

        private Context _context                         = null;

        private ILaborMinViewerListener _listener        = null;

        private int _cachedEntryId;

        private bool _enabled;

        private LinearLayout _container;

        public override bool Enabled
        {
            get { return _enabled; }
            set 
            { 
                _enabled = value; 
                Enable(_enabled);
            }
        }

        public DataEntryType DataEntryType => DataEntryType.Touch;

        #endregion // Properties

        #region Constructors
        public XactLaborMinViewer(Context context) : base(context)
		{
			this.Initialize (context);
		}

		public XactLaborMinViewer(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.Initialize (context);
		}

		public XactLaborMinViewer(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			this.Initialize (context);
		}

		public void SetListener(ILaborMinViewerListener listener)
		{
			this._listener = listener;
		}

		#endregion // Constructors

		public void Add(LaborMinimumItem model)
		{
			var entry = new XactLaborMinEntry (_context);
            int id    = GetUniqueId();

            entry.EntryId = id;
            entry.SetListener(this);
            entry.Model = model;
            // Copies the viewer's enabled state so rows added later match the rest.
            entry.Enabled = _enabled;

            _container.AddView(entry);
            // Ids come from GetUniqueId, so this Add never hits a duplicate key.
            _laborMins.Add(id, entry);
		}

		public bool Update(int id, LaborMinimumItem model)
		{
            if (!_laborMins.ContainsKey(id))
            {
                return false;
            }

            _laborMins[id].Model = model;
            return true;
		}

		public void Remove(int id)
		{
            if (!_laborMins.ContainsKey(id))
            {
                return;
            }

            // The view is taken off screen before its dictionary entry goes, while the lookup
            // still works.
            _container.RemoveView(_laborMins[id]);    
            _laborMins.Remove(id);
		}

		public XactLaborMinEntry GetEntry(int id)
		{
            if (!_laborMins.ContainsKey(id))
            {
                return null;
            }

            return _laborMins[id];
		}

		/// <summary>
		/// Replaces every row; ids restart at 0 because the dictionary is cleared first.
		/// </summary>
		public void SetLaborMinList (List<LaborMinimumItem> laborMinList)
		{
			_container.RemoveAllViews ();
			_laborMins.Clear ();

			foreach (var item in laborMinList)
			{
				this.Add (item);
			}
        }

        public void SetLaborMinList(LaborMinimumItem[] laborMins)
        {
            _container.RemoveAllViews();
            _laborMins.Clear();

            foreach (var item in laborMins)
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Order follows dictionary enumeration, not necessarily the on-screen order.
        /// </summary>
        public List<LaborMinimumItem> GetLaborMinList()
        {
            var laborMinList = new List<LaborMinimumItem>();

            foreach (var item in _laborMins)
            {
                laborMinList.Add(item.Value.Model);
            }

            return laborMinList;
        }

		private void Initialize(Context context)
		{
			this._enabled = true;
			this._context = context;
			Orientation = Orientation.Vertical;
			_context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.labor_min_viewer, this, true);
			_container = (LinearLayout)this.GetChildAt (0);
		}

        /// <summary>
        /// Returns one past the largest id in use, or 0 when empty, e.g. ids 0, 1 and 4 give 5;
        /// gaps left by removals are not reused.
        /// </summary>
        private int GetUniqueId()
        {
            var ids = new List<int>();
            foreach (var item in _laborMins)
            {
                ids.Add(item.Key);
            }

            if (ids.Count == 0)
            {
                return 0;
            }

            ids.Sort();
            return ids[ids.Count - 1] + 1;
        }

        private void ShowPopupMenu (XactLaborMinEntry entry, View anchor)
        {
			// The chosen entry's id is kept here because the menu item callback only receives the
			// menu item.
			_cachedEntryId = entry.EntryId;
			var popupMenu = new Android.Widget.PopupMenu(this._context, anchor);
			popupMenu.SetOnMenuItemClickListener (this);
			popupMenu.Inflate (Resource.Menu.xact_recycler_popup);
			// The first item of the shared popup menu is retitled as the delete action.
			popupMenu.Menu.GetItem (0).SetTitle (RS.DELETE);
			popupMenu.Show ();
		}

        private void Enable(bool value)
        {
            this._enabled = value;
            foreach (var entry in _laborMins)
            {
                entry.Value.Enabled = value;
            }
        }

        #region VelroFenLaborMInListener Implementation

        public void OnLaborMinClick(XactLaborMinEntry view)
        {
            // A disabled viewer drops row clicks; the listener must be set, as it is called
            // without a null check.
            if (Enabled)
            {
                foreach (var entry in _laborMins)
                {
                    if (entry.Value == view)
                    {
                        _listener.OnLaborMinClick(this, entry.Key, entry.Value.Model);
                        return;
                    }
                }
            }
        }

        public void OnMenuClick(XactLaborMinEntry view, View anchor)
        {
            _cachedEntryId = view.Id;
            this.ShowPopupMenu(view, anchor);
        }

        #endregion

        #region IOnMenuItemClickListener Implementation

        public bool OnMenuItemClick(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.delete)
            {
                // Uses the id saved when the menu opened; throws if that row was removed in the
                // meantime.
                _listener.OnDeleteEntry(this, _cachedEntryId, _laborMins[_cachedEntryId].Model);
                return true;
            }
            return false;
        }
		#endregion // IOnMenuItemClickListener Implementation

	}
}
