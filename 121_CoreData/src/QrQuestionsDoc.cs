/*
 * These classes wrap XML elements that hold question data: a QUESTIONS container of QUESTION
 * elements, and four reference lists (reasons, question groups, questions, options) whose children
 * carry text per culture. Each container walks its children with GetFirst and then repeated
 * GetNext. Each step allocates a fresh child wrapper that the base GetFirstChild or GetNextChild
 * fills in. Lookups scan the children in order and stop at the first whose en-US text or ID
 * matches. The localized getters fall back to the en-US text when the requested culture's text is
 * empty. Culture codes are lowercased to form the attribute tag that holds each translation.
 */
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project.Rules;

namespace Core.Data
{

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrQuestionsDoc : XactDoc, IQrQuestionsDoc
	{
		/// <summary>
		/// Element tag for this container. It is passed to the base constructors and returned by
		/// EleTag, so both must agree on it.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTIONS");

		/// <summary>
		/// Attribute that Carrier reads. It is only read here; nothing in this class writes it.
		/// </summary>
		private static readonly XMLTag ATTR_CARRIER = XMLTagStrings.GetTag("carrier");

		public QrQuestionsDoc() : base(TAG_NAME)
		{
		}

		public QrQuestionsDoc(QrQuestionsDoc peer) : base(peer)
		{
		}
		
		/// <summary>
		/// Builds the wrapper under the given parent element, using this container's tag.
		/// </summary>
		public QrQuestionsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public string Carrier
		{
			get
			{
				return ReadString(ATTR_CARRIER);
			}
		}

		public void Assign(QrQuestionsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Each read of Items builds a new XactDocList over this element, typed by the interface
		/// with QrQuestionDoc as the concrete child class.
		/// </summary>
		public IList<IQrQuestionDoc> Items { get { return new XactDocList<IQrQuestionDoc, QrQuestionDoc>(this); } }

		/// <summary>
		/// Returns a detached QrQuestionDoc from the parameterless constructor; this call does not
		/// add it to the container.
		/// </summary>
		public IQrQuestionDoc CreateItem() { return new QrQuestionDoc(); }

		/// <summary>
		/// On success doc holds a new wrapper for the first child. On failure doc is null and the
		/// result is false, which suits a do/while loop driven by GetNext.
		/// </summary>
		public bool GetFirst(out QrQuestionDoc doc)
		{
			QrQuestionDoc rD = new QrQuestionDoc();
			if(GetFirstChild(rD))
			{
				doc = rD;
				return true;
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// A new wrapper is allocated for the next child instead of moving doc, so the caller's doc
		/// still refers to the earlier child afterwards.
		/// </summary>
		public bool GetNext(QrQuestionDoc doc, out QrQuestionDoc nextDoc)
		{
			QrQuestionDoc rD = new QrQuestionDoc();
			if(GetNextChild(doc, rD))
			{
				nextDoc = rD;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Passes doc in by value and receives the result into the same variable. After the last
		/// child, doc becomes null, so a loop must stop on false before using it.
		/// </summary>
		public bool GetNext(ref QrQuestionDoc doc)
		{
			return GetNext(doc, out doc);
		}
		
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrQuestionDoc : XactDoc, IQrQuestionDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("idNum");
		private static readonly XMLTag ATTR_ORDER = XMLTagStrings.GetTag("order");
		private static readonly XMLTag ATTR_INACTIVE = XMLTagStrings.GetTag("inactive");
		private static readonly XMLTag ATTR_GRP = XMLTagStrings.GetTag("grp");
		private static readonly XMLTag ATTR_OPT1 = XMLTagStrings.GetTag("opt1");
		private static readonly XMLTag ATTR_OPT2 = XMLTagStrings.GetTag("opt2");
		private static readonly XMLTag ATTR_OPT3 = XMLTagStrings.GetTag("opt3");
		private static readonly XMLTag ATTR_OPT4 = XMLTagStrings.GetTag("opt4");
		private static readonly XMLTag ATTR_OPT5 = XMLTagStrings.GetTag("opt5");
		private static readonly XMLTag ATTR_DEFAULT = XMLTagStrings.GetTag("default");
		/// <summary>
		/// Holds a comma-separated list of option tokens; IsOptCommentsRequired splits and matches
		/// it.
		/// </summary>
		private static readonly XMLTag ATTR_COMMENTS_REQ = XMLTagStrings.GetTag("commentsReq");

		/// <summary>
		/// Tokens compared against the items of the commentsReq attribute. Their text matches the
		/// option attribute names, but they are used only for that comparison.
		/// </summary>
		public const string QUESTION_OPT1 = "opt1";
		public const string QUESTION_OPT2 = "opt2";
		public const string QUESTION_OPT3 = "opt3";
		public const string QUESTION_OPT4 = "opt4";
		public const string QUESTION_OPT5 = "opt5";

		public QrQuestionDoc() : base(TAG_NAME)
		{
		}

		public QrQuestionDoc(QrQuestionDoc peer) : base(peer)
		{
		}

		public QrQuestionDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public int ID
		{
			get
			{
				return ReadInt(ATTR_ID);
			}
		}

		public int Order
		{
			get
			{
				return ReadInt(ATTR_ORDER);
			}
		}

		public bool Inactive
		{
			get
			{
				return ReadBool(ATTR_INACTIVE);
			}
		}

		public int Group
		{
			get
			{
				return ReadInt(ATTR_GRP);
			}
		}

		public string Opt1
		{
			get
			{
				return ReadString(ATTR_OPT1);
			}
		}

		public string Opt2
		{
			get
			{
				return ReadString(ATTR_OPT2);
			}
		}

		public string Opt3
		{
			get
			{
				return ReadString(ATTR_OPT3);
			}
		}

		public string Opt4
		{
			get
			{
				return ReadString(ATTR_OPT4);
			}
		}

		public string Opt5
		{
			get
			{
				return ReadString(ATTR_OPT5);
			}
		}

		public string Description
		{
			get
			{
				// Always reads the en-US text. The tag is built by lowercasing "en-US" to "en-us"
				// on each call, as GetDesc does in the reference classes.
				return ReadString(XMLTagStrings.GetTag("en-US".ToLower()));
			}
		}

		public QRQuestionSelection Default
		{
			get
			{
				// The stored integer is cast directly to the enum without a range check, so a
				// number with no named member yields an unnamed enum value.
				return (QRQuestionSelection)ReadInt(ATTR_DEFAULT);
			}
		}

		/// <summary>
		/// Converts between the two enum types by numeric value, so their members must share the
		/// same numbers for the meaning to carry over.
		/// </summary>
		Jalterel.Core.Project.QRQuestionSelection IQrQuestionDoc.Default { get { return (Jalterel.Core.Project.QRQuestionSelection)Default; } }

		/// <summary>
		/// The raw comma-separated token list. The setter overwrites the whole attribute, so
		/// callers must supply the full list.
		/// </summary>
		public string CommentsRequired
		{
			get
			{
				return ReadString(ATTR_COMMENTS_REQ);
			}
			set
			{
				Write(ATTR_COMMENTS_REQ, value);
			}
		}

		public void Assign(QrQuestionDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Finds the result by splitting the attribute on commas and checking each token against
		/// the token for opt. For example, "opt1,opt3" with Opt3 gives ["opt1","opt3"], the second
		/// matches, and the result is true. Tokens are not trimmed and comparison is
		/// case-sensitive, so " opt3" would not match. A selection outside Opt1 to Opt5 falls
		/// through every case and gives false.
		/// </summary>
		public bool IsOptCommentsRequired(QRQuestionSelection opt)
		{
			string cr = ReadString(ATTR_COMMENTS_REQ);
			// An empty attribute returns false before Split runs, so no empty token is tested.
			if(cr.Length==0)
				return false;
			string[] ret = cr.Split(',');
			foreach(string s in ret)
			{
				switch(opt)
				{
					case QRQuestionSelection.Opt1:
						if(s==QUESTION_OPT1) return true;
						break;
					case QRQuestionSelection.Opt2:
						if(s==QUESTION_OPT2) return true;
						break;
					case QRQuestionSelection.Opt3:
						if(s==QUESTION_OPT3) return true;
						break;
					case QRQuestionSelection.Opt4:
						if(s==QUESTION_OPT4) return true;
						break;
					case QRQuestionSelection.Opt5:
						if(s==QUESTION_OPT5) return true;
						break;
				}
			}
			return false;
		}
		
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrReasonRefsDoc : XactDoc, IQrReasonRefsDoc
	{
		/// <summary>
		/// Element tag for the reason reference list.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REASON_REFS");

		public QrReasonRefsDoc() : base(TAG_NAME)
		{
		}

		public QrReasonRefsDoc(QrReasonRefsDoc peer) : base(peer)
		{
		}
		
		public QrReasonRefsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(QrReasonRefsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// New list view on each access, with QrReasonRefDoc as the concrete child type.
		/// </summary>
		public IList<IQrReasonRefDoc> Items { get { return new XactDocList<IQrReasonRefDoc, QrReasonRefDoc>(this); } }

		public IQrReasonRefDoc CreateItem() { return new QrReasonRefDoc(); }

		public bool GetFirst(out QrReasonRefDoc doc)
		{
			QrReasonRefDoc rD = new QrReasonRefDoc();
			if(GetFirstChild(rD))
			{
				doc = rD;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(QrReasonRefDoc doc, out QrReasonRefDoc nextDoc)
		{
			QrReasonRefDoc rD = new QrReasonRefDoc();
			if(GetNextChild(doc, rD))
			{
				nextDoc = rD;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref QrReasonRefDoc doc)
		{
			return GetNext(doc, out doc);
		}
		
		/// <summary>
		/// Linear scan comparing each child's en-US text to englishStr with ordinal, case-sensitive
		/// string equality. The first match wins, so a later duplicate is never returned. When
		/// nothing matches, doc is null and the result is false.
		/// </summary>
		public bool Get(string englishStr, out QrReasonRefDoc doc)
		{
			if (this.GetFirst(out doc))
			{
				do
				{
					if (doc.GetDesc("en-US") == englishStr)
					{
						return true;
					}
				}
				while (this.GetNext(ref doc));
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Returns the matching reason's text for culture. For example, with culture "fr-FR" and an
		/// empty fr-fr attribute, the en-US text is returned instead. When no reason's en-US text
		/// equals englishStr, englishStr itself is returned unchanged. A null culture throws at
		/// ToLower.
		/// </summary>
		public string GetReasonDesc(string englishStr, string culture)
		{
			QrReasonRefDoc doc;
			if (this.Get(englishStr, out doc))
			{
				string str = doc.GetDesc(culture.ToLower());
				// The check against "en-US" is exact and case-sensitive. If the en-US text itself
				// is empty, the result stays empty.
				if ((culture != "en-US") && (str.Length == 0))
				{
					str = doc.GetDesc("en-US");
				}
				return str;
			}
			return englishStr;
		}

		/// <summary>
		/// Reverse of GetReasonDesc: it finds the first child whose text in culture equals str and
		/// returns that child's en-US text. For example, if str equals the de-de text of the second
		/// child, that child's en-US text is returned. An unmatched str is returned as given.
		/// </summary>
		public string GetEnglishReasonDesc(string str, string culture)
		{
			QrReasonRefDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					if (doc.GetDesc(culture) == str)
					{
						return doc.GetDesc("en-US");
					}
				}
				while (this.GetNext(ref doc));
			}
			return str;
		}

		/// <summary>
		/// The count comes from the base GetChildCount rather than from walking GetFirst and
		/// GetNext.
		/// </summary>
		public int Count
		{
			get
			{
				return GetChildCount();
			}
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrReasonRefDoc : XactDoc, IQrReasonRefDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REASON_REF");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("idNum");
		private static readonly XMLTag ATTR_INACTIVE = XMLTagStrings.GetTag("inactive");

		public QrReasonRefDoc() : base(TAG_NAME)
		{
		}

		public QrReasonRefDoc(QrReasonRefDoc peer) : base(peer)
		{
		}

		public QrReasonRefDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public int ID
		{
			get
			{
				return ReadInt(ATTR_ID);
			}
		}

		public bool Inactive
		{
			get
			{
				return ReadBool(ATTR_INACTIVE);
			}
		}

		public void Assign(QrReasonRefDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The culture code is lowercased to form the attribute tag, so "en-US" and "EN-us" both
		/// read "en-us". An absent culture gives whatever ReadString returns for a missing
		/// attribute.
		/// </summary>
		public string GetDesc(string culture)
		{
			return ReadString(XMLTagStrings.GetTag(culture.ToLower()));
		}
		
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrQuestionGroupRefsDoc : XactDoc, IQrQuestionGroupRefsDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION_GROUP_REFS");

		public QrQuestionGroupRefsDoc() : base(TAG_NAME)
		{
		}

		public QrQuestionGroupRefsDoc(QrQuestionGroupRefsDoc peer) : base(peer)
		{
		}
		
		public QrQuestionGroupRefsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(QrQuestionGroupRefsDoc peer)
		{
			base.Assign(peer);
		}

		public IList<IQrQuestionGroupRefDoc> Items { get { return new XactDocList<IQrQuestionGroupRefDoc, QrQuestionGroupRefDoc>(this); } }

		public IQrQuestionGroupRefDoc CreateItem() { return new QrQuestionGroupRefDoc(); }

		public bool GetFirst(out QrQuestionGroupRefDoc doc)
		{
			QrQuestionGroupRefDoc rD = new QrQuestionGroupRefDoc();
			if(GetFirstChild(rD))
			{
				doc = rD;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(QrQuestionGroupRefDoc doc, out QrQuestionGroupRefDoc nextDoc)
		{
			QrQuestionGroupRefDoc rD = new QrQuestionGroupRefDoc();
			if(GetNextChild(doc, rD))
			{
				nextDoc = rD;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref QrQuestionGroupRefDoc doc)
		{
			return GetNext(doc, out doc);
		}
		
		/// <summary>
		/// Same scan as the string lookups, but it matches on the integer ID attribute. The first
		/// child with that ID is returned.
		/// </summary>
		public bool Get(int id, out QrQuestionGroupRefDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.ID == id)
					{
						return true;
					}
				}
				while (GetNext(ref doc));
			}
			doc = null;
			return false;
		}


		/// <summary>
		/// Unlike the string-keyed lookups, an unknown id returns string.Empty, because there is no
		/// input text to echo back. A found group with an empty culture text falls back to its
		/// en-US text.
		/// </summary>
		public string GetQuestionDesc(int id, string culture)
		{
			QrQuestionGroupRefDoc doc;
			if (Get(id, out doc))
			{
				// Lowercased here, and GetDesc lowercases again; the second pass leaves the value
				// unchanged.
				string desc = doc.GetDesc(culture.ToLower());
				if ((culture != "en-US") && (desc.Length == 0))
				{
					desc = doc.GetDesc("en-US");
				}
				return desc;
			}
			return string.Empty;
		}

		public int Count
		{
			get
			{
				return GetChildCount();
			}
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrQuestionGroupRefDoc : XactDoc, IQrQuestionGroupRefDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION_GROUP_REF");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("idNum");
		private static readonly XMLTag ATTR_ORDER = XMLTagStrings.GetTag("order");

		public QrQuestionGroupRefDoc() : base(TAG_NAME)
		{
		}

		public QrQuestionGroupRefDoc(QrQuestionGroupRefDoc peer) : base(peer)
		{
		}

		public QrQuestionGroupRefDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public int ID
		{
			get
			{
				return ReadInt(ATTR_ID);
			}
		}

		public int Order
		{
			get
			{
				return ReadInt(ATTR_ORDER);
			}
		}

		public string GetDesc(string culture)
		{
			return ReadString(XMLTagStrings.GetTag(culture.ToLower()));
		}
		
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrQuestionRefsDoc : XactDoc, IQrQuestionRefsDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION_REFS");

		public QrQuestionRefsDoc() : base(TAG_NAME)
		{
		}

		public QrQuestionRefsDoc(QrQuestionRefsDoc peer) : base(peer)
		{
		}
		
		public QrQuestionRefsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(QrQuestionRefsDoc peer)
		{
			base.Assign(peer);
		}

		public IList<IQrQuestionRefDoc> Items { get { return new XactDocList<IQrQuestionRefDoc, QrQuestionRefDoc>(this); } }

		public IQrQuestionRefDoc CreateItem() { return new QrQuestionRefDoc(); }

		public bool GetFirst(out QrQuestionRefDoc doc)
		{
			QrQuestionRefDoc rD = new QrQuestionRefDoc();
			if(GetFirstChild(rD))
			{
				doc = rD;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(QrQuestionRefDoc doc, out QrQuestionRefDoc nextDoc)
		{
			QrQuestionRefDoc rD = new QrQuestionRefDoc();
			if(GetNextChild(doc, rD))
			{
				nextDoc = rD;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref QrQuestionRefDoc doc)
		{
			return GetNext(doc, out doc);
		}
		
		/// <summary>
		/// Matches on exact en-US text. The first matching child wins, and doc is null when none
		/// match.
		/// </summary>
		public bool Get(string englishStr, out QrQuestionRefDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.GetDesc("en-US") == englishStr)
					{
						return true;
					}
				}
				while (GetNext(ref doc));
			}
			doc = null;
			return false;
		}


		/// <summary>
		/// Same fallback as GetReasonDesc: culture text, then en-US text when that is empty, and
		/// englishStr itself when no question matches.
		/// </summary>
		public string GetQuestionDesc(string englishStr, string culture)
		{
			QrQuestionRefDoc doc;
			if (Get(englishStr, out doc))
			{
				string desc = doc.GetDesc(culture.ToLower());
				if ((culture != "en-US") && (desc.Length == 0))
				{
					desc = doc.GetDesc("en-US");
				}
				return desc;
			}
			return englishStr;
		}

		public int Count
		{
			get
			{
				return GetChildCount();
			}
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrQuestionRefDoc : XactDoc, IQrQuestionRefDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QUESTION_REF");

		public QrQuestionRefDoc() : base(TAG_NAME)
		{
		}

		public QrQuestionRefDoc(QrQuestionRefDoc peer) : base(peer)
		{
		}

		public QrQuestionRefDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(QrQuestionRefDoc peer)
		{
			base.Assign(peer);
		}

		public string GetDesc(string culture)
		{
			return ReadString(XMLTagStrings.GetTag(culture.ToLower()));
		}
		
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrOptionRefsDoc : XactDoc, IQrOptionRefsDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("OPTION_REFS");

		public QrOptionRefsDoc() : base(TAG_NAME)
		{
		}

		public QrOptionRefsDoc(QrOptionRefsDoc peer) : base(peer)
		{
		}
		
		public QrOptionRefsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(QrOptionRefsDoc peer)
		{
			base.Assign(peer);
		}

		public IList<IQrOptionRefDoc> Items { get { return new XactDocList<IQrOptionRefDoc, QrOptionRefDoc>(this); } }

		public IQrOptionRefDoc CreateItem() { return new QrOptionRefDoc(); }

		public bool GetFirst(out QrOptionRefDoc doc)
		{
			QrOptionRefDoc rD = new QrOptionRefDoc();
			if(GetFirstChild(rD))
			{
				doc = rD;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(QrOptionRefDoc doc, out QrOptionRefDoc nextDoc)
		{
			QrOptionRefDoc rD = new QrOptionRefDoc();
			if(GetNextChild(doc, rD))
			{
				nextDoc = rD;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref QrOptionRefDoc doc)
		{
			return GetNext(doc, out doc);
		}
		
		/// <summary>
		/// Linear, case-sensitive match of each option's en-US text against usEnglishString.
		/// </summary>
		public bool Get(string usEnglishString, out QrOptionRefDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.GetDesc("en-US") == usEnglishString)
					{
						return true;
					}
				}
				while (GetNext(ref doc));
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Returns the option text for culture, falling back to en-US when the culture text is
		/// empty. An unmatched usEnglishString is returned unchanged.
		/// </summary>
		public string GetOptionDesc(string usEnglishString, string culture)
		{
			QrOptionRefDoc doc;
			if (Get(usEnglishString, out doc))
			{
				string desc = doc.GetDesc(culture.ToLower());
				if ((culture != "en-US") && (desc.Length == 0))
				{
					desc = doc.GetDesc("en-US");
				}
				return desc;
			}
			return usEnglishString;
		}

		public int Count
		{
			get
			{
				return GetChildCount();
			}
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class QrOptionRefDoc : XactDoc, IQrOptionRefDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("OPTION_REF");

		public QrOptionRefDoc() : base(TAG_NAME)
		{
		}

		public QrOptionRefDoc(QrOptionRefDoc peer) : base(peer)
		{
		}

		public QrOptionRefDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(QrOptionRefDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Reads the translation stored under the lowercased culture code as the attribute name.
		/// </summary>
		public string GetDesc(string culture)
		{
			return ReadString(XMLTagStrings.GetTag(culture.ToLower()));
		}
		
	}

	/// <summary>
	/// Carries one section name; it cannot be changed after construction.
	/// </summary>
	public class SearchingNewSectionEventArgs : System.EventArgs
	{
		private readonly string _sectionName;
		
		/// <summary>
		/// The parameterless form stores an empty string, so SectionName is never null on this
		/// path.
		/// </summary>
		public SearchingNewSectionEventArgs()
		{
			_sectionName = "";
		}
		/// <summary>
		/// Stores sectionName exactly as passed, including null.
		/// </summary>
		public SearchingNewSectionEventArgs(string sectionName)
		{
			_sectionName = sectionName;
		}
		public string SectionName
		{
			get
			{
				return _sectionName;
			}
		}
	}
}
