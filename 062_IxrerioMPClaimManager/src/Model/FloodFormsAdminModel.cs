using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// The model class for FloodFormsAdmin
    /// </summary>
    /// <remarks>Contains all of the data of the FloodFormsAdmin estimate.</remarks>
    public class FloodFormsAdminModel : ClaimManagerModel, IInspectionModel
    {
        #region Members

        /// <summary>
        /// Cached list that PerimeterID maps indexes against; it stays empty until
        /// GetSketchLevelNames is called.
        /// </summary>
        private List<String> _sketchLevelNames = new List<String>();
        /// <summary>
        /// Deep copy of the estimate taken at construction and used by Save to detect edits.
        /// </summary>
        private readonly EstimateDoc _origEstData;
        #endregion

        #region Properties

        /// <summary>
        /// Set once from the constructor; tells the view whether validation errors should be
        /// displayed.
        /// </summary>
        public bool ShowErrors { get; private set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new FloodFormsAdminModel from a <see cref="EstData"/> object.
        /// </summary>
        /// <param name="estData">FloodFormsAdmin estimate</param>
        /// <param name="showErrors">Identifies if the model's view will be open in an context where errors should be shown</param>
        public FloodFormsAdminModel( [NotNull] EstData estData, bool showErrors )
            : base( estData )
        {
			// The copy must be taken before any edits through this model, because Save compares
			// the live estimate with it; the argument must be an EstimateDoc or the cast throws.
			_origEstData = new EstimateDoc( (EstimateDoc)estData );
            ShowErrors = showErrors;
        }
        #endregion

        #region Overridden Properties

        /// <summary>
        /// The name of the window
        /// </summary>
        public override string Template
        {
            // Empty template name: flood forms are not tied to a named report template.
            get { return string.Empty; }
        }
        #endregion

        #region FloodForms Properties

        /// <summary>
        /// Identifies if the FloodFormsAdmin tool bar should be enabled.
        /// </summary>
        public bool EnableFloodFormsAdmin
        {
            // Editing is offered only when the estimate is not in a read-only status.
            get { return !EstData.IsReadOnlyStatus(); }
        }

        ///<summary>
        /// Get/Set the doc user flags from the xcUserData
        ///</summary>
        public FloodFlag FloodFormFlags
        {
            // Not cached; every read converts the int stored in XCUserData to the enum.
            get { return (FloodFlag) EstData.Xm8State.XCUserData.FloodFormFlags; }
            // Stored back as an int in XCUserData.
            set { EstData.Xm8State.XCUserData.FloodFormFlags = (int) value; }
        }

        /// <summary>
        /// The building worksheet document
        /// </summary>
        public BuildingWksDoc BuildingInfo
        {
            // These document properties all go through ClaimInfo; assigning one replaces the
            // claim's document rather than copying into it.
            get { return ((ProjectDoc)EstData).ClaimInfo.BuildingWks; }
            set { ((ProjectDoc)EstData).ClaimInfo.BuildingWks = value; }
        }

        /// <summary>
        /// The contents data
        /// </summary>
        public ContentsDoc Contents
        {
            // Contents lives under PreliminaryReport, so replacing PreliminaryReport also changes
            // what this returns.
            get { return PreliminaryReport.Contents; }
            set { PreliminaryReport.Contents = value; }
        }

        /// <summary>
        /// The final report data
        /// </summary>
        public FinalRptDoc FinalReport
        {
            // Reads the final report live from ClaimInfo.
            get {return ((ProjectDoc)EstData).ClaimInfo.FinalRpt;}
            set {((ProjectDoc)EstData).ClaimInfo.FinalRpt = value;}
        }

        /// <summary>
        /// The ICCAdjusterReport data
        /// </summary>
        [NotNull]
        public ICCAdjusterReportDoc ICCAdjusterReport
        {
            // Assigning replaces the claim's ICC adjuster report document.
            get { return ((ProjectDoc)EstData).ClaimInfo.ICCAdjusterReport; }
            set { ((ProjectDoc)EstData).ClaimInfo.ICCAdjusterReport = value; }
        }

        /// <summary>
        /// The preliminary report data
        /// </summary>
        public PreliminaryRptDoc PreliminaryReport
        {
            // Most of the combo box indexes below read and write through this document, so it must
            // be non-null before they are used.
            get {return ((ProjectDoc)EstData).ClaimInfo.PreliminaryRpt;}
            set {((ProjectDoc)EstData).ClaimInfo.PreliminaryRpt = value;}
        }
        /// <summary>
        /// The selected index of the building type combo box
        /// </summary>
        public int BuildingTypeSelectedIndex
        {
            // Converts between a combo box index and the enum, using the enum's default value as
            // the fallback.
            get { return FloodFormUtils.GetIndexFromEnum( PreliminaryReport.Building.Type, default( BuildingTypeEnum ) ); }
            set { PreliminaryReport.Building.Type = FloodFormUtils.GetEnumFromIndex( value, default( BuildingTypeEnum ) ); }
        }

        /// <summary>
        /// The index of the sketch level name in the sketch level names combo box.
        /// </summary>
        public int PerimeterID
        {
            // Index into _sketchLevelNames, so GetSketchLevelNames must run first or there is
            // nothing to map against.
            get { return FloodFormUtils.GetPerimeterIndexFromSketchIDInfo( BuildingInfo, _sketchLevelNames ); }
            // Writes the sketch ID for the chosen index into BuildingInfo, resolved through the
            // cached names list.
            set { FloodFormUtils.SetSketchIDInfoFromPerimeterIndex(BuildingInfo, value, _sketchLevelNames); }
        }        

        /// <summary>
        /// The selected index of the number of stories combo box
        /// </summary>
        public int NumberOfFloorsSelectedIndex
        {
            // Same index-and-enum mapping as the building type, applied to the occupancy floor
            // count.
            get { return FloodFormUtils.GetIndexFromEnum( PreliminaryReport.Occupancy.Floors, default( NumberOfFloorsEnum ) ); }
            set { PreliminaryReport.Occupancy.Floors = FloodFormUtils.GetEnumFromIndex( value, default( NumberOfFloorsEnum ) ); }
        }

        /// <summary>
        /// The selected index of the ownership type combo box
        /// </summary>
        public int OccupancyTypeSelectedIndex
        {
            // Ownership is held in Building.Occupancy as an OccupancyEnum.
            get { return FloodFormUtils.GetIndexFromEnum( PreliminaryReport.Building.Occupancy, default( OccupancyEnum ) ); }
            set { PreliminaryReport.Building.Occupancy = FloodFormUtils.GetEnumFromIndex( value, default( OccupancyEnum ) ); }
        }

        /// <summary>
        /// The selected index of the residency type combo box
        /// </summary>
        public int ResidencyTypeSelectedIndex
        {
            // Residency type goes through the same index-and-enum mapping.
            get { return FloodFormUtils.GetIndexFromEnum( PreliminaryReport.Building.Residency, default( ResidencyEnum ) ); }
            set { PreliminaryReport.Building.Residency = FloodFormUtils.GetEnumFromIndex( value, default( ResidencyEnum ) ); }
        }

        /// <summary>
        /// The selected index of the basement type combo box
        /// </summary>
        public int BasementTypeSelectedIndex
        {
            // Basement type index, mapped through the same helper.
            get { return FloodFormUtils.GetIndexFromEnum( PreliminaryReport.Basement.Type, default( BasementTypeEnum ) ); }
            set { PreliminaryReport.Basement.Type = FloodFormUtils.GetEnumFromIndex( value, default( BasementTypeEnum ) ); }
        }

        /// <summary>
        /// The selected index of the enclosed basement type combo box
        /// </summary>
        public int BasementEnclosureSelectedIndex
        {
            // Basement enclosure uses its own enum but the same mapping.
            get { return FloodFormUtils.GetIndexFromEnum( PreliminaryReport.Basement.Enclosure, default( BasementEnclosureEnum ) ); }
            set { PreliminaryReport.Basement.Enclosure = FloodFormUtils.GetEnumFromIndex( value, default( BasementEnclosureEnum ) ); }
        }

        /// <summary>
        /// The selected index of the under construction combo box
        /// </summary>
        public int UnderConstSelectedIndex
        {
            // Under-construction state uses the same index-and-enum mapping.
            get { return FloodFormUtils.GetIndexFromEnum( PreliminaryReport.Building.UnderConstruction, default( UnderConstructionEnum ) ); }
            set { PreliminaryReport.Building.UnderConstruction = FloodFormUtils.GetEnumFromIndex( value, default( UnderConstructionEnum ) ); }
        }

        /// <summary>
        /// The selected index of the building condition combo box
        /// </summary>
        public int BuildingCondSelectedIndex
        {
            // Building is cast to ConditionsDoc to reach PriorCondition; the cast throws if the
            // document is not a ConditionsDoc.
            get { return FloodFormUtils.GetIndexFromEnum( ((ConditionsDoc)PreliminaryReport.Building).PriorCondition, default( PriorConditionEnum ) ); }
            set { ((ConditionsDoc)PreliminaryReport.Building).PriorCondition = FloodFormUtils.GetEnumFromIndex( value, default( PriorConditionEnum ) ); }
        }

        /// <summary>
        /// The selected index of the contents condition combo box
        /// </summary>
        public int ContentsCondSelectedIndex
        {
            // The same ConditionsDoc cast applies to the contents document.
            get { return FloodFormUtils.GetIndexFromEnum( ((ConditionsDoc)PreliminaryReport.Contents).PriorCondition, default( PriorConditionEnum ) ); }
            set { ((ConditionsDoc)PreliminaryReport.Contents).PriorCondition = FloodFormUtils.GetEnumFromIndex( value, default( PriorConditionEnum ) ); }
        }

        /// <summary>
        /// Flag for the Contents Coverage section at top of Flood Formsforms
        /// </summary>
        public bool Household
        {
            // These coverage flags write through to Contents, which resolves via PreliminaryReport
            // each time.
            get { return Contents.Household; }
            set { Contents.Household = value; }
        }

        /// <summary>
        /// Flag for the Contents Coverage section at top of Flood Formsforms
        /// </summary>
        public bool OtherThanHousehold
        {
            get { return Contents.OtherThanHousehold; }
            set { Contents.OtherThanHousehold = value; }
        }

        /// <summary>
        /// Flag for the Contents Coverage section at top of Flood Formsforms
        /// </summary>
        public bool ContentsBasement
        {
            get { return Contents.Basement; }
            set { Contents.Basement = value; }
        }

        /// <summary>
        /// Flag for the Contents Coverage section at top of Flood Formsforms
        /// </summary>
        public bool FirstFloorAndAbove
        {
            get { return Contents.FirstFloorAndAbove; } 
            set { Contents.FirstFloorAndAbove = value; }
        }

        /// <summary>
        /// Flag for the Contents Coverage section at top of Flood Formsforms
        /// </summary>
        public bool FirstFloor
        {
            get { return Contents.FirstFloor; }
            set { Contents.FirstFloor = value; }
        }

        /// <summary>
        /// Flag for the Contents Coverage section at top of Flood Formsforms
        /// </summary>
        public bool SecondFloorAndAbove
        {
            get { return Contents.SecondFloorAndAbove; }
            set { Contents.SecondFloorAndAbove = value; }
        }

        /// <summary>
        /// Flag for the Contents Coverage section at top of Flood Formsforms
        /// </summary>
        public bool BasementAndFirstFloor
        {
            get { return Contents.BasementAndFirstFloor; }
            set { Contents.BasementAndFirstFloor = value; }
        }

        /// <summary>
        /// A simple flag is either set or not set
        /// </summary>
        public void SaveFloodFormFlags( FloodFlag type, bool setFlag )
        {
            // Sets or clears only the bits in type and leaves the other flood flags untouched,
            // e.g. clearing 0b0100 from 0b0110 gives 0b0010.
            FloodFormFlags = (setFlag) ? (FloodFormFlags | type) : 
                (FloodFormFlags & ~type);
        }
        /// <summary>
        /// Checks if the building type has been set to Mobile Home
        /// </summary>
        /// <returns>True if the building type is Mobile Home</returns>
        public bool IsMobileHome()
        {
            // Compares mapped indexes rather than enum values, so the result follows the same
            // mapping the building type combo box uses.
            return ( FloodFormUtils.GetIndexFromEnum( PreliminaryReport.Building.Type, default( BuildingTypeEnum ) ) == 
                FloodFormUtils.GetIndexFromEnum( BuildingTypeEnum.Mobile, default( BuildingTypeEnum ) ) );
        }

        /// <summary>
        /// Gets the list of sketch names to use to populate sketch level combo box
        /// </summary>
        /// <returns>List of sketch names</returns>
        public List<String> GetSketchLevelNames()
        {
            // Refreshes the cached names that PerimeterID uses, so the combo box and the index
            // mapping see the same list.
            return _sketchLevelNames = FloodFormUtils.GetSketchLevelNames( EstData );
        }

        /// <summary>
        /// Recomputes the building age in years from the final report's construction date.
        /// </summary>
        public void SetBuildingAge()
        {
            // Age is measured against the value produced by new XWDateTime(true) and stored on the
            // building worksheet.
            BuildingInfo.Age = FloodFormUtils.GetAgeInYears( new XWDateTime( true ), FinalReport.DateConstructed );
        }

        /// <summary>
        /// Does nothing when the preliminary report has no building section.
        /// </summary>
        public void SetPreFirm( bool isChecked )
        {
            if ( PreliminaryReport.Building != null )
            { FloodFormUtils.SetPreFirm( isChecked, PreliminaryReport.Building ); }
        }

        /// <summary>
        /// Same null guard as SetPreFirm: without a building section the call is skipped.
        /// </summary>
        public void SetPostFirm(bool isChecked )
        {
            if ( PreliminaryReport.Building != null )
            { FloodFormUtils.SetPostFirm(isChecked, PreliminaryReport.Building); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Checks whether the estimate data has been modified.
        /// </summary>
        /// <returns>False if no modified; True if modified.</returns>
        public bool Save()
        {
            // Despite its name this only reports whether the claim differs from the snapshot taken
            // in the constructor; nothing is written here.
            return WasClaimModified( _origEstData );
        }
        #endregion
    }
}
