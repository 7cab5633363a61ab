using System;

namespace Core.Sys
{
	/// <summary>
	/// XML element for a variable that holds a list of IXV_VALUE children. Name and the enum flag
	/// are attributes.
	/// </summary>
	internal sealed partial class IteratedXpertVarDoc : XactDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("ITERATED_XPERT_VAR") ;
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag ("name") ;
		private static readonly XMLTag ATTR_ENUM_NAME = XMLTagStrings.GetTag ("enumName") ;

	//--------------------------------------------------
	public IteratedXpertVarDoc ()
		:
		base (TAG_NAME)
	{
  }
		

	public IteratedXpertVarDoc (int empty)
		:
		base (empty)
	{
  }
		
	public IteratedXpertVarDoc ([NotNullAttribute] IteratedXpertVarDoc peer)
		:
		base (peer)
	{
  }
		
	//--------------------------------------------------

	protected override XMLTag  EleTag {
		get
		{return TAG_NAME;}
	}
		

	public string  Name {
		get {
		return ReadString (ATTR_NAME);
		}
		set {
		Write (ATTR_NAME, value);
		}
	}
		

	/// <summary>
	/// Read from the enumName attribute, which is stored as a boolean flag.
	/// </summary>
	public bool  IsEnum {
		get {
		return ReadBool (ATTR_ENUM_NAME);
		}
		set {
		Write (ATTR_ENUM_NAME, value);
		}
	}
		
//--------------------------------------------------
// compare this iterated var against an AB Question.
// 	returns true if they match.
	public bool  Compare([NotNullAttribute] ABQuestion quest)
	{
		// Names match ignoring case under the current culture, so results can differ between
		// machine locales.
		if (string.Compare (Name, quest.Question, System.StringComparison.CurrentCultureIgnoreCase) == 0)
		{// match so far, so check if we need to check the enumName, as well.
			// A QuestionID other than 0 marks an enumerated question. It then matches only a
			// variable flagged as enum.
			if (quest.QuestionID != 0)
			{
				if (IsEnum)
				{return true;}// we got the right question and answer.
			}
			else
			{return true;}// we got the right question, no answer to match.
		}
		return false;
  }
		


	public void  Add([NotNullAttribute] IXV_ValueDoc doc)
	{	AppendChild (doc);}


	/// <summary>
	/// n is passed unchanged to GetNthChildCheckTag. A false result means no child of this tag was
	/// found at that position.
	/// </summary>
	public bool  Get(int n, [NotNullAttribute] IXV_ValueDoc doc)
	{	return GetNthChildCheckTag (n, doc);}


	public bool  GetFirst([NotNullAttribute] IXV_ValueDoc doc)
	{	return GetFirstChildCheckTag (doc);}


	public bool  GetNext([NotNullAttribute] IXV_ValueDoc doc, [NotNullAttribute] IXV_ValueDoc nextDoc)
	{	return GetNextChildCheckTag (doc, nextDoc);}


	public bool  HasChildren()
	{	return base.HasChildren ();}


}
}
