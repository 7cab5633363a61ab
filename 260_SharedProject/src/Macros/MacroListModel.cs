using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using LabelFilters = Core.Data.LabelFilters;

namespace Shared.Project.Macros
{
	public class MacroListModel
	{
		#region Properties

		public IXm8ItemEntryOperations Xm8ItemEntryOps { get; private set; }

		#endregion

		#region ctor
		public MacroListModel(IXm8ItemEntryOperations xm8ItemOps)
		{
			Xm8ItemEntryOps = xm8ItemOps;
		}

		#endregion

		#region interface methods 

		public IEnumerable<MacroSelectionItem> GetMacroSelectionItems(LabelFilters labelFilter)
		{
			// Instance and user Xid come from the live state, so the result follows whoever is
			// currently signed in.
			var instance = Xm8ItemEntryOps.EDPL.ED.Xm8State.Instance;
			var xid = Xm8ItemEntryOps.EDPL.ED.Xm8State.UserRecord.Xid;

			return Xm8ItemEntryOps.GetMacroSelectionItems(instance, xid, labelFilter);
		}

		public MacroSelectionItem GetMacroSelectionItemFromCode(string macroCode, bool isUserMacro)
		{
			// System macros are stored with Xid 0, so this Xid decides whether a user or system
			// macro with the same code is matched.
			var xid = isUserMacro ? Xm8ItemEntryOps.Xid : 0;

			// All three label groups are searched so the code is found whatever its label; the
			// first entry with the same name and owner wins.
			return GetMacroSelectionItems(LabelFilters.All).FirstOrDefault(x => x.Name == macroCode && x.Xid == xid);
		}

		/// <summary>
		/// Gets the macro document.
		/// </summary>
		/// <param name="macroCode">The macro code.</param>
		/// <param name="isUserMacro">if set to <c>true</c> is user macro. False system macro.</param>
		/// <returns></returns>
		public MacroDoc GetMacroDoc(string macroCode, bool isUserMacro)
		{
			MacroSelectionItem macroItem = GetMacroSelectionItemFromCode(macroCode, isUserMacro);
			// An unknown code or owner gives null rather than an exception.
			if (macroItem == null)
			{
				return null;
			}

			return Xm8ItemEntryOps.GetMacroDoc(macroItem.Instance, macroItem.Xid, macroCode);
		}

		/// <summary>
		/// Gets the docs from selection items.
		/// </summary>
		/// <param name="macroItems">The macro items.</param>
		/// <returns></returns>
		public IEnumerable<MacroDoc> GetDocsFromSelectionItems(IEnumerable<MacroSelectionItem> macroItems)
		{
			// Loading is deferred, so each document is fetched only when the caller enumerates,
			// and again on every enumeration.
			foreach (MacroSelectionItem item in macroItems)
			{
				yield return GetDocFromSelectionItem(item.Instance, item.Xid, item.Name);
			}
		}

		/// <summary>
		/// Checks if the macro doc values can be retrieved such as empty macro or missing macro.
		/// </summary>
		/// <param name="macCode">The mac code.</param>
		/// <param name="isUserMacro">if set to <c>true</c> [is user macro] is a user macro.</param>
		/// <returns></returns>
		public MacroStatus CanGetMacroDoc(string macCode, bool isUserMacro)
		{
			MacroSelectionItem macroItem = GetMacroSelectionItemFromCode(macCode, isUserMacro);
			if (macroItem == null)
			{
				// A missing listing entry and a doc that fails to load are both reported as Fail;
				// NoItemsFound is kept for a macro that exists but is empty.
				return MacroStatus.Fail;
			}

			MacroDoc macroDoc = Xm8ItemEntryOps.GetMacroDoc(macroItem.Instance, macroItem.Xid, macCode);

			if (macroDoc == null)
			{
				return MacroStatus.Fail;
			}
			else if (!macroDoc.HasItems)
			{
				return MacroStatus.NoItemsFound;
			}

			return MacroStatus.Success;
		}

		/// <summary>
		/// Gets the doc from selection item.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="xid">The xid.</param>
		/// <param name="macroName">Name of the macro.</param>
		/// <returns>A macroDoc doc for the specified Macro.</returns>
		public MacroDoc GetDocFromSelectionItem(int instance, long xid, string macroName)
		{
			return Xm8ItemEntryOps.GetMacroDoc(instance, xid, macroName);
		}

