/*
 * Shows a bound collection of filter chips and exposes DismissCommand, which removes a given chip
 * from that collection. When no AutomationId has been set by the time the template is applied, the
 * control's Name is used instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Core.Sys.Windows;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.UI.ControlCenter
{
    /// <summary>
    /// Interaction logic for FilterItemControl.xaml
    /// </summary>
    public partial class FilterItemControl : UserControl
    {
        #region Dependency properties

        private static Type _controlType = typeof(FilterItemControl);

        private static readonly DependencyProperty FilterItemsProperty =
                DependencyProperty.Register(nameof(FilterItems), typeof(ObservableCollection<FilterChipItem>), _controlType);

        private static readonly DependencyProperty AutomationIdProperty =
            DependencyProperty.Register(nameof(AutomationId), typeof(string), _controlType, new UIPropertyMetadata(string.Empty));

        #endregion Dependency properties

        public FilterItemControl()
        {
            // Set before InitializeComponent so XAML bindings find a command already in place. The
            // property raises no change notification, so replacing it later would not reach those
            // bindings.
            DismissCommand = new RelayCommand<FilterChipItem>(RemoveFilter);

            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The registered default is an empty string, so an unset id falls back to Name while
            // an explicitly set id is kept.
            if (string.IsNullOrEmpty(AutomationId))
            {
                AutomationId = Name;
            }
        }

        public RelayCommand<FilterChipItem> DismissCommand { get; private set; }

        public ObservableCollection<FilterChipItem> FilterItems
        {
            get => (ObservableCollection<FilterChipItem>)GetValue(FilterItemsProperty);
            set => SetValue(FilterItemsProperty, value);
        }

        public string AutomationId
        {
            get => (string)GetValue(AutomationIdProperty);
            set => SetValue(AutomationIdProperty, value);
        }

        private void RemoveFilter(FilterChipItem item)
        {
            // A null collection or chip is ignored. A chip not in the collection leaves it
            // unchanged, since Remove then returns false.
            if (FilterItems != null && item != null)
            {
                FilterItems.Remove(item);
            }
        }
    }
}
