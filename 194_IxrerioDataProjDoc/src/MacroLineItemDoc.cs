/*
 * Represents one macro line item as a LINE_ITEM element whose attributes hold its category,
 * selector, activity, calculation, formatting flags, note, MIL ids, coverage settings, tags and
 * price note. It derives from MacroObjectDoc, reports MacroObjectType.Item, and implements
 * IMacroLineItem so MacroObjectsDoc can copy any implementation into a new element. Every property
 * reads or writes its attribute on each access with nothing cached, so a getter called after a
 * write sees the new value.
 */
using Core.Data;
using Core.Sys;
using System;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  [Serializable]
  public class MacroLineItemDoc : MacroObjectDoc, IMacroLineItem
  {
    #region Tags

    /// <summary>
    /// These strings are the saved attribute names; changing one breaks reading of documents
    /// already saved with it.
    /// </summary>
    internal static readonly XMLTag TAG_NAME                = XMLTagStrings.GetTag("LINE_ITEM");
    internal static readonly XMLTag ATTR_USE_DEF_ACT        = XMLTagStrings.GetTag("useDefAct");
    internal static readonly XMLTag ATTR_ACTIVITY           = XMLTagStrings.GetTag("activity");
    internal static readonly XMLTag ATTR_BOLD               = XMLTagStrings.GetTag("bold");
    internal static readonly XMLTag ATTR_CALCULATION        = XMLTagStrings.GetTag("calculation");
    internal static readonly XMLTag ATTR_CATEGORY           = XMLTagStrings.GetTag("category");
    internal static readonly XMLTag ATTR_EXCLUDED           = XMLTagStrings.GetTag("excluded");
    internal static readonly XMLTag ATTR_PWI                = XMLTagStrings.GetTag("pwi");
    internal static readonly XMLTag ATTR_SELECTOR           = XMLTagStrings.GetTag("selector");
    internal static readonly XMLTag ATTR_UNDERLINE          = XMLTagStrings.GetTag("underline");
    internal static readonly XMLTag ATTR_ATTACHED           = XMLTagStrings.GetTag("attached");
    internal static readonly XMLTag ATTR_INTERNAL_NOTE      = XMLTagStrings.GetTag("internalNote");
    internal static readonly XMLTag ATTR_IS_MIL_ITEM        = XMLTagStrings.GetTag("isMILItem");
    internal static readonly XMLTag ATTR_MIL_GROUP_ID       = XMLTagStrings.GetTag("milGroupID");
    internal static readonly XMLTag ATTR_MIL_DEPT_ID        = XMLTagStrings.GetTag("milDeptID");
    internal static readonly XMLTag ATTR_MIL_ITEM_ID        = XMLTagStrings.GetTag("milItemID");
    internal static readonly XMLTag ATTR_IS_NOTE            = XMLTagStrings.GetTag("isNote");
    internal static readonly XMLTag ATTR_NOTE_TEXT          = XMLTagStrings.GetTag("noteText");
    internal static readonly XMLTag ATTR_DEPREC_TYPE        = XMLTagStrings.GetTag("deprecType");
    internal static readonly XMLTag ATTR_RECOV              = XMLTagStrings.GetTag("recov");
    internal static readonly XMLTag ATTR_COV                = XMLTagStrings.GetTag("cov");
    internal static readonly XMLTag ATTR_COV_TYPE           = XMLTagStrings.GetTag("covType");
    /// <summary>
    /// Private, unlike the keys above, so only this class reads or writes the tag collection and
    /// its edited flag.
    /// </summary>
    private static readonly XMLTag ATTR_TAG_COLLECTION      = XMLTagStrings.GetTag("tagCol");
    private static readonly XMLTag ATTR_TAGS_EDITED         = XMLTagStrings.GetTag("tagsEdited");

    #endregion

    #region Tags specific to MacroLineItemDoc

    /// <summary>
    /// MacroObjectsDoc.AddLineItem sets these three together, and only when the source item has a
    /// non-empty Div.
    /// </summary>
    private static readonly XMLTag ATTR_IS_COMP = XMLTagStrings.GetTag("isComp");
    private static readonly XMLTag ATTR_DIV = XMLTagStrings.GetTag("div");
    private static readonly XMLTag ATTR_COMP_CODE = XMLTagStrings.GetTag("compCode");
    
    #endregion

    private static readonly XMLTag ATTR_PRICE_NOTE = XMLTagStrings.GetTag("priceNote");

    public MacroLineItemDoc()
      : base(TAG_NAME)
    {
    }

    /// <summary>
    /// Peer constructor that MacroObjectsDoc.Items uses to give each listed item its own object,
    /// apart from the cursor it moves over the children.
    /// </summary>
    public MacroLineItemDoc(MacroLineItemDoc peer)
      : base(peer)
    { }

    public MacroLineItemDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    /// <summary>
    /// Fixed to Item for every instance, whatever attributes are set.
    /// </summary>
    public override MacroObjectType MacroType
    {
      get { return MacroObjectType.Item; }
    }

    public bool UseDefaultAct
    {
      get { return this.ReadBool(ATTR_USE_DEF_ACT); }
      set { this.Write(ATTR_USE_DEF_ACT, value); }
    }

    public string Act
    {
      get { return this.ReadString(ATTR_ACTIVITY); }
      set { this.Write(ATTR_ACTIVITY, value); }
    }

    public bool Bold
    {
      get { return this.ReadBool(ATTR_BOLD); }
      set { this.Write(ATTR_BOLD, value); }
    }

    public string Calc
    {
      get { return this.ReadString(ATTR_CALCULATION); }
      set { this.Write(ATTR_CALCULATION, value); }
    }

    public string CompCode
    {
      get { return this.ReadString(ATTR_COMP_CODE); }
      set { this.Write(ATTR_COMP_CODE, value); }
    }

    public string Cat
    {
      get { return this.ReadString(ATTR_CATEGORY); }
      set { this.Write(ATTR_CATEGORY, value); }
    }

    public bool Excluded
    {
      get { return this.ReadBool(ATTR_EXCLUDED); }
      set { this.Write(ATTR_EXCLUDED, value); }
    }

    public bool PWI
    {
      get { return this.ReadBool(ATTR_PWI); }
      set { this.Write(ATTR_PWI, value); }
    }

    public string Sel
    {
      get { return this.ReadString(ATTR_SELECTOR); }
      set { this.Write(ATTR_SELECTOR, value); }
    }

    public bool Underline
    {
      get { return this.ReadBool(ATTR_UNDERLINE); }
      set { this.Write(ATTR_UNDERLINE, value); }
    }

    /// <summary>
    /// IsComponent is stored apart from Div and CompCode; nothing in this class keeps them in step,
    /// so setting one leaves the others unchanged.
    /// </summary>
    public bool IsComponent
    {
      get { return this.ReadBool(ATTR_IS_COMP); }
      set { this.Write(ATTR_IS_COMP, value); }
    }

    public string Div
    {
      get { return this.ReadString(ATTR_DIV); }
      set { this.Write(ATTR_DIV, value); }
    }

    public bool IsMILItem
    {
      get { return this.ReadBool(ATTR_IS_MIL_ITEM); }
      set { this.Write(ATTR_IS_MIL_ITEM, value); }
    }

    /// <summary>
    /// MIL ids are stored and returned as decimal, not int, like the other two MIL id properties.
    /// </summary>
    public decimal MILGroupID
    {
      get { return this.ReadDecimal(ATTR_MIL_GROUP_ID); }
      set { this.Write(ATTR_MIL_GROUP_ID, value); }
    }

    public decimal MILDeptID
    {
      get { return this.ReadDecimal(ATTR_MIL_DEPT_ID); }
      set { this.Write(ATTR_MIL_DEPT_ID, value); }
    }

    public decimal MILItemID
    {
      get { return this.ReadDecimal(ATTR_MIL_ITEM_ID); }
      set { this.Write(ATTR_MIL_ITEM_ID, value); }
    }

    public bool Attached
    {
      get { return this.ReadBool(ATTR_ATTACHED); }
      set { this.Write(ATTR_ATTACHED, value); }
    }

    public bool InternalNote
    {
      get { return this.ReadBool(ATTR_INTERNAL_NOTE); }
      set { this.Write(ATTR_INTERNAL_NOTE, value); }
    }

    public bool IsNote
    {
      get { return this.ReadBool(ATTR_IS_NOTE); }
      set { this.Write(ATTR_IS_NOTE, value); }
    }

    public string NoteText
    {
      // Unlike the other strings, the note goes through ReadEditorText and WriteEditorText instead
      // of ReadString and Write.
      get { return this.ReadEditorText(ATTR_NOTE_TEXT); }
      set { this.WriteEditorText(ATTR_NOTE_TEXT, value); }
    }

    public int DeprecType
    {
      get { return this.ReadInt(ATTR_DEPREC_TYPE); }
      set { this.Write(ATTR_DEPREC_TYPE, value); }
    }

    public int Recov
    {
      get { return this.ReadInt(ATTR_RECOV); }
      set { this.Write(ATTR_RECOV, value); }
    }

    public string Cov
    {
      get { return this.ReadString(ATTR_COV); }
      set { this.Write(ATTR_COV, value); }
    }

    public CovBaseType CovType
    {
      // Saved as the int value of CovBaseType, so the enum numbering is part of the file format;
      // any int read back is cast without a check.
      get { return (CovBaseType)this.ReadInt(ATTR_COV_TYPE); }
      set { this.Write(ATTR_COV_TYPE, (int)value); }
    }

    /// <summary>
    /// Each get parses the stored string into a new TagCollection, so changing the returned
    /// collection changes nothing in the document until it is assigned back. The setter stores
    /// value.ToString(), so assigning null throws NullReferenceException, and a round trip needs
    /// the TagCollection constructor to accept what ToString writes.
    /// </summary>
    public TagCollection Tags
    {
      get
      {
        var str = this.ReadString(ATTR_TAG_COLLECTION);
        var tags = new TagCollection(str);

        return tags;
      }
      set { this.Write(ATTR_TAG_COLLECTION, value.ToString()); }
    }

    /// <summary>
    /// MacroObjectsDoc.AddLineItem copies Tags only when this flag is true on the source item.
    /// </summary>
    public bool TagsEdited
    {
      get { return this.ReadBool(ATTR_TAGS_EDITED); }
      set { this.Write(ATTR_TAGS_EDITED, value); }
    }

    public string PriceNote
    {
      get { return this.ReadString(ATTR_PRICE_NOTE); }
      set { this.Write(ATTR_PRICE_NOTE, value); }
    }
  }
}
