/*
 * Holds the inputs and outcome of an add-or-edit dialog for one process activity record: the
 * state, its Translator, the record itself, the edit flag and the dialog result.
 */
namespace Ixrerio.MP.Global.Model.Low
{
    using Core.Sys;

    using Ixrerio.Interface.ITables;

    public class AddEditActivityImportModel : IModel
    {
        #region Public Properties

        internal Translator Translator { get; set; }

        public IXm8State State { get; set; }

        public ProcessActivityRecord ProcessRecord { get; set; }

        public bool EditingActivity { get; set; }

        public string OldProcess { get; set; }

        public string OldActivity { get; set; }

        public bool DialogResult { get; set; }

        #endregion

        #region Constructor

        public AddEditActivityImportModel([NotNull] IXm8State xm8State,
                                          [NotNull] ProcessActivityRecord record,
                                          bool editingActivity)
        {
            State = xm8State;
            Translator = xm8State.Translator;
            ProcessRecord = record;
            EditingActivity = editingActivity;

            // The record's original Process and Activity are saved only in edit mode. Because
            // strings are immutable, these keep their construction-time values even after the
            // record changes. They stay null when adding.
            if (editingActivity)
            {
                OldProcess = record.Process;
                OldActivity = record.Activity;
            }
        }

        #endregion
    }
}
