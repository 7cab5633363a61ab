/*
 * Maps one REFERRAL element to typed properties, each reading or writing a single attribute
 * through the XactDoc helpers. Two selections, categories and coverages, are each stored as a
 * comma-delimited key list in one attribute and converted to and from KeyList objects on every
 * call. Separate boolean flags sit alongside them under similar names. ID falls back to a value
 * composed from the numeric IDs when no explicit id attribute is stored, and that is what
 * ReferralsDoc.Get matches against.
 */
using System ;
using Core.Data.SollaTro ;
using Core.Sys ;
using Ixrerio.Data.Contact ;


namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified( NoMonetaryCalculations = true )]
  public class ReferralDoc : XactDoc
  {

    #region Static Members

    static readonly XMLTag TAG_NAME            = XMLTagStrings.GetTag("REFERRAL");
    static readonly XMLTag ATTR_SENDER_ID      = XMLTagStrings.GetTag("senderID");
    static readonly XMLTag ATTR_CARRIER_ID     = XMLTagStrings.GetTag("carrierID");
    static readonly XMLTag ATTR_REFERRAL_ID    = XMLTagStrings.GetTag("referralID");
    static readonly XMLTag ATTR_RECIEVER_ID    = XMLTagStrings.GetTag("receiverID");
    static readonly XMLTag ATTR_RECEIVER       = XMLTagStrings.GetTag("receiver");
    static readonly XMLTag ATTR_XNET_ADDR      = XMLTagStrings.GetTag("xnetAddress");
    static readonly XMLTag ATTR_CATS_SELECTED  = XMLTagStrings.GetTag("catsSelected");
    static readonly XMLTag ATTR_COV_SELECTED   = XMLTagStrings.GetTag("covSelected");
    static readonly XMLTag ATTR_CAT_SELECT     = XMLTagStrings.GetTag("catSelect");
    static readonly XMLTag ATTR_COV_SELECT     = XMLTagStrings.GetTag("covSelect");
    static readonly XMLTag ATTR_NOTE           = XMLTagStrings.GetTag("note");
    static readonly XMLTag ATTR_RETURN         = XMLTagStrings.GetTag("return");
    static readonly XMLTag ATTR_ID             = XMLTagStrings.GetTag("id");
    static readonly XMLTag ATTR_TO_XNET_ADDR   = XMLTagStrings.GetTag("toXnetAddr");

    #endregion Static Members


    #region Construction / Destruction

    public ReferralDoc() : base(TAG_NAME)
    {}

    public ReferralDoc( ReferralDoc peer ) : base( peer )
    {}

    public ReferralDoc( XactDoc parent ) : base( parent, TAG_NAME )
    {}

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion Construction / Destruction


    #region Attributes

    public int CarrierID
    {
      get { return base.ReadInt( ATTR_CARRIER_ID ); }
      set { base.Write( ATTR_CARRIER_ID, value ); }
    }

    public int SenderID
    {
      get { return base.ReadInt( ATTR_SENDER_ID ); }
      set { base.Write( ATTR_SENDER_ID, value ); }
    }

    public int ReceiverID
    {
      get { return base.ReadInt( ATTR_RECIEVER_ID ); }
      set { base.Write( ATTR_RECIEVER_ID, value ); }
    }

    public int ReferralID
    {
      get { return base.ReadInt( ATTR_REFERRAL_ID ); }
      set { base.Write( ATTR_REFERRAL_ID, value ); }
    }

    /// <summary>
    /// When the id attribute is null or empty, the getter concatenates the decimal ReferralID,
    /// CarrierID and SenderID with no separator; for example, 12, 3 and 45 give "12345". The
    /// composed value is never written back, so it changes whenever any of the three changes.
    /// </summary>
    public string ID
    {
      get 
      { 
        string id = base.ReadString( ATTR_ID );
        if( String.IsNullOrEmpty( id ) )
        {
          return ReferralID.ToString( ) + CarrierID.ToString( ) + SenderID.ToString( );
        }
        else
        {
          return id;
        }
      }
      set { base.Write( ATTR_ID, value ); }
    }

    public string Receiver
    {
      get { return base.ReadString( ATTR_RECEIVER ); }
      set { base.Write( ATTR_RECEIVER, value ); }
    }

    public string XnetAddress
    {
      get { return base.ReadString( ATTR_XNET_ADDR ); }
      set { base.Write( ATTR_XNET_ADDR, value ); }
    }

    public string Note
    {
      get { return base.ReadEditorText( ATTR_NOTE ); }
      set { base.WriteEditorText( ATTR_NOTE, value ); }
    }

    /// <summary>
    /// Boolean flag stored under catsSelected; the category list itself lives in the separate
    /// catSelect attribute read by GetCategoriesSelected.
    /// </summary>
    public bool CategorySelect
    {
      get { return base.ReadBool( ATTR_CATS_SELECTED ); }
      set { base.Write( ATTR_CATS_SELECTED, value ); }
    }

    /// <summary>
    /// Flag stored under covSelected, distinct from the covSelect list attribute.
    /// </summary>
    public bool CoverageSelect
    {
      get { return base.ReadBool( ATTR_COV_SELECTED ); }
      set { base.Write( ATTR_COV_SELECTED, value ); }
    }

    public bool Return
    {
      get { return base.ReadBool( ATTR_RETURN ); }
      set { base.Write( ATTR_RETURN, value ); }
    }

    public bool ToXNetAddress
    {
      get { return base.ReadBool( ATTR_TO_XNET_ADDR ); }
      set { base.Write( ATTR_TO_XNET_ADDR, value ); }
    }

    #endregion Attributes

    public void Assign( ReferralDoc peer )
    {
      base.Assign( peer );
    }

    /// <summary>
    /// Builds a new KeyList from the catSelect string on each call, so edits to the returned list
    /// are not stored until the list is passed back to PutCategoriesSelected.
    /// </summary>
    public KeyList GetCategoriesSelected( )
    {
      var keyList = new KeyList( );
      keyList.FillFromCommaDelimitedList( base.ReadString( ReferralDoc.ATTR_CAT_SELECT ) );
      return keyList;
    }

    /// <summary>
    /// Replaces the whole catSelect attribute with the list's comma-delimited form.
    /// </summary>
    public void PutCategoriesSelected( KeyList categoriesSelected )
    {
      base.Write( ATTR_CAT_SELECT, categoriesSelected.GetCommaDelimitedList( ) );
    }

    /// <summary>
    /// Same round trip as the category pair, over the covSelect attribute.
    /// </summary>
    public KeyList GetCoveragesSelected( )
    {
      var keyList = new KeyList( );
      keyList.FillFromCommaDelimitedList( base.ReadString( ReferralDoc.ATTR_COV_SELECT ) );
      return keyList;
    }

    public void PutCoveragesSelected( KeyList coveragesSelected )
    {
      base.Write( ReferralDoc.ATTR_COV_SELECT, coveragesSelected.GetCommaDelimitedList( ) );
    }
  }
}
