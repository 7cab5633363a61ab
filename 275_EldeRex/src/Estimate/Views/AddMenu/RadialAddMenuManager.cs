/*
 * Drives a floating add button that opens a fan of option buttons, a mask and a tip, and reports
 * the user's choice to a listener. The constructor looks up views under the given parent and
 * builds, in order, the add button wrapper, the RadialMenuButton list and the SelectionTip. Which
 * options exist depends on whether a sketch is loaded and whether the layout contains an items
 * view. ShowMenu and HideMenu flip IsMenuShowing, notify the listener and play each part's stored
 * animations. Every click comes back to OnClick, which toggles the menu, hides it, or reports a
 * button type.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using Shared.Res;
using Android.Support.Constraints;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Estimate.Views.AddMenu
{
    /// <summary>
    /// The manager calls this through null-conditional calls, so a null listener only silences the
    /// events.
    /// </summary>
    public interface IRadialAddMenuListener
    {
        /// <summary>
        /// Receives the tapped option's type, or the only option's type when the add button is
        /// tapped and just one option exists.
        /// </summary>
        void RadialMenuClicked (MenuButtonType button);

        /// <summary>
        /// Receives true at the start of ShowMenu and false at the start of HideMenu, before any
        /// animation starts.
        /// </summary>
        void RadialAddMenuToggled (bool show);
    }

    public class RadialAddMenuManager : Java.Lang.Object, View.IOnClickListener
    {
        /// <summary>
        /// Timings are in milliseconds. Every translate and fade lasts 200. The outer side options
        /// of the standard fan start 50 later on show, and the tip fades in 500 after show begins.
        /// </summary>
        private const int _animationDuration = 200;
        private const int _startOffset = 50;
        private const int _selectionTipOffset = 500;

        /// <summary>
        /// Start offsets in dp for each fan slot, measured from a button's laid-out position.
        /// Positive X starts it to the right and positive Y starts it below; negated X values
        /// mirror a slot onto the other side.
        /// </summary>
        private const float _sideLowerDeltaX = 80;
        private const float _sideLowerDeltaY = 96;
        private const float _sideUpperDeltaX = 37;
        private const float _sideUpperDeltaY = 120;
        private const float _sideDeltaXorY = 88;
        private const float _middleDeltaY = 125;

        private IRadialAddMenuListener _listener;
        private bool _noGroupsSelected;
        private bool _isSketchLoaded;

        public IList<RadialMenuButton> MenuButtons { get; private set; }
        public AddMenuButton AddButton { get; private set; }
        public SelectionTip SelectionTip { get; private set; }
        public bool IsMenuShowing { get; private set; }

        /// <summary>
        /// When set to true, this disables only the Items buttons; setting it to false re-enables
        /// them. It also decides whether ShowMenu and HideMenu animate the tip.
        /// </summary>
        public bool NoGroupsSelected
        {
            get
            {
                return _noGroupsSelected;
            }
            set
            {
                _noGroupsSelected = value;
                SetRadialButtonsEnabled (!_noGroupsSelected);
            }
        }

        /// <summary>
        /// Order matters: InitAddButton runs first because the sketchless setup may rewrite the add
        /// button's text, and MenuButtons must exist before OnClick or NoGroupsSelected use it.
        /// </summary>
        public RadialAddMenuManager (
            View parentView,
            IRadialAddMenuListener listener,
            bool isSketchLoaded)
        {
            _listener = listener;
            _isSketchLoaded = isSketchLoaded;
            InitAddButton (parentView);
            InitMenuButtons (parentView);
            InitSelectionTip (parentView);
        }

        public void ShowMenu ()
        {
            // The flag is set before the listener is told, so a listener that reads IsMenuShowing
            // sees the new state.
            IsMenuShowing = true;
            _listener?.RadialAddMenuToggled (true);

            // Buttons are made visible before their show animation starts; each hide animation's
            // listener sets them back to Gone when it ends.
            foreach (var b in MenuButtons) {
                b.Button.Visibility = ViewStates.Visible;
                b.Button.StartAnimation (b.ShowAnimation);
            }

            AddButton.GetMaskShowAnimator ().Start ();
            // While the menu is open the add button reads as cancel, and another tap on it closes
            // the menu through ToggleMenu.
            AddButton.Button.Text = RS.CANCEL;
            AddButton.ButtonShowAnimator.Start ();

            // The tip is animated only while NoGroupsSelected is true; otherwise it keeps whatever
            // visibility it already had.
            if (_noGroupsSelected) {
                SelectionTip.Tip.StartAnimation (SelectionTip.ShowAnimation);
            }
        }

        public void HideMenu ()
        {
            IsMenuShowing = false;
            _listener?.RadialAddMenuToggled (false);

            foreach (var b in MenuButtons) {
                // Visibility is left alone here: each button stays visible until its hide
                // animation ends and its listener removes it.
                b.Button.StartAnimation (b.HideAnimation);
            }

            AddButton.GetMaskHideAnimator ().Start ();
            AddButton.Button.Text = RS.ADD;
            AddButton.ButtonHideAnimator.Start ();

            if (_noGroupsSelected) {
                SelectionTip.Tip.StartAnimation (SelectionTip.HideAnimation);
            }
        }

        /// <summary>
        /// The menu buttons, the add button and the mask all use this object as their click
        /// listener. OnClick tells them apart by view id or by reference.
        /// </summary>
        private void InitMenuButtons (View parentView)
        {
            if (_isSketchLoaded) {
                InitStandardMenuButtons (parentView);
            } else {
                InitSketchlessMenuButtons (parentView);
            }

            foreach (var b in MenuButtons) {
                b.Button.SetOnClickListener (this);
            }
        }

        /// <summary>
        /// Used when no sketch is loaded. If the layout has no items view, only a Folder option
        /// exists, placed at (0, 125) dp, and the add button reads as add-folder. OnClick then
        /// reports Folder at once instead of opening the menu. Otherwise Items and Folder sit
        /// mirrored at (±37, 120) dp.
        /// </summary>
        private void InitSketchlessMenuButtons (View parentView)
        {
            var itemsButton = parentView.FindViewById<TextView> (Resource.Id.fab_menu_items);
            var folderButton = parentView.FindViewById<TextView> (Resource.Id.fab_menu_level);

            // The level view is reused as the folder option.
            folderButton.Text = Ixrerio.Data.Res.RS.FOLDER;

            MenuButtons = new List<RadialMenuButton> ();
            if (itemsButton == null) {
                AddButton.Button.Text = RS.ADD_FOLDER;
                MenuButtons.Add (
                    new RadialMenuButton (
                        folderButton,
                        MenuButtonType.Folder,
                        0,
                        _middleDeltaY,
                        0,
                        _animationDuration));
            } else {
                itemsButton.Text = RS.ITEMS;

                MenuButtons.Add (
                    new RadialMenuButton (
                        itemsButton,
                        MenuButtonType.Items,
                        _sideUpperDeltaX,
                        _sideUpperDeltaY,
                        0,
                        _animationDuration));
                MenuButtons.Add (
                    new RadialMenuButton (
                        folderButton,
                        MenuButtonType.Folder,
                        -_sideUpperDeltaX,
                        _sideUpperDeltaY,
                        0,
                        _animationDuration));
            }
        }

        /// <summary>
        /// Without an items view, Room and Roof take the side slots at (±88, 88) dp and Level takes
        /// the middle at (0, 125). With an items view, four slots are used: Room and Roof low at
        /// (±80, 96), Items and Level high at (±37, 120). In both layouts Room and Roof get the 50
        /// ms show delay.
        /// </summary>
        private void InitStandardMenuButtons (View parentView)
        {
            var roomButton = parentView.FindViewById<TextView> (Resource.Id.fab_menu_room);
            var itemsButton = parentView.FindViewById<TextView> (Resource.Id.fab_menu_items);
            var levelButton = parentView.FindViewById<TextView> (Resource.Id.fab_menu_level);
            var roofButton = parentView.FindViewById<TextView> (Resource.Id.fab_menu_roof);

            roomButton.Text = RS.ROOM;
            levelButton.Text = Ixrerio.Data.Res.RS.LEVEL;
            roofButton.Text = RS.ROOF;

            MenuButtons = new List<RadialMenuButton> ();
            if (itemsButton == null) {
                MenuButtons.Add (
                    new RadialMenuButton (
                        roomButton,
                        MenuButtonType.Room,
                        _sideDeltaXorY,
                        _sideDeltaXorY,
                        _startOffset,
                        _animationDuration));
                MenuButtons.Add (
                    new RadialMenuButton (
                        levelButton,
                        MenuButtonType.Level,
                        0,
                        _middleDeltaY,
                        0,
                        _animationDuration));
                MenuButtons.Add (
                    new RadialMenuButton (
                        roofButton,
                        MenuButtonType.Roof,
                        -_sideDeltaXorY,
                        _sideDeltaXorY,
                        _startOffset,
                        _animationDuration));
            } else {
                itemsButton.Text = RS.ITEMS;

                MenuButtons.Add (
                    new RadialMenuButton (
                        roomButton,
                        MenuButtonType.Room,
                        _sideLowerDeltaX,
                        _sideLowerDeltaY,
                        _startOffset,
                        _animationDuration));
                MenuButtons.Add (
                    new RadialMenuButton (
                        itemsButton,
                        MenuButtonType.Items,
                        _sideUpperDeltaX,
                        _sideUpperDeltaY,
                        0,
                        _animationDuration));
                MenuButtons.Add (
                    new RadialMenuButton (
                        levelButton,
                        MenuButtonType.Level,
                        -_sideUpperDeltaX,
                        _sideUpperDeltaY,
                        0,
                        _animationDuration));
                MenuButtons.Add (
                    new RadialMenuButton (
                        roofButton,
                        MenuButtonType.Roof,
                        -_sideLowerDeltaX,
                        _sideLowerDeltaY,
                        _startOffset,
                        _animationDuration));
            }
        }

        /// <summary>
        /// The mask also gets this click listener, so a tap on it reaches OnClick and closes the
        /// menu.
        /// </summary>
        private void InitAddButton (View parentView)
        {
            var addButton = parentView.FindViewById<TextView> (Resource.Id.fab_menu_button);
            var menuMask = parentView.FindViewById (Resource.Id.fab_menu_mask);
            var horizontalCenter = parentView.FindViewById<Android.Support.Constraints.Guideline> (Resource.Id.add_menu_horizontal_center);
            var verticalCenter = parentView.FindViewById<Android.Support.Constraints.Guideline> (Resource.Id.add_menu_vertical_center);

            addButton.Text = RS.ADD;

            AddButton = new AddMenuButton (
                addButton,
                menuMask,
                horizontalCenter,
                verticalCenter,
                _animationDuration);

            AddButton.Button.SetOnClickListener (this);
            AddButton.MenuMask.SetOnClickListener (this);
        }

        private void InitSelectionTip (View parentView)
        {
            var tipTitle = parentView.FindViewById<TextView> (Resource.Id.fab_tip_text);
            var tipSubtitle = parentView.FindViewById<TextView> (Resource.Id.fab_tip_subtext);

            // The tip text follows the same sketch flag as the buttons. Without a sketch, the
            // subtitle is removed from the layout.
            if (_isSketchLoaded) {
                tipTitle.Text = RS.SELECT_LEVEL_ROOM_FOLDER;
                tipSubtitle.Text = RS.ROOMS_REQUIRE_DESTINATION;
            } else {
                tipTitle.Text = RS.SELECT_FOLDER_BEFORE_ADDING_ITEM;
                tipSubtitle.Visibility = ViewStates.Gone;
            }

            var tipBox = parentView.FindViewById<ConstraintLayout> (Resource.Id.fab_tip_box);
            // The 500 ms offset is applied only to the fade-in.
            SelectionTip = new SelectionTip (tipBox, _selectionTipOffset, _animationDuration);
        }

        private void ToggleMenu ()
        {
            if (IsMenuShowing) {
                HideMenu ();
            } else {
                ShowMenu ();
            }
        }

        /// <summary>
        /// Only Items buttons change here; Room, Level, Roof and Folder buttons stay enabled.
        /// </summary>
        private void SetRadialButtonsEnabled (bool enabled)
        {
            foreach (var b in MenuButtons) {
                if (b.ButtonType == MenuButtonType.Items) {
                    b.Button.Enabled = enabled;
                }
            }
        }

        #region IOnClickListener implementation

        public void OnClick (View v)
        {
            // The add button either toggles the menu or, with a single option, reports that option
            // and returns without hiding. The mask falls through to HideMenu. Any other view is a
            // menu button, which is reported and then hidden.
            switch (v.Id) {
            case Resource.Id.fab_menu_button:
                // With a one-option menu the menu never opens; tapping the add button acts as that
                // option.
                if (MenuButtons.Count == 1) {
                    _listener?.RadialMenuClicked (MenuButtons [0].ButtonType);
                } else {
                    ToggleMenu ();
                }

                return;

            case Resource.Id.fab_menu_mask:
                break;

            default:
                _listener?.RadialMenuClicked (
                    MenuButtons.First (mb => mb.Button == v).ButtonType);
                break;
            }

            // Reached after a mask tap or an option tap, so the menu closes after any choice.
            HideMenu ();
        }

        #endregion
    }
}
