/*
 * Property-change notifier that exposes OnChange publicly; propertyName may be null.
 */
namespace Core.Sys
{
    using JetBrains.Annotations;
    using System.ComponentModel;

    public interface INotifyPropertyChangedHandler : INotifyPropertyChanged
    {
        void OnChange([UsedImplicitly, CanBeNull]string propertyName);
    }
}
