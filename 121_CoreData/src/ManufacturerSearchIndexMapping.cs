/*
 * Maps a category id to an Amazon search index and a brand-validity flag, and keeps these mappings
 * as child elements of a serializable container. The container walks its children with GetFirst
 * and GetNext. Each of these allocates a new mapping document for the base class to fill.
 */
using System;
using Core.Sys;

namespace Core.Data
{
  public class AmazonSearchIndexMappingDoc : XactDoc
  {
    private static readonly XMLTag TAG_ID                 = XMLTagStrings.GetTag("AMAZON_SEARCH_INDEX_MAPPING");
    private static readonly XMLTag ATTR_ID                = XMLTagStrings.GetTag("id");
    private static readonly XMLTag ATTR_AMAZON_SEARCH_INDEX = XMLTagStrings.GetTag("asi");
    private static readonly XMLTag ATTR_BRAND_IS_NOT_VALID = XMLTagStrings.GetTag("brandNotValid");

    public AmazonSearchIndexMappingDoc()
      : base(TAG_ID)
    {}

    public AmazonSearchIndexMappingDoc(AmazonSearchIndexMappingDoc peer)
      : base(peer)
    {}

    public AmazonSearchIndexMappingDoc(XactDoc parent)
      : base(parent, TAG_ID)
    {}

    protected override XMLTag EleTag
    {
      get { return TAG_ID; }
    }

    public void Assign(AmazonSearchIndexMappingDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Cat is stored under the id attribute.
    /// </summary>
    public string Cat
    {
      get { return ReadString(ATTR_ID); }
      set { Write(ATTR_ID, value); }
    }

    public string AmazonSearchIndex
    {
      get { return ReadString(ATTR_AMAZON_SEARCH_INDEX); }
      set { Write(ATTR_AMAZON_SEARCH_INDEX, value); }
    }

    public bool BrandIsNotValid
    {
      get { return ReadBool(ATTR_BRAND_IS_NOT_VALID); }
      set { Write(ATTR_BRAND_IS_NOT_VALID, value); }
    }
  }

  [Serializable]
  public class AmazonSearchIndexMappingsDoc : XactDoc, System.Runtime.Serialization.ISerializable
  {
    private static readonly XMLTag TAG_ID                  = XMLTagStrings.GetTag("AMAZON_SEARCH_INDEX_MAPPINGS");

    public AmazonSearchIndexMappingsDoc()
      : base(TAG_ID)
    {}

    /// <summary>
    /// Serialization writes only the base data, and the protected constructor below rebuilds it
    /// from the same SerializationInfo.
    /// </summary>
    void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      base.GetObjectData(info, context);
    }

    public AmazonSearchIndexMappingsDoc(AmazonSearchIndexMappingsDoc peer)
      : base(peer)
    {}

    protected AmazonSearchIndexMappingsDoc(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {}

    protected override XMLTag EleTag
    {
      get { return TAG_ID; }
    }

    public void Assign(AmazonSearchIndexMappingsDoc peer)
    {
      base.Assign(peer);
    }

    public void Add(AmazonSearchIndexMappingDoc deprDoc)
    {
      AppendChild(deprDoc);
    }

    public void Remove(AmazonSearchIndexMappingDoc doc)
    {
      RemoveChild(doc, null);
    }

    public void RemoveAll()
    {
      RemoveAllChildren();
    }

    public bool GetFirst(out AmazonSearchIndexMappingDoc doc)
    {
      var result = new AmazonSearchIndexMappingDoc();
      if (GetFirstChild(result))
      {
        doc = result;
        return true;
      }
      doc = null;
      return false;
    }

    /// <summary>
    /// On success, nextDoc is a new instance rather than doc advanced in place. On failure, it is
    /// null.
    /// </summary>
    public bool GetNext(AmazonSearchIndexMappingDoc doc, out AmazonSearchIndexMappingDoc nextDoc)
    {
      var result = new AmazonSearchIndexMappingDoc();
      if (GetNextChild(doc, result))
      {
        nextDoc = result;
        return true;
      }
      nextDoc = null;
      return false;
    }

    /// <summary>
    /// Passing doc as both input and output replaces the caller's variable with the next mapping,
    /// or with null at the end. After GetFirst, a loop can therefore run while GetNext(ref doc)
    /// returns true.
    /// </summary>
    public bool GetNext(ref AmazonSearchIndexMappingDoc doc)
    {
      return GetNext(doc, out doc);
    }

    /// <summary>
    /// doc is given a new empty mapping before the lookup, so it is non-null even when the method
    /// returns false. Check the return value rather than doc.
    /// </summary>
    public bool Get(string id, out AmazonSearchIndexMappingDoc doc)
    {
      doc = new AmazonSearchIndexMappingDoc();
      return base.GetDocFromID(id, doc);
    }

    public int Count
    {
      get { return GetChildCount(); }
    }
  }
}
