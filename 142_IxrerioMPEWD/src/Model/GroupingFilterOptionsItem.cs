/*
 * Holds one checklist entry: a required, non-empty description paired with a tick. It tells bound
 * views through PropertyChanged whenever either value is assigned, including during construction.
 */
using System;
using System.ComponentModel;

using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class GroupingFilterOptionsItem : INotifyPropertyChanged
    {
        // classes
        private const string PROPERTY_NAME_DESCRIPTION = "Description";
        private const string PROPERTY_NAME_IS_FILTERED = "IsFiltered";

        // instance variables
        [NotNull] private string _description;
        private bool _isFiltered;


        // properties
        [NotNull]
        public string Description
        {
            get { return _description; }
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged.
                _description = value;
                OnPropertyChanged(PROPERTY_NAME_DESCRIPTION);
            }
        }
        public bool IsFiltered
        {
            get { return _isFiltered; }
            set
            {
                _isFiltered = value;
                OnPropertyChanged(PROPERTY_NAME_IS_FILTERED);
            }
        }

        // constructors
        public GroupingFilterOptionsItem(string description, bool isFiltered)
        {
            // An empty string is rejected too, still as ArgumentNullException.
            if (String.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }

            Description = description;
            IsFiltered = isFiltered;
        }
        public GroupingFilterOptionsItem(GroupingFilterOptionsItem original)
        {
            if (original == null)
            {
                throw new ArgumentNullException("original");
            }

            // The new item's PropertyChanged starts with no handlers; those attached to original
            // are not carried over.
            Description = original.Description;
            IsFiltered = original.IsFiltered;
        }


        // methods
        public GroupingFilterOptionsItem Clone()
        {
            return new GroupingFilterOptionsItem(this);
        }

        // property changed implementation
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the check and the call cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
