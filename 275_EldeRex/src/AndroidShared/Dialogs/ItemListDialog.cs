/*
 * Shows a titled list of strings in an alert dialog. Create stores the title and items in the
 * fragment's argument Bundle, and OnCreateDialog reads them back, so both survive the system
 * recreating the fragment.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using static Android.App.Dialog;

namespace EldeRex.AndroidShared.Dialogs
{
    public class ItemListDialog : Android.Support.V4.App.DialogFragment
    {
        public const string FragmentTag = nameof(ItemListDialog);

        const string TitleKey = FragmentTag + ".Title";
        const string ItemsKey = FragmentTag + ".Items";

        /// <summary>
        /// This is a plain field and is not kept in Arguments, so a fragment rebuilt by the system
        /// has it null unless it is set again.
        /// </summary>
        public EventHandler<DialogClickEventArgs> ItemClickedHandler;

        public static ItemListDialog Create(string title, string[] items)
        {
            var frag = new ItemListDialog();
            var args = new Bundle();
            args.PutString(TitleKey, title);
            args.PutStringArray(ItemsKey, items);
            frag.Arguments = args;

            return frag;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var alert = new Android.Support.V7.App.AlertDialog.Builder(Activity);
            var items = Arguments.GetStringArray(ItemsKey);
            var title = Arguments.GetString(TitleKey);

            alert.SetTitle(title);
            alert.SetItems(items.ToArray(), ItemClickedHandler);

            return alert.Create();
        }
    }
}
