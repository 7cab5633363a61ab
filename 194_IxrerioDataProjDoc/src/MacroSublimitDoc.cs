/*
 * Exposes a sub-limit's primary coverage and its additional coverages as child documents that are
 * created on first read. Setters go through the getters, so each child is created with this object
 * as its parent before a value is assigned into it.
 */
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    public class MacroSublimitDoc : MacroDoc
    {
        /// <summary>
        /// Both child documents are cached here once a getter first touches them; null means not
        /// yet created.
        /// </summary>
        private CoverageDoc _coverageDoc;
        private CoveragesDoc _additionalCoverages;

        #region Override Methods

        /// <summary>
        /// Drops the cached children, so the next read of Coverage or AdditionalCoverages builds a
        /// new child document.
        /// </summary>
        protected override void DestroySubElements()
        {
            _coverageDoc = null;
            _additionalCoverages = null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The Primary Coverage for this sub_limit.
        /// </summary>
        [NotNull()]
        public CoverageDoc Coverage
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // The child is created here with this object as its parent, so reading the
                // property never returns null.
                if (_coverageDoc == null)
                    _coverageDoc = new CoverageDoc(this);

                return (_coverageDoc);
            }
            set
            {
                // The getter runs first, so the child exists, and Assign is called on it; the
                // field keeps the instance that was created with this object as its parent and
                // does not take the passed object.
                Coverage.Assign(value);
            }
        }

        /// <summary>
        /// Coverages for sub_limit
        /// </summary>
        [NotNull()]
        public CoveragesDoc AdditionalCoverages
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_additionalCoverages == null)
                    _additionalCoverages = new CoveragesDoc(this);

                return (_additionalCoverages);
            }
            set
            {
                // Works like the Coverage setter: the getter creates the collection if needed,
                // then Assign is called on it.
                AdditionalCoverages.Assign(value);
            }
        }

        #endregion

    }

}
