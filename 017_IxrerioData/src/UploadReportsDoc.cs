/*
 * Describes which reports to produce for an upload under a given profile. UploadReportsDoc is a
 * container of UploadReportDoc entries, each carrying a name, report type code, format, estimate
 * type, description and two remove flags. Nearly every query goes through Exists, which scans the
 * entries in container order and returns the first match. It treats an empty name or report code
 * as matching anything, while format and estimate type must always match exactly. The Run members
 * are fixed presets of Exists. Desc runs a stricter scan of its own, and GetOtherPdfReports
 * collects every match rather than stopping at the first.
 */
using System.Collections.Generic;

using Core.Sys;
using Core.Data;

namespace Ixrerio.Data
{
    public class UploadReportsDoc : XactDocContainer<UploadReportDoc>
	{
		internal static readonly XMLTag TAG_NAME             = XMLTagStrings.GetTag("UPLOAD_REPORTS");
		internal static readonly XMLTag ATTR_PROFILE_CODE    = XMLTagStrings.GetTag("profile");
		internal static readonly XMLTag ATTR_STAFF           = XMLTagStrings.GetTag("staff");
		internal static readonly XMLTag ATTR_XCO             = XMLTagStrings.GetTag("xco");

        /// <summary>
        /// Report type codes are compared with == against UploadReportDoc.ReportType, so a match
        /// needs the exact, case-sensitive string.
        /// </summary>
        public const string REPORT_TYPE_DATA_XML               = "DAT";
        public const string REPORT_TYPE_AUDIT                  = "AUD";
        public const string REPORT_TYPE_VARIATION              = "VAR";
        public const string REPORT_TYPE_ROUGH_DRAFT            = "RGH";
        public const string REPORT_TYPE_FINAL_DRAFT            = "FIN";
        public const string REPORT_TYPE_RCAT                   = "RCT";
        public const string REPORT_TYPE_XACT_AUDIT             = "XAD";
        public const string REPORT_TYPE_PHOTOS                 = "PHO";
        public const string REPORT_TYPE_CONTENTS               = "CTS";
        public const string REPORT_TYPE_ROOF_EVAL_EXT          = "VIE";
        public const string REPORT_TYPE_MODIFIED_ITEMS         = "MDI";
        public const string REPORT_TYPE_LABOR_MATERIAL         = "LMR";
        public const string REPORT_TYPE_STATEMENT_OF_LOSS      = "STL";
        public const string REPORT_TYPE_GENERAL_LOSS           = "GLS";
        public const string REPORT_TYPE_COST_COMPARISON_REPORT = "CCR";
        public const string REPORT_TYPE_SUPP_PAYMENT_DETAILS   = "SUP";
        public const string REPORT_TYPE_INSURED                = "INS";
        public const string REPORT_TYPE_SAMPLE_ESTIMATE        = "SER";
        public const string REPORT_TYPE_NOTES                  = "NOT";
        public const string REPORT_TYPE_INTERNAL_TAM           = "TAM";
        public const string REPORT_TYPE_SCOPE                  = "SCP";
        public const string REPORT_TYPE_LOSS_RECAP             = "LOS";
        public const string REPORT_TYPE_UNDERWRITE_CHECKLIST   = "UWC";
        public const string REPORT_TYPE_PAYMENT_TRACKER_WORKSHEET = "PTW";
        public const string REPORT_TYPE_PAYMENT_TRACKER_SUMMARY   = "PTP";
        public const string REPORT_TYPE_PAYMENT_TRACKER_DETAIL    = "PTD";
        public const string REPORT_TYPE_PAYMENT_TRACKER_HISTORY_OF_DEFFERED_PAYMENTS = "HDP";
        public const string REPORT_TYPE_PAYMENT_TRACKER_ESTIMATED_AMOUNTS_REMAINING  = "EAR";
        public const string REPORT_TYPE_CONTENTS_AGE           = "CTA";
        public const string REPORT_TYPE_CONTENTS_DETAIL        = "CTD";
        public const string REPORT_TYPE_SKETCH_PDF             = "PDF";
        public const string REPORT_TYPE_SKETCH_VRML            = "VRML";
        public const string REPORT_TYPE_OTHER                  = "OTH";
        public const string REPORT_TYPE_QRT                    = "QRT";
        public const string REPORT_TYPE_CUSTOMER_EXPORT_XML    = "XML";
        public const string REPORT_TYPE_CHANGE                 = "CHG"; 
        

