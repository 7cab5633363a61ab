/*
 * Values a condominium unit by comparing what its original finishes and fixtures cost with what
 * their replacements cost, using answers kept in the estimate's XpertVars symbol tree. XVDataAB
 * loads and saves those answers and the per-section edited flags through EstData.
 * CalculateTotalValuation runs a fixed sequence of steps. It gathers input and derives story
 * fractions and square footage. It turns each as-built item into original and replacement blocks
 * and walks the item hierarchy to attach the data blocks whose header conditions a block passes.
 * It then extracts price-list items, evaluates their quantities, prices them and rolls them into
 * two subtotal sets. Per-section block lists, indexed by ABQuestionSection, carry state from stage
 * to stage. A dictionary keyed by container index and item position carries each item's include
 * decision from pricing to subtotalling. The ForDebugWalkIH methods walk the same hierarchy and
 * log problems instead of stopping.
 */
using System;
using System.Collections.Generic;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;

namespace XV
{
	/// <summary>
	/// Condo variant of XVData. The question sections, UI sections and struct variables are fixed
	/// by the enums and tag arrays at the end of the class, and those arrays must keep the enums'
	/// order because every lookup indexes them by enum value.
	/// </summary>
	public class XVDataAB : XVData
	{
		#region Constants

		/// <summary>
		/// Number of IPW slots that GetSharedVariable adds up when the plain name IPW is asked for.
		/// </summary>
		internal const int MAX_LEVELS = 10;

		#endregion

		#region Private Variables

		/// <summary>
		/// Only stored and returned through ForceValidation; no method in this class reads it.
		/// </summary>
		private bool _forceValidation;
		/// <summary>
		/// Quantity of the block whose items CalculateQuantities is evaluating; it is reassigned
		/// before each block's expressions run.
		/// </summary>
		private double _inputValue;
		/// <summary>
		/// When true, CalculateTotalSF takes total SF from UserDefinedTotalSF and backs room SF out
		/// of it instead of summing rooms. Saved and loaded under TAG_SF_KNOWN.
		/// </summary>
		private bool _SFKnown;

		/// <summary>
		/// Display resource names returned by GetQuestionSectionDesc, one per ABQuestionSection
		/// value in the same order; it has 42 entries, like abSectionTags.
		/// </summary>
		private string[] abSectionUIResNames = { XVRS.PROFILE_CAPS, XVRS.FLOOR_COVERING, XVRS.WALL_FINISH, XVRS.CEILING_FINISH,
										 XVRS.REFRIGERATOR, XVRS.RANGE_OVEN, XVRS.RANGE_HOOD, XVRS.DISHWASHER,
										 XVRS.OTHER_KITCHEN_UPGRADES, XVRS.COUNTERTOPS, XVRS.CABINETS, XVRS.NEW_CABINET_FEATURES_ADDED, 
										 XVRS.SINKS, XVRS.BATHTUB, 
										 XVRS.SEPARATE_SHOWER, XVRS.TOILET, XVRS.BIDET, XVRS.VANITY_TOPS, XVRS.VANITY_CABINET, XVRS.NEW_VANITY_FEATURES_ADDED,
										 XVRS.OTHER_FEATURES_ADDED,
										 XVRS.CHANDELIER, XVRS.BATH_VANITY_LIGHTS, XVRS.OTHER_LIGHTS, XVRS.LIGHTS_ADDED, XVRS.INTERIOR_DOORS, XVRS.WINDOW_TRIM, 
										 XVRS.BASE_MOLDING, XVRS.CROWN_MOLDING, XVRS.CHAIR_RAIL, XVRS.DECORATIVE_BEAMS, XVRS.OTHER_INTERIOR_FEATURES_ADDED, 
										 XVRS.HEATING, XVRS.AIR_CONDITIONING, XVRS.SPECIALTY_SYSTEMS, XVRS.FIREPLACES,
										 XVRS.DOORS_EXTERIOR, XVRS.WINDOWS, XVRS.OTHER_EXTERIOR_FEATURES_ADDED,
										 XVRS.PATIO___DECKS, XVRS.PATIO___DECK_COVER, XVRS.ENCLOSURE			
									 };

		/// <summary>
		/// One edited flag per question section, indexed by ABQuestionSection. WriteToEstData saves
		/// it as a comma-separated tag list and ReadFromEstData rebuilds it from that list.
		/// </summary>
		bool[] _questionSectionsEdited = new bool[(int)ABQuestionSection.Count];
		#endregion // Private Variables

		/// <summary>
		/// Non-temporary instance, so the room document is opened during construction.
		/// </summary>
		public XVDataAB(EstData estData2)
			: this(estData2, false)
		{
		}

		public XVDataAB(EstData estData2, bool temporary)
			: base(estData2, "CONDO", temporary)
		{
			// IsCondoAB is the only type flag set to true here.
			IsResidential = false; 
			IsCommercial = false; 			
			IsAgricultural = false; 
			IsCondoBWI = false; 
			IsCondoAB = true; 
			IsManHome = false; 

			// Every flag starts cleared; ReadFromEstData later sets the ones saved as edited.
			for (int i = 0; i < (int)ABQuestionSection.Count; i++)
				_questionSectionsEdited[i] = false;
			// Temporary instances do not open the room document here; OpenXVRooms can still be
			// called later.
			if (!temporary)
				OpenXVRooms();
			AllocateQuestionArrays();
		}

		/// <summary>
		/// UI section tags come from the static _uiSectionValues, which all instances share.
		/// </summary>
		protected override XVValues UISectionValues
		{
			get { return _uiSectionValues; }
		}
		
		/// <summary>
		/// Condos report 0 for the year-built struct variable; the year itself is kept through
		/// YearBuilt and TAG_YEAR_BUILT.
		/// </summary>
		public override int StructVarYearBuilt { get { return 0; } }

		/// <summary>
		/// Both counts come from the enums' Count members, so a new section means extending the
		/// enum and its tag and name arrays together.
		/// </summary>
		public override int QuestionSectionCount { get { return (int)ABQuestionSection.Count; } }
		public override int UISectionCount { get { return (int)AbUiSection.Count; } }

		public override int OwnerInfoSectID { get { return (int)AbUiSection.Owner; } }
		public override int InterviewInfoSectID { get { return (int)AbUiSection.InterviewInfo; } }

		/// <summary>
		/// Condos have no roof type: the getter returns an empty string and any assignment is
		/// ignored.
		/// </summary>
		public override string RoofType
		{
			get { return ""; }
			set { }
		}

		/// <summary>
		/// Static, so every instance shares the two struct variable tags; ReadFromEstData and
		/// WriteToEstData use it to turn StructVarsEdited into a tag list and back.
		/// </summary>
		public static XVValues StructVars { get { return _structVars; } }
		#region Public Properties

		public double InputValue
		{
			get { return _inputValue; }
			set { _inputValue = value; }
		}

		#endregion // Public Properties

		#region Public Functions

		#region Overridden Functions

		/// <summary>
		/// A negative index gives an empty string. An index at or past the section count throws,
		/// since abSectionTags holds exactly one entry per section.
		/// </summary>
		public override string GetQuestionSectionTag(int index)
		{
			if (index > -1)
				return abSectionTags[index];
			return "";
		}

		/// <summary>
		/// Same bounds rule as GetQuestionSectionTag, applied to the display names.
		/// </summary>
		public override string GetQuestionSectionDesc(int index)
		{
			if (index > -1)
				return abSectionUIResNames[index];
			return "";
		}

		/// <summary>
		/// A negative index is reported as not edited instead of being looked up.
		/// </summary>
		public override bool GetQuestionSectionEdited(int index)
		{
			return index > -1 && _questionSectionsEdited[index];
		}

		/// <summary>
		/// Linear search of abSectionTags that returns -1 for a name that is not a section tag.
		/// TestItemVar relies on that -1 to try the other item variables. Example: FC gives 1, RF
		/// gives 4, an unknown tag gives -1.
		/// </summary>
		public override int GetQuestionSectionIndex(string tag)
		{
			int index = -1;
			for (int i = 0; i < (int)ABQuestionSection.Count; i++)
			{
				if (abSectionTags[i] == tag)
				{
					index = i;
					break;
				}
			}
			return index;
		}

		/// <summary>
		/// Unlike GetQuestionSectionTag, a negative index is not checked here, so it throws.
		/// </summary>
		public override string GetTagForQuestionSection(int qs)
		{
			return abSectionTags[qs];
		}

