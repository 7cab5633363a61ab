/*
 * Holds one macro line as a property bag. Callers fill it through the parameterless constructor,
 * or the reader constructor loads it from the current row of a macro_item query.
 * UserMacrosTable.InsertMacroItemTable writes the same properties under the same column names, so
 * the two column lists must change together.
 */
using Mono.Data.Sqlite;

namespace Shared.ItemSearch.Macros
{
	public class UserMacroItem
	{
		/// <summary>
		/// Neither the reader constructor nor the insert touches CultureCode, so it holds only what
		/// a caller assigns.
		/// </summary>
		public string CultureCode { get; set; }
		public string CatSel { get; set; }
		public string Cat { get; set; }
		public string Sel { get; set; }
		public string CompCode { get; set; }
		public string Act { get; set; }
		public bool UseDefaultAct { get; set; }
		public string Calc { get; set; }
		public bool Attached { get; set; }
		public bool InternalNote { get; set; }
		public bool Bold { get; set; }
		public bool Excluded { get; set; }
		public bool PWI { get; set; }
		public bool Underline { get; set; }
		public bool IsMILItem { get; set; }
		/// <summary>
		/// The three MIL IDs are written with DbType.Decimal and read back with GetDecimal, so the
		/// stored columns must convert to decimal.
		/// </summary>
		public decimal MILGroupID { get; set; }
		public decimal MILDeptID { get; set; }
		public decimal MILItemID { get; set; }
		public bool IsNote { get; set; }
		public string NoteText { get; set; }
		public int DeprecType { get; set; }
		public int Recov { get; set; }
		public string Cov { get; set; }
		public int CovType { get; set; }
		public string PriceNote { get; set; }
		public string Tags { get; set; }
		public bool TagsEdited { get; set; }
		public string Div { get; set; }
		public bool IsComponent { get; set; }
		public int MacroType { get; set; }

		/// <summary>
		/// Leaves every property at its default (null strings, false flags, zero numbers) for a
		/// caller to fill before inserting.
		/// </summary>
		public UserMacroItem()
		{
		}

		/// <summary>
		/// Reads the row the reader already points at and does not call Read itself. Text columns
		/// use "as string", so a NULL (DBNull) becomes null. Flags and numbers go through typed
		/// getters found by GetOrdinal, and the insert's code column is not read.
		/// </summary>
		public UserMacroItem(SqliteDataReader reader)
		{
			CatSel = reader["catsel"] as string;
			Cat = reader["category"] as string;
			Sel = reader["selector"] as string;
			Act = reader["activity"] as string;
			UseDefaultAct = reader.GetBoolean(reader.GetOrdinal("use_def_act"));
			Calc = reader["calculation"] as string;
			Bold = reader.GetBoolean(reader.GetOrdinal("bold"));
			Excluded = reader.GetBoolean(reader.GetOrdinal("excluded"));
			PWI = reader.GetBoolean(reader.GetOrdinal("pwi"));
			Underline = reader.GetBoolean(reader.GetOrdinal("underline"));
			Attached = reader.GetBoolean(reader.GetOrdinal("attached"));
			InternalNote = reader.GetBoolean(reader.GetOrdinal("internal_note"));
			IsMILItem = reader.GetBoolean(reader.GetOrdinal("is_mil_item"));
			MILGroupID = reader.GetDecimal(reader.GetOrdinal("mil_group_id"));
			MILDeptID = reader.GetDecimal(reader.GetOrdinal("mil_dept_id"));
			MILItemID = reader.GetDecimal(reader.GetOrdinal("mil_item_id"));
			IsNote = reader.GetBoolean(reader.GetOrdinal("is_note"));
			NoteText = reader["note_text"] as string;
			DeprecType = reader.GetInt32(reader.GetOrdinal("deprec_type"));
			Recov = reader.GetInt32(reader.GetOrdinal("recov"));
			Cov = reader["cov"] as string;
			CovType = reader.GetInt32(reader.GetOrdinal("cov_type"));
			Tags = reader["tag_col"] as string;
			TagsEdited = reader.GetBoolean(reader.GetOrdinal("tags_edited"));
			IsComponent = reader.GetBoolean(reader.GetOrdinal("is_comp"));
			Div = reader["div"] as string;
			CompCode = reader["comp_code"] as string;
			MacroType = reader.GetInt32(reader.GetOrdinal("macro_type"));
			// PriceNote is filled from the price_note column that the insert writes, so a saved
			// price note comes back through this constructor.
			PriceNote = reader["price_note"] as string;
		}
	}
}
