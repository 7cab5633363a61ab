/*
 * Holds the Features element's FeatureDoc children and turns them into Feature values.
 * GetAllFeatures walks the children with GetFirst and GetNext and maps each child's name through
 * Features.NameToFeature.
 */
namespace Core.Data
{
    using System.Collections.Generic;
    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;
    using Core.Data.Enums;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    public class FeaturesDoc : XactDocContainer<FeatureDoc>
    {
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Features");
        public FeaturesDoc() : base(TAG_ID) { }
        public FeaturesDoc([NotNull]XactDoc parent) : base(parent, TAG_ID) { }

        protected override XMLTag EleTag { get { return TAG_ID; } }

        [NotNull]
        public Feature[] GetAllFeatures()
        {
            List<Feature> features = new List<Feature>();
            FeatureDoc item;
            if (GetFirst(out item))
                do
                {
                    Feature feature;
                    // Names that do not map are dropped without notice, so the array can be
                    // shorter than the child count, and it is empty rather than null when there
                    // are no children.
                    if (Features.NameToFeature(item.Name, out feature))
                        features.Add(feature);
                }
                while (GetNext(ref item));
            return features.ToArray();
        }
    }
}
