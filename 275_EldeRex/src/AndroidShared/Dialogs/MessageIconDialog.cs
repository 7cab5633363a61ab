/*
 * Shows a message next to a clickable icon inside the layout that XactDialogFragment inflates, and
 * forwards icon taps to a caller's delegate. Create passes the title and button texts to the base
 * constructor and keeps the message, icon and handler in readonly fields. Initialize writes these
 * into the view, and OnClick calls the handler with this dialog.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.Runtime;

namespace EldeRex.AndroidShared.Dialogs
{
    public class MessageIconDialog : XactDialogFragment, View.IOnClickListener
    {
        public delegate void IconClicked(DialogFragment dlg);

        readonly string _message;
        readonly int _iconResId;
        readonly IconClicked _clickHandler;

        public static MessageIconDialog Create(
            string title, string message, int iconResId, IconClicked clickHandler,
            string posText = null, string negText = null, string neutralText = null)
        {
            return new MessageIconDialog(title, message, iconResId, clickHandler, posText, negText, neutralText);
        }

        /// <summary>
        /// The parameterless constructor leaves message, icon and handler unset. They live only in
        /// fields, not in the argument Bundle, so an instance made this way shows no message text
        /// and ignores icon taps.
        /// </summary>
        public MessageIconDialog() { }

        MessageIconDialog(string title, string message, int iconResId, IconClicked clickHandler,
            string posText = null, string negText = null, string neutralText = null)
            : base(Resource.Layout.iconMessageDialog, title, positiveText: posText, negativeText: negText, neutralText: neutralText)
        {
            Arguments = new Bundle();
            _message = message;
            _iconResId = iconResId;
            _clickHandler = clickHandler;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            view.FindViewById<TextView>(Resource.Id.message).Text = _message;
            var image = view.FindViewById<ImageButton>(Resource.Id.icon);
            image.SetImageResource(_iconResId);
            image.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            if (_clickHandler != null)
            {
                _clickHandler(this);
            }
        }
    }
}
