/*
 * Models one data set as a DATASET element with a string ID attribute and a lazily built
 * AccountsDoc child holding its accounts. The cached child is dropped in DestroySubElements, so it
 * is rebuilt on the next read.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// Represents a retailer's data set and its accounts.
  /// </summary>
  public class DataSetDoc : XactDocContained
  {
    #region Private Fields

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DATASET");
    private static readonly XMLTag ATTR_DATASET_ID = XMLTagStrings.GetTag("dataSetID");

    private AccountsDoc _accounts;

    #endregion
    #region Constructors

    public DataSetDoc()
      : base(TAG_NAME) { }

    public DataSetDoc(DataSetDoc peer) : base(peer) { }

    #endregion
    #region Properties

    public string DatasetID
    {
      get { return ReadString(ATTR_DATASET_ID); }
      set { Write(ATTR_DATASET_ID, value); }
    }

    public AccountsDoc Accounts
    {
      // Created on first read with this data set as parent; later reads return the same object.
      get { return _accounts ?? (_accounts = new AccountsDoc(this)); }
      // Copies into the owned container through the getter instead of replacing it, so the list
      // keeps this data set as its parent.
      set { Accounts.Assign(value); }
    }

    #endregion
    #region Property Helpers

    //--------------------------------------------
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    #endregion
    #region Public Functions

    //-------------------------------------------------
    public void Assign(DataSetDoc peer)
    {
      base.Assign(peer);
    }
    #endregion
    #region Protected Functions

    protected override void DestroySubElements()
    {
      base.DestroySubElements();
      // Runs after the base cleanup; clearing the cache makes the next Accounts read build a new
      // container.
      _accounts = null;
    }

    #endregion
  }
}
