/*
 * Holds the cov/claim form elements, each a CovFormDoc, under a FORMS element. Items builds a
 * typed list view over this container on first read and caches it. DestroySubElements drops that
 * view, so the next read builds a fresh one. CreateItem gives callers a new unattached form.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This class represents cov/claim forms document.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CovFormsDoc
        : XactDocContainer<CovFormDoc>
        , ICovFormsDoc
    {
        public CovFormsDoc()
        : base(TAG_NAME)
        {
        }

        public CovFormsDoc([NotNull] CovFormsDoc peer)
        : base(peer)
        {
        }

        public CovFormsDoc([NotNull] XactDoc parent)
        : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Gets all the cov/claim forms.
        /// </summary>
        public IList<ICovFormDoc> Items 
        {
            get 
            {
                // The view is created only on the first read; later reads return the same instance
                // until DestroySubElements clears it.
                if (_formsDoc == null)
                    _formsDoc = new XactDocList<ICovFormDoc, CovFormDoc>(this);

                return _formsDoc; 
            }
        }

        /// <summary>
        /// Returns a form built with the parameterless constructor; this method does not add it to
        /// Items.
        /// </summary>
        public ICovFormDoc CreateItem()
        {
            return new CovFormDoc();
        }

        /// <summary>
        /// Gets the XMLTag name
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        protected override void DestroySubElements()
        {
            _formsDoc = null;
        }

        internal static readonly XMLTag TAG_NAME
          = XMLTagStrings.GetTag("FORMS");

        private XactDocList<ICovFormDoc, CovFormDoc> _formsDoc;
    }
}
