/*
 * Wraps one XML element that holds a value and can contain variable elements. Its value is read
 * and written through a pair of type and value attributes. Navigation works by filling peer
 * objects that the caller supplies, and returns false when no matching element exists.
 */
using System;

namespace Core.Sys
{
	internal sealed partial class IXV_ValueDoc : XactDoc
	{
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag ("IXV_VALUE") ;
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag ("type") ;
		private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag ("value") ;

	//--------------------------------------------------
	public IXV_ValueDoc ()
		:
		base (TAG_ID)
	{
  }
		

	public IXV_ValueDoc (int empty)
		:
		base (empty)
	{
  }
		
	public IXV_ValueDoc ([NotNullAttribute] IXV_ValueDoc peer)
		:
		base (peer)
	{
  }
		
	//--------------------------------------------------

	protected override XMLTag  EleTag {
		get
		{return TAG_ID;}
	}
		

	public object  Value {
		get {
		return ReadObject (ATTR_TYPE, ATTR_VALUE);
		}
		set {
		Write (ATTR_TYPE, ATTR_VALUE, value);
		}
	}
		
	public bool  GetNextSibling([NotNullAttribute] IXV_ValueDoc doc)
	{
		// A fresh peer is filled with this element's parent, and the parent then looks for the
		// sibling after this one. The result is false if there is no parent or no later sibling.
		var parentDoc = new IteratedXpertVarDoc ();
		return GetParent (parentDoc) && parentDoc.GetNext (this, doc);
	}

		//--------------------------------------------------
// compare a XV_Value representation of a answer, to a ABAnswer
	public bool  Compare([NotNullAttribute] ABAnswer answer)
	{
		// Uses Equals without numeric coercion, so a boxed int 0 compared with a boxed double 0
		// gives false, unlike XpertVarDoc.CompareCoerced. Value must be non-null, or the call
		// throws.
		return ((Value.Equals(answer.Answer)));
  }
		


	public bool  GetParent([NotNullAttribute] IteratedXpertVarDoc parent)
	{	return base.GetParent (parent);}


	public void  Add([NotNullAttribute] XpertVarDoc doc)
	{	AppendChild (doc);}


	public void  Remove (XpertVarDoc doc)
	{
	RemoveChild (doc);
  }
		

	public bool  GetFirst([NotNullAttribute] XpertVarDoc doc)
	{	return GetFirstChildCheckTag (doc);}


	public bool  GetNext([NotNullAttribute] XpertVarDoc doc, [NotNullAttribute] XpertVarDoc nextDoc)
	{	return GetNextChildCheckTag (doc, nextDoc);}


	public void  Add([NotNullAttribute] IteratedXpertVarDoc doc)
	{	AppendChild (doc);}


	public bool  GetFirst([NotNullAttribute] IteratedXpertVarDoc doc)
	{	return GetFirstChildCheckTag (doc);}


	public bool  GetNext([NotNullAttribute] IteratedXpertVarDoc doc, [NotNullAttribute] IteratedXpertVarDoc nextDoc)
	{	return GetNextChildCheckTag (doc, nextDoc);}


	public bool  GetPrev([NotNullAttribute] IteratedXpertVarDoc doc, [NotNullAttribute] IteratedXpertVarDoc prevDoc)
	{	return GetPrevChildCheckTag (doc, prevDoc);}


	public void  RemoveSelf ()
	{
		RemoveSelf (false) ;
  }
		


}
}
