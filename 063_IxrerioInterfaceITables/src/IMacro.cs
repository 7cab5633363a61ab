/*
 * Declares a table of macro documents keyed by name, with locking, create, read, update and
 * delete, category-filtered listing and key enumeration. Synchronous members return a bool, and
 * Async twins report through callbacks.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IMacro : IXm8InstanceTable
    {
        bool Lock(string code, LockTypeEnum lockType, string owner, out string[] lockedBy);
        bool IsLocked(string code, LockTypeEnum minLockType);
        bool Unlock(string code);

		bool Exists(string name);
		/// <summary>
		/// alreadyExists and reason are ref, not out, so the callee need not assign them and the
		/// caller's initial values can survive the call.
		/// </summary>
		bool Add(MacroDocData data, ref bool alreadyExists, ref string reason);
		bool Add(Ixrerio.Data.ProjDoc.MacroDoc doc, ref bool alreadyExists,ref string reason);
        bool Get(string name, out Ixrerio.Data.ProjDoc.MacroDoc doc);
		bool Update(string name, Ixrerio.Data.ProjDoc.MacroDoc doc);
		bool Delete(string name);
        List<MacroSelectionItem> GetSelectionItems(LabelFilters categories);
		bool AllKeys(out List<MacroKeyItem> keys);

		void AddAsync([NotNull] MacroDocData data, Action<bool, bool, string> onComplete);
		void DeleteAsync(string name, System.Action<bool> onComplete);
		void ExistsAsync(string name, Action<bool> onComplete);
		/// <summary>
		/// Delivers the macro as a byte array rather than as the MacroDoc returned by the
		/// synchronous Get.
		/// </summary>
		void GetAsync(string name, System.Action<byte[]> onComplete);
		void GetSelectionItemsAsync(LabelFilters categories, Action<List<MacroSelectionItem>> onComplete);
		void UpdateAsync(string name, [NotNull] MacroDocData data, Action<bool> onComplete);
    }
}
