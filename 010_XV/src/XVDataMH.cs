/*
 * Values a manufactured home from questionnaire answers kept in the project's XpertVars tree, with
 * each question section reached through a filter built from its short tag. CalculateTotalValuation
 * drives a run. It gathers the structure answers and room answers combined by area, removes old
 * line items, and works out quality points, square footage and perimeter into an XVDataMHCalc. It
 * then evaluates each price-list item formula per room, totals, depreciates and writes the items.
 * The TestStructVar and TestRoomVar overrides answer item-hierarchy conditions during that run.
 * The ForDebugWalkIH methods walk the same hierarchy and log items and conditions they cannot
 * resolve.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using XR = Ixrerio.Data.XVRes;

namespace XV
{
	/// <summary>
	/// Specializes XVData for manufactured homes. The constructor flags the instance with
	/// IsManHome, and question sections are numbered by MhQuestSection, whose order must match
	/// mhSectionTags entry for entry.
	/// </summary>
	public class XVDataMH : XVData
	{
		/// <summary>
		/// The numeric value of each member is used directly as an index into mhSectionTags and
		/// _questionSectionsEdited, so inserting a member shifts every tag after it. Count, 29,
		/// sizes those arrays.
		/// </summary>
		public enum MhQuestSection
		{
			HomeConfiguration,
			Foundation,
			FoundationMaterial,
			PropertySlope,
			FloorCovering,
			InteriorFeatures,
			KitchensAndBaths,
			Exterior,
			HomeSystems,
			DeckFloorCovering,
			DeckRoomFeatures,
			PorchFloorCovering,
			Manufacturer,
			SiteBuildRoofType,
			SiteBuiltProfile,
			SiteBuiltFoundationShape,
			SiteBuiltFoundationType,
			SiteBuiltFoundationMaterial,
			SiteBuiltRoofCovering,
			SiteBuiltExteriorWallFinish,
			SiteBuiltFloorCovering,
			SiteBuiltInteriorWallFinish,
			SiteBuiltRoomFeatures,
			SiteBuiltKitchenAppliances,
			SiteBuiltCountertops,
			SiteBuiltCabinetFeatures,
			SiteBuiltBathroomFeatures,
			FoundationOptions,
			FoundationShape,
			Count
		}

		/// <summary>
		/// UI page sections, parallel to xvMHUISectionTags; Count, 11, bounds _uiSectionValues.
		/// </summary>
		public enum MhUiSection
		{
			Owner,
			InterviewInfo,
			GeneralInfo,
			Foundation,
			Flooring,
			InteriorFeatures,
			KitchensBaths,
			ExteriorFeatures,
			HomeSystems,
			AttachedStruct,
			UserFeatures,
			Count
		}

		/// <summary>
		/// Only YearBuilt is read here, through StructVarYearBuilt.
		/// </summary>
		public enum MhStructVar
		{
			YearBuilt,
			TotalSF,
			Count
		}

		/// <summary>
		/// Foundation construction question tags; GetPercentFoundConstr looks them up in the
		/// Foundation section. When answers are copied to a site-built addition, BLS is stored
		/// under the CS tag (see CopyManufacturedHomeToRoom).
		/// </summary>
		public const String FOUNDATION_TYPE_TAG_NONE = "N";
		public const String FOUNDATION_TYPE_TAG_BASEMENT = "B";
		public const String FOUNDATION_TYPE_TAG_HALF_BASEMENT = "HB";
		public const String FOUNDATION_TYPE_TAG_CONCRETE_SLAB = "CS";
		public const String FOUNDATION_TYPE_TAG_BLOCKED_LEVELED_SKIRTED = "BLS";
		public const String FOUNDATION_TYPE_TAG_CRAWLSPACE = "CR";
		public const String FOUNDATION_TYPE_TAG_PIER = "P";
		public const String FOUNDATION_TYPE_TAG_ELEVATED_POST = "E";
		public const String FOUNDATION_TYPE_TAG_STILTS = "ES";
		public const String FOUNDATION_TYPE_TAG_DEEP_PILINGS = "PIL";

		/// <summary>
		/// Foundation option tags: FIN holds the percent of the basement that is finished, and WO
		/// holds 1 for a walk-out basement, as read by PercentBasementFinished and WalkoutNoSlope.
		/// </summary>
		public const String FOUNDATION_OPTS_FIN_BSMT = "FIN";
		public const String FOUNDATION_OPTS_WALK_OUT_BSMT = "WO";

		/// <summary>
		/// Quality codes returned by StructQuality and compared by the Q condition and by the RQ
		/// check in the debug walk.
		/// </summary>
		public const String QUALITY_TYPE_STANDARD = "ST";
		public const String QUALITY_TYPE_AVERAGE = "A";
		public const String QUALITY_TYPE_HIGH = "H";
		/// <summary>
		/// Inclusive upper point limits used by StructQuality: 0 to 8 points is ST, 9 to 16 is A,
		/// and anything above 16 is H. StructQuality does not read the 28 limit.
		/// </summary>
		public const int XV_MH_STANDARD_UPPER_LIMIT = 8;
		public const int XV_MH_AVERAGE_UPPER_LIMIT = 16;
		public const int XV_MH_HIGH_UPPER_LIMIT = 28;

        /// <summary>
        /// Section tags in MhQuestSection order, one per member: Manufacturer (12) is M,
        /// SiteBuildRoofType (13) is RO, FoundationOptions (27) is FND and FoundationShape (28) is
        /// SHM. The same strings are the variable names tested in item-hierarchy conditions. FM2
        /// and FC2 are separate from FM and FC because lookup compares whole strings.
        /// </summary>
        public static String[] mhSectionTags = new [] { "C","F", "FM", "SL", "FC", "IF", "KB", "E", "HA",
            "DFC", "DRF", "PFC", "M", "RO", "P", "SH", "FT", "FM2", "RC", "EWF", "FC2", "IWF", "RF", "KA", "CVT", "CVF", "BF",
            "FND", "SHM"};

        /// <summary>
        /// Display resource names for the sections HomeConfiguration through PorchFloorCovering, in
        /// enum order; GetQuestionSectionDesc indexes it by section number.
        /// </summary>
        public String[] mhSectionUIResNames = new []
                  {
                XVRS.CONFIGURATION,
                XVRS.FOUNDATION_CONSTRUCTION,
                XVRS.FOUNDATION_MATERIALS,
                XVRS.FOUNDATION_SLOPE,
                XVRS.FLOORING,
                XVRS.INTERIOR_FEATURES,
                XVRS.KITCHENS_AND_BATHS,
                XVRS.EXTERIOR,
                XVRS.SYSTEMS,
                XVRS.DECK_FLOOR_COVERING,
                XVRS.DECK_ROOM_FEATURES,
                XVRS.PORCH_FLOOR_COVERING
                  };

        /// <summary>
        /// One tag per MhUiSection member, in the same order, used to build _uiSectionValues.
        /// </summary>
        private static readonly String[] xvMHUISectionTags =
        {
            "OWNER",
            "INTER",
            "GEN",
            "FND",
            "FLOOR",
            "IFTR",
            "KITCHENS",
            "EFTR",
            "HOME_SYS",
            "ATT",
            "USER"
        };

        /// <summary>
        /// Built once from the UI tags over the range 0 to MhUiSection.Count and shared by every
        /// instance through UISectionValues.
        /// </summary>
        private static readonly XVValues _uiSectionValues = new XVValues(xvMHUISectionTags, 0, (int)MhUiSection.Count);

        protected override XVValues UISectionValues
        {
            get { return _uiSectionValues; }
        }

        /// <summary>
        /// This property and the ones after it expose enum positions as plain ints for callers and
        /// base members that work with section numbers.
        /// </summary>
        public int ConfigQuestionSection
        {
            get { return (int)MhQuestSection.HomeConfiguration; }
        }

        public int ManufacturerQuestionSection
        {
            get { return (int)MhQuestSection.Manufacturer; }
        }

        public override int FoundationShapeQuestionSection
        {
            get { return (int)MhQuestSection.FoundationShape; }
        }

        public int FoundationOptionsQuestionSection
        {
            get { return (int)MhQuestSection.FoundationOptions; }
        }

        public override int QuestionSectionCount
        {
            get { return (int)MhQuestSection.Count; }
        }

        public override int UISectionCount
        {
            get { return (int)MhUiSection.Count; }
        }

        public override int OwnerInfoSectID
        {
            get { return (int)MhUiSection.Owner; }
        }

        public override int InterviewInfoSectID
        {
            get { return (int)MhUiSection.InterviewInfo; }
        }

        /// <summary>
        /// Defaults written into a new deck room by InitializeRoom. The shape value is an index
        /// into xvDataDeckShapes; the height and level count are stored as they are.
        /// </summary>
        internal const int DEFAULT_DECK_SHAPE = 0;
        internal const int DEFAULT_DECK_HEIGHT = 3;
        internal const int DEFAULT_DECK_LEVELS = 1;

        /// <summary>
        /// Scans the Manufacturer section in question order and returns the description of the
        /// first question answered 100, which is the value PutValueForSingleAnswerQuestionSection
        /// stores for the chosen tag. Returns an empty string when no tag is chosen or when the
        /// chosen question has no description, so the result is never null.
        /// </summary>
        [NotNull]
        public string GetManufacturerDesc()
        {
            string s = string.Empty;
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, (int)MhQuestSection.Manufacturer);
            Questions q = GetQuestions((int)MhQuestSection.Manufacturer);
            // i holds the question count and j walks the questions. The loop stops at the first
            // 100 answer even if a later question also holds 100.
            for (int i = q.Count, j = 0; j < i; j++)
            {
                string tag = q[j].Tag;
                ABPair aPair = new ABPair(tag, 0);
                inputData.GetAnswer(filter, aPair);
                int answer = aPair.Answer.GetInt();
                if (answer == 100)
                {
                    string desc = q[j].Desc;
                    if (string.IsNullOrEmpty(desc))
                        break;

                    s = desc;
                    break;
                }
            }
            return s;
        }

        public const int MAX_LEVELS = 2;

        /// <summary>
        /// True when the user supplied the total square footage. CalculateTotalSF then derives room
        /// SF from UserDefinedTotalSF instead of summing room sizes. Persisted under TAG_SF_KNOWN.
        /// </summary>
        private bool _SFKnown;

        /// <summary>
        /// Compared by the C condition in the debug walk. Changed only through PutConfigTag, and
        /// neither ReadFromEstData nor WriteToEstData persists it.
        /// </summary>
        private string _configurationTag = "";

        /// <summary>
        /// One bit per GroupingType value, set by PutRoomTypeEdited. The 64 bits bound which type
        /// values can be recorded.
        /// </summary>
        private readonly BitArray _roomTypesEdited = new BitArray(64);

        /// <summary>
        /// Edited flag per question section, indexed by MhQuestSection. PutQuestionSectionEdited
        /// keeps it in step with the persisted per-tag flag.
        /// </summary>
        private readonly bool[] _questionSectionsEdited = new bool[(int)MhQuestSection.Count];

        private string _loadedConfiguration = "";
        private string _loadedSlope = "";
        /// <summary>
        /// These start at -1, and the two strings above at empty, until a caller assigns them
        /// through the Loaded properties; this class only stores them.
        /// </summary>
        private int _loadedSquareFootage = -1;
        private int _loadedYearBuilt = -1;

        /// <summary>
        /// Tag under which the free-text manufacturer name in _manufacturerOther is read and
        /// written with the standard filter.
        /// </summary>
        public const string TAG_MANUFACTURER_OTHER = "OTHER_MAN";
        public string _manufacturerOther = "";

        /// <summary>
        /// Tags for the four NADA values. ReadFromEstData and WriteToEstData move them to and from
        /// the _nada fields that FinalValuationIsLegal and the NADA condition read.
        /// </summary>
        public const string TAG_NADA_RCV_MH = "NADA_RCV_MH";
        public const string TAG_NADA_ACV_MH = "NADA_ACV_MH";
        public const string TAG_NADA_RCV_ADD_FEAT = "NADA_RCV_ADD_FEAT";
        public const string TAG_NADA_ACV_ADD_FEAT = "NADA_ACV_ADD_FEAT";

        /// <summary>
        /// Creates a non-temporary instance, so the second constructor opens the rooms.
        /// </summary>
        public XVDataMH(EstData estData)
            : this(estData, false)
        {
        }

        /// <summary>
        /// Passes MANUFACTUREDHOME to the base and sets only IsManHome among the kind flags. A
        /// temporary instance skips OpenXVRooms; the question arrays are allocated in both cases.
        /// </summary>
        public XVDataMH(EstData estData, bool temporary)
            : base(estData, "MANUFACTUREDHOME", temporary)
        {
            IsResidential = false;
            IsCommercial = false;
            IsAgricultural = false;
            IsCondoBWI = false;
            IsCondoAB = false;
            IsManHome = true;

            for (int i = 0; i < (int)MhQuestSection.Count; i++)
                _questionSectionsEdited[i] = false;
            if (!temporary)
                OpenXVRooms();
            AllocateQuestionArrays();
        }

        public String ConfigTag
        {
            get { return _configurationTag; }
        }

        public string LoadedConfiguration
        {
            get { return _loadedConfiguration; }
            set { _loadedConfiguration = value; }
        }

        public string LoadedSlope
        {
            get { return _loadedSlope; }
            set { _loadedSlope = value; }
        }

        public int LoadedSquareFootage
        {
            get { return _loadedSquareFootage; }
            set { _loadedSquareFootage = value; }
        }

        public int LoadedYearBuilt
        {
            get { return _loadedYearBuilt; }
            set { _loadedYearBuilt = value; }
        }

        public override int SlopeQuestionSection
        {
            get { return (int)MhQuestSection.PropertySlope; }
        }

        public override int StructVarYearBuilt
        {
            get { return (int)MhStructVar.YearBuilt; }
        }

        public bool SFKnown
        {
            get { return _SFKnown; }
        }

        /// <summary>
        /// True only when the WO option holds exactly 1. Setting writes 1 or 0 through
        /// PutFoundationOptionValue, which raises change notifications only when the stored value
        /// differs.
        /// </summary>
        public bool WalkoutNoSlope
        {
            get
            {
                return (GetFoundationOptionValue(FOUNDATION_OPTS_WALK_OUT_BSMT) == 1);
            }
            set
            {
                PutFoundationOptionValue(FOUNDATION_OPTS_WALK_OUT_BSMT,
                    value ? 1 : 0);
            }
        }

        /// <summary>
        /// Stored as the FIN foundation option. GatherStructureInfo divides it by 100, so 40
        /// becomes a FinBaseFrac of 0.4.
        /// </summary>
        public int PercentBasementFinished
        {
            get
            {
                return (GetFoundationOptionValue(FOUNDATION_OPTS_FIN_BSMT));
            }
            set
            {
                PutFoundationOptionValue(FOUNDATION_OPTS_FIN_BSMT,
                    value);
            }
        }

        public override XVValues RoomVars
        {
            get { return _roomVars; }
        }

        public override string RoofType
        {
            get { return ""; }
            set { }
        }

        /// <summary>
        /// Recomputes the code from the quality points on every read instead of caching it. For
        /// example, 12 points exceed the standard limit of 8 but not the average limit of 16, so A
        /// is returned; 17 points give H.
        /// </summary>
        public virtual string StructQuality
        {
            get
            {
                int qualityPoints = GetNumQualityPoints();
                if (qualityPoints <= XV_MH_STANDARD_UPPER_LIMIT)
                {
                    return QUALITY_TYPE_STANDARD;
                }
                if (qualityPoints <= XV_MH_AVERAGE_UPPER_LIMIT)
                {
                    return QUALITY_TYPE_AVERAGE;
                }
                return QUALITY_TYPE_HIGH;
            }
        }

        /*--------------Question Section Methods----------------------------*/
        public override String GetQuestionSectionTag(int index)
        {
            // Negative indices, such as the -1 returned by a failed GetQuestionSectionIndex, give
            // an empty tag. Callers must keep the index below Count.
            if (index > -1)
                return mhSectionTags[index];
            return "";
        }

        public override String GetQuestionSectionDesc(int index)
        {
            if (index > -1)
                return mhSectionUIResNames[index];
            return "";
        }

        public override bool GetQuestionSectionEdited(int index)
        {
            // A negative index reads as not edited, without touching the array.
            return index > -1 && _questionSectionsEdited[index];
        }

        /// <summary>
        /// Linear search over the Count tags with exact, case-sensitive comparison; returns -1 when
        /// nothing matches. For example, FM gives 2 and FM2 gives 17, while fm gives -1.
        /// </summary>
        public override int GetQuestionSectionIndex(String tag)
        {
            int index = -1;
            for (int i = 0; i < (int)MhQuestSection.Count; i++)
            {
                if (mhSectionTags[i] == tag)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Same lookup as GetQuestionSectionTag but without the negative-index check, so qs must be
        /// a valid section number.
        /// </summary>
        public override string GetTagForQuestionSection(int qs)
        {
            return (mhSectionTags[qs]);
        }

        /// <summary>
        /// These sections hold quantities rather than percentages. FillInputDataFromMRIArray adds
        /// their answers across rooms instead of weighting them by area, and the debug walk does
        /// not mark them as percentages.
        /// </summary>
        public override bool IsQuestionSectionCount(int qs)
        {
            switch (qs)
            {
                case (int)MhQuestSection.DeckRoomFeatures:
                case (int)MhQuestSection.SiteBuiltRoomFeatures:
                case (int)MhQuestSection.SiteBuiltKitchenAppliances:
                case (int)MhQuestSection.SiteBuiltCabinetFeatures:
                case (int)MhQuestSection.SiteBuiltBathroomFeatures:
                    return (true);
                default:
                    return (false);
            }
        }

        /*----------------------End Question Sections------------------------*/

        protected override bool DoesQuestionSectionApply(int qs, XVRoomDoc pRoom)
        {
            // grpType stays 0 when no room is given. Every room case below also checks pRoom for
            // null, so that 0 is never compared.
            GroupingType grpType = 0;
            if (pRoom != null)
                grpType = pRoom.Type;

            // Structure-level sections apply only when no room is given. Room sections apply only
            // to rooms of the matching type: countertops and cabinets to kitchens and bathrooms,
            // appliances to kitchens only. Sections not listed, such as FloorCovering or
            // HomeSystems, never apply through this method.
            switch ((MhQuestSection)qs)
            {
                case MhQuestSection.HomeConfiguration:
                case MhQuestSection.Foundation:
                case MhQuestSection.FoundationMaterial:
                case MhQuestSection.PropertySlope:
                case MhQuestSection.Manufacturer:
                case MhQuestSection.FoundationOptions:
                case MhQuestSection.FoundationShape:
                    return (pRoom == null);
                case MhQuestSection.SiteBuildRoofType:
                case MhQuestSection.SiteBuiltProfile:
                case MhQuestSection.SiteBuiltFoundationShape:
                case MhQuestSection.SiteBuiltFoundationType:
                case MhQuestSection.SiteBuiltFoundationMaterial:
                case MhQuestSection.SiteBuiltRoofCovering:
                case MhQuestSection.SiteBuiltExteriorWallFinish:
                case MhQuestSection.SiteBuiltFloorCovering:
                case MhQuestSection.SiteBuiltInteriorWallFinish:
                case MhQuestSection.SiteBuiltRoomFeatures:
                    return pRoom != null && GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grpType);
                case MhQuestSection.SiteBuiltCountertops:
                case MhQuestSection.SiteBuiltCabinetFeatures:
                    return pRoom != null && (grpType == GroupingType.Bathroom || grpType == GroupingType.Kitchen);
                case MhQuestSection.SiteBuiltBathroomFeatures:
                    return pRoom != null && grpType == GroupingType.Bathroom;
                case MhQuestSection.SiteBuiltKitchenAppliances:
                    return pRoom != null && grpType == GroupingType.Kitchen;
                case MhQuestSection.DeckFloorCovering:
                case MhQuestSection.DeckRoomFeatures:
                    return pRoom != null && grpType == GroupingType.Deck;
                case MhQuestSection.PorchFloorCovering:
                    return pRoom != null && grpType == GroupingType.Porch;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Creates the room collection once and roots it at the project's root group. The result
        /// tells whether the rooms were already open: true when nothing was done, false right after
        /// creating them.
        /// </summary>
        public bool OpenXVRooms()
        {
            if (_pXVRooms != null) return true;
            _pXVRooms = new XVRoomsDoc(this);
            _pXVRooms.SetGroupingRoot(((ProjectDoc)EstData).RootGroup);
            return false;
        }

        public void DeleteRoom(int grpID)
        {
            EstData.DeleteGroup(grpID);
        }

        /// <summary>
        /// Returns null when the file yields no estimate data. Otherwise it builds a non-temporary
        /// instance, so rooms are opened, and loads the stored answers with ReadFromEstData without
        /// checking that call's result.
        /// </summary>
        public static XVDataMH CreateFromCompressedFile(String fileName, IXm8State xm8State)
        {
            EstData estData = CreateEstDataFromFile(fileName, xm8State);
            if (estData == null)
                return null;
            XVDataMH xvData = new XVDataMH(estData);
            xvData.ReadFromEstData();
            return xvData;
        }

        /// <summary>
        /// The current year from XWDateTime minus five; if the clock is in year N, this returns N
        /// minus 5. InitializeRoom applies the same rule to site-built additions.
        /// </summary>
        public int InitialDefaultYearBuilt
        {
            get
            {
                var xacTime = new XWDateTime(true);
                return xacTime.Year - 5;
            }
        }

        protected override bool RequiredToSeeSection(int section)
        {
            return false;
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so pInfoStr lists all
        /// problems, one per line. pInfoStr is assigned even when the valuation is valid, in which
        /// case it is empty. The price list parameter is not read.
        /// </summary>
        public override bool FinalValuationIsLegal(PriceList pl, ref String pInfoStr)
        {
            String infoStr = "";
            bool isValid = true;

            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            if ((((ProjectDoc)EstData).PLCode.Length == 0))
            {
                infoStr = infoStr + XVRS.NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT;
                infoStr = infoStr + "\n";
                isValid = false;
            }

            if (!ValidateAdminInfo(ref infoStr))
                isValid = false;

            if ((YearBuilt < XV_MIN_YEAR))
            {
                infoStr += XVRS.THE_YEAR_THE_HOME_WAS_BUILT_IS_LESS_THAN_0(XV_MIN_YEAR);
                infoStr += "\n";
                isValid = false;
            }

            // Square footage passes the first test if a non-zero total was entered or the NADA
            // replacement value is positive. When it passes, the additions' total SF must not
            // exceed UserDefinedTotalSF: for example, 1,300 SF of additions against 1,200 entered
            // fails.
            if ((UserDefinedTotalSF == 0 && SysMath.CompareDoubles(NadaRCV_MH, 0) <= 0))
            {
                infoStr = infoStr + XVRS.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT;
                infoStr = infoStr + "\n";
                isValid = false;
            }
            else if ((NewXVDoc.Additions.TotalSF > UserDefinedTotalSF))
            {
                    infoStr = infoStr + XVRS.TOTAL_SQUARE_FOOTAGE_LESS_THAN_ADDITIONS_TOTAL_SQUARE_FOOTAGEDOT;
                    infoStr = infoStr + "\n";
                    isValid = false;
            }

            // Fails when ValidateSection rejects the Foundation section; the failure is reported
            // as construction percentages that do not add to 100.
            if ((!ValidateSection(inputData, (int)MhQuestSection.Foundation, GetQuestionSectionTag((int)MhQuestSection.Foundation), false, false)))
            {
                infoStr = infoStr + XVRS.FOUNDATION_CONSTRUCTION_DO_NOT_ADD_TO_100PERCENTDOT;
                infoStr = infoStr + "\n";
                isValid = false;
            }

            // Wall materials are checked only when some of the foundation is basement or
            // crawlspace. A foundation answered entirely as P skips this check.
            if ((GetPercentFoundConstr(FOUNDATION_TYPE_TAG_BASEMENT) > 0 || GetPercentFoundConstr(FOUNDATION_TYPE_TAG_CRAWLSPACE) > 0))
            {
                if ((!ValidateSection(inputData, (int)MhQuestSection.FoundationMaterial, GetQuestionSectionTag((int)MhQuestSection.FoundationMaterial), false, false)))
                {
                    infoStr = infoStr + XVRS.FOUNDATION_WALL_DO_NOT_ADD_UP_TO_100PERCENTDOT;
                    infoStr = infoStr + "\n";
                    isValid = false;
                }
            }

            // The foundation shape must be selected and must not be NS.
            var tag = this.GetTagForSingleAnswerQuestionSection(FoundationShapeQuestionSection);
            if (tag == "NS" || tag.Length == 0)
            {
                infoStr += XVRS.THE_FOUNDATION_SHAPE_HAS_NOT_BEEN_SELECTEDDOT + "\n";
                isValid = false;
            }

            pInfoStr = infoStr;
            return isValid;
        }

        /// <summary>
        /// Throws for the IsEldaVio build; otherwise completion uses the same checks as the final
        /// valuation.
        /// </summary>
        public override bool ValuationIsLegalForCompletion(PriceList pl, ref String pInfoStr)
        {
            if (BuildType.IsEldaVio)
                throw new InvalidOperationException("");
            return FinalValuationIsLegal(pl, ref pInfoStr);
        }

        public override bool ValidateQuestionSection(
            int questionSection,
            XVSecondaryOccupancyDoc occDoc)
        {
            return false;
        }

        /// <summary>
        /// Updates the in-memory flag and the persisted, tagged flag together. qs indexes the array
        /// directly, so it must be a valid section number.
        /// </summary>
        public override void PutQuestionSectionEdited(int qs, bool value)
        {
            _questionSectionsEdited[qs] = value;
            PutQuestionSectionEdited(value, GetQuestionSectionTag(qs));
        }

        /// <summary>
        /// Notifies and marks the final result for refresh only when the flag actually changes.
        /// Always returns false.
        /// </summary>
        public bool PutSFKnown(bool v)
        {
            if ((_SFKnown != v))
            {
                _SFKnown = v;
                CommunicationInstance.Changed();
                PutFinalNeedsRefresh();
            }
            return false;
        }

        /// <summary>
        /// Throws for the IsEldaVio build. Otherwise it sets cancelled to false and returns true
        /// without comparing anything, leaving both ref flags as they were.
        /// </summary>
        public override bool CompareSettings(IWindowHandle parentWin, out bool cancelled, ref bool startupModeChanged, ref bool startupModeIsNowInterview)
        {
            if (BuildType.IsEldaVio)
                throw new InvalidOperationException("");

            cancelled = false;

            return true;
        }

        /// <summary>
        /// Copies each ManHome setting from the XV document into settings. WriteSettings does the
        /// same copy in the other direction, so a field added to one must also be added to the
        /// other.
        /// </summary>
        protected override void ReadSettings(XTSettingsDoc settings)
        {
            XVDoc xvDoc = NewXVDoc;
            XTSettingsDoc source = xvDoc.XTSettings;

            settings.ManHomeUseACV = source.ManHomeUseACV;
            settings.ManHomeUseComponentBased = source.ManHomeUseComponentBased;
            settings.ManHomeUseStraightLine = source.ManHomeUseStraightLine;
            settings.ManHomeUseCondition = source.ManHomeUseCondition;
            settings.ManHomeUseEffectiveAge = source.ManHomeUseEffectiveAge;
            settings.ManHomeUsePercentageACV = source.ManHomeUsePercentageACV;
            settings.ManHomeMaximumDepreciationPercentage = source.ManHomeMaximumDepreciationPercentage;
            settings.ManHomeUseArchitectFees = source.ManHomeUseArchitectFees;

            settings.ManHomeUseFlatDollarAmount = source.ManHomeUseFlatDollarAmount;
            settings.ManHomeFlatDollarAmount = source.ManHomeFlatDollarAmount;
            settings.ManHomeUsePercentageRate = source.ManHomeUsePercentageRate;
            settings.ManHomePercentageRate = source.ManHomePercentageRate;
            settings.ManHomeUseSFRate = source.ManHomeUseSFRate;
            settings.ManHomeSFRate = source.ManHomeSFRate;

            // For the IsEldaVio build, the maximum depreciation percentage is also pushed into the
            // project parameters.
            if (BuildType.IsEldaVio)
                ((ProjectDoc)EstData).Prm.MaxDepPercent = settings.ManHomeMaximumDepreciationPercentage;
        }

        protected override void WriteSettings(XTSettingsDoc settings)
        {
            XVDoc xvDoc = NewXVDoc;
            XTSettingsDoc dest = xvDoc.XTSettings;

            dest.ManHomeUseACV = settings.ManHomeUseACV;
            dest.ManHomeUseComponentBased = settings.ManHomeUseComponentBased;
            dest.ManHomeUseStraightLine = settings.ManHomeUseStraightLine;
            dest.ManHomeUseCondition = settings.ManHomeUseCondition;
            dest.ManHomeUseEffectiveAge = settings.ManHomeUseEffectiveAge;
            dest.ManHomeUsePercentageACV = settings.ManHomeUsePercentageACV;
            dest.ManHomeMaximumDepreciationPercentage = settings.ManHomeMaximumDepreciationPercentage;
            dest.ManHomeUseArchitectFees = settings.ManHomeUseArchitectFees;

            dest.ManHomeUseFlatDollarAmount = settings.ManHomeUseFlatDollarAmount;
            dest.ManHomeFlatDollarAmount = settings.ManHomeFlatDollarAmount;
            dest.ManHomeUsePercentageRate = settings.ManHomeUsePercentageRate;
            dest.ManHomePercentageRate = settings.ManHomePercentageRate;
            dest.ManHomeUseSFRate = settings.ManHomeUseSFRate;
            dest.ManHomeSFRate = settings.ManHomeSFRate;
        }

        /// <summary>
        /// Throws for the IsEldaVio build. Otherwise it loads the Xm8State settings as both the
        /// current and the original settings, then flags the document changed.
        /// </summary>
        public override void GetNewSettings(Boolean newValuation)
        {
            if (BuildType.IsEldaVio)
                throw new InvalidOperationException("");
            XTSettingsDoc tempSettings = EstData.Xm8State.XTSettings;

            PutSettings(tempSettings);
            PutOrigSettings(EstData.Xm8State.XTSettings);

            CommunicationInstance.Changed();
        }

        /// <summary>
        /// Turns a section number into its tag and builds the answer filter with the static base
        /// method. Section answers in this class are read and written through such a filter.
        /// </summary>
        public void CreateSectionFilter(ABPairSet filter, int sect)
        {
            XVData.CreateSectionFilter(filter, mhSectionTags[sect]);
        }

        /// <summary>
        /// Sums only the five quality sections; foundation, slope and room sections add nothing.
        /// StructQuality compares this total against the upper limits.
        /// </summary>
        public int GetNumQualityPoints()
        {
            int points = 0;
            points += GetNumQualityPointsForSection((int)MhQuestSection.FloorCovering);
            points += GetNumQualityPointsForSection((int)MhQuestSection.InteriorFeatures);
            points += GetNumQualityPointsForSection((int)MhQuestSection.KitchensAndBaths);
            points += GetNumQualityPointsForSection((int)MhQuestSection.Exterior);
            points += GetNumQualityPointsForSection((int)MhQuestSection.HomeSystems);
            return points;
        }

        /// <summary>
        /// Adds a question's Points whenever its answer is positive, whatever its size. For
        /// example, questions worth 2, 3 and 5 answered 1, 0 and 100 give 2 + 5 = 7.
        /// </summary>
        public int GetNumQualityPointsForSection(int sectionID)
        {
            Questions questions = GetQuestions(sectionID);
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int nQuestion = questions.Count; // total number of questions
            CreateSectionFilter(filter, sectionID); // get room questions
            int numQualityPoints = 0;

            for (int i = 0; i < nQuestion; i++)
            {
                String tag = questions[i].Tag;
                int points = questions[i].Points;
                ABPair aPair = new ABPair(tag, 0);
                inputData.GetAnswer(filter, aPair);
                int answer = aPair.Answer.GetInt();

                if (answer > 0)
                {
                    numQualityPoints += points;
                }
            }

            return numQualityPoints;
        }

        /// <summary>
        /// Returns the stored percentage only when foundConstr is a question tag of the Foundation
        /// section; an unknown tag gives 0 without reading the tree. For example, B answered 60
        /// returns 60.
        /// </summary>
        public int GetPercentFoundConstr(String foundConstr)
        {
            Questions questions = GetQuestions((int)MhQuestSection.Foundation);
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int nQuestion = questions.Count; // total number of questions
            CreateSectionFilter(filter, (int)MhQuestSection.Foundation); // get Foundation questions

            for (int i = 0; i < nQuestion; i++)
            {
                String tag = questions[i].Tag;
                if (tag == foundConstr)
                {
                    ABPair aPair = new ABPair(tag, 0);
                    inputData.GetAnswer(filter, aPair);
                    return aPair.Answer.GetInt();
                }
            }

            return 0;
        }

        /// <summary>
        /// Same lookup as GetPercentFoundConstr, but over the FoundationMaterial section; the FM
        /// condition uses it.
        /// </summary>
        public int GetPercentFoundWallMat(String foundMatl)
        {
            Questions questions = GetQuestions((int)MhQuestSection.FoundationMaterial);
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int nQuestion = questions.Count; // total number of questions
            CreateSectionFilter(filter, (int)MhQuestSection.FoundationMaterial); // get Foundation questions

            for (int i = 0; i < nQuestion; i++)
            {
                String tag = questions[i].Tag;
                if (tag == foundMatl)
                {
                    ABPair aPair = new ABPair(tag, 0);
                    inputData.GetAnswer(filter, aPair);
                    return aPair.Answer.GetInt();
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the stored integer for a foundation option tag, or 0 when the tag is not a
        /// FoundationOptions question. WalkoutNoSlope and PercentBasementFinished both read through
        /// here.
        /// </summary>
        public int GetFoundationOptionValue(String fndOption)
        {
            Questions questions = GetQuestions((int)MhQuestSection.FoundationOptions);
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int size = questions.Count; // total number of questions
            CreateSectionFilter(filter, (int)MhQuestSection.FoundationOptions); // get Foundation questions

            for (int i = 0; i < size; i++)
            {
                String tag = questions[i].Tag;
                if (string.Equals(tag, fndOption))
                {
                    ABPair aPair = new ABPair(fndOption, 0);
                    inputData.GetAnswer(filter, aPair);
                    return aPair.Answer.GetInt();
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads the group's HH variable and converts it to a double; when the variable is absent,
        /// the height defaults to 8. FillDimensioningVars passes the result on as HH.
        /// </summary>
        public override double GetRoomHeight(int grpID)
        {
            object save;
            double roomHeight = 8;
            if ((EstData.GetVariableValueForGrp(grpID, 0, "HH", out save, false)))
            {
                roomHeight = Convert.ToDouble(save);
            }
            return (roomHeight);
        }

        /// <summary>
        /// Notifications go out only when the tag actually changes and setChanged is true; an
        /// unchanged tag does nothing.
        /// </summary>
        public void PutConfigTag(String configTag, bool setChanged)
        {
            if ((_configurationTag != configTag))
            {
                _configurationTag = configTag;
                if (setChanged)
                {
                    CommunicationInstance.Changed();
                    PutFinalNeedsRefresh();
                }
            }
        }

        /// <summary>
        /// Makes tagToSave the single chosen answer: it gets 100 and every other question in the
        /// section gets 0, which GetManufacturerDesc and similar readers treat as the selection.
        /// The section is marked edited and changes are signalled only when tagToSave did not
        /// already hold 100. A tag that is not a question zeroes the whole section with no
        /// notification.
        /// </summary>
        public void PutValueForSingleAnswerQuestionSection(int sectionID, [NotNull] String tagToSave)
        {
            Questions questions = GetQuestions(sectionID);
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int nQuestion = questions.Count; // total number of questions
            CreateSectionFilter(filter, sectionID); // get room questions

            for (int i = 0; i < nQuestion; i++)
            {
                String tag = questions[i].Tag;
                if (tag == tagToSave)
                {
                    // Get answer
                    ABPair aPair = new ABPair(tag, 0);
                    inputData.GetAnswer(filter, aPair);

                    var answer = aPair.Answer.GetInt();

                    // Written before the comparison below, so the stored value is 100 whether or
                    // not it changed.
                    ABPair aPairPut = new ABPair(tag, 100);
                    inputData.SaveAnswer(filter, aPairPut);

                    if (answer != 100)
                    {
                        // Set edited to true
                        PutQuestionSectionEdited(sectionID, true);
                        // Communicate
                        CommunicationInstance.Changed();
                        PutFinalNeedsRefresh();
                    }
                } else
                {
                    ABPair aPair = new ABPair(tag, 0);
                    inputData.SaveAnswer(filter, aPair);
                }
            }
        }

        public override void PutUserDefinedFeaturesSectionSeen(bool value)
        {
            PutUISectionSeen((int)MhUiSection.UserFeatures, value);
        }

        /// <summary>
        /// Reads the old value first so that edited flags and notifications follow only a real
        /// change; writing the same value again saves it but signals nothing. On a change, both the
        /// section and the single tag are flagged edited.
        /// </summary>
        public void PutFoundationOptionValue([NotNull] String tag,
            int value)
        {
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, (int)MhQuestSection.FoundationOptions);

            //put value
            var pAnswer = new ABPair(tag, 0);
            inputData.GetAnswer(filter, pAnswer);
            int oldValue = pAnswer.Answer.GetInt();

            var pAnswerNew = new ABPair(tag, value);
            inputData.SaveAnswer(filter, pAnswerNew);

            if (oldValue != value)
            {
                // Set edited to true
                PutQuestionSectionEdited((int)MhQuestSection.FoundationOptions, true);
                PutTagEditedForQuestionSection((int)MhQuestSection.FoundationOptions,
                    tag, true);
                // Communicate
                CommunicationInstance.Changed();
                PutFinalNeedsRefresh();
            }
        }

/*
*    calculation methods
*/

        protected override double EvaluateValueExpression(string value)
        {
            return 0;
        }

        /// <summary>
        /// The enum's integer value indexes the BitArray, so it must be below 64.
        /// </summary>
        public void PutRoomTypeEdited(GroupingType grpType, bool value)
        {
            _roomTypesEdited[(int) grpType] = value;
        }

        /// <summary>
        /// Reads the base fields first and returns false if that fails, then the manufactured-home
        /// fields. The tags match those WriteToEstData writes.
        /// </summary>
        public override bool ReadFromEstData()
        {
            ABSymbolTree3Doc pIn = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = GetStandardFilter();

            if ((!base.ReadFromEstData()))
            {
                return false;
            }

            // tmpInt is reset before each integer read so that an earlier value cannot carry over
            // if the read leaves the ref as it was.
            int tmpInt = 0;
            ReadInt(pIn, filter, TAG_YEAR_BUILT, ref tmpInt);
            PutYearBuilt(tmpInt, false);

            ReadBool(pIn, filter, TAG_SF_KNOWN, ref _SFKnown);

            ReadDouble(pIn, filter, TAG_NADA_RCV_MH, ref _nadaRCV_MH);
            ReadDouble(pIn, filter, TAG_NADA_ACV_MH, ref _nadaACV_MH);
            ReadDouble(pIn, filter, TAG_NADA_RCV_ADD_FEAT, ref _nadaRCV_AddFeat);
            ReadDouble(pIn, filter, TAG_NADA_ACV_ADD_FEAT, ref _nadaACV_AddFeat);

            tmpInt = 0;
            ReadInt(pIn, filter, TAG_USER_TOTAL_SF, ref tmpInt);
            PutUserDefinedTotalSF(tmpInt, false);
            ReadString(pIn, filter, TAG_MANUFACTURER_OTHER, ref _manufacturerOther);
            tmpInt = 0;
            ReadInt(pIn, filter, TAG_CURRENT_PAGE, ref tmpInt);
            CurrentPage = tmpInt;
            return (true);
        }

        /// <summary>
        /// Mirror of ReadFromEstData: base fields first, then the same tags with the standard
        /// filter.
        /// </summary>
        public override void WriteToEstData()
        {
            ABSymbolTree3Doc pIn = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = GetStandardFilter();

            base.WriteToEstData();
            WriteInt(pIn, filter, TAG_CURRENT_PAGE, CurrentPage);

            WriteInt(pIn, filter, TAG_YEAR_BUILT, YearBuilt);
            WriteBool(pIn, filter, TAG_SF_KNOWN, _SFKnown);
            WriteInt(pIn, filter, TAG_USER_TOTAL_SF, UserDefinedTotalSF);
            WriteString(pIn, filter, TAG_MANUFACTURER_OTHER, _manufacturerOther);

            WriteDouble(pIn, filter, TAG_NADA_RCV_MH, _nadaRCV_MH);
            WriteDouble(pIn, filter, TAG_NADA_ACV_MH, _nadaACV_MH);
            WriteDouble(pIn, filter, TAG_NADA_RCV_ADD_FEAT, _nadaRCV_AddFeat);
            WriteDouble(pIn, filter, TAG_NADA_ACV_ADD_FEAT, _nadaACV_AddFeat);
        }

        /// <summary>
        /// Both short overloads pass fillInputDataBlocks true and resetCachedRoomInputData false;
        /// the long overload does the work.
        /// </summary>
        public override bool InitializeRoom(XVRoomDoc pRoom, bool thruDefaultAdd)
        {
            return InitializeRoom(pRoom, thruDefaultAdd, true, false);
        }
        public override bool InitializeRoom(XVRoomDoc pRoom)
        {
            return InitializeRoom(pRoom, false, true, false);
        }
        /// <summary>
        /// Runs the base initialisation, returns false for a room owned by another XVData, and
        /// returns true without defaults for types IsAllowedGrpType refuses. It then picks a size
        /// index from the measured area and writes per-type default answers into the room's own
        /// XpertVars. fillInputDataBlocks and resetCachedRoomInputData are not read here.
        /// </summary>
        public override bool InitializeRoom([NotNull] XVRoomDoc pRoom, bool thruDefaultAdd, bool fillInputDataBlocks, bool resetCachedRoomInputData)
        {
            base.InitializeRoom(pRoom, false);

            var grpType = pRoom.Type;
            if ((pRoom.XVRooms.XVData != this))
                return false;

            if ((!IsAllowedGrpType((int)pRoom.Type)))
                return true;

            // A room added through the default path keeps its size; any other room gets a size
            // chosen from the area of its dimensions.
            if (!thruDefaultAdd)
            {
                DimDoc dim = pRoom.Dim;
                DimVarsSumDoc dimVarsSum = dim.DimVarsSum;
                double area;
                dimVarsSum.GetF(out area);
                if ((area == 0))
                {
                    pRoom.RoomSize = pRoom.RoomSizeValues.DefaultIndex;
                }
                else
                {
                    int i;
                    // Takes the first size whose SF limit is at least the area, falling back to
                    // the last size. With limits 100, 200 and 300, an area of 150 gives index 1,
                    // and 500 passes both tested limits and gives index 2. An area of 0 uses the
                    // default index instead.
                    for (i = 0; i < (pRoom.RoomSizeValues.Count - 1); i++)
                    {
                        int testArea = xvRoomSizes[(int) grpType].size[i].SF;
                        if ((area <= testArea))
                            break;
                    }
                    pRoom.RoomSize = i;
                }
            }

            if (grpType == GroupingType.Garage)
                pRoom.GarageSubtype = xvDataGarageSubTypeTags[0];

            if ((grpType == GroupingType.Deck))
            {
                pRoom.DeckShape = xvDataDeckShapes[DEFAULT_DECK_SHAPE];
                pRoom.DeckHeight = DEFAULT_DECK_HEIGHT;
                pRoom.DeckLevels = DEFAULT_DECK_LEVELS;
            }

            if (grpType == GroupingType.SunroomIntegral
                || grpType == GroupingType.SunroomAttached)
            {
                pRoom.Heated = false;
            }

            // Site-built additions get a year five back, profile 1, shape R and fixed material
            // defaults, each answered 100 as a single choice. The foundation type is copied from
            // the home's own Foundation answers.
            if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grpType))
            {
                var xacTime = new XWDateTime(true);
                pRoom.YearBuilt = xacTime.Year - 5;
                AssignValue(pRoom, MhQuestSection.SiteBuiltProfile, "1", 100);
                AssignValue(pRoom, MhQuestSection.SiteBuiltFoundationShape, "R", 100);
                CopyManufacturedHomeToRoom(MhQuestSection.Foundation,
                    MhQuestSection.SiteBuiltFoundationType, pRoom);
                AssignValue(pRoom, MhQuestSection.SiteBuiltFoundationMaterial, "C", 100);
                AssignValue(pRoom, MhQuestSection.SiteBuiltRoofCovering, "COMP", 100);
                AssignValue(pRoom, MhQuestSection.SiteBuiltExteriorWallFinish, "AL", 100);
                AssignValue(pRoom, MhQuestSection.SiteBuiltFloorCovering, "CPT", 100);
                AssignValue(pRoom, MhQuestSection.SiteBuiltInteriorWallFinish, "PNT", 100);
            }

            if (grpType == GroupingType.Bathroom
                || grpType == GroupingType.Kitchen)
            {
                AssignValue(pRoom, MhQuestSection.SiteBuiltCountertops, "LAM", 100);
            }
            // These are quantities rather than percentages: 1 of each fixture, matching the count
            // sections listed in IsQuestionSectionCount.
            if (grpType == GroupingType.Bathroom)
            {
                AssignValue(pRoom, MhQuestSection.SiteBuiltBathroomFeatures, "SWRF", 1);
            }
            if (grpType == GroupingType.Kitchen)
            {
                AssignValue(pRoom, MhQuestSection.SiteBuiltKitchenAppliances, "GD", 1);
                AssignValue(pRoom, MhQuestSection.SiteBuiltKitchenAppliances, "DW", 1);
                AssignValue(pRoom, MhQuestSection.SiteBuiltKitchenAppliances, "RH", 1);
                AssignValue(pRoom, MhQuestSection.SiteBuiltKitchenAppliances, "RG", 1);
            }
            return (true);
        }

        /// <summary>
        /// Saves one answer into the room's own XpertVars, not the structure's, under the section's
        /// filter.
        /// </summary>
        public void AssignValue(XVRoomDoc room, MhQuestSection qs, string tag, double value)
        {
            ABPairSet filter = new ABPairSet();
            ABPair answer = new ABPair(tag, value);
            CreateSectionFilter(filter, (int)qs);
            room.XpertVars.SaveAnswer(filter, answer);
        }

        /// <summary>
        /// Copies every answer of one home section into a room section, tag by tag, as doubles,
        /// with BLS answers stored under CS. InitializeRoom uses it to seed a site-built addition's
        /// foundation type.
        /// </summary>
        public void CopyManufacturedHomeToRoom(MhQuestSection mhQS, MhQuestSection roomQS, XVRoomDoc room)
        {
            ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, (int)mhQS);

            var questions = GetQuestions((int)mhQS);
            int size = questions.Count;
            for (int i = 0; i < size; i++)
            {
                String tag = questions[i].Tag;
                var aPair = new ABPair(tag, 0);
                inputData.GetAnswer(filter, aPair);
                double answer = aPair.Answer.GetDouble();
                if (tag == FOUNDATION_TYPE_TAG_BLOCKED_LEVELED_SKIRTED)
                {
                    tag = "CS";
                }
                AssignValue(room, roomQS, tag, answer);
            }
        }

        /// <summary>
        /// Garage types use the garage size table; every other room uses the standard one.
        /// </summary>
        public override XVValues GetRoomSizeValues(XVRoomDoc pRoom)
        {
            if (GroupingRoutines.IsGarageType(pRoom.Type))
                return (_garageSizeValues);
            else
                return (StandardRoomSizeValues);
        }

        public override void FillStructureDefaultInputData(bool doSecondaryOccupancies)
        {
            FillStructureDefaultInputData(doSecondaryOccupancies, false);
        }

        public override void FillStructureDefaultInputData(bool doSecondaryOccupancies, bool reset)
        {
        }

        /// <summary>
        /// Clears the array, then adds one entry per marked room with its share of the marked
        /// rooms' calculated SF. For example, marked rooms of 300 and 200 SF get portions 0.6 and
        /// 0.4. If the total is 0, every portion stays 0.
        /// </summary>
        public void FillMRIArray(MultiRoomInfoArray mriArray, XVRoomsDoc pRooms, GroupMarks grpMarks)
        {
            mriArray.Clear();
            double totalCalculatedSF = GetTotalCalculatedSFForMarkedRooms(pRooms, grpMarks);
            XVRoomDoc currentRoom = new XVRoomDoc();

            if (pRooms.GetFirst(currentRoom))
            {
                do
                {
                    if (grpMarks.IsMarked(currentRoom.ID))
                    {
                        var currentData = currentRoom.XpertVars;
                        double roomCalcSF = GetRoomCalculatedSF(currentRoom);
                        double sfPortion = 0;
                        if (totalCalculatedSF > 0)
                        {
                            sfPortion = roomCalcSF / totalCalculatedSF;
                        }
                        var mriInfo = new MultiRoomInfo(currentData, sfPortion, currentRoom);
                        mriArray.Add(mriInfo);
                    }
                } while ((pRooms.GetNext(currentRoom, currentRoom)));
            }
        }

        // This assumes that the question sections we are interested in
        // consist only of computed and single-answer questions
        public void FillInputDataFromMRIArray(ABSymbolTree3Doc pInputData, MultiRoomInfoArray mriArray,
            MhQuestSection sect, ref bool pAllRoomsSame)
        {
            // Combines each question's answers from all rooms in mriArray into one answer in
            // pInputData. Count sections add the raw answers; other sections weight each room's
            // answer by its SF portion. With portions 0.6 and 0.4, answers 100 and 0 give 60.0,
            // saved as a double because the answers differ; answers 100 and 100 give 100, rounded
            // and saved as an int.
            var questions = GetQuestions((int)sect);
            bool isCountQS = IsQuestionSectionCount((int)sect);
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, (int)sect);

            int nQuestion = questions.Count;
            int numRooms = mriArray.Count;
            for (int i = 0; i < nQuestion; i++)
            {
                String tag = questions[i].Tag;
                ABPair answer = new ABPair(tag, 0.0);
                double currentAnswer = 0;
                double previousAnswer = 0;
                bool allRoomsSameForQSTag = true;

                for (int j = 0; j < numRooms; j++)
                {
                    var roomData = mriArray[j].InputData;
                    int currentInt = 0;
                    // A room with no answer for the tag counts as 0.
                    if ((roomData.GetAnswer(filter, answer)))
                    {
                        currentInt = answer.Answer.GetInt();
                    }

                    if (isCountQS)
                    {
                        currentAnswer += currentInt;
                    }
                    else
                    {
                        double sfPortion = mriArray[j].SFPortion;
                        double calcdAnswer = currentInt * sfPortion;
                        currentAnswer += calcdAnswer;
                        // Check if all rooms have the same value for this tag
                        if (j > 0 && previousAnswer != currentInt)
                        {
                            allRoomsSameForQSTag = false;
                        }
                        previousAnswer = currentInt;
                    }
                }

                // Have to round off to nearest integer if all rooms
                // for the attached structs had the same value or if
                // this is a count question section
                if (isCountQS || allRoomsSameForQSTag)
                {
                    currentAnswer = SysMath.Round(currentAnswer, 0);
                    ABPair value = new ABPair(tag, (int)currentAnswer);
                    pInputData.SaveAnswer(filter, value);
                }
                else
                {
                    ABPair value = new ABPair(tag, currentAnswer);
                    pInputData.SaveAnswer(filter, value);
                }

                // pAllRoomsSame only ever goes from true to false, so across several calls it
                // records whether any tag in any section differed between rooms.
                if (pAllRoomsSame && !allRoomsSameForQSTag)
                {
                    pAllRoomsSame = false;
                }
            }
        }

        /// <summary>
        /// Sums TotalSF over site-built addition rooms only, walking a new XVRoomsDoc built from
        /// XVRooms.
        /// </summary>
        protected override double GetSfForSfRateCalc()
        {
            var total = 0.0;
            var roomsDoc = new XVRoomsDoc(XVRooms);
            var room = new XVRoomDoc();
            if (roomsDoc.GetFirst(room))
            {
                do
                {
                    if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(room.Type))
                    {
                        total += room.TotalSF;
                    }

                } while (roomsDoc.GetNext(room, room));
            }

            return total;
        }

        /// <summary>
        /// Starts from a full copy of the structure answers, then writes room sections with values
        /// aggregated over room groups. Each FillMRIArray call clears mriArray, so every
        /// FillInputDataFromMRIArray call combines only the rooms from the fill just before it.
        /// Deck rooms feed deck floor covering, porch rooms feed porch floor covering, site-built
        /// additions feed their ten sections, and kitchen and bathroom rooms feed theirs.
        /// </summary>
        public override void GetCalculationInputData(ABSymbolTree3Doc pInputData)
        {
            // Emptying and then assigning makes pInputData a copy of the structure's answers
            // before any room values are added.
            pInputData.Empty();
            pInputData.Assign(((ProjectDoc)EstData).Info.XpertVars);

            XVRoomsDoc roomsDoc = new XVRoomsDoc(XVRooms);
            roomsDoc.ExcludeAttachedAndGarages();
            GroupMarks markedRooms = new GroupMarks();
            roomsDoc.MarkAll(markedRooms);
            MultiRoomInfoArray mriArray = new MultiRoomInfoArray();
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            roomsDoc.IncludeOnlyType(GroupingType.DeckAttached);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            roomsDoc.IncludeOnlyType(GroupingType.Deck);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            bool allRoomsSame = true;
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.DeckFloorCovering, ref allRoomsSame);

            roomsDoc.IncludeOnlyType(GroupingType.Garage);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            roomsDoc.IncludeOnlyType(GroupingType.Porch);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.PorchFloorCovering, ref allRoomsSame);

            roomsDoc.IncludeOnlyType(GroupingType.PorchAttached);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            roomsDoc.IncludeOnlyType(GroupingType.SunroomIntegral);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            roomsDoc.IncludeOnlyType(GroupingType.SunroomAttached);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            roomsDoc.IncludeOnlyType(GroupingType.MiscGrouping);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            roomsDoc.IncludeOnlySiteBuiltAdditions();
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuildRoofType, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltProfile, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltFoundationShape, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltFoundationType, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltFoundationMaterial, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltRoofCovering, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltExteriorWallFinish, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltFloorCovering, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltInteriorWallFinish, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltRoomFeatures, ref allRoomsSame);

            roomsDoc.IncludeOnlyKitchensAndBathrooms();
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltCountertops, ref allRoomsSame);
            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltCabinetFeatures, ref allRoomsSame);

            roomsDoc.IncludeOnlyType(GroupingType.Bathroom);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltBathroomFeatures, ref allRoomsSame);

            roomsDoc.IncludeOnlyType(GroupingType.Kitchen);
            roomsDoc.MarkAll(markedRooms);
            FillMRIArray(mriArray, roomsDoc, markedRooms);

            FillInputDataFromMRIArray(pInputData, mriArray, MhQuestSection.SiteBuiltKitchenAppliances, ref allRoomsSame);
        }

        /// <summary>
        /// Fills the counts and fractions the later steps need. It must run before CalculateAllSF,
        /// because CalculateSFForFloors reads FinBaseFrac and CalculateOtherVars reads
        /// NumAcsNotPartOfBasement. It also writes the structure quality into each living room,
        /// kitchen and bathroom.
        /// </summary>
        private void GatherStructureInfo(XVDataMHCalc dataCalc)
        {
            if ((!ZipCodeProcessed))
            {
                ProcessZipCode();
            }

            dataCalc.NumQualityPoints = GetNumQualityPoints();
            LogCalcResult("");
            LogCalcResult(String.Format("Number of Quality Points = {0}", dataCalc.NumQualityPoints));

            // FinBaseFrac is set only when the basement or half-basement share is above 0 percent;
            // otherwise it keeps the value XVDataMHCalc started with.
            bool hasFoundationWithBasement = (GetPercentFoundConstr(FOUNDATION_TYPE_TAG_BASEMENT) > 0)
                                || (GetPercentFoundConstr(FOUNDATION_TYPE_TAG_HALF_BASEMENT) > 0);
            if (hasFoundationWithBasement)
            {
                dataCalc.FinBaseFrac = (this.PercentBasementFinished / 100.0);
            }

            // Hard coded to 1 story fraction
            dataCalc.OneStoryFrac = 1.0;

            var sQuality = this.StructQuality;
            XVRoomDoc pRoom = new XVRoomDoc();
            if (XVRooms.GetFirst(pRoom))
            {
                do
                {
                    GroupingType type = pRoom.Type;

                    switch (type)
                    {
                        case GroupingType.Living:
                            dataCalc.NumLiving++;
                            pRoom.RoomQuality = sQuality;
                            break;
                        case GroupingType.Kitchen:
                            dataCalc.NumKitchen++;
                            pRoom.RoomQuality = sQuality;
                            break;
                        case GroupingType.Bathroom:
                            dataCalc.NumBathFull++;
                            pRoom.RoomQuality = sQuality;
                            break;
                        case GroupingType.Deck:
                            dataCalc.NumDecks++;
                            break;
                        case GroupingType.SunroomIntegral:
                            dataCalc.NumSunRooms++;
                            break;
                        default:
                            // Do nothing.
                            break;
                    }

                    // Every garage type adds the car count for its size index. Only Garage rooms
                    // whose subtype is not Basement count as spaces outside the basement. Those
                    // spaces are then weighted by the percent with living space above, so 2 cars
                    // at 50 percent add 1.0.
                    if (GroupingRoutines.IsGarageType(type))
                    {
                        var numCars = xvDataNumCars[pRoom.RoomSize];
                        dataCalc.NumAttachedCarSpaces += numCars;
                        if (type == GroupingType.Garage)
                        {
                            if (pRoom.GarageSubtype != GarageSubTypeValues.GetTag((int)GarageSubType.Basement))
                            {
                                dataCalc.NumAcsNotPartOfBasement += numCars;
                                var livingSpaceAboveInPercent = pRoom.GetVarS32(TAG_LIVING_SPACE_ABOVE);
                                if (livingSpaceAboveInPercent > 0)
                                {
                                    dataCalc.NumACSNPOBLivingSpaceAbove += numCars * ((double)livingSpaceAboveInPercent / 100.0);
                                }
                            }
                        }
                    }
                } while ((XVRooms.GetNext(pRoom, pRoom)));
            }

            LogCalcResult("");
            LogCalcResult(String.Format("Number of Decks = {0}", dataCalc.NumDecks));
            LogCalcResult(String.Format("Number of Sun Rooms = {0}", dataCalc.NumSunRooms));
            LogCalcResult(String.Format("Number of Living = {0}", dataCalc.NumLiving));
            LogCalcResult(String.Format("Number of Bath Full = {0}", dataCalc.NumBathFull));
            LogCalcResult(String.Format("Number of Kitchen = {0}", dataCalc.NumKitchen));

            LogCalcResult("");
            LogCalcResult(String.Format("Number of Attached Car Spaces = {0}", dataCalc.NumAttachedCarSpaces));
            LogCalcResult(String.Format("Number of Attached Car Spaces not part of basement = {0}", dataCalc.NumAcsNotPartOfBasement));

            if (dataCalc.NumAcsNotPartOfBasement > 0)
            {
                LogCalcResult(String.Format("Fractional Attached Car Spaces (not part of basement) with living space above = {0}", dataCalc.NumACSNPOBLivingSpaceAbove));
            }
        }

        /// <summary>
        /// Sums the size-table SF of every room except attached types. CalculateTotalSF uses it
        /// when the total SF is not known.
        /// </summary>
        private double GetTotalCalculatedRoomSF()
        {
            double calculatedSF = 0;
            XVRoomDoc pRoom = new XVRoomDoc();
            if ((XVRooms.GetFirst(pRoom)))
            {
                do
                {
                    GroupingType grpType = pRoom.Type;

                    // Exclude attached types from this calculation
                    if ((!GroupingRoutines.IsAttachedType(grpType)))
                    {
                        calculatedSF += GetRoomCalculatedSF(pRoom);
                    }
                } while ((XVRooms.GetNext(pRoom, pRoom)));
            }

            return (calculatedSF);
        }

        /// <summary>
        /// Same sum limited to rooms marked in grpMarks; FillMRIArray divides each room's SF by it.
        /// </summary>
        private static double GetTotalCalculatedSFForMarkedRooms(XVRoomsDoc pRooms, GroupMarks grpMarks)
        {
            double calculatedSF = 0;
            XVRoomDoc pRoom = new XVRoomDoc();
            if ((pRooms.GetFirst(pRoom)))
            {
                do
                {
                    if (grpMarks.IsMarked(pRoom.ID))
                    {
                        calculatedSF += GetRoomCalculatedSF(pRoom);
                    }
                } while ((pRooms.GetNext(pRoom, pRoom)));
            }

            return (calculatedSF);
        }

        /// <summary>
        /// Length times width of the room's current size from the size table, so 12 by 15 gives
        /// 180. A negative size gives 0.
        /// </summary>
        private static double GetRoomCalculatedSF(XVRoomDoc pXVRoom)
        {
            double calculatedSF = 0;
            double roomLength = GetRoomLength(pXVRoom, pXVRoom.RoomSize);
            double roomWidth = GetRoomWidth(pXVRoom, pXVRoom.RoomSize);

            calculatedSF += (roomLength * roomWidth);
            return (calculatedSF);
        }

        private static double GetAdditionalSF()
        {
            double additionalSF = 0;
            return (additionalSF);
        }

        /// <summary>
        /// A negative size returns 0 without indexing; any other index must lie within the room
        /// type's table. GetRoomWidth below follows the same rule.
        /// </summary>
        private static double GetRoomLength(XVRoomDoc pRoom, int s)
        {
            if ((s < 0))
                return (0);

            return (xvRoomSizes[(int)pRoom.Type].size[s].length);
        }

        private static double GetRoomWidth(XVRoomDoc pRoom, int s)
        {
            if ((s < 0))
                return (0);

            return (xvRoomSizes[(int)pRoom.Type].size[s].width);
        }

        /// <summary>
        /// Each step feeds the next: total SF feeds the floor split, garage SF feeds the
        /// first-floor and basement figures, and floor results feed the perimeter step. The
        /// one-story and finished-basement SF then become the above-grade and below-grade values.
        /// </summary>
        private void CalculateAllSF(XVDataMHCalc dataCalc)
        {
            CalculateTotalSF(dataCalc);
            CalculateSFForGarages(dataCalc);
            CalculateSFForFloors(dataCalc);
            CalculateOtherVars(dataCalc);

            PutAboveGradeSFAndBelowGradeSF(dataCalc.FinishedSF[(int)FloorLevelIndex.OneStory],
                dataCalc.FinishedSF[(int)FloorLevelIndex.FinBasement]);
        }

        protected override void PutAboveGradeSFAndBelowGradeSF(double aboveGradeSF, double belowGradeSF)
        {
            AboveGradeSF = aboveGradeSF;
            // In MH we don't allow stories, so we just use finished basement SF
            BelowGradeSF = belowGradeSF;
        }

        /// <summary>
        /// Converts between room SF and structure SF with the wall factor 1.0863. Known SF: 1,200
        /// entered gives 1,200 / 1.0863 = 1,104.67, rounded to 1,105 room SF, and total SF stays
        /// 1,200. Unknown SF: 1,000 calculated room SF gives 1,086.3, rounded to 1,086.
        /// AdditionalSF is 0 here, so it changes neither figure.
        /// </summary>
        private void CalculateTotalSF(XVDataMHCalc dataCalc)
        {
            // Get Room SF total (as calculated based on dimensions)
            dataCalc.CalculatedTotalRoomSF = GetTotalCalculatedRoomSF();

            // Get Additional SF
            dataCalc.AdditionalSF = GetAdditionalSF();

            if (this.SFKnown)
            {
                dataCalc.TotalRoomSF = (UserDefinedTotalSF / 1.0863) - dataCalc.AdditionalSF;
                dataCalc.TotalRoomSF = SysMath.Round(dataCalc.TotalRoomSF, 0);
                dataCalc.TotalSF = UserDefinedTotalSF;
            }
            else
            {
                dataCalc.TotalRoomSF = dataCalc.CalculatedTotalRoomSF;
                dataCalc.TotalSF = dataCalc.TotalRoomSF + dataCalc.AdditionalSF;
                dataCalc.TotalSF = dataCalc.TotalSF * 1.0863;
                dataCalc.TotalSF = SysMath.Round(dataCalc.TotalSF, 0);
            }

            // Only logged: with 1,105 room SF, this is 1,105 x 0.0863 = 95.36.
            double sfOccupiedByWalls = ((dataCalc.TotalRoomSF + dataCalc.AdditionalSF) * (1.0863 - 1));
            LogCalcResult("");

            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Room SF = {0}", dataCalc.TotalRoomSF));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Additional SF (due to stairs/halls/closets) = {0}", dataCalc.AdditionalSF));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total SF occupied by walls = {0}", sfOccupiedByWalls));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Structure SF (excluding unfinished basement)= {0}", dataCalc.TotalSF));
        }

        /// <summary>
        /// Adds each garage's calculated SF by subtype: Attached goes to GarageAttachedSF and
        /// Basement to GarageBasementSF. Other subtypes are counted in neither.
        /// </summary>
        private void CalculateSFForGarages(XVDataMHCalc dataCalc)
        {
            XVRoomDoc pRoom = new XVRoomDoc();
            if ((this.XVRooms.GetFirst(pRoom)))
            {
                do
                {
                    if (GroupingRoutines.IsGarageType(pRoom.Type))
                    {
                        double garageSF = GetRoomCalculatedSF(pRoom);
                        if (pRoom.GarageSubtype == GarageSubTypeValues.GetTag((int)GarageSubType.Attached))
                        {
                            dataCalc.GarageAttachedSF += garageSF;
                        }
                        else if (pRoom.GarageSubtype == GarageSubTypeValues.GetTag((int)GarageSubType.Basement))
                        {
                            dataCalc.GarageBasementSF += garageSF;
                        }
                    }
                } while ((this.XVRooms.GetNext(pRoom, pRoom)));
            }

            LogCalcResult("");
            LogCalcResult(String.Format("SF of garages that are part of the basement = {0}", dataCalc.GarageBasementSF));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "SF of regular attached garages = {0}", dataCalc.GarageAttachedSF));
        }

        /// <summary>
        /// Splits the total into floor figures. With TotalSF 1,200, 400 SF of attached garage, no
        /// basement garage, 50 percent basement and FinBaseFrac 0.25, the first floor is 1,600, the
        /// basement 600, the finished basement 300 and the total structure 2,200. Total finished SF
        /// stays 1,200.
        /// </summary>
        private void CalculateSFForFloors(XVDataMHCalc dataCalc)
        {
            double aboveGradeSF = dataCalc.TotalSF;
            double firstFloorSF = aboveGradeSF + dataCalc.GarageAttachedSF;

            dataCalc.FinishedSF[(int)FloorLevelIndex.OneStory] = SysMath.Round(aboveGradeSF, 2);
            dataCalc.FirstFloorSF = SysMath.Round(firstFloorSF, 2);

            double fndBaseConstr = (Convert.ToDouble(GetPercentFoundConstr(FOUNDATION_TYPE_TAG_BASEMENT)
                + GetPercentFoundConstr(FOUNDATION_TYPE_TAG_HALF_BASEMENT)) / 100.0);
            double finishedBasementSF = aboveGradeSF * dataCalc.FinBaseFrac;
            double basementSF = (aboveGradeSF * fndBaseConstr) + dataCalc.GarageBasementSF;

            dataCalc.FinishedSF[(int)FloorLevelIndex.FinBasement] = SysMath.Round(finishedBasementSF, 2);
            dataCalc.BasementSF = SysMath.Round(basementSF, 2);
            dataCalc.TotalFinishedSF = SysMath.Round(aboveGradeSF, 2);
            dataCalc.TotalStructureSF = SysMath.Round(firstFloorSF + basementSF, 2);

            LogCalcResult("");
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Basement SF = {0}", dataCalc.BasementSF));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Finished Basment SF (FinishedSF[0])= {0}", dataCalc.FinishedSF[0]));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total First Floor SF = {0}", dataCalc.FirstFloorSF));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Finished First Floor SF (FinishedSF[1])= {0}", dataCalc.FinishedSF[1]));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Finished SF = {0}", dataCalc.TotalFinishedSF));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Structure SF = {0}", dataCalc.TotalStructureSF));
        }

        /// <summary>
        /// Derives perimeter and wall lengths from the floor results with fixed coefficients.
        /// Finished one-story SF of 1,200 and 2 car spaces outside the basement give 44.258 +
        /// 101.52 + 33.28 = 179.058, stored as EPW.
        /// </summary>
        private void CalculateOtherVars(XVDataMHCalc dataCalc)
        {
            dataCalc.NumOffsets = 0;
            LogCalcResult(String.Format("Number of foundation offsets = {0}", 0));

            int numAcsNotPartOfBasement = dataCalc.NumAcsNotPartOfBasement;

            //MH found values
            double firstFloorPerimeter = 44.258 + 0.0846 * dataCalc.FinishedSF[(int)FloorLevelIndex.OneStory]
                + 0.0 + 16.640 * numAcsNotPartOfBasement;
            firstFloorPerimeter = SysMath.Round(firstFloorPerimeter, 3);

            double totalFloorPerimeter = firstFloorPerimeter;

            dataCalc.EPW[(int)FloorLevelIndex.OneStory] = firstFloorPerimeter;

            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "First Floor Perimeter = {0:F3}", dataCalc.EPW[(int)FloorLevelIndex.OneStory]));
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Floor Perimeter = {0:F3}", totalFloorPerimeter));

            double finishedFirstFloorPerimeter;
            // When there are garage spaces, each 26 SF of attached garage removes one foot of
            // finished perimeter, so 520 SF turns 179.058 into 159.058. This value is only logged.
            if (numAcsNotPartOfBasement == 0)
            {
                finishedFirstFloorPerimeter = firstFloorPerimeter;
            }
            else
            {
                finishedFirstFloorPerimeter = firstFloorPerimeter - dataCalc.GarageAttachedSF / 26.0;
            }

            // Wall length is 1.03 times the square root of first-floor SF, and width is that SF
            // divided by the length; 1,600 SF gives 41.2 and 38.835.
            double sqrtFirstFloorStructSF = SysMath.Round(Math.Sqrt(dataCalc.FirstFloorSF) * 1.03, 3);
            double firstFloorWidth = SysMath.Round(dataCalc.FirstFloorSF / sqrtFirstFloorStructSF, 3);

            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Finished First Floor Perimeter = {0}", finishedFirstFloorPerimeter));

            dataCalc.StructX[(int)FloorLevelIndex.OneStory] = sqrtFirstFloorStructSF;
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "First Floor Wall Length = {0}", sqrtFirstFloorStructSF));

            dataCalc.StructY[(int)FloorLevelIndex.OneStory] = firstFloorWidth;
            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "First Floor Wall Width = {0}", firstFloorWidth));
        }

        /// <summary>
        /// Sets the dimension variables that a room's item formulas evaluate against and hands them
        /// to the evaluator. Rooms without a fixed size table use a square of their entered area.
        /// Sized rooms take length and width from the table and, unless attached, get a scale
        /// factor.
        /// </summary>
        private void FillDimensioningVars(DimVars dimVars,
            XVDataMHCalc mhDataCalc, XVRoomDoc pRoom, int roomSize,
            MhEvalHandler mhEvalHandler)
        {
            // Adjust LL and WW according to MH requirements.
            // I.e. we adjust it so that sum(ll*ww) adds up to the total SF,
            // and lets total SF be adjusted based on the SF adjustment
            // factor.
            double scaleFactor = 1;

            double LL, WW;
            GroupingType grpType = pRoom.Type;
            if ((grpType == GroupingType.Deck)
                || (grpType == GroupingType.Porch)
                || (grpType == GroupingType.SunroomAttached)
                || (grpType == GroupingType.SunroomIntegral)
                || (grpType == GroupingType.MiscGrouping)
                || GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grpType))
            {
                // For example, 144 SF gives LL and WW of 12.
                double roomArea = pRoom.TotalSF;
                double roomLength = Math.Sqrt(roomArea);
                LL = roomLength;
                WW = roomLength;
            }
            else
            {
                // The factor is TotalRoomSF over CalculatedTotalRoomSF, e.g. 1,105 / 1,000 = 1.105
                // when SF is known; when SF is not known the two are equal and the factor is 1. A
                // calculated total of 0 keeps the factor at 1 instead of dividing by it.
                if ((mhDataCalc.CalculatedTotalRoomSF != 0)
                    && (!GroupingRoutines.IsAttachedType(pRoom.Type)))
                {
                    scaleFactor = (mhDataCalc.TotalRoomSF / mhDataCalc.CalculatedTotalRoomSF);
                }

                // Now calculate LL, WW
                LL = GetRoomLength(pRoom, roomSize);
                WW = GetRoomWidth(pRoom, roomSize);
            }

            double HH = GetRoomHeight(pRoom.ID);
            FillDimensioningVars(ref dimVars, pRoom, grpType, roomSize, scaleFactor, LL, WW, HH);

            // For site-built additions, the number of stories comes from pRoom.GetDouble with the
            // SiteBuiltProfile section number.
            if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(pRoom.Type))
            {
                var numOfStories = pRoom.GetDouble((int)MhQuestSection.SiteBuiltProfile);
                dimVars.NumberOfStories = numOfStories;
            }

            mhEvalHandler.DimVars = dimVars;
        }

        /// <summary>
        /// ALL always matches. Any other expression matches when the section's value for it is
        /// positive, OR-ed into trueValue so an earlier match is kept. Always returns true, so
        /// callers never fall through to the base test.
        /// </summary>
        private bool GetExpressionIsValid(MhQuestSection section, ref bool trueValue, ref String expr)
        {
            if ((expr == "ALL"))
            {
                trueValue = true;
                return (true);
            }
            double value = GetValueForQuestionSectionAndExpression(GetQuestionSectionTag((int)section), expr);
            trueValue |= value > 0;
            return true;
        }

        /// <summary>
        /// Evaluates one structure condition, var equal to expr, from an item-hierarchy header.
        /// Most cases OR into trueValue so several expressions for one variable combine; F, FM and
        /// Y instead add to percentage and set isPercentage. Cases that break, such as M or SF for
        /// auxiliary structures, fall through to the base class.
        /// </summary>
        protected override bool TestStructVar(String var, String expr, ref bool isPercentage, ref double percentage,
            ref bool trueValue, ref bool inLatestYear, ref bool isInclude)
        {
            switch (var)
            {
                case "C":
                    trueValue |= (GetTagForSingleAnswerQuestionSection(ConfigQuestionSection) == expr);
                    return true;
                case "F":
                    // Percentages add up across expressions: F with B at 60 and CR at 40 gives 100
                    // over the two calls.
                    isPercentage = true;
                    percentage += GetPercentFoundConstr(expr);
                    return true;
                case "FM":
                    isPercentage = true;
                    percentage += GetPercentFoundWallMat(expr);
                    return true;
                case "FND":
                    if ((GetExpressionIsValid(MhQuestSection.FoundationOptions, ref trueValue, ref expr)))
                    {
                        return true;
                    }
                    break;
                case "M":
                    if (!IsAuxiliaryStructures)
                    {
                        trueValue |= (GetTagForSingleAnswerQuestionSection(ManufacturerQuestionSection) == expr);
                        return true;
                    }
                    break;
                case "NADA":   // NADA invoice
                    if (string.Equals(expr, "TRUE"))
                    {
                        trueValue |= (SysMath.CompareDoubles(NadaRCV_MH, 0) > 0);
                    }
                    else if (string.Equals(expr, "FALSE"))
                    {
                        trueValue |= (SysMath.CompareDoubles(NadaRCV_MH, 0) <= 0);
                    }

                    return true;
                case "Q":
                    trueValue |= (StructQuality == expr);
                    return true;
                // Inclusive range test on QualityPoints, applied only to auxiliary structures; the
                // SF range below applies only to the main structure. A range of 1 to 10 matches 10
                // but not 11.
                case "QP":
                    if (IsAuxiliaryStructures)
                    {
                        int start = 0;
                        int end;
                        int qualityPoints = 0;
                        XVData.ParseIntegerRange(out start, out end, ref qualityPoints, ref expr);

                        var qp = QualityPoints;
                        trueValue |= qp >= start && qp <= end;
                        return true;
                    }
                    break;
                case "SF":
                    if (!IsAuxiliaryStructures)
                    {
                        int start = 0;
                        int end ;
                        int sf = 0;
                        XVData.ParseIntegerRange(out start, out end, ref sf, ref expr);

                        var uds = UserDefinedTotalSF;
                        trueValue |= uds >= start && uds <= end;
                        return true;
                    }
                    break;
                case "SHM":
                    trueValue |= (GetTagForSingleAnswerQuestionSection(FoundationShapeQuestionSection) == expr);
                    return true;
                case "SL":
                    trueValue |= (GetSlope() == expr);
                    return true;
                // Year built adds the share of the range's years that applies, from
                // GetPercentageOfYearsThatApply, and reports through inLatestYear whether the
                // range reaches the latest year.
                case "Y":
                    {
                        int start = 0;
                        int end;
                        int years = 0;
                        XVData.ParseIntegerRange(out start, out end, ref years, ref expr);
                        var pctYrsApply = GetPercentageOfYearsThatApply(start, end, YearBuilt, UserDefinedTotalSF);
                        inLatestYear = GetInLatestYear(end, YearBuilt, (int)UserDefinedTotalSF);
                        isPercentage = true;
                        percentage += pctYrsApply;
                        return true;
                    }
            }
            return base.TestStructVar(var, expr, ref isPercentage, ref percentage, ref trueValue, ref inLatestYear, ref isInclude);
        }

        /// <summary>
        /// Variables shared with residential valuations are tried first. Only when that call does
        /// not recognise var are the MH-specific RS, RT and Y tested, and after them the base
        /// class.
        /// </summary>
        protected override bool TestRoomVar(XVRoomDoc pRoom, int roomSize, string var, ref string expr, ref bool result)
        {
            bool varFound;
            var testRoomVarResult = TestRoomVarSharedResidentialAndMH(pRoom, roomSize, var, ref expr, out result, out varFound);
            if (varFound) return testRoomVarResult;

            switch (var)
            {
                case "RS":   // Room Size
                    {
                        GroupingType grpType = pRoom.Type;
                        int i = roomSize;
                        // Rooms without a fixed size table are classed by entered SF against the
                        // first four limits of their type: the first limit the SF does not exceed,
                        // else the fourth. With limits 100, 200, 300 and 400, 250 SF gives index 2
                        // and 900 SF gives 3.
                        if ((grpType == GroupingType.Deck)
                            || (grpType == GroupingType.Porch)
                            || (grpType == GroupingType.SunroomIntegral)
                            || (grpType == GroupingType.SunroomAttached)
                            || (grpType == GroupingType.MiscGrouping)
                            || GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grpType))
                        {
                            int sf = pRoom.TotalSF;
                            for (int j = 0; j < 4; j++)
                            {
                                if (sf <= xvRoomSizes[(int)grpType].size[j].SF
                                    || j == 3)
                                {
                                    i = j;
                                    break;
                                }
                            }
                        }

                        // Matches when the size tag at the chosen index equals expr. result is
                        // only ever set to true here, never cleared.
                        if ((i != -1)
                            && (expr == pRoom.RoomSizeValues.GetTag(i)))
                            result = true;
                        return true;
                    }
                // Each room type matches exactly one code. A mismatch breaks out to the base test
                // instead of returning false.
                case "RT":   // Room Type
                    switch (pRoom.Type)
                    {
                        case GroupingType.Deck:
                            if (expr == "DECK")
                            {
                                result = true;
                                return (true);
                            }
                            break;
                        case GroupingType.Porch:
                            if (expr == "POR")
                            {
                                result = true;
                                return (true);
                            }
                            break;
                        case GroupingType.Living:
                            if (expr == "LIV")
                            {
                                result = true;
                                return (true);
                            }
                            break;
                        case GroupingType.Bathroom:
                            if (expr == "BTH10")
                            {
                                result = true;
                                return (true);
                            }
                            break;
                        case GroupingType.Kitchen:
                            if (expr == "KIT")
                            {
                                result = true;
                                return (true);
                            }
                            break;
                        default:
                            // Do nothing.
                            break;
                    }
                    break;
                // Uses the room's own year, inclusive at both ends of the range.
                case "Y":   // Year built
                    int start = 0;
                    int end;
                    int yearbuilt = 0;
                    XVData.ParseIntegerRange(out start, out end, ref yearbuilt, ref expr);
                    var useLY = pRoom.YearBuilt;
                    if (useLY >= start && useLY <= end)
                    {
                        result = true;
                    }
                    return true;
            }

            return base.TestRoomVar(pRoom, roomSize, var, ref expr, ref result);
        }

        /// <summary>
        /// Runs the full valuation in a fixed order. Input is gathered before old line items are
        /// removed. Auxiliary structures are priced first and may end the run. Structure info comes
        /// before the SF steps that read it, and depreciation options are set before items are
        /// priced. grandTotal is the rounded RCV total.
        /// </summary>
        protected override bool CalculateTotalValuation(PriceList pl, ref double grandTotal, ref double acvGrandTotal,
            bool writeItems, ref String pErrStr)
        {
            XWDateTime xacTime = new XWDateTime(true);
            ClearCalcLogResults();

            XVDataMHCalc dataCalc = new XVDataMHCalc(this);

            // Reset progress
            OnCalcProgressSetLine1Text(XVRS.GATHERING_USER_INPUT);

            // Get the input data
            GetCalculationInputData(dataCalc.InputData);
            LogTimeResult("Time After gathering user input = ", xacTime);

            OnCalcProgressSetLine1Text(XVRS.REMOVING_EXISTING_DATA_RECORDS);

            // Remove line items and reset subtotal
            ((ProjectDoc)EstData).RemoveAllLineItems();
            EstData.QuickLookup.SetTotalToZero();
            ClearRoomSubtotals();
            LogTimeResult("Time After removal of existing data records = ", xacTime);

            // This setting decides how items and subtotals are totalled, and whether ACV comes
            // from the ACV subtotal or from straight-line depreciation.
            bool useMobileHomeComponentValuationMethod = Settings.ManHomeUseComponentBased;

            // handle auxiliary calc separately and early
            String ahdrMsg = "";
            // Auxiliary structures are evaluated with their own handler over the gathered input
            // and a fresh DimVars; when only those are wanted, the run ends here with their
            // result.
            var success = CalculateAuxiliaryStructures(pl, writeItems, ref pErrStr, xacTime, ref ahdrMsg, dataCalc.InputData, new MhEvalHandler(this, dataCalc.InputData, new DimVars()), true);
            if (CalculateAuxiliaryStructuresOnly)
            {
                if (!string.IsNullOrEmpty(ahdrMsg))
                    NotifyMissingItems(ahdrMsg, ref pErrStr);
                return success;
            }

            OnCalcProgressSetLine1Text(XVRS.GATHERING_STRUCTURE_INFORMATION);

            GatherStructureInfo(dataCalc);

            PLRoomItemsInfoArray plRoomItemsInfoArray = new PLRoomItemsInfoArray();
            PopulateRoomItemsArray(plRoomItemsInfoArray);

            LogTimeResult("Time After gathering structure information = ", xacTime);
            PLItemArray plItems = new PLItemArray();
            LastSmoothingFactor = 0;
            String unableToFindHeaderMsg = string.Empty;
            String unableToFindItemMsg = string.Empty;
            OnCalcProgressSetLine1Text(XVRS.CALCULATING_THE_STRUCTURE_VARIABLES);
            CalculateAllSF(dataCalc);
            LogTimeResult("Time After calculating the structure variables = ", xacTime);

            OnCalcProgressSetLine1Text(XVRS.GATHERING_PRICE_LIST_ITEMS);

            SetACVValues(Settings.ManHomeUseStraightLine, Settings.ManHomeUseEffectiveAge, null);

            // A failure while collecting items or evaluating quantities ends the run with false
            // before any totals are computed.
            if ((!GetPLItemsFromInfo(plItems, dataCalc.InputData)))
            {
                return false;
            }
            LogTimeResult("Time After gathering price list items = ", xacTime);

            OnCalcProgressSetLine1Text(XVRS.CALCULATING_THE_QUANTITIES);

            if ((!CalculateQuantities(plItems, dataCalc, ref pErrStr)))
            {
                return false;
            }
            LogTimeResult("Time After calculating quantities = ", xacTime);

            OnCalcProgressSetLine1Text(XVRS.COLLAPSING_THE_LIKE_ITEMS);

            CollapsePLItems(ref plItems);

            LogTimeResult("Time After collapsing like items = ", xacTime);

            OnCalcProgressSetLine1Text(XVRS.GATHERING_ITEM_PRICES);

            double totalBaseaAmt = 0;
            double userDefinedAdditionalFeaturesTot = 0;
            StraightLineDepreciationInfoArray slDepArray = new StraightLineDepreciationInfoArray();
            CalculateTotalFromPLItems(plItems, pl, ref totalBaseaAmt, ref userDefinedAdditionalFeaturesTot,
                plRoomItemsInfoArray, ref unableToFindItemMsg, slDepArray, useMobileHomeComponentValuationMethod);

            LogCalcResult(String.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Base amount = {0:F2}", totalBaseaAmt));

            LogTimeResult("Time After calculating total from PL items = ", xacTime);

            OnCalcProgressSetLine1Text(XVRS.ADDING_USER_DEFINED_ADDITIONAL_FEATURES);

            XVDoc xvDoc = NewXVDoc;
            XVAddFeaturesDoc addFeaturesDoc = xvDoc.AddFeatures;
            AddUserDefinedAdditionalFeatures(pl, addFeaturesDoc,
                plRoomItemsInfoArray, useMobileHomeComponentValuationMethod);

            LogTimeResult("Time After adding user defined additional features = ", xacTime);

            OnCalcProgressSetLine1Text(XVRS.CALCULATING_SUBTOTALS);

            Subtotals subTotalsRCV = new Subtotals(EstData);
            Subtotals subTotalsACV = new Subtotals(EstData);
            CalculateSubTotals(subTotalsRCV, subTotalsACV,
                plRoomItemsInfoArray, useMobileHomeComponentValuationMethod);
            LogTimeResult("Time After calculating subTotals = ", xacTime);

            OnCalcProgressSetLine1Text(XVRS.CALCULATING_ARCHITECT_FEES);
            CalculateArchitectFees(pl,
                plRoomItemsInfoArray, subTotalsRCV, subTotalsACV, useMobileHomeComponentValuationMethod);
            LogTimeResult("Time After calculating architect fees = ", xacTime);

            CalculateTotal(subTotalsRCV, subTotalsACV, useMobileHomeComponentValuationMethod);

            // write out items
            if (writeItems)
            {
                OnCalcProgressSetLine1Text(XVRS.WRITING_THE_ITEMS_TO_THE_PROJECT);
                WriteItemsToEstimate(plRoomItemsInfoArray, "XV_ITEMS", "Valuation Items");
                LogTimeResult("Time After writing items to project = ", xacTime);
            }

            // Calculated SF and results are saved only when writeItems is set.
            if (writeItems)
            {
                // Save calculated values.
                SaveCalculatedValues(dataCalc);
                WriteResults(subTotalsRCV);
            }

            subTotalsRCV.TotalEPD.Round();
            grandTotal = subTotalsRCV.TotalEPD.TotalPrice;

            // Component-based valuation takes ACV from the rounded ACV subtotal; otherwise ACV
            // comes from straight-line depreciation over the RCV subtotals.
            if (useMobileHomeComponentValuationMethod)
            {
                subTotalsACV.TotalEPD.Round();
                acvGrandTotal = subTotalsACV.TotalEPD.TotalPrice;
            }
            else
            {
                CalculateStraightLineDepreciation(slDepArray, subTotalsRCV, ref acvGrandTotal);
            }

            OnCalcProgressSetLine1Text(XVRS.DONE);
            LogTimeResult("Total Time = ", xacTime);
            OnCalcProgressClose();

            if (!String.IsNullOrEmpty(unableToFindHeaderMsg)
                || !String.IsNullOrEmpty(unableToFindItemMsg))
            {
                string infoStr = "";
                infoStr += unableToFindHeaderMsg;
                infoStr += unableToFindItemMsg;

                NotifyMissingItems(infoStr, ref pErrStr);
            }

            if (PromptForNewVersionCalculations)
                PromptForNewVersionCalculations = false;
            return true;
        }

        /// <summary>
        /// Resets the RCV and ACV subtotals of site-built addition rooms only; other rooms keep
        /// theirs.
        /// </summary>
        private void ClearRoomSubtotals()
        {
            XVRoomsDoc pRooms = XVRooms;
            XVRoomDoc pRoom = new XVRoomDoc();
            GroupMarks grpMarks = new GroupMarks();
            pRooms.MarkAll(grpMarks);
            if (pRooms.GetFirst(pRoom))
            {
                do
                {
                    GroupingType type = pRoom.Type;
                    if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(type))
                    {
                        pRoom.Subtotal = 0;
                        pRoom.SubtotalACV = 0;
                    }
                } while ((pRooms.GetNext(pRoom, pRoom)));
            }
        }

        /// <summary>
        /// Persists the computed total SF under CALCULATED_SF with the standard filter.
        /// </summary>
        public void SaveCalculatedValues(XVDataMHCalc dataCalc)
        {
            ABSymbolTree3Doc pIn = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet filter = GetStandardFilter();
            WriteDouble(pIn, filter, "CALCULATED_SF", dataCalc.TotalSF);
        }

        /// <summary>
        /// Resolves structure variables for formulas after upper-casing the name, so fb and FB are
        /// the same. EPW gives the perimeter, F alone gives TotalFinishedSF, and F plus a digit
        /// gives that FinishedSF entry. FnTOm sums entries n up to but not including m, so F0TO2
        /// adds entries 0 and 1. FB gives entry 0 when the basement percentage is not zero, else
        /// entry 1. Anything else returns false with 0.
        /// </summary>
        public bool GetSharedVariable(XVDataMHCalc dataCalc,
            String var, out double retVal)
        {
            retVal = 0.0;
            var v = var.ToUpper();
            switch (v[0])
            {
                case 'E':   // Perimeter used in equations
                    if (v == "EPW")
                    {
                        retVal = dataCalc.EPW[(int)FloorLevelIndex.OneStory];
                        return true;
                    }
                    break;
                case 'F':   // First Floor SF and Finished SF
                    if (v.Length == 1)
                    {
                        retVal = dataCalc.TotalFinishedSF;
                        return true;
                    }
                    if ((v[1] >= '0') && (v[1] <= '9'))
                    {
                        int start = v[1] - '0';
                        if (v.Length == 2)
                        {
                            retVal = dataCalc.FinishedSF[start];
                            return true;
                        }
                        else if ((v.Substring(2)).IndexOf("TO") == 0
                            && (v[4] >= '0') && (v[4] <= '9'))
                        {
                            int end = v[4] - '0';
                            double sumSF = 0;
                            for (int i = start; i < end; i++)
                            {
                                sumSF += dataCalc.FinishedSF[i];
                            }
                            retVal = sumSF;
                            return true;
                        }
                    }
                    if ((v[1] == 'B'))
                    {
                        int idx = 0;
                        if (GetPercentFoundConstr(FOUNDATION_TYPE_TAG_BASEMENT) == 0)
                        {
                            idx = 1;
                        }
                        retVal = dataCalc.FinishedSF[idx];
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Evaluates each item's Calc formula into its Qty: structure items through MhEvalHandlerS,
        /// then room items through MhEvalHandler. The base overload moves i past the structure
        /// items, so the loop below starts at the first room item.
        /// </summary>
        public bool CalculateQuantities(PLItemArray plItems, XVDataMHCalc dataCalc, ref string pErrStr)
        {
            MhEvalHandlerS mhEvalHandler = new MhEvalHandlerS(this, dataCalc);

            int i = 0; // index of the first room item
            int numStructItems = 0; //num structure items

            // First do structure items
            if ((!CalculateQuantities(plItems, mhEvalHandler, ref pErrStr,
                ref i, ref numStructItems, false)))
            {
                return (false);
            }

            // Now do room items
            // Set up MH evalHandler.
            int numRoomItems = 0;
            int roomID = 0;
            XVRoomDoc pRoom = new XVRoomDoc();
            int prevRoomSize = -1;
            DimVars dimVars = new DimVars();
            ABSymbolTree3Doc roomVars = new ABSymbolTree3Doc();
            MhEvalHandler mhEvalHandlerR = new MhEvalHandler(this, roomVars, dimVars);
            int numPLItems = plItems.Count;
            for (; i < numPLItems; i++)
            {
                PLItem pPLItem = plItems[i];
                // Progress text is updated at items 0, 20, 40 and so on.
                if ((i % 20) == 0)
                {
                    String info = String.Format("Items = {0}", i);
                    OnCalcProgressSetLine2Text(info);
                }

                // Update the room info if required
                if ((pPLItem.RoomID != roomID))
                {
                    // The room is reloaded whenever RoomID changes, so a room's items are handled
                    // together only when they are adjacent. Resetting prevRoomSize forces the
                    // dimensions to be recomputed for the new room, even when its size matches.
                    roomID = pPLItem.RoomID;
                    XVRoomDoc foundRoom = new XVRoomDoc();
                    if ((!XVRooms.GetFromID(roomID, foundRoom)))
                    {
                        OnShowErrorBox(XVRS.UNABLE_TO_FIND_ROOM_IN_CALCULATEQUANTITIES);
                        return (false);
                    }

                    LogCalcResult("    Room = {0}", foundRoom.Desc);
                    pRoom.Assign(foundRoom);
                    mhEvalHandlerR.RoomCount = 1;
                    prevRoomSize = -1;
                    roomVars.Empty();
                    roomVars.Assign(pRoom.XpertVars);
                }

                // Dimensions are recomputed when the size changes, and the room's inputs are then
                // logged by type; the logging below does not affect quantities.
                if ((pPLItem.RoomSize != prevRoomSize))
                {
                    prevRoomSize = pPLItem.RoomSize;
                    FillDimensioningVars(dimVars, dataCalc,
                        pRoom, prevRoomSize, mhEvalHandlerR);

                    LogCalcResult("        Size = {0}",
                        pRoom.RoomSizeValues.GetUIName(prevRoomSize));

                    LogCalcResult("            LL = {0:F2}, WW = {1:F2}, HH = {2:F2}, C = {3:F2}",
                        dimVars.LL, dimVars.WW,
                        dimVars.HH, dimVars.C);

                    LogCalcResult("            F = {0:F2}, PC = {1:F2}, PF = {2:F2}, LW = {3:F2}",
                        dimVars.F, dimVars.PC,
                        dimVars.PF, dimVars.LW);

                    LogCalcResult("            SY = {0:F2}, W = {1:F2}, WC = {2:F2}, SW = {3:F2}",
                        dimVars.SY, dimVars.W,
                        dimVars.WC, dimVars.SW);

                    LogCalcResult("");

                    var groupType = pRoom.Type;
                    switch (groupType)
                    {
                        case GroupingType.Living:
                        case GroupingType.Bathroom:
                        case GroupingType.Kitchen:
                            int roomSF = pRoom.TotalSF;
                            int originalYearBuilt = pRoom.YearBuilt;
                            var roofType = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuildRoofType);
                            var stories = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltProfile);
                            var foundationShape = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltFoundationShape);
                            var foundationType = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltFoundationType);
                            var foundationMaterial = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltFoundationMaterial);
                            var extWallMaterial = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltExteriorWallFinish);
                            var floorCovering = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltFloorCovering);
                            var intWallFinish = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltInteriorWallFinish);
                            var roomFeatures = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltRoomFeatures);

                            LogCalcResult("            SF = {0}", roomSF);
                            LogCalcResult("            Year Built = {0}", originalYearBuilt);
                            LogCalcResult("            Roof Type = {0}", roofType);
                            LogCalcResult("            Stories = {0}", stories);
                            LogCalcResult("            Foundation Shape = {0}", foundationShape);
                            LogCalcResult("            Foundation Type = {0}", foundationType);
                            LogCalcResult("            Foundation Material = {0}", foundationMaterial);
                            LogCalcResult("            Exterior Wall Material = {0}", extWallMaterial);
                            LogCalcResult("            Floor Covering = {0}", floorCovering);
                            LogCalcResult("            Interior Wall Finish = {0}", intWallFinish);
                            LogCalcResult("            Room Features = {0}", roomFeatures);

                            switch (groupType)
                            {
                                case GroupingType.Living:
                                    break;
                                case GroupingType.Bathroom:
                                case GroupingType.Kitchen:
                                    var countertop = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltCountertops);
                                    var cabinetFeatures = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltCabinetFeatures);
                                    LogCalcResult("            Vanity/Countertops = {0}", countertop);
                                    LogCalcResult("            Cabinet Features = {0}", cabinetFeatures);
                                    if (groupType == GroupingType.Kitchen)
                                    {
                                        var kitchenAppliances = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltKitchenAppliances);
                                        LogCalcResult("            Kitchen Appliances = {0}", kitchenAppliances);
                                    }
                                    else if (groupType == GroupingType.Bathroom)
                                    {
                                        var fixtures = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.SiteBuiltBathroomFeatures);
                                        LogCalcResult("            Bathroom Fixtures = {0}", fixtures);
                                    }
                                    break;
                            }
                            LogCalcResult("");
                            break;
                        case GroupingType.Deck:
                            double sqFt = pRoom.TotalSF;
                            String deckMaterial = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.DeckFloorCovering);
                            var percentCovered = pRoom.Covered;
                            var percentEnclosed = pRoom.Enclosed;
                            var shape = pRoom.DeckShape;
                            double height = pRoom.DeckHeight;
                            var levels = pRoom.DeckLevels;

                            // Built-in benches are read as answer BIB of the room's
                            // DeckRoomFeatures section.
                            ABPairSet filterDeckRoomFeatures = new ABPairSet();
                            ABPair answerTagDownBenches = new ABPair("BIB", 0);
                            CreateSectionFilter(filterDeckRoomFeatures, (int)MhQuestSection.DeckRoomFeatures);
                            pRoom.XpertVars.GetAnswer(filterDeckRoomFeatures, answerTagDownBenches);
                            var tagDownBenches = answerTagDownBenches.Answer.GetInt();

                            LogCalcResult("            SF = {0}", sqFt);
                            LogCalcResult("            Deck Material = {0}", deckMaterial);
                            LogCalcResult("            Percent Covered = {0}", percentCovered);
                            LogCalcResult("            Percent Enclosed = {0}", percentEnclosed);
                            LogCalcResult("            Deck Shape = {0}", shape);
                            LogCalcResult("            Deck Height = {0}", height);
                            LogCalcResult("            Deck Levels = {0}", levels);
                            LogCalcResult("            Built in Benches = {0}", tagDownBenches);
                            LogCalcResult("");
                            break;
                        case GroupingType.Porch:
                            var porchSF = pRoom.TotalSF;
                            var porchFloorMat = GetLogInformationForRoomAndQS(pRoom, (int)MhQuestSection.PorchFloorCovering);
                            var porchPercentCovered = pRoom.Covered;
                            var porchPercentEnclosed = pRoom.Enclosed;

                            LogCalcResult("            SF = {0}", porchSF);
                            LogCalcResult("            Porch Material = {0}", porchFloorMat);
                            LogCalcResult("            Percent Covered = {0}", porchPercentCovered);
                            LogCalcResult("            Percent Enclosed = {0}", porchPercentEnclosed);
                            LogCalcResult("");
                            break;
                        case GroupingType.SunroomIntegral:
                        case GroupingType.SunroomAttached:
                        case GroupingType.MiscGrouping:
                            var miscSF = pRoom.TotalSF;
                            LogCalcResult("            SF = {0}", miscSF);
                            if (groupType != GroupingType.MiscGrouping)
                            {
                                var heated = pRoom.Heated;
                                LogCalcResult("            Heated = {0}", heated);
                            }
                            else
                            {
                                LogCalcResult(String.Format("            Lanai Height = {0}", pRoom.LanaiHeight));
                                LogCalcResult(String.Format("            Built Over Pool = {0}", pRoom.BuiltOverPool));
                            }
                            LogCalcResult("");
                            break;
                    }
                }

                double d;
                try
                {
                    // An evaluation error ends the whole calculation. The message is appended to
                    // pErrStr when the caller passed one; otherwise it is shown in an error box.
                    d = ((double)Evaluator.Calculate(pPLItem.Calc, mhEvalHandlerR));
                }
                catch (EvaluatorErrorException)
                {
                    String str = String.Format("Unable to evaluate {0}\n", pPLItem.Calc);
                    if (pErrStr != null)
                    {
                        pErrStr = pErrStr + str;
                    }
                    else
                    {
                        OnShowErrorBox(str);
                    }
                    return (false);
                }

                // Quantities are rounded to two places. Items with a quantity of 0 or less stay in
                // the array but are neither logged nor counted.
                d = SysMath.Round(d, 2);
                pPLItem.Qty = d;

                if ((d > 0))
                {
                    LogPLItemString(pPLItem, true);
                    numRoomItems++;
                }
            }

            OnCalcProgressSetLine2Text("");
            LogCalcResult("Number of Structure items = {0}", numStructItems);
            LogCalcResult("Number of Room items = {0}", numRoomItems);
            return true;
        }

        /// <summary>
        /// Walks the item hierarchy for debugging. It collects data blocks along the MAIN and
        /// ATTACHED STRUCTURES paths, extracts and evaluates their items, and checks each item
        /// against the price list, then logs a summary of every problem list. _walkingDebugIH is
        /// true for the duration. Without a price list, it only logs that fact.
        /// </summary>
        public void WalkItemHierarchyForDebug(PriceList pl)
        {
            if (null == pl)
            {
                ClearCalcLogResults();
                LogCalcResult("\n*****NO PRICE LIST DEFINED*****\n");
                _finalCalcResults = _calcResults.ToString();
                return;
            }

            _walkingDebugIH = true;

            ClearCalcLogResults();

            LogCalcResult("GETTING CONDITIONAL DATA BLOCKS.....\n");

            IHBlockArray dataBlocks = new IHBlockArray();
            IHBlockArray dataBlocks2 = new IHBlockArray();
            // MAIN blocks feed the structure extraction and ATTACHED STRUCTURES blocks feed the
            // room extraction; both share the unknown-variable and empty-path lists.
            var path = new List<string> { "CALCULATION", "MAIN" };
            var path2 = new List<string> { "CALCULATION", "ATTACHED STRUCTURES" };
            var unknownVariableArray = new List<string>();
            var noItemsInPathArray = new List<string>();

            GetConditionalDataBlocksForDebugWalkIH(path, dataBlocks,
                unknownVariableArray, noItemsInPathArray);
            GetConditionalDataBlocksForDebugWalkIH(path2, dataBlocks2,
                unknownVariableArray, noItemsInPathArray);

            LogCalcResult("\n\nEXTRACTING ITEMS FROM DATA BLOCKS.....\n");

            PLItemArray plItems = new PLItemArray();
            var incorrectFormatArray = new List<string>();
            var unknownOptionArray = new List<string>();
            var unknownValueArray = new List<string>();
            ExtractStructItemsForDebugWalkIH(plItems, dataBlocks,
                unknownVariableArray,
                incorrectFormatArray, unknownOptionArray, unknownValueArray);
            ExtractRoomItemsForDebugWalkIH(plItems, dataBlocks2,
                unknownVariableArray,
                incorrectFormatArray, unknownOptionArray, unknownValueArray);

            XVDataMHCalc dataCalc = new XVDataMHCalc(this);
            var unableToEvaluateArray = new List<string>();
            var unableToFindItemArray = new List<string>();
            CalculateQuantitiesForDebugWalkIH(plItems, dataCalc, pl,
                unableToEvaluateArray, unableToFindItemArray);

            LogCalcResult("\n\n--------------------------------------------------------");
            LogCalcResult("SUMMARY");

            int stringCount = unknownVariableArray.Count;
            LogCalcResult("\n\nThe following variables or expressions could not be evaluated:");
            for (int i = 0; i < stringCount; i++)
            {
                LogCalcResult(unknownVariableArray[i]);
            }

            stringCount = noItemsInPathArray.Count;
            LogCalcResult("\n\nThe following paths had no items:");
            for (int i = 0; i < stringCount; i++)
            {
                LogCalcResult(noItemsInPathArray[i]);
            }

            stringCount = incorrectFormatArray.Count;
            LogCalcResult("\n\nThe following items had incorrect formats:");
            for (int i = 0; i < stringCount; i++)
            {
                LogCalcResult(incorrectFormatArray[i]);
            }

            stringCount = unknownOptionArray.Count;
            LogCalcResult("\n\nThe following unknown options were found:");
            for (int i = 0; i < stringCount; i++)
            {
                LogCalcResult(unknownOptionArray[i]);
            }

            stringCount = unknownValueArray.Count;
            LogCalcResult("\n\nThe following unknown values were found:");
            for (int i = 0; i < stringCount; i++)
            {
                LogCalcResult(unknownValueArray[i]);
            }

            stringCount = unableToEvaluateArray.Count;
            LogCalcResult("\n\nThe following items could not be evaluated:");
            for (int i = 0; i < stringCount; i++)
            {
                LogCalcResult(unableToEvaluateArray[i]);
            }
            stringCount = unableToFindItemArray.Count;
            LogCalcResult("\n\nThe following items could not be found in the price list:");
            for (int i = 0; i < stringCount; i++)
            {
                LogCalcResult(unableToFindItemArray[i]);
            }

            _finalCalcResults = _calcResults.ToString();
            _walkingDebugIH = false;
        }

        /// <summary>
        /// Builds the full path under the profile's item-hierarchy database, with a backslash
        /// between parts. If the path exists, its contents are walked recursively; otherwise an
        /// error box is shown and false is returned.
        /// </summary>
        public bool GetConditionalDataBlocksForDebugWalkIH(List<string> path,
            IHBlockArray dataBlocks, List<string> unknownVariableArray,
            List<string> noItemsInPathArray)
        {
            // For example, a path of CALCULATION and MAIN becomes
            // ELDAVIO\branch\CALCULATION\MAIN.
            string currentPath = string.Format(@"ELDAVIO\{0}\", ItemHierBranch);

            var ihd = ItemHierarchy.OpenCurrentProfileDatabase(ProfileCode);
            int count = path.Count;
            for (int i = 0; i < count; i++)
            {
                currentPath += path[i];
                if ((i + 1 < count))
                    currentPath += "\\";
            }
            IHBaseDoc pIHDoc;
            if (ihd.FindPath(currentPath, out pIHDoc))
            {
                // A trailing backslash lets child header names be appended directly.
                currentPath += "\\";
                GetConditionalDataBlocksForDebugWalkIH(currentPath, pIHDoc,
                    dataBlocks, unknownVariableArray, noItemsInPathArray);
            }
            else
            {
                OnShowErrorBox(XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(currentPath));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks depth first. A header whose condition tests true is entered with its description
        /// appended to the path, and a data node becomes a block with Percent 100 and the current
        /// path. Because TestConditionalForDebugWalkIH always returns true, every header is
        /// visited.
        /// </summary>
        public void GetConditionalDataBlocksForDebugWalkIH(String path,
            IHBaseDoc pIHDoc,
            IHBlockArray dataBlocks,
            List<string> unknownVariableArray,
            List<string> noItemsInPathArray)
        {
            IHBaseDoc pHeaderNext;
            if ((pIHDoc.GetFirst(out pHeaderNext)))
            {
                do
                {
                    if ((pHeaderNext.Type == IHDocTypes.Header))
                    {
                        var pHeader = pHeaderNext;
                        string currCond = pHeader.Description;
                        if (TestConditionalForDebugWalkIH(path, currCond, unknownVariableArray))
                        {
                            string newPath = String.Format("{0}{1}\\", path, currCond);
                            GetConditionalDataBlocksForDebugWalkIH(newPath, pHeader,
                                dataBlocks, unknownVariableArray, noItemsInPathArray);
                        }
                    }
                    else if ((pHeaderNext.Type == IHDocTypes.Data))
                    {
                        var pData = (IHDataDoc)pHeaderNext;
                        var dataBlock = new IHBlock();

                        string data = pData.Data;
                        dataBlock.Data = data;
                        dataBlock.Percent = 100;
                        dataBlock.Path = path;

                        dataBlocks.Add(dataBlock);

                        // An empty data node is still added as a block, and is also recorded in
                        // noItemsInPathArray.
                        if (dataBlock.Data.Length == 0)
                        {
                            String noItems = String.Format("*****No items in path {0}", path);
                            LogCalcResult(noItems);
                            noItemsInPathArray.Add(noItems);
                        }

                        LogCalcResult("Processed Path: {0}", path);
                    }
                } while (pIHDoc.GetNext(ref pHeaderNext));
            }
        }

        /// <summary>
        /// Splits the condition into OR pieces and each piece into &amp;-parts, and tests every
        /// part so that unknown variables get logged. The part results are discarded and true is
        /// returned.
        /// </summary>
        public bool TestConditionalForDebugWalkIH(String path,
            String cond, List<string> unknownVariableArray)
        {
            List<String> orPieces = GetOrPieces(cond);
            int size = orPieces.Count;
            for (int i = 0; i < size; i++)
            {
                String orPiece = orPieces[i];
                int amp;
                int start = 0;
                double percent;
                String conditional;
                while ((amp = orPiece.IndexOf('&', start)) != -1)
                {
                    String bit = orPiece.Substring(start, amp - start);
                    TestPartForDebugWalkIH(path, bit, out percent, out conditional,
                        unknownVariableArray);
                    start = amp + 1;
                }
                String bit1 = orPiece.Substring(start);
                TestPartForDebugWalkIH(path, bit1, out percent, out conditional,
                    unknownVariableArray);
            }

            return true;
        }

        /// <summary>
        /// Parses one part into a variable and its expressions; a part that cannot be parsed counts
        /// as 100 percent. Each expression is tried as a structure variable, then, if var is not a
        /// room variable, as a section tag, and an unknown one is logged. An expression that
        /// neither test settles is appended to conditional and counts as true. Always returns true.
        /// </summary>
        public bool TestPartForDebugWalkIH(String path, String part,
            out double percentage, out String conditional,
            List<string> unknownVariableArray)
        {
            conditional = null;

            string varRead = String.Empty;
            List<String> expressions = new List<String>();
            bool applyVar = false;

            bool trueValue = false;
            // First parse the part to get the variable and the expressions
            if ((!(XVData.ParseConditionalPart(part, ref varRead, expressions, ref applyVar))))
            {
                percentage = 100.0;
                return true;
            }
            percentage = 0;

            for (int i = 0; i < expressions.Count; i++)
            {
                String je = expressions[i];

                bool isPercentage = false;
                if ((!TestStructVarForDebugWalkIH(varRead, je, ref isPercentage,
                    ref percentage, ref trueValue)))
                {
                    bool testedValue = false;
                    if (RoomVars.LookupTag(varRead) == -1)
                    {
                        if ((TestStructSectionVarForDebugWalkIH(path, varRead, je, out isPercentage,
                            ref percentage, ref trueValue)))
                        {
                            testedValue = true;
                        }
                        else
                        {
                            String str = String.Format("*****Unknown variable {0} or expression {1} in item hierarchy header {2}", varRead, je, path);
                            LogCalcResult(str);
                            unknownVariableArray.Add(str);
                        }
                    }

                    if (testedValue == false)
                    {
                        AppendConditional(ref conditional, varRead, je, ref applyVar);

                        trueValue = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Debug counterpart of TestStructVar that mostly checks whether expr is a valid value. M
        /// and RO accept any question tag of their section and SZ accepts any seismic zone. C, Q,
        /// SHM and NADA still compare against the current data.
        /// </summary>
        protected override bool TestStructVarForDebugWalkIH(String var, String expr, ref bool isPercentage,
            ref double percentage, ref bool trueValue)
        {
            isPercentage = false;

            switch (var[0])
            {
                case 'C':   // C = Configuration
                    if ((var == "C"))
                    {
                        trueValue |= (ConfigTag == expr);
                        return true;
                    }
                    break;
                case 'F':   // For F type of variable like FND
                    if ((var == "FND"))
                    {
                        if ((GetExpressionIsValid(MhQuestSection.FoundationOptions, ref trueValue, ref expr)))
                        {
                            return true;
                        }
                    }
                    break;
                case 'M':   // Manufacturer
                    if ((var == "M"))
                    {
                        // M is resolved through its section index; when no section has that tag,
                        // the test falls through to the base class.
                        var mSectionIndex = GetQuestionSectionIndex("M");
                        if (mSectionIndex < 0)
                            break;

                        var mQuestions = GetQuestions(mSectionIndex);
                        var mCount = mQuestions.Count;
                        for (int id = 0; id < mCount; id++)
                            if (expr == mQuestions[id].Tag)
                            {
                                trueValue = true;
                                return true;
                            }
                    }
                    break;
                case 'N':   // NADA invoice
                    if ((var == "NADA"))
                    {
                        if (string.Equals(expr, "TRUE"))
                        {
                            trueValue |= (SysMath.CompareDoubles(NadaRCV_MH, 0) > 0);
                        }
                        else if (string.Equals(expr, "FALSE"))
                        {
                            trueValue |= (SysMath.CompareDoubles(NadaRCV_MH, 0) <= 0);
                        }
                        return true;
                    }
                    break;
                case 'Q':   // Quality
                    if ((var == "Q"))
                    {
                        trueValue |= (StructQuality == expr);
                        return true;
                    }
                    break;
                case 'R':   // Room Option
                    if ((var == "RO"))
                    {
                        var roSectionIndex = GetQuestionSectionIndex("RO");
                        if (roSectionIndex < 0)
                            break;
                        var roQuestions = GetQuestions(roSectionIndex);
                        var roCount = roQuestions.Count;
                        for (var rk = 0; rk < roCount; rk++)
                            if (expr == roQuestions[rk].Tag)
                            {
                                trueValue = true;
                                return true;
                            }
                    }
                    break;
                case 'S':
                    if (var == "SZ" && XVData.IsSeismicZone(expr))
                    {
                        trueValue = true;
                        return true;
                    }
                    if ((var == "SHM"))
                    {
                        trueValue |= (GetTagForSingleAnswerQuestionSection(FoundationShapeQuestionSection) == expr);
                        return true;
                    }
                    break;
            }
            return base.TestStructVarForDebugWalkIH(var, expr, ref isPercentage, ref percentage, ref trueValue);
        }

        /// <summary>
        /// True when expr is a question tag of the section named var. Returns false both for an
        /// unknown section and for an unknown tag, and always leaves isPercentage false.
        /// </summary>
        public bool TestStructSectionVarForDebugWalkIH(String path, String var,
            String expr, out bool isPercentage, ref double percentage,
            ref bool trueValue)
        {
            isPercentage = false;

            int sectionIndex = GetQuestionSectionIndex(var);
            if ((sectionIndex == -1))
            {
                return false;
            }

            Questions questions = GetQuestions(sectionIndex);
            int numQuestions = questions.Count; // total number of questions

            //Look for tag match
            for (int i = 0; i < numQuestions; i++)
            {
                if ((expr == questions[i].Tag))
                {
                    trueValue = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests each block's condition without a room. Blocks that pass contribute items with room
        /// index -1 and the condition's percentage. Returns false at the first extraction failure.
        /// </summary>
        public bool ExtractStructItemsForDebugWalkIH(PLItemArray plItems,
            IHBlockArray dataBlockArray,
            List<string> unknownVariableArray,
            List<string> incorrectFormatArray,
            List<string> unknownOptionArray,
            List<string> unknownValueArray)
        {
            int numBlocks = dataBlockArray.Count;

            for (int i = 0; i < numBlocks; i++)
            {
                double percentFactor;
                bool haveAggregateRooms = TestAggregateRoomConditionalForDebugWalkIH(
                    dataBlockArray[i].Conditional, out percentFactor,
                    dataBlockArray[i].Path, unknownVariableArray, unknownValueArray);

                if ((haveAggregateRooms))
                {
                    if ((!ExtractItemsFromDataForDebugWalkIH(plItems,
                        dataBlockArray[i], null, -1, percentFactor, incorrectFormatArray,
                        unknownOptionArray)))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same as the structure version, but tests conditions against a new XVRoomDoc at size 0
        /// and extracts items for it. aLastFailedCond receives the last failing part.
        /// </summary>
        public bool ExtractRoomItemsForDebugWalkIH(PLItemArray plItems, IHBlockArray dataBlockArray,
            List<string> unknownVariableArray,
            List<string> incorrectFormatArray,
            List<string> unknownOptionArray,
            List<string> unknownValueArray)
        {
            XVRoomDoc pRoom = new XVRoomDoc();
            int numBlocks = dataBlockArray.Count;
            string aLastFailedCond = string.Empty;

            for (int i = 0; i < numBlocks; i++)
            {
                double percentFactor;
                bool haveNonAggregateRooms = TestRoomConditionalForDebugWalkIH(pRoom, 0,
                    dataBlockArray[i].Conditional,
                    out percentFactor, ref aLastFailedCond, dataBlockArray[i].Path,
                    unknownVariableArray, unknownValueArray);
                if ((haveNonAggregateRooms))
                {
                    if (!ExtractItemsFromDataForDebugWalkIH(plItems, dataBlockArray[i], pRoom, 0,
                        percentFactor, incorrectFormatArray, unknownOptionArray))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A condition passes when, in some OR piece, the last &amp;-part tests true; earlier
        /// &amp;-parts only record a failure in pLastFailedCond and scale the percentage.
        /// Percentages multiply as percents, so parts of 50 and 80 give 100 x 0.5 x 0.8 = 40.
        /// percentage restarts at 100 for each piece.
        /// </summary>
        public bool TestRoomConditionalForDebugWalkIH(XVRoomDoc pRoom, int roomSize,
            String cond, out double percentage, ref String pLastFailedCond,
            String path,
            List<string> unknownVariableArray,
            List<string> unknownValueArray)
        {
            percentage = 100;
            List<String> orPieces = GetOrPieces(cond);
            int size = orPieces.Count;
            for (int j = 0; j < size; j++)
            {
                percentage = 100;
                String orPiece = orPieces[j];
                int amp;
                int start = 0;
                double perc;
                String amper;
                while ((amp = orPiece.IndexOf('&', start)) != -1)
                {
                    amper = orPiece.Substring(start, amp - start);
                    if ((!TestRoomPartForDebugWalkIH(pRoom, roomSize, amper, out perc,
                        path, unknownVariableArray, unknownValueArray)))
                    {
                        // Save last conditional that failed
                        if (pLastFailedCond != null)
                        {
                            pLastFailedCond = amper;
                        }
                    }
                    percentage = percentage * perc / 100;
                    start = amp + 1;
                }

                amper = orPiece.Substring(start);
                if ((TestRoomPartForDebugWalkIH(pRoom, roomSize, amper, out perc,
                    path, unknownVariableArray, unknownValueArray)))
                {
                    percentage = percentage * perc / 100;
                    return true;
                }

                // Save last conditional that failed
                if (pLastFailedCond != null)
                {
                    pLastFailedCond = amper;
                }
            }

            return false;
        }

        /// <summary>
        /// Debug mirror of CalculateQuantities. Items with RoomID 0 at the start are structure
        /// items and the rest are room items. An evaluation error is logged and skipped instead of
        /// ending the walk. Every evaluated item is looked up in the price list, with an empty
        /// action read as +, and a non-zero result is logged as not found.
        /// </summary>
        public bool CalculateQuantitiesForDebugWalkIH(PLItemArray plItems,
            XVDataMHCalc dataCalc, PriceList pl,
            List<string> unableToEvaluateArray,
            List<string> unableToFindItemArray)
        {
            LogCalcResult("\nCALCULATING QUANTITIES:");

            int numRoomItems = 0;
            int numStructItems = 0;
            int numPLItems = plItems.Count;
            // First do structure items
            MhEvalHandlerS mhEvalHandler = new MhEvalHandlerS(this, dataCalc);
            int i = 0;
            for (; i < numPLItems; i++)
            {
                PLItem pPLItem = plItems[i];
                if ((pPLItem.RoomID != 0))
                {
                    break;
                }
                double d;
                try
                {
                    d = ((double)Evaluator.Calculate(pPLItem.Calc, mhEvalHandler));
                }
                catch (EvaluatorErrorException)
                {
                    String str = String.Format("*****Unable to evaluate {0} in path {1}", pPLItem.Calc, pPLItem.Path);
                    LogCalcResult(str);
                    unableToEvaluateArray.Add(str);
                    continue;
                }

                d = SysMath.Round(d, 2);
                pPLItem.Qty = d;
                LogPLItemString(pPLItem);
                numStructItems++;

                string act = string.IsNullOrEmpty(pPLItem.Act) ? "+" : pPLItem.Act;

                TransferItemDoc item = TransferItemDoc.Create();


                var result = item.GetFromPLAsUsedInEstimate(
                    EstData.Xm8State,
                    (ProjectDoc)EstData,
                    pl,
                    0,
                    pPLItem.Cat,
                    pPLItem.Sel,
                    act,
                    XVITEMFLAGS);

                if (result != 0)
                {
                    String str = String.Format("*****Unable to find item {0} {1} {2} in price list", pPLItem.Cat, pPLItem.Sel, act);
                    LogCalcResult(str);
                    unableToFindItemArray.Add(str);
                }
            }

            // Now do room items
            // Set up MH evalHandler.
            int roomID = 0;
            XVRoomDoc pRoom = new XVRoomDoc();
            int prevRoomSize = -1;
            DimVars dimVars = new DimVars();
            ABSymbolTree3Doc roomVars = new ABSymbolTree3Doc();
            MhEvalHandler mhEvalHandlerR = new MhEvalHandler(this, roomVars, dimVars);
            for (; i < numPLItems; i++)
            {
                PLItem pPLItem = plItems[i];
                // Update the room info if required
                if ((pPLItem.RoomID != roomID))
                {
                    roomID = pPLItem.RoomID;
                    // A fresh XVRoomDoc is created for each room here. A room ID that cannot be
                    // found ends the walk with false.
                    pRoom = new XVRoomDoc();
                    if ((!XVRooms.GetFromID(roomID, pRoom)))
                    {
                        OnShowErrorBox(XVRS.UNABLE_TO_FIND_ROOM_IN_CALCULATEQUANTITIES);
                        return false;
                    }

                    mhEvalHandlerR.RoomCount = 1;
                    prevRoomSize = -1;
                    roomVars.Empty();
                    roomVars.Assign(pRoom.XpertVars);
                }

                if ((pPLItem.RoomSize != prevRoomSize))
                {
                    prevRoomSize = pPLItem.RoomSize;
                    FillDimensioningVars(dimVars, dataCalc,
                        pRoom, prevRoomSize, mhEvalHandlerR);
                }

                double d;
                try
                {
                    d = ((double)Evaluator.Calculate(pPLItem.Calc, mhEvalHandlerR));
                }
                catch (EvaluatorErrorException)
                {
                    String str = String.Format("*****Unable to evaluate {0} in path {1}", pPLItem.Calc, pPLItem.Path);
                    LogCalcResult(str);
                    unableToEvaluateArray.Add(str);
                    continue;
                }

                d = SysMath.Round(d, 2);
                pPLItem.Qty = d;

                LogPLItemString(pPLItem, true);
                numRoomItems++;

                string act = string.IsNullOrEmpty(pPLItem.Act) ? "+" : pPLItem.Act;

                TransferItemDoc item = TransferItemDoc.Create();


                var result = item.GetFromPLAsUsedInEstimate(
                    EstData.Xm8State,
                    (ProjectDoc)EstData,
                    pl,
                    0,
                    pPLItem.Cat,
                    pPLItem.Sel,
                    act,
                    XVITEMFLAGS);
                if (result != 0)
                {
                    String str = String.Format("*****Unable to find item {0} {1} {2} in price list", pPLItem.Cat, pPLItem.Sel, act);
                    LogCalcResult(str);
                    unableToFindItemArray.Add(str);
                }
            }

            LogCalcResult("\nNumber of Structure items = {0}", numStructItems);
            LogCalcResult("Number of Room items = {0}", numRoomItems);
            LogCalcResult("Total Number of items = {0}", numRoomItems + numStructItems);
            return true;
        }

        /// <summary>
        /// Aggregate form of the room test: parts are tested with no room, so only section
        /// variables apply. The percentage combines as in TestRoomConditionalForDebugWalkIH.
        /// </summary>
        public bool TestAggregateRoomConditionalForDebugWalkIH(String cond, out double percentage,
            String path,
            List<string> unknownVariableArray,
            List<string> unknownValueArray)
        {
            percentage = 100;

            List<String> orPieces = GetOrPieces(cond);
            int size = orPieces.Count;
            for (int j = 0; j < size; j++)
            {
                percentage = 100;
                String orPiece = orPieces[j];
                int amp;

                int start = 0;
                double perc;
                String amper;
                while ((amp = orPiece.IndexOf('&', start)) != -1)
                {
                    amper = orPiece.Substring(start, amp - start);
                    TestRoomPartForDebugWalkIH(null, 0, amper, out perc,
                        path, unknownVariableArray, unknownValueArray);
                    percentage = percentage * perc / 100;
                    start = amp + 1;
                }

                amper = orPiece.Substring(start);
                if ((TestRoomPartForDebugWalkIH(null, 0, amper, out perc,
                    path, unknownVariableArray, unknownValueArray)))
                {
                    percentage = percentage * perc / 100;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A part that cannot be parsed counts as 100 percent. With a room, recognised room
        /// variables are tested first and OR-ed into applies. Everything else goes to the section
        /// test, and a false result from it ends this method with false.
        /// </summary>
        public bool TestRoomPartForDebugWalkIH(XVRoomDoc pRoom, int roomSize,
            String part, out double percentage,
            String path,
            List<string> unknownVariableArray,
            List<string> unknownValueArray)
        {
            string varRead = string.Empty;
            List<String> expressions = new List<String>();
            bool applyVar = false;
            bool isPercentage = false;
            if ((!(ParseConditionalPart(part, ref varRead, expressions, ref applyVar))))
            {
                percentage = 100.0;
                return true;
            }
            percentage = 0;

            bool applies = false;
            for (int j = 0; j < expressions.Count; j++)
            {
                String je = expressions[j];
                bool result;
                if (pRoom != null
                    && TestRoomVarForDebugWalkIH(pRoom,
                    roomSize, varRead, je, path, out result,
                    unknownValueArray))
                {
                    applies |= result;
                    continue;
                }

                if ((!TestRoomSectionVarForDebugWalkIH(pRoom,
                    varRead, je, ref isPercentage,
                    ref percentage, ref applies, path, unknownVariableArray)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether a room variable's value is a known one rather than testing the room; for
        /// most variables result is true whatever the value. Unknown deck shapes, garage subtypes,
        /// sizes, room types and qualities are logged to unknownValueArray. Unknown sizes, types
        /// and qualities then return false, so the caller tries a section. Variables not listed
        /// also return false.
        /// </summary>
        public bool TestRoomVarForDebugWalkIH(XVRoomDoc room, int roomSize,
            String var, String expr,
            String path, out bool result,
            List<string> unknownValueArray)
        {
            result = false;

            switch (var)
            {
                case "BOP":   // Built over pool
                    if (string.Equals(expr, "TRUE"))
                    {
                        result = true;
                    }
                    else if (string.Equals(expr, "FALSE"))
                    {
                        result = true;
                    }
                    return true;
                case "COV":   // Covered
                case AGR_DIM_BY_DH:
                case "DL":   // Deck Levels
                    result = true;
                    return true;
                case "DS":   // Deck Shape
                    {
                        int i = DeckShapeValues.LookupTag(expr);
                        if (i == -1)
                        {
                            String str = String.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}",
                                expr, var, path);
                            LogCalcResult(str);
                            unknownValueArray.Add(str);
                        }
                        result = true;
                        return (true);
                    }
                case "ENC":   // Enclosed
                    result = true;
                    return true;
                case "GST":   // Garage Subtype
                    {
                        int i = GarageSubTypeValues.LookupTag(expr);
                        if (i == -1)
                        {
                            var str = String.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}",
                                expr, var, path);
                            LogCalcResult(str);
                            unknownValueArray.Add(str);
                        }
                    }
                    result = true;
                    return true;
                case "HEAT":   // Heated
                    if (string.Equals(expr, "TRUE"))
                    {
                        result = true;
                    }
                    else if (string.Equals(expr, "FALSE"))
                    {
                        result = true;
                    }
                    return (true);
                case "LH":   // Lanai Height
                    result = true;
                    return true;
                // Room sizes are accepted from both the standard and the garage size tables.
                case "RS":   // Room Size
                    int rsLen = StandardRoomSizeValues.Count;
                    for (int i = 0; i < rsLen; i++)
                    {
                        if (expr == StandardRoomSizeValues.GetTag(i))
                        {
                            result = true;
                            return (true);
                        }
                    }
                    var rsLen2 = _garageSizeValues.Count;
                    for (int i = 0; i < rsLen2; i++)
                    {
                        if (expr == _garageSizeValues.GetTag(i))
                        {
                            result = true;
                            return (true);
                        }
                    }

                    var roomSizeStr = String.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}",
                        expr, var, path);
                    LogCalcResult(roomSizeStr);
                    unknownValueArray.Add(roomSizeStr);
                    break;
                case "RT":   // Room type (specific)
                    // BTH is accepted in addition to the RoomTypeIHValues tags.
                    if (expr == "BTH")
                    {
                        result = true;
                        return true;
                    }
                    int typeLen = XVData.RoomTypeIHValues.Count;
                    for (int i = 0; i < typeLen; i++)
                    {
                        if (expr == XVData.RoomTypeIHValues.GetTag(i))
                        {
                            result = true;
                            return true;
                        }
                    }
                    var typeStr = String.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}",
                        expr, var, path);
                    LogCalcResult(typeStr);
                    unknownValueArray.Add(typeStr);
                    break;
                case "RQ":   // Room quality
                    // The accepted codes include ST, A and H from StructQuality, plus U, C and P.
                    if ((expr == "U" || expr == "ST" || expr == "A" || expr == "H" || expr == "C" || expr == "P"))
                    {
                        result = true;
                        return true;
                    }

                    var unknownQuality = String.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}",
                        expr, var, path);
                    LogCalcResult(unknownQuality);
                    unknownValueArray.Add(unknownQuality);
                    break;
                case "Y":   // Year built
                    result = true;
                    return true;
            }

            return false;
        }

        /// <summary>
        /// An unknown section name is logged as unknown and counted as matching. A known one also
        /// returns true, so the debug walk goes on to check the items it guards.
        /// </summary>
        public bool TestRoomSectionVarForDebugWalkIH(XVRoomDoc pRoom,
            String var, String expr, ref bool isPercentage,
            ref double percentage, ref bool trueValue,
            String path,
            List<string> unknownVariableArray)
        {
            int sectionIndex = GetQuestionSectionIndex(var);
            if ((sectionIndex == -1))
            {
                var str = String.Format("Unknown variable {0} in item hierarchy header in path {1}",
                    var, path);

                LogCalcResult(str);
                unknownVariableArray.Add(str);
                trueValue = true;
                return true;
            }

            // A known section that is not a count section is reported as a percentage; percentage
            // and trueValue are left as they were.
            if ((!IsQuestionSectionCount(sectionIndex)))
            {
                isPercentage = true;
            }

            return true;
        }
    }
}
