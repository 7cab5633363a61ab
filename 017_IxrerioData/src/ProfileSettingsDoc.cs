/*
 * Holds a requests document and an uploads document as child elements, each created on first read
 * with this document as its parent. The setters hand the value to Assign on the child rather than
 * storing the reference, and DestroySubElements drops both cached children.
 */
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public class ProfileSettingsDoc : XactDoc
  {
    #region fields

    private RequestsDoc _requestsDoc;
    private UploadsDoc _uploadsDoc;

    #endregion

    #region structors

    #endregion

    #region properties

    [NotNull]
    public RequestsDoc RequestsDoc
    {
      get
      {
        if (_requestsDoc == null)
        {
          _requestsDoc = new RequestsDoc(this);
        }
        return _requestsDoc;
      }
      set
      {
        // Going through the getter guarantees a child exists, so setting on a fresh document still
        // has something to Assign into.
        RequestsDoc.Assign(value); 
      }
    }

    [NotNull]
    public UploadsDoc UploadsDoc
    {
      get
      {
        if (_uploadsDoc == null)
        {
          _uploadsDoc = new UploadsDoc(this);
        }
        return _uploadsDoc;
      }
      set
      {
        UploadsDoc.Assign(value);
      }
    }

    #endregion

    #region methods

    protected override void DestroySubElements()
    {
      _requestsDoc = null;
      _uploadsDoc = null;
    }

    #endregion
  }
}
