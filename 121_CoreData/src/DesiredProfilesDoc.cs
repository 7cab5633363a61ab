/*
 * Manages the DESIRED_PROFILES list element: adding, inserting and removing DesiredProfileDoc
 * children, finding them by ID and walking them in order. Each lookup fills a new
 * DesiredProfileDoc through the base class child accessors. Get scans forward from the first
 * child, so ID searches are linear, and enumeration uses the same first/next walk.
 */
using System.Collections.Generic;
using System.Collections;

using Core.Sys;

namespace Core.Data
{
  public class DesiredProfilesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<DesiredProfileDoc>
  {
    #region Constructors

    public DesiredProfilesDoc() 
      : base(TAG_ID)
    {}

    public DesiredProfilesDoc(DesiredProfilesDoc peer)
      : base(peer)
    {}

    public DesiredProfilesDoc(XactDoc parent) 
      : base(parent, TAG_ID)
    {}

    #endregion Constructors

    #region Protected members

    protected override XMLTag EleTag { get { return TAG_ID; } }

    #endregion

    #region Methods I must implement

    public void Assign(DesiredProfilesDoc peer)
    {
      base.Assign(peer);
    }

    public void Add(DesiredProfileDoc desiredProfileDoc)
    {
      base.AppendChild(desiredProfileDoc);
    }

    /// <summary>
    /// When the ID is found, the new entry goes before it, or after it by stepping to its next
    /// sibling, and if it is the last child the code falls through to the append. When the ID is
    /// missing, insertBefore puts the entry first; otherwise it is appended. With children 1,2,3,
    /// Insert(x, 2, false) gives 1,2,x,3 and Insert(x, 9, true) gives x,1,2,3.
    /// </summary>
    public void Insert(DesiredProfileDoc desiredProfileDoc, int id, bool insertBefore)
    {
      DesiredProfileDoc profileDoc;

      if (Get(id, out profileDoc))
      {
        if (insertBefore)
        {
          base.AddChildBefore(profileDoc, desiredProfileDoc);
          return;
        }

        // The same object is passed as both the current child and the result, so on success
        // profileDoc refers to the following sibling.
        if (base.GetNextChild(profileDoc, profileDoc))
        {
          base.AddChildBefore(profileDoc, desiredProfileDoc);
          return;
        }
      }

      else if (insertBefore)
      {
        if (GetFirst(out profileDoc))
        {
          base.AddChildBefore(profileDoc, desiredProfileDoc);
          return;
        }
      }
        
      base.AppendChild(desiredProfileDoc); 
    }

    public void Remove(int id)
    {
      DesiredProfileDoc doc;

      if (Get(id, out doc))
        Remove(doc);
    }

    public void Remove(DesiredProfileDoc doc)
    {
      base.RemoveChild(doc, null);
    }

    public void RemoveAll()
    {
      base.RemoveAllChildren();
    }

    /// <summary>
    /// Returns true for the first child whose ID matches; on false, doc is null, because GetFirst
    /// or the last GetNext set it to null.
    /// </summary>
    public bool Get(int id, out DesiredProfileDoc doc)
    {
      if (GetFirst(out doc))
      {
        do
        {
          if (doc.ID == id)
            return true;
        } while (GetNext(ref doc));
      }

      return false;
    }

    public bool GetFirst(out DesiredProfileDoc doc)
    {
      DesiredProfileDoc localDoc = new DesiredProfileDoc();

      if (base.GetFirstChild(localDoc))
      {
        doc = localDoc;
        return true;
      }

      else
      {
        doc = null;
        return false;
      }
    }

    /// <summary>
    /// Each call creates a new wrapper, so two calls return separate objects even for the same
    /// child.
    /// </summary>
    public bool GetNext(DesiredProfileDoc doc, out DesiredProfileDoc nextDoc)
    {
      DesiredProfileDoc localDoc = new DesiredProfileDoc();

      if (base.GetNextChild(doc, localDoc))
      {
        nextDoc = localDoc;
        return true;
      }

      else
      {
        nextDoc = null;
        return false;
      }
    }

    /// <summary>
    /// Overwrites doc with the next child, or with null at the end; the false result ends the
    /// do/while loops in Get and SameAs.
    /// </summary>
    public bool GetNext(ref DesiredProfileDoc doc)
    {
      return GetNext(doc, out doc);
    }

    public bool GetPrev(DesiredProfileDoc doc, out DesiredProfileDoc prevDoc)
    {
      DesiredProfileDoc localDoc = new DesiredProfileDoc();

      if (base.GetPrevChild(doc, localDoc))
      {
        prevDoc = localDoc;
        return true;
      }

      else
      {
        prevDoc = null;
        return false;
      }
    }

    public bool GetPrev(ref DesiredProfileDoc doc)
    {
      return GetPrev(doc, out doc);
    }

    public int GetPosition(DesiredProfileDoc doc)
    {
      return base.GetChildPos(doc);
    }

    #endregion

    #region IEnumerable<DesiredProfileDoc>

    public int Count { get { return base.GetChildCount(); } }

    public IEnumerator GetEnumerator()
    {
      return new XactDocGetFirstNextEnumerator<DesiredProfileDoc>(this);
    }

    /// <summary>
    /// Returns null rather than throwing when GetNthChild finds no child at n.
    /// </summary>
    public DesiredProfileDoc this[int n]
    {
      get 
      { 
        DesiredProfileDoc peRet = new DesiredProfileDoc();

        if (base.GetNthChild(n, peRet))
        {
          return peRet;
        }

        return null;
      }
    }

    #endregion IEnumerable<DesiredProfileDoc>

    #region Data

    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DESIRED_PROFILES");

    #endregion
   
  }
}
