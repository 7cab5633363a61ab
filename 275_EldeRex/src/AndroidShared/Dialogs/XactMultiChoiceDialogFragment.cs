using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Shared.Res;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EldeRex.AndroidShared.Dialogs
{
#if false // the other version: the handler takes (XactMultiChoiceDialogFragment, int, bool), as XactMultiChoiceSelectedDelegate.cs declares it
    /// <summary>
    /// Reports one item's index and new checked state.
    /// </summary>
    public delegate void XactMultiChoiceSelectedDelegate(object sender, int index, bool wasChecked);
#endif

    /// <summary>
    /// Checkbox list dialog. The original selection is stored so it can be replayed to undo the
    /// user's changes.
    /// </summary>
    public class XactMultiChoiceDialogFragment : Android.Support.V4.App.DialogFragment, IDialogInterfaceOnMultiChoiceClickListener
    {
        #region Constants     
        private const string TITLE_KEY = "Title";
        private const string OPTIONS_KEY = "Options";
        private const string CURRENT_OPTIONS_KEY = "CurrentOptions";
        private const string ORIGINAL_CHECKED_ITEMS = "OriginalCheckedItems";
        #endregion

        #region Properties / Fields
        string[] _options;
        int[] _currentOptions;

        public Action OnPositiveButtonClicked;
        public Action OnNegativeButtonClicked;
        List<bool> _checkedItems;

        #endregion

        /// <summary>
        /// options must be non-null. currentOptions holds checked indexes; indexes out of range are
        /// ignored. For example, options of length 3 and {0,2} give [true,false,true].
        /// </summary>
        public static XactMultiChoiceDialogFragment Create(string title, string[] options, int[] currentOptions)
        {
            XactMultiChoiceDialogFragment frag = new XactMultiChoiceDialogFragment();

            Bundle args = new Bundle();
            args.PutString(TITLE_KEY, title);
            args.PutStringArray(OPTIONS_KEY, options);
            args.PutIntArray(CURRENT_OPTIONS_KEY, currentOptions);
            List<bool> booleans = new List<bool>();
            List<int> currentOptionsList = new List<int>(currentOptions);
            for(int i = 0; i < options.Length; i++)
            {
                if(currentOptionsList.Contains(i))
                {
                    booleans.Add(true);
                }
                else
                {
                    booleans.Add(false);
                }
            }
            // This snapshot never changes later. OnPause overwrites only the current selection, so
            // CancelMultiChoiceSelections can restore this original state.
            args.PutBooleanArray(ORIGINAL_CHECKED_ITEMS, booleans.ToArray());
            frag.Arguments = args;

            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Bundle args = Arguments;
                        
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            _options = args.GetStringArray(XactMultiChoiceDialogFragment.OPTIONS_KEY);
            _currentOptions = args.GetIntArray(XactMultiChoiceDialogFragment.CURRENT_OPTIONS_KEY);

            _checkedItems = new List<bool>();
            // When current options are missing, the checked list stays empty. OnClick would then
            // index past its end.
            if (_currentOptions != null)
            {
                List<int> currentOptionsList = new List<int>(_currentOptions);
                for(int i = 0; i < _options.Length; i++)
                {
                    if(currentOptionsList.Contains(i))
                    {
                        _checkedItems.Add(true);
                    }
                    else
                    {
                        _checkedItems.Add(false);
                    }
                }
            }

            builder.SetMultiChoiceItems(_options, _checkedItems.ToArray(), this);

            builder.SetCancelable(true);
            builder.SetPositiveButton(RS.OK, PositiveHandler);
            builder.SetNegativeButton(RS.CANCEL, NegativeHandler);

            string title = args.GetString(XactMultiChoiceDialogFragment.TITLE_KEY);
            if (string.IsNullOrEmpty(title) == false)
            {
                builder.SetTitle(title);
            }

            AlertDialog dialog = builder.Create();
            return dialog;
        }

        /// <summary>
        /// Writes the live checks back into Arguments, so a recreated dialog shows the user's edits
        /// rather than the starting selection.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            List<int> checkedIndexes = new List<int>();
            for(int i = 0; i < _checkedItems.Count; i++)
            {
                if(_checkedItems[i])
                {
                    checkedIndexes.Add(i);
                }
            }
            Arguments.PutIntArray(XactMultiChoiceDialogFragment.CURRENT_OPTIONS_KEY, checkedIndexes.ToArray());
        }

        public event XactMultiChoiceSelectedDelegate OnXactMultiChoiceSelected;

        private void PositiveHandler(object sender, DialogClickEventArgs e)
        {
            if (OnPositiveButtonClicked != null)
            {
                OnPositiveButtonClicked();
            }
        }

        private void NegativeHandler(object sender, DialogClickEventArgs e)
        {
            if (OnNegativeButtonClicked != null)
            {
                OnNegativeButtonClicked();
            }
        }

        /// <summary>
        /// Replays every original state to subscribers, including unchanged items. It does nothing
        /// when the dialog is not cancelable or has no subscribers.
        /// </summary>
        public void CancelMultiChoiceSelections()
        {
            if (Cancelable && OnXactMultiChoiceSelected != null)
            {
                var ogSelection = Arguments.GetBooleanArray(XactMultiChoiceDialogFragment.ORIGINAL_CHECKED_ITEMS);

                for (int i = 0; i < ogSelection.Length; i++)
                {
                    OnXactMultiChoiceSelected.Invoke(this, i, ogSelection[i]);
                }
            }
        }

        public List<bool> CheckedItems
        {
            get
            {
                return _checkedItems;
            }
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
      
        public void OnClick(IDialogInterface dialog, int which, bool isChecked)
        {
            // which is the item index in _options; the list must be as long as _options.
            _checkedItems[which] = isChecked;
            OnXactMultiChoiceSelected?.Invoke(this, which, isChecked);
        }
    }
}
