/*
 * Hosts a setup shell that shows one options page at a time and saves a region's sketch options
 * and region properties. OnInitialize subscribes to the presenter's page events, starts the shell,
 * signals the presenter and wires the OK and Cancel buttons. On OK, the current page's values are
 * copied into the presenter's shared HashThisSketch. An asynchronous chain then runs: it adds a
 * temporary region in Add mode, snapshots the old sketch options, saves the new ones, and saves
 * region properties for non-default regions. If the region-properties save fails, it restores the
 * snapshot and removes the added region. SaveChanges performs the same steps synchronously.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Core.Sys;
using Sketch.MP.Settings.Presenter;
using Sketch.UI.Settings;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Ixrerio.UI.Contact;
using Ixrerio.UI.WizardPrefs;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Interaction logic for RegionalSettingsControlsView.xaml
    /// </summary>
    public partial class RegionalSettingsControlsView : RegionalSettingsControlsViewWrapper
    {
        #region Construction

        /// <summary>
        /// Presenter kept from OnInitialize; every save path reads its RegionName, RcNewRegion,
        /// Xm8state, IsSystem and container document from it, so it is null until initialization.
        /// </summary>
        private RegionalSettingsPresenter _rsPresenter;
        /// <summary>
        /// Last region properties page shown; set only by ShowRegionProperties, and both
        /// region-property save methods delegate to it.
        /// </summary>
        private RegionPropertiesNew _regionPropertyView;

        public event EventHandler RegionWindowClosed;

        /// <summary>
        /// Assigned by the two-argument Initialize; Add mode makes each save create the temporary
        /// region first and remove it when the save fails.
        /// </summary>
        public RegionalSettingsOpenMode OpenMode { get; private set; }

        public string NewRegionName { get { return _rsPresenter.RcNewRegion; } }
        public string RegionName { get { return _rsPresenter.RegionName; } }


        public RegionalSettingsControlsView()
        {
            InitializeComponent();
        }
		
        /// <summary>
        /// OpenMode is assigned after the base Initialize returns, so anything that runs during
        /// that call still sees the default OpenMode value.
        /// </summary>
        public void Initialize(RegionalSettingsPresenter presenter, RegionalSettingsOpenMode openMode)
        {
            Initialize(presenter);
            OpenMode = openMode;
        }

        /// <summary>
        /// Page-event handlers are attached before the shell is initialized and before
        /// presenter.Initialized runs, so a page event raised during those calls reaches this view.
        /// </summary>
        protected override void OnInitialize(RegionalSettingsPresenter presenter)
        {
            base.OnInitialize(presenter);

            _rsPresenter = presenter;

            presenter.ShowFootingPage += ShowFootingPage;
            presenter.ShowFloorPage += ShowFloorPage;
            presenter.ShowWallPage += ShowWallPage;
            presenter.ShowRoofPage += ShowRoofPage;
            presenter.ShowRoofWallPage += ShowRoofWallPage;
            presenter.ShowFencePage += ShowFencePage;
            presenter.ShowDeckPage += ShowDeckPage;
            presenter.ShowStaircasePage += ShowStaircasePage;
            presenter.ShowRegionProperties += ShowRegionProperties;
            presenter.EventUpdateHash += UpdateHashSketch;

            _setupShell.Initialize(_rsPresenter.SetupShellPresenter);

            // OK and Cancel are wired after the presenter reports initialization; DataContext is
            // set last so bindings see the fully prepared presenter.
            _rsPresenter.Initialized();

            _setupShell.OkBtn_Click += _btnOK_Click;
            _setupShell.CancelBtn_Click += _btnCancel_Click;
            DataContext = _rsPresenter;
        }
        #endregion Construction

        #region Operation handlers

        /// <summary>
        /// Values on the visible sketch page are pushed into HashThisSketch first, because the save
        /// reads only the hashtable; the window closes only when the whole chain reports success
        /// and otherwise stays open.
        /// </summary>
        private void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            UpdateHashSketch();

            SaveChangesAsync((success) =>
            {
                if (success)
                    _presenter.CloseWindow();
            });
        }

        /// <summary>
        /// Closes without saving; nothing written by an earlier failed save is undone here.
        /// </summary>
        private void _btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _rsPresenter.CloseWindow();
        }

        #endregion Operation handlers

        /// <summary>
        /// Synchronous save that returns true when the sketch options and, for a non-default
        /// region, the region properties were stored; a failure restores the earlier sketch options
        /// on the matching document and drops a region added in Add mode.
        /// </summary>
        public bool SaveChanges()
        {
            bool isSketchSaved, isPrefSaved, isSketchOperationSuccess;

            string regionName = _rsPresenter.RegionName;
            // In Add mode the temporary region is created first, and the lookups below target
            // RcNewRegion instead of RegionName.
            if (OpenMode == RegionalSettingsOpenMode.Add)
            {
                AddNewRegion();
                regionName = _rsPresenter.RcNewRegion;
            }
            bool isSystem = _rsPresenter.IsSystem;
            // Snapshot taken before anything is saved, so it can be put back if a later step
            // fails.
            SketchOptionsDoc previousSketchOptions = RegionProperties.GetSketchOptionsDoc(_rsPresenter.Xm8state, regionName, isSystem);
            isSketchSaved = isSketchOperationSuccess = SavbrimeRelOptions(out isPrefSaved);

            RegionSettingsDoc defaultRegionDoc = RegionProperties.GetRegionSettingsDoc(_rsPresenter.Xm8state, regionName, isSystem);
            // Region properties are saved only after a successful sketch save and only for a
            // non-default region; a null settings document skips this step and keeps the sketch
            // result.
            if (isSketchSaved && defaultRegionDoc != null && !defaultRegionDoc.IsDefaultRegion)
                isSketchOperationSuccess = SaveRegionProperties(out isPrefSaved);

            if (!isSketchOperationSuccess)//Revert changes	
            {
                // The loop has an empty body: it advances until a document's Name equals
                // RegionName or GetNext returns false, and the null check covers a scan that
                // leaves no document.
                RegionSettingsContainerDoc prefContainerDoc = RegionProperties.GetRegionSettingsContainerDoc(_rsPresenter.Xm8state, isSystem);
                if (prefContainerDoc.GetFirst(out defaultRegionDoc))
                {
                    while (defaultRegionDoc.Name != _rsPresenter.RegionName &&
                      prefContainerDoc.GetNext(ref defaultRegionDoc)) ;
                    if (defaultRegionDoc != null)
                        defaultRegionDoc.SketchOptionsDoc = previousSketchOptions;
                }
            }

            // Only a failed save in Add mode removes the temporary region, so a successful add
            // keeps it under RcNewRegion.
            if (OpenMode == RegionalSettingsOpenMode.Add && !isSketchOperationSuccess)
                RemoveNewRegion();
            return isSketchOperationSuccess;
        }

        #region Async stuff

        /// <summary>
        /// Each step runs inside the previous step's callback, giving the order add, snapshot, save
        /// sketch, fetch region document, save properties, restore and remove. Trace: Add mode with
        /// a non-default region whose properties fail to save leads to success2 = false, the
        /// snapshot restored, RcNewRegion removed, and onComplete(false).
        /// </summary>
        private void SaveChangesAsync(Action<bool> onComplete)
        {
            AddNewRegionIfNecessaryAsync((regionName) =>
            {
                bool isSystem = _rsPresenter.IsSystem;
                RegionSettingsContainerDoc regionSettingsContainerDoc = _rsPresenter.RegionSettingsContainerDoc;
                RegionProperties.GetSketchOptionsDocAsync(_rsPresenter.Xm8state, regionName, isSystem, regionSettingsContainerDoc, (previousSketchOptions) =>
                {
                    SavbrimeRelOptionsAsync((success1, modified1) =>
                    {
                        bool success = success1;
                        bool modified = modified1;
                        RegionProperties.GetRegionSettingsDocAsync(_rsPresenter.Xm8state, regionName, isSystem, regionSettingsContainerDoc, (regionSettingsDoc) =>
                        {
                            // For a default region or a failed sketch save, the chain ends here
                            // with the sketch-options result.
                            if (success && regionSettingsDoc != null && !regionSettingsDoc.IsDefaultRegion)
                            {
                                SaveRegionPropertiesAsync((success2, modified2) =>
                                {
                                    success = success2;
                                    modified = modified2;
                                    // The restore scan matches on RegionName and walks the same
                                    // container document captured at the start of the chain.
                                    if (!success && regionSettingsContainerDoc.GetFirst(out regionSettingsDoc))
                                    {
                                        while (regionSettingsDoc.Name != _rsPresenter.RegionName &&
                                            regionSettingsContainerDoc.GetNext(ref regionSettingsDoc)) ;
                                        if (regionSettingsDoc != null)
                                            regionSettingsDoc.SketchOptionsDoc = previousSketchOptions;
                                    }

                                    // onComplete runs only after any removal of the temporary
                                    // region has finished.
                                    RemoveNewRegionIfNecessaryAsync(success, () => { onComplete.RunAction(success); });
                                });
                            }
                            else
                                onComplete.RunAction(success);
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Yields the region name the rest of the chain works on: RegionName normally, or
        /// RcNewRegion once AddNewRegionAsync completes in Add mode.
        /// </summary>
        private void AddNewRegionIfNecessaryAsync(Action<string> onComplete)
        {
            string regionName = _rsPresenter.RegionName;
            if (OpenMode == RegionalSettingsOpenMode.Add)
                AddNewRegionAsync(() =>
                {
                    regionName = _rsPresenter.RcNewRegion;
                    onComplete.RunAction(regionName);
                });
            else
                onComplete.RunAction(regionName);
        }

        /// <summary>
        /// Removal happens only for a failed save in Add mode; every other case completes at once.
        /// </summary>
        private void RemoveNewRegionIfNecessaryAsync(bool success, Action onComplete)
        {
            if (!success && OpenMode == RegionalSettingsOpenMode.Add)
                RemoveNewRegionAsync(() => { onComplete.RunAction(); });
            else
                onComplete.RunAction();
        }

        /// <summary>
        /// Reports (success, modified) to the callback. If the visible page changed nothing, it
        /// reports success without writing anything.
        /// </summary>
        private void SavbrimeRelOptionsAsync(Action<bool, bool> onComplete)
        {
            bool modified = FlushSketchData();

            RegionSettingsContainerDoc prefContainerDoc = _rsPresenter.RegionSettingsContainerDoc;

            if (!modified)
            {
                onComplete.RunAction(true, modified);
                return;
            }

            if (Sketch.Interface.Hook.GetUIModule() == null)
                return;

            // A fresh options document built from the whole hashtable replaces the region's
            // previous sketch options instead of merging with them.
            SketchOptionsDoc sketchOptionsDoc = new SketchOptionsDoc();
            sketchOptionsDoc.SetHashtable(_rsPresenter.HashThisSketch);

            bool isSystem = _rsPresenter.IsSystem;
            bool optionSetFound = false;

            RegionSettingsDoc defaultRegionDoc;
            // Searches the container for the document named RegionName; an empty container or no
            // match reports failure without storing anything.
            if (prefContainerDoc.GetFirst(out defaultRegionDoc))
            {
                do
                {
                    if (defaultRegionDoc.Name == _rsPresenter.RegionName)
                    {
                        optionSetFound = true;
                        break;
                    }
                } while (prefContainerDoc.GetNext(ref defaultRegionDoc));
            }
            if (!optionSetFound)
            {
                onComplete.RunAction(false, modified);
                return;
            }

            defaultRegionDoc.SketchOptionsDoc = sketchOptionsDoc;
            byte[] wrap;
            // The whole container is serialized to bytes; if serialization fails, failure is
            // reported and nothing is written.
            if (!XactDoc.Save(prefContainerDoc, out wrap))
            {
                onComplete.RunAction(false, modified);
                return;
            }

            // The store's success flag becomes the step result, while modified passes through
            // unchanged.
            RegionProperties.AddOrUpdateRegionSettingsAsync(_rsPresenter.Xm8state, wrap, isSystem, (success) =>
            {
                onComplete.RunAction(success, modified);
            });
        }

        /// <summary>
        /// Delegates to the region properties page, which reports (success, modified) through the
        /// same callback shape.
        /// </summary>
        private void SaveRegionPropertiesAsync(Action<bool, bool> onComplete)
        {
            _regionPropertyView.SaveDataAsync(onComplete);
        }

        /// <summary>
        /// A container that already holds the temporary name is left unchanged, so repeated saves
        /// in Add mode do not add the region twice.
        /// </summary>
        private void AddNewRegionAsync(Action onComplete)
        {
            if (_rsPresenter.RegionSettingsContainerDoc.Contains("NEW_REGION_TEMP_NAME"))
            {
                onComplete.RunAction();
                return;
            }

            _rsPresenter.GetDefaultRegionSettingsDocAsync((regionSettingsDoc) =>
            {
                byte[] wrap;
                // A null default document or failed serialization ends the step without adding
                // anything; completion is signaled in every branch, and the store's success flag
                // is ignored.
                if (regionSettingsDoc == null || !XactDoc.Save(_rsPresenter.RegionSettingsContainerDoc, out wrap))
                {
                    onComplete.RunAction();
                    return;
                }
                _rsPresenter.RegionSettingsContainerDoc.Add(regionSettingsDoc);

                RegionProperties.AddOrUpdateRegionSettingsAsync(_rsPresenter.Xm8state, wrap, _rsPresenter.IsSystem, (success) =>
                {
                    onComplete.RunAction();
                });
            });
        }

        /// <summary>
        /// Removes RcNewRegion from the shared container and stores the container; completion
        /// ignores whether the serialization or the store succeeded.
        /// </summary>
        private void RemoveNewRegionAsync(Action onComplete)
        {
            _rsPresenter.RegionSettingsContainerDoc.Remove(_rsPresenter.RcNewRegion);
            byte[] wrap;
            if (!XactDoc.Save(_rsPresenter.RegionSettingsContainerDoc, out wrap))
            {
                onComplete.RunAction();
                return;
            }
            RegionProperties.AddOrUpdateRegionSettingsAsync(_rsPresenter.Xm8state, wrap, _rsPresenter.IsSystem, (success) =>
            {
                onComplete.RunAction();
            });
        }

        #endregion Async stuff

        /// <summary>
        /// numModules counts failed stores. The method returns true when nothing was modified or no
        /// UI module is present, and false when the region is not found or
        /// AddOrUpdateRegionSettings fails.
        /// </summary>
        private bool SavbrimeRelOptions(out bool modified)
        {
            modified = FlushSketchData();
            int numModules = 0;

            if (modified && Sketch.Interface.Hook.GetUIModule() != null)
            {
                SketchOptionsDoc sketchOptionsDoc = new SketchOptionsDoc();
                sketchOptionsDoc.SetHashtable(_rsPresenter.HashThisSketch);

                bool isSystem = _rsPresenter.IsSystem;
                RegionSettingsContainerDoc prefContainerDoc = RegionProperties.GetRegionSettingsContainerDoc(_rsPresenter.Xm8state, isSystem);

                RegionSettingsDoc defaultRegionDoc;
                if (prefContainerDoc.GetFirst(out defaultRegionDoc))
                {
                    while (defaultRegionDoc.Name != _rsPresenter.RegionName &&
                        prefContainerDoc.GetNext(ref defaultRegionDoc)) ;
                }
                // Covers an empty container or a scan that ends without a document.
                if (defaultRegionDoc == null)
                    return false;
                defaultRegionDoc.SketchOptionsDoc = sketchOptionsDoc;
                if (!RegionProperties.AddOrUpdateRegionSettings(_rsPresenter.Xm8state, prefContainerDoc, isSystem))
                    numModules++;
            }

            return (numModules == 0);
        }

        private bool SaveRegionProperties(out bool modified)
        {
            return _regionPropertyView.SaveData(out modified);
        }

        /// <summary>
        /// The default region document is added and stored only when the temporary name is absent,
        /// which keeps the region unique in the container.
        /// </summary>
        private void AddNewRegion()
        {
            RegionSettingsContainerDoc pref = RegionProperties.GetRegionSettingsContainerDoc(_rsPresenter.Xm8state, _rsPresenter.IsSystem);
            if (!pref.Contains("NEW_REGION_TEMP_NAME"))
            {
                RegionSettingsDoc regionSettingsDoc = _rsPresenter.GetDefaultRegionSettingsDoc();
                pref.Add(regionSettingsDoc);
                RegionProperties.AddOrUpdateRegionSettings(_rsPresenter.Xm8state, pref, _rsPresenter.IsSystem);
            }
        }

        /// <summary>
        /// Takes RcNewRegion out of a freshly fetched container and stores the result.
        /// </summary>
        private void RemoveNewRegion()
        {
            RegionSettingsContainerDoc pref = RegionProperties.GetRegionSettingsContainerDoc(_rsPresenter.Xm8state, _rsPresenter.IsSystem);
            pref.Remove(_rsPresenter.RcNewRegion);
            RegionProperties.AddOrUpdateRegionSettings(_rsPresenter.Xm8state, pref, _rsPresenter.IsSystem);
        }

        /// <summary>
        /// Only a SketchOptionsCtrl page contributes: its SaveData writes into the presenter's
        /// HashThisSketch and returns whether anything changed. A region properties page or an
        /// empty shell yields false.
        /// </summary>
        private bool FlushSketchData()
        {
            bool modified = false;
            object aubContent = _setupShell.GetPageContent();
            if (aubContent is SketchOptionsCtrl)
            {
                Dictionary<string, object> HashThisSketch = _rsPresenter.HashThisSketch;
                modified = ((SketchOptionsCtrl)aubContent).SaveData(ref HashThisSketch);
            }
            return modified;
        }

        #region Sketch Preferences SubCtrl

        /// <summary>
        /// The shell is cleared before the new page is built. This page is not tracked as
        /// _sketchOptionsCtrl, so that field keeps the last sketch page shown.
        /// </summary>
        private void ShowRegionProperties(RegionPropertiesPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            RegionPropertiesNew regionProperties = new RegionPropertiesNew();
            regionProperties.Initialize(presenter);
            regionProperties.HorizontalAlignment = HorizontalAlignment.Left;
            regionProperties.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(regionProperties);
            _regionPropertyView = regionProperties;
        }

        /// <summary>
        /// Every sketch page follows the same steps: clear the shell, build and initialize the
        /// page, align it top-left, show it, and record it as _sketchOptionsCtrl for
        /// UpdateHashSketch.
        /// </summary>
        private void ShowFootingPage(SketchFootingOptsCtrlPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            SketchFootingOptsCtrl soaCtrl = new SketchFootingOptsCtrl();
            soaCtrl.Initialize(presenter);

            soaCtrl.HorizontalAlignment = HorizontalAlignment.Left;
            soaCtrl.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(soaCtrl);
            _sketchOptionsCtrl = soaCtrl;
        }

        /// <summary>
        /// Same steps as the footing page, using the flooring presenter.
        /// </summary>
        private void ShowFloorPage(SketchFlooringOptsCtrlPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            SketchFlooringOptsCtrl soaCtrl = new SketchFlooringOptsCtrl();
            soaCtrl.Initialize(presenter);

            soaCtrl.HorizontalAlignment = HorizontalAlignment.Left;
            soaCtrl.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(soaCtrl);
            _sketchOptionsCtrl = soaCtrl;
        }

        /// <summary>
        /// Same steps as the footing page, using the wall presenter.
        /// </summary>
        private void ShowWallPage(SketchWallOptsCtrlPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            SketchWallOptsCtrl soaCtrl = new SketchWallOptsCtrl();
            soaCtrl.Initialize(presenter);

            soaCtrl.HorizontalAlignment = HorizontalAlignment.Left;
            soaCtrl.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(soaCtrl);
            _sketchOptionsCtrl = soaCtrl;
        }

        /// <summary>
        /// Same steps as the footing page, using the roof presenter.
        /// </summary>
        private void ShowRoofPage(SketchRoofOptsCtrlPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            SketchRoofOptsCtrl soaCtrl = new SketchRoofOptsCtrl();
            soaCtrl.Initialize(presenter);

            soaCtrl.HorizontalAlignment = HorizontalAlignment.Left;
            soaCtrl.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(soaCtrl);
            _sketchOptionsCtrl = soaCtrl;
        }

        /// <summary>
        /// Same steps as the footing page, using the roof-wall presenter.
        /// </summary>
        private void ShowRoofWallPage(SketchRoofWallOptsCtrlPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            SketchRoofWallOptsCtrl soaCtrl = new SketchRoofWallOptsCtrl();
            soaCtrl.Initialize(presenter);

            soaCtrl.HorizontalAlignment = HorizontalAlignment.Left;
            soaCtrl.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(soaCtrl);
            _sketchOptionsCtrl = soaCtrl;
        }

        /// <summary>
        /// Same steps as the footing page, using the fence presenter.
        /// </summary>
        private void ShowFencePage(SketchFenceOptsCtrlPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            SketchFenceOptsCtrl soaCtrl = new SketchFenceOptsCtrl();
            soaCtrl.Initialize(presenter);

            soaCtrl.HorizontalAlignment = HorizontalAlignment.Left;
            soaCtrl.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(soaCtrl);
            _sketchOptionsCtrl = soaCtrl;
        }

        /// <summary>
        /// Same steps as the footing page, using the deck presenter.
        /// </summary>
        private void ShowDeckPage(SketchDeckOptsCtrlPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            SketchDeckOptsCtrl soaCtrl = new SketchDeckOptsCtrl();
            soaCtrl.Initialize(presenter);

            soaCtrl.HorizontalAlignment = HorizontalAlignment.Left;
            soaCtrl.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(soaCtrl);
            _sketchOptionsCtrl = soaCtrl;
        }

        /// <summary>
        /// Same steps as the footing page, using the staircase presenter.
        /// </summary>
        private void ShowStaircasePage(SketchStaircaseOptsCtrlPresenter presenter)
        {
            _setupShell.SetPageContent(null);

            SketchStaircaseOptsCtrl soaCtrl = new SketchStaircaseOptsCtrl();
            soaCtrl.Initialize(presenter);

            soaCtrl.HorizontalAlignment = HorizontalAlignment.Left;
            soaCtrl.VerticalAlignment = VerticalAlignment.Top;
            _setupShell.SetPageContent(soaCtrl);
            _sketchOptionsCtrl = soaCtrl;
        }
        #endregion Sketch Preferences SubCtrl

        #region Event handler

        /// <summary>
        /// Forwards the sender and arguments to RegionWindowClosed subscribers; it does nothing
        /// when there are none.
        /// </summary>
        private void WindowClosed(object sender, EventArgs e)
        {
            if (RegionWindowClosed != null)
                RegionWindowClosed(sender, e);
        }
        #endregion Event handler
        #region Sketch Options

        /// <summary>
        /// Last sketch options page shown; it stays set after the shell switches to the region
        /// properties page.
        /// </summary>
        private SketchOptionsCtrl _sketchOptionsCtrl;

        /// <summary>
        /// Copies the tracked page's values into HashThisSketch; it does nothing if no sketch page
        /// has been shown, and runs both from OK and from the presenter's EventUpdateHash.
        /// </summary>
        private void UpdateHashSketch()
        {
            if (_sketchOptionsCtrl != null)
                _sketchOptionsCtrl.GetAll(_rsPresenter.HashThisSketch);
        }
        #endregion Sketch Options
    }
}
