/*
 * Wraps a REFERRALS group element with two attributes, a profile code and a toXnAddressAllowed
 * flag, plus ReferralDoc children reached through the XactDoc child primitives. GetFirst, GetNext
 * and GetPrev each create a new ReferralDoc for the base to bind, and set the out parameter to
 * null when no child is found. Get builds a lookup by ID on that chain. ProfileReferralsDoc finds
 * a group by its ProfileCode.
 */
using System ;
using Core.Data.SollaTro ;
using Core.Sys ;
using Ixrerio.Data.Contact ;


namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified( NoMonetaryCalculations = true )]
  public class ReferralsDoc : XactDoc
  {
    static readonly XMLTag TAG_NAME              = XMLTagStrings.GetTag("REFERRALS");
    static readonly XMLTag ATTR_PROFILE_CODE     = XMLTagStrings.GetTag("profileCode");
    static readonly XMLTag ATTR_SEND_TO_XNET     = XMLTagStrings.GetTag("toXnAddressAllowed");

    #region Construction / Destruction

    public ReferralsDoc() : base(TAG_NAME) { }

    public ReferralsDoc( ReferralsDoc peer ) : base( peer ) { }

    public ReferralsDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }

    protected override XMLTag EleTag { get { return TAG_NAME; } }
    #endregion Construction / Destruction

    public void Assign( ReferralsDoc peer ) { base.Assign( peer ); }

    public string ProfileCode
    {
      get { return base.ReadString( ReferralsDoc.ATTR_PROFILE_CODE ); }
      set { base.Write( ReferralsDoc.ATTR_PROFILE_CODE, value ); }
    }

    public bool AllowSendToXactNetAddress
    {
      get { return base.ReadBool( ReferralsDoc.ATTR_SEND_TO_XNET ); }
      set { base.Write( ReferralsDoc.ATTR_SEND_TO_XNET, value ); }
    }

    #region Add

    public void Add( ReferralDoc doc ) { base.AppendChild( doc ); }

    #endregion Add

    #region Remove

    public void Remove( ReferralDoc doc ) { base.RemoveChild( doc ); }

    #endregion Remove

    #region index based

    /// <summary>
    /// Unlike GetFirst, the caller provides the ReferralDoc to fill, and the bool is the result of
    /// GetNthChild.
    /// </summary>
    public bool GetNth( int n, ReferralDoc doc ) { return base.GetNthChild( n, doc ); }

    #endregion index based

    #region ect based

    public bool GetFirst( out ReferralDoc doc )
    {
      var doc1 = new ReferralDoc( );
      if( base.GetFirstChild( doc1 ) )
      {
        doc = doc1;
        return true;
      }

      doc = null;
      return false;
    }

    public bool GetNext( ReferralDoc doc, out ReferralDoc nextDoc )
    {
      var doc1 = new ReferralDoc( );
      if( base.GetNextChild( doc, doc1 ) )
      {
        nextDoc = doc1;
        return true;
      }

      nextDoc = null;
      return false;
    }

    /// <summary>
    /// Reassigns the caller's variable in place and sets it to null at the end of the list, which
    /// stops the loop in Get.
    /// </summary>
    public bool GetNext( ref ReferralDoc doc ) { return this.GetNext( doc, out doc ); }

    public bool GetPrev( ReferralDoc doc, out ReferralDoc prevDoc )
    {
      var doc1 = new ReferralDoc( );
      if( base.GetPrevChild( doc, doc1 ) )
      {
        prevDoc = doc1;
        return true;
      }

      prevDoc = null;
      return false;
    }

    public bool GetPrev( ref ReferralDoc doc ) { return this.GetPrev( doc, out doc ); }

    #endregion ect based

    #region ID based

    /// <summary>
    /// Compares against the ID property, so a referral without an id attribute is matched by its
    /// composed ReferralID+CarrierID+SenderID text. The first match in document order wins.
    /// </summary>
    public bool Get( string id, out ReferralDoc doc )
    {
      if( GetFirst( out doc ) )
      {
        do
        {
          if( doc.ID == id )
          {
            return true;
          }
        } while( GetNext( ref doc ) ); 
      }

      doc = null;
      return false;
    }

    #endregion ID based

    public Int32 Count { get { return base.GetChildCount( ); } }
  }
}
