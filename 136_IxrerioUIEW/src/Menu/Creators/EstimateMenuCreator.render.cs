using System;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Core.Analytics.Windows;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Sys.Windows;
using Core.UI;
using Telerik.Windows.Controls;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.EW;
using Ixrerio.MP.EW.Menu.Estimate;
using Ixrerio.MP.EW.Menu.Estimate.EstimateItems;
using Ixrerio.MP.EW.Menu.Estimate.Sketch;
using Ixrerio.MP.EW.Menu.Estimate.XactContents;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using Ixrerio.UI.EWD;
using Ixrerio.UI.EWD.XactContents;
using Ixrerio.UI.EWD.XactContents.CatSelReview;
using Ixrerio.UI.EWD.XactContents.InventoryGrid;
using Ixrerio.UI.Low;
using Ixrerio.UI.Low.Menu;
// Names that stand in two imported namespaces: the estimate's RS, 232's licence enum (Xm8State.IsAvailable's), Core.Busi's
// URL lookups and 149's items page.
using RS = Ixrerio.Data.Res.RS;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using Urls = Core.Busi.Urls;
using EstimateItemsView = Ixrerio.UI.EWD.EstimateItemsView;
using AnalyticsString = Core.Analytics.Windows.AnalyticsString;

namespace Ixrerio.UI.EW.Menu.Creators
{
	// Render portion of EstimateMenuCreator class.
	internal partial class EstimateMenuCreator
	{
		/// <summary>
		/// Views below are created on first use and reused; OnClosing and Cleanup release them.
		/// </summary>
		private Ixrerio.UI.EWD.EstimateItemsView _estItemsView;
		private Ixrerio.UI.EWD.ComponentsTabView _componentsView;
		internal SketchImagePopupViewManager ImagePopupView;

		private Ixrerio.UI.EWD.EstimateSupportingEventListView _supportingEventView;
		private Ixrerio.UI.EWD.EstimateBaseServiceChargeList _baseServiceChargeView;
		private Ixrerio.UI.EWD.LaborMinimumsView _laborMinimumView;
		private Ixrerio.UI.EWD.LaborSummaryListView _laborSummaryView;

		private System.Windows.Controls.Control _btnPropertyInSightButton;
		private System.Windows.Controls.Control _btnRoofInSightButton;

		private Ixrerio.UI.EWD.XactContents.InventoryGrid.InventoryGridView _inventoryView;
		private Ixrerio.UI.EWD.XactContents.PricingView _pricingView;
		private Ixrerio.UI.EWD.XactContents.InterviewView _interviewView;
		private Ixrerio.UI.EWD.XactContents.CatSelReview.CatSelReviewView _catSelView;
		private Ixrerio.UI.EWD.XactContents.Toolbar _toolbar;

		/// <summary>
		/// Also wires the presenter's sketch and aerial-button callbacks, so it must run before
		/// GetDefaultQuickAccess calls them.
		/// </summary>
		internal EstimateParameters CreateEstimateParameters()
		{
			var showCollab = this._writerPresenter.EstData.ShowCollaborationButton;
			if (SketchView != null)
			{
				// Each call adds another handler; only the single removal in OnClosing undoes it.
				_writerPresenter.UpdatbrimeRelWindows+= SketchView.UpdatbrimeRelViewWindows;
			}
		
#if false // 197's EstimateWriterPresenter holds no property/roof InSight availability callbacks, commands or tooltips.
			// The button shows only when the presenter allows the check and the service reports
			// availability; otherwise it is collapsed, not just disabled. Until
			// GetDefaultQuickAccess creates the button, calls do nothing.
			_writerPresenter.UpdatePropertyInSightAvailability = (isAvailable) =>
		{
			if (_btnPropertyInSightButton != null)
			{
				_btnPropertyInSightButton.IsEnabled = isAvailable;
				_btnPropertyInSightButton.Visibility = (_writerPresenter.AllowPIAvailabilityCheck && isAvailable) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				ToolTipService.SetToolTip(_btnPropertyInSightButton, _writerPresenter.PropertyInSightIsAvailableToolTip);
			}
		
		};

			_writerPresenter.UpdateRoofInSightAvailability = (isAvailable) =>
			{
				if (_btnRoofInSightButton != null)
				{
					_btnRoofInSightButton.IsEnabled = isAvailable;
					_btnRoofInSightButton.Visibility = (_writerPresenter.AllowRIAvailabilityCheck && isAvailable) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
					ToolTipService.SetToolTip(_btnRoofInSightButton, _writerPresenter.RoofInSightIsAvailableToolTip);
				}

			};

#endif
			// ShowCollaboration and ShowCollaborationButton always carry the same value.
			return new EstimateParameters
				{
					IsXactContentsOnline = this.State.IsXactContentsOnline,
					LaborCostModel = (Jalterel.Core.Project.LCMChoice)this.EstDoc.Prm.LaborCostModel,
					ShowLaborSummary = this.State.IsAvailable(AvailableEnum.LaborSummary),
					ShowPriceAdjustments = this.State.IsAvailable(AvailableEnum.PRICE_ADJUSTMENT),
					ShowCollaboration = showCollab,
					ShowCollaborationButton = showCollab,
					LineItemSearch = new LinItemSearchUtility(new LinItemSearchHelper(_writerPresenter.EDPL))						
				};
		}

