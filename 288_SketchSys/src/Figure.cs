using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
    [Serializable]
    public class Figure
    {
        /// <summary>
        /// Items keep the order they were added in; the index lookup throws for an index out of
        /// range.
        /// </summary>
        List<PathItem> _pathItems = new List<PathItem>(1 /* most figures are only gonna have one thing in them (ie, line, curve, etc) */);
        
        /// <summary>
        /// Add the path item to the end of the figure
        /// </summary>
        public void Add(PathItem pathItem)
        {
            _pathItems.Add(pathItem);
        }

        /// <summary>
        /// Clears the figure
        /// </summary>
        public void Clear()
        {
            _pathItems.Clear();
        }

        public int Count
        {
            get { return _pathItems.Count; }
        }

        public PathItem this[int index]
        {
            get { return _pathItems[index]; }
        }

    }
}
