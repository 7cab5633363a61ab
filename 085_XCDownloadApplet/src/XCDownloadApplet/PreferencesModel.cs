/*
 * Exposes download and search options held in an Xm8State as properties, and loads or saves them
 * through its CoreTables. System-wide options (XCOptions) are stored in InstanceData under
 * XactContentsOptions. Per-user search options (XCSearchOptions) are stored in UserData under the
 * current user's code. That code is found by matching the registry value LAST_LOGIN against the
 * user table, then cached. Each load copies a stored document into the live options object and
 * returns false when nothing is stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace XCDownloadApplet {
  public class PreferencesModel {
    [CanBeNull]
    private readonly Xm8State _xm8State;
    private string _userCode;

    /// <summary>
    /// Both null checks are needed because every load and save goes through CoreTables.
    /// </summary>
    public PreferencesModel([NotNull] Xm8State xm8State) {
      if (null == xm8State || null == xm8State.CoreTables) {
        throw new ArgumentException("xm8State and xm8State.CoreTables cannot be Null");
      }
      _xm8State = xm8State;
    }

    public bool DownloadLocalDB {
      get { return _xm8State.XCOptions.DownloadLocalXCMIL; }
      set { _xm8State.XCOptions.DownloadLocalXCMIL = value; }
    }

    [NotNull]
    public CountryType[] DownloadCountries {
      get { return _xm8State.XCOptions.DownloadCountries; }
      set { _xm8State.XCOptions.DownloadCountries = value; }
    }

    [NotNull]
    public string UserCode {
      get {
        // Only a non-empty code counts as cached, so after an unsuccessful lookup each later read
        // repeats the user-table and registry search.
        if (!string.IsNullOrEmpty(_userCode)) {
          return _userCode;
        }

        List<UserRecord> users;
        _xm8State.CoreTables.User.GetRecs(out users);
        if (users.Count > 0) {
          // The stored login is compared case-insensitively with the invariant culture, so "ABC"
          // matches a record whose XidLogin is "abc". The first matching record wins.
          string lastLogin = Core.Sys.Registry.GetRegistryValue("", "LAST_LOGIN");
          if (!string.IsNullOrEmpty(lastLogin)) {
            foreach (UserRecord curr in users) {
              if (null != curr &&
                  0 == string.Compare(lastLogin, curr.XidLogin, CultureInfo.InvariantCulture,
                                      CompareOptions.IgnoreCase)) {
                _userCode = curr.Code;
                return _userCode;
              }
            }
          }
        }
        // This result covers three cases: an empty user table, a missing LAST_LOGIN, or no
        // matching login.
        return _userCode = string.Empty;
      }
    }

    public bool UseLocalAlways {
      get { return _xm8State.XCSearchOptions.UseLocalXCMIL; }
      set { _xm8State.XCSearchOptions.UseLocalXCMIL = value; }
    }

    public bool LoadSystemPreferences() {
      XactDoc xdoc;
      // When nothing is stored, or the stored document is null, the current XCOptions are left
      // untouched.
      if (_xm8State.CoreTables.InstanceData.Get(InstanceDataType.XactContentsOptions, out xdoc) && null != xdoc) {
        _xm8State.XCOptions.CloneReferenceFrom(xdoc);
        return true;
      }
      return false;
    }

    public bool SaveSystemPreferences() {
      return _xm8State.CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.XactContentsOptions,
                                                           _xm8State.XCOptions);
    }

    public bool LoadUserPreferences() {
      XactDoc xdoc;
      // UserCode may be an empty string here, which then serves as the key.
      if (_xm8State.CoreTables.UserData.Get(UserCode, UserDataType.XactContentsSearchOptions, out xdoc) && null != xdoc) {
        _xm8State.XCSearchOptions.CloneReferenceFrom(xdoc);
        return true;
      }
      return false;
    }
    
    public bool SaveUserPreferences() {
      return _xm8State.CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.XactContentsSearchOptions,
                                                       _xm8State.XCSearchOptions);
    }
  }
}
