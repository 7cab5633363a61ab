/*
 * Wraps a LaborEfficienciesParamType with a resource-string label. The factory maps RSR and New to
 * their labels and throws ArgumentOutOfRangeException for any other value. ToString shows the
 * label, and CompareTo sorts items by the enum's underlying value.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi
{
    public class LaborEfficienciesParamTypeItem : IComparable
    {
        public LaborEfficienciesParamType Type 
        {
            get; set; 
        }
        public string Description
        {
            get; set;
        }

        public LaborEfficienciesParamTypeItem(LaborEfficienciesParamType type, string description)
        {
            Type = type;
            Description = description;
        }

        public static  LaborEfficienciesParamTypeItem FromLaborEfficienciesParamType(LaborEfficienciesParamType type)
        {
            string description;
         
            switch (type)
            {
                case LaborEfficienciesParamType.RSR:
                    description = RS.LBR_EFF_RSR_PRM_TXT;
                    break;
                case LaborEfficienciesParamType.New:
                    description = RS.LBR_EFF_NC_PRM_TXT;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
            return new LaborEfficienciesParamTypeItem(type, description);
        }

        /// <summary>
        /// Returns the type name instead when Description is null, for example for an item built
        /// directly with a null label.
        /// </summary>
        public override string ToString()
        {
            return Description ?? base.ToString();
        }

        /// <summary>
        /// A null argument, or one of another type, returns 1 and places this item after it. Equal
        /// Type values return 0 whatever their descriptions are.
        /// </summary>
        public int CompareTo(object obj)
        {
            var item = obj as LaborEfficienciesParamTypeItem;
            if (item == null)
                return 1;

            var _this = Type;
            var other = item.Type;

            if (_this < other)
                return -1;

            if (_this == other)
                return 0; // same

            return 1; // other is less than this
        }

    }
}
