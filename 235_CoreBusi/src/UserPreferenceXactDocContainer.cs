/*
 * Generic XactDocContainer for preference items, itself marked as preference data. T must derive
 * from UserPreferenceXactDocContained and have a parameterless constructor, and construction
 * requires a parent doc.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.Strings;
using Core.Sys.XactDocs;
using Core.Busi;
using Jalterel.Core.Project;
namespace Core.Busi
{
	public class UserPreferenceXactDocContainer<T> : XactDocContainer<T>, IUserPreferenceData
		where T : UserPreferenceXactDocContained, IUserPreferenceData, new()
	{
		protected UserPreferenceXactDocContainer([NotNull] XactDoc parent, XMLTag tag)
			: base(parent, tag)
		{ }
	}
}
