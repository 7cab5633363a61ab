/*
 * Provides the per-base-instance and per-instance cache objects that the registries hand out, plus
 * PhaseHash, a map from phase number to PhaseItem with a tab-and-newline text form.
 * BaseInstanceCache keeps company type profiles, currency info and a phase hash, storing the two
 * maps as text and the document as compressed bytes. InstanceCache keeps instance settings and XC
 * options documents, each with an original baseline, through the CacheBase helpers. Both caches
 * compare themselves field by field and clear their data with Reset. Both save by handing their
 * number to a CoreStateBase built on whichever tables share their identity.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using System.Text;
using Core.Data;
using Core.Data.Enums;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
  #region Class PhaseHash

  /// <summary>
  /// PhaseHash: A cacheable dictionary that translates source to display code given the phase and source code.
  /// </summary>
  public class PhaseHash : Dictionary<int, PhaseItem>
  {
    #region Constants & Data Types
    /// <summary>
    /// Separates entries in the text form; FromString skips empty lines, so the newline after the
    /// last entry is harmless.
    /// </summary>
    private const char LINE_DELIM = '\n';
    /// <summary>
    /// Separates the phase number from the PhaseItem text on each line.
    /// </summary>
    private const char KEY_VALUE_DELIM = '\t';
    #endregion

    #region Constructors & Destructors

    /// <summary>
    /// Constructor
    /// </summary>
    public PhaseHash()
    {
    } // Constructor

    /// <summary>
    /// Peer Constructor
    /// </summary>
    /// <param name="peer"></param>
    public PhaseHash([NotNull] PhaseHash peer)
    {
      foreach (var keyValue in peer)
      {
        var pi = keyValue.Value;
        // Each PhaseItem is copied through its own copy constructor, so the new hash can be edited
        // without touching the peer; null items stay null.
        Add(keyValue.Key, pi == null ? null : new PhaseItem(pi));
      }
    } // Constructor
    #endregion

    #region Conversions

    /// <summary>
    /// ToString
    /// </summary>
    public override string ToString()
    {
      // Example: {2: item} becomes "2", a tab, the item's ToString text and a newline; every
      // entry, including the last, ends with a newline.
      var text = new StringBuilder();
      foreach (var keyValue in this)
        text.Append(String.Format("{0}{1}{2}{3}", keyValue.Key, KEY_VALUE_DELIM, keyValue.Value.ToString(), LINE_DELIM));
      return text.ToString();
    } // ToString

    /// <summary>
    /// ToString()
    /// </summary>
    [CanBeNull]
    internal static string ToString([CanBeNull] PhaseHash phaseHash)
    {
      return phaseHash == null ? null : phaseHash.ToString();
    } // ToString

    /// <summary>
    /// FromString()
    /// </summary>
    [CanBeNull]
    internal static PhaseHash FromString([CanBeNull] string text)
    {
      // An empty text gives an empty, non-null hash; only a null text gives null.
      if (text == null)
        return null;
      var phaseHash = new PhaseHash();
      var lineParts = text.Split(LINE_DELIM);
      foreach (var linePart in lineParts)
      {
        if (String.IsNullOrEmpty(linePart))
          continue;
        var kvp = linePart.Split(KEY_VALUE_DELIM);
        int phase;
        // Lines that do not split into exactly two tab-separated parts, or whose phase is not an
        // integer, are skipped; a phase repeated in the text makes Add throw.
        if ((kvp.Length == 2) && Int32.TryParse(kvp[0], out phase))
          phaseHash.Add(phase, PhaseItem.FromString(kvp[1]));
      }
      return phaseHash;
    } // FromString

    /// <summary>
    /// IsDifferent
    /// </summary>
    /// <returns></returns>
    public static bool IsDifferent([CanBeNull] PhaseHash a, [CanBeNull] PhaseHash b)
    {
      // Two nulls count as equal; exactly one null counts as different.
      if (a == null)
        return b != null;
      if (b == null)
        return true;
      if (a.Count != b.Count)
        return true;
      // With equal counts, the result rests on comparing the two full text forms produced by
      // ToString.
      return ToString(a) != ToString(b);
    } // IsDifferent
    #endregion
  } // class PhaseHash
  #endregion

  #region BaseInstanceCache

  /// <summary>
  /// BaseInstanceCache
  /// </summary>
  public class BaseInstanceCache : CacheBase
  {
    #region Constructors & Destructors
    /// <summary>
    /// Only the key fields are set; the profile, currency and phase data stay null until assigned
    /// or deserialized.
    /// </summary>
    public BaseInstanceCache(string identity, int baseInstance)
    {
      BaseInstance = baseInstance;
      Identity = identity;
    } // Constructor

    /// <summary>
    /// Peer Constructor
    /// </summary>
    /// <param name="peer"></param>
    public BaseInstanceCache(BaseInstanceCache peer)
    {
      // A null peer gives a cache with BaseInstance 0 and a null Identity.
      if (peer == null)
        return;

      BaseInstance = peer.BaseInstance;
      Identity = peer.Identity;
      // Profiles and phase hash are copied through their copy constructors, while the currency
      // document is the same object as the peer's.
      _companyTypeProfiles = peer._companyTypeProfiles == null ? null : new CompanyTypeProfiles(peer._companyTypeProfiles);
      _currencyInfo = peer._currencyInfo;
      _phaseHash = (peer._phaseHash == null) ? null : new PhaseHash(peer._phaseHash);
    } // Constructor
    #endregion

    #region Private or Protected Fields
    internal CompanyTypeProfiles _companyTypeProfiles;
    internal CurrencyInfoDoc _currencyInfo;
    internal PhaseHash _phaseHash;
    #endregion

    #region Private or Protected Properties
    #region Properties
    internal int BaseInstance
    {
      get; private set;
    }

    internal string Identity
    {
      get;
      private set;
    }
    #endregion
    #endregion

    #region Public Methods
    #region Comparisons
    /// <summary>
    /// IsDifferent
    /// </summary>
    public bool IsDifferent(BaseInstanceCache peer)
    {
      if (peer == null)
        return true;

      if (BaseInstance != peer.BaseInstance)
        return true;

      // Identity is compared with ordinal, case-sensitive string equality.
      if (Identity != peer.Identity)
        return true;

      // The data fields are checked only after the keys match, so caches for different instances
      // differ even when their data is identical.
      if (CompanyTypeProfiles.IsDifferent(_companyTypeProfiles, peer._companyTypeProfiles))
        return true;

      if (XactDoc.IsDifferent(_currencyInfo, peer._currencyInfo))
        return true;

      if (PhaseHash.IsDifferent(_phaseHash, peer._phaseHash))
        return true;

      return false;
    } // IsDifferent

    /// <summary>
    /// Reset
    /// </summary>
    internal void Reset()
    {
      // Only the cached data is cleared; BaseInstance and Identity are kept, so the object still
      // matches the same registry key.
      _companyTypeProfiles = null;
      _currencyInfo = null;
      _phaseHash = null;
    } // Reset
    #endregion

    #region Save / Load
    /// <summary>
    /// Save
    /// </summary>
    /// <returns></returns>
    public bool Save(ICoreTables coreTables, ICoreTables remoteCoreTables, bool clearAfterSave, out string reason)
    {
      // The local tables are chosen when their Identity matches; the remote tables are tried only
      // when coreTables is non-null and its Identity does not match.
      ICoreTables tables = null;
      if (coreTables != null)
      {
        if (Identity == coreTables.Identity)
          tables = coreTables;
        else if ((remoteCoreTables != null) && (Identity == remoteCoreTables.Identity))
          tables = remoteCoreTables;
      }
      // When neither table set matches, nothing is saved, and the method still returns true with a
      // null reason.
      if (tables != null)
      {
        var cs = new CoreStateBase(tables);
        cs.SetBaseInstance(BaseInstance);
        // On failure the reason from CoreStateBase.Save is passed back unchanged.
        if (!cs.Save(userData: true, profileData: true, clearAfterSave: clearAfterSave, reason: out reason))
          return false;
      }
      reason = null;
      return true;
    } // Save

    #endregion Save / Load

    #region Serialization Support

    /// <summary>
    /// Serialize
    /// </summary>
    public override void Serialize(Dictionary<string, object> properties, SerializeFlags flags)
    {
      // With SkipIfUnchanged set, only the two key fields are written and all data is left out,
      // without checking whether it changed.
      var deltaPropertiesOnly = SysMath.IsFlagOn((uint)flags, (uint)SerializeFlags.SkipIfUnchanged);
      properties["BaseInstance"] = BaseInstance.ToString();
      properties["Identity"] = Identity;
      if (deltaPropertiesOnly)
        return;
      // This key is written even when the profiles are null, storing a null value that Deserialize
      // turns back into null.
      properties["CompanyTypeProfiles"] = CompanyTypeProfiles.ToString(_companyTypeProfiles);
      AddXactDocToDictionary(properties, _currencyInfo, StateKeys.CurrencyInfoDoc);
      // The phase hash key is written only when a hash exists.
      if (_phaseHash != null)
        properties["PhaseHash"] = _phaseHash.ToString();
    } // Serialize

    /// <summary>
    /// Deserialize
    /// </summary>
    public override void Deserialize(Dictionary<string, object> properties, DeserializeFlags flags)
    {
      // BaseInstance and Identity must be present; the dictionary indexer throws when either key
      // is missing.
      BaseInstance = Convert.ToInt32(properties["BaseInstance"]);
      Identity = properties["Identity"] as string;

      // A missing key or a non-string value gives null profiles.
      _companyTypeProfiles = CompanyTypeProfiles.FromString(properties.ContainsKey("CompanyTypeProfiles") ? properties["CompanyTypeProfiles"] as string : null); 
      _currencyInfo = ConvertToXactDoc<CurrencyInfoDoc>(properties, StateKeys.CurrencyInfoDoc);
      // When the key is absent, the current phase hash is kept rather than cleared, unlike the
      // profiles and currency document.
      if (properties.ContainsKey("PhaseHash"))
        _phaseHash = PhaseHash.FromString((String)properties["PhaseHash"]);
    } // Deserialize

    /// <summary>
    /// DeserializeKey: Deserialize just the key information.
    /// </summary>
    internal static void DeserializeKey([NotNull] Dictionary<string, object> properties, out string identity, out int baseInstance)
    {
      // Reads only what GetCacheKey needs, without decoding any of the cached data.
      identity = properties["Identity"].ToString();
      baseInstance = Convert.ToInt32(properties["BaseInstance"]);
    } // DeserializeKey
    #endregion Serialization Support
    #endregion
    #region Protected or Private Methods
    #endregion Protected or Private Methods
  } // BaseInstanceCache
  #endregion

  #region InstanceCache

  /// <summary>
  /// InstanceCache
  /// </summary>
  public class InstanceCache : CacheBase
  {
    #region Constructors & Destructors
    /// <summary>
    /// Documents start null until they are set or deserialized.
    /// </summary>
    public InstanceCache(string identity, int instance)
    {
      Instance = instance;
      Identity = identity;
    } // Constructor

    /// <summary>
    /// Peer Constructor
    /// </summary>
    /// <param name="peer"></param>
    public InstanceCache(InstanceCache peer)
    {
      if (peer == null)
        return;
      Instance = peer.Instance;
      Identity = peer.Identity;
      // Each document is copied through its copy constructor and then made its own baseline, so
      // the peer's baselines are not carried over and the copy starts out unchanged.
      SetInstanceSettingsDoc(peer._instanceSettingsDoc == null ? null : new InstanceSettingsDoc(peer._instanceSettingsDoc));
      _xcOptionsDoc = peer._xcOptionsDoc == null ? null : new XCOptionsDoc(peer._xcOptionsDoc);
      // Passing the field back through the setter is what sets the XC options baseline.
      SetXCOptionsDoc(_xcOptionsDoc);
    } // Constructor
    #endregion

    #region Private or Protected Fields
    /// <summary>
    /// Current instance settings; _origInstanceSettingsDoc holds the baseline used to tell whether
    /// they changed.
    /// </summary>
    internal InstanceSettingsDoc _instanceSettingsDoc;
    internal InstanceSettingsDoc _origInstanceSettingsDoc;
    internal XCOptionsDoc _xcOptionsDoc;
    internal XCOptionsDoc _origXCOptionsDoc; 
    #endregion

    #region Private or Protected Properties
    #region Properties
    internal int Instance
    {
      get; private set;
    }

    internal string Identity
    {
      get;
      private set;
    }
    #endregion
    #endregion

    #region Public Methods
    /// <summary>
    /// SetInstanceSettingsDoc
    /// </summary>
    /// <param name="doc"></param>
    internal void SetInstanceSettingsDoc(InstanceSettingsDoc doc)
    {
      // Setting a document always resets its baseline, so a document set here reads as unchanged
      // until it is edited.
      _instanceSettingsDoc = doc;
      SetOrigXactDoc(_instanceSettingsDoc, ref _origInstanceSettingsDoc);
    } // SetInstanceSettingsDoc

    internal void SetXCOptionsDoc(XCOptionsDoc doc)
    {
      _xcOptionsDoc = doc;
      SetOrigXactDoc(_xcOptionsDoc, ref _origXCOptionsDoc);
    } // SetXCOptionsDoc

    #region Comparisons
    /// <summary>
    /// IsDifferent
    /// </summary>
    public bool IsDifferent(InstanceCache peer)
    {
      if (peer == null)
        return true;

      if (Instance != peer.Instance)
        return true;

      if (Identity != peer.Identity)
        return true;

      // Baselines are compared too, so two caches with the same current documents but different
      // baselines count as different.
      if (XactDoc.IsDifferent(_instanceSettingsDoc, peer._instanceSettingsDoc))
        return true;

      if (XactDoc.IsDifferent(_origInstanceSettingsDoc, peer._origInstanceSettingsDoc))
        return true;

      if (XactDoc.IsDifferent(_xcOptionsDoc, peer._xcOptionsDoc))
        return true;

      if (XactDoc.IsDifferent(_origXCOptionsDoc, peer._origXCOptionsDoc))
        return true;

      return false;
    } // IsDifferent

    /// <summary>
    /// Reset
    /// </summary>
    internal void Reset()
    {
      // Going through the setters clears each document together with its baseline.
      SetInstanceSettingsDoc(null);
      SetXCOptionsDoc(null);
    } // Reset
    #endregion

    #region Save / Load


    /// <summary>
    /// Save
    /// </summary>
    /// <returns></returns>
    public bool Save(ICoreTables coreTables, ICoreTables remoteCoreTables, bool clearAfterSave, out string reason)
    {
      // Chooses the tables as BaseInstanceCache.Save does, but points the CoreStateBase at the
      // instance number instead.
      ICoreTables tables = null;
      if (coreTables != null)
      {
        if (Identity == coreTables.Identity)
          tables = coreTables;
        else if ((remoteCoreTables != null) && (Identity == remoteCoreTables.Identity))
          tables = remoteCoreTables;
      }
      if (tables != null)
      {
        var cs = new CoreStateBase(tables);
        cs.SetInstance(Instance);
        if (!cs.Save(userData: true, profileData: true, clearAfterSave: clearAfterSave, reason: out reason))
          return false;
      }
      reason = null;
      return true;
    } // Save
    #endregion Save / Load
    #region Serialization Support

    /// <summary>
    /// Serialize
    /// </summary>
    public override void Serialize(Dictionary<string, object> properties, SerializeFlags flags)
    {
      var deltaPropertiesOnly = SysMath.IsFlagOn((uint) flags, (uint) SerializeFlags.SkipIfUnchanged);
      var fullPropertiesOnly = SysMath.IsFlagOn((uint)flags, (uint)SerializeFlags.SkipOriginals);
      properties["Instance"] = Instance.ToString();
      properties["Identity"] = Identity;
      // SkipIfUnchanged maps to skipSame and SkipOriginals to skipOrig. Example: with both flags
      // set, an edited instance settings doc and an untouched XC options doc, the output holds
      // Instance, Identity and InstanceSettingsDoc only.
      SerializeOne(_instanceSettingsDoc, StateKeys.InstanceSettingsDoc, _origInstanceSettingsDoc, StateKeys.OrigInstanceSettingsDoc, deltaPropertiesOnly, fullPropertiesOnly, properties);
      SerializeOne(_xcOptionsDoc, StateKeys.XCOptionsDoc, _origXCOptionsDoc, StateKeys.OrigXCOptionsDoc, deltaPropertiesOnly, fullPropertiesOnly, properties);
    } // Serialize

    /// <summary>
    /// Deserialize
    /// </summary>
    public override void Deserialize(Dictionary<string, object> properties, DeserializeFlags flags)
    {
      // ResetOriginals makes each loaded document its own baseline instead of reading the Orig
      // keys.
      var resetOrig = SysMath.IsFlagOn((uint)flags, (uint)DeserializeFlags.ResetOriginals);
      // Deserialize the key data elements.
      Instance = Convert.ToInt32(properties["Instance"]);
      // A document whose key is absent becomes null; under ResetOriginals its baseline is then
      // null too, and otherwise the baseline is read from its Orig key.
      Identity = properties["Identity"] as string;
      // Deserialize the main XactDocs: Loaded This Time || Copy of Orig
      DeserializeOne(ref _instanceSettingsDoc, StateKeys.InstanceSettingsDoc, ref _origInstanceSettingsDoc, StateKeys.OrigInstanceSettingsDoc, resetOrig, properties);
      DeserializeOne(ref _xcOptionsDoc, StateKeys.XCOptionsDoc, ref _origXCOptionsDoc, StateKeys.OrigXCOptionsDoc, resetOrig, properties);
    } // Deserialize

    /// <summary>
    /// DeserializeKey: Deserialize just the key information.
    /// </summary>
    internal static void DeserializeKey([NotNull] Dictionary<string, object> properties, out string identity, out int instance)
    {
      // Reads only the identity and instance number that GlobalInstanceCaches.GetCacheKey needs.
      identity = properties["Identity"].ToString();
      instance = Convert.ToInt32(properties["Instance"]);
    } // DeserializeKey
    #endregion Serialization Support
    #endregion

    #region Protected or Private Methods
    #endregion Protected or Private Methods
  } // InstanceCache
  #endregion
}
