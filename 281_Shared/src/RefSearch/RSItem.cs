/*
 * Plain holders for a reference-search item and a parent header.
 */
namespace Shared.RefSearch
{
    public class RSItem
    {
        public RSItem() { }

        public long HeaderId { get; set; }
        public string Cat { get; set; }
        public string Sel { get; set; }

        /// <summary>
        /// Code joins Cat and Sel, e.g. "AB" and "12" give "AB12"; the empty setter ignores
        /// assignments.
        /// </summary>
        public string Code {
            get {
                return Cat + Sel;
            }
            private set { } }
    }

    public class RSParentHeader
    {
        public long ID { get; set; }
        public string Code { get; set; }
        public string Desc { get; set; }
        public string FrenchDesc { get; set; }
    }
}
