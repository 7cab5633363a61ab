/*
 * Wraps an optional PhotoObject for display in a list, passing through its taker, title and
 * provider ID. Refresh raises PropertyChanged with an empty property name, which WPF binding
 * treats as "all properties changed", so bound views re-read every value at once.
 */
namespace Ixrerio.MP.Proj.Model.UI
{
    using System.ComponentModel;
    using Ixrerio.Busi;
    using Core.Sys;

    public class PhotoListObject : INotifyPropertyChanged
    {
        public PhotoListObject([CanBeNull]PhotoObject photoObject)
        {
            PhotoObject = photoObject;
        }

        #region Properties

        [CanBeNull]
        public PhotoObject PhotoObject { get; private set; }

        public string TakenBy
        {
            // With no photo, TakenBy gives null while Title gives an empty string.
            get { return PhotoObject == null ? null : PhotoObject.TakenBy; }
        }

        public string Title
        {
            get { return PhotoObject == null ? string.Empty : PhotoObject.Title; }
        }

        public string ProviderID
        {
            get { return PhotoObject.ProviderID; }
            set { PhotoObject.ProviderID = value; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Methods

        private void OnChange([CanBeNull] string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region Public Methods

        public void Refresh()
        {
            // An empty name tells listeners that every property may have changed, rather than one
            // named property.
            OnChange(string.Empty);
        }

        #endregion
    }
}
