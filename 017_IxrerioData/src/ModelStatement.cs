/*
 * A name-and-detail pair marked for data-contract serialization. It raises PropertyChanged with
 * the property's name on every set, including when the value is unchanged.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ixrerio.Data
{
    [DataContract]
    public class ModelStatement : INotifyPropertyChanged
    {
        private string _name;
        private string _detail;

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnChange("Name");
            }
        }

        [DataMember]
        public string Detail
        {
            get { return _detail; }
            set
            {
                _detail = value;
                OnChange("Detail");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnChange(string propName)
        {
            // Copies the event to a local so that a handler removed between the null check and the
            // call cannot lead to invoking null.
            var handler = PropertyChanged;
            if(handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
