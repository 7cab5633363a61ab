/*
 * Abstract contained-doc base marked as user preference data, which lets it satisfy the
 * UserPreferenceXactDocContainer item constraint. Its constructors only pass their arguments to
 * XactDocContained.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Busi;
using Jalterel.Core.Project;
using Core.Sys.NoRes;

namespace Core.Busi
{
	public abstract class UserPreferenceXactDocContained : XactDocContained, IUserPreferenceData
	{
		/// <summary>
		/// Redeclared abstract so that every concrete preference item must supply its own key.
		/// </summary>
		public abstract override string GetKey();

		protected UserPreferenceXactDocContained(XMLTag tag)
			: base(tag)
		{ }

		protected UserPreferenceXactDocContained([NotNull] XactDoc parent, XMLTag tag)
			: base(parent, tag)
		{ }

		protected UserPreferenceXactDocContained([NotNull] UserPreferenceXactDocContained peer)
			: base(peer)
		{ }
	}
}
