/*
 * Holds the state of an XV estimate: values entered by the user, calculated totals, status flags,
 * and virtual question-section numbers that subclasses override. Many setters call
 * CommunicationInstance.Changed() only when the value really differs, so assigning the current
 * value again does not mark the estimate as changed. Query helpers build a section filter and read
 * answers from EstData.Info.XpertVars. GetConditionalDataBlocks resolves a path in the profile's
 * item hierarchy, retrying with a version branch inserted. The occupancy helpers add up square
 * footage, and the On... methods pass progress, errors and settings conflicts to whatever handlers
 * are subscribed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Core.Data;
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
	/// ----------------------------------------------------------------------
	/// <summary>
	/// Base class for RoofVue and ExterioirVue business objects.
	/// </summary>
	/// ----------------------------------------------------------------------
	public abstract partial class XVData
	{
		/// <summary>
		/// Raised through OnCalcProgressSetLine2Text, which checks for a subscriber first, so the
		/// calculation code runs the same with no progress window attached.
		/// </summary>
		public event DelCalcProgressSetLine2Text CalcProgressSetLine2Text;

		public event DelCalcProgressClose CalcProgressClose;

		/// <summary>
		/// Unlike the other events, this one returns a value and has an out parameter, so
		/// OnShowSettingsChangeForm has to supply defaults when nothing is subscribed.
		/// </summary>
		public event DelSettingsChangeForm ShowSettingsChangeForm;

		public Ixrerio.Data.ProjDoc.XVDoc NewXVDoc
		{
			get
			{
				// A new XVDoc is built on every read, so two reads give two separate documents
				// that both take their references from the current EstData.
				XVDoc pNewXVDoc					= new XVDoc();
				// Takes references from EstData, so the new document is linked to the estimate
				// data this object holds.
				pNewXVDoc.CloneReferenceFrom(EstData);
				return pNewXVDoc;
			}
		}

		public double AboveGradeSF
		{
			get { return _aboveGradeSF; }

			set
			{
				// The equality check keeps Changed() from firing on no-op assignments. For
				// example, setting 1500 while the field already holds 1500 leaves the change state
				// as it is.
				if (value != _aboveGradeSF)
				{
					_aboveGradeSF			= value;
					CommunicationInstance.Changed();
				}
			}
		}

		public double BelowGradeSF
		{
			get { return _belowGradeSF; }
			// Unlike AboveGradeSF, assigning here never calls CommunicationInstance.Changed().
			set { _belowGradeSF = value; }
		}

		public int ACVActualAge
		{
			get { return _ACVActualAge; }

			set
			{
				if (value != _ACVActualAge)
				{
					_ACVActualAge			= value;
					CommunicationInstance.Changed();
				}
			}
		}

		public bool ACVBasedOnAge
		{
			get { return _ACVBasedOnAge; }

			set
			{
				if (value != _ACVBasedOnAge)
				{
					_ACVBasedOnAge			= value;
					CommunicationInstance.Changed();
				}
			}
		}

		public double ACVCondition
		{
			get { return _ACVCondition; }

			set
			{
				if (value != _ACVCondition)
				{
					_ACVCondition			= value;
					CommunicationInstance.Changed();
				} 
			}
		}

		public int ACVEffectiveAge
		{
			get { return _ACVEffectiveAge; }

			set
			{
				if (value != _ACVEffectiveAge)
				{
					_ACVEffectiveAge		= value;
					CommunicationInstance.Changed();
				}
			}
		}

		public bool ACVEffectiveAgeEdited
		{
			get { return _ACVEffectiveAgeEdited; }
			// A plain flag with no change notification. Assigning it does not mark the estimate as
			// changed.
			set { _ACVEffectiveAgeEdited = value; }
		}

		public int ACVPercentage
		{
			get { return _ACVPercentage; }

			set
			{
				if (value != _ACVPercentage)
				{
                    _ACVPercentage			= value;
					CommunicationInstance.Changed();
				}
			}
		}

		/// <summary>
		/// The doc container for auxiliary structures.
		/// </summary>
		public XVAuxiliaryStructureDoc AuxiliaryStructure
		{
			get { return _auxiliaryStructure; }
			set { _auxiliaryStructure = value; }
		}

		/// <summary>
		/// The doc container for balconies.
		/// </summary>
		public XVBalconiesDoc Balconies
		{
			get { return _balconies; }
			set { _balconies = value; }
		}

		public XVWindowsDoc Windows
		{
			get { return _windows; }
			set { _windows = value; }
		}

		public string BasementQuality
		{
			// Read-only from outside. The backing field is set elsewhere in the class.
			get { return _basementQuality; }
		}

		public double BasementSF
		{
			get { return _basementSF; }

			set
			{
				if (value != _basementSF)
				{
					_basementSF				= value;
					CommunicationInstance.Changed();
				}
			}
		}

		public int BelowGradeUse
		{
			get { return _belowGradeUse; }
		}

		public int BelowGradeLevels
		{
			get { return _belowGradeLevels; }
		}

		public bool CalculateAuxiliaryStructuresOnly
		{
			get { return _calculateAuxiliaryStructuresOnly; }
			set { _calculateAuxiliaryStructuresOnly = value; }
		}

		public bool Calculated
		{
			set { _calculated = value; }
			get { return _calculated; }
		}

		public bool FoundationMaterialApplies
		{
			get { return _foundationMaterialApplies; }
			set { _foundationMaterialApplies = value; }
		}

		public bool CommonFixturesDefaultsApplied
		{
			// Auto-property with a private setter, so only code in XVData can record that the
			// common fixtures defaults were applied.
			get;
			private set;
		}

		public int CurrentPage
		{
			get { return _currentPage; }

			set { _currentPage = value; }
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Tracks whether or not there are values in the structure questions.
		/// </summary>
		/// ------------------------------------------------------------------
		public bool DefaultsApplied
		{
			get;
			private set;
		}

		public bool DepreciateMaterialsOnly
		{
			get { return _depreciateMaterialsOnly; }

			set
			{
				if (value != _depreciateMaterialsOnly)
				{
					_depreciateMaterialsOnly = value;
					CommunicationInstance.Changed();
				}
			}
		}

		public bool DepreciateOverheadAndProfit
		{
			get { return _depreciateOverheadAndProfit; }

			set
			{
				if (value != _depreciateOverheadAndProfit)
				{
					_depreciateOverheadAndProfit = value;
					CommunicationInstance.Changed();
				}
			}
		}

		public bool DontShowRoofSanityCheck
		{
			get { return _dontShowRoofSanityCheck; }
			set
			{
				if (value != _dontShowRoofSanityCheck)
				{
					_dontShowRoofSanityCheck = value;
					CommunicationInstance.Changed();
				}
			}
		}

		public double LastSmoothingFactor
		{
			get { return _lastSmoothingFactor; }
			set { _lastSmoothingFactor = value; }
		}

		public int Loft
		{
			get;
			private set;
		}

		public bool LoftFinished
		{
			get;
			private set;
		}

		public bool LoadDateEnteredDefault
		{
			get { return _loadDateEnteredDefault; }
			set { _loadDateEnteredDefault = value; }
		}

		/// <summary>
		/// Reads the number of exterior walls entered by the user.
		/// </summary>
		public int NumberOfWalls
		{
			get;
			private set;
		}

		public bool Unfinished
		{
			get;
			private set;
		}

		public double Perimeter
		{
			get;
			private set;
		}

		public double PrimaryOccupancyACVSubTotal
		{
			get;
			private set;
		}

		public double PrimaryOccupancySubTotal
		{
			get;
			private set;
		}

		public double Profile
		{
			get;
			private set;
		}

		public bool PromptForQuality
		{
			get { return _promptForQuality; }
			set { _promptForQuality = value; }
		}

		public string PurposeOrUse
		{
			get { return _purposeOrUse; }
		}

		public string PurposeOrUseDesc
		{
			get { return _purposeOrUseDesc; }
			set { _purposeOrUseDesc = value; }
		}

		public virtual int QualityQuestionSection
		{
			// -1 is the base value meaning no section. Subclasses that have a quality question
			// section override it. GetUISectionSeen returns false for -1.
			get { return -1; }
		}

		public bool RecalculateForNewQuality
		{
			get { return _recalculateForNewQuality; }
			set { _recalculateForNewQuality = value; }
		}

		public double RoofingSquareFeet
		{
			get { return _roofingSquareFeet; }

			set
			{
				if (value != _roofingSquareFeet)
				{
					_roofingSquareFeet = value;
					CommunicationInstance.Changed();
				}
			}
		}

		public static XVValues RoomTypeIHValues
		{
			// Static, so every XVData instance shares one set of room-type values.
			get { return XVData._roomTypeIHValues; }
		}

		public XTSettingsDoc Settings
		{
			get;
			private set;
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Tracks whether or not there are values in the structural
		/// option questions.
		/// </summary>
		/// ------------------------------------------------------------------
		public bool StructuralOptionsDefaultsApplied
		{
			get;
			private set;
		}

		public bool StructureDefaultsApplied
		{
			get;
			private set;
		}

		/// <summary>
		/// This is the whole enchilada -- the total structure's square footage.
		/// </summary>
		public double TotalSF
		{
			get;
			private set;
		}

		/// <summary>
		/// The primary occupancy square footage. This number may be edited
		/// by the user.
		/// </summary>
		public double PrimaryOccupancySF
		{
			get;
			private set;
		}

		/// <summary>
		/// Set TRUE if the user manually changes the primary occupancy square
		/// footage value.
		/// </summary>
		public bool PrimaryOccupancySFEdited
		{
			get { return _primaryOccupancySFEdited; }
			set { _primaryOccupancySFEdited = value; }
		}

		/// <summary>
		/// The container portion of the primary occupancy square footage.
		/// This value is calculated, and cannot be edited by the user.
		/// </summary>
		public int PrimaryOccupancyContainerSF
		{
			get;
			private set;
		}

		public bool PrimaryOccupancyContainerSFEdited
		{
			get { return _primaryOccupancyContainerSFEdited; }
			set { _primaryOccupancyContainerSFEdited = value; }
		}

		public virtual int SlopeQuestionSection
		{
			get { return -1; }
		}

		public virtual int FoundationShapeQuestionSection
		{
			get { return -1; }
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// This value should only be implemented by ExteriorVue at this
		/// time. It should be overridden in the ExteriorVue subclass to
		/// return the question section where story heights for struct 
		/// var- floors are entered. In this section, there should be two
		/// question with a tag of 'FLOORS':  the store heights, and one
		/// corresponding number of floors.
		/// </summary>
		/// ------------------------------------------------------------------
		public virtual int StructVarStoryHeight
		{
			get { return -1; }
		}
		public XVValues StandardRoomSizeValues
		{
			get { return _roomSizeValues; }
		}

		[NotNull]
		public XVRoomsDoc XVRooms
		{
			get
			{
				// Created lazily on first access with this object as its owner. Every later read
				// returns the same instance, so the getter never returns null.
				if (_pXVRooms == null)
				{
					_pXVRooms = new XVRoomsDoc(this);
				}
				return _pXVRooms;
			}
		}
		
		public int YearBuilt
		{
			get;
			private set;
		}

		public int AdditionalMoldings
		{
			get;
			private set;
		}

		public int AvgStoryHeight
		{
			get;
			private set;
		}

		public int UserDefinedTotalSF
		{
			get;
			private set;
		}

		public double QualityPoints
		{
			get { return _qualityPoints; }
			set { _qualityPoints = value; }
		}

		public double RoomQualityPoints
		{
			get { return _roomQualityPoints; }
			set { _roomQualityPoints = value; }
		}

		public bool ShouldCalculateQualityPoints
		{
			get { return _shouldCalculateQualityPoints; }
			set { _shouldCalculateQualityPoints = value; }
		}

		public bool OldHomeHasHardwood
		{
			get { return _oldHomeHasHardwood; }
			set { _oldHomeHasHardwood = value; }
		}

		public bool OldHomeHasWoodSiding
		{
			get { return _oldHomeHasWoodSiding; }
			set { _oldHomeHasWoodSiding = value; }
		}

		public bool IsHistoricalHome
		{
			get { return _isHistoricalHome; }
			set { _isHistoricalHome = value; }
		}

		public bool PromptForNewVersionCalculations
		{
			get { return _promptForNewVersionCalculations; }
			set { _promptForNewVersionCalculations = value; }
		}

		/// <summary>
		/// Returns a string equal to either an A, B, C, or U.
		/// </summary>
		public string Quality
		{
			get { return _quality; }
		}
		
		public string QualityDesc
		{
			get { return _qualityDesc; }
			set { _qualityDesc = value; }
		}

		[NotNull]
		public EstData EstData
		{
			get;
			private set;
		}
		
		public virtual XVValues RoomVars
		{
			get
			{
				// A zero-length array serves as both the first and second argument, with a count
				// of 0. Each read builds a new empty XVValues unless a subclass overrides this.
				string[] dummy					= new string[0];
				XVValues roomVars				= new XVValues(dummy, dummy, 0);
				return roomVars;
			}
		}

		protected Communication CommunicationInstance
		{
			// Target of every Changed() call made by the notifying setters.
			get { return _pComm; }
		}
		
		protected double DepreciationAge
		{
			get { return _depreciationAge; }
			set { _depreciationAge = value; }
		}

		protected int DepreciationType
		{
			get { return _depreciationType; }
			set { _depreciationType = value; }
		}

		protected double DepreciationAmount
		{
			get { return _depreciationAmount; }
			set { _depreciationAmount = value; }
		}

		protected bool IsAuxiliaryStructures
		{
			get { return _isAuxiliaryStructures; }
			set { _isAuxiliaryStructures = value; }
		}

		protected string ItemHierBranch
		{
			get { return _itemHierBranch; }
		}

		protected XTSettingsDoc OrigSettings
		{
			get;
			private set;
		}

		#region Calcuation Data Members

		protected int ClimateCode
		{
			get { return _climateCode; }
		}

		protected string SeismicZone
		{
			get { return _seismicZone; }
		}

		protected int Accessibility
		{
			get { return _accessibility; }
		}

		protected int Supervision
		{
			get { return _supervision; }
		}

		protected int FinishIndicator
		{
			get { return _finishIndicator; }
		}

		#endregion

		public bool ZipCodeProcessed
		{
			get { return _zipCodeProcessed; }
			set { _zipCodeProcessed = value; }
		}

		public bool ZipCodeWarningHasBeenShown
		{
			get { return _zipCodeWarningHasBeenShown; }
			set { _zipCodeWarningHasBeenShown = value; }
		}

		/// <summary>
		/// Tracks whether or not the user has edited structural variables
		/// that RoofVue requires as input.  It prevents the defaults from
		/// being populated over the user's changed values.
		/// </summary>
		protected BitArray StructVarsEdited
		{
			// Read and replaced as a whole BitArray. Code that writes single bits needs a non-null
			// array assigned first.
			get { return _structVarsEdited; }
			set { _structVarsEdited = value; }
		}
		/// ------------------------------------------------------------------
		/// <summary>
		/// Values for garage sub-type
		/// </summary>
		/// ------------------------------------------------------------------
		public XVValues GarageSubTypeValues
		{
			get { return _garageSubTypeValues; }
		}

		public XVValues DeckShapeValues
		{
			get { return _deckShapeValues; }
		}

		protected bool UseIncludesArchFees
		{
			get
			{
				// Only valid for the EldaVio build; other builds throw so this flag is never
				// read where it was not set.
				if (!BuildType.IsEldaVio)
					throw new InvalidOperationException("");

				return _useArchFees;
			}
		}

		protected bool UseIncludesProfit
		{
			get
			{
				// Same build guard as UseIncludesArchFees: any build other than EldaVio throws
				// InvalidOperationException instead of returning the flag.
				if (!BuildType.IsEldaVio)
					throw new InvalidOperationException("");

				return _useProfit;
			}
		}

		public double NadaRCV_MH
		{
			get { return _nadaRCV_MH; }
			set { _nadaRCV_MH = value; }
		}

		public double NadaACV_MH
		{
			get { return _nadaACV_MH; }
			set { _nadaACV_MH = value; }
		}

		public double NadaRCV_AddFeat
		{
			get { return _nadaRCV_AddFeat; }
			set { _nadaRCV_AddFeat = value; }
		}

		public double NadaACV_AddFeat
		{
			get { return _nadaACV_AddFeat; }
			set { _nadaACV_AddFeat = value; }
		}

		public IXm8Tables Xm8Tables
		{
			get {
				// EldaVio builds have no Ixrerio tables or state, so these return null and callers
				// must check for that.
				if (BuildType.IsEldaVio)
					return null;
				// In other builds the value comes straight from EstData, which is marked NotNull.
				return EstData.Xm8Tables;
			}
		}

		public IXm8State Xm8State
		{
			get {
				if (BuildType.IsEldaVio)
					return null;
				return EstData.Xm8State;
			}
		}

		public string ProfileCode
		{
			get {
				// Returns an empty profile code in EldaVio builds instead of dereferencing the
				// null Xm8State.
				if (BuildType.IsEldaVio)
					return "";
				// Outside EldaVio builds this dereferences Xm8State, which here returns
				// EstData.Xm8State.
				return Xm8State.ProfileCode;
			}
		}

		public double ExteriorWallFinishCalculated
		{
			get;
			private set;
		}

		public string FinalCalcResults
		{
			get { return _finalCalcResults; }
		}

		public bool FinalNeedsRefresh
		{
			get { return _finalNeedsRefresh; }
		}

		public double FinalValuation
		{
			get { return _finalValuation; }
		}

		public double FinalACVValuation
		{
			get { return _finalACVValuation; }
		}

		public double DebrisRemovalVal
		{
			get { return _debrisRemovalVal; }
		}

		#region Question Sections
		/// <summary>
		/// All section properties in this region return -1 in the base class, meaning the section
		/// does not exist. A subclass overrides only the sections it defines.
		/// </summary>
		public virtual int PSection
		{
			get { return -1; }
		}
		public virtual int PUSection
		{
			get { return -1; }
		}
		public virtual int FSection
		{
			get { return -1; }
		}
		public virtual int TCSection
		{
			get { return -1; }
		} 
		#region Override use cautiously
		public virtual string TCSectionTag
		{
			// Base value is an empty string, unlike the integer sections that use -1.
			get { return string.Empty; }
		}
		#endregion
		public virtual int EWFSection
		{
			get { return -1; }
		}
		public virtual int EWTSection
		{
			get { return -1; }
		}
		public virtual int IWSSection
		{
			get { return -1; }
		}
		public virtual int ROSection
		{
			get { return -1; }
		}
		public virtual int RFSSection
		{
			get { return -1; }
		}
		public virtual int RCSection
		{
			get { return -1; }
		}
		public virtual int ROSSection
		{
			get { return -1; }
		}
		public virtual int FSSection
		{
			get { return -1; }
		}
		public virtual int CSFSection
		{
			get { return -1; }
		}
		public virtual int STFSection
		{
			get { return -1; }
		}
		public virtual int FESection
		{
			get { return -1; }
		}
		public virtual int HASection
		{
			get { return -1; }
		}
		public virtual int HCSection
		{
			get { return -1; }
		}
		public virtual int ACSection
		{
			get { return -1; }
		}
		public virtual int FPSection
		{
			get { return -1; }
		}
		public virtual int FMSection
		{
			get { return -1; }
		}
		public virtual int WDSection
		{
			get { return -1; }
		}
		public virtual int ESOSection
		{
			get { return -1; }
		}
		public virtual int HCPSection
		{
			get { return -1; }
		}
		public virtual int GBLSection
		{
			get { return -1; }
		}
		public virtual int USSection
		{
			get { return -1; }
		}
		public virtual int KITSection
		{
			get { return -1; }
		}
		public virtual int BTHSection
		{
			get { return -1; }
		}
		public virtual int BELRINEXSection
		{
			get { return -1; }
		}
		public virtual int CCSection
		{
			get { return -1; }
		}
		#endregion
		
		public bool IsAgricultural
		{
			get { return _isAgricultural; }
			set { _isAgricultural = value; }
		}

		public bool IsCommercial
		{
			get { return _isCommercial; }
			set { _isCommercial = value; }
		}
		
		public bool IsCondoAB
		{
			get { return _isCondoAB; }
			set { _isCondoAB = value; }
		}
		
		public bool IsCondoBWI
		{
			get { return _isCondoBWI; }
			set { _isCondoBWI = value; }
		}
		
		public bool IsManHome
		{
			get { return _isManHome; }
			set { _isManHome = value; }
		}

		public bool IsResidential
		{
			get { return _isResidential; }
			set { _isResidential = value; }
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Shows an error box .
		/// </summary>
		/// ------------------------------------------------------------------
		public void OnShowErrorBox(string msg)
		{
			// Does nothing when no handler is attached, so calculation code can report errors
			// without knowing whether a UI is present.
			if (ShowErrorBox != null)
				ShowErrorBox(msg);
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Displays the calculation progress window.
		/// </summary>
		/// ------------------------------------------------------------------
		public void OnCalcProgressOpen()
		{
			if (CalcProgressOpen != null)
				CalcProgressOpen();
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Sets the title text in the calculation progress window.
		/// </summary>
		/// ------------------------------------------------------------------
		public void OnCalcProgressSetTitleText(string msg)
		{
			if (CalcProgressSetTitleText != null)
				CalcProgressSetTitleText(msg);
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Sets the 1st line of text in the calculation progress window.
		/// </summary>
		/// ------------------------------------------------------------------
		public void OnCalcProgressSetLine1Text(string msg)
		{
			if (CalcProgressSetLine1Text != null)
				CalcProgressSetLine1Text(msg);
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Sets the 2nd line of text in the calculation progress window.
		/// </summary>
		/// ------------------------------------------------------------------
		public void OnCalcProgressSetLine2Text(string msg)
		{
			if (CalcProgressSetLine2Text != null)
				CalcProgressSetLine2Text(msg);
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Closes the calculation progress window.
		/// </summary>
		/// ------------------------------------------------------------------
		public void OnCalcProgressClose()
		{
			if (CalcProgressClose != null)
				CalcProgressClose();
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Opens the settings change conflict form (used when loading a file).
		/// </summary>
		/// ------------------------------------------------------------------
		public bool OnShowSettingsChangeForm(
			string projCode, string msg, out bool update)
		{
			// The subscribed handler decides both the return value and the update flag.
			if (ShowSettingsChangeForm != null)
				return ShowSettingsChangeForm(projCode, msg, out update);

			// With no subscriber, update is set to false and false is returned. C# requires the
			// out parameter to be assigned on this path too.
			update = false;
			return false;
		}

		public virtual bool InitializeRoom(
			[NotNull] XVRoomDoc pRoom, bool thruDefaultAdd)
		{
			// Every room starts at quality "U", and its quality points are read from the room for
			// that same tag so the two values match.
			pRoom.RoomQuality				= "U";
			pRoom.RoomQualityPoints			= pRoom.GetRoomQualityPointsFromTag(
				"U");
			// Writing 1 under TAG_XV_INITIALIZED marks the room as initialized. The base version
			// does not read thruDefaultAdd and always returns true.
			pRoom.PutVarS32(TAG_XV_INITIALIZED, 1);

			return true;
		}
		
		public virtual bool InitializeRoom([NotNull] XVRoomDoc pRoom)
		{
			// Forwards with thruDefaultAdd set to false, so callers of this overload get the
			// initialization used for rooms that were not added through a default add.
			return InitializeRoom(pRoom, false);
		}

		/// <summary>
		/// This is used to deal with the policy that all rooms are placed in
		/// SoldeFen regardless of whether their square footage is zero or
		/// not.
		/// </summary>
		public virtual bool InitializeRoom(
			XVRoomDoc pRoom, bool thruDefaultAdd,
			bool fillInputDataBlocks, bool resetCachedRoomInputData)
		{
			// The base class reports false for this overload. Only a subclass override initializes
			// rooms through it.
			return false;
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Decides and populates the structural variables.
		/// </summary>
		/// ------------------------------------------------------------------
		public virtual void GetCalculationInputData(
			[NotNull] ABSymbolTree3Doc inputData)
		{
			// inputData is emptied before XpertVars is assigned, so answers left from an earlier
			// call do not mix with the current estimate's values.
			inputData.Empty();
			inputData.Assign(EstData.Info.XpertVars);
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Gets the compressed blob for saving.
		/// </summary>
		/// <param name="blob"></param>
		/// ------------------------------------------------------------------
		public bool GetCompressedXMLBlob(out byte[] blob)
		{
			// Returns whatever EstData.Save reports. The blob is produced by Save with its second
			// argument set to true.
			bool rcs = EstData.Save(out blob, true);
			return rcs;
		}

		/// <summary>
		/// The total square footage of any concrete slabs present
		/// at the structure (both auxiliary and main).
		/// </summary>
		public double ConcreteSlabSF
		{
			get { return _concreteSlabSF; }
			set {
				// Same change rule as the other notifying setters: only a different value calls
				// Changed().
				if (value != _concreteSlabSF)
				{
					_concreteSlabSF = value;
					CommunicationInstance.Changed();
				}
			}
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Gets an array of data blocks by way of the IHDatabase object.
		/// </summary>
		/// <param name="hierPath"></param>
		/// <param name="dataBlocks"></param>
		/// <param name="pInputData"></param>
		/// <returns></returns>
		/// ------------------------------------------------------------------
		public bool GetConditionalDataBlocks(
			[NotNull] List<string> hierPath, IHBlockArray dataBlocks,
			ABSymbolTree3Doc pInputData)
		{
			// The path is built as ELDAVIO, then the branch, then the hierPath entries joined by
			// backslashes. For example, branch B and hierPath ["X","Y"] give "ELDAVIO\B\X\Y", with
			// no trailing separator until a node is found.
			string path;
			// Auxiliary structures read from their own item hierarchy branch instead of the
			// structure's branch; both live under the ELDAVIO root.
			if (!IsAuxiliaryStructures)
				path = "ELDAVIO\\" + _itemHierBranch + "\\";
			else
				path = "ELDAVIO\\" +
					AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH + "\\";

			// The hierarchy database is opened for the current ProfileCode on every call.
			ItemHierarchy dbItemHier	= ItemHierarchy.
				OpenCurrentProfileDatabase(ProfileCode);

			// adjust structure portion of path
			for (int i = 0, size = hierPath.Count; i < size; i++)
			{
				path					+= hierPath[i];
				// The separator goes only between entries, so the last entry does not end in a
				// backslash. If hierPath is empty, the path ends with the backslash from the
				// branch prefix.
				if (i + 1 < size)
					path				+= "\\";
			}

			// look for the IH
			IHBaseDoc child;
			if (dbItemHier.FindPath(path, out child))
			{
				// Once the node is found, a trailing backslash is added so the recursive overload
				// can append child names directly. The overload is called with an empty string,
				// 100 and true.
				path				+= "\\";
				GetConditionalDataBlocks(
					path, child, dataBlocks, pInputData, "", 100, true);
			}
			else
			{
				// if path does not exist, check the path exists
				// with a /VERSION- tag appended
				string cleanedPath;
				// The versioned path found here, with a trailing separator, is passed to the
				// recursive lookup below, so it matches the child node found under it.
				if (PathHasVersionConditional(dbItemHier, path, out cleanedPath,
					out child)
				)
				{
					path				= cleanedPath + "\\";
					GetConditionalDataBlocks(path, child, dataBlocks,
						pInputData, "", 100, true);
				}
				else
				{
					// If neither the plain path nor any versioned form exists, the error box shows
					// the plain path and the method returns false without adding blocks.
					OnShowErrorBox(
						XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(path));
					return false;
				}
			}

			return true;
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Overloaded to allow for a null InputData object.
		/// </summary>
		/// <param name="hierPath"></param>
		/// <param name="dataBlocks"></param>
		/// <returns></returns>
		/// ------------------------------------------------------------------
		public bool GetConditionalDataBlocks(
			[NotNull] List<string> hierPath, IHBlockArray dataBlocks)
		{
			// Passes null input data to the three-argument overload, which hands it on unchanged
			// to the recursive lookup.
			return GetConditionalDataBlocks(hierPath, dataBlocks, null);
		}

		private static bool PathHasVersionConditional(
			[NotNull] ItemHierarchy hierarchy, [NotNull] string origPath,
			out string newPath, out IHBaseDoc child)
		{
			// Splitting on backslashes turns "ELDAVIO\B\X" into three tokens. A path ending in a
			// backslash also gives a final empty token.
			string[] tokens					= origPath.Split('\\');
			int tokenCount					= tokens.Length;

			// create an array to modify
			List<string> pathArray			= new List<string>();
			for (int i = 0; i < tokenCount; i++)
			{
				pathArray.Add(tokens[i]);
			}

			// insert a /VERSION- before each index, and try the path
			for (int i = pathArray.Count, offset = 0; offset < i; offset++)
			{
				// Insert and the RemoveAt below are paired, so the list goes back to the original
				// tokens before the next position is tried.
				pathArray.Insert(offset, VERSION_IXRERIO_ITEM_HIER_BRANCH);
				newPath					= String.Join("\\", pathArray.ToArray());
				if (hierarchy.FindPath(newPath, out child))
					return true;
				pathArray.RemoveAt(offset);
			}

			// Both out parameters are assigned on failure, as C# requires. The caller then takes
			// its error branch.
			newPath							= "";
			child							= null;
			return false;
		}

		public double GetCostBreakdown(string group)
		{
			// The breakdown is read from the estimate's XpertVars, not from any separate input
			// tree.
			ABSymbolTree3Doc pXpertVars		= EstData.Info.XpertVars;
			ABPairSet anyHipPair			=
				GetStandardFilter();
			// This pair is queried under TAG_COST_BD starting at the standard filter's start pair
			// with index 1, and queried again after the group query.
			ABPair qryXDataPackTotalMap		=
				new ABPair(TAG_COST_BD, (double)0);

			pXpertVars.GetIndexedAnswer(anyHipPair.StartPair, 1,
				qryXDataPackTotalMap);

			// The group filter is a new set built from the standard filter with a TAG_COST_BD pair
			// for the requested group added at its tail. The handler is then set to the head and
			// the working handler is reset before querying.
			ABPairSet qrySubSecFilter		= new ABPairSet(anyHipPair);
			ABPair secTitle					= new ABPair(TAG_COST_BD, group);
			qrySubSecFilter.AddPairToTail(secTitle);
			qrySubSecFilter.HandlerPair		= qrySubSecFilter.Head;
			qrySubSecFilter.ResetWorkingHandler();

			// The amount pair starts at 0.0, and its answer is the value returned. A group with no
			// TAG_AMOUNT answer gives whatever GetAnswer leaves in the pair.
			ABPair qryRcvLossMatPair		=
				new ABPair(TAG_AMOUNT, (double)0);
			pXpertVars.GetAnswer(qrySubSecFilter, qryRcvLossMatPair);

			// This second, indexed query writes into the cost breakdown pair, so the value
			// returned is the one left by the group-filtered query above.
			pXpertVars.GetIndexedAnswer(anyHipPair, 1, qryXDataPackTotalMap);
			ABAnswer answer					= qryRcvLossMatPair.Answer;
			double theAmount				= answer.GetDouble();
			return theAmount;
		}

		public List<string> GetCountTagsArray(int questionSection)
		{
			List<string> array				= new List<string>();

			// Questions are read with the second argument true. The tags come back in the order
			// the questions are stored.
			Questions questions				=
				GetQuestions(questionSection, true);

			ABPairSet sectionFilter			= new ABPairSet();
			int count						= questions.Count;
			CreateSectionFilter(
				sectionFilter, GetQuestionSectionTag(questionSection));

			for (int i = 0; i < count; i++)
			{
				Question pQuestion			= questions[i];
				string type					= pQuestion.Type;
				// Only questions whose type is exactly "COUNT" or "SQFT" contribute their tag. The
				// comparison is case-sensitive, so "count" would be skipped.
				if ((type == "COUNT") || (type == "SQFT")) {

					string tag				= pQuestion.Tag;
					array.Add(tag);
				}
			}
			return array;
		}

		public virtual double NumberOfStories
		{
			get { return -1; }
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Gets the length.
		/// </summary>
		/// ------------------------------------------------------------------
		public virtual int Length
		{
			get { return -1; }
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Gets the width.
		/// </summary>
		/// ------------------------------------------------------------------
		public virtual int Width
		{
			get { return -1; }
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Gets the diameter for the structure.
		/// </summary>
		/// ------------------------------------------------------------------
		public virtual int Diameter
		{
			get { return -1; }
		}

		/// ------------------------------------------------------------------
		/// <summary>
		/// Gets the height.
		/// </summary>
		/// ------------------------------------------------------------------
		public virtual int Height
		{
			get { return -1; }
		}

		/// <summary>
		/// Returns the number of bushels a structure can hold.
		/// </summary>
		public virtual int BushelCapacity
		{
			get { return -1; }
		}

		public void GetTotalSFIncludingSecondaryOccupancies(
			[NotNull] XVSecondaryOccupanciesDoc secondaryOccupancies,
			ref double totalSF)
		{
			// One occupancy document is reused as the cursor: GetNext receives it as both the
			// current item and the output, so it is overwritten on each step.
			XVSecondaryOccupancyDoc secondaryOccupancy 	=
				new XVSecondaryOccupancyDoc();
			if (secondaryOccupancies.GetFirst(secondaryOccupancy)) {

				do {
					XVSecondaryOccupanciesDoc additionalOccupancies	=
						secondaryOccupancy.AdditionalOccupanciesUses;
					// Nested additional occupancies are added first, depth-first, into the same
					// running total, whatever this occupancy's own SFIsInAddition flag is.
					GetTotalSFIncludingSecondaryOccupancies(
						additionalOccupancies, ref totalSF);

					// Only occupancies flagged SFIsInAddition add to totalSF. Agricultural
					// estimates add CalculatedSF, commercial ones add SF, and any other kind adds
					// 0.
					if (secondaryOccupancy.SFIsInAddition) {

						double occupancySF;
						if (IsAgricultural)
							occupancySF		=
								secondaryOccupancy.CalculatedSF;
						else if (IsCommercial)
							occupancySF		= secondaryOccupancy.SF;
						else
							occupancySF		= 0;
						totalSF				+= occupancySF;
					}
				}
				while (
					secondaryOccupancies.GetNext(
						secondaryOccupancy, secondaryOccupancy));
			}
		}

		public double GetTotalSFAddingSecondaryOccupancies(
			[NotNull] XVSecondaryOccupanciesDoc secondaryOccupancies)
		{
			double totalSF					= 0;
			// The starting total depends on the estimate kind: TotalSF for commercial,
			// PrimaryOccupancySF for agricultural, and 0 otherwise.
			if (IsCommercial)
				totalSF						= TotalSF;
			else if (IsAgricultural)
				totalSF						= PrimaryOccupancySF;

			XVSecondaryOccupancyDoc secondaryOccupancy =
				new XVSecondaryOccupancyDoc();
			if (secondaryOccupancies.GetFirst(secondaryOccupancy)) {

				do {
					// This is the opposite flag from GetTotalSFIncludingSecondaryOccupancies: only
					// occupancies not marked SFIsInAddition are added. Nested additional
					// occupancies are not visited. Example: commercial TotalSF 2000, one occupancy
					// with SF 300 not in addition and another with SF 500 in addition, gives 2300.
					if (secondaryOccupancy.SFIsInAddition == false)
					{
						double occupancySF;
						if (IsAgricultural)
							occupancySF					=
								secondaryOccupancy.CalculatedSF;
						else if (IsCommercial)
							occupancySF					=
								secondaryOccupancy.SF;
						else
							occupancySF					= 0;
						totalSF							+= occupancySF;
					}
				}
				while (
					secondaryOccupancies.GetNext(
						secondaryOccupancy, secondaryOccupancy));
			}

			return totalSF;
		}
		
		public virtual int GetTypeOfConstructionQuestionSection()
		{
			return -1;
		}

		public bool GetUISectionSeen(int uiSection)
		{
			// Out-of-range indices, including the -1 that the base section properties return, give
			// false instead of throwing.
			return
				((uiSection > -1) && (uiSection < _uiSectionsSeen.Count))
					? _uiSectionsSeen[uiSection] : false;
		}

		public double GetValueForQuestionSectionAndExpression(
			string section, [NotNull] string tag)
		{
			ABSymbolTree3Doc pXpertVars		= EstData.Info.XpertVars;
			ABPairSet completeHIPFilter		= new ABPairSet();
			CreateSectionFilter(completeHIPFilter, section);

			// The pair starts at 0.0 and the GetAnswer result is not checked, so a missing answer
			// returns whatever the pair holds after the query.
			ABPair pair						= new ABPair(tag, (double)0);
			pXpertVars.GetAnswer(completeHIPFilter, pair);

			double result					= pair.Answer.GetDouble();
			return result;
		}

		public virtual string DimensionedBy
		{
			get { return ""; }
		}

		#region Get... methods
		public string GetFoundationShape()
		{
			int shapeSection				= FoundationShapeQuestionSection;
			Questions shapes				= GetQuestions(shapeSection);
			ABSymbolTree3Doc xpertVars		= EstData.Info.XpertVars;
			ABPairSet pairs					= new ABPairSet();
			int count						= shapes.Count;
			string sectionTag				= GetQuestionSectionTag(shapeSection);
			CreateSectionFilter(pairs, sectionTag);

			string result					= "";
			// The shape answers act like a choice group. The first question whose integer answer
			// equals 100 is taken as the selected shape, and its tag is returned.
			for (int offset = 0; offset < count; offset++)
			{
				string tag					= shapes[offset].Tag;
				ABPair pair					= new ABPair(tag, 0);
				xpertVars.GetAnswer(pairs, pair);
				int intResult				= pair.Answer.GetInt();
				if (intResult == 100)
				{
					result					= tag;
					break;
				}
			}
			// Returns an empty string when no question in the section is answered with 100.
			return result;
		}

		public static double GetInputDataPoint(
			[NotNull] ABSymbolTree3Doc pInputData, string section,
			[NotNull] string tag)
		{
			ABPairSet hipFilter				= new ABPairSet();
			CreateSectionFilter(hipFilter, section);

			ABPair qryTag					= new ABPair(tag, (double)0);
			bool success					= pInputData.GetAnswer(
				hipFilter, qryTag);
			// Unlike GetValueForQuestionSectionAndExpression, this checks whether GetAnswer
			// succeeded. A missing answer returns 0, which looks the same as a stored 0.
			if (success)
				return qryTag.Answer.GetDouble();

			return 0;
		}

		public double GetSecondaryOccupancyQuestionSectionTotal(
			[NotNull] XVQuestionSectionItemsInfoDoc items)
		{
			XVQuestionSectionItemInfoDoc pSectionItem =
				items.CreateItemInfoDoc();
			double result					= (double)0;
			// Adds up the Percent of every item. For example, 40 and 35 give 75, and an empty
			// collection gives 0. The items doc's GetNext is handed the same item doc as both
			// cursor and output.
			if (items.GetFirst(pSectionItem))
			{
				do {
					double occupancyPercent	= pSectionItem.Percent;
					result					+= occupancyPercent;
				}
				while (items.GetNext(pSectionItem, pSectionItem));
			}
			return result;
		}

		public string GetSlope()
		{
			int slopeSection				= SlopeQuestionSection;
			Questions slopes				= GetQuestions(slopeSection);
			ABSymbolTree3Doc xpertVars		= EstData.Info.XpertVars;
			ABPairSet slopeFilter			= new ABPairSet();
			int count						= slopes.Count;
			string sectionTag				= GetQuestionSectionTag(slopeSection);
			CreateSectionFilter(slopeFilter, sectionTag);

			string style					= "";
			// Same selection rule as GetFoundationShape: the first slope question answered with
			// 100 wins, and its tag is the style returned.
			for (int i = 0; i < count; i++)
			{
				string tag					= slopes[i].Tag;
				ABPair answerPair			= new ABPair(tag, 0);
				xpertVars.GetAnswer(slopeFilter, answerPair);
				int intResult				= answerPair.Answer.GetInt();
				if (intResult == 100)
				{
					style					= tag;
					break;
				}
			}
			// Empty when no slope question is answered with 100.
			return style;
		}
		#endregion
	}
}
