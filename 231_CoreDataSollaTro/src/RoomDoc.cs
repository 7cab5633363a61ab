/*
 * Maps a ROOM element, with optional ID and name attributes and three child elements (items,
 * settings, images), onto typed properties, and defines ROOMS, a container of rooms. Each child
 * document is built on first read, constructed with this room, and cached in a field. Property
 * setters copy into that cached child through Assign instead of replacing it. DestroySubElements
 * runs the base teardown, then drops the caches so the next read builds fresh children.
 */
using Core.Sys;

namespace Core.Data.SollaTro {
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class RoomDoc : XactDocContained {
		#region Names
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOM");
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("ID");
		#endregion
		/// <summary>
		/// Cached child documents. Each stays null until its property is first read.
		/// </summary>
		ItemsDoc _items = null;
		ImagesDoc _images = null;
		RoomSettingsDoc _settings = null;
		#region Constructors
		public RoomDoc() : base(TAG_NAME) { }
		public RoomDoc(RoomDoc peer) : base(peer) { }
		#endregion
		#region Properties
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		public int ID {
			[SchemaMethod(
				SchemaType = SchemaType.Attribute, 
				TypeOfData = TypeOfData.type_integer, 
				Use = SchemaUsage.optional, 
				RequiresReview = true
				)]
			get { return ReadInt(ATTR_ID); }
			set { Write(ATTR_ID, value); }
		}
		public string Name {
			[SchemaMethod(
				SchemaType = SchemaType.Attribute, 
				TypeOfData = TypeOfData.type_string, 
				Use = SchemaUsage.optional, 
				RequiresReview = true
				)]
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}
		public ItemsDoc Items {
			[SchemaMethod(
				SchemaType = SchemaType.Element, 
				Recurrance = Recurrance.One, 
				RequiresReview = true
				)]
			get { return _items ?? (_items = new ItemsDoc(this)); }
			// Reading Items first creates the child if needed, so the assignment fills the
			// existing instance. References already handed out therefore see the copied content.
			set { Items.Assign(value); }
		}
		public RoomSettingsDoc Settings {
			[SchemaMethod(
				SchemaType = SchemaType.Element, 
				Recurrance = Recurrance.One, 
				RequiresReview = true
				)]
			get { return _settings ?? (_settings = new RoomSettingsDoc(this)); }
			set { Settings.Assign(value); }
		}
		public ImagesDoc Images {
			[SchemaMethod(
				SchemaType = SchemaType.Element, 
				Recurrance = Recurrance.One, 
				RequiresReview = true
				)]
			get { return _images ?? (_images = new ImagesDoc(this)); }
			set { Images.Assign(value); }
		}
		#endregion
		#region Assign
		/// <summary>
		/// Copy 'peer' to this object.
		/// </summary>
		/// <param name="peer">The object to be copied (source).</param>
		public void Assign(RoomDoc peer) {
			// The cast selects the base copy overload, which takes an XactDoc.
			base.Assign((XactDoc)peer);
		}
		#endregion
		protected override void DestroySubElements() {
			base.DestroySubElements();
			// Clearing the caches after the base teardown makes the next property read create a
			// new child instead of returning the old instance.
			_items = null;
			_images = null;
			_settings = null;
		}
	}
	public partial class RoomsDoc : XactDocContainer<RoomDoc> {
		#region Names
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOMS");
		#endregion
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#region Constructors
		public RoomsDoc() : base(TAG_NAME) { }
		public RoomsDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		public RoomsDoc(RoomsDoc peer) : base(peer) { }
		#endregion
		#region Assign
		/// <summary>
		/// Copy 'peer' to this object.
		/// </summary>
		/// <param name="peer">The object to be copied (source).</param>
		public void Assign(RoomsDoc peer) {
			// The cast routes the copy to the container's own Assign overload.
			base.Assign((XactDocContainer<RoomDoc>)peer);
		}
		#endregion
	}
	public enum BusinessUseEnum { NotSpecified, NotUsedForBusiness, UsedForBusiness}
}