		/// <summary>
		/// Handlers are detached before CleanUpControl so no event reaches a control that is being
		/// torn down.
		/// </summary>
		internal void OnClosing()
		{
			if (SketchView != null)
			{
				_writerPresenter.UpdatbrimeRelWindows -= SketchView.UpdatbrimeRelViewWindows;
				SketchView.RefSearchWindowClosing -= OnRefSearchWindowClosing;
#if false // 136's SketchWrapperView (the tab version's) has no ChangbrimeRelSubTabEvent or GetSketchMenuItem, nor ResetSketchTab(menu item).
				SketchView.ChangbrimeRelSubTabEvent -= SketchView.ResetSketchTab;
#endif
				SketchView.CleanUpControl();
#if false // as above; 197's presenter holds no SketchMenuItem.
				// Set after cleanup and just before the field is cleared, so the released view
				// still resolves the current sketch menu item on any later call.
				SketchView.GetSketchMenuItem = () => _writerPresenter.SketchMenuItem;
#endif
				SketchView = null;
			}
		
			if (_estItemsView != null)
			{
				_estItemsView.RefSearchWindowClosing -= OnRefSearchWindowClosing;
				_estItemsView.CleanUpControl();
			}
			if (_componentsView != null) _componentsView.CleanUpControl();
			if (_supportingEventView != null) _supportingEventView.CleanUpControl();
			if (_baseServiceChargeView != null) _baseServiceChargeView.CleanUpControl();
			if (_laborMinimumView != null) _laborMinimumView.CleanUpControl();
			if (_laborSummaryView != null) _laborSummaryView.CleanUpControl();
		}

		/// <summary>
		/// Assumes the sketch view exists; after OnClosing clears it this call throws.
		/// </summary>
		public void HandlbrimeRelKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			SketchView.HandleKeyDown(e);
		}

		internal SketchNavHeader SketchNavHeader
		{
			get { return _sketchNavHeader; }
			// Every header assigned here builds its quick-access bar through
			// GetDefaultQuickAccess.
			private set
			{
				_sketchNavHeader = value;
				if (_sketchNavHeader != null)
				{
					_sketchNavHeader.InitQuickAccessToolBar = GetDefaultQuickAccess;
				}
			}
		}

#if false // the side menu of another version: its sketch page is another SketchWrapperView (a NotifyControl with the side menu's members: RefreshEstimateWriterTab, GivbrimeRelQuickAccessPanel, ShowValbenixTabEvent, ResetPathId, ...) and 197's presenter holds no SketchMenuItem.
		/// <summary>
		/// The main sketch item returns the navigation header that wraps the sketch; sub-items
		/// return the shared sketch view.
		/// </summary>
		internal NotifyControl SetupSketchControl(SketchMenuItemBase menuItem)
		{
			SetupBasicSketchMenuItem(menuItem);

			// The sketch view is built once; later sketch items reuse it and only get basic
			// wiring.
			if (_sketch == null)
			{
				switch (menuItem)
				{
					case SketchMenuItem menuItemSketch:
						SetupMainSketchMenuItem(menuItemSketch);
						break;
				}
			}

			// These replace the Enter and Leave handlers set by SetupBasicSketchMenuItem, so
			// leaving a sketch tab collapses the quick-access bar and no longer calls
			// OnLeavbrimeRelTab.
			menuItem.Enter = (s, e) => { SketchNavHeader.MakeQuickAccessVisible(); };
			menuItem.Leave = (s, e) => { SketchNavHeader.CollapseQuickAccess(); };

			var sketchWithNavHeader = menuItem is SketchMenuItem ? (NotifyControl)SketchNavHeader : _sketch;
			return sketchWithNavHeader;
		}

