/*
 * Shows construction-preference pages for one region in a dialog: footing, floor, wall, roof-wall,
 * roof, staircase, fence, deck and new-region properties. The constructor loads the latest price
 * list and, if no options hashtable was set, the region's sketch options, then asks for the
 * model's current page. Page requests from the model go through OnChangePage, which waits about 20
 * ms on a dispatcher timer. It then builds a page-specific model and presenter and raises the
 * matching Show event for the view. The page models share one HashThisSketch dictionary, the price
 * list and Xm8state, and PLLoading is true while the first load is running.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Core.MP.Presenter;
using Core.MP.Model;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction {
	public class RegionalSettingsPresenter: PresenterDialog<RegionalSettingsModel> {
		/// <summary>
		/// Null until the async price-list load completes, and OnChangePage drops every request
		/// while it is null.
		/// </summary>
		private PriceList _pl;

		public IXm8State Xm8state { get; set; }
		/// <summary>
		/// Option values shared by the page models; if this is set before the price list arrives,
		/// the constructor does not load the region's options.
		/// </summary>
		public Dictionary<string, object> HashThisSketch { get; set; }

		public delegate void DelegateUpdateHashTable();
		/// <summary>
		/// Called by UpdateHashSketch before each page is built; when null, nothing happens.
		/// </summary>
		public DelegateUpdateHashTable EventUpdateHash { get; set; }
		public bool IsSystem { get { return _model.IsSystem; } }

		/// <summary>
		/// Created empty on the first page shown, if still null, and given only to the new-region
		/// properties page.
		/// </summary>
		public Dictionary<string, object> HashRegionProperty { get; set; }

		public RegionSettingsContainerDoc RegionSettingsContainerDoc {
			get { return _model.RegionSettingsContainerDoc; }
		}

		public event Action<SketchFootingOptsCtrlPresenter> ShowFootingPage;
		public event Action<SketchFlooringOptsCtrlPresenter> ShowFloorPage;
		public event Action<SketchWallOptsCtrlPresenter> ShowWallPage;
		public event Action<SketchRoofOptsCtrlPresenter> ShowRoofPage;
		public event Action<SketchRoofWallOptsCtrlPresenter> ShowRoofWallPage;
		public event Action<SketchStaircaseOptsCtrlPresenter> ShowStaircasePage;
		public event Action<SketchFenceOptsCtrlPresenter> ShowFencePage;
		public event Action<SketchDeckOptsCtrlPresenter> ShowDeckPage;
		public event Action<RegionPropertiesPresenter> ShowRegionProperties;

		// setup presenter
		public SetupShellPresenter<SetupShellModel> SetupShellPresenter { get; private set; }

		public RegionalSettingsPresenter(RegionalSettingsModel model) : base(model) {
			SetupShellPresenter = new SetupShellPresenter<SetupShellModel>(model);

			_model.ChangePage += OnChangePage;
			Xm8state = model.Xm8state;

			// Set before the async call so a bound view can show a busy state; each completion
			// branch clears it again.
			PLLoading = true;
			PriceList.GetLatestPriceListAsync(Xm8state, pl => {
				_pl = pl;
				if(HashThisSketch == null) {
					RegionProperties.GetSketchOptionsDocAsync(Xm8state, RegionName, IsSystem, RegionSettingsContainerDoc, sktOptDoc => {
						if(sktOptDoc != null) {
							// Option documents below tag version 3 get framing defaults from the
							// price list before being turned into the hashtable; a version 2
							// document is filled in, and a version 3 document is used as it is.
							if(sktOptDoc.SketchTagsVersion < 3) {
								sktOptDoc.SetSketchFramingDefaultsFromPriceList(_pl, Xm8state, Xm8state.ProfileCode, Xm8state.IsGlobalVersion);
							}
							HashThisSketch = sktOptDoc.GetHashtable();
						}
						// Runs even when no options document came back, and then the timer tick
						// tries to fetch them again; PLLoading is cleared right after, before the
						// timer builds the page.
						OnChangePage(_model.CurrentPage);
						PLLoading = false;
					});
				} else {
					PLLoading = false;
				}
			});
		}
		/// <summary>
		/// Holds only the latest requested name, so two requests within the 20 ms interval both end
		/// up showing the later page.
		/// </summary>
		string _newPageName;

		private void OnChangePage(string pageName) {
			// Requests made before the price list loads are dropped; the constructor asks for the
			// current page again once it is loaded.
			if(_pl == null) { return; }
			_newPageName = pageName;
			// Each request gets its own timer, so the page is built on a later dispatcher tick
			// instead of inside the caller.
			DispatcherTimer timer = new DispatcherTimer();
			timer.Interval = new TimeSpan(0, 0, 0, 0, 20);
			timer.Tick += ChangePageTimer_OnTick;
			timer.Start();
		}

		private void ChangePageTimer_OnTick(object sender, EventArgs e) {
			// Unhooked and stopped on its first tick, so each timer fires only once.
			DispatcherTimer timer = sender as DispatcherTimer;
			if(timer != null) {
				timer.Tick -= ChangePageTimer_OnTick;
				timer.Stop();
			}

			// If the options are still missing, they are fetched and, when the region has them, the
			// request is re-queued through OnChangePage. That call starts a new timer, and the rest of
			// this method runs on that later tick; a region without options shows no page.
			if(HashThisSketch == null) {
				RegionProperties.GetSketchOptionsDocAsync(Xm8state, RegionName, IsSystem, RegionSettingsContainerDoc, sktOptDoc => {
					if(sktOptDoc != null) {
						if(sktOptDoc.SketchTagsVersion < 3) {
							sktOptDoc.SetSketchFramingDefaultsFromPriceList(_pl, Xm8state, Xm8state.ProfileCode, Xm8state.IsGlobalVersion);
						}
						HashThisSketch = sktOptDoc.GetHashtable();
						OnChangePage(_newPageName);
					}
				});
				return;
			}

			// Guarantees a non-null dictionary for the region properties model.
			if(HashRegionProperty == null) {
				HashRegionProperty = new Dictionary<string, object>();
			}

			// Lets the owner refresh the shared hashtable before any page model reads it.
			UpdateHashSketch();

			bool isGlobalVersion = Xm8state.IsGlobalVersion;
			string code = Xm8state.ProfileCode;

			// The page name is compared with names supplied by the model; a name that matches none
			// of them shows no page.
			if(RcNewRegion == _newPageName) {
				RegionPropertiesModel model = new RegionPropertiesModel();
				model.Initialize(false, Xm8state, RegionName, IsSystem, HashRegionProperty, RegionSettingsContainerDoc);
				RegionPropertiesPresenter pres = new RegionPropertiesPresenter(model);
				Core.Sys.SysAction.RunAction(ShowRegionProperties, pres);
			} else if(RcFootingDefaults == _newPageName) {
				SketchFootingOptsCtrlModel model = new SketchFootingOptsCtrlModel();
				model.Initialize(_pl, code, HashThisSketch, Xm8state, isGlobalVersion);
				SketchFootingOptsCtrlPresenter pres = new SketchFootingOptsCtrlPresenter(model);
				SysAction.RunAction(ShowFootingPage, pres);
			} else if(RcFloorDefaults == _newPageName) {
				SketchFlooringOptsCtrlModel model = new SketchFlooringOptsCtrlModel();
				model.Initialize(_pl, code, HashThisSketch, Xm8state, isGlobalVersion);
				SketchFlooringOptsCtrlPresenter pres = new SketchFlooringOptsCtrlPresenter(model);
				SysAction.RunAction(ShowFloorPage, pres);
			} else if(RcWallDefaults == _newPageName) {
				SketchWallOptsCtrlModel model = new SketchWallOptsCtrlModel();
				model.Initialize(_pl, code, HashThisSketch, Xm8state, isGlobalVersion);
				SketchWallOptsCtrlPresenter pres = new SketchWallOptsCtrlPresenter(model);
				SysAction.RunAction(ShowWallPage, pres);
			} else if(RcRoofWallDefaults == _newPageName) {
				SketchRoofWallOptsCtrlModel model = new SketchRoofWallOptsCtrlModel();
				model.Initialize(_pl, code, HashThisSketch, Xm8state, isGlobalVersion);
				SketchRoofWallOptsCtrlPresenter pres = new SketchRoofWallOptsCtrlPresenter(model);
				SysAction.RunAction(ShowRoofWallPage, pres);
			} else if(RcRoofDefaults == _newPageName) {
				SketchRoofOptsCtrlModel model = new SketchRoofOptsCtrlModel();
				model.Initialize(_pl, code, HashThisSketch, Xm8state, isGlobalVersion);
				SketchRoofOptsCtrlPresenter pres = new SketchRoofOptsCtrlPresenter(model);
				SysAction.RunAction(ShowRoofPage, pres);
			} else if(RcStaircaseDefaults == _newPageName) {
				SketchStaircaseOptsCtrlModel model = new SketchStaircaseOptsCtrlModel();
				// Unlike the other pages, the staircase page takes an EDPL built from fresh
				// estimate data and the price list; its metric flag follows IsGlobalVersion when
				// the estimate info exists.
				EDPL edpl = new EDPL(new EstData(Xm8state), _pl);
				if(Xm8state != null && edpl.ED != null && edpl.ED.Info != null) {
					edpl.ED.Info.IsMetric = Xm8state.IsGlobalVersion;
				}
				model.Initialize(edpl, code, HashThisSketch, Xm8state);
				SketchStaircaseOptsCtrlPresenter pres = new SketchStaircaseOptsCtrlPresenter(model);
				SysAction.RunAction(ShowStaircasePage, pres);
			} else if(RcFenceDefaults == _newPageName) {
				SketchFenceOptsCtrlModel model = new SketchFenceOptsCtrlModel();
				model.Initialize(_pl, code, HashThisSketch, Xm8state, isGlobalVersion);
				SketchFenceOptsCtrlPresenter pres = new SketchFenceOptsCtrlPresenter(model);
				SysAction.RunAction(ShowFencePage, pres);
			} else if(RcDeckConstructionDefaults == _newPageName) {
				SketchDeckOptsCtrlModel model = new SketchDeckOptsCtrlModel();
				model.Initialize(_pl, code, HashThisSketch, Xm8state, isGlobalVersion);
				SketchDeckOptsCtrlPresenter pres = new SketchDeckOptsCtrlPresenter(model);
				SysAction.RunAction(ShowDeckPage, pres);
			}
		}

		public override void Initialized() {
		}

		private void UpdateHashSketch() {
			if(EventUpdateHash != null) {
				EventUpdateHash();
			}
		}

		/// <summary>
		/// Returns the document only if the async call invokes its callback before returning;
		/// otherwise the result is null.
		/// </summary>
		public RegionSettingsDoc GetDefaultRegionSettingsDoc() {
			RegionSettingsDoc value = null;
			GetDefaultRegionSettingsDocAsync(valueAsync => value = valueAsync);
			return value;
		}

		public void GetDefaultRegionSettingsDocAsync(Action<RegionSettingsDoc> onComplete) {
			RegionProperties.GetDefaultRegionSettingsDocAsync(Xm8state, IsSystem, RegionSettingsContainerDoc, value => {
				// The default region settings are wrapped in a new document that is named with the
				// new-region page name, stamped with the local time and marked as not the default
				// region.
				RegionSettingsDoc regionSettingsDoc = new RegionSettingsDoc(value);
				regionSettingsDoc.Name = RcNewRegion;
				regionSettingsDoc.Created = DateTime.Now;
				regionSettingsDoc.IsDefaultRegion = false;
				SysAction.RunAction(onComplete, regionSettingsDoc);
			});
		}

		/// <summary>
		/// Reads and writes go straight to the model, and the region's options are loaded using
		/// this name.
		/// </summary>
		public string RegionName {
			get { return _model.RegionName; }
			set { _model.RegionName = value; }
		}

		public string RcConstructionPath {
			get { return _model.RcConstructionPath; }
		}

		public string RcDeckConstructionDefaults {
			get { return _model.RcDeckConstructionDefaults; }
		}

		public string RcFenceDefaults {
			get { return _model.RcFenceDefaults; }
		}

		public string RcFloorDefaults {
			get { return _model.RcFloorDefaults; }
		}

		public string RcFootingDefaults {
			get { return _model.RcFootingDefaults; }
		}

		public string RcNewRegion {
			get { return _model.RcNewRegion; }
		}

		public string RcRoofDefaults {
			get { return _model.RcRoofDefaults; }
		}

		public string RcRoofWallDefaults {
			get { return _model.RcRoofWallDefaults; }
		}

		public string RcStaircaseDefaults {
			get { return _model.RcStaircaseDefaults; }
		}

		public string RcWallDefaults {
			get { return _model.RcWallDefaults; }
		}

		private bool _plLoading;
		public bool PLLoading {
			get { return _plLoading; }
			set {
				_plLoading = value;
				// Sends the base class change notice on every set, even when the value stays the
				// same.
				OnChange(() => PLLoading);
			}
		}
	}
}
