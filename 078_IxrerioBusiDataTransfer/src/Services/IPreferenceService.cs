/*
 * Declares preference operations that return nothing directly; each method hands its result to the
 * supplied callback, so callers must continue their work inside that delegate.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Ixrerio.Data;
namespace Ixrerio.Busi.DataTransfer.Services
{
    public interface IPreferenceService
    {
        void LoadAllPreferences(bool isSystem, string profileCode, Action<PreferenceData> PreferencesLoaded);
        void GetAllTags(Action<IList<Tag>> OnComplete);
        void GetCoverages(Action<IList<string>> OnComplete);
        void GetPrefDefaults(bool isSystem, Action<byte[]> OnComplete);
        /// <summary>
        /// Completion is signalled only through onSaveComplete, which receives no result, so
        /// success or failure is not reported here.
        /// </summary>
        void SavePrefDefaults(bool isSystem, bool applyToAllIfSystem, string profileCode, PreferenceData data, PreferenceChanges changes, System.Action onSaveComplete);
        void GetRegionSettingsContainerDoc(bool isSystem, Action<RegionSettingsContainerDoc> onComplete);
    }    
}
