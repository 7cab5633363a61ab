using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using System;
using Ixrerio.Busi.PL;
using ComponentsDoc = Ixrerio.Data.PLDoc.ComponentsDoc;
using ComponentDoc = Ixrerio.Data.ProjDoc.ComponentDoc;

namespace Ixrerio.Busi.Transfer
{
	[ClassCertified(NoMonetaryCalculations = true)]
    /// <summary>Handles a container XDML representation of project component data.</summary>
    /// <remarks>TransferComponentsDoc handles a container for the most common element property names
    /// without having to worry about PosKeys and SubProducts.  Also there is no support in this object
    /// for locked, notes or link radius.  This container is used by certain business objects to hold 
    /// a component list without converting it into a full ComponentList object from Core.Component.
    /// Most of the other properties are handled by the underlying DOM structure.</remarks>
    public partial class TransferComponentsDoc : XactDoc
    {
		#region Element tag
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COMPONENTS");
		/// <summary>Element container tag name.</summary>
        protected override XMLTag EleTag { get { return TAG_ID; } }
        #endregion

        #region Construction
        /// <summary>Default constructor.  Element ID set to Components.</summary>
		/// <remarks>Regular constructor for XactObjs.
		/// By default this object's container element is set to Components.</remarks>
		public TransferComponentsDoc(): base(TAG_ID)
		{
		}

        /// <summary>Construct residualized duplicate of another TransferComponentsDoc object.</summary>
        /// <param name="peer">peer TransferComponentsDoc object</param>
		/// <remarks>
		/// Standard copy constructor performs a deep copy using the same element ID as its
		/// source peer object.
		/// </remarks>
		public TransferComponentsDoc ([NotNull] TransferComponentsDoc peer): base (peer)
		{
		}

		/// <summary>Construct residualized XactObj component container given parent XactDoc and element ID.</summary>
		/// <param name="parent">XactDoc parent object</param>
		/// <remarks>Constructor typcially used when creating a top-level XactDoc within a Doc framework.
		/// By default this object's container element is set to Components.</remarks>
		public TransferComponentsDoc ([NotNull] XactDoc parent) : base (parent, TAG_ID)
		{
		}

        #endregion

        #region Wrapped DOM Properties
        private TransferLaborComponentsDoc _labComponents;
        /// <summary>Return TransferLaborComponentsDoc component level attribute.</summary>
        [NotNull]
        public TransferLaborComponentsDoc LaborComponents
        {
            // The wrapper is created on first read and bound to this document as its parent.
            get
            {
                if (_labComponents == null)
                { _labComponents = new TransferLaborComponentsDoc(this); }
                return _labComponents;
            }
            // The setter copies the value into the existing lazily created wrapper through Assign
            // rather than replacing the reference, so the wrapper stays attached to this document.
            set { LaborComponents.Assign(value); }
        }
        private TransferMaterialComponentsDoc _matComponents;
        /// <summary>Return TransferMaterialComponentsDoc component level attribute.</summary>
        [NotNull]
        public TransferMaterialComponentsDoc MaterialComponents
        {
            get
            {
                if (_matComponents == null)
                { _matComponents = new TransferMaterialComponentsDoc(this); }
                return _matComponents;
            }
            set { MaterialComponents.Assign(value); }
        }
        private TransferEquipmentComponentsDoc _equComponents;
        /// <summary>Return TransferEquipmentComponentsDoc component level attribute.</summary>
        [NotNull]
        public TransferEquipmentComponentsDoc EquipmentComponents
        {
            get
            {
                if (_equComponents == null)
                { _equComponents = new TransferEquipmentComponentsDoc(this); }
                return _equComponents;
            }
            set { EquipmentComponents.Assign(value); }
        }
        #endregion
        
        #region Methods
        /// <summary>Re-initialize object to a duplicate of another TransferComponentsDoc object.</summary>
        /// <param name="peer">peer TransferComponentsDoc object</param>
        /// <remarks>Tree-deep copy.</remarks>
        public void Assign([NotNull] TransferComponentsDoc peer) { base.Assign(peer); }

        /// <summary>
        /// Only the cached wrappers are dropped; each getter rebuilds its wrapper over the current
        /// DOM the next time it is read.
        /// </summary>
        protected override void DestroySubElements()
        {
            _labComponents = null;
            _matComponents = null;
            _equComponents = null;
        }

        /// <summary>
        /// Children are removed before the wrappers are dropped, so no wrapper is left pointing at
        /// removed elements.
        /// </summary>
        public void ZapEmpty()
        {
            RemoveAllChildren();
            DestroySubElements();
        }

        /// <summary>Add component form another container.</summary>
        /// <param name="component">XactDoc component (including child xdml).</param>
        /// <returns>Position within the component container, -1 if problem.</returns>
        public int AddFromOtherContainer(TransferComponentDoc component)
        {
            TransferComponentDoc tComp;
            // The copy constructor used matches the runtime type of the component, so the copy
            // keeps its labor, material or equipment subclass, which AddTransferComponent depends
            // on when it casts by division.
            if (component is TransferLaborComponentDoc) { tComp = new TransferLaborComponentDoc((TransferLaborComponentDoc)component); }
            else if (component is TransferMaterialComponentDoc) { tComp = new TransferMaterialComponentDoc((TransferMaterialComponentDoc)component); }
            else if (component is TransferEquipmentComponentDoc) { tComp = new TransferEquipmentComponentDoc((TransferEquipmentComponentDoc)component); }
            else { throw new Exception(Ixrerio.Data.Res.RS.IXRERIO_XFR_UTYPED_COMP_USED); }   // will never happen
            // The copy's ID is reset to 0 before it is added, so the new container never keeps the
            // ID the component had in its source container.
            tComp.SetID(0);
            return AddTransferComponent(tComp);
        }

