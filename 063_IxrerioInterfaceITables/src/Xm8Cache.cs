/*
 * Holds fourteen settings documents for one key of identity, instance, user code and profile code,
 * and each document has a current copy and an original copy. Documents come in through per-type
 * setters. Each setter assigns the current document and then passes the matching original to
 * SetOrigXactDoc, and Clear and Reset use the same setters with null. The copy constructor builds
 * new documents with each type's peer constructor, and IsDifferent compares the key and then every
 * current and original document one by one. Serialize and Deserialize move the document pairs to
 * and from a property dictionary under matching StateKeys names, and Deserialize also reads the
 * four key values from it.
 */
namespace Ixrerio.Interface.ITables
{
  using System;
  using System.Collections.Generic;
  using Core.Data;
  using Core.Interface.ITables;
  using Core.Sys;
  using Ixrerio.Data;
  using Ixrerio.Data.ProjDoc;

  /// <summary>
  /// Derives from CacheBase and overrides its Serialize and Deserialize. SetOrigXactDoc,
  /// SerializeOne and DeserializeOne are called without qualification but are not declared in this
  /// class.
  /// </summary>
  public class Xm8Cache : CacheBase
  {
    /// <summary>
    /// Fourteen pairs follow, each a current document and its "_orig" counterpart of the same type.
    /// The setters, Clear and the copy constructor always change a pair together. Deserialize fills
    /// both fields of a pair by reference without going through the setters.
    /// </summary>
    internal ProjDefaultsDoc _projectDefaultsDoc;
    internal ProjDefaultsDoc _origProjectDefaultsDoc;
    internal ProjDefaultsDoc _profileProjectDefaultsDoc;
    internal ProjDefaultsDoc _origProfileProjectDefaultsDoc;
    internal PriceAdjustmentsDoc _priceAdjustmentsDoc;
    internal PriceAdjustmentsDoc _origPriceAdjustmentsDoc;
    internal PermitsFeesDoc _permitsFeesDefaultsDoc;
    internal PermitsFeesDoc _origPermitsFeesDefaultsDoc;
    internal LastUsedDoc _profileLastUsedDoc;
    internal LastUsedDoc _origProfileLastUsedDoc;
    internal UserSettingsDoc _userSettingsDoc;
    internal UserSettingsDoc _origUserSettingsDoc;
    internal SketchOptionsDoc _sketchOptionsDoc;
    internal SketchOptionsDoc _origSketchOptionsDoc;
    internal ProjFilterDoc _estimateFilterDoc;
    internal ProjFilterDoc _origEstimateFilterDoc;
    internal ThirdPartyDoc _thirdPartyDoc;
    internal ThirdPartyDoc _origThirdPartyDoc;
    internal XCUserDataDoc _xcUserDataDoc;
    internal XCUserDataDoc _origXCUserDataDoc;
    internal RoofingFactorsDoc _roofingFactorsDoc;
    internal RoofingFactorsDoc _origRoofingFactorsDoc;
    internal SystemSettingsDoc _systemSettingsDoc;
    internal SystemSettingsDoc _origSystemSettingsDoc;
    internal XTSettingsDoc _xtSettingsDoc;
    internal XTSettingsDoc _origXTSettingsDoc;
    internal InspectionSettingsDoc _inspectionSettingsDoc;
    internal InspectionSettingsDoc _origInspectionSettingsDoc;

    /// <summary>
    /// The four key values have private setters, so only the two constructors and Deserialize
    /// assign them. IsDifferent compares the three strings with the != operator, which is ordinal
    /// and case-sensitive.
    /// </summary>
    internal int Instance
    {
      get;
      private set;
    }

    internal string Identity
    {
      get;
      private set;
    }

    internal string UserCode
    {
      get;
      private set;
    }

    internal string ProfileCode
    {
      get;
      private set;
    }

    /// <summary>
    /// Every document field starts out null. Documents arrive later through the setters or through
    /// Deserialize.
    /// </summary>
    public Xm8Cache(string identity, int instance, string userCode, string profileCode)
    {
      Instance = instance;
      Identity = identity;
      UserCode = userCode;
      ProfileCode = profileCode;
    }

