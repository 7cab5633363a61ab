/*
 * Maps one "item" XML element, with an integer id attribute and two child sections, a setting and
 * stone items. The child wrappers are created lazily with this object as parent and then cached.
 * DestroySubElements clears the cache so they are rebuilt on next use.
 */
using System;
using Core.Sys;

namespace Core.Data {
	[Sys.ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemDoc : Core.Sys.XactDoc {
		#region Constructors
		public JewelryItemDoc() : base(TAG_NAME) { }
		public JewelryItemDoc(JewelryItemDoc peer) : base(peer) { }
		public JewelryItemDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		protected override XMLTag EleTag { get { return TAG_NAME; } }
		public void Assign(JewelryItemDoc peer) { base.Assign(peer); }

		#region sub-Element management
		/// <summary>
		/// Cached child wrappers, null until first accessed.
		/// </summary>
		JewelryItemSettingDoc _jewelryItemSetting;
		JewelryStoneItemsDoc _jewelryStoneItems;

		protected override void DestroySubElements() {
			_jewelryItemSetting = null;
			_jewelryStoneItems = null;
		}
		#endregion

		/// <summary>
		/// Declared below the constructors, yet it is set before any of them run, because static
		/// initializers complete before the first instance is built.
		/// </summary>
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("item");
		#region Attribute Management
		static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		/// <summary>
		/// Stored as an attribute rather than a child element; the schema marks it required.
		/// </summary>
		public int ID {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Attribute, TypeOfData = Sys.TypeOfData.type_integer, Use = Sys.SchemaUsage.required, RequiresReview = true)]
			get { return ReadInt(ATTR_ID); }
			set { Write(ATTR_ID, value); }
		}
		#endregion

		/// <summary>
		/// The setter keeps the cached wrapper and passes value to its Assign instead of storing
		/// the caller's object, so the returned reference stays the same across sets.
		/// </summary>
		public JewelryItemSettingDoc Setting { [Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, Recurrance = Sys.Recurrance.One, RequiresReview = true)] get { if (_jewelryItemSetting == null) _jewelryItemSetting = new JewelryItemSettingDoc(this); return _jewelryItemSetting; } set { if (_jewelryItemSetting == null) _jewelryItemSetting = new JewelryItemSettingDoc(this); _jewelryItemSetting.Assign(value); } }
		/// <summary>
		/// Same lazy-create and Assign-on-set pattern as Setting.
		/// </summary>
		public JewelryStoneItemsDoc StoneItems { [Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, Recurrance = Sys.Recurrance.One, RequiresReview = true)] get { if (_jewelryStoneItems == null) _jewelryStoneItems = new JewelryStoneItemsDoc(this); return _jewelryStoneItems; } set { if (_jewelryStoneItems == null) _jewelryStoneItems = new JewelryStoneItemsDoc(this); _jewelryStoneItems.Assign(value); } }
	}
}
