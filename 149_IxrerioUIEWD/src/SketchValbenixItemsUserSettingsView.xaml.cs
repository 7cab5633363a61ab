/*
 * Window for the user settings that loads its XAML and, when initialized, hands the presenter on
 * to the embedded _valbenixUserSettingsControl, which binds to it.
 */
using Core.Sys.Windows;
using Core.UI;
using System.Windows;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public partial class SketchValbenixItemsUserSettingsView : SketchValbenixItemsUserSettingsViewWrapper
    {
        public SketchValbenixItemsUserSettingsView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(SketchValbenixItemsUserSettingsPresenter presenter)
        {
            _valbenixUserSettingsControl.Initialize(presenter);
        }
    }
}
