using TinyMessenger;
using Ixrerio.Interface.ITables;

namespace Shared.Messages
{
	/// <summary>
	/// Every project message carries its estimate key as Content, so subscribers can filter by
	/// project.
	/// </summary>
	public abstract class BaseProjectMessage : GenericTinyMessage<EstimateKeyPlus>
	{
		protected BaseProjectMessage(object sender, EstimateKeyPlus estKey)
			: base(sender, estKey)
		{
		}

		// As 180's messages named them (the desktop's LocalProjectsPresenter reads them): the codes of the key.
		public string ProjectCode => Content?.ProjectName;
		public string ProfileCode => Content?.ProfileCode;
	}
}
