/*
 * Holds ReferralNoteDoc entries under a ReferralNotes element, using the generic container for
 * storage and iteration and adding only a lookup by referral ID.
 */
using Core.Sys ;
using Ixrerio.Data.Contact ;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified( NoMonetaryCalculations = true )]
  public partial class ReferralNotesDoc : XactDocContainer<ReferralNoteDoc>
  {

    #region Static Members

    static readonly XMLTag   TAG_NAME              = XMLTagStrings.GetTag("ReferralNotes");

    #endregion Static Members

    #region Construction / Destruction

    public ReferralNotesDoc() : base(TAG_NAME)
    { }

    public ReferralNotesDoc( ReferralNotesDoc peer ) : base( peer )
    { }

    public ReferralNotesDoc( XactDoc parent ) : base( parent, TAG_NAME )
    { }

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion Construction / Destruction


    public void Assign( ReferralNotesDoc peer )
    {
      base.Assign( peer );
    }

    #region ect based

    /// <summary>
    /// Walks from the container's first entry with GetNext until a note's ReferralID equals
    /// referralID. The first match is returned; doc is null when nothing matches or the container
    /// is empty.
    /// </summary>
    public bool Get( string referralID, out ReferralNoteDoc doc )
    {
      ReferralNoteDoc doc1;
      if( base.GetFirst( out doc1 ) )
      {
        do
        {
          if( doc1.ReferralID == referralID )
          {
            doc = doc1;
            return true;
          }
        } while( GetNext( ref doc1 ) );
      }

      doc = null;
      return false;
    }
    #endregion ect based
  }
}
