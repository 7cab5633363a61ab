/*
 * Maps a BASEMENT element's attributes to typed properties. Two flags go through ReadBool and
 * Write, and two enumerations are stored as strings, each converted by a lazily built EnumDbUIList
 * that turns a stored string into an enum member and back. The explicit IBasementDoc members
 * forward to those properties, casting between this namespace's enums and the
 * Jalterel.Core.Project ones. PriorConditionList, declared alongside, packages the same
 * enum-to-string mapping for PriorConditionEnum as a reusable subclass.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
  [ClassCertified( NoMonetaryCalculations=true )]
  public class BasementDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBasementDoc
  {
    /// <summary>
    /// Casting one enum type to another maps by underlying numeric value, not by member name, so
    /// BasementEnclosureEnum and its Jalterel.Core.Project counterpart must keep matching numbers
    /// for every member or values change meaning as they cross the interface.
    /// </summary>
    Jalterel.Core.Project.BasementEnclosureEnum Jalterel.Core.Project.ClaimDoc.IBasementDoc.Enclosure { get { return (Jalterel.Core.Project.BasementEnclosureEnum)Enclosure; } set { Enclosure = (BasementEnclosureEnum)value; } }
    Jalterel.Core.Project.BasementTypeEnum Jalterel.Core.Project.ClaimDoc.IBasementDoc.Type { get { return (Jalterel.Core.Project.BasementTypeEnum)Type; } set { Type = (BasementTypeEnum)value; } }

		/// <summary>
		/// Both lists start null, are built on first read by the matching property below, and are
		/// then reused for the life of this instance.
		/// </summary>
		private EnumDbUIList<BasementEnclosureEnum> _basementEnclosureList = null;
		private EnumDbUIList<BasementTypeEnum>      _basementTypeList      = null;
    // construction
    public BasementDoc()                : base( TAG_NAME ) { }
    /// <summary>
    /// Hands peer straight to the base constructor without TAG_NAME, while the other two
    /// constructors both pass TAG_NAME explicitly.
    /// </summary>
    public BasementDoc( [NotNull] BasementDoc peer )    : base( peer )   { }
    public BasementDoc( [NotNull] XactDoc parent )  : base( parent, TAG_NAME ) { }
    // access
    public EnumDbUIList<BasementEnclosureEnum> BasementEnclosureList
    { [SchemaMethod( ExcludeFromSchema=true )]
      get { return _basementEnclosureList == null ?
                     _basementEnclosureList = new EnumDbUIList<BasementEnclosureEnum>( default( BasementEnclosureEnum ), new EnumDbUI<BasementEnclosureEnum>[] 
                                                                                                                          { new EnumDbUI<BasementEnclosureEnum>( BasementEnclosureEnum.Breakaway, "Breakaway walls", RS.CLMDOC_BMT_BRK ),
                                                                                                                            new EnumDbUI<BasementEnclosureEnum>( BasementEnclosureEnum.Finished, "Finished", RS.CLMDOC_BMT_FIN ),
                                                                                                                            new EnumDbUI<BasementEnclosureEnum>( BasementEnclosureEnum.None, "None", RS.CLMDOC_BMT_NONE ),
                                                                                                                            new EnumDbUI<BasementEnclosureEnum>( BasementEnclosureEnum.Unfinished, "Unfinished", RS.CLMDOC_BMT_UNFIN )} ) : _basementEnclosureList; } }
    /// <summary>
    /// Offers Finished, None and Unfinished only; Breakaway, which the enclosure list maps, has no
    /// entry here, so the type attribute draws on a narrower set of members.
    /// </summary>
    public EnumDbUIList<BasementTypeEnum> BasementTypeList
    { [SchemaMethod( ExcludeFromSchema=true )]
      get { return _basementTypeList == null ?
                     _basementTypeList = new EnumDbUIList<BasementTypeEnum>( default( BasementTypeEnum ), new EnumDbUI<BasementTypeEnum>[] 
                                                                                             { new EnumDbUI<BasementTypeEnum>( BasementTypeEnum.Finished, "Finished", RS.CLMDOC_BMT_FIN ),
                                                                                               new EnumDbUI<BasementTypeEnum>( BasementTypeEnum.None, "None", RS.CLMDOC_BMT_NONE ),
                                                                                               new EnumDbUI<BasementTypeEnum>( BasementTypeEnum.Unfinished, "Unfinished", RS.CLMDOC_BMT_UNFIN )} ) : _basementTypeList; } }
		// elevated
		public bool Elevated
		{ [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
		  get { return ReadBool( ATTR_ELEV ); }
			set { Write( ATTR_ELEV, value ); } }
    // enclosure
    public BasementEnclosureEnum Enclosure
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return BasementEnclosureList.GetEnumValue( ReadString( ATTR_ENCL ) ); }
      // The setter writes the string BasementEnclosureList gives for the member rather than the
      // enum's number, so the attribute holds text and the getter relies on the same list to read
      // it back.
      set { Write( ATTR_ENCL, BasementEnclosureList.GetDbValue( value ) ); } }
		// floodproofed
		public bool Floodproofed
		{ [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true )]
		  get { return ReadBool( ATTR_PROOF ); }
			set { Write( ATTR_PROOF, value ); } }
    // basement type
    public BasementTypeEnum Type
    { [SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true )]
      get { return BasementTypeList.GetEnumValue( ReadString( ATTR_TYPE ) ); }
      // Type reads and writes the type attribute through BasementTypeList, the same way Enclosure
      // uses its own list.
      set { Write( ATTR_TYPE, BasementTypeList.GetDbValue( value ) ); } }
    // XactDoc
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    // data
		internal static readonly XMLTag TAG_NAME   = XMLTagStrings.GetTag( "BASEMENT" );
    /// <summary>
    /// Each attribute name is resolved once through XMLTagStrings.GetTag during static
    /// initialization, which completes before any of these fields is read, so TAG_NAME is ready
    /// when the constructors pass it to the base.
    /// </summary>
    internal static readonly XMLTag ATTR_ELEV  = XMLTagStrings.GetTag( "elevated" );
    internal static readonly XMLTag ATTR_ENCL  = XMLTagStrings.GetTag( "enclosure" );
    internal static readonly XMLTag ATTR_PROOF = XMLTagStrings.GetTag( "floodproofed" );
    internal static readonly XMLTag ATTR_TYPE  = XMLTagStrings.GetTag( "type" );
  }

	/// <summary>
	/// Fixes the PriorConditionEnum mapping in one subclass, passing Unknown where the lazily built
	/// lists elsewhere pass default(T) as the first constructor argument; ConditionsDoc constructs
	/// a new instance of it on each PriorCondition get and set.
	/// </summary>
	public class PriorConditionList :EnumDbUIList<PriorConditionEnum>
	{
		// ctor
		public PriorConditionList() :
			base( PriorConditionEnum.Unknown, new EnumDbUI<PriorConditionEnum>[] 
																					{ new EnumDbUI<PriorConditionEnum>( PriorConditionEnum.Fair, "Fair", RS.CLMDOC_FAIR ),
																					  new EnumDbUI<PriorConditionEnum>( PriorConditionEnum.Good, "Good", RS.CLMDOC_GOOD ),
																					  new EnumDbUI<PriorConditionEnum>( PriorConditionEnum.Poor, "Poor", RS.CLMDOC_POOR ),
																					  new EnumDbUI<PriorConditionEnum>( PriorConditionEnum.VeryGood, "Very Good", RS.CLMDOC_V_GOOD )} ) { } } }
