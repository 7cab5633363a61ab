/*
 * Caches custom depreciation settings per profile and turns them into display items.
 * GetCustomDepreciationViewAndType looks the profile up in a static dictionary. On a miss it reads
 * the schedule bytes from global profile data and stores the result, including all-null results
 * when no schedule exists, then calls onComplete synchronously with the cached values. ClearCache
 * empties the dictionary so the next call reloads. GetCustomScheduleItems filters a loaded
 * schedule set by country and state and pairs each schedule with its text for the current culture.
 */
using System;
using Core.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Core.Sys;
using Core.Sys.XactDocHelpers;

using Jalterel.Core.Pricelist;

using Ixrerio.Interface.ITables;

using Ixrerio.Data;
using Ixrerio.Data.CustomDepreciation;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.Transfer
{
    public class TransferItemDocStatic
    {
        /// <summary>
        /// Keyed by the profile string and shared by all callers until ClearCache runs.
        /// </summary>
        private static Dictionary<string, DepreciationCacheData> _depreciationCache = new Dictionary<string, DepreciationCacheData>();

        private class DepreciationCacheData
        {
            public DepreciationViewAndType Type;
            public CountryCustomDepreciationSchedulesDoc Schedules;
            public Dictionary<string, Dictionary<string, string>> TranslationDictionary;
        }

        public static void ClearCache()
        {
            _depreciationCache.Clear();
        }

        public static void GetCustomDepreciationViewAndType( IGlobalProfileData globalProfileData, Action<DepreciationViewAndType, CountryCustomDepreciationSchedulesDoc, Dictionary<string, Dictionary<string, string>>> onComplete )
        {
            var profile = globalProfileData.Profile;
            DepreciationCacheData cacheData;
            // Entries are added even when loading found nothing, so a profile without custom
            // schedules is not read again until the cache is cleared; the TryGetValue check keeps
            // Add from meeting a duplicate key.
            if( !_depreciationCache.TryGetValue( profile, out cacheData ) ) {
                cacheData = new DepreciationCacheData();
                GetCustomDepreciationViewAndTypeFromDB( globalProfileData, out cacheData.Type, out cacheData.Schedules, out cacheData.TranslationDictionary );
                _depreciationCache.Add( profile, cacheData );
            }
            onComplete( cacheData.Type, cacheData.Schedules, cacheData.TranslationDictionary );
        }

        private static void GetCustomDepreciationViewAndTypeFromDB( IGlobalProfileData globalProfileData, out DepreciationViewAndType depreciationType, out CountryCustomDepreciationSchedulesDoc schedules, out Dictionary<string, Dictionary<string, string>> tranlastionDictionary )
        {
            // Every early exit leaves all three outputs null, which callers receive as having no
            // custom schedule.
            depreciationType = null;
            schedules = null;
            tranlastionDictionary = null;
            byte[] schedData;
            // Requires a successful read that returned at least one byte.
            if( globalProfileData.Get( new GlobalProfileDataType( GlobalProfileDataTypeEnum.XMCDS ), out schedData ) &&
                schedData != null && schedData.Length > 0 ) {
                schedules = new CountryCustomDepreciationSchedulesDoc();
                schedules.Load( schedData );
                // A document that loads with no schedules counts as none: the outputs stay null
                // and no type is set.
                if( schedules.Count == 0 ) {
                    schedules = null;
                    return;
                }
                // The dictionary starts empty and is replaced only if the bytes parse as XML, so a
                // parse failure gives an empty dictionary rather than null.
                tranlastionDictionary = new Dictionary<string, Dictionary<string, string>>();
                var result = schedData.ToXDocument();
                if( result.IsSuccess ) {
                    tranlastionDictionary = result.Value.GetTranslationDictionaryOnDoc();
                }
                // The custom-schedule type is set only on the path where at least one schedule
                // loaded.
                depreciationType = new DepreciationViewAndType( DeprecType.CustomSchedule, RS.CUSTOM_SCHEDULE );
            }
        }

        public static ObservableCollection<TranslationTypeItem> GetCustomScheduleItems( CountryCustomDepreciationSchedulesDoc schedulesDoc, string country, string lstate, Dictionary<string, Dictionary<string, string>> originalAndTranslationDict )
        {
            ObservableCollection<TranslationTypeItem> customScheduleCollection = new ObservableCollection<TranslationTypeItem>();
            foreach( CountryCustomDepreciationScheduleDoc countryDoc in schedulesDoc ) {
                // Country "00" matches every country, and state "00" below matches every state.
                // Example: country "US" with lstate "TX" keeps country docs "US" and "00", and
                // within them states "TX" and "00".
                if( countryDoc.Country == country || countryDoc.Country == "00" ) {
                    foreach( StateCustomDepreciationSchedules stateDoc in countryDoc ) {
                        if( stateDoc.State != lstate && stateDoc.State != "00" ) continue;
                        foreach( StateCustomDepreciationSchedule schedule in stateDoc ) {
                            TranslationTypeItem item = new TranslationTypeItem() {
                                ItemCode = schedule.Code,
                                StoredOriginalValue = schedule.OriginalString,
                                Filter = schedule.Filter,
                                State = stateDoc.State
                            };

                            // Uses the translation for Cultures.Current when the dictionary has
                            // both the original string and that culture. If the dictionary is null
                            // or either key is missing, the original string is shown.
                            if( originalAndTranslationDict != null && originalAndTranslationDict.ContainsKey( schedule.OriginalString ) && originalAndTranslationDict[schedule.OriginalString].ContainsKey( Cultures.Current ) ) {
                                item.DisplayTranslatedValue = originalAndTranslationDict[schedule.OriginalString][Cultures.Current];
                            } else {
                                item.DisplayTranslatedValue = schedule.OriginalString;
                            }

                            customScheduleCollection.Add( item );
                        }
                    }//end state doc loop
                }//end if country match
            }//end for each country doc
            return customScheduleCollection;
        }

       
    }
}
