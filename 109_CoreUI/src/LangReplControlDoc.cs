/*
 * Stores one translated control as an XML element under the CONTROL tag. Original and translated
 * tooltip and item text are kept as attributes, read and written through the base document's
 * ReadString and Write. A translated tooltip may hold the SAME_AS_ENGLISH marker: ToolTip then
 * falls back to OrigToolTip, while ToolTipReal still returns the marker. Child controls are
 * reached through a LangReplControlsDoc wrapper that is created on first use and dropped when
 * sub-elements are destroyed.
 */
namespace Core.UI
{
	using Core.Data;
	using Core.Sys;

	public class LangReplControlDoc : LangReplSharedDoc, ILangReplControlsDoc
	{
		#region Members

		internal static readonly XMLTag ATTR_ORIG_ITEMS = XMLTagStrings.GetTag("origItems");
		internal static readonly XMLTag ATTR_ITEMS = XMLTagStrings.GetTag("items");
		internal static readonly XMLTag ATTR_ORIG_TT = XMLTagStrings.GetTag("origTT");
		internal static readonly XMLTag ATTR_TT = XMLTagStrings.GetTag("toolTip");

		private LangReplControlsDoc _controls;

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CONTROL");

		#endregion

		#region Constructors

		public LangReplControlDoc()
			: base(TAG_ID)
		{
		}

		public LangReplControlDoc(LangReplControlDoc peer)
			: base(peer)
		{
		}

		public LangReplControlDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		#endregion

		#region Public Methods

		public void Assign(LangReplControlDoc peer)
		{
			base.Assign(peer);
		}

		#endregion

		#region XactDoc overrides

		protected override void DestroySubElements()
		{
			// Clearing the cached wrapper makes the next Controls read build a fresh one bound to
			// this element.
			_controls = null;
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_ID;
			}
		}

		#endregion

		public LangReplControlsDoc Controls
		{
			get
			{
				// The wrapper is built on first access and reused afterwards, so repeated reads
				// return the same object.
				if (_controls == null)
				{
					_controls = new LangReplControlsDoc(this);
				}
				return _controls;
			}
			set
			{
				// Setting copies the peer's content into the existing or newly created wrapper
				// instead of replacing the reference.
				Controls.Assign(value);
			}
		}

		public bool HasSubControls
		{
			get
			{
				// True as soon as the base reports at least one child element.
				return GetChildCount() > 0;
			}
		}

		[NotNull]
		public string OrigToolTip
		{
			get
			{
				return ReadString(ATTR_ORIG_TT);
			}
			set
			{
				Write(ATTR_ORIG_TT, value);
			}
		}

		[NotNull]
		public string ToolTip
		{
			get
			{
				string tt = ReadString(ATTR_TT);
				// The marker means the original text applies, e.g. a stored marker with
				// OrigToolTip "Save" returns "Save".
				if (tt == "SAME_AS_ENGLISH")
				{
					return OrigToolTip;
				}
				return tt;
			}
			set
			{
				Write(ATTR_TT, value);
			}
		}

		[NotNull]
		public string ToolTipReal
		{
			get
			{
				// Returns the stored attribute unchanged, including the marker, unlike ToolTip.
				return ReadString(ATTR_TT);
			}
		}

		public bool IsToolTipSameAsEnglish
		{
			get
			{
				return ToolTipReal == "SAME_AS_ENGLISH";
			}
		}

		public void SetToolTipSameAsEnglish()
		{
			// Stores the marker itself, so later ToolTip reads follow OrigToolTip even after it
			// changes.
			ToolTip = "SAME_AS_ENGLISH";
		}

		[NotNull]
		public string OrigItems
		{
			get
			{
				return ReadString(ATTR_ORIG_ITEMS);
			}
			set
			{
				Write(ATTR_ORIG_ITEMS, value);
			}
		}

		[NotNull]
		public string Items
		{
			get
			{
				return ReadString(ATTR_ITEMS);
			}
			set
			{
				Write(ATTR_ITEMS, value);
			}
		}
	}
}
