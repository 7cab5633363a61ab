namespace Core.Data
{
  using System.Windows.Forms;
  using Core.Sys;

  public class XVZipCodesDoc : LastModifiedDoc
  {
    public XVZipCodesDoc ()
      : base (TAG_NAME)
    {
    }

    public XVZipCodesDoc (XMLTag tag)
      : base (tag)
    {
    }

    public XVZipCodesDoc (XVZipCodesDoc peer)
      : base (peer)
    {
    }

    public XVZipCodesDoc (XactDoc parent)
      : base (parent, TAG_NAME)
    {
    }

    public XVZipCodesDoc (XactDoc parent, XMLTag tag)
      : base (parent, tag)
    {
    }

    protected override XMLTag EleTag 
    {
      get 
      {
        return TAG_NAME; 
      }
    }

    public void Assign (XVZipCodesDoc peer)
    {
      base.Assign (peer);
    }

    public void Add (XVZipCountryDoc doc)
    {
      AppendChild (doc);
    }

    public int GetCount ()
    {
      return GetChildCount ();
    }

    public bool GetFirst (out XVZipCountryDoc doc)
    {
      var child = new XVZipCountryDoc ();
      if (base.GetFirstChild(child))
      {
        doc = child;
        return true;
      }
      else
      {
        doc = null;
        return false;
      }
    }

    public bool GetNext (XVZipCountryDoc doc, XVZipCountryDoc nextDoc)
    {
      return base.GetNextChild (doc, nextDoc);
    }

    public bool GetNext (XVZipCountryDoc doc, out XVZipCountryDoc nextDoc)
    {
      var child = new XVZipCountryDoc ();
      if (base.GetNextChild(doc, child))
      {
        nextDoc = child;
        return true;
      }
      else
      {
        nextDoc = null;
        return false;
      }
    }

    public bool GetNext (ref XVZipCountryDoc doc)
    {
      return GetNext (doc, out doc);
    }

    public bool GetNth (int n, XVZipCountryDoc doc)
    {
      return GetNthChild (n, doc);
    }

    public bool GetByNth (int n, ref XVZipCountryDoc doc)
    {
      return GetNthChild (n, doc);
    }

    public bool GetPrev (XVZipCountryDoc doc, XVZipCountryDoc prevDoc)
    {
      return base.GetPrevChild (doc, prevDoc);
    }

    public bool GetPrev (XVZipCountryDoc doc, out XVZipCountryDoc prevDoc)
    {
      var child = new XVZipCountryDoc ();
      if (base.GetPrevChild(doc, child))
      {
        prevDoc = child;
        return true;
      }
      else
      {
        prevDoc = null;
        return false;
      }
    }

    public bool GetPrev (ref XVZipCountryDoc doc)
    {
      return GetPrev (doc, out doc);
    }

    public int Count
    {
      get 
      {
        return GetChildCount ();
      }
    }

    public void Remove (XVZipCountryDoc doc)
    {
      RemoveChild (doc, null);
    }

    public void RemoveAll ()
    {
      RemoveAllChildren ();
    }

    static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("XV_ZIP_CODES");
  }
}
