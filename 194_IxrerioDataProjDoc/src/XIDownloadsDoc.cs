/*
 * Container of XIDownloadDoc entries under XI_DOWNLOADS, adding a lookup by download time.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class XIDownloadsDoc : XactDocContainer<XIDownloadDoc>
  {
    #region Constructors
    public XIDownloadsDoc() : base(TAG_NAME)
    {
    }

    public XIDownloadsDoc(XIDownloadsDoc peer) : base(peer)
    {
    }

    public XIDownloadsDoc(XactDoc parent) : base(parent, TAG_NAME) 
    {
    }
    #endregion

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XI_DOWNLOADS");

    /// <summary>
    /// Walks from GetFirst through GetNext and returns the first entry whose DownloadDateTime
    /// equals downloadDate. With no entries or no match, doc is set to null and the result is
    /// false. With duplicate times, the earliest entry in order wins.
    /// </summary>
    public bool Get(XWDateTime downloadDate, out XIDownloadDoc doc)
    {
      if (GetFirst(out doc))
      {
        do
        {
          if (doc.DownloadDateTime == downloadDate)
            return true;
        } while (this.GetNext(ref doc));
      }
      doc = null; 
      return false;
    }

  }
}
