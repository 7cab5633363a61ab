using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables
{
  /// <summary>
  /// Caches the installed language profiles and the default English record per instance; call Reset
  /// after DB changes so they are reloaded.
  /// </summary>
  [Serializable]
  public class LanguageMethods
  {
    #region Private members

    private List<LanguageRecord> _recs;

    private LanguageRecord _defaultEnglishRec;

    private readonly ICoreState _coreState;

    #endregion
    #region Constructors etc

    public LanguageMethods([NotNull] ICoreState coreState)
    {
      _coreState = coreState;
    }

    #endregion // Constructors etc
    #region Public Properties

    /// <summary>
    /// Built lazily on first read: the user's preferred "en" culture if allowed in the product,
    /// else the product default for "en", else "en-US".
    /// </summary>
    public LanguageRecord DefaultEnglishRec
    {
      get
      {
        if (_defaultEnglishRec == null)
        {
          // If we can find the user's preferred culture for "en", then we use that!
          string defaultEnglishCulture = GetPreferredCulture("en");

          if (string.IsNullOrEmpty(defaultEnglishCulture))  // If it wasn't found, we'll use "en-US".
          {
            defaultEnglishCulture = "en-US";
          }

          _defaultEnglishRec = new LanguageRecord(defaultEnglishCulture);
        }

        return _defaultEnglishRec;
      }
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// Lazily filled from installed translate profiles; duplicate profile codes (case-insensitive)
    /// are added only once.
    /// </summary>
    private IEnumerable<LanguageRecord> Recs
    {
      get
      {
        // _recs is assigned before the loop so the Get calls below see the partly built list and
        // skip duplicates instead of recursing.
        if (_recs == null)
        {
          _recs = new List<LanguageRecord>();

          IEnumerable<JoinedProfileRecord> installedProfileRecs = _coreState.CoreTables.GetInstalledProfileRecs(ApplicationEnum.Language, false, true);

          if (installedProfileRecs != null)
          {
            foreach (JoinedProfileRecord joinedProfileRec in installedProfileRecs)
            {
              string name = joinedProfileRec.Profile.Code;
              LanguageRecord languageRec;
              if (Get(name, out languageRec) == false)
              {
                _recs.Add(new LanguageRecord(name));
              }
            }
          }
        }
        return _recs;
      }
    }


    #endregion
    #region Private methods

    /// <summary>
    /// What culture is preferred for the current user for the given culture prefix? DB users only!
    /// </summary>
    /// <param name="culturePrefix"></param>
    private string GetPreferredCulture([NotNull] string culturePrefix)
    {
      string preferredCulture;
      XactDoc settingDoc;

      // A stored preference that is missing or not allowed in the current product falls back to
      // the product default for the prefix, which may still be null or empty.
      if (_coreState.CoreTables.UserData.Get(_coreState.UserCode, UserDataType.PreferredCulture, culturePrefix, out preferredCulture, out settingDoc) == false)
      {
        preferredCulture = null;
      }
      else if (Language.IsCultureAllowedInProduct(preferredCulture, _coreState.InstanceProduct) == false)
      {
        preferredCulture = null;
      }

      if (preferredCulture == null)
      {
        preferredCulture = Language.GetDefaultCultureForPrefix(culturePrefix, _coreState.InstanceProduct);
      }

      return preferredCulture;
    }

    private bool IsDefaultEnglish(string code)
    {
      // Case-insensitive, so "EN-us" matches "en-US".
      return string.Compare(code, DefaultEnglishRec.Code, StringComparison.InvariantCultureIgnoreCase) == 0;
    }

    #endregion

    /// <summary>
    /// Reset the cached data, so that any DB updates can be seen!
    /// </summary>
    public void Reset()
    {
      _recs = null;
      _defaultEnglishRec = null;
    }

    internal bool RecExists(string code)
    {
      LanguageRecord rec;
      return Get(code, out rec);  // You're really asking if there is a profile record that matches..
    }

    /// <summary>
    /// Linear, case-insensitive search; touching Recs may trigger the first load from the profile
    /// tables.
    /// </summary>
    private bool Get(string code, out LanguageRecord rec)
    {
      foreach (LanguageRecord langRec in Recs)
      {
        if (String.Compare(langRec.Code, code, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
          rec = langRec;
          return true;
        }
      }

      rec = null;
      return false;
    }

    /// <summary>
    /// Validate that the current user has rights to the Current language..
    /// </summary>
    ///<param name="profileLess"></param>
    /// 
    public void ValidateCurrentLanguage(bool profileLess)
    {
      // If the current is "OK", just return..
      // "OK" also means that the app knows (internally) at least one current language!
      if (_coreState.IsLanguageAvailable(Cultures.Current, profileLess))
      {
        return;
      }

      // GetAvailableLanguages never returns an empty list, so index 0 is always present; it is
      // default English when that is available.
      LanguageRecord defaultLangRec = GetAvailableLanguages(profileLess)[0];
      Cultures.CurrentInfo = new CultureInfo(defaultLangRec.Code);
    }

    /// <summary>
    /// Async twin of DefaultEnglishRec; onComplete runs at once when the record is already cached.
    /// </summary>
    private void GetDefaultEnglishRecordAsync(Action onComplete)
    {
      if (_defaultEnglishRec == null)
      {
        // If we can find the user's preferred culture for "en", then we use that!
        GetPreferredCultureAsync("en", delegate(string defaultEnglishCulture)
        {
          if (string.IsNullOrEmpty(defaultEnglishCulture)) // If it wasn't found, we'll use "en-US".
          {
            defaultEnglishCulture = "en-US";
          }

          _defaultEnglishRec = new LanguageRecord(defaultEnglishCulture);
          if (onComplete != null)
          {
            onComplete();
          }
        });
      }
      else
      {
        if (onComplete != null)
        {
          onComplete();
        }
      }
    }

    /// <summary>
    /// What culture is preferred for the current user for the given culture prefix? DB users only!
    /// </summary>
    /// <param name="culturePrefix"></param>
    /// <param name="onComplete"></param>
    private void GetPreferredCultureAsync([NotNull] string culturePrefix, Action<string> onComplete)
    {
      // A null result or a false Result both count as "no preference", so the product default for
      // the prefix is passed on instead.
      _coreState.CoreTables.UserData.GetAsync(_coreState.UserCode, UserDataType.PreferredCulture, culturePrefix, delegate(UserDataObject result)
      {
        string preferredCulture;
        if (result == null || !result.Result)
        {
          preferredCulture = null;
        }
        else
        {
          preferredCulture = result.Description;
          if (Language.IsCultureAllowedInProduct(preferredCulture, _coreState.InstanceProduct) == false)
          {
            preferredCulture = null;
          }
        }

        if (onComplete != null)
        {
          onComplete(preferredCulture ?? Language.GetDefaultCultureForPrefix(culturePrefix, _coreState.InstanceProduct));
        }
      });
    }

    /// <summary>
    /// Get a collection of LanguageRecords that the user is entitled to use
    /// </summary>
    /// <param name="profileLess">Ignore ProfilesToLanguages check when checking if languages are available.</param>
    /// <param name="onComplete"></param>
    public void GetAvailableLanguagesAsync(bool profileLess, Action<List<LanguageRecord>> onComplete)
    {
      // The default English record is set before the delegate runs, so _defaultEnglishRec is not
      // null here.
      GetDefaultEnglishRecordAsync(delegate
      {
        var recs = new List<LanguageRecord>();
        if (_coreState.IsLanguageAvailable(_defaultEnglishRec.Code, profileLess))
        {
          recs.Add(DefaultEnglishRec);
        }

        HandleLanguageRecords(recs, profileLess, onComplete);
      });
    }

    /// <summary>
    /// _recs is set to an empty list before the async load returns, so a caller reaching Recs
    /// meanwhile sees a partial or empty list rather than starting a second load.
    /// </summary>
    private void GetRecsAsync(Action onComplete)
    {
      if (_recs == null)
      {
        _recs = new List<LanguageRecord>();

        _coreState.CoreTables.GetInstalledProfileRecsAsync(ApplicationEnum.Language, false, true, delegate(ObservableCollection<JoinedProfileRecord> recs)
        {
          if (recs != null)
          {
            foreach (JoinedProfileRecord joinedProfileRec in recs)
            {
              string name = joinedProfileRec.Profile.Code;
              LanguageRecord languageRec;
              if (Get(name, out languageRec) == false)
              {
                _recs.Add(new LanguageRecord(name));
              }
            }
          }

          SysAction.RunAction(onComplete);
        });
      }
      else
      {
        SysAction.RunAction(onComplete);
      }
    }

    /// <summary>
    /// Keeps the passed records first, then adds installed languages whose preferred culture is not
    /// default English; unlike the blocking version, an empty result is returned as is.
    /// </summary>
    private void HandleLanguageRecords(List<LanguageRecord> recs, bool profileLess, Action<List<LanguageRecord>> onComplete)
    {
      var recsReturn = new List<LanguageRecord>(recs);
      GetRecsAsync(delegate
      {
        // Create a list of culture prefixes of installed cultures to search for user preferred cultures..
        var cultureCodes = new List<string>();

        foreach (LanguageRecord langRec in Recs)
        {
          string langCode = langRec.Code;
          string cultureCode = CultureItem.GetPrefix(langCode);
          cultureCodes.Add(cultureCode);
        }

        _coreState.CoreTables.UserData.GetMultipleAsync(_coreState.UserCode, UserDataType.PreferredCulture, cultureCodes, delegate(List<UserDataObject> userDataObjects)
        {
          // build a dictionary with key prefix, value culture

          Dictionary<string, string> cultureRecs = new Dictionary<string, string>();

          foreach (UserDataObject userDataObject in userDataObjects)
          {
            string culturePrefix = userDataObject.Code;
            string preferredCulture = userDataObject.Description;
            // Make sure it is not already added, in that case, ignore.
            // Preferred culture for the cultures is same, and it is only added from the GetpreferredCulture
            if (String.IsNullOrEmpty(culturePrefix) == false && String.IsNullOrEmpty(preferredCulture) == false && !cultureRecs.ContainsKey(culturePrefix))
            {
              cultureRecs.Add(culturePrefix, preferredCulture);
            }
          }
          string cultureCodePrefix, preferredCultureCode;
          foreach (LanguageRecord langRec in Recs)
          {
            string langCode = langRec.Code;
            cultureCodePrefix = CultureItem.GetPrefix(langCode);

            if (cultureRecs.TryGetValue(cultureCodePrefix, out preferredCultureCode) == false)
            {
              // no preferred culture found, use the culture of the langrec
              preferredCultureCode = langRec.Code;
            }

            //skip adding en-US/en-GB because its already added in the list
            //moving it to second foreach loop, caused the default en-US and en-GB appear as second and third records in the list
            if (IsDefaultEnglish(preferredCultureCode) == false)
            {
              // custom build? only add cultures allowed for the current product, and not AbsolutePsa (for now)
              if (_coreState.InstanceProduct != BuildProductEnum.AbsolutePsa && _coreState.IsLanguageAvailable(preferredCultureCode, profileLess))
              {
                recsReturn.Add(langRec);
              }

              // default build? add all cultures
              if (_coreState.InstanceProduct == BuildProductEnum.AbsolutePsa)
              {
                recsReturn.Add(langRec);
              }
            }
          }

          if (onComplete != null)
          {
            onComplete(recsReturn);
          }
        });
      });
    }

    /// <summary>
    /// Get a collection of LanguageRecords that the user is entitled to use
    /// </summary>
    /// <param name="profileLess"> </param>
    [NotNull]
    public List<LanguageRecord> GetAvailableLanguages(bool profileLess)
    {
      return GetAvailableLanguages(true, profileLess);
    }

    /// <summary>
    /// Get a collection of LanguageRecords that the user is entitled to use
    /// </summary>
    [NotNull]
    public List<LanguageRecord> GetAvailableLanguages(bool includeDefaultEnglish, bool profileLess)
    {
      var recsReturn = new List<LanguageRecord>();

      // add default English first if desired
      if (includeDefaultEnglish && _coreState.IsLanguageAvailable(DefaultEnglishRec.Code, profileLess))
      {
        recsReturn.Add(DefaultEnglishRec);
      }

      // get all available cultures from the installed profiles and the user's preferred cultures for these cultures
      foreach (LanguageRecord langRec in Recs)
      {
        string preferredCulture = null;
        string langCode = langRec.Code;
        string culturePrefix = CultureItem.GetPrefix(langCode);
        if (culturePrefix != null)
        {
          preferredCulture = GetPreferredCulture(culturePrefix);
        }
        // A profile code with no prefix, or with no preferred culture found, is checked under its
        // own code.
        preferredCulture = preferredCulture ?? langCode;

        // skip the default English, it is already added above
        if (IsDefaultEnglish(preferredCulture) == false && _coreState.IsLanguageAvailable(preferredCulture, profileLess))
        {
          recsReturn.Add(langRec);
        }
      }

      if (recsReturn.Count == 0) // Then something is REALLY wrong!
      {
        recsReturn.Add(DefaultEnglishRec);
      }

      return recsReturn;
    }

    /// <summary>
    /// All UI languages available for the current build of the app.
    /// Note: ignores the custom available languages
    /// </summary>
    [NotNull]
    public List<LanguageRecord> GetUILanguages()
    {
      bool isGlobal = _coreState.IsGlobalVersion;
      List<LanguageRecord> languages;
      Func<AvailableEnum, bool> isAvailable = _coreState.IsAvailable;
      if (isGlobal)
      {
        // Arabic-capable builds list every specific culture allowed in the product instead of the
        // fixed English/Dutch set.
        bool arSupported = BuildType.Product == BuildProductEnum.PsaLinkTimeAr || BuildType.InstanceType == InstanceType.CloudLinkPSA;
        if (arSupported)
        {
          Dictionary<string, CultureItem> cultureItems = Language.GetSpecificCulturesAllowedInProduct(true);
          languages = new List<LanguageRecord>(cultureItems.Select(allowedCulture => new LanguageRecord(allowedCulture.Key)));
        }
        else
        {
          languages = new List<LanguageRecord> {new LanguageRecord("en-GB")};

          if (isAvailable(AvailableEnum.LangAvailableNlNL))
          {
            languages.Add(new LanguageRecord("nl-NL"));
          }
        }
      }
      else
      {
        languages = new List<LanguageRecord> {new LanguageRecord("en-US")};

        if (isAvailable(AvailableEnum.LangAvailableEsMX))
        {
          languages.Add(new LanguageRecord("es-MX"));
        }

        if (isAvailable(AvailableEnum.LangAvailableFrCA))
        {
          languages.Add(new LanguageRecord("fr-CA"));
        }
      }

      // sort for the UI
      languages.Sort(
        delegate(LanguageRecord lang1, LanguageRecord lang2)
        {
          string x, y;
          if (isGlobal)
          {
            // Global builds sort by the CultureInfo native name, others by the record's own
            // NativeName, matching the labels shown in GetReportLanguages.
            x = lang1.CultureInfo.NativeName;
            y = lang2.CultureInfo.NativeName;
          }
          else
          {
            x = lang1.NativeName;
            y = lang2.NativeName;
          }
          return String.Compare(x, y, StringComparison.OrdinalIgnoreCase);
        });

      return languages;
    }

    /// <summary>
    /// All languages currently available in UI which can be used for reports.
    /// the name of a report is depends on the language of the GUI.
    /// </summary>
    [NotNull]
    public ObservableCollection<ReportLanguageRecord> GetReportLanguages()
    {
      List<LanguageRecord> languages = GetUILanguages();
      bool isGlobal = _coreState.IsGlobalVersion;
      var reportLanguages = new ObservableCollection<ReportLanguageRecord>();
      foreach (LanguageRecord lang in languages)
      {
        reportLanguages.Add(new ReportLanguageRecord(isGlobal ? lang.CultureInfo.NativeName : lang.NativeName, lang.Code));
      }

      return reportLanguages;
    }

    public string GetCurrentLanguageName()
    {
      if (IsDefaultEnglish(Cultures.Current))
      {
        return DefaultEnglishRec.CultureInfo.DisplayName;
      }

      LanguageRecord rec;
      if (Get(Cultures.Current, out rec))
      {
        return rec.CultureInfo.DisplayName;
      }

      // A current culture with no installed profile still gets a display name from a fresh record.
      return new LanguageRecord(Cultures.Current).CultureInfo.DisplayName;
    }
  }
}
