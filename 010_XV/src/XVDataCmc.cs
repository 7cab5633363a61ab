/*
 * Holds the valuation state for the commercial configuration on top of XVData. It maps the
 * CmcQuestSection indexes to section tags and UI labels, reads and writes its members to the
 * estimate's XpertVars tree, and answers item-hierarchy conditions in TestStructVar.
 * CalculateTotalValuation prices the primary occupancy and then each secondary occupancy, loading
 * each occupancy's answers and sizes into the shared XpertVars and members for its turn and
 * restoring them afterwards. The default-filling methods use the same save, swap and restore
 * pattern. The debug-walk methods visit every branch of the item hierarchy and report unknown
 * variables, empty paths and items missing from the price list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;

namespace XV
{
    /// <summary>
    /// Many members here read or write EstData.Info.XpertVars directly, so when occupancy data is
    /// swapped in, the order of the Put calls and of the restores matters. The arrays
    /// cmcSectionTags, cmcSectionUIResNames and _questionSectionsEdited are all indexed by the int
    /// value of CmcQuestSection. They must keep the enum's order and length, or a section index
    /// will read another section's tag, label or flag.
    /// </summary>
    public class XVDataCmc : XVData
    {
        // Structure: Constant Tags
        public const string TAG_PURPOSE_OR_USE_DESC = "PURPOSE_OR_USE_DESC";

        // Structure: File Tags
        private const string TAG_PURPOSE_OR_USE = "PURPOSE_OR_USE";
        /// <summary>
        /// The file tags below are keys that ReadFromEstData and WriteToEstData store under the
        /// standard filter. Renaming a key means data saved under the old name is no longer read,
        /// and the member falls back to the local default used in ReadFromEstData.
        /// </summary>
        private const string TAG_QUALITY = "QUALITY";
        private const string TAG_ROOFING_SF = "ROOFING_SF";
        private const string TAG_CALCULATED = "CALCULATED";
        private const string TAG_DONT_SHOW_ROOF_SANITY_CHECK = "DONT_SHOW_ROOF_SANITY_CHECK";
        private const string TAG_UNFINISHED = "UNFINISHED";
        public const string TAG_NUMBER_UNITS = "NUMBER_UNITS";
        public const string TAG_SHOW_NUMBER_OF_UNITS = "SHOW_NUMBER_OF_UNITS";
        public const string TAG_HIDE_NUMBER_OF_UNITS_ERROR = "HIDE_NUMBER_OF_UNITS_ERROR";
        public const string TAG_FOUNDATION_MATERIAL_APPLIES = "FOUNDATION_MATERIAL_APPLIES";
        /// <summary>
        /// The exclusion keys are short codes. ReadFromEstData reads them by ref straight into the
        /// backing fields below. TestStructVar maps the EX variable's values IF, SP, UP and P to
        /// the same four flags.
        /// </summary>
        internal const string TAG_EXCLUDE_INTERIOR_FOOTINGS = "EX_IF";
        internal const string TAG_EXCLUDE_SITE_PREPARATION = "EX_SP";
        internal const string TAG_EXCLUDE_UNDERGROUND_PLUMBING = "EX_UP";
        internal const string TAG_EXCLUDE_PILINGS = "EX_P";

        /// <summary>
        /// Data-block cache handed to the FillStructureDefaultInputData2,
        /// FillStructuralOptionsDefaultInputData2 and FillCommonFixturesDefaultInputData2 calls.
        /// Each public fill method creates it when it is null. A call with reset set first drops
        /// the old array, so that call works with a new, empty one.
        /// </summary>
        private IHBlockArray _pInputDataBlocks;

        /// <summary>
        /// Filled by GatherGeneralConstData during CalculateTotalValuation. Before the first
        /// calculation it holds the values of a freshly constructed GeneralConstData. TestStructVar
        /// reads GreatestNumStories for the GNS variable and LargestUseTag for the LU variable.
        /// </summary>
        public GeneralConstData GeneralConstructionData
        {
            get { return _generalConstructionData; }
        }
        private GeneralConstData _generalConstructionData = new GeneralConstData();

        /// <summary>
        /// Changed through PutNumberOfUnits, which calls CommunicationInstance.Changed on every
        /// real change. TestStructVar compares it with the NU range, and WriteToEstData stores it
        /// under TAG_NUMBER_UNITS.
        /// </summary>
        private int _numberOfUnits;
        public int NumberOfUnits
        {
            get
            {
                return _numberOfUnits;
            }
        }

        /// <summary>
        /// Hide the UI error that gets displayed when the number of units is missing.
        /// </summary>
        public bool HideNumberOfUnitsError { get; set; }

        /// <summary>
        /// The four exclude flags are written by WriteToEstData and read back by ReadFromEstData
        /// into their fields. In TestStructVar an EX condition is true while the matching flag is
        /// false, so setting a flag makes that EX condition false. All four are also logged at the
        /// start of each full calculation.
        /// </summary>
        private bool _excludeInteriorFootings;
        public bool ExcludeInteriorFootings
        {
            get { return _excludeInteriorFootings; }
            set { _excludeInteriorFootings = value; }
        }

        private bool _excludeSitePreparation;
        public bool ExcludeSitePreparation
        {
            get { return _excludeSitePreparation; }
            set { _excludeSitePreparation = value; }
        }

        private bool _excludeUndergroundPlumbing;
        public bool ExcludeUndergroundPlumbing
        {
            get { return _excludeUndergroundPlumbing; }
            set { _excludeUndergroundPlumbing = value; }
        }

        private bool _excludePilings;
        public bool ExcludePilings
        {
            get { return _excludePilings; }
            set { _excludePilings = value; }
        }

        /// <summary>
        /// Set by PutPerimeterS, which ignores values that CompareDoubles finds equal to the
        /// current one. CalculatePerimeterS writes it as the square-footprint perimeter times a
        /// shape factor. CalculateAdditionalOccupancies saves it before its loop and puts it back
        /// afterwards.
        /// </summary>
        public double PerimeterS { get; private set; }
        #region constructors
        /// <summary>
        /// Creates a valuation that is not temporary by forwarding false for the temporary flag.
        /// </summary>
        public XVDataCmc(EstData estData2)
            : this(estData2, false)
        {
        }

        /// <summary>
        /// Passes "COMMERCIAL" and the temporary flag to the base constructor. It then resets
        /// basement quality and below-grade use and clears one edited flag per section. Of the six
        /// building-type flags only IsCommercial is set to true. AllocateQuestionArrays runs last,
        /// after all of these flags are in place.
        /// </summary>
        public XVDataCmc(EstData estData2, bool temporary)
            : base(estData2, "COMMERCIAL", temporary)
        {
            _basementQuality = "";
            _belowGradeUse = 0;
            for (int i = 0; i < (int)CmcQuestSection.Count; ++i)
            {
                _questionSectionsEdited[i] = false;
            }
            IsResidential = false;
            IsCommercial = true;
            IsAgricultural = false;
            IsCondoBWI = false;
            IsCondoAB = false;
            IsManHome = false;
            AllocateQuestionArrays();
        }
        #endregion

        /// <summary>
        /// Resource labels for the question sections, in CmcQuestSection order; entry 0 is the
        /// purpose label and entry 32 the construction class label. GetQuestionSectionDesc indexes
        /// this array directly, so a member added to the enum needs a label at the same position.
        /// Without one, that index throws IndexOutOfRangeException.
        /// </summary>
        public string[] cmcSectionUIResNames = new[]
        {
            XVRS.PURPOSE_OR_USE,
            XVRS.TYPE_OF_CONSTRUCTION,
            XVRS.EXTERIOR_WALL_SYSTEMS,
            XVRS.FLOOR_SYSTEMS,
            XVRS.ROOF_SYSTEMS,
            XVRS.INTERIOR_WALL_SYSTEMS,
            XVRS.EXTERIOR_WALL_FINISH,
            XVRS.COMMON_FIXTURES,
            XVRS.FOUNDATION,
            XVRS.ROOF_TYPE,
            XVRS.ROOF_MATERIAL,
            XVRS.QUALITY,
            XVRS.PROPERTY_SLOPE,
            XVRS.HEATING_SYSTEMS,
            XVRS.COOLING_SYSTEMS,
            XVRS.FIREPLACE_SYSTEMS,
            XVRS.HEATING_AND_COOLING_COMBINATION_SYSTEMS,
            XVRS.FOUNDATION_SHAPE,
            XVRS.BALCONY_MATERIAL,
            XVRS.BALCONY_SIZE,
            XVRS.BALCONY_RAILING,
            XVRS.BALCONY_BUILT_IN_BENCHES,
            XVRS.BALCONY_STAIRCASES,
            XVRS.BALCONY_OTHER,
            XVRS.FOUNDATION_MATERIAL,
            XVRS.WINDOW_DENSITY,
            XVRS.EXTERIOR_SHELL_ONLY,
            XVRS.GLOBAL,
            XVRS.UNIT_SIZE,
            XVRS.CMC_KITCHENS,
            XVRS.CMC_BATHROOMS,
            XVRS.ENTRY,
            XVRS.CONSTRUCTION_CLASS,
        };

        /// <summary>
        /// Raw item-hierarchy data blocks, one per section name. FillCachedInputDataBlocks stores
        /// them and PopulateCachedInputDataBlocks hands them out. Each starts empty and afterwards
        /// holds the last block stored under its name.
        /// </summary>
        private string _CSFInputDataBlock = "";
        private string _EWFInputDataBlock = "";
        private string _FInputDataBlock = "";
        private string _FMInputDataBlock = "";
        private string _WDInputDataBlock = "";
        private string _FPInputDataBlock = "";
        private string _FSInputDataBlock = "";
        private string _HCInputDataBlock = "";
        private string _IWSInputDataBlock = "";
        private string _PUInputDataBlock = "";
        private string _QInputDataBlock = "";
        /// <summary>
        /// One edited flag per CmcQuestSection. PutQuestionSectionEdited sets the flags,
        /// ReadFromEstData sets them from the comma list under TAG_EDITED_SECTIONS, and
        /// WriteToEstData rebuilds that list from them. The length is CmcQuestSection.Count, so an
        /// index of Count or above throws.
        /// </summary>
        private readonly bool[] _questionSectionsEdited = new bool[(int)CmcQuestSection.Count];
        private string _RCInputDataBlock = "";
        private string _RFSInputDataBlock = "";
        private string _ROInputDataBlock = "";
        private string _TCInputDataBlock = "";
        private string _GBLInputDataBlock = "";
        private string _USInputDataBlock = string.Empty;
        private string _KITInputDataBlock = string.Empty;
        private string _BTHInputDataBlock = string.Empty;
        private string _BELRINEXInputDataBlock = string.Empty;
        private string _CCInputDataBlock = string.Empty;
        #region structure Methods
        /// <summary>
        /// Evaluates and sets the default input data for structure input options for
        /// each secondary occupancy attached to the project based on each secondary 	
        /// occupancy's purpose or use.
        /// </summary>
        protected override void FillStructureDefaultInputDataForSecondaryOccupancies()
        {
            // Does nothing while the CmcUseDefaults setting is off. Otherwise the secondary
            // occupancies come from NewXVDoc and are handed to the private overload, which walks
            // them one by one.
            if (!Settings.CmcUseDefaults) return;

            XVDoc xvDoc = NewXVDoc;
            XVSecondaryOccupanciesDoc secondaryOccupancies = xvDoc.SecondaryOccupancies;
            FillStructureDefaultInputDataForSecondaryOccupancies(secondaryOccupancies);
        }

        /// <summary>
        ///  Evaluates and sets the default input data for structural options input
        ///  options for each 	secondary occupancy attached to the project based 
        ///  on each secondary 	occupancy's purpose or use.
        /// </summary>
        protected override void FillStructuralOptionsDefaultInputDataForSecondaryOccupancies()
        {
            // Same guard as the structure fill. Here the occupancies come from a doc built with
            // XVDoc.NewFromProjDoc on the current EstData.
            if (!Settings.CmcUseDefaults) return;

            XVDoc xvDoc = XVDoc.NewFromProjDoc(EstData);
            XVSecondaryOccupanciesDoc secondaryOccupancies = xvDoc.SecondaryOccupancies;
            FillStructuralOptionsDefaultInputDataForSecondaryOccupancies(secondaryOccupancies);
        }
        /// <summary>
        /// Evaluates and sets the default input data for common structure fixtures
        /// for each secondary occupancy attached to the project based on each 
        /// secondary occupancy's purpose or use.  
        /// </summary>
        protected override void FillCommonFixturesDefaultInputDataForSecondaryOccupancies()
        {
            // Same guard again; the common-fixture defaults are filled for the occupancies of a
            // doc built from the project.
            if (!Settings.CmcUseDefaults) return;

            XVDoc xvDoc = XVDoc.NewFromProjDoc(EstData);
            XVSecondaryOccupanciesDoc secondaryOccupancies = xvDoc.SecondaryOccupancies;
            FillCommonFixturesDefaultInputDataForSecondaryOccupancies(secondaryOccupancies);
        }

        /// <summary>
        /// Evaluates and sets the default input data for secondary occupancy input and options.
        /// </summary>
        private void FillStructureDefaultInputDataForSecondaryOccupancies(XVSecondaryOccupanciesDoc secondaryOccupancies)
        {
            // Walks the occupancies with GetFirst and GetNext, reusing one doc object. The primary
            // purpose, profile, TypeOfConstruction edited flag and XpertVars are saved first. Each
            // attached occupancy is then loaded into those same places so the default rules run as
            // if it were the primary. All four are put back after the loop.
            XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();

            // An empty collection leaves every member and XpertVars untouched, so the save and
            // restore code below only runs when at least one occupancy exists.
            if (secondaryOccupancies.GetFirst(secOccDoc))
            {
                const bool IS_PRIMARY_OCCUPANCY = false;

                // pPrimaryInputData is the tree that ProcessSecondaryOccupancySection writes
                // answers into. prevData is built from XpertVars before the loop and Assign'd back
                // after it.
                ABSymbolTree3Doc pPrimaryInputData = EstData.Info.XpertVars;
                string primaryPurposeOrUse = PurposeOrUse;
                double primaryProfile = Profile;
                bool primarySupportingWallsEdited = GetQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction);
                ABSymbolTree3Doc prevData = new ABSymbolTree3Doc(EstData.Info.XpertVars);

                do
                {
                    // Only attached occupancies get structure defaults. Unattached ones are
                    // skipped completely, together with their nested occupancies, because the
                    // recursive call below sits inside this block.
                    if (secOccDoc.Attached)
                    {
                        ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;
                        // The TypeOfConstruction answers are cleared and then refilled from the
                        // occupancy's supporting-walls items. TC conditions in the default rules
                        // therefore see this occupancy's walls rather than the primary's.
                        ClearQuestionSection(pInputData, (int)CmcQuestSection.TypeOfConstruction,
                            cmcSectionTags[(int)CmcQuestSection.TypeOfConstruction]);

                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, secOccDoc.SupportingWallsItemsInfo, cmcSectionTags[(int)CmcQuestSection.TypeOfConstruction]);

                        PutPurposeOrUse(secOccDoc.PurposeTag, IS_PRIMARY_OCCUPANCY);
                        PutProfile(secOccDoc.Stories, IS_PRIMARY_OCCUPANCY);
                        PutQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction, secOccDoc.SupportingWallsEdited);
                        // The path list holds the data branch and the default-values branch. When
                        // the occupancy's supporting walls were never edited, TC_UNDEFINED is
                        // added as a third entry before the blocks are gathered.
                        List<string> dataArray = new List<string>{DATA_ITEM_HIER_BRANCH,
						                    DEFAULT_VALUES_ITEM_HIER_BRANCH};
                        if (!secOccDoc.SupportingWallsEdited)
                        {
                            dataArray.Add("TC_UNDEFINED");
                        }
                        IHBlockArray pDataBlocks = new IHBlockArray();

                        GetConditionalDataBlocks(dataArray, pDataBlocks);

                        // One rounding remainder per section handled here: index 0 for
                        // TypeOfConstruction and 1 for Foundation. The array is created per
                        // occupancy, so remainders carry from one block to the next within an
                        // occupancy but never into the next occupancy.
                        double[] fractions = new double[2];
                        int nBlocks = pDataBlocks.Count;
                        for (int idx = 0; idx < nBlocks; ++idx)
                        {
                            int pi = 0;
                            bool bFirst = true;
                            string section = "";
                            string tag = "";
                            string dummyvar = pDataBlocks[idx].Data;
                            double percentData = pDataBlocks[idx].Percent;

                            // The section list passed to ProcessSecondaryOccupancySection. A VALUE
                            // is saved only when its SECTION appears in this list.
                            List<string> sectionTypes = new List<string>{
                                GetQuestionSectionTag ((int)CmcQuestSection.TypeOfConstruction),
                                GetQuestionSectionTag ((int)CmcQuestSection.Foundation)
						    };

                            string Command;
                            string arg;

                            // ParseCommand steps through the block text from position pi and
                            // yields command and argument pairs. SECTION and TAG set the current
                            // target. Each VALUE applies to the section and tag seen most
                            // recently, so a block must name them before its values.
                            while (ParseCommand(out Command, out arg, ref pi, out bFirst, pDataBlocks[idx].Data, "", ""))
                            {
                                if (Command == "SECTION")
                                {
                                    section = arg;
                                }
                                else if (Command == "TAG")
                                {
                                    tag = arg;
                                }
                                else if (Command == "VALUE")
                                {
                                    // section_idx stays -1 when the section is not one of the two
                                    // handled here or when ProcessSection declines it.
                                    // ProcessSecondaryOccupancySection then returns at once,
                                    // without saving and without touching any remainder.
                                    int section_idx = -1;
                                    if (section == GetQuestionSectionTag((int)CmcQuestSection.TypeOfConstruction))
                                    {
                                        if (ProcessSection((int)CmcQuestSection.TypeOfConstruction))
                                            section_idx = 0;
                                    }
                                    else if (section == GetQuestionSectionTag((int)CmcQuestSection.Foundation))
                                    {
                                        if (ProcessSection((int)CmcQuestSection.Foundation))
                                            section_idx = 1;
                                    }

                                    ProcessSecondaryOccupancySection(section_idx, percentData, arg,
                                                                        pPrimaryInputData, fractions, tag, section, sectionTypes);

                                }
                            }
                        }
                        {
                            // Nested uses of this attached occupancy are filled by a recursive
                            // call. That call saves the values currently loaded for this occupancy
                            // and restores them when it finishes.
                            XVSecondaryOccupanciesDoc additionalOccupanciesUses = secOccDoc.AdditionalOccupanciesUses;
                            FillStructureDefaultInputDataForSecondaryOccupancies(additionalOccupanciesUses);
                        }

                    }
                } while (secondaryOccupancies.GetNext(secOccDoc, secOccDoc));
                // Puts the primary values saved before the loop back in place, using the same Put
                // methods that overwrote them.
                PutPurposeOrUse(primaryPurposeOrUse, IS_PRIMARY_OCCUPANCY);
                PutProfile(primaryProfile, IS_PRIMARY_OCCUPANCY);
                PutQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction, primarySupportingWallsEdited);

                // Replaces the XpertVars content with the snapshot taken before the loop. This
                // runs after the Put calls above, so the snapshot is the last thing written.
                pPrimaryInputData = EstData.Info.XpertVars;
                pPrimaryInputData.Assign(prevData);
            }
        }

        /// <summary>
        /// Same save, swap and restore walk as the structure overload, but for the eight
        /// structural-option sections. Here the purpose is loaded for every occupancy and the
        /// default rules run for unattached ones too. Only the profile, the TC edited flag and the
        /// TC and Foundation answers depend on Attached.
        /// </summary>
        private void FillStructuralOptionsDefaultInputDataForSecondaryOccupancies(XVSecondaryOccupanciesDoc secondaryOccupancies)
        {
            XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();

            if (secondaryOccupancies.GetFirst(secOccDoc))
            {
                const bool IS_PRIMARY_OCCUPANCY = false;

                ABSymbolTree3Doc pPrimaryInputData = EstData.Info.XpertVars;
                string primaryPurposeOrUse = PurposeOrUse;
                double primaryProfile = Profile;
                bool primarySupportingWallsEdited = GetQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction);
                ABSymbolTree3Doc prevData = new ABSymbolTree3Doc(EstData.Info.XpertVars);

                do
                {
                    ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;

                    // Attached occupancies get their own TC and Foundation answers. For an
                    // unattached occupancy the primary's answers stay in XpertVars while its rules
                    // run.
                    if (secOccDoc.Attached)
                    {
                        ClearQuestionSection(pInputData, (int)CmcQuestSection.TypeOfConstruction,
                            cmcSectionTags[(int)CmcQuestSection.TypeOfConstruction]);
                        ClearQuestionSection(pInputData, (int)CmcQuestSection.Foundation,
                            cmcSectionTags[(int)CmcQuestSection.Foundation]);
                    }

                    PutPurposeOrUse(secOccDoc.PurposeTag, IS_PRIMARY_OCCUPANCY);

                    if (secOccDoc.Attached)
                    {
                        PutProfile(secOccDoc.Stories, IS_PRIMARY_OCCUPANCY);
                        PutQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction, secOccDoc.SupportingWallsEdited);
                        ABSymbolTree3Doc curSecOccInputData = EstData.Info.XpertVars;
                        SaveSecondaryOccupancyQuestionSectionItemInfo(curSecOccInputData, secOccDoc.SupportingWallsItemsInfo, cmcSectionTags[(int)CmcQuestSection.TypeOfConstruction]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(curSecOccInputData, secOccDoc.FoundationItemsInfo, cmcSectionTags[(int)CmcQuestSection.Foundation]);
                    }

                    List<string> dataArray = new List<string>{DATA_ITEM_HIER_BRANCH,
													            DEFAULT_VALUES_ITEM_HIER_BRANCH};

                    // The TC_UNDEFINED choice reads the flag through GetQuestionSectionEdited. For
                    // an attached occupancy it was just set from SupportingWallsEdited; for an
                    // unattached one it still holds the primary's value.
                    if (!GetQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction))
                    {
                        dataArray.Add("TC_UNDEFINED");
                    }

                    IHBlockArray pDataBlocks = new IHBlockArray();
                    GetConditionalDataBlocks(dataArray, pDataBlocks);

                    // Eight remainders, indexed as assigned below: 0 ExteriorWallFinish, 1
                    // RoofType, 2 RoofSystem, 3 RoofCovering, 4 FloorSystem, 5 InteriorWallSystem,
                    // 6 FoundationMaterial, 7 WindowDensity. This is also the order of
                    // sectionTypes.
                    double[] fractions = new double[8];
                    int nBlocks = pDataBlocks.Count;
                    for (int idx = 0; idx < nBlocks; ++idx)
                    {
                        int pi = 0;
                        bool bFirst = true;
                        string section = "";
                        string tag = "";
                        string dummyvar = pDataBlocks[idx].Data;
                        double percentData = pDataBlocks[idx].Percent;
                        List<string> sectionTypes = new List<string>{
                            GetQuestionSectionTag ((int)CmcQuestSection.ExteriorWallFinish),
                            GetQuestionSectionTag ((int)CmcQuestSection.RoofType),
                            GetQuestionSectionTag ((int)CmcQuestSection.RoofSystem),
                            GetQuestionSectionTag ((int)CmcQuestSection.RoofCovering),
                            GetQuestionSectionTag ((int)CmcQuestSection.FloorSystem),
                            GetQuestionSectionTag ((int)CmcQuestSection.InteriorWallSystem),
                            GetQuestionSectionTag ((int)CmcQuestSection.FoundationMaterial),
                            GetQuestionSectionTag ((int)CmcQuestSection.WindowDensity)
						};

                        string Command;
                        string arg;

                        while (ParseCommand(out Command, out arg, ref pi, out bFirst, pDataBlocks[idx].Data, "", ""))
                        {
                            if (Command == "SECTION")
                            {
                                section = arg;
                            }
                            else if (Command == "TAG")
                            {
                                tag = arg;
                            }
                            else if (Command == "VALUE")
                            {
                                // Each branch maps a section tag to its remainder slot, and only
                                // when ProcessSection accepts that section. An unmatched tag keeps
                                // -1, so its VALUE is ignored.
                                int section_idx = -1;

                                if (section == GetQuestionSectionTag((int)CmcQuestSection.FoundationMaterial))
                                {
                                    if (ProcessSection((int)CmcQuestSection.FoundationMaterial))
                                        section_idx = 6;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.ExteriorWallFinish))
                                {
                                    if (ProcessSection((int)CmcQuestSection.ExteriorWallFinish))
                                        section_idx = 0;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.RoofType))
                                {
                                    if (ProcessSection((int)CmcQuestSection.RoofType))
                                        section_idx = 1;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.RoofSystem))
                                {
                                    if (ProcessSection((int)CmcQuestSection.RoofSystem))
                                        section_idx = 2;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.RoofCovering))
                                {
                                    if (ProcessSection((int)CmcQuestSection.RoofCovering))
                                        section_idx = 3;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.FloorSystem))
                                {
                                    if (ProcessSection((int)CmcQuestSection.FloorSystem))
                                        section_idx = 4;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.WindowDensity))
                                {
                                    if (ProcessSection((int)CmcQuestSection.WindowDensity))
                                        section_idx = 7;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.InteriorWallSystem))
                                {
                                    if (ProcessSection((int)CmcQuestSection.InteriorWallSystem))
                                        section_idx = 5;
                                }

                                ProcessSecondaryOccupancySection(section_idx, percentData, arg,
                                                                    pPrimaryInputData, fractions, tag, section, sectionTypes);
                            }
                        }
                    }
                    {
                        // Nested additional occupancies are walked for every occupancy here,
                        // attached or not. Each nested call does its own save and restore.
                        XVSecondaryOccupanciesDoc additionalOccupanciesUses = secOccDoc.AdditionalOccupanciesUses;
                        FillStructuralOptionsDefaultInputDataForSecondaryOccupancies(additionalOccupanciesUses);
                    }

                } while (secondaryOccupancies.GetNext(secOccDoc, secOccDoc));
                PutPurposeOrUse(primaryPurposeOrUse, IS_PRIMARY_OCCUPANCY);
                PutProfile(primaryProfile, IS_PRIMARY_OCCUPANCY);
                PutQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction, primarySupportingWallsEdited);

                pPrimaryInputData = EstData.Info.XpertVars;
                pPrimaryInputData.Assign(prevData);
            }
        }

        /// <summary>
        /// Same pattern for common fixtures, fireplaces and combination heating and cooling. An
        /// attached occupancy also loads its TC, Foundation, RoofSystem and FloorSystem answers.
        /// InteriorWallSystem answers are cleared and loaded for every occupancy, attached or not.
        /// </summary>
        private void FillCommonFixturesDefaultInputDataForSecondaryOccupancies(XVSecondaryOccupanciesDoc secondaryOccupancies)
        {
            XVSecondaryOccupancyDoc secOccDoc = new XVSecondaryOccupancyDoc();

            if (secondaryOccupancies.GetFirst(secOccDoc))
            {
                ABSymbolTree3Doc pPrimaryInputData = EstData.Info.XpertVars;
                string primaryPurposeOrUse = PurposeOrUse;
                double primaryProfile = Profile;
                bool primarySupportingWallsEdited = GetQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction);
                ABSymbolTree3Doc prevData = new ABSymbolTree3Doc(EstData.Info.XpertVars);

                do
                {
                    ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;

                    if (secOccDoc.Attached)
                    {
                        ClearQuestionSection(pInputData, (int)CmcQuestSection.TypeOfConstruction,
                            cmcSectionTags[(int)CmcQuestSection.TypeOfConstruction]);
                        ClearQuestionSection(pInputData, (int)CmcQuestSection.Foundation,
                            cmcSectionTags[(int)CmcQuestSection.Foundation]);
                        ClearQuestionSection(pInputData, (int)CmcQuestSection.RoofSystem, cmcSectionTags[(int)CmcQuestSection.RoofSystem]);
                        ClearQuestionSection(pInputData, (int)CmcQuestSection.FloorSystem, cmcSectionTags[(int)CmcQuestSection.FloorSystem]);
                    }
                    // Interior wall answers are replaced outside the Attached check, so an
                    // unattached occupancy runs the fixture rules with its own interior wall
                    // items.
                    ClearQuestionSection(pInputData, (int)CmcQuestSection.InteriorWallSystem,
                        cmcSectionTags[(int)CmcQuestSection.InteriorWallSystem]);

                    PutPurposeOrUse(secOccDoc.PurposeTag, false);
                    if (secOccDoc.Attached)
                    {
                        PutProfile(secOccDoc.Stories, false);
                        PutQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction, secOccDoc.SupportingWallsEdited);
                        ABSymbolTree3Doc curSecOccInputData = EstData.Info.XpertVars;
                        SaveSecondaryOccupancyQuestionSectionItemInfo(curSecOccInputData, secOccDoc.SupportingWallsItemsInfo, cmcSectionTags[(int)CmcQuestSection.TypeOfConstruction]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(curSecOccInputData, secOccDoc.FoundationItemsInfo, cmcSectionTags[(int)CmcQuestSection.Foundation]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(curSecOccInputData, secOccDoc.RFSItemsInfo, cmcSectionTags[(int)CmcQuestSection.RoofSystem]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(curSecOccInputData, secOccDoc.FSItemsInfo, cmcSectionTags[(int)CmcQuestSection.FloorSystem]);
                    }
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, secOccDoc.IWSItemsInfo, cmcSectionTags[(int)CmcQuestSection.InteriorWallSystem]);

                    List<string> dataArray = new List<string>{DATA_ITEM_HIER_BRANCH,
													            DEFAULT_VALUES_ITEM_HIER_BRANCH};

                    if (!GetQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction))
                    {
                        dataArray.Add("TC_UNDEFINED");
                    }

                    IHBlockArray pDataBlocks = new IHBlockArray();
                    GetConditionalDataBlocks(dataArray, pDataBlocks);

                    // Three remainders: 0 CommonStructureFixtures, 1 FireplaceSystems, 2
                    // ComboHeatingAndCoolingSystems.
                    double[] fractions = new double[3];
                    int nBlocks = pDataBlocks.Count;
                    for (int idx = 0; idx < nBlocks; ++idx)
                    {
                        int pi = 0;
                        bool bFirst = true;
                        string section = "";
                        string tag = "";
                        string dummyVar = pDataBlocks[idx].Data;
                        double percentData = pDataBlocks[idx].Percent;

                        List<string> sectionTypes = new List<string>{
                            GetQuestionSectionTag ((int)CmcQuestSection.CommonStructureFixtures),
                            GetQuestionSectionTag ((int)CmcQuestSection.FireplaceSystems),
                            GetQuestionSectionTag ((int)CmcQuestSection.ComboHeatingAndCoolingSystems)
						};
                        string Command;
                        string arg;

                        while (ParseCommand(out Command, out arg, ref pi, out bFirst, dummyVar, "", ""))
                        {
                            if (Command == "SECTION")
                            {
                                section = arg;
                            }
                            else if (Command == "TAG")
                            {
                                tag = arg;
                            }
                            else if (Command == "VALUE")
                            {
                                int section_idx = -1;

                                if (section == GetQuestionSectionTag((int)CmcQuestSection.CommonStructureFixtures))
                                {
                                    if (ProcessSection((int)CmcQuestSection.CommonStructureFixtures))
                                        section_idx = 0;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.FireplaceSystems))
                                {
                                    if (ProcessSection((int)CmcQuestSection.FireplaceSystems))
                                        section_idx = 1;
                                }
                                else if (section == GetQuestionSectionTag((int)CmcQuestSection.ComboHeatingAndCoolingSystems))
                                {
                                    if (ProcessSection((int)CmcQuestSection.ComboHeatingAndCoolingSystems))
                                        section_idx = 2;
                                }

                                ProcessSecondaryOccupancySection(section_idx, percentData, arg,
                                                                    pPrimaryInputData, fractions, tag, section, sectionTypes);
                            }
                        }
                    }
                    {
                        XVSecondaryOccupanciesDoc additionalOccupanciesUses = secOccDoc.AdditionalOccupanciesUses;
                        // Nested uses are filled for every occupancy, attached or not, with their
                        // own save and restore.
                        FillCommonFixturesDefaultInputDataForSecondaryOccupancies(additionalOccupanciesUses);
                    }

                } while (secondaryOccupancies.GetNext(secOccDoc, secOccDoc));
                // Restores the primary purpose, profile and TC edited flag, then the XpertVars
                // snapshot below, as in the other two walks.
                PutPurposeOrUse(primaryPurposeOrUse, false);
                PutProfile(primaryProfile, false);
                PutQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction, primarySupportingWallsEdited);

                pPrimaryInputData = EstData.Info.XpertVars;
                pPrimaryInputData.Assign(prevData);
            }
        }

        /// <summary>
        /// Parses the default values operation and sets the value.
        /// </summary>
        private void ProcessSecondaryOccupancySection(int processSection, double percentData, string value,
            ABSymbolTree3Doc inputData, double[] fractions, string tag, string section, List<string> sectionTags)
        {
            // A processSection of -1 means the caller found no handled section. Nothing is saved
            // and the remainder array is left as it is.
            if (processSection == -1) return;

            // percentData is the block's percent on a 0 to 100 scale, so 50 becomes 0.5 and halves
            // the value below.
            double percent = percentData / 100.0;

            double valueFull;

            // A value starting with IV_ in any letter case refers to another input. The text after
            // the prefix up to the first underscore is the section and the rest is the tag, read
            // with GetInputDataPoint. For example, IV_TC_X reads tag X of section TC. A value with
            // no further underscore counts as 0.
            if (string.Compare(value, 0, "IV_", 0, 3, true) == 0)
            {
                double valueFraction = 0;             
                string valueStr = value.Substring(3);
                int idx = valueStr.IndexOf('_');
                if (idx == -1)
                    valueFraction = 0;
                else
                {
                    string valueSec = valueStr.Substring(0, idx);
                    string valueTag = valueStr.Substring(idx + 1);
                    valueFraction = XVData.GetInputDataPoint(inputData, valueSec, valueTag);
                }

                // The remainder left by earlier rounding in the same section is added before
                // rounding, so fractional parts are carried forward rather than lost.
                valueFull = valueFraction * percent + fractions[processSection];
            }
            else
            {
                // Any other value is an expression. EvaluateValueExpression evaluates it against
                // calculation input built at the moment of the call.
                double valueFraction = EvaluateValueExpression(value);
                valueFull = valueFraction * percent + fractions[processSection];
            }

            // Rounds the sum to a whole number and keeps the leftover for the next value of the
            // section. Example at percent 100: 33.3 with remainder 0 gives 33 and remainder 0.3;
            // the next 33.3 becomes 33.6, saved as 34 with remainder -0.4; a third gives 32.9,
            // saved as 33. The three saved values add up to 100.
            double userval = valueFull;
            valueFull = SysMath.Round(valueFull, 0);
            double fraction = userval - valueFull;

            int iValue = (int)valueFull;

            fractions[processSection] = fraction;

            // Only sections in the caller's list are written, though the remainder above is
            // updated either way. The answer is saved as an integer under that section's filter
            // with the TAG parsed most recently.
            if (sectionTags.Contains(section))
            {
                ABPairSet filter = new ABPairSet();
                CreateSectionFilter(filter, section);
                inputData.SaveAnswer(filter, new ABPair(new ABQuestion(tag), new ABAnswer(iValue)));
            }

        }

        /// <summary>
        /// Sets the question section edited value and corresponding data for the specified
        /// question section.
        /// </summary>
        public override void PutQuestionSectionEdited(int qs, bool value)
        {
            // qs is a CmcQuestSection index. The array flag is set first, so a negative or
            // too-large index throws before the base overload records the flag against the section
            // tag.
            _questionSectionsEdited[qs] = value;
            PutQuestionSectionEdited(value, GetQuestionSectionTag(qs));
        }

        /// <summary>
        /// Saves the Perimeter S value computed for the primary occupancy.  This 
        /// value can be accessed by the "PERIMETER_S" item hierarchy variable.  This value is
        /// done especially for schools.  The summation of the perimeter of all the classrooms
        /// is what is eventually used for the total perimeter length.  For other types
        /// of uses, this value should not be used unless needed.
        /// </summary>
        public void PutPerimeterS(double value, bool setChanged)
        {
            // Equality is decided by CompareDoubles, so a value it finds equal neither assigns nor
            // notifies. With setChanged false a real change is stored without calling
            // CommunicationInstance.Changed.
            if (SysMath.CompareDoubles(value, PerimeterS) != 0)
            {
                PerimeterS = value;
                if (setChanged)
                {
                    CommunicationInstance.Changed();
                }
            }
        }

        /// <summary>
        /// Convenience overload that calls CommunicationInstance.Changed on any real change.
        /// </summary>
        public void PutPerimeterS(double value)
        {
            PutPerimeterS(value, true);
        }



        /// <summary>
        /// Saves the number of units value. This value is only used for:  
        ///	Mobile Home, Non - Parking Mobile Home, and Multi - Family building types.
        /// </summary>
        public void PutNumberOfUnits(int value, bool putFinalNeedsRefresh)
        {
            // Only a different value is stored. Each real change calls
            // CommunicationInstance.Changed, and putFinalNeedsRefresh adds a PutFinalNeedsRefresh
            // call. ReadFromEstData passes false, so loading a file does not request a final
            // refresh.
            if (_numberOfUnits != value)
            {
                _numberOfUnits = value;
                CommunicationInstance.Changed();
                if (putFinalNeedsRefresh)
                {
                    PutFinalNeedsRefresh();
                }
            }
        }
        
        /// <summary>
        /// Convenience overload that also requests a final refresh on change.
        /// </summary>
        public void PutNumberOfUnits(int value)
        {
            PutNumberOfUnits(value, true);
        }

        /// <summary>
        /// Looks useTag up among the purpose questions and returns that question's
        /// ShowNumberOfUnits flag. The match uses ordinal, case-sensitive equality, and a tag that
        /// matches no question gives false.
        /// </summary>
        public bool IsNumberOfUnitsUse(string useTag)
        {
            Questions pQs = GetQuestions(PUSection);
            int count = pQs.Count;
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, GetQuestionSectionTag(PUSection));
            for (int i = 0; i < count; ++i)
            {
                Question q = pQs[i];
                string tag = q.Tag;

                if (String.Equals(useTag, tag))
                {
                    return q.ShowNumberOfUnits;
                }
            }
            return false;
        }

        /// <summary>
        /// Same lookup for the current PurposeOrUse, returning the first matching question's SQU
        /// flag, or false when no purpose question matches. FinalValuationIsLegal skips every
        /// structure section check while this is true.
        /// </summary>
        public override bool IsSquareFootageUse()
        {
            Questions pQs = GetQuestions(PUSection);
            int count = pQs.Count;
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, GetQuestionSectionTag(PUSection));
            string purpose = PurposeOrUse;

            for (int i = 0; i < count; ++i)
            {
                Question q = pQs[i];
                if (string.Equals(purpose, q.Tag))
                {
                    return q.SQU;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a valuation data object from an expanded(.txt) file using the specified price lists.
        /// </summary>
        /// <param name="fileName">The full path name of the expanded file to create a data object from.</param>
        /// <param name="xm8State">The ITable class containing the price lists.</param>
        /// <returns>A newly created XVDataCmc object from the expanded file.</returns>
        public static XVDataCmc CreateFromCompressedFile(string fileName, IXm8State xm8State)
        {
            // Returns null when CreateEstDataFromFile gives null. ReadFromEstData must run after
            // construction, because the constructor only sets defaults and the members reflect the
            // file only once it has run.
            EstData estData2 = CreateEstDataFromFile(fileName, xm8State);

            if (estData2 == null) return null;

            XVDataCmc xvData = new XVDataCmc(estData2);
            xvData.ReadFromEstData();

            return xvData;
        }

        

        /// <summary>
        /// Reads all calculation variables and user input data from the data portion (see
        /// EstData.get_XpertVars) of the estimating data object and initializes member variables
        /// of the  valuation data object.
        /// </summary>
        public override bool ReadFromEstData()
        {
            // pInputData and pFilter are fetched first, then the base read runs. A false result
            // from the base stops here before any member below is read.
            ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;
            ABPairSet pFilter = GetStandardFilter();
            string sEdited = "";

            if (!base.ReadFromEstData())
                return false;

            // Each value starts as a local default (0, empty or false). That default is what
            // reaches the Put call or property when the Read helper leaves its ref argument
            // unchanged. Put methods that take a flag get false, so loading does not raise change
            // notification for those values.
            int iYearBuilt = 0;
            ReadInt(pInputData, pFilter, TAG_YEAR_BUILT, ref iYearBuilt);
            PutYearBuilt(iYearBuilt, false);
            string sPurposeOrUse = "";
            ReadString(pInputData, pFilter, TAG_PURPOSE_OR_USE, ref sPurposeOrUse);
            PutPurposeOrUse(sPurposeOrUse, false);
            string sPurposeOrUseDesc = "";
            ReadString(pInputData, pFilter, TAG_PURPOSE_OR_USE_DESC, ref sPurposeOrUseDesc);
            PurposeOrUseDesc = sPurposeOrUseDesc;
            int iNumberUnits = 0;
            ReadInt(pInputData, pFilter, TAG_NUMBER_UNITS, ref iNumberUnits);
            PutNumberOfUnits(iNumberUnits, false);
            bool bHideNumberOfUnitsError = false;
            ReadBool(pInputData, pFilter, TAG_HIDE_NUMBER_OF_UNITS_ERROR, ref bHideNumberOfUnitsError);
            HideNumberOfUnitsError = bHideNumberOfUnitsError;
            double dProfile = 0;
            ReadDouble(pInputData, pFilter, TAG_PROFILE, ref dProfile);
            PutProfile(dProfile, false);
            string sQuality = "";
            ReadString(pInputData, pFilter, TAG_QUALITY, ref sQuality);
            PutQuality(sQuality, false);
            double dTotalSF = 0;
            ReadDouble(pInputData, pFilter, TAG_TOTAL_SF, ref dTotalSF);
            PutTotalSF(dTotalSF, false);
            double dPrimaryOccupancySF = 0;
            ReadDouble(pInputData, pFilter, TAG_PRIMARY_OCCUPANCY_SF, ref dPrimaryOccupancySF);
            PutPrimaryOccupancySF(dPrimaryOccupancySF);
            bool bPrimaryOccupancySFEdited = false;
            ReadBool(pInputData, pFilter, TAG_PRIMARY_OCCUPANCY_SF_EDITED, ref bPrimaryOccupancySFEdited);
            PrimaryOccupancySFEdited = bPrimaryOccupancySFEdited;
            int iPrimaryOccupancyContainerSF = 0;
            ReadInt(pInputData, pFilter, TAG_PRIMARY_OCCUPANCY_CONTAINER_SF, ref iPrimaryOccupancyContainerSF);
            PutPrimaryOccupancyContainerSF(iPrimaryOccupancyContainerSF);
            bool bPrimaryOccupancyContainerSFEdited = false;
            ReadBool(pInputData, pFilter, TAG_PRIMARY_OCCUPANCY_CONTAINER_SF_EDITED, ref bPrimaryOccupancyContainerSFEdited);
            PrimaryOccupancyContainerSFEdited = bPrimaryOccupancyContainerSFEdited;
            double dRoofingSquareFeet = 0;
            ReadDouble(pInputData, pFilter, TAG_ROOFING_SF, ref dRoofingSquareFeet);
            RoofingSquareFeet = dRoofingSquareFeet;
            double dPerimeter = 0;
            ReadDouble(pInputData, pFilter, TAG_PERIMETER, ref dPerimeter);
            PutPerimeter(dPerimeter, false);
            int iAvgStoryHeight = 0;
            ReadInt(pInputData, pFilter, TAG_AVG_STORY_HEIGHT, ref iAvgStoryHeight);
            PutAvgStoryHeight(iAvgStoryHeight, false);
            string sBasementQuality = "";
            ReadString(pInputData, pFilter, TAG_BASEMENT_QUALITY, ref sBasementQuality);
            PutBasementQuality(sBasementQuality, false);
            int iBelowGradeUse = 0;
            ReadInt(pInputData, pFilter, TAG_BELOW_GRADE_USE, ref iBelowGradeUse);
            PutBelowGradeUse(iBelowGradeUse, false);
            bool bDontShowRoofSanityCheck = false;
            ReadBool(pInputData, pFilter, TAG_DONT_SHOW_ROOF_SANITY_CHECK, ref bDontShowRoofSanityCheck);
            DontShowRoofSanityCheck = bDontShowRoofSanityCheck;
            // TAG_EDITED_SECTIONS holds a comma-separated list of section tags, as written by
            // WriteToEstData. For example, "TC,F" sets the flags at indexes 1 and 8. Entries that
            // match no tag, including the single empty entry produced by an empty string, are
            // ignored. Flags are only set here, never cleared.
            ReadString(pInputData, pFilter, TAG_EDITED_SECTIONS, ref sEdited);

            string[] editedSections = sEdited.Split(',');
            foreach (string editedSection in editedSections)
            {
                int idx = -1;

                for (int i = 0; i < (int)CmcQuestSection.Count; ++i)
                {
                    if (GetQuestionSectionTag(i) == editedSection)
                    {
                        idx = i;
                        break;
                    }
                }
                if (idx != -1)
                {
                    _questionSectionsEdited[idx] = true;
                }
            }

            // sEdited is reused for the list of edited structure variables. _structVars converts
            // that tag list, built over xvDataStructVars, into the StructVarsEdited value.
            ReadString(pInputData, pFilter, TAG_EDITED_VARS, ref sEdited);
            StructVarsEdited = XVDataCmc.GetStructVars().TagListToBitFlags(sEdited);

            bool bStructureDefaultsApplied = false;
            ReadBool(pInputData, pFilter, TAG_STRUCTURE_DEFAULTS_APPLIED, ref bStructureDefaultsApplied);
            PutStructureDefaultsApplied(bStructureDefaultsApplied, false);
            bool bStructuralOptionsDefaultsApplied = false;
            ReadBool(pInputData, pFilter, TAG_STRUCTURAL_OPTIONS_DEFAULTS_APPLIED, ref bStructuralOptionsDefaultsApplied);
            PutStructuralOptionsDefaultsApplied(bStructuralOptionsDefaultsApplied, false);
            bool bCommonFixturesDefaultsApplied = false;
            ReadBool(pInputData, pFilter, TAG_COMMON_FIXTURES_DEFAULTS_APPLIED, ref bCommonFixturesDefaultsApplied);
            PutCommonFixturesDefaultsApplied(bCommonFixturesDefaultsApplied, false);
            int iCurrentPage = 0;
            ReadInt(pInputData, pFilter, TAG_CURRENT_PAGE, ref iCurrentPage);
            CurrentPage = iCurrentPage;
            bool bCalculated = false;
            ReadBool(pInputData, pFilter, TAG_CALCULATED, ref bCalculated);
            Calculated = bCalculated;
            double dPrimaryOccupancySubTotal = 0;
            ReadDouble(pInputData, pFilter, TAG_PRIMARY_OCCUPANCY_SUBTOTAL, ref dPrimaryOccupancySubTotal);
            PutPrimaryOccupancySubTotal(dPrimaryOccupancySubTotal, false);
            double dPrimaryOccupancyACVSubTotal = 0;
            ReadDouble(pInputData, pFilter, TAG_PRIMARY_OCCUPANCY_ACV_SUBTOTAL, ref dPrimaryOccupancyACVSubTotal);
            PutPrimaryOccupancyACVSubTotal(dPrimaryOccupancyACVSubTotal, false);
            bool bUnfinished = false;
            ReadBool(pInputData, pFilter, TAG_UNFINISHED, ref bUnfinished);
            PutUnfinished(bUnfinished, false);

            // Below-grade levels are read from the BGL answer in the Global section through the
            // section filter, not from a standard-filter key.
            ReadBelowGradeLevels();

            bool bFoundationMaterialApplies = false;
            ReadBool(pInputData, pFilter, TAG_FOUNDATION_MATERIAL_APPLIES, ref bFoundationMaterialApplies);
            FoundationMaterialApplies = bFoundationMaterialApplies;

            // The exclude flags are read by ref into their backing fields, bypassing the property
            // setters. Whatever ReadBool leaves in each field becomes the flag value.
            ReadBool(pInputData, pFilter, TAG_EXCLUDE_INTERIOR_FOOTINGS, ref _excludeInteriorFootings);
            ReadBool(pInputData, pFilter, TAG_EXCLUDE_SITE_PREPARATION, ref _excludeSitePreparation);
            ReadBool(pInputData, pFilter, TAG_EXCLUDE_UNDERGROUND_PLUMBING, ref _excludeUndergroundPlumbing);
            ReadBool(pInputData, pFilter, TAG_EXCLUDE_PILINGS, ref _excludePilings);

            return true;
        }

        /// <summary>
        /// Finds the BGL question in the Global section and loads its saved answer with
        /// PutBelowGradeLevels, both flags false. The pair starts at 0, which is what is read when
        /// GetAnswer leaves it unchanged. If the section has no BGL question, nothing is changed.
        /// </summary>
        private void ReadBelowGradeLevels()
        {
            int sectionIdx = (int)XVDataCmc.CmcQuestSection.Global;

            Questions pQs = GetQuestions(sectionIdx);
            
            ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;

            ABPairSet pFilter = new ABPairSet();
            string tag = GetQuestionSectionTag(sectionIdx);
            CreateSectionFilter(pFilter, tag);

            int count = pQs.Count;
            for (int i = 0; i < count; ++i)
            {
                Question q = pQs[i];

                string qTag = q.Tag;

                if (String.Equals(qTag, "BGL"))
                {
                    ABPair pair = new ABPair(qTag, 0);
                    pInputData.GetAnswer(pFilter, pair);
                    int iValue = pair.Answer.GetInt();
                    PutBelowGradeLevels(iValue, false, false);
                    return;
                }
            }
        }

        /// <summary>
        /// Writes all valuation variables to the estimating data object (see EstData.get_XpertVars). In addition
        /// to project-relevant user firm variables.
        /// </summary>
        public override void WriteToEstData()
        {
            // Mirror of ReadFromEstData: the base writes first, then each member is stored under
            // the standard filter with the same keys the read uses. A value added to one method
            // needs the same key in the other. Below-grade levels are kept in the Global section
            // answers, not written here.
            ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;
            ABPairSet filter = GetStandardFilter();

            base.WriteToEstData();

            WriteInt(pInputData, filter, TAG_YEAR_BUILT, YearBuilt);
            WriteString(pInputData, filter, TAG_PURPOSE_OR_USE, PurposeOrUse);
            WriteString(pInputData, filter, TAG_PURPOSE_OR_USE_DESC, PurposeOrUseDesc);
            WriteDouble(pInputData, filter, TAG_PROFILE, Profile);
            WriteString(pInputData, filter, TAG_QUALITY, Quality);
            WriteDouble(pInputData, filter, TAG_TOTAL_SF, TotalSF);
            WriteDouble(pInputData, filter, TAG_PRIMARY_OCCUPANCY_SF, PrimaryOccupancySF);
            WriteBool(pInputData, filter, TAG_PRIMARY_OCCUPANCY_SF_EDITED, PrimaryOccupancySFEdited);
            WriteInt(pInputData, filter, TAG_PRIMARY_OCCUPANCY_CONTAINER_SF, PrimaryOccupancyContainerSF);
            WriteBool(pInputData, filter, TAG_PRIMARY_OCCUPANCY_CONTAINER_SF_EDITED, PrimaryOccupancyContainerSFEdited);
            WriteDouble(pInputData, filter, TAG_ROOFING_SF, RoofingSquareFeet);
            WriteDouble(pInputData, filter, TAG_PERIMETER, Perimeter);
            WriteInt(pInputData, filter, TAG_AVG_STORY_HEIGHT, AvgStoryHeight);
            WriteString(pInputData, filter, TAG_BASEMENT_QUALITY, BasementQuality);
            WriteInt(pInputData, filter, TAG_BELOW_GRADE_USE, BelowGradeUse);
            WriteBool(pInputData, filter, TAG_DONT_SHOW_ROOF_SANITY_CHECK, DontShowRoofSanityCheck);
            WriteBool(pInputData, filter, TAG_UNFINISHED, Unfinished);

            WriteString(pInputData, filter, TAG_EDITED_VARS, XVDataCmc.GetStructVars().BitFlagsToTagList(StructVarsEdited));
            WriteInt(pInputData, filter, TAG_NUMBER_UNITS, NumberOfUnits);
            WriteBool(pInputData, filter, TAG_HIDE_NUMBER_OF_UNITS_ERROR, HideNumberOfUnitsError);
			
            // Builds the comma list of edited section tags in enum order. If TypeOfConstruction
            // and Foundation are edited, the result is "TC,F"; with nothing edited it is an empty
            // string. ReadFromEstData splits the same format.
            string tagStr = "";

            for (int i = 0; i < (int)CmcQuestSection.Count; ++i)
            {
                if (_questionSectionsEdited[i])
                {
                    if (tagStr != null && tagStr.Length != 0)
                    {
                        tagStr += ",";
                    }
                    tagStr += cmcSectionTags[i];
                }
            }

            WriteString(pInputData, filter, TAG_EDITED_SECTIONS, tagStr);

            WriteBool(pInputData, filter, TAG_STRUCTURE_DEFAULTS_APPLIED, StructureDefaultsApplied);
            WriteBool(pInputData, filter, TAG_STRUCTURAL_OPTIONS_DEFAULTS_APPLIED, StructuralOptionsDefaultsApplied);
            WriteBool(pInputData, filter, TAG_COMMON_FIXTURES_DEFAULTS_APPLIED, CommonFixturesDefaultsApplied);
            WriteInt(pInputData, filter, TAG_CURRENT_PAGE, CurrentPage);
            WriteBool(pInputData, filter, TAG_CALCULATED, Calculated);
            WriteDouble(pInputData, filter, TAG_PRIMARY_OCCUPANCY_SUBTOTAL, PrimaryOccupancySubTotal);
            WriteDouble(pInputData, filter, TAG_PRIMARY_OCCUPANCY_ACV_SUBTOTAL, PrimaryOccupancyACVSubTotal);            
            WriteBool(pInputData, filter, TAG_FOUNDATION_MATERIAL_APPLIES, FoundationMaterialApplies);

            WriteBool(pInputData, filter, TAG_EXCLUDE_INTERIOR_FOOTINGS, ExcludeInteriorFootings);
            WriteBool(pInputData, filter, TAG_EXCLUDE_SITE_PREPARATION, ExcludeSitePreparation);
            WriteBool(pInputData, filter, TAG_EXCLUDE_UNDERGROUND_PLUMBING, ExcludeUndergroundPlumbing);
            WriteBool(pInputData, filter, TAG_EXCLUDE_PILINGS, ExcludePilings);
        }

        /// <summary>
        /// Sets initial default values for the member variables.
        /// </summary>
        public override void SetInitialDefaults()
        {
            // The base defaults are applied first. The first question of section 0 (Purpose) then
            // supplies the purpose tag, its description and its average story height. When there
            // are no purpose questions those three keep their earlier values.
            base.SetInitialDefaults();
            XWDateTime time = new XWDateTime(true);

            Questions qs = GetQuestions(0, true);
            int n = qs.Count;

            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, cmcSectionTags[(int)CmcQuestSection.Purpose]);

            if (n > 0)
            {
                Question q = qs[0];
                PutPurposeOrUse(q.Tag);
                PurposeOrUseDesc = q.Desc;

                PutAvgStoryHeight(q.AvgStoryHeight);
            }
            // Slope is set to "N", year built to five years before time.Year, and profile to 0.
            // The foundation shape answers are filled last.
            PutSlope("N");

            PutYearBuilt(time.Year - 5);
            PutProfile(0.0);

            SetInitialDefaulFoundationShape();
        }

        /// <summary>
        /// Index 17 is CmcQuestSection.FoundationShape. An answer is saved for every shape
        /// question: tag "R" gets 100 and every other tag 0, so the default footprint is entirely
        /// R. If no question is tagged R, every shape ends at 0.
        /// </summary>
        private void SetInitialDefaulFoundationShape()
        {

            Questions qs = GetQuestions(17, true);
            ABSymbolTree3Doc data = EstData.Info.XpertVars;
            



            int n = qs.Count;

            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, cmcSectionTags[(int)CmcQuestSection.FoundationShape]);
            for (int i = 0; i < n; ++i)
            {
                int p = 0;
                if (qs[i].Tag == "R")
                {
                    p = 100;
                }
                ABPair pair = new ABPair(qs[i].Tag, p);
                data.SaveAnswer(filter, pair);
            }
        }

        /// <summary>
        /// Decides which sections actually need to be seen by the user.  This is used by
        /// the interview wizards to tell which questions to display to the user.
        /// </summary>
        protected override bool RequiredToSeeSection(int section)
        {
            // Six sections must be seen: Purpose, TypeOfConstruction, ExteriorWallSystem,
            // Foundation, FloorSystem and RoofSystem. Any other index, including one out of range,
            // gives false.
            if (section == (int)XVDataCmc.CmcQuestSection.Purpose ||
                section == (int)XVDataCmc.CmcQuestSection.TypeOfConstruction ||
                section == (int)XVDataCmc.CmcQuestSection.ExteriorWallSystem ||
                section == (int)XVDataCmc.CmcQuestSection.Foundation ||
                section == (int)XVDataCmc.CmcQuestSection.FloorSystem ||
                section == (int)XVDataCmc.CmcQuestSection.RoofSystem)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the XML tags used to select valuation question sections.  These tags correspond sequentially
        /// to the question section indexes.
        /// </summary>
        /// <returns>The tag name for the particular question index.</returns>		
        public override string GetQuestionSectionTag(int index)
        {
            // A negative index gives an empty string. An index of Count or more throws
            // IndexOutOfRangeException, because the array is read directly.
            if (index > -1)
                return cmcSectionTags[index];

            return "";
        }


        /// <summary>
        /// Returns a Label resource for a UI tab corresponding to the enum question section index.
        /// </summary>
        /// <param name="index">Index in enum CmcQuestSection</param>
        /// <returns>Tab Label</returns>
        public override string GetQuestionSectionDesc(int index)
        {
            // Same bounds behaviour as GetQuestionSectionTag, but reading the UI label array.
            if (index > -1)
                return cmcSectionUIResNames[index];

            return "";
        }

        /// <summary>
        /// Gets whether a specified question has had an answer chosen.
        /// </summary>
        /// <param name="index">The index of the question section.</param>
        /// <returns>A bool value corresponding to the question section in the parameter.</returns>		
        public override bool GetQuestionSectionEdited(int index)
        {
            // A negative index gives false, and an index of Count or more throws.
            // GetQuestionSectionIndex returns -1 for unknown tags, so passing its result here is
            // safe for those tags.
            if (index > -1)
                return _questionSectionsEdited[index];

            return false;
        }

        /// <summary>
        /// Returns the number of question sections in the product configuration the Count - style.
        /// </summary>
        public override int QuestionSectionCount
        {
            // 33 sections, the same number as the entries in cmcSectionTags and
            // cmcSectionUIResNames.
            get { return (int)CmcQuestSection.Count; }
        }

        /// <summary>
        /// Used by the UI.  Returns the number of 'pages' of the commercial valuation.
        /// </summary>
        public override int UISectionCount
        {
            // Nine UI pages, matching the nine entries of xvDataUISectionTags.
            get { return (int)CmcUiSection.Count; }
        }

        /// <summary>
        /// This displays the corresponding question section index for a tag
        /// </summary>
        /// <param name="tag">The XML tag associated with a particular question section.</param>
        /// <returns>the index of the question section given the specified tag.</returns>
        public override int GetQuestionSectionIndex(string tag)
        {
            // Linear search with exact, case-sensitive string equality. It returns the first
            // matching index, or -1 when the tag is not a section tag. For example, "RFS" gives 4
            // and "rfs" gives -1.
            int ret = -1;

            for (int i = 0; i < (int)CmcQuestSection.Count; ++i)
            {
                if (cmcSectionTags[i] == tag)
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Position 0 of xvDataStructVars, tag "YB".
        /// </summary>
        public override int StructVarYearBuilt
        {
            get { return (int)CmcStructVar.YearBuilt; }
        }

        /// <summary>
        /// Position 8 of xvDataStructVars, tag "NU".
        /// </summary>
        public int StructVarNumberOfUnits
        {
            get { return (int)CmcStructVar.NumberOfUnits; }
        }

        /// <summary>
        /// Position 9 of xvDataStructVars, tag "BGL".
        /// </summary>
        public int StructVarBelowGradeLevels
        {
            get { return (int)CmcStructVar.BelowGradeLevels; }
        }

        /// <summary>
        /// True for common fixtures, fireplaces and the six balcony sections; every other section
        /// gives false. TestRoomSectionVarForDebugWalkIH sets isPercentage for sections where this
        /// is false.
        /// </summary>
        public override bool IsQuestionSectionCount(int qs)
        {
            switch (qs)
            {
                case (int)CmcQuestSection.CommonStructureFixtures:
                case (int)CmcQuestSection.FireplaceSystems:
                case (int)CmcQuestSection.BalconyMaterial:
                case (int)CmcQuestSection.BalconySize:
                case (int)CmcQuestSection.BalconyRailing:
                case (int)CmcQuestSection.BalconyBuiltInBenches:
                case (int)CmcQuestSection.BalconyStaircases:
                case (int)CmcQuestSection.BalconyOther:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Static and shared by every instance. Position i is the tag of CmcQuestSection i, for
        /// example 0 "PU", 8 "F", 27 "GBL" and 32 "CC". The same tags name sections in
        /// item-hierarchy conditions and in the stored edited-sections list, so changing one
        /// changes what saved data and conditions match.
        /// </summary>
        public static string[] cmcSectionTags = new[] 
		{
            "PU", "TC", "XWS", "FS", "RFS", "IWS", "EWF", "CSF", "F", "RO", "RC", "Q", "SL",
			"HA", "AC", "FP", "HC", "SH", "BM", "BS", "BR", "BIB", "BST", "BO", "FM", "WD",
			"ESO", "GBL", "US", "KIT", "BTH", "BELRINEX", "CC"
		};

        /// <summary>
        /// Structure-variable tags in CmcStructVar order, for example 8 "NU" and 9 "BGL".
        /// _structVars converts between these tags and StructVarsEdited.
        /// </summary>
        public static string[] xvDataStructVars = new[]
		{
			"YB",
			"PR",
			"TSF",
			"PER",
			"BAS_FIN_PER",
			"BQ",
			"ASH",
			"UNF",
			"NU",
			"BGL"
		};

        /// <summary>
        /// Built once from xvDataStructVars for the range YearBuilt up to Count. Static field
        /// initialisers run in the order they appear in the file, so this one must stay below
        /// xvDataStructVars, or it would receive null.
        /// </summary>
        private static XVValues _structVars = new XVValues(xvDataStructVars,
          (int)CmcStructVar.YearBuilt, (int)CmcStructVar.Count);

        private static XVValues GetStructVars()
        {
            return _structVars;
        }

        /// <summary>
        /// UI page tags in CmcUiSection order, from "OWNER" at 0 to "USE" at 8.
        /// </summary>
        public static string[] xvDataUISectionTags = new[]
		{
            "OWNER", "PROPERTY", "INTERVIEW", "STRUCTURE", "STRUCTURAL_OPTIONS", 
			"COMMON_FIXTURES", "USER_DEFINED_FEATURES", "HVAC_SYSTEMS", "USE"
		};

        /// <summary>
        /// Like _structVars, this initialiser reads the array declared just above it and has to
        /// stay after it.
        /// </summary>
        private static XVValues _uiSectionValues = new XVValues(xvDataUISectionTags,
          (int)CmcUiSection.Owner, (int)CmcUiSection.Count);

        /// <summary>
        /// Returns the UI section values.
        /// </summary>
        protected override XVValues UISectionValues
        {
            get { return _uiSectionValues; }
        }

        /// <summary>
        /// Checks that the valuation has all the data needed for a final calculation.
        /// </summary>
        public override bool FinalValuationIsLegal(PriceList pl, ref string pInfoStr)
        {
            // Collects every failure rather than stopping at the first. Each failed check appends
            // its message and a newline to errorStr and clears isLegal. The collected messages are
            // added to pInfoStr only when pInfoStr is not null.
            string errorStr = "";
            bool isLegal = true;

            if (EstData.PLCode.Length == 0)
            {
                errorStr += XVRS.NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT;
                errorStr += "\n";
                isLegal = false;
            }

            // Auxiliary-only valuations need just a price list code. The admin, year, square
            // footage and section checks below are skipped for them.
            if (CalculateAuxiliaryStructuresOnly)
            {
                if (!string.IsNullOrEmpty(errorStr) && pInfoStr != null)
                {
                    pInfoStr = pInfoStr + errorStr;
                }
                return isLegal;
            }

            if (!ValidateAdminInfo(ref errorStr))
            {
                isLegal = false;
            }

            if (YearBuilt < XV_MIN_YEAR)
            {
                errorStr += XVRS.THE_YEAR_THE_HOME_WAS_BUILT_IS_LESS_THAN_0((object)XV_MIN_YEAR);
                errorStr += "\n";
                isLegal = false;
            }

            // An exact comparison with 0.0: any nonzero total, including a negative one, passes
            // this check.
            if (TotalSF == 0.0)
            {
                errorStr += XVRS.THE_TOTAL_SQUARE_FOOTAGE_IS_INVALIDDOT;
                errorStr += "\n";
                isLegal = false;
            }

            // Square-footage uses skip every check in this block: foundation shape, all section
            // percentages and the combination heating and cooling total.
            if (!IsSquareFootageUse())
            {
                string foundationShape = GetFoundationShape();
                if (foundationShape.Length == 0 || foundationShape == "NS")
                {
                    errorStr += XVRS.THE_FOUNDATION_SHAPE_IS_INVALIDDOT;
                    errorStr += "\n";
                    isLegal = false;
                }

                ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;

                // The two flags passed to ValidateSection differ per section. TypeOfConstruction,
                // ExteriorWallFinish, RoofType and RoofCovering pass true as the first flag and
                // the others false; ValidateSection decides what the flags mean.
                if (!ValidateSection(pInputData, (int)CmcQuestSection.Foundation, GetQuestionSectionTag((int)CmcQuestSection.Foundation), false, false))
                {
                    errorStr += XVRS.THE_FOUNDATION_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT;
                    errorStr += "\n";
                    isLegal = false;
                }
                if (!ValidateSection(pInputData, (int)CmcQuestSection.TypeOfConstruction, GetQuestionSectionTag((int)CmcQuestSection.TypeOfConstruction), true, false))
                {
                    errorStr += XVRS.THE_TYPE_OF_CONSTRUCTION_PERCENTAGES;
                    errorStr += "\n";
                    isLegal = false;
                }
                // FloorSystem, FoundationMaterial, InteriorWallSystem and RoofSystem are validated
                // only when their Applies method reports that the section applies to the primary
                // occupancy.
                if (FloorSystemAppliesForPrimaryOccupancy() &&
                    !ValidateSection(pInputData, (int)CmcQuestSection.FloorSystem, GetQuestionSectionTag((int)CmcQuestSection.FloorSystem), false, false))
                {
                    errorStr += XVRS.ERROR_MESSAGE_FS;
                    errorStr += "\n";
                    isLegal = false;
                }
                if (GetFoundationMaterialApplies() &&
                    !ValidateSection(pInputData, (int)CmcQuestSection.FoundationMaterial, GetQuestionSectionTag((int)CmcQuestSection.FoundationMaterial), false, false))
                {
                    errorStr += XVRS.ERROR_MESSAGE_FM;
                    errorStr += "\n";
                    isLegal = false;
                }
                if (GetUnfinishedInteriorPartitionWallsApplies() &&
                    !ValidateSection(pInputData, (int)CmcQuestSection.InteriorWallSystem, GetQuestionSectionTag((int)CmcQuestSection.InteriorWallSystem), false, false))
                {
                    errorStr += XVRS.ERROR_MESSAGE_IWS;
                    errorStr += "\n";
                    isLegal = false;
                }
                if (!ValidateSection(pInputData, (int)CmcQuestSection.ExteriorWallFinish, GetQuestionSectionTag((int)CmcQuestSection.ExteriorWallFinish), true, false))
                {
                    errorStr += XVRS.ERROR_MESSAGE_EWF;
                    errorStr += "\n";
                    isLegal = false;
                }
                if (GetRoofStructureApplies() &&
                    !ValidateSection(pInputData, (int)CmcQuestSection.RoofSystem, GetQuestionSectionTag((int)CmcQuestSection.RoofSystem), false, false))
                {
                    errorStr += XVRS.ERROR_MESSAGE_RFS;
                    errorStr += "\n";
                    isLegal = false;
                }
                if (!ValidateSection(pInputData, (int)CmcQuestSection.RoofType, GetQuestionSectionTag((int)CmcQuestSection.RoofType), true, false))
                {
                    errorStr += XVRS.ERROR_MESSAGE_RO;
                    errorStr += "\n";
                    isLegal = false;
                }
                if (!ValidateSection(pInputData, (int)CmcQuestSection.RoofCovering, GetQuestionSectionTag((int)CmcQuestSection.RoofCovering), true, false))
                {
                    errorStr += XVRS.ERROR_MESSAGE_RC;
                    errorStr += "\n";
                    isLegal = false;
                }

                // When combination heating and cooling applies to this purpose and price list, the
                // sum of its saved answers must be nonzero. Answers GetAnswer does not find add
                // nothing. For example, answers 0 and 0 fail, while 0 and 1 pass.
                if (CombinationApplies(PurposeOrUse, pl))
                {
                    ABPairSet filter = new ABPairSet();
                    CreateSectionFilter(filter, GetQuestionSectionTag((int)CmcQuestSection.ComboHeatingAndCoolingSystems));
                    Questions pQs = GetQuestions((int)CmcQuestSection.ComboHeatingAndCoolingSystems);
                    double total = 0.0;
                    int count = pQs.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        string tag = pQs[i].Tag;
                        ABPair pair = new ABPair(tag, 0);
                        if (pInputData.GetAnswer(filter, pair))
                        {
                            double value = pair.Answer.GetDouble();
                            total += value;
                        }
                    }
                    if (total == 0.0)
                    {
                        errorStr += XVRS.COMBINATION_HEATING_AND_AIR_CONDITIONING_VALUES_EQUAL_ZERO;
                        errorStr += "\n";
                        isLegal = false;
                    }
                }
            }

            if (!string.IsNullOrEmpty(errorStr) && pInfoStr != null)
            {
                pInfoStr = pInfoStr + errorStr;
            }
            return isLegal;
        }

        /// <summary>
        /// Validates a question section of a secondary occupancy.
        /// </summary>
        public override bool ValidateQuestionSection(int questionSection, XVSecondaryOccupancyDoc occDoc)
        {
            // Checks a secondary occupancy's own item lists instead of XpertVars. The percentage
            // sections pass only when GetSectionTotalPercent returns exactly 100.0. Sections
            // without a case here, such as Foundation or TypeOfConstruction, return false.
            List<string> tags = new List<string>();
            switch ((CmcQuestSection)questionSection)
            {
                case CmcQuestSection.ExteriorWallFinish:
                    {
                        XVQuestionSectionItemsInfoDoc ewfItems = occDoc.EWFItemsInfo;
                        return ewfItems.GetSectionTotalPercent(tags) == 100.0;
                    }
                // FoundationMaterial is checked only when it applies to this occupancy; otherwise
                // it passes. FloorSystem below follows the same rule.
                case CmcQuestSection.FoundationMaterial:
                    if (GetFoundationMaterialAppliesForSecondaryOccupancy(occDoc))
                    {
                        XVQuestionSectionItemsInfoDoc fmItems = occDoc.FMItemsInfo;
                        return fmItems.GetSectionTotalPercent(tags) == 100.0;
                    }
                    return true;
                case CmcQuestSection.WindowDensity:
                    return true;
                case CmcQuestSection.InteriorWallSystem:
                    {
                        XVQuestionSectionItemsInfoDoc iwsItems = occDoc.IWSItemsInfo;
                        return iwsItems.GetSectionTotalPercent(tags) == 100.0;
                    }
                // An occupancy with no roof-structure items passes. If there are any items, they
                // must total 100.
                case CmcQuestSection.RoofSystem:
                    {
                        XVQuestionSectionItemsInfoDoc rfsItems = occDoc.RFSItemsInfo;
                        if (rfsItems.GetCount() == 0)
                        {
                            return true;
                        }
                        return rfsItems.GetSectionTotalPercent(tags) == 100.0;
                    }
                // Roof type is held as a single tag rather than percentages. It fails when empty
                // or when it is "NS".
                case CmcQuestSection.RoofType:
                    {
                        string roofTypeTag = occDoc.RoofTypeTag;
                        return roofTypeTag != "NS" && roofTypeTag.Length > 0;
                    }
                case CmcQuestSection.RoofCovering:
                    {
                        XVQuestionSectionItemsInfoDoc rcItems = occDoc.RCItemsInfo;
                        return rcItems.GetSectionTotalPercent(tags) == 100.0;
                    }
                case CmcQuestSection.FloorSystem:
                    if (FloorSystemAppliesForSecondaryOccupancy(occDoc))
                    {
                        XVQuestionSectionItemsInfoDoc fsItems = occDoc.FSItemsInfo;
                        return fsItems.GetSectionTotalPercent(tags) == 100.0;
                    }
                    return true;
                default:
                    return false;
            }
        }

        protected override void ReadSettings(XTSettingsDoc settings)
        {
            // Copies the commercial settings from the XVDoc's saved XTSettings into settings;
            // WriteSettings copies in the other direction. The schedule lists are assigned through
            // their properties, like every other value.
            XVDoc pXVDoc = NewXVDoc;
            XTSettingsDoc docSettings = pXVDoc.XTSettings;
            settings.CmcUseArchitectFees = docSettings.CmcUseArchitectFees;
            settings.CmcUseArchitectFeesDefaults = docSettings.CmcUseArchitectFeesDefaults;
            settings.CmcIncludeOP = docSettings.CmcIncludeOP;
            settings.CmcIncludePermits = docSettings.CmcIncludePermits;
            settings.CmcIncludeAdditionalFeatures = docSettings.CmcIncludeAdditionalFeatures;
            List<XTPricingScheduleDoc> architectFeesSchedule = docSettings.CmcArchitectFeesSchedule;
            settings.CmcArchitectFeesSchedule = architectFeesSchedule;
            settings.CmcArchitectFeesPercent = docSettings.CmcArchitectFeesPercent;
            settings.CmcUseOverheadAndProfit = docSettings.CmcUseOverheadAndProfit;
            settings.CmcUseOverheadAndProfitDefaults = docSettings.CmcUseOverheadAndProfitDefaults;
            List<XTPricingScheduleDoc> overheadAndProfitsSchedule = docSettings.CmcOverheadAndProfitsSchedule;
            settings.CmcOverheadAndProfitsSchedule = overheadAndProfitsSchedule;
            settings.CmcOverheadAndProfitPercent = docSettings.CmcOverheadAndProfitPercent;
            settings.CmcUsePermits = docSettings.CmcUsePermits;
            settings.CmcUsePermitDefaults = docSettings.CmcUsePermitDefaults;
            List<XTPricingScheduleDoc> permitsSchedule = docSettings.CmcPermitsSchedule;
            settings.CmcPermitsSchedule = permitsSchedule;
            settings.CmcPermitPercent = docSettings.CmcPermitPercent;
            settings.CmcArchitectFeesFlatDollarAmount = docSettings.CmcArchitectFeesFlatDollarAmount;
            settings.CmcArchitectFeesPercentageRate = docSettings.CmcArchitectFeesPercentageRate;
            settings.CmcOverheadAndProfitFlatDollarAmount = docSettings.CmcOverheadAndProfitFlatDollarAmount;
            settings.CmcOverheadAndProfitPercentageRate = docSettings.CmcOverheadAndProfitPercentageRate;
            settings.CmcPermitsFlatDollarAmount = docSettings.CmcPermitsFlatDollarAmount;
            settings.CmcPermitsPercentageRate = docSettings.CmcPermitsPercentageRate;
            settings.CmcAllowNegativeUserDefinedFeatures = docSettings.CmcAllowNegativeUserDefinedFeatures;
            settings.CmcUseDefaults = docSettings.CmcUseDefaults;
            settings.CmcMaximumDepreciationPercentage = docSettings.CmcMaximumDepreciationPercentage;
            settings.CmcUseACV = docSettings.CmcUseACV;
            settings.CmcUseCondition = docSettings.CmcUseCondition;
            settings.CmcUseComponentBased = docSettings.CmcUseComponentBased;
            settings.CmcUseStraightLine = docSettings.CmcUseStraightLine;
            settings.CmcUseEffectiveAge = docSettings.CmcUseEffectiveAge;
            settings.CmcUsePercentageACV = docSettings.CmcUsePercentageACV;
            settings.CmcUseDebrisRemoval = docSettings.CmcUseDebrisRemoval;
            settings.CmcDebrisRemovalPct = docSettings.CmcDebrisRemovalPct;
            // In IsEldaVio builds the maximum depreciation percentage just read is also stored in
            // EstData.Prm.MaxDepPercent.
            if (BuildType.IsEldaVio)
            {
                EstData.Prm.MaxDepPercent = settings.CmcMaximumDepreciationPercentage;
            }
        }

        protected override void WriteSettings(XTSettingsDoc settings)
        {
            // Reverse of ReadSettings: values go from settings into the XVDoc's XTSettings.
            XVDoc pXVDoc = NewXVDoc;
            XTSettingsDoc docSettings = pXVDoc.XTSettings;
            List<XTPricingScheduleDoc> architectFeesSchedule = settings.CmcArchitectFeesSchedule;
            docSettings.CmcArchitectFeesSchedule = architectFeesSchedule;
            docSettings.CmcUseArchitectFeesDefaults = settings.CmcUseArchitectFeesDefaults;
            docSettings.CmcUseArchitectFees = settings.CmcUseArchitectFees;
            docSettings.CmcIncludeOP = settings.CmcIncludeOP;
            docSettings.CmcIncludePermits = settings.CmcIncludePermits;
            docSettings.CmcIncludeAdditionalFeatures = settings.CmcIncludeAdditionalFeatures;
            docSettings.CmcArchitectFeesPercent = settings.CmcArchitectFeesPercent;
            docSettings.CmcUseOverheadAndProfit = settings.CmcUseOverheadAndProfit;
            docSettings.CmcUseOverheadAndProfitDefaults = settings.CmcUseOverheadAndProfitDefaults;
            List<XTPricingScheduleDoc> overheadAndProfitsSchedule = settings.CmcOverheadAndProfitsSchedule;
            docSettings.CmcOverheadAndProfitsSchedule = overheadAndProfitsSchedule;
            docSettings.CmcOverheadAndProfitPercent = settings.CmcOverheadAndProfitPercent;
            docSettings.CmcUsePermits = settings.CmcUsePermits;
            docSettings.CmcUsePermitDefaults = settings.CmcUsePermitDefaults;
            List<XTPricingScheduleDoc> permitsSchedule = settings.CmcPermitsSchedule;
            docSettings.CmcPermitsSchedule = permitsSchedule;
            docSettings.CmcPermitPercent = settings.CmcPermitPercent;
            docSettings.CmcAllowNegativeUserDefinedFeatures = settings.CmcAllowNegativeUserDefinedFeatures;
            docSettings.CmcUseDefaults = settings.CmcUseDefaults;
            docSettings.CmcMaximumDepreciationPercentage = settings.CmcMaximumDepreciationPercentage;
            docSettings.CmcUseACV = settings.CmcUseACV;
            docSettings.CmcUseComponentBased = settings.CmcUseComponentBased;
            docSettings.CmcUseStraightLine = settings.CmcUseStraightLine;
            docSettings.CmcUseCondition = settings.CmcUseCondition;
            docSettings.CmcUseEffectiveAge = settings.CmcUseEffectiveAge;
            docSettings.CmcUsePercentageACV = settings.CmcUsePercentageACV;
            docSettings.CmcUseDebrisRemoval = settings.CmcUseDebrisRemoval;
            docSettings.CmcDebrisRemovalPct = settings.CmcDebrisRemovalPct;
        }

        public override void GetNewSettings(bool newValuation)
        {
            // Not available in IsEldaVio builds, where it throws InvalidOperationException.
            if (BuildType.IsEldaVio)
            {
                throw new InvalidOperationException();
            }

            // The global settings come from EstData.Xm8State. For an existing valuation
            // (newValuation false) the valuation's current CmcUseDefaults is set on them before
            // PutSettings, so that choice is kept. PutOrigSettings records the global settings as
            // the original set, and Changed is called at the end.
            bool useDefaults = Settings.CmcUseDefaults;
            XTSettingsDoc newSettings = EstData.Xm8State.XTSettings;
            if (!newValuation)
            {
                newSettings.CmcUseDefaults = useDefaults;
            }
            PutSettings(newSettings);
            PutOrigSettings(EstData.Xm8State.XTSettings);
            CommunicationInstance.Changed();
        }

        #region CmcQuestSection enum

        /// <summary>
        /// The numeric values index cmcSectionTags, cmcSectionUIResNames and
        /// _questionSectionsEdited, and they are passed around as ints. Inserting a member shifts
        /// every later index, including the literal 17 used for FoundationShape in
        /// SetInitialDefaulFoundationShape. Count must stay last, since array sizes and loops use
        /// it.
        /// </summary>
        public enum CmcQuestSection
        {
            Purpose = 0,
            TypeOfConstruction,
            ExteriorWallSystem,
            FloorSystem,
            RoofSystem,
            InteriorWallSystem,
            ExteriorWallFinish,
            CommonStructureFixtures,
            Foundation,
            RoofType,
            RoofCovering,
            Quality,
            PropertySlope,
            HeatingSystems,
            CoolingSystems,
            FireplaceSystems,
            ComboHeatingAndCoolingSystems,
            FoundationShape,
            BalconyMaterial,
            BalconySize,
            BalconyRailing,
            BalconyBuiltInBenches,
            BalconyStaircases,
            BalconyOther,
            FoundationMaterial,
            WindowDensity,
            ExteriorShellOnly,
            Global,
            UnitSize,
            Kitchens,
            Bathrooms,
            Entry,
            ConstructionClass,
            Count
        };
        #endregion

        #region CmcStructVar enum
        /// <summary>
        /// Order must match xvDataStructVars. Count bounds the range given to _structVars.
        /// </summary>
        public enum CmcStructVar
        {
            YearBuilt = 0,
            Profile,
            TotalSF,
            Perimiter,
            PercentBasementFinished,
            BasementQuality,
            AverageStoryHeight,
            Unfinished,
            NumberOfUnits,
            BelowGradeLevels,
            Count
        };

        #endregion

        #region CmcUiSection enum
        /// <summary>
        /// Order must match xvDataUISectionTags. Count is what UISectionCount returns.
        /// </summary>
        public enum CmcUiSection
        {
            Owner = 0,
            Property,
            InterviewInfo,
            Structure,
            StructuralOptions,
            CommonFixtures,
            UserFeatures,
            HvacSystems,
            Use,
            Count
        };
        #endregion

        public override int OwnerInfoSectID
        {
            get { return (int)CmcUiSection.Owner; }
        }

        public override int InterviewInfoSectID
        {
            get { return (int)CmcUiSection.InterviewInfo; }
        }

        /// <summary>
        /// Marks page UserFeatures (6) as seen.
        /// </summary>
        public override void PutUserDefinedFeaturesSectionSeen(bool value)
        {
            PutUISectionSeen((int)CmcUiSection.UserFeatures, value);
        }
        /// <summary>
        /// Marks page HvacSystems (7) as seen.
        /// </summary>
        public override void PutHVACSystemsSectionSeen(bool value)
        {
            PutUISectionSeen((int)CmcUiSection.HvacSystems, value);
        }

        /// <summary>
        /// Reads the RoofType answers from XpertVars in question order and returns the first tag
        /// whose answer is exactly 100. The result is empty when none is 100, for example with a
        /// 50/50 split. The setter discards its value, so roof type only changes through the
        /// section answers.
        /// </summary>
        public override string RoofType
        {
            get
            {
                Questions qs = GetQuestions((int)CmcQuestSection.RoofType);
                ABSymbolTree3Doc data = EstData.Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int n = qs.Count;
                CreateSectionFilter(filter, cmcSectionTags[(int)CmcQuestSection.RoofType]);

                string ret = "";
                for (int i = 0; i < n; ++i)
                {
                    string tag = qs[i].Tag;
                    ABPair pair = new ABPair(tag, 0);
                    data.GetAnswer(filter, pair);
                    int val = pair.Answer.GetInt();
                    if (val == 100)
                    {
                        ret = tag;
                        break;
                    }
                }

                return ret;
            }
            set { }
        }

        public override void FillStructureDefaultInputData(bool doSecondaryOccupancies, bool reset)
        {
            // fractions has one slot per section, so the shared fill routine can carry rounding
            // remainders for any section. The starting section passed is Purpose + 1, which is 1.
            double[] fractions = new double[(int)CmcQuestSection.Count];
            bool useDefaults = Settings.CmcUseDefaults;

            if (reset)
                _pInputDataBlocks = null;

            if (_pInputDataBlocks == null)
                _pInputDataBlocks = new IHBlockArray();

            FillStructureDefaultInputData2((int)CmcQuestSection.Count, fractions, _pInputDataBlocks, (int)CmcQuestSection.Purpose + 1, useDefaults, doSecondaryOccupancies, reset);
        }

        public void FillStructuralOptionsDefaultInputData(bool reset)
        {
            // Same setup as FillStructureDefaultInputData, for the structural-option sections and
            // without the secondary occupancy switch.
            double[] fractions = new double[(int)CmcQuestSection.Count];
            bool useDefaults = Settings.CmcUseDefaults;

            if (reset)
                _pInputDataBlocks = null;

            if (_pInputDataBlocks == null)
                _pInputDataBlocks = new IHBlockArray();

            FillStructuralOptionsDefaultInputData2((int)CmcQuestSection.Count, fractions, _pInputDataBlocks, (int)CmcQuestSection.Purpose + 1, useDefaults, reset);
        }

        public void FillCommonFixturesDefaultInputData(bool reset)
        {
            // Same setup again, for the common-fixture sections.
            double[] fractions = new double[(int)CmcQuestSection.Count];
            bool useDefaults = Settings.CmcUseDefaults;

            if (reset)
                _pInputDataBlocks = null;

            if (_pInputDataBlocks == null)
                _pInputDataBlocks = new IHBlockArray();

            FillCommonFixturesDefaultInputData2((int)CmcQuestSection.Count, fractions, _pInputDataBlocks, (int)CmcQuestSection.Purpose + 1, useDefaults, reset);
        }

        public override int QualityQuestionSection
        {
            get { return (int)CmcQuestSection.Quality; }
        }

        public override int GetTypeOfConstructionQuestionSection()
        {
            return (int)CmcQuestSection.TypeOfConstruction;
        }

        public override int SlopeQuestionSection
        {
            get { return (int)CmcQuestSection.PropertySlope; }
        }

        public override int FoundationShapeQuestionSection
        {
            get { return (int)CmcQuestSection.FoundationShape; }
        }

        /// <summary>
        /// Uses the Quality section and passes false as the second flag; includeBasement and
        /// dynamic are forwarded unchanged.
        /// </summary>
        public Questions GetQualities(bool includeBasement, bool dynamic)
        {
            const int qs = (int)CmcQuestSection.Quality;
            return GetQualities(includeBasement, false, qs, dynamic);
        }

        /// <summary>
        /// Each of the following overrides returns the CmcQuestSection index for the section named
        /// by the property's prefix. For example, PUSection is 0 for "PU", FSection is 8 for "F",
        /// FSSection is 3 for "FS", and BELRINEXSection is 31, the Entry section whose tag is
        /// "BELRINEX".
        /// </summary>
        public override int PUSection
        {
            get { return (int)CmcQuestSection.Purpose; }
        }
        public override int FSection
        {
            get { return (int)CmcQuestSection.Foundation; }
        }
        public override int TCSection
        {
            get { return (int)CmcQuestSection.TypeOfConstruction; }
        }
        public override string TCSectionTag
        {
            get { return cmcSectionTags[(int)CmcQuestSection.TypeOfConstruction]; }
        }
        public override int EWFSection
        {
            get { return (int)CmcQuestSection.ExteriorWallFinish; }
        }
        public override int IWSSection
        {
            get { return (int)CmcQuestSection.InteriorWallSystem; }
        }
        public override int ROSection
        {
            get { return (int)CmcQuestSection.RoofType; }
        }
        public override int RFSSection
        {
            get { return (int)CmcQuestSection.RoofSystem; }
        }
        public override int RCSection
        {
            get { return (int)CmcQuestSection.RoofCovering; }
        }
        public override int FSSection
        {
            get { return (int)CmcQuestSection.FloorSystem; }
        }
        public override int CSFSection
        {
            get { return (int)CmcQuestSection.CommonStructureFixtures; }
        }
        public override int HCSection
        {
            get { return (int)CmcQuestSection.ComboHeatingAndCoolingSystems; }
        }
        public override int FPSection
        {
            get { return (int)CmcQuestSection.FireplaceSystems; }
        }
        public override int FMSection
        {
            get { return (int)CmcQuestSection.FoundationMaterial; }
        }

        public override int WDSection
        {
            get { return (int)CmcQuestSection.WindowDensity; }
        }

        public override int ESOSection
        {
            get { return (int)CmcQuestSection.ExteriorShellOnly; }
        }

        public override int GBLSection
        {
            get { return (int)CmcQuestSection.Global; }
        }

        public override int USSection
        {
            get { return (int)CmcQuestSection.UnitSize; }
        }

        public override int KITSection
        {
            get { return (int)CmcQuestSection.Kitchens; }
        }

        public override int BTHSection
        {
            get { return (int)CmcQuestSection.Bathrooms; }
        }

        public override int BELRINEXSection
        {
            get { return (int)CmcQuestSection.Entry; }
        }

        public override int CCSection
        {
            get { return (int)CmcQuestSection.ConstructionClass; }
        }

        protected override double EvaluateValueExpression(String value)
        {
            // Each call builds a fresh calculation input tree from the current state and a new
            // CmcEvalHandler. The result therefore reflects the members and answers at that
            // moment, including a secondary occupancy swapped in by the fill loops. The Evaluator
            // result is cast to double.
            ABSymbolTree3Doc pCalculationInputData = new ABSymbolTree3Doc();
            GetCalculationInputData(pCalculationInputData);

            CmcEvalHandler pEvalHandler = new CmcEvalHandler(this, pCalculationInputData);

            double ret = (double)Evaluator.Calculate(value, pEvalHandler);

            return ret;
        }

        public override string GetTagForQuestionSection(int qs)
        {
            // No range check: a bad index throws, whereas GetQuestionSectionTag returns an empty
            // string for negative indexes.
            return cmcSectionTags[qs];
        }

        // returns true if it processed the variable & expression
        // returns false otherwise
        protected override bool TestStructVar(string var, string expr, ref bool isPercentage, ref double percentage, ref bool trueValue, ref bool inLatestYear, ref bool isInclude)
        {
            // Dispatches on var's first character, then on the full name. A handled variable
            // returns true after OR-ing its result into trueValue, so once one expression has made
            // the condition true it stays true. ALL and a few variables set trueValue outright.
            // Anything unmatched, including a known name whose branch did not return, falls
            // through to the base TestStructVar. An empty var throws, since var[0] is read first.
            switch (var[0])
            {
                case 'A':
                    // ParseIntegerRange fills min and max from expr. The test is true when
                    // AvgStoryHeight lies within both ends, inclusive; a range of 10 to 14 with a
                    // height of 12 is true.
                    if (var == "ASH")                       // Average story height
                    {
                        int min;
                        int max;
                        int pIdx = 0;
                        ParseIntegerRange(out min, out max, ref pIdx, ref expr);
                        int n = AvgStoryHeight;
                        trueValue |= ((n >= min) && (n <= max));

                        return true;
                    }
                    break;
                case 'B':
                    // ALL matches anything. Any other expr must equal BasementQuality exactly.
                    if (var == "BQ")                        // Basement quality
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }

                        trueValue |= (BasementQuality == expr);
                        return true;
                    }
                    else if (var == "BSF" || var == "BSFF")	// Below grade square footage or full basement from grade limit
                    {
                        // BasementSF is rounded to a whole number before the inclusive range test,
                        // so 99.6 counts as 100.
                        int min;
                        int max;
                        int pIdx = 0;
                        ParseIntegerRange(out min, out max, ref pIdx, ref expr);
                        double n = BasementSF;
                        n = SysMath.Round(n, 0);
                        trueValue |= ((n >= min) && (n <= max));
                        return true;
                    }
					else if (var == "BC_BM")                // balcony material
                    {
                        // Uses Balconies while it is set during an occupancy calculation, and
                        // otherwise the balconies of NewXVDoc. The test is true when the total for
                        // the expr tag is positive. The other BC_ branches below follow the same
                        // pattern with the size, railing, bench, staircase and other totals.
                        Ixrerio.Data.ProjDoc.XVBalconiesDoc pBalconies;

                        if (Balconies == null)
                        {
                            XVDoc pXVDoc = NewXVDoc;
                            pBalconies = pXVDoc.Balconies;
                        }
                        else
                            pBalconies = Balconies;
                        double total = pBalconies.GetMaterialTotal(expr);
                        trueValue |= (total > 0.0);
                        return true;
                    }
                    else if (var == "BC_BS")                // balcony size
                    {
                        Ixrerio.Data.ProjDoc.XVBalconiesDoc pBalconies;

                        if (Balconies == null)
                        {
                            XVDoc pXVDoc = NewXVDoc;
                            pBalconies = pXVDoc.Balconies;
                        }
                        else
                            pBalconies = Balconies;
                        double total = pBalconies.GetSizeTotal(expr);
                        trueValue |= (total > 0.0);
                        return true;
                    }
                    else if (var == "BC_BR")                // balcony railing
                    {
                        Ixrerio.Data.ProjDoc.XVBalconiesDoc pBalconies;

                        if (Balconies == null)
                        {
                            XVDoc pXVDoc = NewXVDoc;
                            pBalconies = pXVDoc.Balconies;
                        }
                        else
                            pBalconies = Balconies;
                        double total = pBalconies.GetRailingTotal(expr);
                        trueValue |= (total > 0.0);
                        return true;
                    }
                    else if (var == "BC_BIB")               // balcony Built-In Benches
                    {
                        Ixrerio.Data.ProjDoc.XVBalconiesDoc pBalconies;

                        if (Balconies == null)
                        {
                            XVDoc pXVDoc = NewXVDoc;
                            pBalconies = pXVDoc.Balconies;
                        }
                        else
                            pBalconies = Balconies;
                        double total = pBalconies.GetBuiltInBenchTotal(expr);
                        trueValue |= (total > 0.0);
                        return true;
                    }
                    else if (var == "BC_BST")               // balcony Staircases
                    {
                        Ixrerio.Data.ProjDoc.XVBalconiesDoc pBalconies;

                        if (Balconies == null)
                        {
                            XVDoc pXVDoc = NewXVDoc;
                            pBalconies = pXVDoc.Balconies;
                        }
                        else
                            pBalconies = Balconies;
                        double total = pBalconies.GetStaircaseTotal(expr);
                        trueValue |= (total > 0.0);
                        return true;
                    }
                    else if (var == "BC_BO")                // balcony Other
                    {
                        Ixrerio.Data.ProjDoc.XVBalconiesDoc pBalconies;

                        if (Balconies == null)
                        {
                            XVDoc pXVDoc = NewXVDoc;
                            pBalconies = pXVDoc.Balconies;
                        }
                        else
                            pBalconies = Balconies;
                        double total = pBalconies.GetOtherTotal(expr);
                        trueValue |= (total > 0.0);
                        return true;
                    }                    
                    else if (var == "BGD")                    // At least 1 SF detail record marked as basement(not full) level
                    {
                        // With no square-foot detail records the variable counts as handled and
                        // trueValue is left unchanged. Otherwise expr TRUE ORs in whether any
                        // below-grade record exists and FALSE ORs in the opposite; any other expr
                        // adds nothing.
                        XVSqFtDetailsDoc sfDetails = NewXVDoc.XVSqFtDetails;
                        if (sfDetails.Count > 0)
                        {
                            List<XVSqFtDetailDoc> items = GetSFDetailItems(sfDetails, XVSqFtUtil.GradeType.Below);
                            bool found = (items.Count > 0);

                            if (String.Equals(expr, "TRUE"))
                            {
                                trueValue |= found;
                            }
                            else if (String.Equals(expr, "FALSE"))
                            {
                                trueValue |= !found;
                            }
                        }
                        return true;
                    }
                    else if (var == "BGL")
                    {
                        // Inclusive range test on BelowGradeLevels.
                        int min;
                        int max;
                        int index = 0;
                        ParseIntegerRange(out min, out max, ref index, ref expr);
                        int n = BelowGradeLevels;
                        trueValue |= ((n >= min) && (n <= max));
                        return true;
                    }
                    else if (var == TAG_BELOW_GRADE_USE)
                    {
                        // Matches var against the value of TAG_BELOW_GRADE_USE and tests
                        // BelowGradeUse against the inclusive range. This branch is only reached
                        // when that value starts with "B".
                        int min;
                        int max;
                        int index = 0;
                        ParseIntegerRange(out min, out max, ref index, ref expr);
                        int n = BelowGradeUse;
                        trueValue |= ((n >= min) && (n <= max));
                        return true;
                    }
                    else if (var == "BTH")
                    {
                        // GetExpressionIsValid returns true for every expr, so this branch always
                        // returns without falling through to the base. The same holds for every
                        // other variable routed through it.
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.Bathrooms, ref trueValue, ref expr))
                            return true;
                    }

                    break;
                case 'C':
                    // ALL matches anything. Otherwise the single answer tag of the
                    // ConstructionClass section must equal expr.
                    if (var == "CC")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            trueValue |= GetTagForSingleAnswerQuestionSection(CCSection) == expr;
                            return true;
                        }
                    }
                    else if (var == "CSF")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.CommonStructureFixtures, ref trueValue, ref expr))
                            return true;
                    }
                    break;
                case 'E':
                    if (var == "BELRINEX")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.Entry, ref trueValue, ref expr))
                            return true;
                    }
                    else if (var == "EWF")
                    {
                        // While an auxiliary structure is being calculated, EWF is not answered
                        // here and falls through to the base class. RC and SF below do the same.
                        if (this.AuxiliaryStructure == null)
                        {
                            if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.ExteriorWallFinish, ref trueValue, ref expr))
                                return true;
                        }
                    }
                    else if (var == "ESO")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.ExteriorShellOnly, ref trueValue, ref expr))
                            return true;
                    }
                    else if (var == "EX")
                    {
                        // Each EX code is true while its exclude flag is off. An unknown code
                        // shows an error box outside IsEldaVio builds, always logs the message,
                        // and returns false without calling the base class.
                        switch (expr)
                        {
                            case "IF":
                                trueValue |= !this.ExcludeInteriorFootings;
                                return true;
                            case "SP":
                                trueValue |= !this.ExcludeSitePreparation;
                                return true;
                            case "UP":
                                trueValue |= !this.ExcludeUndergroundPlumbing;
                                return true;
                            case "P":
                                trueValue |= !this.ExcludePilings;
                                return true;
                        }   
                        if (!BuildType.IsEldaVio)
                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER((object)expr, (object)var));
                        this.LogCalcResult(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER((object)expr, (object)var), new object[0]);
                        return false;
                    }
                    break;
                case 'F':
                    if (var == "F")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.Foundation, ref trueValue, ref expr))
                            return true;
                    }
                    else if (var == "FBD")
                    {
                        // Without detail records nothing is added. With records but no Level 1
                        // below-grade record, found stays false, so FALSE matches and TRUE does
                        // not.
                        XVSqFtDetailsDoc sfDetails = NewXVDoc.XVSqFtDetails;
                        if (sfDetails.Count > 0)
                        {
                            List<XVSqFtDetailDoc> items = GetSFDetailItems(sfDetails, XVSqFtUtil.GradeType.Below);
                            bool found = false;

                            if (items.Count > 0)
                            {
                                foreach (XVSqFtDetailDoc docItem in items)
                                {
                                    // Only the first record of level 1, the full level just below grade, is considered. It
                                    // counts as full only at 100% of ground or more.
                                    if (docItem.Level == 1)
                                    {
                                        found = (docItem.PercentOfGround >= 100);
                                        break;
                                    }
                                }
                            }

                            if (String.Equals(expr, "TRUE"))
                            {
                                trueValue |= found;
                            }
                            else if (String.Equals(expr, "FALSE"))
                            {
                                trueValue |= !found;
                            }
                        }
                        return true;
                    }
                    else if (var == "FM")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.FoundationMaterial, ref trueValue, ref expr))
                            return true;
                    }
                    else if (var == "FP")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.FireplaceSystems, ref trueValue, ref expr))
                            return true;
                    }
                    else if (var == "FS")
                    {
                        // When the floor system does not apply to the primary occupancy, FS is
                        // reported as handled without changing trueValue.
                        if (this.FloorSystemAppliesForPrimaryOccupancy())
                        {
                            if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.FloorSystem, ref trueValue, ref expr))
                                return true;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    break;
                case 'G':
                    if (var == "GBL")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.Global, ref trueValue, ref expr))
                            return true;                        
                    }
                    else
                    {
                        if (String.Equals(var, "GNS"))
                        {
		                    // Compares GreatestNumStories, set by the last GatherGeneralConstData,
		                    // with the inclusive range using CompareDoubles. A match sets
		                    // trueValue to true outright. For example, 3 stories against a range
		                    // of 2 to 4 gives diffMin >= 0 and diffMax <= 0, which is a match.
		                    int iMin;
                            int iMax;
                            int iIndex = 0;
                            ParseIntegerRange(out iMin, out iMax, ref iIndex, ref expr);
                            int diffMax = SysMath.CompareDoubles(_generalConstructionData.GreatestNumStories, iMax);
                            int diffMin = SysMath.CompareDoubles(_generalConstructionData.GreatestNumStories, iMin);
                            if ((diffMin >= 0) && (diffMax <= 0))
                            {
                                trueValue = true;
                            }
		                    return true;
                        }
                        else if (String.Equals(var, "GENCONS"))
                        {
                            // _checkedForGeneralConst is cleared at the start of
                            // CalculateTotalValuation and set in
                            // CalculateTotalValuationWithNoAdditionalOccupancies after items are
                            // gathered. GENCONS TRUE therefore matches only for tests made after
                            // that point in a run.
                            if (String.Equals(expr, "TRUE"))
                            {
                                trueValue |= _checkedForGeneralConst;
                            }
                            else if (String.Equals(expr, "FALSE"))
                            {
                                trueValue |= !_checkedForGeneralConst;
                            }
                            return true;
                        }
                    }
                    break;
                case 'H':
                    // Looks only at the first below-grade record: true when its
                    // PercentFullBasement is under 100. For example, 60 gives true and 100 gives
                    // false. Without records nothing is added.
                    if (var == "HBD")
                    {
                        XVSqFtDetailsDoc sfDetails = NewXVDoc.XVSqFtDetails;
                        if (sfDetails.Count > 0)
                        {
                            List<XVSqFtDetailDoc> items = GetSFDetailItems(sfDetails, XVSqFtUtil.GradeType.Below);
                            bool found;
                            if (items.Count == 0)
                            {
                                found = false;
                            }
                            else
                            {
                                XVSqFtDetailDoc docItem = items[0];
                                found = (docItem.PercentFullBasement < 100);
                            }

                            if (String.Equals(expr, "TRUE"))
                            {
                                trueValue |= found;
                            }
                            else if (String.Equals(expr, "FALSE"))
                            {
                                trueValue |= !found;
                            }
                        }
                        return true;
                    }
                    else if(var == "HC")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.ComboHeatingAndCoolingSystems, ref trueValue, ref expr))
                            return true;
                    }
                    break;
                case 'I':
                    if (var == "IWS")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.InteriorWallSystem, ref trueValue, ref expr))
                            return true;
                    }
                    break;
                case 'K':
                    if (var == "KIT")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.Kitchens, ref trueValue, ref expr))
                            return true;
                    }
                    break;
				case 'L':
                    if (String.Equals(var, "LU"))
                    {
                        // Compares expr with LargestUseTag from GatherGeneralConstData, so the
                        // result depends on when that data was last gathered.
                        trueValue |= (String.Equals(_generalConstructionData.LargestUseTag, expr));
                        return true;
                    }
                    break;
			    case 'N':
                    if (var == "NU")
                    {
                        int min;
                        int max;
                        int pIdx = 0;
                        // Inclusive range test on NumberOfUnits, which holds the swapped-in
                        // occupancy's value during CalculateAdditionalOccupancies.
                        ParseIntegerRange(out min, out max, ref pIdx, ref expr);
                        int n = NumberOfUnits;
                        trueValue |= ((n >= min) && (n <= max));
                        return true;
                    }
                    break;
                case 'P':
                    if (var == "P")							// Stories or height
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }

                        // Profile is truncated toward zero before the inclusive range test, so 2.7
                        // stories count as 2. A match sets trueValue outright.
                        double profile = Profile;
                        profile = (int)profile;

                        int numlo;
                        int numhi;
                        int idx = 0;

                        ParseIntegerRange(out numlo, out numhi, ref idx, ref expr);

                        if (profile >= numlo && profile <= numhi)
                            trueValue = true;

                        return true;
                    }
                    else if (var == "PU")							// Purpose or use
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        // Exact comparison with PurposeOrUse, which during occupancy calculation
                        // is the swapped-in occupancy's purpose.
                        string purpose = PurposeOrUse;

                        trueValue |= (purpose == expr);

                        return true;
                    }
                    break;
                case 'Q':
                    if (var == "Q")                         // Quality
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }

                        // Quality is read from the Quality section answers with GetStructQuality,
                        // not from the Quality property. CalculateAdditionalOccupancies sets both.
                        string quality = GetStructQuality((int)XVDataCmc.CmcQuestSection.Quality, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Quality]);

                        trueValue |= (quality == expr);
                        return true;
                    }
                    else if (var == "QSE")
                    {
                        // expr is a section tag. An unknown tag gives index -1, for which
                        // GetQuestionSectionEdited returns false.
                        bool qsEdt = false;    // Question section edited
                        qsEdt = GetQuestionSectionEdited(GetQuestionSectionIndex(expr));
                        trueValue |= qsEdt;
                        return true;
                    }
                    break;
                case 'R':
                    if (var == "RC")
                    {
                        if (this.AuxiliaryStructure == null)
                        {
                            if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.RoofCovering, ref trueValue, ref expr))
                                return true;
                        }
                    }
                    else if (var == "RFS")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.RoofSystem, ref trueValue, ref expr))
                            return true;
                    }
                    else if (var == "RO")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.RoofType, ref trueValue, ref expr))
                            return true;
                    }
                    break;
                case 'S':
                    if (var == "SF")
                    {
                        if (this.AuxiliaryStructure == null)
                        {
                            int iMin;
                            int iMax;
                            int pIdx = 0;
                            ParseIntegerRange(out iMin, out iMax, ref pIdx, ref expr);
                            // TotalSF is compared without rounding, so 1500.4 fails a range whose
                            // upper end is 1500.
                            double iSF = TotalSF;
                            trueValue |= ((iSF >= iMin) && (iSF <= iMax));
                            return true;
                        }
                    }
                    else if (var == "SH")                          // Shape
                    {
                        // SH and SL below compare the current single answer with expr exactly.
                        trueValue |= (GetFoundationShape() == expr);
                        return true;
                    }
                    else if (var == "SL")                           // Slope
                    {
                        trueValue |= (GetSlope() == expr);
                        return true;
                    }
                    else if (String.Equals(var, "SQU"))
                    {
                        // Only TRUE and FALSE affect trueValue; any other expr is still reported
                        // as handled.
                        if (String.Equals(expr, "TRUE"))
                        {
                            trueValue |= IsSquareFootageUse();
                        }
                        else if (String.Equals(expr, "FALSE"))
                        {
                            trueValue |= !IsSquareFootageUse();
                        }
                        return true;
                    }
                    else if (var == "SSF")                          // Concrete slab square footage
                    {
                        int minSSF;
                        int maxSSF;
                        int pIdx = 0;
                        // Inclusive range test on ConcreteSlabSF without rounding.
                        ParseIntegerRange(out minSSF, out maxSSF, ref pIdx, ref expr);
                        double currSSF = ConcreteSlabSF;
                        trueValue |= ((currSSF >= minSSF) && (currSSF <= maxSSF));
                        return true;
                    }
                    break;
                case 'T':
                    if (var == "TC")
                    {
                        // ALL matches anything, and UNDEFINED matches while TypeOfConstruction is
                        // not edited. Any other tag reads that tag's percentage: with isInclude
                        // any positive share matches, otherwise only exactly 100. For a 60/40
                        // split, the 60 tag matches only under include.
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else if (expr == "UNDEFINED")
                        {
                            trueValue |= !GetQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction);
                            return true;
                        }

                        double pct = 0.0;
                        pct = GetValueForQuestionSectionAndExpression(GetQuestionSectionTag((int)CmcQuestSection.TypeOfConstruction), expr);

                        if (isInclude)
                        {
                            trueValue |= (pct > 0);
                        }
                        else
                        {
                            trueValue |= (pct == 100.0);
                        }

                        return true;
                    }
                    break;
                case 'U':
                    if (var == "UNF")
                    {
                        // TRUE ORs in Unfinished and FALSE its negation; any other expr adds
                        // nothing but is still handled.
                        bool unfinished = Unfinished;
                        if (expr == "TRUE")
                        {
                            trueValue |= unfinished;
                        }
                        else if (expr == "FALSE")
                        {
                            trueValue |= !unfinished;
                        }
                        return true;
                    }
                    else if (var == "US")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.UnitSize, ref trueValue, ref expr))
                            return true;
                    }
                    break;

                case 'W':
                    if (var == "WD")
                    {
                        if (this.GetExpressionIsValid(XVDataCmc.CmcQuestSection.WindowDensity, ref trueValue, ref expr))
                            return true;                        
                    }
                    break;
                case 'Y':
                    if (var == "Y")							// Year Built
                    {
                        int numlo;
                        int numhi;
                        int pIdx = 0;
                        // Inclusive range test on YearBuilt.
                        ParseIntegerRange(out numlo, out numhi, ref pIdx, ref expr);

                        int year = YearBuilt;
                        trueValue |= ((year >= numlo) && (year <= numhi));

                        return true;
                    }
                    break;
                default:
                    break;
            }
            // Variables not answered above, and names this class leaves to the base, are tested by
            // XVData.
            return base.TestStructVar(var, expr, ref isPercentage, ref percentage, ref trueValue, ref inLatestYear, ref isInclude);
        }

        private bool GetExpressionIsValid(XVDataCmc.CmcQuestSection section, ref bool trueValue, ref string expr)
        {
            // Shared by the percentage-section variables. ALL sets trueValue outright; any other
            // expr ORs in whether that tag's value in the section is above 0. Both branches return
            // true, so every expr counts as handled.
            bool isProcessed = false;
            if (expr == "ALL")
            {
                trueValue = true;
                isProcessed = true;
            }
            else
            {
                double pct = 0.0;
                pct = GetValueForQuestionSectionAndExpression(GetQuestionSectionTag((int)section), expr);
                trueValue |= pct > 0;
                isProcessed = true;
            }
            return isProcessed;
        }

        public void PopulateCachedInputDataBlocks(ref string CSFInputDataBlock, ref string EWFInputDataBlock, ref string FInputDataBlock,
            ref string FPInputDataBlock, ref string FSInputDataBlock, ref string HCInputDataBlock, ref string IWSInputDataBlock,
            ref string PUInputDataBlock, ref string QInputDataBlock, ref string RCInputDataBlock, ref string RFSInputDataBlock,
            ref string ROInputDataBlock, ref string TCInputDataBlock, ref string FMInputDataBlock, ref string WDInputDataBlock,
            ref string GBLInputDataBlock, ref string USInputDataBlock, ref string KITInputDataBlock, ref string BTHInputDataBlock,
            ref string BELRINEXInputDataBlock, ref string CCInputDataBlock)
        {
            // Copies each cached block string out through its ref parameter. The parameters are
            // positional, so a call must list them in exactly this signature's order.
            CSFInputDataBlock = _CSFInputDataBlock;
            EWFInputDataBlock = _EWFInputDataBlock;
            FInputDataBlock = _FInputDataBlock;
            FPInputDataBlock = _FPInputDataBlock;
            FSInputDataBlock = _FSInputDataBlock;
            HCInputDataBlock = _HCInputDataBlock;
            IWSInputDataBlock = _IWSInputDataBlock;
            PUInputDataBlock = _PUInputDataBlock;
            QInputDataBlock = _QInputDataBlock;
            RCInputDataBlock = _RCInputDataBlock;
            RFSInputDataBlock = _RFSInputDataBlock;
            ROInputDataBlock = _ROInputDataBlock;
            TCInputDataBlock = _TCInputDataBlock;
            FMInputDataBlock = _FMInputDataBlock;
            WDInputDataBlock = _WDInputDataBlock;
            GBLInputDataBlock = _GBLInputDataBlock;
            USInputDataBlock = _USInputDataBlock;
            KITInputDataBlock = _KITInputDataBlock;
            BTHInputDataBlock = _BTHInputDataBlock;
            BELRINEXInputDataBlock = _BELRINEXInputDataBlock;
            CCInputDataBlock = _CCInputDataBlock;
        }

        /// <summary>
        /// Cancelled - A boolean value passed back to the calling object indicated whether or
        /// not the operation was cancelled.
        /// </summary>
        /// <param name="parentWin">A handle to the parent window if one exists.</param>		
        /// <param name="cancelled">This should be set to true if the total operation was cancelled.  Even if settings 
        /// were applied, none of the items in the last OnSettingsChange dialog should be applied.</param>
        /// <param name="startupModeChanged">With interview and expert startup methods invoked, this sets whether or not the startup mode 
        /// has been changed to the new start up mode.</param>
        /// <param name="startupModeIsNowInterview">This indicates what the new state of the startup mode is.</param>
        /// <returns>Returns false if a change in the settings in the form invalidates the current estimate. 
        /// Returns true otherwise</returns>
        public override bool CompareSettings(IWindowHandle parentWin, out bool cancelled,
         ref bool startupModeChanged, ref bool startupModeIsNowInterview)
        {
            if (BuildType.IsEldaVio)
            {
                throw new InvalidOperationException("");
            }

            // Compares the valuation's Settings with the global settings in EstData.Xm8State and
            // builds a message listing each difference. Any difference sets ownPAndOSchanged.
            cancelled = false;
            XTSettingsDoc pSettingsDoc = EstData.Xm8State.XTSettings;
            bool ownPAndOSchanged = false;
            string message = "";

            if (Settings.CmcUseOverheadAndProfit != pSettingsDoc.CmcUseOverheadAndProfit)
            {
                ownPAndOSchanged = true;
                // Wording is from the valuation's side: a value that is true in the valuation and
                // false globally reads "was included and now is not included".
                if (Settings.CmcUseOverheadAndProfit)
                {
                    message += "Use Overhead and Profit was included and now is not included\n";
                }
                else
                {
                    message += "Use Overhead and Profit was not included and now is included\n";
                }
            }

            // The defaults flag, schedule and percent are compared only while the valuation uses
            // overhead and profit. Permits and architect fees below are nested the same way.
            if (Settings.CmcUseOverheadAndProfit)
            {
                if (Settings.CmcUseOverheadAndProfitDefaults != pSettingsDoc.CmcUseOverheadAndProfitDefaults)
                {
                    ownPAndOSchanged = true;
                    if (Settings.CmcUseOverheadAndProfitDefaults)
                    {
                        message += "Use Overhead and Profit Defaults was included and now is not included\n";
                    }
                    else
                    {
                        message += "Use Overhead and Profit Defaults was not included and now is included\n";
                    }
                }
                XTSettingsDoc settings = Settings;
                // Page 1 of each settings object is fetched and compared with !=, whose meaning is
                // decided by XTOverheadAndProfitsDoc's equality operators. The permit and
                // architect fee schedules below are compared the same way.
                XTOverheadAndProfitsDoc op1 = settings.GetOverheadAndProfits(1);
                XTOverheadAndProfitsDoc op2 = pSettingsDoc.GetOverheadAndProfits(1);
                if (op1 != op2)
                {
                    ownPAndOSchanged = true;
                    message += "Overhead and Profit Schedule has changed.\n";
                }
                if (Settings.CmcOverheadAndProfitPercent != pSettingsDoc.CmcOverheadAndProfitPercent)
                {
                    ownPAndOSchanged = true;
                    // Percent messages are formatted with the en-US culture, so the numbers look
                    // the same whatever the machine's culture.
                    message += string.Format(SysLang.CULTURE_INFO_ENGLISH_US,
                        "Overhead and Profit Percent was {0}% and is now {1}%\n",
                        Settings.CmcOverheadAndProfitPercent, pSettingsDoc.CmcOverheadAndProfitPercent);
                }
            }

            if (Settings.CmcUsePermits != pSettingsDoc.CmcUsePermits)
            {
                ownPAndOSchanged = true;
                if (Settings.CmcUsePermits)
                {
                    message += "Use Permits was included and now is not included\n";
                }
                else
                {
                    message += "Use Permits was not included and now is included\n";
                }
            }

            if (Settings.CmcUsePermits)
            {
                if (Settings.CmcUsePermitDefaults != pSettingsDoc.CmcUsePermitDefaults)
                {
                    ownPAndOSchanged = true;
                    if (Settings.CmcUsePermitDefaults)
                    {
                        message += "Use Permit Defaults was included and now is not included\n";
                    }
                    else
                    {
                        message += "Use Permit Defaults was not included and now is included\n";
                    }
                }
                XTSettingsDoc settings = Settings;
                XTPermitsDoc per1 = settings.GetPermitsDoc(1);
                XTPermitsDoc per2 = pSettingsDoc.GetPermitsDoc(1);
                if (per1 != per2)
                {
                    ownPAndOSchanged = true;
                    message += "Permits Schedule has changed.\n";
                }
                if (Settings.CmcPermitPercent != pSettingsDoc.CmcPermitPercent)
                {
                    ownPAndOSchanged = true;
                    message += string.Format(SysLang.CULTURE_INFO_ENGLISH_US,
                        "Permits Percent was {0}% and is now {1}%\n",
                        Settings.CmcPermitPercent, pSettingsDoc.CmcPermitPercent);
                }
            }

            if (Settings.CmcUseArchitectFees != pSettingsDoc.CmcUseArchitectFees)
            {
                ownPAndOSchanged = true;
                if (Settings.CmcUseArchitectFees)
                {
                    message += "Use Architect Fees were included and now are not included\n";
                }
                else
                {
                    message += "Use Architect Fees were not included and now are included\n";
                }
            }

            if (Settings.CmcUseArchitectFees)
            {
                if (Settings.CmcIncludeOP != pSettingsDoc.CmcIncludeOP)
                {
                    ownPAndOSchanged = true;
                    if (Settings.CmcIncludeOP)
                    {
                        message += "Include Overhead and Profit was included and now is not included\n";
                    }
                    else
                    {
                        message += "Include Overhead and Profit was not included and now is included\n";
                    }
                }
                if (Settings.CmcIncludePermits != pSettingsDoc.CmcIncludePermits)
                {
                    ownPAndOSchanged = true;
                    if (Settings.CmcIncludePermits)
                    {
                        message += "Include Permits was included and now is not included\n";
                    }
                    else
                    {
                        message += "Include Permits was not included and now is included\n";
                    }
                }
                if (Settings.CmcIncludeAdditionalFeatures != pSettingsDoc.CmcIncludeAdditionalFeatures)
                {
                    ownPAndOSchanged = true;
                    if (Settings.CmcIncludeAdditionalFeatures)
                    {
                        message += "Include Additional Features was included and now is not included\n";
                    }
                    else
                    {
                        message += "Include Additional Features was not included and now is included\n";
                    }
                }
                if (Settings.CmcUseArchitectFeesDefaults != pSettingsDoc.CmcUseArchitectFeesDefaults)
                {
                    ownPAndOSchanged = true;
                    if (Settings.CmcUseArchitectFeesDefaults)
                    {
                        message += "Use Architect Fee Defaults was included and now is not included\n";
                    }
                    else
                    {
                        message += "Use Architect Fee Defaults was not included and now is included\n";
                    }
                }
                XTSettingsDoc settings = Settings;
                XTArchitectFeesDoc settingsFees = settings.GetArchitectFees(1);
                XTArchitectFeesDoc settingsDocFees = pSettingsDoc.GetArchitectFees(1);
                if (settingsFees != settingsDocFees)
                {
                    ownPAndOSchanged = true;
                    message += "Architect Fee Schedule has changed.\n";
                }
                if (Settings.CmcArchitectFeesPercent != pSettingsDoc.CmcArchitectFeesPercent)
                {
                    ownPAndOSchanged = true;
                    message += string.Format(SysLang.CULTURE_INFO_ENGLISH_US,
                        "Architect Fee Percent was {0}% and is now {1}%\n",
                        Settings.CmcArchitectFeesPercent, pSettingsDoc.CmcArchitectFeesPercent);
                }
            }

            if (Settings.CmcAllowNegativeUserDefinedFeatures != pSettingsDoc.CmcAllowNegativeUserDefinedFeatures)
            {
                ownPAndOSchanged = true;
                if (Settings.CmcAllowNegativeUserDefinedFeatures)
                {
                    message += "Allow Negative Features was included and now is not included\n";
                }
                else
                {
                    message += "Allow Negative Features was not included and now is included\n";
                }
            }

            // The Use Defaults difference is reported only while Settings.CmcUseDefaults still
            // equals OrigSettings.CmcUseDefaults. If the valuation's value already differs from
            // its original, the difference is not listed.
            if ((Settings.CmcUseDefaults != pSettingsDoc.CmcUseDefaults) &&
                (Settings.CmcUseDefaults == OrigSettings.CmcUseDefaults))
            {
                ownPAndOSchanged = true;
                if (Settings.CmcUseDefaults)
                {
                    message += "Use Defaults was included and now is not included\n";
                }
                else
                {
                    message += "Use Defaults was not included and now is included\n";
                }
            }

            // When the change form returns true with bCancel true, GetNewSettings(true) applies
            // the global settings and the result is true. When it returns true with bCancel false,
            // the result is false. When it returns false, cancelled is set and the result is
            // false. With no differences the form is not shown and the result is true.
            if (ownPAndOSchanged)
            {
                bool bCancel;
                if (OnShowSettingsChangeForm(EstData.Info.ProjCode, (string)message, out bCancel))
                {
                    if (bCancel)
                    {
                        GetNewSettings(true);
                        return true;
                    }
                }
                else
                {
                    cancelled = true;            
                }
                return false;
            }
            return true;
        }

        protected override void FillCachedInputDataBlocks(string name, string data)
        {
            // Stores data in the field chosen by name, dispatching on the first character and then
            // on the full name. Null, empty and unmatched names change nothing. A later call for
            // the same name overwrites the earlier block.
            if (!String.IsNullOrEmpty(name))
            {
                char ch = name[0];
                switch (ch)
                {
                    case 'B':
                        if (name == "BTH")
                        {
                            _BTHInputDataBlock = data;
                        }
                        break;
                    case 'C':
                        if (name == "CC")
                        {
                            _CCInputDataBlock = data;
                        }
                        else if (name == "CSF")
                        {
                            _CSFInputDataBlock = data;
                        }
                        break;
                    case 'E':
                        if (name == "BELRINEX")
                        {
                            _BELRINEXInputDataBlock = data;
                        }
                        else if (name == "EWF")
                        {
                            _EWFInputDataBlock = data;
                        }
                        break;
                    case 'F':
                        if (name == "F")
                        {
                            _FInputDataBlock = data;
                        }
                        else if (name == "FM")
                        {
                            _FMInputDataBlock = data;
                        }
                        else if (name == "FP")
                        {
                            _FPInputDataBlock = data;
                        }
                        else if (name == "FS")
                        {
                            _FSInputDataBlock = data;
                        }
                        break;
                    case 'G':
                        if (name == "GBL")
                        {
                            _GBLInputDataBlock = data;
                        }
                        break;
                    case 'H':
                        if (name == "HC")
                        {
                            _HCInputDataBlock = data;
                        }
                        break;
                    case 'I':
                        if (name == "IWS")
                        {
                            _IWSInputDataBlock = data;
                        }
                        break;
                    case 'K':
                        if (name == "KIT")
                        {
                            _KITInputDataBlock = data;
                        }
                        break;
                    case 'P':
                        if (name == "PU")
                        {
                            _PUInputDataBlock = data;
                        }
                        break;
                    case 'Q':
                        if (name == "Q")
                        {
                            _QInputDataBlock = data;
                        }
                        break;
                    case 'R':
                        if (name == "RC")
                        {
                            _RCInputDataBlock = data;
                        }
                        else if (name == "RFS")
                        {
                            _RFSInputDataBlock = data;
                        }
                        else if (name == "RO")
                        {
                            _ROInputDataBlock = data;
                        }
                        break;
                    case 'T':
                        if (name == "TC")
                        {
                            _TCInputDataBlock = data;
                        }
                        break;
                    case 'U':
                        if (name == "US")
                        {
                            _USInputDataBlock = data;
                        }
                        break;
                    case 'W':
                        if (name == "WD")
                        {
                            _WDInputDataBlock = data;
                        }
                        break;
                }
            }
        }

        protected override bool CalculateTotalValuation(PriceList pl, ref double grandTotal, 
            ref double acvGrandTotal, bool writeItems, ref string pErrStr)
        {    
            // Cleared here so that GENCONS tests made before any items are gathered in this run
            // see false.
            _checkedForGeneralConst = false;
            // Outside IsEldaVio builds the roofing area is recomputed from TotalSF, profile and
            // the basement-type foundation answers before anything is logged or priced.
            if (!BuildType.IsEldaVio)
            {
                SaveRoofingSquareFootage();
            }
            // Timing reference for the LogTimeResult lines of this run.
            XWDateTime time = new XWDateTime(true);
            PLRoomItemsInfoArray roomItemsInfo = new PLRoomItemsInfoArray();
            PLItemArray plItems = new PLItemArray();
            Subtotals subTotals = new Subtotals(EstData);
            Subtotals acvSubtotals = new Subtotals(EstData);

            string missingItems = "";

            double primarygrandTotal = 0;
            double primaryAcvGrandTotal = 0;

            ClearCalcLogResults();
            
            XVDoc pXVDoc = NewXVDoc;
            XVSecondaryOccupanciesDoc pOccs = pXVDoc.SecondaryOccupancies;

            OnCalcProgressSetLine1Text(XVRS.REMOVING_EXISTING_LINE_ITEMS);
            // Existing line items and the quick lookup total are cleared before any item is added,
            // so each run starts from an empty estimate.
            EstData.RemoveAllLineItems();
            EstData.QuickLookup.SetTotalToZero();

            LogTimeResult("Time After removal of existing data records = {0}", time);

            string missingAuxiliaryStructureItems = "";
            bool isComponentBased = Settings.CmcUseComponentBased;

            ABSymbolTree3Doc pCalculationInputData = new ABSymbolTree3Doc();
            GetCalculationInputData(pCalculationInputData);

            // This handler gets an empty input tree, while pCalculationInputData goes to
            // CalculateAuxiliaryStructures as a separate argument.
            CmcEvalHandler pEvalHandler = new CmcEvalHandler(this, new ABSymbolTree3Doc());

            bool ret = CalculateAuxiliaryStructures(pl, writeItems, ref pErrStr, time, ref missingAuxiliaryStructureItems,
                pCalculationInputData, pEvalHandler, true);

            // Auxiliary-only runs stop here with the auxiliary result. Only their own missing
            // items are reported, and the primary subtotals are not touched.
            if (CalculateAuxiliaryStructuresOnly)
            {
                if (!string.IsNullOrEmpty(missingAuxiliaryStructureItems))
                {
                    NotifyMissingItems(missingAuxiliaryStructureItems, ref pErrStr);
                }
                return ret;
            }

            LogCalcResult("");
            LogCalcResult("Purpose or Use = {0}", PurposeOrUse);
            LogCalcResult("Unfinished = {0}", Unfinished);
            LogCalcResult("Quality = {0}", Quality);
            LogCalcResult("Property Slope = {0}", GetSlope());
            LogCalcResult("Profile = {0}", Profile);
            LogCalcResult("Total Square Footage = {0}", TotalSF);
            LogCalcResult("Roofing Square Footage = {0}", RoofingSquareFeet);
            LogCalcResult("Average Story Height = {0}", AvgStoryHeight);

            string foundationShape = GetFoundationShape();
            LogCalcResult("Foundation Shape = {0}", foundationShape);
            LogCalcResultForQuestionSection((int)CmcQuestSection.Foundation, 
                GetQuestionSectionTag((int)CmcQuestSection.Foundation), "Foundation = ");

            // Square footages are derived from below-grade use before the above-grade, basement
            // and slab figures are logged. Those three calls pass false as the first argument.
            CalculateSquareFootagesFromBelowGradeUse(pOccs);
            LogCalcResult("Above Grade Square Footage (not including additional occupancies) = {0}", CalculateAboveGradeSquareFootage(false, false, pOccs));
            LogCalcResult("Basement Square Footage (not including additional occupancies) = {0}", CalculateBasementSquareFootage(false, false, pOccs));
            LogCalcResult("Concrete Slab Square Footage (not including additional occupancies) = {0}", CalculateConcreteSlabSquareFootage(false, false, pOccs));

            // The perimeter uses above-grade footage computed with true as the first argument.
            // CalculatePerimeter and CalculatePerimeterS also store their results, so these
            // logging calls update Perimeter and PerimeterS.
            double currenttaval = CalculateAboveGradeSquareFootage(true, false, pOccs);
            double perimeter = CalculatePerimeter(currenttaval, Profile, foundationShape);
            LogCalcResult("Perimeter Length = {0}", perimeter);
            LogCalcResult("Perimeter S Length (used for more complex structures like schools = {0}",
                 CalculatePerimeterS(currenttaval, Profile, foundationShape));

            LogCalcResultForQuestionSection((int)CmcQuestSection.TypeOfConstruction,
                GetQuestionSectionTag((int)CmcQuestSection.TypeOfConstruction), 
                "Type of Construction = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.ExteriorWallFinish,
                GetQuestionSectionTag((int)CmcQuestSection.ExteriorWallFinish),
                "Exterior Wall Finish = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.InteriorWallSystem,
                GetQuestionSectionTag((int)CmcQuestSection.InteriorWallSystem),
                "Interior Wall System = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.RoofType,
                GetQuestionSectionTag((int)CmcQuestSection.RoofType),
                "Roof Type = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.RoofSystem,
                GetQuestionSectionTag((int)CmcQuestSection.RoofSystem),
                "Roof Structure = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.RoofCovering,
                GetQuestionSectionTag((int)CmcQuestSection.RoofCovering),
                "Roof Material = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.FloorSystem,
                GetQuestionSectionTag((int)CmcQuestSection.FloorSystem),
                "Floor System = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.CommonStructureFixtures,
                GetQuestionSectionTag((int)CmcQuestSection.CommonStructureFixtures),
                "Common Fixtures = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.ComboHeatingAndCoolingSystems,
                GetQuestionSectionTag((int)CmcQuestSection.HeatingSystems),
                "Heating and Cooling Combination Systems = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.FireplaceSystems,
                GetQuestionSectionTag((int)CmcQuestSection.FireplaceSystems),
                "Fireplace Systems = ");
            LogCalcResultForGlobal((int)CmcQuestSection.Global,
                GetQuestionSectionTag((int)CmcQuestSection.Global),
                "Global = ");
            LogCalcResultForQuestionSection((int)CmcQuestSection.UnitSize,
                GetQuestionSectionTag((int)CmcQuestSection.UnitSize),
                "Unit Size = ",
                false);
            LogCalcResultForQuestionSection((int)CmcQuestSection.Kitchens,
                GetQuestionSectionTag((int)CmcQuestSection.Kitchens),
                "Kitchens = ",
                false);
            LogCalcResultForQuestionSection((int)CmcQuestSection.Bathrooms,
                GetQuestionSectionTag((int)CmcQuestSection.Bathrooms),
                "Bathrooms = ",
                false);
            LogCalcResultForQuestionSection((int)CmcQuestSection.Entry,
                GetQuestionSectionTag((int)CmcQuestSection.Entry),
                "Entry = ",
                false);
            LogCalcResultForQuestionSection((int)CmcQuestSection.ConstructionClass,
                GetQuestionSectionTag((int)CmcQuestSection.ConstructionClass),
                "Construction Class = ",
                true);
            LogCalcResult("Below Grade Levels = {0}", BelowGradeLevels);
            LogCalcResult("Exclude Interior Footings = {0}", ExcludeInteriorFootings);
            LogCalcResult("Exclude Site Preparation = {0}", ExcludeSitePreparation);
            LogCalcResult("Exclude Underground Plumbing = {0}", ExcludeUndergroundPlumbing);
            LogCalcResult("Exclude Pilings = {0}", ExcludePilings);


            XVBalconiesDoc pBalconies = pXVDoc.Balconies;
            LogCalcResultForBalconies(pBalconies, "Balconies = \n");

            // Must run before CalculateOccupancies, because the GNS and LU conditions tested while
            // items are gathered read the data it fills.
            GatherGeneralConstData();
            LogCalcResult("General Construction information:");
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US,
                "\tTotal square footage of all uses = {0}", _generalConstructionData.TotalSquareFootage));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US,
                "\tGreatest number of stories among all uses = {0}", _generalConstructionData.GreatestNumStories));
            LogCalcResult(string.Format("\tAverage story height of use with greatest number of stories = {0}",
                _generalConstructionData.GNSAverageStoryHeight));
            LogCalcResult(string.Format("\tUse with the greatest square footage = {0}",
                _generalConstructionData.LargestUseTag));
            LogCalcResult(string.Empty);
            LogCalcResult(string.Empty);

            // The room item list is filled before the price list items are gathered and is then
            // passed through pricing, features, subtotals and architect fees.
            PopulateRoomItemsArray(roomItemsInfo);
            OnCalcProgressSetLine1Text(XVRS.GATHERING_PRICE_LIST_ITEMS);
            LogTimeResult("Time BEFORE gathering price list items = {0}", time);
            // Primary and all secondary occupancies add their items to plItems. The null occupancy
            // marks this top level as the primary.
            CalculateOccupancies(pOccs, pl, plItems, null, ref pErrStr, time);
            LogTimeResult("Time AFTER gathering price list items = {0}", time);

            OnCalcProgressSetLine1Text(XVRS.COLLAPSING_THE_LIKE_ITEMS);
            // Like items from all occupancies are collapsed into single lines before pricing.
            CollapsePLItems(ref plItems);
            LogTimeResult("Time After collapsing like items = {0}", time);

            OnCalcProgressSetLine1Text(XVRS.GATHERING_ITEM_PRICES);
            StraightLineDepreciationInfoArray pSldInfos = new StraightLineDepreciationInfoArray();

            // Prices the collapsed items and fills primarygrandTotal, primaryAcvGrandTotal,
            // missingItems and the straight-line depreciation infos used after the totals.
            CalculateTotalFromPLItems(plItems, pl,
                ref primarygrandTotal, ref primaryAcvGrandTotal, roomItemsInfo, ref missingItems,
                pSldInfos, isComponentBased);

            LogCalcResult("Total Base amount = {0:F2}", primarygrandTotal);
            LogCalcResult("Total ACV Base amount = {0:F2}", primarygrandTotal - primaryAcvGrandTotal);

            LogTimeResult("Time After calculating total from PL items = {0}", time);

            OnCalcProgressSetLine1Text(XVRS.ADDING_USER_DEFINED_ADDITIONAL_FEATURES);

            XVAddFeaturesDoc pAddFeatures = NewXVDoc.AddFeatures;

            // User-defined features are added after pricing, so they are not collapsed with the
            // gathered items.
            AddUserDefinedAdditionalFeatures(pl, pAddFeatures, roomItemsInfo, isComponentBased);

            LogTimeResult("Time After adding user defined additional features = {0}", time);
            OnCalcProgressSetLine1Text(XVRS.CALCULATING_SUBTOTALS);

            // In IsEldaVio builds SetupAFAndProfitForUses runs before subtotals are calculated.
            if (BuildType.IsEldaVio)
            {
                SetupAFAndProfitForUses();
            }
            CalculateSubTotals(subTotals, acvSubtotals, roomItemsInfo, isComponentBased, primarygrandTotal);

            

            LogTimeResult("Time After calculating subTotals = {0}", time);

            OnCalcProgressSetLine1Text(XVRS.CALCULATING_ARCHITECT_FEES);

            CalculateArchitectFees(pl, roomItemsInfo, subTotals, acvSubtotals, isComponentBased);

            LogTimeResult("Time After calculating architect fees = {0}", time);

            // The grand total includes debris removal only when CmcUseDebrisRemoval is on, using
            // CmcDebrisRemovalPct.
            CalculateTotal(ref grandTotal, subTotals, acvSubtotals, isComponentBased, Settings.CmcUseDebrisRemoval, Settings.CmcDebrisRemovalPct);

            // Items are written to the estimate only when writeItems is set; results are written
            // under the same condition further down.
            if (writeItems)
            {
                OnCalcProgressSetLine1Text(XVRS.WRITING_THE_ITEMS_TO_THE_PROJECT);

                WriteItemsToEstimate(roomItemsInfo, "XV_ITEMS", "Valuation Items");

                LogTimeResult("Time After writing items to project = {0}", time);
            }

            // Debris removal is calculated from the subtotal's TotalEPD price after the items are
            // written and before the results are written.
            if (Settings.CmcUseDebrisRemoval)
            {
                CalculateDebrisRemoval(subTotals.TotalEPD.TotalPrice, Settings.CmcDebrisRemovalPct);
            }
            if (writeItems)
            {
                WriteResults(subTotals);
            }

            // Totals are rounded after writing. Component-based valuations take acvGrandTotal from
            // the ACV subtotals; the others compute it with straight-line depreciation from the
            // infos collected during pricing.
            subTotals.TotalEPD.Round();
            if (isComponentBased)
            {
                acvSubtotals.TotalEPD.Round();
                acvGrandTotal = acvSubtotals.TotalEPD.TotalPrice;
            }
            else
            {
                // Do the Straight Line Depreciation now
                CalculateStraightLineDepreciation(pSldInfos, subTotals, ref acvGrandTotal);
            }

            OnCalcProgressSetLine1Text(XVRS.DONE);

            LogTimeResult("Total Time = {0}", time);
            OnCalcProgressClose();

            // Missing primary and auxiliary items are reported together in one notification.
            if (!string.IsNullOrEmpty(missingItems) ||
                !string.IsNullOrEmpty(missingAuxiliaryStructureItems))
            {
                string missingItemsToNotify = "";
                missingItemsToNotify += missingItems;
                missingItemsToNotify += missingAuxiliaryStructureItems;

                NotifyMissingItems(missingItemsToNotify, ref pErrStr);
            }

            if (PromptForNewVersionCalculations)
            {
                PromptForNewVersionCalculations = false;
            }

            return true;
        }

        private bool CalculateOccupancies(XVSecondaryOccupanciesDoc secondaryOccupancies, PriceList pl, PLItemArray plItems, XVSecondaryOccupancyDoc secondaryOccupancy, ref string pErrStr, XWDateTime startTime)
        {
            // Called once per level of occupancies, at the top with secondaryOccupancy null and
            // again for each attached occupancy with that occupancy as owner. Square footages are
            // derived from below-grade use first.
            CalculateSquareFootagesFromBelowGradeUse(secondaryOccupancies);

            int occsCount = secondaryOccupancies.GetCount();
            // With no occupancies at this level, the current occupancy (the primary, or the one
            // swapped in) is calculated alone. Otherwise the primary is split into a structure
            // pass and a fixture pass, and each additional occupancy follows.
            if (occsCount == 0)
            {
                if (!CalculateTotalValuationWithNoAdditionalOccupancies(pl, plItems, secondaryOccupancy, ref pErrStr, startTime))
                {
                    return false;
                }
            }
            else
            {
                if (!CalculateSubtotalsForAdditionalOccupanciesUses(pl, plItems, secondaryOccupancies, secondaryOccupancy, pErrStr, startTime))
                {
                    return false;
                }

                LogTimeResult("Time AFTER gathering and calculating structure price list items for All Additional Occupancies = {0}", startTime);
            }
            return true;
        }

        private bool CalculateTotalValuationWithNoAdditionalOccupancies(PriceList pl, PLItemArray plItems, XVSecondaryOccupancyDoc secondaryOccupancy, ref string pErrStr, XWDateTime startTime)
        {
            // Gathers input, sets ACV values for the owner, gets and quantifies items, then prices
            // a collapsed copy to store the subtotal on the primary or the owning occupancy.
            ABSymbolTree3Doc pCalculationInputData = new ABSymbolTree3Doc();
            OnCalcProgressSetLine1Text(XVRS.GATHERING_USER_INPUT);
            GetCalculationInputData(pCalculationInputData);
            LogTimeResult("Time After gathering user input = {0}", startTime);

            if (secondaryOccupancy == null)
            {
                SetACVValues(Settings.CmcUseStraightLine, Settings.CmcUseEffectiveAge, null);
            }
            else
            {
                SetACVValues(Settings.CmcUseStraightLine, Settings.CmcUseEffectiveAge, secondaryOccupancy);
            }

            // A false result from GetPLItemsFromInfo returns at once, before
            // _checkedForGeneralConst is set.
            if (!GetPLItemsFromInfo(plItems, pCalculationInputData))
            {
                return false;
            }

            // GENCONS tests made before this line see false; later ones in the run see true.
            _checkedForGeneralConst = true;
            LogTimeResult("Time AFTER gathering price list items for Occupancy (no Additional Occupancies defined) = {0}", startTime);


            OnCalcProgressSetLine1Text(XVRS.CALCULATING_THE_QUANTITIES);

            CmcEvalHandler pEvalHandler = new CmcEvalHandler(this, pCalculationInputData);
            // The handler evaluates quantities against the input gathered above, so quantities use
            // the current occupancy's answers.
            if (!CalculateQuantities(plItems, pEvalHandler, ref pErrStr))
            {
                return false;
            }

            CollapsePLItems(ref plItems);

            double tGrandTotalV = 0;
            double tAcvGrandTotalV = 0;
            string tMissingItems = "";
            PLRoomItemsInfoArray pRoomItemsInfo = new PLRoomItemsInfoArray();
            StraightLineDepreciationInfoArray pSldInfos = new StraightLineDepreciationInfoArray();
            bool isComponentBased = Settings.CmcUseComponentBased;

            CalculateTotalFromPLItems(plItems, pl, ref tGrandTotalV, ref tAcvGrandTotalV,
                pRoomItemsInfo, ref tMissingItems, pSldInfos, isComponentBased);

            // Straight-line depreciation runs here only when component-based pricing is off.
            if (!isComponentBased)
            {
                // Do the Straight Line Depreciation now
                CalculateStraightLineDepreciation(pSldInfos, ref tGrandTotalV, ref tAcvGrandTotalV);
            }

            // Subtotals are rounded to cents. Component-based pricing stores the grand total minus
            // the ACV total as the ACV subtotal, so 1000 and 250 give 750. Straight-line pricing
            // stores the depreciated total as it is.
            tGrandTotalV = SysMath.Round(tGrandTotalV, 2);
            tAcvGrandTotalV = SysMath.Round(tAcvGrandTotalV, 2);

            // A null owner means the primary occupancy's subtotals; otherwise the owning occupancy
            // doc receives them.
            if (secondaryOccupancy == null)
            {
                PutPrimaryOccupancySubTotal(tGrandTotalV);

                if (isComponentBased)
                {
                    PutPrimaryOccupancyACVSubTotal(tGrandTotalV - tAcvGrandTotalV);
                }
                else
                {
                    PutPrimaryOccupancyACVSubTotal(tAcvGrandTotalV);
                }
            }
            else
            {
                secondaryOccupancy.Subtotal = tGrandTotalV;

                if (isComponentBased)
                {
                    secondaryOccupancy.SubtotalACV = (tGrandTotalV - tAcvGrandTotalV);
                }
                else
                {
                    secondaryOccupancy.SubtotalACV = tAcvGrandTotalV;
                }
            }

            LogTimeResult("Time After calculating quantities = {0}", startTime);
            return true;
        }

        private bool CalculateSubtotalsForAdditionalOccupanciesUses(PriceList pl, PLItemArray plItems, XVSecondaryOccupanciesDoc secondaryOccupancies, XVSecondaryOccupancyDoc secondaryOccupancy, string pErrStr, XWDateTime startTime)
        {

            // Saves the four square-footage members, runs the primary structure and fixture
            // passes, prices the primary subtotal, restores the members, and then calculates the
            // additional occupancies.
            double saveTotalSF = TotalSF;
            double saveAboveGradeSF = AboveGradeSF;
            double saveBasementSF = BasementSF;
            double saveConcreteSlabSF = ConcreteSlabSF;


            // The structure pass returns nothing, so only the fixture pass and the occupancies
            // decide the result.
            CalculatePrimaryStructure(secondaryOccupancies, plItems, secondaryOccupancy, pErrStr, startTime);
            bool fixturesCalculated = CalculatePrimaryFixtures(secondaryOccupancies, plItems, secondaryOccupancy, pErrStr, startTime);
            CalculatePrimarySubTotal(pl, plItems, secondaryOccupancy);



            LogTimeResult("Time AFTER gathering and calculating non structure price list items for occupancy (additional occupancies defined) = {0}", startTime);

            // Restoring before CalculateAdditionalOccupancies matters, because that method saves
            // these members as the primary's values and puts them back after its loop.
            PutTotalSF(saveTotalSF);
            AboveGradeSF = saveAboveGradeSF;
            BasementSF = saveBasementSF;
            ConcreteSlabSF = saveConcreteSlabSF;

            // The occupancies are calculated even when the fixture pass failed. The result is
            // false if either failed, but only after both have run.
            bool occupanciesCalculated = CalculateAdditionalOccupancies(secondaryOccupancies, pl, plItems, pErrStr, startTime);
            if (!fixturesCalculated || !occupanciesCalculated)
            {
                return false;
            }

            LogTimeResult("Time AFTER gathering and calculating structure price list items for All Additional Occupancies = {0}", startTime);
            return true;
        }

        private void CalculatePrimaryStructure(XVSecondaryOccupanciesDoc secondaryOccupancies, PLItemArray plItems, XVSecondaryOccupancyDoc secondaryOccupancy, string pErrStr, XWDateTime startTime)
        {
            // Structure items for the primary are priced against the combined footprint. TotalSF
            // and the above-grade and basement footage include the secondary occupancies,
            // perimeters and roofing area are derived from them, and the members are put back at
            // the end.
            ABSymbolTree3Doc pCalculationInputData = new ABSymbolTree3Doc();

            double saveTotalSF = TotalSF;
            double saveAboveGradeSF = AboveGradeSF;
            double saveBasementSF = BasementSF;
            double saveConcreteSlabSF = ConcreteSlabSF;

            double totalSF = GetTotalSFAddingSecondaryOccupancies(secondaryOccupancies);
            double currentAboveGradeSF = CalculateAboveGradeSquareFootage(true, false, secondaryOccupancies);
            double currentBasementSF = CalculateBasementSquareFootage(true, false, secondaryOccupancies);

            // Slab footage includes occupancies only while there are fewer than two below-grade
            // levels: 0 or 1 levels pass true, 2 or more pass false.
            bool belowGradeIsOne = (BelowGradeLevels < 2);
            double concreteSlabSF = CalculateConcreteSlabSquareFootage(belowGradeIsOne, false, secondaryOccupancies);



            LogCalcResult("Walk 1 ASF = {0}", currentAboveGradeSF);
            LogCalcResult("Walk 1 BSF = {0}", currentBasementSF);
            LogCalcResult("Walk 1 SSF = {0}", concreteSlabSF);

            // Called for their side effects: both store the computed perimeters through
            // PutPerimeter and PutPerimeterS.
            CalculatePerimeter(currentAboveGradeSF, Profile, GetFoundationShape());
            CalculatePerimeterS(currentAboveGradeSF, Profile, GetFoundationShape());
            
            // The combined figures are stored in the members so the condition tests and quantity
            // expressions below see them.
            PutTotalSF(totalSF);
            AboveGradeSF = currentAboveGradeSF;
            BasementSF = currentBasementSF;
            ConcreteSlabSF = concreteSlabSF;

            LogCalcResult("");
            LogCalcResult("Exterior Wall Perimeter = {0}", Perimeter);
            LogCalcResult("Exterior Wall Perimeter S (used in complex structures like schools) = {0}", PerimeterS);

            double saveRoofedSF = RoofingSquareFeet;
            double roofingSquareFeet = 0.0;

            double profile = Profile;
            // Roofing area is above-grade footage per story; zero or negative profile leaves it at
            // 0. For example, 12000 above grade over 3 stories gives 4000.
            if (profile > 0.0)
            {
                roofingSquareFeet = currentAboveGradeSF / profile;
            }

            RoofingSquareFeet = roofingSquareFeet;

            LogCalcResult("Roofing Square Footage = {0}", RoofingSquareFeet);
            LogCalcResult("");

            PLItemArray pPrimaryPlItems = new PLItemArray();

            OnCalcProgressSetLine1Text(XVRS.GATHERING_USER_INPUT);
            // Input is gathered after the combined sizes are stored, so the calculation input
            // reflects them.
            GetCalculationInputData(pCalculationInputData);
            LogTimeResult("Time After gathering user input = {0}", startTime);

            // ACV values are set for the primary or an attached owner; an unattached owner keeps
            // whatever was set before.
            if (secondaryOccupancy == null)
            {
                SetACVValues(Settings.CmcUseStraightLine, Settings.CmcUseEffectiveAge, null);
            }
            else if (secondaryOccupancy.Attached)
            {
                SetACVValues(Settings.CmcUseStraightLine, Settings.CmcUseEffectiveAge, secondaryOccupancy);
            }

            if (!GatherAndExtractItemsForPrimaryStructure(pCalculationInputData, pPrimaryPlItems))
            {
                return;
            }
            CmcEvalHandler pEvalHandler = new CmcEvalHandler(this, pCalculationInputData);
            if (!CalculateQuantities(pPrimaryPlItems, pEvalHandler, ref pErrStr))
            {
                return;
            }

            // Add the priceListItems for the primary occupancy to the plItems that will be collapsed.
            int primaryPlItemsCount = pPrimaryPlItems.Count;
            // Items are appended to the caller's array, which the subtotal step later collapses
            // together with the fixture items.
            for (int idx = 0; idx < primaryPlItemsCount; ++idx)
            {
                PLItem item = pPrimaryPlItems[idx];
                plItems.Add(item);
            }

            // Puts back TotalSF, the three footages and RoofingSquareFeet saved at the start.
            PutTotalSF(saveTotalSF);
            AboveGradeSF = saveAboveGradeSF;
            BasementSF = saveBasementSF;
            ConcreteSlabSF = saveConcreteSlabSF;
            RoofingSquareFeet = saveRoofedSF;
            LogTimeResult("Time AFTER gathering and calculating structure price list items for occupancy (additional occupancies defined) = {0}", startTime);
        }

        private bool CalculatePrimaryFixtures(XVSecondaryOccupanciesDoc pOccs, PLItemArray plItems, XVSecondaryOccupancyDoc secondaryOccupancy, string pErrStr, XWDateTime startTime)
        {
            ABSymbolTree3Doc pCalculationInputData = new ABSymbolTree3Doc();

            double saveTotalSF = TotalSF;
            // Second pass for the primary's non-structure items. Above-grade, basement and slab
            // footage are computed with false as the first argument and TotalSF stays unchanged.
            // These members are restored by CalculateSubtotalsForAdditionalOccupanciesUses after
            // the subtotal, not here.
            double currentAboveGradeSF = CalculateAboveGradeSquareFootage(false, false, pOccs);
            double currentBasementSF = CalculateBasementSquareFootage(false, false, pOccs);
            double concreteSlabSF = CalculateConcreteSlabSquareFootage(false, false, pOccs);

            PutTotalSF(saveTotalSF);
            AboveGradeSF = currentAboveGradeSF;
            BasementSF = currentBasementSF;
            ConcreteSlabSF = concreteSlabSF;


            LogCalcResult("Walk 2 ASF = {0}", currentAboveGradeSF);
            LogCalcResult("Walk 2 BSF = {0}", currentBasementSF);
            LogCalcResult("Walk 2 SSF = {0}", concreteSlabSF);

            PLItemArray pPrimaryPlItems = new PLItemArray();

            OnCalcProgressSetLine1Text(XVRS.GATHERING_USER_INPUT);
            GetCalculationInputData(pCalculationInputData);
            LogTimeResult("Time After gathering user input = {0}", startTime);

            // Same ACV rule as the structure pass: primary or attached owner only.
            if (secondaryOccupancy == null)
            {
                SetACVValues(Settings.CmcUseStraightLine, Settings.CmcUseEffectiveAge, null);
            }
            else if (secondaryOccupancy.Attached)
            {
                SetACVValues(Settings.CmcUseStraightLine, Settings.CmcUseEffectiveAge, secondaryOccupancy);
            }

            // A failure in gathering or quantities returns false and leaves plItems without this
            // pass's items.
            if (!GatherAndExtractItemsForPrimaryNonStructure(pCalculationInputData, pPrimaryPlItems))
            {
                return false;
            }
            CmcEvalHandler pEvalHandler = new CmcEvalHandler(this, pCalculationInputData);
            if (!CalculateQuantities(pPrimaryPlItems, pEvalHandler, ref pErrStr))
            {
                return false;
            }

            // Add the priceListItems for the primary occupancy to the plItems that will be collapsed.
            int primaryPlItemsCount = pPrimaryPlItems.Count;
            for (int idx = 0; idx < primaryPlItemsCount; ++idx)
            {
                PLItem item = pPrimaryPlItems[idx];
                plItems.Add(item);
            }

            return true;
        }

        private bool CalculatePrimarySubTotal(PriceList pl, PLItemArray plItems, XVSecondaryOccupancyDoc secondaryOccupancy)
        {
            // Collapses and prices every item gathered so far at this level, which means both
            // primary passes, to give the subtotal of the primary or the owning occupancy. Every
            // path returns true.
            CollapsePLItems(ref plItems);
            double grandTotal = 0.0;
            double acvGrandTotal = 0;
            PLRoomItemsInfoArray pRoomItemsInfo = new PLRoomItemsInfoArray();
            string missingItems = "";
            StraightLineDepreciationInfoArray sldInfos = new StraightLineDepreciationInfoArray();
            bool isComponentBased = Settings.CmcUseComponentBased;

            CalculateTotalFromPLItems(plItems, pl, ref grandTotal, ref acvGrandTotal,
                pRoomItemsInfo, ref missingItems, sldInfos, isComponentBased);

            // Straight-line depreciation is applied here only when pricing is not component-based.
            if (!isComponentBased)
            {
                // Do the Straight Line Depreciation now
                CalculateStraightLineDepreciation(sldInfos, ref grandTotal, ref acvGrandTotal);
            }

            grandTotal = SysMath.Round(grandTotal, 2);
            acvGrandTotal = SysMath.Round(acvGrandTotal, 2);

            // The same subtotal rule as CalculateTotalValuationWithNoAdditionalOccupancies:
            // rounded to cents, with the ACV subtotal depending on the pricing mode.
            if (secondaryOccupancy == null)
            {
                PutPrimaryOccupancySubTotal(grandTotal);

                if (isComponentBased)
                {
                    PutPrimaryOccupancyACVSubTotal(grandTotal - acvGrandTotal);
                }
                else
                {
                    PutPrimaryOccupancyACVSubTotal(acvGrandTotal);
                }
            }
            else
            {
                secondaryOccupancy.Subtotal = grandTotal;

                if (isComponentBased)
                {
                    secondaryOccupancy.SubtotalACV = (grandTotal - acvGrandTotal);
                }
                else
                {
                    secondaryOccupancy.SubtotalACV = acvGrandTotal;
                }
            }
            return true;
        }

        private bool CalculateAdditionalOccupancies(XVSecondaryOccupanciesDoc secondaryOccupancies, PriceList pl, PLItemArray plItems, 
            string pErrStr, XWDateTime startTime)
        {
            // Each additional occupancy is calculated by loading its values into the same members
            // and XpertVars the primary uses, so the shared gathering and condition code treats it
            // as the current occupancy. Everything overwritten is saved before the loop and
            // restored after it, and XpertVars is replaced by the snapshot.
            ABSymbolTree3Doc pCalculationInputData = new ABSymbolTree3Doc();

            XVSecondaryOccupancyDoc pAdditionalOccupancy = new XVSecondaryOccupancyDoc();
            if (secondaryOccupancies.GetFirst(pAdditionalOccupancy))
            {
                LogTimeResult("Time BEFORE gathering structure price list items for All Additional Occupancies = {0}", startTime);
                // Each value saved here has a matching restore after the loop. A member newly set
                // inside the loop needs both a save here and a restore there.
                string saveUse = PurposeOrUse;
                bool saveUnfinished = Unfinished;
                double saveProfile = Profile;
                string saveQuality = Quality;
                double saveTotalSF = TotalSF;
                double savePerimeter = Perimeter;
                double savePerimeterS = PerimeterS;
                double saveRoofingSF = RoofingSquareFeet;
                int saveAvgStoryHeight = AvgStoryHeight;
                string saveBasementQuality = BasementQuality;
                int saveBelowGradeUse = BelowGradeUse;

                // The TC edited flag, footages, foundation shape and unit count are saved too,
                // since attached occupancies overwrite all of them.
                bool saveSupportingWallsEdited = GetQuestionSectionEdited((int)CmcQuestSection.TypeOfConstruction);
                double saveAboveGradeSF = AboveGradeSF;
                double saveBasementSF = BasementSF;
                double saveConcreteSlabSF = ConcreteSlabSF;
                string saveFoundationShape = GetFoundationShape();
                int saveNumberOfUnits = NumberOfUnits;

                // Square-foot details are copied, because attached occupancies overwrite the
                // XVDoc's details with their own through CopySquareFootageDetail.
                XVSqFtDetailsDoc saveSFDetails = new XVSqFtDetailsDoc(NewXVDoc.XVSqFtDetails);

                // Global params - always the same for all uses/occupancies.
                int globalEdits;
                // Global section values are captured once and put back with
                // RestoreValuesForGlobalQuestionSection after the loop.
                bool gotGlobalSection;
                bool globalChanged;
                GetValuesForGlobalQuestionSection(out globalEdits, out gotGlobalSection, out globalChanged);

                // Snapshot of XpertVars before any occupancy answers are cleared or saved; it is
                // reinstated after the loop.
                ABSymbolTree3Doc prevData = new ABSymbolTree3Doc(EstData.Info.XpertVars);
                do
                {
                    // Logs each occupancy's inputs for the calculation log. Attached occupancies
                    // also log their structure sections, and all of them log their interior,
                    // fixture and balcony items.
                    LogCalcResult("Additional Occupancy# {0}", pAdditionalOccupancy.Number);
                    LogCalcResult("     Purpose = {0}", pAdditionalOccupancy.PurposeDesc);
                    LogCalcResult("     Quality = {0}", pAdditionalOccupancy.QualityDesc);
                    LogCalcResult("     SF = {0}", pAdditionalOccupancy.SF);
                    LogCalcResult("     Number of Units = {0}", pAdditionalOccupancy.NumberOfUnits);
                    if (pAdditionalOccupancy.SFIsInAddition)
                    {
                        LogCalcResult("     SF Is In Addition = TRUE");
                    }
                    else
                    {
                        LogCalcResult("     SF Is In Addition = FALSE");
                    }
                    if (pAdditionalOccupancy.Attached)
                    {
                        LogCalcResult("     Attached = TRUE");
                    }
                    else
                    {
                        LogCalcResult("     Attached = FALSE");
                    }

                    if (pAdditionalOccupancy.Attached)
                    {
                        LogCalcResult("          Unfinished = {0}", pAdditionalOccupancy.Unfinished);
                        LogCalcResult("          Profile = {0}", pAdditionalOccupancy.Stories);
                        LogCalcResult("          Average Story Height = {0}", pAdditionalOccupancy.AverageStoryHeight);
                        LogCalcResult("          Foundation Shape = {0}", pAdditionalOccupancy.FoundationShapeTag);
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.FoundationItemsInfo, "          Foundation:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.SupportingWallsItemsInfo, "          Supporting Walls:");
                        LogCalcResult("          Supporting Walls Edited = {0}", pAdditionalOccupancy.SupportingWallsEdited);
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.ESOItemsInfo, "          Exterior Shell Only:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.FMItemsInfo, "          Foundation Material:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.EWFItemsInfo, "          Exterior Wall Finish:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.ROItemsInfo, "          Roof Type:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.RFSItemsInfo, "          Roof Structure:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.RCItemsInfo, "          Roof Covering:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.FSItemsInfo, "          Floor System:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.WDItemsInfo, "          Window Density:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.GBLItemsInfo, "          Global:");
                        LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.CCItemsInfo, "          Construction Class:");
                     }

                    LogCalcResult("     Basement Quality = {0}", pAdditionalOccupancy.BasementQualityDesc);
                    LogCalcResult("     Below Grade Use = {0}", pAdditionalOccupancy.BelowGradeUse);
                    LogCalcResult("");

                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.IWSItemsInfo, "     Interior Partition Wall System:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.CSFItemsInfo, "     Common Fixtures:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.HAItemsInfo, "     Heating Systems:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.ACItemsInfo, "     Air Conditioning:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.HCItemsInfo, "     Heating and Cooling Combination Systems:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.FPItemsInfo, "     Fireplaces:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.USItemsInfo, "     Unit Size:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.KITItemsInfo, "     Kitchens:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.BTHItemsInfo, "     Bathrooms:");
                    LogCalcResultForSecondaryOccupancyQuestionSection(pAdditionalOccupancy.BELRINEXItemsInfo, "     Entry:");
                    LogCalcResultForBalconies(pAdditionalOccupancy.Balconies, "     Balconies = \n");

                    ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;
                    // Attached occupancies clear the structure sections so their own answers
                    // replace the primary's. The interior, fixture, unit, kitchen, bath and entry
                    // sections below are cleared for every occupancy. An unattached occupancy
                    // keeps the primary's structure answers in XpertVars.
                    if (pAdditionalOccupancy.Attached)
                    {
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.ExteriorShellOnly, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.ExteriorShellOnly]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.Foundation, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Foundation]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.TypeOfConstruction, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.TypeOfConstruction]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.ExteriorWallFinish, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.ExteriorWallFinish]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.RoofType, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.RoofType]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.RoofSystem, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.RoofSystem]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.RoofCovering, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.RoofCovering]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.FloorSystem, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.FloorSystem]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.FoundationMaterial, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.FoundationMaterial]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.WindowDensity, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.WindowDensity]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.Global, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Global]);
                        ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.ConstructionClass, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.ConstructionClass]);
                    }
                    ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.InteriorWallSystem, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.InteriorWallSystem]);
                    ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.CommonStructureFixtures, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.CommonStructureFixtures]);
                    ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.ComboHeatingAndCoolingSystems, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.ComboHeatingAndCoolingSystems]);
                    ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.FireplaceSystems, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.FireplaceSystems]);
                    ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.UnitSize, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.UnitSize]);
                    ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.Kitchens, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Kitchens]);
                    ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.Bathrooms, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Bathrooms]);
                    ClearQuestionSection(pInputData, (int)XVDataCmc.CmcQuestSection.Entry, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Entry]);

                    // Every occupancy gets its own purpose, footage, quality, unit count, basement
                    // quality and below-grade use. Above-grade and below-grade footage come from
                    // the occupancy's own accessors called with true.
                    string tag = pAdditionalOccupancy.PurposeTag;
                    double sf = pAdditionalOccupancy.SF;
                    double aboveGrade = pAdditionalOccupancy.GetAboveGradeSquareFootage(true);
                    double belowGrade = pAdditionalOccupancy.GetBelowGradeSquareFootage(true);
                    string qualityTag = pAdditionalOccupancy.QualityTag;
                    int numberOfUnits = pAdditionalOccupancy.NumberOfUnits;
                    PutPurposeOrUse(tag);
                    PutTotalSF(sf);
                    AboveGradeSF = aboveGrade;
                    BasementSF = belowGrade;
                    PutQuality(qualityTag);
                    // Quality is set both as the property and as the Quality section answer,
                    // because the Q condition reads the section.
                    PutStructQuality(qualityTag, (int)XVDataCmc.CmcQuestSection.Quality, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Quality]);
                    PutNumberOfUnits(numberOfUnits);

                    string basementQualityTag = pAdditionalOccupancy.BasementQualityTag;
                    PutBasementQuality(basementQualityTag);
                    int belowGradeUse = pAdditionalOccupancy.BelowGradeUse;
                    PutBelowGradeUse(belowGradeUse);

                    // The answers for the sections cleared above for every occupancy are loaded
                    // from the occupancy's item lists.
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.IWSItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.InteriorWallSystem]);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.CSFItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.CommonStructureFixtures]);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.HCItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.ComboHeatingAndCoolingSystems]);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.FPItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.FireplaceSystems]);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.USItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.UnitSize]);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.KITItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Kitchens]);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.BTHItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Bathrooms]);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.BELRINEXItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Entry]);

                    // Attached occupancies also load unfinished, foundation shape, profile, every
                    // structure section, the Global items, the square-foot details and the average
                    // story height.
                    if (pAdditionalOccupancy.Attached)
                    {
                        bool pIsUnfinished = pAdditionalOccupancy.Unfinished;
                        PutUnfinished(pIsUnfinished);

                        string footPrintShapeTag = pAdditionalOccupancy.FoundationShapeTag;
                        PutFoundationShape(footPrintShapeTag);

                        double profile = pAdditionalOccupancy.Stories;
                        PutProfile(profile);

                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.ESOItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.ExteriorShellOnly]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.FoundationItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Foundation]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.SupportingWallsItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.TypeOfConstruction]);
                        bool supportingWallsEdited = pAdditionalOccupancy.SupportingWallsEdited;
                        // The TC edited flag follows the occupancy, so TC=UNDEFINED tests see
                        // whether its supporting walls were edited.
                        PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.TypeOfConstruction, supportingWallsEdited);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.FMItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.FoundationMaterial]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.EWFItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.ExteriorWallFinish]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.ROItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.RoofType]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.RFSItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.RoofSystem]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.RCItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.RoofCovering]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.FSItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.FloorSystem]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.WDItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.WindowDensity]);
                        SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.CCItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.ConstructionClass]);
                        SaveSecondaryOccupancyGlobalQuestionSectionItemInfo(pInputData, pAdditionalOccupancy.GBLItemsInfo);
                        // The occupancy's square-foot details replace the XVDoc's; the copy saved
                        // before the loop restores them afterwards.
                        CopySquareFootageDetail(NewXVDoc.XVSqFtDetails, pAdditionalOccupancy.SqFtDetails);

                        int avgStoryHeight = pAdditionalOccupancy.AverageStoryHeight;
                        PutAvgStoryHeight(avgStoryHeight);

                        XVSecondaryOccupanciesDoc additionalOccupanciesUses = pAdditionalOccupancy.AdditionalOccupanciesUses;

                        // Footages are derived for the occupancy's nested uses, then stored back
                        // on the occupancy doc.
                        CalculateSquareFootagesFromBelowGradeUse(additionalOccupanciesUses);

                        pAdditionalOccupancy.AboveGradeSF = AboveGradeSF;
                        pAdditionalOccupancy.BasementSF = BasementSF;

                        // Slab footage comes from the occupancy's own accessor.
                        double concreteSlabSF = pAdditionalOccupancy.GetConcreteSlabSquareFootage(true);
                        ConcreteSlabSF = concreteSlabSF;

                        LogCalcResult("          Walk 3 ASF (Attached) = {0}", AboveGradeSF);
                        LogCalcResult("          Walk 3 BSF (Attached) = {0}", BasementSF);
                        LogCalcResult("          Walk 3 SSF (Attached) = {0}", pAdditionalOccupancy.GetConcreteSlabSquareFootage(true));

                        // Roofing area is the occupancy's above-grade footage per story; 6000 over
                        // 2 stories gives 3000, and zero stories gives 0.
                        double calcedRoofingSF = 0.0;
                        if (profile > 0.0)
                        {
                            calcedRoofingSF = AboveGradeSF / profile;
                        }

                        RoofingSquareFeet = calcedRoofingSF;
                        LogCalcResult("     Roofing Square Footage = {0}", RoofingSquareFeet);
                        LogCalcResult("");

                        // The perimeter uses above-grade footage including the nested uses, with
                        // the occupancy's own profile and shape. PerimeterS below is built the
                        // same way.
                        double currentAboveGradeSF = CalculateAboveGradeSquareFootage(true, false, additionalOccupanciesUses);
                        double currentPerimeter = CalculatePerimeter(currentAboveGradeSF, profile, footPrintShapeTag);
                        PutPerimeter(currentPerimeter);
                        LogCalcResult("     Exterior Wall Perimeter = {0}", Perimeter);
                        LogCalcResult("");

                        PutPerimeterS(CalculatePerimeterS(currentAboveGradeSF, profile, footPrintShapeTag));

                        LogCalcResult("     Exterior Wall Perimeter S (used for more complex structures like schools) = {0}", PerimeterS);
                        LogCalcResult("");
                    }
                    else
                    {
                        // For an unattached occupancy the roofing area uses its own above-grade
                        // footage but the primary's saved profile, since no profile of its own was
                        // loaded. For example, 2000 under a 2-story primary gives 1000.
                        double calcedRoofingSF = 0.0;
                        if (saveProfile > 0.0)
                        {
                            calcedRoofingSF = aboveGrade / saveProfile;
                        }

                        RoofingSquareFeet = calcedRoofingSF;
                        LogCalcResult("     Roofing Square Footage = {0}", RoofingSquareFeet);
                        LogCalcResult("");
                        LogCalcResult("     Walk 3 ASF (Built-In) = {0}", pAdditionalOccupancy.GetAboveGradeSquareFootage(true));
                        LogCalcResult("     Walk 3 BSF (Built-In) = {0}", pAdditionalOccupancy.GetBelowGradeSquareFootage(true));
                        LogCalcResult("     Walk 3 SSF (Built-In) = {0}", saveConcreteSlabSF);
                    }

                    // Purpose, attachment and floor applicability are passed to
                    // GatherAndExtractItemsForSecondaryOccupancy for unattached occupancies.
                    string purposeTag = pAdditionalOccupancy.PurposeTag;
                    bool isAttached = pAdditionalOccupancy.Attached;
                    bool additionalOccupancyHasFloor = FloorSystemAppliesForSecondaryOccupancy(pAdditionalOccupancy);
                    PLItemArray additionalOccupancyItems = new PLItemArray();
                    // Attached occupancies recurse through CalculateOccupancies with themselves as
                    // owner, so their nested uses are handled and their subtotals are stored on
                    // the doc.
                    if (isAttached)
                    {
                        // Balconies is set only for the occupancy's turn and cleared afterwards,
                        // so BC_ conditions fall back to the XVDoc's balconies once it is done.
                        Balconies = pAdditionalOccupancy.Balconies;

                        XVSecondaryOccupanciesDoc additionalOccupancies = pAdditionalOccupancy.AdditionalOccupanciesUses;
                        CalculateOccupancies(additionalOccupancies, pl, additionalOccupancyItems, pAdditionalOccupancy, ref pErrStr, startTime);

                        Balconies = null;
                    }
                    else
                    {
                        // Unattached occupancies are priced directly. Gathering or quantity
                        // failure returns false at once.
                        Balconies = pAdditionalOccupancy.Balconies;

                        OnCalcProgressSetLine1Text(XVRS.GATHERING_USER_INPUT);
                        GetCalculationInputData(pCalculationInputData);
                        LogTimeResult("Time After gathering user input = {0}", startTime);

                        if (!GatherAndExtractItemsForSecondaryOccupancy(pCalculationInputData, additionalOccupancyItems, purposeTag, isAttached, additionalOccupancyHasFloor))
                        {
                            return false;
                        }
                        CmcEvalHandler pEvalHandler = new CmcEvalHandler(this, pCalculationInputData);
                        if (!CalculateQuantities(additionalOccupancyItems, pEvalHandler, ref pErrStr))
                        {
                            return false;
                        }
                        // Items are collapsed and priced here only to compute this occupancy's
                        // subtotal; the collapsed items are still added to plItems below.
                        CollapsePLItems(ref additionalOccupancyItems);

                        double grandTotal = 0.0;
                        double acvGrandTotal = 0.0;
                        PLRoomItemsInfoArray pRoomItemsInfo = new PLRoomItemsInfoArray();
                        string missingItems = "";
                        StraightLineDepreciationInfoArray pSldInfos = new StraightLineDepreciationInfoArray();
                        bool isComponentBased = Settings.CmcUseComponentBased;
                        CalculateTotalFromPLItems(additionalOccupancyItems, pl, ref grandTotal, ref acvGrandTotal,
                            pRoomItemsInfo, ref missingItems, pSldInfos, isComponentBased);

                        if (!isComponentBased)
                        {
                            // Do the Straight Line Depreciation now
                            CalculateStraightLineDepreciation(pSldInfos, ref grandTotal, ref acvGrandTotal);
                        }

                        // Rounded to cents, with the same ACV rule as the primary subtotal.
                        grandTotal = SysMath.Round(grandTotal, 2);
                        acvGrandTotal = SysMath.Round(acvGrandTotal, 2);
                        pAdditionalOccupancy.Subtotal = grandTotal;

                        if (isComponentBased)
                        {
                            pAdditionalOccupancy.SubtotalACV = grandTotal - acvGrandTotal;
                        }
                        else
                        {
                            pAdditionalOccupancy.SubtotalACV = acvGrandTotal;
                        }

                        Balconies = null;
                    }

                    // Add the price list items from this additional occupancy to the 
                    // overall group of items for this set of occupancies.
                    int plItemCount = additionalOccupancyItems.Count;
                    // The items of every occupancy, attached or not, are appended to the level's
                    // array for the overall total.
                    for (int idx = 0; idx < plItemCount; ++idx)
                    {
                        PLItem item = additionalOccupancyItems[idx];
                        plItems.Add(item);
                    }


                    LogTimeResult("Time AFTER gathering and calculating structure price list items for Additional Occupancy = {0}", startTime);

                } while (secondaryOccupancies.GetNext(pAdditionalOccupancy, pAdditionalOccupancy));

                // Restores every saved value. Quality again goes to both the property and the
                // section answer.
                PutPurposeOrUse(saveUse);
                PutUnfinished(saveUnfinished);
                PutProfile(saveProfile);
                PutQuality(saveQuality);
                PutStructQuality(saveQuality, (int)XVDataCmc.CmcQuestSection.Quality, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Quality]);
                PutTotalSF(saveTotalSF);
                PutPerimeter(savePerimeter);
                PutPerimeterS(savePerimeterS);
                RoofingSquareFeet = saveRoofingSF;
                PutAvgStoryHeight(saveAvgStoryHeight);
                PutBasementQuality(saveBasementQuality);
                PutBelowGradeUse(saveBelowGradeUse);

                // Global section values and square-foot details are restored before the TC flag
                // and footages.
                RestoreValuesForGlobalQuestionSection(globalEdits, gotGlobalSection, globalChanged);
                CopySquareFootageDetail(NewXVDoc.XVSqFtDetails, saveSFDetails);

                PutQuestionSectionEdited((int)XVDataCmc.CmcQuestSection.TypeOfConstruction, saveSupportingWallsEdited);

                AboveGradeSF = saveAboveGradeSF;
                BasementSF = saveBasementSF;
                ConcreteSlabSF = saveConcreteSlabSF;
                PutFoundationShape(saveFoundationShape);
                PutNumberOfUnits(saveNumberOfUnits);

                // Restore the data values to what they were before hitting the additional occupancies.
                EstData.Info.XpertVars = prevData;
            }
            return true;
        }

        /// <summary>
        /// Splits at the first underscore: the text before it is the tag and the text after it the
        /// percent. Without an underscore the whole expression becomes the tag and percent keeps
        /// its incoming value. For example, "A_50" gives tag "A" and percent "50", and "A_B_C"
        /// gives "A" and "B_C".
        /// </summary>
        public void EvaluateBalconyExpression([NotNull] string expression, [NotNull] ref string tag, [NotNull] ref string percent)
        {            
            int idx = expression.IndexOf('_');
            if (idx == -1)
            {
                string tempValue = expression;
                tag = tempValue;
                return;
            }
            string tempValue2 = expression.Substring(0, idx);
            tag = tempValue2;
            string tempValue3 = expression.Substring(idx + 1);
            percent = tempValue3;
        }

        public void WalkItemHierarchyForDebug(PriceList pl)
        {
            // With no price list, a notice is logged and the log is stored as the final results.
            if (pl == null)
            {
                ClearCalcLogResults();
                LogCalcResult("\nNO PRICE LIST DEFINED\n");
                _finalCalcResults = _calcResults.ToString();
                return;
            }
            
            // _walkingDebugIH is set for the duration of the walk and cleared after the summary.
            _walkingDebugIH = true;

            // Every size member is set to 1 so quantity expressions can be evaluated during the
            // walk.
            PutProfile(1.0);
            AboveGradeSF = 1.0;
            PutAvgStoryHeight(1);
            BasementSF = 1.0;
            PutPerimeter(1.0);
            PutPerimeterS(1.0);
            PutTotalSF(1.0);
            RoofingSquareFeet = 1.0;
            ConcreteSlabSF = 1.0;
            PutUnfinished(false);
            ClearCalcLogResults();
            LogCalcResult("GETTING CONDITIONAL DATA BLOCKS.....\n");

            var pDataBlocks = new IHBlockArray();
                                              
            // The walk starts from the CALCULATION and MAIN parts of the item hierarchy.
            List<string> dataArray = new List<string>
              { "CALCULATION", "MAIN" };
            
            var unknownVariableArray = new List<string>();
            var noItemsInPathArray = new List<string>();
            // Collects every data block under the path. Unknown variables and empty paths are
            // listed as it goes.
            GetConditionalDataBlocksForDebugWalkIH(dataArray,
                pDataBlocks, unknownVariableArray, noItemsInPathArray);
           
            LogCalcResult("\n\nEXTRACTING ITEMS FROM DATA BLOCKS.....\n");

            PLItemArray plItems2 = new PLItemArray();

            List<string> incorrectFormatArray = new List<string>();
            List<string> unknownOptionArray = new List<string>();
            // Extracts items from the blocks; format and option problems are listed.
            ExtractStructItemsForDebugWalkIH(plItems2, pDataBlocks, unknownVariableArray,
                incorrectFormatArray,
                unknownOptionArray);
            List<string> unableToEvaluateArray = new List<string>();
            List<string> unableToFindItemArray = new List<string>();

            // Evaluates quantities and looks each item up in the price list, listing evaluation
            // and lookup failures.
            CalculateQuantitiesForDebugWalkIH(plItems2, pl, unableToEvaluateArray,
                unableToFindItemArray);

            LogCalcResult("\n\n--------------------------------------------------------");
            LogCalcResult("SUMMARY");

            // The summary prints each problem list under its own heading, even when a list is
            // empty.
            int un = unknownVariableArray.Count;
            LogCalcResult("\n\nThe following variables or expressions could not be evaluated:");
            for (int i = 0; i < un; ++i)
            {
                LogCalcResult(unknownVariableArray[i]);
            }

            int na = noItemsInPathArray.Count;
            LogCalcResult("\n\nThe following paths had no items:");
            for (int i = 0; i < na; ++i)
            {
                LogCalcResult(noItemsInPathArray[i]);
            }

            int ne = incorrectFormatArray.Count;
            LogCalcResult("\n\nThe following items had incorrect formats:");
            for (int i = 0; i < ne; ++i)
            {
                LogCalcResult(incorrectFormatArray[i]);
            }

            int no = unknownOptionArray.Count;
            LogCalcResult("\n\nThe following unknown options were found:");
            for (int i = 0; i < no; ++i)
            {
                LogCalcResult(unknownOptionArray[i]);
            }

            int ud = unableToEvaluateArray.Count;
            LogCalcResult("\n\nThe following items could not be evaluated:");
            for (int i = 0; i < ud; ++i)
            {
                LogCalcResult(unableToEvaluateArray[i]);
            }

            int ui = unableToFindItemArray.Count;
            LogCalcResult("\n\nThe following items could not be found in the price list:");
            for (int i = 0; i < ui; ++i)
            {
                LogCalcResult(unableToFindItemArray[i]);
            }

            _finalCalcResults = _calcResults.ToString();
            _walkingDebugIH = false;
        }

        public bool GetConditionalDataBlocksForDebugWalkIH(List<string> path, IHBlockArray dataBlocks,
            List<string> unknownVariableArray,
            List<string> noItemsInPathArray)
        {
            // The path is built as ELDAVIO\branch\part1\part2. The separator after the last part
            // is added only when the path is found.
            string path1 = String.Format("ELDAVIO\\{0}\\", ItemHierBranch);
            // With the part list CALCULATION and MAIN and a branch B, the path is
            // ELDAVIO\B\CALCULATION\MAIN. If the profile database has it, the walk recurses with
            // the trailing separator added. Otherwise an error box is shown outside IsEldaVio
            // builds and the method returns false.
            ItemHierarchy pProfileDoc = ItemHierarchy.OpenCurrentProfileDatabase(ProfileCode);
            int pathcount = 0;
            int pathlimit = path.Count;
            while (pathcount < pathlimit)
            {
                path1 += path[pathcount];
                ++pathcount;
                if (pathcount < pathlimit)
                    path1 += "\\";
            }
            IHBaseDoc pIHDoc;
            if (pProfileDoc.FindPath(path1, out pIHDoc))
            {
                path1 += "\\";
                GetConditionalDataBlocksForDebugWalkIH(path1, pIHDoc, dataBlocks,
                  unknownVariableArray, noItemsInPathArray);
            }
            else
            {
                if (!BuildType.IsEldaVio)
                    OnShowErrorBox(XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(path1));
                return false;
            }
            return true;
        }

        private void GetConditionalDataBlocksForDebugWalkIH(string path, IHBaseDoc pIHDoc, IHBlockArray dataBlocks,
             List<string> unknownVariableArray,
        List<string> noItemsInPathArray)
        {
            IHBaseDoc pCondDoc;
            // Depth-first over the children. A Header whose condition passes adds its description
            // as a path segment and recurses; a Data child becomes a block at 100 percent with the
            // current path. Other child types are ignored.
            if (pIHDoc.GetFirst(out pCondDoc))
            {
                do
                {
                    if (pCondDoc.Type == IHDocTypes.Header)
                    {
                        string relstr = pCondDoc.Description;

                        // TestConditionalForDebugWalkIH returns true for every condition, so every
                        // header branch is entered and the walk reaches all items.
                        if (TestConditionalForDebugWalkIH(path, relstr, unknownVariableArray))
                        {
                            string newPath = path + relstr + "\\";
                            GetConditionalDataBlocksForDebugWalkIH(newPath, pCondDoc, dataBlocks,
                                unknownVariableArray, noItemsInPathArray);
                        }
                    }
                    else if (pCondDoc.Type == IHDocTypes.Data)
                    {
                        IHBlock pBlock = new IHBlock();
                        IHDataDoc pDataDoc = (IHDataDoc)pCondDoc;
                        string tempValue = pDataDoc.Data;
                        pBlock.Data = tempValue;
                        pBlock.Percent = 100.0;

                        pBlock.Path = path;
                        dataBlocks.Add(pBlock);
                        // Empty blocks are logged and listed as paths without items, except when
                        // the upper-cased path contains BQ=MF after its first character.
                        if ((pBlock.Data.Length == 0) && (path.ToUpper().IndexOf("BQ=MF") <= 0))
                        {
                            string noItemsInPath = string.Format("No items in path {0}", path);
                            LogCalcResult(noItemsInPath);
                            noItemsInPathArray.Add(noItemsInPath);
                        }
                        LogCalcResult("Processed Path: {0}", path);
                    }
                } while (pIHDoc.GetNext(ref pCondDoc));
            }
        }
        
        // Returns true if it can evaluate through the value of the conditional;
        public bool TestConditionalForDebugWalkIH(string path, string cond, List<string> unknownVariableArray)
        {
            // Splits cond on '|' and each trimmed part on '&', testing every piece so unknown
            // variables get logged. The results are discarded and the method returns true. For
            // example, "X|Y&Z" tests X, Y and Z.
            List<string> basement = new List<string>();
            int bcount;
            int start = 0;
            string part;
            while ((bcount = cond.IndexOf('|', start)) != -1)
            {
                part = cond.Substring(start, bcount - start);
                part = part.Trim();
                basement.Add(part);
                start = bcount + 1;
            }
            string temp = cond.Substring(start);
            temp = temp.Trim();
            basement.Add(temp);
            int n = basement.Count;
            // Test every || clause until you get a TRUE
            for (int i = 0; i < n; ++i)
            {
                part = basement[i];
                start = 0;
                while ((bcount = part.IndexOf('&', start)) != -1)
                {
                    string andpart = part.Substring(start, bcount - start);
                    double tempPercent = 0.0;

                    string tempConditional = "";
                    TestPartForDebugWalkIH(path, andpart, ref tempPercent, ref tempConditional, unknownVariableArray);
                    start = bcount + 1;
                }
                string lastpart = part.Substring(start);

                double tempPercent2 = 0.0;

                string tempConditional2 = "";
                TestPartForDebugWalkIH(path, lastpart, ref tempPercent2,
                    ref tempConditional2, unknownVariableArray);
            }
            return true;
        }
        
        public bool TestPartForDebugWalkIH(string path, string part, ref double percentage, ref string conditional,
            List<string> unknownVariableArray)
        {
            string inVar = "";
            List<string> expressions = new List<string>();
            bool isInclude = false;
            bool notComparison = false;
            bool isPercentage = false;

            // Parses part into a variable and expressions; a part that does not parse counts as
            // 100 percent.
            if (!XVData.ParseConditionalPart(part, ref inVar, expressions, ref isInclude))
            {
                percentage = 100;
                return true;
            }

            // Any true condition returns the percentage
            percentage = 0.0;

            for (int i = 0; i < expressions.Count; ++i)
            {
                string expr = expressions[i];

                // Each expression is tried as a structure variable, then as a section variable.
                // One that neither recognises is logged and listed as unknown. Expressions the
                // section test does not handle are appended to conditional, and the method returns
                // true in every case.
                if (!TestStructVarForDebugWalkIH(inVar, expr, ref notComparison, ref percentage, ref isPercentage))
                {
                    bool wasProc = false;

                    if (TestStructSectionVarForDebugWalkIH(path, inVar, expr, ref notComparison, ref percentage, ref isPercentage))
                    {
                        wasProc = true;
                    }
                    else
                    {
                        string unknownVariableMsg = string.Format("Unknown variable {0} or expression {1} in item hierarchy header {2}", inVar, expr, path);
                        LogCalcResult(unknownVariableMsg);
                        unknownVariableArray.Add(unknownVariableMsg);
                    }
                    if (!wasProc)
                    {
                        XVData.AppendConditional(ref conditional, inVar, expr, ref isInclude);
                        isPercentage = true;
                    }
                }
            }
            return true;
        }

        protected override bool TestStructVarForDebugWalkIH(string var, string expr,
            ref bool isPercentage, ref double percentage, ref bool trueValue)
        {
            // Checks that a condition names a real value rather than testing current data. Ranges
            // pass when ParseIntegerRange succeeds, and tag expressions pass when the tag exists
            // as a question in the matching section. A false return sends the expression on to
            // TestStructSectionVarForDebugWalkIH. An unknown first letter returns false without
            // calling the base class.
            switch (var[0])
            {
                case 'A':
                    if (var == "ASH")                       // Average story height
                    {
                        int min;
                        int max;
                        int pIdx = 0;
                        if (ParseIntegerRange(out min, out max,
                             ref pIdx, ref expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    break;
                case 'B':
                    if (var == "BQ")                        // Basement quality
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        // Any quality tag from GetQualities with includeBasement true matches.
                        Questions pQs = GetQualities(true, false);

                        int ecount = pQs.Count;
                        for (int i = 0; i < ecount; ++i)
                        {
                            if (expr == pQs[i].Tag)
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "BSFF")                // Basement square footage
                    {
                        int min;
                        int max;
                        int pIdx = 0;
                        if (ParseIntegerRange(out min, out max,
                            ref pIdx, ref expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "BC_BM")                // Balcony material
                    {
                        // Balcony variables check the question section named after the suffix, for
                        // example BC_BM against section BM.
                        if (GetQuestionsExist("BM", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "BC_BS")                // Balcony size
                    {
                        if (GetQuestionsExist("BS", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "BC_BR")                // Balcony railing
                    {
                        if (GetQuestionsExist("BR", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "BC_BIB")                // Balcony Built-In Benches
                    {
                        if (GetQuestionsExist("BIB", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "BC_BST")                // Balcony Staircases
                    {
                        if (GetQuestionsExist("BST", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "BC_BO")                // Balcony Other
                    {
                        if (GetQuestionsExist("BO", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "BGL")
                    {
                        int min;
                        int max;
                        int pIdx = 0;
                        if (ParseIntegerRange(out min, out max,
                             ref pIdx, ref expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == TAG_BELOW_GRADE_USE)
                    {
                        int min;
                        int max;
                        int pIdx = 0;
                        if (ParseIntegerRange(out min, out max,
                             ref pIdx, ref expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "BTH")
                    {
                        if (GetQuestionsExist("BTH", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    break;
                case 'C':
                    if (var == "CC")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("CC", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "CSF")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("CSF", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                case 'E':                    
                    if (var == "EWF")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("EWF", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "ESO")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("ESO", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "EX")
                    {
                        // The four EX codes pass. Any other code shows an error box outside
                        // IsEldaVio builds and returns false. The section test then finds no
                        // section named EX, so the expression is also logged as unknown.
                        switch (expr)
                        {
                            case "IF":
                                trueValue = true;
                                return true;
                            case "SP":
                                trueValue = true;
                                return true;
                            case "UP":
                                trueValue = true;
                                return true;
                            case "P":
                                trueValue = true;
                                return true;
                            default:
                                break;
                        }
                        if (!BuildType.IsEldaVio)
                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER((object)expr, (object)var));
                        return false;
                    }
                    else if (var == "BELRINEX")
                    {
                        if (GetQuestionsExist("BELRINEX", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    break;
                case 'F':
                    if (var == "F")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("F", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "FLM")           // Flat Roof Maximum
                    {
                        // FLM passes for any expression.
                        trueValue = true;
                        return true;
                    }
                    else if (var == "FM")     
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("FM", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "FP")  
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("FP", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "FS")                   // Floor system
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("FS", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                case 'G':
                    if (var == "GBL")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("GBL", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                case 'H':
                    if (var == "HC")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("HC", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                case 'I':
                    if (var == "IWS")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("IWS", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                case 'K':
                    if (var == "KIT")
                    {
                        if (GetQuestionsExist("KIT", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    break;
                case 'P':
                    if (var == "P")							// Stories or height
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }

                        int min;
                        int max;
                        int pIdx = 0;
                        if (ParseIntegerRange(out min, out max,
                             ref pIdx, ref expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "PU")							// Purpose or use
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }

                        if (GetQuestionsExist("PU", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    break;
                case 'Q':
                    if (var == "Q")                         // Quality
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        // Only quality tags from GetQualities with includeBasement false match
                        // here.
                        Questions pQs = GetQualities(false, false);

                        int ecount = pQs.Count;
                        for (int i = 0; i < ecount; ++i)
                        {
                            if (expr == pQs[i].Tag)
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "QSE")  // Question Section edited
                    {
                        // Any existing section tag passes as a QSE expression.
                        int scount = QuestionSectionCount;
                        for (int i = 0; i < scount; ++i)
                        {
                            if (expr == GetQuestionSectionTag(i))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                case 'R':
                    if (var == "RC")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("RC", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "RFS")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("RFS", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    else if (var == "RO")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("RO", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                case 'S':
                    if (var == "SF")
                    {
                        int min;
                        int max;
                        int pIdx = 0;
                        if (ParseIntegerRange(out min, out max,
                             ref pIdx, ref expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "SH")                          // Shape
                    {
                        if (GetQuestionsExist("SH", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "SL")                           // Slope
                    {
                        if (GetQuestionsExist("SL", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (String.Equals(var, "SQU"))
                    {
                        // Only TRUE and FALSE set trueValue, but any expr is reported as handled.
                        // UNF below works the same way.
                        if (expr == "TRUE" || expr == "FALSE")
                        {
                            trueValue = true;
                        }
                        return true;
                    }
                    else if (var == "SSF")
                    {
                        int min;
                        int max;
                        int pIdx = 0;
                        if (ParseIntegerRange(out min, out max,
                             ref pIdx, ref expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    else if (var == "SZ")
                    {
                        // The seismic zone check is done by XVData.IsSeismicZone on expr.
                        if (XVData.IsSeismicZone(expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    break;
                case 'T':
                    if (var == "TC")
                    {
                        // ALL and UNDEFINED pass without a question lookup.
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else if (expr == "UNDEFINED")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("TC", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                case 'U':
                    if (var == "UNF")
                    {
                        if (expr == "TRUE" || expr == "FALSE")
                        {
                            trueValue = true;
                        }
                        return true;
                    }
                    else if (var == "US")
                    {
                        if (GetQuestionsExist("US", expr))
                        {
                            trueValue = true;
                            return true;
                        }
                    }
                    break;
                case 'W':
                    if (var == "WD")
                    {
                        if (expr == "ALL")
                        {
                            trueValue = true;
                            return true;
                        }
                        else
                        {
                            if (GetQuestionsExist("WD", expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                    }
                    break;
                default:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the question section with the given tag has a question with the given tag.
        /// </summary>
        private bool GetQuestionsExist(string sectionTag, string expr)
        {
            // Linear search of the section's questions for an exact tag match. An unknown section
            // tag gives false.
            int sectionIndex = GetQuestionSectionIndex(sectionTag);
            bool trueValue = false;

            if (sectionIndex > -1)
            {
                Questions pQs = GetQuestions(sectionIndex);
                int count = pQs.Count;
                for (int i = 0; i < count; ++i)
                {
                    if (expr == pQs[i].Tag)
                    {
                        trueValue = true;
                    }
                }
            }

            return trueValue;
        }

        public bool TestStructSectionVarForDebugWalkIH(string path, string var, string expr,
            ref bool isPercentage, ref double percentage, ref bool trueValue)
        {
            // Set the index of the sections we are interested in
            int sectionIndex = GetQuestionSectionIndex(var);

            // Treats var as a section tag and expr as one of its question tags. An unknown section
            // gives false without logging, leaving that to the caller.
            if (sectionIndex == -1)
            {
                return false;
            }

            Questions pQs = GetQuestions(sectionIndex);
            int ecount = pQs.Count;
            for (int i = 0; i < ecount; ++i)
            {
                if (expr == pQs[i].Tag)
                {
                    trueValue = true;
                    return true;
                }
            }
            return false;
        }

        public bool ExtractStructItemsForDebugWalkIH(PLItemArray plItems, 
            IHBlockArray dataBlockArray, 
            List<string> unknownVariableArray,
            List<string> incorrectFormatArray,
            List<string> unknownOptionArray)
        {
            // For each block, the aggregate room test yields a percentage, and passing blocks are
            // extracted with roomSize -1 and no room. The first extraction failure returns false;
            // otherwise the result is true.
            bool trueValue = true;

            int nBlocks = dataBlockArray.Count;

            for (int idx = 0; idx < nBlocks; ++idx)
            {
                const int roomSize = -1;
                double percentage = 0.0;
                bool testConditional = TestAggregateRoomConditionalForDebugWalkIH(dataBlockArray[idx].Conditional,
                    ref percentage, dataBlockArray[idx].Path, unknownVariableArray);

                if (testConditional)
                {
                    if (!ExtractItemsFromDataForDebugWalkIH(plItems, dataBlockArray[idx], null,
                    roomSize, percentage,
                incorrectFormatArray, unknownOptionArray))
                    {
                        return false;
                    }
                }
            }
            return trueValue;
        }

        public bool CalculateQuantitiesForDebugWalkIH(PLItemArray plItems, PriceList pl,
            List<string> unableToEvaluateArray, List<string> unableToFindItemArray)
        {
            LogCalcResult("\nCALCULATING QUANTITIES:");
            // Quantities are evaluated with a handler over an empty input tree, so only member
            // values, set to 1 by the walk, feed the expressions.
            int NumStructItems = 0;

            int plItemsCount = plItems.Count;

            ABSymbolTree3Doc pCalculationInputData = new ABSymbolTree3Doc();
            CmcEvalHandler pEvalHandler = new CmcEvalHandler(this, pCalculationInputData);
            // Only calculate room items that are in the structure.
            int i = 0;
            for (; i < plItemsCount; ++i)
            {
                PLItem currentPLItem = plItems[i];
                // Processing stops at the first item with a nonzero RoomID. Structure items must
                // come before room items in plItems for all of them to be checked.
                if (plItems[i].RoomID != 0)
                {
                    break;
                }
                double dEvalResult = 0.0;
                try
                {
                    // An EvaluatorErrorException is logged and listed, and the loop moves on to
                    // the next item.
                    dEvalResult = (double)Evaluator.Calculate(currentPLItem.Calc, pEvalHandler);
                }
                catch (EvaluatorErrorException)
                {
                    // The value of the item count is invalid because it could not be parsed or there
                    // is a pathing issue.  Show the user a message and move on to the next item.
                    string unableToEvaluate = string.Format("*****Unable to evaluate {0} in path {1}",
                        currentPLItem.Calc, currentPLItem.Path);
                    LogCalcResult(unableToEvaluate);
                    unableToEvaluateArray.Add(unableToEvaluate);
                    continue;
                }
                // Quantities are rounded to two places before logging.
                dEvalResult = SysMath.Round(dEvalResult, 2);
                currentPLItem.Qty = dEvalResult;
                LogPLItemString(currentPLItem);

                ++NumStructItems;
                
                string chgAct;
                // An empty action is sent as "+".
                if (string.IsNullOrEmpty(currentPLItem.Act))
                {
                    chgAct = "+";
                }
                else
                {
                    chgAct = currentPLItem.Act;
                }

                // The transfer item is used for its lookup status. A status other than Success is
                // logged and listed, but the loop continues.
                Ixrerio.Busi.Transfer.TransferItemDoc ti = Ixrerio.Busi.Transfer.TransferItemDoc.Create();

                Ixrerio.Busi.Transfer.ErrorStatus status = ti.GetFromPLAsUsedInEstimate(EstData.Xm8State, EstData,
                                                                                     pl, 0, 
                                                                                     currentPLItem.Cat, currentPLItem.Sel, chgAct,
                                                                                     XVITEMFLAGS);

                if (status != Ixrerio.Busi.Transfer.ErrorStatus.Success)
                {
                    string unableToFind = string.Format("Unable to find item {0} {1} {2} in price list",
                        currentPLItem.Cat, currentPLItem.Sel, chgAct);

                    LogCalcResult(unableToFind);
                    unableToFindItemArray.Add(unableToFind);
                }
            }
            LogCalcResult("\nNumber of Structure items = {0}", NumStructItems);
            return true;
        }
        public bool TestAggregateRoomConditionalForDebugWalkIH(string cond, ref double percentage,
            string path, List<string> unknownVariableArray)
        {
            // Splits cond on '|' into alternatives and each alternative on '&'. Each &-part's
            // percentage multiplies into percentage, and the first alternative whose last part
            // passes returns true with that product. If the parts report 50 and 80, the result is
            // 100 × 50/100 × 80/100 = 40. False only when no alternative's last part passes.
            percentage = 100;
            List<string> basement = new List<string>();
            int bcount;
            int start = 0;
            string part;
            while ((bcount = cond.IndexOf('|', start)) != -1)
            {
                part = cond.Substring(start, bcount - start);
                part = part.Trim();
                basement.Add(part);
                start = bcount + 1;
            }
            string temp = cond.Substring(start);
            temp = temp.Trim();
            basement.Add(temp);

            int n = basement.Count;
            // Test every || clause until you get a TRUE
            for (int i = 0; i < n; ++i)
            {
                // percentage restarts at 100 for each alternative, so one alternative's product
                // does not carry into the next.
                percentage = 100;
                bool trueValue = true;
                part = basement[i];
                start = 0;
                double tempPercent = 0.0;
                while ((bcount = part.IndexOf('&', start)) != -1)
                {
                    if (trueValue)
                    {
                        string andpart = part.Substring(start, bcount - start);
                        TestRoomPartForDebugWalkIH(null, 0, andpart, ref tempPercent,
                             path, unknownVariableArray);
                        percentage = percentage * tempPercent / 100;
                    }
                    start = bcount + 1;
                }
                if (trueValue)
                {
                    string lastpart = part.Substring(start);

                    if (TestRoomPartForDebugWalkIH(null, 0, lastpart,
                        ref tempPercent, path, unknownVariableArray))
                    {
                        percentage = percentage * tempPercent / 100;
                        return true;
                    }
                }
            }
            return false;
        }
        
        public bool TestRoomPartForDebugWalkIH(XVRoomDoc pRoom, int roomSize, string part, ref double percentage,
            string path, List<string> unknownVariableArray)
        {            
            string inVar = "";
            List<string> expressions = new List<string>();
            bool isInclude = false;
            bool notComparison = false;
            bool trueValue = false;
            // A part that does not parse passes at 100 percent. Otherwise percentage starts at 0.
            // With a room, TestRoomVarForDebugWalkIH takes each expression first; the debug walk
            // passes null, so each expression goes to the section test, and a false from it fails
            // the part.
            if (!XVData.ParseConditionalPart(part, ref inVar, expressions, ref isInclude))
            {
                percentage = 100;
                return true;
            }
            // Any true condition returns the percentage
            percentage = 0.0;
            for (int i = 0; i < expressions.Count; ++i)
            {
                string expr = expressions[i];
                bool roomResult = false;

                if ((pRoom != null) && (TestRoomVarForDebugWalkIH(pRoom, roomSize, inVar, expr, path, 
                    ref roomResult)))
                {
                    trueValue |= roomResult;
                }
                else if (!(TestRoomSectionVarForDebugWalkIH(pRoom, inVar, expr, ref notComparison, ref percentage,
                    ref trueValue, path, unknownVariableArray)))
                {
                    return false;
                }
            }
            return true;
        }

        public bool TestRoomVarForDebugWalkIH(XVRoomDoc room, int roomSize, string var, string expr, string path, 
            ref bool result)
        {
            // Accepts every room variable: returns true and leaves result unchanged.
            return true;
        }
        public bool TestRoomSectionVarForDebugWalkIH(XVRoomDoc pRoom, string var, string expr,
            ref bool isPercentage, ref double percentage, ref bool trueValue, 
            string path, List<string> unknownVariableArray)
        {
            // Set the index of the sections we are interested in
            int sectionIndex = GetQuestionSectionIndex(var);
            // An unknown section name is logged, listed and treated as true, so the walk continues
            // into the branch.
            if (sectionIndex == -1)
            {
                string unknownVariableMsg = string.Format("Unknown variable {0} in item hierarchy header in path {1}",
                    var, path);
                LogCalcResult(unknownVariableMsg);
                unknownVariableArray.Add(unknownVariableMsg);
                trueValue = true;
                return true;
            }
            // Sections that are not count-style, such as Foundation, set isPercentage.
            if (!(IsQuestionSectionCount(sectionIndex)))
            {
                isPercentage = true;
            }
            // A known section passes too, so the debug walk goes on to check the items it guards.
            return true;
        }

        double CalculatePerimeterBase(double sf, double profile)
        {
            // Treats the per-story footprint as a square: four times the square root of sf /
            // profile, or 0 when CompareDoubles finds profile not positive. For example, 4800 SF
            // over 3 stories is 1600 per story, a side of 40 and a base of 160.
            double perimeterBase = (Math.Sqrt((SysMath.CompareDoubles(profile, 0.0) > 0
                ? sf / profile : (double)(0)))) * 4;
            return perimeterBase;
        }
        
        private double CalculatePerimeter(double sf, double profile, string foundationShape)
        {
            // Applies the shape factor and stores the result with PutPerimeter before returning
            // it, so each call changes Perimeter even when the return value is ignored.
            double perimeter = CalculatePerimeterBase(sf, profile);
            perimeter = EvalPerimeter(perimeter, foundationShape);
            PutPerimeter(perimeter);
            return perimeter;
        }
       
        private double CalculatePerimeterS(double sf, double profile, string foundationShape)
        {
            // Same as CalculatePerimeter but with the S factors, stored through PutPerimeterS.
            double perimeter = CalculatePerimeterBase(sf, profile);
            perimeter = EvalPerimeterS(perimeter, foundationShape);
            PutPerimeterS(perimeter);
            return perimeter;
        }

        static double EvalPerimeter(double perimeter, string foundationShape)
        {
            // Factor per foundation shape tag: empty and R 1.0, L 1.1, T 1.2, U and Z
            // XVData.ACV_FAIR_FACTOR, I 1.6. Any other tag leaves the base unchanged. For example,
            // a base of 160 with L gives 176.
            switch (foundationShape)
            {
                case "":
                case "R":
                    perimeter *= 1.0;
                    break;
                case "L":
                    perimeter *= 1.1;
                    break;
                case "T":
                    perimeter *= 1.2;
                    break;
                case "U":
                case "Z":
                    perimeter *= XVData.ACV_FAIR_FACTOR;
                    break;
                case "I":
                    perimeter *= 1.6;
                    break;
            }
            return perimeter;
        }
        
        static double EvalPerimeterS(double perimeterBase, string foundationShape)
        {
            // Empty and R 1.25, L 1.42, T 1.66, U and Z 2.13, I 2.76; any other tag leaves the
            // base unchanged. For example, a base of 160 gives 200 with R and 265.6 with T.
            switch (foundationShape)
            {
                case "":
                case "R":
                    perimeterBase *= 1.25;
                    break;
                case "L":
                    perimeterBase *= 1.42;
                    break;
                case "T":
                    perimeterBase *= 1.66;
                    break;
                case "U":
                case "Z":
                    perimeterBase *= 2.13;
                    break;
                case "I":
                    perimeterBase *= 2.76;
                    break;
            }
            return perimeterBase;
        }

        /// <summary>
        /// This method retrieves input limits such as for square footage
        /// </summary>
        /// <param name="sectionIdx"> section index for limit requested </param>
        /// <param name="tag"> the tag of the limit</param>
        /// <returns>int value 0 if tag was not found </returns>
        public int GetLimitForQuestion(int sectionIdx, string tag)
        {
            // The range check covers 0 up to the last tag index. Inside it, the first question
            // with an exact tag match supplies its Limit. Out-of-range sections and unknown tags
            // give 0, the same as a limit of 0.
            if (sectionIdx >= 0 && sectionIdx <= (cmcSectionTags.Length - 1))
            {
                Questions pQs = GetQuestions(sectionIdx);
                ABPairSet filter = new ABPairSet();
                CreateSectionFilter(filter, cmcSectionTags[sectionIdx]);
                int count = pQs.Count;
                for (int i = 0; i < count; ++i)
                {
                    Question q = pQs[i];
                    string qTag = q.Tag;
                    if (String.Equals(qTag, tag))
                    {
                        return q.Limit;
                    }
                }
            }
            return 0;
        }

        public void SaveRoofingSquareFootage()
        {
            // Divides TotalSF by stories plus the basement-type foundation share: the B, HB and BB
            // percentages are summed and scaled to a fraction. For example, 9000 SF with profile 2
            // and B 100 gives 9000 / 3 = 3000. A profile of exactly 0 gives 0.
            double roofingSquareFeet;
            double profile = Profile;
            if (profile != 0.0)
            {
                double tSf = TotalSF;
                double basementVal;
                double halfBasementVal;
                double bnkBarnVal;
                GetFoundationValuesForRoofingCalculations(out basementVal, out halfBasementVal, out bnkBarnVal);
                double ar = (basementVal + halfBasementVal + bnkBarnVal) / 100.0;

                roofingSquareFeet = tSf / (profile + ar);
            }
            else
            {
                roofingSquareFeet = 0;
            }


            RoofingSquareFeet = roofingSquareFeet;
        }

        public void GetFoundationValuesForRoofingCalculations(out double basementVal, out double halfBasementVal,
           out double bankBarnVal)
        {
            // Reads the saved Foundation answer for every question from GetQuestions with true and
            // keeps the values for B, HB and BB. Other tags are read but ignored, and tags missing
            // from the section leave 0.
            basementVal = 0.0;
            halfBasementVal = 0.0;
            bankBarnVal = 0.0;

            Questions pQs = GetQuestions((int)XVDataCmc.CmcQuestSection.Foundation, true);
            ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;
            int count = pQs.Count;

            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, cmcSectionTags[(int)CmcQuestSection.Foundation]);

            for (int i = 0; i < count; ++i)
            {
                string pQsTag = pQs[i].Tag;
                ABPair pair = new ABPair(new ABQuestion(pQsTag), new ABAnswer(0));
                pInputData.GetAnswer(filter, pair);
                double tVal = pair.Answer.GetDouble();

                if (pQsTag == "B")
                {
                    basementVal = tVal;
                }
                else if (pQsTag == "HB")
                {
                    halfBasementVal = tVal;
                }
                else if (pQsTag == "BB")
                {
                    bankBarnVal = tVal;
                }
            }
        }

        /// <summary>
        /// This retrieves an ordered dictionary of tags and description from the production configuration
        /// The keys are <i>tag</i> with associated <i>values</i> <i>desc</i>
        /// </summary>
        /// <param name="sectionIndex"> index from these two enums CmcQuestSection or CmcStructVar depending on what is required </param> 
        /// <returns> an ordered dictionary </returns>
        public Dictionary<string, string> GetQuestionSectionTagsAndDescs(int sectionIndex)
        {
            // Keys are question tags. Values are the ReportDesc when it is set, otherwise the
            // Desc, passed through the translator with ProfileCode. An out-of-range index gives an
            // empty dictionary, and a duplicate tag in one section makes Dictionary.Add throw.
            var outVar = new Dictionary<string, string>();
            if (sectionIndex >= 0 && sectionIndex <= (cmcSectionTags.Length - 1))
            {
                Questions pQs = GetQuestions(sectionIndex);
                int count = pQs.Count;
                ABPairSet filter = new ABPairSet();
                CreateSectionFilter(filter, cmcSectionTags[sectionIndex]);
                for (int i = 0; i < count; ++i)
                {
                    Question q = pQs[i];
                    string qTag = q.Tag;
                    string qRptDesc = string.IsNullOrEmpty(q.ReportDesc) ? q.Desc : q.ReportDesc;
                    string newDesc = EstData.Translator.IHEldaVioRealToDisp(qRptDesc, ProfileCode);
                    outVar.Add(qTag, newDesc);
                }
            }
            return outVar;
        }

        /// <summary>
        /// This retrieves a dictionary of tags and limit from the production configuration
        /// The keys are <i>tags</i> with associated <i>values</i> <i>limits</i>
        /// </summary>
        /// <returns>Dictionary </returns>
        public Dictionary<string, int> GetAboveGradeLimits()
        {
            // Maps every purpose question tag to its Limit; Dictionary.Add throws on a duplicate
            // tag.
            Dictionary<string, int> limits = new Dictionary<string,int>();
            Questions pQs = GetQuestions(PUSection);
            int count = pQs.Count;
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, cmcSectionTags[PUSection]);
            for (int i = 0; i < count; ++i)
            {
                Question q = pQs[i];
                limits.Add(q.Tag, q.Limit);
            }
            return limits;
        }

        /// <summary>
        /// Returns the limit of the below grade levels question.
        /// </summary>
        /// <returns></returns>
        public int GetBelowGradeLimit()
        {            
            // Scans all Global questions. If several are tagged BGL the last one's limit is kept,
            // and with none the result is 0.
            int limits = 0;
            Questions pQs = GetQuestions(GBLSection);
            int count = pQs.Count;
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, cmcSectionTags[GBLSection]);
            for (int i = 0; i < count; ++i)
            {
                Question q = pQs[i];
                string qTag = q.Tag;
                if (String.Equals(qTag, "BGL"))
                {
                    limits = q.Limit;
                }
            }
            return limits;
        }

        public void PutProfileFromSFDetail(XVSqFtDetailsDoc newSFDetails, bool isSecondaryOccupancy, XVSecondaryOccupancyDoc secOcc)
        {
            // Derives the story count from the details. For a secondary occupancy it is written to
            // the doc, and nothing happens when secOcc is null; otherwise it becomes the primary
            // profile.
            int newProfile = GetProfileFromSFDetail(newSFDetails);
            if (isSecondaryOccupancy)
            {
                if (secOcc != null)
                {
                    secOcc.Stories = newProfile;
                }
            }
            else
            {
                PutProfile(newProfile);
            }
        }

        public void PutFoundationFromSFDetail(XVSqFtDetailsDoc newSFDetails, bool isSecondaryOccupancy, XVSecondaryOccupancyDoc secOcc)
        {
            int bsmntPerGndLvl, fullBsmntClcdPct, shallowBsmntClcdPct;
            // Gets the basement share of ground level and the full and shallow basement percents
            // from the details. B and HB answers are computed from them, and every other
            // Foundation tag gets 0.
            GetFoundationValuesFromSFDetail(newSFDetails, out bsmntPerGndLvl, out fullBsmntClcdPct, out shallowBsmntClcdPct);

            if (isSecondaryOccupancy)
            {
                if (secOcc != null)
                {
                    // For a secondary occupancy the foundation items are emptied and refilled by
                    // FillStructureInputsAndDefaultsForSecondaryOcc before their percents are set.
                    // The edited flag is true only when there are detail records.
                    secOcc.FoundationItemsInfo.RemoveAll();
                    secOcc.FoundationEdited = false;
                    FillStructureInputsAndDefaultsForSecondaryOcc(secOcc, false, true, false, false);

                    XVQuestionSectionItemInfoDoc itemInfoDoc = secOcc.FoundationItemsInfo.CreateItemInfoDoc();
                    if (secOcc.FoundationItemsInfo.GetFirst(itemInfoDoc))
                    {
                        do
                        {
                            string tag = itemInfoDoc.Tag;
                            int percalcResult = CalcFoundationQuestionValueFromSFDetail(tag, bsmntPerGndLvl,
                                fullBsmntClcdPct, shallowBsmntClcdPct);
                            itemInfoDoc.Percent = percalcResult;
                        } while (secOcc.FoundationItemsInfo.GetNext(itemInfoDoc, itemInfoDoc));
                    }
                    secOcc.FoundationEdited = newSFDetails.Count > 0;
                }
            }
            else
            {

                // For the primary, each Foundation answer is saved and its tag's edited flag
                // follows whether details exist, as does the section flag. An empty detail list
                // therefore marks the section as not edited.
                Questions pQs = GetQuestions((int)XVDataCmc.CmcQuestSection.Foundation);

                ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;

                int count = pQs.Count;

                ABPairSet filter = new ABPairSet();
                CreateSectionFilter(filter, cmcSectionTags[(int)CmcQuestSection.Foundation]);

                for (int idx = 0; idx < count; ++idx)
                {
                    string tag = pQs[idx].Tag;
                    int calcToValue = CalcFoundationQuestionValueFromSFDetail(tag, bsmntPerGndLvl,
                        fullBsmntClcdPct, shallowBsmntClcdPct);
                    
                    ABPair pair = new ABPair(new ABQuestion(tag), new ABAnswer(calcToValue));

                    pInputData.SaveAnswer(filter, pair);
                    PutTagEditedForQuestionSection((int)CmcQuestSection.Foundation, tag, newSFDetails.Count > 0);
                }
                PutQuestionSectionEdited((int)CmcQuestSection.Foundation, newSFDetails.Count > 0);
            }
        }

        static int CalcFoundationQuestionValueFromSFDetail(string tag, int basementPercentOfGroundLevel,
            int fullBasementPct, int shallowBasementPct)
        {
            // B is the basement share of ground level times the full-basement percent, and HB the
            // same with the shallow percent, both rounded to an int percentage. For example, 80
            // and 75 give 0.8 × 0.75 × 100 = 60. Other tags give 0.
            int retVal;

            switch (tag)
            {
                case "B":
                    double basementPerCntOfGrndLvl = (((double)basementPercentOfGroundLevel) / 100);
                    double fullBasementCalced = ((double)fullBasementPct / 100);
                    double valueForDouble = basementPerCntOfGrndLvl * fullBasementCalced * 100;
                    retVal = SysMath.RoundDoubleToInt(valueForDouble);
                    break;
                case "HB":
                    double hBasementPerCntOfGrndLvl = ((double)basementPercentOfGroundLevel / 100);
                    double shallowBasementCalced = ((double)shallowBasementPct / 100);
                    double hValueForDouble = hBasementPerCntOfGrndLvl * shallowBasementCalced * 100;

                    retVal = SysMath.RoundDoubleToInt(hValueForDouble);
                    break;
                default:
                    retVal = 0;
                    break;
            }
            return retVal;
        }

        public void PutBelowGradeLevelsFromSFDetail(XVSqFtDetailsDoc newSFDetails, bool isSecondaryOccupancy, XVSecondaryOccupancyDoc secOcc)
        {
            // For the primary occupancy the level count is simply stored. For a secondary
            // occupancy its Global items are rebuilt, with profile and levels set temporarily from
            // the details. DSW and DP keep their values across the rebuild, BGL gets the new
            // count, and profile, levels and XpertVars are restored.
            int value = GetBelowGradeLevelsFromSFDetail(newSFDetails);

            if (isSecondaryOccupancy)
            {
                if (secOcc != null)
                {
                    // prevData is taken before anything is changed; it is Assign'd back at the
                    // end.
                    ABSymbolTree3Doc prevData = new ABSymbolTree3Doc(EstData.Info.XpertVars);

                    ABSymbolTree3Doc pInputData = EstData.Info.XpertVars;

                    // save so that these values don't get blown away.
                    double saveProfile = Profile;
                    int calcedProfile = GetProfileFromSFDetail(newSFDetails);

                    // Profile and levels are set without notification while the default fill runs.
                    PutProfile(calcedProfile, false);

                    int gblSaveVal = BelowGradeLevels;
                    PutBelowGradeLevels(value, false, false);

                    // Everything based on the answers applied to the Foundation section based on the number 
                    // of below grade levels and the supporting wall information that was executed previously.
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pInputData, secOcc.FoundationItemsInfo, cmcSectionTags[(int)XVDataCmc.CmcQuestSection.Foundation]);

                    // DSW and DP values are read before RemoveAll. A tag that was missing before
                    // the rebuild ends up at 0 afterwards.
                    double depthSquareWallsOld = 0.0;
                    double depthPercentOld = 0.0;
                    XVGBLItemsInfoDoc pGBLItemsInfo = secOcc.GBLItemsInfo;

                    XVQuestionSectionItemInfoDoc pInfoDoc = pGBLItemsInfo.CreateItemInfoDoc();
                    if (pGBLItemsInfo.GetFirst(pInfoDoc))
                    {
                        do
                        {
                            string tag = pInfoDoc.Tag;
                            switch (tag)
                            {
                                case "DSW":
                                    depthSquareWallsOld = pInfoDoc.Percent;
                                    break;
                                case "DP":
                                    depthPercentOld = pInfoDoc.Percent;
                                    break;
                            }
                        } while (pGBLItemsInfo.GetNext(pInfoDoc, pInfoDoc));
                    }

                    // The Global item list is emptied and refilled by the fill routine, whose last
                    // flag is true here.
                    pGBLItemsInfo.RemoveAll();
                    FillStructureInputsAndDefaultsForSecondaryOcc(secOcc, false, false, false, true);

                    XVQuestionSectionItemInfoDoc pItemInfo = pGBLItemsInfo.CreateItemInfoDoc();

                    if (pGBLItemsInfo.GetFirst(pItemInfo))
                    {
                        do
                        {
                            string tag = pItemInfo.Tag;
                            switch (tag)
                            {
                                case "BGL":
                                    pItemInfo.Percent = value;
                                    break;
                                case "DSW":
                                    pItemInfo.Percent = depthSquareWallsOld;
                                    break;
                                case "DP":
                                    pItemInfo.Percent = depthPercentOld;
                                    break;
                            }
                        } while (pGBLItemsInfo.GetNext(pItemInfo, pItemInfo));
                    }

                    // Profile, levels and then XpertVars are put back, so the values set for the
                    // fill do not remain.
                    PutProfile(saveProfile, false);
                    PutBelowGradeLevels(gblSaveVal, false, false);

                    ABSymbolTree3Doc pInputDataRestore = EstData.Info.XpertVars;
                    pInputDataRestore.Assign(prevData);
                }
            }
            else
            {
                PutBelowGradeLevels(value);
            }
        }

        public List<string> GetBelowGradeInclusions()
        {
            // Reads the INCLUDE rule attached to the BGL tag in the input STRUCTURE\GBL blocks and
            // returns its PU entries.
            string inclusionStr = GetBelowGradeInclusionsString();

            string[] inclusionRules = ExplodeIHString(inclusionStr);

            List<string> retVal = ParseIHLine("PU", inclusionRules);
            return retVal;
        }

        public List<string> GetBelowGradeExclusions()
        {
            // Reads the EXCLUDE rule attached to tag B in the input STRUCTURE\F blocks and returns
            // its PU entries.
            string exclusionStr = GetBelowGradeExclusionsString();

            string[] exclusionRules = ExplodeIHString(exclusionStr);

            List<string> retVal = ParseIHLine("PU", exclusionRules);
            return retVal;
        }

        public int GetMinAboveGradeRequired()
        {
            // Returns the first P entry of the BGL inclusion rule that StringToInt accepts, or 0
            // when none does.
            string inclusionStr = GetBelowGradeInclusionsString();
            
            string[] inclusionRules = ExplodeIHString(inclusionStr);

            List<string> asgOutVar1 = ParseIHLine("P", inclusionRules);

            foreach (string s in asgOutVar1)
            {
                int result;
                if (SysConvert.StringToInt(s, out result))
                {
                    return result;                    
                }
            }
            return 0;
        }

        string GetBelowGradeInclusionsString()
        {
            IHBlockArray pDataBlocks = new IHBlockArray();

            // Gathers the input blocks under STRUCTURE and GBL.
            List<string> dataArray = new List<string>{INPUT_ITEM_HIER_BRANCH,"STRUCTURE","GBL"};
            
            GetConditionalDataBlocks(dataArray, pDataBlocks);

            string inclusions = "";
            int nBlocks = pDataBlocks.Count;

            for (int i = 0; i < nBlocks; ++i)
            {
                int pi = 0;
                bool bFirst = true;
                bool ingBGL = false;

                string Command;
                string arg;

                // A block is read only while its first command is TAG BGL. After that, commands
                // are skipped until INCLUDE, whose argument is taken and ends the block. A later
                // matching block overwrites the result, so the last match wins, and an empty
                // string means no match.
                while (ParseCommand(out Command, out arg, ref pi, out bFirst, pDataBlocks[i].Data, "", ""))
                {
                    switch (Command)
                    {
                        case "TAG":
                            if (arg == "BGL")
                                ingBGL = true;
                            break;
                        case "INCLUDE":
                            if (ingBGL)
                            {
                                inclusions = arg;
                                ingBGL = false;
                            }
                            break;
                    }
                    if (ingBGL == false)
                        break;
                }
            }
            return inclusions;
        }

        string GetBelowGradeExclusionsString()
        {
            IHBlockArray pDataBlocks = new IHBlockArray();

            // Gathers the input blocks under STRUCTURE and F.
            List<string> dataArray = new List<string>{INPUT_ITEM_HIER_BRANCH,"STRUCTURE","F"};
            
            GetConditionalDataBlocks(dataArray, pDataBlocks);

            string exclusions = "";
            int nBlocks = pDataBlocks.Count;

            for (int i = 0; i < nBlocks; ++i)
            {
                int pi = 0;
                bool bFirst = true;
                bool ingBGL = false;

                string Command;
                string arg;

                // Same scan as for inclusions, keyed on TAG B and taking the EXCLUDE argument; the
                // last matching block wins.
                while (ParseCommand(out Command, out arg, ref pi, out bFirst, pDataBlocks[i].Data, "", ""))
                {
                    switch (Command)
                    {
                        case "TAG":
                            if (arg == "B")
                                ingBGL = true;
                            break;
                        case "EXCLUDE":
                            if (ingBGL)
                            {
                                exclusions = arg;
                                ingBGL = false;
                            }
                            break;                            
                    }
                    if (ingBGL == false)
                        break;
                }
            }
            return exclusions;
        }

        /// <summary>
        /// Validates to see if the site data points fall withing acceptable limits
        /// If the data does not fall within the limit, that value is removed from the
        /// shared array.
        /// </summary>
        /// <param name="sfDetailDocs"> Shared Array of the SF detail </param>
        /// <param name="aboveGradeLimit"> Proposed limit on Above Grade Levels </param>
        /// <param name="belowGradeLimit"> Proposed limit on Below Grade Levels </param>
        public static void ValidateSFDetails(XVSqFtDetailsDoc sfDetailDocs, int aboveGradeLimit,
            int belowGradeLimit)
        {
            // Counts ground and above-grade records together and below-grade records separately,
            // in collection order. Records past either limit, and records of any other grade type,
            // are removed. With an above-grade limit of 2 and three above-grade records, the third
            // is dropped.
            int aboveGradeCnt = 0;
            int belowGradeCnt = 0;

            var toRemove = new List<XVSqFtDetailDoc>();
            foreach (XVSqFtDetailDoc docItem in sfDetailDocs)
            {
                XVSqFtUtil.GradeType gradeType = XVSqFtUtil.IntToGradeType(docItem.GradeType);
                switch (gradeType)
                {
                    case XVSqFtUtil.GradeType.Ground:
                    case XVSqFtUtil.GradeType.Above:
                        {
                            aboveGradeCnt++;
                            if ((aboveGradeCnt > aboveGradeLimit))
                            {
                                toRemove.Add(docItem);
                            }
                        }
                        break;
                    case XVSqFtUtil.GradeType.Below:
                        {
                            belowGradeCnt++;
                            if (belowGradeCnt > belowGradeLimit)
                            {
                                toRemove.Add(docItem);
                            }
                        }
                        break;
                    default:
                        {
                            toRemove.Add(docItem);
                        }
                        break;
                }                
            }

            // Removing inside the foreach would modify the collection being enumerated, so
            // removals are collected first and applied here.
            foreach (var rmItem in toRemove)
            {
                sfDetailDocs.Remove(rmItem);
            }
            toRemove.Clear();
        }

        public static int CalculateMaxBelowGradeLevels(bool basementAllowed,
            bool belowGradeLevelsAllowed, bool hasMinRequiredAboveGradeLevels, int belowGradeLimit)
        {
            // 0 when basements are not allowed. The full limit when below-grade levels are allowed
            // and the minimum above-grade count is met; otherwise 1. For example, (true, true,
            // false, 3) gives 1.
            int retVal = 0;
            if (basementAllowed)
            {
                if (belowGradeLevelsAllowed && (hasMinRequiredAboveGradeLevels != false))
                {
                    retVal = belowGradeLimit;
                }
                else
                {
                    retVal = 1;
                }
            }
            return retVal;
        }

        private void GatherGeneralConstData()
        {
            // Fills the four general construction values that the GNS and LU conditions read
            // during the calculation.
            _generalConstructionData.TotalSquareFootage = GetTotalSquareFootage();

            int gnsAvgStoryHeight;
            _generalConstructionData.GreatestNumStories = GetGreatestNumberOfStories(out gnsAvgStoryHeight);
            _generalConstructionData.GNSAverageStoryHeight = gnsAvgStoryHeight;
            _generalConstructionData.LargestUseTag = GetLargestUseTag();
        }

        private double GetTotalSquareFootage()
        {
            // tot sf (primary occ)
            double totalSF = TotalSF;

            // Adds to TotalSF the SF of every secondary occupancy at every nesting depth, attached
            // or not. For example, a primary of 10000 and one occupancy of 2000 with a nested use
            // of 500 give 12500.
            XVDoc uwDoc = NewXVDoc;
            XVSecondaryOccupanciesDoc secondaryOccs = uwDoc.SecondaryOccupancies;
            // running tot add secondary occ tot sf
            totalSF += GetTotalSquareFootageForSecondaryOccupancies(secondaryOccs);

            return totalSF;
        }

        private static double GetTotalSquareFootageForSecondaryOccupancies(XVSecondaryOccupanciesDoc secondaryOccupancies)
        {
            // Recursive: each occupancy adds its nested uses first, then its own SF.
            double totalSF = 0;

            XVSecondaryOccupancyDoc pSecOcc = new XVSecondaryOccupancyDoc();
            if (secondaryOccupancies.GetFirst(pSecOcc))
            {
                do
                {
                    totalSF += GetTotalSquareFootageForSecondaryOccupancies(pSecOcc.AdditionalOccupanciesUses);
                    totalSF += pSecOcc.SF;
                } while (secondaryOccupancies.GetNext(pSecOcc, pSecOcc));
            }

            return totalSF;
        }

        private double GetGreatestNumberOfStories(out int gnsAvgStoryHeight)
        {
            // Primary occ stories defaults to greates num 
            // of stories 
            double profile = Profile;
            // Starts with the primary profile and average story height. Only attached top-level
            // occupancies can replace them, and only when CompareDoubles finds their stories
            // strictly greater, so a tie keeps the primary's values. Nested occupancies are not
            // examined.
            gnsAvgStoryHeight = AvgStoryHeight;
            XVDoc pUwDoc = NewXVDoc;
            XVSecondaryOccupanciesDoc pSecondaryOccs = pUwDoc.SecondaryOccupancies;
            XVSecondaryOccupancyDoc secOcc = new XVSecondaryOccupancyDoc();

            // loop through occs until you find one that has greater num stories
            if (pSecondaryOccs.GetFirst(secOcc))
            {
                do
                {
                    // If the occ is not attached, don't look at storie sinceit's not included 
                    // in the valuation's num stories.
                    if (secOcc.Attached)
                    {
                        // if (cur occ num stories > stories)
                        if (SysMath.CompareDoubles(secOcc.Stories, profile) == 1)
                        {
                            profile = secOcc.Stories;
                            gnsAvgStoryHeight = secOcc.AverageStoryHeight;
                        }
                    }
                } while (pSecondaryOccs.GetNext(secOcc, secOcc));
            }

            return profile;
        }

        private string GetLargestUseTag()
        {
            string retVal;

            // Compares the primary TotalSF with the largest occupancy SF found at any depth. The
            // primary wins only when strictly larger, so a tie returns the occupancy's tag. With
            // no occupancies the largest stays 0, so a positive TotalSF returns PurposeOrUse and a
            // TotalSF of 0 returns an empty tag.
            double totalSF = TotalSF;
            double secOccGSF = 0; // gsf of the largest secondary occ
            string secOccTag = string.Empty;
            XVDoc pUwDoc = NewXVDoc;
            GetLargestSecOccInfo(pUwDoc.SecondaryOccupancies, ref secOccGSF, ref secOccTag);

            if (SysMath.CompareDoubles(totalSF, secOccGSF) == 1) // total is larger
            {
                retVal = PurposeOrUse;
            }
            else // sec occ gsf was larger
            {
                retVal = secOccTag;
            }
            return retVal;
        }

        private static void GetLargestSecOccInfo(XVSecondaryOccupanciesDoc secondaryOccupancies, 
            ref double secOccGSF, ref string secOccTag)
        {
            // Depth-first: nested uses are checked before their owner. A later occupancy replaces
            // the current best only when strictly larger, so among equal sizes the first one found
            // is kept.
            XVSecondaryOccupancyDoc pSecOcc = new XVSecondaryOccupancyDoc();
            if (secondaryOccupancies.GetFirst(pSecOcc))
            {
                do
                {
                    GetLargestSecOccInfo(pSecOcc.AdditionalOccupanciesUses, 
                        ref secOccGSF, ref secOccTag);  // recursive call to go down each tier

                    if (SysMath.CompareDoubles(pSecOcc.SF, secOccGSF) == 1) // this occ is larger
                    {
                        secOccGSF = pSecOcc.SF;
                        secOccTag = pSecOcc.PurposeTag;
                    }
                } while (secondaryOccupancies.GetNext(pSecOcc, pSecOcc));
            }
        }
        
        #endregion

    }
}
