/*
 * Builds the feature flag table from the embedded resource Core.Data.Feature.xml. Each child of
 * the document's head element becomes the flag for the Feature whose value equals its position,
 * and is also indexed by its fixed name. Both lookups trigger the one-time load through their
 * properties, and NameToFeature resolves a fixed name back to a Feature.
 */
using System.Collections.Generic;
using System.Reflection;
using Core.Data.Enums;
using Core.Sys.ScaledXML;
using Jalterel.Core.Collections;

namespace Core.Data
{
    public static class Features
    {
        /// <summary>
        /// Sized to the number of Feature enum values; an XML file with more elements than that
        /// makes InitOne index past the end of the array.
        /// </summary>
        private static readonly FeatureFlag[] _featureFlags = new FeatureFlag[
            SysEnum<Feature>.GetValues(typeof (Feature)).Length];

        private static readonly Dictionary<string, FeatureFlag> _featuresByFixedName = new Dictionary<string, FeatureFlag>();
        private static bool _featuresInitialized;

        /// <summary>
        /// Returns the shared array itself, not a copy, so callers see and can change its slots.
        /// </summary>
        public static FeatureFlag[] FeatureFlags
        {
            get
            {
                // An unlocked quick check; InitializeFeatureFlags repeats it under the lock.
                if (!_featuresInitialized)
                {
                    InitializeFeatureFlags();
                }
                return _featureFlags;
            }
        }

        private static Dictionary<string, FeatureFlag> FeaturesByFixedName
        {
            get
            {
                if (!_featuresInitialized)
                {
                    InitializeFeatureFlags();
                }
                return _featuresByFixedName;
            }
        }

        private static void InitOne(Feature feature, Element enumNode)
        {
            var fixedName = "";
            var shortDesc = "";
            var longDesc = "";

            // Unrecognized child elements are ignored, and a missing one leaves its text as an
            // empty string.
            for (var node = enumNode.FirstChild; node != null; node = node.NextSib)
            {
                switch (node.Name)
                {
                    case "FixedName":
                        fixedName = node.Value;
                        break;
                    case "ShortDesc":
                        shortDesc = node.Value;
                        break;
                    case "LongDesc":
                        longDesc = node.Value;
                        break;
                }
            }

            var flag = new FeatureFlag(feature, fixedName, shortDesc, longDesc);
            _featureFlags[(int) feature] = flag;
            // Dictionary.Add throws on a duplicate fixed name, including two elements that both
            // lack FixedName.
            _featuresByFixedName.Add(fixedName, flag);
        }

        private static Document GetFeatureXml()
        {
            // Returns null when no resource is embedded under that name.
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Core.Data.Feature.xml");
            if (stream != null)
            {
                var buffer = new byte[stream.Length];
                stream.Read(buffer, 0, (int)stream.Length);
                var document = new Document();
                document.ReadFromBuffer(buffer, false);
                return document;
            }
            return null;
        }

        /// <summary>
        /// Initializes the feature flags.
        /// </summary>
        private static void InitializeFeatureFlags()
        {
            lock (_featureFlags)
            {
                if (_featuresInitialized)
                {
                    return;
                }

                // Position decides the enum value: the first child maps to (Feature)0, the third
                // to (Feature)2. A null document from GetFeatureXml makes this dereference throw
                // before the flag is set.
                var enumNode = GetFeatureXml().HeadElement.FirstChild; // Ignore data document tag.
                var tag = 0;
                while (enumNode != null)
                {
                    InitOne((Feature) tag, enumNode);

                    enumNode = enumNode.NextSib;
                    tag++;
                }

                // Set only after every element has been processed, so a failure part-way leaves it
                // false and the next access retries.
                _featuresInitialized = true;
            }
        }

        /// <summary>
        /// On a miss it returns false and still assigns AccumRemovalWithCat to feature, so the
        /// return value, not feature, tells whether the name was found.
        /// </summary>
        public static bool NameToFeature(string name, out Feature feature)
        {
            if (FeaturesByFixedName.ContainsKey(name))
            {
                var flag = FeaturesByFixedName[name];
                if (flag != null)
                {
                    feature = flag.Feature;
                    return true;
                }
            }
            feature = Feature.AccumRemovalWithCat;
            return false;
        }
    }
}
