/*
 * Bindable heading-and-description pair. Each setter stores the value and then raises
 * PropertyChanged with that property's name, even when the new value equals the old one.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
    using System.ComponentModel;

    using Core.Sys;

    public class Remark : INotifyPropertyChanged
    {
        #region Public Properties

        private string _heading;
        public string Heading
        {
            get
            {
                return _heading;
            }
            set
            {
                _heading = value;
                // The name passed must match the property name exactly, or bound controls will not
                // refresh.
                OnPropertyChanged("Heading");
            }
        }

        private string _description;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a public property with in this class has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        #endregion // Events

        #region Methods

        /// <summary>
        /// Call this method to stimulate the update of the bound controls
        /// </summary>
        public void OnPropertyChanged([NotNull] string propertyName)
        {
            // The delegate is copied to a local, so a handler unsubscribing between the null check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = (PropertyChangedEventHandler)PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion //Method
    }
}
