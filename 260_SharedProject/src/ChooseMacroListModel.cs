/*
 * Lists the current user's macros for selection. They are loaded once at construction, so later
 * index lookups read that fixed snapshot.
 */
namespace Shared.Project
{
	using System.Collections.Generic;
	using System.Linq;
	using Shared.Data;
	using Jalterel.Core.Pricelist;
	using Ixrerio.Interface.ITables;
	using global::Xm8Operations;

	public class ChooseMacroListModel
	{
		private List<MacroSelectionItem> _userMacroCodesAndDescriptions;

		public IXm8ItemEntryOperations Xm8ItemEntryOps { get; private set; }

		public ChooseMacroListModel(IXm8ItemEntryOperations xm8ItemOps)
		{
			Xm8ItemEntryOps = xm8ItemOps;
			_userMacroCodesAndDescriptions = Xm8ItemEntryOps.GetLineItemsMacroSelectionItems(Xm8ItemEntryOps.UserMacroInstance, Xm8ItemEntryOps.Xid, LabelFilters._LF_ALL_MASK).ToList();
		}

		List<MacroSelectionItem> UserMacroCodesAndDescriptions
		{
			get
			{
				return this._userMacroCodesAndDescriptions;
			}
		}

		public string TitleForHeader
		{
			get
			{
				var firstName = GlobalXm8StateWrapper.Xm8State.UserRecord.Name;
				var login = GlobalXm8StateWrapper.Xm8State.UserRecord.UserDoc.XidLogin;

				// Falls back to the login when the user record has no name.
				return string.IsNullOrEmpty(firstName) ? login : firstName;
			}
		}

		public int UserMacroCount
		{
			get
			{
				return _userMacroCodesAndDescriptions.Count;
			}
		}

		public string GetUserMacroText(int index)
		{
			var macroItem = _userMacroCodesAndDescriptions[index];
			var key = macroItem.Name;
			var description = macroItem.Desc;

			// Shows the description when there is one, otherwise the macro's name. An index
			// outside the list throws ArgumentOutOfRangeException.
			return string.IsNullOrEmpty(description) ? key : description;
		}

		public string GetUserMacroCode(int index)
		{
			return _userMacroCodesAndDescriptions[index].Name;
		}
	}
}
