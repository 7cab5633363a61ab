/*
 * Defines the XML-backed replacement tables, where each entry stores an original string alongside
 * its replacement as attributes on one element. Entry classes derive from XactDocContained and
 * expose string properties that read and write attributes through tags looked up once in static
 * fields. Container classes take a parent document and a tag and differ mainly in element type and
 * tag name. Processes hold a lazily created activities container of their own, descriptions keep
 * themselves sorted on insert, and original/display containers can flatten their entries into a
 * TranslationStringPair for lookup.
 */
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Summary description for LangReplProcessActivityDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplProcessActivityDoc : XactDocContained
	{
		/// <summary>
		/// Element tag for one process activity, followed by three attribute pairs, each holding an
		/// original value and its replacement on the same element.
		/// </summary>
		private static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag( "PROCESS_ACTIVITY" ); // LanguageCommon
		private static readonly XMLTag ATTR_ORIG_ACTIVITY = XMLTagStrings.GetTag( "origActivity" );		// LanguageCommon
		private static readonly XMLTag ATTR_ACTIVITY		= XMLTagStrings.GetTag( "activity" );			// LanguageCommon
		/// <summary>
		/// These attribute names match the ones LangReplCodeAndDescDoc and LangReplDescOnlyDoc use,
		/// so the same attribute spelling appears on several element kinds.
		/// </summary>
		private static readonly XMLTag ATTR_ORIG_DESC		= XMLTagStrings.GetTag( "origDesc" );			// LanguageCommon
		private static readonly XMLTag ATTR_DESC			= XMLTagStrings.GetTag( "desc" );				// LanguageCommon
		private static readonly XMLTag ATTR_ORIG_TEXT		= XMLTagStrings.GetTag( "origText" );			// LanguageCommon
		private static readonly XMLTag ATTR_TEXT			= XMLTagStrings.GetTag( "text" );				// LanguageCommon

		//---------
		/// <summary>Constructor for this document object.</summary>
		public LangReplProcessActivityDoc() : base( TAG_NAME ) { }

		/// <summary>
		/// Typed overload that only accepts another activity document; copying is left entirely to
		/// the base Assign.
		/// </summary>
		public void Assign( [NotNull] LangReplProcessActivityDoc peer )
		{
			base.Assign( peer );
		}

		//---------
		protected override XMLTag EleTag
		{
			// Always reports the fixed activity tag, since this class has no constructor that
			// takes a different one.
			get { return TAG_NAME; }
		}

		//---------
		[NotNull]
		public override string GetKey()
		{
			// Uses the original activity text as the key, so two activities with the same original
			// activity report the same key even if their other attributes differ.
			return OrigActivity;
		}

		//---------
		[NotNull]
		public string OrigActivity
		{
			// Each property pairs a ReadString getter with a Write setter on one attribute, so
			// setting a value updates the underlying element directly and keeps nothing in a
			// field.
			get { return ReadString( ATTR_ORIG_ACTIVITY ); }
			set { Write( ATTR_ORIG_ACTIVITY, value ); }
		}

		//---------
		[NotNull]
		public string Activity
		{
			get { return ReadString( ATTR_ACTIVITY ); }
			set { Write( ATTR_ACTIVITY, value ); }
		}

		//---------
		[NotNull]
		public string OrigDesc
		{
			get { return ReadString( ATTR_ORIG_DESC ); }
			set { Write( ATTR_ORIG_DESC, value ); }
		}

		//---------
		[NotNull]
		public string Desc
		{
			get { return ReadString( ATTR_DESC ); }
			set { Write( ATTR_DESC, value ); }
		}

		//---------
		[NotNull]
		public string OrigText
		{
			get { return ReadString( ATTR_ORIG_TEXT ); }
			set { Write( ATTR_ORIG_TEXT, value ); }
		}

		//---------
		[NotNull]
		public string Text
		{
			get { return ReadString( ATTR_TEXT ); }
			set { Write( ATTR_TEXT, value ); }
		}
	}

	/// <summary>
	/// Summary description for LangReplProcessActivitiesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplProcessActivitiesDoc : XactDocContainer<LangReplProcessActivityDoc>
	{
		//---------
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PROCESS_ACTIVITIES" );		// LanguageCommon

		//---------
		public LangReplProcessActivitiesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// A process is a code-and-description entry that passes its own PROCESS tag up to
	/// LangReplCodeAndDescDoc. It keys by the original code like other code/description entries,
	/// and adds a nested activities container.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplProcessDoc : LangReplCodeAndDescDoc
	{
		/// <summary>
		/// Passed to the base constructor, which stores it in the base _tag, so the inherited
		/// EleTag reports PROCESS rather than CODE_DESC.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PROCESS" ); // LanguageCommon
		/// <summary>
		/// Stays null until Activities is first read, and is reset to null by DestroySubElements.
		/// </summary>
		private LangReplProcessActivitiesDoc _activities; // LazyLoad
		//---------
		public LangReplProcessDoc() : base( TAG_NAME ) { }

		//---------
		protected override void DestroySubElements()
		{
			// Dropping only the cached wrapper means the next Activities read builds a new
			// container with this element as its parent, rather than reusing one tied to destroyed
			// sub-elements.
			_activities = null;
		}

		//---------
		[NotNull]
		public LangReplProcessActivitiesDoc Activities
		{
			get
			{
				// Lazy creation: the first read builds the container with this process as its
				// parent, and every later read returns that same instance.
				if( _activities == null )
				{
					_activities	= new LangReplProcessActivitiesDoc( this );
				}
				return _activities;
			}
			set
			{
				// The setter never stores the passed container. It copies value into the existing
				// container through Assign, first creating that container through the getter if
				// needed, so callers holding the old reference keep seeing current data.
				Activities.Assign( value );
			}
		}
	}

	/// <summary>
	/// Container of process entries; its extra Add routes an activity into an existing process
	/// found by name.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplProcessesDoc : LangReplCodeAndDescContainer<LangReplProcessesDoc, LangReplProcessDoc>
	{
		/// <summary>
		/// Tag for the processes container element.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PROCESSES" );  // LanguageCommon
		//---------
		public LangReplProcessesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }

		/// <summary>
		/// Looks up the process with the inherited Get and, if it is found, appends the activity to
		/// that process's Activities and returns true. If no process matches, it returns false,
		/// adds nothing and creates no process. For example, adding an activity under a process
		/// that is not yet in the container leaves the container unchanged.
		/// </summary>
		public bool Add( string process, [NotNull] LangReplProcessActivityDoc activityDoc )
		{
			LangReplProcessDoc	doc;
			
			// Get fills doc only on success, so doc is used only inside this branch.
			if ( Get( process, out doc ) == true )
			{
				// Reading Activities here may create that process's activities container on first
				// use.
				doc.Activities.Add( activityDoc );
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Summary description for LangReplCodeAndDescDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplCodeAndDescDoc : XactDocContained
	{
		/// <summary>
		/// Default element tag, used only by the parameterless constructor; subclasses such as
		/// tokens, formulas and processes pass their own tag instead.
		/// </summary>
		private static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag( "CODE_DESC" );	// LanguageCommon
		/// <summary>
		/// The original code is stored under the short attribute name orig, not origCode.
		/// </summary>
		private static readonly XMLTag ATTR_ORIG		= XMLTagStrings.GetTag( "orig" );		// LanguageCommon
		private static readonly XMLTag ATTR_CODE		= XMLTagStrings.GetTag( "code" );		// LanguageCommon
		private static readonly XMLTag ATTR_ORIG_DESC	= XMLTagStrings.GetTag( "origDesc" );	// LanguageCommon
		private static readonly XMLTag ATTR_DESC		= XMLTagStrings.GetTag( "desc" );		// LanguageCommon

		//---------
		private readonly XMLTag _tag;

		//---------
		public LangReplCodeAndDescDoc() : base( TAG_NAME ) { _tag = TAG_NAME; }

		//---------
		public LangReplCodeAndDescDoc( XMLTag tag ) : base( tag ) { _tag = tag; }

		//---------
		public void Assign( [NotNull] LangReplCodeAndDescDoc peer )
		{
			// Typed overload that restricts the peer to code-and-description entries; copying
			// itself is done by the base.
			base.Assign( peer );
		}

		//---------
		protected override XMLTag EleTag
		{
			// Returns whichever tag the constructor received, so one class serves several element
			// names.
			get { return _tag; }
		}

		//---------
		public override string GetKey()
		{
			// Keys by the original code. That is what a process, token or formula entry reports as
			// its key, and the name LangReplProcessesDoc.Add looks up a process by.
			return OrigCode;
		}

		//---------
		[NotNull]
		public string OrigCode
		{
			// Reads and writes the orig attribute. The Code property below holds the replacement
			// code on the same element.
			get { return ReadString( ATTR_ORIG ); }
			set { Write( ATTR_ORIG, value ); }
		}

		//---------
		[NotNull]
		public string Code
		{
			get { return ReadString( ATTR_CODE ); }
			set { Write( ATTR_CODE, value ); }
		}

		//---------
		[NotNull]
		public string OrigDesc
		{
			get { return ReadString( ATTR_ORIG_DESC ); }
			set { Write( ATTR_ORIG_DESC, value ); }
		}

		//---------
		[NotNull]
		public string Desc
		{
			get { return ReadString( ATTR_DESC ); }
			set { Write( ATTR_DESC, value ); }
		}
	}

	/// <summary>
	/// Summary description for LangReplSecurityGrpsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSecurityGrpsDoc : LangReplDescOnlyContainer<LangReplSecurityGrpsDoc, LangReplDescDoc>
	{
		/// <summary>
		/// Security groups are kept as description-only entries of type LangReplDescDoc, so each
		/// also carries the revision value.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SECURITY_GRPS" );  // LanguageCommon
		public LangReplSecurityGrpsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSecurityGrpsCodesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSecurityGrpsCodesDoc : LangReplCodeAndDescContainer<LangReplSecurityGrpsCodesDoc, LangReplCodeAndDescDoc>
	{
		/// <summary>
		/// Security group codes use plain code-and-description entries keyed by original code.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SECURITY_GRPS_CODES" );  // LanguageCommon
		public LangReplSecurityGrpsCodesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplMiscStrsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplMiscStrsDoc : LangReplDescOnlyContainer<LangReplMiscStrsDoc, LangReplDescDoc>
	{
		/// <summary>
		/// Miscellaneous strings reuse LangReplDescDoc entries in a description-only container.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MISC_STRS" );  // LanguageCommon
		public LangReplMiscStrsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplMacrosDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplMacrosDoc : LangReplCodeAndDescContainer<LangReplMacrosDoc, LangReplCodeAndDescDoc>
	{
		/// <summary>
		/// Macros are stored as code-and-description entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MACROS" );  // LanguageCommon
		public LangReplMacrosDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplExpensesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplExpensesDoc : LangReplCodeAndDescContainer<LangReplExpensesDoc, LangReplCodeAndDescDoc>
	{
		/// <summary>
		/// Expenses are stored as code-and-description entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "EXPENSES" );  // LanguageCommon
		public LangReplExpensesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplDescOnlyDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplDescOnlyDoc : XactDocContained
	{
		/// <summary>
		/// Default tag for a bare description entry; every subclass in this file passes its own tag
		/// through the second constructor.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "DESC_ONLY" );	// LanguageCommon
		private static readonly XMLTag ATTR_ORIG_DESC = XMLTagStrings.GetTag( "origDesc" );		// LanguageCommon
		private static readonly XMLTag ATTR_DESC		= XMLTagStrings.GetTag( "desc" );			// LanguageCommon

		//---------
		private XMLTag _tag;

		//---------
		public LangReplDescOnlyDoc() : base( TAG_NAME ) { _tag = TAG_NAME; }

		//---------
		public LangReplDescOnlyDoc( XMLTag tag ) : base( tag ) { _tag = tag; }

		//---------
		public void Assign( [NotNull] LangReplDescOnlyDoc peer )
		{
			base.Assign( peer );
		}

		//---------
		protected override XMLTag EleTag
		{
			// Reports the tag chosen at construction, which is how every description-only subclass
			// gets its own element name.
			get { return _tag; }
		}

		//---------
		[NotNull]
		public override string GetKey()
		{
			// Keys by the original description, so entries whose original text matches report the
			// same key.
			return OrigDesc;
		}

		//---------
		[NotNull]
		public string OrigDesc
		{
			// Original description, paired with Desc below, which holds the replacement text.
			get { return ReadString( ATTR_ORIG_DESC ); }
			set { Write( ATTR_ORIG_DESC, value ); }
		}

		//---------
		[NotNull]
		public string Desc
		{
			get { return ReadString( ATTR_DESC ); }
			set { Write( ATTR_DESC, value ); }
		}
	}

	/// <summary>
	/// Summary description for LangReplJobInfosDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplJobInfosDoc : LangReplCodeAndDescContainer<LangReplJobInfosDoc, LangReplJobInfoDoc>
	{
		/// <summary>
		/// Container for job info entries under the JobInfos tag, using the code-and-description
		/// container base.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "JobInfos" );	// LanguageCommon
		public LangReplJobInfosDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}



	/// <summary>
	/// Description entry that also records a revision number in a double-valued attribute.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplDescDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// DESC is the element tag; revObs holds the revision value as a double.
		/// </summary>
		private static readonly XMLTag TAG_NAME				= XMLTagStrings.GetTag( "DESC" );		// LanguageCommon
		private static readonly XMLTag ATTR_DESC_REV_OBSOLETE = XMLTagStrings.GetTag( "revObs" );	// LanguageCommon
		public LangReplDescDoc() : base( TAG_NAME ) { }

		public double RevisionObsolete
		{
			// Read through ReadDouble and written through the double Write overload, so the
			// attribute is handled as a number rather than as text.
			get	{ return ReadDouble( ATTR_DESC_REV_OBSOLETE ); }
			set	{ Write( ATTR_DESC_REV_OBSOLETE, value ); }
		}
	}

	/// <summary>
	/// Summary description for LangReplDescsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplDescsDoc : LangReplDescOnlyContainer<LangReplDescsDoc, LangReplDescDoc>
	{
		/// <summary>
		/// Element tag for the descriptions container.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "DESCS" );  // LanguageCommon
		/// <summary>
		/// Forwards the peer to the base container's copy constructor; what is copied is decided
		/// there.
		/// </summary>
		public LangReplDescsDoc( [NotNull] LangReplDescsDoc  peer ) : base( peer ) { }
		
		/// <summary>
		/// Standard constructor that attaches the container to a parent document under the DESCS
		/// tag.
		/// </summary>
		public LangReplDescsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }

		/// <summary>
		/// Inserts an entry so the list stays in ascending order of OrigDesc, and replaces an
		/// existing entry whose original text compares equal. For example, with Apple and Cherry
		/// present, Banana goes between them, while a second Cherry takes the old Cherry's place.
		/// Ordering holds only if the list was already sorted, because the scan stops at the first
		/// greater entry.
		/// </summary>
		public void Add( [NotNull] LangReplDescDoc descDoc )
		{
			LangReplDescDoc		prevDescDoc;
			// The new entry's original text is read once and reused for every comparison in the
			// scan.
			string				descText = descDoc.OrigDesc;

			// Fast path: if the last entry sorts before the new one, appending keeps the order
			// without a scan. The && means the comparison runs only when a last entry exists.
			// string.Compare without a StringComparison argument uses the current culture, so
			// order can vary with culture settings.
			if( GetLast( out prevDescDoc ) && string.Compare( prevDescDoc.OrigDesc, descText ) < 0 )
			{
				AppendChild( descDoc );
			}
			else
			if( GetFirst( out prevDescDoc ) )
			{
				// Walks from the first entry. An equal text means replace, a greater text marks
				// the insertion point, and a smaller text moves on to the next entry.
				do
				{
					int compResult = string.Compare( prevDescDoc.OrigDesc, descText );
					if( compResult == 0 )
					{
						// The new entry is inserted before the old one is removed because the old
						// entry is the anchor for AddChildBefore. Removing it first would leave
						// nothing to insert against.
						AddChildBefore( prevDescDoc, descDoc );
						Remove( prevDescDoc );
						return;
					}
					else
					if( compResult > 0 )
					{
						// The first entry that sorts after the new text is the insertion point, so
						// the new entry lands just before it.
						AddChildBefore( prevDescDoc, descDoc );
						return;
					}
				}
				while( GetNext( ref prevDescDoc ) );
				// Reached only if no entry compared equal or greater during the scan, in which
				// case the new entry goes at the end.
				AppendChild( descDoc );
			}
			else
			{
				// GetFirst failed, meaning there is no entry to compare against, so the entry is
				// simply appended.
				AppendChild( descDoc );
			}
		}
	}

	/// <summary>
	/// Summary description for LangReplTagTypeDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplTagTypeDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Tag type entries are description-only with their own TAG_TYPE element name.
		/// </summary>
		private static readonly XMLTag TAG_NAME				= XMLTagStrings.GetTag( "TAG_TYPE" );		// LanguageCommon
		public LangReplTagTypeDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplTagTypesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplTagTypesDoc : LangReplDescOnlyContainer<LangReplTagTypesDoc, LangReplTagTypeDoc>
	{
		/// <summary>
		/// Container for tag type entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "TAG_TYPES" );  // LanguageCommon
		public LangReplTagTypesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSketchTemplateDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSketchTemplateDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Sketch template entries are description-only and keyed by original description.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKT_TEMPLATE" );  // LanguageCommon
			
		public LangReplSketchTemplateDoc() : base( TAG_NAME )	{ }
	}

	/// <summary>
	/// Summary description for LangReplSketchTemplatesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSketchTemplatesDoc : LangReplDescOnlyContainer<LangReplSketchTemplatesDoc, LangReplSketchTemplateDoc>
	{
		/// <summary>
		/// Container for sketch template entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKT_TEMPLATES" );  // LanguageCommon
		public LangReplSketchTemplatesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplTokenDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplTokenDoc : LangReplCodeAndDescDoc
	{
		/// <summary>
		/// Tokens are code-and-description entries under the TOKEN element name.
		/// </summary>
		private static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag( "TOKEN" );			// LanguageCommon
		public LangReplTokenDoc() : base( TAG_NAME ) {}
	}

	/// <summary>
	/// Summary description for LangReplTokensDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplTokensDoc : LangReplCodeAndDescContainer<LangReplTokensDoc, LangReplTokenDoc>
	{
		/// <summary>
		/// Container for token entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "TOKENS" );  // LanguageCommon
		public LangReplTokensDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplIHDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplIHDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Description-only entry under the IH element name.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "IH" );	// LanguageCommon
		public LangReplIHDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplIHsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplIHsDoc : LangReplDescOnlyContainer<LangReplIHsDoc, LangReplIHDoc>
	{
		/// <summary>
		/// Container tag for IH entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "IHS" );	// LanguageCommon
		/// <summary>
		/// Forwards the peer to the base copy constructor, like the matching constructor on
		/// LangReplDescsDoc.
		/// </summary>
		public LangReplIHsDoc( [NotNull] LangReplIHsDoc  peer ) : base( peer ) { }
		
		public LangReplIHsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplCalcFormulaDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplCalcFormulaDoc : LangReplCodeAndDescDoc
	{
		/// <summary>
		/// Calculation formula entries use the code-and-description layout with their own element
		/// name.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "CALC_FRM" );	// LanguageCommon
		public LangReplCalcFormulaDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplCalcFormulasDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplCalcFormulasDoc : LangReplCodeAndDescContainer<LangReplCalcFormulasDoc, LangReplCalcFormulaDoc>
	{
		/// <summary>
		/// Container for calculation formula entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "CALC_FRMS" );  // LanguageCommon
		public LangReplCalcFormulasDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplOrigDispDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplOrigDispDoc : XactDocContained
	{
		/// <summary>
		/// Default tag plus the two attributes for an original string and its display string.
		/// </summary>
		private static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag( "ORIG_DISP" );	// LanguageCommon
		/// <summary>
		/// Uses the same orig attribute name as LangReplCodeAndDescDoc.
		/// </summary>
		private static readonly XMLTag ATTR_ORIGINAL = XMLTagStrings.GetTag( "orig" );		// LanguageCommon
		private static readonly XMLTag ATTR_DISPLAY	= XMLTagStrings.GetTag( "disp" );		// LanguageCommon
		private XMLTag _tag;
		//---------
		public LangReplOrigDispDoc() : this( TAG_NAME ) { }

		//---------
		public LangReplOrigDispDoc( XMLTag tag ) : base( tag ) { _tag = tag; }

		/// <summary>
		/// Returns the tag given at construction; the parameterless constructor chains to the other
		/// one with ORIG_DISP, so _tag is always set through one path.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return _tag; }
		}
		
		/// <summary>
		/// Original text, which is also the key returned by GetKey.
		/// </summary>
		[NotNull]
		public string Original
		{
			get { return ReadString( ATTR_ORIGINAL ); }

			set	{ Write( ATTR_ORIGINAL, value ); }
		}

		/// <summary>
		/// Display text, the value paired with Original when BuildHashTables fills a
		/// TranslationStringPair.
		/// </summary>
		[NotNull]
		public string Display
		{
			get { return ReadString( ATTR_DISPLAY ); }

			set { Write( ATTR_DISPLAY, value ); }
		}

		//---------
		public void Assign( [NotNull] LangReplOrigDispDoc peer )
		{
			// Typed overload limiting the peer to original/display entries; copying is done by the
			// base.
			base.Assign( peer );
		}

		//---------
		public override string GetKey()
		{
			// Keys by the original string, so entries with the same original report the same key.
			return Original;
		}
	}

	/// <summary>
	/// Generic base for containers of original/display entries. CurrentType names the concrete
	/// container, and T must be an original/display entry with a parameterless constructor.
	/// </summary>
	public abstract class LangReplOrigDispContainer<CurrentType, T> : LangReplContainer<CurrentType, T>
		where CurrentType : LangReplOrigDispContainer<CurrentType, T>
		where T : LangReplOrigDispDoc, new()
	{
		//---------
		protected LangReplOrigDispContainer( [NotNull] CurrentType  peer ) : base( peer ) { }

		//---------
		protected LangReplOrigDispContainer( [NotNull] XactDoc parent, XMLTag tag ) : base( parent, tag ) { }

		public void BuildHashTables( out TranslationStringPair stringPair, bool ignoreCase )
		{
			// Builds a new pair object on every call, passing the case-sensitivity flag through;
			// an empty container yields an empty pair.
			stringPair = new TranslationStringPair( ignoreCase );

			T	elementDoc;
			// GetFirst returns false on an empty container, which skips the loop. Otherwise
			// GetNext advances elementDoc until it reports there is no next entry.
			if( GetFirst( out elementDoc ) )
			{
				do
				{
					// Adds each entry's Original as the lookup value and its Display as the paired
					// value, in container order from first to last.
					stringPair.Add( elementDoc.Original, elementDoc.Display );
				}
				while( GetNext( ref elementDoc ) );
			}
		}
	}

	/// <summary>
	/// Summary description for LangReplSketchSymbolCategoryDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSketchSymbolCategoryDoc : LangReplOrigDispDoc
	{
		/// <summary>
		/// Sketch symbol category entries use the original/display layout under their own tag.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKETCH_SYMBOL_CATEGORY" );  // LanguageCommon
		public LangReplSketchSymbolCategoryDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSketchSymbolCategoriesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSketchSymbolCategoriesDoc : LangReplOrigDispContainer<LangReplSketchSymbolCategoriesDoc, LangReplSketchSymbolCategoryDoc>
	{
		/// <summary>
		/// Its container inherits BuildHashTables, so categories can be turned into a
		/// TranslationStringPair.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKETCH_SYMBOL_CATEGORIES" );  // LanguageCommon
		public LangReplSketchSymbolCategoriesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSketchSymbolDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSketchSymbolDoc : LangReplOrigDispDoc
	{
		/// <summary>
		/// Sketch symbol entries use the original/display layout.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKETCH_SYMBOL" );  // LanguageCommon
		public LangReplSketchSymbolDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSketchSymbolsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSketchSymbolsDoc : LangReplOrigDispContainer<LangReplSketchSymbolsDoc, LangReplSketchSymbolDoc>
	{
		/// <summary>
		/// Container for sketch symbols, which also inherits BuildHashTables.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKETCH_SYMBOLS" );  // LanguageCommon
		public LangReplSketchSymbolsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplMiscSelDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplMiscSelDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Miscellaneous selection entries are description-only.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MISC_SEL" );	// LanguageCommon
		public LangReplMiscSelDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplMiscSelsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplMiscSelsDoc : LangReplDescOnlyContainer<LangReplMiscSelsDoc, LangReplMiscSelDoc>
	{
		/// <summary>
		/// Container for miscellaneous selection entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MISC_SELS" );  // LanguageCommon
		public LangReplMiscSelsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSketchItemDefDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSketchItemDefDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Sketch item definition entries are description-only.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKETCH_ITEM_DEF" );	// LanguageCommon
		public LangReplSketchItemDefDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSketchItemDefsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSketchItemDefsDoc : LangReplDescOnlyContainer<LangReplSketchItemDefsDoc, LangReplSketchItemDefDoc>
	{
		/// <summary>
		/// Container for sketch item definition entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SKETCH_ITEM_DEFS" );  // LanguageCommon
		public LangReplSketchItemDefsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSuppReasonDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSuppReasonDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Supplement reason entries are description-only.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SUPP_REASON" ); // LanguageCommon
		public LangReplSuppReasonDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSuppReasonsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSuppReasonsDoc : LangReplDescOnlyContainer<LangReplSuppReasonsDoc, LangReplSuppReasonDoc>
	{
		/// <summary>
		/// Container for supplement reason entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SUPP_REASONS" );   // LanguageCommon
		public LangReplSuppReasonsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplPhoneTypeDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplPhoneTypeDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Phone type entries are description-only.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PHONE_TYPE" );	// LanguageCommon
		
		public LangReplPhoneTypeDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplPhoneTypesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplPhoneTypesDoc : LangReplDescOnlyContainer<LangReplPhoneTypesDoc, LangReplPhoneTypeDoc>
	{
		/// <summary>
		/// Container for phone type entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PHONE_TYPES" );	// LanguageCommon
		public LangReplPhoneTypesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}



	/// <summary>
	/// Summary description for LangReplAddressTypeDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplAddressTypeDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Address type entries are description-only.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ADDR_TYPE" );	// LanguageCommon
		public LangReplAddressTypeDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplAddressTypesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplAddressTypesDoc : LangReplDescOnlyContainer<LangReplAddressTypesDoc, LangReplAddressTypeDoc>
	{
		/// <summary>
		/// Container for address type entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ADDR_TYPES" ); // LanguageCommon
		public LangReplAddressTypesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplDimShapeDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplDimShapeDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Dimension shape entries are description-only.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "DIM_SHAPE" );   // LanguageCommon
		public LangReplDimShapeDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplDimShapesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplDimShapesDoc : LangReplDescOnlyContainer<LangReplDimShapesDoc, LangReplDimShapeDoc>
	{
		/// <summary>
		/// Container for dimension shape entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "DIM_SHAPES" );  // LanguageCommon
		public LangReplDimShapesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplItemPrefixDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplItemPrefixDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Item prefix entries are description-only.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM_PREFIX" );	// LanguageCommon
		public LangReplItemPrefixDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplItemPrefixesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplItemPrefixesDoc : LangReplDescOnlyContainer<LangReplItemPrefixesDoc, LangReplItemPrefixDoc>
	{
		/// <summary>
		/// Container for item prefix entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM_PREFIXES" );  // LanguageCommon
		public LangReplItemPrefixesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplAdditionalChargeDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplAdditionalChargeDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Additional charge entries are description-only and keyed by original description.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ADDITIONAL_CHARGES" ); // LanguageCommon
			
		public LangReplAdditionalChargeDoc() : base( TAG_NAME ) {}
	}

	/// <summary>
	/// Summary description for LangReplAdditionalChargesDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplAdditionalChargesDoc : LangReplDescOnlyContainer<LangReplAdditionalChargesDoc, LangReplAdditionalChargeDoc>
	{
		/// <summary>
		/// Container for additional charge entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ADDITIONAL_CHARGES" ); // LanguageCommon
		public LangReplAdditionalChargesDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSubroomDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSubroomDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Subroom entries are description-only.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SUBROOM" );	// LanguageCommon
		public LangReplSubroomDoc() : base( TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSubroomsDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSubroomsDoc : LangReplDescOnlyContainer<LangReplSubroomsDoc, LangReplSubroomDoc>
	{
		/// <summary>
		/// Container for subroom entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SUBROOMS" );	// LanguageCommon
		public LangReplSubroomsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }
	}

	/// <summary>
	/// Summary description for LangReplSimpleItemDoc.
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class LangReplSimpleItemDoc : LangReplDescOnlyDoc
	{
		/// <summary>
		/// Simple item entries are description-only under the SIMPLE_ITEM element name.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SIMPLE_ITEM" );	// LanguageCommon
		public LangReplSimpleItemDoc() : base( TAG_NAME ) { }
	}
}
