/*
 * Maps the Feature enum to the fixed names and short and long descriptions in an XML resource
 * embedded in this assembly. Two lookups are built together on the first read of either lazy
 * property: an array indexed by the enum's int value and a dictionary keyed by fixed name.
 * InitializeFeatureFlags pairs the n-th child of the document's head element with enum value n, so
 * the XML order has to follow the enum's numbering. The public helpers read those two lookups, and
 * all of them index the array directly.
 */
using System.Collections.Generic;
using System.Reflection;
using Core.Data.Enums;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    public class FeatureFlag
    {
        private readonly Feature _feature;
        private readonly string _fixedName;
        private readonly string _shortDesc;
        private readonly string _longDesc;

        public FeatureFlag(Feature feature, string fixedName, string shortDesc, string longDesc)
        {
            _feature = feature;
            _fixedName = fixedName;
            _shortDesc = shortDesc;
            _longDesc = longDesc;
        }

        public Feature Feature
        {
            get { return _feature; }
        }

        public string FixedName
        {
            get { return _fixedName; }
        }

        public string LongDesc
        {
            get { return _longDesc; }
        }

        public string ShortDesc
        {
            get { return _shortDesc; }
        }

        /// <summary>
        /// Checks the fixed name, then the short description, then the long one, and reports only
        /// the first empty one; for example, empty fixed and short names give false with the
        /// fixed-name reason. On success reason stays null.
        /// </summary>
        public bool Validate(out string reason)
        {
            reason = null;
            if (_fixedName.Length == 0)
            {
                reason = "Fixed name may not be empty";
                return false;
            }
            if (_shortDesc.Length == 0)
            {
                reason = "Short description may not be empty";
                return false;
            }
            if (_longDesc.Length == 0)
            {
                reason = "Long description may not be empty";
                return false;
            }
            return true;
        }
    }

    public static class Features
    {
        /// <summary>
        /// One slot per Feature value, indexed by (int)feature.
        /// </summary>
        private static FeatureFlag[] _featureFlags;
        private static Dictionary<string, FeatureFlag> _featuresByFixedName;

        public static FeatureFlag[] FeatureFlags
        {
            get
            {
                if (_featureFlags == null)
                {
                    InitializeFeatureFlags();
                }
                return _featureFlags;
            }
        }

        /// <summary>
        /// Either property fills both collections, because InitializeFeatureFlags creates them
        /// together.
        /// </summary>
        private static Dictionary<string, FeatureFlag> FeaturesByFixedName
        {
            get
            {
                if (_featuresByFixedName == null)
                {
                    InitializeFeatureFlags();
                }
                return _featuresByFixedName;
            }
        }

        /// <summary>
        /// Reads the FixedName, ShortDesc and LongDesc children of one feature element and ignores
        /// any other child. A missing child leaves that value empty, and a repeated child keeps the
        /// last one.
        /// </summary>
        private static void InitOne(Feature feature, Element enumNode)
        {
            var fixedName = "";
            var shortDesc = "";
            var longDesc = "";
            Element node;
            for (node = enumNode.FirstChild; node != null; node = node.NextSib)
            {
                switch(node.Name)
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
            // Dictionary.Add throws ArgumentException if two elements share a fixed name,
            // including two that both lack FixedName and so both use "".
            _featuresByFixedName.Add(fixedName, flag);
        }

        /// <summary>
        /// Reads the embedded resource into a byte buffer and parses it, returning null when the
        /// resource is not in the assembly.
        /// </summary>
        private static Document GetFeatureXml()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var strea = assembly.GetManifestResourceStream("Core.Data.Feature.xml");
            if (strea != null)
            {
                var bytes = new byte[strea.Length];
                // The checked cast throws OverflowException if the stream is longer than
                // int.MaxValue.
                strea.Read(bytes, 0, checked((int)strea.Length));

                var doc = new Document();
                doc.ReadFromBuffer(bytes, false);
                return doc;
            }
            return null;
        }

        /// <summary>
        /// Sizes the array to the number of enum values, then walks the head element's children in
        /// order, counting idx from 0.
        /// </summary>
        private static void InitializeFeatureFlags()
        {
            _featureFlags = new FeatureFlag[SysEnum<Feature>.GetValues(typeof (Feature)).Length];
            _featuresByFixedName = new Dictionary<string, FeatureFlag>();
            Document doc = GetFeatureXml();
            Element head = doc.HeadElement;
            Element child = head.FirstChild;
            var idx = 0;
            while (child != null)
            {
                // The third child becomes (Feature)2, so the enum must number its values 0, 1, 2,
                // … in XML order.
                var feature = (Feature) idx;
                InitOne(feature, child);
                child = child.NextSib;
                idx++;
            }
        }

        public static string FeatureToShortDesc(Feature feature)
        {
            return FeatureFlags[(int)feature].ShortDesc;
        }

        public static string FeatureToName(Feature feature)
        {
            return FeatureFlags[(int) feature].FixedName;
        }

        /// <summary>
        /// Matches the fixed name exactly, using the dictionary's default case-sensitive
        /// comparison.
        /// </summary>
        public static bool NameToFeature(string name, out Feature feature)
        {
            if (FeaturesByFixedName.ContainsKey(name))
            {
                FeatureFlag featureFlag = FeaturesByFixedName[name];
                if (featureFlag != null)
                {
                    feature = featureFlag.Feature;
                    return true;
                }
            }
            // The out parameter still needs a value on failure, so callers must test the return
            // value and not use this placeholder.
            feature = Feature.AccumRemovalWithCat;
            return false;
        }

        public static string FeatureToLongDesc(Feature feature)
        {
            return FeatureFlags[(int) feature].LongDesc;
        }
    }

}
