using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace EldeRex.AndroidShared.Dialogs
{
#if false // the other version: every handler takes (XactChoiceDialogFragment, int, string), as XactChoiceSelectedDelegate.cs declares it
	public delegate void XactChoiceSelectedDelegate(DialogFragment sender, int index, string choiceText);
#endif

    /// <summary>
    /// Single-choice list dialog; the selection or the cancel is reported through
    /// OnXactChoiceSelected.
    /// </summary>
    public class XactChoiceDialogFragment : DialogFragment, IDialogInterfaceOnClickListener
    {
        #region Private Properties

        private const string TITLE_KEY = "Title";
        private const string OPTIONS_KEY = "Options";
        private const string CURRENT_OPTION_KEY = "CurrentOption";

        string[] _options;

        #endregion

        #region New Methods

		/// <summary>
		/// Create a dialog with a multiple choice options
		/// </summary>
		/// <param name="title">Title String</param>
		/// <param name="options">List of options as strings</param>
		/// <param name="currentOption">Current selected option index</param>
        public static XactChoiceDialogFragment Create(string title, string[] options, int currentOption)
        {
            XactChoiceDialogFragment retVal = new XactChoiceDialogFragment();
            Bundle args = new Bundle();

            args.PutString(TITLE_KEY, title);
            args.PutStringArray(OPTIONS_KEY, options);
            args.PutInt(CURRENT_OPTION_KEY, currentOption);

            retVal.Arguments = args;

            return retVal;
        }
		#endregion

		#region Overridden Methods
		public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// An empty or null title is left unset, so the dialog is built without a title.
			Bundle args = Arguments;

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

		    string title = args.GetString(TITLE_KEY);
		    if (!string.IsNullOrEmpty(title))
		    {
		        builder.SetTitle(title);
		    }

		    _options = args.GetStringArray(OPTIONS_KEY);
			// The stored index marks the item already checked; the options are kept in _options so
			// OnClick can return the chosen text.
			builder.SetSingleChoiceItems(_options,
						args.GetInt(CURRENT_OPTION_KEY),
						this);

			AlertDialog dialog = builder.Create();

			return dialog;
		} // End OnCreateDialog

		#endregion


		#region Event Delegates

		public event XactChoiceSelectedDelegate OnXactChoiceSelected;

        public override void OnCancel(IDialogInterface dialog)
        {
            // On cancel, index -1 and null text tell subscribers that nothing was chosen.
            OnXactChoiceSelected?.Invoke(this, -1, null);
	        base.OnCancel(dialog);
        }
		
	    public void OnClick(IDialogInterface dialog, int which)
		{
			// which is the index of the tapped item, so the dialog closes on the first tap.
			OnXactChoiceSelected?.Invoke(this, which, _options[which]);
            dialog.Dismiss();
        } // End OnClick

		#endregion

	} // End XactChoiceDialogFragment

} // End namespace
