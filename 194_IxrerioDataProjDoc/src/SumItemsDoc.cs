/*
 * Wraps XML elements that make up a summary tree: an ordered list of summary items, summary
 * activities and their containers, summary assemblies and their containers, and a saved state
 * element for summary lists. Each wrapper reads and writes its values as XML attributes keyed by
 * static XMLTag fields, and child wrappers are created lazily and cached until DestroySubElements
 * clears them. Navigation methods create a fresh wrapper and let the base class fill it from a
 * child, sibling or parent element, so the wrapper passed in is never moved. SumItemsDoc.Add keeps
 * items sorted by their Compare result, and SumAssembliesDoc.Add keeps assemblies sorted by CmpRef
 * with one per value. SumActivityDoc.Compare ends by comparing its SumAssemblies containers, which
 * compare their assemblies pair by pair.
 */
using System;
using System.Collections;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{

  #region Summary Items Doc

  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SumItemsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<SumItemDoc>
  {
    #region Constants

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUMITEMS");

    #endregion

    #region Creation

    public SumItemsDoc() : base(TAG_NAME) { /* empty block */ }

    public SumItemsDoc([NotNull] SumItemsDoc peer) : base(peer) { /* empty block */ }

    public SumItemsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { /* empty block */ }

    // Used to create an instance but not bind to an XM structure
    internal SumItemsDoc(int empty) : base(0)
		{}

    #endregion

    #region XactDoc Overrides

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    #endregion

    #region Modifiers

    public void Assign([NotNull] SumItemsDoc peer) { base.Assign(peer); }

    /// <summary>
    /// Inserts in sorted order by walking the children from the first and placing the new item
    /// before the first existing child whose Compare against it is zero or positive, so a new item
    /// that ties with existing ones lands before them. If no child qualifies, or there are none, it
    /// is appended. Example: children A, C and new B: A.Compare(B) is negative, C.Compare(B) is
    /// positive, so B goes before C.
    /// </summary>
    public void Add([NotNull] SumItemDoc sumItemDoc)
    {
      // One cursor is reused: GetNextChild(cur, cur) moves it in place to the following child.
      var curSumItemDoc = new SumItemDoc(0); // no XM structure

      // Adding in order
      if (GetFirstChild(curSumItemDoc))
      {
        do
        {
          int comp = curSumItemDoc.Compare(sumItemDoc);

          if (comp >= 0)
          {
            AddChildBefore(curSumItemDoc, sumItemDoc);
            return;
          }
        } while (GetNextChild(curSumItemDoc, curSumItemDoc));
      }
      AppendChild(sumItemDoc);
    }

    /// <summary>
    /// Does nothing when no child has the prefixed ID.
    /// </summary>
    public void Remove(int id)
    {
      SumItemDoc sumItemDoc;
      if (GetFromID(id, out sumItemDoc))
        Remove(sumItemDoc);
    }


    public void Remove(SumItemDoc doc) { RemoveChild(doc, null); }

    public void RemoveAll() { RemoveAllChildren(); }

    #endregion

    #region Accessors

    /// <summary>
    /// The reference string is SumItemDoc.IDPrefix followed by the decimal number, e.g. 7 gives
    /// IDPrefix + "7". doc is non-null even when false is returned, so callers must test the result
    /// rather than the out value.
    /// </summary>
    public bool GetFromID(int id, out SumItemDoc doc)
    {
      string refID = SumItemDoc.IDPrefix + id;
      doc = new SumItemDoc(0); // no XM structure
      return GetDocFromID(refID, doc);
    }

    #endregion


    #region VelroFenDocGetFirst<SumItemDoc> Members

    /// <summary>
    /// Returns false with a null doc when there are no children.
    /// </summary>
    public bool GetFirst(out SumItemDoc doc)
    {
      var curSumItemDoc = new SumItemDoc(0); // no XM structure

      if (GetFirstChild(curSumItemDoc))
      {
        doc = curSumItemDoc;
        return true;
      }
      doc = null;
      return false;
    }

    /// <summary>
    /// A new wrapper receives the next child, so the doc passed in still refers to its own element
    /// afterwards.
    /// </summary>
    public bool GetNext([NotNull] SumItemDoc doc, out SumItemDoc nextDoc)
    {
      var curSumItemDoc = new SumItemDoc(0); // no XM structure

      if (GetNextChild(doc, curSumItemDoc))
      {
        nextDoc = curSumItemDoc;
        return true;
      }

      nextDoc = null;
      return false;
    }

    /// <summary>
    /// Replaces doc with its successor; because the out argument is set to null on failure, doc is
    /// null once the end is passed.
    /// </summary>
    public bool GetNext(ref SumItemDoc doc) { return GetNext(doc, out doc); }

    public bool GetPrev([NotNull] SumItemDoc doc, out SumItemDoc prevDoc)
    {
      var curSumItemDoc = new SumItemDoc(0); // no XM structure

      if (GetPrevChild(doc, curSumItemDoc))
      {
        prevDoc = curSumItemDoc;
        return true;
      }

      prevDoc = null;
      return false;
    }

    /// <summary>
    /// Same as the ref GetNext but moves backwards; doc becomes null before the first child.
    /// </summary>
    public bool GetPrev(ref SumItemDoc doc) { return GetPrev(doc, out doc); }

    #endregion

    #region SummaryItemsDoc.GetFirst||GetNext Enumerator

    public int Count { [SchemaMethod(ExcludeFromSchema = true)] get { return GetChildCount(); } }


    /// <summary>
    /// One more than the largest child ID, with the running maximum starting at 0: IDs 1, 4, 2 give
    /// 5, an empty list gives 1, and only negative IDs also give 1. Gaps left by removed items are
    /// not reused.
    /// </summary>
    public int NextAvailID
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        int id = 0;

        SumItemDoc sid;
        if (GetFirst(out sid))
          do
          {
            int sidID = (int)sid.ID;
            if (sidID > id)
              id = sidID;
          } while (GetNext(ref sid));

        return id + 1;
      }
    }

    public IEnumerator GetEnumerator()
    {
      return new XactDocGetFirstNextEnumerator<SumItemDoc>(this);
    }

    /// <summary>Return the nth child or null</summary>
    public SumItemDoc this[int n]
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        // n goes straight to GetNthChild; null is returned when it finds no nth child.
        var nChild = new SumItemDoc();
        if (GetNthChild(n, nChild))
          return nChild;

        return null;
      }
    }

    #endregion
  }
  #endregion


  #region SumActivityDoc

  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SumActivityDoc : XactDocContained
  {
    #region Constants

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUM_ACTIVITY");

    /// <summary>
    /// Attribute keys; each property below reads and writes the attribute named by its key.
    /// </summary>
    private static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("act");

    private static readonly XMLTag ATTR_LAB_BASE = XMLTagStrings.GetTag("labBase");
    private static readonly XMLTag ATTR_LAB_MARKUP = XMLTagStrings.GetTag("labMarkup");
    private static readonly XMLTag ATTR_LAB_BURDEN = XMLTagStrings.GetTag("labBurden");
    private static readonly XMLTag ATTR_MAT_CS = XMLTagStrings.GetTag("matCS");
    private static readonly XMLTag ATTR_MAT_NCS = XMLTagStrings.GetTag("matNCS");
    private static readonly XMLTag ATTR_EQU = XMLTagStrings.GetTag("equ");
    private static readonly XMLTag ATTR_MKT = XMLTagStrings.GetTag("mkt");
    private static readonly XMLTag ATTR_HO_ADJ = XMLTagStrings.GetTag("hoAdj");

    private static readonly XMLTag ATTR_PHASE = XMLTagStrings.GetTag("phs");

    private static readonly XMLTag ATTR_UP_MOD = XMLTagStrings.GetTag("upMod");
    private static readonly XMLTag ATTR_SC_MOD = XMLTagStrings.GetTag("scMod");
    private static readonly XMLTag ATTR_TR_MOD = XMLTagStrings.GetTag("trMod");
    
    private static readonly XMLTag ATTR_TAGS = XMLTagStrings.GetTag("tags");

    #endregion


    #region Creation

    /// <summary>
    /// A newly built activity gets phase 112, the same value the PhaseID getter falls back to.
    /// </summary>
    public SumActivityDoc() : base(TAG_NAME) { PhaseID = 112; }

    public SumActivityDoc([NotNull] SumActivityDoc peer) : base(peer) { /* empty block */ }

    /// <summary>
    /// Passes the argument to the base unbound constructor; the navigation methods of
    /// SumActivitiesDoc build instances this way.
    /// </summary>
    internal SumActivityDoc(int empty) : base(empty) { /* empty block */ }

    #endregion


    #region XactDoc Overrides

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion


    #region Sub Element Info

    /// <summary>
    /// Cached wrapper for the child container; built on first access and cleared by
    /// DestroySubElements.
    /// </summary>
    private SumAssembliesDoc _sumAssemblies;

    /// <summary>
    /// The getter builds the container with this element as its parent on first use, then returns
    /// the cached one.
    /// </summary>
    public SumAssembliesDoc SumAssemblies
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
      get
      {
        if (_sumAssemblies == null)
          _sumAssemblies = new SumAssembliesDoc(this);

        return _sumAssemblies;
      }

      // Assigning copies the given container's content into this element's own container through
      // Assign instead of replacing the field.
      set { SumAssemblies.Assign(value); }
    }


    /// <summary>
    /// Dropping the cache makes the next SumAssemblies access build a new wrapper.
    /// </summary>
    protected override void DestroySubElements() { _sumAssemblies = null; }

    #endregion

    #region Properties

    /// <summary>
    /// Used as the first sort key in Compare and as the result of GetKey.
    /// </summary>
    [NotNull]
    public string Act
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(ATTR_ACT); }
      set { Write(ATTR_ACT, value); }
    }

    public Double LabBase
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_LAB_BASE); }
      set { Write(ATTR_LAB_BASE, value); }
    }

    public Double LabMarkup
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_LAB_MARKUP); }
      set { Write(ATTR_LAB_MARKUP, value); }
    }

    public Double LabBurden
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_LAB_BURDEN); }
      set { Write(ATTR_LAB_BURDEN, value); }
    }

    public Double MatCS
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_MAT_CS); }
      set { Write(ATTR_MAT_CS, value); }
    }

    public Double MatNCS
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_MAT_NCS); }
      set { Write(ATTR_MAT_NCS, value); }
    }

    public Double Equ
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_EQU); }
      set { Write(ATTR_EQU, value); }
    }

    public Double Mkt
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_MKT); }
      set { Write(ATTR_MKT, value); }
    }

    public Double HomeAdj
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_HO_ADJ); }
      set { Write(ATTR_HO_ADJ, value); }
    }


    /// <summary>This is a tradtional (non-"phase manager") phaseID</summary>
    [MethodCertified]
    public int PhaseID
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
      get
      {
        // If reading the stored value overflows int, the getter writes 112 back and returns it, so
        // a read can change the document and later reads return 112.
        try { return ReadInt(ATTR_PHASE); }
        catch (OverflowException) { PhaseID = 112; return 112; }
      }
      set { Write(ATTR_PHASE, value); }
    }

    public bool UnitPriceModified
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadBool(ATTR_UP_MOD); }
      set { Write(ATTR_UP_MOD, value); }
    }

    public bool SoftCostsModified
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadBool(ATTR_SC_MOD); }
      set { Write(ATTR_SC_MOD, value); }
    }

    public bool TradeModified
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadBool(ATTR_TR_MOD); }
      set { Write(ATTR_TR_MOD, value); }
    }


    /// <summary>Space seperated list of strings</summary>
    [NotNull]
    public string Tags
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(ATTR_TAGS); }
      set { Write(ATTR_TAGS, value); }
    }

    #endregion Properties



    #region Funcs

    public void Assign([NotNull] SumActivityDoc peer)
    { base.Assign(peer); }


    /// <summary>
    /// Lexicographic: Act first, then LabBase, LabMarkup, LabBurden, MatCS, MatNCS, Equ, Mkt and
    /// HomeAdj, then the assemblies; the first nonzero result wins. Example: equal Act with LabBase
    /// 10 against 12 returns a negative value without looking further. double.CompareTo orders NaN
    /// below every number and equal to NaN.
    /// </summary>
    public int Compare([NotNull] SumActivityDoc peer)
    {
      // Ordinal comparison is case-sensitive and ignores culture.
      int r = string.CompareOrdinal(Act, peer.Act);
      if (r != 0)
        return r;

      double d = LabBase;
      r = d.CompareTo(peer.LabBase);
      if (r != 0)
        return r;

      d = LabMarkup;
      r = d.CompareTo(peer.LabMarkup);
      if (r != 0)
        return r;

      d = LabBurden;
      r = d.CompareTo(peer.LabBurden);
      if (r != 0)
        return r;

      d = MatCS;
      r = d.CompareTo(peer.MatCS);
      if (r != 0)
        return r;

      d = MatNCS;
      r = d.CompareTo(peer.MatNCS);
      if (r != 0)
        return r;

      d = Equ;
      r = d.CompareTo(peer.Equ);
      if (r != 0)
        return r;

      d = Mkt;
      r = d.CompareTo(peer.Mkt);
      if (r != 0)
        return r;

      r = HomeAdj.CompareTo(peer.HomeAdj);
      if (r != 0)
        return r;

      // Reading SumAssemblies on both sides builds their container wrappers if they are not yet
      // cached.
      return SumAssemblies.Compare(peer.SumAssemblies);
    }

    public override string GetKey() { return Act; }


    /// <summary>
    /// Passes 2 to GetParent and then requires the found element's tag to be SumItemDoc.TAG_NAME;
    /// sumItem is non-null even when false is returned.
    /// </summary>
    public bool GetSumItem(out SumItemDoc sumItem)
    {
      sumItem = new SumItemDoc(0); // No XM Structure
      if (!GetParent(sumItem, 2) || sumItem.DocTag != SumItemDoc.TAG_NAME)
        return false;

      return true;
    }

    /// <summary>
    /// Succeeds only when the direct parent carries the SumActivitiesDoc tag.
    /// </summary>
    public bool GetSumActivities(out SumActivitiesDoc sumActs)
    {
      sumActs = new SumActivitiesDoc(0); // No XM structure
      if (!GetParent(sumActs) || sumActs.DocTag != SumActivitiesDoc.TAG_NAME)
        return false;

      return true;
    }

    /// <summary>
    /// Moves through the parent container; returns false with a null doc when there is no
    /// SumActivitiesDoc parent.
    /// </summary>
    public bool GetNextSibling(out SumActivityDoc doc)
    {
      doc = null;
      SumActivitiesDoc sumActs;
      if (!GetSumActivities(out sumActs))
        return false;

      return sumActs.GetNext(this, out doc);
    }

    public bool GetPrevSibling(out SumActivityDoc doc)
    {
      doc = null;
      SumActivitiesDoc sumActs;
      if (!GetSumActivities(out sumActs))
        return false;

      return sumActs.GetPrev(this, out doc);
    }


    /// <summary>
    /// Scans only the siblings after this activity, so this one is never matched; it stops at the
    /// first whose PhaseID equals phaseID.
    /// </summary>
    public bool GetNextSumActUsingPhase(int phaseID, [CanBeNull] out SumActivityDoc nextSumAct)
    {
      if (GetNextSibling(out nextSumAct))
        do
        {
          if (nextSumAct.PhaseID == phaseID)
            return true;
        } while (nextSumAct.GetNextSibling(out nextSumAct));

      return false;
    }

    /// <summary>
    /// Checks that the tags attribute exists before searching, so an activity without one returns
    /// false; the search is done by SysString.StringListContainsString on the Tags list.
    /// </summary>
    public bool HasTag(string tag)
    { return (AttributeExists(ATTR_TAGS) && SysString.StringListContainsString(Tags, tag)); }

    #endregion Funcs
  }

  #endregion SumActivityDoc



  #region Summary Activities Doc

  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SumActivitiesDoc : XactDocContainer<SumActivityDoc>
  {
    #region Constants

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUM_ACTIVITIES");

    #endregion


    #region Creation

    public SumActivitiesDoc() : base(TAG_NAME) { /* empty block */ }

    public SumActivitiesDoc([NotNull] SumActivitiesDoc peer) : base(peer) { /* empty block */ }

    public SumActivitiesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { /* empty block */ }

    // Used to create an instance but not bind to an XM structure
    internal SumActivitiesDoc(int empty) : base(0) {}

    #endregion

    #region XactDoc Overrides

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion

    #region Modifiers

    public void Assign([NotNull] SumActivitiesDoc peer) { base.Assign(peer); }

    /// <summary>
    /// Walks both collections in step and returns the first nonzero element comparison. If one runs
    /// out first, the bool comparison makes the shorter side lower: with two equal items against
    /// three, the third step has false against true and returns a negative value. Two empty
    /// collections compare equal.
    /// </summary>
    public int Compare([NotNull] SumActivitiesDoc peer)
    {
      SumActivityDoc sDoc, pDoc;
      bool gotSDoc = GetFirst(out sDoc);
      bool gotPDoc = peer.GetFirst(out pDoc);

      for (; ;)
      {
        if (!gotSDoc && !gotPDoc) // Neither got
          return 0;

        if (gotSDoc != gotPDoc) // Different number in collection
          return gotSDoc.CompareTo(gotPDoc);

        int r = sDoc.Compare(pDoc);
        if (r != 0)
          return r;

        // Both cursors advance together, so position n is always compared with position n.
        gotSDoc = GetNext(ref sDoc);
        gotPDoc = peer.GetNext(ref pDoc);
      }
    }

    #endregion

		#region Accessors

    /// <summary>
    /// Binds the caller's instance to the direct parent; unlike GetSumItem on the activity, no tag
    /// check is made.
    /// </summary>
    public bool GetSummaryItem([NotNull] SumItemDoc sumItem) { return GetParent(sumItem); }


    /// <summary>
    /// Scans from the first child, unlike GetNextSumActUsingPhase which begins after the current
    /// activity; stops at the first matching PhaseID.
    /// </summary>
    public bool GetFirstSumActUsingPhase(int phaseID, [CanBeNull] out SumActivityDoc sumAct)
    {
      if (GetFirst(out sumAct))
        do
        {
          if (sumAct.PhaseID == phaseID)
            return true;
        } while (GetNext(ref sumAct));

      return false;
    }

    #endregion Accessors
  }
  #endregion SumActivitiesDoc


  #region SumAssemblyDoc

  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SumAssemblyDoc : XactDoc
  {
    #region Constants

    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUM_ASSEMBLY");

    /// <summary>
    /// Both references are stored as prefixed strings; CmpRef and SptRef convert them to and from
    /// numbers.
    /// </summary>
    private static readonly XMLTag ATTR_CMP_REF = XMLTagStrings.GetTag("cmpRef");
    private static readonly XMLTag ATTR_SPT_REF = XMLTagStrings.GetTag("sptRef");

    private static readonly XMLTag ATTR_DIRECT = XMLTagStrings.GetTag("direct");

    #endregion


    #region Creation

    public SumAssemblyDoc() : base(TAG_NAME) { /* empty block */ }

    public SumAssemblyDoc(SumAssemblyDoc peer) : base(peer) { /* empty block */ }

    public SumAssemblyDoc(XactDoc parent) : base(parent, TAG_NAME) { /* empty block */ }

    #endregion


    #region XactDoc Overrides

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion


    #region Funcs

    public void Assign(SumAssemblyDoc peer) { base.Assign(peer); }


    /// <summary>
    /// Orders by CmpRef, then SptRef, then DirectYield; each step parses the stored reference
    /// strings again.
    /// </summary>
    public int Compare(SumAssemblyDoc peer)
    {
      int r;

      int ref1 = CmpRef;
      r = ref1.CompareTo(peer.CmpRef);
      if (r != 0)
        return r;

      r = SptRef.CompareTo(peer.SptRef);
      if (r != 0)
        return r;

      r = DirectYield.CompareTo(peer.DirectYield);
      if (r != 0)
        return r;

      return 0;
    }


    /// <summary>
    /// Raw attribute text behind CmpRef; only CmpRef uses it.
    /// </summary>
    private string CmpRefString
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(ATTR_CMP_REF); }
      set { Write(ATTR_CMP_REF, value); }
    }

    private string SptRefString
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(ATTR_SPT_REF); }
      set { Write(ATTR_SPT_REF, value); }
    }

    public double DirectYield
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadDouble(ATTR_DIRECT); }
      set { Write(ATTR_DIRECT, value); }
    }


    /// <summary>
    /// Drops as many leading characters as ComponentDoc.IDPrefix has, without checking them, and
    /// parses the rest, so IDPrefix + "12" reads back as 12. A stored string shorter than the
    /// prefix makes Substring throw, and a non-numeric remainder makes Convert.ToInt32 throw.
    /// </summary>
    public int CmpRef
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        string cmpRefString = CmpRefString;
        return Convert.ToInt32(cmpRefString.Substring(ComponentDoc.IDPrefix.Length));
      }
      set { CmpRefString = ComponentDoc.IDPrefix + value; }
    }

    /// <summary>
    /// An empty string reads as 0; otherwise the prefix length is skipped and the rest parsed as
    /// for CmpRef. Setting 0 writes the prefix plus "0", which also reads back as 0.
    /// </summary>
    public int SptRef
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        string sptRefString = SptRefString;

        if (sptRefString.Length > 0)
          return Convert.ToInt32(sptRefString.Substring(SuppEventDoc.IDPrefix.Length));

        return 0;
      }
      set { SptRefString = SuppEventDoc.IDPrefix + value; }
    }


    /// <summary>
    /// Passes 4 to GetParent and requires the SumItemDoc tag on the element found.
    /// </summary>
    public bool GetSumItem(out SumItemDoc sumItem)
    {
      sumItem = new SumItemDoc();
      if (!GetParent(sumItem, 4) || sumItem.DocTag != SumItemDoc.TAG_NAME)
        return false;

      return true;
    }

    /// <summary>
    /// Passes 2 to GetParent and requires the SumActivityDoc tag on the element found.
    /// </summary>
    public bool GetSumActivity(out SumActivityDoc sumAct)
    {
      sumAct = new SumActivityDoc();
      if (!GetParent(sumAct, 2) || sumAct.DocTag != SumActivityDoc.TAG_NAME)
        return false;

      return true;
    }

    /// <summary>Shortcut function</summary>
    public bool GetSumAssemblies(out SumAssembliesDoc sumAsms)
    {
      // Succeeds only when the direct parent carries the SumAssembliesDoc tag.
      sumAsms = new SumAssembliesDoc();
      if (!GetParent(sumAsms) || sumAsms.DocTag != SumAssembliesDoc.TAG_NAME)
        return false;

      return true;
    }

    /// <summary>
    /// Works through the parent container; false with a null doc when the parent is not a
    /// SumAssembliesDoc.
    /// </summary>
    public bool GetNextSibling(out SumAssemblyDoc doc)
    {
      doc = null;
      SumAssembliesDoc sumAsms;
      if (!GetSumAssemblies(out sumAsms))
        return false;

      return sumAsms.GetNext(this, out doc);
    }

    public bool GetPrevSibling(out SumAssemblyDoc doc)
    {
      doc = null;
      SumAssembliesDoc sumAsms;
      if (!GetSumAssemblies(out sumAsms))
        return false;

      return sumAsms.GetPrev(this, out doc);
    }

    #endregion
  }

  #endregion


  #region SumAssembliesDoc

  [ClassCertified(NoMonetaryCalculations = true)]
  public partial class SumAssembliesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<SumAssemblyDoc>
  {
    #region Constants

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUM_ASSEMBLIES");

    #endregion


    #region Creation

    public SumAssembliesDoc() : base(TAG_NAME) { /* empty block */ }

    public SumAssembliesDoc(SumAssembliesDoc peer) : base(peer) { /* empty block */ }

    public SumAssembliesDoc(XactDoc parent) : base(parent, TAG_NAME) { /* empty block */ }

    #endregion


    #region XactDoc Overrides

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion


    #region Funcs

    public void Assign(SumAssembliesDoc peer) { base.Assign(peer); }


    /// <summary>
    /// Same step-by-step comparison as SumActivitiesDoc.Compare: the first differing assembly
    /// decides, a shorter collection compares lower, and two empty ones are equal.
    /// </summary>
    public int Compare(SumAssembliesDoc peer)
    {
      SumAssemblyDoc sDoc, pDoc;
      bool gotSDoc = GetFirst(out sDoc);
      bool gotPDoc = peer.GetFirst(out pDoc);

      for (; ; )
      {
        if (!gotSDoc && !gotPDoc) // Neither got
          return 0;

        if (gotSDoc != gotPDoc) // Different number in collection
          return gotSDoc.CompareTo(gotPDoc);

        int r = sDoc.Compare(pDoc);
        if (r != 0)
          return r;

        gotSDoc = GetNext(ref sDoc);
        gotPDoc = peer.GetNext(ref pDoc);
      }
    }

    /// <remarks>
    /// Special work as we only want 1 SUM_ASSEMBLY per comp
    /// </remarks>
    public void Add(SumAssemblyDoc sumAsmDoc)
    {
      // Walks the children in order, assuming they are already ascending by CmpRef, as they are
      // when every one was inserted through this method.
      var curDoc = new SumAssemblyDoc();
      int newCmpRef = sumAsmDoc.CmpRef;

      if (GetFirstChild(curDoc))
        do
        {
          int curRef = curDoc.CmpRef;

          // Inserting before the old child and then removing it keeps the replacement in the same
          // position.
          if (curRef == newCmpRef) // Replace section
          {
            AddChildBefore(curDoc, sumAsmDoc);
            RemoveChild(curDoc, null);
            return;
          }

          // Example: children with CmpRef 3, 5, 9. Adding 5 replaces the existing 5, adding 7 goes
          // before 9, and adding 10 passes every child and is appended.
          if (curRef > newCmpRef)
          {
            AddChildBefore(curDoc, sumAsmDoc);
            return;
          }
        } while (GetNextChild(curDoc, curDoc));

      AppendChild(sumAsmDoc);
    }

    public void Remove(SumAssemblyDoc doc) { RemoveChild(doc, null); }
    #endregion


    #region VelroFenDocGetFirst<SumAssemblyDoc> Members

    /// <summary>
    /// Returns false with a null doc when there are no assemblies.
    /// </summary>
    public bool GetFirst(out SumAssemblyDoc doc)
    {
      var nDoc = new SumAssemblyDoc();
      if (GetFirstChild(nDoc))
      {
        doc = nDoc;
        return true;
      }
      doc = null;
      return false;
    }

    /// <summary>
    /// Fills a new wrapper, so the doc passed in is left on its own element.
    /// </summary>
    public bool GetNext(SumAssemblyDoc doc, out SumAssemblyDoc nextDoc)
    {
      var nDoc = new SumAssemblyDoc();
      if (GetNextChild(doc, nDoc))
      {
        nextDoc = nDoc;
        return true;
      }
      nextDoc = null;
      return false;
    }

    /// <summary>
    /// doc becomes null once it is moved past the last assembly.
    /// </summary>
    public bool GetNext(ref SumAssemblyDoc doc) { return GetNext(doc, out doc); }

    public bool GetPrev(SumAssemblyDoc doc, out SumAssemblyDoc prevDoc)
    {
      var curDoc = new SumAssemblyDoc();
      if (GetPrevChild(doc, curDoc))
      {
        prevDoc = curDoc;
        return true;
      }
      prevDoc = null;
      return false;
    }

    /// <summary>
    /// doc becomes null once it is moved before the first assembly.
    /// </summary>
    public bool GetPrev(ref SumAssemblyDoc doc) { return GetPrev(doc, out doc); }

    #endregion

    #region SumAssemblyDoc.GetFirst||GetNext Enumerator

    public int Count { [SchemaMethod(ExcludeFromSchema = true)] get { return GetChildCount(); } }
		
    public IEnumerator GetEnumerator()
		{ return new XactDocGetFirstNextEnumerator<SumAssemblyDoc>(this); }


    /// <summary>Return the nth child or null</summary>
    public SumAssemblyDoc this[int n]
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        // Returns null when GetNthChild finds no child at position n.
        var nChild = new SumAssemblyDoc();
        if (GetNthChild(n, nChild))
          return nChild;

        return null;
      }
    }
    #endregion
  }

  #endregion


  #region State doc for summary windows

  /// <summary>
  /// Saves internal state of SummaryList's
  /// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
  public class SummaryListStateDoc : XactDoc
  {
    #region Constants

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SumListState");

    /// <summary>
    /// Stored as its int value, so the order of these members fixes the numbers written to the
    /// document.
    /// </summary>
    public enum GroupBy { Alphabetical = 0, Trade, Division, Cat }

    // Attributes
    private static readonly XMLTag GROUP_BY         = XMLTagStrings.GetTag("groupBy");
    private static readonly XMLTag SHOW_GROUP_FOOTER = XMLTagStrings.GetTag("showGrpFooter");

		private static readonly XMLTag IN_SKETCH = XMLTagStrings.GetTag("inSketch");
    /// <summary>
    /// Stored as an int through InSketch, with inEstimate as 0.
    /// </summary>
    public enum SLType { inEstimate, inSketchSummary, inSketchRelItemSummary }
    #endregion


    #region Creation

    public SummaryListStateDoc() : base(TAG_NAME) { /* empty block */ }

    public SummaryListStateDoc(SummaryListStateDoc peer) : base(peer) { /* empty block */ }

    public SummaryListStateDoc(XactDoc parent) : base(parent, TAG_NAME) { /* empty block */ }

    #endregion


    #region XactDoc Overrides

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    #endregion


    #region Attribute functions

    /// <summary>
    /// The stored int is cast without a range check, so a number outside the members gives an
    /// unnamed enum value rather than an error.
    /// </summary>
    public GroupBy GroupByEnum
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
      get { return (GroupBy)ReadInt(GROUP_BY); }
      set { Write(GROUP_BY, (int)value); }
    }

    public bool ShowGroupFooter
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadBool(SHOW_GROUP_FOOTER); }
      set { Write(SHOW_GROUP_FOOTER, value); }
    }

    #endregion

    #region SL Doc Functions

    /// <summary>
    /// Cached list wrapper, built with this element as parent on first access and cleared by
    /// DestroySubElements.
    /// </summary>
    private SmartListDoc _slDoc;

    public SmartListDoc SLDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
      get
      {
        if (_slDoc == null)
          _slDoc = new SmartListDoc(this);
        return _slDoc;
      }
      // Copies the given list into this element's own list through Assign instead of replacing the
      // field.
      set { SLDoc.Assign(value); }
    }


    protected override void DestroySubElements() { _slDoc = null; }


    /// <summary>
    /// Reports the base IsEmpty result for this element.
    /// </summary>
    public bool IsNew { [SchemaMethod(ExcludeFromSchema = true)] get { return IsEmpty(); } }
    #endregion

    #region In Sketch Functions

    /// <summary>
    /// Same unchecked int cast as GroupByEnum, so out-of-range stored numbers give unnamed SLType
    /// values.
    /// </summary>
    public SLType InSketch
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
      get { return (SLType)ReadInt(IN_SKETCH); }
      set { Write(IN_SKETCH, (int)value); }
    }

    #endregion
  }

  #endregion
}
