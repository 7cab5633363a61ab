/*
 * Builds the manufactured-home worksheet page: a vertical stack of sections, with the five option
 * sections, attached structures and user-defined features each wrapped in a non-collapsible card,
 * and the page's load, save, clear and validate calls passed on to the sections. The constructor
 * creates every section from the shared data and writer objects and then runs SetUpControls, which
 * sizes, parents, orders and lays out the controls. Layout is a chain of methods: each one places
 * controls below a known point and then calls the next, so everything further down moves.
 * SizeChanged events join that chain at the resized section. Foundation-type changes, and every
 * LoadData, copy default foundation types from the foundation section into the attached structures
 * section.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Core.Sys;
using Core.Data;
using Core.Interface;
using Core.UI; 

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Core.UI.Extended; 
 

namespace XV.UI.ManufacturedHome
{
    /// <summary>
    /// Page control that owns every section and label, positions them, and passes page-level calls
    /// on to the sections in top-to-bottom order.
    /// </summary>
    internal class WorksheetMH : XVWriterChild, IPage, IAddressFocusableControl
    {
        /// <summary>
        /// Space kept for a card's header. Each carded section sits this far down inside its card,
        /// and the same amount is added to the card's height.
        /// </summary>
        private const int CARD_HEADER_HEIGHT = 24;
        /// <summary>
        /// Left inset of each section inside its card, and the bottom padding added to each card
        /// and to the auxiliary structures section.
        /// </summary>
        private const int BORDER_SPACE = 8;
        /// <summary>
        /// Sections are made PAGE_WIDTH - 16 = 784 wide, which with an 8-pixel left inset leaves 8
        /// pixels on each side.
        /// </summary>
        private const int PAGE_WIDTH = 800;

        /// <summary>
        /// Shared with every section through Initialize or the constructor. It is also read here
        /// for the company type and to reset CurrentPage.
        /// </summary>
        private XV.XVDataMH _pXVData;
        private XVWriterMH _pXVWrit;

        /// <summary>
        /// Sections
        /// </summary>
        private OwnerInformationSection _pOwnerInformationSection;
        /// <summary>
        /// The interview, general and foundation sections are not carded. They stack directly on
        /// the page below the owner section.
        /// </summary>
        private InterviewInformationSection _pInterviewInformationSection;
        private GeneralInformationSection _pGeneralInformationSection;
        private FoundationMHSection _pFoundationSection;
        /// <summary>
        /// Sits between the foundation section and the flooring card.
        /// </summary>
        private Label _pInstructionLabel;
        /// <summary>
        /// The five option sections share one type and differ only in the integer passed to
        /// Initialize.
        /// </summary>
        private MHOptionControl _pFlooringSection;
        private Card _pCardFlooring;
        private MHOptionControl _pInteriorFinishesSection;
        private Card _pCardInteriorFinishes;
        private MHOptionControl _pKitchensBathroomsSection;
        private Card _pCardKitchensBathrooms;
        private MHOptionControl _pExteriorSection;
        private Card _pCardExteriorFeatures;
        private MHOptionControl _pHomeSystemsSection;
        private Card _pCardHomeSystems;
        private AttachedStructuresSection _pAttachedStructuresSection;
        private Card _pCardAttachedStructures;
        private UserDefinedFeatureMHSection _pUserDefinedFeatureSection;
        private Card _pCardUserDefinedFeatures;
        private AuxiliaryStructuresSection _pAuxiliaryStructuresSection;
        /// <summary>
        /// Last control on the page, placed under the auxiliary structures section.
        /// </summary>
        private Label _pDisclaimerLabel;
        #region WorkSheetMH implementation

        /// <summary>
        /// Sections must all exist before the cards, and cards before SetUpControls, because setup
        /// reads every section and each card's BackColor.
        /// </summary>
        public WorksheetMH(XV.XVDataMH xvData, XVWriterMH xvWrit)
        {
            _type = 0;
            _pXVWrit = xvWrit;
            _pXVData = xvData;

            // Double buffering with all painting done in WM_PAINT reduces flicker while the
            // stacked sections move during layout.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            _pOwnerInformationSection = new OwnerInformationSection();
            _pOwnerInformationSection.Initialize(_pXVData, _pXVWrit);
            // The same handler is removed again in Dispose before the owner section is disposed.
            _pOwnerInformationSection.ForceSaveSpecial += new VoidDelegate(OnForceSaveSpecial);

            _pInterviewInformationSection = new InterviewInformationSection();
            _pInterviewInformationSection.Initialize(_pXVData, _pXVWrit);


            _pGeneralInformationSection = new GeneralInformationSection();
            _pGeneralInformationSection.Initialize(_pXVData, _pXVWrit);

            _pFoundationSection = new FoundationMHSection();
            _pFoundationSection.Initialize(_pXVData, _pXVWrit);


            _pFlooringSection = new MHOptionControl();
            // The third argument is the only difference between the option sections: 4 for
            // flooring, 5 interior finishes, 6 kitchens and bathrooms, 7 exterior, 8 home systems.
            _pFlooringSection.Initialize(_pXVData, _pXVWrit, 4);

            _pInteriorFinishesSection = new MHOptionControl();
            _pInteriorFinishesSection.Initialize(_pXVData, _pXVWrit, 5);

            _pKitchensBathroomsSection = new MHOptionControl();
            _pKitchensBathroomsSection.Initialize(_pXVData, _pXVWrit, 6);

            _pExteriorSection = new MHOptionControl();
            _pExteriorSection.Initialize(_pXVData, _pXVWrit, 7);

            _pHomeSystemsSection = new MHOptionControl();
            _pHomeSystemsSection.Initialize(_pXVData, _pXVWrit, 8);

            _pAttachedStructuresSection = new AttachedStructuresSection();
            _pAttachedStructuresSection.Initialize(_pXVData, _pXVWrit);

            // This section receives the data and writer through its constructor instead of
            // Initialize.
            _pUserDefinedFeatureSection = new UserDefinedFeatureMHSection(_pXVData, _pXVWrit);

            // This section is never carded. It is placed on the page directly and padded in
            // LayoutAuxiliaryStructuresAndBelow.
            _pAuxiliaryStructuresSection = new AuxiliaryStructuresSection();
            _pAuxiliaryStructuresSection.Initialize(_pXVData, _pXVWrit);

            _pCardFlooring = new Card();
            _pCardInteriorFinishes = new Card();
            _pCardKitchensBathrooms = new Card();
            _pCardExteriorFeatures = new Card();
            _pCardHomeSystems  = new Card();
            _pCardAttachedStructures = new Card();
            _pCardUserDefinedFeatures = new Card();

            SetUpControls();
        }

        /// <summary>
        /// Order matters here. Controls are configured and parented first, then given tab order,
        /// then hooked to events, and only then laid out, because layout reads the Bottom and
        /// Height of controls that must already be sized and added.
        /// </summary>
        private void SetUpControls()
        {
            _pCardFlooring.Text = XVRS.FLOORING;
            _pCardInteriorFinishes.Text = XVRS.INTERIOR_FINISHES;
            _pCardKitchensBathrooms.Text = XVRS.KITCHENS_AND_BATHROOMS;
            _pCardExteriorFeatures.Text = XVRS.EXTERIOR_FEATURES;
            _pCardHomeSystems.Text = XVRS.SYSTEMS;
            _pCardAttachedStructures.Text = XVRS.ATTACHED_STRUCTURES;
            _pCardUserDefinedFeatures.Text = XVRS.USER_DEFINED_FEATURES;

            _pCardFlooring.Collapsible = false;
            _pCardInteriorFinishes.Collapsible = false;
            _pCardKitchensBathrooms.Collapsible = false;
            _pCardExteriorFeatures.Collapsible = false;
            _pCardHomeSystems.Collapsible = false;
            _pCardAttachedStructures.Collapsible = false;
            _pCardUserDefinedFeatures.Collapsible = false;

            _pInstructionLabel = new Label();
            _pInstructionLabel.Text = XVRS.MANUFACTURED_HOME_COVERAGE_TYPE_DESCRIPTION;
            _pInstructionLabel.Height = 32;
            _pInstructionLabel.TextAlign = ContentAlignment.MiddleCenter;
            _pInstructionLabel.FlatStyle = FlatStyle.System;

            _pDisclaimerLabel = new Label();
            // For a Non_TraditionalCarrier the text stays unset. The label is still added and
            // still takes its 30 pixels at the bottom.
            if (_pXVData.Xm8State.CompanyType != CompanyTypeEnum.Non_TraditionalCarrier)
            {
                _pDisclaimerLabel.Text = XVRS.REQUIRED_FIELD_NOTE;
            }
            _pDisclaimerLabel.Height = 30;
            _pDisclaimerLabel.TextAlign = ContentAlignment.MiddleCenter;
            _pDisclaimerLabel.FlatStyle = FlatStyle.System;


            // Puts each section just under its card's header area.
            _pFlooringSection.Top = CARD_HEADER_HEIGHT;
            _pInteriorFinishesSection.Top = CARD_HEADER_HEIGHT;
            _pKitchensBathroomsSection.Top = CARD_HEADER_HEIGHT;
            _pExteriorSection.Top = CARD_HEADER_HEIGHT;
            _pHomeSystemsSection.Top = CARD_HEADER_HEIGHT;
            _pAttachedStructuresSection.Top = CARD_HEADER_HEIGHT;
            _pUserDefinedFeatureSection.Top = CARD_HEADER_HEIGHT;

            _pFlooringSection.Left = BORDER_SPACE;
            _pInteriorFinishesSection.Left = BORDER_SPACE;
            _pKitchensBathroomsSection.Left = BORDER_SPACE;
            _pExteriorSection.Left = BORDER_SPACE;
            _pHomeSystemsSection.Left = BORDER_SPACE;
            _pAttachedStructuresSection.Left = BORDER_SPACE;
            _pUserDefinedFeatureSection.Left = BORDER_SPACE;

            // Each section takes its card's background colour so the two appear as one panel.
            _pFlooringSection.BackColor = _pCardFlooring.BackColor;
            _pInteriorFinishesSection.BackColor = _pCardInteriorFinishes.BackColor;
            _pKitchensBathroomsSection.BackColor = _pCardKitchensBathrooms.BackColor;
            _pExteriorSection.BackColor = _pCardExteriorFeatures.BackColor;
            _pHomeSystemsSection.BackColor = _pCardHomeSystems.BackColor;
            _pAttachedStructuresSection.BackColor = _pCardAttachedStructures.BackColor;
            _pUserDefinedFeatureSection.BackColor = _pCardUserDefinedFeatures.BackColor;

            // 800 - 16 = 784. The auxiliary section gets this width too but keeps its default
            // Left, because it is not inside a card.
            int width = PAGE_WIDTH - 16;
            _pFlooringSection.Width = width;
            _pInteriorFinishesSection.Width = width;
            _pKitchensBathroomsSection.Width = width;
            _pExteriorSection.Width = width;
            _pHomeSystemsSection.Width = width;
            _pAttachedStructuresSection.Width = width;
            _pUserDefinedFeatureSection.Width = width;
            _pAuxiliaryStructuresSection.Width = width;

            // Carded sections become children of their cards, so their Top and Left are relative
            // to the card. Everything else is added straight to the page below.
            _pCardFlooring.Controls.Add(_pFlooringSection);
            _pCardInteriorFinishes.Controls.Add(_pInteriorFinishesSection);
            _pCardKitchensBathrooms.Controls.Add(_pKitchensBathroomsSection);
            _pCardExteriorFeatures.Controls.Add(_pExteriorSection);
            _pCardHomeSystems.Controls.Add(_pHomeSystemsSection);
            _pCardAttachedStructures.Controls.Add(_pAttachedStructuresSection);
            _pCardUserDefinedFeatures.Controls.Add(_pUserDefinedFeatureSection);

            this.Controls.Add(_pOwnerInformationSection);
            this.Controls.Add(_pInterviewInformationSection);
            this.Controls.Add(_pGeneralInformationSection);            
            this.Controls.Add(_pFoundationSection);
            this.Controls.Add(_pInstructionLabel);
            this.Controls.Add(_pCardFlooring);
            this.Controls.Add(_pCardInteriorFinishes);
            this.Controls.Add(_pCardKitchensBathrooms);
            this.Controls.Add(_pCardExteriorFeatures);
            this.Controls.Add(_pCardHomeSystems);
            this.Controls.Add(_pCardAttachedStructures);
            this.Controls.Add(_pCardUserDefinedFeatures);
            this.Controls.Add(_pAuxiliaryStructuresSection);
            this.Controls.Add(_pDisclaimerLabel);

            SetTabOrder();
            WireUpEvents();
            LayoutAllControls();
        }

        /// <summary>
        /// Tab order follows the vertical stack. The user-defined section is a child of its card,
        /// so its index 11 only orders it among that card's children. The labels and the auxiliary
        /// section get no explicit index.
        /// </summary>
        private void SetTabOrder()
        {
            _pOwnerInformationSection.TabIndex = 0;
            _pInterviewInformationSection.TabIndex = 1;
            _pGeneralInformationSection.TabIndex = 2;            
            _pFoundationSection.TabIndex = 3;
            _pCardFlooring.TabIndex = 4;
            _pCardInteriorFinishes.TabIndex = 5;
            _pCardKitchensBathrooms.TabIndex = 6;
            _pCardExteriorFeatures.TabIndex = 7;
            _pCardHomeSystems.TabIndex = 8;
            _pCardAttachedStructures.TabIndex = 9;
            _pCardUserDefinedFeatures.TabIndex = 10;
            _pUserDefinedFeatureSection.TabIndex = 11;
        }

        /// <summary>
        /// The section that changed size decides where the layout chain starts. Foundation and the
        /// five option sections restart from the foundation, attached structures from its own card,
        /// and user-defined features from theirs. Owner, interview and general sections are only
        /// stacked by LayoutAllControls.
        /// </summary>
        private void WireUpEvents()
        {
            _pFoundationSection.SizeChanged += new EventHandler(LayoutFoundationAndBelow);
            _pFlooringSection.SizeChanged += new EventHandler(LayoutFoundationAndBelow);
            _pInteriorFinishesSection.SizeChanged += new EventHandler(LayoutFoundationAndBelow);
            _pKitchensBathroomsSection.SizeChanged += new EventHandler(LayoutFoundationAndBelow);
            _pExteriorSection.SizeChanged += new EventHandler(LayoutFoundationAndBelow);
            _pHomeSystemsSection.SizeChanged += new EventHandler(LayoutFoundationAndBelow);

            _pAttachedStructuresSection.SizeChanged += new EventHandler(LayoutAttachedAndBelow);
            _pUserDefinedFeatureSection.SizeChanged += new EventHandler(LayoutUserDefinedAndBelow);

            // A different foundation choice changes the defaults offered for site-built additions,
            // so they are pushed on at once.
            _pFoundationSection.FoundationTypeChanged += new EventHandler(FoundationTypeChanged);
        }

        private void FoundationTypeChanged(object sender, EventArgs e)
        {
            HandleFoundationTypeChanged();
        }

        /// <summary>
        /// Reads the default site-built addition foundation types from the foundation section's
        /// current state and hands them to the attached structures section.
        /// </summary>
        private void HandleFoundationTypeChanged()
        {
            QuestionSectionItemsInfo infoList = _pFoundationSection.GetDefaultSiteBuiltAdditionFoundationTypes();
            _pAttachedStructuresSection.DefaultFoundationTypes = infoList;
        }

        /// <summary>
        /// Focus starts at the owner section, which is the top of the page.
        /// </summary>
        public override void SetFocus()
        {
            _pOwnerInformationSection.SetFocus();
        }

        /// <summary>
        /// Stacks the three upper sections from the owner section's current position, which is not
        /// changed here, and then runs the full chain from the foundation down.
        /// </summary>
        private void LayoutAllControls()
        {
            _pInterviewInformationSection.Top = _pOwnerInformationSection.Bottom;
            _pGeneralInformationSection.Top = _pInterviewInformationSection.Bottom;
            _pFoundationSection.Top = _pGeneralInformationSection.Bottom;
    
            LayoutFoundationAndBelow(null, null);
        }

        /// <summary>
        /// Card height is section height + 24 + 8. For example, a 100-pixel flooring section gives
        /// a 132-pixel card. Heights are set before the Top chain because each Top reads the Bottom
        /// of the control above. The attached structures card is only positioned here, and its
        /// height is set in the next method.
        /// </summary>
        private void LayoutFoundationAndBelow(object sender, EventArgs e)
        {
            _pCardFlooring.Height = _pFlooringSection.Height + CARD_HEADER_HEIGHT + BORDER_SPACE;
            _pCardInteriorFinishes.Height = _pInteriorFinishesSection.Height + CARD_HEADER_HEIGHT + BORDER_SPACE;
            _pCardKitchensBathrooms.Height = _pKitchensBathroomsSection.Height + CARD_HEADER_HEIGHT + BORDER_SPACE;
            _pCardExteriorFeatures.Height = _pExteriorSection.Height + CARD_HEADER_HEIGHT + BORDER_SPACE;
            _pCardHomeSystems.Height = _pHomeSystemsSection.Height + CARD_HEADER_HEIGHT + BORDER_SPACE;
            
            _pInstructionLabel.Top = _pFoundationSection.Bottom;

            _pCardFlooring.Top = _pInstructionLabel.Bottom;
            _pCardInteriorFinishes.Top = _pCardFlooring.Bottom;
            _pCardKitchensBathrooms.Top = _pCardInteriorFinishes.Bottom;
            _pCardExteriorFeatures.Top = _pCardKitchensBathrooms.Bottom;
            _pCardHomeSystems.Top = _pCardExteriorFeatures.Bottom;
            _pCardAttachedStructures.Top = _pCardHomeSystems.Bottom;

            // The sender and event arguments are only passed along. No layout method reads them.
            LayoutAttachedAndBelow(sender, e);
        }

        /// <summary>
        /// Sizes the attached structures card from its section, then moves the user-defined card
        /// under it.
        /// </summary>
        private void LayoutAttachedAndBelow(object sender, EventArgs e)
        {
            _pCardAttachedStructures.Height = _pAttachedStructuresSection.Height + CARD_HEADER_HEIGHT + BORDER_SPACE;
            _pCardUserDefinedFeatures.Top = _pCardAttachedStructures.Bottom;

            LayoutUserDefinedAndBelow(sender, e);
        }

        /// <summary>
        /// Sizes the user-defined card the same way, then moves the auxiliary section under it.
        /// </summary>
        private void LayoutUserDefinedAndBelow(object sender, EventArgs e)
        {
            _pCardUserDefinedFeatures.Height = _pUserDefinedFeatureSection.Height + CARD_HEADER_HEIGHT + BORDER_SPACE;
            _pAuxiliaryStructuresSection.Top = _pCardUserDefinedFeatures.Bottom;

            LayoutAuxiliaryStructuresAndBelow();
        }

        /// <summary>
        /// AdjustHeight runs first, then 8 pixels of padding are added on top of its result, and
        /// the disclaimer is placed below the padded bottom.
        /// </summary>
        private void LayoutAuxiliaryStructuresAndBelow()
        {
            _pAuxiliaryStructuresSection.AdjustHeight();
            _pAuxiliaryStructuresSection.Height += BORDER_SPACE;
            _pDisclaimerLabel.Top = _pAuxiliaryStructuresSection.Bottom;
        }

        /// <summary>
        /// Foundation loads before HandleFoundationTypeChanged so the defaults come from loaded
        /// data. Attached structures loads before them, so the defaults are assigned after its own
        /// load.
        /// </summary>
        public override void LoadData()
        {
            _pOwnerInformationSection.LoadData();
            _pInterviewInformationSection.LoadData();
            _pGeneralInformationSection.LoadData();
            
            _pFoundationSection.LoadData();
            _pFlooringSection.LoadData();
            _pInteriorFinishesSection.LoadData();
            _pKitchensBathroomsSection.LoadData();
            _pExteriorSection.LoadData();
            _pHomeSystemsSection.LoadData();
            _pAttachedStructuresSection.LoadData();
           
            HandleFoundationTypeChanged();
            
            _pUserDefinedFeatureSection.LoadData();
            _pAuxiliaryStructuresSection.LoadData();
            // Resets the data object's current page to 0 before layout runs again, since loaded
            // data can change section heights.
            _pXVData.CurrentPage = 0;
            LayoutAllControls();
        }

        /// <summary>
        /// Clears only the foundation, user-defined and auxiliary sections. The other sections keep
        /// what they show.
        /// </summary>
        public override void ClearData()
        {
            _pFoundationSection.ClearData();
            _pUserDefinedFeatureSection.ClearData();
            _pAuxiliaryStructuresSection.ClearData();
        }

        /// <summary>
        /// Reloads only the owner section, for callers that need just its data refreshed.
        /// </summary>
        public void LoadDataSpecial()
        {
            _pOwnerInformationSection.LoadData();
        }

        /// <summary>
        /// Reloads the interview dates and writes them back straight away, passing the caller's
        /// picklist flag through.
        /// </summary>
        public void LoadAndSaveDates(bool clearPicklists)
        {
            _pInterviewInformationSection.LoadDates();
            _pInterviewInformationSection.SaveDates(clearPicklists);
        }

        /// <summary>
        /// Saves every section in the same top-to-bottom order as LoadData, each with the same
        /// picklist flag.
        /// </summary>
        public override void SaveData(bool clearPicklists)
        {
            _pOwnerInformationSection.SaveData(clearPicklists);
            _pInterviewInformationSection.SaveData(clearPicklists);
            _pGeneralInformationSection.SaveData(clearPicklists);

            _pFoundationSection.SaveData(clearPicklists);
            _pFlooringSection.SaveData(clearPicklists);
            _pInteriorFinishesSection.SaveData(clearPicklists);
            _pKitchensBathroomsSection.SaveData(clearPicklists);
            _pExteriorSection.SaveData(clearPicklists);
            _pHomeSystemsSection.SaveData(clearPicklists);
            _pAttachedStructuresSection.SaveData(clearPicklists);
            _pUserDefinedFeatureSection.SaveData(clearPicklists);
            _pAuxiliaryStructuresSection.SaveData(clearPicklists);
            
        }

        /// <summary>
        /// Saves only the owner section and always clears picklists. OnForceSaveSpecial also saves
        /// the owner section but without clearing.
        /// </summary>
        public void SaveDataSpecial()
        {
            bool clearPicklists = (true);
            _pOwnerInformationSection.SaveData(clearPicklists);            
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool HandleSpecialCases()
        {
            return true;
        }

        /// <summary>
        /// Validates seven sections; the five option sections are not checked. Returns null if none
        /// reports an error, otherwise the merged result.
        /// </summary>
        public override PageErrorInfo ValidatePage()
        {
            PageErrorInfo info = null;

            info = AddPageErrorInfo(info, _pOwnerInformationSection.ValidatePage(0));
            info = AddPageErrorInfo(info, _pInterviewInformationSection.ValidatePage(0));
            info = AddPageErrorInfo(info, _pGeneralInformationSection.ValidatePage(0));
            info = AddPageErrorInfo(info, _pFoundationSection.ValidatePage(0));
            info = AddPageErrorInfo(info, _pAttachedStructuresSection.ValidatePage(0));
            info = AddPageErrorInfo(info, _pUserDefinedFeatureSection.ValidatePage(0));
            info = AddPageErrorInfo(info, _pAuxiliaryStructuresSection.ValidatePage(0));
            return info;
        }

        /// <summary>
        /// Takes the first non-null section result as the head and appends later ones to it. For
        /// example, null, then A, then B gives A with B added to its list.
        /// </summary>
        private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
        {
            if (section != null)
            {
                if (null == info)
                {
                    info = section;
                }
                else
                {
                    info.AddToList(section);
                }
            }
            return info;
        }

        /// <summary>
        /// Only the owner section gets address error providers, called with true.
        /// </summary>
        public void SetAddressErrorProviders()
        {
            _pOwnerInformationSection.SetAddressErrorProviders(true);
        }
        #endregion

        #region Handle events
        /// <summary>
        /// Runs when the owner section raises ForceSaveSpecial. It saves the owner and interview
        /// sections with picklists kept (false).
        /// </summary>
        void OnForceSaveSpecial()
        {
            bool clearPicklists = false;
            _pOwnerInformationSection.SaveData(clearPicklists);
            _pInterviewInformationSection.SaveData(clearPicklists);
        }
        #endregion

        /// <summary>
        /// Removes the event subscription first, so the owner section holds no handler into this
        /// page. Each section is disposed only if it is not already disposed or being disposed,
        /// since sections are also child controls that base disposal reaches.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_pOwnerInformationSection != null)
                {
                    _pOwnerInformationSection.ForceSaveSpecial -= new VoidDelegate(OnForceSaveSpecial);
                    if (!_pOwnerInformationSection.IsDisposed && !_pOwnerInformationSection.Disposing)
                    {
                        _pOwnerInformationSection.Dispose();
                    }
                }
                if (_pInterviewInformationSection != null)
                {
                    if (!_pInterviewInformationSection.IsDisposed && !_pInterviewInformationSection.Disposing)
                    {
                        _pInterviewInformationSection.Dispose();
                    }
                }
                if (_pGeneralInformationSection != null)
                {
                    if (!_pGeneralInformationSection.IsDisposed && !_pGeneralInformationSection.Disposing)
                    {
                        _pGeneralInformationSection.Dispose();
                    }
                }
                if (_pFoundationSection != null)
                {
                    if (!_pFoundationSection.IsDisposed && !_pFoundationSection.Disposing)
                    {
                        _pFoundationSection.Dispose();
                    }
                }

                if (_pFlooringSection != null)
                {
                    if (!_pFlooringSection.IsDisposed && !_pFlooringSection.Disposing)
                    {
                        _pFlooringSection.Dispose();
                    }
                }

                if (_pInteriorFinishesSection != null)
                {
                    if (!_pInteriorFinishesSection.IsDisposed && !_pInteriorFinishesSection.Disposing)
                    {
                        _pInteriorFinishesSection.Dispose();
                    }
                }

                if (_pKitchensBathroomsSection != null)
                {
                    if (!_pKitchensBathroomsSection.IsDisposed && !_pKitchensBathroomsSection.Disposing)
                    {
                        _pKitchensBathroomsSection.Dispose();
                    }
                }

                if (_pExteriorSection != null)
                {
                    if (!_pExteriorSection.IsDisposed && !_pExteriorSection.Disposing)
                    {
                        _pExteriorSection.Dispose();
                    }
                }

                if (_pHomeSystemsSection != null)
                {
                    if (!_pHomeSystemsSection.IsDisposed && !_pHomeSystemsSection.Disposing)
                    {
                        _pHomeSystemsSection.Dispose();
                    }
                }

                if (_pAttachedStructuresSection != null)
                {
                    if (!_pAttachedStructuresSection.IsDisposed && !_pAttachedStructuresSection.Disposing)
                    {
                        _pAttachedStructuresSection.Dispose();
                    }
                }
                if (_pUserDefinedFeatureSection != null)
                {
                    if (!_pUserDefinedFeatureSection.IsDisposed && !_pUserDefinedFeatureSection.Disposing)
                    {
                        _pUserDefinedFeatureSection.Dispose();
                    }
                }

                if (_pAuxiliaryStructuresSection != null)
                {
                    if (!_pAuxiliaryStructuresSection.IsDisposed && !_pAuxiliaryStructuresSection.Disposing)
                    {
                        _pAuxiliaryStructuresSection.Dispose();
                    }
                }
            }
            // The base class runs last, after the section references have been handled.
            base.Dispose(disposing);
        }
    }
}
