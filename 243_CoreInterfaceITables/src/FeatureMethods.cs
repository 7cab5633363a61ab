/*
 * Caches feature sets per profile, keyed by identity, instance and profile code. The
 * TestableFeatures getter takes the cache's semaphore and returns a cached entry if there is one.
 * Otherwise it calls LoadFeatures to fill the cache from the valid profile records, then looks
 * again. LoadFeatures adds one entry per qualifying record, plus a default entry for the current
 * profile when none of them matched. The build type picks the cache: either a static one shared by
 * all instances, or one owned by this instance.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
	[Serializable]
	public class FeatureMethods
	{
		readonly ICoreTables _coreTables;
		readonly FeatureCache _featureCaches1 = new FeatureCache();

		public FeatureMethods(ICoreTables coreTables)
		{
			_coreTables = coreTables;
		}

		static readonly FeatureCache _featureCaches = new FeatureCache();

		internal FeatureCache FeatureCache
		{
			// In the XactOnline build each FeatureMethods keeps its own cache; in other builds
			// every instance shares the static one.
			get { return BuildType.Online != BuildOnlineEnum.XactOnline ? _featureCaches : _featureCaches1; }
		}

		public TestableFeatures TestableFeatures
		{
			get
			{
				// Note that achieving no cross-profile pollution requires the profile code to be part of
				// the cache key. Otherwise, looking for "jdkbs" (say) and not finding it, loads a default
				// ProfileDoc, which caches the defaults with the proper "jdkbs" key, which forevermore
				// gets used.

				var cacheKey = GetFeatureCacheKey();
				// The lookup and the load both run while the semaphore is held, so two callers
				// cannot load the same key at once.
				FeatureCache.Lock.Wait();
				try
				{
					TestableFeatures result;
					if (FeatureCache.TryGetValue(cacheKey, out result))
						return result;

					LoadFeatures();
					if (FeatureCache.TryGetValue(cacheKey, out result))
						return result;
				}
				finally
				{
					FeatureCache.Lock.Release();
				}

				// This point is reached only if loading still left no entry for the key, and the
				// empty result is not cached.
				return new TestableFeatures();
			}
		}

		[NotNull]
		static string GetFeatureCacheKey(string identity, int instance, string profileCode)
		{
			// For example, identity "Abc", instance 2 and a null profile give "abc|2|<null>", so
			// keys match regardless of case.
			return string.Format("{0}|{1}|{2}", identity ?? "<null>", instance, profileCode ?? "<null>").ToLower();
		}

		[NotNull]
		string GetFeatureCacheKey()
		{
			return GetFeatureCacheKey(_coreTables.ProfileCode);
		}

		[NotNull]
		string GetFeatureCacheKey(string profileCode)
		{
			return GetFeatureCacheKey(_coreTables.Identity, _coreTables.Instance, profileCode);
		}

		void AddProfileRecToCache([CanBeNull] string profileCode, [CanBeNull] ProfileDoc profileDoc)
		{
			var cacheKey = GetFeatureCacheKey(profileCode);
			// An entry that already exists is left as it is.
			if (!FeatureCache.ContainsKey(cacheKey))
			{
				var testableFeatures = new TestableFeatures();
				if (profileDoc != null)
				{
					// A null profileDoc leaves the features empty.
					testableFeatures.SetFromDoc(profileDoc.Features);
					testableFeatures.CompanyTypes = profileDoc.OwnerCompanyTypes;
				}

				FeatureCache.Add(cacheKey, testableFeatures);
			}
		}

		void LoadFeatures()
		{
			var profileCode = _coreTables.ProfileCode;
			var hasProfileRecord = false;
			// An empty profile code skips the record lookup and falls through to the default
			// entry.
			if (!string.IsNullOrEmpty(profileCode))
			{
				var recIDs = new List<int>();
				var profileRecs = _coreTables.GetValidProfileRecs();
				if (profileRecs != null)
				{
					foreach (var joinedRec in profileRecs)
						recIDs.Add(joinedRec.Profile.ID);
				}

				List<ProfileRecord> qualProfileRecords;
				if (_coreTables.Profile.GetRecs(recIDs, out qualProfileRecords))
				{
					foreach (var qualProfileRecord in qualProfileRecords)
					{
						AddProfileRecToCache(qualProfileRecord.Code, qualProfileRecord.ProfileDoc);
						if (qualProfileRecord.Code == profileCode)
							hasProfileRecord = true;
					}
				}
			}

			// When no record matched, the key still gets an entry, so the getter's second lookup
			// succeeds.
			if (!hasProfileRecord)
			{
				// Don't have a matching ProfileRecord for our profile -> add a default ProfileDoc.
				var defaultProfileData = new ProfileDoc();

				if (!string.IsNullOrEmpty(profileCode))
				{
					string name;
					var profileIndex = _coreTables.Profile.LookupName(profileCode, out name);

					ProfileRecord rec;
					// The record found by name is used if it exists; otherwise the new empty
					// ProfileDoc is cached.
					if ((profileIndex >= 0) && _coreTables.Profile.Get(profileIndex, out rec))
						defaultProfileData = rec.ProfileDoc;
				}

				AddProfileRecToCache(profileCode, defaultProfileData);
			}
		}
	}
}
