using System;

namespace Shared.Abstracts
{
    /// <summary>
    /// Model holding information about a price list.
    /// </summary>
    public abstract class PriceListInfo : IEquatable<PriceListInfo>
    {
        /// <summary>
        /// Whether we are in the middle of downloading this price list.
        /// </summary>
        public abstract bool Downloading
        {
            get;
            set;
        }

        /// <summary>
        /// Constructs a simple PriceListInfo object, given only a price list ID.
        /// </summary>
        /// <param name="code">The Fendanex price list ID.</param>
        public PriceListInfo(string code)
        {
            Code = code;
            Desc = "";
        }

        /// <summary>
        /// Constructs a simple PriceListInfo object, given a price list ID and description.
        /// </summary>
        /// <param name="code">The Fendanex price list ID.</param>
        /// <param name="desc">The title of the price list, generally the month and year followed by a region title.
        /// e.g. "November 2015 National"</param>
        public PriceListInfo(string code, string desc)
        {
            Code = code;
            Desc = desc;
        }

        /// <summary>
        /// The Fendanex price list ID.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// The description of the price list, as given by Fendanex.
        /// </summary>
        public string Desc { get; set; }

        #region Equality / hashing

        public override string ToString()
        {
            return Code;
        }

        /// <summary>
        /// Identity rests on Code alone, so two infos with different Desc are equal. Code must be
        /// non-null before hashing.
        /// </summary>
        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Non-PriceListInfo objects become null through the cast and compare unequal.
            return Equals(obj as PriceListInfo);
        }

        public bool Equals(PriceListInfo model)
        {
            if (model == null)
            {
                return false;
            }
            return Code == model.Code;
        }

        public static bool operator ==(PriceListInfo lhs, PriceListInfo rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            // The casts to object avoid calling this operator again recursively.
            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(PriceListInfo lhs, PriceListInfo rhs)
        {
            return !(lhs == rhs);
        }

        #endregion
    }
}
