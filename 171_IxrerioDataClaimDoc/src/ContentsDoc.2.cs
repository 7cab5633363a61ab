/*
 * Presents the CONTENTS element of a claim as read-only flags for where contents were, from
 * basement up to second floor and above, and whether they are household items; the prior-condition
 * reading comes from the ConditionsDoc base.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
	public partial class ContentsDoc : ConditionsDoc
	{
		/// <summary>
		/// C# runs this once before the first instance is created, so TAG_NAME is already set when
		/// the constructor passes it to the base.
		/// </summary>
		static ContentsDoc()
		{
			TAG_NAME = XMLTagStrings.GetTag("CONTENTS");
			ATTR_LOCATION = XMLTagStrings.GetTag("location");
			ATTR_TYPE = XMLTagStrings.GetTag("type");
			ATTR_BASEMENT = XMLTagStrings.GetTag("basement");
			ATTR_BASEMENT_FIRST = XMLTagStrings.GetTag("basementFirst");
			ATTR_FIRST_FLOOR = XMLTagStrings.GetTag("firstFloor");
			ATTR_FIRST_FLOOR_ABOVE = XMLTagStrings.GetTag("firstFloorAbove");
			ATTR_SECOND_FLOOR_ABOVE = XMLTagStrings.GetTag("secondFloorAbove");
			ATTR_HOUSEHOLD = XMLTagStrings.GetTag("household");
			ATTR_OTHER_THAN_HOUSEHOLD = XMLTagStrings.GetTag("otherThanHousehold");
		}
		public ContentsDoc(XactDoc parent)
			: base(parent, TAG_NAME){}

		/// <summary>
		/// Each flag reads its own attribute, so several can be true at once and nothing here makes
		/// them exclusive.
		/// </summary>
		public bool Basement
		{
      get { return ReadBool(ATTR_BASEMENT); }
		}
    public bool FirstFloor
    {
      get { return ReadBool(ATTR_FIRST_FLOOR); }
    }
    public bool BasementAndFirstFloor
    {
      get { return ReadBool(ATTR_BASEMENT_FIRST); }
    }
    public bool FirstFloorAndAbove
    {
      get { return ReadBool(ATTR_FIRST_FLOOR_ABOVE); }
    }
    public bool SecondFloorAndAbove
    {
      get { return ReadBool(ATTR_SECOND_FLOOR_ABOVE); }
    }
    public bool Household
    {
      get { return ReadBool(ATTR_HOUSEHOLD); }
    }
    public bool OtherThanHousehold
    {
      get { return ReadBool(ATTR_OTHER_THAN_HOUSEHOLD); }
    }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_NAME; } }
	}
}
