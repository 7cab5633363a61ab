/*
 * Models one retailer as a RETAILER element with a name attribute and a lazily created DataSetsDoc
 * child. Each retailer is an item of RetailersDoc and the parent of the data sets beneath it.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// Represents a retailer used for order fulfilment.
  /// </summary>
  public class RetailerDoc : XactDocContained
  {
    #region Private Fields

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RETAILER");
    private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

    private DataSetsDoc _dataSets;

    #endregion
    #region Constructors

    public RetailerDoc()
      : base(TAG_NAME) { }

    public RetailerDoc(RetailerDoc peer) : base(peer) { }

    #endregion
    #region Properties

    /// <summary>
    /// The retailer's full name.
    /// </summary>
    public string Name
    {
      get { return ReadString(ATTR_NAME); }
      set { Write(ATTR_NAME, value); }
    }

    public DataSetsDoc DataSets
    {
      // The first read creates the container with this retailer as parent and caches it.
      get { return _dataSets ?? (_dataSets = new DataSetsDoc(this)); }
      // Assigns into the owned container rather than replacing it, so the parent link stays
      // intact.
      set { DataSets.Assign(value); }
    }

    #endregion
    #region Property Helpers

    //--------------------------------------------
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    #endregion
    #region Public Functions

    //-------------------------------------------------
    public void Assign(RetailerDoc peer)
    {
      base.Assign(peer);
    }
    #endregion
    #region Protected Functions

    protected override void DestroySubElements()
    {
      base.DestroySubElements();
      // Drops the cached container after base cleanup; the next DataSets read rebuilds it.
      _dataSets = null;
    }

    #endregion
  }
}
