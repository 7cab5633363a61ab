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
        PickList
    }
}
