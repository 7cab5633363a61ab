/*
 * Preference page where departments are chosen per country, with one department selector each for
 * USA, Canada, UK, Ireland and Netherlands and tabs tagged with country codes. Initialize gives
 * the presenter a callback that finds a country's tab, binds the page to the presenter and selects
 * the starting tab. While the control is loaded, every selector forwards department changes to the
 * presenter. Select All and Clear All act only on the selector for the tab currently shown.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Interaction logic for XactContentsOptionsView.xaml
    /// </summary>
    public partial class XactContentsOptionsView : ControlBase, IPreferencePageView<XactContentsSystemOptionsPresenter, XactContentsSystemOptionsModel>
    {
        /// <summary>
        /// Set in Initialize. The Loaded handler and the tab lookup both dereference it, so
        /// Initialize must run before the control loads.
        /// </summary>
        private XactContentsSystemOptionsPresenter _presenter;

        public XactContentsOptionsView()
        {
            InitializeComponent();
        }

        #region IViewControl

        public void Initialize([NotNull] XactContentsSystemOptionsPresenter presenter)
        {
            _presenter = presenter;
            // Lets the presenter turn a country into a tab index through the same search used for
            // the starting tab below.
            _presenter.FindCountryTabCallback = new XactContentsSystemOptionsPresenter.FindTabCallback(FindFirstEnabledCountryTab);
            presenter.Initialized();
            this.DataContext = _presenter;
            // The starting tab is USA for a USA product and UK otherwise. If that tab's country is
            // disabled, the search moves forward to the next enabled tab.
            _presenter.SelectedCountry = FindFirstEnabledCountryTab(_presenter.IsUSAProduct ? CountryType.USA : CountryType.UK);
        }

        /// <summary>
        /// Handlers are added on Loaded and removed on Unloaded, so a page that is loaded again
        /// does not keep stale subscriptions.
        /// </summary>
        private void ContentControl_Loaded(object sender, RoutedEventArgs e)
        {
            _departmentsUSA.OnDepartmentChanged += new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);
            _departmentsCanada.OnDepartmentChanged += new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);
            _departmentsUK.OnDepartmentChanged += new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);
            _departmentsIreland.OnDepartmentChanged += new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);
            _departmentsNetherlands.OnDepartmentChanged += new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);

        }

        private void ContentControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing with a new delegate works because delegates to the same method on the same
            // target compare equal.
            _departmentsUSA.OnDepartmentChanged -= new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);
            _departmentsCanada.OnDepartmentChanged -= new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);
            _departmentsUK.OnDepartmentChanged -= new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);
            _departmentsIreland.OnDepartmentChanged -= new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);
            _departmentsNetherlands.OnDepartmentChanged -= new XCMILDepartmentSelectorChangedCallback(_presenter.DepartmentChanged);

        }
        #endregion

        #region Event Handlers for Select All/Clear All
        private void _rbSelectAll_Click(object sender, RoutedEventArgs e)
        {
            SetCheckStateForCurrentCountry(true);
        }


        private void _rbClearAll_Click(object sender, RoutedEventArgs e)
        {
            SetCheckStateForCurrentCountry(false);
        }

        #endregion

        private void SetCheckStateForCurrentCountry(bool isChecked)
        {
            // The selected tab is mapped back to a country through the code string in its Tag. A
            // country that matches no case leaves every selector unchanged.
            CountryType tabType = CountryCode.GetFromCode((string)((RadTabItem)_countryTabs.SelectedItem).Tag);
            switch (tabType)
            {
                case CountryType.USA:
                    _departmentsUSA.SetAllChecked(isChecked);
                    break;
                case CountryType.CANADA:
                    _departmentsCanada.SetAllChecked(isChecked);
                    break;
                case CountryType.UK:
                    _departmentsUK.SetAllChecked(isChecked);
                    break;
                case CountryType.IRELAND:
                    _departmentsIreland.SetAllChecked(isChecked);
                    break;
                case CountryType.NETHERLANDS:
                    _departmentsNetherlands.SetAllChecked(isChecked);
                    break;
            }
        }

        private void _countryTabs_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // Marks the routed selection event handled so it travels no further up the element
            // tree.
            e.Handled = true;
        }

        /// <summary>
        /// Returns the last tab tagged with the country, moved forward to the first tab at or after
        /// it whose country is enabled. For example, with tabs USA, Canada and UK at 0, 1 and 2,
        /// asking for Canada while Canada is disabled and UK is enabled gives 2. If nothing from
        /// the match onward is enabled, the match itself is returned.
        /// </summary>
        private int FindFirstEnabledCountryTab(CountryType country)
        {
            int countryTabIndex = -1;

            for (int index = 0; index < _countryTabs.Items.Count; index++)
            {
                RadTabItem tabItem = _countryTabs.Items[index] as RadTabItem;
                if (tabItem != null)
                {
                    if (country == CountryCode.GetFromCode((string)tabItem.Tag))
                    {
                        // There is no break, so when several tabs carry the same country the last
                        // one wins.
                        countryTabIndex = index;
                    }
                }
            }

            if (countryTabIndex != -1)
            {
                for (int index = countryTabIndex; index < _countryTabs.Items.Count; index++)
                {
                    RadTabItem tabItem = _countryTabs.Items[index] as RadTabItem;
                    if (tabItem != null)
                    {
                        // From here on, country holds each later tab's own country rather than the
                        // requested one.
                        country = CountryCode.GetFromCode((string)tabItem.Tag);
                        if (_presenter.IsCountryEnabled(country))
                            return index;
                    }
                }
                return countryTabIndex;
            }
  
            // No tab carries the requested country, so the first tab is used.
            return 0;
        }
    }
}
