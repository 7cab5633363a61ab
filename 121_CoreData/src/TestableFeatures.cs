/*
 * Holds one on/off flag per Feature value. The flags are filled from a FeaturesDoc, or set one at
 * a time behind a gate that opens for a single call. Instances are compared by value across the
 * features listed in Features.FeatureFlags.
 */
using System;
using Core.Data.Enums;
using Core.Sys;

namespace Core.Data
{
    [Serializable]
    public class TestableFeatures : IEquatable<TestableFeatures>
    {
        /// <summary>
        /// Sized to the number of Feature values and indexed by (int)feature.
        /// </summary>
        [NotNull] 
        private readonly bool[] _features = new bool[SysEnum<Feature>.GetValues(typeof (Feature)).Length];
        /// <summary>
        /// Gate for SetFeature: it must be true for a write to happen and is reset after every
        /// call.
        /// </summary>
        private bool _canSet;
        public int[] CompanyTypes;

        public bool CanSet
        {
            get { return _canSet; }
            set { _canSet = value; }
        }

        /// <summary>
        /// Writes only when CanSet is true and the index fits the array, and then clears CanSet
        /// whether or not it wrote. Callers must therefore set CanSet to true before each call.
        /// </summary>
        public void SetFeature(Feature feature, bool val)
        {
            bool[] features = _features;
            bool canSet = _canSet;
            if (canSet)
            {
                int idx = (int) feature;
                if (idx < _features.Length)
                {
                    features[idx] = val;
                }
            }
            _canSet = false;
        }

        /// <summary>
        /// A null document leaves the flags unchanged. Otherwise every flag is cleared first, so
        /// only the features listed in the document end up on. CanSet is not used or changed here.
        /// </summary>
        public void SetFromDoc(FeaturesDoc doc)
        {
            if (doc == null)
            {
                return;
            }

            bool[] features = _features;
            Array.Clear(features, 0, _features.Length);

            Feature[] feats = doc.GetAllFeatures();
            foreach (Feature feat in feats)
            {
                features[(int) feat] = true;
            }
        }

        public bool FeatureOn(Feature feature)
        {
            return _features[(int) feature];
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise the operator compares each flag
        /// listed in Features.FeatureFlags, which loads the XML resource on first use; CompanyTypes
        /// and CanSet are not compared.
        /// </summary>
        public static bool operator ==(TestableFeatures f1, TestableFeatures f2)
        {
            object obj1 = f1;
            object obj2 = f2;
            if (obj1 == null || obj2 == null)
            {
                return obj1 == obj2;
            }
            FeatureFlag[] flags = Features.FeatureFlags;
            foreach (FeatureFlag flag in flags)
            {
                if (f1.FeatureOn(flag.Feature) != f2.FeatureOn(flag.Feature))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool operator !=(TestableFeatures f1, TestableFeatures f2)
        {
            return !(f1 == f2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type comparison, so an instance of a derived type is never equal to a
            // TestableFeatures.
            if (obj.GetType() != typeof(TestableFeatures))
            {
                return false;
            }

            return Equals((TestableFeatures)obj);
        }

        /// <summary>
        /// Shortcuts null and same reference, then falls back to the value comparison of ==.
        /// </summary>
        public bool Equals(TestableFeatures obj)
        {
            if ((object)obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return this == obj;
        }

        /// <summary>
        /// Combines only the flags that take part in equality, so instances equal by == hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // Seed 17 and multiplier 31, with each flag adding 1 when on; unchecked lets the
            // product wrap around on overflow.
            int hash = 17;
            foreach (FeatureFlag flag in Features.FeatureFlags)
            {
                hash = unchecked(hash * 31 + (FeatureOn(flag.Feature) ? 1 : 0));
            }
            return hash;
        }
    }
}