		/// <summary>
		/// True for the sections answered with counts. Profile, the three interior finish sections,
		/// and the patio/deck, deck cover and enclosure sections fall through to false.
		/// </summary>
		public override bool IsQuestionSectionCount(int qs)
		{
			switch ((ABQuestionSection)qs)
			{
				// Count boxes
				case ABQuestionSection.Refrigerator:
				case ABQuestionSection.RangeOven:
				case ABQuestionSection.RangeHood:
				case ABQuestionSection.Dishwasher:
				case ABQuestionSection.OtherKitchenUpgrades:
				case ABQuestionSection.Countertops:
				case ABQuestionSection.Cabinets:
				case ABQuestionSection.CabinetFeatures:
				case ABQuestionSection.Sink:
				case ABQuestionSection.Bathtub:
				case ABQuestionSection.SeparateShower:
				case ABQuestionSection.Toilet:
				case ABQuestionSection.Bidet:
				case ABQuestionSection.VanityTops:
				case ABQuestionSection.VanityCabinets:
				case ABQuestionSection.NewVanityFeatures:
				case ABQuestionSection.OtherFeaturesAdded:
				case ABQuestionSection.Chandelier:
				case ABQuestionSection.BathVanityLights:
				case ABQuestionSection.OtherLights:
				case ABQuestionSection.LightsAdded:
				case ABQuestionSection.InteriorDoors:
				case ABQuestionSection.WindowTrim:
				case ABQuestionSection.BaseMolding:
				case ABQuestionSection.CrownMolding:
				case ABQuestionSection.ChairRail:
				case ABQuestionSection.DecorativeBeams:
				case ABQuestionSection.InteriorFeaturesAdded:
				case ABQuestionSection.Heating:
				case ABQuestionSection.AirConditioning:
				case ABQuestionSection.SpecialtySystems:
				case ABQuestionSection.Fireplaces:
				case ABQuestionSection.ExteriorDoors:
				case ABQuestionSection.Windows:
				case ABQuestionSection.OtherExteriorFeatures:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Creates the room document once and roots it at the estimate's group tree. Later calls
		/// find it already set and return at once. The result is true in every case.
		/// </summary>
		public bool OpenXVRooms()
		{
			if (_pXVRooms != null)
				return true;
			_pXVRooms = new XVRoomsDoc(this);
			_pXVRooms.SetGroupingRoot(EstData.RootGroup);
			return true;
		}

		/// <summary>
		/// Returns null when no estimate can be read from the file. Otherwise the new object has
		/// loaded its answers, and it is returned whatever ReadFromEstData reports.
		/// </summary>
		public static XVDataAB CreateFromCompressedFile(string fileName, IXm8State xm8State)
		{
			EstData data = CreateEstDataFromFile(fileName, xm8State);
			if (data == null)
				return null;
			XVDataAB adarcXpertVars = new XVDataAB(data);
			adarcXpertVars.ReadFromEstData();
			return adarcXpertVars;
		}

		/// <summary>
		/// Base defaults are applied first. The first profile tag is then set to 100 percent and
		/// the year built to the initial default.
		/// </summary>
		public override void SetInitialDefaults()
		{
			base.SetInitialDefaults();

			// Profile tag 0 is the one struct type that starts at 100 percent; GatherStructureInfo
			// reads the same tag as the one-story fraction.
			string structType = QualityWizardPointSystem.GetProfileTag(0);
			string @var = structType;
			PutPercentStructType(@var, 100);
			PutYearBuilt(InitialDefaultYearBuilt);
		}

		/// <summary>
		/// The year that XWDateTime(true) reports, minus five.
		/// </summary>
		public int InitialDefaultYearBuilt
		{
			get 
			{ 
				XWDateTime date1 = new XWDateTime(true);
				int year = date1.Year;
				int result = year - 5;
				return result;
			}
		}

		/// <summary>
		/// Only the owner, interview and general info sections have to be seen; every other UI
		/// section is optional.
		/// </summary>
		protected override bool RequiredToSeeSection(int section)
		{
			// Owner Info, Interview Info and General Info tabs
			if (section == (int)AbUiSection.Owner
				|| section == (int)AbUiSection.InterviewInfo
				|| section == (int)AbUiSection.GeneralInfo)
				return true;
			return false;
		}

		/// <summary>
		/// Every check runs even after one has failed, so the message string collects all problems,
		/// one per line. The result is false if any check failed.
		/// </summary>
		public override bool FinalValuationIsLegal(PriceList pl, ref string pInfoStr)
		{
			string str = "";
			bool result = true;
			ProjectDoc project1 = EstData;
			// An empty price-list code means no price list has been chosen.
			if (project1.PLCode.Length == 0)
			{
				str += XVRS.NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT;
				str += "\n";
				result = false;
			}

			// ValidateAdminInfo appends its own messages to str and reports failure through its
			// return value.
			if (!ValidateAdminInfo(ref str))
				result = false;

			if (YearBuilt < XV_MIN_YEAR) 
			{
				str += XVRS.THE_YEAR_THE_HOME_WAS_BUILT_IS_LESS_THAN_0(XV_MIN_YEAR);
				str += "\n";
				result = false;
			}

			// A zero user-defined total fails whether or not SFKnown is set.
			if (UserDefinedTotalSF == 0)
			{
				str += XVRS.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT;
				str += "\n";
				result = false;
			}
			if (!ValidateFloorCovering())
			{
				str += XVRS.THE_INTERIOR_FINISH_UPGRADES_FLOOR_COVERING;
				str += "\n";
				result = false;
			}
			if (!ValidateWallFinish())
			{
				str += XVRS.THE_INTERIOR_FINISH_UPGRADES_WALL_FINISH;
				str += "\n";
				result = false;
			}
			if (!ValidateCeilingFinish())
			{
				str += XVRS.THE_INTERIOR_FINISH_UPGRADES_CEILING_FINISH;
				str += "\n";
				result = false;
			}
			// Messages are appended only when the caller passed a non-null string; the return
			// value is set either way.
			if (str.Length != 0 && pInfoStr != null)
			{
				pInfoStr = pInfoStr + str;
			}
			return result;
		}

		/// <summary>
		/// The three finish validators differ only in which item list they hand to
		/// ValidatePercentageItems.
		/// </summary>
		public bool ValidateFloorCovering()
		{
			XVDoc xvDoc = NewXVDoc;
			XVAsBuiltDoc assBuiltDoc = xvDoc.AsBuiltDoc;
			InteriorFinishesUpgradesSectionDoc intFinUpgSectionDoc = assBuiltDoc.InteriorFinishesUpgradesSectionDoc;
			XVReplItemsDoc floorCovItemsDoc = intFinUpgSectionDoc.FloorCoveringItems;	

			return ValidatePercentageItems(floorCovItemsDoc);
		}

		public bool ValidateWallFinish()
		{
			XVDoc xvDoc = NewXVDoc;
			XVAsBuiltDoc assBuiltDoc = xvDoc.AsBuiltDoc;
			InteriorFinishesUpgradesSectionDoc intFinUpgSectionDoc = assBuiltDoc.InteriorFinishesUpgradesSectionDoc;
			XVReplItemsDoc wallFinItemsDoc = intFinUpgSectionDoc.WallFinishItemsDoc;	

			return ValidatePercentageItems(wallFinItemsDoc);
		}

		public bool ValidateCeilingFinish()
		{
			XVDoc xvDoc = NewXVDoc;
			XVAsBuiltDoc assBuiltDoc = xvDoc.AsBuiltDoc;
			InteriorFinishesUpgradesSectionDoc intFinUpgSectionDoc = assBuiltDoc.InteriorFinishesUpgradesSectionDoc;
			XVReplItemsDoc ceilFinItemsDoc = intFinUpgSectionDoc.CeilingFinishItemsDoc;	

			return ValidatePercentageItems(ceilFinItemsDoc);
		}

		/// <summary>
		/// Adds Percent over every item and fails only when the sum goes above 100, so an empty
		/// list or an exact 100 passes. Example: 60 and 50 give 110 and fail; 60 and 40 give 100
		/// and pass.
		/// </summary>
		public bool ValidatePercentageItems(XVReplItemsDoc itemsDoc)
		{
			XVReplItemDoc itemDoc;
			double percentage = 0.0;
			if (itemsDoc.GetFirst(out itemDoc))
			{
				do
				{
					percentage += itemDoc.Percent;
				}
				while (itemsDoc.GetNext(itemDoc, out itemDoc));
			}
			if (percentage > 100.0)
				return false;
			return true;
		}

		/// <summary>
		/// In an IsEldaVio build this path throws; otherwise completion is checked exactly like the
		/// final valuation.
		/// </summary>
		public override bool ValuationIsLegalForCompletion(PriceList pl, ref string pInfoStr)
		{
			if (Core.Data.BuildType.IsEldaVio)
				throw new InvalidOperationException();
			return FinalValuationIsLegal(pl, ref pInfoStr);
		}

		/// <summary>
		/// Returns false for every section; occDoc is not used.
		/// </summary>
		public override bool ValidateQuestionSection(int questionSection, XVSecondaryOccupancyDoc occDoc)
		{
			return false;
		}

		/// <summary>
		/// Sets the local flag first, then the base overload records it under the section's tag. qs
		/// must be a valid section index, because both the array and the tag lookup are indexed by
		/// it.
		/// </summary>
		public override void PutQuestionSectionEdited(int qs, bool value)
		{
			_questionSectionsEdited[qs] = value;
			PutQuestionSectionEdited(value, GetQuestionSectionTag(qs));
		}
		#endregion // End XVDataAB Overridden Functions

		/// <summary>
		/// Finds the profile question whose tag equals structType and saves value for it. Only when
		/// the stored value actually changed does it mark the profile section edited, notify
		/// listeners and flag the final valuation for refresh. A tag with no matching profile
		/// question saves nothing.
		/// </summary>
		public void PutPercentStructType(string structType, int value)
		{

			Questions questions = GetQuestions((int)ABQuestionSection.Profile);

			// locals
			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;
			ABPairSet filterSet = new ABPairSet();
			int count2 = questions.Count;

			// The filter scopes the answer to the profile section, so the same tag under another
			// section is left alone.
			CreateSectionFilter(filterSet, abSectionTags[(int)ABQuestionSection.Profile]);
			for (int i = 0; i < count2; i++)
			{
				string var = questions[i].Tag;

				if (var == structType)
				{
					// get old value
					ABPair pair = new ABPair(var, 0);
					inputData.GetAnswer(filterSet, pair);
					int newValue = pair.Answer.GetInt();

					//put new value
					ABPair newPair = new ABPair(var, value);
					// The new value is saved before the comparison, so an unchanged value is
					// rewritten but raises no notification.
					inputData.SaveAnswer(filterSet, newPair);                    

					if (newValue == value)
						break;

					// forcing edit flag because quality wizard is on a different tab
					PutQuestionSectionEdited((int)ABQuestionSection.Profile, true);
					// These two calls run only after a real change has been saved.
					CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
					break;
				}
			}
		}

		#region Current Input Properties

		/// <summary>
		/// Notifies listeners and marks the final valuation stale only when the value actually
		/// changes. ReadFromEstData writes _SFKnown directly, so loading raises no notification.
		/// </summary>
		public bool SFKnown
		{
			get { return _SFKnown; }
			set
			{
				if (_SFKnown != value)
				{
					_SFKnown = value;
					CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
				}
			}
		}

		/// <summary>
		/// Plain stored flag with no side effects on change.
		/// </summary>
		public bool ForceValidation
		{
			get { return _forceValidation; }
			set { _forceValidation = value; }
		}

		/// <summary>
		/// Reports the settings as unchanged and not cancelled, leaving both startup-mode arguments
		/// as passed. Throws in an IsEldaVio build.
		/// </summary>
		public override bool CompareSettings(IWindowHandle parentWin, out bool cancelled, ref bool startupModeChanged, ref bool startupModeIsNowInterview)
		{
			if (Core.Data.BuildType.IsEldaVio)
				throw new InvalidOperationException();
			cancelled = false;
			return true;
		}

		/// <summary>
		/// Condos keep no settings of their own, so reading and writing them does nothing.
		/// </summary>
		protected override void ReadSettings(XTSettingsDoc settings)
		{
		}

		protected override void WriteSettings(XTSettingsDoc settings)
		{
		}

		/// <summary>
		/// Applies the shared XT settings both as the current and as the original settings, so the
		/// two start out equal, then notifies listeners. Throws in an IsEldaVio build.
		/// </summary>
		public override void GetNewSettings(bool newValuation)
		{
			if (Core.Data.BuildType.IsEldaVio)
				throw new InvalidOperationException();
			XTSettingsDoc settingsDoc = EstData.Xm8State.XTSettings;

			PutSettings(settingsDoc);
			PutOrigSettings(EstData.Xm8State.XTSettings);

			CommunicationInstance.Changed();
		}

		/// <summary>
		/// Starts from the average story height, falls back to 8 when that is zero, and lets the
		/// group's HH variable replace either. Example: an average of 0 and no HH gives 8; an HH of
		/// 9 gives 9 whatever the average is.
		/// </summary>
		public override double GetRoomHeight(int grpID)
		{
			object heightObj;
			XVDoc xvDoc = NewXVDoc;
			XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
			InteriorFinishesUpgradesSectionDoc intFinUpgSectionDoc = asBuiltDoc.InteriorFinishesUpgradesSectionDoc;
			double wallHeight = intFinUpgSectionDoc.AverageStoryHeight;
			if (wallHeight == 0.0)
				wallHeight = 8;                      

			if (EstData.GetVariableValueForGrp(grpID, 0, "HH", out heightObj, false)) 
			{
				wallHeight = Convert.ToDouble(heightObj);
			}
			return wallHeight;
		} //GetRoomHeight

		#endregion //Current Input Properties

		#region Functions called from QAB package
		/// <summary>
		/// Reads the stored percent for one profile tag and returns 0 when no profile question has
		/// that tag. GatherStructureInfo and the P struct variable both go through here.
		/// </summary>
		public int GetPercentStructType(string structType)
		{
			Questions questions = GetQuestions((int)ABQuestionSection.Profile);

			// locals
			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;
			ABPairSet filterSet = new ABPairSet();
			int count2 = questions.Count;

			CreateSectionFilter(filterSet, abSectionTags[(int)ABQuestionSection.Profile]);
			for (int i = 0; i < count2; i++)
			{
				string var = questions[i].Tag;

				if (var == structType)
				{
					// get old value
					ABPair pair = new ABPair(var, 0);
					inputData.GetAnswer(filterSet, pair);
					return pair.Answer.GetInt();
				}
			}
			return 0;
		}

		/**
		 * @param structType the structure type to retrieve the description for
		 * @return the description of the requested guided structure
		 */
		public string GetStructTypeDesc(string structType)
		{
			// Returns an empty string when no profile question has the tag.
			Questions questions = GetQuestions((int)ABQuestionSection.Profile);

			// locals
			ABPairSet filterSet = new ABPairSet();
			int count2 = questions.Count;

			CreateSectionFilter(filterSet, abSectionTags[(int)ABQuestionSection.Profile]);
			for (int i = 0; i < count2; i++)
			{
				if (questions[i].Tag == structType)
				{
					return questions[i].Desc;
				}
			}
			return "";
		}

		/// <summary>
		/// Returns the tag of the question at a position within a section; both the section and the
		/// position must be in range.
		/// </summary>
		public string GetTagForQuestionSectionAndIndex(int questionSection, int index)
		{		
			Questions questions = GetQuestions(questionSection);

			// locals
			ABPairSet filterSet = new ABPairSet();

			CreateSectionFilter(filterSet, abSectionTags[questionSection]);

			return questions[index].Tag;
		}

		#endregion // Functions Called from QAB package

		public override void PutUserDefinedFeaturesSectionSeen(bool value)
		{
			PutUISectionSeen((int)AbUiSection.UserFeatures, value);
		}

		/// <summary>
		/// Condos evaluate no value expressions, so every expression yields 0.
		/// </summary>
		protected override double EvaluateValueExpression(string value)
		{
			return 0.0;
		}
		#endregion // Public Functions

		#region Xpert Vars File I/O

		/// <summary>
		/// Base fields load first, and a base failure returns false before any condo field is read.
		/// The fields then load in the same order WriteToEstData writes them.
		/// </summary>
		public override bool ReadFromEstData()
		{
			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;
			ABPairSet filterSet = GetStandardFilter();
			string list = "";

			if (!base.ReadFromEstData())
				return false;

			#region Read in My Vars

			// YearBuilt
			int year = 0;
			ReadInt(inputData, filterSet, TAG_YEAR_BUILT, ref year);
			PutYearBuilt(year, false);

			// SFKnown
			ReadBool(inputData, filterSet, TAG_SF_KNOWN, ref _SFKnown);

			// User Defined Total SF
			int sf = 0;
			ReadInt(inputData, filterSet, TAG_USER_TOTAL_SF, ref sf);
			PutUserDefinedTotalSF(sf, false);

			// Struct Vars Edited
			ReadString(inputData, filterSet, TAG_EDITED_VARS, ref list);
			// Turns the saved tag list back into bit flags, using the two struct variable tags.
			StructVarsEdited = StructVars.TagListToBitFlags(list);

			// Question Sections Edited
			ReadString(inputData, filterSet, TAG_EDITED_SECTIONS, ref list);
			// Splits the saved list on commas and marks each section whose tag matches. Unknown
			// tags are skipped, and flags are only set here, never cleared. Example: FC,RF marks
			// sections 1 and 4.
			while (!string.IsNullOrEmpty(list))
			{
				int comma = list.IndexOf(',');
				string section;
				if (comma >= 0)
				{
					section = list.Substring(0, comma);
					list = list.Substring(comma + 1);
				}
				else
				{
					section = list;
					list = "";
				}
				int index = -1;
				for (int i = 0; i < (int)ABQuestionSection.Count; i++)
				{
					if (GetQuestionSectionTag(i) == section)
					{
						index = i;
						break;
					}
				}
				if (index != -1)
					_questionSectionsEdited[index] = true;
			}

			// Smoothing factor and current page load last; CalculateTotalValuation resets
			// LastSmoothingFactor to zero on every run.
			double factor = 0;
			ReadDouble(inputData, filterSet, TAG_SMOOTHING_FACTOR, ref factor);
			LastSmoothingFactor = factor;

			int page = 0;
			ReadInt(inputData, filterSet, TAG_CURRENT_PAGE, ref page);
			CurrentPage = page;
			#endregion // Read in My Vars

			return true;
		}

		/// <summary>
		/// Mirror of ReadFromEstData: base fields first, then the same tags in the same order.
		/// </summary>
		public override void WriteToEstData()
		{
			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;
			ABPairSet filterSet = GetStandardFilter();

			base.WriteToEstData();

			#region Write Out My Vars

			// YearBuilt
			WriteInt(inputData, filterSet, TAG_YEAR_BUILT, YearBuilt);		

			// SF Known
			WriteBool(inputData, filterSet, TAG_SF_KNOWN, _SFKnown);
			
			// User Defined Total SF
			WriteInt(inputData, filterSet, TAG_USER_TOTAL_SF, UserDefinedTotalSF);

			// Struct Vars Edited
			WriteString(inputData, filterSet, TAG_EDITED_VARS, StructVars.BitFlagsToTagList(StructVarsEdited));

			// Question Sections Edited
			string sections = "";
			// Joins the tags of edited sections with commas in enum order. Example: flags on for
			// sections 1 and 4 give FC,RF; no flags give an empty string.
			for (int i = 0; i < (int)ABQuestionSection.Count; i++)
			{
				if (_questionSectionsEdited[i])
				{
					if (sections.Length != 0)
						sections += ",";
					sections += abSectionTags[i];
				}
			}
			WriteString(inputData, filterSet, TAG_EDITED_SECTIONS, sections);

			WriteDouble(inputData, filterSet, TAG_SMOOTHING_FACTOR, LastSmoothingFactor);
			WriteInt(inputData, filterSet, TAG_CURRENT_PAGE, CurrentPage);
			#endregion // Write Out My Vars
		}

		#endregion// Xpert Vars File I/O

		#region AB Implemented Virtuals

		/// <summary>
		/// Garage-type rooms use the garage size table; every other room uses the standard sizes.
		/// </summary>
		public override XVValues GetRoomSizeValues(XVRoomDoc pRoom)
		{
			// return garage room size values for garage
			if (GroupingRoutines.IsGarageType(pRoom.Type))
				return _garageSizeValues;
			// else return other values
			return StandardRoomSizeValues;
		}

		/// <summary>
		/// Condos have no structure defaults to fill, so this does nothing.
		/// </summary>
		public override void FillStructureDefaultInputData(bool doSecondaryOccupancies, bool reset)
		{
		}
		#endregion // AB Implemented Virtuals

		#region Room Dimensions and Other Room Parameters

		/// <summary>
		/// Maps a room's F dimension value to the first size whose SF is at least that value. A
		/// zero F returns size 1. Example: sizes of 100, 150 and 200 SF with F = 120 give size 1; F
		/// = 250 runs out of sizes and gives size 2.
		/// </summary>
		protected override int GetRoomSizeFromDimensions(XVRoomDoc pRoom)
		{
			DimDoc dimDoc = pRoom.Dim;
			DimVarsSumDoc dimVarsDoc = dimDoc.DimVarsSum;

			GroupingType type = pRoom.Type;
			double var_f;

			// get f expression
			dimVarsDoc.GetF(out var_f);

			if (var_f == 0)
				return 1;
			int size = 0;
			// The bound stops one short of the last size, so the last index is the result for any
			// F larger than every earlier size's SF.
			for (; size < pRoom.RoomSizeValues.Count - 1; size++)
			{
				if (var_f <= xvRoomSizes[(int)type].size[size].SF)
					break;
			}
			return size;
		}

		/// <summary>
		/// The input is rebuilt from scratch on each call, so nothing from an earlier calculation
		/// survives.
		/// </summary>
		public override void GetCalculationInputData(ABSymbolTree3Doc pInputData)
		{
			// start with cleared data
			pInputData.Empty();

			// then add in user input
			ABSymbolTree3Doc xpertDoc = EstData.Info.XpertVars;
			pInputData.Assign(xpertDoc);
		}

		/// <summary>
		/// Turns profile percentages into fractions, folds the four-level split into two-story and
		/// bi-level, sets the story count, and derives the exterior wall height from the interior
		/// wall height and a weighted story count.
		/// </summary>
		private void GatherStructureInfo(XVDataABCalc dataCalc)
		{
			// Profile tags 0, 2, 4, 9, 5 and 6 feed these six fractions; each stored percent is
			// divided by 100, so 50 becomes 0.5.
			dataCalc.OneStoryFrac = GetPercentStructType(Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(0)) / 100.0;
			dataCalc.TwoStoryFrac = GetPercentStructType(Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(2)) / 100.0;
			dataCalc.ThreeStoryFrac = GetPercentStructType(Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(4)) / 100.0;
			dataCalc.FourStoryFrac = GetPercentStructType(Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(9)) / 100.0;							
			dataCalc.BiLevelFrac = GetPercentStructType(Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(5)) / 100.0;
			dataCalc.SplitLevelFrac = GetPercentStructType(Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(6)) / 100.0;

			// Handle 4 level splits
			if (GetPercentStructType(Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(7)) > 0)
			{
				// Break into 2 story and bi-level
				double var = GetPercentStructType(Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(7)) / 200.0;
				// The four-level split is shared out evenly: its percent over 200 goes to both
				// two-story and bi-level. Example: 40 percent adds 0.2 to each.
				dataCalc.TwoStoryFrac += var;
				dataCalc.BiLevelFrac += var;
				LogCalcResult("(4 level split has been divided into 2 story and bi-level)");
			}

			// Condos have no finished attic or basement, so both fractions are zero and every
			// later term multiplied by them adds nothing.
			dataCalc.FinAtticFrac = 0.0;
			dataCalc.FinBaseFrac = 0.0;
			
			LogCalcResult("");
			LogCalcResult("1 story Fraction = {0}", dataCalc.OneStoryFrac);
			LogCalcResult("2 story Fraction = {0}", dataCalc.TwoStoryFrac);
			LogCalcResult("3 story Fraction = {0}", dataCalc.ThreeStoryFrac);
			LogCalcResult("4 story Fraction = {0}", dataCalc.FourStoryFrac);
			LogCalcResult("Bi-Level Fraction = {0}", dataCalc.BiLevelFrac);
			LogCalcResult("Split-Level Fraction = {0}", dataCalc.SplitLevelFrac);			
			LogCalcResult("Finished Basement Fraction = {0}", dataCalc.FinBaseFrac);
			LogCalcResult("Finished Attic Fraction = {0}", dataCalc.FinAtticFrac);

			// determine number of stories
			if (dataCalc.FourStoryFrac > 0)
				dataCalc.NumStories = 4;
			else if (dataCalc.ThreeStoryFrac > 0)
				dataCalc.NumStories = 3;
			else if (dataCalc.TwoStoryFrac > 0)
				dataCalc.NumStories = 2;
			else
				dataCalc.NumStories = 1;

			// The story count just set comes from the tallest story type with a nonzero fraction;
			// bi-level or split-level alone counts as one story.
			LogCalcResult("");
			LogCalcResult("Number of Stories = {0}", dataCalc.NumStories);

			XVDoc xvDoc = NewXVDoc;
			XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
			InteriorFinishesUpgradesSectionDoc intFinUpgSectionDoc = asBuiltDoc.InteriorFinishesUpgradesSectionDoc;

			dataCalc.InteriorWallHeight = intFinUpgSectionDoc.AverageStoryHeight;			

			LogCalcResult("");
			LogCalcResult("Average Interior Wall Height (Average Room Height) = {0} feet", dataCalc.InteriorWallHeight);
					
			// Weighted story count, with bi-level counting 1.5 stories and split-level 1.75.
			// Example: one-story 0.5 and two-story 0.5 give 1.5; with an 8 foot interior wall,
			// wallPlus1 is 9 and the exterior height is 9 + 0.5 × 10 = 14.
			double numStoriesVar = (dataCalc.OneStoryFrac * 1.0) + (dataCalc.TwoStoryFrac * 2.0) + (dataCalc.ThreeStoryFrac * 3.0) + 
							  (dataCalc.FourStoryFrac * 4.0) + (dataCalc.BiLevelFrac * 1.5) + (dataCalc.SplitLevelFrac * 1.75);
			double wallPlus1 = dataCalc.InteriorWallHeight + 1.0;
			double var_e = 0.0;
			
			var_e += (1.0 * (wallPlus1 + (numStoriesVar - 1) * (wallPlus1 + 1)));
			
			dataCalc.ExteriorWallHeight = var_e;
			LogCalcResult("Average Exterior Wall Height = {0}", var_e);
		}

		/// <summary>
		/// Adds up the calculated SF of every room except attached types.
		/// </summary>
		private double GetTotalCalculatedRoomSF()
		{
			double theSF = 0.0;
			XVRoomDoc roomDoc = new XVRoomDoc();
			if (XVRooms.GetFirst(roomDoc))
			{
				do
				{

					// The continue below jumps to the do-while condition, so GetNext still
					// advances past an attached room.
					GroupingType type = roomDoc.Type;

					// don't include attached rooms, since no valuation for them
					if (GroupingRoutines.IsAttachedType(type))
						continue;

					theSF = theSF + this.GetRoomCalculatedSF(roomDoc);
					
				}
				while (XVRooms.GetNext(roomDoc, roomDoc));
			}
			return theSF;
		}

		/// <summary>
		/// Length times width from the size table for the room's current size; a negative size
		/// gives 0 for both sides. Example: 12 by 10 gives 120.
		/// </summary>
		private double GetRoomCalculatedSF(XVRoomDoc pXVRoom)
		{
			// initialize locals
			double calculatedSF = 0;		

			double len = GetRoomLength(pXVRoom, pXVRoom.RoomSize);
			double wid = GetRoomWidth(pXVRoom, pXVRoom.RoomSize);		
			
			// return room size
			calculatedSF += len * wid;

			return calculatedSF;
		}

		/// <summary>
		/// Indexes the static size table by room type and then by size; size must be below that
		/// type's entry count.
		/// </summary>
		static double GetRoomLength(XVRoomDoc pRoom, int size)
		{
			if (size < 0)
				return 0;
			return xvRoomSizes[(int)pRoom.Type].size[size].length;
		}

		static double GetRoomWidth(XVRoomDoc pRoom, int size)
		{
			if (size < 0)
				return 0;
			return xvRoomSizes[(int)pRoom.Type].size[size].width;
		}

		/// <summary>
		/// The order matters. Floor SF needs TotalSF, and the other variables need the rounded
		/// floor SF. The final call passes total finished SF and finished basement SF (slot 0).
		/// GatherStructureInfo must already have set the fractions.
		/// </summary>
		private void CalculateAllSF(XVDataABCalc dataCalc)
		{
			CalculateTotalSF(dataCalc);

			CalculateSFForFloors(dataCalc);

			CalculateOtherVars(dataCalc);

			PutAboveGradeSFAndBelowGradeSF(dataCalc.TotalFinishedSF, dataCalc.FinishedSF[0]);
		}

		/// <summary>
		/// With SFKnown, total SF is the user's figure and room SF is backed out of it; otherwise
		/// room SF is the sum of the rooms and total SF is built up from it. Both directions use
		/// the same 1.0863 factor.
		/// </summary>
		private void CalculateTotalSF(XVDataABCalc dataCalc)
		{
			dataCalc.CalculatedRoomTotalSf = GetTotalCalculatedRoomSF();

			if (SFKnown)
			{
				// Example: 1000 user SF with no additional SF gives 1000 / 1.0863 ≈ 920.56,
				// rounded to 921 room SF, while TotalSF stays 1000.
				dataCalc.TotalRoomSF = (UserDefinedTotalSF / 1.0863) - dataCalc.AdditionalSF;
				dataCalc.TotalRoomSF = SysMath.Round(dataCalc.TotalRoomSF, 0);
				dataCalc.TotalSF = UserDefinedTotalSF;
			}
			else
			{
				// Example: rooms summing to 900 SF plus 100 additional SF give (900 + 100) ×
				// 1.0863 = 1086.3, rounded to 1086.
				dataCalc.TotalRoomSF = dataCalc.CalculatedRoomTotalSf;
				dataCalc.TotalSF = dataCalc.TotalRoomSF + dataCalc.AdditionalSF;
				dataCalc.TotalSF = dataCalc.TotalSF * 1.0863;
				dataCalc.TotalSF = SysMath.Round(dataCalc.TotalSF, 0);
			}

			// Only logged. It is the 0.0863 share of room plus additional SF.
			double SF_occupiedByWalls = ((dataCalc.TotalRoomSF + dataCalc.AdditionalSF) * (1.0863 - 1));

			LogCalcResult("");
			LogCalcResult("Total Room SF = {0}", dataCalc.TotalRoomSF);
			LogCalcResult("Additional SF (due to stairs/halls/closets) = {0}", dataCalc.AdditionalSF);
			LogCalcResult("Total SF occupied by walls = {0}", SF_occupiedByWalls);
			LogCalcResult("Total Structure SF (excluding unfinished basement/attic)= {0}", dataCalc.TotalSF);
		}

		/// <summary>
		/// Splits TotalSF into one unit per weighted story and gives each floor its share. Finished
		/// basement gets the remainder only when its fraction is nonzero, and GatherStructureInfo
		/// always sets that fraction to zero.
		/// </summary>
		private void CalculateSFForFloors(XVDataABCalc dataCalc)
		{
			// locals
			double t_sfxbi = dataCalc.BiLevelFrac + 
				dataCalc.OneStoryFrac + 
				dataCalc.SplitLevelFrac + 
				dataCalc.TwoStoryFrac*2 + 
				dataCalc.ThreeStoryFrac*3 + 
				dataCalc.FourStoryFrac*4 + 
				0 * dataCalc.FinBaseFrac;

			// Example: TotalSF 1500 with one-story 0.5 and two-story 0.5 gives a divisor of 1.5
			// and an sfunit of 1000, so floor 1 gets 1000 and floor 2 gets 500.
			double sfunit = dataCalc.TotalSF / t_sfxbi;
			
			dataCalc.FirstFloorSF = sfunit;
			
			// Finished SF
			dataCalc.FinishedSF[AB_FLOOR_1] = sfunit;			
			// Floor 2 takes the two- and three-story shares, floor 3 the three- and four-story
			// shares, and floor 4 the four-story share.
			dataCalc.FinishedSF[AB_FLOOR_2] = sfunit * (dataCalc.TwoStoryFrac + dataCalc.ThreeStoryFrac);
			dataCalc.FinishedSF[AB_FLOOR_3] = sfunit * (dataCalc.ThreeStoryFrac + dataCalc.FourStoryFrac);
			dataCalc.FinishedSF[AB_FLOOR_4] = sfunit * dataCalc.FourStoryFrac;

			// attic - not supported for condo
			dataCalc.AtticSF = 0.0;
			dataCalc.FinishedAtticSF = dataCalc.AtticSF * dataCalc.FinAtticFrac;

			// Basement SF is always zero here, and AtticSF above is zero too, so finished attic SF
			// is also zero.
			dataCalc.BasementSF = dataCalc.FinishedSF[AB_FLOOR_1] * 0.0;
			
			// finish up computation of finished SF
			if (dataCalc.FinBaseFrac != 0)
			{
				dataCalc.FinishedSF[AB_FBASEMENT] = dataCalc.TotalSF - (dataCalc.FinishedSF[AB_FLOOR_1] + 
					dataCalc.FinishedSF[AB_FLOOR_2] + dataCalc.FinishedSF[AB_FLOOR_3] + dataCalc.FinishedSF[AB_FLOOR_4] +
					dataCalc.FinishedAtticSF);
			}
			else
			{
				dataCalc.FinishedSF[AB_FBASEMENT] = 0;
			}

			// Each part is rounded to three places before the totals are formed, so the totals add
			// rounded parts.
			dataCalc.FirstFloorSF = SysMath.Round(dataCalc.FirstFloorSF, 3);
			dataCalc.AtticSF = SysMath.Round(dataCalc.AtticSF, 3);
			dataCalc.FinishedAtticSF = SysMath.Round(dataCalc.FinishedAtticSF, 3);
			dataCalc.BasementSF = SysMath.Round(dataCalc.BasementSF, 3);
			dataCalc.FinishedSF[AB_FBASEMENT] = SysMath.Round(dataCalc.FinishedSF[AB_FBASEMENT], 3);
			dataCalc.FinishedSF[AB_FLOOR_1] = SysMath.Round(dataCalc.FinishedSF[AB_FLOOR_1], 3);
			dataCalc.FinishedSF[AB_FLOOR_2] = SysMath.Round(dataCalc.FinishedSF[AB_FLOOR_2], 3);
			dataCalc.FinishedSF[AB_FLOOR_3] = SysMath.Round(dataCalc.FinishedSF[AB_FLOOR_3], 3);
			dataCalc.FinishedSF[AB_FLOOR_4] = SysMath.Round(dataCalc.FinishedSF[AB_FLOOR_4], 3);

			// TotalFinishedSF feeds CalculateOtherVars and PutAboveGradeSFAndBelowGradeSF;
			// TotalStructureSF is saved as TOTAL_STRUCT_SF.
			dataCalc.TotalFinishedSF = dataCalc.FinishedSF[AB_FBASEMENT] + dataCalc.FinishedSF[AB_FLOOR_1] +
				dataCalc.FinishedSF[AB_FLOOR_2] + dataCalc.FinishedSF[AB_FLOOR_3] + 
				dataCalc.FinishedSF[AB_FLOOR_4] + dataCalc.FinishedAtticSF;
			dataCalc.TotalStructureSF = dataCalc.BasementSF + dataCalc.FirstFloorSF + dataCalc.FinishedSF[AB_FLOOR_2] + dataCalc.FinishedSF[AB_FLOOR_3] +
				dataCalc.FinishedSF[AB_FLOOR_4] + dataCalc.AtticSF;

			LogCalcResult("");
			LogCalcResult("Total Basement SF = {0}", dataCalc.BasementSF);
			LogCalcResult("Finished Basment SF (FinishedSF[0])= {0}", dataCalc.FinishedSF[AB_FBASEMENT]);			
			LogCalcResult("Total First Floor SF = {0}", dataCalc.FirstFloorSF);
			LogCalcResult("Finished First Floor SF (FinishedSF[1])= {0}", dataCalc.FinishedSF[AB_FLOOR_1]);
			LogCalcResult("Finished Second Floor SF (FinishedSF[2])= {0}", dataCalc.FinishedSF[AB_FLOOR_2]);
			LogCalcResult("Finished Third Floor SF = {0}", dataCalc.FinishedSF[AB_FLOOR_3]);
			LogCalcResult("Finished Fourth Floor SF = {0}", dataCalc.FinishedSF[AB_FLOOR_4]);
			LogCalcResult("Total Attic SF = {0}", dataCalc.AtticSF);
			LogCalcResult("Finished Attic SF = {0}", dataCalc.FinishedAtticSF);
			LogCalcResult("Total Finished SF = {0}", dataCalc.TotalFinishedSF);
			LogCalcResult("Total Structure SF = {0}f", dataCalc.TotalStructureSF);
		}

		/// <summary>
		/// Derives interior partition length, floor perimeters, wall areas and first-floor
		/// footprint from the story fractions and finished SF. It stores the values that
		/// GetSharedVariable exposes: IPW[0], EPW[1], StructX[1], StructY[1], TotalC and TotalW.
		/// </summary>
		private void CalculateOtherVars(XVDataABCalc dataCalc)
		{
			double exteriorWallPartControl = 0;

			double tot_frac = dataCalc.BiLevelFrac + dataCalc.OneStoryFrac + dataCalc.SplitLevelFrac + 
				dataCalc.TwoStoryFrac * 2 + dataCalc.ThreeStoryFrac * 3 + dataCalc.FourStoryFrac * 4;

			// Shares of the weighted story count: one-story, bi-level plus split-level, and the
			// rest. Example: one-story 0.5 and two-story 0.5 give a total of 1.5, so Q1 ≈ 0.333,
			// Q2 = 0 and Q3 ≈ 0.667.
			double concentQ1 = dataCalc.OneStoryFrac / tot_frac;
			double concentQ2 = (dataCalc.BiLevelFrac + dataCalc.SplitLevelFrac) / tot_frac;
			double concentQ3 = 1.0 - (concentQ1 + concentQ2);

            // Each share adds its own linear function of total finished SF, weighted by that
            // share; a zero share adds nothing.
            if (concentQ1 != 0)
            {
                exteriorWallPartControl += (17.07 + (0.060321 * dataCalc.TotalFinishedSF)) * concentQ1;
            }
            if (concentQ3 != 0)
            {
                exteriorWallPartControl += (6.48 + (.051275 * dataCalc.TotalFinishedSF + 0)) * concentQ3;
            }
            if (concentQ2 != 0)
            {
                exteriorWallPartControl += (66.01 + (0.03652228 * dataCalc.TotalFinishedSF + 0)) * concentQ2;
            }

			exteriorWallPartControl = SysMath.Round(exteriorWallPartControl, 3);

			double perim1;
			double perim2 = 0.0;
			double perim3 = 0.0;
			double perim0 = 0.0;

			// Held at zero, so every term multiplied by it drops out of the perimeters.
			int temp_AH_whether = 0; //to 1 to include it in the interior wall computations

			// Multi-story profiles get a perimeter for each floor they reach. Otherwise only floor
			// 1 has one, using the bi/split-level formula or the single-story formula.
			if (dataCalc.TwoStoryFrac > 0 || dataCalc.ThreeStoryFrac > 0 || dataCalc.FourStoryFrac > 0)
			{
				perim1 = 71.65 + 0.06738 * dataCalc.FinishedSF[AB_FLOOR_1] + 15.39 * temp_AH_whether;
				perim2 = 79.978 + 0.053536 * dataCalc.FinishedSF[AB_FLOOR_2];

				if (dataCalc.ThreeStoryFrac > 0 || dataCalc.FourStoryFrac > 0)
				{
					perim3 = 79.978 + 0.053536 * dataCalc.FinishedSF[AB_FLOOR_3];
				}

				if (dataCalc.FourStoryFrac > 0)
				{
					perim0 = 79.978 + 0.053536 * dataCalc.FinishedSF[AB_FLOOR_4];
				}
			}
			else if (dataCalc.BiLevelFrac > 0 || dataCalc.SplitLevelFrac > 0)
			{
				// blGTss is zero, so blLEss is one and the full 18.3451904 is always added.
				double blGTss = 0;
				double blLEss = 1 - blGTss;
				perim1 = 75.995 + 0.052264 * dataCalc.FinishedSF[AB_FLOOR_1] + 12.309 * temp_AH_whether + 18.3451904 * blLEss;
			}
			else
			{
				// Example: a single story with 1000 finished SF on floor 1 gives 44.258 + 84.6 =
				// 128.858.
				perim1 = 44.258 + 0.0846 * dataCalc.FinishedSF[AB_FLOOR_1] + 16.64 * temp_AH_whether;
			}

			perim1 = SysMath.Round(perim1, 3);
			perim2 = SysMath.Round(perim2, 3);
			perim3 = SysMath.Round(perim3, 3);
			perim0 = SysMath.Round(perim0, 3);

			// Only perim1 is stored, as EPW[1]; the other perimeters feed the totals and the log.
			double totperim = perim1 + perim2 + perim3 + perim0;
			dataCalc.EPW[AB_FLOOR_1] = perim1;
			LogCalcResult("First Floor Perimeter = {0:F3}", dataCalc.EPW[1]);
			LogCalcResult("Second Floor Perimeter = {0:F3}", perim2);
			LogCalcResult("Third Floor Perimeter = {0:F3}", perim3);
			LogCalcResult("Fourth Floor Perimeter = {0:F3}", perim0);
			LogCalcResult("Total Floor Perimeter = {0:F3}", totperim);

			double ffhgrot;

			// interior wall height less due to not including ahh or knee wall height
			if (temp_AH_whether == 0)
				ffhgrot = perim1;
			else
				ffhgrot = perim1 - 0;

			// exterior wall variable
			double extern_wall = 0 * ((totperim - ffhgrot) * dataCalc.InteriorWallHeight
				+ 1 + ffhgrot * dataCalc.InteriorWallHeight);
			// The term above is multiplied by zero, so this line alone sets the value: total
			// perimeter × (wall height + 1) × 100. Like frame_wall, it is only logged.
			extern_wall += totperim * (dataCalc.InteriorWallHeight + 1) * 100;

			//frame wall variable = total perimeter * interior wall height
			double frame_wall = totperim * dataCalc.InteriorWallHeight;

			//STRUCTX = SQRT(SF1) * 1.03
			double struc1 = SysMath.Round(Math.Sqrt(dataCalc.FirstFloorSF) * 1.03, 3);

			//structy = sf1/structx
			double struc2 = SysMath.Round((dataCalc.FirstFloorSF / struc1), 3);

			// Partition length times interior wall height, only logged; the length itself is kept
			// as IPW[0].
			double int_wall_cx = exteriorWallPartControl * dataCalc.InteriorWallHeight;
			dataCalc.IPW[0] = exteriorWallPartControl;

			LogCalcResult("Interior Partition Wall LF = {0}", exteriorWallPartControl); 
			LogCalcResult("Finished First Floor Perimeter = {0}", perim1);
			LogCalcResult("Exterior Wall SF of House = {0}", extern_wall);
			LogCalcResult("Exterior Framing Walls SF of House = {0}", frame_wall);
			dataCalc.StructX[AB_FLOOR_1] = struc1;
			LogCalcResult("First Floor Wall Length = {0}", struc1);
			dataCalc.StructY[AB_FLOOR_1] = struc2;
			LogCalcResult("First Floor Wall Width = {0}", struc2);
			LogCalcResult("Interior Partition Walls SF = {0}", int_wall_cx);

			// Ceiling SF equals total finished SF.
			dataCalc.TotalC = dataCalc.TotalFinishedSF;

			XVDoc xvDoc = NewXVDoc;
			XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
			InteriorFinishesUpgradesSectionDoc intFinUpgSectionDoc = asBuiltDoc.InteriorFinishesUpgradesSectionDoc;
			double wallHeight = intFinUpgSectionDoc.AverageStoryHeight;

			// Wall SF is finished SF times the average story height times 0.375. Example: 1500 SF
			// at an 8 foot height gives 4500.
			dataCalc.TotalW = dataCalc.TotalFinishedSF * wallHeight * 0.375;

			LogCalcResult("Square Footage of Ceiling = {0}", dataCalc.TotalC);
			LogCalcResult("Square Footage of Walls = {0}", dataCalc.TotalW);
		}

		/// <summary>
		/// Handles the condo struct variables IWH, P, SF and Y and passes any other name to the
		/// base. A true return means the name was recognized. Whether the condition holds goes out
		/// through trueValue, or through percentage for P and Y.
		/// </summary>
		protected override bool TestStructVar(string @var, string expr, ref bool isPercentage, ref double percentage, ref bool trueValue, ref bool inLatestYear, ref bool isInclude)
		{	
			switch (@var[0])
			{
				case 'I':
					// IWH holds when the average story height lies inside the parsed integer
					// range, with both ends included.
					if (@var == "IWH")
					{
						int start;
						int end;
						int pos = 0;
						XVData.ParseIntegerRange(out start, out end, ref pos, ref expr);
						XVDoc xvDoc = NewXVDoc;
						XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
						InteriorFinishesUpgradesSectionDoc intFinUpgSectionDoc = asBuiltDoc.InteriorFinishesUpgradesSectionDoc;
						double wallHeight = intFinUpgSectionDoc.AverageStoryHeight;
						if (wallHeight >= start  && wallHeight <= end)
								trueValue = true;
						return true;
					}
					break;
				
				case 'P':
					if (@var == "P")
					{
						// Each P value adds the stored profile percent for its tag, so several P
						// values in one term add up.
						isPercentage = true;
						percentage += GetPercentStructType(expr);
						return true;
					}
					break;

				case 'S':
					if (@var == "SF")
					{
						int start;
						int end;
						int pos = 0;
						XVData.ParseIntegerRange(out start, out end, ref pos, ref expr);
						// trueValue is ORed, so a match from an earlier value of the same term is
						// kept. Example: 900 SF tested against 500 to 800 and then 801 to 1000
						// ends true.
						trueValue = trueValue || (UserDefinedTotalSF >= start && UserDefinedTotalSF <= end);
						return true;
					}
					break;
				
				case 'Y':
					if (@var == "Y")
					{
						int start;
						int end;
						int pos = 0;
						XVData.ParseIntegerRange(out start, out end, ref pos, ref expr);
						// Y adds the percentage GetPercentageOfYearsThatApply gives for the range
						// and stores GetInLatestYear's answer, which TestPart hands back to the
						// hierarchy walk.
						double result = GetPercentageOfYearsThatApply(start, end, YearBuilt, UserDefinedTotalSF);
						inLatestYear = GetInLatestYear(end, YearBuilt, UserDefinedTotalSF);
						isPercentage = true;
						percentage += result;
						return true;
					}
					break;
			}
			return base.TestStructVar(@var, expr, ref isPercentage, ref percentage, ref trueValue, ref inLatestYear, ref isInclude);
		}

		/// <summary>
		/// Runs the full condo valuation. grandTotal is the rounded replacement price minus the
		/// rounded original price, and acvGrandTotal is always zero. It returns false when the
		/// hierarchy path is missing, item extraction hits an unknown option or a malformed year
		/// modifier, or a quantity expression can't be evaluated.
		/// </summary>
		protected override bool CalculateTotalValuation(PriceList pl, ref double grandTotal, ref double acvGrandTotal, bool writeItems, ref string pErrStr)
		{
			XWDateTime timer = new XWDateTime(true);

			ClearCalcLogResults();

			XVDataABCalc dataCalc = new XVDataABCalc(this);

			OnCalcProgressSetLine1Text(XVRS.GATHERING_USER_INPUT);
			
			// get calculation input data
			GetCalculationInputData(dataCalc.InputData);
			LogTimeResult("Time After gathering user input = {0}", timer);

			// remove existing line items
			OnCalcProgressSetLine1Text(XVRS.REMOVING_EXISTING_DATA_RECORDS);

			// Existing line items are removed and the quick-lookup total zeroed before any new
			// item is priced.
			EstData.RemoveAllLineItems();

			EstData.QuickLookup.SetTotalToZero();

			LogTimeResult("Time After removal of existing data records = {0}", timer);
		
			// store user input
			OnCalcProgressSetLine1Text(XVRS.GATHERING_STRUCTURE_INFORMATION);

			GatherStructureInfo(dataCalc);

			// assemble list of rooms

			// locals
			PLRoomItemsInfoArray roomItemsInfoArray = new PLRoomItemsInfoArray();

			// add place for remaining original items
			PLRoomItemsInfo roomItemDataEntry = new PLRoomItemsInfo();
			// Three containers in fixed order: original items at index 0, replacement items at 1
			// and the empty grouping at 2. Items go to the container whose Grouping equals theirs,
			// and itemCounts below has one slot per container in the same order.
			roomItemDataEntry.Grouping = XVData.ORIGINAL_ITEMS_TAG;
			roomItemDataEntry.Container = new TransferContainerDoc();
			roomItemsInfoArray.Add(roomItemDataEntry);

			// add place for remaining replacement items
			roomItemDataEntry = new PLRoomItemsInfo();
			roomItemDataEntry.Grouping = XVData.REPLACEMENT_ITEMS_TAG;
			roomItemDataEntry.Container = new TransferContainerDoc();
			roomItemsInfoArray.Add(roomItemDataEntry);

			// add place for remaining non-room specific items
			roomItemDataEntry = new PLRoomItemsInfo();
			roomItemDataEntry.Grouping = "";
			roomItemDataEntry.Container = new TransferContainerDoc();
			roomItemsInfoArray.Add(roomItemDataEntry);

			LogTimeResult("Time After gathering structure information = {0}", timer);

			// Reset to zero on every run; WriteToEstData saves it as TAG_SMOOTHING_FACTOR.
			LastSmoothingFactor = 0.0;	

			string missingItems;
			string repMissingItems = "";

			#region  //Pre Calculation
			OnCalcProgressSetLine1Text(XVRS.CALCULATING_THE_STRUCTURE_VARIABLES);

			CalculateAllSF(dataCalc);
			
			LogTimeResult("Time After calculating the structure variables = {0}", timer);
			#endregion // Pre Calculation

			#region Create and Populate ABIH Structures

			OnCalcProgressSetLine1Text(XVRS.GATHERING_PRICE_LIST_ITEMS);

			// One block list per question section, so every later stage reaches a section's blocks
			// by its enum value.
			int questionSectionCount = QuestionSectionCount;

			// allocate question section to item list look up table
			List<List<AbIhBlockGC>>  abIHBlockArray = new List<List<AbIhBlockGC>>();
			for (int i = 0; i < questionSectionCount; i++)
			{
				List<AbIhBlockGC>  abIHList = new List<AbIhBlockGC>();

				abIHBlockArray.Add(abIHList);
			}

			// Loads the user's original and replacement items into the question section lists
			bool loading = true;
			// First pass, with loading true: adds an original and a replacement block for each
			// replacement item and one block for each new feature.
			CreateABIHBlockArray(abIHBlockArray, ref loading);

			// Init Depreciation Values
			SetACVValues(Settings.CndUseStraightLine, Settings.CndUseEffectiveAge, null);

			// Populate PL items from the item hierarchy
			if (!GetPLItemsFromInfo(abIHBlockArray, dataCalc.InputData))
				return false;

			LogTimeResult("Time After gathering price list items = {0}", timer);

			#endregion Create and Populate ABIH Structures

			#region Calculate Quantities
			OnCalcProgressSetLine1Text(XVRS.CALCULATING_THE_QUANTITIES);

			// Evaluates every item's quantity expression against dataCalc; one failing expression
			// ends the run with false.
			if (!CalculateQuantities(abIHBlockArray, dataCalc, ref pErrStr))
				return false;

			LogTimeResult("Time After calculating quantities = {0}", timer);
			#endregion // Calculate Quantities
			
			#region Calculate Total
			
			OnCalcProgressSetLine1Text(XVRS.GATHERING_ITEM_PRICES);

			// Running base totals: var_H for original items and var_I for replacement items.
			// Pricing adds to them first, then user-defined features do.
			double var_H = 0;
			double var_I = 0;
			// Maps a container index and an item position, written as m-n, to whether that item is
			// counted. It is filled as items are added and read back in CalculateSubTotals.
			Dictionary<string, bool> trueValuesForItems = new Dictionary<string, bool>();
			// Items added so far to each of the three containers; these counts form the second
			// half of each key above.
			int[] itemCounts = {0,0,0};

			CalculateTotalFromPLItems(abIHBlockArray, pl, ref var_H, ref var_I, roomItemsInfoArray, out missingItems,
				trueValuesForItems, itemCounts);
			
			LogCalcResult("Total Base amount for Original Items = {0:F2}", var_H);
			LogCalcResult("Total Base amount for Replacement Items = {0:F2}", var_I);
			
			LogTimeResult("Time After calculating total from PL items = {0}", timer);

			#endregion  // Calculate Total

			#region User Input Items
			// Second pass, with loading false: walks the same as-built lists in the same order and
			// copies each block's TotalCost back onto the item's original and replacement cost
			// fields.
			loading = false;
			CreateABIHBlockArray(abIHBlockArray, ref loading);
		
			OnCalcProgressSetLine1Text(XVRS.ADDING_USER_DEFINED_ADDITIONAL_FEATURES);

			// User-defined features join the original and replacement containers after the priced
			// items, so their keys continue from the current itemCounts.
			AddUserDefinedAdditionalFeatures(pl, roomItemsInfoArray, ref var_H, ref var_I, trueValuesForItems, itemCounts);

			#region CHECKS
			LogCalcResult("Total Base amount for Original Items after adding User Defined Features = {0:F2}", var_H);
			LogCalcResult("Total Base amount for Replacement Items after adding User Defined Features = {0:F2}", var_I);
			#endregion // CHECKS

			LogTimeResult("Time After adding user defined additional features = {0}", timer);

			#endregion // User input items

			#region SubTotals

			OnCalcProgressSetLine1Text(XVRS.CALCULATING_SUBTOTALS);

			Subtotals subTotalsForOriginalItems = new Subtotals(EstData);
			Subtotals subTotalsForReplacementItems = new Subtotals(EstData);

			// Only items flagged true in trueValuesForItems are priced into the subtotals.
			CalculateSubTotals(subTotalsForOriginalItems, subTotalsForReplacementItems, roomItemsInfoArray, trueValuesForItems);
			LogTimeResult("Time After calculating subTotals = {0}", timer);

			// do not include Architect Fees for condos
			LogCalcResult("No Architect fees, do not apply to condos.");
			LogTimeResult("Time After calculating architect fees = {0}", timer);

			// Items reach the estimate only when writeItems is set; subtotals and the grand total
			// are computed either way.
			if (writeItems)
			{
				OnCalcProgressSetLine1Text(XVRS.WRITING_THE_ITEMS_TO_THE_PROJECT);

				WriteItemsToEstimate(roomItemsInfoArray, "XV_ITEMS", "Valuation Items");

				LogTimeResult("Time After writing items to project = {0}", timer);
			}
			
			#endregion // Subtotals

			#region Write Output

			if (writeItems) 
			{
				// write calculation results to xpertvar file
				SaveCalculatedValues(dataCalc);

				// write calcresults and store calc requirements in xpert project file
				WriteResults(subTotalsForOriginalItems, subTotalsForReplacementItems);
			}

			// round the result
			subTotalsForOriginalItems.TotalEPD.Round();
			subTotalsForReplacementItems.TotalEPD.Round();
			// Example: a replacement total of 12,000 and an original total of 10,000 give a grand
			// total of 2,000.
			grandTotal = subTotalsForReplacementItems.TotalEPD.TotalPrice - subTotalsForOriginalItems.TotalEPD.TotalPrice;
			acvGrandTotal = 0.0;

			#endregion  // Write Output

			#region Finish Up

			OnCalcProgressSetLine1Text(XVRS.DONE);

			LogTimeResult("Total Time = {0}", timer);

			OnCalcProgressClose();

			// Missing price-list items are reported once, after the progress display has closed.
			if(!String.IsNullOrEmpty(missingItems) || (repMissingItems != null && repMissingItems.Length != 0))
			{
				string items = missingItems + repMissingItems;
				NotifyMissingItems(items, ref pErrStr);
			}

			if (PromptForNewVersionCalculations)
				PromptForNewVersionCalculations = false; //previous calcs exist

			#endregion // Finish Up

			return true;
		}

		/// <summary>
		/// Visits the as-built sections in a fixed order. The restore pass reads blocks back by
		/// list position, so it must see the sections and items in the same order as the loading
		/// pass.
		/// </summary>
		private void CreateABIHBlockArray(List<List<AbIhBlockGC>> pABIHBlockArray, ref bool loading)
		{
			XVDoc xvDoc = NewXVDoc;
			XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;

			GetABIHBlocksFromInteriorFinishesUpgrades(pABIHBlockArray, asBuiltDoc, ref loading);
			GetABIHBlocksFromKitchens(pABIHBlockArray, asBuiltDoc, ref loading);
			GetABIHBlocksFromBathrooms(pABIHBlockArray, asBuiltDoc, ref loading);	
			GetABIHBlocksFromAdditionalFeatures(pABIHBlockArray, asBuiltDoc, ref loading);
			GetABIHBlocksFromHomeSystems(pABIHBlockArray, asBuiltDoc, ref loading);
			GetABIHBlocksFromExteriorFeaturesUpgrades(pABIHBlockArray, asBuiltDoc, ref loading);
		}

		private void GetABIHBlocksFromInteriorFinishesUpgrades(List<List<AbIhBlockGC>> pABIHBlockArray, XVAsBuiltDoc asBuiltDoc, ref bool loading)
		{
			InteriorFinishesUpgradesSectionDoc intFinUpgSectionDoc = asBuiltDoc.InteriorFinishesUpgradesSectionDoc;
		
			GetABIHBlocksFromFloorCoverings(pABIHBlockArray, intFinUpgSectionDoc, ref loading);
			GetABIHBlocksFromWallFinishes(pABIHBlockArray, intFinUpgSectionDoc, ref loading);
			GetABIHBlocksFromCeilingFinishes(pABIHBlockArray, intFinUpgSectionDoc, ref loading);
		}

		/// <summary>
		/// Each of these callers starts its own counter at -1, so block positions within a
		/// section's list start at 0.
		/// </summary>
		private void GetABIHBlocksFromFloorCoverings(List<List<AbIhBlockGC>> pABIHBlockArray, InteriorFinishesUpgradesSectionDoc interiorFinishesUpgradesSectionDoc, ref bool loading)
		{
			XVReplItemsDoc floorCoveringItemsDoc = interiorFinishesUpgradesSectionDoc.FloorCoveringItems;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, floorCoveringItemsDoc, (int)ABQuestionSection.FloorCovering, ref loading, ref id);
		}
		
		private void GetABIHBlocksFromWallFinishes(List<List<AbIhBlockGC>> pABIHBlockArray, InteriorFinishesUpgradesSectionDoc interiorFinishesUpgradesSectionDoc, ref bool loading)
		{
			XVReplItemsDoc wallFinItemsDoc = interiorFinishesUpgradesSectionDoc.WallFinishItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, wallFinItemsDoc, (int)ABQuestionSection.WallFinish, ref loading, ref id);
		}

