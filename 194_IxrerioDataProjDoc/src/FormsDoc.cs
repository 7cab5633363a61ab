/*
 * Defines a FORM element holding a name and edition date, and a FORMS container of such elements.
 * The container's helpers walk the children with GetFirst and GetNext, in the order those calls
 * return them, stopping at null. They build display strings or test name prefixes.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class FormDoc : XactDocContained
	{
		#region Statics and Const
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FORM");
		internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("editionDate");
		#endregion

		public FormDoc() : base(TAG_NAME) { }
		public FormDoc([NotNull] FormDoc peer) : base(peer) { }


		//////////////////////////////////////////////////
		// methods and members
		//////////////////////////////////////////////////
		#region XactDocContained

		protected override XMLTag EleTag
		{
			get
			{
				// The container uses this tag to identify each FORM child.
				return TAG_NAME;
			}
		}

		public string EditionDate
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
							Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_DATE); }
			set { Write(ATTR_DATE, value); }
		}

		public string Name
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
							Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}
		#endregion
	}

	//////////////////////////////////////////////////
	// FormsDoc
	//////////////////////////////////////////////////
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class FormsDoc : XactDocContainer<FormDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FORMS");

		public FormsDoc() : base(TAG_NAME) { }
		public FormsDoc([NotNull] FormsDoc peer) : base(peer) { }
		public FormsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		#region XactDocContained
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
		#endregion

		/// <summary>
		/// Appends "name date, " per form and trims the last separator. Forms F1 with edition E1
		/// and F2 with edition E2 give "F1 E1, F2 E2". No forms give "".
		/// </summary>
		public string CommaDelimitedList()
		{
			string result = "";
			FormDoc form;
			GetFirst(out form);
			while (null != form)
			{
				result += form.Name + " " + form.EditionDate + ", ";
				GetNext(ref form);
			}

			// The length check keeps Substring from running on an empty result.
			if (result.Length > 0)
				result = result.Substring(0, result.Length - 2);

			return result;
		}

        /// <summary>
        /// Joins only the names, sorted, with ", ". Names B then A give "A, B"; no forms give "".
        /// </summary>
        public string FormWithOutDateList()
        {
            List<string> formNames = new List<string>();
            FormDoc form;
            GetFirst(out form);
            while (null != form)
            {
                formNames.Add(form.Name);
                GetNext(ref form);
            }

            // Uses the default string comparer, so the output order does not follow container
            // order.
            formNames.Sort();

            string result = "";
            for(int i = 0; i < formNames.Count; i += 1)
            {
                if (i >= 1)
                {
                    result += ", ";
                }
                result += formNames[i];
            }

            return result;
        }

		/// <summary>
		/// Returns true as soon as any form name starts with "CP"; false when none does or the
		/// container is empty.
		/// </summary>
		public bool StartsWithCP()
		{
			bool result = false;
			FormDoc form;
			GetFirst(out form);
			while (null != form)
			{
				if (form.Name.StartsWith("CP"))
				{
					result = true;
					// Stops the walk at the first match, so later forms are not read.
					break;
				}

				GetNext(ref form);
			}

			return result;
		}
	}
}
