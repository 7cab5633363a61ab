/*
 * Text input dialog that will not accept empty text. Dialogs built through Create stay open on
 * both buttons. On the positive button, empty text shows an error message stored in Arguments and
 * non-empty text hides it. Whether the error was showing is saved and restored when the dialog is
 * recreated.
 */
using Android.OS;
using Android.Views;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Required
{
    public class RequiredTextInputDialog : TextInputDialog
    {
        /// <summary>
        /// Arguments key for the error text; IsShowingErrorKey stores only visibility in the saved
        /// state.
        /// </summary>
        const string RequiredTextErrorKey = "RequiredTextError";
        const string IsShowingErrorKey = "IsShowingError";

        public RequiredTextInputDialog()
        {
        }

        public RequiredTextInputDialog(string title, string positiveText, string negativeText) : base(title, positiveText, negativeText)
        {

        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean(IsShowingErrorKey, _editText.IsErrorShowing);
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);

            if (savedInstanceState != null && savedInstanceState.GetBoolean(IsShowingErrorKey))
            {
                // Posting queues ShowError to run after the restored view finishes its current
                // setup.
                _editText.Post(() =>
                {
                    _editText.ShowError(Arguments.GetString(RequiredTextErrorKey, null));
                });
            }
        }

        /// <summary>
        /// Dialogs made by Create are not dismissed here, so invalid text leaves the dialog open
        /// showing the error.
        /// </summary>
        public override void OnPositiveButton()
        {
            base.OnPositiveButton();

            if (HasValidText)
            {
                _editText.HideError();
            }
            else
            {
                _editText.ShowError(Arguments.GetString(RequiredTextErrorKey, null));
            }
        }

        public static RequiredTextInputDialog Create(string title, string hintText, string initialTextValue, string button1Text, string button2Text, string requiredTextError, string message = null)
        {
            var bundle = GetArguments(hintText, initialTextValue, message);
            bundle.PutString(RequiredTextErrorKey, requiredTextError);

            // button1Text becomes the positive button and button2Text the negative.
            return new RequiredTextInputDialog(title, button1Text, button2Text)
            {
                DismissOnPositiveButton = false,
                DismissOnNegativeButton = false,
                Arguments = bundle
            };
        }

        /// <summary>
        /// Any non-empty text counts as valid, including whitespace only.
        /// </summary>
        public bool HasValidText => !string.IsNullOrEmpty(TextValue);
    }
}
