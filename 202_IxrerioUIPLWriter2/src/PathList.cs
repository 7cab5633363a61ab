#region using
using System;
using System.Collections.Generic;
using Ixrerio.UI.PLControls;
#endregion


namespace Ixrerio.UI.PLWriter2
{
    #region NodeInfo
    struct NodeInfo
    {
        public string _label;
        public int    _level;
        public ScreenType  _scr;

        public NodeInfo(string label, int level, ScreenType scr)
        {
            _label = label;
            _level = level;
            _scr   = scr;
        }
    }
    #endregion

    #region PathList class
    /// <summary>
    /// Address list (stack) for the path controller.
    /// </summary>
    public class PathList
    {
        /// <summary>
        /// This is also the cap: PushPath drops the oldest entry when Count reaches Capacity, so
        /// Capacity stays 16.
        /// </summary>
        private const int DEFAULT_CAPACITY = 16;
        private List<PLPath> _paths;

        #region Constructor

        public PathList()
        {
            _paths = new List<PLPath>(PathList.DEFAULT_CAPACITY);
        }

        #endregion

        #region Public methods

        public int Count
        {
            get { return _paths.Count;}
        }

        /// <summary>
        /// Out-of-range indices, negative included, return the newest entry; on an empty list the
        /// indexer throws.
        /// </summary>
        public PLPath GetPath(int idx)
        {
            int i = idx;

            if ((i < 0) || (i >= _paths.Count))
                i = _paths.Count - 1;

            return (PLPath)_paths[i];
        }

        /// <summary>
        /// A negative index means the newest entry; an index at or past Count returns false and
        /// adds nothing.
        /// </summary>
        public bool SetPath(int idx, PLPath path)
        {
            int i = idx;

            if (i < 0)
                i = _paths.Count - 1;

            if (i >= _paths.Count)
                return false;

            _paths[i] = path;

            return true;
        }

        /// <summary>
        /// Push a path onto the end of the list.  If the array is full when this call is made,
        /// the first entry in the list is removed & the remaining elements "moved" up.
        /// </summary>
        /// <param name="path">The path to be pushed.</param>
        public void PushPath(PLPath path)
        {
            // For example, the 17th push removes the first one pushed and shifts the rest down by
            // one.
            if (_paths.Count >= _paths.Capacity)
                _paths.RemoveAt(0);

            _paths.Add(path);
        }

        /// <summary>
        /// Returns null rather than throwing when empty; Peek does the same without removing.
        /// </summary>
        public PLPath PopPath()
        {
            PLPath path = null;

            if (_paths.Count > 0)
            {
                path = (PLPath)_paths[_paths.Count - 1];
                _paths.RemoveAt(_paths.Count - 1);
            }

            return path;
        }

        public PLPath Peek()
        {
            PLPath path = null;

            if (_paths.Count > 0)
                path = (PLPath)_paths[_paths.Count - 1];

            return path;
        }

        public void Clear()
        {
            _paths.Clear();
        }

        #endregion
    }

    #endregion
}
