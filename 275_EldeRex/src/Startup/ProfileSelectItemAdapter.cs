/*
 * Backs a list of checkable profiles in which each row is a CheckBox showing a ProfileSelectItem's
 * name and Selected flag. The adapter is the click listener of every row, so a click is matched
 * back to its item by the row text, toggles that item's flag and notifies ProfileClickedListner.
 * IsProfileSelected reports whether any item is checked.
 */
namespace EldeRex.Startup
{
    using System.Linq;
    using Android.Content;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Shared.Data;
    using Ixrerio.Data;

    public class ProfileSelectItemAdapter : BaseAdapter, View.IOnClickListener
    {
        readonly Context _context;
        /// <summary>
        /// Filled by callers; Count, GetView and the click handler all index straight into it.
        /// </summary>
        public JavaList<ProfileSelectItem> Data;

        public IProfileClickedListener ProfileClickedListner { get; set; }

        public ProfileSelectItemAdapter(Context context)
        {
            _context = context;
            Data = new JavaList<ProfileSelectItem>();
        }

        public override int Count => Data.Count;

        public override Java.Lang.Object GetItem(int position) => Data[position];

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new CheckBox is created and styled only when convertView is not already one; a
            // recycled row keeps its padding and listener and only gets new text and checked state
            // below.
            var checkBockLayout = convertView as CheckBox;

            if (checkBockLayout == null)
            {
                checkBockLayout = new CheckBox(_context);
                checkBockLayout.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                checkBockLayout.SetOnClickListener(this);

                var paddingV = (int)_context.Resources.GetDimension(Resource.Dimension.line_padding);
                var paddingH = (int)_context.Resources.GetDimension(Resource.Dimension.textview_padding_single_item_preview);

                checkBockLayout.SetPadding(paddingH, paddingV, paddingH, paddingV);

                convertView = checkBockLayout;
            }

            ProfileSelectItem profileSelectItem = Data[position];

            checkBockLayout.Text = profileSelectItem.Name;
            checkBockLayout.Checked = profileSelectItem.Selected;

            return convertView;
        }

        /// <summary>
        /// Linear search for the first item whose Name matches, so with duplicate names the first
        /// one wins and an unknown name falls back to position 0.
        /// </summary>
        int NameToPosition(string name)
        {
            for (int i = 0; i < Data.Count; i++)
                if (Data[i].Name == name)
                    return i;

            return 0;
        }

        public void OnClick(View v)
        {
            var chk = v as CheckBox;

            if (chk != null)
            {
                int pos = NameToPosition(chk.Text);

                // The CheckBox has already flipped its own checked state when the click arrives,
                // so toggling the model flag keeps the two in step.
                Data[pos].Selected = !Data[pos].Selected;

                ProfileClickedListner?.OnProfileClicked();
            }
        }

        public bool IsProfileSelected()
        {
            // False when Data is null, empty or has no selected item; null entries are skipped.
            return Data?.Any(p => p?.Selected == true) == true;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can sit in a JavaList and be returned by GetItem; Name
    /// and Item read through the wrapped ProfileItemSel, while Selected is kept here.
    /// </summary>
    public class ProfileSelectItem : Java.Lang.Object
    {
        private readonly ProfileItemSel _item;

        public bool Selected;

        public ProfileSelectItem(ProfileItemSel item) => _item = item;

        public string Name => _item.DisplayName;

        public Shared.Data.ProfileItemSel Item => _item;
    }
}
