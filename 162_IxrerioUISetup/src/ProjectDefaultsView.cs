/*
 * Hosts the project defaults preference page and turns the presenter's requests into modal
 * dialogs. Initialize receives the presenter and sets up the optional tag pane. It then attaches a
 * handler to each of the presenter's dialog events and copies the price list defaults flag into
 * the two radio buttons. Last, it binds the presenter as DataContext and signals it. Each handler
 * builds its dialog from the object the presenter passed, makes this control the owner and shows
 * it modally. The radio button handler writes the choice back and refreshes whether activity
 * selection is enabled.
 */
namespace Ixrerio.UI.Setup
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Ixrerio.Data.SmartListRows;
    using Ixrerio.MP.Global.Enums;
    using Ixrerio.MP.Global.Presenter;
    using Ixrerio.MP.Global.ViewModel;
    using Ixrerio.MP.Proj;
    using Ixrerio.MP.Proj.Presenter.Preferences;
    using Ixrerio.MP.Proj.ViewModel;
    using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
    using Ixrerio.UI.Global;
    using Ixrerio.UI.Proj;
    using Ixrerio.MP.Proj.Model.Preferences;
    using Core.Sys;
    using Core.UI.WPF;
    using Core.UI;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.MP.Proj.Model.TaxJurisdiction;
    using Ixrerio.MP.Global.Model;
    using Ixrerio.UI.Contact;
    using Ixrerio.MP.Contact.Model;
    using Ixrerio.MP.Contact.Presenter;
    using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
    using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
    using Ixrerio.Data.Res;

    /// <summary>
    /// Interaction logic for ProjectDefaultsView.xaml
    /// </summary>
    public partial class ProjectDefaultsView : ControlBase, IPreferencePageView<ProjectDefaultsPresenter, ProjectDefaultsModel>
    {
        #region Private Fields (1) 

        private ProjectDefaultsPresenter _presenter;
        /// <summary>
        /// Holds the most recently opened price list filter dialog; each OpenPriceListFilterSL
        /// request replaces it with a new instance.
        /// </summary>
        private PriceListFilterSLView priceListFilterSL;

        #endregion Private Fields 

        #region Constructors (1) 

        public ProjectDefaultsView()
        {
            InitializeComponent();
        }
        #endregion Constructors 

        #region Public Methods (1) 

        public void Initialize(ProjectDefaultsPresenter presenter)
        {
            _presenter = presenter;

            // The tag pane is initialized only when the presenter supplies a pane model; otherwise
            // it is left untouched.
            if (presenter.PaneModel != null)
            {
                var tagPanePresenter = new TagPanePresenter(presenter.PaneModel);
                _tagPane.Initialize(tagPanePresenter);
            }

            presenter.OpenCompanyHeaderSL += c =>
                {
                    var m = c as CompanyHeaderSLViewModel;
                    m.IsDialog = true;
                    // Opens the company header smart list as a 500 by 350 dialog, passing the view
                    // model marked as a dialog.
                    var sl = this.CreateSmartListDialog<CompanyHeaderPagedSLView, CompanyHeaderSLViewModel,
                        CompanyHeaderPagedSlRow>(m, 500, 350, RS.COMPANY_HEADER);
                    sl.ShowDialog();
                };
            presenter.OpenPriceListSL += p =>
                {
                    var plvm = p as SelectPLViewModel;
                    // The cast only checks the type; the original object is passed to Initialize,
                    // and any other type is ignored without showing anything.
                    if (plvm != null)
                    {
                        var plsl = new SelectPLView();
                        plsl.Initialize(p);
                        plsl.SetOwner(this);
                        plsl.ShowDialog();
                    }
                };
            presenter.OpenTaxJurisdictionSL += p =>
                {
                    var fp = p as TaxJurisdictionSLPresenter;
                    if (fp != null)
                    {
                        TaxJurisdictionSLView fs = new TaxJurisdictionSLView();
                        fs.Initialize(fp);
                        fs.SetOwnerControl(this);
                        fs.ShowDialog();
                    }
                };
            presenter.OpenPriceListFilterSL += p =>
            {
                var fp = p as PriceListFilterSLPresenter;
                if (fp != null)
                {
                    priceListFilterSL = new PriceListFilterSLView();
                    priceListFilterSL.Initialize(fp);
                    priceListFilterSL.SetOwnerControl(this);
                    priceListFilterSL.ShowDialog();
                }
            };
            presenter.OpenContactSL += p =>
                {
                    var fp = p as ContactSmartListPresenter;
                    if (fp != null)
                    {
                        var fs = new ContactSmartListView();
                        fs.Initialize(fp);
                        fs.SetOwnerControl(this);
                        fs.ShowDialog();
                    }
                };
            presenter.ShowCatAddonDialog += new ProjectDefaultsPresenter.ShowCatAddonDelegate(ShowCatAddonDialog);
            // Exactly one of the two radio buttons is checked to match the presenter's current
            // flag.
            if (_presenter.UsePriceListDefaults)
                _rbUsePLDefaults.IsChecked = true;
            else
                _rbSelectAct.IsChecked = true;
            _cbActivitySelection.IsEnabled = _presenter.EnableActivitySelection;
            // Binding happens after all handlers are attached, and Initialized is called last, so
            // any dialog request raised from then on reaches a handler.
            DataContext = presenter;
            presenter.Initialized();
        }
        private void ShowCatAddonDialog(PLDoc pldoc, AddonTypeEnum addonType, IXm8State state)
        {
            // The WinForms dialog is disposed when the block ends, whatever the result.
            using (var f = new CatAddonsForm())
            {
                f.Initialize(state.ProjDefaults.CategorySpecificAddons, addonType, false, null, pldoc.Categories,
                    state);
                // Only an OK result copies the edited document into the project defaults' category
                // addons via Assign; any other result leaves them unchanged.
                if (f.ShowDialog(Win32Window) == System.Windows.Forms.DialogResult.OK)
                    state.ProjDefaults.CategorySpecificAddons.Assign(f.ModifiedDoc);
            }
        }

        #endregion Public Methods 

        private void UsePLDefaultsChange(object sender, RoutedEventArgs e)
        {
            // True only when the price list defaults button raised the event; any other sender
            // sets the flag to false.
            _presenter.UsePriceListDefaults = sender == _rbUsePLDefaults;
            _cbActivitySelection.IsEnabled = _presenter.EnableActivitySelection;
        }
    }
}
