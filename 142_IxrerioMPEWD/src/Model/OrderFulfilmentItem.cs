using System.ComponentModel;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// One estimate item of the chosen retailer in the order fulfilment list. A change of Selected
    /// is raised so the model can keep the totals in step.
    /// </summary>
    public class OrderFulfilmentItem : INotifyPropertyChanged
    {
        private bool _selected;

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                OnChange("Selected");
            }
        }

        public string ItemDescription { get; set; }

        public double Total { get; set; }

        public double Tax { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnChange(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
