using System;

namespace Jalterel.Core.Pricelist
{
    public enum TagTypeEnum
    {
        /// <summary>
        /// Sets how the value of a tag is interpreted and edited.
        /// </summary>
        Text,
        Date,
        DateTime,
        Currency,
        Contact,
        Number,
        Resource,
        PickList,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        BOOLEAN = 8
    }
}
