using System;
using System.Windows;
using Core.Sys;

namespace Core.UI
{
    /// <summary>
    /// Plain mutable holder with public fields and no validation; Tag and ItemType may be null and
    /// Answer defaults to zero until set.
    /// </summary>
    public class PickListAnswer
    {
        public string Tag;
        public int Answer;
        public string ItemType;
    }
    /// <summary>
    /// Event thrown when a picklist is updated
    /// </summary>
    public class PicklistChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so the tag is fixed at construction; a null tag is stored as given.
        /// </summary>
        private readonly string _tag;
        
        /// <summary>
        /// Create new event arg
        /// </summary>
        public PicklistChangedEventArgs(string tag)
        {
            _tag = tag;
        }
        /// <summary>
        /// Tag name of field which changed
        /// </summary>
        public string Tag
        {
            get
            {
                return _tag;
            }
        }
    }
}
