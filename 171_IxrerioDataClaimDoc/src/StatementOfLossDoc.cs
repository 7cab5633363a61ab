/*
 * Wraps the STATEMENT_OF_LOSS element as a container of SOLItemDoc lines. The lines are exposed
 * through a lazily created list typed by the ISOLItemDoc interface. The class also writes the
 * coverage label and clears the cached list in DestroySubElements.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class StatementOfLossDoc : XactDocContainer<SOLItemDoc>
    {
        static StatementOfLossDoc()
        {
            TAG_ID = XMLTagStrings.GetTag("STATEMENT_OF_LOSS");

            ATTR_COVERAGE_NAME = XMLTagStrings.GetTag("covName");
            ATTR_COINS_LABEL = XMLTagStrings.GetTag("coinsLabel");
            ATTR_VALID_COVERAGE = XMLTagStrings.GetTag("validCoverage");
        }

        public StatementOfLossDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        public IList<ISOLItemDoc> Items
        {
            get
            {
                // Built once with this container as owner; later accesses return the same list
                // until DestroySubElements sets it to null.
                if (_statementOfLossDoc == null)
                    _statementOfLossDoc = new XactDoc.XactDocList<ISOLItemDoc, SOLItemDoc>(this);
                return _statementOfLossDoc;
            }
        }

        /// <summary>
        /// Returns a new item created without a parent; nothing here adds it to Items.
        /// </summary>
        public ISOLItemDoc CreateItem()
        {
            return new SOLItemDoc();
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Writes to the covName attribute, despite the property's name.
        /// </summary>
        public string CoverageLabel
        {
            set { Write(ATTR_COVERAGE_NAME, value); }
        }

        protected override void DestroySubElements()
        {
            _statementOfLossDoc = null;
        }
    }
}