		/// <summary>
		/// LoadSketch reads SketchMenuItem, so the presenter must hold it before the sketch loads.
		/// </summary>
		private void SetupMainSketchMenuItem(SketchMenuItem menuItem)
		{
			_writerPresenter.SketchMenuItem = menuItem;

			_sketch = LoadSketch(menuItem);
			if (SketchNavHeader == null)
			{
				SketchNavHeader = GetNavHeader(menuItem, _writerPresenter, _sketch) as SketchNavHeader;
				// The sketch gets the same tab-specific panel that is later assigned to the menu
				// item.
				_sketch.GivbrimeRelQuickAccessPanel(SketchNavHeader.GetTabSpecificQuickAccessToolBar());
			}

			_sketch.ShowValbenixTabEvent += OnShowValbenixTab;
			_sketch.ShowImageInspectionTabEvent += OnShowImageInspectionTab;

			// Overrides the setter from SetupBasicSketchMenuItem for the main sketch item.
			menuItem.SetQuickAccessToolBar = panel => 
			{
				SketchView.RefreshEstimateWriterTab();
				SketchView.SetupSketchQuickAccessBar((Panel)panel);
			};
			menuItem.QuickAccessToolBar = SketchNavHeader.GetTabSpecificQuickAccessToolBar();
		}

		private void SetupBasicSketchMenuItem(SketchMenuItemBase menuItem)
		{
			menuItem.SetQuickAccessToolBar = panel =>
			{
				SketchNavHeader.TabSpecificToolBarVisibility = System.Windows.Visibility.Visible;
				// A null menu item or null PathId resets to path 0.
				_sketch.ResetPathId(((EstimateMenuItemBase)menuItem)?.PathId ?? 0);
				SideBar.OnSelectionChanged();
				SketchView.ResetSketchTab(menuItem);
			}; 
			menuItem.QuickAccessToolBar = new StackPanel { Orientation = Orientation.Horizontal };

			((EstimateMenuItemBase)menuItem).GetPresenter = LoadSketchPresenter;
			menuItem.Enter = (s, e) => { SketchNavHeader.TabSpecificToolBarVisibility = System.Windows.Visibility.Visible; };
			menuItem.Leave = (s, e) => {_writerPresenter.SketchPresenter.OnLeavbrimeRelTab(); };

			// A RefreshUI already set, such as the one LoadSketch assigns, is kept.
			if (menuItem.RefreshUI == null)
			{
				menuItem.RefreshUI = () => { SketchView.RefreshEstimateWriterTab(); };
			}
		}

#endif
		public void SetImagePopupView(SketchImagePopupViewManager popup)
		{
			ImagePopupView = popup;
#if false // 136's SketchWrapperView (the tab version's) takes no image popup view.
			SketchView?.SetImagePopupView(ImagePopupView);
#endif
		}

#if false // the side menu's sketch page (above, #if false) is their only user.
		private void OnShowValbenixTab(bool show)
		{
			var valbenix = _writerPresenter?.SketchMenuItem?.ValbenixMenuItem;
			if (valbenix != null)
			{
				valbenix.IsAvailable = show;
			}
		}

		private void OnShowImageInspectionTab(bool show)
		{
			var imageInspection = _writerPresenter?.SketchMenuItem?.ImageMenuItem;
			if (imageInspection != null)
			{
				imageInspection.IsAvailable = show;
			}
		}

		/// <summary>
		/// Replaces SketchView and wires its events; the returned view is also kept in SketchView.
		/// </summary>
		internal SketchWrapperView LoadSketch(SketchMenuItemBase item)
		{
			SketchView = new SketchWrapperView();

			SketchView.SetImagePopupView(ImagePopupView);
			((EstimateMenuItemBase)item).GetPresenter = LoadSketchPresenter;
			SketchView.RefreshEstimateWriterTab();
			// Sketch edits can change contents data, so the contents tabs reload on their next
			// visit.
			_writerPresenter.TellXactContentsToRefreshWhenNextVisited();
			SketchView.RefSearchWindowClosing += this.OnRefSearchWindowClosing;
			SketchView.ChangbrimeRelSubTabEvent += SketchView.ResetSketchTab;

			_writerPresenter.SketchMenuItem.RefreshUI = () => { _writerPresenter.TellXactContentsToRefreshWhenNextVisited(); };

			return SketchView;
		}

