/*
 * Holds UploadReportsDoc profiles under the UPLOADS tag and builds the report list for a company
 * type and a profile code. Get looks for the profile named "default" and a matching specific
 * profile; once it has both it merges them, and otherwise it returns the default alone.
 * MergeReports edits new UploadReportsDoc objects filled by CloneReferenceFrom. It first removes
 * default entries that the profile marks for removal, then adds or replaces entries with the
 * profile's other reports.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data
{
  public class UploadsDoc : XactDocContainer<UploadReportsDoc>
  {
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UPLOADS");

    #region structors

    public UploadsDoc() : base(TAG_NAME)
    {
    }

    public UploadsDoc([NotNull] UploadsDoc peer) : base(peer)
    {
    }

    public UploadsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    #endregion

    #region implementation

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    #endregion

    #region services

    public UploadReportsDoc Get(CompanyTypeEnum companyType, [NotNull] string profileCode, bool xactContentsOnline)
    {
      // A staff profile is code "2T" with a FriendsAndFamily company; a specific profile matches
      // only when both its Staff and XactContentsOnline flags equal these inputs.
      bool isStaffProfile = (profileCode == "2T") && (companyType == CompanyTypeEnum.FriendsAndFamily);

      UploadReportsDoc defaultProfileDoc = null;
      UploadReportsDoc specificProfileDoc = null;
      UploadReportsDoc rptsDoc;
      if (GetFirst(out rptsDoc))
      {
        // In a do-while, continue jumps to the GetNext condition and skips the merge check. The
        // check runs after each accepted entry, so the merge happens as soon as both kinds are
        // seen, in either order. Matching specific profiles seen before the default overwrite one
        // another, so the last one wins.
        do
        {
          if (rptsDoc.Profile == "default")
          {
            defaultProfileDoc = rptsDoc;
          }
          else
          {
            // Contains is a substring test: any Profile whose text includes profileCode anywhere
            // passes this step.
            if (!rptsDoc.Profile.Contains(profileCode))
            {
              continue;
            }
            if ((isStaffProfile != rptsDoc.Staff) || (xactContentsOnline != rptsDoc.XactContentsOnline))
            {
              continue;
            }
            specificProfileDoc = rptsDoc;
          }
          if ((defaultProfileDoc != null) && (specificProfileDoc != null))
          {
            return MergeReports(defaultProfileDoc, specificProfileDoc);
          }
        }
        while (GetNext(ref rptsDoc));
      }
      // Reached when the two kinds were never both found; this is null when there is no "default"
      // entry, even if a specific profile matched.
      return defaultProfileDoc;
    }

    /// <summary>
    /// Removes every entry whose ReportType, FormatType and EstType all match srcRptDoc, scanning
    /// from the last entry back to the first.
    /// </summary>
    private static void RemoveReportReports([NotNull] UploadReportsDoc defaultRptsDoc, [NotNull] UploadReportDoc srcRptDoc)
    {
      UploadReportDoc rptDoc;
      if (defaultRptsDoc.GetLast(out rptDoc))
      {
        do
        {
          if (rptDoc.ReportType == srcRptDoc.ReportType
            && rptDoc.FormatType == srcRptDoc.FormatType
            && rptDoc.EstType == srcRptDoc.EstType)
          {
            defaultRptsDoc.Remove(rptDoc);
          }
        }
        while (defaultRptsDoc.GetPrev(ref rptDoc));
      }
    }

    /// <summary>
    /// Broader than RemoveReportReports: it matches on FormatType and EstType only, so entries of
    /// every report type with that format are removed.
    /// </summary>
    private static void RemoveFormatReports([NotNull] UploadReportsDoc defaultRptsDoc, [NotNull] UploadReportDoc srcRptDoc)
    {
      UploadReportDoc rptDoc;
      if (defaultRptsDoc.GetLast(out rptDoc))
      {
        do
        {
          if (rptDoc.FormatType == srcRptDoc.FormatType && rptDoc.EstType == srcRptDoc.EstType)
          {
            defaultRptsDoc.Remove(rptDoc);
          }
        }
        while (defaultRptsDoc.GetPrev(ref rptDoc));
      }
    }

    /// <summary>
    /// An entry with both flags set runs both removals, format removal first.
    /// </summary>
    private static void ProcessRemoveReports([NotNull] UploadReportsDoc defaultReportsDoc, [NotNull] UploadReportsDoc profileRptsDoc)
    {
      UploadReportDoc rptDoc;
      if (profileRptsDoc.GetFirst(out rptDoc))
      {
        do
        {
          if (rptDoc.FormatRemove)
          {
            RemoveFormatReports(defaultReportsDoc, rptDoc);
          }
          if (rptDoc.ReportRemove)
          {
            RemoveReportReports(defaultReportsDoc, rptDoc);
          }
        }
        while (profileRptsDoc.GetNext(ref rptDoc));
      }
    }

    /// <summary>
    /// Removes at most one match, the last one found when scanning backwards, then appends a new
    /// UploadReportDoc built from newRptDoc, so a replaced report moves to the end. An "OTH" PDF
    /// report never matches, so each one is appended beside existing ones instead of replacing
    /// them.
    /// </summary>
    private static void AddUpdateReports([NotNull] UploadReportsDoc defaultRptsDoc, [NotNull] UploadReportDoc newRptDoc)
    {
      UploadReportDoc rptDoc;

      // An empty merged list has nothing to replace; the copy is still added below.
      if (defaultRptsDoc.GetLast(out rptDoc))
      {
        do
        {
          if (rptDoc.FormatType == newRptDoc.FormatType 
            && rptDoc.ReportType == newRptDoc.ReportType
            && !IsOtherPdfReport(newRptDoc)
            && rptDoc.EstType == newRptDoc.EstType)
          {
            defaultRptsDoc.Remove(rptDoc);
            break;
          }
        }
        while (defaultRptsDoc.GetPrev(ref rptDoc));
      }

      UploadReportDoc ins = new UploadReportDoc(newRptDoc);
      defaultRptsDoc.Add(ins);
    }

    private static bool IsOtherPdfReport([NotNull] UploadReportDoc rptDoc)
    {
      return (rptDoc.ReportType == "OTH") && (rptDoc.FormatType == UploadReportFormat.PDF); 
    }

    /// <summary>
    /// Entries carrying either removal flag act only in ProcessRemoveReports and are never added.
    /// </summary>
    private static void AddUpdateReports([NotNull] UploadReportsDoc defaultRptsDoc, [NotNull] UploadReportsDoc profileRptsDoc)
    {
      UploadReportDoc rptDoc;
      if (profileRptsDoc.GetFirst(out rptDoc))
      {
        do
        {
          if (!rptDoc.FormatRemove && !rptDoc.ReportRemove)
          {
            AddUpdateReports(defaultRptsDoc, rptDoc);
          }
        }
        while (profileRptsDoc.GetNext(ref rptDoc));
      }
    }

    private static UploadReportsDoc MergeReports([NotNull] UploadReportsDoc defaultReportsDoc, [NotNull] UploadReportsDoc profileReportsDoc)
    {
      UploadReportsDoc mergedRptsDoc = new UploadReportsDoc();
      mergedRptsDoc.CloneReferenceFrom(defaultReportsDoc);

      UploadReportsDoc profileRptsDoc = new UploadReportsDoc();
      profileRptsDoc.CloneReferenceFrom(profileReportsDoc);

      // Removals must run before additions; in the other order, a format removal could delete
      // reports the profile has just added.
      ProcessRemoveReports(mergedRptsDoc, profileRptsDoc);
      AddUpdateReports(mergedRptsDoc, profileRptsDoc);

      // Only Profile and Staff are taken from the profile; other attributes, such as
      // XactContentsOnline, stay as copied from the default.
      mergedRptsDoc.Profile = profileRptsDoc.Profile;
      mergedRptsDoc.Staff = profileRptsDoc.Staff;
      return mergedRptsDoc;
    }

    #endregion
  }
}
