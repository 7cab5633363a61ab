/*
 * An XML element under the RecycleBin tag with two values, the number of days to keep items and a
 * path, each read and written through the base-class helpers.
 */
namespace Core.Data
{
  using Core.Sys;

  public class RecycleBinDoc : XactDoc
  {
    #region Static

    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("RecycleBin");

    private static readonly XMLTag ATTR_NUM_DAYS = XMLTagStrings.GetTag("numDaysToKeepInRecycleBin");
    private static readonly XMLTag ATTR_PATH = XMLTagStrings.GetTag("path");

    #endregion

    #region Constructor

    public RecycleBinDoc() : base(TAG_ID) { }

    public RecycleBinDoc(RecycleBinDoc peer) : base(peer) { }

    public RecycleBinDoc(XactDoc parent) : base(parent, TAG_ID) { }

    #endregion

    #region Properties
    
    protected override XMLTag EleTag { get { return TAG_ID; } }

    public int NumDays
    {
      // Stored as an attribute and read back as an integer.
      get { return ReadInt(ATTR_NUM_DAYS); }
      set { Write(ATTR_NUM_DAYS, value); }
    }

    public string Path
    {
      get { return ReadString(ATTR_PATH); }
      set { Write(ATTR_PATH, value); }
    }

    #endregion
  }
}
