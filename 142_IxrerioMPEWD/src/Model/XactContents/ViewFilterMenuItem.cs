/*
 * Menu item that applies one filter by setting EDPL's ItemViewFilterOptions. IsActive compares
 * those options with _filter using == and stores nothing, so it raises no change on its own;
 * callers use UpdateActiveStatus after any filter change so bindings re-read it. Clicking sets the
 * filter and runs the change action only when the filter differs.
 */
using System;
using System.ComponentModel;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.XactContents
{
    public class ViewFilterMenuItem : IViewFilterMenuItem, INotifyPropertyChanged
    {
        [NotNull]
        private EDPL _edpl;
        [CanBeNull]
        protected FilterOptions _filter;
        private bool _isEnabled;

        [NotNull]
        private Action ViewFilterChangedAction { get; set; }

        [NotNull]
        public string DisplayText { get; private set; }

        [NotNull]
        public RelayCommand ClickCommand { get; private set; }

        [NotNull]
        public virtual bool IsActive
        {
            get
            {
                return _edpl.ItemViewFilterOptions == _filter;
            }
            // Writes are ignored; the value always comes from the comparison.
            set { }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                // Raises IsEnabled on every set, even when the value is unchanged.
                _isEnabled = value;
                OnChange("IsEnabled");
            }
        }

        public ViewFilterMenuItem([NotNull] EDPL edpl, [CanBeNull] FilterOptions filter, [NotNull] string displayText, [NotNull] Action viewFilterChangedAction)
        {
            _edpl = edpl;

            _filter = filter;

            DisplayText = displayText;

            ClickCommand = new RelayCommand(Click);

            ViewFilterChangedAction = viewFilterChangedAction;

            // Set last; no handler can be attached yet, so the change event reaches nobody.
            IsEnabled = true;
        }

        /// <summary>
        /// Clicking the already active item does nothing. A null _filter is a valid choice and
        /// clears the options to null. The action runs after the options are set, so it sees the
        /// new filter.
        /// </summary>
        private void Click()
        {
            if (_edpl.ItemViewFilterOptions != _filter)
            {
                _edpl.ItemViewFilterOptions = _filter;
                SysAction.RunAction(ViewFilterChangedAction);
            }
        }

        public void UpdateActiveStatus()
        {
            OnChange("IsActive");
        }

        private void OnChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
