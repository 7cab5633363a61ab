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
            var filter = new MacroFilter(instance, xid, false, macroCode);
            return _xm8State.Xm8Tables.Macro.Count(filter, 1) > 0;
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
			var key = new MacroKey(instance, xid, macCode);
			MacroDocData data;
			if (!_xm8State.Xm8Tables.Macro.Get(key, out data))
			{
				// not found
				return null;
			}

			string reason;
			var table = new MacroRecord();
			if (!table.FromData(data, out reason))
			{
				return null;
			}

			return table.Doc;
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
			MacroDocData data;
			// The key is built from macro.Code, so the doc's code must be set before this call.
			var record = new MacroRecord(new MacroKey(UserMacroInstance, Xid, macro.Code), macro);
			if (!record.ToData(out data, out reason))
			{
				return false;
			}

			return _xm8State.Xm8Tables.Macro.Add(data);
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

			var key = new MacroKey(UserMacroInstance, Xid, macroCode);
			MacroDocData data;
			string reason;
			if (!new MacroRecord(key, macroDoc).ToData(out data, out reason))
			{
				return false;
			}

			return _xm8State.Xm8Tables.Macro.Update(key, data);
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

            var key = new MacroKey(UserMacroInstance, Xid, macroCode);
			MacroDocData data;
			string reason;
			if (!new MacroRecord(key, macroDocNew).ToData(out data, out reason))
			{
				return false;
			}

			return _xm8State.Xm8Tables.Macro.Update(key, data);
        }

        public IEnumerable<MacroSelectionItem> GetMacroSelectionItems(int instance, long xid, LabelFilters labelFilter)
        {
            var macroList = new List<MacroSelectionItem>();
            var macroFilter = new MacroFilter(instance, xid, true);
            var docList = _xm8State.Xm8Tables.Macro.GetDataItems(macroFilter);
            if (docList != null)
            {
                foreach (var macroDoc in docList)
                {
                    string reason;
                    var macro = new MacroRecord();
                    if (macro.FromData(macroDoc, out reason))
                    {
                        if (macro.IsInFilter(labelFilter))
                        {
                            macroList.Add(macro);
                        }
                    }
                }
            }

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
                // Skips entries whose instance or Xid differ from the requested ones before
                // loading each full doc.
                if (item.Instance != instance || item.Xid != xid)
                {
                    continue;
                }

                var doc = GetMacroDoc(instance, xid, item.Name);
                if (doc?.HasItems == true || doc?.HasContentsItems == true)
                {
                    yield return item;
                }
            }
        }

        public bool UserMacroExists(string macroCode)
        {
            var filter = new MacroFilter(UserMacroInstance, Xid, false, macroCode);
            return _xm8State.Xm8Tables.Macro.Count(filter, 1) > 0;
        }

		public bool DeleteUserMacro(string macroCode)
		{
			var filter = new MacroFilter(UserMacroInstance, Xid, false, macroCode);
			return _xm8State.Xm8Tables.Macro.Delete(filter);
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

            MacroDocData data;
            var record = new MacroRecord(new MacroKey(UserMacroInstance, Xid, macroDoc.Code), macroDoc);
			if (record.ToData(out data, out reason) && _xm8State.Xm8Tables.Macro.Add(data))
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

			var key = new MacroKey(UserMacroInstance, Xid, macroCode);
			MacroDocData data;
			string reason;
			if (!new MacroRecord(key, macroDoc).ToData(out data, out reason))
			{
				return;
			}

			_xm8State.Xm8Tables.Macro.Update(key, data);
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

            // The new and old codes are registered as exclusions for the add and delete, and the
            // finally block always removes both, even when the add fails or throws.
            var macroExtnensions = _xm8State.Xm8Tables.Macro.Extensions;

            try
            {
                macroDoc.Code = GenerateUniqueMacroCode(oldMacroCode);
                macroExtnensions?.AddExclusion(macroDoc.Code);
                macroExtnensions?.AddExclusion(oldMacroCode);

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
            finally
            {
                macroExtnensions?.RemoveExclusion(macroDoc.Code);
                macroExtnensions?.RemoveExclusion(oldMacroCode);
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
