/*
 * Event arguments carrying a single integer ID, which handlers may also overwrite through the
 * setter.
 */
using System;

namespace Sketch.Interface
{
    public class ListItemEventArgs : EventArgs
    {
        private int _id;

        public ListItemEventArgs(int id)
        {
            _id = id;
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