    /// <summary>
    /// Copies the four key values. For each current document that is not null it builds a new one
    /// with that type's peer constructor and passes it through the setter, so a null in the peer
    /// stays null here. The peer's original documents are not read: each original is whatever
    /// SetOrigXactDoc makes of the new current document. A null peer throws NullReferenceException
    /// at the first access.
    /// </summary>
    public Xm8Cache([NotNull] Xm8Cache peer)
    {
      Instance = peer.Instance;
      Identity = peer.Identity;
      UserCode = peer.UserCode;
      ProfileCode = peer.ProfileCode;

      SetProjectDefaultsDoc(peer._projectDefaultsDoc == null ? null : new ProjDefaultsDoc(peer._projectDefaultsDoc));
      SetProfileProjectDefaultsDoc(peer._profileProjectDefaultsDoc == null
        ? null
        : new ProjDefaultsDoc(peer._profileProjectDefaultsDoc));
      SetPriceAdjustmentsDoc(peer._priceAdjustmentsDoc == null
        ? null
        : new PriceAdjustmentsDoc(peer._priceAdjustmentsDoc));
      SetPermitsFeesDefaultsDoc(peer._permitsFeesDefaultsDoc == null
        ? null
        : new PermitsFeesDoc(peer._permitsFeesDefaultsDoc));
      SetProfileLastUsedDoc(peer._profileLastUsedDoc == null ? null : new LastUsedDoc(peer._profileLastUsedDoc));
      SetUserSettingsDoc(peer._userSettingsDoc == null ? null : new UserSettingsDoc(peer._userSettingsDoc));
      SetSketchOptionsDoc(peer._sketchOptionsDoc == null ? null : new SketchOptionsDoc(peer._sketchOptionsDoc));
      SetEstimateFilterDoc(peer._estimateFilterDoc == null ? null : new ProjFilterDoc(peer._estimateFilterDoc));
      SetThirdPartyDoc(peer._thirdPartyDoc == null ? null : new ThirdPartyDoc(peer._thirdPartyDoc));
      SetXCUserDataDoc(peer._xcUserDataDoc == null ? null : new XCUserDataDoc(peer._xcUserDataDoc));
      SetRoofingFactorsDoc(peer._roofingFactorsDoc == null ? null : new RoofingFactorsDoc(peer._roofingFactorsDoc));
      SetSystemSettingsDoc(peer._systemSettingsDoc == null ? null : new SystemSettingsDoc(peer._systemSettingsDoc));
      SetXTSettingsDoc(peer._xtSettingsDoc == null ? null : new XTSettingsDoc(peer._xtSettingsDoc));
      SetInspectionSettingsDoc(peer._inspectionSettingsDoc == null
        ? null
        : new InspectionSettingsDoc(peer._inspectionSettingsDoc));
    }

    /// <summary>
    /// Assigns the current document first, then passes it and the original field by reference to
    /// SetOrigXactDoc, which can therefore replace the original. The other thirteen setters follow
    /// the same two steps. Passing null, as Clear does, still goes through SetOrigXactDoc.
    /// </summary>
    internal void SetProjectDefaultsDoc(ProjDefaultsDoc doc)
    {
      _projectDefaultsDoc = doc;
      SetOrigXactDoc(_projectDefaultsDoc, ref _origProjectDefaultsDoc);
    }

    internal void SetProfileProjectDefaultsDoc(ProjDefaultsDoc doc)
    {
      _profileProjectDefaultsDoc = doc;
      SetOrigXactDoc(_profileProjectDefaultsDoc, ref _origProfileProjectDefaultsDoc);
    }

    internal void SetPriceAdjustmentsDoc(PriceAdjustmentsDoc doc)
    {
      _priceAdjustmentsDoc = doc;
      SetOrigXactDoc(_priceAdjustmentsDoc, ref _origPriceAdjustmentsDoc);
    }

    internal void SetPermitsFeesDefaultsDoc(PermitsFeesDoc doc)
    {
      _permitsFeesDefaultsDoc = doc;
      SetOrigXactDoc(_permitsFeesDefaultsDoc, ref _origPermitsFeesDefaultsDoc);
    }

    internal void SetProfileLastUsedDoc(LastUsedDoc doc)
    {
      _profileLastUsedDoc = doc;
      SetOrigXactDoc(_profileLastUsedDoc, ref _origProfileLastUsedDoc);
    }

    internal void SetUserSettingsDoc(UserSettingsDoc doc)
    {
      _userSettingsDoc = doc;
      SetOrigXactDoc(_userSettingsDoc, ref _origUserSettingsDoc);
    }

