/*
 * Read-only contract for one macro line item: implementers expose text codes, display and MIL
 * flags, decimal MIL identifiers, note text, depreciation, coverage and tag data; no setter exists
 * here.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public interface IMacroLineItem
	{
		string Cat { get; }
		string Sel { get; }
		string CompCode { get; }
		bool IsComponent { get; }
		string Act { get; }
		bool UseDefaultAct { get; }
		string Calc { get; }
		bool Attached { get; }
		bool InternalNote { get; }
		bool Bold { get; }
		bool Excluded { get; }
		bool PWI { get; }
		bool Underline { get; }
		bool IsMILItem { get; }
		decimal MILGroupID { get; }
		decimal MILDeptID { get; }
		decimal MILItemID { get; }
		bool IsNote { get; }
		string NoteText { get; }
		/// <summary>
		/// Plain ints here, not enum types.
		/// </summary>
		int DeprecType { get; }
		int Recov { get; }
		string Cov { get; }
		CovBaseType CovType { get; }
		string PriceNote { get; }
		TagCollection Tags { get; }
		bool TagsEdited { get; }
		string Div { get; }
	}
}
