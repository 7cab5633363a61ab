using Core.Sys;

namespace Core.Data.SollaTro{
	/// <summary>
	/// Used to save settings on the room list views. For example has
	/// the user opened the inventory template viewer and should it be open
	/// right away next time they open a room.
	/// </summary>
	public partial class RoomSettingsDoc : XactDoc {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOM_SETTINGS");
		private static readonly XMLTag ATTR_INV_TEMPLATE_VIS = XMLTagStrings.GetTag("invTemplateVis");
		private static readonly XMLTag ATTR_HAS_OPENED = XMLTagStrings.GetTag("hasOpened");

		#region constructors
		/// <summary>
		/// Both flags read as stored booleans; what an absent attribute yields depends on ReadBool.
		/// </summary>
		public RoomSettingsDoc():base(TAG_NAME) {
		}
		public RoomSettingsDoc(XactDoc parent):base(parent, TAG_NAME) {
		}

		public RoomSettingsDoc(RoomSettingsDoc peer)
			: base(peer) {
		}
		#endregion

		/// <summary>
		/// True if the inventory template should be visible on the new room form
		/// </summary>
		public bool InventoryTemplateVisible{
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_xbool,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadBool(ATTR_INV_TEMPLATE_VIS);
			}
			set {
				Write(ATTR_INV_TEMPLATE_VIS,value);
			}
		}
		/// <summary>
		/// True if the user has already opened the inventory template viewer
		/// </summary>
		public bool HasOpened{
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_xbool,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadBool(ATTR_HAS_OPENED);
			}
			set {
				Write(ATTR_HAS_OPENED,value);
			}
		}
		public void Assign(RoomSettingsDoc peer) {
			base.Assign(peer);
		}
	}
}
