/*
 * Holds an immutable license count that is either -1 for unlimited or a value of zero or more, and
 * treats unlimited as larger than any number. The int constructor folds the XactNet sentinel and
 * negative inputs into that range. Remove and Add saturate instead of going negative. Compare
 * drives Max and Min. Serialize and Deserialize round-trip the raw integer as text.
 */
using Core.Sys;

namespace Core.Data
{
    public class LicenseCount
    {
        /// <summary>
        /// These shared instances are handed out by Remove, Add, Max and Min without copying, which
        /// works because _count is readonly.
        /// </summary>
        public static LicenseCount Unlimited = new LicenseCount(UnlimitedValue);
        public static LicenseCount Zero = new LicenseCount(0);
        public static LicenseCount One = new LicenseCount(1);

        const int UnlimitedValue = -1;

        //---------------------------------------------------------------
        /// <summary>
        /// The value returned by XactNet as its count of maximum locally
        /// used licenses. This needs to be converted to Unlimited.
        /// </summary>
        //---------------------------------------------------------------
        public const int XactNetUnlimitedValue = 1295;

        readonly int _count;

        public LicenseCount(int count)
        {
            // Normalizes the input: 1295 or -1 becomes -1 (unlimited), -5 becomes 0, and 3 stays
            // 3.
            _count = (count == XactNetUnlimitedValue || count == UnlimitedValue) ? UnlimitedValue : count > 0 ? count : 0;
        }

        public LicenseCount(LicenseCount peer)
        {
            _count = peer._count;
        }

        public bool IsUnlimited { get { return _count == UnlimitedValue; } }
        public bool IsZero { get { return _count == 0; } }
        public bool IsOne { get { return _count == 1; } }
        public bool AtLeastOne { get { return IsUnlimited || _count > 0; } }
        public bool AtLeastTwo { get { return IsUnlimited || _count > 1; } }

        public int Value { get { return _count; } }

        /// <summary>
        /// Saturating subtraction. Removing unlimited gives zero, and an unlimited count stays
        /// unlimited. Removing as much as held or more gives zero: 3 minus 5 is 0, while 5 minus 3
        /// is 2.
        /// </summary>
        public LicenseCount Remove(LicenseCount licenses)
        {
            if (licenses.IsUnlimited)
            {
                return LicenseCount.Zero;
            }
            if (IsUnlimited)
            {
                return this;
            }

            int cmp = Compare(licenses);
            if (cmp <= 0)
            {
                return LicenseCount.Zero;
            }

            return new LicenseCount(checked(_count - licenses._count));
        }

        public LicenseCount Add(LicenseCount licenses)
        {
            if (licenses.IsUnlimited)
            {
                return LicenseCount.Unlimited;
            }
            if (IsUnlimited)
            {
                return this;
            }
            // Adding two finite counts is checked, so an int overflow throws instead of wrapping.
            return new LicenseCount(checked(_count + licenses._count));
        }

        public static LicenseCount Max(LicenseCount a, LicenseCount b)
        {
            // A tie returns b. In every case the result is one of the two references passed in,
            // not a copy; Min below follows the same rule.
            if (a.Compare(b) <= 0)
            {
                return b;
            }
            return a;
        }

        public static LicenseCount Min(LicenseCount a, LicenseCount b)
        {
            if (a.Compare(b) >= 0)
            {
                return b;
            }
            return a;
        }

        /// <summary>
        /// Only the sign of the result matters. Unlimited against a finite count yields
        /// int.MaxValue or int.MinValue, and two unlimited counts compare equal. Finite counts are
        /// both zero or more, so 5 against 3 gives 2.
        /// </summary>
        public int Compare(LicenseCount licenses)
        {
            if (IsUnlimited)
            {
                if (!licenses.IsUnlimited)
                {
                    return int.MaxValue;
                }
                return 0;
            }

            if (licenses.IsUnlimited)
            {
                return int.MinValue;
            }

            return checked(Value - licenses.Value);
        }

        public static bool IsDifferent(LicenseCount a, LicenseCount b)
        {
            // Two nulls are not different, and a null always differs from a non-null. Otherwise
            // the stored integers are compared, so two separate unlimited instances are equal.
            if (a == null || b == null)
            {
                return a != b;
            }
            return !(a._count == b._count);
        }

        [NotNull]
        public static string Serialize([CanBeNull] LicenseCount licenseCount)
        {
            if (licenseCount == null)
            {
                return null;
            }
            return licenseCount._count.ToString();
        }

        [CanBeNull]
        public static LicenseCount Deserialize([CanBeNull] string serialized)
        {
            if (serialized == null)
            {
                return null;
            }
            int value;
            // Text that is not an integer gives null. Any integer, including 1295 or a negative,
            // is normalized by the constructor.
            if (!int.TryParse(serialized, out value))
            {
                return null;
            }
            return new LicenseCount(value);
        }

    }
}
