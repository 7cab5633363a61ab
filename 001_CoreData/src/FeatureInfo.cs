/*
 * Declares the serializable MIL_FEATURE_INFO element and its MIL_FEATURE_INFOS container. The
 * element keeps a FeatureValues reference, which DestroySubElements clears after the base class
 * has destroyed its own sub-elements.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Collections;

namespace Core.Data
{
    [Serializable]
    public class FeatureInfo : XactDocContained, ISerializable
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_FEATURE_INFO");
        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_TOP_FEATURE = XMLTagStrings.GetTag("top");
        private FeatureValues _values;
        public FeatureInfo() : base(TAG_ID)
        {
        }

        /// <summary>
        /// Base cleanup runs first; the values reference is then set to null so that the torn-down
        /// element no longer holds it.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            _values = null;
        }
    }

    [Serializable]
    public class FeatureInfos : XactDocContainer<FeatureInfo>, ISerializable
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_FEATURE_INFOS");

        public FeatureInfos()
            : base(TAG_ID)
        {
        }
    }
}
