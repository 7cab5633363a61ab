using Core.Sys;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;

namespace Core.MP.VelmeRo.Model {
	public class KeyCodeDialogModel : IModel {

		public bool CDKeyEnabled { get; set; }

		public bool UseSetup { get; set; }

		/// <summary>
		/// Specifies which button was clicked to close the form.
		/// </summary>
		[NotNull]
		public InstallReturnState ReturnState { get; set; }

		[NotNull]
		public InstallData InstallData { get; private set; }

		[NotNull]
		public ICoreState CoreState { get; private set; }

		[NotNull]
		public string CDKeyText { get; set; }

		public KeyCodeDialogModel(
			[NotNull]
			ICoreState coreState,
			[NotNull]
			InstallData installData,
			bool useSetup)
		{
			this.CoreState = coreState;
			// Stays Cancel unless a closing button sets another value.
			this.ReturnState = InstallReturnState.Cancel;
			this.UseSetup = useSetup;
			this.InstallData = installData;
			// Key entry starts enabled with empty text, so CDKeyText is never null at first.
			this.CDKeyEnabled = true;
			this.CDKeyText = string.Empty;
		}
	}
}
