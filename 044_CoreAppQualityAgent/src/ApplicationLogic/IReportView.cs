/*
 * Contract for a view that is handed an ErrorReport to display.
 */
using Core.App.QualityAgent.Models;


namespace Core.App.QualityAgent.ApplicationLogic
{
	public interface IReportView
	{
		void SetModel(ErrorReport model);
	}
}
