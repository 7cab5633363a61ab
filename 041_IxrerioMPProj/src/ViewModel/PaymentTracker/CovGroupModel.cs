/*
 * Wraps a PTUICovGroup so a bound view can toggle its Selected flag. The setter writes straight
 * through to the wrapped object and raises PropertyChanged, while Description is a fixed label
 * supplied at construction.
 */
namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.PaymentTracker;
    using Ixrerio.Data.ProjDoc;
    using Core.MP.Model;
    using Ixrerio.Data.Res;
    using System.ComponentModel;

    public class CovGroupModel : INotifyPropertyChanged
    {
        [NotNull]
        private readonly PTUICovGroup _source;

        public CovGroupModel([NotNull] PTUICovGroup s, string desc)
        {
            _source = s;
            Description = desc;
        }

        public bool Selected 
        {
            // Selected keeps no copy of its own, so changes made to the wrapped object elsewhere
            // are read here but raise no notification.
            get { return _source.Selected; }
            set { _source.Selected = value; OnChange("Selected"); }
        }

        public string Description { get; private set; }

        private void OnChange(string property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
