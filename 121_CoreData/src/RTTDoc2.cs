/*
 * An XML document under the RTTContent tag with two child documents, window contents and contents,
 * plus a defaultHelp value. Each child wrapper is created on first access with this document as
 * parent. DestroySubElements drops both wrappers so they are rebuilt on next use. GetFromID looks
 * up a content entry by its numeric id.
 */
namespace Core.Data
{
  using System;
  using System.Runtime.Serialization;
  using Sys;

  [Serializable]
  public class RTTDoc2 : XactDoc
  {
    #region Static

    internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("RTTContent");

    private static readonly XMLTag DEFAULT_HELP = XMLTagStrings.GetTag("defaultHelp");

    #endregion

    #region Fields

    private ContentsDoc2 _contentsDoc;
    private WindowContentsDoc2 _windowContentsDoc;

    #endregion

    #region Ctors

    //Default CTOR
    public RTTDoc2() : base(TAG_ID) { }
    //Copy CTOR
    public RTTDoc2(RTTDoc2 peer) : base(peer) { }

    public RTTDoc2(XactDoc parent) : base(parent, TAG_ID) { }

    private RTTDoc2(SerializationInfo info, StreamingContext c)
      : base(info, c)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// The setter copies the given document into the existing child with Assign rather than
    /// replacing it, so the child keeps this document as parent.
    /// </summary>
    public WindowContentsDoc2 WindowContents
    {
      get
      {
        if (_windowContentsDoc == null)
          _windowContentsDoc = new WindowContentsDoc2(this);
        return _windowContentsDoc;
      }
      set
      {
        if (_windowContentsDoc == null)
          _windowContentsDoc = new WindowContentsDoc2(this);
        _windowContentsDoc.Assign(value);
      }
    }
    /// <summary>
    /// Same lazy creation and copy-on-set as WindowContents.
    /// </summary>
    public ContentsDoc2 Contents
    {
      get
      {
        if (_contentsDoc == null)
          _contentsDoc = new ContentsDoc2(this);
        return _contentsDoc;
      }
      set 
      {
        if (_contentsDoc == null)
          _contentsDoc = new ContentsDoc2(this);
        _contentsDoc.Assign(value);
      }
    }

    /// <summary>
    /// Detemines whether the ContentsDoc is empty (no extended content)
    /// </summary>
    public bool IsDocEmpty { get { return IsEmpty(); } }

    protected override XMLTag EleTag { get { return TAG_ID; } }

    /// <summary>
    /// Reads and writes the defaultHelp value.
    /// </summary>
    public string DefalultHelp
    {
      get { return ReadString(DEFAULT_HELP); }
      set { Write(DEFAULT_HELP, value); }
    }

    #endregion

    #region Methods

    public void Assign(RTTDoc2 peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Clearing the cached wrappers makes the next property access create new ones over the current
    /// XML.
    /// </summary>
    protected override void DestroySubElements()
    {
      _windowContentsDoc = null;
      _contentsDoc = null;
    }

    /// <summary>
    /// Remove all children (i.e. all content)
    /// </summary>
    public void RemoveAll()
    {
      base.RemoveAllChildren();
    }

    /// <summary>
    /// The lookup key is ContentDoc2.IDPrefix followed by the decimal id. doc is always a new
    /// instance, even when the lookup returns false.
    /// </summary>
    public bool GetFromID(int id, out ContentDoc2 doc)
    {
      doc = new ContentDoc2();
      string value = ContentDoc2.IDPrefix + id;
      return GetDocFromID(value, doc);
    }

    #endregion
  }
}
