/*
 * Represents one claimant row in a selectable list and exposes participant, name and address as
 * named columns. Each property setter skips equal values and otherwise raises OnChange with its
 * column constant. GetColVal maps the same constants back to the fields, and the participant
 * column alone is the row key.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Global.Model
{
    public class ClaimantSelectionRow : SmartListRow
    {
        public const string PARTICIPANT_COL = "Participant";
        public const string NAME_COL = "Name";
        public const string ADDRESS_COL = "Address";

        /// <summary>
        /// Shared by every row, so ColumnKeys returns the same array instance each time.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { PARTICIPANT_COL };

        private string _participant;
        [CanBeNull]
        private string _name;
        [CanBeNull]
        private string _address;

        public ClaimantSelectionRow(string participant, string name, string address)
        {
            _participant = participant;
            _name = name;
            _address = address;
        }

        public string Participant
        {
            get { return _participant; }
            set
            {
                // String equality compares contents, so setting the same text again raises no
                // change notification.
                if (value == _participant) return;

                _participant = value;
                OnChange(PARTICIPANT_COL);
            }
        }

        [CanBeNull]
        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;

                _name = value;
                OnChange(NAME_COL);
            }
        }

        [CanBeNull]
        public string Address
        {
            get { return _address; }
            set
            {
                if (value == _address) return;

                _address = value;
                OnChange(ADDRESS_COL);
            }
        }

        /// <summary>
        /// Only the three column constants are accepted; any other name, including null, throws
        /// ArgumentException naming the columnName parameter.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case PARTICIPANT_COL:
                    return _participant;
                case NAME_COL:
                    return _name;
                case ADDRESS_COL:
                    return _address;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys { get { return _keyColumns; } }
    }
}