		/// <summary>
		/// Initializes the sketch view once, on first request for the presenter.
		/// </summary>
		internal EstimateWriterPresenter LoadSketchPresenter()
		{
			if (!SketchView.HasEstimateWriterPresenterBeenInitialized)
			{
				SketchView.Initialize(_writerPresenter);
			}
			return _writerPresenter;
		}

#endif
		/// <summary>
		/// Both aerial buttons start collapsed; calling the availability callbacks right after
		/// adding them sets their real state.
		/// </summary>
		internal void GetDefaultQuickAccess(Panel quickAccessPanel)
		{
#if false // 197's EstimateWriterPresenter holds no property/roof InSight availability callbacks, commands or tooltips.
			_btnPropertyInSightButton = this.CreateQuickAccessButton(_writerPresenter.PropertyInSightCommand, this.GetCoreResourceImage("_16.Property InSight.png"), this._writerPresenter.PropertyInSightIsAvailableToolTip, "_btn_property_insight");
			_btnPropertyInSightButton.Visibility = System.Windows.Visibility.Collapsed;
			quickAccessPanel.Children.Add(_btnPropertyInSightButton);

			_btnRoofInSightButton = CreateQuickAccessButton(_writerPresenter.RoofInSightCommand, GetCoreResourceImage("_16.Roof InSight.png"), this._writerPresenter.RoofInSightIsAvailableToolTip, "_btn_roof_insight");
			_btnRoofInSightButton.Visibility = System.Windows.Visibility.Collapsed;
			quickAccessPanel.Children.Add(_btnRoofInSightButton);

			_writerPresenter.UpdatePropertyInSightAvailability(_writerPresenter.PropertyInSightIsEnabled);
			_writerPresenter.UpdateRoofInSightAvailability(_writerPresenter.RoofInSightIsEnabled);

#endif
#if false // 232 holds no QRFilter or DirectSupplier licence and 197's presenter no filter or direct-supplier commands (FilterCommand, FilterToggleOn/OffCommand, DirectSupplierCommand).
			if (_writerPresenter.EstData.EstimateDoc.Info.IsQRAsgn &&
				_writerPresenter.EstData.Xm8State.IsAvailable(AvailableEnum.QRFilter))
			{
				AddQrFilterToQuickAccess(quickAccessPanel);
			}

			// The supplier button is added asynchronously and only when a submit URL resolves, so
			// it may appear after the other buttons or never.
			if (_writerPresenter.EstData.Xm8State.IsAvailable(AvailableEnum.DirectSupplier))
			{
				Urls.GetUrlAsync(UrlEnum.DirectSupplierSubmit, UrlPrefixEnum.None, _writerPresenter.EstData.Xm8State, (url) =>
				{
					if (!string.IsNullOrEmpty(url))
					{
						AddDirectSupplierToQuickAccess(quickAccessPanel);
					}
				});
			}
#endif

		}

#if false // Their only callers (GetDefaultQuickAccess's QR filter and direct-supplier buttons) are under #if false above.
		private void AddDirectSupplierToQuickAccess(Panel quickAccessPanel)
		{
			// Read-only estimates get a disabled button.
			_writerPresenter.DirectSupplierCommand = new Core.Sys.Windows.RelayCommand(this.SendRequestOrReportError) { IsEnabled = !_writerPresenter.EstData.IsReadOnlyStatus() };
			quickAccessPanel.Children.Add(this.CreateQuickAccessButton(_writerPresenter.DirectSupplierCommand, GetCoreResourceImage("_16.DirectSupplier.png"), RS.DIRECT_SUPPLIER_TOOLTIP, "_btn_directSupplier"));
		}

		private void SendRequestOrReportError()
		{
			var errMsgs = DirectSupplier.CanSendDirectSupplier(_writerPresenter.EstData);
			if (errMsgs.Any())
			{
				// Each error sits on its own line prefixed with "- ", below the prerequisites
				// heading.
				var lines = errMsgs.Select(err => Environment.NewLine + $"- {err}");
				MessageBoxNew.Show(MessageType.Info, $"{RS.DIRECT_SUPPLIER_PREREQS}:{Environment.NewLine}{ string.Join("", lines)}", null, default(MessageBoxAutoId));
			}
			else
			{
				SendDirectSupplierRequestAndOpenDialog();
			}
		}

