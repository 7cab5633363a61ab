/*
 * An XML element under the WindowContent tag with a WIN-prefixed id, a window name and a list of
 * content ids. The list is stored as one comma-separated string. ContentIDs exposes it as an
 * array, and AddContentId and RemoveContentId edit the string.
 */
using System;
using System.Collections.Generic;

namespace Core.Data
{
  using Core.Sys;

  [Serializable]
  public class WindowContentDoc2 : XactDocContained
  {
    #region Statics

    internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("WindowContent");

    private static readonly XMLTag WINDOW_NAME = XMLTagStrings.GetTag("windowName");
    private static readonly XMLTag CONTENT_IDS = XMLTagStrings.GetTag("contentIds");

    private const string ID_PREFIX = "WIN";

    #endregion Statics

    public WindowContentDoc2() : base(TAG_ID) { }
    public WindowContentDoc2(WindowContentDoc2 peer) : base(peer) { }

    /// <summary>
    /// Detemines whether the doc is empty (no extended content)
    /// </summary>
    public bool IsDocEmpty { get { return IsEmpty(); } }

    protected override XMLTag EleTag { get { return TAG_ID; } }

    #region Properties

    /// <summary>
    /// The unique ID attribute of the window content
    /// </summary>
    public int ID { get { return ReadIDAttribute(IDPrefix); } set { WriteIDAttribute(IDPrefix, value); } }

    /// <summary>
    /// WindowContentsDoc2 also uses this prefix to build lookup keys.
    /// </summary>
    public static string IDPrefix { get { return ID_PREFIX; } }

    /// <summary>
    /// The unique window name of the window content
    /// </summary>
    public string WindowName { get { return ReadString(WINDOW_NAME); } set { Write(WINDOW_NAME, value); } }

    public string[] ContentIDs
    {
      get
      {
        // Empty entries are dropped, so "3,,5" gives ["3","5"] and an empty string gives an empty
        // array.
        return StringContentIDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      }
      set
      {
        StringContentIDs = string.Join(",", value);
      }
    }

    public string StringContentIDs
    {
      get { return ReadString(CONTENT_IDS); }
      set { Write(CONTENT_IDS, value); }
    }

    public void RemoveContentId(int id)
    {
      string sId = id.ToString();
      List<string> ids = new List<string>(ContentIDs);
      // Every copy of the id is removed, so "3,5,3" without 3 becomes "5".
      ids.RemoveAll(x => x == sId);
      StringContentIDs = string.Join(",", ids.ToArray());
    }
    public void AddContentId(int id)
    {
      string sId = id.ToString();
      string sIds = StringContentIDs;
      // Ids already present are not added again. An empty list gets the id with no comma: "" plus
      // 4 gives "4", while "3" plus 4 gives "3,4".
      if (Array.IndexOf(ContentIDs, sId) < 0)
        StringContentIDs = sIds.Length == 0 ? sId : sIds + "," + sId;
    }

    #endregion
  }
}
