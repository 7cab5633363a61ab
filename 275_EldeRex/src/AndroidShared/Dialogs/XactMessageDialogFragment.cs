/*
 * Shows a simple message alert whose title, message, button labels, content description and
 * touch-outside setting are packed into Arguments by two factory methods. CreateDismissing offers
 * a positive button and an optional negative button that close the dialog normally. CreatePopBack
 * offers a single button that also pops the fragment back stack to a named entry. OnCreateDialog
 * rebuilds the dialog from Arguments, and both button delegates receive the whole Arguments
 * bundle, including any pass-through data merged into it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Util;
using Android.Widget;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EldeRex.AndroidShared.Dialogs
{
    public class XactMessageDialogFragment : Android.Support.V4.App.DialogFragment
    {
        #region Constants     
        private const string ARG_TITLE = "title";
        private const string ARG_MESSAGE = "message";
        private const string ARG_POSITIVE_BUTTON_TEXT = "positivebuttontext";
        private const string ARG_NEGATIVE_BUTTON_TEXT = "negativebuttontext";
        private const string ARG_POP_BACK_TO = "popbackto";
        private const string ArgCancelOnTouchOutside = "cancelontouchoutside";
        private const string ArgContentDescription = "contentDescription";
      
        #endregion

        #region Properties / Fields
        /// <summary>
        /// Public delegate fields called with the full Arguments bundle; when one is left null, its
        /// button still closes the dialog without a callback.
        /// </summary>
        public MessageDialogButtonHandler OnPositiveButton;
        public MessageDialogButtonHandler OnNegativeButton;

        #endregion

        #region MessageDialogButtonHandler
        public delegate void MessageDialogButtonHandler(Bundle passThroughData);
        #endregion

        #region Statics
        public static XactMessageDialogFragment CreateDismissing(string title, string message, string positiveButtonText, string negativeButtonText = null, Bundle passThroughData = null, string contentDescription = null, bool cancelOnTouchOutside = true)
        {
            XactMessageDialogFragment frag = new XactMessageDialogFragment();

            Bundle args = new Bundle();
            args.PutString(ARG_TITLE, title);
            args.PutString(ARG_MESSAGE, message);
            args.PutString(ARG_POSITIVE_BUTTON_TEXT, positiveButtonText);
            args.PutString(ARG_NEGATIVE_BUTTON_TEXT, negativeButtonText);
            args.PutString(ArgContentDescription, contentDescription);
            args.PutBoolean(ArgCancelOnTouchOutside, cancelOnTouchOutside);

            // Pass-through keys are added after the dialog keys, so a pass-through key with the
            // same name as one of them, such as title, replaces that value.
            if (passThroughData != null)
            {
                args.PutAll(passThroughData);
            }

            frag.Arguments = args;

            return frag;
        }

        /// <summary>
        /// Works like CreateDismissing but has one button and no negative label; popBackTo names
        /// the back stack entry to return to after the positive callback.
        /// </summary>
        public static XactMessageDialogFragment CreatePopBack(string title,
            string message, string buttonText, string popBackTo, Bundle passThroughData = null, string contentDescription = null, bool cancelOnTouchOutside = true)
        {
            XactMessageDialogFragment frag = new XactMessageDialogFragment();

            Bundle args = new Bundle();
            args.PutString(ARG_TITLE, title);
            args.PutString(ARG_MESSAGE, message);
            args.PutString(ARG_POSITIVE_BUTTON_TEXT, buttonText);
            args.PutString(ARG_POP_BACK_TO, popBackTo);
            args.PutString(ArgContentDescription, contentDescription);
            args.PutBoolean(ArgCancelOnTouchOutside, cancelOnTouchOutside);

            if (passThroughData != null)
            {
                args.PutAll(passThroughData);
            }

            frag.Arguments = args;

            return frag;
        }
        #endregion

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            string title = Arguments.GetString(XactMessageDialogFragment.ARG_TITLE);
            string positiveButtonText = Arguments.GetString(XactMessageDialogFragment.ARG_POSITIVE_BUTTON_TEXT);
            string negativeButtonText = Arguments.GetString(XactMessageDialogFragment.ARG_NEGATIVE_BUTTON_TEXT);
            string message = Arguments.GetString(XactMessageDialogFragment.ARG_MESSAGE);
            string contentDesc = Arguments.GetString(XactMessageDialogFragment.ArgContentDescription);
            // Both factories always store this flag; a bundle without it reads false.
            bool cancelOnTouchOutside = Arguments.GetBoolean(XactMessageDialogFragment.ArgCancelOnTouchOutside);

            var popBackTo = Arguments.GetString(XactMessageDialogFragment.ARG_POP_BACK_TO);

            // Null, empty or whitespace-only values are skipped, so that part of the dialog is
            // left out.
            if (string.IsNullOrWhiteSpace(title) == false)
            {
                SetupTitleView(builder, title);
            }

            if (string.IsNullOrWhiteSpace(positiveButtonText) == false)
            {
                // The callback runs before the pop, so it still sees the fragment attached to its
                // manager.
                builder.SetPositiveButton(positiveButtonText, (sender, args) =>
                {
                    OnPositiveButton?.Invoke(Arguments);
                    PopBackIfRequested(popBackTo);
                });
            }

            if (string.IsNullOrWhiteSpace(negativeButtonText) == false)
            {
                builder.SetNegativeButton(negativeButtonText, (sender, args) =>
                {
                    OnNegativeButton?.Invoke(Arguments);
                });
            }

            if (string.IsNullOrWhiteSpace(message) == false)
            {
                builder.SetMessage(message);
            }

            // Back-key cancel is turned off on the builder before the touch-outside setting from
            // Arguments is applied to the built dialog.
            builder.SetCancelable(false);

            var dialog = builder.Create();
            dialog.SetCanceledOnTouchOutside(cancelOnTouchOutside);

            return dialog;
        }
        /// <summary>
        /// Builds a custom bold 18 sp title whose side padding comes from the WindowTitle style and
        /// whose top padding is a fixed 40 pixels.
        /// </summary>
        private void SetupTitleView(AlertDialog.Builder builder, string title)
        {
            TextView titleView = new TextView(Activity);
            int paddingSides = GetTitlePadding();

            titleView.SetText(title, TextView.BufferType.Normal);
            titleView.SetPadding(paddingSides, 40, paddingSides, 0);
            titleView.SetTypeface(null, TypefaceStyle.Bold);
            titleView.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);

            // Below API 23 a single resolved color is used; from API 23 the color state list is
            // resolved against the current theme, as the two-argument GetColorStateList requires.
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.M)
            {
                Color color = new Color(ContextCompat.GetColor(Context, Resource.Color.textColorPrimary));
                titleView.SetTextColor(color);
            }
            else
            {
                titleView.SetTextColor(Resources.GetColorStateList(Resource.Color.textColorPrimary, Context.Theme));
            }

            builder.SetCustomTitle(titleView);
        }

        /// <summary>
        /// Reads paddingStart at index 0 of the requested attribute array, falls back to 0 pixels,
        /// and recycles the TypedArray afterwards so it returns to the pool.
        /// </summary>
        private int GetTitlePadding()
        {
            var attrs =
                Context.ObtainStyledAttributes(Resource.Style.WindowTitle, new[] { Resource.Attribute.paddingStart });
            var paddingStart = attrs.GetDimensionPixelSize(0, 0);
            attrs.Recycle();

            return paddingStart;
        }

        /// <summary>
        /// With flags 0 the manager pops the entries above the named one and keeps the named entry;
        /// a blank name pops nothing.
        /// </summary>
        private void PopBackIfRequested(string popBackTo)
        {
            if (string.IsNullOrWhiteSpace(popBackTo) == false)
            {
                FragmentManager.PopBackStack(popBackTo, 0);
            }
        }
    }
}