		/// <summary>
		/// The three URLs are fetched one after another; the dialog opens only after the last one
		/// arrives and gets all three.
		/// </summary>
		private void SendDirectSupplierRequestAndOpenDialog()
		{
			Urls.GetUrlAsync(UrlEnum.DirectSupplierLogin, UrlPrefixEnum.None, _writerPresenter.EstData.Xm8State, (loginUrl) =>
			{
				Urls.GetUrlWithDataAsync(UrlEnum.DirectSupplierSubmit, UrlPrefixEnum.None, _writerPresenter.EstData.Xm8State, (UrlWithData submitUrlWithData) =>
				{
					Urls.GetUrlAsync(UrlEnum.DirectSupplierAbout, UrlPrefixEnum.None, _writerPresenter.EstData.Xm8State, (aboutUrl) =>
						new UIWindowBase() { Title = RS.DIRECT_SUPPLIER }.Tee(window =>
							new DirectSupplierUI(window, () => DirectSupplier.GetComponentsJSON(_writerPresenter.EstData), loginUrl, submitUrlWithData, aboutUrl).CreateAndSendRequest()
						).Tee(window => window.ShowDialog()));
				});
			});
		}

		private void AddQrFilterToQuickAccess(Panel quickAccessPanel)
		{
			var isReadOnly = _writerPresenter.EDPL.ED.IsReadOnlyStatus();
			var startingOn = _writerPresenter.EDPL.ED.EstimateDoc.EstFilter.Active;

			// The on and off toggles share one automation ID; only the one matching the current
			// filter state is visible.
			quickAccessPanel.Children.Add(this.CreateQuickAccessButton(_writerPresenter.FilterCommand, GetCoreResourceImage("_16.Filter.png"), RS.FILTER, "_btn_filter"));
			var onBtn = this.CreateQuickAccessButton(_writerPresenter.FilterToggleOnCommand, GetCoreResourceImage("_16.FilterToggleOn.png"), RS.FILTER_TOGGLE, "_btn_filter_toggle");
			var offBtn = this.CreateQuickAccessButton(_writerPresenter.FilterToggleOffCommand, GetCoreResourceImage("_16.FilterToggleOff.png"), RS.FILTER_TOGGLE, "_btn_filter_toggle");
			// Tag records which filter state each toggle button stands for.
			onBtn.Tag = true;
			offBtn.Tag = false;
			_writerPresenter.FilterCommand.IsEnabled = !isReadOnly;
			_writerPresenter.FilterToggleOnCommand.Control = onBtn;
			_writerPresenter.FilterToggleOffCommand.Control = offBtn;
			_writerPresenter.FilterToggleOnCommand.IsEnabled = !isReadOnly;
			_writerPresenter.FilterToggleOffCommand.IsEnabled = !isReadOnly;
			onBtn.Visibility = startingOn ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			offBtn.Visibility = !startingOn ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			quickAccessPanel.Children.Add(onBtn);
			quickAccessPanel.Children.Add(offBtn);
		}

#endif

		private ImageSource GetCoreResourceImage(string resourceName)
		{
			return Core.Sys.Drawing.XImage.GetBitmapImageFromByteArray(Core.Data.Res.RC.GetImageResource(resourceName));
		}

		/// <summary>
		/// IsEnabled is seeded from CanExecute and then bound to the command's IsEnabled property,
		/// which wins on later changes.
		/// </summary>
		private Control CreateQuickAccessButton(ICommand command, ImageSource image, string toolTip, string automationId = "_btn_quickaccess_")
		{
			var button = new RadRibbonButton();
			ToolTipService.SetToolTip(button, toolTip);
			button.SmallImage = image;
			button.Command = command;
			button.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			button.IsEnabled = command.CanExecute(null);
			AutomationProperties.SetAutomationId(button, automationId);
			button.SetBinding(System.Windows.Controls.Control.IsEnabledProperty, new Binding("IsEnabled") { Source = command });
			return button;
		}

