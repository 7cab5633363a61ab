using System;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// Identity is the Code alone; Desc and the display fields take no part in comparison or
    /// equality.
    /// </summary>
    public class CategoryInfo : IComparable, IEquatable<CategoryInfo>
    {
        public string Code { get; set; }
        public string Desc { get; set; }
        public string DisplayCode { get; set; }
        public string DisplayDesc { get; set; }
        private bool _isContents;
        public bool IsContents { set { _isContents = value; } }

        #region overrides

        /// <summary>
        /// IComparable implementation
        /// </summary>
        /// <param name="obj">object to compare to</param>
        /// <returns>0 if equal, -1 if less than, +1 if greater than</returns>
        public int CompareTo(object obj)
        {
            if (obj is CategoryInfo)
            {
                // Ordinal comparison is not used, so ordering follows the current culture; a null
                // Code on this instance throws.
                return (this.Code.CompareTo(((CategoryInfo)obj).Code));
            }

            // Anything that is not a CategoryInfo, including null, sorts before this one.
            return 1;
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
            // Hash follows the Code under the same culture rules that CompareTo uses.
            return (this.Code == null) ? 0 : StringComparer.CurrentCulture.GetHashCode(this.Code);
        }

        public override string ToString()
        {
            return this.DisplayCode;
        }
        #endregion
    }

}
