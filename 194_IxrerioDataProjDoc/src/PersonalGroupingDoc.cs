/*
 * Models user-defined image groups as a tree in which each group is a container of further groups.
 * Each group carries an ID written with the UIG prefix, a name and an expanded flag. FullPath
 * walks up through the parent groups to build a slash-separated path of names.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	// Represents a projects user-image groups
	[SchemaElement(RecursiveDefinition=true)]
	[ClassCertified(NoMonetaryCalculations = true)]
	public class PersonalGroupingDoc : XactDocContainer<PersonalGroupingDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("USER_DEF_IMG_GRP");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_EXPANDED = XMLTagStrings.GetTag("expanded");

		private const string ID_PREFIX = "UIG";


		public PersonalGroupingDoc() : base(TAG_NAME) {}

		public PersonalGroupingDoc([NotNull] PersonalGroupingDoc		peer)
			: base(peer) {}

		public PersonalGroupingDoc([NotNull] XactDoc					parent)
			: base(parent, TAG_NAME) {}


		#region Parent Methods
		public bool GetGroupParent(out PersonalGroupingDoc parent)
		{
			// A fresh wrapper is filled by GetParent and accepted only if its tag is the group
			// tag. A group whose parent is some other element therefore counts as having no group
			// parent.
			parent = new PersonalGroupingDoc();
			if (!GetParent(parent) || parent.DocTag != TAG_NAME)
				return false;
			return true;
		}
		#endregion

		public string FullPath
		{
			get
			{
				PersonalGroupingDoc parentGrp;
				if(GetGroupParent(out parentGrp))
				{
					// The recursion stops at the topmost group, which returns an empty path, so
					// its own name is never included: for groups Root > A > B, Root gives "", A
					// gives "A" and B gives "A/B".
					string path = parentGrp.FullPath;
					if(string.IsNullOrEmpty(path))
						return this.Desc;

					return path + "/" + this.Desc;
				}
				return "";
			}
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public void Assign([NotNull] PersonalGroupingDoc peer)
		{
			base.Assign(peer);
		}

		// ID of group
		public int ID
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_string ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadIDAttribute(IDPrefix); }
			set { WriteIDAttribute(IDPrefix, value); }
		}

		#region Delete Support

		public string FullID
		{
			// Joins the prefix and the number, so ID 12 gives "UIG12".
			get { return IDPrefix + ID; }
		}

		#endregion

		// Description of group
		public string Desc
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_string, 
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		// Is it expanded
		public bool		Expanded
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_string ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadBool(ATTR_EXPANDED); }
			set { Write(ATTR_EXPANDED, value); }
		}

		#region Schema Support

		[NotNull]
		public static string IDPrefix
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return ID_PREFIX; }
		}

		#endregion
	}
}
