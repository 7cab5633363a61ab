using System;

namespace Core.Sys
{
	/// <summary>
	/// XML element for one question variable. It stores a name, an enum flag and a typed value, and
	/// may nest further variables.
	/// </summary>
	internal sealed partial class XpertVarDoc : XactDoc
	{
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag ("XPERT_VAR") ;
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag ("name") ;
		private static readonly XMLTag ATTR_ENUM_NAME = XMLTagStrings.GetTag ("enumName") ;
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag ("type") ;
		private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag ("value") ;

	//--------------------------------------------------
	public XpertVarDoc ()
		:
		base (TAG_ID)
	{
  }
		

	public XpertVarDoc (int empty)
		:
		base (empty)
	{
  }
		
	public XpertVarDoc ([NotNullAttribute] XpertVarDoc peer)
		:
		base (peer)
	{
  }
		

	/// <summary>
	/// Creates the element under parent with the XPERT_VAR tag.
	/// </summary>
	public XpertVarDoc ([NotNullAttribute] XactDoc parent)
		:
		base (parent, TAG_ID)
	{
  }
		
	//--------------------------------------------------

	public string  Name {
		get {
		return ReadString (ATTR_NAME);
		}
		set {
		Write (ATTR_NAME, value);
		}
	}
		

	public bool  IsEnum {
		get {
		return ReadBool (ATTR_ENUM_NAME);
		}
		set {
		Write (ATTR_ENUM_NAME, value);
		}
	}
		

	public object  Value {
		get {
		return ReadObject (ATTR_TYPE, ATTR_VALUE);
		}
		set {
		Write (ATTR_TYPE, ATTR_VALUE, value);
		}
	}
		

	protected override XMLTag  EleTag {
		get
		{return TAG_ID;}
	}
		

	public void  RemoveSelf ()
	{
		RemoveSelf (false) ;
  }
		


	public bool  GetParent([NotNullAttribute] XactDoc parent)
	{	return base.GetParent (parent);}


		//--------------------------------------------------
// make this XpertVar contain the data from the AB pair, i.e., copy the data from the AB version to the Xpert version.
	public void  PutABPair([NotNullAttribute] ABPair pair)
	{
// set the name of this var to be the same as the ABQuestion
		Name = pair.Question.Question;
// set the type of this var to be the same as the ABQuestion
		IsEnum = (pair.Question.QuestionID != 0);
// set the Value of this var to be the same as the ABAnswer
		Value = pair.Answer.Answer;
  }
		

	/// <summary>
	/// Two primitive values are compared as doubles, so an int 0 and a double 0.0 are equal. A long
	/// above 2^53 may match a neighbouring value. Two nulls are equal, and a single null is never
	/// equal to anything.
	/// </summary>
	internal static bool CompareCoerced(object obj1, object obj2)
	{
		// we do not use the Equals method because there is a chance that we can get different types that 
		// represent the same value.  Example:
		// Double, 0 could be being compared against an Integer , 0
		//   these 2 compare as equal using our method, but are different underlying types.
		// we'll default to Double for comparing primitive types, should allow for increased accuracy in
		// comparisons.

		if (obj1 == null && obj2 == null)
		{return true;}
		if (obj1 == null || obj2 == null)
		{return false;}
		// A decimal or a string is not primitive, so a decimal 1 and an int 1 compare with Equals
		// and differ.
		if (obj1.GetType().IsPrimitive && obj2.GetType().IsPrimitive)
		{
			double d1 = Convert.ToDouble (obj1);
			double d2 = Convert.ToDouble (obj2);

			return d1 == d2;
		}

		return obj1.Equals(obj2);
	}
		

	public bool  Compare([NotNullAttribute] ABPair pair)
	{
		// The name must match, including the enum rule, and the stored value must match the answer
		// after numeric coercion.
		if (Compare (pair.Question) && CompareCoerced(pair.Answer.Answer, Value))
		{return true;}

		return false;
  }
		

	public bool  Compare([NotNullAttribute] ABQuestion quest)
	{
    // Same rule as IteratedXpertVarDoc.Compare: the name matches ignoring case, and an enumerated
    // question needs the enum flag.
    return string.Compare (Name, quest.Question, System.StringComparison.CurrentCultureIgnoreCase) == 0 && (quest.QuestionID == 0 || IsEnum);
  }
		


	public void  Add([NotNullAttribute] XpertVarDoc doc)
	{	AppendChild (doc);}


	public void  Remove (XpertVarDoc doc)
	{
		RemoveChild (doc);
  }
		

	public bool  Get(int n, [NotNullAttribute] XpertVarDoc doc)
	{	return GetNthChildCheckTag (n, doc);}


	public bool  GetFirst([NotNullAttribute] XpertVarDoc doc)
	{	return GetFirstChildCheckTag (doc);}


	public bool  GetNext([NotNullAttribute] XpertVarDoc doc, [NotNullAttribute] XpertVarDoc nextDoc)
	{	return GetNextChildCheckTag (doc, nextDoc);}


	public bool  GetPrev([NotNullAttribute] XpertVarDoc doc, [NotNullAttribute] XpertVarDoc prevDoc)
	{	return GetPrevChildCheckTag (doc, prevDoc);}


	public void  Add([NotNullAttribute] IteratedXpertVarDoc doc)
	{	AppendChild (doc);}


	public void  Remove (IteratedXpertVarDoc doc)
	{
		RemoveChild (doc);
  }
		

	public bool  Get(int n, [NotNullAttribute] IteratedXpertVarDoc doc)
	{	return GetNthChildCheckTag (n, doc);}


	public bool  GetFirst([NotNullAttribute] IteratedXpertVarDoc doc)
	{	return GetFirstChildCheckTag (doc);}


	public bool  GetNext([NotNullAttribute] IteratedXpertVarDoc doc, [NotNullAttribute] IteratedXpertVarDoc nextDoc)
	{	return GetNextChildCheckTag (doc, nextDoc);}


	public bool  GetPrev([NotNullAttribute] IteratedXpertVarDoc doc, [NotNullAttribute] IteratedXpertVarDoc prevDoc)
	{	return GetPrevChildCheckTag (doc, prevDoc);}


	public bool  HasChildren()
	{	return base.HasChildren ();}


}
}
