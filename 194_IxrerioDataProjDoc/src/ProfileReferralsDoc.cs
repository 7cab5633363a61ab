/*
 * Wraps a PROFILE_REFERRALS element whose children are ReferralsDoc groups, and gives list-style
 * access to them on top of the XactDoc child primitives. Add, Remove, GetNth and Count pass
 * straight to the base. GetFirst, GetNext and GetPrev each build a fresh ReferralsDoc for the base
 * to bind, and return it through an out parameter that is null on failure. Get walks that
 * first/next chain to find a group by profile code.
 */
using System ;
using Core.Data.SollaTro ;
using Core.Sys ;
using Ixrerio.Data.Contact ;


namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified( NoMonetaryCalculations = true )]
  public class ProfileReferralsDoc : XactDoc
  {

    #region Static Members

    static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROFILE_REFERRALS");

    #endregion Static Members


    #region Construction / Destruction

    public ProfileReferralsDoc() : base(TAG_NAME)
    { }

    public ProfileReferralsDoc( ReferralsDoc peer ) : base( peer )
    { }

    public ProfileReferralsDoc( XactDoc parent ) : base( parent, TAG_NAME )
    { }
    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion Construction / Destruction

    public void Assign( ProfileReferralsDoc peer )
    {
      base.Assign( peer );
    }

    #region Add

    public void Add( ReferralsDoc doc ) { base.AppendChild( doc ); }

    #endregion Add

    #region Remove

    public void Remove( ReferralsDoc doc ) { base.RemoveChild( doc ); }

    #endregion Remove

    #region index based

    public bool GetNth( int n, ReferralsDoc doc ) { return base.GetNthChild( n, doc ); }

    #endregion index based

    #region ect based

    /// <summary>
    /// A new wrapper is made on each call, so the caller never supplies one, unlike GetNth, which
    /// fills the object it is given.
    /// </summary>
    public bool GetFirst( out ReferralsDoc doc )
    {
      var doc1 = new ReferralsDoc( );
      if( base.GetFirstChild( doc1 ) )
      {
        doc = doc1;
        return true;
      }

      doc = null;
      return false;
    }

    public bool GetNext( ReferralsDoc doc, out ReferralsDoc nextDoc )
    {
      var doc1 = new ReferralsDoc( );
      if( base.GetNextChild( doc, doc1 ) )
      {
        nextDoc = doc1;
        return true;
      }

      nextDoc = null;
      return false;
    }

    /// <summary>
    /// Moves the caller's variable forward in place; when there is no next child it becomes null,
    /// which is what ends the loop in Get.
    /// </summary>
    public bool GetNext( ref ReferralsDoc doc ) { return this.GetNext( doc, out doc ); }

    public bool GetPrev( ReferralsDoc doc, out ReferralsDoc prevDoc )
    {
      var doc1 = new ReferralsDoc( );
      if( base.GetPrevChild( doc, doc1 ) )
      {
        prevDoc = doc1;
        return true;
      }

      prevDoc = null;
      return false;
    }

    public bool GetPrev( ref ReferralsDoc doc ) { return this.GetPrev( doc, out doc ); }

    #endregion ect based

    #region ProfileCode based

    /// <summary>
    /// Scans in document order and returns the first group whose ProfileCode equals profileCode
    /// under ordinal, case-sensitive string comparison, so later duplicates are never returned.
    /// </summary>
    public bool Get( string profileCode, out ReferralsDoc refsDoc )
    {
      if( GetFirst( out refsDoc ) )
      {
        do
        {
          if( refsDoc.ProfileCode == profileCode )
          {
            return true;
          }
        } while( GetNext( ref refsDoc ) ); 
      }

      refsDoc = null;
      return false;
    }

    #endregion ProfileCode based

    public Int32 Count { get { return base.GetChildCount( ); } }
  }
}
