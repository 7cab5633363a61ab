/*
 * Holds a named selector list with its activity codes. SetDef switches a prefix taken from
 * PLConst.Def, which FullName and ToString put in front of the name, while Name always stays bare.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
  /// <summary>
  /// Structure for a 'saved prime division' (Item).
  /// <seealso cref="Item"/>
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class SelList
  {
    public string Name { get { return _name; } }
    public string FullName { get { return _prefix + _name; } }
    public string[] Activities { get; private set; }

    public override string ToString()
    {
      return _prefix + _name;
    }
    public void SetDef(bool def)
    {
      // Passing false clears the prefix back to an empty string.
      _prefix = def ? PLConst.Def : "";
    }

    private string _name = "";
    private string _prefix = "";
    public SelList(string name, string[] acts)
    {
      _name = name;
      Activities = acts;
    }
  }
}
