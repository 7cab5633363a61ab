/*
 * Stores a set of features as XML: FeaturesDoc contains FeatureDoc children, each holding a
 * feature's fixed name. The container converts between its children and Feature values through the
 * name lookups in Features. Reading drops names it cannot resolve, and writing replaces every
 * existing child.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Data.Enums;

namespace Core.Data
{
    public class FeaturesDoc : XactDocContainer<FeatureDoc> 
    {
    #region Static

        /// <summary>
        /// Internal so that ProfileDoc can tell when it was given a bare features document and
        /// convert it.
        /// </summary>
        internal static readonly XMLTag TAG_ID = 
            XMLTagStrings.GetTag("Features");

    #endregion

        public FeaturesDoc()
    		: base(TAG_ID)
        {
        }

		public FeaturesDoc([NotNull] FeaturesDoc peer) : base(peer)
		{
		}

		public FeaturesDoc([NotNull] XactDoc parent) 
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Walks the children with GetFirst and GetNext and keeps each name that NameToFeature
        /// resolves. Unknown names are dropped without error, duplicates are kept, and an empty
        /// container gives an empty array.
        /// </summary>
        [NotNull]
        public Feature[] GetAllFeatures()
        {
            var features = new List<Feature>();
            FeatureDoc feature;
            if (GetFirst(out feature))
            {
                do
                {
                    Feature eFeature;
                    if (Core.Data.Features.NameToFeature(feature.Name,
                                           out eFeature))
                    {
                        features.Add(eFeature);
                    }
                } while (GetNext(ref feature));
            }
            return features.ToArray();
        }

        /// <summary>
        /// Removes every existing child first and then adds one child per array entry, so repeated
        /// values produce repeated children.
        /// </summary>
        public void SetAllFeatures([NotNull] Feature[] features)
        {
            RemoveAllChildren();
            foreach (var feature in features)
            {
                var featureDoc = new FeatureDoc();
                featureDoc.Name = Core.Data.Features.FeatureToName(feature);
                AppendChild(featureDoc);
            }
        }

        /// <summary>
        /// Compares each child's Name with the feature's fixed name by exact string equality and
        /// stops at the first match.
        /// </summary>
        public bool HasFeature(Feature feature)
        {
            string featureName = Core.Data.Features.FeatureToName(feature);

            FeatureDoc doc;
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Name == featureName)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }
            return false;
        }

    }

    public sealed class FeatureDoc : XactDocContained
    {
        #region Static

        private static readonly XMLTag TAG_ID = 
            XMLTagStrings.GetTag("Feature");
        private static readonly XMLTag ATTR_NAME = 
            XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_NAME2 =
            XMLTagStrings.GetTag("name2");

        #endregion

        public FeatureDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Reading prefers a non-empty "name2" attribute over "name", but writing sets only "name".
        /// So if name2 is "X", setting Name to "Y" still reads back "X".
        /// </summary>
        public string Name
        {
            get
            {
                string val = ReadString(ATTR_NAME2);
                if (string.IsNullOrEmpty(val))
                {
                    val = ReadString(ATTR_NAME);
                }
                return val;
            }
            set { Write(ATTR_NAME, value); }
        }
    }

}
