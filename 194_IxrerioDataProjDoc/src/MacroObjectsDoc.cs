/*
 * Keeps a list of macro line items as LINE_ITEM children of an element tagged OBJECTS. Items are
 * added either by copying any IMacroLineItem into a new MacroLineItemDoc or by appending an
 * existing one, and Items walks the children to rebuild the list on every read.
 */
using Core.Data;
using Core.Sys;
using System;
using System.Collections.Generic;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  [Serializable]
  public class MacroObjectsDoc : XactDoc
  {
    #region Tags

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("OBJECTS");

    #endregion

    public MacroObjectsDoc()
      : base(TAG_NAME)
    {
    }

    public MacroObjectsDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    /// <summary>
    /// Function for adding a line item (new) using the IMacroLineItem interface.
    /// </summary>
    /// <param name="item"></param>
    public void AddLineItem(IMacroLineItem item)
    {
      // Component fields and tags are left out of the initializer because they are copied only
      // under the conditions below. The source's IsComponent is never read; it is derived from Div
      // instead. For example, a source with an empty Div gets no Div, IsComponent or CompCode
      // here, even if its CompCode was set.
      MacroLineItemDoc litem = new MacroLineItemDoc()
      {
        Cat = item.Cat,
        Sel = item.Sel,
        UseDefaultAct = item.UseDefaultAct,
        Act = item.Act,
        Calc = item.Calc,
        Attached = item.Attached,
        InternalNote = item.InternalNote,
        Bold = item.Bold,
        Excluded = item.Excluded,
        PWI = item.PWI,
        Underline = item.Underline,
        IsMILItem = item.IsMILItem,
        MILDeptID = item.MILDeptID,
        MILGroupID = item.MILGroupID,
        MILItemID = item.MILItemID,
        IsNote = item.IsNote,
        NoteText = item.NoteText,
        DeprecType = item.DeprecType,
        Recov = item.Recov,
        Cov = item.Cov,
        CovType = item.CovType,
        PriceNote = item.PriceNote,
        TagsEdited = item.TagsEdited
      };

      var isComp = !String.IsNullOrEmpty(item.Div);
      if (isComp)
      {
        litem.Div = item.Div;
        litem.IsComponent = true;
        litem.CompCode = item.CompCode;
      }

      // Tags are stored only when the source marks them edited; otherwise the new item has no tag
      // collection attribute.
      if (item.TagsEdited)
      {
        litem.Tags = item.Tags;
      }

      this.AppendChild(litem);
    }

    /// <summary>
    /// Function for adding a line item to the list using an existing MacroLineItemDoc
    /// </summary>
    /// <param name="lineItem"></param>
    public void AddLineItem(MacroLineItemDoc lineItem)
    {
      // The given doc is appended directly, with none of the Div or TagsEdited filtering the
      // interface overload applies.
      this.AppendChild(lineItem);
    }

    public List<IMacroLineItem> Items
    {
      get
      {
        var items = new List<IMacroLineItem>();

        // One cursor object is moved over the matching children, and each entry is a new doc built
        // from it by the peer constructor, so the list never holds the cursor itself. With no
        // matching child the list is empty, and changing the returned list adds or removes no
        // children.
        var item = new MacroLineItemDoc();
        if (this.GetFirstChildCheckTag(item))
        {
          do
          {
            items.Add(new MacroLineItemDoc(item));
          }
          while (this.GetNextChildCheckTag(item, item));
        }

        return items;
      }
    }
  }
}
