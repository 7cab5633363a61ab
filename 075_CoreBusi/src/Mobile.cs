/*
 * Keeps a remote service in step with the local installation by sending a license count and the
 * list of installed suite IDs, each only when it differs from the value last recorded locally.
 * UpdateLicensesAndSuiteIDs unpacks an UpdateLicensesAndSuiteArgs and runs the license step and
 * then the suite step, and each step is gated by its own flag. Both steps ask a V1 stub for the
 * server time, encrypt it with GetXSAuth into an authentication string and make their call. Each
 * records the new value locally only on success. The URL helpers build the service address from
 * the configured mobile URL and a host-dependent alias.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Data;
using Core.Interface;
using Core.Interface.ITables;
using Core.Sys;
using MobileService;
#endregion

namespace Core.Busi
{
#region UpdateLicensesAndSuiteArgs
/// <summary>
/// Carries the inputs of one update run. KeyCode, NumLicenses and CoreTables are fixed at
/// construction, while the two flags stay writable.
/// </summary>
public class UpdateLicensesAndSuiteArgs
{
  [NotNull]
  public readonly string KeyCode;
  [NotNull]
  public readonly int NumLicenses;
  public bool UpdateLicenses;
  public bool UpdateSuiteIDs;
  [NotNull]
  public readonly ICoreTables CoreTables;

  public UpdateLicensesAndSuiteArgs([NotNull] string keyCode, bool updateSuiteIDs, bool updateLicenses, int numLicenses, [NotNull] ICoreTables coreTables)
  {
    KeyCode=keyCode;
    UpdateSuiteIDs=updateSuiteIDs;
    UpdateLicenses=updateLicenses;
    NumLicenses=numLicenses;
    CoreTables=coreTables;
  }
}
#endregion:UpdateLicensesAndSuiteArgs

#region Mobile
public class Mobile
{
  #region Private Members
  private const string ALIAS = "express";
  private const string BETA_ALIAS = "xo";
  private const string WEB_SERVICE = "ws/V1.svc";
  #endregion

  #region GetAlias
  /// <summary>
  /// A host that contains "beta" as a case-sensitive substring gets the beta alias. For example,
  /// "beta.host" gives "xo", and any other host gives "express".
  /// </summary>
  [NotNull]
  public static string GetAlias([NotNull] string host)
  { 
    if (!host.Contains("beta"))
      return ALIAS;

    return BETA_ALIAS;
  }
  #endregion:GetAlias

  #region Update Licenses and SuiteIDs
  #region UpdateLicensesAndSuiteIDs
  /// <summary>
  /// A null argument, or an argument of any other type, makes this a no-op.
  /// </summary>
  public static void UpdateLicensesAndSuiteIDs(Object arg)
  { 
    UpdateLicensesAndSuiteArgs data = arg as UpdateLicensesAndSuiteArgs;
    if (data == null)
      return;

    SetAltaBexLicenseCount(data);
    SetAltaBexSuiteIds(data);
  }
  #endregion:UpdateLicensesAndSuiteIDs

  #region SetAltaBexLicenseCount
  private static void SetAltaBexLicenseCount([NotNull] UpdateLicensesAndSuiteArgs args)
  { 
    if (!args.UpdateLicenses)    // Flag to hold off getting the count if there are no changes
      return ;
    
    string lastSentCount;
    // The last count that was sent successfully is cached in xcentral.ini. The exists flag later
    // tells AddOrUpdate whether to add the entry or update it.
    bool exists = args.CoreTables.IniFile.Get("xcentral.ini", "User", "Last AltaBex License Count", out lastSentCount);
    int lastCount;
    // Example: if the ini holds "12" and NumLicenses is 12, nothing is sent. A missing or
    // non-numeric entry always leads to a send.
    if (exists && int.TryParse(lastSentCount, out lastCount) && lastCount == args.NumLicenses)
      return ;

    bool success = true;
    
    // On an OnlineServer build no call is made, but success stays true, so the new count is still
    // written to the ini.
    if (BuildType.Online != BuildOnlineEnum.OnlineServer)
    {
      try
      {
        V1 stub = V1.CreateInstance();
        
        // The authentication string is the encrypted server time, so each call first asks the stub
        // for that time.
        var authenticationName = GetXSAuth(GetXSServerTime(stub));
        var response = stub.SetLicenseQty(authenticationName, args.NumLicenses, true, args.KeyCode, GetProductType(), true);

        success = response.Status;
      }
      catch (Exception exc)
      {
        Log.WriteLog(LogLevel.Error, string.Format("SetAltaBexLicenseCount exception '{0}'", exc.Message));
        success = false;
      }
    }

    // Only a successful send updates the cache, so a failed send is tried again on the next run
    // with the same count.
    if (success)
      args.CoreTables.IniFile.AddOrUpdate(exists, "xcentral.ini", "User", "Last AltaBex License Count", args.NumLicenses.ToString());
  }

  /// <summary>
  /// Any exception, including one raised while creating the stub, becomes a LicenseResponse whose
  /// Status is false instead of propagating.
  /// </summary>
  public static LicenseResponse GetAltaBexUsedLicenseCount(string keycode)
  {
    LicenseResponse obj;
    try
    {
      V1 stub = V1.CreateInstance();

      var authenticationName = GetXSAuth(GetXSServerTime(stub));
      obj = stub.GetLicenseQtyUsed(authenticationName, keycode, GetProductType(), true);
    }
    catch
    {
      obj = new LicenseResponse();
      obj.Status = false;
      return obj;
    } 
    return obj;
  }

  #endregion SetAltaBexLicenseCount
  #endregion:Update Licenses and SuiteIDs

  #region SuiteIds
  public static XSUtilsProductType GetProductType()
  {
    return XSUtilsProductType.AltaBexiOS;
  }

  #region SetAltaBexSuiteIds
  public static void SetAltaBexSuiteIds([NotNull] UpdateLicensesAndSuiteArgs args)
  {
    if (!args.UpdateSuiteIDs)    // Flag to hold off syncing suite Ids if there are no changes
      return;

    TextDoc newDoc;
    bool exists;
    SysSortedList<int> ids;
    // Besides the change test, this call returns whether a stored list exists, the current IDs and
    // the text to store later.
    if (!HaveSuiteIdsChanged(args.CoreTables, null, out exists, out ids, out newDoc))
      return;
    
    bool success = true;
    
    if (BuildType.Online != BuildOnlineEnum.OnlineServer)
    {
      try
      {
        List<int> vals = new List<int>(ids.ToArray());
        V1 stub = V1.CreateInstance();
        string authName = GetXSAuth(GetXSServerTime(stub));
        Response resp = stub.SetSuiteIds(authName, vals.ToArray(), args.KeyCode, GetProductType(), true);
        success = resp.Status;
      }
      catch
      {
        success = false;
      }
    }

    // The stored text changes only after success, so a failed send is repeated on a later run
    // while UpdateSuiteIDs is set.
    if (success)
      args.CoreTables.Shared.SharedInstanceData.AddOrUpdate(exists, SharedInstanceDataType.AltaBexSuiteIDs, newDoc);
  }
  #endregion SetAltaBexSuiteIds

  #endregion SuiteIds

  #region Urls
  #region AltaBexManagementUrl
  public static string GetXSManagementUrl()
  {
    // Keeps the scheme and host of the web-service URL but replaces the whole path with just the
    // alias.
    var builder = new UriBuilder(GetWebServiceUrl());
    builder.Path = GetAlias(builder.Host);

    return builder.Uri.ToString();
  }
  #endregion AltaBexManagementUrl

  #region GetRegistrationInstructionsUrl

  public static string GetRegistrationInstructionsUrl()
  {
    return "http://www.vendor.example/solutions/claims-estimating/professional/mobile-getting-started";
  }
  #endregion

  #region GetWebServiceUrl
  public static string GetWebServiceUrl()
  { 
    var builder = new UriBuilder(Urls.GetUrl(null, UrlEnum.MobileURL));
    // Example: for a host without "beta", the path is "express" combined with "ws/V1.svc".
    builder.Path = Path.Combine(GetAlias(builder.Host), WEB_SERVICE);

    return builder.Uri.ToString();
  }
  #endregion:GetWebServiceUrl

  #region GetWebServicePath
  public static string GetWebServicePath()
  {
    return new Uri(GetWebServiceUrl()).GetComponents(UriComponents.Path, UriFormat.Unescaped);
  }
  #endregion:GetWebServicePath
  #endregion

  #region Authentication
    #region GetXSAuth
    /// <summary>
    /// Encrypts the UTF-8 bytes of the date string with AESImplementation and returns the resulting
    /// bytes as Base64.
    /// </summary>
    public static string GetXSAuth(string date)
    {
      AESImplementation aesImplementation = new AESImplementation();

      //We're going to use some memory to store the conversion
      MemoryStream outputMemory = new MemoryStream();
      aesImplementation.Encrypt(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(date)), outputMemory);

      //We need to change the memory stream to base 64 format for a transfer
      return Convert.ToBase64String(outputMemory.ToArray());
    }
    #endregion:GetXSAuth

    #region GetServerTime
    /// <summary>
    /// Returns the stub's current-time string, or null if the stub is null or the call throws.
    /// </summary>
    public static string GetXSServerTime(V1 stub)
    {
      try
      {
        if (stub != null)
          return stub.GetCurrentTime();
      }
      catch
      {
      }
      return null;
    }
    #endregion:GetServerTime
  #endregion

  #region CheckSuitesUpdate
  /// <summary>
  /// Returns true when the comma-joined current IDs differ from the stored text. When no entry is
  /// stored, the comparison uses the Text of a fresh TextDoc.
  /// </summary>
  public static bool HaveSuiteIdsChanged([NotNull] ICoreTables coreTables, [CanBeNull] string deviceId, out bool exists, [NotNull] out SysSortedList<int> ids, out TextDoc newDoc)
  { 
    TextDoc oldDoc = new TextDoc();
    XactDoc doc;
    string oldValue;
    exists = coreTables.Shared.SharedInstanceData.Get(SharedInstanceDataType.AltaBexSuiteIDs, deviceId, out oldValue, out doc);
    if (exists) 
      oldDoc.CloneReferenceFrom(doc);

    ids = GetInstalledSuiteIDs(coreTables);
    StringBuilder str = new StringBuilder();
    foreach (int nUniqueID in ids)
    {
      // Each ID is followed by a comma, so IDs 3 and 7 give "3,7,", and an empty list gives an
      // empty string.
      str.AppendFormat("{0},", nUniqueID);
    }

    newDoc = new TextDoc { Text = str.ToString() };

    if (newDoc.Text != oldDoc.Text)
      return true;

    return false;
  }

  [NotNull]
  private static SysSortedList<int> GetInstalledSuiteIDs([NotNull] ICoreTables coreTables)
  {
    SysSortedList<int> ids = new SysSortedList<int>();
    var recs = coreTables.InstalledProfile.Get(null, -1);
    foreach (InstalledProfileRecord rec in recs)
    {
      //Get the latest versions since you can have legacy clemnets with a current price list
      if (rec.Version == VersionData.CurrentVersionStoredValue && rec.IsCurrent && rec.IsValid(true))
        ids.AddIfNotExists(rec.ID);
    }
    // This second pass over the same records adds the current, valid ones whose version differs
    // from the current stored version.
    foreach (InstalledProfileRecord rec in recs)
    {
      //Then the legacy clients with their own legacy versions
      if (rec.Version != VersionData.CurrentVersionStoredValue && rec.IsCurrent && rec.IsValid(true))
      { 
        ids.AddIfNotExists(rec.ID);
      }
    }
    return ids;
  }
  #endregion
}
#endregion:Mobile
}
