/*
 * A grid row that holds, as text, one subroom's number, description, dimensions, shape and
 * missing-wall quantity. Each setter raises a change notice named by its column constant, but only
 * when the value really differs. GetColVal maps the same constants back to the fields, and
 * DimControlModel uses them as the IDs of its columns, so one set of names links the columns, the
 * notices and the lookups. The subroom number is the row's only key.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Row for the grid in dim control (visual for each ED.DimSubroomDoc)
    /// </summary>
    public class DimControlRow : SmartListRow
    {
        #region COLUMN constants

        /// <summary>
        /// Each name is used in three places: as a column ID in the model, in the setter's notice,
        /// and as a case in GetColVal, so renaming one means changing all three.
        /// </summary>
        internal const string COL_LINE_NUM = "SubRoomNum";
        internal const string COL_DESCRIPTION = "Description";
        internal const string COL_DIMENSIONS = "Dimensions";
        internal const string COL_SHAPE = "Shape";
        internal const string COL_MISSING_WALLS = "MW";

        #endregion
        
        #region constructor
        /// <summary>
        /// CTor
        /// </summary>
        public DimControlRow(string subRoomNum, string descName, string dims, string shape, string mw)
        {
            // Fields are set directly here, so building a row raises no change notices.
            _subRoomNum = subRoomNum;
            _description = descName;
            _dimensions = dims;
            _shape = shape;
            _mw = mw;
        }
        #endregion

        #region member variables
        private string _subRoomNum;
        private string _description;
        private string _dimensions;
        private string _shape;
        private string _mw;
        #endregion member variables
        #region public properties
        /// <summary>
        /// The model reads this text back with int.TryParse when editing or deleting, and skips
        /// rows that do not parse. Row "0" can be deleted only when every subroom is selected.
        /// </summary>
        public string SubRoomNum
        {
            get { return _subRoomNum; }
            set
            {
                // For strings, != compares values, so assigning equal text, such as "3" over "3",
                // raises nothing.
                if (value != _subRoomNum)
                {
                    _subRoomNum = value;
                    base.OnChange(COL_LINE_NUM);  //only a change of string is OF INTEREST (no VM code below, no obj list, must be nasty & simple)
                }
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    base.OnChange(COL_DESCRIPTION);
                }
            }
        }
        public string Dimensions
        {
            get { return _dimensions; }
            set
            {
                if (value != _dimensions)
                {
                    _dimensions = value;
                    base.OnChange(COL_DIMENSIONS);
                }
            }
        }
        public string Shape
        {
            get { return _shape; }
            set
            {
                if (value != _shape)
                {
                    _shape = value;
                    base.OnChange(COL_SHAPE);
                }
            }
        }
        public string MW
        {
            get { return _mw; }
            set
            {
                if (value != _mw)
                {
                    _mw = value;
                    base.OnChange(COL_MISSING_WALLS);
                }
            }
        }
        #endregion public properties

        #region SmartListRow Overrides
        /// <summary>
        /// A name other than the five constants throws, for example "Foo" gives "Invalid column
        /// name: Foo".
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_LINE_NUM:
                    return _subRoomNum;
                case COL_DESCRIPTION:
                    return _description;
                case COL_DIMENSIONS:
                    return _dimensions;
                case COL_SHAPE:
                    return _shape;
                case COL_MISSING_WALLS:
                    return _mw;
                default:
                    throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// subrooms not saved, so only is ONE key
        /// </summary>
        private static readonly string[] _keyColumns = new[] { COL_LINE_NUM };
        /// <summary>
        /// Every row returns the same one-element array, so the subroom number alone identifies a
        /// row.
        /// </summary>
        public override string[] ColumnKeys { get { return _keyColumns; } }
        #endregion SmartListRow overrides
    }
}
