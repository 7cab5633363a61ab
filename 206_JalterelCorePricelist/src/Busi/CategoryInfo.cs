/*
 * Holds a category's code, description, display forms and a contents flag. Ordering, equality and
 * hashing all rest on Code alone, so two instances with the same code are equal whatever their
 * other fields.
 */
using System;

namespace Jalterel.Core.Pricelist.Busi
{
    public class CategoryInfo : IComparable, IEquatable<CategoryInfo>
    {
        public string Code { get; set; }
        public string Desc { get; set; }
        public string DisplayCode { get; set; }
        public string DisplayDesc { get; set; }
        public bool IsContents { get; set; }

        public CategoryInfo() { }
        public CategoryInfo(CategoryInfo peer)
        {
            Code = peer.Code;
            Desc = peer.Desc;
            DisplayCode = peer.DisplayCode;
            DisplayDesc = peer.DisplayDesc;
            IsContents = peer.IsContents;
        }

        public int CompareTo(object obj)
        {
            var o = obj as CategoryInfo;
            // Anything that is not a CategoryInfo, including null, compares as greater, so Equals
            // returns false for it.
            return (o != null) ? this.Code.CompareTo(o.Code) : 1;
        }
        public override bool Equals(object obj)
        {
            return (this.CompareTo(obj) == 0);
        }
        public bool Equals(CategoryInfo obj)
        {
            return (this.CompareTo(obj) == 0);
        }
        public override int GetHashCode()
        {
            return (this.Code == null) ? 0 : this.Code.GetHashCode();
        }
        public override string ToString()
        {
            // Shows the display code, not Code.
            return this.DisplayCode;
        }
    }
}
