/*
 * Wraps one XML element that groups as-built exterior upgrade data: five replacement-item lists,
 * one list of added features, and a notes attribute. Each child wrapper is built on first access
 * with this object as parent and its own element tag, then cached in a private field.
 * DestroySubElements clears those caches, so later reads build new wrappers. The notes text is not
 * cached: every access goes straight through ReadString or Write. EleTag reports the same tag that
 * the two non-copy constructors pass to the base.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ExteriorFeatureUpgradesDoc : XactDoc
	{
		/// <summary>
		/// Cache fields for the child wrappers. Null means the wrapper has not been built yet or
		/// was cleared by DestroySubElements.
		/// </summary>
		private XVReplItemsDoc _doorsItemsDoc;
		private XVReplItemsDoc _windowsItemsDoc;
		private XVReplItemsDoc _patioDecksItemsDoc;
		private XVReplItemsDoc _patioDeckCoverItemsDoc;
		private XVReplItemsDoc _enclosureItemsDoc;
		private XVNewFeaturesDoc _otherExteriorFeaturesAddedDoc;

		
		/// <summary>
		/// Passes peer to the base; this class has no fields of its own to copy beyond the caches.
		/// The caches start null, so children are built afresh on first access.
		/// </summary>
		public ExteriorFeatureUpgradesDoc(ExteriorFeatureUpgradesDoc peer)
			: base(peer)
		{
		}

		public ExteriorFeatureUpgradesDoc() : base(TAG_NAME)
		{
		}

		public ExteriorFeatureUpgradesDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// The child tags are named ATTR_ but go to the child wrapper constructors, not to Read or
		/// Write. Only ATTR_NOTES is used as an attribute of this element.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_EXTERIOR_FEATURE_UPGRADES");
		private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
		private static readonly XMLTag ATTR_XDR_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_XDR_ITEMS");
		private static readonly XMLTag ATTR_WIN_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_WIN_ITEMS");
		private static readonly XMLTag ATTR_OEF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_OEF_ITEMS");
		private static readonly XMLTag ATTR_PD_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_PD_ITEMS");
		private static readonly XMLTag ATTR_PDC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_PDC_ITEMS");
		private static readonly XMLTag ATTR_ENC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_ENC_ITEMS");
		
		public void Assign(ExteriorFeatureUpgradesDoc peer)
		{
			base.Assign(peer);
		}	

		/// <summary>
		/// Drops every cached child so that the next getter call passes its null check and builds a
		/// new wrapper.
		/// </summary>
		protected override void DestroySubElements()
		{
			_doorsItemsDoc = null;
			_windowsItemsDoc = null;
			_patioDecksItemsDoc = null;
			_patioDeckCoverItemsDoc = null;
			_enclosureItemsDoc = null;
			_otherExteriorFeaturesAddedDoc = null;
		}

		#region sub-elements
		public XVReplItemsDoc DoorsItemsDoc
		{
			get
			{
				if (_doorsItemsDoc == null)
				{
					_doorsItemsDoc = new XVReplItemsDoc(this, ATTR_XDR_ITEMS);
				}

				return _doorsItemsDoc;
			}
		}

		public XVReplItemsDoc WindowsItemsDoc
		{
			get
			{
				if (_windowsItemsDoc == null)
				{
					_windowsItemsDoc = new XVReplItemsDoc(this, ATTR_WIN_ITEMS);
				}

				return _windowsItemsDoc;
			}
		}

		public XVReplItemsDoc PatioDecksItemsDoc
		{
			get
			{
				if (_patioDecksItemsDoc == null)
				{
					_patioDecksItemsDoc = new XVReplItemsDoc(this, ATTR_PD_ITEMS);
				}

				return _patioDecksItemsDoc;
			}
		}

		public XVReplItemsDoc PatioDeckCoverItemsDoc
		{
			get
			{
				if (_patioDeckCoverItemsDoc == null)
				{
					_patioDeckCoverItemsDoc = new XVReplItemsDoc(this, ATTR_PDC_ITEMS);
				}

				return _patioDeckCoverItemsDoc;
			}
		}

		public XVReplItemsDoc EnclosureItemsDoc
		{
			get
			{
				if (_enclosureItemsDoc == null)
				{
					_enclosureItemsDoc = new XVReplItemsDoc(this, ATTR_ENC_ITEMS);
				}

				return _enclosureItemsDoc;
			}
		}

		public XVNewFeaturesDoc OtherExteriorFeaturesAddedDoc
		{
			get
			{
				if (_otherExteriorFeaturesAddedDoc == null)
				{
					_otherExteriorFeaturesAddedDoc = new XVNewFeaturesDoc(this, ATTR_OEF_ITEMS);
				}

				return _otherExteriorFeaturesAddedDoc;
			}
		}

		#endregion

		#region attributes
		public string Notes
		{
			get { return ReadString(ATTR_NOTES); }
			set { Write(ATTR_NOTES, value); }
		} // Notes
		#endregion

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	} // ExteriorFeatureUpgradesDoc
} // Ixrerio.Data.ProjDoc
