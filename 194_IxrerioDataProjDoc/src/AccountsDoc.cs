/*
 * Typed container of AccountDoc items under an ACCOUNTS element. DataSetDoc builds it through the
 * parent constructor so the list is bound to its data set, while the other two constructors give
 * an unattached or copied list.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// An array of <see cref="AccountDoc"/>s.
  /// </summary>
  public class AccountsDoc : XactDocContainer<AccountDoc>
  {
    #region Private Fields

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACCOUNTS");

    #endregion
    #region Constructors

    //-------------------------------------------
    public AccountsDoc()
      : base(TAG_NAME) { }

    public AccountsDoc(AccountsDoc peer) : base(peer) { }

    public AccountsDoc(XactDoc parent)
      : base(parent, TAG_NAME) { }

    #endregion
    #region Property Helpers

    //--------------------------------------------
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    #endregion
    #region Public Functions

    //-------------------------------------------------
    public void Assign(AccountsDoc peer)
    {
      base.Assign(peer);
    }
    #endregion
  }
}
