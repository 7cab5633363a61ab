/*
 * An immutable pairing of a coverage display name with its CovBaseType, compared by value. Two
 * instances are equal when both the name and the type match, and the hash mixes the same two
 * fields. The == and != operators route through object.Equals, so null operands compare without
 * throwing.
 */
using System;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// stores the data for a coverage
    /// </summary>
    public class CoverageData : IEquatable<CoverageData>
    {

        #region producers
        private readonly string _name;
        private readonly CovBaseType _type;
        #endregion producers

        #region constructors
        public CoverageData(string displayName, CovBaseType type)
        {
            _name = displayName;
            _type = type;
        }
        #endregion constructors

        #region properties
        public string Name
        {
            get { return _name; }
        }

        public CovBaseType Type
        {
            get { return _type; }
        }
        #endregion properties

        #region overrides

        public bool Equals(CoverageData other)
        {
            // This == is the overload below, which calls object.Equals(other, null). That returns
            // false for any non-null other without calling back into Equals, so no recursion
            // happens.
            if (other == (CoverageData)null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // string.Equals is ordinal and case-sensitive, so "Contents" and "contents" differ
            // even when the types match.
            return (Name.Equals(other.Name) ? Type.Equals(other.Type) : false);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Requires an exact type match, so an instance of a derived class never equals a
            // CoverageData.
            return (obj.GetType() == typeof(CoverageData) ? Equals((CoverageData)obj) : false);
        }

        public override int GetHashCode()
        {
            // Uses the same two fields as Equals: the name hash times 397, XORed with the type
            // hash.
            return ((_name.GetHashCode() * 397) ^ _type.GetHashCode());
        }

        public static bool operator ==(CoverageData left, CoverageData right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(CoverageData left, CoverageData right)
        {
            return !object.Equals(left, right);
        }

        #endregion overrides

    } // CoverageData
}
