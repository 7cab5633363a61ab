/*
 * A data contract with three serialized values: an address, a flag marking that address as
 * temporary, and a key code. The copy constructor copies all three.
 */
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data
{
  [DataContract]
  public class XactNetItem
  {
    #region Constructor

    public XactNetItem()
    {

    }

    public XactNetItem([NotNull] XactNetItem other)
    {
      XactNetAddress = other.XactNetAddress;
      XactNetAddressTemporary = other.XactNetAddressTemporary;
      KeyCode = other.KeyCode;
    }

    #endregion

    [DataMember]
    public string XactNetAddress { get; set; }

    [DataMember]
    public bool XactNetAddressTemporary { get; set; }

    [DataMember]
    public string KeyCode { get; set; }
  }
}
