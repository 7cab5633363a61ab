/*
 * Lets the user write or edit one text note item of the current estimate. The edit box is filled
 * from an existing item when the arguments carry a reference ID other than AddNew. The text shown
 * at load time is kept as _previousNoteText, and the back button compares against it to choose
 * between leaving at once and showing a save-or-cancel dialog. Edit state survives recreation
 * through the saved instance bundle. Saving goes through an AddItemModel, then notifies the
 * listener and triggers the activity's back press to leave the screen.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Content;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate.Interfaces;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared;
using EldeRex.Estimate;
using Android.Graphics.Drawables;
using Android.Graphics;
using Shared.Res;
using Shared.Data;

namespace EldeRex.Items.Inventory
{
	public class InventoryNoteFragment : Fragment, Android.Support.V7.Widget.Toolbar.IOnMenuItemClickListener, IBackButtonListener
	{
        public interface IInventoryNoteFragmentListener
        {
            void OnInventoryNoteFragmentFinish();
        }

        public const string FragmentTag = "EldeRex.Items.Inventory.InventoryNoteFragment";
        public const string SelectedGroupsKey = "InventoryNoteFragment.SelectedGroups";
        public const string RefItemIDKey = "InventoryNoteFragment.ItemRefID";
        public const string SaveOrDiscardDialogTag = "SaveOrDiscardDialog";
        public const string PreviousNoteTextKey = "PreviousNoteText";

        /// <summary>
        /// Value of RefItemIDKey that means a new note is being created rather than an existing
        /// item loaded.
        /// </summary>
        public const int AddNew = -1;

        private const string NoteKey = "Note";
        private const string EditExistingKey = "EditExisting";

        private XactEditText _editTextNote;
        private string _previousNoteText;
        private bool _editExisting;
        private IInventoryNoteFragmentListener _listener;
        private XactMessageDialogFragment _saveOrDiscardNoteFragment;

        private TransferItemDoc _doc;

        /// <summary>
        /// Copies the caller's bundle into Arguments, so later changes to the caller's bundle don't
        /// reach this fragment.
        /// </summary>
        public static InventoryNoteFragment NewInstance(Bundle bundle)
        {
            return new InventoryNoteFragment
            {
                Arguments = new Bundle(bundle)
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_inventory_note, container, false);
            _editTextNote = view.FindViewById<XactEditText>(Resource.Id.note_editText);
            _editTextNote.Title = RS.TEXT_NOTE;
            _editTextNote.IsSingleLine = false;

            HasOptionsMenu = true;

            // On recreation the note text and edit flag come from the saved bundle rather than the
            // arguments, so unsaved typing isn't replaced by the stored item's text. If no
            // baseline was saved, the restored text becomes the baseline and counts as unchanged.
            if (savedInstanceState != null)
            {
                if (savedInstanceState.ContainsKey(NoteKey))
                {
                    _editTextNote.Text = savedInstanceState.GetString(NoteKey);
                    _editExisting = savedInstanceState.GetBoolean(EditExistingKey);
                }
                if (savedInstanceState.ContainsKey(PreviousNoteTextKey))
                {
                    _previousNoteText = savedInstanceState.GetString(PreviousNoteTextKey);
                }
                else
                {
                    _previousNoteText = _editTextNote.Text;
                }
            }
            else
            {
                // First creation: for a reference ID other than AddNew, GetTransferItemDoc
                // searches every group for the item and its note text is loaded.
                if (Arguments.ContainsKey(RefItemIDKey))
                {
                    int refItemID = Arguments.GetInt(RefItemIDKey);

                    if (refItemID != AddNew)
                    {
                        var doc = GetTransferItemDoc(refItemID);

                        _editTextNote.Text = doc.ItemNote.Text;
                        _editExisting = true;
                    }
                }

                // Baseline for change detection in OnBackButton: the loaded note text, or the
                // box's initial text for a new note.
                _previousNoteText = _editTextNote.Text;
            }

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Customize the details toolbar.
            (context as IEstimateProvider)?
                .ProvideManager()?
                .View?.UpdateDetailsToolbarColor(Resource.Color.detail_title_black,
                                                Resource.Color.item_list_icon_gray,
                                                Android.Resource.Color.White);

            // The listener is set only when the hosting context implements the interface;
            // otherwise SaveNote finishes without notifying anyone.
            var actualContext = context as IInventoryNoteFragmentListener;

            if (actualContext != null)
            {
                _listener = actualContext;
            }
        }

        /// <summary>
        /// Writes all three values that OnCreateView's restore branch reads back.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutString(NoteKey, _editTextNote.Text);
            outState.PutBoolean(EditExistingKey, _editExisting);
            outState.PutString(PreviousNoteTextKey, _previousNoteText);
        }

        public override void OnResume()
        {
            base.OnResume();
            (Context as IEstimateProvider)?.ProvideManager()?.View?.SetDetailsToolbarTitle(RS.NOTE);

            // A dialog shown before recreation is found again by its tag, and its button callbacks
            // are rebound to this instance so Save runs this fragment's SaveNote.
            var existingFragment = FragmentManager.FindFragmentByTag(SaveOrDiscardDialogTag) as XactMessageDialogFragment;
            if (existingFragment != null)
            {
                _saveOrDiscardNoteFragment = existingFragment;
                _saveOrDiscardNoteFragment.OnPositiveButton = (bundle) => { SaveNote(); };
                _saveOrDiscardNoteFragment.OnNegativeButton = (bundle) => { _saveOrDiscardNoteFragment.Dismiss(); };
            }
        }

        #region Options Menu

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.save_toolbar_menu, menu);

            menu.FindItem(Resource.Id.save).SetTitle(RS.SAVE);
        }

        /// <summary>
        /// The save item runs SaveNote; any other item falls back to the base options handling.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.save)
            {
                // Save item note
                SaveNote();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        #endregion

        #region IBackButtonListener

        /// <summary>
        /// Returns true when the back press is consumed by showing the dialog. Empty text or text
        /// equal to the baseline returns false, so normal back handling proceeds. Example: clearing
        /// an existing note and pressing back leaves without deleting it; only Save deletes.
        /// </summary>
        public virtual bool OnBackButton()
        {
            UiDisplayUtil.CloseSoftKeyboard(Context, View);

            var text = _editTextNote.Text;
            if (text == "" || _previousNoteText == text)
            {
                return false;
            }
            else if (_saveOrDiscardNoteFragment == null && _previousNoteText != text)
            {
                // The dialog is created once and reused on later back presses. Save runs SaveNote;
                // Cancel only dismisses it and stays on the note.
                _saveOrDiscardNoteFragment = XactMessageDialogFragment.CreateDismissing(RS.SAVE_CHANGES, null,
                    RS.SAVE, RS.CANCEL, null, null, true);
            }

            _saveOrDiscardNoteFragment.Show(FragmentManager, SaveOrDiscardDialogTag);
            _saveOrDiscardNoteFragment.OnPositiveButton = (bundle) => { SaveNote(); };
            _saveOrDiscardNoteFragment.OnNegativeButton = (bundle) => { _saveOrDiscardNoteFragment.Dismiss(); };
            return true;
        }

        #endregion

        /// <summary>
        /// The baseline is updated before saving, so a later back press sees no change.
        /// </summary>
        public void SaveNote()
        {
            var addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel(false);

            var text = _editTextNote.Text;
            _previousNoteText = text;

            // An existing note takes the update-or-delete path even when the text is empty. A new
            // note with empty text saves nothing, but the screen is still closed.
            if (_editExisting && Arguments.ContainsKey(RefItemIDKey))
            {
                var refItemID = Arguments.GetInt(RefItemIDKey);

                SaveExistingNote(refItemID, text, addItemModel);
            }
            else if (!string.IsNullOrEmpty(text))
            {
                SaveNewNote(text, addItemModel);
            }

            _listener?.OnInventoryNoteFragmentFinish();
            (Activity as Android.App.Activity)?.OnBackPressed();
        }

        /// <summary>
        /// Empty text deletes the whole item through an item detail model. Otherwise the note is
        /// written only when it differs from the stored text, and is then pushed with
        /// UpdateTransferItem.
        /// </summary>
        private void SaveExistingNote(int refItemID, string text, AddItemModel addItemModel)
        {
            var doc = GetTransferItemDoc(refItemID);

            _doc = (TransferItemDoc)doc;

            if (string.IsNullOrEmpty(text))
            {
                // Delete the note if the text is empty.
                var existingItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemDetailModel(addItemModel, doc as TransferItemDoc, false);

                existingItemModel.DeleteItem();
            }
            else if (_doc != null && _doc.ItemNote.Text != text)
            {
                ((TransferItemDoc)_doc).ItemNote.Text = text;

                addItemModel.UpdateTransferItem(_doc);
                _doc = (TransferItemDoc)doc;
            }
        }

        /// <summary>
        /// One document object is reused for every selected group, with RefGrpID changed before
        /// each AddItem. With groups [3, 7], AddItem is called twice: first with RefGrpID 3, then
        /// with 7. The estimate is saved once after the loop. The fragment then counts as editing
        /// an existing note.
        /// </summary>
        private void SaveNewNote(string text, AddItemModel addItemModel)
        {
            var newDoc = TransferItemDoc.Create();
            newDoc.Type = Jalterel.Core.Project.TransferItemType.Note;
            newDoc.ItemNote.Text = text;
            newDoc.Attached = false;
            newDoc.ItemAutoCreated = Ixrerio.Data.ProjDoc.ItemAutoCreatedType.User;

            foreach (var groupId in Arguments.GetIntArray(SelectedGroupsKey))
            {
                newDoc.RefGrpID = groupId;

                addItemModel.AddItem(newDoc, false);
            }

            addItemModel.SaveEstimate();

            _editExisting = true;
            _doc = newDoc;
        }

        /// <summary>
        /// Builds a grouping model of the current project and scans the groups in order, returning
        /// the first item found with the ID, or null when no group holds it.
        /// </summary>
        private ITransferItemDoc GetTransferItemDoc(int refItemID)
        {
            var itemsModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryGroupingModel(new OverviewFlattener());
            var groups = itemsModel.Groups;

            foreach (ItemsGroup group in groups)
            {
                var index = group.FindItemIndex(refItemID);

                if (index != -1)
                {
                    return group.GetItemAt(index);
                }
            }
            return null;
        }
    }
}
