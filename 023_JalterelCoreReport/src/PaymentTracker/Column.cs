/*
 * Holds the layout of one payment tracker column: its name, width, height and left position,
 * whether it may be resized and whether it is printed. Every property is freely settable, and
 * nothing is validated.
 */
namespace Jalterel.Core.Report.PaymentTracker
{
    internal class Column
    {
        private bool _sizable;
        private float _width;
        private float _left;
        private float _height;
        private string _name;
        /// <summary>
        /// Columns print unless a caller turns this off.
        /// </summary>
        private bool _printColumn = true;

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

        /// <summary>
        /// The constructor does not set this, so it stays 0 until a caller positions the column.
        /// </summary>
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
