using Core.App.QualityAgent.Models;
using MVCSharp.Winforms;

namespace Core.App.QualityAgent.ApplicationLogic
{
	/// <summary>
	/// Interface to be implemented by the MainView
	/// </summary>
	public interface IMainView
	{
		/// <summary>
		/// Receives the report details model the view edits.
		/// </summary>
		void SetModel(MainFormModel model);
	}
}
