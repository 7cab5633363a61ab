namespace Ixrerio.UI.Setup
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Core.MP.Model;
    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;
    using Telerik.Windows.Controls.GridView;
    using System;
    using System.Collections.Generic;
    using System.Linq;



    /// <summary>
    /// SketchConstructionSL
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchConstructionSL : System.Windows.Controls.UserControl, Core.Sys.IViewControl<Ixrerio.MP.Proj.Presenter.Preferences.Sketch.SketchConstructionSLPresenter, Ixrerio.MP.Proj.Model.Preferences.Sketch.SketchConstructionSLModel>, System.Windows.Markup.IComponentConnector {
        private Ixrerio.MP.Proj.Presenter.Preferences.Sketch.SketchConstructionSLPresenter _presenter;
        private List<string> _snapShotOfRegions = new List<string>();
        private string _lastRegionSelected;
        /// _smartList Name Field
        internal Core.UI.Extended.SmartListView _smartList;
        
        private bool _contentLoaded;
        
        public SketchConstructionSL() {
            this.InitializeComponent();
            LanguageReplacer.Replace(this);
        }
        
        public void Initialize(Ixrerio.MP.Proj.Presenter.Preferences.Sketch.SketchConstructionSLPresenter presenter) {
            this._presenter = presenter;
            this._presenter.SmartListPresenter.AddButtonClick += new System.EventHandler(this.AddButtonClicked);
            this._presenter.SmartListPresenter.DeleteButtonClick += new Core.MP.Model.SmartListModel.SelectedRowEventHandler(this.DeleteButtonClicked);
            this._presenter.SmartListPresenter.OpenButtonClick += new Core.MP.Model.SmartListModel.SelectedRowEventHandler(this.OpenButtonClicked);
            this._presenter.SmartListPresenter.SelectionChanged += new System.EventHandler(this.SelectionChanged);
            this._smartList.Initialize(this._presenter.SmartListPresenter);
            this._smartList.PreventFocusOnLoad = true;
            this.DataContext = _presenter;
            this._presenter.Initialized();
        } // void Initialize

        private void SelectionChanged(object sender, System.EventArgs e)
        {
            var slSelections = this._smartList.SelectedKeys;
            List<string> regionsSelected = slSelections.Select(row => (string)row[0]).ToList();

            Ixrerio.Data.RegionSettingsContainerDoc rp = _presenter.RegionSettingsContainerDoc;
            foreach(Ixrerio.Data.RegionSettingsDoc defaults in rp)
            {
                if (regionsSelected.Contains(defaults.Name) && defaults.IsDefaultRegion)
                {
                    _presenter.SmartListPresenter.DeleteButton.IsEnabled = false;
                    break;
                }
            }
        }

        private void AddButtonClicked(object sender, System.EventArgs e)
        {
            if (!_presenter.State.IsAvailable(Core.Interface.ITables.AvailableEnum.RegionalSketchDefaults)) return;

            OpenRegionWindow(RegionalSettingsOpenMode.Add);
        }

        private void OpenButtonClicked(object sender, System.EventArgs e)
        {
            OpenRegionWindow(RegionalSettingsOpenMode.Open);
        }

        private List<string> currentRegions()
        {
            var rp = _presenter.RegionSettingsContainerDoc;
            var regions = new List<string>();
            foreach (Ixrerio.Data.RegionSettingsDoc defaults in rp)
            {
                regions.Add(defaults.Name);
            }

            return regions;
        }

        private void DeleteButtonClicked(object sender, System.EventArgs e)
        {
            bool IsSystem = _presenter.IsSystem;
            if (!_presenter.State.IsAvailable(Core.Interface.ITables.AvailableEnum.RegionalSketchDefaults)) return;

            var slSelections = this._smartList.SelectedKeys;
            var regionsSelected = slSelections.Select(row => (string)row[0]).ToList();

            var rp = _presenter.RegionSettingsContainerDoc;

            var defaultToRemove = new List<Ixrerio.Data.RegionSettingsDoc>();

            foreach(Ixrerio.Data.RegionSettingsDoc defaults in rp)
            {
                if (regionsSelected.Contains(defaults.Name) && !defaults.IsDefaultRegion)
                {
                    defaultToRemove.Add(defaults);
                }
            }

            foreach(var toRemove in defaultToRemove)
            {
                rp.Remove(toRemove);
            }

            byte[] docBytes;
            if (!Core.Sys.XactDoc.Save(rp, out docBytes)) return;
            Ixrerio.Busi.EstimateData.RegionProperties.AddOrUpdateRegionSettingsAsync(_presenter.State, docBytes, IsSystem, (bool success) =>
             {
                _presenter.FillSL();
             });
        }

        private void OpenRegionWindow(RegionalSettingsOpenMode openMode)
        {
            _snapShotOfRegions.Clear();
            _snapShotOfRegions.AddRange(currentRegions());
            var selections = _smartList.SelectedKeys;
            var regionName = string.Empty;
            if (selections.Count > 0)
                regionName = (string)selections[0][0];
            OpenRegionWindow(regionName, openMode);
        }

        private void OpenRegionWindow(string regionName, RegionalSettingsOpenMode openMode)
        {
            _lastRegionSelected = regionName;
            Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction.RegionalSettingsModel model = new Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction.RegionalSettingsModel(_presenter.State, false, _presenter.IsSystem, _presenter.RegionSettingsContainerDoc);
            model.RegionName = (openMode == RegionalSettingsOpenMode.Add) ? 
                Ixrerio.Data.Res.RS.NEW_REGION : regionName;
            Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction.RegionalSettingsPresenter presenter = new Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction.RegionalSettingsPresenter(model);
            RegionalSettingsControlsView view = new RegionalSettingsControlsView();
            view.Initialize(presenter, openMode);
            view.RegionWindowClosed += RegionPropertiesWindowClosed;
            view.SetOwner(this);
            view.Show();
        }

        private void RegionPropertiesWindowClosed(object obj, System.EventArgs e)
        {
            _presenter.FillSL();

            var regionView = (RegionalSettingsControlsView)obj;
            if (regionView != null)
            {
                _smartList.SelectedKeys = new List<object[]> { new object[] { regionView.RegionName } };

                var newRegions = currentRegions();
                if (newRegions.Count > _snapShotOfRegions.Count)
                {
                    foreach (var region in _snapShotOfRegions)
                    {
                        if (newRegions.Contains(region))
                            newRegions.Remove(region);
                    }

                    if (newRegions.Count == 1)
                    {
                        _smartList.SelectedKeys = new List<object[]> { new object[] { newRegions[0] } };
                    }
                }
                else
                {
                    _smartList.SelectedKeys = new List<object[]> { new object[] { _lastRegionSelected } };
                }
            }
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.Setup;component/sketchconstructionsl.xaml", System.UriKind.Relative);
            
#line 1 "..\..\..\Xm8.UI.Setup\v44\Preferences\Sketch\Construction\SketchConstructionSL.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
#line default
#line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this._smartList = ((Core.UI.Extended.SmartListView)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