		public UploadReportsDoc() : base(TAG_NAME)
		{
		}

		public UploadReportsDoc([NotNull] UploadReportsDoc peer) : base(peer)
		{
		}

		public UploadReportsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Profile, Staff and XactContentsOnline are stored attributes. Within this class, only
		/// Profile is read, by RunEstSFRoughDraftXML and GetKey.
		/// </summary>
		public string Profile
		{
			get { return ReadString(ATTR_PROFILE_CODE); }
			set { Write(ATTR_PROFILE_CODE, value); }
		}

        public bool Staff
        {
            get { return ReadBool(ATTR_STAFF); }
            set { Write(ATTR_STAFF, value); }
        }

        public bool XactContentsOnline
        {
            get { return ReadBool(ATTR_XCO); }
            set { Write(ATTR_XCO, value); }
        }

        public override string GetKey()
        {
            return Profile;
        }

        /// <summary>
        /// Passes an empty name and report, so any Audit-format Estimate entry counts, whatever its
        /// report code.
        /// </summary>
        public bool RunEstAudit
        {
            get
            {
                string name, desc;
                return Exists("", "", UploadReportFormat.Audit, UploadEstType.Estimate, out name, out desc);
            }
        }

        public bool RunEstXML
        {
            get
            {
                string name, desc;
                return Exists("", "", UploadReportFormat.XML, UploadEstType.Estimate, out name, out desc);
            }
        }

        /// <summary>
        /// Only the report code narrows the search here. RunEstVariation below does the same for
        /// any chosen format.
        /// </summary>
        public bool RunEstVariationXML
        {
            get
            {
                string name, desc;
                return Exists("", UploadReportsDoc.REPORT_TYPE_VARIATION, UploadReportFormat.XML, UploadEstType.Estimate, out name, out desc);
            }
        }

        /// <summary>
        /// Requires both Profile "2T" and an entry named "SF". The &amp;&amp; short-circuits, so
        /// for any other profile the entries are not scanned at all.
        /// </summary>
        public bool RunEstSFRoughDraftXML
        {
            get
            {
                string name, desc;
                return Profile == "2T" && Exists("SF", UploadReportsDoc.REPORT_TYPE_ROUGH_DRAFT, UploadReportFormat.XML, UploadEstType.Estimate, out name, out desc);
            }
        }

        /// <summary>
        /// Unlike the SF variant, no profile condition applies: any entry named "GEN" with the
        /// rough draft code, XML format and Estimate type qualifies.
        /// </summary>
        public bool RunEstGenRoughDraftXML
        {
            get
            {
                string name, desc;
                return Exists("GEN", UploadReportsDoc.REPORT_TYPE_ROUGH_DRAFT, UploadReportFormat.XML, UploadEstType.Estimate, out name, out desc);
            }
        }

		protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Builds an entry with only Name set. Its report code, format and estimate type stay
        /// whatever a fresh UploadReportDoc reads back, so Exists may not match it until those are
        /// set.
        /// </summary>
        public void Add(string name)
        {
            UploadReportDoc childDoc = new UploadReportDoc();
            childDoc.Name = name;
            Add(childDoc);
        }
        public void Add([NotNull] UploadReportDoc childDoc)
        {
            AppendChild(childDoc);
        }

        /// <summary>
        /// Unlike the RunEst members, the caller chooses the estimate type; the report code is
        /// fixed to the data XML code.
        /// </summary>
        public bool RunDataXML(UploadEstType estType)
        {
            string name, desc;
            return Exists("", UploadReportsDoc.REPORT_TYPE_DATA_XML, UploadReportFormat.XML, estType, out name, out desc);
        }