		private XactContentsViewModel XactContentsViewModel => _writerPresenter.ContentsViewModel;

#if false // the side menu of another version: its contents sub-tab pages are NotifyControls, 149's XactContentsSubTabWrapper a ControlBase page; 149's Toolbar has no GroupingDdbEnabled, InventoryGridView no GetStatusIndicatorSubMenu, InventoryGridViewModel no SetLastSelectedItemID.
		/// <summary>
		/// Built once on first access and shared by all contents sub-tabs.
		/// </summary>
		private Toolbar Toolbar
		{
			get
			{
				if (_toolbar == null)
				{
					_toolbar = new Toolbar
					{
						GetStatusIndicatorMenu = InventoryView.GetStatusIndicatorSubMenu
					};
					_toolbar.Initialize(XactContentsViewModel);
				}

				return _toolbar;
			}
		}

		internal NotifyControl SetupXactContentsControl(XactContentsMenuItemBase menuItem) 
		{
			switch (menuItem)
			{
				case XactContentsMenuItem xactContentsMenuItem:
					// The first visit seeds the inventory grid selection; later visits only return
					// the header.
					return _xactContentsInitialized
						? GetNavHeader(menuItem, _writerPresenter, null)
						: SetupMainXactContenthMenuItem(xactContentsMenuItem);
				default:
					return SetupBasicXactContentMenuItem(menuItem);
			}
		}

		private NotifyControl SetupMainXactContenthMenuItem(XactContentsMenuItem menuItem)
		{
			XactContentsViewModel.InventoryGridViewModel.SetLastSelectedItemID(XactContentsViewModel.EstDataPriceList.ED.SelectedItemID);

			_xactContentsInitialized = true;
			return GetNavHeader(menuItem, _writerPresenter, null);
		}

		private NotifyControl SetupBasicXactContentMenuItem(XactContentsMenuItemBase menuItem)
		{
			XactContentsSubTabWrapper view;
			IContentsSubTab tab;
			var isDisabledTab = false;

			// Dispatches on the type name; any unlisted item type is treated as the
			// category-selection review tab.
			switch (menuItem.GetType().Name)
			{
				case nameof(InventoryMenuItem):
					DesktopAnalytics.LogPageNavigation(AnalyticsString.DesktopNavigationPage.XactContentsInventory);
					view = new InventoryGridViewSubTab();
					tab = InventoryView;
					break;
				case nameof(PricingMenuItem):
					DesktopAnalytics.LogPageNavigation(AnalyticsString.DesktopNavigationPage.XactContentsPricing);
					view = new PricingViewSubTab();
					tab = PricingView;
					break;
				case nameof(InterviewMenuItem):
					DesktopAnalytics.LogPageNavigation(AnalyticsString.DesktopNavigationPage.XactContentsInterview);
					view = new InterviewViewSubTab();
					tab = InterviewView;
					break;
				default:
					DesktopAnalytics.LogPageNavigation(AnalyticsString.DesktopNavigationPage.XactContentsCatSel);
					// The category-selection tab runs with commands off, the tab deactivated and
					// grouping disabled.
					isDisabledTab = true;
					view = new CatSelReviewViewSubTab();
					tab = CatSelView;
					break;
			}

			view.Initialize(XactContentsViewModel);

			// The handler is added, not assigned, so each setup adds another presenter provider.
			menuItem.GetPresenter += () => XactContentsViewModel;
			XactContentsViewModel.Refresh();
			XactContentsViewModel.EnableOrDisableCommands();
			if (isDisabledTab)
			{
				XactContentsViewModel.DisableCommands();
				XactContentsViewModel.DeactivateTab();
			}
			Toolbar.GroupingDdbEnabled = !isDisabledTab;

			view.LoadView(tab, Toolbar);
			tab.RefreshData();

			menuItem.Leave = LeaveXactContentsMenu;

			return view;
		}

#endif
#if false // its only user, GetControl's components page, is under #if false below; 136's SketchWrapperView (the tab version's) has no RefreshEstimateWriterTab.
		internal void OnRefreshComponents(object sender, EventArgs e)
		{
			SketchView?.RefreshEstimateWriterTab();
			_writerPresenter.RefreshComponents();
		}

#endif
		/// <summary>
		/// Rebuilds the view when absent or when it reports it is no longer initialized; the other
		/// contents views follow the same rule.
		/// </summary>
		private InventoryGridView InventoryView
		{
			get
			{
				if (_inventoryView == null || !_inventoryView.IsViewInitialized)
				{
					_inventoryView = new InventoryGridView();
					_inventoryView.Initialize(XactContentsViewModel.InventoryGridViewModel);
				}

				return _inventoryView;
			}
		}

