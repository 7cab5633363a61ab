/*
 * Shows one note item in a RecyclerView row as a gray note icon beside the note text. Taps are
 * reported to an IInventoryNoteClickListener together with the adapter position: icon taps and row
 * taps go to separate callbacks. Selection and highlight state are pushed in by the caller.
 * LoadViewFromItem binds a document, SetSelectedState marks the icon, and SetEditModeState picks
 * the background and indicator from IsHighlightedSelectionState and IsHighlighted.
 */
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Jalterel.Core.Project.Busi.Transfer;

using Ixrerio.Busi.Transfer;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;


namespace EldeRex.Items.Inventory
{
	public class InventoryNoteViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
        #region Private Properties

        private const int IconBackgroundColor = Resource.Color.item_list_icon_gray;

        private View _selectedIndicator;
        private readonly ItemListIconView _iconView;
        private TextView _textView;
        private View _itemBackground;

        private Color _iconColor;
        #endregion

        #region Public Properties

        public TransferItemDoc ItemDoc { get; private set; }
        public View ItemContainer { get; private set; }

        /// <summary>
        /// When true, SetSelectedState puts the row into edit mode, with a pink background and a
        /// visible indicator.
        /// </summary>
        public bool IsHighlightedSelectionState { get; set; }

        /// <summary>
        /// In non-edit mode, true keeps the current background instead of resetting it to white, so
        /// a highlight set elsewhere stays.
        /// </summary>
        public bool IsHighlighted { private get; set; }

        private IInventoryNoteClickListener _listener;
        #endregion

        public InventoryNoteViewHolder(View view) : base(view)
        {
            _selectedIndicator = view.FindViewById<View>(Resource.Id.selected_indicator);
            _iconView = view.FindViewById<ItemListIconView>(Resource.Id.icon_view);
            _textView = view.FindViewById<TextView>(Resource.Id.text_view);

            ItemContainer = view.FindViewById<View>(Resource.Id.item_view);

            // Resolved from resources once at construction and reused on every bind.
            _iconColor = new Color(ContextCompat.GetColor(view.Context, IconBackgroundColor));

            _itemBackground = view.FindViewById<View>(Resource.Id.item_background);
            _itemBackground.SetOnClickListener(this);

            _iconView.SetOnClickListener(this);
        }

        public void LoadViewFromItem(TransferItemDoc doc, bool selected)
        {
            ItemDoc = doc;

            _iconView.BackgroundPaint.Color = _iconColor;
            _iconView.IconDrawableID = Resource.Drawable.ic_notes_white;

            _textView.Text = ItemDoc.ItemNote.Text;

            SetSelectedState(selected);
        }

        /// <summary>
        /// The selected argument only affects the icon. The background and indicator follow
        /// IsHighlightedSelectionState, not selected.
        /// </summary>
        public void SetSelectedState(bool selected)
        {
            _iconView.SetSelected(selected);

            SetEditModeState(IsHighlightedSelectionState);
        }

        public void SetEditModeState(bool editMode)
        {
            if (editMode)
            {
                var bgColor = new Color(ContextCompat.GetColor(_itemBackground.Context, Resource.Color.light_pink));
                _itemBackground.SetBackgroundColor(bgColor);
                _selectedIndicator.Visibility = ViewStates.Visible;
            }
            else
            {
                _selectedIndicator.Visibility = ViewStates.Invisible;

                if (!IsHighlighted)
                {
                    var bgColor = new Color(ContextCompat.GetColor(_itemBackground.Context, Resource.Color.white));
                    _itemBackground.SetBackgroundColor(bgColor);
                }
            }
        }

        /// <summary>
        /// The background and the icon both use this holder as their click listener, so the clicked
        /// view decides which callback fires. Taps before SetNoteClickListener are ignored.
        /// </summary>
        public void OnClick(View v)
        {
            if (v == _iconView)
            {
                _listener?.OnInventoryNoteIconClick(this, AdapterPosition);
            }
            else
            {
                _listener?.OnInventoryNoteClick(this, AdapterPosition);
            }
        }

        /// <summary>
        /// Offsets parentLeft by the icon's left edge relative to the background. Example:
        /// parentLeft 16, icon left 40, background left 8 gives 48.
        /// </summary>
        public int GetLineLeftMargin(int parentLeft)
        {
            return parentLeft + _iconView.Left - _itemBackground.Left;
        }

        public void SetNoteClickListener(IInventoryNoteClickListener clickListener)
        {
            _listener = clickListener;
        }
    }
}