        public bool RunEstVariation(UploadReportFormat type)
        {
            string name, desc;
            return Exists("", UploadReportsDoc.REPORT_TYPE_VARIATION, type, UploadEstType.Estimate, out name, out desc);
        }

        public bool RunEstRoughDraft(UploadReportFormat type)
        {
            string name, desc;
            return Exists("", UploadReportsDoc.REPORT_TYPE_ROUGH_DRAFT, type, UploadEstType.Estimate, out name, out desc);
        }

        public bool RunEstLaborMaterial(UploadReportFormat type)
        {
            string name, desc;
            return Exists("", UploadReportsDoc.REPORT_TYPE_LABOR_MATERIAL, type, UploadEstType.Estimate, out name, out desc);
        }

         public bool RunEstFinalDraft(UploadReportFormat type)
        {
            string name, desc;
            return Exists("", UploadReportsDoc.REPORT_TYPE_FINAL_DRAFT, type, UploadEstType.Estimate, out name, out desc);
        }

        /// <summary>
        /// Besides Exists itself, this is the only method here that hands the matched entry's name
        /// and description back to the caller.
        /// </summary>
        public bool RunEstReport([NotNull] string report, UploadReportFormat type, out string name, out string desc)
        {
            return Exists("", report, type, UploadEstType.Estimate, out name, out desc);
        }

        /// <summary>
        /// RunAudit, RunXML and RunPDF match on format and estimate type alone, so any entry with
        /// those two values counts, regardless of its name or report code.
        /// </summary>
        public bool RunAudit(UploadEstType estType)
        {
            string name, desc;
            return Exists("", "", UploadReportFormat.Audit, estType, out name, out desc);
        }

        public bool RunXML(UploadEstType estType)
        {
            string name, desc;
            return Exists("", "", UploadReportFormat.XML, estType, out name, out desc);
        }

        public bool RunPDF(UploadEstType estType)
        {
            string name, desc;
            return Exists("", "", UploadReportFormat.PDF, estType, out name, out desc);
        }

        /// <summary>
        /// For example, take entries (GEN, RGH, XML, Estimate) followed by (SF, RGH, XML,
        /// Estimate). Exists("SF", "RGH", XML, Estimate) skips the first on name and returns true
        /// with rptName "SF". Exists("", "RGH", XML, Estimate) returns the GEN entry, because the
        /// first hit in container order wins.
        /// </summary>
        public bool Exists([NotNull] string name, [NotNull] string report, UploadReportFormat type, UploadEstType estType, out string rptName, out string rptDesc)
        {
            // The outputs are set to empty first, so a miss, including on an empty container,
            // still leaves them assigned and readable by the caller.
            rptName = string.Empty;
            rptDesc = string.Empty;

            UploadReportDoc doc;
            if (GetFirst(out doc))
            { do
                {
                    // An empty name acts as a wildcard; a non-empty name must equal the entry's
                    // Name exactly.
                    if (name.Length == 0 || doc.Name == name)
                    {
                        // An empty report also acts as a wildcard, which is how the Run presets
                        // that pass "" accept any report code.
                        if (report.Length == 0 || doc.ReportType == report)
                        {
                            // Format and estimate type have no wildcard, so both must match in
                            // every call.
                            if ((doc.FormatType == type) && (doc.EstType == estType))
                            {
                                rptName = doc.Name;
                                rptDesc = doc.Desc;
                                return true;
                            }
                        }
                    }
                } while (GetNext(ref doc));
            }
            return false;
        }

