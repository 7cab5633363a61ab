/*
 * Pairs a change kind with its display label; GetDisplayString looks labels up by kind.
 */
using System;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class GlobalChangesType
    {
        public GlobalChangesTypeEnum ChangesType { get; set; }
        public String Value { get; set; }

        public GlobalChangesType(GlobalChangesTypeEnum changesType, String value)
        {
            ChangesType = changesType;
            Value = value;
        }
    }


}
