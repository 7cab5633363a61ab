/*
 * Edits or adds a single text note for the item shown inside SketchActivity. CreateArguments
 * stores the note's reference id and timestamp in the fragment arguments. Once the item model
 * arrives through EditViewModel, OnItemLoaded uses them to find the matching note. Typed text
 * survives a pause, either in the found note or in _noteViewText until the model is observed
 * again. Going back saves, adds or removes the note in ItemNotesModel and refreshes the notes
 * list, and a changed sketch selection while editing also triggers back navigation.
 */
using System;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Shared.IoC;
using Shared.Logging;
using Shared.Project.ItemEntry;
using Shared.Res;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Sketch;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class ItemTextNoteFragment : EditItemFragment
    {
        public const string FragmentTag = "com.fendanex.jalterel.EditItemDetails.EditItemNotes.ItemTextNoteFragment";

        /// <summary>
        /// Bundle keys for the note's RefItemID and its DateTimeStamp ticks; together they pick out
        /// which note is being edited.
        /// </summary>
        private const string RefIdBundleKey = "com.fendanex.jalterel.EditItemDetails.EditItemNotes.ItemTextNoteFragment.RefIdBundleKey";
        private const string NoteItemDocDateBundleKey = "com.fendanex.jalterel.EditItemDetails.EditItemNotes.ItemTextNoteFragment.NoteItemDocDateBundleKey";

        private ItemNotesViewModel _itemNotesViewModel;
        private ItemNotesModel _notesModel;

        private EditText _noteView;
        private TransferItemDoc _noteDoc;
        private string _noteViewText;

        /// <summary>
        /// Selection list last seen from SketchActivity, compared in OnSketchSelectionChanged to
        /// detect a real change.
        /// </summary>
        private List<int> _previousSketchSelections;

        /// <summary>
        /// Static copy of the last note passed to CreateArguments, shared by every instance;
        /// OnItemLoaded falls back to its RefItemID when the stored id is 0.
        /// </summary>
        private static TransferItemDoc _itemDoc;

        public override int ContentDescriptionResId => Resource.String.accessibility_EditItemTextNote;

        public override string Tag => FragmentTag;

        /// <summary>
        /// A non-negative stored id means an existing note is open, so the shared text-note title
        /// is shown; otherwise the add title is shown.
        /// </summary>
        public override string Title {
            get {
                if (IsEditingTextNote()) {
                    return RS.TEXT_NOTE;
                } else {
                    return "Add Text Note";
                }
            }
        }

        /// <summary>
        /// A null note stores id -1 and no date, which IsEditingTextNote reads as adding a new
        /// note.
        /// </summary>
        public static Bundle CreateArguments(TransferItemDoc itemDoc) {
            var args = new Bundle();
            args.PutInt(RefIdBundleKey, itemDoc?.RefItemID ?? -1);
            if(itemDoc != null) {
                args.PutLong(NoteItemDocDateBundleKey, itemDoc.DateTimeStamp.Ticks);
                ItemTextNoteFragment._itemDoc = itemDoc;
            }

            return args;
        }

        /// <summary>
        /// Runs after OnViewCreated in the fragment lifecycle, so _noteView already exists when the
        /// observer calls OnItemLoaded.
        /// </summary>
        public override void OnStart() {
            base.OnStart();
            EditViewModel = ViewModelExtensions.GetViewModel<EditItemViewModel>(Activity);
            EditViewModel.ItemModel.Observe(this, OnItemLoaded);
            _itemNotesViewModel = EditViewModel.NotesViewModel;
            _previousSketchSelections = ((SketchActivity)Activity).CurrentSelections;
        }

        /// <summary>
        /// Models that are not ItemDetailModel are ignored.
        /// </summary>
        private void OnItemLoaded(AbstractItemDetailModel itemModel) {
            if(itemModel is ItemDetailModel model) {
                _notesModel = model.ItemNotesModel;

                var refId = Arguments.GetInt(RefIdBundleKey, -1);
                if(refId == 0 && _itemDoc != null) {
                    refId = _itemDoc.RefItemID;
                }
                var date = Arguments.GetLong(NoteItemDocDateBundleKey, -1);
                // The ?? keeps a note found on an earlier load, so text that OnPause wrote into it
                // is not lost when the model is observed again. A note matches when its RefItemID
                // equals the stored id or is one above it and its ticks equal the stored date.
                // With no date stored (-1), no note matches because DateTime ticks are never
                // negative.
                _noteDoc = _noteDoc ?? _notesModel.NoteDocs.FirstOrDefault(doc =>
                    (doc.RefItemID == refId || doc.RefItemID - 1 == refId)
                    && doc.DateTimeStamp.Ticks == date);

                // Shows the note's text when a note was found or nothing was kept on pause;
                // otherwise restores the text held in _noteViewText, such as an unsaved new note
                // after a pause.
                _noteView.Text = _noteDoc != null || _noteViewText == null
                    ? _noteDoc?.ItemNote?.Text ?? string.Empty
                    : _noteViewText;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            return inflater.Inflate(Resource.Layout.fragment_itemtextnote, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState) {
            base.OnViewCreated(view, savedInstanceState);

            var noteTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.text_note_input_layout);
            noteTextInputLayout.Hint = RS.TEXT_NOTE;
            _noteView = view.FindViewById<EditText>(Resource.Id.note_view);
        }

        public override void OnResume() {
            base.OnResume();
            _provider?.ProvideManager()?.View?.SetDetailsToolbarIcon(null);
            _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(Title);
        }

        /// <summary>
        /// Keeps the typed text across a pause: it is written straight into the found note, or held
        /// in _noteViewText for OnItemLoaded to restore.
        /// </summary>
        public override void OnPause() {
            base.OnPause();
            if(_noteDoc != null) {
                _noteDoc.ItemNote.Text = _noteView.Text;
            } else {
                _noteViewText = _noteView.Text;
            }
        }

        /// <summary>
        /// Saving needs the notes model set by OnItemLoaded; without it only an error is logged. In
        /// both cases the keyboard is closed and the manager is told to finish.
        /// </summary>
        public override bool OnBackButton() {
            if(_notesModel != null) {
                SaveNoteIfNeeded();
            } else {
                IoCContainer.Instance.Resolve<IMobileLogger>()
                    .Log(
                    MessageLevel.Error,
                    MessageSensitivity.NoSnapshot,
                    "OnBackButton called before item is initialized in EditItem."
                    );
            }

            UiDisplayUtil.CloseSoftKeyboard(Activity?.ApplicationContext, Activity?.CurrentFocus);
            _provider?.ProvideManager()?.FinishItemTextNote();
            return false;
        }

        /// <summary>
        /// If the base flag reports no change, the editor text is compared against the note's Desc;
        /// with no note, the comparison is against null.
        /// </summary>
        protected override bool ItemHasChanges() {
            if(!ItemHasChanged) {
                return _noteDoc?.Desc != _noteView.Text;
            }
            return true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }

        protected override void LoadItemData() { }

        protected override void SaveItemData() { }

        /// <summary>
        /// The change check is taken before _previousSketchSelections is replaced. A null on either
        /// side returns without updating anything. When not adding and the list differs, for
        /// example [1,2] followed by [3], the activity goes back.
        /// </summary>
        public override void OnSketchSelectionChanged(List<int> newSelections) {
            var isNewSelectionList = _previousSketchSelections == null || newSelections == null || !_previousSketchSelections.SequenceEqual(newSelections);
            if(_previousSketchSelections == null || newSelections == null) {
                return;
            }

            _previousSketchSelections = newSelections;

            base.OnSketchSelectionChanged(newSelections);

            if(!EditViewModel.IsAdding && isNewSelectionList) {
                ((SketchActivity)Activity).OnBackPressed();
            }
        }

        /// <summary>
        /// Ids of 0 and above mean an existing note, because CreateArguments writes -1 when adding.
        /// </summary>
        private bool IsEditingTextNote() {
            return Arguments.GetInt(RefIdBundleKey, -1) >= 0;
        }

        /// <summary>
        /// Whitespace-only text counts as empty. An existing note is then removed, while a new note
        /// is simply not created.
        /// </summary>
        private void SaveNoteIfNeeded() {
            if(_noteView.Text.Trim().Length > 0) {
                SaveNote();
            } else if(IsEditingTextNote()) {
                _notesModel.RemoveNote(_noteDoc);
            }
        }

        /// <summary>
        /// An existing note gets its text updated and is marked as updated, while a new note is
        /// created from the text and added. The notes list is refreshed in both cases.
        /// </summary>
        private void SaveNote() {
            if(IsEditingTextNote()) {
                _noteDoc.ItemNote.Text = _noteView.Text;
                _notesModel.MarkAttachmentUpdated(_noteDoc);
            } else {
                _noteDoc = _notesModel.CreateTextNote(_noteView.Text);
                _notesModel.AddNote(_noteDoc);
            }

            _itemNotesViewModel.RefreshNotes();
        }
    }
}
