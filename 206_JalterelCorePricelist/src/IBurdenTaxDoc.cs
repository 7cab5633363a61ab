/*
 * Named rate record holding a type string, a double rate and a PLId.
 */
using System;


namespace Jalterel.Core.Pricelist
{
    public interface IBurdenTaxDoc
    {
        string Type { get; set; }
        double Rate { get; set; }
        string PLId { get; set; }
    }
}
