/*
 * Container of DesktopCountDoc entries under a DESKTOP_COUNTS element. It can be created
 * standalone, as a copy of a peer, or as a child of a parent document.
 */
using Core.Sys;

namespace Core.Data
{
  public class DesktopCountsDoc : XactDocContainer<DesktopCountDoc>
  {
    internal static readonly XMLTag TAG_NAME        = XMLTagStrings.GetTag("DESKTOP_COUNTS");

    public DesktopCountsDoc()
      : base(TAG_NAME)
    {}

    public DesktopCountsDoc([NotNull] DesktopCountsDoc peer)
      : base(peer)
    {}

    public DesktopCountsDoc([NotNull] XactDoc parent)
      : base(parent, TAG_NAME)
    {}

    public void Assign([NotNull] DesktopCountsDoc peer)
    {
      base.Assign(peer);
    }
  }
}
