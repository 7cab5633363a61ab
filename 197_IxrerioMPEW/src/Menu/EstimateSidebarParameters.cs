/*
 * Carries the per-section parameter objects and the save-and-exit command that the estimate side
 * menu hands to its children. CleanUp drops every one of these references, and the side menu calls
 * it when it is disposed.
 */
using System.Windows.Input;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using Ixrerio.MP.EW.Menu.Photos;
using Ixrerio.MP.EW.Presenter;

namespace Ixrerio.MP.EW.Menu
{
	public class EstimateSidebarParameters
	{
		public ClaimInfoParameters ClaimInfoParameters { get; set; }

		public ToolsParameters ToolsParameters { get; set; }

		public EstimateParameters EstimateParameters { get; set; }

		public PhotosParameters PhotosParameters { get; set; }

		public RequiredParameters RequiredParameters { get; set; }

		public ICommand SaveExitCommand { get; set; }

		public void CleanUp()
		{
			ClaimInfoParameters = null;
			ToolsParameters = null;
			EstimateParameters = null;
			PhotosParameters = null;
			RequiredParameters = null;
			SaveExitCommand = null;
		}
	}
}
