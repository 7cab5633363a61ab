/*
 * Typed container of DataSetDoc items under a DATASETS element. RetailerDoc builds it with the
 * parent constructor so each retailer's data sets hang beneath it, and Assign leaves the copy
 * entirely to the base container.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// An array of <see cref="DataSetDoc"/>s.
  /// </summary>
  public class DataSetsDoc : XactDocContainer<DataSetDoc>
  {
    #region Private Fields

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DATASETS");

    #endregion
    #region Constructors

    //-------------------------------------------
    public DataSetsDoc()
      : base(TAG_NAME) { }

    public DataSetsDoc(DataSetsDoc peer) : base(peer) { }

    public DataSetsDoc(XactDoc parent)
      : base(parent, TAG_NAME) { }

    #endregion
    #region Property Helpers

    //--------------------------------------------
    protected override XMLTag EleTag { get { return TAG_NAME; } }
    #endregion
    #region Public Functions

    //-------------------------------------------------
    public void Assign(DataSetsDoc peer)
    {
      base.Assign(peer);
    }
    #endregion
  }
}