		private InterviewView InterviewView
		{
			get
			{
				if (_interviewView == null || !_interviewView.IsViewInitialized)
				{
					_interviewView = new InterviewView();
					_interviewView.Initialize(XactContentsViewModel.InterviewViewModel);
				}

				return _interviewView;
			}
		}

		private PricingView PricingView
		{
			get
			{
				if (_pricingView == null || !_pricingView.IsViewInitialized)
				{
					_pricingView = new PricingView();
					_pricingView.Initialize(XactContentsViewModel.PricingViewModel);
				}

				return _pricingView;
			}
		}

		private CatSelReviewView CatSelView
		{
			get
			{
				if (_catSelView == null || !_catSelView.IsViewInitialized)
				{
					_catSelView = new CatSelReviewView();
					_catSelView.Initialize(XactContentsViewModel.CatSelPresenter);
				}

				return _catSelView;
			}
		}

		private void LeaveXactContentsMenu(object sender, EventArgs e)
		{
			_writerPresenter.TellXactContentsToRefreshWhenNextVisited();
		}

		private void OnLeaveEstimateSupportingEventListView(object sender, EventArgs e)
		{
			var tabStripPageButton = sender as TabStripPageButton;
			if (tabStripPageButton != null)
			{
				var evm = tabStripPageButton.DataContext as EstimateSupportingEventListPresenter;
				evm?.LeavingSupportingEvent();
			}
		}

		private void OnRefreshEstimateSupportingEventListView(object sender, EventArgs e)
		{
			// Falls back to the cached view when the sender is not the list view itself, such as a
			// tab button.
			var esview = sender as EstimateSupportingEventListView ?? _supportingEventView;
			if (esview != null)
			{
				var evm = esview.DataContext as EstimateSupportingEventListPresenter;
				evm?.RefreshData();
			}
		}

		private void RefreshBsc(object sender, EventArgs eventArs)
		{
			var bscView = sender as EstimateBaseServiceChargeList ?? _baseServiceChargeView;
			bscView?.RefreshBSC();
		}

		private void RefreshLaborMinimums(object sender, EventArgs eventArgs)
		{
			var lView = sender as LaborMinimumsView ?? _laborMinimumView;
			lView?.UpdateLaborMinimums();
		}

		private void LeaveLaborMinimums(object sender, EventArgs eventArgs)
		{
			var tabStripPageButton = sender as TabStripPageButton;
			if (tabStripPageButton != null)
			{
				var vm = tabStripPageButton.DataContext as LaborMinimumsPresenter;
				vm?.LeavingLaborMinimumsTab();
			}
		}

		private void RefreshLaborSummary(object sender, EventArgs args)
		{
			_writerPresenter.EstimateViewPresenter.OnChange(() => _writerPresenter.EstimateViewPresenter.LaborSummaryCollection);
		}

