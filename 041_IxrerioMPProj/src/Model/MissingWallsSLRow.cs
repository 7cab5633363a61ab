/*
 * Holds one missing wall's values as display strings plus a positional integer ID, for use as a
 * smart-list row. The list reads cells through GetColVal by column name, and each property setter
 * raises OnChange with that column's name only when the value actually differs. The COL_*
 * constants are the names shared by the columns and by GetColVal.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Receive the data to sets the member
    /// </summary>
    public class MissingWallsSLRow : SmartListRow
    {
        #region Private Var

        [NotNull]private string _opensInto;
        [NotNull]private string _qty;
        [NotNull]private string _length;
        private int _id;
        [NotNull]private string _height;
        [NotNull]private string _typeOpen;
        /// <summary>
        /// The single key column is "ID", the same name as COL_ID, so rows are identified by their
        /// position index.
        /// </summary>
        private static readonly string[] _keyColumns = new[] {"ID"};

        #endregion Private Var

        #region Constructor

        /// <summary>
        /// The parameter order differs from the field order: id is fourth, between length and
        /// height. Callers have to pass the arguments in this exact sequence.
        /// </summary>
        public MissingWallsSLRow([NotNull]string opensInto,[NotNull]string qty,[NotNull]string length, int id, [NotNull]string height, [NotNull]string typeOpen)
        {
            _opensInto = opensInto;
            _qty = qty;
            _length = length;
            _id = id;
            _height = height;
            _typeOpen = typeOpen;
        }

        #endregion Constructor

        #region Override Method

        /// <summary>
        /// Maps each COL_* name to its property. Any other name throws ArgumentException, so a
        /// column added to the list without a case here fails when its cell is read.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_QTY:
                    return Qty;
                case COL_LENGTH:
                    return Length;
                case COL_ID:
                    return ID;
                case COL_HEIGHT:
                    return Height;
                case COL_OPENS_INTO:
                    return OpensInto;
                case COL_TYPE:
                    return TypeOpen;
                default:
                    throw new ArgumentException($"Invalid column name: {columnName}", "columnName");
            }
        }

        #endregion Override Method

        #region Getter and Setters

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }

        }

        /// <summary>
        /// OpensInto
        /// </summary>
        [NotNull]
        public string OpensInto
        {
            get { return _opensInto; }

            set
            {
                // Ordinal string comparison; assigning an equal value raises no change
                // notification.
                if (value != _opensInto)
                {
                    _opensInto = value;
                    OnChange(COL_OPENS_INTO);
                }
            }
        }

        /// <summary>
        /// Qty
        /// </summary>
        [NotNull]
        public string Qty
        {
            get { return _qty; }

            set
            {
                if (value != _qty)
                {
                    _qty = value;
                    OnChange(COL_QTY);
                }
            }
        }

        /// <summary>
        /// Length
        /// </summary>
        [NotNull]
        public string Length
        {
            get { return _length; }

            set
            {
                if (value != _length)
                {
                    _length = value;
                    OnChange(COL_LENGTH);
                }
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return _id; }

            set
            {
                // ID is the wall's index in the subroom's MissingWalls collection at load time,
                // not a stored identifier.
                if (value != _id)
                {
                    _id = value;
                    OnChange(COL_ID);
                }
            }
        }

        /// <summary>
        /// Height
        /// </summary>
        [NotNull]
        public string Height
        {
            get { return _height; }

            set
            {
                if (value != _height)
                {
                    _height = value;
                    OnChange(COL_HEIGHT);
                }
            }
        }

        /// <summary>
        /// TypeOpen
        /// </summary>
        [NotNull]
        public string TypeOpen
        {
            get { return _typeOpen; }

            set
            {
                if (value != _typeOpen)
                {
                    _typeOpen = value;
                    OnChange(COL_TYPE);
                }
            }
        }

        #endregion Getter and Setters

        #region Columns names

        /// <summary>
        /// These values are used both as column names in the list model and as the change names
        /// passed to OnChange.
        /// </summary>
        public const string COL_ID = "ID";
        public const string COL_QTY = "Qty";
        public const string COL_LENGTH = "Length";
        public const string COL_HEIGHT = "Height";
        public const string COL_OPENS_INTO = "OpensInto";
        public const string COL_TYPE = "TypeOpen";

        #endregion Columns names
    }
}
