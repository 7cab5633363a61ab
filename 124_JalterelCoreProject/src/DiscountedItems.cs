/*
 * Describes discount entries keyed by category and selector codes, each with a rate, a type and a
 * data set ID, collected together with a last-modified timestamp.
 */
using System;
using Sketch.CoreEnumerations;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    public interface IDiscountedItem
    {
        string CategoryCode { get; set; }
        string SelectorCode { get; set; }
        double DiscountRate { get; set; }
        DiscountTypeEnum DiscountType { get; set; }
        String DataSetID { get; set; }
    }

    public interface IDiscountedItems : ICollectionDoc<IDiscountedItem>
    {
        DateTime LastModified { get; set; }
    }
}
