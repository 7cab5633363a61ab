/*
 * An immutable pair of display name and base coverage type with value equality. Two instances with
 * the same name and type compare equal under Equals and ==, and also in hashed collections.
 */
using System;

namespace Jalterel.Core.Pricelist.Busi
{
    /// <summary>
    /// Used to create explicit case for equality comparisons
    /// </summary>
    public class CoverageData : IEquatable<CoverageData>
    {
        private readonly string _name;
        private readonly CovBaseType _type;

        public CoverageData(string displayName,CovBaseType type)
        {
            _name = displayName;
            _type = type;
        }

        /// <summary>
        /// Display Name for UI
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Type of Coverage
        /// </summary>
        public CovBaseType Type
        {
            get { return _type; }
        }

        public bool Equals(CoverageData other)
        {
            // The overloaded == goes through the static object.Equals, which settles null cases
            // with reference checks alone, so this test does not recurse back into Equals.
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Name.Equals(other.Name) && Type.Equals(other.Type);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // This is an exact type check, so an instance of a derived class never equals a
            // CoverageData.
            if (obj.GetType() != typeof (CoverageData))
                return false;

            return Equals((CoverageData)obj);
        }

        public override int GetHashCode()
        {
            // Combines the name hash, multiplied by 397, with the type hash; equal name and type
            // give equal hashes, as Equals requires.
            return (_name.GetHashCode()*397) ^ _type.GetHashCode();
        }


        public static bool operator ==(CoverageData left, CoverageData right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(CoverageData left, CoverageData right)
        {
            return !Equals(left, right);
        }
    }
}
