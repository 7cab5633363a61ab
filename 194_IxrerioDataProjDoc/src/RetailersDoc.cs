/*
 * Typed container of RetailerDoc items under a RETAILERS element. OrderFulfilmentDoc creates it
 * with itself as parent, while the parameterless and copy constructors give an unattached or
 * duplicated list. Assign adds nothing to the base copy.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// An array of <see cref="RetailerDoc"/>s.
  /// </summary>
  public class RetailersDoc : XactDocContainer<RetailerDoc>
  {
    #region Private Fields

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RETAILERS");

    #endregion
    #region Constructors

    //-------------------------------------------
    public RetailersDoc()
      : base(TAG_NAME) { }

    public RetailersDoc(RetailersDoc peer) : base(peer) { }

    public RetailersDoc(XactDoc parent)
      : base(parent, TAG_NAME) { }

    #endregion
    #region Property Helpers

    //--------------------------------------------
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    #endregion
    #region Public Functions

    //-------------------------------------------------
    public void Assign(RetailersDoc peer)
    {
      base.Assign(peer);
    }
    #endregion
  }
}
