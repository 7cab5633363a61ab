/*
 * Plain data for one reference search parent header row.
 */
namespace Shared.RefSearch
{
    public class RSParentHeader
    {
        public long ID { get; set; }
        public string Code { get; set; }
        public string Desc { get; set; }
        public string FrenchDesc { get; set; }
    }
}
