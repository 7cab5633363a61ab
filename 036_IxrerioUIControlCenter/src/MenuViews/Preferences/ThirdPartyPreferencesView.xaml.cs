/*
 * Code-behind for the third-party preferences page, which only loads its markup and declines every
 * navigation and key request.
 */
using CSharpAnalytics.Activities;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;
using Core.Analytics.Windows;
using Core.Analytics.Windows.AnalyticsString;
using Core.UI;
using System.Windows;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences
{
    public partial class ThirdPartyPreferencesView
    {
        

        public ThirdPartyPreferencesView()
        {
            InitializeComponent();
        }

        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            // Returns false for every request, and ProcessKey below does the same for every key.
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            return false;
        }
    }
}
