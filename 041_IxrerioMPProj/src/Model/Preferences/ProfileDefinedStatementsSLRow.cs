/*
 * Adapts one StatementDoc to a list row, exposing its state, opening statement and closing
 * statement as columns whose ids are the constants below. The values are cached in fields at
 * construction. Each setter writes a changed value back into the wrapped StatementDoc and raises
 * OnChange with its column id, and GetColVal serves the cached values to the grid.
 */
using Core.Data;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class ProfileDefinedStatementsSLRow : SmartListRow
    {
        /// <summary>
        /// State alone is the row key, matching the way the list model finds rows and documents by
        /// State.
        /// </summary>
        private static readonly string[] _keyColumns =
                new[]
                {
                        STATE_COL
                };
        
        /// <summary>
        /// These ids name the grid columns and the OnChange notifications, and GetColVal switches
        /// on them.
        /// </summary>
        public const string STATE_COL = "State";
        public const string OPENING_COL = "OpeningStatementName";
        public const string CLOSING_COL = "ClosingStatementName";

        #region Fields

        private StatementDoc _statement;
        private string _state;
        private string _opStatement;
        private string _clStatement;

        #endregion // End of Fields.

        /// <summary>
        /// A null statement is allowed. The fields then stay null, and the setters change only the
        /// row.
        /// </summary>
        public ProfileDefinedStatementsSLRow(StatementDoc statement)
        {
            _statement = statement;
            if (statement != null)
            {
                _state = statement.State;
                _opStatement = statement.OpeningStatement;
                _clStatement = statement.ClosingStatement;
            }
        }

        public string State
        {
            get { return _state; }
            set
            {
                // Setting the same value does nothing, so no change event fires and the document
                // is not touched. The two setters below follow the same rule.
                if (value != _state)
                {
                    if (_statement != null)
                    {
                        _statement.State = value;
                    }
                    _state = value;
                    OnChange(STATE_COL);
                }
            }
        }

        public string OpeningStatementName
        {
            get { return _opStatement; }
            set
            {
                if (value != _opStatement)
                {
                    if (_statement != null)
                    {
                        _statement.OpeningStatement = value;
                    }
                    _opStatement = value;
                    OnChange(OPENING_COL);
                }
            }
        }

        public string ClosingStatementName
        {
            get { return _clStatement; }
            set
            {
                if (value != _clStatement)
                {
                    if (_statement != null)
                    {
                        _statement.ClosingStatement = value;
                    }
                    _clStatement = value;
                    OnChange(CLOSING_COL);
                }
            }
        }

        #region Overrides of SmartListRow

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case STATE_COL: return State;
                case OPENING_COL: return OpeningStatementName;
                case CLOSING_COL: return ClosingStatementName;
                // Any id other than the three constants throws, so a column added to the list also
                // needs a case here.
                default: throw new global::System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #endregion
    }
}