        /// <summary>
        /// Differs from Exists in that report has no wildcard: an empty report only matches an
        /// entry whose ReportType equals the empty string. Returns the first matching entry's Desc,
        /// or string.Empty when none matches, so a match with an empty Desc looks the same as no
        /// match.
        /// </summary>
        public string Desc([NotNull] string name, string report, UploadReportFormat type, UploadEstType estType)
        {
            UploadReportDoc doc;
            if (GetFirst(out doc))
            {
                do
                {
                    if (name.Length == 0 || doc.Name == name)
                    {
                            if (doc.ReportType == report && doc.FormatType == type && doc.EstType == estType)
                            {
                                return doc.Desc;
                            }
                    }
                } while (GetNext(ref doc));
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null when the container has no entries at all. It returns an empty list when
        /// there are entries but none is a REPORT_TYPE_OTHER PDF, so callers must handle both
        /// cases.
        /// </summary>
        public List<Ixrerio.Data.UploadReportDoc> GetOtherPdfReports()
        {
            List<UploadReportDoc> otherPdfReports = null;

            UploadReportDoc doc;
            if (GetFirst(out doc))
            {
                otherPdfReports = new List<UploadReportDoc>();
                do
                {
                    if (doc.ReportType == UploadReportsDoc.REPORT_TYPE_OTHER && doc.FormatType == UploadReportFormat.PDF)
                        otherPdfReports.Add(doc);
                } while (GetNext(ref doc));
            }
            return otherPdfReports;
        }
	}

	public class UploadReportDoc : XactDocContained
	{
		internal static readonly XMLTag TAG_NAME             = XMLTagStrings.GetTag("UPLOAD_REPORT");
		internal static readonly XMLTag ATTR_ITEM_NAME       = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_FORMAT_TYPE     = XMLTagStrings.GetTag("type");
        internal static readonly XMLTag ATTR_ITEM_REPORT     = XMLTagStrings.GetTag("report");
        internal static readonly XMLTag ATTR_EST_TYPE        = XMLTagStrings.GetTag("est");
		internal static readonly XMLTag ATTR_ITEM_DESC       = XMLTagStrings.GetTag("desc");
		internal static readonly XMLTag ATTR_REMOVE_FORMAT   = XMLTagStrings.GetTag("removeType");
		internal static readonly XMLTag ATTR_REMOVE_REPORT   = XMLTagStrings.GetTag("removeReport");

		public UploadReportDoc() : base(TAG_NAME)
		{
		}

		public UploadReportDoc([NotNull] UploadReportDoc peer) : base(peer)
		{
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public string Name
		{
			get { return ReadString(ATTR_ITEM_NAME); }
			set { Write(ATTR_ITEM_NAME, value); }
		}

        public string ReportType
        {
            get { return ReadString(ATTR_ITEM_REPORT); }
            set { Write(ATTR_ITEM_REPORT, value); }
        }

        public UploadReportFormat FormatType
        {
            // Format and estimate type are stored as ints and cast back without a check, so a
            // stored number outside the enum still reaches the == tests in Exists and Desc.
            get { return (UploadReportFormat)ReadInt(ATTR_FORMAT_TYPE); }
            set { Write(ATTR_FORMAT_TYPE, (int)value); }
        }

        public UploadEstType EstType
        {
            get { return (UploadEstType)ReadInt(ATTR_EST_TYPE); }
            set { Write(ATTR_EST_TYPE, (int)value); }
        }

        public string Desc
        {
            get { return ReadString(ATTR_ITEM_DESC); }
            set { Write(ATTR_ITEM_DESC, value); }
        }

        /// <summary>
        /// ReportRemove and FormatRemove are stored flags, and no method here reads them.
        /// </summary>
        public bool ReportRemove
        {
            get { return ReadBool(ATTR_REMOVE_REPORT); }
            set { Write(ATTR_REMOVE_REPORT, value); }
        }

        public bool FormatRemove
        {
            get { return ReadBool(ATTR_REMOVE_FORMAT); }
            set { Write(ATTR_REMOVE_FORMAT, value); }
        }

        public void Assign([NotNull]UploadReportDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Name is the key, so entries that share a name, such as ones differing only by format,
        /// also share a key.
        /// </summary>
        public override string GetKey()
        {
            return Name;
        }

    }
}
