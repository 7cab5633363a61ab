/*
 * Represents a fixed separator entry in a navigation menu bar: it has no header or subitems,
 * reports IsSeparator true, and its IsSelected setter discards every value so it always reads
 * false. Only IsExpanded, Visibility and Parent hold state.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Core.MP.Model
{
    /// <summary>
    /// NavMenuBarSeparatorItem
    /// </summary>
    public class NavigationMenuBarSeparatorItem : INavigationMenuBarItem, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Properties

        /// <summary>Header</summary>
        public object Header { get { return null; } }

        /// <summary>Selected</summary>
        public bool IsSelected { get { return false; } set { } }

        /// <summary>Is Separator</summary>
        public bool IsSeparator { get { return true; } }

        /// <summary>Is Expanded</summary>
        public bool IsExpanded { get; set; }

        /// <summary>Is Visible</summary>
        public bool Visibility { get; set; }

        /// <summary>Items</summary>
        public ObservableCollection<INavigationMenuBarItem> Items { get { return null; } }

        /// <summary>Parent</summary>
        public INavigationMenuBarItem Parent { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Raises PropertyChanged for the given name; no property in this class calls it, so its
        /// setters notify nothing unless a caller does.
        /// </summary>
        public void OnChange(string parameterName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(parameterName));
        }

        #endregion
    }
}
