/*
 * Holds the note editors for the global-change notes page and copies the notes that were filled in
 * onto the shared return object. The constructor reads the estimate's read-only state and whether
 * internal notes are available, then Init builds the NotesPaneModel with those two values. Because
 * of this, both must be set before Init runs. FillGlobalEstChangesReturn collects the non-empty
 * editor texts along with their internal flags.
 */
using System;
using System.Collections.Generic;
using Ixrerio.MP.GlobalChanges.Presenter;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

using Ixrerio.Data.Res;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class NotesModel : IModel
    {
        internal Action<string> OnPropertyChange;

        private NotesPaneModel _addNotesPaneModel;
        
        private readonly IXm8State _xm8State;
        private readonly EstData _estData;
        private readonly IDRefList _linIDs;

        private readonly GlobalEstChangesReturn _ret;

        public NotesModel([NotNull]EstData estData, [NotNull] IDRefList linIDs, [NotNull] GlobalEstChangesReturn ret)
        {
            _estData = estData;
            _xm8State = _estData.Xm8State;
            _linIDs = linIDs;

            _ret = ret;

            // Set before Init, which copies this value into the pane model.
            ReadOnly = estData.IsReadOnly();
            InternalNoteAvailable = _xm8State.IsAvailable( AvailableEnum.InternalNote );

            Init();
        }

        /// <summary>
        /// Never null once the constructor has finished, because Init assigns it.
        /// </summary>
        [NotNull]
        internal NotesPaneModel AddNotesPaneModel
        {
            get { return _addNotesPaneModel; }
        }
        
        private bool _isVisible;
        
        internal bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; OnChange("IsVisible"); }
        }

        /// <summary>
        /// Disables the view when the estimate is read-only.
        /// </summary>
        public Boolean ReadOnly { get; private set; }

        /// <summary>
        /// Whether the estimate state allows internal notes; it is copied into the pane so it can
        /// offer the internal option.
        /// </summary>
        public Boolean InternalNoteAvailable { get; private set; }

        #region Init
        private void Init()
        {
            _addNotesPaneModel = new NotesPaneModel(_xm8State)
                                     {
                                         AddNoteButtonText = RS.GLOBAL_ADD_NOTE,
                                         ReadOnly = ReadOnly,
                                         InternalNoteAvailable = InternalNoteAvailable
                                     };
        }
        #endregion
        #region Utilities
        private void OnChange([NotNull] String propName)
        {
            Action<String> handler = OnPropertyChange;
            if (handler != null) handler(propName);
        }
        #endregion
        #region Commands Handling
        public void FillGlobalEstChangesReturn()
        {
            // Only editors with non-empty text are kept; text that is only whitespace still
            // counts. For example, editors holding "A", "" and null produce one note.
            var notes = new List<GlobalEstChangesReturn.AddedNote>();

            foreach (var note in _addNotesPaneModel.NoteEditors)
            {
                if (!String.IsNullOrEmpty(note.NoteText))
                {
                    notes.Add(new GlobalEstChangesReturn.AddedNote
                                  {
                                      NoteText = note.NoteText,
                                      Internal = note.InternalNote
                                  });
                }
            }
            // If no notes were entered, NotesAdded and Notes on the return object are left
            // untouched.
            if (notes.Count > 0)
            {
                _ret.NotesAdded = true;
                _ret.Notes = notes;
            }
        }
        #endregion
    }
}
