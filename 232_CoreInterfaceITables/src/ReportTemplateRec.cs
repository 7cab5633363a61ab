/*
 * Describes which profiles and company types a report template applies to. The profile list is
 * read as an allow-list, or as a deny-list when Excludes is set, and company types keep a matching
 * flag of their own. Both lists round-trip through comma-delimited strings wrapped in outer
 * delimiters. Setting Name also renames the attached document record.
 */
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables
{
  public class ReportTemplateRec
  {
    [NotNull]
    public const string COLUMN_NAME = "name";

    [NotNull]
    public const char PROFILE_DELIMITER = ',';

    #region Public Properties

    private string _name = "";

    public string Name
    {
      get { return _name; }
      set
      {
        _name = value;
        // Skipped when DocRec has been set to null, leaving the name stored only here.
        if (_docRec != null)
        {
          _docRec.Name = _name;
        }
      }
    }

    public bool Excludes
    {
      get { return _excludes; }
      set { _excludes = value; }
    }

    [NotNull]
    public string GetProfilesString()
    {
      // A list giving "A,B" becomes ",A,B,".
      return string.Format("{0}{1}{0}", PROFILE_DELIMITER, _profiles.GetCommaDelimitedList());
    }

    [NotNull]
    public void SetProfilesString([NotNull] string text)
    {
      // Clearing makes this a replace rather than an append; trimming strips the outer delimiters,
      // so ",A,B," refills from "A,B".
      _profiles.Clear();
      _profiles.FillFromCommaDelimitedList(text.Trim(PROFILE_DELIMITER));
    }

    [NotNull]
    private KeyList _profiles = new KeyList();

    [NotNull]
    public KeyList Profiles
    {
      get { return _profiles; }
      set { _profiles = value; }
    }

    public bool CompanyTypeExcludes
    {
      get { return _companyTypeExcludes; }
      set { _companyTypeExcludes = value; }
    }

    [NotNull]
    public string GetCompanyTypesString()
    {
      return string.Format("{0}{1}{0}", PROFILE_DELIMITER, _companyTypes.GetCommaDelimitedList());
    }

    [NotNull]
    public void SetCompanyTypesString([NotNull] string text)
    {
      _companyTypes.Clear();
      // Same clear, trim and refill rule, applied to company types.
      _companyTypes.FillFromCommaDelimitedList(text.Trim(PROFILE_DELIMITER));
    }

    [NotNull]
    private KeyList _companyTypes = new KeyList();

    [NotNull]
    public KeyList CompanyTypes
    {
      get { return _companyTypes; }
      set { _companyTypes = value; }
    }

    private ReportTemplateDocRec _docRec = new ReportTemplateDocRec();

    public ReportTemplateDocRec DocRec
    {
      get { return _docRec; }
      set { _docRec = value; }
    }

    #endregion

    #region Public Functions

    public bool ProfileIncluded(string profile)
    {
      // With Excludes off, listed profiles are included; with it on, listed profiles are the
      // excluded ones.
      if (!_excludes)
      {
        return _profiles.Contains(profile);
      }

      return !_profiles.Contains(profile);
    }

    public void IncludeProfile(string profile)
    {
      // Including adds to an allow-list or removes from a deny-list; ExcludeProfile does the
      // reverse.
      if (!_excludes)
      {
        _profiles.AddIfNotExists(profile);
      }
      else
      {
        _profiles.Remove(profile);
      }
    }

    public void ExcludeProfile(string profile)
    {
      if (!_excludes)
      {
        _profiles.Remove(profile);
      }
      else
      {
        _profiles.AddIfNotExists(profile);
      }
    }

    #endregion

    private bool _excludes;
    private bool _companyTypeExcludes;
  }
}
