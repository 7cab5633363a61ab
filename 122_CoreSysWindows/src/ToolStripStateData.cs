using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
    /// <summary>   
    /// Class stores all the persisted ToolStrip state data. Converts from the saved string to a name-value
    /// pair dictionary.
    /// </summary>
    public class ToolStripStateData
    {
        #region Ctor/Dtor
        /// <summary>
        /// Constructor used to set default values.
        /// </summary>
        public ToolStripStateData()
        {
            _table = new Dictionary<string, string>(TABLE_ENTRIES);
            _table[XSTR] = "3";
            _table[YSTR] = "3";
            _table[WIDTH] = "100";
            _table[HEIGHT] = "25";
            _table[NAME] = string.Empty;
            _table[SIDE] = "0";
            _table[VISIBLE] = "true";
        }

        /// <summary>
        /// Constructor with state persisted string
        /// </summary>
        /// <param name="data">state persisted string.</param>
        public ToolStripStateData(string data)
        {
            _table = XactDoc.GetDictFromNameValStr(data);
            // try to get the x value. if not, set the default.
            string current;
            if (!_table.TryGetValue(XSTR, out current))
            {
                _table[XSTR] = "3";
            }

            // Try to get the y value. if not, set the default.
            if (!_table.TryGetValue(YSTR, out current))
            {
                _table[YSTR] = "3";
            }

            // Try to get the width value. If not, set the default.
            if (!_table.TryGetValue(WIDTH, out current))
            {
                _table[WIDTH] = "100";
            }

            // Try to get the height value. If not, set the default.
            if (!_table.TryGetValue(HEIGHT, out current))
            {
                _table[HEIGHT] = "25";
            }

            // Try to get the name value. If not, set the default.
            if (!_table.TryGetValue(NAME, out current))
            {
                _table[NAME] = string.Empty;
            }

            // Try to get the side value. If not, set the default
            if (!_table.TryGetValue(SIDE, out current))
            {
                _table[SIDE] = "0";
            }

            // Try to get the visible vaue. If not, set the default.
            if (!_table.TryGetValue(VISIBLE, out current))
            {
                _table[VISIBLE] = "true";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Converts the data to the string type
        /// </summary>
        /// <returns>The data as Name-Value string</returns>
        public override string ToString()
        {
            return XactDoc.GetNameValStrFromDict(_table);
        }
        #endregion

        #region Private Data
        private Dictionary<string, string> _table = null;
        private const string XSTR = "x";
        private const string YSTR = "y";
        private const string WIDTH = "width";
        private const string HEIGHT = "height";
        private const string NAME = "name";
        private const string SIDE = "side";
        private const string VISIBLE = "visible";
        private const int TABLE_ENTRIES = 7;
        #endregion

        #region Enum Members
        /// <summary>
        /// Side
        /// </summary>
        public enum ContainerSide 
        {
            /// <summary>
            /// Top side
            /// </summary>
            Top,
            /// <summary>
            /// Bottom side
            /// </summary>
            Bottom,
            /// <summary>
            /// Left side.
            /// </summary>
            Left,
            /// <summary>
            /// Right side.
            /// </summary>
            Right,
            /// <summary>
            /// Unknown side.
            /// </summary>
            Unknown
        } ;

        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets the x.
        /// </summary>
        /// <value>The x.</value>
        public int X
        {
            get { return int.Parse(_table[XSTR]); }
            set { _table[XSTR] = value.ToString(); }
        }

        /// <summary>
        /// Gets or sets the y.
        /// </summary>
        /// <value>The y.</value>
        public int Y
        {
            get { return int.Parse(_table[YSTR]); }
            set { _table[YSTR] = value.ToString(); }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public int Width
        {
            get { return int.Parse(_table[WIDTH]); }
            set { _table[WIDTH] = value.ToString(); }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public int Height
        {
            get { return int.Parse(_table[HEIGHT]); }
            set { _table[HEIGHT] = value.ToString(); }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _table[NAME]; }
            set { _table[NAME] = value; }
        }

        /// <summary>
        /// Gets or sets the side.
        /// </summary>
        /// <value>The side.</value>
        public ContainerSide Side
        {
            get { return (ContainerSide)int.Parse(_table[SIDE]); }
            set { _table[SIDE] = ((int)value).ToString(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ToolStripStateData"/> is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool Visible
        {
            get { return bool.Parse(_table[VISIBLE]); }
            set { _table[VISIBLE] = value.ToString(); }
        }
        #endregion
    }
}
