/*
 * An abstract project-list row inflates a layout with a title, status, date, progress spinner,
 * retry button, map toggle button and expand button. Tapping the expand button builds a fresh
 * popup menu each time; subclasses fill it in LoadPopupMenu and handle its clicks in
 * HandlePopupMenuItemClick. OnClick routes by view id: the expand button opens the menu, the retry
 * button hides itself and calls RetryAction, and any other view id goes to OnTopOptionButton.
 * Setting DataItem calls UpdateDisplay on the UI thread.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.View.Menu;
using Android.Support.V7.Widget;
using Shared.Interfaces;
using Shared.Res;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.ProjectLists {
    public abstract class BaseProjectListitem : LinearLayout, View.IOnClickListener {
        const int TopPanelIndex = 0;
        const int ExpansionPanelIndex = 1;

        ProgressBar _progress;
        ImageButton _retryButton;
        ImageButton _expandBtn;
        ImageButton _toggleMapButton;
        TextView _title;
        TextView _status;
        TextView _projectDate;
        LinearLayout _topSection;
        IExpandableDataItem _dataItem; // the item this view represents

        public TextView TitleView {
            get { return _title; }
        }

        /// <summary>
        /// Called on every tap of the expand button, against a newly created menu.
        /// </summary>
        protected abstract void LoadPopupMenu(IconPopupMenu popup);

        public abstract void SetStatusPending();

        /// <summary>
        /// Init sets this to the expand button.
        /// </summary>
        public View AnchorView {
            get;
            set;
        }

        /// <summary>
        /// Receives this row view as its argument.
        /// </summary>
        public Action<View> RetryAction {
            get;
            set;
        }

        protected BaseProjectListitem(Context context) : base(context) {
            Init(context, null);
        }

        protected BaseProjectListitem(Context context, IAttributeSet attrs) : base(context, attrs) {
            Init(context, attrs);
        }

        protected BaseProjectListitem(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            Init(context, attrs);
        }

        /// <summary>
        /// Init is not called here, so the view fields stay null for views created through this
        /// path.
        /// </summary>
        protected BaseProjectListitem(IntPtr doNotUse, JniHandleOwnership owner) : base(doNotUse, owner) { }

        /// <summary>
        /// An override runs from the base constructor, before the subclass's own constructor body,
        /// so it cannot rely on anything that body sets.
        /// </summary>
        protected virtual void Init(Context context, IAttributeSet attrs) {
            View root = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.new_project_list_item, this, true);

            var topLevelParams = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            root.LayoutParameters = topLevelParams;

            _progress = FindViewById<ProgressBar>(Resource.Id.scopeProgress);
            _retryButton = FindViewById<ImageButton>(Resource.Id.retryButton);
            _retryButton.SetOnClickListener(this);
            _retryButton.Focusable = false;
            _retryButton.FocusableInTouchMode = false;
            _topSection= FindViewById<LinearLayout>(Resource.Id.topSection);
            _title = FindViewById<TextView>(Resource.Id.title);
            _status = FindViewById<TextView>(Resource.Id.status);
            _projectDate = FindViewById<TextView>(Resource.Id.projectDate);
            _toggleMapButton = FindViewById<ImageButton>(Resource.Id.toggleMapButton);
            _toggleMapButton.SetOnClickListener(this);
            _toggleMapButton.Focusable = false;
            _toggleMapButton.FocusableInTouchMode = false;
            _expandBtn = FindViewById<ImageButton>(Resource.Id.expandButton);
            _expandBtn.Enabled = true;
            _expandBtn.Focusable = false;
            _expandBtn.FocusableInTouchMode = false;
            _expandBtn.SetOnClickListener(this);

            AnchorView = _expandBtn; 
        }

        protected void SetPopupMenuOptions(IconPopupMenu popupMenu, string menuText, int resourceId, bool visible) {
            // Items are added or removed by their text. Afterwards the expand button is enabled
            // only when the menu reports having entries.
            if (visible) popupMenu.Add(menuText, resourceId);
            else popupMenu.Remove(menuText);
            _expandBtn.Enabled = popupMenu.Any();
        }


        /**************************************************/
        /* Edit project  information                      */
        /**************************************************/

        /* Set project title */
        protected void SetTitle(string title) {
            _title.Text = title;
        }

        protected void SetStatusText(string status, string profileName) {
            // Joined with " - "; for example "Open" and "Default" give "Open - Default". A null
            // profileName leaves a trailing "Open - ".
            _status.Text = status + " - " + profileName;
        }

        protected void SetDateText(string dateText) {
            // Null hides the line. An empty string still shows an empty, visible line.
            if (dateText == null) {
                _projectDate.Visibility = ViewStates.Gone;
                return;
            }
            _projectDate.Visibility = ViewStates.Visible;
            _projectDate.Text = dateText;
        }

        protected void SetStatusTextColor(Color color) {
            _status.SetTextColor(color);
        }




        /* Set expanspansion button to display in both or/and upper or or lower button
         * |title, top button, expansion button|
         * =====================================
         * |text,  /  bottom button, /          |
         */
        protected void SetTopOption(Drawable drawableResource, ViewStates visibility) {
            // Drives the map toggle button, not an indexed option. The drawable's own visibility
            // is kept in step with the view's, and a null drawable throws.
            drawableResource.SetVisible((visibility == ViewStates.Visible), true);
            _toggleMapButton.SetImageDrawable(drawableResource);
            _toggleMapButton.Visibility = visibility;
        }

        public void SetExpandButtonContentDescription(string contentDescription) {
            // The description is the button_description string, an underscore, then the given
            // value.
            _expandBtn.ContentDescription = Resources.GetString(Resource.String.button_description) + "_" + contentDescription;
        }

        public void SetItemTitleContentDescription(string contentDescription) {
            _title.ContentDescription = contentDescription;
        }
        
        /**************************************************/
        /* Changing Appearance                            */
        /**************************************************/
        public bool ProgressShowing {
            get {
                return _progress.Visibility == ViewStates.Visible;
            }
            set {
                ViewStates state = value ? ViewStates.Visible : ViewStates.Gone;
                // Assigns only when the state actually changes; IsRetryShowing does the same.
                if (_progress.Visibility == state) return;

                _progress.Visibility = state;
            }
        }

        public bool IsRetryShowing {
            get {
                return _retryButton.Visibility == ViewStates.Visible;
            }
            set {
                ViewStates state = value ? ViewStates.Visible : ViewStates.Gone;
                if (_retryButton.Visibility == state) return;

                _retryButton.Visibility = state;
            }
        }
        
        // Original Data Item
        public new IExpandableDataItem DataItem {
            get { return _dataItem; }
            set {
                // RunOnUiThread runs UpdateDisplay at once when already on the UI thread, and
                // posts it otherwise.
                _dataItem = value;
                ((Activity)Context).RunOnUiThread(UpdateDisplay);
            }
        }

        // Subclass implements this to update title and text as data changes
        public virtual void UpdateDisplay() {
        }

        /* Subclass implements to the handle options click */
        protected virtual void OnTopOptionButton(int resourceId) {
        }

        /// <summary>
        /// Builds a new menu and helper, both anchored to the expand button, on each call, and
        /// subscribes the click handler to that new menu.
        /// </summary>
        protected virtual void CreatePopupMenu(Context context) {

            IconPopupMenu popupMenu = new IconPopupMenu(context, _expandBtn);
            MenuPopupHelper popupHelper = new MenuPopupHelper(context, popupMenu.Menu as MenuBuilder, _expandBtn);

            // Subclass implement this to populate the hamburger menu.
            LoadPopupMenu(popupMenu);


            popupMenu.MenuItemClick += HandlePopupMenuItemClick;

            popupMenu.ShowPopupMenu(popupHelper, Context);
        }

        protected virtual void OnExpansionOptionButton(int index) {
        }

        protected virtual void HandlePopupMenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e) {
        }

        /**************************************************/
        /* IOnClickListener implementing                  */
        /**************************************************/
        public void OnClick(View view) {
            if (view.Id == Resource.Id.expandButton) {
                CreatePopupMenu(view.Context);
                return;
            } else if (view.Id == Resource.Id.retryButton) {
                // The retry button hides before the action runs; the action can show it again
                // through IsRetryShowing.
                IsRetryShowing = false;
                RetryAction?.Invoke(this);
                return;
            }
            // The view's resource id is passed, not a position. In this class only the map toggle
            // reaches here, since it is the only other view given this listener.
            OnTopOptionButton(view.Id);
        }
    }
}
