/*
 * Hosts the preferences dialog: a shell control whose page area is swapped to a new view each time
 * the DesktopPreferenceDialogPresenter raises a page-show event. The presenter reaches the view
 * either through a direct Initialize call or by being set as DataContext. Initialize subscribes
 * the view to the page-show events and to the warning, prompt and progress actions, then calls the
 * presenter's Initialized and makes it the DataContext. Every handler queues its work on the
 * view's Dispatcher, so the presenter can raise these events from any thread while the UI is built
 * on the dispatcher thread. CleanUpView detaches the warning, prompt and progress handlers and the
 * Loaded handler, and it requires Initialize to have run first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

using Core.UI;

using Core.Sys;
using Core.Sys.MVVM;

using Ixrerio.MP.Global;
using Ixrerio.MP.Global.Model;

using Ixrerio.UI.Global;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.UI.Proj;
using Core.MP.Presenter.UI;
using Ixrerio.MP.Proj.Presenter.Preferences.Valuation;
using Ixrerio.UI.CovLoss;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.UI.Contact;
using Sketch.UI.Settings;
using Sketch.MP.Settings.Presenter;
using Core.MP.Model.UI;
using static Core.MP.Model.MessageBoxModel;

namespace Ixrerio.UI.Setup
{
	/// <summary>
	/// Interaction logic for SetupWindowView.xaml
	/// </summary>
	public partial class SetupWindowView : ControlBase, IViewDialog<DesktopPreferenceDialogPresenter, Ixrerio.MP.Proj.Model.Preferences.DesktopPreferenceDialogModel>
    {  
        //Field
        Dictionary<string, object> _usedPages;

        /// <summary>
        /// Presenter that drives this view; stays null until Initialize runs, which is why the
        /// Loaded handler checks it before use.
        /// </summary>
        DesktopPreferenceDialogPresenter _presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupWindowView" /> class.
        /// </summary>
        public SetupWindowView()
        {
            // Created in the constructor so the ClearCachedPages handler added in Initialize
            // always has a dictionary to clear.
            _usedPages = new Dictionary<string, object>();

            // Builds the XAML tree, including _setupShell, which Initialize needs before it can
            // hand the shell its presenter.
            InitializeComponent(); 
            
            // Lets a presenter assigned as DataContext, for example through a binding, start
            // Initialize without an explicit call.
            DataContextChanged += OnDataContextChanged;
            // OnLoad is forwarded only through this handler, so the presenter hears about loading
            // only while this subscription is in place.
            Loaded += SetupWindowView_Loaded;
        }

        void SetupWindowView_Loaded(object sender, RoutedEventArgs e)
        {
            // If the view loads before any presenter has arrived, OnLoad is skipped for that load
            // and is not replayed later.
            if (_presenter != null)
            {
                _presenter.OnLoad();
            }
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as cast gives null for any other DataContext type, so unrelated values and a
            // cleared DataContext are ignored.
            var presenter = e.NewValue as DesktopPreferenceDialogPresenter;

            // Comparing against _presenter stops re-entry: Initialize sets DataContext to the same
            // presenter, and the resulting change event then arrives here with presenter equal to
            // _presenter, so Initialize does not run a second time.
            if (presenter != null && presenter != _presenter)
            {
                Initialize(presenter);
                // Detaching after the first presenter means any later DataContext change cannot
                // rewire the view. When Initialize is called directly instead, this line is never
                // reached and the handler stays attached.
                DataContextChanged -= OnDataContextChanged;
                
            }
        }

        /// <summary>
        /// The order matters: _presenter is assigned before anything uses it, and all event
        /// subscriptions are made before Initialized is called, so any event the presenter raises
        /// from inside Initialized already reaches these handlers.
        /// </summary>
        public void Initialize(DesktopPreferenceDialogPresenter presenter)
        {
            _presenter = presenter;

            // The shell receives its own sub-presenter from the dialog presenter. Its
            // SetPageContent is the single place where every page handler below puts its view.
            _setupShell.Initialize(_presenter.SetupShellPresenter);

            // Connects each page-show event of the presenter to the handler that builds the
            // matching view.
            WireShowPageEvents(presenter);

            // Warnings and progress forms requested by the presenter are shown through the
            // Dispatcher-based handlers below.
            _presenter.ShowWarningAction     +=  ShowWarningHandler;
            _presenter.ShowProgressFormAction +=  ShowProgressFormHandler;

            // Yes/no prompts return their answer through the callback the presenter supplies, not
            // through a return value.
            _presenter.ShowPromptAction      +=  ShowYesNo;

            // Raised by the presenter to empty _usedPages. This handler is an anonymous lambda,
            // and CleanUpView does not remove it.
            _presenter.ClearCachedPages += () => 
                {
                    _usedPages.Clear(); 
                };

            // Called only after every handler is attached, so page or message requests raised
            // while the presenter initializes are not lost.
            _presenter.Initialized();

            // Done last. When Initialize was reached from OnDataContextChanged, the DataContext
            // already holds this presenter and no change event follows. On a direct call, the
            // change event fires and is ignored by the equality check.
            this.DataContext = _presenter;
        }

        // Wire Page Handlers
        void WireShowPageEvents(DesktopPreferenceDialogPresenter presenter)
        {
            // The presenter's CleanUp is called before any page-show handler from this view is
            // attached.
            presenter.CleanUp();
         
            // Each subscription pairs one presenter event with the handler below that accepts the
            // same presenter type. A new page needs both an event line here and a handler.
            presenter.ShowAdditionalChargeSettingsPage          += ShowAdditionalChargeSettingsPage;
            presenter.ShowLossDefaultsPage                      += ShowLossDefaultsPage;
            presenter.ShowProjectDefaultsPage                   += ShowProjectDefaultsPage;
            presenter.ShowReportsDefaultsPage                   += ShowReportsDefaultsPage;
            presenter.ShowSketchConstructionDefaultsPage        += ShowSketchConstructionDefaultsPage;
            presenter.ShowSketchDocumentDefaultsPage            += ShowSketchDocumentDefaultsPage;
            presenter.ShowSketchDoorAndWindowDefaultsPage       += ShowSketchDoorAndWindowDefaultsPage;
            presenter.ShowSketchFlooringDefaultsPage            += ShowSketchFlooringDefaultsPage;
            presenter.ShowSketchStaircaseDefaultsPage           += ShowSketchStaircaseDefaultsPage;
            presenter.ShowSketchSystemDefaultsPage              += ShowSketchSystemDefaultsPage;
            presenter.ShowSketchViewDefaultsPage                += ShowSketchViewDefaultsPage;
            presenter.ShowStatementDefaultsPage                 += ShowStatementDefaultsPage;
            presenter.ShowSystemConfigDefaultsPage              += ShowSystemConfigDefaultsPage;
            presenter.ShowSystemGeneralPage                     += ShowSystemGeneralPage;
            presenter.ShowSystemSecuritySetupPage               += ShowSystemSecuritySetupPage;
            presenter.ShowSystemUsersPage                       += ShowSystemUsersPage;
            presenter.ShowSystemUserRolesPage                   += ShowSystemUserRolesPage;
            presenter.ShowSystemSecurityGroupsPage              += ShowSystemSecurityGroupsPage;
            presenter.ShowXactContentsUserOptionsPage           += ShowXactContentsUserOptionsPage;
            presenter.ShowSystemInspectionSettingsPage          += ShowSystemInspectionSettingsPage;
            // Wired exactly like the others; only the column alignment differs.
            presenter.ShowRemoteServerSettingsPage += ShowRemoteServerSettingsPage;
            presenter.ShowCashSettlementSettingsPage            += ShowCashSettlementSettingsPage;
            presenter.ShowDepreciationSettingsPage              += ShowDepreciationSettingsPage;
            presenter.Show3rdPartySettingsPage                  += Show3rdPartySettingsPage;
            presenter.ShowAgricultureValuationPage              += ShowAgricultureValuationPage;
            presenter.ShowCommercialValuationPage               += ShowCommercialValuationPage;
            presenter.ShowCondoValuationPage                    += ShowCondoValuationPage;
            presenter.ShowManufacturedHomeValuationPage         += ShowManufacturedHomeValuationPage;
            presenter.ShowResidentialValuationPage              += ShowResidentialValuationPage;
            presenter.ShowXactContentsDefaultsPage              += ShowXactContentsDefaultsPage;

        }

        //Event Handlers
        void ShowWarningHandler(string warning)
        {
            // BeginInvoke queues the message box and returns at once, so the presenter's call does
            // not wait for the user to close the warning. The box is owned by this view.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate { MessageBoxNew.Warning(this, warning, null); });
        }

        void ShowYesNo(string prompt, MessageBoxDialogClosed onClosed)
        {
            // The call returns before the user answers, so the presenter gets the yes/no result
            // only through the onClosed callback that is passed on to the message box.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate { MessageBoxNew.YesNoQuestion(this, prompt, onClosed); });
        }

		/// <summary>
		/// Each request builds a new progress view and presenter around the supplied model.
		/// Repeated requests therefore open separate forms rather than reusing one.
		/// </summary>
		void ShowProgressFormHandler(ProgressFormModel progressModel)  
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var useCaseView = new ProgressFormView();
                var useCasePresenter = new ProgressFormPresenter(progressModel);

                // The view gets its presenter before Show, so it is bound to the model when it
                // first appears.
                useCaseView.Initialize(useCasePresenter);
                useCaseView.Show();
            });
        }
        
        /// <summary>
        /// Each page handler follows the same pattern: it creates a fresh view on every event,
        /// initializes it with the presenter carried by the event, and replaces the shell's page
        /// content. Views are not taken from or stored in _usedPages.
        /// </summary>
        void ShowSystemGeneralPage(Ixrerio.MP.Proj.Presenter.Preferences.System.SystemGeneralPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                // The general system page is displayed by SystemInfoView, so searching by the
                // presenter's name will not find this view.
                var view = new SystemInfoView();
                view.Initialize(presenter);

                // SetPageContent is called on the dispatcher thread inside the queued delegate,
                // after the view has its presenter.
                _setupShell.SetPageContent(view);

             }); 
        }

        /// <summary>
        /// The configuration defaults presenter is hosted by SystemConfigurationView.
        /// </summary>
        void ShowSystemConfigDefaultsPage(Ixrerio.MP.Proj.Presenter.Preferences.System.SystemConfigurationDefaultsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SystemConfigurationView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

             }); 
        }

        /// <summary>
        /// Security setup page, built and shown with the same pattern.
        /// </summary>
        void ShowSystemSecuritySetupPage(Ixrerio.MP.Proj.Presenter.Preferences.System.SystemSecuritySetupPresenter presenter)
        {
             Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SystemSecuritySetupView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

             }); 
        }
        
        /// <summary>
        /// The loss defaults page is rebuilt on every request, so none of its view state is kept
        /// between visits.
        /// </summary>
        void ShowLossDefaultsPage(LossDefaultsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new LossDefaultsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        void ShowProjectDefaultsPage(ProjectDefaultsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new ProjectDefaultsView();

                view.Initialize(presenter);

                _setupShell.SetPageContent(view);
                
              }); 
        }
      
        /// <summary>
        /// The additional-charge settings event carries a FeesContainerPresenter, which is hosted
        /// by FeesContainerView.
        /// </summary>
        void ShowAdditionalChargeSettingsPage(Ixrerio.MP.Global.Presenter.FeesContainerPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
               var view = new FeesContainerView();
               view.Initialize(presenter);

                _setupShell.SetPageContent(view);
             }); 
        }

        /// <summary>
        /// The statement defaults presenter type is StatementsPresenter, and its view is
        /// StatementDefaultsView.
        /// </summary>
        void ShowStatementDefaultsPage(StatementsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new StatementDefaultsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

             }); 
        }
        
        /// <summary>
        /// Sketch system defaults are hosted by SketchSystemPreferencesView.
        /// </summary>
        void ShowSketchSystemDefaultsPage(SketchSystemPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SketchSystemPreferencesView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

             }); 
        }

        /// <summary>
        /// Sketch document defaults are hosted by SketchDocumentPreferencesView.
        /// </summary>
        void ShowSketchDocumentDefaultsPage(SketchDocumentDefaultsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SketchDocumentPreferencesView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// Sketch view defaults are hosted by SketchViewPreferencesView.
        /// </summary>
        void ShowSketchViewDefaultsPage(SketchViewPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SketchViewPreferencesView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// The construction presenter is fully qualified so that it resolves from the Ixrerio
        /// preferences namespace among the several imported sketch namespaces.
        /// </summary>
        void ShowSketchConstructionDefaultsPage(Ixrerio.MP.Proj.Presenter.Preferences.Sketch.SketchConstructionPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SketchConstructionPreferencesView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// Door and window defaults use a view named after the same defaults presenter.
        /// </summary>
        void ShowSketchDoorAndWindowDefaultsPage(SketchDoorAndWindowDefaultsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SketchDoorAndWindowDefaultsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// The staircase page event carries a custom-staircase presenter, hosted by
        /// SketchCustomStaircaseDefaultsView.
        /// </summary>
        void ShowSketchStaircaseDefaultsPage(SketchCustomStaircaseDefaultsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SketchCustomStaircaseDefaultsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// The flooring defaults event carries a flooring-properties presenter and view.
        /// </summary>
        void ShowSketchFlooringDefaultsPage(SketchFlooringPropertiesPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SketchFlooringPropertiesView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }
        
        /// <summary>
        /// The reports defaults presenter is ReportsPresenter, hosted by ReportDefaultsView.
        /// </summary>
        void ShowReportsDefaultsPage(ReportsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new ReportDefaultsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

             }); 
        }

        /// <summary>
        /// The users list page is rebuilt from its presenter on every request.
        /// </summary>
        void ShowSystemUsersPage(Ixrerio.MP.Proj.Presenter.Preferences.System.SystemUsersPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SystemUsersView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

             }); 
        }

        /// <summary>
        /// The user roles page follows the same create-initialize-replace steps.
        /// </summary>
        void ShowSystemUserRolesPage(Ixrerio.MP.Proj.Presenter.Preferences.System.SystemUserRolesPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SystemUserRolesView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

             }); 
        }

        /// <summary>
        /// The security groups presenter is taken from an imported namespace, unlike the other
        /// fully qualified system presenters.
        /// </summary>
        void ShowSystemSecurityGroupsPage(SystemSecurityGroupsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new SystemSecurityGroupsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

             }); 
        }

        /// <summary>
        /// Per-user contents options use XactContentsUserOptionsView. The system-wide contents
        /// options are handled separately at the end of the file.
        /// </summary>
        void ShowXactContentsUserOptionsPage(XactContentsUserOptionsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new XactContentsUserOptionsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// The inspection settings event carries a profile inspection rules presenter, which
        /// ProfileInspectionRulesView displays.
        /// </summary>
        void ShowSystemInspectionSettingsPage(Ixrerio.MP.Proj.Presenter.Preferences.System.SystemProfileInspectionRulesPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new ProfileInspectionRulesView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        void ShowRemoteServerSettingsPage(RemoteServerDefaultsPresenter presenter)
        {
            // The same queued create-initialize-replace steps as the other pages, only spread over
            // more lines.
            Dispatcher.BeginInvoke
             (
                System.Windows.Threading.DispatcherPriority.Normal,
                (Action)delegate
                {
                    var view = new RemoteServerDefaultsView();
                    view.Initialize(presenter);
                    _setupShell.SetPageContent(view);
                }
             ); 
        }

        /// <summary>
        /// The cash settlement event carries a global presenter, so its view comes from a namespace
        /// shared outside the preferences set.
        /// </summary>
        void ShowCashSettlementSettingsPage(Ixrerio.MP.Global.Presenter.CashSettlementControlPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new CashSettlementControlView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// The depreciation settings page shows a DepreciationOptionListView.
        /// </summary>
        void ShowDepreciationSettingsPage(Ixrerio.MP.Proj.Presenter.Preferences.DepreciationOptionListPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new DepreciationOptionListView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// The third-party settings event uses ThirdPartyDefaultsPresenter, because a handler name
        /// cannot start with a digit but the event name can contain one after Show.
        /// </summary>
        void Show3rdPartySettingsPage(ThirdPartyDefaultsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new ThirdPartyDefaultsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// The five valuation pages (agriculture, commercial, condo, manufactured home,
        /// residential) each pair a ValuationPref presenter with its matching view.
        /// </summary>
        void ShowAgricultureValuationPage(AgriculturalValuationPrefPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new AgriculturalValuationPrefView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// Commercial valuation preferences page.
        /// </summary>
        void ShowCommercialValuationPage(CommercialValuationPrefPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new CommercialValuationPrefView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// Condo valuation preferences page.
        /// </summary>
        void ShowCondoValuationPage(CondoValuationPrefPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new CondoValuationPrefView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// Manufactured home valuation preferences page.
        /// </summary>
        void ShowManufacturedHomeValuationPage(ManufacturedHomeValuationPrefPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new ManufacturedHomeValuationPrefView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// Residential valuation preferences page.
        /// </summary>
        void ShowResidentialValuationPage(ResidentialValuationPrefPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new ResidentialValuationPrefView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// The system-wide contents options page, backed by XactContentsSystemOptionsPresenter and
        /// shown in XactContentsOptionsView.
        /// </summary>
        void ShowXactContentsDefaultsPage(XactContentsSystemOptionsPresenter presenter)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)delegate
            {
                var view = new XactContentsOptionsView();
                view.Initialize(presenter);

                _setupShell.SetPageContent(view);

            });
        }

        /// <summary>
        /// Requires Initialize to have run first, because _presenter is dereferenced without a null
        /// check. The page-show subscriptions and the ClearCachedPages handler are left in place.
        /// </summary>
        public void CleanUpView()
        {
            _presenter.ShowWarningAction      -=  ShowWarningHandler;
            _presenter.ShowProgressFormAction -= ShowProgressFormHandler;
            _presenter.ShowPromptAction       -= ShowYesNo;

            // Once Loaded is detached, loading the view again no longer calls the presenter's
            // OnLoad.
            Loaded -= SetupWindowView_Loaded;
        }
    }
}
