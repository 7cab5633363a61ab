/*
 * Reads a BASEMENT element and turns its enclosure and type attributes into enums. Each enum has a
 * lookup list that is built lazily on first access and kept for the life of the instance. The
 * Enclosure and Type getters read the attribute string on every call and ask the matching list for
 * the enum value.
 */
using System;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings.Data;

using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc {
	public partial class BasementDoc : XactDoc {
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BASEMENT");
		/// <summary>
		/// The elevated and floodproofed tags have no accessors among these members.
		/// </summary>
		public static readonly XMLTag ATTR_ELEV = XMLTagStrings.GetTag("elevated");
		public static readonly XMLTag ATTR_ENCL = XMLTagStrings.GetTag("enclosure");
		public static readonly XMLTag ATTR_PROOF = XMLTagStrings.GetTag("floodproofed");
		public static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

		public BasementDoc(XactDoc parent) : base(parent, TAG_NAME) {
		}

		#region Public Properties

		/// <summary>
		/// Four entries pair each enclosure value with a label and a resource string. The list is
		/// created once, on the first access, and Enclosure reuses it after that.
		/// </summary>
		public EnumDbUIList<BasementEnclosureEnum> BasementEnclosureList {
			get {
				if (_basementEnclosureList == null)
					_basementEnclosureList = new EnumDbUIList<BasementEnclosureEnum>(
						default(BasementEnclosureEnum),
							 new EnumDbUI<BasementEnclosureEnum>[]
							 {
									 new EnumDbUI<BasementEnclosureEnum> (BasementEnclosureEnum.RE_BreakAway_Walls, "Breakaway walls", RS.CLMDOC_BMT_BRK),
									 new EnumDbUI<BasementEnclosureEnum> (BasementEnclosureEnum.RE_Finished, "Finished", RS.CLMDOC_BMT_FIN),
									 new EnumDbUI<BasementEnclosureEnum> (BasementEnclosureEnum.RE_None, "None", RS.CLMDOC_BMT_NONE),
									 new EnumDbUI<BasementEnclosureEnum> (BasementEnclosureEnum.RE_Unfinished, "Unfinished", RS.CLMDOC_BMT_UNFIN)
							 });
				return _basementEnclosureList;
			}
		}

		/// <summary>
		/// Follows the same pattern as BasementEnclosureList but has three entries and no
		/// breakaway-walls choice. Type resolves through this list.
		/// </summary>
		public EnumDbUIList<BasementTypeEnum> BasementTypeList {
			get {
				if (_basementTypeList == null)
					_basementTypeList = new EnumDbUIList<BasementTypeEnum>(
						default(BasementTypeEnum),
							 new EnumDbUI<BasementTypeEnum>[]
							 {
									 new EnumDbUI<BasementTypeEnum> (BasementTypeEnum.Finished, "Finished", RS.CLMDOC_BMT_FIN),
									 new EnumDbUI<BasementTypeEnum> (BasementTypeEnum.None, "None", RS.CLMDOC_BMT_NONE),
									 new EnumDbUI<BasementTypeEnum> (BasementTypeEnum.Unfinished, "Unfinished", RS.CLMDOC_BMT_UNFIN)
							 });
				return _basementTypeList;
			}
		}

		/// <summary>
		/// Reads the enclosure attribute as a string and resolves it through BasementEnclosureList,
		/// so the first read also builds that list if it is still null.
		/// </summary>
		public BasementEnclosureEnum Enclosure {
			get { return BasementEnclosureList.GetEnumValue(ReadString(ATTR_ENCL)); }
		}

		public BasementTypeEnum Type {
			get { return BasementTypeList.GetEnumValue(ReadString(ATTR_TYPE)); }
		}
		#endregion

		#region Protected Properties

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}
		#endregion
	}
}
