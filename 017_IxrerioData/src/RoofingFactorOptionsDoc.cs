/*
 * ROOFING_FACTOR_OPTIONS element with two child sections. Each section is created lazily on first
 * access and is attached to this document through its parent constructor.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class RoofingFactorOptionsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOFING_FACTOR_OPTIONS");

        private RoofingFactorsDoc _roofingFactors;

        private FactorOptionsDoc _factorOptions;

        public RoofingFactorOptionsDoc()
            : base(TAG_NAME)
        { }

        public RoofingFactorOptionsDoc([Core.Sys.NoRes.NotNull] RoofingFactorOptionsDoc peer)
            : base(peer)
        { }

        /// <summary>
        /// Clears the cached child wrappers along with the base sub-elements, so the next property
        /// access builds new wrappers instead of reusing stale ones.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            _roofingFactors = null;
            _factorOptions = null;
        }

        public RoofingFactorsDoc RoofingFactors
        {
            get { return _roofingFactors ??= new RoofingFactorsDoc(this); }
            // Setting copies the value into the existing or newly created child through Assign
            // rather than replacing the reference.
            set { RoofingFactors.Assign(value); }
        }

        public FactorOptionsDoc FactorOptions
        {
            get { return _factorOptions ??= new FactorOptionsDoc(this); }
            set { FactorOptions.Assign(value); }
        }
    }
}
