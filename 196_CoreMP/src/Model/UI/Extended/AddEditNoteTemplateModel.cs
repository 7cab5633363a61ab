/*
 * Holds the data for the add/edit note template window: the row being edited, the core state, a
 * button list, OK and Cancel controllers, and whether the dialog was accepted. The constructor
 * creates a new button list and stores the row and state; the two controllers and DialogAccepted
 * stay unset until assigned.
 */
using Core.Interface.ITables;

namespace Core.MP.Model.UI.Extended
{
    using Core.Data;
    using Core.Data.SmartListRows;
    using Core.MP.ViewModel;
    using Core.Sys;
    using Core.Sys.ButtonControllers;

    /// <summary>
    /// Specifies the Model data for an AddEditNoteTemplate window
    /// </summary>
    public class AddEditNoteTemplateModel : IModel
    {
        #region Properties
        public ButtonListModel ButtonList { get; set; }
        public Sys.ButtonControllers.ButtonController CancelButton { get; set; }
        public ButtonController OkButton { get; set; }
        public ICoreState State { get; private set; } // This is being managed in AddEdit window for now
        public bool DialogAccepted { get; set; }
        public NoteTemplateSLRow AddEditRow { get; private set; }

        #endregion

        #region Methods

        public AddEditNoteTemplateModel(NoteTemplateSLRow addEditRow, ICoreState state)
        {
            ButtonList = new ButtonListModel();
            AddEditRow = addEditRow;
            State = state;
        }
        #endregion
    }
}
