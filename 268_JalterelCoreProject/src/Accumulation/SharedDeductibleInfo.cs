/*
 * Keeps a list of coverage IDs that share one deductible amount, seeded with a first ID by the
 * constructor. Equality and hashing look only at that first ID, so two instances with the same
 * first ID are equal whatever their other IDs or deductible amounts.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Project.Accumulation
{
    class SharedDeductibleInfo : List<int>, IEquatable<SharedDeductibleInfo>
    {
        public double SharedDeductible { get; set; }

        public SharedDeductibleInfo(int covID, double sharedDeductible)
        {
            Add(covID);
            SharedDeductible = sharedDeductible;
        }

        /// <summary>
        /// Throws if the list has been emptied, which also breaks Equals and GetHashCode.
        /// </summary>
        public int FirstCoverageID { get { return this[0]; } }

        public bool Equals(SharedDeductibleInfo other)
        {
            if (other == null)
                return false;
            return ReferenceEquals(this, other) || FirstCoverageID.Equals(other.FirstCoverageID);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // The exact-type check means an instance of a derived type never equals this type.
            return obj.GetType() == typeof(SharedDeductibleInfo) && Equals((SharedDeductibleInfo)obj);
        }

        public override int GetHashCode()
        {
            return FirstCoverageID.GetHashCode();
        }

        public static bool operator ==(SharedDeductibleInfo left, SharedDeductibleInfo right)
        {
            // The static object.Equals handles null on either side before it calls the overridden
            // Equals.
            return Equals(left, right);
        }

        public static bool operator !=(SharedDeductibleInfo left, SharedDeductibleInfo right)
        {
            return !Equals(left, right);
        }
    }
}
