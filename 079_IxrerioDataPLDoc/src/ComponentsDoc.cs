using Core.Sys;

namespace Ixrerio.Data.PLDoc
{
    /// <summary>
    ///   Represents a collection of components that are either
    ///   Labor, Equipment, or Material docs.  There can be any 
    ///   of these items - there is no order imposed on the children, 
    ///   although the display order may be different.  ie the display
    ///   order is Equipment, Lab, Mat, but there
    ///   is no logic behind mandating the doc contains a specific order.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ComponentsDoc : XactDoc
    {
        /* PUBLIC */

        public ComponentsDoc() : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copy constructor; all copying is left to the base XactDoc, so the three cached component
        /// fields start out null and are rebuilt lazily on first access.
        /// </summary>
        public ComponentsDoc([NotNull] ComponentsDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Constructs a ComponentsDoc in the context of a parent XactDoc.  The
        /// new ComponentsDoc automatically becomes a child of the specified parent.
        /// </summary>
        /// <param name="parent">The XactDoc in context of which the new
        /// ComponentDoc should be constructed.  Must not be null.</param>
        public ComponentsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        ///   Get the tag that marks this element
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// accessor - returns the LaborComponents that are part of this labor entry.
        /// </summary>
        public LaborComponentsDoc LaborComponents
        {
            // Lazily creates the labor child on first read, so a ComponentsDoc never holds an
            // unused part. Reading this property is enough to add the child.
            get
            {
                if (null == _labComponents)
                {
                    _labComponents = new LaborComponentsDoc(this);
                }

                return _labComponents;
            }
        }

        /// <summary>
        /// accessor - returns the MaterialComponents that are part of this labor entry.
        /// </summary>
        public MaterialComponentsDoc MaterialComponents
        {
            // Same lazy pattern as LaborComponents: the first read creates and attaches the
            // material child, and later reads return the cached instance.
            get
            {
                if (null == _matComponents)
                {
                    _matComponents = new MaterialComponentsDoc(this);
                }

                return _matComponents;
            }
        }

        /// <summary>
        /// accessor - returns the EquipmentComponents that are part of this labor entry.
        /// </summary>
        public EquipmentComponentsDoc EquipmentComponents
        {
            // Same lazy pattern: the first read creates the equipment child under this doc, and
            // later reads reuse it.
            get
            {
                if (null == _equComponents)
                {
                    _equComponents = new EquipmentComponentsDoc(this);
                }

                return _equComponents;
            }
        }

        /* OPERATIONS */
        // Methods (by category):

        /// <summary>
        ///   Assign the argument ComponentsDoc into this one.
        /// </summary>
        public void Assign([NotNull] ComponentsDoc peer)
        {
            // Only the base assignment runs; the cached child references are not touched here.
            base.Assign(peer);
        }

        /* IMPLEMENTATION */
        // Fields:
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMPONENTS");

        /// <summary>
        /// Caches for the lazily created children. They stay null until their property is first
        /// read.
        /// </summary>
        LaborComponentsDoc _labComponents;
        MaterialComponentsDoc _matComponents;
        EquipmentComponentsDoc _equComponents;

        /// <summary>
        /// Clearing the caches when sub-elements are destroyed makes the next property read build a
        /// fresh child instead of returning a detached one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _labComponents = null;
            _matComponents = null;
            _equComponents = null;
        }
    }
}
