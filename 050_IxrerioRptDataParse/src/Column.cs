/*
 * Holds the layout of one report column: the label that also serves as its lookup name, its width,
 * its left offset, its header height, and whether it is sizable or printed. The constructor does
 * not take Left, so a new column has Left 0 until something assigns it.
 */
using Core.Rpt.Data;

namespace Ixrerio.Rpt.DataParse
{
    internal class Column
    {
        private bool _sizable;
        private float _width;
        private float _left;
        private float _height;
        private string _name;
        /// <summary>
        /// Defaults to true. PTPrintOverrideDeferredAmounts.AddColumnHeaders only counts columns
        /// with this flag set when it finds the tallest header height.
        /// </summary>
        private bool _printColumn = true;
        
        /// <summary>
        /// Height is the header label height. The override report compares it across columns, so
        /// the tallest one sets the height of the header band.
        /// </summary>
        internal Column(bool isSizable, string name, float width, float height)
        {
            _sizable = isSizable;
            _width = width;
            _name = name;
            _height = height;
        }
                                              
        internal bool Sizable
        {
            get
            {
                return _sizable;
            }
            set
            {
                _sizable = value;
            }
        }

        internal float Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }
                              
        internal float Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
            }
        }

        internal string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        internal float Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        internal bool PrintColumn
        {
            get
            {
                return _printColumn;
            }
            set
            {
                _printColumn = value;
            }
        }
    }
}
