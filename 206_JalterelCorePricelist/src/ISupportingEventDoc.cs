/*
 * Supporting event fields: integer id, acronym, prefix override and prefix characters, short and
 * long text, and tags.
 */
namespace Jalterel.Core.Pricelist
{
    public partial interface ISupportingEventDoc
    {
        int IntId { get; set; }
        string Acronym { get; set; }
        string PrefixOverride { get; set; }
        string PrefixChars { get; set; }
        string ShortDesc { get; set; }
        string LongDesc { get; set; }   
        string Tags { get; set; } 
    }
}