    internal void SetSketchOptionsDoc(SketchOptionsDoc doc)
    {
      _sketchOptionsDoc = doc;
      SetOrigXactDoc(_sketchOptionsDoc, ref _origSketchOptionsDoc);
    }

    internal void SetEstimateFilterDoc(ProjFilterDoc doc)
    {
      _estimateFilterDoc = doc;
      SetOrigXactDoc(_estimateFilterDoc, ref _origEstimateFilterDoc);
    }

    internal void SetThirdPartyDoc(ThirdPartyDoc doc)
    {
      _thirdPartyDoc = doc;
      SetOrigXactDoc(_thirdPartyDoc, ref _origThirdPartyDoc);
    }

    internal void SetXCUserDataDoc(XCUserDataDoc doc)
    {
      _xcUserDataDoc = doc;
      SetOrigXactDoc(_xcUserDataDoc, ref _origXCUserDataDoc);
    }

    internal void SetRoofingFactorsDoc(RoofingFactorsDoc doc)
    {
      _roofingFactorsDoc = doc;
      SetOrigXactDoc(_roofingFactorsDoc, ref _origRoofingFactorsDoc);
    }

    internal void SetSystemSettingsDoc(SystemSettingsDoc doc)
    {
      _systemSettingsDoc = doc;
      SetOrigXactDoc(_systemSettingsDoc, ref _origSystemSettingsDoc);
    }

    internal void SetXTSettingsDoc(XTSettingsDoc doc)
    {
      _xtSettingsDoc = doc;
      SetOrigXactDoc(_xtSettingsDoc, ref _origXTSettingsDoc);
    }

    internal void SetInspectionSettingsDoc(InspectionSettingsDoc doc)
    {
      _inspectionSettingsDoc = doc;
      SetOrigXactDoc(_inspectionSettingsDoc, ref _origInspectionSettingsDoc);
    }

    /// <summary>
    /// Returns true at the first mismatch, checking in order: a null peer, the four key values,
    /// then each current document and its original through XactDoc.IsDifferent. It returns false
    /// only when every check passes. For example, Identity "Abc" against "abc" counts as different,
    /// even though GetCacheKey lowercases both into the same global cache key.
    /// </summary>
    public bool IsDifferent(Xm8Cache peer)
    {
      if (peer is null)
      {
        return true;
      }

      if (Instance != peer.Instance)
      {
        return true;
      }

      if (Identity != peer.Identity)
      {
        return true;
      }

      if (UserCode != peer.UserCode)
      {
        return true;
      }

      if (ProfileCode != peer.ProfileCode)
      {
        return true;
      }

      // Current and original documents are compared separately. Two caches with equal current
      // documents are still different if their originals differ.
      if (XactDoc.IsDifferent(_projectDefaultsDoc, peer._projectDefaultsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origProjectDefaultsDoc, peer._origProjectDefaultsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_profileProjectDefaultsDoc, peer._profileProjectDefaultsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origProfileProjectDefaultsDoc, peer._origProfileProjectDefaultsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_priceAdjustmentsDoc, peer._priceAdjustmentsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origPriceAdjustmentsDoc, peer._origPriceAdjustmentsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_permitsFeesDefaultsDoc, peer._permitsFeesDefaultsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origPermitsFeesDefaultsDoc, peer._origPermitsFeesDefaultsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_profileLastUsedDoc, peer._profileLastUsedDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origProfileLastUsedDoc, peer._origProfileLastUsedDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_userSettingsDoc, peer._userSettingsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origUserSettingsDoc, peer._origUserSettingsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_sketchOptionsDoc, peer._sketchOptionsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origSketchOptionsDoc, peer._origSketchOptionsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_estimateFilterDoc, peer._estimateFilterDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origEstimateFilterDoc, peer._origEstimateFilterDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_thirdPartyDoc, peer._thirdPartyDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origThirdPartyDoc, peer._origThirdPartyDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_xcUserDataDoc, peer._xcUserDataDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origXCUserDataDoc, peer._origXCUserDataDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_roofingFactorsDoc, peer._roofingFactorsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origRoofingFactorsDoc, peer._origRoofingFactorsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_systemSettingsDoc, peer._systemSettingsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origSystemSettingsDoc, peer._origSystemSettingsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_xtSettingsDoc, peer._xtSettingsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origXTSettingsDoc, peer._origXTSettingsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_inspectionSettingsDoc, peer._inspectionSettingsDoc))
      {
        return true;
      }

      if (XactDoc.IsDifferent(_origInspectionSettingsDoc, peer._origInspectionSettingsDoc))
      {
        return true;
      }

      return false;
    }

