using InfDateTime = System.DateTime;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.DataTransfer.Model
{
  /// <summary>
  /// Settings for a price-list download request, carrying its own copy of the price-list catalog.
  /// </summary>
  public class RequestInfo
  {
    #region Instance properties, indexers, etc.

    public string ReQuestString { get; set; }

    /// <summary>
    /// Specify if the RequstString contains custom formatting. 
    /// if true, does not check the "(" , and "," to get the zipcode and statecode.
    /// </summary>
    public bool Custom { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether we want the routines to try to build a zip code when formatting the request string.
    /// </summary>
    /// <value><c>true</c> if zip code is required; otherwise, <c>false</c>.</value>
    public bool RequestZipCode { get; set; }

    /// <summary>
    /// Specify if we want to be able to do FendaNex request to all the profiles or not.
    /// </summary>
    public bool AllProfiles { get; set; }

    /// <summary>
    /// Specify if the download from web has been requested by the user or auto.
    /// </summary>
    public bool Automatic { get; set; }

    public PLCatalogDoc PLCatDoc { get; set; }

    #endregion Instance properties, indexers, etc.

    #region Construction

    public RequestInfo(ICoreTables coreTables)
    {
      AllProfiles = false;
      // Zip code building is on by default; the other options start off.
      RequestZipCode = true;
      Automatic = false;
      XactDoc doc;
      // The catalog is read from global data and may be missing.
      coreTables.GlobalData.Get(GlobalDataType.PriceListCatalog, out doc);
      var plCatDoc = new PLCatalogDoc();

      // With no stored catalog, the request keeps an empty document instead of null.
      if (doc != null)
      {
        plCatDoc.CloneReferenceFrom(doc);
      }

      PLCatDoc = plCatDoc;
    }

    #endregion Construction
  }
}
