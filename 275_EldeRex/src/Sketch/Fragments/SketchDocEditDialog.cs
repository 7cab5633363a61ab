/*
 * Shows a dialog with one captioned text field for renaming a sketch document and hands the result
 * back through a callback. CreateForEditing fills in the sketch id, current name and callback.
 * Initialize puts that name in the field, lets saved or paused text replace it, and forces the
 * soft keyboard up. The button handler is attached only between OnResume and OnPause. On save, a
 * name that is blank after trimming is refused with a toast; otherwise the callback gets the id
 * and the text as typed.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using Shared.Res;
using Android.Support.V7.App;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Sketch.Fragments
{
    public class SketchDocEditDialog : XactDialogFragment
    {
        #region Constructor
        public SketchDocEditDialog()
            : base(Resource.Layout.SimpleTextEditCaption, RS.SKETCH_EDIT_SKETCH, RS.SAVE, RS.CANCEL, null)
        { }
        #endregion

        #region Constants
        /// <summary>
        /// Prefixing every bundle key with ViewID keeps this dialog's entries apart from other keys
        /// in the same bundle.
        /// </summary>
        private const string ViewID = ".SketchDocEditDialog";
        private const string ShowingKey = ViewID + ".IsShowing";
        private const string NameKey = ViewID + ".Name";
        #endregion

        #region Variables
        private XactEditText _nameEdit;
        private InputMethodManager _imm;
        /// <summary>
        /// Snapshot of the field's text taken in OnPause. Initialize applies it once and then
        /// clears it, so typed text survives re-initialization even without a framework bundle.
        /// </summary>
        private Bundle _rotationData;
        #endregion

        #region Public Properties
        public string OriginalDocCode { get; set; }
        public DocEdited EditDone { get; set; }
        public string DocName { get; set; }
        public long SketchId { get; set; }
        #endregion

        #region Static Methods
        public static SketchDocEditDialog CreateForEditing(long id, string name, DocEdited doneEditing)
        {
            var dlg = new SketchDocEditDialog
            {
                SketchId = id,
                EditDone = doneEditing,
                DocName = name,
            };
            return dlg;
        }
        #endregion


        #region Delegate
        /// <summary>
        /// Receives the id given to CreateForEditing and the field's text untrimmed, so leading or
        /// trailing spaces are passed through.
        /// </summary>
        public delegate void DocEdited(long id, string newName);
        #endregion

        #region Overrides
        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString(NameKey, _nameEdit.Text);
            base.OnSaveInstanceState(outState);
        }
        public void OnLoadInstanceState(Bundle inState)
        {
            _nameEdit.Text = inState.GetString(NameKey);
        }
        public override void OnResume()
        {
            base.OnResume();
            this.OnXactDialogButton += OnSaveButtonClicked;
        }

        public override void OnPause()
        {
            base.OnPause();
            // A new bundle on each pause, so only the latest text is carried forward.
            _rotationData = new Bundle();
            OnSaveInstanceState(_rotationData);
            // Detaching here pairs with the attach in OnResume. Without it, each resume would add
            // another subscription and one click would save several times.
            this.OnXactDialogButton -= OnSaveButtonClicked;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            _nameEdit = view.FindViewById<XactEditText>(Resource.Id.edittext);
            _nameEdit.Title = RS.NAME;
            _nameEdit.Text = DocName;

            // Saved text takes precedence over DocName, so a recreated dialog shows what the user
            // had typed.
            if (savedInstanceState != null)
            {
                _nameEdit.Text = savedInstanceState.GetString(NameKey);
            }

            _imm = (InputMethodManager)Activity.GetSystemService(AppCompatActivity.InputMethodService);

            _imm.ShowSoftInput(_nameEdit, ShowFlags.Forced);

            if (savedInstanceState != null)
            {
                OnLoadInstanceState(savedInstanceState);
            }

            // Applied last, so text captured at the most recent pause wins over both DocName and
            // the framework bundle. Clearing it means it is used only once.
            if (_rotationData != null)
            {
                OnLoadInstanceState(_rotationData);
                _rotationData = null;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs for every dialog button, but only the positive button saves. A rejected name
        /// returns before HideKeyboard, so the keyboard stays up for correcting; every other path
        /// hides it.
        /// </summary>
        private void OnSaveButtonClicked(XactDialogFragment sender, int buttonId)
        {
            if (buttonId == DialogEventPositiveButton)
            {
                if (!ValidateDoc())
                {
                    return;       //don't allow the form to save with an empty name
                }
                EditDone?.Invoke(SketchId, _nameEdit.Text);
            }
            HideKeyboard();
        }
        #endregion

        #region Private Methods
        private void HideKeyboard()
        {
            _imm.HideSoftInputFromWindow(_nameEdit.WindowToken, HideSoftInputFlags.None);
        }

        private bool ValidateDoc()
        {
            // Whitespace-only input such as three spaces trims to length 0 and is refused the same
            // as an empty field.
            if (_nameEdit.Text.Trim().Length == 0)
            {
                UiDisplayUtil.MakeCenteredToast(Activity, RS.ENTER_NAME, ToastLength.Short).Show();
                _nameEdit.RequestFocus();
                return false;
            }
            return true;
        }
        #endregion
    }
}
