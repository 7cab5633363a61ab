using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Xm8Operations
{
	/// <summary>
	/// Reads and writes macros in the Macro table; user macros live under instance 0 and the
	/// current user's Xid, system macros under the state's instance with Xid 0.
	/// The desktop Macro table (Ixrerio.Db.Tables) holds the macros of the state's instance by name, so the
	/// instance and Xid given here only name the key; the table answers for its own instance.
	/// </summary>
	public class Xm8MacroTableOperations : IXm8MacroTableOperations
	{
		private IXm8State _xm8State;

		public int InstanceId { get { return _xm8State.Instance; } }
		/// <summary>
		/// User macros are always stored under instance 0, whatever instance the state reports.
		/// </summary>
		public int UserMacroInstance { get { return 0; } }
		public long Xid { get { return _xm8State.UserRecord.Xid; } }
		public string UserCode { get { return _xm8State.UserCode; } }

		public Xm8MacroTableOperations(IXm8State xm8State)
		{
			_xm8State = xm8State;
		}

		public bool MacroExists(int instance, long xid, string macroCode)
		{
            return _xm8State.Xm8Tables.Macro.Exists(macroCode);
		}

        /// <summary>
        /// Loops until the timestamp code is free for this user; two calls within the same
        /// hundredth of a second yield the same candidate, so the existence check is what keeps
        /// codes distinct.
        /// </summary>
        public string GenerateUniqueMacroCode()
        {
            var statementCode = "";

            do
            {
                statementCode = GenerateMacroCode();
            } while (MacroExists(UserMacroInstance, Xid, statementCode));

            return statementCode;
        }

        /// <summary>
        /// Derives a free code from the old one within 30 characters; when MakeUnique returns null
        /// or empty, falls back to a timestamp code so the result is never empty.
        /// </summary>
        private string GenerateUniqueMacroCode(string oldMacroCode)
        {
            var name = Uniquify.MakeUnique(oldMacroCode, 30,
                (macroCode) => !UserMacroExists(macroCode));

            if (name.IsNullOrEmpty())
            {
                name = GenerateUniqueMacroCode();
            }

            return name;
        }

		/// <summary>
		/// Returns null both when the key is missing and when the stored data cannot be decoded, so
		/// callers cannot tell the two apart.
		/// </summary>
		public MacroDoc GetMacroDoc(int instance, long xid, string macCode)
		{
			MacroDoc doc;
			if (!_xm8State.Xm8Tables.Macro.Get(macCode, out doc))
			{
				// not found
				return null;
			}

			return doc;
		}

		/// <summary>
		/// A system macro is read from the state's instance with Xid 0, a user macro from instance
		/// 0 with the user's Xid; the copy is always written as a user macro.
		/// </summary>
		public string DuplicateMacro(bool fromSystemMacro, string macroCode, string newMacroDescription, out string reason)
		{
            int instance;
            long xid;

            if (fromSystemMacro)
            {
                instance = InstanceId;
                xid = 0L;
            }
            else
            {
                instance = UserMacroInstance;
                xid = Xid;
            }

			var macroDoc = GetMacroDoc(instance, xid, macroCode);
			if (macroDoc == null)
			{
				// A missing source leaves reason null, unlike a failed add, which carries the
				// record's reason.
				reason = null;
				return null;
			}

			// The copy gets a fresh timestamp code rather than one derived from the source code.
			var newMacroCode = GenerateUniqueMacroCode();
			macroDoc.Code = newMacroCode;
			macroDoc.Desc = newMacroDescription;

			if (!AddUserMacro(macroDoc, out reason))
            {
                return null;
            }

			return newMacroCode;
		}

		public MacroDoc GetUserMacroDoc(string macCode)
		{
			return GetMacroDoc(UserMacroInstance, Xid, macCode);
		}

		public bool AddUserMacro(MacroDoc macro, out string reason)
		{
			// The table stores the doc under macro.Code, so the doc's code must be set before this call.
			var alreadyExists = false;
			reason = null;
			return _xm8State.Xm8Tables.Macro.Add(macro, ref alreadyExists, ref reason);
		}

        /// <summary>
        /// Appends items to the existing ones; returns false if the macro is missing or cannot be
        /// encoded.
        /// </summary>
        public bool InsertUserMacroItems(string macroCode, IEnumerable<MacroLineItemDoc> macroLineItems)
        {
            var macroDoc = GetMacroDoc(UserMacroInstance, Xid, macroCode);
			if (macroDoc == null)
			{
				// not found
				return false;
			}
			
			// add new line items
			foreach (var item in macroLineItems)
			{
				macroDoc.Objects.AddLineItem(item);
			}

			return _xm8State.Xm8Tables.Macro.Update(macroCode, macroDoc);
        }

        /// <summary>
        /// Builds a new doc carrying only code and description, so all earlier line items and any
        /// other fields of the old doc are dropped.
        /// </summary>
        public bool ReplaceUserMacroItems(string macroCode, IEnumerable<MacroLineItemDoc> macroLineItems)
        {
            var macroDoc = GetMacroDoc(UserMacroInstance, Xid, macroCode);
			if (macroDoc == null)
			{
				// not found
				return false;
			}
			
			var macroDocNew = new MacroDoc();
			macroDocNew.Code = macroDoc.Code;
			macroDocNew.Desc = macroDoc.Desc;
            foreach (var item in macroLineItems)
            {
                macroDocNew.Objects.AddLineItem(item);
            }

			return _xm8State.Xm8Tables.Macro.Update(macroCode, macroDocNew);
        }

        public IEnumerable<MacroSelectionItem> GetMacroSelectionItems(int instance, long xid, LabelFilters labelFilter)
        {
            // The table answers the selection items of its instance in the label filter.
            var macroList = _xm8State.Xm8Tables.Macro.GetSelectionItems(labelFilter) ?? new List<MacroSelectionItem>();

            // Sorts by description, falling back to the name when the description is blank or
            // whitespace.
            return macroList.OrderBy(macro => string.IsNullOrWhiteSpace(macro.Desc) ? macro.Name : macro.Desc);
        }

        public IEnumerable<MacroSelectionItem> GetLineItemsMacroSelectionItems(int instance, long xid,
            LabelFilters labelFilter)
        {
            // Asks for label filter value 15 regardless of the labelFilter argument, and keeps
            // only macros that have line items or contents items.
            var selectionItems = GetMacroSelectionItems(instance, xid, (LabelFilters)15);

            foreach (var item in selectionItems)
            {
                // This version's macro doc holds no separate contents items (the mobile HasContentsItems).
                var doc = GetMacroDoc(instance, xid, item.Name);
                if (doc?.HasItems == true)
                {
                    yield return item;
                }
            }
        }

        public bool UserMacroExists(string macroCode)
        {
            return _xm8State.Xm8Tables.Macro.Exists(macroCode);
        }

		public bool DeleteUserMacro(string macroCode)
		{
			return _xm8State.Xm8Tables.Macro.Delete(macroCode);
		}

        public bool AddUserMacroDoc(string macroCode, 
            		    string description,
            		    IEnumerable<MacroLineItemDoc> macroLineItems,
                        ref string reason)
        {
            // Only the empty check is done here; a duplicate code is left to the table's Add to
            // reject.
            if (string.IsNullOrEmpty(macroCode))
            {
                reason = "The macro name cannot be empty.";
                return false;
            }

            var macroDoc = new MacroDoc();
            macroDoc.Code= macroCode;
            macroDoc.Desc = description;
            
            // add new line items
            foreach (var item in macroLineItems)
            {
                macroDoc.Objects.AddLineItem(item);
            }

            var alreadyExists = false;
			if (_xm8State.Xm8Tables.Macro.Add(macroDoc, ref alreadyExists, ref reason))
			{
                return true;
            }

            // Gives a generic message when the record or the table failed without giving a reason.
            reason = string.IsNullOrEmpty(reason) ? "Unable to add Macro" : reason;
            return false;
        }

        /// <summary>
        /// Does nothing when the macro is missing or cannot be encoded; the Update result is
        /// ignored.
        /// </summary>
        public void UpdateUserMacroDescription(string macroCode, string macroDescription)
        {
            var macroDoc = GetMacroDoc(UserMacroInstance, Xid, macroCode);
			if (macroDoc == null)
			{
				// not found
				return;
			}
			
			macroDoc.Desc = macroDescription;

			_xm8State.Xm8Tables.Macro.Update(macroCode, macroDoc);
        }
		
		/// <summary>
        /// rename a macro
        /// </summary>
        /// <param name="oldMacroCode">macro to rename</param>
        /// <returns>generated unique name</returns>
        public string RenameUserMacro(string oldMacroCode)
        {
            // get the macroDoc by its code.
            var macroDoc = GetMacroDoc(UserMacroInstance, Xid, oldMacroCode);

            if (macroDoc == null)
            {
                return null;
            }

            // The desktop Macro table has no exclusion list (the mobile table's Extensions): it records
            // its own changes for the instance data.
            {
                macroDoc.Code = GenerateUniqueMacroCode(oldMacroCode);

                string reason;
                if (!this.AddUserMacro(macroDoc, out reason))
                {
                    return null;
                }

                // The old record is deleted only after the copy under the new code was added, so a
                // failed add leaves the original intact.
                this.DeleteUserMacro(oldMacroCode);

                return macroDoc.Code;
            }
        }

		private static string GenerateMacroCode()
        {
            // Two-digit year through hundredths of a second, 14 characters; hh is the 12-hour
            // clock, so morning and evening times can give the same code.
            return DateTime.Now.ToString("yyMMddhhmmssff");
        }
	}
}
