/*
 * Declares a settings table with no key: Get and Update exchange one SysSettingsRecord, with
 * callback forms of both.
 */
using System;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables {
	public interface ISysSettings : IXm8InstanceTable {

		#region Read methods

		bool Get(out SysSettingsRecord record);

		#endregion

		#region Write methods

		bool Update(SysSettingsRecord record);

		#endregion
		#region Async methods

		void GetAsync(Action<SysSettingsRecord> onComplete);
		void UpdateAsync(SysSettingsRecord record, Action<bool> onComplete);

		#endregion
	}

}
