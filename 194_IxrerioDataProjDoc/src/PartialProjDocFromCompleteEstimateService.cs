using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Created from the ProjDoc document's Skeleton ctor. We need to decorate it with the a moniker but its main
    /// purpose is to be sent to various services so we can know the basic info and maybe a few other things 
    /// for a CompleteEstimate's various ways of processing. 
    /// </summary>
    public class PartialProjDocFromCompleteEstimateService : XactDoc
    {
        public PartialProjDocFromCompleteEstimateService() : base(TAG_NAME)
        { }

        /// <summary>
        /// Assigns the given Info and Adm.
        /// </summary>
        public PartialProjDocFromCompleteEstimateService(ProjInfoDoc info, AdmDoc adm)
          : base(TAG_NAME)
        {
            // The setters copy the given documents into children owned by this one. The passed-in
            // objects are therefore neither attached nor shared.
            Info = info;
            Adm = adm;
        }

        public PartialProjDocFromCompleteEstimateService([NotNull] PartialProjDocFromCompleteEstimateService peer) : 
          base(peer)
        { }

        public PartialProjDocFromCompleteEstimateService([NotNull] XactDoc parent) : 
          base(parent, TAG_NAME)
        { }

       protected override XMLTag EleTag { get { return TAG_NAME; } }

        public ProjInfoDoc Info
        {
            // The child is created lazily and parented to this document, so reads always return a
            // non-null Info.
            get { return _info ?? (_info = new ProjInfoDoc(this)); }
            set { Info.Assign(value); }
        }


        public AdmDoc Adm
        {
            // The child is created lazily and parented to this document, so reads always return a
            // non-null Adm.
            get { return _adm ??(_adm = new AdmDoc(this)); }
            set { Adm.Assign(value); }
        }
        
        public void Assign([NotNull] PartialProjDocFromCompleteEstimateService peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            // Both cached children are cleared together so that both are rebuilt from the current
            // content.
            _info = null;
            _adm = null;
        }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PARTIAL_PROJ_DOC_FROM_COMPLETE_ESTIMATE_SERVICE");

        private ProjInfoDoc _info;
        private AdmDoc _adm;
    }
}
