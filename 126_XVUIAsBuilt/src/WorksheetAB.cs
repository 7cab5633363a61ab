/*
 * Builds and drives a scrolling worksheet page. It stacks owner, interview and property-overview
 * sections above seven collapsible feature sections, each wrapped in an ExpandContractControl,
 * with an instruction label on top and a disclaimer label at the bottom. The public constructor
 * creates every section and initializes it against the shared XVDataAB and XVWriterAB.
 * SetUpControls then labels the wrappers, adds everything to the form, sets the tab order and
 * hooks SizeChanged so AdjustForControlSizes restacks the column whenever a wrapper resizes.
 * LoadData, SaveData and ValidatePage fan out to each section in turn, and static helpers copy
 * item-replacement and new-feature selections between project documents and group controls through
 * the writer's Translator.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Core.UI.Reporting;
using Core.Data;
using XV;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Writer;
using Ixrerio.UI.EWD;
using Ixrerio.Busi.EstimateData;
using XVMDL = Ixrerio.Data.XVRes;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;

#endregion

namespace XV.UI.AsBuilt
{
  //===========================================================
  // class WorksheetAB
  //===========================================================

  public class WorksheetAB : XVWriterChild, IAddressFocusableControl
  {
    //---------------------------------------------------------
    // Private fields
    //---------------------------------------------------------

    private XV.XVDataAB _pXVData;
    /// <summary>
    /// Writer passed to every section's Initialize; its IsReadOnly, GetResultsPageSeen, Translator
    /// and ProfileCode are consulted by the load, save and validate paths below.
    /// </summary>
    private XVWriterAB _pXVWrit;

    /// <summary>
    /// Owner section; besides the normal load/save path it has its own special load/save entry
    /// points and raises ForceSaveSpecial, which this page handles.
    /// </summary>
    private OwnerInformationSection _pOwnerInformationSection;
    private InterviewInformationSection _pInterviewInformationSection;
    private PropertyOverviewSectionAB _pPropertyOverviewSection;

    /// <summary>
    /// Created in SetUpControls and given a fixed 50-pixel height; it is the first control in the
    /// vertical stack, so every other Top is derived from its Bottom.
    /// </summary>
    private Label _pInstructionLabel;

    /// <summary>
    /// Each feature section below is paired with an ExpandContractControl that hosts it as
    /// SectionControl; the wrapper, not the section, is what sits on the form and gets tab order
    /// and resize wiring.
    /// </summary>
    private InteriorFinishesSection _pInteriorFinishesSection;
    private ExpandContractControl _pECCInteriorFinishes;

    private Kitchens _pKitchensSection;
    private ExpandContractControl _pECCKitchens;

    private BathroomUpgradesSection _pBathroomUpgradesSection;
    private ExpandContractControl _pECCBathroomUpgrades;

    private AdditionalFeaturesAB _pAdditionalFeaturesSection;
    private ExpandContractControl _pECCAdditionalFeatures;

    private HomeSystems _pHomeSystemsSection;
    private ExpandContractControl _pECCHomeSystems;

    private ExteriorFeatureUpgrades _pExteriorFeaturesSection;
    private ExpandContractControl _pECCExteriorFeatures;

    private UserDefinedFeatureSection _pUserDefinedFeaturesSection;
    private ExpandContractControl _pECCUserDefinedFeatures;

    /// <summary>
    /// Last control in the stack; its text is left empty for investment-type companies but it still
    /// occupies 40 pixels.
    /// </summary>
    private Label _pDisclaimerLabel;

    /// <summary>
    /// True from construction until the first SaveData call; while true, error icons stay hidden,
    /// validation is skipped unless forced or the results page was seen, and LoadData auto-expands
    /// sections that hold data.
    /// </summary>
    private Boolean _firstTimeLoading;

    // Required designer variable.
    private System.ComponentModel.IContainer components = null;

    //---------------------------------------------------------
    // class WorksheetAB construction/destruction
    //---------------------------------------------------------

    private WorksheetAB()
    {
      // Sets the inherited _type field before designer initialization runs.
      _type = 0;

      // Double buffering with user painting done entirely in WM_PAINT lets the page repaint in one
      // pass instead of erasing and drawing separately.
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);

      // Required designer support.
      InitializeComponent();

      // Runs after InitializeComponent but before the public constructor adds any sections, so it
      // applies to the bare form only.
      Core.UI.LanguageReplacer.Replace(this);
    }

    /// <summary>
    /// Every section must be created and initialized before SetUpControls, because SetUpControls
    /// assigns them to wrappers, adds them to Controls and reads their sizes.
    /// </summary>
    public WorksheetAB(XVDataAB xvData, XVWriterAB xvWrit) : this()
    {
      _pXVData = xvData;
      _pXVWrit = xvWrit;
      // Starts the page in first-load mode; see the field comment for what this gates.
      _firstTimeLoading = true;

      // The owner and interview sections are initialized with the base XVData and XVWriter types,
      // while the other sections take the AB-specific types directly.
      _pOwnerInformationSection = new OwnerInformationSection();
      _pOwnerInformationSection.Initialize((XV.XVData)_pXVData,
        (XVWriter)_pXVWrit);
      // Lets the owner section ask the page to save owner and interview data immediately; the same
      // delegate form is used in Dispose to unsubscribe.
      _pOwnerInformationSection.ForceSaveSpecial +=
        new Core.Sys.VoidDelegate(OnForceSaveSpecial);

      _pInterviewInformationSection = new InterviewInformationSection();
      _pInterviewInformationSection.Initialize((XV.XVData)_pXVData,
        (XVWriter)_pXVWrit);

      _pPropertyOverviewSection = new PropertyOverviewSectionAB();
      _pPropertyOverviewSection.Initialize(_pXVData, _pXVWrit);

      _pInteriorFinishesSection = new InteriorFinishesSection();
      _pInteriorFinishesSection.Initialize(_pXVData, _pXVWrit);

      _pKitchensSection = new Kitchens();
      _pKitchensSection.Initialize(_pXVData, _pXVWrit);

      _pBathroomUpgradesSection = new BathroomUpgradesSection();
      _pBathroomUpgradesSection.Initialize(_pXVData, _pXVWrit);

      _pAdditionalFeaturesSection = new AdditionalFeaturesAB();
      _pAdditionalFeaturesSection.Initialize(_pXVData, _pXVWrit);

      _pHomeSystemsSection = new HomeSystems();
      _pHomeSystemsSection.Initialize(_pXVData, _pXVWrit);

      _pExteriorFeaturesSection = new ExteriorFeatureUpgrades();
      _pExteriorFeaturesSection.Initialize(_pXVData, _pXVWrit);

      _pUserDefinedFeaturesSection = new UserDefinedFeatureSection();
      _pUserDefinedFeaturesSection.Initialize(_pXVData, _pXVWrit);

      // The wrappers are created here, before SetUpControls, because SetUpControls sets their
      // names, descriptions, card text and SectionControl.
      _pECCInteriorFinishes = new ExpandContractControl();
      _pECCKitchens = new ExpandContractControl();
      _pECCBathroomUpgrades = new ExpandContractControl();
      _pECCAdditionalFeatures = new ExpandContractControl();
      _pECCHomeSystems = new ExpandContractControl();
      _pECCExteriorFeatures = new ExpandContractControl();
      _pECCUserDefinedFeatures = new ExpandContractControl();

      // Completes layout; the control is fully stacked and wired when the constructor returns.
      SetUpControls();
    }
    //---------------------------------------------------------
    // class WorksheetAB private methods
    //---------------------------------------------------------

    //---------------------------------------------------------
    // Set up all the controls
    //---------------------------------------------------------
    private void SetUpControls()
    {
      // Set up the section names
      _pECCInteriorFinishes.SectionName = XVMDL.XVRS.INTERIOR_FINISHES;
      // Each wrapper gets a section name, a longer description and card text, all taken from the
      // XVRS resource constants.
      _pECCKitchens.SectionName = XVMDL.XVRS.KITCHENS;
      _pECCBathroomUpgrades.SectionName = XVMDL.XVRS.BATHROOMS;
      _pECCAdditionalFeatures.SectionName = XVMDL.XVRS.ADDITIONAL_FEATURES;
      _pECCHomeSystems.SectionName = XVMDL.XVRS.HOME_SYSTEMS;
      _pECCExteriorFeatures.SectionName = XVMDL.XVRS.EXTERIOR_FEATURES;
      _pECCUserDefinedFeatures.SectionName = XVMDL.XVRS.USER_DEFINED_FEATURES;

      // Set up all the text
      _pInstructionLabel = new Label();
      _pInstructionLabel.Text =
        XVMDL.XVRS.AS_BUILT_WORKSHEET_INSTRUCTIONS_MSG;
      _pInstructionLabel.Height = 50;
      _pInstructionLabel.TextAlign = ContentAlignment.MiddleCenter;

      _pECCInteriorFinishes.SectionDescription =
        XVMDL.XVRS.FLOOR__WALL_AND_CEILING_FINISHES;
      _pECCKitchens.SectionDescription =
        XVMDL.XVRS.APPLIANCES__CABINETRY_AND_COUNTERTOPS__OTHER_FEATURES;
      _pECCBathroomUpgrades.SectionDescription =
        XVMDL.XVRS.BATH_FIXTURES__VANITY_CABINETS_AND_TOPS__OTHER_FEATURES;
      _pECCAdditionalFeatures.SectionDescription =
        XVMDL.XVRS.LIGHTING__DOORS__STAIRCASES__MISCDOT_OTHER_UPGRADES;
      _pECCHomeSystems.SectionDescription =
        XVMDL.XVRS.HEATING_AND_AC_UPGRADES__FIREPLACES__ETCDOT;
      _pECCExteriorFeatures.SectionDescription =
        XVMDL.XVRS.UPDATES_TO_THE_EXTERIOR_OF_THE_UNIT;
      _pECCUserDefinedFeatures.SectionDescription =
        XVMDL.XVRS.MISCELLANEOUS_CUSTOM_UPGRADES_YOU_CAN_DEFINE;

      _pECCInteriorFinishes.CardText =
        XVMDL.XVRS.INTERIOR_FINISH_UPGRADES;
      _pECCKitchens.CardText =
        XVMDL.XVRS.KITCHEN_UPGRADES;
      _pECCBathroomUpgrades.CardText =
        XVMDL.XVRS.BATHROOM_UPGRADES;
      _pECCAdditionalFeatures.CardText =
        XVMDL.XVRS.ADDITIONAL_INTERIOR_UPGRADES;
      _pECCHomeSystems.CardText =
        XVMDL.XVRS.HOME_SYSTEMS_UPGRADES;
      _pECCExteriorFeatures.CardText =
        XVMDL.XVRS.EXTERIOR_FEATURE_UPGRADES;
      _pECCUserDefinedFeatures.CardText =
        XVMDL.XVRS.USER_DEFINED_FEATURES;

      _pDisclaimerLabel = new Label();
      // The disclaimer text is only set for non-investment company types; otherwise the label
      // stays blank but is still laid out.
      if (_pXVData.Xm8State.CompanyType != CompanyTypeEnum.Investment)
        _pDisclaimerLabel.Text =
          XVMDL.XVRS.AS_BUILT_WORKSHEET_NOTE;
      _pDisclaimerLabel.Height = 40;
      _pDisclaimerLabel.TextAlign = ContentAlignment.MiddleCenter;

      //------------------------
      // Load the sections into the cc's

      _pECCInteriorFinishes.SectionControl=
        _pInteriorFinishesSection;
      // Assigning SectionControl is what places each feature section inside its collapsible
      // wrapper.
      _pECCKitchens.SectionControl =
        _pKitchensSection;
      _pECCBathroomUpgrades.SectionControl =
        _pBathroomUpgradesSection;
      _pECCAdditionalFeatures.SectionControl =
        _pAdditionalFeaturesSection;
      _pECCHomeSystems.SectionControl =
        _pHomeSystemsSection;
      _pECCExteriorFeatures.SectionControl =
        _pExteriorFeaturesSection;
      _pECCUserDefinedFeatures.SectionControl =
        _pUserDefinedFeaturesSection;

      //------------------------

      // Put all the controls on the form
      this.Controls.Add(_pInstructionLabel);
      // Add order matches the visual stack; positions are computed afterwards by
      // AdjustForControlSizes, not by the add order.
      this.Controls.Add(_pOwnerInformationSection);
      this.Controls.Add(_pInterviewInformationSection);
      this.Controls.Add(_pPropertyOverviewSection);
      this.Controls.Add(_pECCInteriorFinishes);
      this.Controls.Add(_pECCKitchens);
      this.Controls.Add(_pECCBathroomUpgrades);
      this.Controls.Add(_pECCAdditionalFeatures);
      this.Controls.Add(_pECCHomeSystems);
      this.Controls.Add(_pECCExteriorFeatures);
      this.Controls.Add(_pECCUserDefinedFeatures);
      // Labels are added so the base Control disposal covers them; Dispose below only releases
      // sections and wrappers explicitly.
      this.Controls.Add(_pDisclaimerLabel);

      // Set up tab order (order in which focus is given to controls when
      //  user presses the tab key)
      SetTabOrder();

      // Wire up events so sizes update automatically
      WireUpEvents();

      // Make all sizes correct
      AdjustForControlSizes(null, null);
    }
    //------------------------

    //---------------------------------------------------------
    // Set tab order
    //---------------------------------------------------------
    private void SetTabOrder()
    {
      // Tab indices follow the top-to-bottom stack; the two labels are left at their default
      // index.
      _pOwnerInformationSection.TabIndex = 0;
      _pInterviewInformationSection.TabIndex = 1;
      _pPropertyOverviewSection.TabIndex = 2;
      _pECCInteriorFinishes.TabIndex = 3;
      _pECCKitchens.TabIndex = 4;
      _pECCBathroomUpgrades.TabIndex = 5;
      _pECCAdditionalFeatures.TabIndex = 6;
      _pECCHomeSystems.TabIndex = 7;
      _pECCExteriorFeatures.TabIndex = 8;
      // Only the ten sections and wrappers are numbered, 0 through 9.
      _pECCUserDefinedFeatures.TabIndex = 9;
    }

    //---------------------------------------------------------
    // Enable resizing as necessary
    //---------------------------------------------------------
    private void WireUpEvents()
    {
      // Only the seven wrappers are subscribed, so expanding or collapsing one shifts everything
      // below it; a size change in the owner, interview or property sections does not trigger a
      // restack here.
      _pECCInteriorFinishes.SizeChanged +=
        new EventHandler(AdjustForControlSizes);
      _pECCKitchens.SizeChanged +=
        new EventHandler(AdjustForControlSizes);
      _pECCBathroomUpgrades.SizeChanged +=
        new EventHandler(AdjustForControlSizes);
      _pECCAdditionalFeatures.SizeChanged +=
        new EventHandler(AdjustForControlSizes);
      _pECCHomeSystems.SizeChanged +=
        new EventHandler(AdjustForControlSizes);
      _pECCExteriorFeatures.SizeChanged +=
        new EventHandler(AdjustForControlSizes);
      _pECCUserDefinedFeatures.SizeChanged +=
        new EventHandler(AdjustForControlSizes);
    }

    //---------------------------------------------------------
    // Set the focus on the form
    //---------------------------------------------------------
    override public void SetFocus() { }

    //---------------------------------------------------------
    // Adjust the controls for their current sizes
    //---------------------------------------------------------
    private void AdjustForControlSizes(object sender, EventArgs e)
    {
      // Invoked both from SizeChanged and directly with null arguments, which works because sender
      // and e are never read. Suspend/Resume batches the eleven Top changes into one layout pass.
      this.SuspendLayout();

      // Each control's Top is set to the previous control's Bottom, giving a gapless column; with
      // the 50-pixel instruction label at Top 0 and a 120-pixel owner section, the interview
      // section lands at Top 170.
      _pOwnerInformationSection.Top = _pInstructionLabel.Bottom;
      _pInterviewInformationSection.Top = _pOwnerInformationSection.Bottom;
      _pPropertyOverviewSection.Top = _pInterviewInformationSection.Bottom;
      // Moving a wrapper changes its location, not its size, so it does not raise SizeChanged
      // again and restacking does not recurse.
      _pECCInteriorFinishes.Top = _pPropertyOverviewSection.Bottom;
      _pECCKitchens.Top = _pECCInteriorFinishes.Bottom;
      _pECCBathroomUpgrades.Top = _pECCKitchens.Bottom;
      _pECCAdditionalFeatures.Top = _pECCBathroomUpgrades.Bottom;
      _pECCHomeSystems.Top = _pECCAdditionalFeatures.Bottom;
      _pECCExteriorFeatures.Top = _pECCHomeSystems.Bottom;
      _pECCUserDefinedFeatures.Top = _pECCExteriorFeatures.Bottom;
      // The disclaimer follows the last wrapper, so its position moves whenever any wrapper
      // expands or collapses.
      _pDisclaimerLabel.Top = _pECCUserDefinedFeatures.Bottom;

      this.ResumeLayout();
    }

    //---------------------------------------------------------
    // class WorksheetAB public methods
    //---------------------------------------------------------

    override public void LoadData()
    {
      // Error icons are turned on once the page has been saved at least once or the results page
      // has been seen; nothing here turns them back off.
      if (!_firstTimeLoading || _pXVWrit.GetResultsPageSeen())
      {
        _pInteriorFinishesSection.ShowErrorIcons = true;
        _pKitchensSection.ShowErrorIcons = true;
        _pBathroomUpgradesSection.ShowErrorIcons = true;
        _pAdditionalFeaturesSection.ShowErrorIcons = true;
        _pHomeSystemsSection.ShowErrorIcons = true;
        _pExteriorFeaturesSection.ShowErrorIcons = true;
        _pUserDefinedFeaturesSection.ShowErrorIcons = true;
      }

      // Sections load after the icon flags are set, so any error display during loading already
      // reflects the new setting.
      LoadDataOnly();

      // Auto-expansion happens only on the first load, so later reloads keep whatever expand state
      // the user chose.
      if (_firstTimeLoading)
      {
        // expand to show all the data we have loaded in
        if (_pInteriorFinishesSection.HasData)
          _pECCInteriorFinishes.Expand();
        if (_pKitchensSection.HasData)
          _pECCKitchens.Expand();
        if (_pBathroomUpgradesSection.HasData)
          _pECCBathroomUpgrades.Expand();
        if (_pAdditionalFeaturesSection.HasData)
          _pECCAdditionalFeatures.Expand();
        if (_pHomeSystemsSection.HasData)
          _pECCHomeSystems.Expand();
        if (_pExteriorFeaturesSection.HasData)
          _pECCExteriorFeatures.Expand();
        if (_pUserDefinedFeaturesSection.HasData)
          _pECCUserDefinedFeatures.Expand();
      }

      // Resets the shared data object's CurrentPage to 0 after every load.
      _pXVData.CurrentPage = 0;
    }

    /// <summary>
    /// Clears only the interior finishes, bathroom upgrades and home systems sections; the other
    /// sections keep their state.
    /// </summary>
    override public void ClearData()
    {
      _pInteriorFinishesSection.ClearData();
      _pBathroomUpgradesSection.ClearData();
      _pHomeSystemsSection.ClearData();
    }

    /// <summary>
    /// Loads every section in stack order without touching error icons or expansion; LoadData wraps
    /// this with those steps.
    /// </summary>
    private void LoadDataOnly()
    {
      _pOwnerInformationSection.LoadData();
      _pInterviewInformationSection.LoadData();
      _pPropertyOverviewSection.LoadData();
      _pInteriorFinishesSection.LoadData();
      _pKitchensSection.LoadData();
      _pBathroomUpgradesSection.LoadData();
      _pAdditionalFeaturesSection.LoadData();
      _pHomeSystemsSection.LoadData();
      _pExteriorFeaturesSection.LoadData();
      _pUserDefinedFeaturesSection.LoadData();
    }

    /// <summary>
    /// Reloads only the owner section, the counterpart of SaveDataSpecial.
    /// </summary>
    internal void LoadDataSpecial()
    {
      _pOwnerInformationSection.LoadData();
    }

    //---------------------------------------------------------
    // Save the data
    //---------------------------------------------------------
    override public void SaveData(Boolean clearPicklists)
    {
      // Sections are written only when the data object reports FinalNeedsRefresh and the writer is
      // not read-only; in every other case nothing is saved.
      if (_pXVData.FinalNeedsRefresh)
      {
        if (!_pXVWrit.IsReadOnly)
        {
          // clearPicklists is forwarded unchanged to each section, which decides how to use it.
          _pOwnerInformationSection.SaveData(clearPicklists);
          _pInterviewInformationSection.SaveData(clearPicklists);
          _pPropertyOverviewSection.SaveData(clearPicklists);
          _pInteriorFinishesSection.SaveData(clearPicklists);
          _pKitchensSection.SaveData(clearPicklists);
          _pBathroomUpgradesSection.SaveData(clearPicklists);
          _pAdditionalFeaturesSection.SaveData(clearPicklists);
          _pHomeSystemsSection.SaveData(clearPicklists);
          _pExteriorFeaturesSection.SaveData(clearPicklists);
          _pUserDefinedFeaturesSection.SaveData(clearPicklists);
        }
      }

      // Cleared on every call, even when nothing was saved, so the first SaveData ends first-load
      // mode for LoadData and ValidatePage.
      _firstTimeLoading = false;
    }

    //---------------------------------------------------------
    // Special save case - only saves owner data, which is needed
    // in others parts of the app.
    //---------------------------------------------------------
    internal void SaveDataSpecial()
    {
      // Always saves with clearPicklists set to true, unlike OnForceSaveSpecial, which passes
      // false.
      _pOwnerInformationSection.SaveData(true);
    }

    //---------------------------------------------------------
    // Handle the special cases
    //---------------------------------------------------------
    internal Boolean HandleSpecialCases()
    {
      // Returns true unconditionally.
      return true;
    }

    //---------------------------------------------------------
    // Load and save the dates from the page
    //---------------------------------------------------------
    public void LoadAndSaveDates(Boolean clearPicklists)
    {
      // Dates are loaded before they are saved, so the save writes what was just read.
      _pInterviewInformationSection.LoadDates();
      _pInterviewInformationSection.SaveDates(clearPicklists);
    }

    //---------------------------------------------------------
    // ValidatePage - make sure the page is correct
    //---------------------------------------------------------
    override public PageErrorInfo ValidatePage()
    {
      // Stays null when validation is skipped or no section reports errors, so callers treat null
      // as a page without errors.
      PageErrorInfo info = null;

      // Validation runs if the results page has been seen, the page has been saved once, or the
      // data object forces it; on a fresh first visit with none of these, it returns null.
      if (_pXVWrit.GetResultsPageSeen() ||
          !_firstTimeLoading ||
          _pXVData.ForceValidation)
      {
        // The three top sections take a 0 argument and are never expanded, since they are not
        // wrapped.
        info = AddPageErrorInfo(info, _pOwnerInformationSection.ValidatePage(0));
        info = AddPageErrorInfo(info, _pInterviewInformationSection.ValidatePage(0));
        info = AddPageErrorInfo(info, _pPropertyOverviewSection.ValidatePage(0));

        // Do each CC control last so that the expand gets forced on them last.
        PageErrorInfo pPageErrors;

        // For each feature section, a non-null result is merged and its wrapper is expanded so the
        // errors become visible.
        pPageErrors = _pInteriorFinishesSection.ValidatePage();
        if (pPageErrors != null)
        {
          info = AddPageErrorInfo(info, pPageErrors);
          _pECCInteriorFinishes.Expand();
        }

        pPageErrors = _pKitchensSection.ValidatePage();
        if (pPageErrors != null)
        {
          info = AddPageErrorInfo(info, pPageErrors);
          _pECCKitchens.Expand();
        }

        pPageErrors = _pBathroomUpgradesSection.ValidatePage();
        if (pPageErrors != null)
        {
          info = AddPageErrorInfo(info, pPageErrors);
          _pECCBathroomUpgrades.Expand();
        }

        pPageErrors = _pAdditionalFeaturesSection.ValidatePage();
        if (pPageErrors != null)
        {
          info = AddPageErrorInfo(info, pPageErrors);
          _pECCAdditionalFeatures.Expand();
        }

        pPageErrors = _pHomeSystemsSection.ValidatePage();
        if (pPageErrors != null)
        {
          info = AddPageErrorInfo(info, pPageErrors);
          _pECCHomeSystems.Expand();
        }

        pPageErrors = _pExteriorFeaturesSection.ValidatePage();
        if (pPageErrors != null)
        {
          info = AddPageErrorInfo(info, pPageErrors);
          _pECCExteriorFeatures.Expand();
        }

        pPageErrors = _pUserDefinedFeaturesSection.ValidatePage();
        if (pPageErrors != null)
        {
          info = AddPageErrorInfo(info, pPageErrors);
          _pECCUserDefinedFeatures.Expand();
        }
      }

      // Returns the first non-null section result with all later results appended to it.
      return info;
    }

    /// <summary>
    /// The first non-null section result becomes the accumulator and later ones are added through
    /// AddToList, so that first object is modified. With owner null, interview A and kitchens B,
    /// the result is A holding B.
    /// </summary>
    private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
    {
      if (section != null)
      {
        if (info == null)
          info = section;
        else
          info.AddToList(section);
      }
      return info;
    }

    //---------------------------------------------------------
    // IR and NF group load and save methods
    //---------------------------------------------------------
    // Load the dropdown selections in the IRGs and NFGs for
    //  this section.
    //---------------------------------------------------------
    internal static void LoadIRGroupSelections(Int32 sectionID,
      ItemReplacementGroupControl irgControl, XVDataAB pXVData,
      XVWriter pXVWrit)
    {
      // Builds the dropdown choices for an item-replacement group from the questions of the given
      // section ID.
      Questions questions = pXVData.GetQuestions(sectionID);
      Int32 count = questions.Count;

      List<ItemReplPair> reps = new List<ItemReplPair>();

      // A blank tag/description pair is placed first so the dropdown has an empty choice; 3
      // questions give 4 entries.
      reps.Add(new ItemReplPair("", ""));
      for (Int32 i = 0; i < count; ++i)
      {
        String tag = questions[i].Tag;
        // Each question's description goes through the translator's IHEldaVioRealToDisp with the
        // writer's ProfileCode, while the tag is kept as stored.
        String desc = pXVWrit.Translator.IHEldaVioRealToDisp(
          questions[i].Desc, pXVWrit.ProfileCode);

        reps.Add(new ItemReplPair(tag, desc));
      }
      // The list is assigned in one step after it is complete, and the group's quality column is
      // hidden.
      irgControl.AvailableSelections = reps;
      irgControl.QualityVisible = false;
    }

    //---------------------------------------------------------
    // Load the dropdowns as listed in the question
    // lists into the NF groupX
    //---------------------------------------------------------
    internal static void LoadNFGroupSelections(Int32 sectionID,
      NewFeatureGroupControl nfgControl, XVDataAB pXVData,
      XVWriter pXVWrit)
    {
      // Unlike the item-replacement version, no blank entry is added; each question becomes its
      // own feature control.
      Questions questions = pXVData.GetQuestions(sectionID);
      Int32 count = questions.Count;
      for (Int32 i = 0; i < count; ++i)
      {
        String tag = questions[i].Tag;
        String desc = pXVWrit.Translator.IHEldaVioRealToDisp(
          questions[i].Desc, pXVWrit.ProfileCode);

        // The third argument is false for every feature control added here.
        nfgControl.AddFeatureControl(tag, desc, false);
      }
      // Widths are adjusted once, after all feature controls exist.
      nfgControl.AdjustWidths();
    }

    //---------------------------------------------------------
    // Load from project and save to project
    //---------------------------------------------------------
    internal static void LoadIRGroupFromReplItemsDoc(XVReplItemsDoc pReplItems,
      ItemReplacementGroupControl pIRGControl, XVWriter pXVWrit)
    {
      // Walks the document with GetFirst/GetNext and rebuilds the group's selections; an empty
      // document clears the group instead.
      XVReplItemDoc item;

      if (pReplItems.GetFirst(out item))
      {
        List<ItemReplSelections> selections = new List<ItemReplSelections>();
        do
        {
          ItemReplSelections selection = new ItemReplSelections();

          selection.OriginalItemTag = item.OriginalTag;
          // Original and replacement descriptions are converted with IHEldaVioRealToDisp so the
          // control shows the same form as the dropdown choices built above.
          selection.OriginalItemDesc = pXVWrit.Translator.IHEldaVioRealToDisp(
            item.OriginalDesc, pXVWrit.ProfileCode);
          selection.ReplacementItemTag = item.ReplacementTag;
          selection.ReplacementItemDesc = pXVWrit.Translator.IHEldaVioRealToDisp(
            item.ReplacementDesc, pXVWrit.ProfileCode);
          // Percent is cast to Int32 to fit the selection's field.
          selection.Percent = (Int32)item.Percent;
          selection.Quantity = item.Quantity;
          selection.Checked = item.CheckboxChecked;

          selections.Add(selection);
        } while (pReplItems.GetNext(item, out item));

        // The whole list is assigned at once after the walk ends.
        pIRGControl.UserSelections = selections;
      }
      else
        pIRGControl.Clear();
    }
    //--------

    //---------------------------------------------------------
    // Save the settings to the ReplItemsDoc in the project
    //---------------------------------------------------------
    internal static void SaveIRGroupToReplItemsDoc(XVReplItemsDoc pReplItems,
      ItemReplacementGroupControl pIRGControl, Boolean clearPicklists,
      XVWriter pXVWrit)
    {
      // The document is emptied first, so the result holds exactly the control's current
      // selections and no stale entries.
      XVReplItemDoc item;

      // Remove any existing items in the ReplItems doc
      if (pReplItems.GetFirst(out item))
      do
      {
        // GetFirst is called again after each removal, so the loop never asks for the successor of
        // an item that is already gone.
        pReplItems.Remove(item);
      } while (pReplItems.GetFirst(out item));

      // When clearPicklists is set, empty rows are removed from the control before its selections
      // are read.
      if (clearPicklists)
        pIRGControl.RemoveEmpties();

      List<ItemReplSelections> selections = pIRGControl.UserSelections;
      Int32 len = selections.Count;
      for (Int32 i = 0; i < len; ++i)
      {
        ItemReplSelections selection = selections[i];
        XVReplItemDoc repl = new XVReplItemDoc();

        // Fields are only written when the selection has a value: tags only when not null, percent
        // and quantity only when above zero, and the checkbox only when checked. Otherwise the
        // document keeps its defaults, so a Percent of 0 is never written.
        if (selection.OriginalItemTag != null)
        {
          repl.OriginalTag = selection.OriginalItemTag;
          // Descriptions go back through IHEldaVioDispToReal, the reverse direction of the load
          // path.
          repl.OriginalDesc = pXVWrit.Translator.IHEldaVioDispToReal(
            selection.OriginalItemDesc, pXVWrit.ProfileCode);
        }
        if (selection.ReplacementItemTag != null)
        {
          repl.ReplacementTag = selection.ReplacementItemTag;
          repl.ReplacementDesc = pXVWrit.Translator.IHEldaVioDispToReal(
            selection.ReplacementItemDesc, pXVWrit.ProfileCode);
        }
        if (selection.Percent > 0)
          repl.Percent = selection.Percent;
        if (selection.Quantity > 0)
          repl.Quantity = selection.Quantity;
        if (selection.Checked)
          repl.CheckboxChecked = true;

        // Each selection adds one new document item, in the control's list order.
        pReplItems.Add(repl);
      }
    }

    //---------------------------------------------------------

    internal static void LoadNewFeaturesFromDoc(XVNewFeaturesDoc pNewFeaturesDoc,
      NewFeatureGroupControl pNFGControl)
    {
      // Rebuilds the new-feature group from the document; only tag and quantity are copied, and an
      // empty document clears the group.
      XVNewFeatureDoc newFeatureDoc;

      if (pNewFeaturesDoc.GetFirst(out newFeatureDoc))
      {
        List<NewFeatureSelections> selections = new List<NewFeatureSelections>();
        do
        {
          NewFeatureSelections selection = new NewFeatureSelections();

          selection.FeatureTag = newFeatureDoc.Tag;
          selection.Quantity = newFeatureDoc.Quantity;

          selections.Add(selection);
        } while (pNewFeaturesDoc.GetNext(newFeatureDoc, out newFeatureDoc));

        // Selections are handed over as one list after the walk.
        pNFGControl.UserSelections = selections;
      }
      else
        pNFGControl.Clear();
    }
    //--------

    internal static void SaveNewFeaturesToDoc(XVNewFeaturesDoc pNewFeatures,
      NewFeatureGroupControl pNFGControl, XVWriter pXVWrit)
    {
      // Clears the document by repeatedly removing its first item, the same pattern as the
      // item-replacement save.
      XVNewFeatureDoc item;

      // Remove any existing items in the NewFeatures doc
      if (pNewFeatures.GetFirst(out item))
        do
        {
          pNewFeatures.Remove(item);
        } while (pNewFeatures.GetFirst(out item));

      // Grab the added select
      List<NewFeatureSelections> selections = pNFGControl.UserSelections;
      Int32 len = selections.Count;
      for (Int32 i = 0; i < len; ++i)
      {
        NewFeatureSelections selection = selections[i];
        XVNewFeatureDoc feature = new XVNewFeatureDoc();

        // The tag is always written and the description always goes through IHEldaVioDispToReal.
        feature.Tag = selection.FeatureTag;
        feature.Desc = pXVWrit.Translator.IHEldaVioDispToReal(
          selection.FeatureDesc, pXVWrit.ProfileCode);

        // Quantity is written only when positive and cast to Int32; a zero quantity keeps the
        // document default.
        if (selection.Quantity > 0)
          feature.Quantity = (Int32)selection.Quantity;

        pNewFeatures.Add(feature);
      }
    }

    //---------------------------------------------------------
    // Set Address error providers for those fields that need
    //  to be checked.
    //---------------------------------------------------------
    public void SetAddressErrorProviders()
    {
      // Passes true to the owner section, which holds the address fields.
      _pOwnerInformationSection.SetAddressErrorProviders(true);
    }

    //---------------------------------------------------------
    // Special forced save event handler
    //---------------------------------------------------------
    private void OnForceSaveSpecial()
    {
      // Both saves pass false for clearPicklists, so picklists keep their empty rows during this
      // forced save.
      _pOwnerInformationSection.SaveData(false);
      _pInterviewInformationSection.SaveData(false);
    }

    //---------------------------------------------------------
    // Dispose
    //---------------------------------------------------------
    protected override void Dispose(bool disposing)
    {
      // Managed children are released only when disposing is true; base.Dispose always runs last.
      if (disposing)
      {
        if (_pOwnerInformationSection != null)
        {
          // A new delegate over the same method and target compares equal to the one added in the
          // constructor, so this removes that subscription.
          _pOwnerInformationSection.ForceSaveSpecial -=
            new Core.Sys.VoidDelegate(OnForceSaveSpecial);

          // Each child is checked for IsDisposed and Disposing first, so a child already released
          // elsewhere is not disposed twice.
          if (!_pOwnerInformationSection.IsDisposed &&
             !_pOwnerInformationSection.Disposing)
              _pOwnerInformationSection.Dispose();
        }

        if (_pInterviewInformationSection != null &&
           !_pInterviewInformationSection.IsDisposed &&
           !_pInterviewInformationSection.Disposing)
            _pInterviewInformationSection.Dispose();

        if (_pPropertyOverviewSection != null &&
           !_pPropertyOverviewSection.IsDisposed &&
           !_pPropertyOverviewSection.Disposing)
            _pPropertyOverviewSection.Dispose();

        if (_pInteriorFinishesSection != null &&
           !_pInteriorFinishesSection.IsDisposed &&
           !_pInteriorFinishesSection.Disposing)
            _pInteriorFinishesSection.Dispose();

        if (_pKitchensSection != null &&
           !_pKitchensSection.IsDisposed &&
           !_pKitchensSection.Disposing)
            _pKitchensSection.Dispose();

        if (_pBathroomUpgradesSection != null &&
           !_pBathroomUpgradesSection.IsDisposed &&
           !_pBathroomUpgradesSection.Disposing)
            _pBathroomUpgradesSection.Dispose();

        if (_pAdditionalFeaturesSection != null &&
           !_pAdditionalFeaturesSection.IsDisposed &&
           !_pAdditionalFeaturesSection.Disposing)
            _pAdditionalFeaturesSection.Dispose();

        if (_pHomeSystemsSection != null &&
           !_pHomeSystemsSection.IsDisposed &&
           !_pHomeSystemsSection.Disposing)
            _pHomeSystemsSection.Dispose();

        if (_pExteriorFeaturesSection != null &&
           !_pExteriorFeaturesSection.IsDisposed &&
           !_pExteriorFeaturesSection.Disposing)
            _pExteriorFeaturesSection.Dispose();

        if (_pUserDefinedFeaturesSection != null &&
           !_pUserDefinedFeaturesSection.IsDisposed &&
           !_pUserDefinedFeaturesSection.Disposing)
            _pUserDefinedFeaturesSection.Dispose();

        // The wrappers are disposed after the sections they host; the same guards cover a section
        // already released through its wrapper.
        if (_pECCInteriorFinishes != null &&
           !_pECCInteriorFinishes.IsDisposed &&
           !_pECCInteriorFinishes.Disposing)
            _pECCInteriorFinishes.Dispose();

        if (_pECCKitchens != null &&
           !_pECCKitchens.IsDisposed &&
           !_pECCKitchens.Disposing)
            _pECCKitchens.Dispose();

        if (_pECCBathroomUpgrades != null &&
              !_pECCBathroomUpgrades.IsDisposed &&
              !_pECCBathroomUpgrades.Disposing)
            _pECCBathroomUpgrades.Dispose();

        if (_pECCAdditionalFeatures != null &&
           !_pECCAdditionalFeatures.IsDisposed &&
           !_pECCAdditionalFeatures.Disposing)
            _pECCAdditionalFeatures.Dispose();

        if (_pECCHomeSystems != null &&
           !_pECCHomeSystems.IsDisposed &&
           !_pECCHomeSystems.Disposing)
            _pECCHomeSystems.Dispose();

        if (_pECCExteriorFeatures != null &&
           !_pECCExteriorFeatures.IsDisposed &&
           !_pECCExteriorFeatures.Disposing)
            _pECCExteriorFeatures.Dispose();

        if (_pECCUserDefinedFeatures != null &&
           !_pECCUserDefinedFeatures.IsDisposed &&
           !_pECCUserDefinedFeatures.Disposing)
            _pECCUserDefinedFeatures.Dispose();

        // Releases the designer container created in InitializeComponent.
        if (components != null)
        {
          components.Dispose();
        }
      }
      // Base disposal then handles the remaining child controls, including both labels.
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }
    #endregion
  }
}
