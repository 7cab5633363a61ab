/*
 * Carries the inputs and results of an add-or-edit default note dialog. The two-argument
 * constructor starts an empty add. The four-argument one preloads code, description and RTF text
 * from an existing note row for editing, and InitialAdd tells the two apart.
 */
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class AddEditDefaultNoteModel : IModel
    {

        public AddEditDefaultNoteModel(IXm8State state,
                                            ObservableCollection<ProfileDataSelectionItem> noteSelectionItems)
        {
            State = state;
            NoteSelectionItems = noteSelectionItems;
            InitialAdd = true;
        }

        public AddEditDefaultNoteModel(IXm8State state,
                                        ObservableCollection<ProfileDataSelectionItem> noteSelectionItems,
                                        DefaultNotesRow noteRow,
                                        string rtfContent)
        {
            State = state;
            NoteSelectionItems = noteSelectionItems;
            // noteRow is dereferenced here, so the edit constructor needs a non-null row.
            CodeText = noteRow.Code;
            DescriptionText = noteRow.Description;
            InitialAdd = false;
            RtfText = rtfContent;
        }

        public IXm8State State { get; set; }

        public bool DialogResult { get; set; }

        public ObservableCollection<ProfileDataSelectionItem> NoteSelectionItems { get; set; }

        /// <summary>
        /// Neither constructor sets this, so it stays null until assigned.
        /// </summary>
        public DefaultNoteDoc NoteDoc { get; set; }

        public string CodeText { get; set; }

        public string DescriptionText { get; set; }

        public string RtfText { get; set; }

        public bool InitialAdd { get; set; }

    }
}
