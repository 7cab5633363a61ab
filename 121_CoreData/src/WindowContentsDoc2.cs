/*
 * A container of WindowContentDoc2 entries with two ways to find an entry by its numeric id.
 */
namespace Core.Data
{
  using System;
  using Core.Sys;

  [Serializable]
  public class WindowContentsDoc2 : XactDocContainer<WindowContentDoc2>
  {
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("WindowContents");

    public WindowContentsDoc2() : base(TAG_ID) { }

    public WindowContentsDoc2(XactDoc parent) : base(parent, TAG_ID) { }

    protected override XMLTag EleTag { get { return TAG_ID; } }

    /// <summary>
    /// Scans the children and returns the first whose ID matches; wDoc stays null when none does.
    /// </summary>
    public bool GetWindowDocFromId(int id, out WindowContentDoc2 wDoc)
    {
      wDoc = null;
      foreach (WindowContentDoc2 window in this)
      {
        if (window.ID == id)
        {
          wDoc = window;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// The key is "WIN" followed by the id, so 12 becomes "WIN12". doc is always a new instance,
    /// even when the lookup fails.
    /// </summary>
    public bool GetWindowContentDocFromId(int id, out WindowContentDoc2 doc)
    {
      doc = new WindowContentDoc2();
      string value = WindowContentDoc2.IDPrefix + id;
      return GetDocFromID(value, doc);
    }
  }
}
