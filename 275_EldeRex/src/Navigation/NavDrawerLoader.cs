/*
 * Builds the project navigation drawer's list of sections on the loader's background thread.
 * NavDrawerLoader emits the sections in a fixed order: Required, Estimate, Photos, Documents and
 * More. EditProjectNavDrawerLoaderHelper decides whether each entry appears, using the current
 * project model, its Xm8State availability flags and the limited-user setting. Each item carries
 * the fragment tag it opens, and an item is marked selected when its tag equals the tag passed to
 * the constructor. Documents and More are expandable groups whose header item is inserted at index
 * 0, and their expanded state comes from constructor flags.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Ixrerio.Interface.ITables;
using Shared;
using Shared.Project;
using EldeRex.Estimate;
using Jalterel.Core.Project;
using Shared.Res;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace EldeRex.Navigation
{
    internal class NavDrawerLoader : Android.Support.V4.Content.AsyncTaskLoader
    {
        /// <summary>
        /// Copied into the IsExpanded of the Documents section; the next field does the same for
        /// the More section.
        /// </summary>
        private bool _isFormsListExpanded;
        private bool _isAdvancedListExpanded;
        private bool _isEstimate;
        /// <summary>
        /// Compared with each item's FragmentTag in CreateNavDrawerItem to decide which entry is
        /// highlighted.
        /// </summary>
        private string _selectedFragment;
        private SelectedEstimateView _selectedEstimateView;
        private EditProjectNavDrawerLoaderHelper _helper;

        public NavDrawerLoader(Context context, bool isFormsListExpanded, bool isAdvancedListExpanded, string selectedFragmentTag, bool isEstimate, SelectedEstimateView selectedEstimateView) : base(context)
        {
            _isFormsListExpanded = isFormsListExpanded;
            _isAdvancedListExpanded = isAdvancedListExpanded;
            _isEstimate = isEstimate;
            _selectedFragment = selectedFragmentTag;
            _selectedEstimateView = selectedEstimateView;
            // The helper is bound to whatever project model is current when the loader is
            // constructed, so every visibility decision in one load reads that model.
            _helper = new EditProjectNavDrawerLoaderHelper(AndroidShared.ModelManager.CurrentProjectModel);
        }

        protected override void OnStartLoading()
        {
            // Loading is forced on every start without checking for a previous result, so each
            // start rebuilds the whole list from the current state.
            ForceLoad();
        }

        /// <summary>
        /// Each entry is wrapped in a section, and single entries get a one-item section, so the
        /// adapter only handles one shape. A section is added only when its condition holds and it
        /// is not null.
        /// </summary>
        public override Java.Lang.Object LoadInBackground()
        {
            var navList = new JavaList<Section<ProjectListNavigationItem>>();

            // Required is the only entry added unconditionally, so the list is never empty and
            // always starts with it.
            var required = CreateNavDrawerItem(RS.REQUIRED, Resource.Drawable.icons8_asterisk, "EldeRex.insuredinfo.RequiredInfoFragment");
            navList.Add(CreateSingleItemSection(required));

            var estimateLandingPage = _helper.GetEstimateLandingPage(_selectedEstimateView);
            var estimateNavItem = CreateEstimateNavItem(estimateLandingPage);
            // Overrides the tag-based selection from CreateNavDrawerItem, because the landing page
            // tag can vary while the caller already knows whether an estimate view is showing.
            estimateNavItem.Selected = _isEstimate;
            // A null landing page means the estimate is unavailable, so the section is dropped
            // even though CreateSingleItemSection always returns a non-null section.
            AddIfNeeded(navList, CreateSingleItemSection(estimateNavItem), estimateLandingPage != null);

            var photoNavItem = CreateNavDrawerItem(RS.LBL_PHOTOS_TITLE, Resource.Drawable.icons8_camera, "EldeRex.insuredinfo.PhotosEntryFragment");
            AddIfNeeded(navList, CreateSingleItemSection(photoNavItem), _helper.ShowPhotos);

            var documents = CreateDocumentsSection();
            // CreateDocumentsSection returns null when none of reports, forms or attachments are
            // shown, so the null check decides this case.
            AddIfNeeded(navList, documents, documents != null);

            var moreSection = CreateMoreSection();
            // CreateMoreSection never returns null, so its item count decides. The header is only
            // inserted when there are items, which makes a count above zero mean at least one real
            // entry.
            AddIfNeeded(navList, moreSection, moreSection.SectionData.Count > 0);

            return navList;
        }

        private Section<ProjectListNavigationItem> CreateSingleItemSection(ProjectListNavigationItem item)
        {
            return new Section<ProjectListNavigationItem>{ SectionData = new List<ProjectListNavigationItem>() { item } };
        }

        private ProjectListNavigationItem CreateEstimateNavItem(string estimateLandingPage)
        {
            // XactContents instances get a different label and icon but open the same landing page
            // as a normal estimate.
            if (_helper.ShowXactContentsItemEntry)
            {
                return CreateNavDrawerItem(RS.XACTCONTENTS, Resource.Drawable.icons8_settings, estimateLandingPage);
            }

            return CreateNavDrawerItem(RS.ESTIMATE, Resource.Drawable.icons8_calculator, estimateLandingPage);
        }

        /// <summary>
        /// An item without a fragment tag can never be selected, even if the selected tag is also
        /// null.
        /// </summary>
        private ProjectListNavigationItem CreateNavDrawerItem(string menuText, int? iconId = null, string fragmentTag = null)
        {
            return new FragmentNavigationItem{
                ListName = menuText,
                IconId = iconId,
                FragmentTag = fragmentTag,
                Selected = fragmentTag != null && fragmentTag == _selectedFragment
            };
        }

        /// <summary>
        /// Header rows carry the section enum instead of a fragment tag, so tapping one can
        /// identify which group to expand or collapse.
        /// </summary>
        private ProjectListNavigationItem CreateExpandableSectionItem(string menuText, EditProjectExpandableSections header, int? iconId = null)
        {
            return new ExpandableProjectNavItem { Section = header, ListName = menuText, IconId = iconId };
        }

        private Section<ProjectListNavigationItem> CreateDocumentsSection()
        {
            var documents = new List<ProjectListNavigationItem>();

            var showReports = _helper.ShowReports;
            var showForms = _helper.ShowForms;
            var showAttachments = _helper.ShowAttachments;

            // Returning null here rather than an empty section lets LoadInBackground drop the
            // whole group.
            if (!showReports && !showForms && !showAttachments)
            {
                return null;
            }

            var report = CreateNavDrawerItem(RS.LBL_REPORTS_TITLE, fragmentTag: "EldeRex.reports.ReportsFragment");
            AddIfNeeded(documents, report, showReports);

            var forms = CreateNavDrawerItem(RS.FORMS, fragmentTag: "FormsListFragment");
            AddIfNeeded(documents, forms, showForms);

            var attachments = CreateNavDrawerItem(RS.ATTACHMENTS, fragmentTag: "EldeRex.documents.AttachmentsFragment");
            AddIfNeeded(documents, attachments, showAttachments);

            // if only one item is showing remove the section header
            if (documents.Count > 1)
            {
                // With two or more children, a Documents header is placed first so the children
                // appear under an expandable group. For example, reports and forms together give
                // [Documents header, Reports, Forms].
                documents.Insert(0, CreateExpandableSectionItem(RS.DOCUMENTS, EditProjectExpandableSections.Documents, Resource.Drawable.icons8_documents));
            }
            else
            {
                // At least one flag is true at this point, so index 0 exists. The lone item shows
                // at top level, so it borrows the documents icon because these items are created
                // without one.
                documents[0].IconId = Resource.Drawable.icons8_documents;
            }
                

            // The documents group uses the forms expansion flag for its expanded state.
            return new Section<ProjectListNavigationItem> { SectionData = documents, IsExpanded = _isFormsListExpanded };
        }

        private Section<ProjectListNavigationItem> CreateMoreSection()
        {
            var moreSectionData = new List<ProjectListNavigationItem>();

            var insured = CreateNavDrawerItem(RS.INSURED, fragmentTag: "EldeRex.insuredinfo.InsuredFragment");
            AddIfNeeded(moreSectionData, insured, _helper.ShowInsured);

            var dates = CreateNavDrawerItem(RS.LBL_DATES_TITLE, fragmentTag: "EldeRex.insuredinfo.DatesFragment");
            AddIfNeeded(moreSectionData, dates, _helper.ShowDates);

            var personnel = CreateNavDrawerItem(RS.LBL_PERSONNEL_TITLE, fragmentTag: "EldeRex.insuredinfo.PersonnelFragment");
            AddIfNeeded(moreSectionData, personnel, _helper.ShowPersonnel);

            var cdm = CreateNavDrawerItem(RS.CDM, fragmentTag: "EldeRex.insuredinfo.CDMFragment");
            AddIfNeeded(moreSectionData, cdm, _helper.ShowCDM);

            var notes = CreateNavDrawerItem(RS.LBL_NOTES_TITLE, fragmentTag: "EldeRex.insuredinfo.NotesFragment");
            AddIfNeeded(moreSectionData, notes, _helper.ShowNotes);

            // Type of estimate, loss and coverage are only offered while DatabaseInitializer
            // reports a connection, in addition to their own helper checks.
            if (DatabaseInitializer.Connected)
            {
                var typeOfEstimate = CreateNavDrawerItem(RS.TYPE_OF_ESTIMATE, fragmentTag: "EldeRex.insuredinfo.TypeOfEstimateFragment");
                AddIfNeeded(moreSectionData, typeOfEstimate, _helper.ShowTypeOfEstimate);

                var loss = CreateNavDrawerItem(RS.LOSS, fragmentTag: "EldeRex.lossinfo.PersonnelFragment");
                AddIfNeeded(moreSectionData, loss, _helper.ShowLoss);

                var coverage = CreateNavDrawerItem(RS.LBL_COVERAGE_TITLE, fragmentTag: "EldeRex.insuredinfo.CoverageFragment");
                AddIfNeeded(moreSectionData, coverage, _helper.ShowCoverage);
            }

            var pricing = CreateNavDrawerItem(RS.LBL_PRICING_TITLE, fragmentTag: "PricingFragment");
            AddIfNeeded(moreSectionData, pricing, _helper.ShowPricing);

            if (DatabaseInitializer.Connected && _helper.ShowLaborMins)
            {
                var laborMins = CreateNavDrawerItem(RS.LABOR_MINIMUMS_SHORT, fragmentTag: "EldeRex.fragments.LaborMinFragment");
                // Added directly because the enclosing condition already includes the helper check
                // that AddIfNeeded would apply.
                moreSectionData.Add(laborMins);
            }

            var addOns = CreateNavDrawerItem(RS.ADDONS, fragmentTag: "EldeRex.insuredinfo.AddonsFragment");
            AddIfNeeded(moreSectionData, addOns, _helper.ShowAddOns);

            var reportText = CreateNavDrawerItem(RS.LBL_REPORT_TEXT_TITLE, fragmentTag: "EldeRex.insuredinfo.ReportTextFragment");
            AddIfNeeded(moreSectionData, reportText, _helper.ShowReportText);

            // The More header goes in only when something follows it. For example, if only Notes
            // is visible the section becomes [More header, Notes] with a count of 2.
            InsertIfNeeded(moreSectionData, 0, CreateExpandableSectionItem(RS.MORE, EditProjectExpandableSections.AdvancedOptions, Resource.Drawable.icons8_plus_sign_6), moreSectionData.Count > 0);

            return new Section<ProjectListNavigationItem> { SectionData = moreSectionData, IsExpanded = _isAdvancedListExpanded };
        }

        /// <summary>
        /// Skips the section when the flag is false or the section is null, which lets callers pass
        /// a nullable builder result together with its condition.
        /// </summary>
        private void AddIfNeeded(JavaList<Section<ProjectListNavigationItem>> navList, Section<ProjectListNavigationItem> item, bool shouldAdd)
        {
            if (shouldAdd && item != null)
            {
                navList.Add(item);
            }
        }

        private void AddIfNeeded(List<ProjectListNavigationItem> sectionList, ProjectListNavigationItem item, bool shouldAdd)
        {
            if (shouldAdd && item != null)
            {
                sectionList.Add(item);
            }
        }

        /// <summary>
        /// A negative index or a null item is ignored instead of throwing.
        /// </summary>
        private void InsertIfNeeded(List<ProjectListNavigationItem> sectionList, int index, ProjectListNavigationItem item, bool shouldAdd)
        {
            if (shouldAdd && index >= 0 && item != null)
            {
                sectionList.Insert(index, item);
            }
        }
    }

    /// <summary>
    /// Holds every visibility rule for the drawer. Each property is recomputed on every read from
    /// the project model, its Xm8State and the static limited-user setting. Most rules need the
    /// matching AvailableEnum flag, and many are also hidden for limited users.
    /// </summary>
    internal class EditProjectNavDrawerLoaderHelper
    {
        private ProjectModel _projectModel;
        private IXm8State _xm8State;

        public EditProjectNavDrawerLoaderHelper(ProjectModel projectModel)
        {
            _projectModel = projectModel;
            // The Xm8State reference is captured once here. A later replacement of
            // EstimateData.Xm8State on the model would not be seen by this helper.
            _xm8State = projectModel.EstimateData.Xm8State;
        }

        public bool ShowPhotos => _xm8State.IsAvailable(AvailableEnum.Photos);
        public bool ShowReports => _xm8State.IsAvailable(AvailableEnum.Reports);
        public bool ShowForms => _xm8State.IsAvailable(AvailableEnum.Forms) && _projectModel.ShouldShowForms;
        public bool ShowAttachments => _xm8State.IsAvailable(AvailableEnum.Attachments) && _projectModel.ShouldShowDocumentAttachments && !ShowLimitedUserInterface;
        public bool ShowInsured => _xm8State.IsAvailable(AvailableEnum.Insured) && !ShowLimitedUserInterface;
        public bool ShowDates => _xm8State.IsAvailable(AvailableEnum.Dates) && !ShowLimitedUserInterface;
        public bool ShowPersonnel => _xm8State.IsAvailable(AvailableEnum.Personnel) && PersonnelFieldsVisible() && !ShowLimitedUserInterface;
        public bool ShowCDM => _projectModel.ShouldShowCDM && !ShowLimitedUserInterface;
        public bool ShowNotes => _xm8State.IsAvailable(AvailableEnum.Notes);
        /// <summary>
        /// Type of estimate is shown only for contractor projects and loss only for non-contractor
        /// ones, and both depend on the TypeOfEstimate availability flag. Because of this, at most
        /// one of the two can be true for a given project.
        /// </summary>
        public bool ShowTypeOfEstimate => _projectModel.IsContractorType && _xm8State.IsAvailable(AvailableEnum.TypeOfEstimate) && !ShowLimitedUserInterface;
        public bool ShowLoss => !_projectModel.IsContractorType && _xm8State.IsAvailable(AvailableEnum.TypeOfEstimate) && LossFieldsVisible() && !ShowLimitedUserInterface;
        public bool ShowCoverage => _xm8State.IsAvailable(AvailableEnum.Coverage) && !ShowLimitedUserInterface && !_projectModel.IsContractorType;
        public bool ShowPricing => _xm8State.IsAvailable(AvailableEnum.Pricing) && !ShowLimitedUserInterface;
        public bool ShowLaborMins => _projectModel.ShouldShowLaborMinimums && _xm8State.IsAvailable(AvailableEnum.LaborMinimums) && !ShowLimitedUserInterface;
        public bool ShowAddOns => _projectModel.ShouldShowAddons && _xm8State.IsAvailable(AvailableEnum.AddOns) && !ShowLimitedUserInterface;
        public bool ShowReportText => _xm8State.IsAvailable(AvailableEnum.ReportText);
        /// <summary>
        /// Read from UserRightsUtil on every access, so a change in user rights is reflected the
        /// next time any property that depends on it is read.
        /// </summary>
        public bool ShowLimitedUserInterface => Shared.Util.UserRightsUtil.IsLimitedUser;
        public bool ShowXactContentsItemEntry => _projectModel.IsXactContentsInstance; 

        /// <summary>
        /// Returns the fragment tag the estimate entry should open, or null to hide that entry.
        /// Only the None case depends on availability flags and preferences.
        /// </summary>
        public string GetEstimateLandingPage(SelectedEstimateView selectedEstimateView)
        {
            switch (selectedEstimateView)
            {
                case SelectedEstimateView.None:
                    // XactContents instances and projects without a loaded sketch always go to the
                    // list view, before the availability and limited-user checks below.
                    if (ShowXactContentsItemEntry || !_projectModel.IsSketchLoaded)
                    {
                        return "ListViewItemsInventoryFragment";
                    }

                    var showSketch = _xm8State.IsAvailable(AvailableEnum.ViewSketch);
                    var showList = _xm8State.IsAvailable(AvailableEnum.ItemPriceList);
                    // Limited users, or projects where neither view is available, get null and
                    // therefore no estimate entry at all.
                    if ((!showSketch && !showList) || ShowLimitedUserInterface)
                    {
                        return null;
                    }

                    if (showSketch && !showList)
                    {
                        return "SketchFragment";
                    }
                    if (showList && !showSketch)
                    {
                        return "ListViewItemsInventoryFragment";
                    }

                    // When both views are available, a saved default preference picks one. Without
                    // a saved preference the user is sent to a landing page that offers the
                    // choice.
                    if (AndroidShared.Preferences.Instance.HasDefaultSketchViewPreference)
                    {
                        return AndroidShared.Preferences.Instance.DefaultChosenSketchViewIsListView ? "ListViewItemsInventoryFragment" : "SketchFragment";
                    }

                    return "EstimateLandingPageFragment";
                case SelectedEstimateView.Sketch:
                    return "SketchFragment";
                // Any selected view other than None or Sketch goes to the list view.
                default:
                    return "ListViewItemsInventoryFragment";
            }
        }

        /// <summary>
        /// The loss page is worth showing if at least one of its fields would be visible. Type of
        /// loss counts only for non-contractor projects, and loss type counts only when coverages
        /// are shown.
        /// </summary>
        private bool LossFieldsVisible()
        {
            var lossModel = _projectModel.LossInfo;
            var scopeTypeModel = _projectModel.ScopeType;

            return lossModel.ShouldShowClaimNumber
                || lossModel.ShouldShowPolicyNumber
                || _xm8State.IsAvailable(AvailableEnum.LostDate)
                || lossModel.ShouldShowPolicyType
                || lossModel.ShouldShowCatCode
                || lossModel.ShouldShowNumRoomsAffected
                || (lossModel.ShouldShowTypeOfLoss && !_projectModel.IsContractorType)
                || lossModel.ShouldShowCauseOfLoss
                || lossModel.ShouldShowWaterCategoryFields
                || (_projectModel.ShouldShowCoverages && lossModel.ShouldShowLossType)
                || scopeTypeModel.HasScopeTypes
                || lossModel.ShouldShowRoofDamage
                || lossModel.ShouldShowRoofTypeAndAge
                || lossModel.ShouldShowPartialRoofReplacement
                || lossModel.ShouldShowFullRoofReplacement
                || lossModel.ShouldShowPaidBillOnly
                || lossModel.ShouldShowWaiver
                || lossModel.ShouldShowInceptionDate
                || lossModel.ShouldShowEffectiveDate
                || lossModel.ShouldShowExpirationDate;
        }

        /// <summary>
        /// Personnel is worth showing if any personnel role is available or the project is a FEMA
        /// flood project.
        /// </summary>
        private bool PersonnelFieldsVisible()
        {
            return _xm8State.IsAvailable(AvailableEnum.Estimator)
                || _xm8State.IsAvailable(AvailableEnum.Adjuster)
                || _xm8State.IsAvailable(AvailableEnum.QaManager)
                || _xm8State.IsAvailable(AvailableEnum.Broker)
                || _xm8State.IsAvailable(AvailableEnum.Files)
                || _xm8State.IsAvailable(AvailableEnum.Managers)
                || _xm8State.IsAvailable(AvailableEnum.FemaFloodDefAffil)
                || _projectModel.Personnel.IsFemaFloodProject;
        }
    }

    /// <summary>
    /// Marks a drawer row as a group header. Section identifies which expandable group the header
    /// controls.
    /// </summary>
    public class ExpandableProjectNavItem : ProjectListNavigationItem
    {
        public EditProjectExpandableSections Section { get; set; }
    }
}
