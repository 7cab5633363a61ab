/*
 * One row of the choose-item list: an item ID plus display category, selection, activity,
 * description and extended price. Each setter writes its field only when the value differs and
 * then calls OnChange with that column's name. GetColVal maps the same names back to values, so
 * these constants must match the column names that the list model declares.
 */
using System;
using System.Data.SqlClient;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.MP.Proj.Model {
	public class ChooseItemFromRoomRow : SmartListRow {
        /// <summary>
        /// ID_COL is the only key column, so a row's identity for selection is its integer ID.
        /// </summary>
        internal const string ID_COL = "ID";
        private int _id;
        internal const string CAT_COL = "Cat";
        private string _cat;
        internal const string SEL_COL = "Sel";
        private string _sel;
        internal const string ACT_COL = "Act";
        private string _act;
        internal const string DESC_COL = "Description";
        private string _desc;
        internal const string PRICE_COL = "Price";
        private double _price;

        // construction
        //
        public ChooseItemFromRoomRow(int id, string cat, string sel, string act, string desc, double price) {
            _id = id;
            _cat = cat;
            _sel = sel;
            _act = act;
            _desc = desc;
            _price = price;
        }

        // properties
        //
        public int ID {
            get {
                return _id;
            }
            set {
                // Setting the same value again raises no change notification.
                if (value != _id) {
                    _id = value;
                    OnChange(ID_COL);
                }
            }
        }
        public string Cat {
            get {
                return _cat;
            }
            set {
                // String != compares by value, so an equal but separate string instance raises no
                // OnChange, while null and empty count as different.
                if (value != _cat) {
                    _cat = value;
                    OnChange(CAT_COL);
                }
            }
        }
        public string Sel {
            get {
                return _sel;
            }
            set {
                if (value != _sel) {
                    _sel = value;
                    OnChange(SEL_COL);
                }
            }
        }
        public string Act {
            get {
                return _act;
            }
            set {
                if (value != _act) {
                    _act = value;
                    OnChange(ACT_COL);
                }
            }
        }
        public string Description {
            get {
                return _desc;
            }
            set {
                if (value != _desc) { 
                    _desc = value;
                    OnChange(DESC_COL);
                }
            }
        }
        public double Price {
            get {
                return _price;
            }
            set {
                // Doubles are compared through SysMath.CompareDoubles instead of !=; only a
                // nonzero result counts as a change.
                if (SysMath.CompareDoubles(value, _price) != 0) {
                    _price = value;
                    OnChange(PRICE_COL);
                }
            }
        }

        /// <summary>
        /// Unknown names throw ArgumentException; the switch on strings is case-sensitive, so
        /// "price" does not match "Price".
        /// </summary>
        public override object GetColVal(string columnName) {
            switch (columnName) {
                case ID_COL:
                    return ID;
                case CAT_COL:
                    return Cat;
                case SEL_COL:
                    return Sel;
                case ACT_COL:
                    return Act;
                case DESC_COL:
                    return Description;
                case PRICE_COL:
                    return Price;
                default:
                    throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// One static array is shared by all rows and returned each time; its single ID entry is
        /// why selection keys are one-element object arrays.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { ID_COL };
        public override string[] ColumnKeys {
            get {
                return _keyColumns;
            }
        }

    }
}
