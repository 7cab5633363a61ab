/*
 * Holds one coverage entry as an internal name, a display name and a base type. ToString returns
 * TransName, so a list or combo box that shows these items displays the translated name instead of
 * Name.
 */
using Ixrerio.Data;

namespace Ixrerio.MP.EWD.Model.Macro
{
    public class CoverageItem
    {
        public CoverageItem()
        {

        }

        public CoverageItem(string name, string transName, CovBaseType baseType)
        {
            Name = name;
            TransName = transName;
            BaseType = baseType;
        }

        public override string ToString()
        {
            return TransName;
        }

        public string Name { get; set; }
        public string TransName { get; set; }
        public CovBaseType BaseType { get; set; }
    }
}
