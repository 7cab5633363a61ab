/*
 * Bindable loss line item: each setter stores its value and then raises PropertyChanged with the
 * property's name, even when the value is unchanged.
 */
using System.ComponentModel;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class EstimateLossItem : INotifyPropertyChanged
    {
        private string _itemDesc;
        private double _insurance;
        private double _estimatedLoss;

        public string ItemDesc { get { return _itemDesc; } set { _itemDesc = value; OnChange("ItemDesc"); } }
        public double Insurance { get { return _insurance; } set { _insurance = value; OnChange("Insurance"); } }
        public double EstimatedLoss { get { return _estimatedLoss; } set { _estimatedLoss = value; OnChange("EstimatedLoss"); } }

        #region Mandatory boilerplate code for INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnChange(string propName) //Doesn't use the LINQ
        {
            // The local copy keeps a handler removed between the null check and the call from
            // causing a null invocation.
            PropertyChangedEventHandler propChanged = PropertyChanged;
            if (propChanged != null)
                propChanged(this, new PropertyChangedEventArgs(propName));
        }
        #endregion
    }
}
