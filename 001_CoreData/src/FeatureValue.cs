/*
 * Declares a serializable document element that the parameterless constructor binds to the
 * MIL_FEATURE_INFO tag, with the tags for its value, score and feature-count attributes looked up
 * once when the type loads.
 */
namespace Core.Data
{
    using System;
    using System.Runtime.Serialization;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    [Serializable]
    public class FeatureValue : XactDocContained, ISerializable
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_FEATURE_INFO");
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
        private static readonly XMLTag ATTR_SCORE = XMLTagStrings.GetTag("score");
        private static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("featurecount");

        public FeatureValue() : base(TAG_ID) { }
    }
}
