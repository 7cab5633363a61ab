/*
 * Describes one desktop installation through string and bool attributes and owns a
 * DesktopCountsDoc child that is created on first access.
 */
using System;
using Core.Sys;

namespace Core.Data
{
  public class DesktopInfoDoc : XactDoc
  {
    private static readonly XMLTag TAG_NAME                = XMLTagStrings.GetTag("DESKTOP_INFO");
    private static readonly XMLTag ATTR_XACTNET_ADDRESS    = XMLTagStrings.GetTag("xnAddr");
    private static readonly XMLTag ATTR_TEMP_ADDRESS       = XMLTagStrings.GetTag("tempAddr");
    private static readonly XMLTag ATTR_SERIAL_NUMBER      = XMLTagStrings.GetTag("serialNum");
    private static readonly XMLTag ATTR_VERSION            = XMLTagStrings.GetTag("version");
    private static readonly XMLTag ATTR_NETWORK            = XMLTagStrings.GetTag("network");

    /// <summary>
    /// Cache of the child counts document. It stays null until DesktopCounts is first read and is
    /// reset by DestroySubElements.
    /// </summary>
    private DesktopCountsDoc _desktopCounts;

    public DesktopInfoDoc()
      : base(TAG_NAME)
    {}

    public DesktopInfoDoc([NotNull] DesktopInfoDoc peer)
      : base(peer)
    {}

    public DesktopInfoDoc([NotNull] XactDoc parent)
      : base(parent, TAG_NAME)
    {}

    public string XactNetAddress
    {
      get { return ReadString(ATTR_XACTNET_ADDRESS); }
      set { Write(ATTR_XACTNET_ADDRESS, value); }
    }

    public string TemporaryAddress
    {
      get { return ReadString(ATTR_TEMP_ADDRESS); }
      set { Write(ATTR_TEMP_ADDRESS, value); }
    }
    
    public string SerialNumber
    {
      get { return ReadString(ATTR_SERIAL_NUMBER); }
      set { Write(ATTR_SERIAL_NUMBER, value); }
    }
    
    public string Version
    {
      get { return ReadString(ATTR_VERSION); }
      set { Write(ATTR_VERSION, value); }
    }
    
    public bool Network
    {
      get { return ReadBool(ATTR_NETWORK); }
      set { Write(ATTR_NETWORK, value); }
    }
    
    [NotNull]
    public DesktopCountsDoc DesktopCounts
    {
      get
      {
        // The child is built with this document as its parent, so the getter never returns null.
        if ((object)_desktopCounts == null)
          _desktopCounts = new DesktopCountsDoc(this);
        
        return _desktopCounts;
      }
      // Copies value into the existing or newly created child through Assign, instead of replacing
      // the cached reference.
      set { DesktopCounts.Assign(value); }
    }

    protected override void DestroySubElements()
    {
      // Dropping the cache makes the next DesktopCounts read build a fresh child.
      _desktopCounts = null;
    }
  }
}