    /// <summary>Resets cache data.</summary>
    /// <param name="userData">Resets any data which is user based, if true.</param>
    /// <param name="profileData">Resets any data which is profile based, if true.</param>
    internal void Reset(bool userData, bool profileData)
    {
      // Worked counts for the list built below. With userData only it holds 11 items (XCUserData,
      // the nine shared items and InspectionSettings). With profileData only it holds 13. With
      // both flags it holds all 14 items handled by Clear. With neither flag it holds
      // InspectionSettings alone.
      var itemsToReset = new List<Xm8CacheItem>();
      if (userData)
      {
        itemsToReset.Add(Xm8CacheItem.XCUserData);
      }

      if (profileData)
      {
        itemsToReset.Add(Xm8CacheItem.ProfileProjectDefaults);
        itemsToReset.Add(Xm8CacheItem.RoofingFactors);
        itemsToReset.Add(Xm8CacheItem.SystemSettings);
      }

      // These nine items are reset when either flag is true, so a user-only reset and a
      // profile-only reset both clear them.
      if (userData || profileData)
      {
        itemsToReset.Add(Xm8CacheItem.ProjectDefaults);
        itemsToReset.Add(Xm8CacheItem.PriceAdjustments);
        itemsToReset.Add(Xm8CacheItem.PermitsFeesDefaults);
        itemsToReset.Add(Xm8CacheItem.LastUsed);
        itemsToReset.Add(Xm8CacheItem.UserSettings);
        itemsToReset.Add(Xm8CacheItem.XTSettings);
        itemsToReset.Add(Xm8CacheItem.SketchOptions);
        itemsToReset.Add(Xm8CacheItem.EstimateFilter);
        itemsToReset.Add(Xm8CacheItem.ThirdParty);
      }

      // Added unconditionally, so even Reset(false, false) clears the inspection settings pair.
      itemsToReset.Add(Xm8CacheItem.InspectionSettings);

      foreach (Xm8CacheItem item in itemsToReset)
      {
        Clear(item);
      }
    }

    /// <summary>
    /// Each case calls the matching setter with null instead of nulling the field, so the original
    /// goes through SetOrigXactDoc the same way as on any other set. A value with no case changes
    /// nothing, because the switch has no default.
    /// </summary>
    internal void Clear(Xm8CacheItem item)
    {
      switch (item)
      {
        case Xm8CacheItem.ProjectDefaults:
          SetProjectDefaultsDoc(null);
          break;
        case Xm8CacheItem.ProfileProjectDefaults:
          SetProfileProjectDefaultsDoc(null);
          break;
        case Xm8CacheItem.PriceAdjustments:
          SetPriceAdjustmentsDoc(null);
          break;
        case Xm8CacheItem.PermitsFeesDefaults:
          SetPermitsFeesDefaultsDoc(null);
          break;
        case Xm8CacheItem.LastUsed:
          SetProfileLastUsedDoc(null);
          break;
        case Xm8CacheItem.UserSettings:
          SetUserSettingsDoc(null);
          break;
        case Xm8CacheItem.SketchOptions:
          SetSketchOptionsDoc(null);
          break;
        case Xm8CacheItem.EstimateFilter:
          SetEstimateFilterDoc(null);
          break;
        case Xm8CacheItem.ThirdParty:
          SetThirdPartyDoc(null);
          break;
        case Xm8CacheItem.XCUserData:
          SetXCUserDataDoc(null);
          break;
        case Xm8CacheItem.RoofingFactors:
          SetRoofingFactorsDoc(null);
          break;
        case Xm8CacheItem.SystemSettings:
          SetSystemSettingsDoc(null);
          break;
        case Xm8CacheItem.XTSettings:
          SetXTSettingsDoc(null);
          break;
        case Xm8CacheItem.InspectionSettings:
          SetInspectionSettingsDoc(null);
          break;
      }
    }

