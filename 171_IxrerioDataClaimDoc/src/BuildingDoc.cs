/*
 * Exposes a BUILDING element's attributes as typed properties: free-text strings, flags, a date,
 * and four enumerations that lazily built EnumDbUIList instances convert between enum members and
 * stored strings. BuildingDoc derives from ConditionsDoc, declared at the end of the file, which
 * adds a prior-condition attribute also inherited by ContentsDoc. ConditionsDoc converts that
 * attribute with a fresh PriorConditionList on each access. Explicit IBuildingDoc and
 * IConditionsDoc members forward to the public properties, casting enums by numeric value and
 * wrapping FirmDate between System.DateTime and XWDateTime. Every property reads and writes only
 * its own attribute, so related values such as PreFirm, PostFirm and FirmDate are stored
 * independently.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
  [ClassCertified( NoMonetaryCalculations=true )]
  public class BuildingDoc :ConditionsDoc, Jalterel.Core.Project.ClaimDoc.IBuildingDoc
  {
    /// <summary>
    /// Reading through the interface returns FirmDate's DateTime, while writing wraps the value in
    /// a new XWDateTime with SaveFormat.Date, so a date set through the interface is always saved
    /// with that format.
    /// </summary>
    System.DateTime Jalterel.Core.Project.ClaimDoc.IBuildingDoc.FirmDate { get { return FirmDate.DateTime; } set { FirmDate = new XWDateTime(value, SaveFormat.Date); } }
    /// <summary>
    /// These casts go by underlying numeric value, so each local enum must keep the same numbers as
    /// its Jalterel.Core.Project counterpart, member for member.
    /// </summary>
    Jalterel.Core.Project.OccupancyEnum Jalterel.Core.Project.ClaimDoc.IBuildingDoc.Occupancy { get { return (Jalterel.Core.Project.OccupancyEnum)Occupancy; } set { Occupancy = (OccupancyEnum)value; } }
    Jalterel.Core.Project.ResidencyEnum Jalterel.Core.Project.ClaimDoc.IBuildingDoc.Residency { get { return (Jalterel.Core.Project.ResidencyEnum)Residency; } set { Residency = (ResidencyEnum)value; } }
    Jalterel.Core.Project.BuildingTypeEnum Jalterel.Core.Project.ClaimDoc.IBuildingDoc.Type { get { return (Jalterel.Core.Project.BuildingTypeEnum)Type; } set { Type = (BuildingTypeEnum)value; } }
    Jalterel.Core.Project.UnderConstructionEnum Jalterel.Core.Project.ClaimDoc.IBuildingDoc.UnderConstruction { get { return (Jalterel.Core.Project.UnderConstructionEnum)UnderConstruction; } set { UnderConstruction = (UnderConstructionEnum)value; } }

		/// <summary>
		/// The four lists stay null until their property is first read; after that the built list
		/// is cached here and reused for this instance.
		/// </summary>
		private EnumDbUIList<OccupancyEnum>         _occupancyList      = null;
    private EnumDbUIList<ResidencyEnum>         _residencyList      = null;
    private EnumDbUIList<BuildingTypeEnum>      _buildingTypeList   = null;
    private EnumDbUIList<UnderConstructionEnum> _underConstructionList = null;
    // construction
    public BuildingDoc()                : base( TAG_NAME ) { }
    /// <summary>
    /// The peer form passes only peer to the base constructor, while the parameterless and parent
    /// forms both supply TAG_NAME.
    /// </summary>
    public BuildingDoc( [NotNull] BuildingDoc peer )    : base( peer )   { }
    public BuildingDoc( [NotNull] XactDoc parent )  : base( parent, TAG_NAME ) { }
    // access
    public EnumDbUIList<OccupancyEnum> OccupancyList
    { [SchemaMethod( ExcludeFromSchema=true )]
      get { return _occupancyList == null ?
                      _occupancyList = new EnumDbUIList<OccupancyEnum>( default( OccupancyEnum ), new EnumDbUI<OccupancyEnum>[]  
                                {	new EnumDbUI<OccupancyEnum>( OccupancyEnum.Owner, "Owner", RS.CLMDOC_OWN ),        
                                  new EnumDbUI<OccupancyEnum>( OccupancyEnum.StateGovernment, "State Government Owned", RS.CLMDOC_ST_GOV ),
                                  new EnumDbUI<OccupancyEnum>( OccupancyEnum.Tenant, "Tenant", RS.CLMDOC_TENANT ),
                                  new EnumDbUI<OccupancyEnum>( OccupancyEnum.Unoccupied, "Unoccupied", RS.CLMDOC_UNOCC )} ) :
            _occupancyList; } }
    /// <summary>
    /// Maps Principal, Seasonal and None; as with the other lists, the first constructor argument
    /// is default(ResidencyEnum), the enum's zero value.
    /// </summary>
    public EnumDbUIList<ResidencyEnum> ResidencyList
    { [SchemaMethod( ExcludeFromSchema=true )]
      get { return _residencyList == null ?
                   _residencyList = new EnumDbUIList<ResidencyEnum>( default( ResidencyEnum ), new EnumDbUI<ResidencyEnum>[]  
                            {	new EnumDbUI<ResidencyEnum>( ResidencyEnum.Principal, "Principal", RS.CLMDOC_PRNC ),        
                              new EnumDbUI<ResidencyEnum>( ResidencyEnum.Seasonal, "Seasonal", RS.CLMDOC_SEAS ),
                              new EnumDbUI<ResidencyEnum>( ResidencyEnum.None, "None", RS.CLMDOC_NONE )} ) :
                _residencyList; } }
    /// <summary>
    /// Seven entries, one for each mapped BuildingTypeEnum member, each tied to its own string,
    /// such as "2-4 Family" for TwoToFourFamily.
    /// </summary>
    public EnumDbUIList<BuildingTypeEnum> BuildingTypeList
    { [SchemaMethod( ExcludeFromSchema=true )]
      get { return _buildingTypeList == null ?
                    _buildingTypeList = new EnumDbUIList<BuildingTypeEnum>( default( BuildingTypeEnum ), new EnumDbUI<BuildingTypeEnum>[] 
                                  { new EnumDbUI<BuildingTypeEnum>( BuildingTypeEnum.CondoAssn, "Condo Assn", RS.CLMDOC_CONDO_ASSN ),
                                    new EnumDbUI<BuildingTypeEnum>( BuildingTypeEnum.CondoUnit, "Condo Unit", RS.CLMDOC_CONDO_UNIT ),
                                    new EnumDbUI<BuildingTypeEnum>( BuildingTypeEnum.Mobile, "Mobile Home", RS.CLMDOC_MOBILE ),
                                    new EnumDbUI<BuildingTypeEnum>( BuildingTypeEnum.NonResidential, "Non-residential", RS.CLMDOC_NON_RES ),
                                    new EnumDbUI<BuildingTypeEnum>( BuildingTypeEnum.OtherResidential, "Other Residential", RS.CLMDOC_OTHER_RES ),
                                    new EnumDbUI<BuildingTypeEnum>( BuildingTypeEnum.SingleFamily, "Single Family", RS.CLMDOC_SNG_FAM ),
                                    new EnumDbUI<BuildingTypeEnum>( BuildingTypeEnum.TwoToFourFamily, "2-4 Family", RS.CLMDOC_MULT_FAM )} ) :
                   _buildingTypeList; } }
    /// <summary>
    /// Improvement, New and No are the three mapped values; like its siblings, the list is built
    /// with a conditional assignment that both stores and returns the new instance on the first
    /// read.
    /// </summary>
    public EnumDbUIList<UnderConstructionEnum> UnderConstructionList
    { [SchemaMethod( ExcludeFromSchema=true )]
      get { return _underConstructionList == null ?
                   _underConstructionList = new EnumDbUIList<UnderConstructionEnum>( default( UnderConstructionEnum ), new EnumDbUI<UnderConstructionEnum>[] 
                                   { new EnumDbUI<UnderConstructionEnum>( UnderConstructionEnum.Improvement, "Improvement in progress", RS.CLMDOC_IMPR_PROG ),
																		 new EnumDbUI<UnderConstructionEnum>( UnderConstructionEnum.New, "New building", RS.CLMDOC_NEW_BLDG ),
																		 new EnumDbUI<UnderConstructionEnum>( UnderConstructionEnum.No, "No", RS.CLMDOC_N ) } ) :
                  _underConstructionList; } }
    // make
    [NotNull]
    public string Make
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadString( ATTR_MAKE ); }
      // The setter passes value straight to Write with no conversion, as do the other string
      // attributes Model, SerialNo and SourceOfVerification.
      set { Write( ATTR_MAKE, value ); } }
    // model
    [NotNull]
    public string Model
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadString( ATTR_MODEL ); }
      set { Write( ATTR_MODEL, value ); } }
    // occupancy
    public OccupancyEnum Occupancy
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return OccupancyList.GetEnumValue( ReadString( ATTR_OCCUPANCY ) ); }
      // Occupancy stores the string OccupancyList gives for the member, not its number, and
      // converts back through the same list on read; Residency, Type and UnderConstruction follow
      // this pattern with their own lists.
      set { Write( ATTR_OCCUPANCY, OccupancyList.GetDbValue( value ) ); } }
    // residency
    public ResidencyEnum Residency
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ResidencyList.GetEnumValue( ReadString( ATTR_RESIDENCY ) ); }
      set { Write( ATTR_RESIDENCY, ResidencyList.GetDbValue( value ) ); } }
    // serial no
    [NotNull]
    public string SerialNo
    {	[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadString( ATTR_SERIAL );	}
	set { Write( ATTR_SERIAL, value );	} }
    // source
    [NotNull]
    public string SourceOfVerification
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadString( ATTR_SOURCE ); }
      // The property SourceOfVerification is stored under the shorter attribute name source.
      set { Write( ATTR_SOURCE, value ); } }
    // title verified
    public bool TitleVerified
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_VERIFIED ); }
	// TitleVerified is kept under the attribute verified and is independent of
	// SourceOfVerification; setting one leaves the other unchanged.
	set { Write( ATTR_VERIFIED, value ); } }
    // building type
    public BuildingTypeEnum Type
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return BuildingTypeList.GetEnumValue( ReadString( ATTR_TYPE ) ); }
      // The attribute name type is also used by BasementDoc and ContentsDoc, but here the value is
      // converted through BuildingTypeList, so its stored strings come from the seven entries
      // listed there.
      set { Write( ATTR_TYPE, BuildingTypeList.GetDbValue( value ) ); } }
    // under construction
    public UnderConstructionEnum UnderConstruction
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return UnderConstructionList.GetEnumValue( ReadString( ATTR_CONSTRUCT ) ); }
      // Stored under the attribute underConstruction and converted through UnderConstructionList.
      set { Write( ATTR_CONSTRUCT, UnderConstructionList.GetDbValue( value ) ); } }
    // firmdate
    [NotNull]
    public XWDateTime FirmDate
    {	[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_date, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadDate( ATTR_FIRM_DATE ); }	
		// FirmDate uses ReadDate and WriteDate rather than the plain read and write calls,
		// matching its type_date schema type; the interface setter above is the path that fixes
		// SaveFormat.Date.
		set { WriteDate( ATTR_FIRM_DATE, value );	} }
    // pre firm
    public bool PreFirm
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_PRE_FIRM ); }
      // PreFirm and PostFirm each write only their own attribute, so setting one does not clear
      // the other or change FirmDate.
      set { Write( ATTR_PRE_FIRM, value ); } }
    // post firm
    public bool PostFirm
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_POST_FIRM ); }
      set { Write( ATTR_POST_FIRM, value ); } }
    // XactDoc
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    // data
    internal static readonly XMLTag TAG_NAME        = XMLTagStrings.GetTag( "BUILDING" );
    /// <summary>
    /// ATTR_CONSTRUCT resolves to underConstruction and ATTR_FIRM_DATE to firmDate, so property
    /// names and stored attribute names do not always match.
    /// </summary>
    internal static readonly XMLTag ATTR_CONSTRUCT  = XMLTagStrings.GetTag( "underConstruction" );
    internal static readonly XMLTag ATTR_MAKE       = XMLTagStrings.GetTag( "make" );
    internal static readonly XMLTag ATTR_MODEL      = XMLTagStrings.GetTag( "model" );
    internal static readonly XMLTag ATTR_OCCUPANCY  = XMLTagStrings.GetTag( "occupancy" );
    internal static readonly XMLTag ATTR_RESIDENCY  = XMLTagStrings.GetTag( "residency" );
    internal static readonly XMLTag ATTR_SERIAL     = XMLTagStrings.GetTag( "serialNo" );
    internal static readonly XMLTag ATTR_SOURCE     = XMLTagStrings.GetTag( "source" );
    internal static readonly XMLTag ATTR_TYPE       = XMLTagStrings.GetTag( "type" );
    internal static readonly XMLTag ATTR_VERIFIED   = XMLTagStrings.GetTag( "verified" );
		internal static readonly XMLTag ATTR_FIRM_DATE  = XMLTagStrings.GetTag( "firmDate" );
		internal static readonly XMLTag ATTR_PRE_FIRM   = XMLTagStrings.GetTag( "preFirm" );
		internal static readonly XMLTag ATTR_POST_FIRM  = XMLTagStrings.GetTag( "postFirm" );
	}

	/// <summary>
	/// Abstract base for documents that carry a prior-condition attribute; BuildingDoc and
	/// ContentsDoc both derive from it and supply their own element tag through the protected
	/// constructors.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations=true )]
  public abstract class ConditionsDoc :XactDoc, Jalterel.Core.Project.ClaimDoc.IConditionsDoc
	{
    /// <summary>
    /// Casts PriorConditionEnum values across to the Jalterel.Core.Project enum by numeric value,
    /// so both enums must keep matching member numbers.
    /// </summary>
    Jalterel.Core.Project.PriorConditionEnum Jalterel.Core.Project.ClaimDoc.IConditionsDoc.PriorCondition { get { return (Jalterel.Core.Project.PriorConditionEnum)PriorCondition; } set { PriorCondition = (PriorConditionEnum)value; } }

    // prior condition
    public PriorConditionEnum PriorCondition
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return new PriorConditionList().GetEnumValue( ReadString( ATTR_CONDITION ) ); }
      // Unlike the cached lists in the derived classes, a new PriorConditionList is built on every
      // get and every set, so each access constructs the four-entry mapping again.
      set { Write( ATTR_CONDITION, new PriorConditionList().GetDbValue( value ) ); } }
    // data
    internal static readonly XMLTag ATTR_CONDITION = XMLTagStrings.GetTag( "condition" );
    // construction
    protected ConditionsDoc( XMLTag tag ) : base( tag ) { }
    /// <summary>
    /// Derived classes pass a tag through the other two constructors; this copy form forwards only
    /// peer.
    /// </summary>
    protected ConditionsDoc( [NotNull] ConditionsDoc peer ) : base( peer ) { }
    protected ConditionsDoc( [NotNull] XactDoc parent, XMLTag tag ) : base( parent, tag ) { }
  }
}
