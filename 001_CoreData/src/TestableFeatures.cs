/*
 * Holds one on/off flag per Feature value, filled from a features document. Instances are compared
 * only by the flags listed in Features.FeatureFlags.
 */
using Core.Data.Enums;
using Core.Sys;
using Core.Sys.NoRes;
using System;
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings;

namespace Core.Data
{
	[Serializable]
    public class TestableFeatures : IEquatable<TestableFeatures>
    {
	    /// <summary>
	    /// Indexed by each Feature's integer value, so those values must run from zero to one less
	    /// than the number of Feature values.
	    /// </summary>
	    [NotNull]
	    private readonly bool[] _features = new bool[SysEnum<Feature>.GetValues(typeof(Feature)).Length];

	    public int[] CompanyTypes;
	    public void SetFromDoc(FeaturesDoc doc)
        {
            if (doc == null)
                return;

            var value = _features;
            // Clearing first means features missing from the document end up off instead of
            // keeping earlier values. A null document leaves all flags as they were.
            Array.Clear(value, 0, _features.Length);
            foreach (var feature in doc.GetAllFeatures())
                value[(int)feature] = true;
        }

        public bool FeatureOn(Feature feature)
        {
            return _features[(int)feature];
        }

        public static bool operator ==(TestableFeatures f1, TestableFeatures f2)
        {
            // Two nulls are equal and one null is unequal. The casts to object stop this operator
            // from calling itself.
            if ((object)f1 == null || (object)f2 == null)
                return (object)f1 == (object)f2;

            // Only listed flags count, so flags outside FeatureFlags, and CompanyTypes, never
            // affect equality.
            foreach (var f in Features.FeatureFlags)
            {
                if (f1.FeatureOn(f.Feature) != f2.FeatureOn(f.Feature))
                    return false;
            }
            return true;
        }

        public static bool operator !=(TestableFeatures f1, TestableFeatures f2)
        {
            return !(f1 == f2);
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so a derived instance never equals a TestableFeatures
            // through this overload.
            if (obj.GetType() != typeof(TestableFeatures)) return false;
            return Equals((TestableFeatures)obj);
        }

        public bool Equals(TestableFeatures obj)
        {
            if ((object)obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return this == obj;
        }

        public override int GetHashCode()
        {
            // Combines only the flags that take part in equality, so instances equal by == hash alike.
            var hash = 17;
            foreach (var f in Features.FeatureFlags)
                hash = unchecked(hash * 31 + (FeatureOn(f.Feature) ? 1 : 0));
            return hash;
        }


    }
}