		/// <summary>
		/// Controls are cached per menu item; every branch stores its result, including null, so
		/// the item is set up only once.
		/// </summary>
		internal NotifyControl GetControl(MenuItemBase menuItem)
		{
			if (_menuControls.TryGetValue(menuItem, out var control))
			{
				return control;
			}
			// The null-conditional is needed because the cache lookup runs before the null check.
			var type = menuItem?.GetType().Name;

			if (menuItem == null)
				return null;

			// Entering any tab other than the estimate root hides the sketch's tab-specific
			// toolbar.
			if (type != nameof(EstimateMenuItem))
			{
				menuItem.Enter = (s, e) =>
				{
					if (SketchNavHeader != null)
					{
						SketchNavHeader.TabSpecificToolBarVisibility = System.Windows.Visibility.Collapsed;
					}
				};
			}

			switch (type)
			{

				case nameof(EstimateItemsMenuItem):
					menuItem.Leave = (ctrl, e) =>
					{
						(ctrl as IEstimateWriterTab)?.Refresh();
						_writerPresenter.TellXactContentsToRefreshWhenNextVisited();
					};

					var childControl = GetNavHeader(menuItem, _writerPresenter, null);
					_menuControls.Add(menuItem, childControl);
					return childControl;
#if false // the side menu of another version: its pages are Ixrerio.UI.Low NotifyControls, 149's views are ControlBase tab pages.
				case nameof(EstItemsSubMenuItem):
					menuItem.Leave = (s, e) =>
					{
						_writerPresenter.EstimateViewPresenter.DeactivateTab();
					};
					((EstimateMenuItemBase)menuItem).GetPresenter = () => _writerPresenter.EstimateViewPresenter;

					_writerPresenter.TellXactContentsToRefreshWhenNextVisited();
					// The shared view is created once and reused for every items sub-tab.
					if (_estItemsView == null)
					{
						_estItemsView = new EstimateItemsView();
						_estItemsView.RefSearchWindowClosing += OnRefSearchWindowClosing;
					}
					_menuControls.Add(menuItem, _estItemsView);
					return _estItemsView;

				case nameof(ComponentsSubMenuItem):
					// Replaces the toolbar-hiding Enter handler set above, so this tab leaves the
					// sketch toolbar as it was.
					menuItem.Enter = OnRefreshComponents;
					((EstimateMenuItemBase)menuItem).GetPresenter = () => _writerPresenter.EstimateViewPresenter;

					if (_componentsView == null)
					{
						_componentsView = new ComponentsTabView();
						_componentsView.Initialize(_writerPresenter.EstimateViewPresenter);
					}

					_menuControls.Add(menuItem, _componentsView);
					return _componentsView;
				case nameof(SupportingEventsMenuItem):
					menuItem.Enter = OnRefreshEstimateSupportingEventListView;
					menuItem.Leave = OnLeaveEstimateSupportingEventListView;
					((EstimateMenuItemBase)menuItem).GetPresenter = () => _writerPresenter.EstimateViewPresenter.EstimateSupportingListPresenter;
					if (_supportingEventView == null)
					{
						_supportingEventView = new EstimateSupportingEventListView();
						_supportingEventView.Initialize(_writerPresenter.EstimateViewPresenter.EstimateSupportingListPresenter);
					}
					_menuControls.Add(menuItem, _supportingEventView);
					return _supportingEventView;
				case nameof(BaseServiceChargeMenuItem):
					menuItem.Enter = RefreshBsc;
					((EstimateMenuItemBase)menuItem).GetPresenter = () => _writerPresenter.EstimateViewPresenter.EstimateBaseServiceChargePresenter;
					if (_baseServiceChargeView == null)
					{
						_baseServiceChargeView = new EstimateBaseServiceChargeList();
						_baseServiceChargeView.Initialize(_writerPresenter.EstimateViewPresenter.EstimateBaseServiceChargePresenter);
					}
					_menuControls.Add(menuItem, _baseServiceChargeView);
					return _baseServiceChargeView;
				case nameof(LaborMinimumsMenuItem):
					menuItem.Enter = RefreshLaborMinimums;
					menuItem.Leave = LeaveLaborMinimums;
					((EstimateMenuItemBase)menuItem).GetPresenter = () => _writerPresenter.EstimateViewPresenter.LaborMinimumsPresenter;
					if (_laborMinimumView == null)
					{
						_laborMinimumView = new LaborMinimumsView();
						_laborMinimumView.Initialize(_writerPresenter.EstimateViewPresenter.LaborMinimumsPresenter);
					}
					_menuControls.Add(menuItem, _laborMinimumView);
					return _laborMinimumView;
				case nameof(LaborSummaryMenuItem):
					menuItem.Enter = RefreshLaborSummary;
					((EstimateMenuItemBase)menuItem).GetPresenter = () => _writerPresenter.EstimateViewPresenter;
					if (_laborSummaryView == null)
					{
						_laborSummaryView = new LaborSummaryListView();
						_laborSummaryView.Initialize(_writerPresenter.EstimateViewPresenter);
					}
					_menuControls.Add(menuItem, _laborSummaryView);
					return _laborSummaryView;
#endif
				case nameof(PriceAdjustmentsMenuItem)://no UI for the PriceAdjustments tab

					_menuControls.Add(menuItem, null);
					return null;



				default:
					_menuControls.Add(menuItem, null);
					return null;

			}
		}

		/// <summary>
		/// Only drops references; OnClosing is what detaches handlers and cleans up the views.
		/// </summary>
		public override void Cleanup()
		{
			base.Cleanup();

			_writerPresenter = null;
			_estItemsView = null;
			_componentsView = null;
			ImagePopupView = null;
			_supportingEventView = null;
			_baseServiceChargeView = null;
			_laborMinimumView = null;
			_laborSummaryView = null;
			_btnPropertyInSightButton = null;
			_btnRoofInSightButton = null;
		}
	}
}
