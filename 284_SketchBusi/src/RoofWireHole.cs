/*
 * Defines a roof wire hole as a kind of wire area that carries an optional precomputed area. The
 * constructor passes the base class this type's ID and a shared type-ID set, which is built once
 * by chaining through WireArea's list.
 */
namespace Sketch.Busi {
    using CoreEnumerations;
    #region KlassNotesFirstCSharp
    /// <summary>
    /// Daughter generation of <see cref="WireArea" />
    /// </summary>
    #endregion KlassNotesFirstCSharp
    public class RoofWireHole
        : WireArea {
        #region Fields
        #region Public Fields
        /// <summary>
        /// Precalculated area of this hole, if known.</summary>
        #endregion Public Fields
        public double? PrecalcArea;
        #endregion Fields
        /// <summary>
        /// Runs the base step first, so WireArea's IDs go in before RoofWireHole's own. The method
        /// is hidden with 'new' rather than overridden, so each level must call its parent's
        /// version explicitly.
        /// </summary>
        protected static new void AddToTypeIDs(TypeIDs typeIDs) {
            WireArea.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.RoofWireHole);
        }
        #region Constructors
        private static TypeIDs InitTypeIDs() {
            TypeIDs t = new TypeIDs();
            AddToTypeIDs(t);
            return t;
        }
        public RoofWireHole(ObjectsContainer container, SktID objID)
            : base(container, TypeID.RoofWireHole, objID, false, _typeIDs) {
        }
        #endregion Constructors
        #region Methods
        #region Public Methods
        public override void SkyNetDisplay(DisplayParams dp) {
        }
        #endregion Public Methods
        #endregion Methods
        /// <summary>
        /// The static initializer runs before any instance is constructed, so every instance shares
        /// this one set.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
    }
}
