/*
 * Keeps opening and closing statement preferences in two pairs of fields: one pair for
 * profile-defined statements and one for user statements. Whichever pair is active is written into
 * the project defaults document. Every setter, and every switch between the two modes, calls
 * UpdateDoc. UpdateDoc copies the active pair into the document and then compares the document
 * with a snapshot taken at construction to set the change flags. The opening statement is always
 * written, but the closing statement is written only when the state grants the closing-statement
 * edit feature. Profile mode also requires SystemPanelVisible; when that is false, user statements
 * are always used.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class StatementsModel : IPreferenceModel
    {
        /* Backing Fields */
        private string _openingStatement;

        private string _closingStatement;
        private string _userOpeningStatement;
        private string _userClosingStatement;

        private ProjDefaultsDoc _projDefaults;
        private ProjDefaultsDoc _origProjDefaults;
        
        private Core.Data.PreferenceChanges.StatementPrefChangeFlags _changeFlags;

        public bool ReadOnly { get; private set; }

        /// <summary>
        /// The constructor overwrites this initializer with isSystem, so the field holds whatever
        /// the caller passed.
        /// </summary>
        public readonly bool SystemPanelVisible = true;

        [CanBeNull]
        internal string ProfileCode { get; private set; }

        public bool AllowClosingStatementChanges { get; private set; }

        public IXm8State Xm8State { get; private set; }

        public bool ModifyModelOpeningStatementEnabled { get; private set; }

        public StatementsModel(bool readOnly, bool isSystem, [NotNull]ProjDefaultsDoc defaultStatements, IXm8State xm8State,
            Core.Data.PreferenceChanges.StatementPrefChangeFlags changeFlags)
        {
            _changeFlags = changeFlags;

            SystemPanelVisible = isSystem;

            ReadOnly = readOnly;

            Xm8State = xm8State;

            // The feature check is read once here; later changes in the state do not affect this
            // model.
            AllowClosingStatementChanges = Xm8State.IsAvailable(AvailableEnum.AC_009_EDITCLOSINGSTMT);

            ModifyModelOpeningStatementEnabled = true;

            _projDefaults = defaultStatements;
            // The snapshot is taken before any edit, and the change flags compare against it, so
            // an edit reverted to its original value clears its flag.
            _origProjDefaults = new ProjDefaultsDoc(defaultStatements);

            // Both pairs of fields start from the doc's statements, so switching keeps them.
            _openingStatement = _userOpeningStatement = _projDefaults.ModelOpeningStatement;
            _closingStatement = _userClosingStatement = _projDefaults.ClosingStatement;

            // The smart list model gets the same live document, not the snapshot.
            ProfileDefinedStatementsSmartListModel = new ProfileDefinedStatementsSLModel(readOnly, defaultStatements, xm8State);
        }

        public StatementsModel(bool pgReadOnly, bool IsSystem, [NotNull]ProjDefaultsDoc defaultStatements, IXm8State xm8state, [CanBeNull]string selectedProfileCode,
            Core.Data.PreferenceChanges.StatementPrefChangeFlags changeFlags)
            : this(pgReadOnly, IsSystem, defaultStatements, xm8state, changeFlags)
        {
            // The profile code is assigned after the chained constructor has finished, so nothing
            // in that constructor can use it.
            ProfileCode = selectedProfileCode;
        }

        internal ProfileDefinedStatementsSLModel ProfileDefinedStatementsSmartListModel { get; private set; }

        public object ChangeFlags
        {
            get { return _changeFlags; }
        }

        public bool UseProfileDefinedStatements
        {
            get { return SystemPanelVisible && _projDefaults.IsProfileDefinedStatement; }
            set
            {
                // Example: with SystemPanelVisible false, setting true yields false. That equals
                // the current value, so the setter returns without touching the document or the
                // flags.
                bool newValue = SystemPanelVisible ? value : false;

                if (newValue == UseProfileDefinedStatements)
                    return;

                // The doc's statements are rewritten from the newly active pair of fields, which
                // start from the doc's statements.
                _projDefaults.IsProfileDefinedStatement = newValue;
                _changeFlags.UseProfileDefinedStatementsChanged = !(_origProjDefaults.IsProfileDefinedStatement == newValue);
                // Switching modes rewrites the document's statements from the other pair of
                // fields. Edits made in one mode stay in their own fields but no longer appear in
                // the document.
                UpdateDoc();
            }
        }

        public string OpeningStatement
        {
            get { return _openingStatement; }
            set
            {
                _openingStatement = value;
                UpdateDoc();
            }
        }

        public string ClosingStatement
        {
            get { return _closingStatement; }
            set
            {
                _closingStatement = value;
                UpdateDoc();
            }
        }

        public bool UserDefinedStatementsVisible
        {
            get { return !SystemPanelVisible; }
        }

        public string UserOpeningStatement
        {
            get { return _userOpeningStatement; }
            set
            {
                _userOpeningStatement = value;
                UpdateDoc();
            }
        }

        public string UserClosingStatement
        {
            get { return _userClosingStatement; }
            set
            {
                _userClosingStatement = value;
                UpdateDoc();
            }
        }

        private void UpdateDoc()
        {
            if (UseProfileDefinedStatements)
            {
                _projDefaults.ModelOpeningStatement = OpeningStatement; //Always allow modification of opening statement
                // When closing-statement changes are not allowed, the document's closing statement
                // is left as it is. The comparison below then reports it unchanged unless it was
                // altered elsewhere.
                if (AllowClosingStatementChanges)
                    _projDefaults.ClosingStatement = ClosingStatement;
            }
            else
            {
                _projDefaults.ModelOpeningStatement = UserOpeningStatement;
                if (AllowClosingStatementChanges)
                    _projDefaults.ClosingStatement = UserClosingStatement;
            }

            // The flags are computed from the document after the write, not from the fields, so
            // edits to the inactive pair never set them.
            _changeFlags.ModelOpeningStatementChanged = _projDefaults.ModelOpeningStatement != _origProjDefaults.ModelOpeningStatement;
            _changeFlags.ModelClosingStatementChanged = _projDefaults.ClosingStatement != _origProjDefaults.ClosingStatement;
        }
    }
}
