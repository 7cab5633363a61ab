/*
 * Keeps a list of XVWindowDoc children under an XV_WINDOWS element. It wraps the base child
 * navigation in typed methods and adds queries across all windows. The plain overloads pass a
 * caller's instance to the base call, the out overloads pass a newly created one, and the ref
 * overloads replace the caller's reference. The queries walk the list with GetFirst and GetNext,
 * reusing one XVWindowDoc, and compare values with exact, case-sensitive string equality.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

[ClassCertified(NoMonetaryCalculations = true)]
public class XVWindowsDoc : XactDoc {

#region Constants

	static readonly XMLTag TAG_NAME						= XMLTagStrings.GetTag("XV_WINDOWS");

#endregion // Constants
#region Constructors, etc.

	public XVWindowsDoc()
		: base(TAG_NAME)
	{
	}

	public XVWindowsDoc(XMLTag tag)
		: base(tag)
	{
	}

	public XVWindowsDoc(XVWindowsDoc peer)
		: base(peer)
	{
	}

	public XVWindowsDoc(XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

	public XVWindowsDoc(XactDoc parent, XMLTag tag)
		: base(parent, tag)
	{
	}

#endregion // Constructors, etc.

#region Overrides of DOMElementNode

	protected override XMLTag EleTag {
		get { return TAG_NAME; }
	}

#endregion // Overrides of DOMElementNode

#region Misc

	public void Assign(XVWindowsDoc peer)
	{
		base.Assign(peer);
	}

#endregion // Misc

#region Collection methods

	public void Add(XVWindowDoc doc)
	{
		AppendChild(doc);
	}

	public int GetCount()
	{
		return GetChildCount();
	}

	public bool GetFirst(XVWindowDoc doc)
	{
		return GetFirstChild(doc);
	}

	/// <summary>
	/// On success, doc is the new XVWindowDoc that was passed to GetFirstChild; on failure, doc is
	/// null.
	/// </summary>
	public bool GetFirst(out XVWindowDoc doc)
	{
		XVWindowDoc tmp = new XVWindowDoc();
		
		if (GetFirstChild(tmp)) {
			doc = tmp;
			return true;
		}

		doc = null;
		return false;				
	}

	public bool GetNext(XVWindowDoc doc, XVWindowDoc nextDoc)
	{
		return GetNextChild(doc, nextDoc);
	}

	public bool GetNext(XVWindowDoc doc, out XVWindowDoc nextDoc)
	{
		XVWindowDoc tmp = new XVWindowDoc();

		if (GetNextChild(doc, tmp)) {
			nextDoc = tmp;
			return true;
		}

		nextDoc = null;
		return false;		
	}

	/// <summary>
	/// Replaces doc with the next window. At the end, doc becomes null and false is returned, so a
	/// loop on this call stops on that result.
	/// </summary>
	public bool GetNext(ref XVWindowDoc doc)
	{
		XVWindowDoc nextDoc;
		bool success = GetNext(doc, out nextDoc);
		doc = nextDoc;
		return success;
	}

	public bool GetNth(int n, XVWindowDoc doc)
	{
		return GetNthChild(n, doc);
	}

	/// <summary>
	/// Makes the same call as GetNth; doc is not reassigned, and the given instance is the one
	/// passed to GetNthChild.
	/// </summary>
	public bool GetByNth(int n, ref XVWindowDoc doc)
	{
		return GetNthChild(n, doc);
	}

	public bool GetPrev(XVWindowDoc doc, XVWindowDoc prevDoc)
	{
		return GetPrevChild(doc, prevDoc);
	}

	public bool GetPrev(XVWindowDoc doc, out XVWindowDoc prevDoc)
	{
		XVWindowDoc tmp = new XVWindowDoc();

		if (GetPrevChild(doc, tmp)) {
			prevDoc = tmp;
			return true;
		}

		prevDoc = null;
		return false;
	}

	public bool GetPrev(ref XVWindowDoc doc)
	{
		XVWindowDoc prevDoc;
		bool success = GetPrev(doc, out prevDoc);
		doc = prevDoc;
		return success;
	}

	public int Count {
		get { return GetChildCount(); }
	}

	public void Remove(XVWindowDoc doc)
	{
		RemoveChild(doc, null);
	}

	public void RemoveAll()
	{
		RemoveAllChildren();
	}

#endregion // Collection methods
#region Other methods

	/// <summary>
	/// Sums Count over windows whose material, type and size equal the arguments exactly and whose
	/// features contain feature. For example, matches with counts 3 and 4 give 7, and an empty
	/// feature skips the feature test. If the sum passes int.MaxValue, the checked block throws
	/// OverflowException instead of wrapping.
	/// </summary>
	public int GetMaterialTypeSizeFeatures(string material, string type, string size, string feature)
	{
		int count = 0;
		XVWindowDoc doc = new XVWindowDoc();

		if (GetFirst(doc)) {

			// doc is passed as both current and next, so after each step the same object is used
			// for the following window. The loop ends when GetNext returns false.
			do {
				if (doc.Material == material && doc.Type == type && doc.Size == size && ContainsFeature(doc, feature)) {
					int tmpCount = doc.Count;

					checked {
						count += tmpCount;
					}
				}
			} while (GetNext(doc, doc));
		}
		
		return count;
	}
	
	/// <summary>
	/// The Exists queries stop at the first match; if there is no first child, they return false.
	/// </summary>
	public bool WindowMaterialExists(string material)
	{
		bool found = false;
		XVWindowDoc doc = new XVWindowDoc();

		if (GetFirst(doc)) {

			do {
				if (doc.Material == material) {
					found = true;
					break;
				}
			} while (GetNext(doc, doc));		
		}		

		return found;
	}

	public bool WindowTypeExists(string type)
	{
		bool found = false;
		XVWindowDoc doc = new XVWindowDoc();

		if (GetFirst(doc)) {

			do {
				if (doc.Type == type) {
					found = true;
					break;
				}
			} while (GetNext(doc, doc));	
		}		

		return found;
	}

	public bool WindowSizeExists(string size)
	{
		bool found = false;
		XVWindowDoc doc = new XVWindowDoc();

		if (GetFirst(doc)) {

			do {
				if (doc.Size == size) {
					found = true;
					break;
				}
			} while (GetNext(doc, doc));
		}

		return found;
	}

	public bool WindowFeatureExists(string feature)
	{
		bool found = false;
		XVWindowDoc doc = new XVWindowDoc();

		if (GetFirst(doc)) {

			do {
				if (ContainsFeature(doc, feature)) {
					found = true;
					break;
				}
			} while (GetNext(doc, doc));
		}

		return found;
	}

#endregion // Other methods
#region Misc

	/// <summary>
	/// An empty feature matches every window. Otherwise the stored list is split and compared
	/// element by element with exact equality, so "A" does not match "a" or " A".
	/// </summary>
	static bool ContainsFeature(XVWindowDoc doc, string feature)
	{
		if (feature.Length == 0) {
			return true;
		}

		bool contains = false;
		string[] featureArr = doc.Features;

		foreach (string str in featureArr) {

			if (str == feature) {
				contains = true;
				break;
			}
		}

		return contains;
	}

#endregion // Misc
}

}
