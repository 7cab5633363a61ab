using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables
{
  [Serializable]
  public class FeatureCache : Dictionary<string, TestableFeatures>
  {
    public FeatureCache() { }
    protected FeatureCache(SerializationInfo info, StreamingContext context)
      : base(info, context) { }
  }

  [Serializable]
  public class FeatureMethods
  {
    private readonly ICoreTables _coreTables;

    public FeatureMethods(ICoreTables coreTables)
    {
      _coreTables = coreTables;
    }

    /// <summary>
    /// Online builds keep a cache per FeatureMethods instance; other builds share one static cache
    /// across instances. Both are guarded by the one static _syncRoot.
    /// </summary>
    private static readonly FeatureCache _featureCaches = new FeatureCache();
    private readonly FeatureCache _featureCaches1 = new FeatureCache();
    internal FeatureCache FeatureCache
    {
      get
      {
        if (BuildType.Online == BuildOnlineEnum.OnlineServer)
          return _featureCaches1;
        else
          return _featureCaches;
      }
    }

    public TestableFeatures TestableFeatures
    {
      get
      {
        // Key is identity|instance|profile, lower-cased, e.g. "Bob", 2, "ADMIN" gives
        // "bob|2|admin".
        string upperCaseProfileName = GetFeatureCacheKey();

        lock (_syncRoot)
        {
          TestableFeatures features;
          if (FeatureCache.TryGetValue(upperCaseProfileName, out features))
            return features;

          // Loads every valid profile, plus the current one, into the cache, then looks the key up
          // again.
          LoadFeatures();

          if (FeatureCache.TryGetValue(upperCaseProfileName, out features))
            return features;
        }

        // if we haven't found anything, we can do no more than give the user an empty feature list!
        return new TestableFeatures();
      }
      // Any assigned value is ignored; setting only drops the cached entry for the current key.
      set
      {
        ResetFeaturesCache();
      }
    }

    [NotNull]
    private static string GetFeatureCacheKey(string identity, int instance, string profileCode)
    {
      return string.Format("{0}|{1}|{2}", identity ?? "<null>", instance, profileCode ?? "<null>").ToLower();
    }

    [NotNull]
    private string GetFeatureCacheKey()
    {
      return GetFeatureCacheKey(_coreTables.ProfileCode);
    }

    [NotNull]
    private string GetFeatureCacheKey(string profileCode)
    {
      return GetFeatureCacheKey(_coreTables.Identity, _coreTables.Instance, profileCode);
    }

    public void ResetFeaturesCache()
    {
      var identity = GetFeatureCacheKey();

      lock (_syncRoot)
        FeatureCache.Remove(identity);
    }

    // Adds the profile to the cache, if needed
    // Does NOT add the data to the Features document.
    private void AddProfileRecToCache([CanBeNull] string profileCode, [CanBeNull] ProfileDoc profileDoc)
    {
      // Callers hold _syncRoot, since Dictionary is not thread-safe.
      var identity = GetFeatureCacheKey(profileCode);

      // We don't want to replace existing cache entries with DB entries
      if (!FeatureCache.ContainsKey(identity))
      {
        var profFeatures = new TestableFeatures();
        if (profileDoc != null)
        {
          // This bit transmogrifies the features from the (sometime incomplete) profile into the complete feature list.
          profFeatures.SetFromDoc(profileDoc.Features);
          profFeatures.CompanyTypes = profileDoc.OwnerCompanyTypes;
        }

        FeatureCache.Add(identity, profFeatures);
      }
    }

    private void LoadFeatures()
    {
      string restrictedProfile = _coreTables.ProfileCode;
      bool found = false;
      // With no current profile code nothing is loaded from the valid list, and an empty
      // ProfileDoc is cached under a "<null>" or empty profile key.
      if (!string.IsNullOrEmpty(restrictedProfile))
      {
        foreach (JoinedProfileRecord profileRec in _coreTables.GetValidProfileRecs())
        {
          AddProfileRecToCache(profileRec.Profile.Code, profileRec.Profile.ProfileDoc);

          // See if the restricted profile is in the valid recs. If it isn't, we must add it!
          if (profileRec.Profile.Code == restrictedProfile)
            found = true;
        }
      }

      if (!found)
      {
        var profDoc = new ProfileDoc() ;
        if (!string.IsNullOrEmpty(restrictedProfile))
        {
          string profCode;
          var prof = _coreTables.Profile;
          int currentProfile = prof.LookupName(restrictedProfile, out profCode);

          ProfileRecord profileRecord;
          if (currentProfile >= 0 && prof.Get(currentProfile, out profileRecord))
            profDoc = profileRecord.ProfileDoc;
        }
        // The current profile is cached even when it is not in the valid list, falling back to an
        // empty ProfileDoc when the lookup fails.
        AddProfileRecToCache(restrictedProfile, profDoc);
      }
    }

    /// <summary>
    ///   SyncRoot advice:
    /// (http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpref/html/frlrfsystemobjectclasslocktopic.asp)
    ///   Do not lock Type objects to synchronize access to static data. Any code that has access to your type can lock on it,
    /// including code from AppDomains other than the one in which your object was created. This can result in deadlocks.
    ///   To synchronize access to static data, create a private static object and lock it in all the class's instance methods,
    /// constructors, and static methods.
    /// </summary>
    private static readonly object _syncRoot = new object();
  }
}
