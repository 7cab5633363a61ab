/*
 * Holds a user's last-used settings as attributes on a LAST_USED element, with each simple
 * property reading or writing one attribute through the XactDoc base. Four option groups (print,
 * line-item prefix, image and sketch) are child objects that are created on first access and bound
 * to this document. DestroySubElements drops those children, so the next access rebuilds them.
 * Assigning any group through its setter copies the value into the child and sets
 * hasPrintSettings, which nothing else in this class writes. Only the parameterless constructor
 * applies defaults.
 */
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;

using Ixrerio.Data;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LastUsedDoc : XactDoc
	{
		#region data
		private static readonly XMLTag		TAG_ID							= XMLTagStrings.GetTag("LAST_USED");

		private static readonly XMLTag		ATTR_PROFILE_COMPANY			= XMLTagStrings.GetTag("ProfileCompany");
		private static readonly XMLTag		ATTR_PCA						= XMLTagStrings.GetTag("PCA");
		private static readonly XMLTag		ATTR_PROJECT_TYPE				= XMLTagStrings.GetTag("ProjType");
		private static readonly XMLTag		ATTR_VALUATION_TYPE				= XMLTagStrings.GetTag("ValType");
		private static readonly XMLTag		ATTR_DO_NOT_APPLY_LIMITS		= XMLTagStrings.GetTag("doNotApplyLimits");
		private static readonly XMLTag		ATTR_HAS_PRINT_SETTINGS			= XMLTagStrings.GetTag("hasPrintSettings");
		private static readonly XMLTag		ATTR_LAST_ACTIVE_LINE_NUMBER	= XMLTagStrings.GetTag("lastActiveLineNumber");
		private static readonly XMLTag		ATTR_IMAGE_VIEW_SEARCH			= XMLTagStrings.GetTag("imageViewSearch");
		private static readonly XMLTag		ATTR_SHOW_STATUS_INDICATOR		= XMLTagStrings.GetTag("showStatusIndicator");
		private static readonly XMLTag		ATTR_EMAIL_VENDOR_LINKS_SEND_COPY_TO_ME = XMLTagStrings.GetTag("evlSendCopyToMe");
		private static readonly XMLTag		ATTR_SUBJECT_TO_PRIMARY_LIMIT	= XMLTagStrings.GetTag("subjToPrimaryLimit");
		private static readonly XMLTag		ATTR_LAST_USED_INSTANCE			= XMLTagStrings.GetTag("lastUsedInstance");

		/// <summary>
		/// Cached child settings objects. Each is null until its property getter first runs, and
		/// DestroySubElements resets it to null.
		/// </summary>
		private PrintOptionSettings			_printOpts						= null;
		private LINPrefixSetting			_linPrefixOpts					= null;
		private ImageOptsSetting			_imgOpts						= null;
		private SketchOptSettings			_sktOpts						= null;

		#endregion
		#region Constructors

		/// <summary>
		/// Runs SetDefaults, which sets ImageViewSearch to true. The copy and parent constructors
		/// do not call it.
		/// </summary>
		public LastUsedDoc() : base (TAG_ID)
		{
			SetDefaults();
		}

        public LastUsedDoc([NotNull] LastUsedDoc peer)
            : base(peer)
		{
		}

		public LastUsedDoc([NotNull] XactDoc parent) : base (parent, TAG_ID)
		{
		}

		#endregion
		#region Properties

		public string ProfileCompany
		{
			get { return base.ReadString( ATTR_PROFILE_COMPANY ); }
			set { base.Write( ATTR_PROFILE_COMPANY, value ); }
		}

		public string LastUsedInstance
		{
			get { return base.ReadString( ATTR_LAST_USED_INSTANCE ); }
			set { base.Write( ATTR_LAST_USED_INSTANCE, value ); }
		}

		public string PCA
		{
			get { return base.ReadString( ATTR_PCA );  }
			set { base.Write ( ATTR_PCA, value ); }
		}

		public int ProjectType
		{
			get { return base.ReadInt( ATTR_PROJECT_TYPE );  }
			set { base.Write ( ATTR_PROJECT_TYPE, value ); }
		}

		public int ValuationType
		{
			get { return base.ReadInt( ATTR_VALUATION_TYPE );  }
			set { base.Write ( ATTR_VALUATION_TYPE, value ); }
		}

		/// <summary>
		/// Read-only here. It is set true only by the four option-group setters, so changing a
		/// group through its getter leaves the flag as it was.
		/// </summary>
		public bool HasPrintSettings
		{
			get { return ( base.ReadBool( ATTR_HAS_PRINT_SETTINGS ) );  }
		}

		[NotNull]
		public PrintOptionSettings PrintOpts
		{
			get
			{
				if (_printOpts == null)
				{
					_printOpts = new PrintOptionSettings( this );
				}

				return ( _printOpts );
			}

			set
			{
				// Copies into the existing or newly created child instead of swapping the
				// reference, so the cached object stays bound to this document. It then marks
				// print settings as present; the other three group setters follow the same
				// pattern.
				PrintOpts.Assign( value );
				SetHasPrintSettings(true);
			}
		}

		[NotNull]
		public LINPrefixSetting LineItemPrefixSettings
		{
			get
			{
				if( _linPrefixOpts == null )
				{
					_linPrefixOpts = new LINPrefixSetting( this );
				}

				return ( _linPrefixOpts );
			}

			set
			{
				LineItemPrefixSettings.Assign( value );
				SetHasPrintSettings(true);
			}
		}

		[NotNull]
		public ImageOptsSetting ImageOpts
		{
			get
			{
				if (_imgOpts == null)
				{
					_imgOpts = new ImageOptsSetting( this );
				}

				return ( _imgOpts ); 
			}

			set
			{
				ImageOpts.Assign( value );
				SetHasPrintSettings(true);
			}
		}

		[NotNull]
		public SketchOptSettings SketchOpts
		{
			get
			{
				if (_sktOpts == null)
				{
					_sktOpts = new SketchOptSettings( this );
				}

				return ( _sktOpts ); 
			}

			set
			{
				SketchOpts.Assign( value );
				SetHasPrintSettings( true );
			}
		}

		public bool ApplyLimits
		{
			// Stored inverted as doNotApplyLimits, so setting ApplyLimits to false writes true,
			// and a read of true gives false.
			get { return ( !base.ReadBool( ATTR_DO_NOT_APPLY_LIMITS ) );  }
			set { base.Write ( ATTR_DO_NOT_APPLY_LIMITS, !value ); }
		}
		
		public int LastActiveLineNumber
		{
			get 
			{
                return base.ReadInt(ATTR_LAST_ACTIVE_LINE_NUMBER);
			}
			set { base.Write ( ATTR_LAST_ACTIVE_LINE_NUMBER, value ); }
		}

		public bool ImageViewSearch
		{
			get 
			{
				// When the attribute is missing, the getter first writes true, so a read can
				// change the document. An existing false is kept.
				if (!base.AttributeExists(ATTR_IMAGE_VIEW_SEARCH))
					ImageViewSearch = true;
				return ( base.ReadBool( ATTR_IMAGE_VIEW_SEARCH ) ); 
			}
			set { base.WriteEmptyIsSig( ATTR_IMAGE_VIEW_SEARCH, value ); }
		}

		public bool ShowStatusIndicator
		{
			// Unlike ImageViewSearch, a missing attribute reads as true here without anything
			// being written.
			get { return !base.AttributeExists(ATTR_SHOW_STATUS_INDICATOR) || ( base.ReadBool( ATTR_SHOW_STATUS_INDICATOR ) ); }
			set { base.WriteEmptyIsSig( ATTR_SHOW_STATUS_INDICATOR, value ); }
		}

		public bool EmailVendorLinksSendCopyToMe
		{
			get { return ( base.ReadBool( ATTR_EMAIL_VENDOR_LINKS_SEND_COPY_TO_ME) ); }
			set { base.Write( ATTR_EMAIL_VENDOR_LINKS_SEND_COPY_TO_ME, value ); }
		}

		public bool AdditionalCoverageSubjectToPrimaryCoverageLimit
		{
			get { return base.ReadBool( ATTR_SUBJECT_TO_PRIMARY_LIMIT ); }
			set { base.Write( ATTR_SUBJECT_TO_PRIMARY_LIMIT, value ); }
		}

		#endregion
		#region Methods

		/// <summary>
		/// Only drops the cached child references. The next getter call creates new wrappers over
		/// this document.
		/// </summary>
		protected override void DestroySubElements()
		{
			_printOpts		= null;
			_linPrefixOpts	= null;
			_imgOpts		= null;
			_sktOpts		= null;
		}

        /// <summary>
        /// Adds nothing beyond the base copy.
        /// </summary>
        public void Assign([NotNull] LastUsedDoc peer)
		{
			base.Assign( peer );
		}

		private void SetDefaults()
		{
			ImageViewSearch = true;
		}

		/// <summary>
		/// Private, so the flag changes only through the four option-group setters.
		/// </summary>
		private void SetHasPrintSettings(bool val)
		{
			base.Write(ATTR_HAS_PRINT_SETTINGS, val);
		}

		#endregion
	}
}
