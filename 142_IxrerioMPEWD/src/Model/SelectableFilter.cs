/*
 * Pairs a Filter with its display text, plus tag type and tag name. It adds one observable flag,
 * IsSelectable, that bindings can follow through PropertyChanged. Text, Filter and the tag
 * properties are plain auto-properties and raise no notification.
 */
using System.ComponentModel;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using static Ixrerio.Busi.EstimateData.FilterOptions;

namespace Ixrerio.MP.EWD.Model
{

    public class SelectableFilter : INotifyPropertyChanged
    {

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        public bool IsSelectable
        {
            get { return _isSelectable; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _isSelectable = value;
                OnChange("IsSelectable");
            }
        }

        public Filter Filter { get; set; }
        public string Text { get; set; }

        #endregion Properties

        #region Ctor

        public SelectableFilter(Filter filter, string text)
        {
            // A new filter starts out selectable.
            _isSelectable = true;
            Text = text;
            Filter = filter;
        }

        #endregion Ctor

        #region Methods

        private void OnChange(string prop)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(prop));
        }

        #endregion Methods

        #region Fields

        private bool _isSelectable;

        #endregion Fields


        public TagTypeEnum TagType { get; set; }

        public string TagName { get; set; }
    }
}
