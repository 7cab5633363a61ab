/*
 * A container of VendorDoc children under the Vendors element, with a lastModified date. It can be
 * built from a sequence of vendors and finds a vendor's position by name.
 */
namespace Core.Data
{
  using System.Collections.Generic;
  using Core.Sys;

  public class VendorsDoc : XactDocContainer<VendorDoc>
  {
    public XWDateTime LastModified
    {
      get { return ReadDateTime(ATTR_LAST_MODIFIED); }
      set { Write(ATTR_LAST_MODIFIED, value); }
    }

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    #region Constructors

    public VendorsDoc(IEnumerable<VendorDoc> children)
      : this()
    {
      // this() sets up the element first, then each child is added in sequence order.
      children.ForEach(Add);
    }

    /// <summary>
    /// Walks the children with GetFirst and GetNext, counting from 0. It returns the index of the
    /// first exact, case-sensitive name match, or -1 when none matches or the container is empty.
    /// </summary>
    public int VendorIndex(string vendorName)
    {
      VendorDoc doc;
      int i = 0;
      if (GetFirst(out doc))
      {
        do
        {
          if (doc.Name == vendorName)
            return i;
          i++;
        }
        while(GetNext(ref doc));
      }
      return -1;
    }

    public VendorsDoc() : base(TAG_NAME) { }

    public VendorsDoc([NotNull]VendorsDoc peer) : base(peer) { }

    public VendorsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

    #endregion

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Vendors");
    internal static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");
  }
}
