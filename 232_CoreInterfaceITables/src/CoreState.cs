/*
 * Defines the string keys under which cached state is written into property dictionaries, a shared
 * base for caches that keep each XactDoc beside an "original" baseline, and two process-wide
 * registries that hand out one cache per identity and instance number. A document is loaded
 * through LoadXactDoc, which also sets its baseline. SaveXactDoc writes the document back only
 * when it differs from that baseline, and then moves the baseline forward. Serialize overrides in
 * derived classes use SerializeOne and DeserializeOne, which pack each document as compressed
 * bytes under its key and its baseline under the matching Orig key.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Enums;
using Core.Interface.IDatabase;
using Core.Sys;
using System.Linq;

namespace Core.Interface.ITables
{
  /// <summary>
  /// StateKeys
  /// </summary>
  public class StateKeys
  {
    // Global keys
    public const string BaseInstance = "BaseInstance";
    /// <summary>
    /// The string values, not the constant names, are what is written as dictionary keys, so a
    /// document key and its Orig partner must keep distinct values for both to be stored side by
    /// side.
    /// </summary>
    public const string CompanyType = "CompanyType";
    public const string CurrencyInfoDoc = "CurrencyInfoDoc";
    public const string DialogsDoc = "DialogsDoc";
    public const string EstimateFilterDoc = "EstimateFilterDoc";
    public const string FeatureMethods = "FeatureMethods";
    public const string Identity = "Identity";
    public const string InappropriateWordsDoc = "InappropriateWordsDoc";
    public const string InstallType = "InstallType";
    public const string Instance = "Instance";
    public const string InstanceProduct = "InstanceProduct";
    public const string InstanceType = "InstanceType";
    public const string InstanceSettingsDoc = "InstanceSettingsDoc";
    public const string IsAvailable = "IsAvailable";
    public const string IsRemote = "IsRemote";
    public const string LastUsedDoc = "LastUsedDoc";
    public const string LastUsedProjectsDoc = "LastUsedProjectsDoc";
    public const string OrigDialogsDoc = "OrigDialogsDoc";
    public const string OrigEstimateFilterDoc = "OrigEstimateFilterDoc";
    public const string OrigInstanceSettingsDoc = "OrigInstanceSettingsDoc";
    public const string OrigLastUsedDoc = "OrigLastUsedDoc";
    public const string OrigLastUsedProjectsDoc = "OrigLastUsedProjectsDoc";
    public const string OrigPermitsFeesDefaultsDoc = "OrigPermitsFeesDefaultsDoc";
    public const string OrigProfileProjectDefaultsDoc = "OrigProfileProjectDefaultsDoc";
    public const string OrigProjectDefaultsDoc = "OrigProjectDefaultsDoc";
    public const string OrigSecurtyMasterDoc = "OrigSecurityMasterDoc";
    public const string OrigSketchOptionsDoc = "OrigSketchOptionsDoc";
    public const string OrigSL2sDoc = "OrigSL2sDoc";
    public const string OrigSmartListsDoc = "OrigSmartListsDoc";
    public const string OrigThirdPartyDoc = "OrigThirdPartyDoc";
    public const string OrigUserDoc = "OrigUserDoc";
    public const string OrigUserRecInstanceType = "OrigUserRecInstanceType";
    public const string OrigUserSettingsDoc = "OrigUserSettingsDoc";
    public const string OrigXcoCcSmartListsDoc = "OrigXcoCcSmartListsDoc";
    public const string OrigXcoEwSmartListsDoc = "OrigXcoEwSmartLitsDoc";
    public const string OrigXCOptionsDoc = "OrigXCOptionsDoc";
    public const string OrigXCUserDataDoc = "OrigXCUserDataDoc";
    public const string OrigXTSettingsDoc = "OrigXTSettingsDoc";
    public const string OrigRoofingFactorsDoc = "OrigRoofingFactorsDoc";
    public const string CompanyTypeProfiles = "CompanyTypeProfiles";
    public const string PermitsFeesDefaultsDoc = "PermitsFeesDefaultsDoc";
    public const string PostalTimeZones = "PostalTimeZones";
    public const string ProfileCode = "ProfileCode";
    public const string ProfileProjectDefaultsDoc = "ProfileProjectDefaultsDoc";
    public const string ProjectDefaultsDoc = "ProjectDefaultsDoc";
    public const string SecurtyMasterDoc = "SecurityMasterDoc";
    public const string SketchOptionsDoc = "SketchOptionsDoc";
    public const string SL2sDoc = "SL2sDoc";
    public const string SmartListsDoc = "SmartListsDoc";
    public const string PhaseHash = "PhaseHash";
    public const string ThirdPartyDoc = "ThirdPartyDoc";
    public const string UserCode = "UserCode";
    public const string UserDoc = "UserDoc";
    public const string UserRecInstanceType = "UserRecInstanceType";
    public const string UserSettingsDoc = "UserSettingsDoc";
    public const string XcoCcSmartListsDoc = "XcoCcSmartListsDoc";
    public const string XcoEwSmartListsDoc = "XcoEwSmartLitsDoc";
    public const string XCOptionsDoc = "XCOptionsDoc";
    public const string XCUserDataDoc = "XCUserDataDoc";
    public const string XTSettingsDoc = "XTSettingsDoc";
    public const string RoofingFactorsDoc = "RoofingFactorsDoc";

    public const string SystemSettingsDoc = "SystemSettingsDoc";
    public const string OrigSystemSettingsDoc = "OrigSystemSettingsDoc";
    public const string InspectionSettingsDoc = "InspectionSettingsDoc";
    public const string OrigInspectionSettingsDoc = "OrigInspectionSettingsDoc";
    public const string UserLastUsedDoc = "UserLastUsedDoc";
    public const string OrigUserLastUsedDoc = "OrigUserLastUsedDoc";
    public const string PriceAdjustmentsDoc = "PriceAdjustmentsDoc";
    public const string OrigPriceAdjustmentsDoc = "OrigPriceAdjustmentsDoc";
    public const string XCSearchOptionsDoc = "XCSearchOptionsDoc";
    public const string OrigXCSearchOptionsDoc = "OrigXCSearchOptionsDoc";
    public const string IsPayPerEstimateInstance = "IsPayPerEstimateInstance";
    public const string NumberOfEstimatesRemaining = "NumberOfEstimatesRemaining";
  } // StateKeys

  #region CacheBase

  /// <summary>
  ///  CacheBase
  /// </summary>
  public abstract partial class CacheBase : ICache
  {
    /// <summary>
    /// The same flag is passed to both Save and Load, so bytes written by AddXactDocToDictionary
    /// can be read back by ConvertToXactDoc.
    /// </summary>
    private const bool DOCS_COMPRESSED = true;

    #region Delegates
    /// <summary>
    /// Writes the current document to storage and reports success; SaveXactDoc uses the result to
    /// decide whether to move the baseline.
    /// </summary>
    public delegate bool AddOrUpdateHandler();
    /// <summary>
    /// Supplies the starting document when GetXactDocHandler finds nothing stored.
    /// </summary>
    public delegate T GetDefaultXactDocHandler<out T>();
    /// <summary>
    /// Fetches the stored document, or null when none exists.
    /// </summary>
    public delegate XactDoc GetXactDocHandler();
    #endregion

    #region Abstract Methods

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="properties"></param>
    /// <param name="flags"></param>
    public abstract void Serialize([NotNull] Dictionary<string, object> properties, SerializeFlags flags);

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="properties"></param>
    /// <param name="flags"></param>
    public abstract void Deserialize([NotNull] Dictionary<string, object> properties, DeserializeFlags flags);
    #endregion

    #region XactDoc Helpers

    /// <summary>
    /// SetOrigXactDoc
    /// </summary>
    public static void SetOrigXactDoc<T>(T doc, ref T origDoc) where T : XactDoc
    {
      // The baseline becomes the very same object as doc, not a copy, and its change tracking is
      // cleared; a null doc leaves a null baseline.
      origDoc = doc;
      if (origDoc != null)
        origDoc.ResetXMLChanged();
    } // SetOrigXactDoc

    /// <summary>
    /// XactDocChanged
    /// </summary>
    /// <returns></returns>
    public static bool XactDocChanged<T>(T doc, T origDoc) where T : XactDoc =>
      doc != null && XactDoc.IsDifferent(doc, origDoc);

    /// <summary>
    /// LoadXactDoc
    /// </summary>
    /// <returns></returns>
    public static void LoadXactDoc<T>(
      [NotNull] GetXactDocHandler getFunction,
      [NotNull] GetDefaultXactDocHandler<T> getDefaultFunction, 
      ref T doc, ref T origDoc) where T : XactDoc, new()
    {
      // The fetched document is not kept directly: a fresh T takes its content through
      // CloneReferenceFrom, so the cache holds its own object.
      var from = getFunction();
      if (from != null)
      {
        doc = new T();
        doc.CloneReferenceFrom(from);
      }
      else
      {
        // With nothing stored, the default handler decides the starting document, and it may
        // return null.
        doc = getDefaultFunction();
      }
      // Whichever path ran, the loaded document becomes the baseline, so a freshly loaded document
      // counts as unchanged.
      SetOrigXactDoc(doc, ref origDoc);
    } // LoadXactDoc

    /// <summary>
    /// SaveXactDoc
    /// </summary>
    public static bool SaveXactDoc<T>(T doc, ref T origDoc, [NotNull] AddOrUpdateHandler addOrUpdateFunction, string type, out string reason) where T : XactDoc
    {
      // A null or unchanged document skips the write and still returns true with a null reason.
      if (XactDocChanged(doc, origDoc))
      {
        if (!addOrUpdateFunction())
        {
          // Note: in this case, the caller will get the reason and act upon it.
          reason = string.Format("Could not save {0}", type);
          // The baseline is left as it was, so the document still reads as changed and a later
          // call will try the write again.
          return false;
        }
        // After a successful write the baseline moves to the saved document, so an immediate
        // second call writes nothing.
        SetOrigXactDoc(doc, ref origDoc);
      }
      reason = null;
      return true;
    } // SaveXactDoc
    #endregion

    #region Compression Helpers

    /// <summary>
    /// AddXactDocToDictionary
    /// </summary>
    /// <param name="properties"></param>
    /// <param name="doc"></param>
    /// <param name="key"></param>
    protected static void AddXactDocToDictionary([NotNull] Dictionary<string, object> properties, XactDoc doc, [NotNull] string key)
    {
      // A null document adds no key at all, which ConvertToXactDoc later reads back as null.
      if (doc == null)
        return;
      byte[] docAsArray;
      // Dictionary.Add throws if the key is already present, so each key can be written once per
      // properties dictionary; a failed save leaves the key absent.
      if (doc.Save(out docAsArray, DOCS_COMPRESSED) && docAsArray != null)
        properties.Add(key, docAsArray);
    } // AddXactDocToDictionary

    /// <summary>
    /// ConvertToXactDoc: the reader of AddXactDocToDictionary. A missing key (or a document that
    /// does not load) gives null.
    /// </summary>
    protected static T ConvertToXactDoc<T>([NotNull] Dictionary<string, object> properties, [NotNull] string key) where T : XactDoc, new()
    {
      object value;
      // A value under the key that is not a byte array is treated the same as a missing key.
      if (!properties.TryGetValue(key, out value) || !(value is byte[] docAsArray))
        return null;
      var doc = new T();
      // A load failure gives null rather than a partly filled document.
      return doc.Load(docAsArray, DOCS_COMPRESSED) ? doc : null;
    } // ConvertToXactDoc

    /// <summary>
    /// SerializeOne
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="key"></param>
    /// <param name="origDoc"></param>
    /// <param name="origKey"></param>
    /// <param name="skipSame"></param>
    /// <param name="skipOrig"></param>
    /// <param name="properties"></param>
    protected static void SerializeOne(XactDoc doc, [NotNull] string key, XactDoc origDoc, [NotNull] string origKey, bool skipSame, bool skipOrig, [NotNull] Dictionary<string, object> properties)
    {
      // With skipSame set and the document unchanged, neither the document nor its baseline is
      // written; with skipSame false, or an edited document, the current document is always
      // written.
      if (skipSame && !XactDocChanged(doc, origDoc))
        return;
      AddXactDocToDictionary(properties, doc, key);
      // With skipOrig set only the current document is written, so the reader must rebuild the
      // baseline itself, as DeserializeOne does when resetOrig is true.
      if (!skipOrig)
        AddXactDocToDictionary(properties, origDoc, origKey);
    } // SerializeOne

    /// <summary>
    /// DeserializeOne
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="key"></param>
    /// <param name="origDoc"></param>
    /// <param name="origKey"></param>
    /// <param name="resetOrig"></param>
    /// <param name="properties"></param>
    protected static void DeserializeOne<T>(ref T doc, [NotNull] string key, ref T origDoc, [NotNull] string origKey, bool resetOrig, [NotNull] Dictionary<string, object> properties) where T : XactDoc, new()
    {
      // A missing key yields a null document, replacing whatever the ref held before.
      doc = ConvertToXactDoc<T>(properties, key);
      // resetOrig makes the just-loaded document its own baseline, so it starts as unchanged;
      // otherwise the baseline is read separately from origKey and may be null.
      if (resetOrig)
        SetOrigXactDoc(doc, ref origDoc);
      else
        origDoc = ConvertToXactDoc<T>(properties, origKey);
    } // DeserializeOne

    #endregion
  } // CacheBase
  #endregion

  #region GlobalInstanceCaches

  /// <summary>
  /// GlobalInstanceCaches
  /// </summary>
  public class GlobalInstanceCaches
  {
    #region Constants & Data Types
    #endregion
    #region Properties
    /// <summary>
    /// When false, Get returns a new cache on every call without storing it, and TryGetValue always
    /// reports a miss.
    /// </summary>
    public static bool UseCache = true;
    /// <summary>
    /// One InstanceCache per lower-cased identity and instance number, shared by every caller in
    /// the process.
    /// </summary>
    private static readonly Dictionary<string, InstanceCache> _cacheList = new Dictionary<string, InstanceCache>();
    #endregion
    #region Public Methods

    /// <summary>
    /// GetCacheKey
    /// </summary>
    /// <param name="identity"></param>
    /// <param name="instance"></param>
    /// <returns></returns>
    [NotNull]
    public static string GetCacheKey(string identity, int instance)
    {
      // Example: identity "ABC" and instance 12 give "abc|12"; identities that differ only in case
      // share an entry, and a null identity maps to "<null>|12".
      return string.Format("{0}|{1}", identity ?? "<null>", instance).ToLower();
    } // GetCacheKey

    /// <summary>
    /// Retrieve "InstanceCache" from global list.
    /// </summary>
    [NotNull]
    public static InstanceCache Get(string identity, int instance)
    {
      // With caching off the returned cache is detached, so changes to it are not seen by later
      // calls.
      if (!UseCache || _cacheList == null)
        return new InstanceCache(identity, instance);

      var value = GetCacheKey(identity, instance);
      InstanceCache cache;
      // A hit returns the shared object itself, so callers see each other's changes.
      if (_cacheList.TryGetValue(value, out cache))
        return cache;

      // On a miss the new cache is registered before it is returned, so the next call with the
      // same key gets this same object.
      cache = new InstanceCache(identity, instance);
      _cacheList.Add(value, cache);
      return cache;
    } // Get

    /// <summary>
    /// TryGetValue
    /// </summary>
    public static bool TryGetValue(string identity, int instance, out InstanceCache cache)
    {
      if (!UseCache || _cacheList == null)
      {
        cache = null;
        return false;
      }
      // Unlike Get, a miss here neither creates nor registers a cache.
      return _cacheList.TryGetValue(GetCacheKey(identity, instance), out cache);
    } // TryGetValue

    /// <summary>
    /// Clear
    /// </summary>
    public static void Clear()
    {
      // Drops every registered cache; objects already handed out stay usable but are no longer
      // shared through the registry.
      _cacheList?.Clear();
    } // Clear
    #endregion
  } // GlobalInstanceCaches

  #endregion

  #region GlobalBaseInstanceCaches

  /// <summary>
  /// GlobalBaseInstanceCaches
  /// </summary>
  public class GlobalBaseInstanceCaches
  {
    #region Constants & Data Types
    #endregion
    #region Properties
    /// <summary>
    /// An on/off switch like GlobalInstanceCaches.UseCache, but for base-instance caches; the two
    /// switches are independent of each other.
    /// </summary>
    public static bool UseCache = true;
    private static readonly Dictionary<string, BaseInstanceCache> _cacheList = new Dictionary<string, BaseInstanceCache>();
    #endregion
    #region Public Methods

    /// <summary>
    /// GetCacheKey
    /// </summary>
    /// <param name="identity"></param>
    /// <param name="baseInstance"></param>
    /// <returns></returns>
    [NotNull]
    public static string GetCacheKey(string identity, int baseInstance)
    {
      // Builds the key the same way as GlobalInstanceCaches.GetCacheKey; the two registries keep
      // separate dictionaries, so equal keys in each do not collide.
      return string.Format("{0}|{1}", identity ?? "<null>", baseInstance).ToLower();
    } // GetCacheKey

    /// <summary>
    /// Retrieve "BaseInstanceCache" from global list.
    /// </summary>
    [NotNull]
    public static BaseInstanceCache Get(string identity, int baseInstance)
    {
      if (!UseCache || _cacheList == null)
        return new BaseInstanceCache(identity, baseInstance);

      var value = GetCacheKey(identity, baseInstance);
      // The lookup and the add run under one lock, so two callers of this method asking for the
      // same key receive the same object and Add never meets a duplicate key.
      lock (_cacheList)
      {
        BaseInstanceCache cache;
        if (_cacheList.TryGetValue(value, out cache))
          return cache;

        cache = new BaseInstanceCache(identity, baseInstance);
        _cacheList.Add(value, cache);
        return cache;
      }
    } // Get

    /// <summary>
    /// TryGetValue
    /// </summary>
    public static bool TryGetValue(string identity, int baseInstance, out BaseInstanceCache cache)
    {
      if (!UseCache || _cacheList == null)
      {
        cache = null;
        return false;
      }
      // Looks up without creating; a miss leaves cache null and returns false.
      return _cacheList.TryGetValue(GetCacheKey(identity, baseInstance), out cache);
    } // TryGetValue

    /// <summary>
    /// Clear
    /// </summary>
    public static void Clear()
    {
      _cacheList?.Clear();
    } // Clear
    #endregion
  } // GlobalBaseInstanceCaches

  #endregion

  #region Class AppPrivDictionary

  /// <summary>
  /// A dictionary of testable privileges per application.
  /// </summary>
  /// <typeparam name="T"></typeparam>
  class AppPrivDictionary<T> : Dictionary<ApplicationEnum, TestablePrivileges<T>> where T : IComparable
  {
    #region Constructors & Destructors
    public AppPrivDictionary() { }

    /// <summary>
    /// Peer Constructor
    /// </summary>
    /// <param name="peer"></param>
    public AppPrivDictionary([NotNull] AppPrivDictionary<T> peer)
    {
      // The copy gets its own dictionary, but each value is the same TestablePrivileges object as
      // in the peer, so changes made inside a value show in both.
      foreach (var key in peer.Keys)
        Add(key, peer[key]);
    } // Constructor
    #endregion

  } // class AppPrivDictionary
  #endregion
}
