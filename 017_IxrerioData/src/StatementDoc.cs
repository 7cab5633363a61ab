using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>Opening and closing statement preference for one state, stored as XML.</summary>
	public partial class StatementDoc : UserPreferenceXactDocContained
	{
		/// <summary>
		/// Element and attribute names used when this preference is written to and read from XML;
		/// renaming one changes the stored format.
		/// </summary>
		internal static readonly XMLTag TAG_NAME                  = XMLTagStrings.GetTag ("STATEMENT");
		internal static readonly XMLTag ATTR_STATE_NAME           = XMLTagStrings.GetTag ("state");
		internal static readonly XMLTag ATTR_OPENING_STATEMENT = XMLTagStrings.GetTag ("openingStatement");
		internal static readonly XMLTag ATTR_CLOSING_STATEMENT = XMLTagStrings.GetTag ("closingStatement");

		public StatementDoc ()
			: base (TAG_NAME)
		{
		}

		public StatementDoc ([NotNull] StatementDoc peer)
			: base (peer)
		{
		}

		public string State
		{
			get { return ReadString (ATTR_STATE_NAME); }
			set { Write (ATTR_STATE_NAME, value); }
		}

		public string OpeningStatement
		{
			get { return ReadString (ATTR_OPENING_STATEMENT); }
			set { Write (ATTR_OPENING_STATEMENT, value); }
		}

		public string ClosingStatement
		{
			get { return ReadString (ATTR_CLOSING_STATEMENT); }
			set { Write (ATTR_CLOSING_STATEMENT, value); }
		}

		/// <summary>
		/// We use 'State' as the key value.
		/// </summary>
		public override string GetKey ()
		{
			// The state name is the key, so each state holds at most one opening and closing
			// statement pair.
			return State;
		}

		/// <summary>
		/// Return the metadata tags for the key values.
		/// </summary>
		public override List<XMLTag> GetKeyTags ()
		{
			// Lists only the state attribute, matching GetKey; a new list is built on each call.
			return new List<XMLTag> (new[] {ATTR_STATE_NAME});
		}
	}
}
