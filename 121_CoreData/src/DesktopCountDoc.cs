/*
 * One counted entry, identified by its table, type and other attributes and carrying an int count.
 * It is stored as a DESKTOP_COUNT element and collected by DesktopCountsDoc.
 */
using System;
using Core.Sys;

namespace Core.Data
{
  public class DesktopCountDoc : XactDocContained
  {
    /// <summary>
    /// Internal rather than private, so other classes in this assembly can refer to the element
    /// tag.
    /// </summary>
    internal static readonly XMLTag TAG_NAME        = XMLTagStrings.GetTag("DESKTOP_COUNT");
    private static readonly XMLTag ATTR_TABLE       = XMLTagStrings.GetTag("table");
    private static readonly XMLTag ATTR_TYPE        = XMLTagStrings.GetTag("type");
    private static readonly XMLTag ATTR_OTHER       = XMLTagStrings.GetTag("other");
    private static readonly XMLTag ATTR_COUNT       = XMLTagStrings.GetTag("count");

    public DesktopCountDoc()
      : base(TAG_NAME)
    {}

    public DesktopCountDoc([NotNull] DesktopCountDoc peer)
      : base(peer)
    {}

    /// <summary>
    /// Delegates wholly to the base Assign, since this class adds no fields of its own to copy.
    /// </summary>
    public void Assign([NotNull] DesktopCountDoc peer)
    {
      base.Assign(peer);
    }

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    public string Table
    {
      get { return ReadString(ATTR_TABLE); }
      set { Write(ATTR_TABLE, value); }
    }

    public string Type
    {
      get { return ReadString(ATTR_TYPE); }
      set { Write(ATTR_TYPE, value); }
    }

    public string Other
    {
      get { return ReadString(ATTR_OTHER); }
      set { Write(ATTR_OTHER, value); }
    }

    public int Count
    {
      get { return ReadInt(ATTR_COUNT); }
      set { Write(ATTR_COUNT, value); }
    }
  }
}
