/*
 * Exposes a CONTENTS element's attributes as typed properties, on top of ConditionsDoc's
 * prior-condition attribute. Location and contents type each appear in two forms. One form is the
 * enums OldLocation and OldType, converted to stored strings through lazily built EnumDbUIList
 * instances. The other is a set of separate boolean flags, one attribute per location or type. No
 * member copies between the two forms, so writing one leaves the other as it was. Explicit
 * IContentsDoc members forward to OldLocation and OldType, casting enums by numeric value.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
  [ClassCertified( NoMonetaryCalculations=true )]
  public class ContentsDoc : ConditionsDoc, Jalterel.Core.Project.ClaimDoc.IContentsDoc
  {
    /// <summary>
    /// Casting by numeric value means ContentsLocationEnum and ContentsTypeEnum must match their
    /// Jalterel.Core.Project counterparts member for member, or values change meaning across the
    /// interface.
    /// </summary>
    Jalterel.Core.Project.ContentsLocationEnum Jalterel.Core.Project.ClaimDoc.IContentsDoc.OldLocation { get { return (Jalterel.Core.Project.ContentsLocationEnum)OldLocation; } set { OldLocation = (ContentsLocationEnum)value; } }
    Jalterel.Core.Project.ContentsTypeEnum Jalterel.Core.Project.ClaimDoc.IContentsDoc.OldType { get { return (Jalterel.Core.Project.ContentsTypeEnum)OldType; } set { OldType = (ContentsTypeEnum)value; } }

		/// <summary>
		/// Both lists stay null until their property is first read, then are cached here for the
		/// life of this instance.
		/// </summary>
		private EnumDbUIList<ContentsLocationEnum> _contentsLocationList = null;
		private EnumDbUIList<ContentsTypeEnum>     _contentsTypeList     = null;
    // construction
    public ContentsDoc()                : base( TAG_NAME ) { }
    /// <summary>
    /// The peer form passes only peer to the base constructor, while the other two pass TAG_NAME.
    /// </summary>
    public ContentsDoc( [NotNull] ContentsDoc peer )    : base( peer )   { }
    public ContentsDoc( [NotNull] XactDoc parent )  : base( parent, TAG_NAME ) { }
    // access
    public EnumDbUIList<ContentsLocationEnum> ContentsLocationList
    { [SchemaMethod( ExcludeFromSchema=true )]
      get { return _contentsLocationList == null ?
                   _contentsLocationList = new EnumDbUIList<ContentsLocationEnum>( default( ContentsLocationEnum ), new EnumDbUI<ContentsLocationEnum>[] 
                                   { new EnumDbUI<ContentsLocationEnum>( ContentsLocationEnum.Basement, "basement", RS.CLMDOC_BMT ),
                                     new EnumDbUI<ContentsLocationEnum>( ContentsLocationEnum.BasementAndFirst, "basement and first floor", RS.CLMDOC_BMT_FF ),
                                     new EnumDbUI<ContentsLocationEnum>( ContentsLocationEnum.FirstFloor, "first floor", RS.CLMDOC_FF ),
                                     new EnumDbUI<ContentsLocationEnum>( ContentsLocationEnum.FirstFloorAndAbove, "first floor and above", RS.CLMDOC_FF_UP ),
                                     new EnumDbUI<ContentsLocationEnum>( ContentsLocationEnum.SecondFloorAndAbove, "second floor and above", RS.CLMDOC_SF_UP )} ) :
                 _contentsLocationList; } }
    /// <summary>
    /// Only Household and Other are mapped, the latter paired with "other than household"; the list
    /// is built and cached the same lazy way as ContentsLocationList above.
    /// </summary>
    public EnumDbUIList<ContentsTypeEnum> ContentsTypeList
    { [SchemaMethod( ExcludeFromSchema=true )]
      get { return _contentsTypeList == null ?
                   _contentsTypeList = new EnumDbUIList<ContentsTypeEnum>( default( ContentsTypeEnum ), new EnumDbUI<ContentsTypeEnum>[] 
																		 { new EnumDbUI<ContentsTypeEnum>( ContentsTypeEnum.Household, "household", RS.CLMDOC_HHOLD ),
																		   new EnumDbUI<ContentsTypeEnum>( ContentsTypeEnum.Other, "other than household", RS.CLMDOC_NOT_HHOLD )} ) : 
                _contentsTypeList; } }
		// contents location
		public ContentsLocationEnum OldLocation
		{ [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
		  get { return ContentsLocationList.GetEnumValue( ReadString( ATTR_LOCATION ) ); }
			// OldLocation is stored under the attribute location as the string
			// ContentsLocationList gives for the member, and it is read back through the same
			// list.
			set { Write( ATTR_LOCATION, ContentsLocationList.GetDbValue( value ) ); } }
    // contents type
    public ContentsTypeEnum OldType
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ContentsTypeList.GetEnumValue( ReadString( ATTR_TYPE ) ); }
      // OldType is stored under the attribute type through ContentsTypeList, separately from the
      // Household and OtherThanHousehold flags.
      set { Write( ATTR_TYPE, ContentsTypeList.GetDbValue( value ) ); } }
    // basement
    public bool Basement
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_BASEMENT ); }
      // Basement writes only the basement attribute, and BasementAndFirstFloor has its own
      // attribute, so these flags can overlap freely and never change OldLocation.
      set { Write( ATTR_BASEMENT, value ); } }
    // first floor
    public bool FirstFloor
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_FIRST_FLOOR ); }
      set { Write( ATTR_FIRST_FLOOR, value ); } }
    // base + first
    public bool BasementAndFirstFloor
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_BASEMENT_FIRST ); }
      // BasementAndFirstFloor is stored as basementFirst, a shorter name than the property.
      set { Write( ATTR_BASEMENT_FIRST, value ); } }
    // first floor and above
    public bool FirstFloorAndAbove
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_FIRST_FLOOR_ABOVE ); }
      set { Write( ATTR_FIRST_FLOOR_ABOVE, value ); } }
    // second floor and above
    public bool SecondFloorAndAbove
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_SECOND_FLOOR_ABOVE ); }
      set { Write( ATTR_SECOND_FLOOR_ABOVE, value ); } }
    // household
    public bool Household
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_HOUSEHOLD ); }
      // Household and OtherThanHousehold mirror the two ContentsTypeList members as separate
      // booleans, and nothing here prevents both from being set at once.
      set { Write( ATTR_HOUSEHOLD, value ); } }
    // other than household
    public bool OtherThanHousehold
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return ReadBool( ATTR_OTHER_THAN_HOUSEHOLD ); }
      set { Write( ATTR_OTHER_THAN_HOUSEHOLD, value ); } }
    // XactDoc
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    // data
    internal static readonly XMLTag TAG_NAME                = XMLTagStrings.GetTag( "CONTENTS" );
    /// <summary>
    /// Each name is resolved once by XMLTagStrings.GetTag during static initialization; the flag
    /// attributes use camel-case names, such as basementFirst and firstFloorAbove, that differ from
    /// the strings in the location list.
    /// </summary>
    internal static readonly XMLTag ATTR_LOCATION           = XMLTagStrings.GetTag( "location" );
    internal static readonly XMLTag ATTR_TYPE               = XMLTagStrings.GetTag( "type" );
    internal static readonly XMLTag ATTR_BASEMENT           = XMLTagStrings.GetTag( "basement" );
    internal static readonly XMLTag ATTR_BASEMENT_FIRST     = XMLTagStrings.GetTag( "basementFirst" );
    internal static readonly XMLTag ATTR_FIRST_FLOOR        = XMLTagStrings.GetTag( "firstFloor" );
    internal static readonly XMLTag ATTR_FIRST_FLOOR_ABOVE  = XMLTagStrings.GetTag( "firstFloorAbove" );
    internal static readonly XMLTag ATTR_SECOND_FLOOR_ABOVE = XMLTagStrings.GetTag( "secondFloorAbove" );
    internal static readonly XMLTag ATTR_HOUSEHOLD          = XMLTagStrings.GetTag( "household" );
    internal static readonly XMLTag ATTR_OTHER_THAN_HOUSEHOLD=XMLTagStrings.GetTag( "otherThanHousehold" );
  }
}
