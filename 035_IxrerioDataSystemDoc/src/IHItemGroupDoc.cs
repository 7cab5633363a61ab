#region

using System;

using Core.Sys;

#endregion

namespace Ixrerio.Data.SystemDoc
{
  /// <summary>
  /// Document for a single Item Group.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class IHItemGroupDoc : IHBaseDoc
  {
    #region Constants

    private const IHDocTypes ATTACHABLE_TYPES = IHDocTypes.None;
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHITEMGRP");
    private static readonly XMLTag ATTR_ITEMS = XMLTagStrings.GetTag("itms");
    private const char SEPARATOR = '|';

    #endregion

    #region Constructors and Initializers

    /// <summary>
    /// Initialize a newly created IHItemGroupDoc instance.
    /// </summary>
    public IHItemGroupDoc() : base(TAG_NAME)
    {
    }

    /// <summary>
    /// Initialize a newly created IHItemGroupDoc instance.
    /// </summary>
    /// <param name="peer"></param>
    public IHItemGroupDoc(IHItemDoc peer) : base(peer)
    {
    }

    /// <summary>
    /// Initialize a newly created IHItemGroupDoc instance.
    /// </summary>
    /// <param name="parent"></param>
    public IHItemGroupDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    /// <summary>
    /// Perform a deep copy from a peer XactDoc object.  Simple types are copied by value,
    /// child objects are created as duplicates as necessary.
    /// </summary>
    /// <param name="peer">Object to copy values from.</param>
    public void Assign(IHItemGroupDoc peer)
    {
      base.Assign(peer);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns whether or not the given sub-item exists in the item-group 
    /// </summary>    
    public bool ContainsItem(string subItem)
    {
      // Each stored entry and the query are trimmed before comparing, so " A " matches "A"; the
      // comparison is case-sensitive.
      string[] items = GetSubItems();

      foreach (string item in items)
      {
        if (item.Trim() == subItem.Trim())
          return true;
      }
      return false;
    }

    /// <summary>
    /// Gets the sub-items of the item-group
    /// </summary>    
    public string[] GetSubItems()
    {
      string str = base.ReadString(ATTR_ITEMS);
      // Leading and trailing separators are stripped first, so "|A|B|" yields {"A","B"}. An
      // attribute with no separator still yields one element, the whole string.
      return str.Trim('|').Split('|');
    }

    /// <summary>
    /// Sets the sub-items for this item-group
    /// </summary>    
    public void SetSubItems(string[] subItems)
    {
      // Entries are joined with no leading or trailing separator, so {"A","B"} is stored as "A|B".
      // An entry that itself holds '|' reads back as two entries.
      Write(ATTR_ITEMS, String.Join("" + SEPARATOR, subItems));
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the result type(s) of this object.
    /// </summary>
    public override IHDocTypes Type
    {
      get { return IHDocTypes.ItemGroup; }
    }

    /// <summary>
    /// Gets the result type(s) of this object.
    /// </summary>
    public override IHDocTypes AttachableTypes
    {
      get { return IHDocTypes.None; }
    }

    /// <summary>
    /// Get the XML tag to be used for the outermost element of this document.
    /// </summary>
    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    #endregion

  }
}
