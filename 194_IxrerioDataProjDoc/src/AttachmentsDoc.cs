/*
 * Manages the ATTACHMENTS element as an ordered collection of AttachmentDoc children. A new
 * attachment gets an ID one above the current maximum and is inserted so the children stay sorted
 * ascending by Type, then Name, then DateTime. Lookups walk the children with GetFirst/GetNext,
 * each step filling a fresh AttachmentDoc wrapper, so Get, Remove(int) and NextAvailID are linear
 * scans.
 */
using System;
using System.Collections;
using System.IO;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class AttachmentsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<AttachmentDoc>
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ATTACHMENTS");
		#region Constructors

		public AttachmentsDoc()
			: base(TAG_NAME) { }

		public AttachmentsDoc(AttachmentsDoc peer)
			: base(peer) { }

		public AttachmentsDoc(XactDoc parent)
			: base(parent, TAG_NAME) { }

		/// <summary>
		/// Builds a copy without external file content through the static base overload, then wraps
		/// it in a new AttachmentsDoc with CloneReferenceFrom.
		/// </summary>
		public AttachmentsDoc CreateCopyWithoutExtFiles()
		{
			var cloneWithoutExtFiles = CreateCopyWithoutExtFiles(this);
			var newAttachmentsDoc = new AttachmentsDoc();
			newAttachmentsDoc.CloneReferenceFrom(cloneWithoutExtFiles);
			return newAttachmentsDoc;
		}

		#endregion
		#region Methods

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Reads the whole file into memory and delegates; a missing file yields false with
		/// addedDoc null.
		/// </summary>
		public bool
		Add(string fileName, string type, string docName, out AttachmentDoc addedDoc)
		{
			try
			{
				return Add(File.ReadAllBytes(fileName), fileName, type, docName, out addedDoc);
			}
			catch (FileNotFoundException)
			{
				addedDoc = null;
				return false;
			}
		}

		public bool
		Add(byte[] bytes, string fileName, string type, string docName, out AttachmentDoc addedDoc)
		{
			try
			{
				int id = NextAvailID; // Get next ID before adding the doc or it will make self the greatest ID
				// The time is set from new XWDateTime(true), and OrigFilename keeps the path as
				// given; the stored file extension is also taken from fileName.
				addedDoc = new AttachmentDoc
				{
					ID       = id,
					Type     = type,
					Name     = docName,
					DateTime = new XWDateTime(true),
					OrigFilename 
								= fileName
				};
				addedDoc.SetAttachment(bytes, SysFile.GetFileExtWithOutLeadingPeriod(fileName));
				Add(addedDoc);
				return true;
			}
			catch (FileNotFoundException)
			{
				addedDoc = null;
				return false;
			}
		}

		/// <summary>
		/// Sorted insertion using one reused cursor: reportDoc goes before the first child whose
		/// Type compares ordinally greater, or, with equal Type, whose Name is greater, or, with
		/// equal Name, whose DateTime is later; otherwise it is appended. On an exact match of all
		/// three, the incoming time is moved one second later and the whole insertion restarts,
		/// e.g. a tie at 100 seconds retries at 101 and lands after the existing entry.
		/// </summary>
		public void Add(AttachmentDoc reportDoc)
		{
			var attDoc = new AttachmentDoc();

			string type = reportDoc.Type;
			string name = reportDoc.Name;
			XWDateTime xwDateTime = reportDoc.DateTime;

			if (GetFirstChild(attDoc))
			{
				do
				{
					string eType = attDoc.Type;
					if (eType == type)
					{
						string eName = attDoc.Name;
						if (eName == name)
						{
							XWDateTime eXWDateTime = attDoc.DateTime;
							if (eXWDateTime.Equals(xwDateTime))
							{
								// back that dateTime off by 1 second and try to add again
								uint numSeconds = xwDateTime.GetNumSeconds()+1;
								XWDateTime newXWDateTime = XWDateTime.CreateFromNumSeconds(numSeconds);
								// This changes the caller's document, so the shifted time stays on
								// reportDoc after insertion.
								reportDoc.DateTime = newXWDateTime;
								Add(reportDoc);
								return;
							}
							if (eXWDateTime > xwDateTime)
							{
								AddChildBefore(attDoc, reportDoc);
								return;
							}
						}
						else if (String.CompareOrdinal(eName, name) > 0)
						{
							AddChildBefore(attDoc, reportDoc);
							return;
						}
					}
					else if (String.CompareOrdinal(eType, type) > 0)
					{
						AddChildBefore(attDoc, reportDoc);
						return;
					}
				} while (GetNextChild(attDoc, attDoc));
			}
			AppendChild(reportDoc);
		}

		/// <summary>
		/// Does nothing when no child has the ID; if IDs repeat, only the first match is removed.
		/// </summary>
		public void Remove(int id)
		{
			AttachmentDoc attachmentDoc;
			if (Get(id, out attachmentDoc))
				Remove(attachmentDoc);
		}

		public void RemoveAll()
		{
			RemoveAllChildren();
		}

		public void Remove(AttachmentDoc doc)
		{
			RemoveChild(doc);
		}

		/// <summary>
		/// Linear scan from the first child; on a miss, doc ends as null because the final GetNext
		/// sets it to null.
		/// </summary>
		public bool Get(int id, out AttachmentDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					int attachmentDocId = doc.ID;
					if (attachmentDocId == id)
						return true;
				} while (GetNext(ref doc));
			}
			return false;
		}

		public bool GetFirst(out AttachmentDoc doc)
		{
			var iDoc = new AttachmentDoc();
			if (GetFirstChild(iDoc))
			{
				doc = iDoc;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetLast(out AttachmentDoc doc)
		{
			var iDoc = new AttachmentDoc();
			if (GetLastChildCheckTag(iDoc))
			{
				doc = iDoc;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(AttachmentDoc doc, out AttachmentDoc nextDoc)
		{
			var iDoc = new AttachmentDoc();
			if (GetNextChild(doc, iDoc))
			{
				nextDoc = iDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref AttachmentDoc doc)
		{
			return GetNext(doc, out doc);
		}

		public bool GetPrev(AttachmentDoc doc, out AttachmentDoc prevDoc)
		{
			var iDoc = new AttachmentDoc();
			if (GetPrevChild(doc, iDoc))
			{
				prevDoc = iDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}

		public bool GetPrev(ref AttachmentDoc doc)
		{
			return GetPrev(doc, out doc);
		}

		public int Count
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return GetChildCount(); }
		}

		/// <summary>
		/// Scans all children for the largest ID and adds one: an empty collection gives 1, and IDs
		/// 2 and 5 give 6, so gaps left by removals are not reused.
		/// </summary>
		public int NextAvailID
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				int maxID = 0;
				var iDoc = new AttachmentDoc();
				if (GetFirstChild(iDoc))
				{
					do
					{
						int eleID = iDoc.ID;
						maxID = Math.Max(maxID, eleID);
					} while (GetNextChild(iDoc, iDoc));
				}
				return maxID + 1;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<AttachmentDoc>(this);
		}
		#endregion

		/// <summary>
		/// Returns null instead of throwing when GetNthChild finds no child at position n.
		/// </summary>
		public AttachmentDoc this[int n]
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				var iDoc = new AttachmentDoc();
				if (GetNthChild(n, iDoc))
					return iDoc;
				return null;
			}
		}
	}
}
