/*
 * Node in a change-notifying navigation menu tree, carrying a header, selection, expansion and
 * visibility flags, its child items and a settable parent.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Core.MP.Model
{
    public interface INavigationMenuBarItem : INotifyPropertyChanged
    {
        object Header { get; }
        bool IsSelected { get; set; }
        bool IsSeparator { get; }
        bool IsExpanded { get; set; }
        bool Visibility { get; set; }
        ObservableCollection<INavigationMenuBarItem> Items { get; }
        INavigationMenuBarItem Parent { get; set; }
    }
}
