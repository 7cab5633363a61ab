/*
 * Holds one phone entry: a type label fixed at construction and a number that raises
 * PropertyChanged on every assignment, so bound views refresh.
 */
using Core.Sys;
using System.ComponentModel;


namespace Ixrerio.MP.Contact.Model
{
    public class PhoneItem : INotifyPropertyChanged
    {
        private string _phoneNumber;


        [NotNull]
        public string PhoneType { get; private set; }

        [NotNull]
        public string PhoneNumber { 
            get 
            { 
                return _phoneNumber;
            }
            set
            {
                _phoneNumber = value;
                OnChange("PhoneNumber");
            }
        }
        public PhoneItem([NotNull] string phoneTypeDisplay, [NotNull] string phoneNumber)
        {
            PhoneType = phoneTypeDisplay;
            // The number is set through the property, so OnChange runs here too; with no
            // subscribers yet, it does nothing.
            PhoneNumber = phoneNumber; 
        }
        public event PropertyChangedEventHandler PropertyChanged;

        void OnChange(string propName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propName));
        }
    }
}
