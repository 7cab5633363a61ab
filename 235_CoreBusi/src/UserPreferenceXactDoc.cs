/*
 * Adds the user-preference marker interface to XactDoc. The protected constructors only pass their
 * arguments to the base constructors, so only derived classes can create instances.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Busi;
using Jalterel.Core.Project;

namespace Core.Busi
{
	public class UserPreferenceXactDoc : XactDoc, IUserPreferenceData
	{
		protected UserPreferenceXactDoc(XMLTag tag)
			: base(tag)
		{ }

		protected UserPreferenceXactDoc([NotNull] XactDoc parent, XMLTag tag)
			: base(parent, tag)
		{ }

		protected UserPreferenceXactDoc([NotNull] UserPreferenceXactDoc peer)
			: base(peer)
		{ }
	}
}
