using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>Navigation menubar item</summary>
    public class NavigationMenuBarItem : INavigationMenuBarItem, INotifyPropertyChanged
    {
        #region Public events

        /// <summary>Notification when the item is selected</summary>
        public Action<INavigationMenuBarItem> OnSelectedItemChanged;

        #endregion

        #region INotifyPropertyChanged notification

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>item title in the menubar</summary>
        public object Header { get; private set; }

        /// <summary>selected</summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Notify before calling the delegate so bindings already show the new state when
                // the handler runs.
                OnChange("IsSelected");
                // Only selection fires OnSelectedItemChanged; clearing IsSelected notifies
                // bindings and nothing else.
                if (value)
                {
                    // call delegate. do nothing if it is null.
                    OnSelectedItemChanged.RunAction(this);
                }
            }
        }
        private bool _isSelected;

        /// <summary>is a separator</summary>
        public bool IsSeparator { get { return false; } }

        /// <summary>subitems</summary>
        public ObservableCollection<INavigationMenuBarItem> Items { get; private set; }

        /// <summary>parent</summary>
        public INavigationMenuBarItem Parent { get; set; }

        /// <summary>popup state</summary>
        public bool IsExpanded { get { return _isExpanded; } set { _isExpanded = value; OnChange("IsExpanded"); } }
        private bool _isExpanded;

        /// <summary>context menu popup state</summary>
        public bool Visibility { get { return _isVisible; } set { _isVisible = value; OnChange("Visibility"); } }
        private bool _isVisible;

        #endregion

        #region Constructor

        /// <summary>Default constructor</summary>
        public NavigationMenuBarItem() : this(null)
        {
        }

        /// <summary>Constructor with their values</summary>
        public NavigationMenuBarItem(object header) : this(header, false)
        {
        }

        /// <summary>Constructor with their values</summary>
        public NavigationMenuBarItem(object header, bool isSelected) : this(header, isSelected, null)
        {
        }

        /// <summary>Constructor with their values</summary>
        public NavigationMenuBarItem(object header, bool isSelected, System.Collections.Generic.IEnumerable<INavigationMenuBarItem> items)
        {
            Header     = header;
            // Set before Items exists and before any handler can be attached, so
            // OnSelectedItemChanged is null here and a selected item built this way never reports
            // its selection.
            IsSelected = isSelected;
            // Items passed to the constructor are copied in before the CollectionChanged handler
            // is attached, so their Parent is set to this item explicitly below.
            Items = items != null ? new ObservableCollection<INavigationMenuBarItem>(items) : new ObservableCollection<INavigationMenuBarItem>();
            // From here on, every item added to Items gets this item as its Parent.
            Items.CollectionChanged += Items_CollectionChanged;
            foreach (INavigationMenuBarItem item in Items)
            {
                if (item != null)
                    item.Parent = this;
            }
        }

        #endregion

        #region Methods

        public void OnChange(string parameterName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(parameterName));
        }

        #endregion

        #region Event handlers

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removals and resets bring no NewItems, and the Parent of a removed item is left as
            // it was.
            if (e?.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    // Lets assign the parent to each item in the collection
                    // Beware! this sometimes can cause problems if you assign
                    // an item to other control that uses it as well, in that
                    // case we could use some sort of cloning feature for items
                    if (item is INavigationMenuBarItem item2)
                        item2.Parent = this;
                }
            }
        }

        #endregion
    }
}
