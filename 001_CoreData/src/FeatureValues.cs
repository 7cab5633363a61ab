/*
 * Declares a serializable container of FeatureValue elements under the MIL_FEATURE_VALUES tag, so
 * a list of feature records sits under one parent element.
 */
namespace Core.Data
{
    using System;
    using System.Runtime.Serialization;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    [Serializable]
    public class FeatureValues : XactDocContainer<FeatureValue>, ISerializable
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_FEATURE_VALUES");
        public FeatureValues() : base(TAG_ID) { }
    }
}
