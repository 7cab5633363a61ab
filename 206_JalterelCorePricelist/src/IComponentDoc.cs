/*
 * Shared shape of labor, material and equipment components: read-only IdString and Div, an
 * editable id, code and text, plus fee tags and name-value tags.
 */
using System.Collections.Generic;


namespace Jalterel.Core.Pricelist
{
    public interface IComponentDoc
    {
        string IdString { get; }
        string Div { get; }
        int ID { get; set; }
        string Code { get; set; }
        string Desc { get; set; }
        bool Taxable { get; set; }
        string PLFeeTags { get; set; }
        List<TagNameAndValue> Tags { get; set; }
    }
}
