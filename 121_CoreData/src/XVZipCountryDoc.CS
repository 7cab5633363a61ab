namespace Core.Data
{
  using Core.Sys;

  public  class XVZipCountryDoc : XactDoc
  {
    public XVZipCountryDoc () :  base (TAG_NAME)
    {
    }

    public XVZipCountryDoc (XMLTag tag) :  base (tag)
    {
    }

    public XVZipCountryDoc (XVZipCountryDoc peer) :  base (peer)
    {
    }

    public XVZipCountryDoc (XactDoc parent) :  base (parent, TAG_NAME)
    {
    }

    public XVZipCountryDoc (XactDoc parent, XMLTag tag) :  base (parent, tag)
    {
    }

    protected override XMLTag EleTag
    {
      get 
      {
        return TAG_NAME;
      }
    }

    public string Code
    {
      get 
      {
        return ReadString (ATTR_CODE);
      }
      set 
      {
        Write (ATTR_CODE, value);
      }
    }

    public void Assign (XVZipCountryDoc peer)
    {
      base.Assign (peer);
    }

    public void Add (XVZipCodeDoc doc)
    {
      AppendChild (doc);
    }

    public int GetCount ()
    {
      return GetChildCount ();
    }

    public bool GetFirst (out XVZipCodeDoc doc)
    {
      var child = new XVZipCodeDoc ();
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

    public bool GetNext (XVZipCodeDoc doc, XVZipCodeDoc nextDoc)
    {
      return base.GetNextChild (doc, nextDoc);
    }

    public bool GetNext (XVZipCodeDoc doc, out XVZipCodeDoc nextDoc)
    {
      var child = new XVZipCodeDoc ();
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

    public bool GetNext (ref XVZipCodeDoc doc)
    {
      return GetNext (doc, out doc);
    }

    public bool GetNth (int n, XVZipCodeDoc doc)
    {
      return GetNthChild (n, doc);
    }

    public bool GetByNth (int n, ref XVZipCodeDoc doc)
    {
      return GetNthChild (n, doc);
    }

    public bool GetPrev (XVZipCodeDoc doc, XVZipCodeDoc prevDoc)
    {
      return base.GetPrevChild (doc, prevDoc);
    }

    public bool GetPrev (XVZipCodeDoc doc, out XVZipCodeDoc prevDoc)
    {
      var child = new XVZipCodeDoc ();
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

    public bool GetPrev (ref XVZipCodeDoc doc)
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

    public void Remove (XVZipCodeDoc doc)
    {
      RemoveChild (doc, null);
    }

    public void RemoveAll ()
    {
      RemoveAllChildren ();
    }

    static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("XV_ZIP_COUNTRY");

    static private readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag ("code");
  }
}