    /// <summary>
    /// Writes the documents under 232's StateKeys names, as InstanceCache does for its own (written from
    /// Xm8StateBase.Deserialize, which reads them back). The key (Instance, Identity, UserCode, ProfileCode)
    /// is what the core state's part of the same bag holds.
    /// </summary>
    public override void Serialize(Dictionary<string, object> properties, SerializeFlags flags)
    {
      // Both flags are tested once against the flag bits. The resulting booleans go unchanged into
      // every SerializeOne call, together with each current/original pair and their two StateKeys
      // names.
      var skipSame = SysMath.IsFlagOn((uint)flags, (uint)SerializeFlags.SkipIfUnchanged);
      var skipOrig = SysMath.IsFlagOn((uint)flags, (uint)SerializeFlags.SkipOriginals);
      // The pairs and key names here match the DeserializeOne calls one for one. Adding a document
      // or renaming a StateKeys entry needs the same change in Deserialize, the fields, the copy
      // constructor, IsDifferent and Clear, or the two sides stop reading what the other writes.
      // The last-used pair is written under the LastUsedDoc names, without a profile prefix. No
      // key values are written here.
      SerializeOne(_projectDefaultsDoc, StateKeys.ProjectDefaultsDoc, _origProjectDefaultsDoc, StateKeys.OrigProjectDefaultsDoc, skipSame, skipOrig, properties);
      SerializeOne(_profileProjectDefaultsDoc, StateKeys.ProfileProjectDefaultsDoc, _origProfileProjectDefaultsDoc, StateKeys.OrigProfileProjectDefaultsDoc, skipSame, skipOrig, properties);
      SerializeOne(_priceAdjustmentsDoc, StateKeys.PriceAdjustmentsDoc, _origPriceAdjustmentsDoc, StateKeys.OrigPriceAdjustmentsDoc, skipSame, skipOrig, properties);
      SerializeOne(_permitsFeesDefaultsDoc, StateKeys.PermitsFeesDefaultsDoc, _origPermitsFeesDefaultsDoc, StateKeys.OrigPermitsFeesDefaultsDoc, skipSame, skipOrig, properties);
      SerializeOne(_profileLastUsedDoc, StateKeys.LastUsedDoc, _origProfileLastUsedDoc, StateKeys.OrigLastUsedDoc, skipSame, skipOrig, properties);
      SerializeOne(_userSettingsDoc, StateKeys.UserSettingsDoc, _origUserSettingsDoc, StateKeys.OrigUserSettingsDoc, skipSame, skipOrig, properties);
      SerializeOne(_sketchOptionsDoc, StateKeys.SketchOptionsDoc, _origSketchOptionsDoc, StateKeys.OrigSketchOptionsDoc, skipSame, skipOrig, properties);
      SerializeOne(_estimateFilterDoc, StateKeys.EstimateFilterDoc, _origEstimateFilterDoc, StateKeys.OrigEstimateFilterDoc, skipSame, skipOrig, properties);
      SerializeOne(_thirdPartyDoc, StateKeys.ThirdPartyDoc, _origThirdPartyDoc, StateKeys.OrigThirdPartyDoc, skipSame, skipOrig, properties);
      SerializeOne(_xcUserDataDoc, StateKeys.XCUserDataDoc, _origXCUserDataDoc, StateKeys.OrigXCUserDataDoc, skipSame, skipOrig, properties);
      SerializeOne(_roofingFactorsDoc, StateKeys.RoofingFactorsDoc, _origRoofingFactorsDoc, StateKeys.OrigRoofingFactorsDoc, skipSame, skipOrig, properties);
      SerializeOne(_systemSettingsDoc, StateKeys.SystemSettingsDoc, _origSystemSettingsDoc, StateKeys.OrigSystemSettingsDoc, skipSame, skipOrig, properties);
      SerializeOne(_xtSettingsDoc, StateKeys.XTSettingsDoc, _origXTSettingsDoc, StateKeys.OrigXTSettingsDoc, skipSame, skipOrig, properties);
      SerializeOne(_inspectionSettingsDoc, StateKeys.InspectionSettingsDoc, _origInspectionSettingsDoc, StateKeys.OrigInspectionSettingsDoc, skipSame, skipOrig, properties);
    }

