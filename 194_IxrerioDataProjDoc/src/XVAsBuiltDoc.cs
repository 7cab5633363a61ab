/*
 * Root wrapper of the as-built document, holding seven section wrappers: interior finishes,
 * kitchens, bathrooms, additional features, home systems, exterior upgrades and user-defined
 * features. Each section is constructed on first access with only this object as parent, so the
 * child chooses its own element tag; HomeSystemsDoc and ExteriorFeatureUpgradesDoc, for instance,
 * pass their TAG_NAME to the base. The sections are cached in private fields, and
 * DestroySubElements resets all seven to null. The root has no attributes of its own.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVAsBuiltDoc : XactDoc
	{
		private InteriorFinishesUpgradesSectionDoc _interiorFinishesUpgradesSectionDoc;
		private KitchensDoc _kitchensDoc;
		private BathroomsDoc _bathroomsDoc;
		private AdditionalFeaturesDoc _additionalFeaturesDoc;
		private HomeSystemsDoc _homeSystemsDoc;
		private ExteriorFeatureUpgradesDoc _exteriorFeatureUpgradesDoc;
		private XVAsBuiltUserDefinedFeaturesDoc _userDefinedFeaturesDoc;

		public XVAsBuiltDoc(XVAsBuiltDoc peer)
			: base(peer)
		{
		}

		public XVAsBuiltDoc() : base(TAG_NAME)
		{
		}

		public XVAsBuiltDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_DOC");
		
		public void Assign(XVAsBuiltDoc peer)
		{
			base.Assign(peer);
		}	

		/// <summary>
		/// Fields are cleared in a different order from their declarations, but each of the seven
		/// is covered. Order does not matter, since each assignment is independent.
		/// </summary>
		protected override void DestroySubElements()
		{
			_interiorFinishesUpgradesSectionDoc = null;
			_kitchensDoc = null;
			_bathroomsDoc = null;
			_homeSystemsDoc = null;
			_exteriorFeatureUpgradesDoc = null;
			_additionalFeaturesDoc = null;
			_userDefinedFeaturesDoc = null;
		}

		#region sub-elements
		public InteriorFinishesUpgradesSectionDoc InteriorFinishesUpgradesSectionDoc
		{
			get
			{
				if (_interiorFinishesUpgradesSectionDoc == null)
				{
					// Unlike the item lists in the section classes, no tag is passed here; the
					// child's parent constructor supplies it.
					_interiorFinishesUpgradesSectionDoc = new InteriorFinishesUpgradesSectionDoc(this);
				}

				return _interiorFinishesUpgradesSectionDoc;
			}
		}

		public KitchensDoc KitchensDoc
		{
			get
			{
				if (_kitchensDoc == null)
				{
					_kitchensDoc = new KitchensDoc(this);
				}

				return _kitchensDoc;
			}
		}

		public BathroomsDoc BathroomsDoc
		{
			get
			{
				if (_bathroomsDoc == null)
				{
					_bathroomsDoc = new BathroomsDoc(this);
				}

				return _bathroomsDoc;
			}
		}


		public AdditionalFeaturesDoc AdditionalFeaturesDoc
		{
			get
			{
				if (_additionalFeaturesDoc == null)
				{
					_additionalFeaturesDoc = new AdditionalFeaturesDoc(this);
				}

				return _additionalFeaturesDoc;
			}
		}

		public HomeSystemsDoc HomeSystemsDoc
		{
			get
			{
				if (_homeSystemsDoc == null)
				{
					_homeSystemsDoc = new HomeSystemsDoc(this);
				}

				return _homeSystemsDoc;
			}
		}

		public ExteriorFeatureUpgradesDoc ExteriorFeatureUpgradesDoc
		{
			get
			{
				if (_exteriorFeatureUpgradesDoc == null)
				{
					_exteriorFeatureUpgradesDoc = new ExteriorFeatureUpgradesDoc(this);
				}

				return _exteriorFeatureUpgradesDoc;
			}
		}

		public XVAsBuiltUserDefinedFeaturesDoc UserDefinedFeaturesDoc
		{
			get
			{
				if (_userDefinedFeaturesDoc == null)
				{
					_userDefinedFeaturesDoc = new XVAsBuiltUserDefinedFeaturesDoc(this);
				}

				return _userDefinedFeaturesDoc;
			}
		}
		#endregion

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	} // XVAsBuiltDoc
} // Ixrerio.Data.ProjDoc
