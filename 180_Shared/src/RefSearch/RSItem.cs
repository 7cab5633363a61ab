/*
 * Reference search item whose Code joins Cat and Sel, e.g. "AB" and "12" give "AB12"; assigning
 * Code has no effect.
 */
namespace Shared.RefSearch
{
    public class RSItem
    {
        public RSItem() { }
        public long HeaderId { get; set; }
        public string Cat { get; set; }
        public string Sel { get; set; }
        public string Code { get { return Cat + Sel; } private set { } }
    }
}
