using System;
using System.Collections.Generic;

namespace Core.Data.Estimation
{
    #region SkPropItem

    /// <summary>
    /// This class represents an item in the SK database. It is used
    /// for populating a tree display of database items, either in a
    /// selection dialog or in a selection window.
    /// </summary>
    public class SkPropItem
    {
        /// <summary>
        /// The item code shown to the user is held apart from the real code, so the two may differ.
        /// </summary>
        public string DispItemCode
        {
            get { return _dispItemCode; }
        }

        public string RealItemCode
        {
            get { return _realItemCode; }
        }

        public string DispDesc
        {
            get { return _dispDesc; }
        }

        public int Class
        {
            get { return _cls; }
        }

        public int Group
        {
            get { return _grp; }
        }

        public Dictionary<string, string> Props
        {
            get { return _props; }
        }

        /// <summary>
        /// Stores the props dictionary by reference; later changes to it by the caller show through
        /// Props.
        /// </summary>
        public SkPropItem(string realItemCode, string dispItemCode, string dispDesc, int cls, int grp, Dictionary<string, string> props)
        {
            _realItemCode = realItemCode;
            _dispItemCode = dispItemCode;
            _dispDesc = dispDesc;
            _cls = cls;
            _grp = grp;
            _props = props;
        }

        private string _dispItemCode;
        private string _realItemCode;
        private string _dispDesc;
        private int _cls;
        private int _grp;
        private Dictionary<string, string> _props;
    };

    #endregion

    #region SkItemSelectedEventArgs

    /// <summary>
    /// Event arguments for the ItemSelected event eminating from the Framework.
    /// </summary>
    public class SkItemSelectedEventArgs : EventArgs
    {
        // Constructors
        public SkItemSelectedEventArgs(SkPropItem item)
        {
            // With this overload DblClick stays false.
            _item = item;
        }

        /// <summary>
        /// Set dblClick to true when the item was picked by a double click rather than a single
        /// selection.
        /// </summary>
        public SkItemSelectedEventArgs(SkPropItem item, bool dblClick)
        {
            _item = item;
            _dblClick = dblClick;
        }

        // Public methods
        public SkPropItem Item
        {
            get
            {
                return _item;
            }
        }

        public bool DblClick
        {
            get
            {
                return _dblClick;
            }
        }

        private SkPropItem _item;
        private bool _dblClick = false;
    };

    #endregion
}
