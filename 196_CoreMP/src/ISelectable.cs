/*
 * Change-notifying item that exposes a selected flag and a string value.
 */
using System.ComponentModel;


namespace Core.MP
{
    public interface ISelectable : INotifyPropertyChanged
    {
        bool ItemIsSelected { get; set; }
        string Value { get; set; }
    }
}