        /// <summary>Search for and return TransferComponentDoc by logical project reference and add to container.</summary>
        /// <param name="projDoc">Sketch attached project</param>
        /// <param name="cmpRef">ComponentDoc ID</param>
        /// <param name="flags">Flags for ctor</param>
        /// <returns>Position of the TransferComponentDoc within the collection. -1 if not added for some reason.</returns>
        /// <remarks>Copies TransferComponentDoc values from found component.</remarks>
        public int Add([NotNull] ProjectDoc projDoc, int cmpRef, ItemFlags flags)
        {
            ComponentDoc component;
            // Returns -1 when the project has no component with this reference, and also when
            // CreateFromProj gives back null, so nothing is added in either case.
            if (!projDoc.Get(cmpRef, out component)) { return -1; }
            var tcDoc = TransferComponentDoc.CreateFromProj(component, flags);
            if (tcDoc == null) { return -1; }
            return AddTransferComponent(tcDoc);
        }
        internal int AddTransferComponent([NotNull]TransferComponentDoc tComp)
        {
            // Labor ("L") and "H" both go to LaborComponents, so each of those divisions must be a
            // TransferLaborComponentDoc or the cast throws InvalidCastException; "M" and "E" need
            // the material and equipment types in the same way.
            switch (tComp.Div)
            {
                case "M":
					return MaterialComponents.Add((TransferMaterialComponentDoc)tComp);
                case "L":
                case "H":
					return LaborComponents.Add((TransferLaborComponentDoc)tComp);
                case "E":
					return EquipmentComponents.Add((TransferEquipmentComponentDoc)tComp);
                default:
                    // Any other division code returns -1 and nothing is added; callers read -1 as
                    // "not added".
                    return -1;  // it is an exception
            }
        }
        #endregion

        #region Extended Matching Behavior
        /// <summary>
        /// Matches labor, then material, then equipment, and stops at the first list that fails;
        /// later lists are not matched after a failure.
        /// </summary>
        public bool Match([NotNull] TransferComponentsDoc other, ComponentListDoc.ComponentMissing addFunction
                        , ComponentListDoc.ComponentDifferent updateFunction, ComponentListDoc.ComponentMissing deleteFunction)
        {
            if (!LaborComponents.Match(other.LaborComponents, addFunction, updateFunction, deleteFunction)) { return false; }
            if (!MaterialComponents.Match(other.MaterialComponents, addFunction, updateFunction, deleteFunction)) { return false; }
            if (!EquipmentComponents.Match(other.EquipmentComponents, addFunction, updateFunction, deleteFunction)) { return false; }
            return true;
        }

        /// <summary>
        /// plCmps is not read here; each component list is matched against the price list itself,
        /// in the order labor, material, equipment, stopping at the first failure.
        /// </summary>
        public bool MatchInPL(ComponentsDoc plCmps
                        , ComponentListDoc.ComponentMissing addFunction, ComponentListDoc.ComponentDifferent updateFunction, [NotNull] PriceList pl)
        {
            #region Labor components
            if (!LaborComponents.MatchInPL(pl, addFunction, updateFunction)) { return false; }
            
            #endregion
            #region Material components
            if (!MaterialComponents.MatchInPL(pl, addFunction, updateFunction)) { return false; }
            #endregion
            #region Equipment
            if (!EquipmentComponents.MatchInPL(pl, addFunction, updateFunction)) { return false; }
            #endregion
            return true;
        }
        /// <summary>
        /// The asynchronous form keeps the same labor, material, equipment order by starting each
        /// step from the callback of the step before it. OnComplete is called once, with false as
        /// soon as one step fails.
        /// </summary>
        public void MatchInPLAsync(ComponentListDoc.ComponentMissingAsync addFunction,
                                   ComponentListDoc.ComponentDifferentAsync updateFunction, [NotNull] PriceList pl,
                                   Action<bool> OnComplete)
        {
            LaborComponents.MatchInPLAsync(pl, addFunction, updateFunction, (found) =>
                {
                    if (!found)
                    {
                        OnComplete(false);
                        return;
                    }
                    MatchInPLAsync_Part2(addFunction, updateFunction, pl, OnComplete);
                });
        }

        private void MatchInPLAsync_Part2(ComponentListDoc.ComponentMissingAsync addFunction, ComponentListDoc.ComponentDifferentAsync updateFunction, [NotNull] PriceList pl, Action<bool> OnComplete)
        {            
            MaterialComponents.MatchInPLAsync(pl, addFunction, updateFunction, (found) =>
                {
                    if (!found)
                    {
                        OnComplete(false);
                        return;
                    }
                    MatchInPLAsync_Part3(addFunction, updateFunction, pl, OnComplete);
                });
        }

        private void MatchInPLAsync_Part3(ComponentListDoc.ComponentMissingAsync addFunction, ComponentListDoc.ComponentDifferentAsync updateFunction, [NotNull] PriceList pl, Action<bool> OnComplete)
        {            
            // The equipment step hands OnComplete straight through, so its result becomes the
            // final result.
            EquipmentComponents.MatchInPLAsync(pl, addFunction, updateFunction, OnComplete);
        }
        #endregion
    }
}
