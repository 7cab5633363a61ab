/*
 * Holds system-wide settings as attributes of a SYSTEM_SETTINGS XML element. Each property reads
 * or writes one attribute through the XactDoc Read/Write helpers, using a static XMLTag as the
 * attribute name. A depreciation-defaults child document is built lazily and cached, and
 * DestroySubElements drops that cache. CheckConvert moves the older inspection-threshold values
 * into the delegated-authority pair when a document lacks that pair. Only the parameterless
 * constructor applies defaults; the copy and parent constructors do not.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// Settings are stored in element attributes rather than in fields; the depreciation-defaults
	/// child is the only value cached in a field.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class SystemSettingsDoc : XactDoc
	{
		/// <summary>
		/// Element tag passed to the base by the parameterless and parent constructors.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SYSTEM_SETTINGS");

		private static readonly XMLTag ATTR_UPLOAD_TIME_INTERVAL = XMLTagStrings.GetTag("uploadTimeInt");
    private static readonly XMLTag ATTR_REP_LANG = XMLTagStrings.GetTag("uploadRptLang");

		/// <summary>
		/// Older threshold pair; CheckConvert copies it into the delegated-authority attributes
		/// when those are missing.
		/// </summary>
		private static readonly XMLTag ATTR_INSPECTION_THRESHOLD = XMLTagStrings.GetTag("inspThresh");
    private static readonly XMLTag ATTR_DO_INSPECT_THRESHOLD = XMLTagStrings.GetTag("doInspThresh");

		/// <summary>
		/// CheckConvert tests for this attribute to decide whether a document is already converted.
		/// </summary>
		private static readonly XMLTag ATTR_DELEGATED_AUTHORITY = XMLTagStrings.GetTag("DelegatedAuthority"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_HAS_DELEGATED_AUTHORITY = XMLTagStrings.GetTag("HasDelegatedAuthority"); //$NON-NLS-1$

		private static readonly XMLTag ATTR_RESEQUENCE_LINE_NUMBERS_PROMPT = XMLTagStrings.GetTag("resequenceLineNumbersPrompt"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_RESEQUENCE_LINE_NUMBERS_ON_PRINT_PROMPT = XMLTagStrings.GetTag("resequenceLineNumbersOnPrintPrompt"); //$NON-NLS-1$

		private static readonly XMLTag ATTR_JC_XML_EXPORT = XMLTagStrings.GetTag("jobCostXMLExport"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_JC_XML_EXPORT_PATH = XMLTagStrings.GetTag("jobCostXMLExportPath"); //$NON-NLS-1$

		private static readonly XMLTag ATTR_SEPARATE_RR_ITEMS = XMLTagStrings.GetTag("sepRRItemsInRDXml"); //$NON-NLS-1$

		#region project xml export flags
		private static readonly XMLTag ATTR_PROJ_XML_EXPORT_HEADER = XMLTagStrings.GetTag("projXmlExportHeader"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_PROJ_XML_EXPORT_COVERSHEET = XMLTagStrings.GetTag("projXmlExportCoversheet"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_PROJ_XML_EXPORT_COVERAGES = XMLTagStrings.GetTag("projXmlExportCoverages"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_PROJ_XML_EXPORT_LINE_ITEMS = XMLTagStrings.GetTag("projXmlExportLineItems"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_PROJ_XML_EXPORT_LINE_ITEM_BD = XMLTagStrings.GetTag("projXmlExportLineItemBD"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_PROJ_XML_EXPORT_RECAP_BY_ROOM = XMLTagStrings.GetTag("projXmlExportRecapByRoom"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_PROJ_XML_EXPORT_RECAP_BY_CAT = XMLTagStrings.GetTag("projXmlExportRecapByCat"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_PROJ_XML_EXPORT_REPORT_TOTALS = XMLTagStrings.GetTag("projXmlExportReportTotals"); //$NON-NLS-1$
		#endregion

		private static readonly XMLTag ATTR_PROFILE_CODE = XMLTagStrings.GetTag("ProfileCode"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("Code"); //$NON-NLS-1$

		private static readonly XMLTag ATTR_MAX_DEPR_LIMIT = XMLTagStrings.GetTag("maxDeprLimit"); //$NON-NLS-1$

		private static readonly XMLTag ATTR_EST_ARCHIVE_WAIT = XMLTagStrings.GetTag("EstArchiveWait"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_VAL_ARCHIVE_WAIT = XMLTagStrings.GetTag("ValArchiveWait"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_DEL_ARCHIVE_WAIT = XMLTagStrings.GetTag("DelArchiveWait"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_BACKUP_PL_WAIT = XMLTagStrings.GetTag("BackupPLWait"); //$NON-NLS-1$
		private static readonly XMLTag ATTR_SEND_ON_COMPLETE = XMLTagStrings.GetTag("SendOnComplete"); //$NON-NLS-1$
    /// <summary>
    /// These tags are internal rather than private, so other code in the same assembly can use
    /// them.
    /// </summary>
    internal static readonly XMLTag ATTR_ROOF_MEASUREMENT_PROVIDER = XMLTagStrings.GetTag("rmProvider");
    internal static readonly XMLTag ATTR_EMAIL_DEFAULT_TEXT = XMLTagStrings.GetTag("eMailDefaultText");
    internal static readonly XMLTag ATTR_EMAIL_DEFAULT_TITLE = XMLTagStrings.GetTag("eMailDefaultTitle");
    internal static readonly XMLTag ATTR_NO_EMAIL_SIGNATURE = XMLTagStrings.GetTag("noEmailSignature");
    internal static readonly XMLTag ATTR_USE_INSURED_EMAIL = XMLTagStrings.GetTag("useInsuredEmail");
    internal static readonly XMLTag ATTR_PRIMARY_CULTURE = XMLTagStrings.GetTag("primaryCulture");

		/// <summary>
		/// Cache for the lazily built child document; it is null until DepreciationDefaults is
		/// first read, and null again after DestroySubElements.
		/// </summary>
		private DepreciationDefaultsDoc _depreciationDefaults;
		
		public SystemSettingsDoc()
			: base(TAG_ID)
		{
			// Only a newly built element gets these defaults; the peer and parent constructors do
			// not call SetDefaults, so their attributes are not reset.
			SetDefaults();
		}

    public SystemSettingsDoc([NotNull] SystemSettingsDoc peer)
			: base(peer)
		{
		}

    public SystemSettingsDoc([NotNull] XactDoc parent)
      : base(parent, TAG_ID)
	  {
    }


    /// <summary>
    /// A document that already has DelegatedAuthority is left unchanged. Otherwise the old
    /// inspection-threshold flag and value, when present, are copied into the new pair. A document
    /// with neither attribute is left as it is.
    /// </summary>
    protected override bool CheckConvert()
    {
      // This check comes first, so the new pair wins even when the old threshold attribute is also
      // present.
      if (AttributeExists(ATTR_DELEGATED_AUTHORITY))
      {
        return true;
      }

      if (AttributeExists(ATTR_INSPECTION_THRESHOLD))
      {
        // Both old attributes are read before anything is written. For example, doInspThresh true
        // and inspThresh 2500 become HasDelegatedAuthority true and DelegatedAuthority 2500. The
        // old attributes are not removed.
        HasDelegatedAuthority = DoThresholdCheck;
        DelegatedAuthority = InspectionThreshold;
      }

      // Every path returns true, whether or not anything was converted.
      return true;
    }


		/// <summary>
		/// The getter never returns null: on first access it creates the child with this document
		/// as parent and caches it.
		/// </summary>
		[NotNull]
		public DepreciationDefaultsDoc DepreciationDefaults
		{
			get
			{
				if (_depreciationDefaults == null)
				{
					_depreciationDefaults = new DepreciationDefaultsDoc(this);
				}
				return _depreciationDefaults;
			}
			set
			{
				// The setter copies value into the cached child through Assign instead of
				// replacing the reference, so the child keeps this document as parent. Going
				// through the getter creates the child first if needed.
				DepreciationDefaults.Assign(value);
			}
		}

		public double MaxDepreciationLimit
		{
			get
			{
				// A missing attribute yields 100.0. A value that was written, including 0, is
				// returned as stored.
				if (!AttributeExists(ATTR_MAX_DEPR_LIMIT))
				{
					return 100.0;
				}
				return ReadDouble(ATTR_MAX_DEPR_LIMIT);
			}
			set
			{
				Write(ATTR_MAX_DEPR_LIMIT, value);
			}
		}

		public string ProfileCode
		{
			get
			{
				return ReadString(ATTR_PROFILE_CODE);
			}
			set
			{
				Write(ATTR_PROFILE_CODE, value);
			}
		}

		public string Code
		{
			get
			{
				return ReadString(ATTR_CODE);
			}
			set
			{
				Write(ATTR_CODE, value);
			}
		}

		public int OldUploadTimeInterval
		{
			get
			{
				return ReadInt(ATTR_UPLOAD_TIME_INTERVAL);
			}
			set
			{
				Write(ATTR_UPLOAD_TIME_INTERVAL, value);
			}
		}

		public string UploadReportLanguages
		{
			get
			{
				return ReadString(ATTR_REP_LANG);
			}
			set
			{
				Write(ATTR_REP_LANG, value);
			}
		}

		/// <summary>
		/// Old flag paired with InspectionThreshold; CheckConvert reads it during conversion.
		/// </summary>
		public bool DoThresholdCheck
		{
      get
      {
        return ReadBool(ATTR_DO_INSPECT_THRESHOLD);
      }
			set
			{
        Write(ATTR_DO_INSPECT_THRESHOLD, value);
			}
		}

		public double InspectionThreshold
		{
			get
			{
				return ReadDouble(ATTR_INSPECTION_THRESHOLD);
			}
			set
			{
				Write(ATTR_INSPECTION_THRESHOLD, value);
			}
		}

		/// <summary>
		/// SetDefaults writes false here for new documents, and CheckConvert can seed it from
		/// DoThresholdCheck.
		/// </summary>
		public bool HasDelegatedAuthority
		{
      get
      {
        return ReadBool(ATTR_HAS_DELEGATED_AUTHORITY);
      }
			set
			{
        Write(ATTR_HAS_DELEGATED_AUTHORITY, value);
			}
		}

		public double DelegatedAuthority
		{
		  get
		  {
		    return ReadDouble(ATTR_DELEGATED_AUTHORITY);
		  }
		  set
		  {
        Write(ATTR_DELEGATED_AUTHORITY, value);
		  }
		}

    public bool ResequenceLineNumbersPrompt
    {
      get
      {
        return ReadBool(ATTR_RESEQUENCE_LINE_NUMBERS_PROMPT);
      }
      set
      {
        Write(ATTR_RESEQUENCE_LINE_NUMBERS_PROMPT, value);
      }
    }

    public bool ResequenceLineNumbersOnPrintPrompt
    {
      get
      {
        return ReadBool(ATTR_RESEQUENCE_LINE_NUMBERS_ON_PRINT_PROMPT);
      }
      set
      {
        Write(ATTR_RESEQUENCE_LINE_NUMBERS_ON_PRINT_PROMPT, value);
      }
    }

    public bool JobCostXMLExport//u8
    {
      get
      {
        return ReadBool(ATTR_JC_XML_EXPORT);
      }
      set
      {
        Write(ATTR_JC_XML_EXPORT, value);
      }
    }

    public string JobCostXMLExportPath//u8
    {
      get
      {
        return ReadString(ATTR_JC_XML_EXPORT_PATH);
      }
      set
      {
        Write(ATTR_JC_XML_EXPORT_PATH, value);
      }
    }

    public bool SeparateRemAndReplItemsInRoughDraftXML//u8
    {
      get
      {
        return ReadBool(ATTR_SEPARATE_RR_ITEMS);
      }
      set
      {
        Write(ATTR_SEPARATE_RR_ITEMS, value);
      }
    }

		#region project xml export
		/// <summary>
		/// Each export flag is a separate attribute with no default applied here; none depends on
		/// another.
		/// </summary>
		public bool ProjectXMLExportHeader//u8
		{
			get
			{
				return ReadBool(ATTR_PROJ_XML_EXPORT_HEADER);
			}
			set
			{
				Write(ATTR_PROJ_XML_EXPORT_HEADER, value);
			}
		}
		public bool ProjectXMLExportCoversheet//u8
		{
			get
			{
				return ReadBool(ATTR_PROJ_XML_EXPORT_COVERSHEET);
			}
			set
			{
				Write(ATTR_PROJ_XML_EXPORT_COVERSHEET, value);
			}
		}
		public bool ProjectXMLExportCoverages//u8
		{
			get
			{
				return ReadBool(ATTR_PROJ_XML_EXPORT_COVERAGES);
			}
			set
			{
				Write(ATTR_PROJ_XML_EXPORT_COVERAGES, value);
			}
		}
		public bool ProjectXMLExportLineItems//u8
		{
			get
			{
				return ReadBool(ATTR_PROJ_XML_EXPORT_LINE_ITEMS);
			}
			set
			{
				Write(ATTR_PROJ_XML_EXPORT_LINE_ITEMS, value);
			}
		}
		public bool ProjectXMLExportLineItemBreakdown//u8
		{
			get
			{
				return ReadBool(ATTR_PROJ_XML_EXPORT_LINE_ITEM_BD);
			}
			set
			{
				Write(ATTR_PROJ_XML_EXPORT_LINE_ITEM_BD, value);
			}
		}
		public bool ProjectXMLExportRecapByRoom//u8
		{
			get
			{
				return ReadBool(ATTR_PROJ_XML_EXPORT_RECAP_BY_ROOM);
			}
			set
			{
				Write(ATTR_PROJ_XML_EXPORT_RECAP_BY_ROOM, value);
			}
		}
		public bool ProjectXMLExportRecapByCategory//u8
		{
			get
			{
				return ReadBool(ATTR_PROJ_XML_EXPORT_RECAP_BY_CAT);
			}
			set
			{
				Write(ATTR_PROJ_XML_EXPORT_RECAP_BY_CAT, value);
			}
		}
		public bool ProjectXMLExportReportTotals//u8
		{
			get
			{
				return ReadBool(ATTR_PROJ_XML_EXPORT_REPORT_TOTALS);
			}
			set
			{
				Write(ATTR_PROJ_XML_EXPORT_REPORT_TOTALS, value);
			}
		}
		#endregion

		public int OldEstArchiveWait
		{
			get
			{
				return ReadInt(ATTR_EST_ARCHIVE_WAIT);
			}
			set
			{
				Write(ATTR_EST_ARCHIVE_WAIT, value);
			}
		}

		public int OldValArchiveWait
		{
			get
			{
				return ReadInt(ATTR_VAL_ARCHIVE_WAIT);
			}
			set
			{
				Write(ATTR_VAL_ARCHIVE_WAIT, value);
			}
		}

		public int OldDelArchiveWait
		{
			get
			{
				return ReadInt(ATTR_DEL_ARCHIVE_WAIT);
			}
			set
			{
				Write(ATTR_DEL_ARCHIVE_WAIT, value);
			}
		}

		public int OldBackupPLWait
		{
			get
			{
				return ReadInt(ATTR_BACKUP_PL_WAIT);
			}
			set
			{
				Write(ATTR_BACKUP_PL_WAIT, value);
			}
		}

		public bool OldSendOnComplete
		{
			get
			{
				return ReadBool(ATTR_SEND_ON_COMPLETE);
			}
			set
			{
				Write(ATTR_SEND_ON_COMPLETE, value);
			}
		}

    /// <summary>
    /// The string settings below apply no default of their own, unlike MaxDepreciationLimit; an
    /// unset attribute gives whatever ReadString returns.
    /// </summary>
    public string RoofMeasurementProvider
    {
      get
      {
        return ReadString(ATTR_ROOF_MEASUREMENT_PROVIDER);
      }
      set
      {
        Write(ATTR_ROOF_MEASUREMENT_PROVIDER, value);
      }
    }

    public string EmailDefaultText
    {
      get
      {
        return ReadString(ATTR_EMAIL_DEFAULT_TEXT);
      }
      set
      {
        Write(ATTR_EMAIL_DEFAULT_TEXT, value);
      }
    }

    public string EmailDefaultTitle
    {
      get
      {
        return ReadString(ATTR_EMAIL_DEFAULT_TITLE);
      }
      set
      {
        Write(ATTR_EMAIL_DEFAULT_TITLE, value);
      }
    }

    public string PrimaryCulture
    {
      get
      {
        return ReadString(ATTR_PRIMARY_CULTURE);
      }
      set
      {
        Write(ATTR_PRIMARY_CULTURE, value);
      }
    }

    public bool NoEmailSignature
    {
      get
      {
        return ReadBool(ATTR_NO_EMAIL_SIGNATURE);
      }
      set
      {
        Write(ATTR_NO_EMAIL_SIGNATURE, value);
      }
    }

    public bool UseInsuredEmail
    {
      get
      {
        return ReadBool(ATTR_USE_INSURED_EMAIL);
      }
      set
      {
        Write(ATTR_USE_INSURED_EMAIL, value);
      }
    }


		/// <summary>
		/// Forwards to the base Assign; the typed parameter only narrows what callers may pass.
		/// </summary>
		public void Assign([NotNull] SystemSettingsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Writes explicit values so that a new document has both delegated-authority attributes
		/// from the start. Because DelegatedAuthority then exists, CheckConvert returns early
		/// without converting if it runs on such a document.
		/// </summary>
		private void SetDefaults()
		{
			HasDelegatedAuthority = false;
			DelegatedAuthority = 0;
		}

    /// <summary>
    /// Clears only the cached reference; the next read of DepreciationDefaults builds a new child
    /// document.
    /// </summary>
    protected override void DestroySubElements()
		{
			_depreciationDefaults = null;
		}
	}
}
