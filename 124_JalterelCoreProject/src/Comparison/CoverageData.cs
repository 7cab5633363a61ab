/*
 * Holds one coverage's ID, name, base type and additional-coverage flag. Equality compares all
 * four fields, and the hash is built from the same fields, so instances work as keys in sets and
 * dictionaries.
 */
using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Comparison
{
    /// <summary>
    /// A class used to store data about a unique coverage
    /// </summary>
    public class CoverageData : IEquatable<CoverageData>
    {
        public CoverageData(){}

        public CoverageData(int covID, string name, CovBaseType type, bool isAddlCov)
        {
            CoverageID = covID;
            Name = name;
            Type = type;
            IsAdditionalCoverage = isAddlCov;
        }
        public int CoverageID { set; get; }
        public string Name { set; get; }
        public CovBaseType Type { set; get; }
        public bool IsAdditionalCoverage { set; get; }

        /// <summary>
        /// Both operators go through the static object.Equals, which returns true for two nulls and
        /// false when only one side is null before it calls the Equals override.
        /// </summary>
        public static bool operator ==(CoverageData left, CoverageData right)
        {
            return Equals(left, right);
        }
        public static bool operator !=(CoverageData left, CoverageData right)
        {
            return !Equals(left, right);
        }

        public bool Equals(CoverageData other)
        {
            // The == used here is the overloaded operator; for a non-null other it returns false
            // without calling back into this method.
            if (other == null)
                return false;

            // Identical references? Return true
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Class match
            return Name.Equals(other.Name) && (Type == other.Type) && CoverageID == other.CoverageID && IsAdditionalCoverage == other.IsAdditionalCoverage;
        }
        public override bool Equals(object obj)
        {
            // The exact type check means an instance of a derived type never equals a CoverageData
            // through this overload.
            if (obj == null || obj.GetType() != typeof (CoverageData))
                return false;
            return Equals((CoverageData) obj);
        }
        public override int GetHashCode()
        {
            // Built from the same fields that Equals compares, so equal instances share a hash.
            unchecked
            {
                int hash = 17;
                // A null Name contributes 0, so the hash can be computed even when Name is unset.
                hash = hash * 31 + (Name == null ? 0 : Name.GetHashCode());
                hash = hash * 31 + Type.GetHashCode();
                hash = hash * 31 + CoverageID;
                hash = hash * 31 + IsAdditionalCoverage.GetHashCode();
                return hash;
            }
        }
    }
}
