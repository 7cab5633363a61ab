/*
 * One worksheet row: its cells plus flags marking it as a header, total or payment-tracker header
 * row, and a height.
 */
using Core.Sys;

namespace Core.Data {
	public class ExcelRowDoc : XactDocContained {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROW");
		internal static readonly XMLTag ATTR_IS_HEADER = XMLTagStrings.GetTag("isHeader");
		internal static readonly XMLTag ATTR_IS_TOTAL = XMLTagStrings.GetTag("isTotal");
		internal static readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("height");
		internal static readonly XMLTag ATTR_IS_PT_HEADER = XMLTagStrings.GetTag("isPTHeader");

		private ExcelCellsDoc _cells;
		
		public ExcelRowDoc() : base(TAG_NAME) { }
		public ExcelRowDoc([NotNull] ExcelRowDoc peer) : base(peer) { }
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Created lazily with this row as parent. Assigning copies into the existing container.
		/// </summary>
		[NotNull] public ExcelCellsDoc Cells { get { return _cells ?? (_cells = new ExcelCellsDoc(this)); } set { Cells.Assign(value); } }

		public bool IsHeaderRow {
			get { return ReadBool(ATTR_IS_HEADER); }
			set {
				Write(ATTR_IS_HEADER, value);
				// Header and total are kept mutually exclusive: setting one true clears the other.
				// Setting false leaves the other flag unchanged.
				if (value) Write(ATTR_IS_TOTAL, false);
			}
		}
		/// <summary>
		/// Independent of the header and total flags. Neither setter touches it.
		/// </summary>
		public bool IsPaymentTrackerHeaderRow {
			get { return ReadBool(ATTR_IS_PT_HEADER); }
			set { Write(ATTR_IS_PT_HEADER, value); }
		}
		public bool IsTotalRow {
			get { return ReadBool(ATTR_IS_TOTAL); }
			set {
				Write(ATTR_IS_TOTAL, value);
				if (value) Write(ATTR_IS_HEADER, false);
			}
		}
		public short Height { get { return ReadShort(ATTR_HEIGHT); } set { Write(ATTR_HEIGHT, value); } }

		protected override void DestroySubElements() {
			base.DestroySubElements();
			_cells = null;
		}
	}
}
