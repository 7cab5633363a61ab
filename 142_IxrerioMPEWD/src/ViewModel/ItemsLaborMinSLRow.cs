/*
 * Holds one row of the line item smart list: item number, category, selector, activity,
 * description, quantity, hidden key, room and sketch flag. The constructor sets all fields without
 * notifications. After that, each property setter raises a change named by the matching column
 * constant, but only when the value really changes. GetColVal maps the same column names to
 * values, and ColumnKeys names Key as the column that identifies a row.
 */
namespace Ixrerio.MP.EWD.ViewModel
{
   using Core.Data;
   using Core.Sys;

    public class ItemsLaborMinSLRow : SmartListRow
    {
        #region Constants

        /// <summary>
        /// Returned by ColumnKeys; being static, the one array is shared by every row.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { "Key" };

        /// <summary>
        /// These must spell exactly the column names the view model registers.
        /// </summary>
        public const string COLUMN_ITEMNUM = "ItemNum";
        public const string COLUMN_CAT = "Cat";
        public const string COLUMN_SEL = "Sel";
        public const string COLUMN_ACT = "Act";
        public const string COLUMN_DESC = "Desc";
        public const string COLUMN_QTY = "Qty";
        public const string COLUMN_KEY = "Key";
        public const string COLUMN_ROOM = "Room";
        public const string COLUMN_SKETCH = "Sketch";

        #endregion

        private int _itemNum;
        private string _cat;
        private string _sel;
        private string _act;
        private string _desc;
        private double _qty;
        /// <summary>
        /// The item id from the estimate data; the view model reads it back to reload the item for
        /// editing.
        /// </summary>
        private int _key;
        private string _room;
        private bool _sketch;

        #region Constructor

        /// <summary>
        /// Assigns the fields directly, so building a row raises no change notifications.
        /// </summary>
        public ItemsLaborMinSLRow(string roomDisplay, int key, int itemNum, string cat, string sel, string act, string desc, double qty, bool isSketch)
        {
            _room = roomDisplay;
            _key = key;
            _itemNum = itemNum;
            _cat = cat;
            _sel = sel;
            _act = act;
            _desc = desc;
            _qty = qty;
            _sketch = isSketch;
        }

        #endregion

        #region Properties

        public int ItemNum
        {
            get { return _itemNum; }
            set
            {
                if (value != _itemNum)
                {
                    _itemNum = value;
                    // The column constant doubles as the property name, since both are spelled the
                    // same.
                    this.OnChange(COLUMN_ITEMNUM);
                }
            }
        }

        public string Cat
        {
            get { return _cat; }
            set
            {
                if (value != _cat)
                {
                    _cat = value;
                    this.OnChange(COLUMN_CAT);
                }
            }
        }

        public string Sel
        {
            get { return _sel; }
            set
            {
                if (value != _sel)
                {
                    _sel = value;
                    this.OnChange(COLUMN_SEL);
                }
            }
        }

        public string Act
        {
            get { return _act; }
            set
            {
                if (value != _act)
                {
                    _act = value;
                    this.OnChange(COLUMN_ACT);
                }
            }
        }

        public string Desc
        {
            get { return _desc; }
            set
            {
                if (value != _desc)
                {
                    _desc = value;
                    this.OnChange(COLUMN_DESC);
                }
            }
        }

        public double Qty
        {
            get { return _qty; }
            set
            {
                //We don't need an exact match (not possible with a double) so we round to 2 places
                if (SysMath.CompareDoubles(value, _qty) != 0)
                {
                    _qty = value;
                    this.OnChange(COLUMN_QTY);
                }
            }
        }

        public int Key
        {
            get { return _key; }
            set
            {
                if (value != _key)
                {
                    _key = value;
                    this.OnChange(COLUMN_KEY);
                }
            }
        }

        public string Room
        {
            get { return _room; }
            set
            {
                if (value != _room)
                {
                    _room = value;
                    this.OnChange(COLUMN_ROOM);
                }
            }
        }

        public bool Sketch
        {
            get { return _sketch; }
            set
            {
                if (value != _sketch)
                {
                    _sketch = value;
                    this.OnChange(COLUMN_SKETCH);
                }
            }
        }
        #endregion

        /// <summary>
        /// Names are matched exactly and case-sensitively, and any other name throws
        /// ArgumentException. Key comes back as a boxed int, which the view model turns into a
        /// string and then parses again.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            string name = columnName;

            switch (name)
            {
                case COLUMN_ITEMNUM: return this.ItemNum;
                case COLUMN_CAT: return this.Cat;
                case COLUMN_SEL: return this.Sel;
                case COLUMN_ACT: return this.Act;
                case COLUMN_DESC: return this.Desc;
                case COLUMN_QTY: return this.Qty;
                case COLUMN_KEY: return this.Key;
                case COLUMN_ROOM: return this.Room;
                case COLUMN_SKETCH: return this.Sketch;
                default: throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        //COM_806: Indicate the column key for the item Dictionary
        public override string[] ColumnKeys
        {
            // Tells the list which column identifies a row.
            get { return _keyColumns; }
        }
    }
}
