/*
 * Models one account as an ACCOUNT element whose name, account number, email and catalogue code
 * are string attributes, each read and written through the base class by its tag. Accounts are the
 * leaf items of the tree: they sit in an AccountsDoc, which a DataSetDoc owns.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// Represents an account within a retailer's data set.
  /// </summary>
  public class AccountDoc : XactDocContained
  {
    #region Private Fields

    /// <summary>
    /// Element tag used by both the parameterless constructor and EleTag, so a new account and one
    /// read back carry the same element name.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACCOUNT");

    private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
    private static readonly XMLTag ATTR_ACCOUNT_NUMBER = XMLTagStrings.GetTag("accountNumber");
    private static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("email");
    private static readonly XMLTag ATTR_CATALOGUE_CODE = XMLTagStrings.GetTag("catalogueCode");

    #endregion
    #region Constructors

    public AccountDoc()
      : base(TAG_NAME) { }

    public AccountDoc(AccountDoc peer) : base(peer) { }

    #endregion
    #region Property Helpers

    //--------------------------------------------
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    #endregion
    #region Properties

    /// <summary>
    /// The account's name.
    /// </summary>
    public string Name
    {
      get { return ReadString(ATTR_NAME); }
      set { Write(ATTR_NAME, value); }
    }

    public string AccountNumber
    {
      get { return ReadString(ATTR_ACCOUNT_NUMBER); }
      set { Write(ATTR_ACCOUNT_NUMBER, value); }
    }

    public string Email
    {
      get { return ReadString(ATTR_EMAIL); }
      set { Write(ATTR_EMAIL, value); }
    }

    public string CatalogueCode
    {
      get { return ReadString(ATTR_CATALOGUE_CODE); }
      set { Write(ATTR_CATALOGUE_CODE, value); }
    }

    #endregion
    #region Public Functions

    //-------------------------------------------------
    public void Assign(AccountDoc peer)
    {
      // Adds nothing to the base copy; this overload only narrows the argument to another account.
      base.Assign(peer);
    }

    public override string ToString()
    {
      // Falls back to an empty string, so an account with no name attribute still prints as text
      // instead of null.
      return Name ?? "";
    }
    #endregion
  }
}
