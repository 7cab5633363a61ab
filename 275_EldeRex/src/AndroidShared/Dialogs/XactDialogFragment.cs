/*
 * Builds an AlertDialog from values stored in Arguments: layout id, dialog and content themes,
 * title and the three button labels. OnCreateDialog reads those values, inflates the subclass
 * layout into a shared container, hands that layout's root to Initialize, and registers the
 * fragment as the show listener. OnShow attaches the fragment's own Click handlers to the buttons
 * and OnDismiss detaches them. Each press runs the virtual hook, raises OnXactDialogButton, and
 * dismisses only when the matching DismissOn flag is set. The instance is retained across
 * configuration changes, so fields, flags and event subscribers survive a rotation.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EldeRex.AndroidShared.Dialogs
{
    public abstract class XactDialogFragment :
        Android.Support.V4.App.DialogFragment,
        IDialogInterfaceOnShowListener,
        IDialogInterfaceOnDismissListener
    {
        #region Properties and Fields

        /// <summary>
        /// Event ids passed to OnXactDialogButton subscribers; each button handler raises exactly
        /// one of them after its virtual hook runs.
        /// </summary>
        public const int DialogEventPositiveButton = 10001;
        public const int DialogEventNegativeButton = 10002;
        public const int DialogEventNeutralButton = 10003;

        /// <summary>
        /// Bundle keys for the constructor values; OnCreateDialog reads them back, so a recreated
        /// fragment rebuilds the same dialog from Arguments alone.
        /// </summary>
        private const string LayoutIdKey = "LayoutId";
        private const string DialogThemeIdKey = "DialogThemeId";
        private const string ContentThemeIdKey = "ContentThemeId";
        private const string TitleKey = "Title";
        private const string PositiveBtnTxtKey = "PosBtnTxt";
        private const string NegativeBtnTxtKey = "NegBtnTxt";
        private const string NeutralBtnTxtKey = "NeutBtnTxt";

        /// <summary>
        /// Dialog theme used by the short constructor, and the fallback when Arguments lack a
        /// dialog theme.
        /// </summary>
        private const int DefaultDialogTheme = 2131690109;

        /// <summary>
        /// Container inside the shared dialog layout that receives the subclass layout; it is set
        /// only when a non-zero layout id is given.
        /// </summary>
        private LinearLayout _contentContainer;

        /// <summary>
        /// Reads the title from Arguments and gives an empty string when the key is absent or holds
        /// null, so callers never get null.
        /// </summary>
        public string Title
        {
            get
            {
                return Arguments.GetString(XactDialogFragment.TitleKey, string.Empty);
            }
        }

        #endregion

        #region Events


        /// <summary>
        /// Raised after the matching virtual hook with one of the DialogEvent ids; subscribers stay
        /// attached across rotation because the instance is retained.
        /// </summary>
        public event XactDialogButtonDelegate OnXactDialogButton;
        #endregion

        #region Constructors / Destructor
        protected XactDialogFragment()
           : base()
        {
        }

        /// <summary>
        /// Runtime constructor for wrapping an existing Java object; it sets neither Arguments nor
        /// the DismissOn flags, so those flags stay false.
        /// </summary>
        protected XactDialogFragment(IntPtr doNotUse, Android.Runtime.JniHandleOwnership owner)
           : base(doNotUse, owner)
        {
        }

        /// <summary>
        /// Shorthand that uses the default dialog theme and passes -1 as the content theme, which
        /// OnCreateDialog treats as no content theme.
        /// </summary>
        protected XactDialogFragment(
            int layout,
            string title = null,
            string positiveText = null,
            string negativeText = null,
            string neutralText = null)
                : this(layout, DefaultDialogTheme,
                        -1, title, positiveText, negativeText, neutralText)
        {
        }

        protected XactDialogFragment(
            int layout,
            int dialogTheme,
            int contentTheme,
            string title = null,
            string positiveText = null,
            string negativeText = null,
            string neutralText = null)
        {
            // All three buttons close the dialog by default; clearing a flag after construction
            // keeps the dialog open when that button is pressed.
            DismissOnPositiveButton = true;
            DismissOnNeutralButton = true;
            DismissOnNegativeButton = true;

            // Null strings are stored as they are; OnCreateDialog skips null or empty titles and
            // labels, so a null label means that button is not added.
            Bundle newArgs = new Bundle();
            newArgs.PutInt(LayoutIdKey, layout);
            newArgs.PutInt(DialogThemeIdKey, dialogTheme);
            newArgs.PutInt(ContentThemeIdKey, contentTheme);
            newArgs.PutString(TitleKey, title);
            newArgs.PutString(PositiveBtnTxtKey, positiveText);
            newArgs.PutString(NegativeBtnTxtKey, negativeText);
            newArgs.PutString(NeutralBtnTxtKey, neutralText);

            // Goes through the merging Arguments setter below; base arguments are still null at
            // this point, so the bundle is taken whole.
            Arguments = newArgs;
        }

        #endregion

        #region Methods
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //to keep the displayed fragment on configuration changes
            RetainInstance = true;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            //Get the arguments
            int layoutID = Arguments.GetInt(XactDialogFragment.LayoutIdKey);
            // These defaults mirror the constructor: the default theme and -1 are used when a key
            // is missing.
            int dialogTheme = Arguments.GetInt(XactDialogFragment.DialogThemeIdKey, DefaultDialogTheme);
            int contentTheme = Arguments.GetInt(XactDialogFragment.ContentThemeIdKey, -1);
            string title = Title;
            string posTxt = Arguments.GetString(XactDialogFragment.PositiveBtnTxtKey);
            string negTxt = Arguments.GetString(XactDialogFragment.NegativeBtnTxtKey);
            string neutTxt = Arguments.GetString(XactDialogFragment.NeutralBtnTxtKey);

            //Create the base builder
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, dialogTheme);

            //Set the title
            if (!string.IsNullOrEmpty(title))
            {
                builder.SetTitle(title);
            }

            //Add our buttons
            const IDialogInterfaceOnClickListener nullClickListener = null;
            // Buttons get no click listener here; OnShow later attaches the fragment's own Click
            // handlers, and the DismissOn flags decide whether a press closes the dialog.
            if (!string.IsNullOrEmpty(posTxt))
            {
                builder.SetPositiveButton(posTxt, nullClickListener);
            }
            if (!string.IsNullOrEmpty(negTxt))
            {
                builder.SetNegativeButton(negTxt, nullClickListener);
            }
            if (!string.IsNullOrEmpty(neutTxt))
            {
                builder.SetNeutralButton(neutTxt, nullClickListener);
            }


            //Create the content view
            if (layoutID != 0)
            {
                // With layout id 0 no content view is built and Initialize is not called, which
                // leaves a dialog with only a title and buttons.
                LayoutInflater inflater = Activity.LayoutInflater;
                // A content theme other than -1 applies only to the inflated content, through an
                // inflater cloned in a themed context; the dialog frame keeps dialogTheme.
                if (contentTheme != -1)
                {
                    ContextThemeWrapper ctw = new ContextThemeWrapper(Context, contentTheme);
                    inflater = inflater.CloneInContext(ctw);
                }
                View container = inflater.Inflate(Resource.Layout.DialogContainer, null);
                _contentContainer = container.FindViewById<LinearLayout>(Resource.Id.ContentContainer);

                // Attaching to the container makes its first child the root of the subclass
                // layout, which Initialize receives here and GetContentView returns later.
                inflater.Inflate(layoutID, _contentContainer, true);
                Initialize(savedInstanceState, _contentContainer.GetChildAt(0));

                builder.SetView(container);

            }
            Dialog dialog = builder.Create();
            // Registering as the show listener is what triggers OnShow and the button wiring;
            // OnDismiss is the DialogFragment override that the base class calls when the dialog
            // closes.
            dialog.SetOnShowListener(this);
            return dialog;
        }

        public override void OnDestroyView()
        {
            //THIS IS THE WORK AROUND CODE TO MAINTAIN VIEW STATE WHILE RETAINING THE INSTANCE.
            if (Dialog != null && RetainInstance)
            {
                //Workaround for Dialog#.SetDismissMessage() crashes after orientation change not resolved in compatibility library
                Dialog.SetDismissMessage(null);
            }
            base.OnDestroyView();
        }

        /// <summary>
        /// This method should be consumed by the child implementing the DialogFragment to initialize 
        /// the elements used by the layout.
        /// </summary>
        /// <param name="savedInstanceState"></param>
        /// <param name="view"></param>
        public virtual void Initialize(Bundle savedInstanceState, View view)
        {
        }

        /// <summary>
        /// Override this method if you need to manage a down click of the positive button. To know when the button is
        /// clicked, but don't need to override this method, you can subscribe to the OnXactDialogButton event and respond
        /// to XactDialogFragment.DialogEventPositiveButton.
        /// </summary>
        public virtual void OnPositiveButton()
        {
        }

        /// <summary>
        /// Override this method if you need to manage a down click of the negative button. To know when the button is
        /// clicked, but don't need to override this method, you can subscribe to the OnXactDialogButton event and respond
        /// to XactDialogFragment.DialogEventNegativeButton.
        /// </summary>
        public virtual void OnNegativeButton()
        {
        }

        /// <summary>
        /// Override this method if you need to manage a down click of the neutral button. To know when the button is
        /// clicked, but don't need to override this method, you can subscribe to the OnXactDialogButton event and respond
        /// to XactDialogFragment.DialogEventNeutralButton.
        /// </summary>
        public virtual void OnNeutralButton()
        {
        }

        /// <summary>
        /// Returns the first child of the content container, which is the subclass layout root, or
        /// null when the container is empty.
        /// </summary>
        public View GetContentView()
        {
            if (_contentContainer.ChildCount <= 0)
            {
                return null;
            }
            return _contentContainer.GetChildAt(0);
        }

        /// <summary>
        /// The button handlers check these flags after the hook and the event have run, so a change
        /// takes effect on the next press.
        /// </summary>
        public bool DismissOnNegativeButton { get; set; }
        public bool DismissOnNeutralButton { get; set; }
        public bool DismissOnPositiveButton { get; set; }

        /// <summary>The layout resource id given to the constructor (LoginHelpFragment inflates it itself on small screens).</summary>
        protected int Layout => Arguments.GetInt(LayoutIdKey);

        public string UniqueStringId { get; set; }

        public bool PositiveButtonEnabled { get; set; }

        /// <summary>
        /// Replaces the base Arguments but first copies the current bundle into the new one, so
        /// earlier keys survive. On a key clash the earlier value wins, because PutAll runs on the
        /// new bundle. A null value is ignored and leaves Arguments unchanged. For example, a
        /// bundle holding only progress keys keeps LayoutId and Title from the constructor.
        /// </summary>
        public new Bundle Arguments
        {
            get
            {
                return base.Arguments;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                if (base.Arguments != null)
                {
                    value.PutAll(base.Arguments);
                }
                base.Arguments = value;
            }
        }

        /// <summary>
        /// Write-only: false sets AltFocusableIm on the dialog window and true clears it; set
        /// before the dialog exists it does nothing and is not remembered.
        /// </summary>
        public bool AcceptsTextInput
        {
            set
            {
                if (Dialog != null)
                {
                    if (!value)
                    {
                        Dialog.Window.SetFlags(WindowManagerFlags.AltFocusableIm | WindowManagerFlags.AltFocusableIm, WindowManagerFlags.AltFocusableIm);
                    }
                    else
                    {
                        Dialog.Window.ClearFlags(WindowManagerFlags.AltFocusableIm);
                    }
                }
            }
        }
        #endregion

        #region Event Firing
        /// <summary>
        /// Raises OnXactDialogButton with this fragment as the sender; nothing happens when there
        /// are no subscribers.
        /// </summary>
        protected void TriggerEvent(int eventId)
        {
            if (OnXactDialogButton != null)
            {
                OnXactDialogButton.Invoke(this, eventId);
            }
        }

        /// <summary>
        /// Sets the accessibility description on the content container, so the dialog must have
        /// been built with a non-zero layout.
        /// </summary>
        protected void SetContentDescription(string contentDescription)
        {
            _contentContainer.ContentDescription = contentDescription;
        }

        /// <summary>
        /// Resolves the string resource and delegates to the string overload.
        /// </summary>
        protected void SetContentDescription(int stringResourceId)
        {
            SetContentDescription(Resources.GetString(stringResourceId));
        }
        #endregion

        #region Dialog Utils
        /// <summary>
        /// Does nothing when there is no content view. With wrapContent, width and height become -2
        /// (WRAP_CONTENT) on the content root's existing layout params. Otherwise the minimum width
        /// becomes a percentage of the screen width, taken from the dialogFloat integer resource.
        /// </summary>
        public void AdjustDialogWidth(bool wrapContent = false)
        {
            var contentView = GetContentView();
            if (contentView == null)
            {
                return;
            }

            ViewGroup.LayoutParams layoutParams;

            if (wrapContent)
            {
                layoutParams = contentView.LayoutParameters;
                layoutParams.Width = -2;
                layoutParams.Height = -2;

                contentView.LayoutParameters = layoutParams;
                return;
            }

            var dm = new DisplayMetrics();
            Activity.Window.WindowManager.DefaultDisplay.GetMetrics(dm);

            // Example: on a display 1080 pixels wide with a resource value of 90, the factor is
            // 0.9 and the minimum width is 972 pixels; the cast truncates any fraction.
            float adjustmentPercentage = Resources.GetInteger(Resource.Integer.dialogFloat) / 100f;
            float adjustedDialogWidth = dm.WidthPixels * adjustmentPercentage;

            contentView.SetMinimumWidth((int)adjustedDialogWidth);
        }
        #endregion

        #region Dialog Lifecycle
        /// <summary>
        /// Runs each time the dialog is shown. The dialog is cast to the support AlertDialog built
        /// in OnCreateDialog, and handlers are attached to all three buttons, including any whose
        /// label was not set.
        /// </summary>
        public virtual void OnShow(IDialogInterface dialog)
        {
            var alertDialog = dialog as AlertDialog;
            alertDialog.GetButton((int)DialogButtonType.Positive).Click += OnPositiveButton;
            alertDialog.GetButton((int)DialogButtonType.Neutral).Click += OnNeutralButton;
            alertDialog.GetButton((int)DialogButtonType.Negative).Click += OnNegativeButton;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // Hides the soft keyboard, then detaches the handlers added in OnShow so that a later
            // show does not attach them twice.
            base.OnDismiss(dialog);
            CloseKeyboard();
            var alertDialog = dialog as AlertDialog;
            alertDialog.GetButton((int)DialogButtonType.Positive).Click -= OnPositiveButton;
            alertDialog.GetButton((int)DialogButtonType.Neutral).Click -= OnNeutralButton;
            alertDialog.GetButton((int)DialogButtonType.Negative).Click -= OnNegativeButton;
        }
        #endregion

        #region Dialog Buttons
        /// <summary>
        /// Every button follows the same order: virtual hook, then OnXactDialogButton, then Dismiss
        /// only when the flag allows it. This handler is protected virtual, while the neutral and
        /// negative handlers are private.
        /// </summary>
        protected virtual void OnPositiveButton(object sender, EventArgs e)
        {
            OnPositiveButton();
            TriggerEvent(DialogEventPositiveButton);
            if (DismissOnPositiveButton)
            {
                Dismiss();
            }
        }

        private void OnNeutralButton(object sender, EventArgs e)
        {
            OnNeutralButton();
            TriggerEvent(DialogEventNeutralButton);
            if (DismissOnNeutralButton)
            {
                Dismiss();
            }
        }

        private void OnNegativeButton(object sender, EventArgs e)
        {
            OnNegativeButton();
            TriggerEvent(DialogEventNegativeButton);
            if (DismissOnNegativeButton)
            {
                Dismiss();
            }
        }
        #endregion

        /// <summary>
        /// Hides the keyboard for whichever view has focus in the activity; the null-conditional
        /// calls make this a no-op once the fragment has no activity.
        /// </summary>
        private void CloseKeyboard()
        {
            var view = Activity?.CurrentFocus;
            if (view != null)
            {
                InputMethodManager imm = Activity?.GetSystemService(Context.InputMethodService) as InputMethodManager;
                imm?.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }
    }
}
