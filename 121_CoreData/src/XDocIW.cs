/*
 * Wraps an XML element holding "word" children; callers walk those children one at a time or read
 * their count. Each child wrapper exposes the element's text and can be serialized.
 */
using System;
using System.Runtime.Serialization;

using Core.Sys;

namespace Core.Data
	{
	public class InappropriateWordsDoc : XactDoc
		{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("words");

		public InappropriateWordsDoc() : base(TAG_ID) 
			{ 
			}

		public InappropriateWordsDoc(InappropriateWordsDoc peer) : base(peer) 
			{ 
			}

		public InappropriateWordsDoc(XactDoc parent)
			: base(parent, TAG_ID)
			{
			}

		protected override XMLTag EleTag
			{ get { return TAG_ID; } }

		public void Assign(InappropriateWordsDoc peer)
			{
			base.Assign(peer);
			}

		/// <summary>
		/// Creates a fresh child wrapper and asks the base to bind it to the first "word" child.
		/// When there are no children, it returns false and sets doc to null.
		/// </summary>
		public bool GetFirst(out InappropriateWordDoc doc)
			{
			InappropriateWordDoc temp	= new InappropriateWordDoc();
			if (base.GetFirstChild(temp))
				{
				doc	= temp;
				return true;
				}
			doc	= null;
			return false;
			}

		public bool GetNext(InappropriateWordDoc doc, out InappropriateWordDoc nextDoc)
			{
			InappropriateWordDoc temp	= new InappropriateWordDoc();
			if (base.GetNextChild(doc, temp))
				{
				nextDoc	= temp;
				return true;
				}
			nextDoc	= null;
			return false;
			}

		/// <summary>
		/// Replaces doc with the next sibling, or with null at the end, so a loop reads: if
		/// GetFirst(out d) do { ... } while (GetNext(ref d)).
		/// </summary>
		public bool GetNext(ref InappropriateWordDoc doc)
			{
			return this.GetNext(doc, out doc);
			}

		public int Count
			{
			get
				{
				return GetChildCount();
				}
			}
		}
	[Serializable]
	public class InappropriateWordDoc : XactDoc
		{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("word");

		public InappropriateWordDoc() : base(TAG_ID)
			{ 
			}

		public InappropriateWordDoc(InappropriateWordDoc peer) : base(peer)
			{ }

		public InappropriateWordDoc(XactDoc parent)
			: base(parent, TAG_ID)
			{
			}

		/// <summary>
		/// Serialization constructor used during deserialization; it hands the stored state to the
		/// base.
		/// </summary>
		private InappropriateWordDoc(SerializationInfo info, StreamingContext c)
			: base(info, c)
			{
			}

		protected override XMLTag EleTag
			{ get { return TAG_ID; } }


		/// <summary>
		/// Returns the text inside the word element.
		/// </summary>
		public string ElementValue
			{
			get { return this.EleValue; }
			}

		public void Assign(InappropriateWordDoc peer)
			{
			base.Assign(peer);
			}
		}
	}