		private void GetABIHBlocksFromCeilingFinishes(List<List<AbIhBlockGC>> pABIHBlockArray, InteriorFinishesUpgradesSectionDoc interiorFinishesUpgradesSectionDoc, ref bool loading)
		{
			XVReplItemsDoc ceilingFinishItemsDoc = interiorFinishesUpgradesSectionDoc.CeilingFinishItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, ceilingFinishItemsDoc, (int)ABQuestionSection.CeilingFinish, ref loading, ref id);
		}

		/// <summary>
		/// One counter per kitchen section is shared by all kitchens, so the second kitchen's
		/// blocks continue after the first kitchen's in the same section list. Nothing is added
		/// when there are no kitchens.
		/// </summary>
		private void GetABIHBlocksFromKitchens(List<List<AbIhBlockGC>> pABIHBlockArray, XVAsBuiltDoc asBuiltDoc, ref bool loading)
		{
			KitchensDoc kitchensDoc = asBuiltDoc.KitchensDoc;
			KitchenItemDoc kitchenItemDoc = new KitchenItemDoc();
			if (kitchensDoc.GetFirst(out kitchenItemDoc))
			{
				// initialize question section ids
				int refrigeratorID = -1;
				int rangeOvenID = -1;
				int rangeHoodID = -1;
				int dishwasherID = -1;
				int kitchenOtherItemsID = -1;
				int kitchenCountertopsID = -1;
				int kitchenCabinetsID = -1;
				int kitchenNewCabinetFeaturesID = -1;
				do
				{
					GetABIHBlocksFromKitchen(pABIHBlockArray, kitchenItemDoc, ref loading, ref refrigeratorID, ref rangeOvenID,
						ref rangeHoodID, ref dishwasherID, ref kitchenOtherItemsID, ref kitchenCountertopsID, ref kitchenCabinetsID,
						ref kitchenNewCabinetFeaturesID);
				}
				while(kitchensDoc.GetNext(kitchenItemDoc, out kitchenItemDoc));
			}
		}

		private void GetABIHBlocksFromKitchen(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, ref bool loading, ref int refrigeratorID, ref int rangeOvenID,
			ref int rangeHoodID, ref int dishwasherID, ref int kitchenOtherItemsID, ref int kitchenCountertopsID, ref int kitchenCabinetsID,
			ref int kitchenNewCabinetFeaturesID)
		{
			// The kitchen size becomes the RoomSize of every block from this kitchen, and RS
			// header conditions test that value.
			int roomSize = kitchenItemDoc.KitchenSize;

			GetABIHBlocksFromRefrigerators(pABIHBlockArray, kitchenItemDoc, roomSize, ref loading, ref refrigeratorID);
			GetABIHBlocksFromRangeOvens(pABIHBlockArray, kitchenItemDoc, roomSize, ref loading, ref rangeOvenID);
			GetABIHBlocksFromRangeHoods(pABIHBlockArray, kitchenItemDoc, roomSize, ref loading, ref rangeHoodID);
			GetABIHBlocksFromDishwasher(pABIHBlockArray, kitchenItemDoc, roomSize, ref loading, ref dishwasherID);
			GetABIHBlocksFromKitchenOtherItems(pABIHBlockArray, kitchenItemDoc, roomSize, ref loading, ref kitchenOtherItemsID);
			GetABIHBlocksFromKitchenCountertops(pABIHBlockArray, kitchenItemDoc, roomSize, ref loading, ref kitchenCountertopsID);
			GetABIHBlocksFromKitchenCabinets(pABIHBlockArray, kitchenItemDoc, roomSize, ref loading, ref kitchenCabinetsID);
			GetABIHBlocksFromKitchenNewCabinetFeatures(pABIHBlockArray, kitchenItemDoc, roomSize, ref loading, ref kitchenNewCabinetFeaturesID);
		}
		