    /// <summary>
    /// Reads back what Serialize wrote; a document whose key is missing becomes null.
    /// </summary>
    public override void Deserialize(Dictionary<string, object> properties, DeserializeFlags flags)
    {
      // The key is read and assigned before any document. A missing key entry throws out of
      // DeserializeKey before any document field is touched.
      var resetOrig = SysMath.IsFlagOn((uint)flags, (uint)DeserializeFlags.ResetOriginals);
      DeserializeKey(properties, out var identity, out var instance, out var userCode, out var profileCode);
      Identity = identity;
      Instance = instance;
      UserCode = userCode;
      ProfileCode = profileCode;
      // DeserializeOne receives each field by reference and assigns it directly, so neither the
      // setters nor SetOrigXactDoc run during deserialization. The same resetOrig value goes to
      // every call.
      DeserializeOne(ref _projectDefaultsDoc, StateKeys.ProjectDefaultsDoc, ref _origProjectDefaultsDoc, StateKeys.OrigProjectDefaultsDoc, resetOrig, properties);
      DeserializeOne(ref _profileProjectDefaultsDoc, StateKeys.ProfileProjectDefaultsDoc, ref _origProfileProjectDefaultsDoc, StateKeys.OrigProfileProjectDefaultsDoc, resetOrig, properties);
      DeserializeOne(ref _priceAdjustmentsDoc, StateKeys.PriceAdjustmentsDoc, ref _origPriceAdjustmentsDoc, StateKeys.OrigPriceAdjustmentsDoc, resetOrig, properties);
      DeserializeOne(ref _permitsFeesDefaultsDoc, StateKeys.PermitsFeesDefaultsDoc, ref _origPermitsFeesDefaultsDoc, StateKeys.OrigPermitsFeesDefaultsDoc, resetOrig, properties);
      DeserializeOne(ref _profileLastUsedDoc, StateKeys.LastUsedDoc, ref _origProfileLastUsedDoc, StateKeys.OrigLastUsedDoc, resetOrig, properties);
      DeserializeOne(ref _userSettingsDoc, StateKeys.UserSettingsDoc, ref _origUserSettingsDoc, StateKeys.OrigUserSettingsDoc, resetOrig, properties);
      DeserializeOne(ref _sketchOptionsDoc, StateKeys.SketchOptionsDoc, ref _origSketchOptionsDoc, StateKeys.OrigSketchOptionsDoc, resetOrig, properties);
      DeserializeOne(ref _estimateFilterDoc, StateKeys.EstimateFilterDoc, ref _origEstimateFilterDoc, StateKeys.OrigEstimateFilterDoc, resetOrig, properties);
      DeserializeOne(ref _thirdPartyDoc, StateKeys.ThirdPartyDoc, ref _origThirdPartyDoc, StateKeys.OrigThirdPartyDoc, resetOrig, properties);
      DeserializeOne(ref _xcUserDataDoc, StateKeys.XCUserDataDoc, ref _origXCUserDataDoc, StateKeys.OrigXCUserDataDoc, resetOrig, properties);
      DeserializeOne(ref _roofingFactorsDoc, StateKeys.RoofingFactorsDoc, ref _origRoofingFactorsDoc, StateKeys.OrigRoofingFactorsDoc, resetOrig, properties);
      DeserializeOne(ref _systemSettingsDoc, StateKeys.SystemSettingsDoc, ref _origSystemSettingsDoc, StateKeys.OrigSystemSettingsDoc, resetOrig, properties);
      DeserializeOne(ref _xtSettingsDoc, StateKeys.XTSettingsDoc, ref _origXTSettingsDoc, StateKeys.OrigXTSettingsDoc, resetOrig, properties);
      DeserializeOne(ref _inspectionSettingsDoc, StateKeys.InspectionSettingsDoc, ref _origInspectionSettingsDoc, StateKeys.OrigInspectionSettingsDoc, resetOrig, properties);
    }

    /// <summary>
    /// All four names must be present, because the Dictionary indexer throws KeyNotFoundException
    /// for a missing one. The three strings are read in two different ways, so null values are
    /// handled differently for each.
    /// </summary>
    internal static void DeserializeKey([NotNull] Dictionary<string, object> properties, out string identity,
      out int instance, out string userCode, out string profileCode)
    {
      // Convert.ToInt32 turns a boxed int 3, a long 3 or the string "3" alike into 3, and a null
      // value into 0.
      instance = Convert.ToInt32(properties["Instance"]);
      // ToString turns any stored value into text, so an int 7 becomes "7", but a null value
      // throws NullReferenceException. The cast used for ProfileCode keeps a null as null and
      // throws InvalidCastException for a non-string such as an int.
      identity = properties["Identity"].ToString();
      userCode = properties["UserCode"].ToString();
      profileCode = (string)properties["ProfileCode"];
    }
  }
}
