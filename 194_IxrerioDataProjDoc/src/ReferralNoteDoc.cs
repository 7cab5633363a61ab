/*
 * Represents one ReferralNote entry held in a ReferralNotesDoc container and keyed by a string
 * referral ID. The note text can live either in a Note child element or in a note attribute; reads
 * prefer the element and fall back to the attribute.
 */
using System ;
using Core.Sys ;
using Ixrerio.Data.Contact ;


namespace Ixrerio.Data.ProjDoc
{

  [ClassCertified( NoMonetaryCalculations = true )]
  public partial class ReferralNoteDoc : XactDocContained
  {

    #region Static Members

    static readonly XMLTag TAG_NAME            = XMLTagStrings.GetTag("ReferralNote");
    static readonly XMLTag TAG_NOTE            = XMLTagStrings.GetTag("Note");
    static readonly XMLTag ATTR_REFERRAL_ID    = XMLTagStrings.GetTag("referralID");
    static readonly XMLTag ATTR_NOTE           = XMLTagStrings.GetTag("note");
    static readonly XMLTag ATTR_PROJ_NOTE_ADDED= XMLTagStrings.GetTag("projNoteAdded");

    #endregion Static Members


    #region Construction / Destruction

    public ReferralNoteDoc() : base(TAG_NAME) 
    { }

    public ReferralNoteDoc( ReferralNoteDoc peer ) : base( peer )
    { }

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion Construction / Destruction


    #region Attributes

    /// <summary>
    /// Kept as a string and compared with == by ReferralNotesDoc.Get, so matching is ordinal and
    /// case-sensitive.
    /// </summary>
    public string ReferralID
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.ReadString( ATTR_REFERRAL_ID ); }
      set { base.Write( ATTR_REFERRAL_ID, value ); }
    }

    /// <summary>
    /// The getter returns the attribute only when the element text is null or empty, so a document
    /// carrying just the attribute still reads its note. The element and attribute names differ
    /// only in case, Note versus note.
    /// </summary>
    public string Note
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Element,
        TypeOfData = TypeOfData.type_string,
        Recurrance = Recurrance.One,
        RequiresReview = true )]
      get
      {
        string n = base.ReadEditorText(TAG_NOTE);
        if (string.IsNullOrEmpty(n))
          return base.ReadString(ATTR_NOTE);
        return n;
      }
      // Writes the element and empties any note attribute, so the element alone holds the note.
      set
      {
        base.WriteEditorText( TAG_NOTE, value );
        // The emptiness check skips the write when the attribute already holds no text.
        if (!string.IsNullOrEmpty(base.ReadString(ATTR_NOTE)))
          base.Write( ATTR_NOTE, string.Empty );
      }
    }

    public bool ProjNoteAdded
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_xbool,
        Use        = SchemaUsage.required, RequiresReview = true )]
      get { return base.ReadBool( ATTR_PROJ_NOTE_ADDED ); }
      set { base.Write( ATTR_PROJ_NOTE_ADDED, value ); }
    }
    #endregion Attributes
  }
}