		private void GetABIHBlocksFromRefrigerators(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, int roomSize, ref bool loading, ref int id)
		{
			XVReplItemsDoc refrigeratorItemsDoc = kitchenItemDoc.RefrigeratorItemsDoc;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, refrigeratorItemsDoc, (int)ABQuestionSection.Refrigerator, ref loading, ref id, roomSize);
		}

		private void GetABIHBlocksFromRangeOvens(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, int roomSize, ref bool loading, ref int id)
		{
			XVReplItemsDoc rangeOvenItemsDoc = kitchenItemDoc.RangeOvenItemsDoc;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, rangeOvenItemsDoc, (int)ABQuestionSection.RangeOven, ref loading, ref id, roomSize);
		}

		private void GetABIHBlocksFromRangeHoods(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, int roomSize, ref bool loading, ref int id)
		{
			XVReplItemsDoc rangeHoodItemsDoc = kitchenItemDoc.RangeHoodItemsDoc;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, rangeHoodItemsDoc, (int)ABQuestionSection.RangeHood, ref loading, ref id, roomSize);
		}

		private void GetABIHBlocksFromDishwasher(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, int roomSize, ref bool loading, ref int id)
		{
			XVReplItemsDoc dishwasherItemsDoc = kitchenItemDoc.DishwasherItemsDoc;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, dishwasherItemsDoc, (int)ABQuestionSection.Dishwasher, ref loading, ref id, roomSize);
		}

		private void GetABIHBlocksFromKitchenOtherItems(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, int roomSize, ref bool loading, ref int id)
		{
			XVReplItemsDoc kitchenOtherItemsDoc = kitchenItemDoc.OtherItemsDoc;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, kitchenOtherItemsDoc, (int)ABQuestionSection.OtherKitchenUpgrades, ref loading, ref id, roomSize);
		}

		private void GetABIHBlocksFromKitchenCountertops(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, int roomSize, ref bool loading, ref int id)
		{
			XVReplItemsDoc kitchenCountertopsDoc = kitchenItemDoc.CountertopsItemsDoc;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, kitchenCountertopsDoc, (int)ABQuestionSection.Countertops, ref loading, ref id, roomSize);
		}

		private void GetABIHBlocksFromKitchenCabinets(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, int roomSize, ref bool loading, ref int id)
		{
			XVReplItemsDoc kitchenCabinetryDoc = kitchenItemDoc.CabinetryItemsDoc;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, kitchenCabinetryDoc, (int)ABQuestionSection.Cabinets, ref loading, ref id, roomSize);
		}

		private void GetABIHBlocksFromKitchenNewCabinetFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, KitchenItemDoc kitchenItemDoc, int roomSize, ref bool loading, ref int id)
		{
			XVNewFeaturesDoc kitchenNewCabinetFeatures = kitchenItemDoc.NewCabinetFeaturesDoc;
			GetABIHBlocksFromNewFeatures(pABIHBlockArray, kitchenNewCabinetFeatures, (int)ABQuestionSection.CabinetFeatures, ref loading, ref id, roomSize);
		}
		
		/// <summary>
		/// Bathroom lists are not per room, so each section draws on one list and its blocks carry
		/// ROOMSIZE_NA.
		/// </summary>
		private void GetABIHBlocksFromBathrooms(List<List<AbIhBlockGC>> pABIHBlockArray, XVAsBuiltDoc asBuiltDoc, ref bool loading)
		{
			BathroomsDoc bathroomsDoc = asBuiltDoc.BathroomsDoc;

			GetABIHBlockFromSinks(pABIHBlockArray, bathroomsDoc, ref loading);
			GetABIHBlockFromBathtubs(pABIHBlockArray, bathroomsDoc, ref loading);
			GetABIHBlockFromSeparateShowers(pABIHBlockArray, bathroomsDoc, ref loading);
			GetABIHBlockFromCommodes(pABIHBlockArray, bathroomsDoc, ref loading);
			GetABIHBlockFromBidets(pABIHBlockArray, bathroomsDoc, ref loading);
			GetABIHBlockFromBathroomVanityTops(pABIHBlockArray, bathroomsDoc, ref loading);
			GetABIHBlockFromBathroomVanityCabinets(pABIHBlockArray, bathroomsDoc, ref loading);
			GetABIHBlockFromBathroomNewVanityFeatures(pABIHBlockArray, bathroomsDoc, ref loading);
			GetABIHBlockFromBathroomOtherFeatures(pABIHBlockArray, bathroomsDoc, ref loading);
		}

		private void GetABIHBlockFromSinks(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVReplItemsDoc sinkItemsDoc = bathroomsDoc.SinkItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, sinkItemsDoc, (int)ABQuestionSection.Sink, ref loading, ref id);
		}

		private void GetABIHBlockFromBathtubs(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVReplItemsDoc bathtubItemsDoc = bathroomsDoc.BathtubItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, bathtubItemsDoc, (int)ABQuestionSection.Bathtub, ref loading, ref id);
		}

		private void GetABIHBlockFromSeparateShowers(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVReplItemsDoc separateShowerItemsDoc = bathroomsDoc.SeparateShowerItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, separateShowerItemsDoc, (int)ABQuestionSection.SeparateShower, ref loading, ref id);
		}

		/// <summary>
		/// Commode items are filed under the Toilet section.
		/// </summary>
		private void GetABIHBlockFromCommodes(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVReplItemsDoc commodeItemsDoc = bathroomsDoc.CommodeItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, commodeItemsDoc, (int)ABQuestionSection.Toilet, ref loading, ref id);
		}

		private void GetABIHBlockFromBidets(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVReplItemsDoc bidetItemsDoc = bathroomsDoc.BidetItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, bidetItemsDoc, (int)ABQuestionSection.Bidet, ref loading, ref id);
		}

		private void GetABIHBlockFromBathroomVanityTops(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVReplItemsDoc vanityTopsItemsDoc = bathroomsDoc.VanityTopsItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, vanityTopsItemsDoc, (int)ABQuestionSection.VanityTops, ref loading, ref id);
		}

		private void GetABIHBlockFromBathroomVanityCabinets(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVReplItemsDoc vanityCabinetItemsDoc = bathroomsDoc.VanityCabinetItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, vanityCabinetItemsDoc, (int)ABQuestionSection.VanityCabinets, ref loading, ref id);
		}

		private void GetABIHBlockFromBathroomNewVanityFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVNewFeaturesDoc newVanityFeaturesDoc = bathroomsDoc.NewVanityFeaturesDoc;
			int id = -1;
			GetABIHBlocksFromNewFeatures(pABIHBlockArray, newVanityFeaturesDoc, (int)ABQuestionSection.NewVanityFeatures, ref loading, ref id);
		}

		private void GetABIHBlockFromBathroomOtherFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, BathroomsDoc bathroomsDoc, ref bool loading)
		{
			XVNewFeaturesDoc bathroomOtherFeaturesDoc = bathroomsDoc.OtherFeaturesDoc;
			int id = -1;
			GetABIHBlocksFromNewFeatures(pABIHBlockArray, bathroomOtherFeaturesDoc, (int)ABQuestionSection.OtherFeaturesAdded, ref loading, ref id);
		}

		private void GetABIHBlocksFromAdditionalFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, XVAsBuiltDoc asBuiltDoc, ref bool loading)
		{
			AdditionalFeaturesDoc additionalFeaturesDoc = asBuiltDoc.AdditionalFeaturesDoc;
			GetABIHBlocksFromChandeliers(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromBathVanityLights(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromOtherLights(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromNewLightsAdded(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromInteriorDoors(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromWindowTrim(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromBaseMolding(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromCrownMolding(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromChairRail(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromOtherInteriorFeatures(pABIHBlockArray, additionalFeaturesDoc, ref loading);
			GetABIHBlocksFromNewAdditionalFeatures(pABIHBlockArray, additionalFeaturesDoc, ref loading);
		}

		private void GetABIHBlocksFromChandeliers(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVReplItemsDoc chandelierItemsDoc = additionalFeaturesDoc.ChandelierItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, chandelierItemsDoc, (int)ABQuestionSection.Chandelier, ref loading, ref id);
		}

		private void GetABIHBlocksFromBathVanityLights(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVReplItemsDoc bathVanityLightsItemsDoc = additionalFeaturesDoc.BathVanityLightsItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, bathVanityLightsItemsDoc, (int)ABQuestionSection.BathVanityLights, ref loading, ref id);
		}

		private void GetABIHBlocksFromOtherLights(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVReplItemsDoc otherLightsItemsDoc = additionalFeaturesDoc.OtherLightsItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, otherLightsItemsDoc, (int)ABQuestionSection.OtherLights, ref loading, ref id);
		}

		private void GetABIHBlocksFromNewLightsAdded(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVNewFeaturesDoc newLightsAddedDoc = additionalFeaturesDoc.NewLightsAddedDoc;
			int id = -1;
			GetABIHBlocksFromNewFeatures(pABIHBlockArray, newLightsAddedDoc, (int)ABQuestionSection.LightsAdded, ref loading, ref id);
		}

		private void GetABIHBlocksFromInteriorDoors(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVReplItemsDoc interiorDoorsItemsDoc = additionalFeaturesDoc.InteriorDoorsItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, interiorDoorsItemsDoc, (int)ABQuestionSection.InteriorDoors, ref loading, ref id);
		}

		private void GetABIHBlocksFromWindowTrim(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVReplItemsDoc winTrimItemsDoc = additionalFeaturesDoc.WindowTrimItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, winTrimItemsDoc, (int)ABQuestionSection.WindowTrim, ref loading, ref id);
		}

		private void GetABIHBlocksFromBaseMolding(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVReplItemsDoc baseMoldingItemsDoc = additionalFeaturesDoc.BaseMoldingItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, baseMoldingItemsDoc, (int)ABQuestionSection.BaseMolding, ref loading, ref id);
		}

		private void GetABIHBlocksFromCrownMolding(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVReplItemsDoc crownMoldingItemsDoc = additionalFeaturesDoc.CrownMoldingItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, crownMoldingItemsDoc, (int)ABQuestionSection.CrownMolding, ref loading, ref id);
		}

		private void GetABIHBlocksFromChairRail(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVReplItemsDoc chairRailItemsDoc = additionalFeaturesDoc.ChairRailItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, chairRailItemsDoc, (int)ABQuestionSection.ChairRail, ref loading, ref id);
		}

		private void GetABIHBlocksFromOtherInteriorFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVNewFeaturesDoc otherInteriorFeaturesAddedItemsDoc = additionalFeaturesDoc.OtherInteriorFeaturesAddedItemsDoc;
			int id = -1;
			GetABIHBlocksFromNewFeatures(pABIHBlockArray, otherInteriorFeaturesAddedItemsDoc, (int)ABQuestionSection.InteriorFeaturesAdded, ref loading, ref id);
		}

		/// <summary>
		/// The additional-features NewFeaturesDoc is filed under the DecorativeBeams section, so
		/// its blocks carry that section's tag.
		/// </summary>
		private void GetABIHBlocksFromNewAdditionalFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, AdditionalFeaturesDoc additionalFeaturesDoc, ref bool loading)
		{
			XVNewFeaturesDoc otherInteriorFeaturesAddedItemsDoc = additionalFeaturesDoc.NewFeaturesDoc;
			int id = -1;
			GetABIHBlocksFromNewFeatures(pABIHBlockArray, otherInteriorFeaturesAddedItemsDoc, (int)ABQuestionSection.DecorativeBeams, ref loading, ref id);
		}
		
		private void GetABIHBlocksFromHomeSystems(List<List<AbIhBlockGC>> pABIHBlockArray, XVAsBuiltDoc asBuiltDoc, ref bool loading)
		{
			HomeSystemsDoc homeSystemsDoc = asBuiltDoc.HomeSystemsDoc;

			GetABIHBlocksFromHeating(pABIHBlockArray, homeSystemsDoc, ref loading);
			GetABIHBlocksFromAirConditioning(pABIHBlockArray, homeSystemsDoc, ref loading);
			GetABIHBlocksFromSpecialtySystems(pABIHBlockArray, homeSystemsDoc, ref loading);
			GetABIHBlocksFromFireplaces(pABIHBlockArray, homeSystemsDoc, ref loading);
		}

		private void GetABIHBlocksFromHeating(List<List<AbIhBlockGC>> pABIHBlockArray, HomeSystemsDoc homeSystemsDoc, ref bool loading)
		{
			XVReplItemsDoc heatingItemsDoc = homeSystemsDoc.HeatingItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, heatingItemsDoc, (int)ABQuestionSection.Heating, ref loading, ref id);
		}

		private void GetABIHBlocksFromAirConditioning(List<List<AbIhBlockGC>> pABIHBlockArray, HomeSystemsDoc homeSystemsDoc, ref bool loading)
		{
			XVReplItemsDoc airConditioningItemsDoc = homeSystemsDoc.AirConditioningItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, airConditioningItemsDoc, (int)ABQuestionSection.AirConditioning, ref loading, ref id);
		}

		private void GetABIHBlocksFromSpecialtySystems(List<List<AbIhBlockGC>> pABIHBlockArray, HomeSystemsDoc homeSystemsDoc, ref bool loading)
		{
			XVReplItemsDoc homeSpecialtyItemsDoc = homeSystemsDoc.SpecialtySystemsItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, homeSpecialtyItemsDoc, (int)ABQuestionSection.SpecialtySystems, ref loading, ref id);
		}

		private void GetABIHBlocksFromFireplaces(List<List<AbIhBlockGC>> pABIHBlockArray, HomeSystemsDoc homeSystemsDoc, ref bool loading)
		{
			XVReplItemsDoc fireplaceItemsDoc = homeSystemsDoc.FireplaceItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, fireplaceItemsDoc, (int)ABQuestionSection.Fireplaces, ref loading, ref id);
		}

		private void GetABIHBlocksFromExteriorFeaturesUpgrades(List<List<AbIhBlockGC>> pABIHBlockArray, XVAsBuiltDoc asBuiltDoc, ref bool loading)
		{
			ExteriorFeatureUpgradesDoc exteriorFeaturesUpgradesDoc = asBuiltDoc.ExteriorFeatureUpgradesDoc;

			GetABIHBlocksFromDoors(pABIHBlockArray, exteriorFeaturesUpgradesDoc, ref loading);
			GetABIHBlocksFromWindows(pABIHBlockArray, exteriorFeaturesUpgradesDoc, ref loading);
			GetABIHBlocksFromOtherExteriorFeatures(pABIHBlockArray, exteriorFeaturesUpgradesDoc, ref loading);
			GetABIHBlocksFromPatiosDecks(pABIHBlockArray, exteriorFeaturesUpgradesDoc, ref loading);
			GetABIHBlocksFromPatiosDecksCovers(pABIHBlockArray, exteriorFeaturesUpgradesDoc, ref loading);
			GetABIHBlocksFromEnclosure(pABIHBlockArray, exteriorFeaturesUpgradesDoc, ref loading);
		}

		private void GetABIHBlocksFromDoors(List<List<AbIhBlockGC>> pABIHBlockArray, ExteriorFeatureUpgradesDoc exteriorFeaturesUpgradesDoc, ref bool loading)
		{
			XVReplItemsDoc doorsItemsDoc = exteriorFeaturesUpgradesDoc.DoorsItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, doorsItemsDoc, (int)ABQuestionSection.ExteriorDoors, ref loading, ref id);
		}

		private void GetABIHBlocksFromWindows(List<List<AbIhBlockGC>> pABIHBlockArray, ExteriorFeatureUpgradesDoc exteriorFeaturesUpgradesDoc, ref bool loading)
		{
			XVReplItemsDoc windowsItemsDoc = exteriorFeaturesUpgradesDoc.WindowsItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, windowsItemsDoc, (int)ABQuestionSection.Windows, ref loading, ref id);
		}

		private void GetABIHBlocksFromOtherExteriorFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, ExteriorFeatureUpgradesDoc exteriorFeaturesUpgradesDoc, ref bool loading)
		{
			XVNewFeaturesDoc otherExteriorFeaturesAddedDoc = exteriorFeaturesUpgradesDoc.OtherExteriorFeaturesAddedDoc;
			int id = -1;
			GetABIHBlocksFromNewFeatures(pABIHBlockArray, otherExteriorFeaturesAddedDoc, (int)ABQuestionSection.OtherExteriorFeatures, ref loading, ref id);
		}

		private void GetABIHBlocksFromPatiosDecks(List<List<AbIhBlockGC>> pABIHBlockArray, ExteriorFeatureUpgradesDoc exteriorFeaturesUpgradesDoc, ref bool loading)
		{
			XVReplItemsDoc patioDecksItemsDoc = exteriorFeaturesUpgradesDoc.PatioDecksItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, patioDecksItemsDoc, (int)ABQuestionSection.PatioDecks, ref loading, ref id);
		}
		
		private void GetABIHBlocksFromPatiosDecksCovers(List<List<AbIhBlockGC>> pABIHBlockArray, ExteriorFeatureUpgradesDoc exteriorFeaturesUpgradesDoc, ref bool loading)
		{
			XVReplItemsDoc patioDeckCoverItemsDoc = exteriorFeaturesUpgradesDoc.PatioDeckCoverItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, patioDeckCoverItemsDoc, (int)ABQuestionSection.PatioDeckCover, ref loading, ref id);
		}

		private void GetABIHBlocksFromEnclosure(List<List<AbIhBlockGC>> pABIHBlockArray, ExteriorFeatureUpgradesDoc exteriorFeaturesUpgradesDoc, ref bool loading)
		{
			XVReplItemsDoc enclosureItemsDoc = exteriorFeaturesUpgradesDoc.EnclosureItemsDoc;
			int id = -1;
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, enclosureItemsDoc, (int)ABQuestionSection.Enclosure, ref loading, ref id);
		}
		
		/// <summary>
		/// Only the three interior finish sections are measured in percent; every other section is
		/// a quantity. This decides whether a block carries the item's Percent or a quantity, and
		/// whether its calc is divided by 100.
		/// </summary>
		private static bool GetIsQuantity(int qs)
		{
			switch ((ABQuestionSection)qs)
			{
				case ABQuestionSection.FloorCovering:
				case ABQuestionSection.WallFinish:
				case ABQuestionSection.CeilingFinish:
					return false;
			}
			return true;
		}
			

		/// <summary>
		/// Kitchen sections and new vanity features use a fixed quantity of one. Only the
		/// replacement-item path reads this; the new-features path always keeps each feature's own
		/// Quantity.
		/// </summary>
		private static bool GetIsQuantityDefaultOne(int qs)
		{
			switch ((ABQuestionSection)qs)
			{
				case ABQuestionSection.Refrigerator:
				case ABQuestionSection.RangeOven:
				case ABQuestionSection.RangeHood:
				case ABQuestionSection.Dishwasher:
				case ABQuestionSection.OtherKitchenUpgrades:
				case ABQuestionSection.Countertops:
				case ABQuestionSection.Cabinets:
				case ABQuestionSection.CabinetFeatures:
				case ABQuestionSection.NewVanityFeatures:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Overload for lists that have no room size.
		/// </summary>
		private void GetABIHBlocksFromReplacementItems(List<List<AbIhBlockGC>> pABIHBlockArray, XVReplItemsDoc replItemsDoc, int qs, ref bool loading, ref int id)
		{
			GetABIHBlocksFromReplacementItems(pABIHBlockArray, replItemsDoc, qs, ref loading, ref id, XVData.ROOMSIZE_NA);
		}

		/// <summary>
		/// Loading pass: for each item, advances id once and adds an original block followed by a
		/// replacement block, both with that id and the same quantity. Restore pass: advances id
		/// twice per item and reads those two blocks back by list position, writing their costs
		/// onto the item. Both passes must see the same items in the same order.
		/// </summary>
		private void GetABIHBlocksFromReplacementItems(List<List<AbIhBlockGC>> pABIHBlockArray, XVReplItemsDoc replItemsDoc, int qs, ref bool loading, ref int id, int roomSize)
		{
			XVReplItemDoc replItemDoc;
			if (replItemsDoc.GetFirst(out replItemDoc))
			{
				if (loading)
				{
					string questionSectionTag = GetQuestionSectionTag(qs);
					do
					{
						id++;
						// Example: a floor covering item at 40 percent gets quantity 40, a sink
						// with Quantity 2 gets 2, and a refrigerator always gets 1.
						double quantity;
						if (GetIsQuantity(qs))
						{
							if (GetIsQuantityDefaultOne(qs))
								quantity = 1.0;
							else
								quantity = replItemDoc.Quantity;
						}
						else
							quantity = replItemDoc.Percent;

						AbIhBlockGC originalABIHBlockGC = new AbIhBlockGC();
						originalABIHBlockGC.QuestionSection = questionSectionTag;
						originalABIHBlockGC.ItemID = id;
						originalABIHBlockGC.ItemTag = replItemDoc.OriginalTag;
						originalABIHBlockGC.RoomSize = roomSize;
						originalABIHBlockGC.Quantity = quantity;
						originalABIHBlockGC.OriginalItem = true;
						originalABIHBlockGC.CarpetOverHardwood = replItemDoc.CheckboxChecked;
						originalABIHBlockGC.MainIHBlocks = new List<IHBlockGC>();
						originalABIHBlockGC.MainPLItems = new List<PLItem>();

						AbIhBlockGC replacementABIHBlockGC = new AbIhBlockGC();
						replacementABIHBlockGC.QuestionSection = questionSectionTag;
						replacementABIHBlockGC.ItemID = id;
						replacementABIHBlockGC.ItemTag = replItemDoc.ReplacementTag;
						replacementABIHBlockGC.RoomSize = roomSize;
						replacementABIHBlockGC.Quantity = quantity;
						replacementABIHBlockGC.OriginalItem = false;
						replacementABIHBlockGC.CarpetOverHardwood = replItemDoc.CheckboxChecked;
						replacementABIHBlockGC.MainIHBlocks = new List<IHBlockGC>();
						replacementABIHBlockGC.MainPLItems = new List<PLItem>();				


						// Each original goes in just before its replacement;
						// CalculateTotalFromPLItems compares every replacement with the block just
						// before it.
						List<AbIhBlockGC> abIHList = pABIHBlockArray[qs];

						abIHList.Add(originalABIHBlockGC);
						abIHList.Add(replacementABIHBlockGC);
					}
					while(replItemsDoc.GetNext(replItemDoc, out replItemDoc));
				}
				else // restore total
				{
					// Example: with two items, the first uses positions 0 and 1 and the second 2
					// and 3, because id starts at -1 and advances twice per item.
					List<AbIhBlockGC> abIHList = pABIHBlockArray[qs];
					do
					{
						id++;
						AbIhBlockGC originalABIHBlockGC = abIHList[id];
						double originalCost = originalABIHBlockGC.TotalCost;

						id++;
						AbIhBlockGC replABIHBlockGC = abIHList[id];
						double replCost = replABIHBlockGC.TotalCost;

						replItemDoc.OriginalCost = originalCost;
						replItemDoc.ReplacementCost = replCost;
					}
					while (replItemsDoc.GetNext(replItemDoc, out replItemDoc));
				}
			}
		}

		private void GetABIHBlocksFromNewFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, XVNewFeaturesDoc newFeatures, int qs, ref bool loading, ref int id)
		{
			GetABIHBlocksFromNewFeatures(pABIHBlockArray, newFeatures, qs, ref loading, ref id, XVData.ROOMSIZE_NA);
		}

		/// <summary>
		/// New features have no original, so each feature adds one replacement-only block with its
		/// own quantity. The restore pass copies each block's cost back one position per feature.
		/// </summary>
		private void GetABIHBlocksFromNewFeatures(List<List<AbIhBlockGC>> pABIHBlockArray, XVNewFeaturesDoc newFeatures, int qs, ref bool loading, ref int id, int roomSize)
		{
			XVNewFeatureDoc aNewFeature;
			if (newFeatures.GetFirst(out aNewFeature))
			{						
				if (loading)
				{
					string questionSectionTag = GetQuestionSectionTag(qs);
					do // loop featuresid
					{
						id++;
						double quantity = aNewFeature.Quantity;

						AbIhBlockGC abIHBlockGC = new AbIhBlockGC();
						abIHBlockGC.QuestionSection = questionSectionTag;
						abIHBlockGC.ItemID = id;
						abIHBlockGC.ItemTag = aNewFeature.Tag;
						abIHBlockGC.RoomSize = roomSize;
						abIHBlockGC.Quantity = quantity;
						abIHBlockGC.OriginalItem = false;
						abIHBlockGC.CarpetOverHardwood = false;
						abIHBlockGC.MainIHBlocks = new List<IHBlockGC>();
						abIHBlockGC.MainPLItems = new List<PLItem>();

						List<AbIhBlockGC> abIHList = pABIHBlockArray[qs];
						abIHList.Add(abIHBlockGC);
					}
					while(newFeatures.GetNext(aNewFeature, out aNewFeature));
				}
				else // restore total
				{
					List<AbIhBlockGC> abIHList = pABIHBlockArray[qs];
					do
					{
						id++;
						AbIhBlockGC abIHBlockGC = abIHList[id];
						double total = abIHBlockGC.TotalCost;

						aNewFeature.ReplacementCost = total;
					}
					while (newFeatures.GetNext(aNewFeature, out aNewFeature));
				}
			}
		}

		/// <summary>
		/// Walks the hierarchy below CALCULATION then MAIN to attach data blocks to the user's
		/// blocks, then parses those data blocks into price-list items. Either step failing ends
		/// the calculation.
		/// </summary>
		private bool GetPLItemsFromInfo(List<List<AbIhBlockGC>> pABIHBlockArray, ABSymbolTree3Doc pInputData)
		{
			// setup path
			List<string> path = new List<string>();
			path.Add("CALCULATION");
			path.Add("MAIN");

			// read ABIH item hierarchy
			if (!GetConditionalDataBlocks(path, pABIHBlockArray, pInputData))
				return false;

			// extract items
			if (!ExtractStructItems(pABIHBlockArray))
				return false;

			OnCalcProgressSetLine2Text("");

			return true;
		}

		/// <summary>
		/// The path is built as ELDAVIO\&lt;branch&gt;\CALCULATION\MAIN. A missing path shows an
		/// error and stops the calculation.
		/// </summary>
		private bool GetConditionalDataBlocks(List<string> path, List<List<AbIhBlockGC>> pABIHBlockArray, ABSymbolTree3Doc pInputData)
		{
			string item_path;
			// Auxiliary structures read a different branch of the hierarchy.
			if (!this.IsAuxiliaryStructures)
			{
				item_path = string.Format("ELDAVIO\\{0}\\", ItemHierBranch);
			}
			else
			{
				item_path = string.Format("ELDAVIO\\{0}\\", AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH);
			}

            // open profiled itemHierarchy
			ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(ProfileCode);

            // append path to documents
			int i = 0;
			int count = path.Count;
			while (i < count)
			{
				item_path += path[i];
				++i;
				if (i < count)
					item_path += "\\";
			}

            IHBaseDoc pCurrDoc;
            // The trailing backslash lets child descriptions be appended directly when deeper
            // paths are built.
            if (ih.FindPath(item_path, out pCurrDoc)) 
			{
                item_path += "\\";

                // The walk starts with an empty conditional, 100 percent and inLatestYear true.
                GetConditionalDataBlocks(item_path, pCurrDoc, pABIHBlockArray,
                        pInputData, "", 100 , true);

            } else {
                // send error report
				OnShowErrorBox(XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(item_path));
                return false;
            }
            return true;
		}

		/// <summary>
		/// Depth-first walk. Each header child filters the current blocks into a fresh per-section
		/// array by its description's condition, and recurses with only those blocks if any passed.
		/// Each data child attaches its data to every block still in the array, and a childless
		/// node that is itself data is attached directly. A block thus collects the data of every
		/// data node whose headers all let it through.
		/// </summary>
		private void GetConditionalDataBlocks(string path, IHBaseDoc pIHDoc, List<List<AbIhBlockGC>> pABIHBlockArray,
            ABSymbolTree3Doc pInputData, string conditional,
            double percent, bool inLatestYear)
		{
            // get first subdoc
			IHBaseDoc pCurrDoc;
			if (pIHDoc.GetFirst(out pCurrDoc))
			{
				do
				{
					// get type of subdoc
					if (pCurrDoc.Type == IHDocTypes.Header)
					{
						double resultPercentage;

						// get conditional desc
						string desc = pCurrDoc.Description;
						string recursiveConditional;

						// initialize array for item list with the quesiton sections as the index
						int questionSectionCount = this.QuestionSectionCount;
						// A fresh array per header keeps siblings independent: a block that fails
						// one header can still pass the next.
						List<List<AbIhBlockGC>> newABIHBlockArray = new List<List<AbIhBlockGC>>();
						for (int i = 0; i < questionSectionCount; i++)
						{
							List<AbIhBlockGC> abIHList = new List<AbIhBlockGC>();
							newABIHBlockArray.Add(abIHList);
						}						

						// evaluate items
						if (TestConditional(path, desc, pABIHBlockArray, newABIHBlockArray, pInputData, out resultPercentage,
							out recursiveConditional, ref inLatestYear))
						{
							// reconstruct conditional
							string fullConditional;
							// TestConditional reports 100 as the percent and TestPart reports an
							// empty conditional, so as called here the conditional stays empty and
							// the percent stays 100 all the way down.
							if (string.IsNullOrEmpty(recursiveConditional))
								fullConditional = conditional;
							else if (string.IsNullOrEmpty(conditional))
								fullConditional = recursiveConditional;
							else
								fullConditional = conditional + '&' + recursiveConditional;

							// switch to condPath
							string condPath = path + desc + "\\";

							GetConditionalDataBlocks(condPath, pCurrDoc, newABIHBlockArray, pInputData, fullConditional, resultPercentage * percent / 100, inLatestYear);
						}
					}
					else if (pCurrDoc.Type == IHDocTypes.Data)
					{
						// switch to temp path
						string resultPath = path + pCurrDoc.Description + "\\";

						GetDataBlock(pCurrDoc, percent, conditional, resultPath, inLatestYear, pABIHBlockArray);
					}
				}
				while (pIHDoc.GetNext(ref pCurrDoc));
			}
			else if (pIHDoc.Type == IHDocTypes.Data)
			{				
				GetDataBlock(pIHDoc, percent, conditional, path, inLatestYear, pABIHBlockArray);
			}
		}

		/// <summary>
		/// One IHBlockGC instance is shared by every block in the array, so a change to its Percent
		/// is seen by all of them; ExtractStructItems sets it just before each use. Always returns
		/// true.
		/// </summary>
		private bool GetDataBlock(IHBaseDoc pBaseDoc, double percent, string conditional, string path, bool inLatestYear, List<List<AbIhBlockGC>> pABIHBlockArray)
		{
            // construct the block
			IHBlockGC theIHBlock = new IHBlockGC();
			theIHBlock.Data = ((IHDataDoc)pBaseDoc).Data;
            theIHBlock.Percent = percent;
			theIHBlock.Conditional = conditional;
			theIHBlock.Path = path;
			theIHBlock.InLatestYear = inLatestYear;

			// for items that begin with structure (= type in pABIHBlockArray)
			int qusetionSectionCount = this.QuestionSectionCount;
			for (int i = 0; i < qusetionSectionCount; i++)
			{
				List<AbIhBlockGC> abIHList = pABIHBlockArray[i];
				int count = abIHList.Count;

                // append to each item list found in that location
				for (int j = 0; j < count; ++j)
				{
					AbIhBlockGC abIHBlockGC = abIHList[j];
					abIHBlockGC.MainIHBlocks.Add(theIHBlock);
				}
			}

			return true;
		}

		/// <summary>
		/// Splits the header description into OR pieces, then splits each piece on '&amp;' and
		/// trims spaces before handing the nested lists to TestPart. Example: A=1 &amp; B=2 gives
		/// one OR piece with the terms A=1 and B=2. percent always comes back as 100.
		/// </summary>
		private bool TestConditional(string path, string cond, List<List<AbIhBlockGC>> pABIHBlockArray, List<List<AbIhBlockGC>> pNewABIHBlockArray,
            ABSymbolTree3Doc pInputData, out double percent, out string conditional, ref bool inLatestYear)
		{
			percent = 100;

            // split conditional into OR pieces
			List<string> orPieces = new List<string>();
			orPieces = GetOrPieces(cond);

			int orPiecesCount = orPieces.Count;
			List<List<string>> orsAndPieces = new List<List<string>>();
			for (int i = 0; i < orPiecesCount; i++)
			{
				string orPiece = orPieces[i];
				List<string> andPieces = new List<string>();

				int start = 0;
				int pos;
				while ((pos = orPiece.IndexOf('&', start)) != -1)
				{
					string piece = orPiece.Substring(start, pos - start);

					// remove spaces
					piece = piece.Trim();

					andPieces.Add(piece);
					start = pos + 1;
				}

				// append the last piece
				string lastPiece = orPiece.Substring(start);

				// remove spaces
				lastPiece = lastPiece.Trim();

				andPieces.Add(lastPiece);

				orsAndPieces.Add(andPieces);
			}

			// do evaluation
			double resultPercentage;

			return TestPart(path, orsAndPieces, pABIHBlockArray, pNewABIHBlockArray,
                pInputData, out resultPercentage, out conditional, out inLatestYear);

		}

		/// <summary>
		/// A block passes when every tested term of at least one OR piece holds for it. Passing
		/// blocks go into the same section of the new array, and the result is true if any block
		/// passed. inLatestYear starts false, and only a Y struct term changes it.
		/// </summary>
		private bool TestPart(string path, List<List<string>> orsAndPieces, List<List<AbIhBlockGC>> pABIHBlockArray, List<List<AbIhBlockGC>> pNewABIHBlockArray, 
            ABSymbolTree3Doc pInputData, out double percentage, out string conditional, out bool inLatestYear)
		{
			bool anyBlockPassed = false;
			
			int questionSectionCount = this.QuestionSectionCount;
			inLatestYear = false;

			conditional = "";
			percentage = 0.0;

			for (int i = 0; i < questionSectionCount; i++)
			{	
				List<AbIhBlockGC> abIHList = pABIHBlockArray[i];
				int count = abIHList.Count;

				for (int j = 0; j < count; j++)
				{
					AbIhBlockGC theABIHBlock = abIHList[j];

					// test OR pieces
					int orPiecesCount = orsAndPieces.Count;
					for (int k = 0; k < orPiecesCount; k++)
					{
						// test pieces of each piece, take AND
						bool allAndTermsTrue = true;

						// test AND pieces
						List< string>andPieces = orsAndPieces[k];
						int andPiecesCount = andPieces.Count;
						for (int l = 0; l < andPiecesCount; l++)
						{
							string andPiece = andPieces[l];
							string var = "";
							List<string> expr = new List<string>();
							bool not = false;
							bool isPercentage = false;
							bool trueValue = false;
							
							// find first equal sign
							if (!XVData.ParseConditionalPart(andPiece, ref var, expr, ref not))
							{
								// A term that doesn't parse counts as true and ends this OR
								// piece's term loop, so the terms after it in the piece are never
								// tested.
								percentage = 100.0;
								break;		// just treat this like its ANDed with true
							}

							percentage = 0.0;
							// loop values
							for(int m=0; m<expr.Count; m++)
							{
								// A value fails the term when neither test returns true.
								// TestStructVar sees only the current value; TestItemVar is handed
								// the whole value list.
								bool isInclude = true;
								// test the structure variable
								if (!TestStructVar(var, expr[m], ref isPercentage, ref percentage, ref trueValue, ref inLatestYear, ref isInclude) 
									&& !TestItemVar(path, theABIHBlock, var, expr, ref isPercentage, ref percentage, ref trueValue, ref inLatestYear, ref isInclude, not))
								{
									allAndTermsTrue = false;
								}								
							}
						}

						if (allAndTermsTrue)
						{
							List<AbIhBlockGC> newABIHList = pNewABIHBlockArray[i];
							newABIHList.Add(theABIHBlock);

							//insert theABIHBlock into pNewABIHBlockArray
							anyBlockPassed = true;
							break;      // done evaluating this OR piece
						}
					}
				}
			}

			return anyBlockPassed;
		}
		
		/// <summary>
		/// Tests the item-level variables against one block: a question section tag, CPTOHWD, RS or
		/// RI. Any other name shows an error box and returns false. trueValue and the result are
		/// always set together.
		/// </summary>
		private bool TestItemVar(string path, AbIhBlockGC oldBlock, string var, List<string> expr, ref bool isPercentage, ref double percentage, ref bool trueValue, ref bool inLatestYear, ref bool isInclude, bool not)
		{
			int qs = GetQuestionSectionIndex (var);

			// For a section tag, only blocks from that section can match, and a block from any
			// other section returns false. Without not, the item tag must equal one of the values;
			// with not, it must differ from at least one. Example: FC=CPT holds for an FC block
			// tagged CPT and fails for every RF block.
			if (qs != -1)
			{
				bool returnVal = false;
				if (oldBlock.QuestionSection == var)
				{ 
					string abIHItemTag = oldBlock.ItemTag;
					if (!not)
					{
						for(int i=0; i<expr.Count; i++)
						{							
							if (abIHItemTag == expr[i])
							{
								trueValue = true;
								returnVal = true;
							}
						}
					}
					else
					{
						for(int i=0; i<expr.Count; i++)
						{							
							if (abIHItemTag != expr[i])
							{
								trueValue = true;
								returnVal = true;
							}
						}
					}
				}
				return returnVal;
			}
			
			switch(var[0])
			{
				case 'C':
					// CPTOHWD compares TRUE or FALSE with the block's carpet-over-hardwood
					// checkbox; not swaps the two. Any other value never matches.
					if (var == "CPTOHWD")
					{
						bool returnVal = false;
						bool carpOverHardwood = oldBlock.CarpetOverHardwood;
						if (!not)
						{
							for(int i=0; i<expr.Count; i++)
							{							
								if (expr[i] == "TRUE")
								{
									if (carpOverHardwood)
									{
										trueValue = true;
										returnVal = true;
									}
								}
								else if (expr[i] == "FALSE")
								{
									if (!carpOverHardwood)
									{
										trueValue = true;
										returnVal = true;
									}
								}							
							}
						}
						else
						{
							for(int i=0; i<expr.Count; i++)
							{							
								if (expr[i] == "FALSE")
								{
									if (carpOverHardwood)
									{
										trueValue = true;
										returnVal = true;
									}
								}
								else if (expr[i] == "TRUE")
								{
									if (!carpOverHardwood)
									{
										trueValue = true;
										returnVal = true;
									}
								}							
							}
						}
						return returnVal;
					}
					break;

				case 'R':
					// Every RS value must be a known room size tag; the first unknown one shows an
					// error and fails the term. Otherwise the block's room size is compared, and
					// with not any differing size matches.
					if (var == "RS")
					{
						bool returnVal = false;
						for(int i=0; i<expr.Count; i++)
						{
							int rs = StandardRoomSizeValues.LookupTag (expr [i]);
							if (rs == -1)
							{
								OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr[i], var));
								return false;
							}

							int roomSize = oldBlock.RoomSize;
							if (!not)
							{
								if (roomSize == rs)
								{
									trueValue = true;
									returnVal = true;
								}
							}
							else
							{
								if (roomSize != rs)
								{
									trueValue = true;
									returnVal = true;
								}
							}
						}
						return returnVal;
					}
					else if (var == "RI")
					{
						// RI holds for replacement blocks when the value is TRUE and for originals
						// when it is FALSE; not swaps the two.
						bool returnVal = false;
						bool isReplacement = !oldBlock.OriginalItem;
						if (!not)
						{
							for(int i=0; i<expr.Count; i++)
							{							
								if (expr[i] == "TRUE")
								{
									if (isReplacement)
									{
										trueValue = true;
										returnVal = true;
									}
								}
								else if (expr[i] == "FALSE")
								{
									if (!isReplacement)
									{
										trueValue = true;
										returnVal = true;
									}
								}							
							}
						}
						else
						{
							for(int i=0; i<expr.Count; i++)
							{							
								if (expr[i] == "FALSE")
								{
									if (isReplacement)
									{
										trueValue = true;
										returnVal = true;
									}
								}
								else if (expr[i] == "TRUE")
								{
									if (!isReplacement)
									{
										trueValue = true;
										returnVal = true;
									}
								}							
							}
						}
						return returnVal;
					}
					break;
			}

			OnShowErrorBox(XVRS.UNKNOWN_VARIABLE_0_IN_ITEM_HIERARCHY_HEADER_1(var, path));
			return false;
		}

		#endregion // Room Dimensions and Other Room Parameters
	
		#region Structure Extraction

		/// <summary>
		/// For every block, parses each attached data block into price-list items. It uses the
		/// block's Quantity as the data block's percent and the original or replacement tag as the
		/// starting subtotal. The first parse failure stops extraction.
		/// </summary>
		private bool ExtractStructItems(List<List<AbIhBlockGC>> pABIHBlockArray)
		{
			// extract items from ABIH
			int questionSectionCount = QuestionSectionCount;

			// loop over question sections
			for (int i = 0; i < questionSectionCount; i++)
			{
				List<AbIhBlockGC> abIHList = pABIHBlockArray [i];
				int count = abIHList.Count;

				// loop over questions in a question section
				for (int j = 0; j < count; ++j)
				{
					AbIhBlockGC abihBlockGc = abIHList [j];
					List<IHBlockGC> ihBlockArray = abihBlockGc.MainIHBlocks;
					int itemCount = ihBlockArray.Count;

					// setup subtotal string
					string subTotalString = "";	
					if (abihBlockGc.OriginalItem)
					{
						subTotalString += ORIGINAL_ITEMS_TAG;
					}
					else
					{
						subTotalString += REPLACEMENT_ITEMS_TAG;
					}

					// loop over variable processing per path
					for (int k = 0; k < itemCount; ++k)
					{
						IHBlockGC pABIHBlock = ihBlockArray[k];
						// Set here because the same IHBlockGC is shared by many blocks; a COUNT
						// command may still replace it during parsing.
						pABIHBlock.Percent = abihBlockGc.Quantity;

						// bogus item data is filtered out within this call
						if (!ExtractItemsFromData(abihBlockGc.MainPLItems, pABIHBlock, 100.0, subTotalString, i))
						{
							return false;
						}

						// log path
						string path = pABIHBlock.Path;
						LogCalcResult("Processed IH path: {0}", path);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Parses the data block's commands in order. ITEM starts a new item and flushes the
		/// previous one; CALC, LAB and the year modifier change the pending item. GROUPING and
		/// SUBTOTAL flush it before changing their field, so they apply to the items that follow.
		/// The same PLItem is reused, so fields ITEM does not reset carry over. An unknown option
		/// or a malformed YR_CALC shows an error and returns false.
		/// </summary>
		private bool ExtractItemsFromData(List<PLItem> xvPLItems, IHBlockGC dataBlock, double percentFactor, string subTotalString, int qs)
		{
			int curOffset = 0;
			string var;
			string value;
			bool doubleQuoted;
			PLItem item = new PLItem();
			item.Subtotal = subTotalString;
			item.RoomSize = ROOMSIZE_NA;
			item.RoomID = 0;

			bool pendingAdd = false;

			// command loop executes until parse fails (returns false)
			while (ParseCommand(out var, out value, ref curOffset, out doubleQuoted, dataBlock.Data, dataBlock.Path, "")) 
			{
				// @cmd.ITEM: Cat:Sel:Act
				// @cmd.CALC: quantity calc
				// @cmd.DEPREC Type:Amount
				// @cmd.COUNT: TRUE or FALSE .. override percentage with 100 or 0
				// @cmd.GROUPING: Group
				// @cmd.HEATER_PART Type   
				// @cmd.LAB: Cat:Sel:LOS
				// @cmd.LF: Value  
				// @cmd.MATERIALS_DIST: Cat:Sel:Version:Val1[:Val2[:Val3]] 
				// @cmd.YR_CALC(start:end): calc*
				// @cmd.SUBTOTAL:
				// @SYM[EC]ITEMS_AT_END
				if (var == "ITEM")
				{
					// The pending item is copied out first, because this same PLItem is about to
					// hold the next one.
					if (pendingAdd)
						ExtractItemsFromDataPendingAdd(xvPLItems, item, dataBlock, percentFactor, qs);
					item.Calc = "";
					item.LaborFactor = 0;
					item.AltLaborCode = "";
					item.Path = dataBlock.Path;
					string cat;
					string sel;
					string act;
					XVData.SplitValueIntoCatSelAct(value, out cat, out sel, out act);
					item.Cat = cat;
					item.Sel = sel;
					item.Act = act;
					item.DepreciationType = DepreciationType;
					item.DepreciationAmount = DepreciationAmount;
					item.DepreciateMaterialsOnly = DepreciateMaterialsOnly;
					item.DepreciateOverheadAndProfit = DepreciateOverheadAndProfit;
					pendingAdd = true;
				}
				else if (var == "CALC")
				{
					item.Calc = value;
				}
				else if (var == "COUNT")
				{
					// COUNT TRUE makes the data block count fully or not at all: 100 when its
					// InLatestYear is set, 0 otherwise. At 0, every item flushed afterwards is
					// dropped.
					if (value == "TRUE")
					{
						if (dataBlock.InLatestYear)
							dataBlock.Percent = 100.0;
						else
							dataBlock.Percent = 0.0;
					}
				}
				else if (var == "GROUPING")
				{
					if(pendingAdd)
					{ 
						ExtractItemsFromDataPendingAdd(xvPLItems, item, dataBlock, percentFactor, qs);
						pendingAdd = false;
					}
					item.Grouping = value;
				}				
				else if (var == "LAB")
				{
					item.AltLaborCode = value;
				}
				else if (var == "LF")
				{
					value = item.LaborFactor.ToString(SysLang.CULTURE_INFO_ENGLISH_US);
				}
				else if (var[0] == 'Y')				// process YR_CALC
				{
					// The year modifier is named like YR_CALC(range), optionally ending in '*'.
					// Example: for YR_CALC(abc), '(' is at 7 and ')' at 11, so Substring(8, 3)
					// hands abc to ParseIntegerRange.
					bool plus = var[var.Length - 1] == '*';

					//find: yr_calc(
					int yearCalcStart = var.IndexOf('(');
					// find: )
					int yearCalcEnd = var.IndexOf(')');						

					// if bad then return 
					if (yearCalcStart == -1 || yearCalcEnd == -1 || yearCalcStart > yearCalcEnd)
					{
						OnShowErrorBox(XVRS.INCORRECT_FORMAT_FOR_YR_CALCCOLON_0(var));
						return false;
					}

					//xtract from year_calc( to )
					string yearCalcExpression = var.Substring(yearCalcStart + 1, yearCalcEnd - yearCalcStart - 1);

					int start, end;
					int offset = 0;
					double percentage = 0;
					bool trueVar = false;

					ParseIntegerRange(out start, out end, ref offset, ref yearCalcExpression);

					// yearbuilt
					int yearBuilt = YearBuilt;
					int userSF = UserDefinedTotalSF;																					

					// replacement age only
					percentage = GetPercentageOfYearsThatApply(start, end, yearBuilt, userSF);
					// Only a nonzero share of years changes the calc. Example: a 50 percent share
					// with no CALC gives 0.50, and a value of 2 then makes (0.50)+2, or (0.50)*2
					// when the name ends in '*'.
					if (percentage > 0)
						trueVar = true;						

					// skip modifier if false
					if (trueVar)
					{
						// combine the old calc with the new
						if (string.IsNullOrEmpty(item.Calc))
						{
							// some default that depends on feature type
							percentage = percentage / 100;
							item.Calc = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "{0:N2}", percentage);
						}
						if (plus)
						{
							// times the base
							item.Calc = string.Format("({0})*{1}", item.Calc, value);
						}
						else
						{
							item.Calc = string.Format("({0})+{1}", item.Calc, value);
						}
					}
				}
				else if (var == TAG_SUBTOTAL)
				{
					// The pending item is flushed first, so the new subtotal affects only the
					// items that follow.
					if (pendingAdd)
					{ 
						ExtractItemsFromDataPendingAdd(xvPLItems, item, dataBlock, percentFactor, qs);
						pendingAdd = false;
					}
					item.Subtotal = value;
					continue;
				}
				else
				{
					// Any other command must be a calc modifier; a false return means the option
					// is unknown and stops extraction.
					if (!ProcessCalcModifier(item, var, value, false))
					{
						OnShowErrorBox(XVRS.UNKNOWN_OPTIONCOLON_0(var));
						return false;		
					}
				}
			}

			// The last item has no following ITEM to flush it.
			if (pendingAdd)
				ExtractItemsFromDataPendingAdd(xvPLItems, item, dataBlock, percentFactor, qs);
			return true;
		}

		/// <summary>
		/// Adds a copy of the pending item so the shared PLItem can be reused. FND items are
		/// dropped. Grouping is set to the subtotal so the item lands in the matching container,
		/// and an empty calc becomes 1. The item is kept only when the data block's percent is
		/// above zero, and percent-based sections divide its calc by 100.
		/// </summary>
		private void ExtractItemsFromDataPendingAdd(List<PLItem> xvPLItems, PLItem item, IHBlockGC dataBlock, double percentFactor, int qs)
		{
			// make copy of item and adjust subtotal
			PLItem plItemGc = new PLItem();                            
			plItemGc.Act = item.Act;
			plItemGc.Calc = item.Calc;
			plItemGc.Cat = item.Cat;
			plItemGc.Grouping = item.Grouping;
			plItemGc.LaborFactor = item.LaborFactor;
			plItemGc.AltLaborCode = item.AltLaborCode;
			plItemGc.Qty = item.Qty;
			plItemGc.RoomID = item.RoomID;
			plItemGc.RoomSize = item.RoomSize;
			plItemGc.Sel = item.Sel;
			plItemGc.Subtotal = item.Subtotal;
			plItemGc.Path = item.Path;
			plItemGc.DepreciationType = item.DepreciationType;
			plItemGc.DepreciationAmount = item.DepreciationAmount;

			//check for foundation, foundation doesn't apply to condos
			if (plItemGc.Subtotal == "FND")
			{
				return;
			}

			// decide which one it goes in
			plItemGc.Grouping = plItemGc.Subtotal;

			// default calc to one if blank
			if (string.IsNullOrEmpty(plItemGc.Calc))
				plItemGc.Calc = "1";

			// adjust quantity in terms of percent
			double percent = dataBlock.Percent;
			// percentFactor is 100 from ExtractStructItems, so this equals the block percent.
			// Example: a floor covering block at 40 percent keeps the item with the calc (1)/100;
			// a block at 0 drops it.
			double adjustedPercent = (percent / 100.0) * percentFactor;
			if (adjustedPercent > 0)
			{
				// append (calc)
				if (GetIsQuantity(qs))
					plItemGc.Calc = string.Format("({0})", plItemGc.Calc);
				else
					plItemGc.Calc = string.Format("({0})/100", plItemGc.Calc);
				xvPLItems.Add(plItemGc);

				string msg = string.Format("Items = {0}", xvPLItems.Count);
				OnCalcProgressSetLine2Text(msg);
			}
		}

		/// <summary>
		/// Prices every item in two passes per section. The first pass totals each block and
		/// records, for each original/replacement pair, whether the replacement costs at least as
		/// much. The second pass prices again, files items into containers with that flag, lists
		/// missing items, stores each block's TotalCost and adds to the totals. A cheaper
		/// replacement contributes nothing, because its original is taken back out.
		/// </summary>
		private void CalculateTotalFromPLItems(IList<List<AbIhBlockGC>> pABIHBlockArray, PriceList pl, ref double totalForOriginalItems,
			ref double totalForReplacementItems, IList<PLRoomItemsInfo> pRoomItemsArray, out string missingItems, IDictionary<string, bool> ht, int[] itemCounts)
		{
			// locals
			missingItems = "";

			double subtotalForOriginal = 0.0;

			// for each item block
			int orPiecesCount = pABIHBlockArray.Count;
			for (int i = 0; i < orPiecesCount; i++)
			{
				List<AbIhBlockGC> abIHList = pABIHBlockArray[i];
				int count = abIHList.Count;

				// loop over all abihBlocks (should always be pairs of original and repl with same size)
				List<Boolean> origIsLess = new List<Boolean>(count);
				for (int j = 0; j < count; ++j)
				{
					double localTotal = 0.0;

					AbIhBlockGC abihBlockGc = abIHList[j];
					List<PLItem> plItemArray = abihBlockGc.MainPLItems;
					int plItemCount = plItemArray.Count;

					for (int k = 0; k < plItemCount; ++k)
					{
						PLItem plItemGc = plItemArray[k];
						// An empty action is treated as +.
						string act = string.IsNullOrEmpty(plItemGc.Act) ? "+" : plItemGc.Act;
						TransferItemDoc transferItemDoc = TransferItemDoc.Create();

						ErrorStatus errorStatus = transferItemDoc.GetFromPLAsUsedInEstimate(EstData.Xm8State, EstData, pl, 0, plItemGc.Cat, plItemGc.Sel, act, XVData.XVITEMFLAGS);
						if (errorStatus == ErrorStatus.Success)
						{
							// if labor factor > 0, factor lab by labor factor
							if (!string.IsNullOrEmpty(plItemGc.AltLaborCode))
							{
								ProcessAlternateLaborCode(plItemGc.AltLaborCode, transferItemDoc, pl);
							}

							if (plItemGc.LaborFactor > 0)
							{
								FactorLabor(transferItemDoc, plItemGc.LaborFactor);
							}

							// divide quantity by nine if sq yards, not structure Miscellaneous items(STU\MISC) which are SY;
							// the item keeps its quantity, which the second pass divides
							double qty = plItemGc.Qty;
							// Example: 90 SY becomes 10 after dividing by 9 and rounding to two
							// places; STU items keep their quantity.
							if (String.Compare(transferItemDoc.Unit, "SY", true) == 0 && plItemGc.Cat != "STU")
							{								
								qty /= 9.0;
							    double round = qty;
							    round = SysMath.Round(round, 2);
							    qty = round;
							}

							string estMult = null;
							double extendedPrice = transferItemDoc.GetExtendedPrice(act, qty, out estMult, true, EstData.QuickLookup.UnitPriceDecPlaces);
							localTotal += extendedPrice;
						}
					}

					// keep running total to compare for use or not
					if (abihBlockGc.OriginalItem)
						subtotalForOriginal = localTotal;
					else
					{
						// Equal costs count as the replacement not being cheaper, so the pair is
						// included.
						if (localTotal >= subtotalForOriginal)
						{
							origIsLess.Add(true);
							origIsLess.Add(true);
						}
						else
						{
							origIsLess.Add(false);
							origIsLess.Add(false);
						}

						subtotalForOriginal = 0;
					}
				} // end loop over abihBlocks (replacement cost)

				// loop over abihBlocks (original)
				for (int j = 0; j < count; ++j)
				{
					double localTotal = 0;

					AbIhBlockGC abihBlockGc = abIHList[j];

					LogCalcResult("Calculating the total for item {0} {1}", abihBlockGc.QuestionSection, abihBlockGc.ItemTag);

					List<PLItem> plItemArray = abihBlockGc.MainPLItems;
					int plItemCount = plItemArray.Count;

					// loop over pl item gcs
					for (int k = 0; k < plItemCount; ++k)
					{
						PLItem plItemGc = plItemArray[k];
						// The progress line is updated every 20 items.
						if (k % 20 == 0)
						{
							string msg = string.Format("Items = {0}", k);
							OnCalcProgressSetLine2Text(msg);
						}

						string act = string.IsNullOrEmpty(plItemGc.Act) ? "+" : plItemGc.Act;
						TransferItemDoc transferItemDoc = TransferItemDoc.Create();

						ErrorStatus errorStatus = transferItemDoc.GetFromPLAsUsedInEstimate(EstData.Xm8State, EstData, pl, 0, plItemGc.Cat, plItemGc.Sel, act, XVData.XVITEMFLAGS);

						// An item not found in the price list is skipped, not priced, and listed
						// once. Not-found items are listed as Cat Sel Act, other errors as Cat
						// Sel; each entry is followed by a comma and a space.
						if (errorStatus != ErrorStatus.Success)
						{
							// add to missing item list
							string missingItem = ((int)errorStatus == (int)ErrorStatus.ItemNotFound) ? string.Format("{0} {1} {2}", plItemGc.Cat, plItemGc.Sel, act) : string.Format("{0} {1}", plItemGc.Cat, plItemGc.Sel);

							missingItem += ",";
							if (missingItems.IndexOf(missingItem) == -1)
							{
								missingItems += missingItem;
								missingItems += " ";
							}

							continue;
						}

						// if labor factor > 0, factor lab by labor factor
						if (!string.IsNullOrEmpty(plItemGc.AltLaborCode))
						{
							ProcessAlternateLaborCode(plItemGc.AltLaborCode, transferItemDoc, pl);
						}

						if (plItemGc.LaborFactor > 0)
						{
							FactorLabor(transferItemDoc, plItemGc.LaborFactor);
						}

						// divide quantity by nine if sq yards, not structure Miscellaneous items(STU\MISC) which are SY
						if (String.Compare(transferItemDoc.Unit, "SY", true) == 0 && plItemGc.Cat != "STU")
						{
							LogCalcResult("Square Yardage Price List item changed to SF: {0} {1} {2} old Q = {3:f2}", plItemGc.Cat, plItemGc.Sel, act, plItemGc.Qty);
							
							// The logged old Q is the square-yard figure; the stored quantity is
							// replaced by the divided one, which the transfer item and later steps
							// use.
							plItemGc.Qty /= 9.0;
						    double round = plItemGc.Qty;
						    round = SysMath.Round(round, 2);
						    plItemGc.Qty = round;
						}

						string estMult = null;
						double extendedPrice = transferItemDoc.GetExtendedPrice(act, plItemGc.Qty, out estMult, true, EstData.QuickLookup.UnitPriceDecPlaces);

						// Log the PL item before any of the downstream modifications are made to the Transfer item
						LogPLItemGCString(plItemGc, extendedPrice);

						// classify into room level and break off into estimates items
						if (pRoomItemsArray != null)
						{
							// The calc text shows whole quantities without decimals and the rest
							// with two. Example: 3 shows as 3, 2.5 as 2.50.
							transferItemDoc.Qty = plItemGc.Qty;
							double r1 = plItemGc.Qty;
							string c = r1 == SysMath.Round(r1,0) ? string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "{0}", (int)plItemGc.Qty) : string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "{0:F2}", plItemGc.Qty);
							transferItemDoc.Calc = c;

							for (int m = 0; m < pRoomItemsArray.Count; ++m)
							{
								string plItemGrouping = plItemGc.Grouping; //FOR condos;

								// don't create grouping number if it will be blank
								string arrayGrouping = pRoomItemsArray[m].Grouping;	//FOR condos
								// Only the first container with a matching grouping gets the item.
								// Its key uses that container's running count, so
								// CalculateSubTotals, reading the items back in the same order,
								// finds the same key. An item with no matching container still
								// counts toward the totals.
								if (arrayGrouping == plItemGrouping)
								{
									ht[string.Format("{0}-{1}", m, itemCounts[m])] = origIsLess[j];

									pRoomItemsArray[m].Container.AddItem(transferItemDoc);
									itemCounts[m]++;
									break;
								}
							}
						}

						localTotal += extendedPrice;
					} // end loop over pl items

					// The restore pass copies this TotalCost back onto the as-built item.
					abihBlockGc.TotalCost = localTotal;

					if (abihBlockGc.OriginalItem)
					{
						totalForOriginalItems += localTotal;
						subtotalForOriginal = localTotal;
					}
					else
					{
						// Example: original 500 and replacement 400 add 500 and then take it off
						// again, leaving both totals unchanged; original 500 and replacement 700
						// add 500 and 700.
						if (localTotal >= subtotalForOriginal)
						{
							totalForReplacementItems += localTotal;
						}
						else
						{
							totalForOriginalItems -= subtotalForOriginal;
						}

						subtotalForOriginal = 0;
					}
				} // end loop over abihBlocks (original)
			} // end loop over question sections

			// Drops the final comma and space. Example: A B +, C D, becomes A B +, C D.
			if (missingItems.Length > 0)
				missingItems = missingItems.Substring(0, (missingItems.Length - 2));

			OnCalcProgressSetLine2Text("");
		}

		/// <summary>
		/// Adds each user-defined feature as one SPE MISC item to the original container, with its
		/// original description and cost, and one to the replacement container with the replacement
		/// ones. Both copies are flagged true, and their costs added to the totals, only when the
		/// original cost is no more than the replacement cost. Otherwise both are flagged false and
		/// left out of the subtotals.
		/// </summary>
		private void AddUserDefinedAdditionalFeatures(PriceList pl, PLRoomItemsInfoArray roomItemsInfoArray, ref double totalCostForOriginalItems, 
			ref double totalCostForReplacementItems, Dictionary<string, bool> ht, int[] itemCounts)
		{
			XVDoc xvDoc = NewXVDoc;
			XVAsBuiltDoc assBuiltDoc = xvDoc.AsBuiltDoc;
			XVAsBuiltUserDefinedFeaturesDoc userDefined = assBuiltDoc.UserDefinedFeaturesDoc;

			// Returns with nothing added when there are no features; the GetFirst call below runs
			// only when at least one exists.
			if (userDefined.GetCount() == 0)
				return;

			XVAsBuiltUserDefinedFeatureDoc aUserDefined;
			userDefined.GetFirst(out aUserDefined);

			// while user features docs exist
			int count = roomItemsInfoArray.Count;
			do
			{
				// look at only original and replacement sections for User Defined Features
				for (int j = 0; j < count; j++)
				{
					PLRoomItemsInfo roomItemsInfo = roomItemsInfoArray[j];

					if ((roomItemsInfo.Grouping != ORIGINAL_ITEMS_TAG) && (roomItemsInfo.Grouping != REPLACEMENT_ITEMS_TAG))
						continue;

					Ixrerio.Data.PLDoc.CategoryDoc categoryDoc;
					// The labor, material and equipment split of the price list's SPE category is
					// copied onto the item's category further down.
					pl.PLDoc.Categories.Get("SPE", out categoryDoc);
					TransferItemDoc aItem = TransferItemDoc.Create();
					TransferCategoryDoc tcd = new TransferCategoryDoc();
					tcd.Code = "SPE";
					tcd.Desc = "";
					aItem.CatDoc = tcd;
					aItem.Sel = "MISC";
					aItem.Act = "+";

					if (roomItemsInfo.Grouping == XVData.ORIGINAL_ITEMS_TAG)
					{
						aItem.Desc = aUserDefined.OriginalDesc;
					}
					else
					{
						aItem.Desc = aUserDefined.ReplacementDesc;
					}

					aItem.Unit = "EA";

					// Depreciation follows this valuation's settings, and an age type also sets
					// Age to the same amount.
					aItem.DeprecType = (DeprecType)this.DepreciationType;
					if (aItem.DeprecType == DeprecType.Age)
						aItem.Age = this.DepreciationAmount;
					aItem.Deprec = this.DepreciationAmount;
					aItem.Qty = 1;
					aItem.Calc = "1";

					TransferItemActivityDoc anAct = TransferItemActivityDoc.Create();
					anAct.Act = "+";
					aItem.CatDoc.LabDist = categoryDoc.LabDistPercent;
					aItem.CatDoc.MatDist = categoryDoc.MatDistPercent;
					aItem.CatDoc.EquDist = categoryDoc.EquDistPercent;
					int decs = EstData.QuickLookup.UnitPriceDecPlaces;
					if (roomItemsInfo.Grouping == XVData.ORIGINAL_ITEMS_TAG)
					{
						anAct.AddToDistributedTotal(aUserDefined.OriginalCost, aItem.CatDoc,
							false, decs);
					}
					else
					{
						anAct.AddToDistributedTotal(aUserDefined.ReplacementCost, aItem.CatDoc,
							false, decs);
					}
					        
					aItem.ItemActivities.AddFromOtherContainer(anAct);

					aItem.Taxable = true;
					aItem.RawOPable = true;

					double origCost = aUserDefined.OriginalCost;
					double replCost = aUserDefined.ReplacementCost;
					if (origCost <= replCost)
					{
						if (roomItemsInfo.Grouping == XVData.ORIGINAL_ITEMS_TAG)
						{
							totalCostForOriginalItems += aUserDefined.OriginalCost;
						}
						else
						{
							totalCostForReplacementItems += aUserDefined.ReplacementCost;
						}

						// The key pairs the container index with its running count, matching the
						// order in which items are added.
						ht[string.Format("{0}-{1}", j, itemCounts[j])] = true;	//For condos
					}
					else
					{
						ht[string.Format("{0}-{1}", j, itemCounts[j])] = false;	//For condos
					}

					roomItemsInfo.Container.AddItem(aItem);

					itemCounts[j]++;					
				}
			}
			while (userDefined.GetNext(aUserDefined, out aUserDefined));
		}

		/// <summary>
		/// Sets up add-ons and sales tax for both subtotal sets, then sums the flagged items of
		/// each container into the original or replacement set and records a breakdown line per
		/// container. Finally it adds a permit to each set and reads add-ons and tax from the
		/// totals.
		/// </summary>
		private void CalculateSubTotals(Subtotals subTotalsForOriginalItems, Subtotals subTotalsForReplacementItems,
			PLRoomItemsInfoArray roomItemsInfoArray, Dictionary<string, bool> ht)			//FOR CONDOS
		{
			// get opts
			PrmDoc projectOpts = EstData.Prm;
			Ixrerio.Data.ProjPLShared.SalesTaxesDoc salesTaxesDoc = projectOpts.SalesTaxes;

			ExtendedPriceAddons Addons = new ExtendedPriceAddons();
			// Margin or markup is used when that feature is available; otherwise overhead and
			// profit percents apply.
			if (Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.MarginAndMarkup))
			{
				Addons.Method = (projectOpts.IsMargin) ? Ixrerio.Data.AddonsMethod.Margin : Ixrerio.Data.AddonsMethod.Markup;
				Addons.MarginPercent = projectOpts.Margin;
				Addons.MarkupPercent = projectOpts.Markup;
			}
			else
			{
				Addons.Method = Ixrerio.Data.AddonsMethod.OP;
				Addons.OverheadPercent = projectOpts.Overhead;
				Addons.ProfitPercent = projectOpts.Profit;
				Addons.CumulativeOP = projectOpts.CumulativeOP;
			}
			subTotalsForOriginalItems.EPC.Addons = Addons;
			subTotalsForReplacementItems.EPC.Addons = Addons;

			subTotalsForOriginalItems.EPC.SetSalesTaxes(salesTaxesDoc);

			subTotalsForReplacementItems.EPC.SetSalesTaxes(salesTaxesDoc);

			LaborEfficienciesType laborEffType = EstData.LaborEfficienciesType;

			// loop over items
			int itemContainerCount = roomItemsInfoArray.Count;
			for (int i = 0; i < itemContainerCount; i++)
			{
				// locals
				PLRoomItemsInfo roomItemsInfo = roomItemsInfoArray[i];
				double breakdownAmount = 0.0;
				int itemCount = 0;			//for condos

				TransferItemDoc transferItem = null;
				if (roomItemsInfo.Container.Items.GetFirstItem(out transferItem))
				{
					do
					{
						ExtendedPriceData extendedPriceData = new ExtendedPriceData();
						// Keys are rebuilt from the container index and position, so items must
						// come back in the order they were added; a key that is missing throws
						// KeyNotFoundException.
						bool trueVal = ht[string.Format("{0}-{1}", i, itemCount)];

						// this is worked out in advance by user features
						if (trueVal)
						{
							// Only the original container prices into the original set; every
							// other container, including the empty grouping, prices into the
							// replacement set.
							if (roomItemsInfoArray[i].Grouping == ORIGINAL_ITEMS_TAG)
							{
								// set pricing state
								string dum = null;
								extendedPriceData.GetFromTransferItem(subTotalsForOriginalItems.EPC, transferItem, projectOpts.UsingTaxableDefaultsPricelist, null, true, true, true, true, laborEffType, out dum);

								subTotalsForOriginalItems.TotalEPD = subTotalsForOriginalItems.TotalEPD + extendedPriceData;
								breakdownAmount += extendedPriceData.BasePrice;
							}
							else
							{
								// set pricing state
								string dum = null;
								extendedPriceData.GetFromTransferItem(subTotalsForReplacementItems.EPC, transferItem, projectOpts.UsingTaxableDefaultsPricelist, null, true, true, true, true, laborEffType, out dum);

								subTotalsForReplacementItems.TotalEPD = subTotalsForReplacementItems.TotalEPD + extendedPriceData;
								breakdownAmount += extendedPriceData.BasePrice;
							}
						}
						itemCount++;			//for condos
					}
					while (roomItemsInfo.Container.Items.GetNextItem(transferItem, out transferItem));
				}

				// also need main book headers after the first two
				if (breakdownAmount != 0.0 || !string.IsNullOrEmpty(roomItemsInfoArray[i].Grouping))
				{
					// A breakdown line is written for every named container, and for the empty
					// grouping only when its amount is nonzero.
					string theHeader = roomItemsInfoArray[i].Grouping;
					if (roomItemsInfoArray[i].Grouping == ORIGINAL_ITEMS_TAG)
					{
						subTotalsForOriginalItems.BDHeaders.Add(theHeader);
						subTotalsForOriginalItems.BDTotals.Add(breakdownAmount);
					}
					else
					{
						subTotalsForReplacementItems.BDHeaders.Add(theHeader);
						subTotalsForReplacementItems.BDTotals.Add(breakdownAmount);
					}

					double var = breakdownAmount;
					string format = "Breakdown amount for {0} = {1}";
					LogCalcResult(format, theHeader, SysMath.Round(var,2));
				}
			} // end loop over item containers

			// Subtotals are taken before the permit is added, so Subtotal leaves the permit out.
			subTotalsForOriginalItems.Subtotal = subTotalsForOriginalItems.TotalEPD.BasePrice;
			subTotalsForReplacementItems.Subtotal = subTotalsForReplacementItems.TotalEPD.BasePrice;

			LogCalcResult("SubTotal before Taxes for Original Items = {0:F2}", subTotalsForOriginalItems.Subtotal);
			LogCalcResult("SubTotal before Taxes for Replacement Items = {0:F2}", subTotalsForReplacementItems.Subtotal);

			// add permit item to both sections
			ExtendedPriceData permitEpd = new ExtendedPriceData();
			string dum1 = "";
			// Each set gets its own permit, computed from its own running total.
			permitEpd.GetFromXVPermit(subTotalsForOriginalItems.EPC, projectOpts, subTotalsForOriginalItems.TotalEPD,
				projectOpts.UsingTaxableDefaultsPricelist, out dum1);
			// The permit joins the total here, so the add-ons and tax read afterwards come from a
			// total that includes it.
			subTotalsForOriginalItems.TotalEPD = subTotalsForOriginalItems.TotalEPD + permitEpd;
			subTotalsForOriginalItems.Permit = permitEpd.BasePrice;
			LogCalcResult("Permit for Original Items = {0:F2}", subTotalsForOriginalItems.Permit);

			// create the permit item again for the replacement items
			ExtendedPriceData permitEpd2 = new ExtendedPriceData();
			string dum2;
			permitEpd2.GetFromXVPermit(subTotalsForReplacementItems.EPC, projectOpts, subTotalsForReplacementItems.TotalEPD,
				projectOpts.UsingTaxableDefaultsPricelist, out dum2);
			subTotalsForReplacementItems.TotalEPD = subTotalsForReplacementItems.TotalEPD + permitEpd2;
			subTotalsForReplacementItems.Permit = permitEpd2.BasePrice;
			LogCalcResult("Permit for Replacement Items= {0:F2}", subTotalsForReplacementItems.Permit);

			// O&P or MarkUp depending on the addons set above
			subTotalsForOriginalItems.OP = subTotalsForOriginalItems.TotalEPD.GetAddonsTotal();
			LogCalcResult("O&P or Margin/Markup for Original Items = {0:F2}", subTotalsForOriginalItems.OP);
			subTotalsForReplacementItems.OP = subTotalsForReplacementItems.TotalEPD.GetAddonsTotal();
			LogCalcResult("O&P or Margin/Markup for Replacement Items = {0:F2}", subTotalsForReplacementItems.OP);

			// sales tax
			subTotalsForOriginalItems.SalesTax = subTotalsForOriginalItems.TotalEPD.GetTax();
			LogCalcResult("Sales Tax for Original Items = {0:F2}", subTotalsForOriginalItems.SalesTax);

			subTotalsForReplacementItems.SalesTax = subTotalsForReplacementItems.TotalEPD.GetTax();
			LogCalcResult("Sales Tax for Replacement Items = {0:F2}", subTotalsForReplacementItems.SalesTax);
		}

		/// <summary>
		/// Writes original, replacement and upgrade figures. Each total is subtotal plus permit,
		/// O&amp;P, tax and architect fees, rounded to cents, and each upgrade value is replacement
		/// minus original. The saved cost breakdown list is then replaced.
		/// </summary>
		private void WriteResults(Subtotals subTotalsForOriginalItems, Subtotals subTotalsForReplacementItems)
		{
			// get pair set and time
			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;

			ABPairSet filterSet = GetStandardFilter();

			XWDateTime timer = new XWDateTime(true);

			// write out calculated values
			WriteDouble(inputData, filterSet, "ORIGINAL_SUBTOTAL", subTotalsForOriginalItems.Subtotal);
			WriteDouble(inputData, filterSet, "ORIGINAL_PERMIT", subTotalsForOriginalItems.Permit);
			WriteDouble(inputData, filterSet, "ORIGINAL_O_AND_P", subTotalsForOriginalItems.OP);
			WriteDouble(inputData, filterSet, "ORIGINAL_SALESTAX", subTotalsForOriginalItems.SalesTax);
			WriteDouble(inputData, filterSet, "ORIGINAL_ARCH_FEES", subTotalsForOriginalItems.ArchFees);
			double var1 = subTotalsForOriginalItems.Subtotal + subTotalsForOriginalItems.Permit + subTotalsForOriginalItems.OP
				+ subTotalsForOriginalItems.SalesTax + subTotalsForOriginalItems.ArchFees;
			var1 = SysMath.Round(var1, 2);
			WriteDouble(inputData, filterSet, "ORIGINAL_TOTAL", var1);

			WriteDouble(inputData, filterSet, "REPLACEMENT_SUBTOTAL", subTotalsForReplacementItems.Subtotal);
			WriteDouble(inputData, filterSet, "REPLACEMENT_PERMIT", subTotalsForReplacementItems.Permit);
			WriteDouble(inputData, filterSet, "REPLACEMENT_O_AND_P", subTotalsForReplacementItems.OP);
			WriteDouble(inputData, filterSet, "REPLACEMENT_SALESTAX", subTotalsForReplacementItems.SalesTax);
			WriteDouble(inputData, filterSet, "REPLACEMENT_ARCH_FEES", subTotalsForReplacementItems.ArchFees);
			double var2 = subTotalsForReplacementItems.Subtotal + subTotalsForReplacementItems.Permit + subTotalsForReplacementItems.OP
				+ subTotalsForReplacementItems.SalesTax + subTotalsForReplacementItems.ArchFees;
			var2 = SysMath.Round(var2, 2);	
			WriteDouble(inputData, filterSet, "REPLACEMENT_TOTAL", var2);

			WriteDouble(inputData, filterSet, "UPGRADE_SUBTOTAL", subTotalsForReplacementItems.Subtotal - subTotalsForOriginalItems.Subtotal);
			WriteDouble(inputData, filterSet, "UPGRADE_PERMIT", subTotalsForReplacementItems.Permit - subTotalsForOriginalItems.Permit);
			WriteDouble(inputData, filterSet, "UPGRADE_O_AND_P", subTotalsForReplacementItems.OP - subTotalsForOriginalItems.OP);
			WriteDouble(inputData, filterSet, "UPGRADE_SALESTAX", subTotalsForReplacementItems.SalesTax - subTotalsForOriginalItems.SalesTax);
			WriteDouble(inputData, filterSet, "UPGRADE_ARCH_FEES", subTotalsForReplacementItems.ArchFees - subTotalsForOriginalItems.ArchFees);
			// Example: totals of 10,500.00 and 12,250.00 give an upgrade total of 1,750.00.
			double var3 = var2 - var1;
            var3 = SysMath.Round(var3, 2);
			WriteDouble(inputData, filterSet, "UPGRADE_TOTAL", var3);
								
			WriteDate(inputData, filterSet, "DATE_CALCULATED", timer);

			ABPair pair;

			// clear out old structure side things write structure specific things
			while (true)
			{
				// Keeps deleting the first indexed TAG_COST_BD answer until none is left, so old
				// breakdown lines never mix with the new ones.
				pair = new ABPair(TAG_COST_BD, 0.0);
				if (!inputData.GetIndexedAnswer(filterSet.StartPair, 0, pair))
				{
					break;
				}
				inputData.DeleteIndexedAnswer(filterSet, pair);
			}

			// write breakdowns, these will be sorted in alphabetical order behind the same index by the omorphic maplistdoc
			// originals first
			int count = subTotalsForOriginalItems.BDHeaders.Count;
			for (int i = 0; i < count; i++)
			{
				// locals
				string theHeader = subTotalsForOriginalItems.BDHeaders[i];
				double thePrice = subTotalsForOriginalItems.BDTotals[i];

				// save list item
				ABPair @var = new ABPair(TAG_COST_BD, theHeader);
				inputData.AddIndexedAnswer(filterSet, @var);

				ABPairSet questionFilterSet = new ABPairSet(filterSet);

				// for the newly added item ONLY, set the filter set to include the item and store amount
				questionFilterSet.AddPairToTail(@var);
				questionFilterSet.HandlerPair = questionFilterSet.Head;
				questionFilterSet.ResetWorkingHandler();
				ABPair amounPair = new ABPair(TAG_AMOUNT, thePrice);
				inputData.SaveAnswer(questionFilterSet, amounPair);
			}

			// then replacements
			count = subTotalsForReplacementItems.BDHeaders.Count;
			for (int i = 0; i < count; i++)
			{
				// locals
				string theHeader = subTotalsForReplacementItems.BDHeaders[i];
				double thePrice = subTotalsForReplacementItems.BDTotals[i];

				// save list item
				ABPair @var = new ABPair(TAG_COST_BD, theHeader);
				inputData.AddIndexedAnswer(filterSet, @var);

				ABPairSet questionFilterSet = new ABPairSet(filterSet);

				// for the newly added item ONLY, set the filter set to include the item and store amount
				questionFilterSet.AddPairToTail(@var);
				questionFilterSet.HandlerPair = questionFilterSet.Head;
				questionFilterSet.ResetWorkingHandler();
				ABPair amounPair = new ABPair(TAG_AMOUNT, thePrice);
				inputData.SaveAnswer(questionFilterSet, amounPair);
			}
		}

		/// <summary>
		/// Saves calculated total SF and total structure SF; CalculateTotalValuation calls it only
		/// when items are written.
		/// </summary>
		public void SaveCalculatedValues(XVDataABCalc dataCalc)
		{
			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;
			ABPairSet filterSet = GetStandardFilter();

			WriteDouble(inputData, filterSet, "CALCULATED_SF", dataCalc.TotalSF);
			WriteDouble(inputData, filterSet, "TOTAL_STRUCT_SF", dataCalc.TotalStructureSF);
		}

		/// <summary>
		/// Resolves a variable name to a value from dataCalc; the name is upper-cased first, so
		/// matching ignores case. Names it does not know return false and leave retVal unchanged.
		/// </summary>
		public bool GetSharedVariable(XVDataABCalc dataCalc, string var, ref double retVal)
		{
			string var2 = var.ToUpper();
			switch (var2[0])
			{
				case 'C':
					if (var2.Length == 1)
					{
						retVal = dataCalc.TotalC;
						return true;
					}
					break;
				case 'E':
					// Plain EPW is slot 1; EPWn with one digit reads slot n. Only slot 1 is filled
					// in this class.
					if (var2 == "EPW")
					{
						retVal = dataCalc.EPW[AB_FLOOR_1];
						return true;
					}
					else if (var2.IndexOf("EPW") == 0 && var2[3] >= '0' && var2[3] <= '9')
					{
						int index = var2[3] - '0';
						retVal = dataCalc.EPW[index];
						return true;
					}
					else if (var2 == "EWH")
					{
						retVal = dataCalc.ExteriorWallHeight;
						return true;
					}
					break;
				case 'F':
					if (var2.Length == 1)
					{
						retVal = dataCalc.TotalFinishedSF;
						return true;
					}
					else if (var2[1] >= '0' && var2[1] <= '9')
					{
						// Fn reads FinishedSF slot n; FnTOm adds slots n up to but not including
						// m. Example: F1TO3 gives floor 1 plus floor 2.
						int index1 = var2[1] - '0';
						if (var2.Length == 2)
						{
							retVal = dataCalc.FinishedSF[index1];
							return true;
						}
						else if (var2.Substring(2).IndexOf("TO") == 0 && var2[4] >= '0' && var2[4] <= '9')
						{
							int index2 = var2[4] - '0';
							double result = 0;
							for (int k = index1; k < index2; k++)
							{
								result += dataCalc.FinishedSF[k];
							}
							retVal = result;
							return true;
						}
					}
					break;

				case 'I':
					// Plain IPW adds all MAX_LEVELS slots, and IPWn reads one slot; only slot 0 is
					// filled in this class.
					if (var2 == "IPW")
					{
						double result = 0;
						for (int i = 0; i < MAX_LEVELS; i++)
						{
							result += dataCalc.IPW[i];
						}
						retVal = result;
						return true;
					}
					else if (var2.Substring(1, 2) == "PW")
					{
						if (var2[3] >= '0' && var2[3] <= '9')
						{
							int index = var2[3] - '0';
							retVal = dataCalc.IPW[index];
							return true;
						}
					}
					else if (var2 == "IWH")
					{
						retVal = dataCalc.InteriorWallHeight;
						return true;
					}
					break;

				case 'N':
					// Every NUM_ name is accepted, but only NUM_STORIES sets retVal; the others
					// leave it as passed.
					if (var2.StartsWith("NUM_"))
					{
						if (var2.Length > 4)
						{
							string theStr = var2.Substring(4);
							if (theStr == "STORIES")
							{
								retVal = dataCalc.NumStories;
								return true;
							}
						}
						return true;
					}
					break;

				case 'P':
					// PC, PF, WC and W read totals of dataCalc; no method here assigns PC, PF or
					// WC.
					if (var2.Length == 2 && var2[1] == 'C')
					{
						retVal = dataCalc.TotalPC;
						return true;
					}
					else if (var2.Length == 2 && var2[1] == 'F')
					{
						retVal = dataCalc.TotalPF;
						return true;
					}
					break;

				case 'W':
					if (var2.Length == 1)
					{
						retVal = dataCalc.TotalW;
						return true;
					}
					else if (var2.Length == 2 && var2[1] == 'C')
					{
						retVal = dataCalc.TotalWC;
						return true;
					}
					break;

				case 'X':
					// Xn and Yn read the footprint length and width for slot n; CalculateOtherVars
					// fills slot 1.
					if (var2[1] >= '0' && var2[1] <= '9')
					{
						int index = var2[1] - '0';
						if (var2.Length == 2)				// If there is just one argument
						{
							retVal = dataCalc.StructX[index];
							return true;
						}
					}
					break;

				case 'Y':
					if (var2[1] >= '0' && var2[1] <= '9')
					{
						int index = var2[1] - '0';
						if (var2.Length == 2)				// If there is just one argument
						{
							retVal = dataCalc.StructY[index];
							return true;
						}
					}
					break;
			}
			return false;
		}

		/// <summary>
		/// Calculates the quantities for each item by evaluating its calc expression
		/// and writes them to the calc log.
		/// </summary>
		private bool CalculateQuantities(List<List<AbIhBlockGC>> pABIHBlockArray, XVDataABCalc dataCalc, ref string pErrStr)
		{
			LogCalcResult("Calculating quantities:");

			// for each question section
			int orPiecesCount = pABIHBlockArray.Count;
			for (int i = 0; i < orPiecesCount; i++)
			{
				List<AbIhBlockGC> abIHList = pABIHBlockArray[i];
				int count = abIHList.Count;

				// loop over all abihBlocks (should always be pairs of original and repl with same size)
				for (int j = 0; j < count; ++j)
				{
					AbIhBlockGC abihBlockGc = abIHList[j];

					LogCalcResult("    Calculating quantities for item {0} {1}", abihBlockGc.QuestionSection, abihBlockGc.ItemTag);

					List<PLItem> plItemArray = abihBlockGc.MainPLItems;
					int itemCount = 0;
					int plItemCount = plItemArray.Count;

					// loop over items within
					AbEvalHandlerS evalHandlerS = new AbEvalHandlerS(this, dataCalc);
					// Each block's quantity is placed in InputValue before its items are
					// evaluated, and a new AbEvalHandlerS wraps this object and dataCalc for that
					// block.
					this.InputValue = abihBlockGc.Quantity;
					for (int k = 0; k < plItemCount; ++k)
					{
						PLItem plItemGc = plItemArray[k];
						if (k % 20 == 0)
						{
							string msg = string.Format("Items = {0}", k);
							OnCalcProgressSetLine2Text(msg);
						}

						// evaluate the expression
						double qty;
						// A failing expression is appended to pErrStr when the caller gave one,
						// otherwise shown in an error box, and it stops the whole calculation.
						try
						{
							qty = (double)Evaluator.Calculate(plItemGc.Calc, evalHandlerS);
						}
						catch (EvaluatorErrorException)
						{
							string errStr = string.Format("Unable to evaluate {0}\n", plItemGc.Calc);
							if (pErrStr != null)
								pErrStr += errStr;
							else
								OnShowErrorBox(errStr);
							return false;
						}

                        // Quantities are rounded to two places and stored on the item for pricing
                        // to read; items at zero stay in the list but are not logged or counted.
                        qty = SysMath.Round(qty, 2);

						// set it into the item
						plItemGc.Qty = qty;

						// log if necessary
						if (qty > 0)
						{
							LogPLItemGCString(plItemGc);
							itemCount++;
						}
					}

					OnCalcProgressSetLine2Text("");

					LogCalcResult("        Number of Structure items = {0}", itemCount);
				}
			}


			return true;
		}

		/// <summary>
		/// Recognizes only the variable name YR_CALC, spelled exactly; every other name returns
		/// false, which both extraction methods treat as an unknown option.
		/// </summary>
		protected override bool ProcessCalcModifier(PLItem item, string @var, string value, bool isDebug)
		{
			if (@var == "YR_CALC")
			{
				bool plus = @var[@var.Length - 1] == '*';
				//find: yr_calc(
				int yearCalcStart = @var.IndexOf('(');
				// find: )
				int yearCalcEnd = @var.IndexOf(')');				

			    // if bad then return 
				if (yearCalcStart == -1 || yearCalcEnd == -1 || yearCalcStart > yearCalcEnd)
				{
					return false;
			    }

				//xtract from year_calc( to )
				string yearCalcExpression = @var.Substring(yearCalcStart+1, yearCalcEnd);                

				int start, end;
				int offset = 0;
				double percentage = 0;
				bool trueVar = false;				
				
				XVData.ParseIntegerRange(out start, out end, ref offset, ref yearCalcExpression);                

			    // yearbuilt
			    int yearBuilt = YearBuilt;
			    int userSF = UserDefinedTotalSF;


			    // Residential valuations without old-home assumptions test whether the year
			    // XWDateTime(true) reports falls in the range. Every other valuation uses the
			    // share of years that GetPercentageOfYearsThatApply gives.
			    if (IsResidential && !Settings.ResUseOldHomeAssumptions)
			    {
			        int year = new XWDateTime(true).Year;
			        if (year >= start && year <= end)
			        {
			            trueVar = true;
			        }
			    }
			    else
			    {
					// replacement age only			
					percentage = GetPercentageOfYearsThatApply(start, end, yearBuilt, userSF);
					if (percentage > 0)
						trueVar = true;
			    }
                
				// isDebug applies the modifier even when the range doesn't match, so the debug
				// walk sees the combined calc.
				if (trueVar || isDebug)
				{                    
					// combine the old calc with the new
					if (string.IsNullOrEmpty(item.Calc))
					{
						// some default that depends on feature type
						percentage /= 100;
						item.Calc = percentage.ToString(SysLang.CULTURE_INFO_ENGLISH_US);
					}
					if (plus)
					{
						item.Calc = string.Format("({0})*{1}" + item.Calc, value);
					}
					else
					{
						item.Calc = string.Format("({0})+{1}", item.Calc, value);
					}
				}
              
				return true;
			}
			return false;
		}

		/// <summary>
		/// Debug walk of the item hierarchy that writes nothing to the estimate. It runs the
		/// structure and SF steps for one fake FC/CPT block and walks every header without
		/// filtering. It then extracts and evaluates items, checks them against the price list, and
		/// logs a summary for each kind of problem. With no price list it logs only a notice.
		/// </summary>
		public void WalkItemHierarchyForDebug(PriceList pl)
		{
			if (pl == null)
			{
				ClearCalcLogResults();
				LogCalcResult("\n*****NO PRICE LIST DEFINED*****\n");
				_finalCalcResults = _calcResults.ToString();
				return;
			}
			
			// Set while the walk runs and cleared once the summary has been captured.
			_walkingDebugIH = true;

			// setup path
			List<string> path = new List<string>();
			// Unlike the real calculation, the walk starts at CALCULATION without MAIN.
			path.Add("CALCULATION");

			// allocate question section to item list look up table
			int questionSectionCount = this.QuestionSectionCount;
			List<List<AbIhBlockGC>> abIHBlockArray = new List<List<AbIhBlockGC>>();
			for (int i = 0; i < questionSectionCount; i++)
			{
				List<AbIhBlockGC> abIHList = new List<AbIhBlockGC>();

				abIHBlockArray.Add(abIHList);
			}

			// assign fake structure item
			AbIhBlockGC abIHBlockGC = new AbIhBlockGC();
            // The fake block goes in list 0 even though its section tag is FC; the debug tests
            // never look at the block itself.
            abIHBlockGC.QuestionSection = "FC";
            abIHBlockGC.ItemID = 0;
            abIHBlockGC.ItemTag = "CPT";
            abIHBlockGC.RoomSize = 0;
            abIHBlockGC.Quantity = 100;
            abIHBlockGC.OriginalItem = true;
            abIHBlockGC.CarpetOverHardwood = false;
            abIHBlockGC.MainIHBlocks = new List<IHBlockGC>();
            abIHBlockGC.MainPLItems = new List<PLItem>();

			List<AbIhBlockGC> localList = abIHBlockArray[0];
			localList.Add(abIHBlockGC);

			// gather structure items
			XVDataABCalc dataCalc = new XVDataABCalc(this);

			// get calculation input data
			this.GetCalculationInputData(dataCalc.InputData);

			this.GatherStructureInfo(dataCalc);

			this.CalculateAllSF(dataCalc);

			// The log is cleared after the SF steps, so their lines are left out of the debug
			// output.
			ClearCalcLogResults();

			// Get ABIH Blocks
			LogCalcResult("GETTING CONDITIONAL DATA BLOCKS.....\n");
			List<string> unknownVariableArray = new List<string>();
            List<string> noItemsInPathArray = new List<string>();
            GetConditionalDataBlocksForDebugWalkIH(path, abIHBlockArray, dataCalc.InputData, unknownVariableArray, noItemsInPathArray);

			// Extract items
			LogCalcResult("\n\nEXTRACTING ITEMS FROM DATA BLOCKS.....\n");
			List<string> incorrectFormatArray = new List<string>();
			List<string> subtotalTagFoundArray = new List<string>();
			List<string> unknownOptArray = new List<string>();
			List<string> foundationFoundArray = new List<string>();
			ExtractStructItemsForDebugWalkIH(abIHBlockArray, dataCalc.InputData, incorrectFormatArray, subtotalTagFoundArray, unknownOptArray, foundationFoundArray);

			// Calculate
			List<string> unableToFindItemArray = new List<string>();
			List<string> unableToEvaluateArray = new List<string>();

			CalculateQuantitiesForDebugWalkIH(abIHBlockArray, dataCalc, pl, unableToFindItemArray, unableToEvaluateArray);

			// List Summary
			LogCalcResult("\n\n--------------------------------------------------------");
			LogCalcResult("SUMMARY");

			int count = unknownVariableArray.Count;
			LogCalcResult("\n\nThe following variables or expressions could not be evaluated:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(unknownVariableArray[i]);
			}

			count = noItemsInPathArray.Count;
			LogCalcResult("\n\nThe following paths had no items:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(noItemsInPathArray[i]);
			}

			count = incorrectFormatArray.Count;
			LogCalcResult("\n\nThe following items had incorrect formats:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(incorrectFormatArray[i]);
			}

			count = unknownOptArray.Count;
			LogCalcResult("\n\nThe following unknown options were found:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(unknownOptArray[i]);
			}

			count = foundationFoundArray.Count;
			LogCalcResult("\n\nThe following foundation options were found:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(foundationFoundArray[i]);
			}

			count = subtotalTagFoundArray.Count;
			LogCalcResult("\n\nThe following SUBTOTAL tags were found:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(subtotalTagFoundArray[i]);
			}
			
			count = unableToEvaluateArray.Count;
			LogCalcResult("\n\nThe following items could not be evaluated:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(unableToEvaluateArray[i]);
			}

			count = unableToFindItemArray.Count;
			LogCalcResult("\n\nThe following items could not be found in the price list:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(unableToFindItemArray[i]);
			}

			_finalCalcResults = _calcResults.ToString();

			_walkingDebugIH = false;
		}

		/// <summary>
		/// Same path building as GetConditionalDataBlocks, but always on ItemHierBranch; a missing
		/// path shows an error and returns false.
		/// </summary>
		public bool GetConditionalDataBlocksForDebugWalkIH(List<string> path, List<List<AbIhBlockGC>> pABIHBlockArray, ABSymbolTree3Doc pInputData,
			List<string> unknownVariableArray, List<string> noItemsInPathArray)
		{
			string item_path = string.Format("ELDAVIO\\{0}\\", this.ItemHierBranch);

			// open abih db
			ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(ProfileCode);

			// append path to documents
			int i = 0;
			int count = path.Count;
			while (i < count)
			{
				item_path += path[i];
				++i;
				if (i < count)
					item_path += "\\";
			}

			IHBaseDoc pCurrDoc;
			if (ih.FindPath(item_path, out pCurrDoc))
			{
				item_path += "\\";
				GetConditionalDataBlocksForDebugWalkIH(item_path, pCurrDoc, pABIHBlockArray, pInputData, "", 100, true,
					unknownVariableArray, noItemsInPathArray);
			}
			else
			{
				// send error report
				OnShowErrorBox(XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(item_path));
				return false;

			}

			return true;
		}

		/// <summary>
		/// Same recursion as GetConditionalDataBlocks, collecting problems into the two lists. Data
		/// children are attached under the parent's path, without their own description appended.
		/// </summary>
		public void GetConditionalDataBlocksForDebugWalkIH(string path, IHBaseDoc pIHDoc, List<List<AbIhBlockGC>> pABIHBlockArray,
			ABSymbolTree3Doc pInputData, string conditional, double percent, bool inLatestYear,
			List<string> unknownVariableArray, List<string> noItemsInPathArray)
		{
			IHBaseDoc pCurrhDoc;
			
			if (pIHDoc.GetFirst(out pCurrhDoc))
			{
				do
				{
					if (pCurrhDoc.Type == IHDocTypes.Header)
					{
						// locals
						double resultPercentage;

						// get conditional desc
						string desc = pCurrhDoc.Description;
						string recursiveConditional = "";

						// initialize array for item list with the quesiton sections as the index
						int questionSectionCount = this.QuestionSectionCount;
						List<List<AbIhBlockGC>> newABIHBlockArray = new List<List<AbIhBlockGC>>();
						for (int i = 0; i < questionSectionCount; i++)
						{
							List<AbIhBlockGC> abIHList = new List<AbIhBlockGC>();
							newABIHBlockArray.Add(abIHList);
						}

						// evaluate items 
						if (TestConditionalForDebugWalkIH(path, desc, pABIHBlockArray, newABIHBlockArray, pInputData, out resultPercentage,
							ref recursiveConditional, ref inLatestYear, unknownVariableArray))
						{
							// reconstruct conditional
							string fullConditional;
							if (string.IsNullOrEmpty(recursiveConditional))
								fullConditional = conditional;
							else if (string.IsNullOrEmpty(conditional))
								fullConditional = recursiveConditional;
							else
								fullConditional = conditional + '&' + recursiveConditional;

							// switch to conditional path
							string condPath = path + desc + "\\";

							GetConditionalDataBlocksForDebugWalkIH(condPath, pCurrhDoc, newABIHBlockArray, pInputData, fullConditional, resultPercentage * percent / 100, inLatestYear,
								unknownVariableArray, noItemsInPathArray);
						}
					}
					else if (pCurrhDoc.Type == IHDocTypes.Data)
					{
						GetDataBlockForDebugWalkIH(pCurrhDoc, percent, conditional,	path, inLatestYear, pABIHBlockArray, noItemsInPathArray);
					}
				}
				while (pIHDoc.GetNext(ref pCurrhDoc));

			}
			else if (pIHDoc.Type == IHDocTypes.Data)
			{
				GetDataBlockForDebugWalkIH(pIHDoc, percent, conditional, path, inLatestYear, pABIHBlockArray, noItemsInPathArray);
			}
		}

		/// <summary>
		/// Builds one shared IHBlockGC, records a path whose data is empty, and attaches the block
		/// to every user block. Always returns true.
		/// </summary>
		public bool GetDataBlockForDebugWalkIH(IHBaseDoc pBaseDoc, double percent, string conditional,	string path, bool inLatestYear, List<List<AbIhBlockGC>> pABIHBlockArray,
			List<string> noItemsInPathArray)
		{	
			// construct the block
			IHBlockGC theIHBlock = new IHBlockGC();
			theIHBlock.Data = ((IHDataDoc)pBaseDoc).Data;
			theIHBlock.Percent = percent;
			theIHBlock.Conditional = conditional;
			theIHBlock.Path = path;
			theIHBlock.InLatestYear = inLatestYear;

			// log if necessary
			if (theIHBlock.Data.Length == 0)
			{
				string msg = string.Format("*****No items in path {0}", path);
				LogCalcResult(msg);
				noItemsInPathArray.Add(msg);
			}
			LogCalcResult("Processed Path: {0}", path);		

			// loop over items
			int questionSectionCount = QuestionSectionCount;
			for (int i = 0; i < questionSectionCount; i++)
			{
				List<AbIhBlockGC> abIHList = pABIHBlockArray[i];
				int count = abIHList.Count;

				for (int j = 0; j < count; ++j)
				{
					 AbIhBlockGC abIHBlockGC = abIHList[j];

					abIHBlockGC.MainIHBlocks.Add(theIHBlock);
				}
			}
			return true;
		}

		/// <summary>
		/// Splits the condition the same way TestConditional does; TestPartForDebugWalkIH then
		/// reports every variable or value it can't recognize.
		/// </summary>
		public bool TestConditionalForDebugWalkIH(string path, string cond, List<List<AbIhBlockGC>> pABIHBlockArray, List<List<AbIhBlockGC>> pNewABIHBlockArray,
			ABSymbolTree3Doc pInputData, out double percent, ref string conditional, ref bool inLatestYear,
			List<string> unknownVariableArray)
		{
			percent = 100;

			// split conditional into OR pieces
			List<string> orPieces = new List<string>();
			orPieces = GetOrPieces(cond);
			int orPiecesCount = orPieces.Count;
			List<List<string>> orsAndPieces = new List<List<string>>();
			for (int i = 0; i < orPiecesCount; i++)
			{
				string orPiece = orPieces[i];
				List<string> andPieces = new List<string>();

				int start = 0;
				int pos;
				while ((pos = orPiece.IndexOf('&', start)) != -1)
				{
					string piece = orPiece.Substring(start, pos - start);

					// remove spaces
					piece = piece.Trim();

					andPieces.Add(piece);
					start = pos + 1;
				}

				// append the last piece
				string lastPiece = orPiece.Substring(start);

				// remove spaces
				lastPiece = lastPiece.Trim();

				andPieces.Add(lastPiece);

				orsAndPieces.Add(andPieces);
			}

			// evaluate items
			double resultPercentage = 0.0;
			string resultConditional = "";

			return TestPartForDebugWalkIH(path, orsAndPieces, pABIHBlockArray, pNewABIHBlockArray,
				pInputData, ref resultPercentage, ref resultConditional, ref inLatestYear, unknownVariableArray);

		}

		/// <summary>
		/// Every block passes the first OR piece whatever its terms say, because failures here are
		/// only logged and recorded. The walk therefore goes into every header's children.
		/// </summary>
		public bool TestPartForDebugWalkIH(string path, List<List<string>> orsAndPieces, List<List<AbIhBlockGC>> pABIHBlockArray,
			List<List<AbIhBlockGC>> pNewABIHBlockArray, ABSymbolTree3Doc pInputData, ref double percentage, ref string conditional, 
			ref bool inLatestYear, List<string> unknownVariableArray)
		{
			bool anyBlockPassed = false;

			int questionSectionCount = this.QuestionSectionCount;
			for (int i = 0; i < questionSectionCount; i++)
			{
				List<AbIhBlockGC> abIHList = pABIHBlockArray[i];
				int count = abIHList.Count;

				for (int j = 0; j < count; j++)
				{
					AbIhBlockGC theABIHBlock = abIHList[j];

					// test OR pieces
					int orPiecesCount = orsAndPieces.Count;
					for (int k = 0; k < orPiecesCount; k++)
					{
						// test pieces of each piece, take AND
						bool allAndTermsTrue = true;

						// test AND pieces
						List< string>andPieces = orsAndPieces[k];
						int andPiecesCount = andPieces.Count;
						for (int l = 0; l < andPiecesCount; l++)
						{
							string andPiece = andPieces[l];
							// find first equal sign
							string var = "";
							List<string> expr = new List<string>();
							bool not = false;
							bool isPercentage = false;
							bool trueVal = false;
							if (!XVData.ParseConditionalPart(andPiece, ref var, expr, ref not))
							{
								percentage = 100.0;
								break;		// just treat this like its ANDed with true
							}

							percentage = 0.0;

							for (int m=0; m<expr.Count; m++)
							{
								// test the structure variable
								if (!TestStructVarForDebugWalkIH(var, ref isPercentage, ref percentage, ref trueVal, expr[m])
									&& !TestItemVarForDebugWalkIH(var, ref isPercentage, ref percentage, ref trueVal, expr[m]))
								{                                    
									string msg;
									// IWH gets its own message because TestStructVarForDebugWalkIH
									// does not recognize it.
									if (var == "IWH")
									{
										msg = string.Format("*****IWH cannot be used as a conditional until the engine is updated to recognize decimal values as a conditional.  IWH found in path {0}\n", path);
										LogCalcResult(msg);
									}
									else
									{
										msg = string.Format("*****Unknown variable {0} or expression {1} in item hierarchy header {2}\n", var, expr[m], path);
										LogCalcResult(msg);
									}
									unknownVariableArray.Add(msg);
								}
							}
						}

						if (allAndTermsTrue)
						{
							List<AbIhBlockGC> newABIHList = pNewABIHBlockArray[i];
							newABIHList.Add(theABIHBlock);

							//insert theABIHBlock into pNewABIHBlockArray
							anyBlockPassed = true;
							break;      // done evaluating this OR piece
						}
					}
				}
			}

			return anyBlockPassed;
		}

		/// <summary>
		/// Checks only that a struct condition is well formed. ASF, BSF, SF, Y and Z need a
		/// parsable integer range, GID is always accepted, P needs a profile question tag and SZ a
		/// seismic zone. Nothing is compared with this valuation's values.
		/// </summary>
		public bool TestStructVarForDebugWalkIH(string var, ref bool isPercentage, ref double percentage, ref bool trueValue, string expr)
		{
			int start;
			int end;
			int offset = 0;
			switch (var[0])
			{
				case 'A':
					if (var == "ASF")
					{
						if (!XVData.ParseIntegerRange(out start, out end, ref offset, ref expr))
						{
							break;
						}
						trueValue = true;
						return true;
					}
					break;

				case 'B':
					if (var == "BSF")
					{
						if (!XVData.ParseIntegerRange(out start, out end, ref offset, ref expr))
						{
							break;
						}
						trueValue = true;
						return true;
					}
					break;

				case 'G':
                    if (var == "GID")
                    {
                        trueValue = true;
                        return true;
                    }
					break;

				case 'P':
					if (var == "P") 
					{
						// The profile section is found by its tag, P, which is index 0.
						int questionSectionIndex = GetQuestionSectionIndex("P");
						if (questionSectionIndex > -1)
						{
							Questions questions = GetQuestions(questionSectionIndex);
							int count = questions.Count;

							for (int i=0; i < count; i++)
							{
								if(expr == questions[i].Tag)
								{
									isPercentage = true;
									percentage += 100;
									return true;
								}
							}
						}
					}
					break;

				case 'S':
					if (var == "SF")
					{
						offset = 0;
						if(!XVData.ParseIntegerRange(out start, out end, ref offset, ref expr))
						{
							break;
						}
						trueValue = true;
						return true;
						
					}
					else if (var == "SZ")
					{
						if (XVData.IsSeismicZone(expr))
						{
							trueValue = true;
							return true;
						}
					}
					break;

				case 'Y':					
					if (var == "Y")
					{
						offset = 0;
						if (!XVData.ParseIntegerRange(out start, out end, ref offset, ref expr))
						{
							break;
						}
						trueValue = true;
						return true;
					}
					break;
				case 'Z':
					if (var == "Z")
					{
						offset = 0;
						if (!XVData.ParseIntegerRange(out start, out end, ref offset, ref expr))
						{
							break;
						}
						trueValue = true;
						return true;
					}
					break;
			}

			return false;
		}

		/// <summary>
		/// Checks that an item condition's value is one the hierarchy can use: a question tag of
		/// the named section, TRUE or FALSE for CPTOHWD and RI, or a known room size for RS.
		/// </summary>
		public bool TestItemVarForDebugWalkIH(string var, ref bool isPercentage, ref double percentage, ref bool trueValue, string expr)
		{
			int qs = GetQuestionSectionIndex (var);

			if (qs != -1)
			{
				Questions questions = GetQuestions(qs);
			
				int count = questions.Count;
				for (int i = 0; i < count; ++i)
				{
					if (expr == questions[i].Tag)
					{
						trueValue = true;
						return true;
					}
				}
			}
			else
			{
				switch(var[0])
				{
					case 'C':
						if (var == "CPTOHWD")
						{
							if (expr == "TRUE" || expr == "FALSE")
							{
								trueValue = true;
								return true;
							}
						}
						break;

					case 'R':
						if (var=="RS")
						{
							int totalVal = StandardRoomSizeValues.LookupTag(expr);
							if (totalVal != -1)	//don't check for negatives
							{									
								trueValue = true;
								return true;
							}
						}
						else if (var == "RI")
						{
							if (expr == "TRUE" || expr == "FALSE")
							{
								trueValue = true;
								return true;
							}
						}
						break;
				}
				
				return false;
			}
			return false;
		}

		/// <summary>
		/// Same loop as ExtractStructItems, but problems are collected and extraction never stops
		/// early.
		/// </summary>
		public bool ExtractStructItemsForDebugWalkIH(List<List<AbIhBlockGC>> pABIHBlockArray, ABSymbolTree3Doc pInputData, List<string> incorrectFormatArray,
			List<string> subtotalTagFoundArray, List<string> unknownOptionArray, List<string> foundationFoundArray)
		{
			// extract items from ABIH
			int questionSectionCount = QuestionSectionCount;
			for (int i = 0; i < questionSectionCount; i++)
			{
				List<AbIhBlockGC> abIHList = pABIHBlockArray[i];
				int count = abIHList.Count;

				// loop over all abihs blocks
				for (int j = 0; j < count; ++j)
				{
					AbIhBlockGC abihBlockGc = abIHList[j];					
					List<IHBlockGC> ihBlockArray = abihBlockGc.MainIHBlocks;
					int itemCount = ihBlockArray.Count;

					// setup subtotal string
					string subTotalString = "";	
					if (abihBlockGc.OriginalItem)
					{
						subTotalString += ORIGINAL_ITEMS_TAG;
					}
					else
					{
						subTotalString += REPLACEMENT_ITEMS_TAG;
					}

					// loop over variable processing per path
					for (int k = 0; k < itemCount; ++k)
					{
						IHBlockGC pABIHBlock = ihBlockArray[k];
						pABIHBlock.Percent = abihBlockGc.Quantity;

						// bogus item data is filtered out within this call
						if (!ExtractItemsFromDataForDebugWalkIH(abihBlockGc.MainPLItems, pABIHBlock, 100.0, ref subTotalString, i,
							incorrectFormatArray, subtotalTagFoundArray, unknownOptionArray, foundationFoundArray))
						{
							return false;
						}
					}
				}
			}

			return true;
		}

        /// <summary>
        /// Debug counterpart of ExtractItemsFromData. LF is parsed into the item's labor factor,
        /// and problems are logged and recorded instead of stopping. Unknown options go through
        /// ProcessCalcModifier in debug mode. Always returns true.
        /// </summary>
        public bool ExtractItemsFromDataForDebugWalkIH(List<PLItem> xvPLItems, IHBlockGC dataBlock, double percentFactor, ref string subTotalString, 
			int qs, List<string> incorrectFormatArray, List<string> subtotalTagFoundArray, List<string> unknownOptionArray, List<string> foundationFoundArray)
		{
			int curOffset = 0;
			string var;
			string value;
			bool doubleQuoted = true;
			PLItem item = new PLItem();
			item.Subtotal = subTotalString;
			item.RoomSize = ROOMSIZE_NA;
			item.RoomID = 0;

			bool itemHit = false;

			while (ParseCommand(out var, out value, ref curOffset, out doubleQuoted, dataBlock.Data, dataBlock.Path, ""))
			{
				// @cmd.ITEM: Cat:Sel:Act
				// @cmd.CALC: quantity calc
				// @cmd.DEPREC Type:Amount
				// @cmd.COUNT: TRUE or FALSE .. override percentage with 100 or 0
				// @cmd.GROUPING: Group
				// @cmd.HEATER_PART Type   
				// @cmd.LAB: Cat:Sel:LOS
				// @cmd.LF: Value  
				// @cmd.MATERIALS_DIST: Cat:Sel:Version:Val1[:Val2[:Val3]] 
				// @cmd.YR_CALC(start:end): calc*
				// @cmd.SUBTOTAL:
				// @SYM[EC]ITEMS_AT_END
				if (var == "ITEM")
				{
					if (itemHit)
					{
						ExtractItemsFromDataPendingAddForDebugWalkIH(xvPLItems, item, dataBlock, percentFactor, qs, foundationFoundArray);
						itemHit = false;
					}

					item.Calc = "";
					item.LaborFactor = 0;
					item.AltLaborCode = "";
					item.Path = dataBlock.Path;
					string cat;
					string sel;
					string act;
					XVData.SplitValueIntoCatSelAct(value, out cat, out sel, out act);
					item.Cat = cat;
					item.Sel = sel;
					item.Act = act;
					item.DepreciationType = DepreciationType;
					item.DepreciationAmount = DepreciationAmount;
					item.DepreciateMaterialsOnly = DepreciateMaterialsOnly;
					item.DepreciateOverheadAndProfit = DepreciateOverheadAndProfit;
					itemHit = true;
				}
				else if (var == "CALC")
				{
					item.Calc = value;
				}
				else if (var == "COUNT")
				{
					if (value == "TRUE")
					{
						if (dataBlock.InLatestYear)
							dataBlock.Percent = 100.0;
						else
							dataBlock.Percent = 0.0;
					}
				}
				else if (var == "GROUPING")
				{
					// GROUPING clears the pending flag whether or not an item was flushed.
					if (itemHit)
						ExtractItemsFromDataPendingAddForDebugWalkIH(xvPLItems, item, dataBlock, percentFactor, qs, foundationFoundArray);
					itemHit = false;
					item.Grouping = value;
				}
				else if (var == "LF")
				{
					double laborFactor;
					// A value that doesn't parse leaves the labor factor as it was.
					if (SysConvert.StringToDouble(value, out laborFactor))
					{
						item.LaborFactor = laborFactor;
					}
					
				}
				else if (var[0] == 'Y')
				{
					bool plus = var[var.Length - 1] == '*';
					int yearCalcStart = var.IndexOf('(');
					int yearCalcEnd = var.IndexOf(')');
					if (yearCalcStart == -1 || yearCalcEnd == -1 || yearCalcStart > yearCalcEnd)
					{
						string msg = string.Format("*****Incorrect Format for YR_CALC: {0} in path {1} ", var, dataBlock.Path);
						LogCalcResult(msg);
						incorrectFormatArray.Add(msg);
					}
					else
					{
						string yearCalcExpression = var.Substring(yearCalcStart + 1, yearCalcEnd - yearCalcStart - 1);
						int start, end;
						int offset = 0;
						double percentage = 0;
						bool trueVar = false;

						XVData.ParseIntegerRange(out start, out end, ref offset, ref yearCalcExpression);						
							
						// yearbuilt
						int yearBuilt = YearBuilt;
						int userSF = UserDefinedTotalSF;

						percentage = GetPercentageOfYearsThatApply(start, end, yearBuilt, userSF);
						if (percentage > 0)
							trueVar = true;							

						if (trueVar)
						{
							//add the yr_calc variable to be multiplied in the final result
							if (string.IsNullOrEmpty(item.Calc))
							{
								// some default that depends on feature type
								percentage = percentage / 100;
								item.Calc = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "{0:N2}", percentage);
							}
							if (plus)
							{
								//times the base
								item.Calc = string.Format("({0})*{1}", item.Calc, value);
							}
							else
							{
								item.Calc = string.Format("({0})+{1}", item.Calc, value);
							}
						}
					}
				}
				else if (var == TAG_SUBTOTAL)
				{
					// A SUBTOTAL that follows an item is reported before that item is flushed.
					if (itemHit)
					{
						string msg = string.Format("*****SUBTOTAL tag found in path {0}", dataBlock.Path);
						LogCalcResult(msg);
						subtotalTagFoundArray.Add(msg);
						ExtractItemsFromDataPendingAddForDebugWalkIH(xvPLItems, item, dataBlock, percentFactor, qs, foundationFoundArray);
						itemHit = false;
					}
					item.Subtotal = value;
					continue;
				}
				else
				{
					if (!ProcessCalcModifier(item, var, value, true))
					{
						string msg = string.Format("*****Unknown option: {0} in path {1}", var, dataBlock.Path);
						LogCalcResult(msg);
						unknownOptionArray.Add(msg);
					}
				}
			}

			if (itemHit)
				ExtractItemsFromDataPendingAddForDebugWalkIH(xvPLItems, item, dataBlock, percentFactor, qs, foundationFoundArray);
			return true;
		}

		/// <summary>
		/// Like ExtractItemsFromDataPendingAdd, but an FND item is also recorded, and a percent
		/// below 100 is multiplied into the calc so the logged quantity shows its effect.
		/// </summary>
		public void ExtractItemsFromDataPendingAddForDebugWalkIH(List<PLItem> xvPLItems, PLItem item, IHBlockGC dataBlock, double percentFactor, 
			int qs, List<string> foundationFoundArray)
		{
			// make copy of item and adjust subtotal
			PLItem plItemGc = new PLItem();                            
			plItemGc.Act = item.Act;
			plItemGc.Calc = item.Calc;
			plItemGc.Cat = item.Cat;
			plItemGc.Grouping = item.Grouping;
			plItemGc.LaborFactor = item.LaborFactor;
			plItemGc.AltLaborCode = item.AltLaborCode;
			plItemGc.Qty = item.Qty;
			plItemGc.RoomID = item.RoomID;
			plItemGc.RoomSize = item.RoomSize;
			plItemGc.Sel = item.Sel;
			plItemGc.Subtotal = item.Subtotal;
			plItemGc.Path = item.Path;
			plItemGc.DepreciationType = item.DepreciationType;
			plItemGc.DepreciationAmount = item.DepreciationAmount;

			// check for foundation
			if (plItemGc.Subtotal == "FND")
			{
				LogCalcResult("***** Foundation (FND) item found.  These items do not apply to Condos");
				foundationFoundArray.Add("***** Foundation (FND) item found.  These items do not apply to Condos");
				return;				
			}

			// decide which one it goes in
			plItemGc.Grouping = plItemGc.Subtotal;

			// default calc to one if blank
			if (string.IsNullOrEmpty(plItemGc.Calc))
				plItemGc.Calc = "1";

			// adjust quantity in terms of percent
			double percent = dataBlock.Percent;
			// Example: a block percent of 40 gives (1) * 40 in a quantity section and (1) * 40/100
			// in a percent section; at exactly 100 the calc is left alone.
			double adjustedPercent = (percent / 100.0) * percentFactor;

            // append quantity
			if (adjustedPercent > 0)
			{
				// discard 100 and avoid 0
				if (SysMath.CompareDoubles(adjustedPercent, 100.0) < 0)
				{
					if (GetIsQuantity(qs))
                    {
						plItemGc.Calc = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "({0}) * {1}", plItemGc.Calc, adjustedPercent);
                    }
                    else
                    {
						plItemGc.Calc = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "({0}) * {1}/100", plItemGc.Calc, adjustedPercent);
                    }
				}

				xvPLItems.Add(plItemGc);
			}
		}

		/// <summary>
		/// Evaluates and logs each item's quantity, then checks that the item exists in the price
		/// list. Failures are recorded and the loop goes on. An item is counted once its expression
		/// evaluates, even if the price-list lookup then fails.
		/// </summary>
		public bool CalculateQuantitiesForDebugWalkIH(List<List<AbIhBlockGC>> pABIHBlockArray, XVDataABCalc dataCalc, PriceList pl,
			List<string> unableToFindItemArray, List<string> unableToEvaluateArray)
		{
			LogCalcResult("\nCALCULATING QUANTITIES:");

			// for each question section
			int orPiecesCount = pABIHBlockArray.Count;
			for (int i = 0; i < orPiecesCount; i++)
			{
				List<AbIhBlockGC> abIHList = pABIHBlockArray[i];
				int count = abIHList.Count;

				// loop over all abihBlocks (should always be pairs of original and repl with same size)
				for (int j = 0; j < count; ++j)
				{
					AbIhBlockGC abihBlockGc = abIHList[j];

					List<PLItem> plItemArray = abihBlockGc.MainPLItems;
					int itemCount = 0;
					int plItemCount = plItemArray.Count;

					// loop over items within
					AbEvalHandlerS evalHandlerS = new AbEvalHandlerS(this, dataCalc);
					for (int k = 0; k < plItemCount; ++k)
					{
						PLItem plItemGc = plItemArray[k];
						if (k % 20 == 0)
						{
							string msg = string.Format("Items = {0}", k);
							OnCalcProgressSetLine2Text(msg);
						}

						// evaluate the expression
						double qty;
						string msg1;
						try
						{
							qty = (double)Evaluator.Calculate(plItemGc.Calc, evalHandlerS);
						}
						catch (EvaluatorErrorException)
						{
							msg1 = string.Format("*****Unable to evaluate {0} in path {1}", plItemGc.Calc, plItemGc.Path);
							LogCalcResult(msg1);
							unableToEvaluateArray.Add(msg1);
							continue;
						}

						// set it into the item
                        qty = SysMath.Round(qty, 2);
						plItemGc.Qty = qty;

						// log the item
						LogPLItemGCString(plItemGc);

						itemCount++;
						string act;
						if (string.IsNullOrEmpty(plItemGc.Act))
						    act = "+";
						else
						    act = plItemGc.Act;

						// see if there is an item in the price list
						TransferItemDoc aTransferItem = TransferItemDoc.Create();
						ErrorStatus status = aTransferItem.GetFromPLAsUsedInEstimate(EstData.Xm8State, EstData, pl, 0, plItemGc.Cat, plItemGc.Sel,
							act, XVData.XVITEMFLAGS);
						if (status != ErrorStatus.Success)
						{
							msg1 = string.Format("*****Unable to find item {0} {1} {2} in price list", plItemGc.Cat, plItemGc.Sel, act);
							LogCalcResult(msg1);
							unableToFindItemArray.Add(msg1);
							continue;	
						}
					}

					OnCalcProgressSetLine2Text("");
					LogCalcResult("        Number of Structure items = {0}", itemCount);
				}
			}

			return true;
		}
		#endregion // End Structure Extraction

		#region Logging


		/// <summary>
		/// Quantity-only form, used while quantities are evaluated.
		/// </summary>
		private void LogPLItemGCString(PLItem plItemGc)
		{
			LogPLItemGCString(plItemGc, 0.0);
		}

		/**
		@param plItemGc The PL item to log
		@param price The extended price of the item; when 0 only the quantity is logged
		*/
		private void LogPLItemGCString(PLItem plItemGc, double price)
		{
			// Example: a priced item logs with eight spaces as Cat Sel Act calc Q = 2.00 P =
			// 150.00, and an unpriced one with four spaces as Cat Sel Act calc = 2.00. A negative
			// price is logged like zero.
			bool doTotalPrice = price > 0 ? true : false;

			// little white space
			string whiteSpace = doTotalPrice ? "        " : "    ";

			string format1 = string.Format("{0}{1} {2} {3}", whiteSpace, plItemGc.Cat, plItemGc.Sel, plItemGc.Act);

			if (!string.IsNullOrEmpty(plItemGc.Calc))
				format1 = format1 + " " + plItemGc.Calc;

			if (doTotalPrice)
			{
				// total
				double var = plItemGc.Qty;
				string format1_1 = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, " Q = {0:F2}", var);
				format1 += format1_1;

				var = price;
				string format1_2 = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, " P = {0:F2}", var);
				format1 += format1_2;	
			}
			else
			{
				// total
				double var = plItemGc.Qty;
				string format1_1 = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, " = {0:F2}", var);
				format1 += format1_1;
			}

			if (plItemGc.LaborFactor > 0.0)
			{
				string format2 = string.Format(SysLang.CULTURE_INFO_ENGLISH_US, " (Labor Factor = {0:F2})", plItemGc.LaborFactor);
				format1 += format2;
			}

			// alt labor
			if (!string.IsNullOrEmpty(plItemGc.AltLaborCode))
			{
				string format2 = string.Format(" (Alt Labor Code = {0})", plItemGc.AltLaborCode);
				format1 += format2;
			}

			// print to log
			LogCalcResult(format1);
		}

		#endregion // end Logging

		#region Private Constants

		// question section tags
		static string[] abSectionTags = new string[]
		{
			"P", 
			"FC",
			"WF",
			"CF",
			"RF",
			"RNG",
			"RGH",
			"DW",   
			"OA",    
			"CNT",
			"CAB",
			"CABF",
			"SNK",
			"BTB",
			"SSH",
			"TLT",
			"BDT",
			"VT",
			"VC",
			"NVF",
			"OFA",   
			"CHD",    
			"BVL",   
			"OL",    
			"LA",    
			"ID",    
			"WT",    
			"BM",    
			"CM",    
			"CR",    
			"DB",    
			"IFA",   
			"HT",    
			"AC",   
			"SS",    
			"FPL",   
			"XDR",   
			"WIN",   
			"OEF",   
			"PD",    
			"PDC",    
			"ENC",
		};

		// x-pert varaibles
		static string[] xvABStructVars = new string[]
		{
            "YB",
            "SF"
		};

		// UI section ids
		// Slots of XVDataABCalc.FinishedSF (ten slots) that the condo square-foot split fills:
		// the finished basement and the four floors. Written for the build from their uses here.
		private const int AB_FBASEMENT = 0;
		private const int AB_FLOOR_1 = 1;
		private const int AB_FLOOR_2 = 2;
		private const int AB_FLOOR_3 = 3;
		private const int AB_FLOOR_4 = 4;

		/// <summary>
		/// Tab order of the condo UI; xvABUISectionTags holds one tag per member in this order, and
		/// Count gives UISectionCount.
		/// </summary>
		public enum AbUiSection
		{
			Owner = 0,
			InterviewInfo,
			GeneralInfo,
			InteriorFeatures,
			Kitchens,
			Bathrooms,
			AdditionalFeatures,
			HomeSystems,
			ExteriorFeatures,
			UserFeatures,
			Count
		}

		/// <summary>
		/// One tag per AbUiSection member in enum order, wrapped in _uiSectionValues.
		/// </summary>
		static string[] xvABUISectionTags = new string[]
		{
			"OWNER",							// Step2	0
			"INTV",								// Step3	1
			"GEN",								// Step4	2
			"IFTR",								// Step5	3
			"KITCHENS",							
			"BATHS",
			"ADDL",
			"HOME_SYS",
			"EFTR",								
			"USER"								// Step11  9
		};

		// the ui / r cap indexes
		static XVValues _uiSectionValues = new XVValues(xvABUISectionTags, 0);

		// UI question section ids
		public enum ABQuestionSection
		{
			/// <summary>
			/// This order must match abSectionTags and abSectionUIResNames, which are indexed by
			/// these values; Count sizes every per-section array.
			/// </summary>
			Profile = 0,         // Question 2
			FloorCovering,
			WallFinish,
			CeilingFinish,
			Refrigerator,
			RangeOven,
			RangeHood,
			Dishwasher,
			OtherKitchenUpgrades,
			Countertops,
			Cabinets,
			CabinetFeatures,
			Sink,
			Bathtub,
			SeparateShower,
			Toilet,
			Bidet,
			VanityTops,
			VanityCabinets,
			NewVanityFeatures,
			OtherFeaturesAdded,
			Chandelier,
			BathVanityLights,
			OtherLights,
			LightsAdded,
			InteriorDoors,
			WindowTrim,
			BaseMolding,
			CrownMolding,
			ChairRail,
			DecorativeBeams,
			InteriorFeaturesAdded,
			Heating,
			AirConditioning,
			SpecialtySystems,
			Fireplaces,
			ExteriorDoors,
			Windows,
			OtherExteriorFeatures,
			PatioDecks,
			PatioDeckCover,
			Enclosure,
			Count
		}

		/// <summary>
		/// Index order of xvABStructVars.
		/// </summary>
		public enum ABStructVar
		{
			YearBuilt = 0,
			TotalSF,
			Count
		}

		/// <summary>
		/// Built from the two struct variable tags and exposed through StructVars for converting
		/// edited flags.
		/// </summary>
		private static XVValues _structVars = new XVValues(xvABStructVars, 0);

		#endregion // End Private Constants
	}
}
