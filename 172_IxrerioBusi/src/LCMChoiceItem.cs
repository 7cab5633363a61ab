/*
 * Wraps an LCMChoice value with a resource-string label for display and sorting. FromLcmChoice
 * builds the item from the enum value, ToString shows the label, and CompareTo orders items by the
 * enum's underlying value.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi
{
    public class LCMChoiceItem : IComparable
    {
        public LCMChoice Type { get; set; }

        public string Description { get; set; }

        public LCMChoiceItem(LCMChoice type, string description)
        {
            Type = type;
            Description = description;
        }

        /// <summary>
        /// Orders items by the enum's underlying value. An argument that is null or not an
        /// LCMChoiceItem counts as smaller, so it sorts ahead of real items in ascending order.
        /// </summary>
        public int CompareTo(object obj)
        {
            var item = obj as LCMChoiceItem;
            if (item == null) return 1;

            var _this = Type;
            var other = item.Type;

            if (_this < other) return -1;
            if (_this == other) return 0;  // same
            return 1; // other is less than this
        }

        public static LCMChoiceItem FromLcmChoice(LCMChoice type)
        {
            string description;

            // Only LaborMinimums, BSC and None have a label; any other value throws
            // ArgumentOutOfRangeException.
            switch (type)
            {
                case LCMChoice.LaborMinimums:
                    description = RS.LABOR_MINIMUMS;
                    break;
                case LCMChoice.BSC:
                    description = RS.PTD_BSC;
                    break;
                case LCMChoice.None:
                    description = RS.NONE;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }

            return new LCMChoiceItem(type, description);
        }

        /// <summary>
        /// Falls back to the type name when Description is null.
        /// </summary>
        public override string ToString()
        {
            return Description ?? base.ToString();
        }
    }
}
