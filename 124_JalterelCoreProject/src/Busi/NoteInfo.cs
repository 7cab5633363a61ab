/*
 * Holds one note's text, an Attached flag and a coverage ID; the fields start as empty text and
 * -1, but the constructor overwrites both with its arguments.
 */
namespace Jalterel.Core.Project.Busi
{
  public class NoteInfo
  {
    private string _noteTxt = string.Empty;
    private int _coverageID = -1;

    public NoteInfo(string noteTxt, bool attached, int coverageID)
    {
      _noteTxt = noteTxt;
      Attached = attached;
      _coverageID = coverageID;
    }

    public string NoteText
    {
      get { return _noteTxt; }
      set { _noteTxt = value; }
    }

    public bool Attached
    {
      get;
      set;
    }

    public int CoverageID
    {
      get { return _coverageID; }
      set { _coverageID = value; }
    }
  }
}
