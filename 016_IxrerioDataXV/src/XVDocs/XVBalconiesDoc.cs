/*
 * Wraps the XV_BALCONIES element, which holds four child collections: infos, built-in benches,
 * staircases and others. Each collection is created on first use with this element as parent and
 * cached until DestroySubElements clears the cache. Each Get...Total method walks one collection
 * from GetFirst through GetNext and adds up the Value of every item whose tag fields equal the
 * given strings. It returns 0 when nothing matches or the collection is empty. Info items are
 * matched on MaterialTag, SizeTag and RailingTag; the other three collections are matched on Tag
 * alone.
 */
#region Using Directives

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

#endregion Using Directives

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconiesDoc : XactDoc
    {
        #region Constructors

        public XVBalconiesDoc()
            : base(TAG_NAME)
        {
        }

        public XVBalconiesDoc(XVBalconiesDoc peer)
            : base(peer)
        {
        }

        public XVBalconiesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructors

        #region Methods

        public void Assign(XVBalconiesDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Clears all four cached collection wrappers, so the next access to Infos, BuiltInBenches,
        /// Staircases or Others builds it again with this element as parent.
        /// </summary>
        protected override void DestroySubElements()
        {
            _infosDoc = null;
            _builtInBenchesDoc = null;
            _staircasesDoc = null;
            _othersDoc = null;
        }

        #endregion Methods

        #region Methods

        /// <summary>
        /// Sums Value over every info whose MaterialTag equals material, using string ==, which is
        /// ordinal and case-sensitive. For example, infos tagged A with 10, A with 5.5 and B with 3
        /// give 15.5 for A and 0 for C.
        /// </summary>
        public double GetMaterialTotal(string material)
        {
            double dRetVal = 0;

            XVBalconyInfoDoc doc;
            // GetFirst guards the do/while, so the body never runs on an empty collection.
            // GetNext(ref doc) moves doc forward and ends the loop when it returns false.
            if (Infos.GetFirst(out doc))
            {
                do
                {
                    if (doc.MaterialTag == material)
                    {
                        double val = doc.Value;
                        dRetVal += val;
                    }
                }
                while (Infos.GetNext(ref doc));
            }

            return dRetVal;
        }

        /// <summary>
        /// Same walk as GetMaterialTotal, but matching on SizeTag only.
        /// </summary>
        public double GetSizeTotal(string size)
        {
            double dRetVal = 0;

            XVBalconyInfoDoc doc;
            if (Infos.GetFirst(out doc))
            {
                do
                {
                    if (doc.SizeTag == size)
                    {
                        double val = doc.Value;
                        dRetVal += val;
                    }
                }
                while (Infos.GetNext(ref doc));
            }

            return dRetVal;
        }

        /// <summary>
        /// Same walk, matching on RailingTag only.
        /// </summary>
        public double GetRailingTotal(string railing)
        {
            double dRetVal = 0;

            XVBalconyInfoDoc doc;
            if (Infos.GetFirst(out doc))
            {
                do
                {
                    if (doc.RailingTag == railing)
                    {
                        double val = doc.Value;
                        dRetVal += val;
                    }
                }
                while (Infos.GetNext(ref doc));
            }

            return dRetVal;
        }

        /// <summary>
        /// All three tags must match on the same info. With infos (A,S,R)=4 and (A,S,Q)=2, asking
        /// for A, S, R gives 4, not 6.
        /// </summary>
        public double GetMaterialSizeRailingTotal(string material, string size, string railing)
        {
            double dRetVal = 0;

            XVBalconyInfoDoc doc;
            if (Infos.GetFirst(out doc))
            {
                do
                {
                    if (doc.MaterialTag == material && doc.SizeTag == size && doc.RailingTag == railing)
                    {
                        double val = doc.Value;
                        dRetVal += val;
                    }
                }
                while (Infos.GetNext(ref doc));
            }

            return dRetVal;
        }

        /// <summary>
        /// Walks Others instead of Infos and matches on the single Tag field.
        /// </summary>
        public double GetOtherTotal(string other)
        {
            double dRetVal = 0;

            XVBalconyOtherDoc doc;
            if (Others.GetFirst(out doc))
            {
                do
                {
                    if (doc.Tag == other)
                    {
                        double val = doc.Value;
                        dRetVal += val;
                    }
                }
                while (Others.GetNext(ref doc));
            }

            return dRetVal;
        }

        /// <summary>
        /// Walks BuiltInBenches and adds up the Value of each bench whose Tag equals builtInBench.
        /// </summary>
        public double GetBuiltInBenchTotal(string builtInBench)
        {
            double dRetVal = 0;

            XVBalconyBuiltInBenchDoc doc;
            if (BuiltInBenches.GetFirst(out doc))
            {
                do
                {
                    if (doc.Tag == builtInBench)
                    {
                        double val = doc.Value;
                        dRetVal += val;
                    }
                }
                while (BuiltInBenches.GetNext(ref doc));
            }

            return dRetVal;
        }

        /// <summary>
        /// Walks Staircases, matching on Tag in the same way as the bench total.
        /// </summary>
        public double GetStaircaseTotal(string staircase)
        {
            double dRetVal = 0;

            XVBalconyStaircaseDoc doc;
            if (Staircases.GetFirst(out doc))
            {
                do
                {
                    if (doc.Tag == staircase)
                    {
                        double val = doc.Value;
                        dRetVal += val;
                    }
                }
                while (Staircases.GetNext(ref doc));
            }

            return dRetVal;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Built on first access with this element as parent, then returned from the cache until
        /// DestroySubElements resets it. Infos, Others and Staircases follow the same rule.
        /// </summary>
        public XVBalconyBuiltInBenchesDoc BuiltInBenches
        {
            get
            {
                if (_builtInBenchesDoc == null)
                {
                    _builtInBenchesDoc = new XVBalconyBuiltInBenchesDoc(this);
                }

                return _builtInBenchesDoc;
            }
        }

        /// <summary>
        /// Backs all four info-based totals, so its first use may come from a total method rather
        /// than from a direct caller.
        /// </summary>
        public XVBalconyInfosDoc Infos
        {
            get
            {
                if (_infosDoc == null)
                {
                    _infosDoc = new XVBalconyInfosDoc(this);
                }

                return _infosDoc;
            }
        }

        public XVBalconyOthersDoc Others
        {
            get
            {
                if (_othersDoc == null)
                {
                    _othersDoc = new XVBalconyOthersDoc(this);
                }

                return _othersDoc;
            }
        }

        public XVBalconyStaircasesDoc Staircases
        {
            get
            {
                if (_staircasesDoc == null)
                {
                    _staircasesDoc = new XVBalconyStaircasesDoc(this);
                }

                return _staircasesDoc;
            }
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        #endregion Properties

        #region Data Members

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONIES");

        /// <summary>
        /// Cache fields for the four collection wrappers. They are null until first access and are
        /// set back to null by DestroySubElements.
        /// </summary>
        private XVBalconyInfosDoc _infosDoc;
        private XVBalconyBuiltInBenchesDoc _builtInBenchesDoc;
        private XVBalconyStaircasesDoc _staircasesDoc;
        private XVBalconyOthersDoc _othersDoc;

        #endregion Data Members
    }
}
