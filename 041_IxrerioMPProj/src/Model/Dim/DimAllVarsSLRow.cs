/*
 * Holds one row of dimension variables for a smart list: room, position, variable name, dimension
 * text, value and unit, all kept as strings. Each property setter stores a new value only when it
 * differs, then calls the base OnChange with that column's name. The constructor fills the fields
 * directly, without any OnChange call. GetColVal maps the column-name constants to fields for
 * generic lookup, and ColumnKeys names RoomID and PosID as the pair that identifies a row.
 */
using Core.Data;
using System;

namespace Ixrerio.MP.Proj.Model.Dim
{
    /// <summary>
    /// SL row on dim event
    /// </summary>
    public class DimAllVarsSLRow : SmartListRow
    {
        #region members

        /// <summary>
        /// These strings are the names passed to OnChange and the names accepted by GetColVal.
        /// Callers must use these exact values, because the switch matches them with ordinal,
        /// case-sensitive string equality.
        /// </summary>
        internal const string COL_ROOM_ID   = "RoomID";
        internal const string COL_ROOM_NAME = "RoomName";
        internal const string COL_POS_ID    = "PosID";
        internal const string COL_VAR       = "Variable";
        internal const string COL_DIMENSION = "Dimension";
        internal const string COL_VALUE     = "Value";
        internal const string COL_UNIT = "Unit";

        private string _roomID;
        private string _roomName;
        private string _posID;
        private string _variable;
        private string _dimension;
        private string _value;
        private string _unit;
        #endregion // members

        #region construction

        /// <summary>
        /// Parameters map by position, not by name: roomNum fills RoomID, descName fills Variable
        /// and dims fills Dimension. Null arguments are stored as given.
        /// </summary>
        public DimAllVarsSLRow(string roomNum, string roomName, string posID, string descName, string dims, string value, string unit)
        {
            _roomID   = roomNum;
            _roomName = roomName;
            _posID    = posID;
            _variable = descName;
            _dimension = dims;
            _value = value;
            _unit = unit;
        } // ()

        #endregion // construction

        #region event handlers

        /// <summary>
        /// RoomID
        /// </summary>
        public string RoomID
        {
            set 
            {
                // String != compares contents, so assigning an equal string from another source
                // raises no change, and assigning null over null raises none either.
                if (value != _roomID)
                {
                    _roomID = value;
                    OnChange(COL_ROOM_ID); 
                }
            }
            get { return _roomID; }
        }

        /// <summary>
        /// RoomName
        /// </summary>
        public string RoomName
        {
            set 
            {
                if (value != _roomName)
                {
                    _roomName = value;
                    OnChange(COL_ROOM_NAME); 
                }
            }
            get { return _roomName; }
        }

        /// <summary>
        /// PosID
        /// </summary>
        public string PosID
        {
            set 
            {
                if (value != _posID)
                {
                    _posID = value;
                    OnChange(COL_POS_ID); 
                }
            }
            get { return _posID; }
        }

        /// <summary>
        /// Variable
        /// </summary>
        public string Variable
        {
            set 
            {
                if (value != _variable)
                {
                    _variable = value;
                    OnChange(COL_VAR); 
                }
            }
            get { return _variable; }
        }

        /// <summary>
        /// Dimension
        /// </summary>
        public string Dimension
        {
            set 
            {
                if (value != _dimension)
                {
                    _dimension = value; 
                    OnChange(COL_DIMENSION);
                }
            }
            get { return _dimension; }
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            set 
            {
                if (value != _value)
                {
                    _value = value;
                    OnChange(COL_VALUE); 
                }
            }
            get { return _value; }
        }

        /// <summary>
        /// Unit
        /// </summary>
        public string Unit
        {
            set
            {
                if (value != _unit)
                {
                    _unit = value;
                    OnChange(COL_UNIT);
                }
            }
            get { return _unit; }
        }
        #endregion // event handlers

        #region abstr overrides

        /// <summary>
        /// Returns specific col info
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public override object GetColVal(string columnName)
        {
            // Column names must match exactly. Any name without a case below, including null,
            // falls to default and throws ArgumentException naming the columnName parameter.
            switch (columnName)
            {
                case COL_ROOM_ID:   return _roomID;
                case COL_POS_ID:    return _posID;
                case COL_VAR:       return _variable;
                case COL_DIMENSION: return _dimension;
                case COL_VALUE:     return _value;
                case COL_UNIT:      return _unit;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        } // GetColVal

        /// <summary>
        /// One static array serves every row, so ColumnKeys returns the same instance each time.
        /// Changing its elements would change the key columns for all rows. Two rows with equal
        /// RoomID and PosID share the same key values.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { COL_ROOM_ID, COL_POS_ID }; 
        /// <summary>Gets the key columns for identifying a unique row</summary>
        public override string[] ColumnKeys { get { return _keyColumns; } }
        #endregion // abstr overrides
    }
}
