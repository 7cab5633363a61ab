/*
 * Root of the order-fulfilment tree: an ORDER_FULFILMENT element whose lazily created RetailersDoc
 * leads down through retailers, their data sets and their accounts. Unlike the items below it, it
 * derives from XactDoc directly and can be attached to a parent document through its third
 * constructor.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// Stores the details of how orders are fulfilled.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class OrderFulfilmentDoc : XactDoc
  {
    #region Private Fields

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ORDER_FULFILMENT");

    private RetailersDoc _retailers;

    #endregion
    #region Constructors

    public OrderFulfilmentDoc()
      : base(TAG_NAME) { }

    public OrderFulfilmentDoc(OrderFulfilmentDoc peer) : base(peer) { }

    public OrderFulfilmentDoc(XactDoc parent)
      : base(parent, TAG_NAME) { }

    #endregion
    #region Property Helpers

    //--------------------------------------------
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    #endregion
    #region Public Properties

    //--------------------------------------------
    public RetailersDoc Retailers
    {
      get
      {
        // Built on first use with this document as parent, then cached.
        if (_retailers == null) _retailers = new RetailersDoc(this);
        return _retailers;
      }
      // Goes through the getter, so setting copies the peer's retailers into the owned container
      // rather than swapping the reference.
      set { Retailers.Assign(value); }
    }

    #endregion
    #region Public Functions

    //-------------------------------------------------
    public void Assign(OrderFulfilmentDoc peer)
    {
      base.Assign(peer);
    }
    #endregion
    #region Protected Functions

    protected override void DestroySubElements()
    {
      base.DestroySubElements();
      // Clearing the cache after base cleanup forces a fresh container on the next Retailers read.
      _retailers = null;
    }

    #endregion
  }
}
