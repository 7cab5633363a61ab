/*
 * Holds one item type for data binding: five properties that each store a value and raise a change
 * notification under the property's own name, a display string, and a shared comparer that treats
 * two item types as equal when their descriptions match.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Core.Data;

namespace Ixrerio.Busi.Search
{
    public class ItemTypeViewModel : ViewModelBase
    {
        private string _description;
        private decimal _typeID;
        private string _category;
        private string _selector;
        private bool _allDepts;

        /// <summary>
        /// Equality rests on Description alone, compared with string.Equals, which is ordinal and
        /// case-sensitive, so "Shoes" and "shoes" differ; GetHashCode hashes the same string so
        /// equal items get equal hash codes.
        /// </summary>
        private class ItemTypeViewModelComparer : IEqualityComparer<ItemTypeViewModel>
        {
            public bool Equals(ItemTypeViewModel x, ItemTypeViewModel y)
            {
                return x.Description.Equals(y.Description);
            }

            public int GetHashCode(ItemTypeViewModel obj)
            {
                return obj.Description.GetHashCode();
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;                
                // The notification fires on every assignment, even when the new value equals the
                // old one, so bound views refresh each time.
                RaisePropertyChanged("Description");
            }
        }

        public decimal TypeID
        {
            get
            {
                return _typeID;
            }
            set
            {
                _typeID = value;                
                RaisePropertyChanged("TypeID");
            }
        }

        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;                
                RaisePropertyChanged("Category");
            }
        }

        public string Selector
        {
            get
            {
                return _selector;
            }
            set
            {
                _selector = value;                
                RaisePropertyChanged("Selector");
            }
        }

        public bool AllDepts
        {
            get
            {
                return _allDepts;
            }
            set
            {
                _allDepts = value;                
                RaisePropertyChanged("AllDepts");
            }
        }

        public override string ToString()
        {
            // Category and Selector are joined with no separator, e.g. Description "Boots",
            // Category "F", Selector "07" gives "Boots (F07)".
            return String.Format("{0} ({1}{2})", Description, Category, Selector);
        }

        private static IEqualityComparer<ItemTypeViewModel> _compareByDescription;


        public static IEqualityComparer<ItemTypeViewModel> CompareByDescription
        {
            get
            {
                // The comparer is built on first access and the same instance is returned
                // afterwards.
                return _compareByDescription ?? (_compareByDescription = new ItemTypeViewModelComparer());
            }
        }
    }
}
