/*
 * Defines XML-backed document elements for categories, causes of loss and an underwriting
 * checklist. Each class reads and writes its values as attributes through base-class Read and
 * Write calls keyed by static XMLTag constants, and names its own element through the EleTag
 * override. CategoryDoc and CauseOfLossDoc are contained items, and CategoriesDoc and
 * CauseOfLossesDoc are the typed containers that hold them. ChecklistDoc stores answers as string
 * attributes whose names come from an UnderwritingChecklistDoc's questions. It walks that
 * document's outer headings, headings and questions to decide whether all, or any, of the
 * questions have an answer.
 */
using System;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    #region CategoryDoc
    //================================================================ CategoryDoc
    [ClassCertified(NoMonetaryCalculations = true)]
	public partial class CategoryDoc : XactDocContained
	{
        #region Public Constructors

		/// <summary>
		/// The parameterless constructor names the element with TAG_NAME, the same tag EleTag
		/// returns, so new and copied categories share one element name.
		/// </summary>
		public CategoryDoc() : base(TAG_NAME) { }
		/// <summary>
		/// Copy constructor; the copying itself happens in the XactDocContained base.
		/// </summary>
		public CategoryDoc([NotNull] CategoryDoc peer) : base(peer) { }

        #endregion Public Constructors

        #region Overrides

        /// <summary>
        /// Returns the static CATEGORY tag; it must match the tag passed to the constructor so the
        /// element is read and written under one name.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
		/// <summary>
		/// A category's key is its Code attribute, so two categories with the same code produce the
		/// same key.
		/// </summary>
		public override string GetKey()  { return Code; }
        #endregion Overrides

		/// <summary>
		/// The parameter is typed to CategoryDoc, so only another category can be assigned; all the
		/// work happens in the base Assign.
		/// </summary>
		public void Assign([NotNull] CategoryDoc peer)
		{
			base.Assign(peer);
		}
 
		// ---------------------------- attributes
		[NotNull]
		public string Code
		{
			// Code is stored in the "code" attribute. The schema metadata sits on the getter,
			// marking the attribute as an optional string.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_CODE); }
			// Writes the value straight through with no trimming or checks.
			set { Write(ATTR_CODE, value); }
		}
		[NotNull]
		public string Desc
		{
			// Desc is stored in the "desc" attribute of the CATEGORY element.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

        /// <summary>
        /// TFS 2357: Labor Distribution
        /// </summary>
		public int LabDist
		{
			// LabDist is read with ReadInt and written as an int into the "labDist" attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_LAB_DIST); }
			set { Write(ATTR_LAB_DIST, value); }
		}
        /// <summary>
        /// TFS 2357: Material Distribution
        /// </summary>
		public int MatDist
		{
			// MatDist follows the same int read and write pattern as LabDist, using the "matDist"
			// attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_MAT_DIST); }
			set { Write(ATTR_MAT_DIST, value); }
		}
        /// <summary>
        /// TFS 2357: Equipment Distribution
        /// </summary>
		public int EquDist
		{
			// EquDist follows the same pattern, using the "equDist" attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_EQU_DIST); }
			set { Write(ATTR_EQU_DIST, value); }
		}

		public bool Taxable
		{
			// Taxable is the negation of the stored nonTax flag. Setting Taxable to false writes
			// nonTax as true, and reading it back gives !true, which is false.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return !ReadBool(ATTR_NON_TAXABLE); }
			set { Write(ATTR_NON_TAXABLE, !value); }
		}
		public bool OPable
		{
			// OPable is inverted the same way, through the nonOP attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return !ReadBool(ATTR_NON_OPABLE); }
			set { Write(ATTR_NON_OPABLE, !value); }
		}
		public bool ShowPrefix
		{
			// ShowPrefix is inverted through the noPrefix attribute: setting ShowPrefix to true
			// writes noPrefix as false.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return !ReadBool(ATTR_NO_PREFIX); }
			set { Write(ATTR_NO_PREFIX, !value); }
		}
		public bool FromMIL
		{
			// Unlike the three flags above, FromMIL is stored as is, with no inversion.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_FROM_MIL); }
			set { Write(ATTR_FROM_MIL, value); }
		}
		public bool IsContents
		{
			// IsContents is stored directly in the "isContents" attribute, with no inversion.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_IS_CONTENTS); }
			set { Write(ATTR_IS_CONTENTS, value); }
		}


        /// <summary>
        /// TFS 2357: Cover Type for misc items 
        /// </summary>
        public CovBaseType MiscCovType
        {
            // The cover type is kept as the enum's int value in the "cv" attribute and cast back
            // on read. The setter goes through WriteEmptyIsSig rather than the plain Write used
            // elsewhere.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (CovBaseType)ReadInt(ATTR_COV_TYPE); }
            set { WriteEmptyIsSig(ATTR_COV_TYPE, (int)value); }
        }
        /// <summary>
        /// TFS 2357: Is misc cover type empty
        /// </summary>
        public bool MiscCovTypeEmpty
        {
            // Reports true when the "cv" attribute is absent. Setting true removes it, and setting
            // false does nothing, so the only way to make it non-empty is to assign MiscCovType.
            // It is left out of the schema because it has no attribute of its own.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return !AttributeExists(ATTR_COV_TYPE); }
            set { if(value){RemoveAttribute(ATTR_COV_TYPE);} }
        }

        // ---------------------------- constants
		private static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag("CATEGORY");

		// attributes
        private static readonly XMLTag ATTR_CODE        = XMLTagStrings.GetTag("code");
        /// <summary>
        /// The "desc" tag is separate from CauseOfLossDoc's field of the same name, but both are
        /// built from the same string.
        /// </summary>
        private static readonly XMLTag ATTR_DESC        = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_LAB_DIST    = XMLTagStrings.GetTag("labDist");
        private static readonly XMLTag ATTR_MAT_DIST    = XMLTagStrings.GetTag("matDist");
        private static readonly XMLTag ATTR_EQU_DIST    = XMLTagStrings.GetTag("equDist");

		/// <summary>
		/// These three negative-named attributes back the inverted Taxable, OPable and ShowPrefix
		/// properties.
		/// </summary>
		private static readonly XMLTag ATTR_NON_TAXABLE = XMLTagStrings.GetTag("nonTax");
		private static readonly XMLTag ATTR_NON_OPABLE	= XMLTagStrings.GetTag("nonOP");
		private static readonly XMLTag ATTR_NO_PREFIX	= XMLTagStrings.GetTag("noPrefix"); 
		private static readonly XMLTag ATTR_FROM_MIL	= XMLTagStrings.GetTag("fromMIL"); 
        /// <summary>
        /// The short "cv" name is shared by MiscCovType and MiscCovTypeEmpty, which must both use
        /// this one tag.
        /// </summary>
        private static readonly XMLTag ATTR_COV_TYPE    = XMLTagStrings.GetTag("cv");
        private static readonly XMLTag ATTR_IS_CONTENTS = XMLTagStrings.GetTag("isContents");
    }

    #endregion

    #region CategoriesDoc
    //================================================================ CategoriesDoc
    [ClassCertified(NoMonetaryCalculations = true)]
	public partial class CategoriesDoc : XactDocContainer<CategoryDoc>
	{
        #region Constructors

		/// <summary>
		/// Names the element CATEGORIES; the container holds CategoryDoc children.
		/// </summary>
		public CategoriesDoc() : base(TAG_NAME) { }
		public CategoriesDoc([NotNull] CategoriesDoc peer) : base(peer) { }
		/// <summary>
		/// This overload creates the container under a given parent document.
		/// </summary>
		public CategoriesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Must match the TAG_NAME passed to the constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        #endregion Overrides
        
        #region Public Properties

        /// <summary>
        /// True when the container has at least one child element. It is excluded from the schema
        /// because it is computed from the children rather than stored.
        /// </summary>
        public bool CategoryExists
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return HasChildren(); }
        }

        #endregion Public Properties
        
        #region Constants

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CATEGORIES");
        
        #endregion Constants
    }

    #endregion

    #region CauseOfLossDoc
    //=================================================== CauseOfLossDoc
    [ClassCertified(NoMonetaryCalculations = true)]
	public partial class  CauseOfLossDoc : XactDocContained
	{
        #region Constructors

		/// <summary>
		/// Names the element COL; the three overloads mirror those of the containers.
		/// </summary>
		public CauseOfLossDoc() : base(TAG_NAME) { }
		public CauseOfLossDoc(CauseOfLossDoc peer) : base(peer) { }
		/// <summary>
		/// This overload creates the cause of loss under a given parent document.
		/// </summary>
		public CauseOfLossDoc(XactDoc parent) : base(parent, TAG_NAME) { }
        #endregion Constructors

        #region Public Methods

		/// <summary>
		/// Typed to CauseOfLossDoc so only another cause of loss can be assigned; all the work
		/// happens in the base Assign.
		/// </summary>
		public void Assign(CauseOfLossDoc peer)
		{
			base.Assign(peer);
		}
        #endregion Public Methods

        #region Overrides

        protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion Overrides

        #region Public Properties

        [NotNull]
        public string Desc
		{
			// Desc is stored in the "desc" attribute of the COL element.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_COL_DESC); }
			// The Res.RS.UNSPECIFIED resource string is replaced by an empty string before
			// writing, so that placeholder is never stored; any other value is written as given.
			set { Write(ATTR_COL_DESC, value != Res.RS.UNSPECIFIED ? value : string.Empty); }
		}
		[NotNull]
		public string OtherDesc
		{
			// OtherDesc is stored in the "otherCause" attribute and is written as given, with no
			// placeholder mapping.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_OTHER_CAUSE); }
			set { Write(ATTR_OTHER_CAUSE, value); }
		}

        #endregion Public Properties
        
        #region Constants

        /// <summary>
        /// Same "desc" name as the category's description, but it lives on the COL element, so the
        /// two do not collide.
        /// </summary>
        private static readonly XMLTag ATTR_COL_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("COL");
        private static readonly XMLTag ATTR_OTHER_CAUSE  = XMLTagStrings.GetTag("otherCause");

        #endregion Constants
    }

    #endregion

    #region CauseOfLossesDoc
    //=================================================== CauseOfLossesDoc 
    [ClassCertified(NoMonetaryCalculations = true)]
	public class  CauseOfLossesDoc : XactDocContainer<CauseOfLossDoc>
	{
        #region Constructors

        /// <summary>
        /// Names the element CAUSESOFLOSS; the container holds CauseOfLossDoc children.
        /// </summary>
        public CauseOfLossesDoc() : base(TAG_NAME) { }
		public CauseOfLossesDoc(CauseOfLossesDoc peer) : base(peer) { }
		public CauseOfLossesDoc(XactDoc parent)  : base(parent, TAG_NAME) { }

        #endregion Constructors

        #region Overrides
        /// <summary>
        /// Must match the TAG_NAME passed to the constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        #endregion Overrides

        #region Internal Constants

        /// <summary>
        /// Internal rather than private, so code elsewhere in the assembly can refer to this
        /// element name.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAUSESOFLOSS");
        #endregion Internal Constants
    }

    #endregion

    #region ChecklistDoc
    //=========================================================== ChecklistDoc 
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ChecklistDoc : XactDoc
    {
        #region Textual constants for schema methods

        // The below string embedded here are the properties needed for the schema method(s) and
        // prepended by a space and a pipe. Declaring SchemaMethod manually on each property would, 
        // following the pattern up until this point, make the text file huge (for example one of the
        // properties would be: 
            //<xsd:attribute name="busiOps" type="xact:chkListAnswer" use="optional" />
        // Instead, the combined list of properties as a string to use for schema printingis less burdensome.

        const string DATA_DRIVEN_ATTRIBUTES_FOR_SCHEMA = @"<xsd:attribute name=""busiOps"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""claimsFreq"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""comCooking"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""comExistingDmg"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""comHazExposures"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""comMultOccupancies"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""comOverWater"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""complRepairs"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""comPoorCond"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""comUnderConst"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""condDwelling"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""condPremises"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""criminalRecord"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""dwelling"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extdebris"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exterior1"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exterior2"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exterior3"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exterior4"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exterior5"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exterior6"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exterior7"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extExcessBrush"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extfoundation"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extNoPool"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extnotramp"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extpatio"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extroof"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extroofpitch"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extroofquality"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""extsidingquality"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exttrampoline"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""exttreesonprop"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""finStatus"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""greaseFire"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""hinderClaim"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""insurableInterest"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""intcombust"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""intearthquake"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""interior1"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""interior2"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""interior3"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""intsurface"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""intwiring"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""liabilityHazards"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""mitDamage"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""nonviolent"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othbusiness"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""other1"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""other2"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""other3"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""otherExplain"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""otherIns"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othhazards"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othlimitsinline"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othownerocc"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othpets"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othPoorCond"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othSinkhole"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othUnoccupied"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""othVacant"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""outOfState"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""propVacant"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""reinspect1"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""reinspect2"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""reinspect3"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""reinspect4"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""reinspect5"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""underInsured"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""viciousAnimals"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""woodHeater"" type=""xact:chkListAnswer"" use=""optional"" />|<xsd:attribute name=""appFridge"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""appRemove"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""appStove"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""debrisRemovalAddl"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""debrisRemovalRedemption"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""debrisRemovalShed"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extDoors"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extFence"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extGroundHoles"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extGutters"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extPool"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extRepairRoof"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extSatDish"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extShrubs"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extSwing"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extTrees"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extWindows"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""extYardCut"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""hazDebris"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""hazFeces"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""hazFumigation"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""hazMold"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""hazRepairs"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intCapLines"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intCarpet"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intHandrails"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intRemove"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intRepairs"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intSink"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intSmokeDet"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intThaw"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""intWallHoles"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""paintGraffiti"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""paintRemoval"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""plmCapLines"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""plmDehumid"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""plmRepairPipes"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""plmSumpPump"" type=""xsd:string"" use=""optional"" />|<xsd:attribute name=""plmTlt"" type=""xsd:string"" use=""optional"" />";
        
        #endregion Textual constants for schema methods

        #region Answer values

        /// <summary>
        /// A stored value equal to VALUE_CHKLIST_NOT_ANSWERED, or to VALUE_CHKLIST_TEXT_SIGNAL
        /// below, counts as unanswered in IsAnswered and NotAnswered. Yes, No and N/A all count as
        /// answered.
        /// </summary>
        public const string VALUE_CHKLIST_NOT_ANSWERED = "NotAnswered";
        public const string VALUE_CHKLIST_YES = "Yes";
        public const string VALUE_CHKLIST_NO = "No";
        public const string VALUE_CHKLIST_NA = "N/A";
        /// <summary>
        /// Only a stored value exactly equal to this string is treated as unanswered; a longer
        /// value that merely contains it does not match.
        /// </summary>
        public const string VALUE_CHKLIST_TEXT_SIGNAL = "|Text=|";
        
        #endregion Answer values


        #region Constructors
        /// <summary>
        /// Names the element CHKLIST, the same tag EleTag returns.
        /// </summary>
        public ChecklistDoc() : base(TAG_NAME) 
		{
        }
		public ChecklistDoc(ChecklistDoc peer) : base(peer) { }
		/// <summary>
		/// This overload creates the checklist under a given parent document.
		/// </summary>
		public ChecklistDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Returns the answer for the specified attribute of the document on this class.
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns>string</returns>
        public string GetAnswer(string attribute)
        {
            // Builds the tag from the name on every call, so any attribute name coming from a
            // question document can be read, not only the fixed ATTR constants below.
            return this.ReadString(XMLTagStrings.GetTag(attribute));
        }


        /// <summary>
        /// Sets the answer into the specified attribute of the document in this class.
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="answer"></param>
        public void SetAnswer(string attribute, string answer)
        {
            // Writes the answer unchecked, so any string can be stored, not just the VALUE_CHKLIST
            // constants.
            this.Write(XMLTagStrings.GetTag(attribute), answer);
        }

        /// <summary>
        /// Retruns true if all questions in underwriting doc has
        /// corresponding answer set in this
        /// </summary>
        /// <param name="doc"></param>
        /// <returns>bool</returns>
        public bool AllQuestionsAnswered(UnderwritingChecklistDoc doc)
        {
            // Passes NotAnswered with inner false and outer true, so the first unanswered question
            // returns false, and true is returned only when none is found. A checklist with no
            // questions returns true.
            return QuestionsAnswered(doc, NotAnswered, false, true);
        }

        /// <summary>
        /// Returns true if any question in the uw doc has
        /// a corresponding answer set in this
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public bool AnyQuestionsAnswered(UnderwritingChecklistDoc doc)
        {
            // Passes IsAnswered with inner true and outer false, so the first answered question
            // returns true. An empty checklist returns false. For example, three questions
            // answered "NotAnswered", "" and "N/A" give true on the third.
            return QuestionsAnswered(doc, IsAnswered, true, false);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Returns true if an unanswered or answered question is found.
        /// This is a terser implementation of the same method that was 
        /// making a complete seperate run of the entire upper and lower
        /// heading and subheading series
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="conditionMethod"></param>
        /// <returns></returns>
        private static bool QuestionsAnswered(UnderwritingChecklistDoc doc, AnswerCondition conditionMethod, bool innerReturnVal, bool outerReturnVal)
        {
            // The method is static, but the delegate it receives is bound to a ChecklistDoc
            // instance, so answers are read from that instance. The walk stops at the first
            // question for which the condition holds.
            UnderwritingOuterHeadingDoc oh;
            // GetFirst reports whether an outer heading exists. If there is none, the loops are
            // skipped and outerReturnVal is returned.
            if (doc.GetFirst(out oh))
            {
                // A do-while is used because its body runs only after GetFirst has produced an
                // element. GetNext then advances the same variable by ref until it reports no
                // more.
                do
                {
                    UnderwritingHeadingDoc h;
                    // Each outer heading carries its own headings collection, which is walked
                    // fully before moving to the next outer heading.
                    UnderwritingHeadingsDoc hds = oh.Headings;
                    if (hds.GetFirst(out h))
                    {
                        do
                        {
                            UnderwritingQuestionDoc q;
                            // Each heading carries its own questions collection; a heading without
                            // questions is skipped.
                            UnderwritingQuestionsDoc qs = h.Questions;
                            if (qs.GetFirst(out q))
                            {
                                do
                                {
                                    // The first match short-circuits all three loops and returns
                                    // innerReturnVal.
                                    if (conditionMethod(q)) return innerReturnVal;
                                }while(qs.GetNext(ref q));
                            }
                        } while (hds.GetNext(ref h));
                    }
                } while (doc.GetNext(ref oh));
            }
            // Reached only when no question matched, including when the document has no outer
            // headings, headings or questions.
            return outerReturnVal;
        }

        /// <summary>
        /// Just returns !NotAnswered. IsAnswered doesn't exist as a member of check list
        /// because this is just future proofing the addition of an 
        /// Answer attribute type.
        /// </summary>
        /// <param name="question"></param>
        /// <returns>bool</returns>
        private bool IsAnswered(UnderwritingQuestionDoc question)
        {
            // A null or empty answer, the NotAnswered marker and the text signal all count as
            // unanswered. Anything else counts as answered, so "N/A" gives true.
            string answer = GetAnswer(question.Attribute);
            return !(String.IsNullOrEmpty(answer) ||
                    answer == ChecklistDoc.VALUE_CHKLIST_NOT_ANSWERED ||
                    answer == ChecklistDoc.VALUE_CHKLIST_TEXT_SIGNAL);
        }


        /// <summary>
        /// Just returns if the question has not been answered or not. This is 
        /// future proofing the addition of an Answer attribute type
        /// </summary>
        /// <param name="question"></param>
        /// <returns>bool</returns>
        private bool NotAnswered(UnderwritingQuestionDoc question)
        {
            // This is the exact complement of IsAnswered. The two must keep the same three cases,
            // because AllQuestionsAnswered and AnyQuestionsAnswered rely on them being opposites.
            string answer = GetAnswer(question.Attribute);
            return (String.IsNullOrEmpty(answer) ||
                    answer == ChecklistDoc.VALUE_CHKLIST_NOT_ANSWERED ||
                    answer == ChecklistDoc.VALUE_CHKLIST_TEXT_SIGNAL);
        }

        #endregion Private methods

        #region Overrides

        /// <summary>
        /// Must match the CHKLIST tag passed to the constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        #endregion Overrides


        #region Public attribute getters and setters

        public string Comments
        {
            // Comments is the only checklist value with its own property and SchemaMethod. Every
            // other answer is reached by name through GetAnswer and SetAnswer.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString (ATTR_COMMENTS); }
            set { Write(ATTR_COMMENTS, value); }
        }

        #endregion Public attribute getters and setters


        /// <summary>
        /// Hands schema printing inside the assembly the data-driven attribute definitions, stored
        /// as one string with each entry separated by a pipe.
        /// </summary>
        internal string SchemaStringsForDataDrivenProperties 
        {
            get { return ChecklistDoc.DATA_DRIVEN_ATTRIBUTES_FOR_SCHEMA; }
        }

        #region Textual constants and Delegates
        // Tag Name
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CHKLIST");

        // ATTRIBUTES USED ONLY BY HARD CODED (NON-FDE) CHK LIST
		internal static readonly XMLTag ATTR_EXT_PATIO			= XMLTagStrings.GetTag("extpatio");
		/// <summary>
		/// These fixed tags use names that also appear in the data-driven schema string. GetTag is
		/// called with the same names GetAnswer would receive for those attributes.
		/// </summary>
		internal static readonly XMLTag ATTR_EXT_NOTRAMP		= XMLTagStrings.GetTag("extnotramp");
		internal static readonly XMLTag ATTR_EXT_TRAMPOLINE		= XMLTagStrings.GetTag("exttrampoline");
		internal static readonly XMLTag ATTR_EXT_FOUNDATION		= XMLTagStrings.GetTag("extfoundation");
		internal static readonly XMLTag ATTR_EXT_SIDINGQUALITY	= XMLTagStrings.GetTag("extsidingquality");
		internal static readonly XMLTag ATTR_EXT_ROOF			= XMLTagStrings.GetTag("extroof");
		internal static readonly XMLTag ATTR_EXT_ROOFPITCH		= XMLTagStrings.GetTag("extroofpitch");
		internal static readonly XMLTag ATTR_EXT_ROOFQUALITY	= XMLTagStrings.GetTag("extroofquality");
		internal static readonly XMLTag ATTR_EXT_TREESONPROP	= XMLTagStrings.GetTag("exttreesonprop");
		internal static readonly XMLTag ATTR_EXT_DEBRIS			= XMLTagStrings.GetTag("extdebris");
		internal static readonly XMLTag ATTR_INT_SURFACE		= XMLTagStrings.GetTag("intsurface");
		internal static readonly XMLTag ATTR_INT_COMBUST		= XMLTagStrings.GetTag("intcombust");
		internal static readonly XMLTag ATTR_INT_WIRING			= XMLTagStrings.GetTag("intwiring");
		internal static readonly XMLTag ATTR_INT_EARTHQUAKE		= XMLTagStrings.GetTag("intearthquake");
		internal static readonly XMLTag ATTR_OTH_PETS			= XMLTagStrings.GetTag("othpets");
		internal static readonly XMLTag ATTR_OTH_BUSINESS		= XMLTagStrings.GetTag("othbusiness");
		internal static readonly XMLTag ATTR_OTH_OWNEROCC		= XMLTagStrings.GetTag("othownerocc");
		internal static readonly XMLTag ATTR_OTH_LIMITSINLINE	= XMLTagStrings.GetTag("othlimitsinline");
		internal static readonly XMLTag ATTR_OTH_HAZARDS		= XMLTagStrings.GetTag("othhazards");

		/// <summary>
		/// Backs the Comments property.
		/// </summary>
		internal static readonly XMLTag ATTR_COMMENTS	= XMLTagStrings.GetTag("comments");
        #endregion Textual constants and Delegates

        /// <summary>
        /// Matches the signature of IsAnswered and NotAnswered, so either can be passed to
        /// QuestionsAnswered as the test applied to each question.
        /// </summary>
        private delegate bool AnswerCondition(UnderwritingQuestionDoc question);
    }
    #endregion
}
