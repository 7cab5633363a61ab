/*
 * Holds one editable row of a smart list of line items. Each cell value lives in a private field
 * and is exposed through a property whose setter raises OnChange with the matching column name,
 * but only when the value actually differs. The base SmartListRow reads cells generically through
 * GetColVal, which maps each COLUMN_ constant to its property, and identifies the row through
 * ColumnKeys, which names only the Key column. ModifyTypeEnum turns the stored modify-type string
 * into a nullable ViolationEditor value.
 */
using System;
using Ixrerio.Busi;
using Ixrerio.MP.QualityReviewWizard;
using Core.Data;

namespace Ixrerio.MP.EWD.Model
{
    public class ModifyItemSmartListRow : SmartListRow
    {
        #region Static Members

        /// <summary>
        /// Shared by every row and returned unchanged from ColumnKeys, so the Key column alone
        /// identifies a row, and every caller gets this same array instance.
        /// </summary>
        private static readonly string[] _keyColumns = new string[]
                                                       {
                                                           COLUMN_KEY
                                                       };

        #endregion

        #region Public Constants

        /// <summary>
        /// These names serve both as the argument to OnChange in the setters and as the cases in
        /// GetColVal, so a column's name must stay identical in both places.
        /// </summary>
        public const string COLUMN_ITEMNUM = "ItemNum";
        public const string COLUMN_CAT = "Cat";
        public const string COLUMN_SEL = "Sel";
        public const string COLUMN_ACT = "Act";
        public const string COLUMN_DESC = "Desc";
        public const string COLUMN_QTY = "Qty";
        public const string COLUMN_UNIT = "Unit";
        public const string COLUMN_KEY = "Key";
        public const string COLUMN_MODIFY_TYPE = "ModifyType";
        public const string COLUMN_UNIT_COST = "UnitCost";
        public const string COLUMN_COVERAGE = "Coverage ";
        public const string COLUMN_ROOM = "Room";
        #endregion

        #region Private Data

        /// <summary>
        /// Backing fields for the public properties; the constructor writes them directly, while
        /// later edits go through the setters so that changes are reported.
        /// </summary>
        private int _itemNum;
        private string _cat;
        private string _sel;
        private string _act;
        private string _desc;
        private double _qty;
        private string _unit;
        private int _key;
        private string _modifyType;
        private string _unitCost;
        private string _coverage;
        private string _room;
        #endregion

        #region Constructors

        /// <summary>
        /// Assigns every field directly rather than through the properties, so building a row
        /// raises no OnChange notifications; the parameter order (modifyType, roomDisplay, key,
        /// itemNum, ...) differs from the order of the fields.
        /// </summary>
        public ModifyItemSmartListRow(string modifyType, string roomDisplay, int key, int itemNum, string cat, string sel, string act, string desc, double qty, string unit, string unitCost, string coverage)
        {
            _modifyType = modifyType; //Corresponds to enum;  do not localize string
            _room = roomDisplay; // Corresponds to language setting
            _key = key;
            _itemNum = itemNum;
            _cat = cat;
            _sel = sel;
            _act = act;
            _desc = desc;
            _qty = qty;
            _unit = unit;
            _unitCost = unitCost;
            _coverage = coverage;
        }

        #endregion

        #region Public Properties
        public int ItemNum
        {
            get
            {
                return _itemNum;
            }
            // The string and int setters compare with != before assigning, so reassigning an equal
            // value, including null over null, raises nothing; for strings, != compares contents,
            // not references.
            set
            {
                if (value != _itemNum)
                {
                    _itemNum = value;
                    OnChange(COLUMN_ITEMNUM);
                }
            }
        }

        public string Cat
        {
            get
            {
                return _cat;
            }
            set
            {
                if (value != _cat)
                {
                    _cat = value;
                    OnChange(COLUMN_CAT);
                }
            }
        }

        public string Sel
        {
            get
            {
                return _sel;
            }
            set
            {
                if (value != _sel)
                {
                    _sel = value;
                    OnChange(COLUMN_SEL);
                }
            }
        }

        public string Act
        {
            get
            {
                return _act;
            }
            set
            {
                if (value != _act)
                {
                    _act = value;
                    OnChange(COLUMN_ACT);
                }
            }
        }

        public string Desc
        {
            get
            {
                return _desc;
            }
            set
            {
                if (value != _desc)
                {
                    _desc = value;
                    OnChange(COLUMN_DESC);
                }
            }
        }

        public double Qty
        {
            get
            {
                return _qty;
            }
            set
            {
                // Doubles are compared through SysMath.CompareDoubles instead of !=, and only a
                // nonzero result counts as a change worth storing and reporting.
                if (Core.Sys.SysMath.CompareDoubles(value, _qty) != 0)
                {
                    _qty = value;
                    OnChange(COLUMN_QTY);
                }
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                if (value != _unit)
                {
                    _unit = value;
                    OnChange(COLUMN_UNIT);
                }
            }
        }

        public int Key
        {
            get
            {
                return _key;
            }
            set
            {
                // Changing Key changes the value in the row's only key column as named by
                // ColumnKeys, and with it how this row is identified.
                if (value != _key)
                {
                    _key = value;
                    OnChange(COLUMN_KEY);
                }
            }
        }
        public string ModifyType
        {
            get
            {
                return _modifyType;
            }
            set
            {
                if (value != _modifyType)
                {
                    _modifyType = value;
                    OnChange(COLUMN_MODIFY_TYPE);
                }
            }
        }
        public string UnitCost
        {
            get
            {
                return _unitCost;
            }
            set
            {
                if (value != _unitCost)
                {
                    _unitCost = value;
                    OnChange(COLUMN_UNIT_COST);
                }
            }
        }
        public string Coverage
        {
            get
            {
                return _coverage;
            }
            set
            {
                if (value != _coverage)
                {
                    _coverage = value;
                    OnChange(COLUMN_COVERAGE);
                }
            }
        }
        public string Room
        {
            get
            {
                return _room;
            }
            set
            {
                if (value != _room)
                {
                    _room = value;
                    OnChange(COLUMN_ROOM);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Passes the stored string to Violation.ConvertToViolationEditorEnum and returns its
        /// result unchanged; the result type is nullable, so callers must handle a missing value.
        /// </summary>
        public ViolationEditor? ModifyTypeEnum()
        {
            return Violation.ConvertToViolationEditorEnum(_modifyType);
        }

        #endregion

        #region SmartListRow Implementation

        /// <summary>
        /// Maps a column name to the current property value, boxing the int and double columns; a
        /// null name or one matching no COLUMN_ constant exactly (the match is case-sensitive)
        /// throws ArgumentException naming the parameter columnName.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COLUMN_ITEMNUM:
                    return ItemNum;

                case COLUMN_CAT:
                    return Cat;

                case COLUMN_SEL:
                    return Sel;

                case COLUMN_ACT:
                    return Act;

                case COLUMN_DESC:
                    return Desc;

                case COLUMN_QTY:
                    return Qty;

                case COLUMN_UNIT:
                    return Unit;

                case COLUMN_KEY:
                    return Key;

                case COLUMN_MODIFY_TYPE:
                    return ModifyType;

                case COLUMN_UNIT_COST:
                    return UnitCost;

                case COLUMN_COVERAGE:
                    return Coverage;

                case COLUMN_ROOM:
                    return Room;

                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }
        #endregion

        #region SmartListRow Overrides

        /// <summary>
        /// Returns the shared static array itself rather than a copy.
        /// </summary>
        public override string[] ColumnKeys
        {
            get
            {
                return _keyColumns;
            }
        }
        #endregion
    }
}
