/*
 * Pairs an activity key with a display description and gives it value equality based on the
 * activity alone. Two instances with the same Activity but different Description are equal and
 * hash alike.
 */
namespace Ixrerio.Busi.EDPL
{
    using System;
    using Core.Sys;

    /// <summary>
    /// Pairs the denationalized activity string with "user friendly" description.
    /// </summary>
    public class LegalActivity : IEquatable<LegalActivity>
    {
        public LegalActivity(string activity, string description)
        {
            Activity = activity;
            Description = description;
        }

        public string Activity
        {
            get; private set;
        }

        public string Description
        {
            get; private set;
        }

        /// <summary>
        /// Compares Activity with ordinal, case-sensitive string.Equals. For example,
        /// ("PNT","Paint") equals ("PNT","Painting") but not ("pnt","Paint").
        /// </summary>
        public bool Equals([CanBeNull]LegalActivity other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return string.Equals(Activity, other.Activity);
        }

        public override bool Equals([CanBeNull]object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact runtime type, so an instance of a derived class never equals a
            // LegalActivity through this overload.
            if (obj.GetType() != typeof(LegalActivity))
            {
                return false;
            }
            return Equals((LegalActivity)obj);
        }

        /// <summary>
        /// A null left operand equals only a null right operand; otherwise Equals decides.
        /// </summary>
        public static bool operator ==([CanBeNull]LegalActivity left, [CanBeNull]LegalActivity right)
        {
            if (ReferenceEquals(null, left))
            {
                return ReferenceEquals(null, right);
            }
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull]LegalActivity left, [CanBeNull]LegalActivity right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            return Activity == null ? 0 : Activity.GetHashCode();
        }
    }
}