		/// <summary>
		/// Gets the default macros by label filter.
		/// </summary>
		/// <param name="labelFilters">A label filter such as Sys | Com | Cust.</param>
		/// <returns>A collection of Macros.</returns>
		public IEnumerable<MacroSelectionItem> GetDefaultMacros(LabelFilters labelFilters)
		{
			// Get the non-ordered results.
			IEnumerable<MacroSelectionItem> macroSelectionItems = GetMacroSelectionItems(labelFilters);

			// Every candidate macro is loaded in full just to test for items, so the cost grows
			// with the number of macros listed; a doc that fails to load is skipped.
			foreach (var macroSelectionItem in macroSelectionItems)
			{
				if (GetDocFromSelectionItem(macroSelectionItem.Instance, macroSelectionItem.Xid, macroSelectionItem.Name)?.HasItems ?? false)
					yield return macroSelectionItem;
			}
		}

		/// <summary>
		/// Gets the instance macros based on the do not display macro select preference.
		/// </summary>
		/// <returns> A list of instance macro selection items.</returns>
		public IEnumerable<MacroSelectionItem> GetInstanceMacros()
		{
			// Owner Xid 0 selects the non-user macros for the current instance.
			return Xm8ItemEntryOps.GetLineItemsMacroSelectionItems(Xm8ItemEntryOps.InstanceId, 0, LabelFilters.All);
		}

		/// <summary>
		/// Gets the instance user macros based on the do not display macro select preference.
		/// </summary>
		/// <returns> A list of user instance macros selection items.</returns>
		public IEnumerable<MacroSelectionItem> GetUserMacros()
		{
			// User macros are read from their own instance and filtered by the current user's Xid.
			return Xm8ItemEntryOps.GetLineItemsMacroSelectionItems(Xm8ItemEntryOps.UserMacroInstance, Xm8ItemEntryOps.Xid, LabelFilters.All);
		}

		/// <summary>
		/// Gets the title for macro header.
		/// </summary>
		/// <value>
		/// The title for macro header.
		/// </value>
		public string TitleForHeader
		{
			get
			{
				string nameFromUserRecord = Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.Name;
				string xidLoginFromUserDoc = Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.UserDoc.XidLogin;

				// The display name is preferred; the login id is shown only when the name is null
				// or empty.
				if (!string.IsNullOrEmpty(nameFromUserRecord))
				{
					return nameFromUserRecord;
				}

				// defect#25450 Showing xid login in mac list tree header, same as it was for the original macro.
				return xidLoginFromUserDoc;
			}
		}

		/// <summary>
		/// Saves the estimate.
		/// </summary>
		public void SaveEstimate()
		{
			Xm8ItemEntryOps.SaveEstimate();
		}

		/// <summary>
		/// Deletes the user macro.
		/// </summary>
		/// <param name="macroCode">The macro code.</param>
		/// <returns></returns>
		public bool DeleteUserMacro(string macroCode)
		{
			return Xm8ItemEntryOps.DeleteUserMacro(macroCode);
		}

		/// <summary>
		/// Adds the user macro.
		/// </summary>
		/// <param name="userMacro">The user macro.</param>
		/// <param name="reason">The reason.</param>
		/// <returns></returns>
		public bool AddUserMacro(MacroDoc userMacro, out string reason)
		{
			return Xm8ItemEntryOps.AddUserMacro(userMacro, out reason);
		}

		/// <summary>
		/// Duplicates the macro.
		/// </summary>
		/// <param name="fromSystemMacro">if set to <c>true</c> [from system macro].</param>
		/// <param name="macroCodeToCopy">The macro code to copy.</param>
		/// <param name="newMacroDescription">New description of the macro.</param>
		/// <param name="reason">Error message.</param>
		/// <returns></returns>
		public string DuplicateMacro(bool fromSystemMacro, string macroCodeToCopy, string newMacroDescription, out string reason)
		{
			return Xm8ItemEntryOps.DuplicateMacro(fromSystemMacro, macroCodeToCopy, newMacroDescription, out reason);
		}

		/// <summary>
		/// Renames the macro.
		/// </summary>
		/// <param name="macroCode">The macro code.</param>
		/// <param name="description">New description of the macro.</param>
		public void RenameMacro(string macroCode, string description)
		{
			Xm8ItemEntryOps.UpdateUserMacroDescription(macroCode, description);
		}

		/// <summary>
		/// Gets the user macro.
		/// </summary>
		/// <param name="macroCode">The macro code.</param>
		/// <returns>MacroDoc from Ixrerio.Data.ProjDoc namespace, User Macro</returns>
		public MacroDoc GetUserMacro(string macroCode)
		{
			return Xm8ItemEntryOps.GetUserMacroDoc(macroCode);
		}
		#endregion
	}
}
