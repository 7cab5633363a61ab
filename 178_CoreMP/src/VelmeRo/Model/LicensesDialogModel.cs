/*
 * Carries the inputs of a licenses dialog: three flags, the install data and the core state, all
 * fixed at construction, plus a ReturnState that stays settable.
 */
using Core.Sys;
using Core.Data.VelmeRo;
using Core.Interface.ITables;

namespace Core.MP.VelmeRo.Model {

	public class LicensesDialogModel : IModel {
		
		public bool Adding { get; private set; }

		public bool VelmeRo { get; private set; }

		public bool AllowZeroLicenses { get; private set; }

		[NotNull]
		public InstallData InstallData { get; private set; }

		[NotNull]
		public ICoreState CoreState { get; private set; }

		/// <summary>
		/// The constructor does not set this. KeyCodeDialogModel, by contrast, starts its
		/// ReturnState at Cancel.
		/// </summary>
		[NotNull]
		public InstallReturnState ReturnState { get; set; }

		public LicensesDialogModel(
			bool adding,
			bool velmeRo,
			bool allowZeroLicenses,
			[NotNull]
			InstallData installData,
			[NotNull]
			ICoreState coreState)
		{
			this.Adding = adding;
			this.VelmeRo = velmeRo;
			this.AllowZeroLicenses = allowZeroLicenses;
			this.InstallData = installData;
			this.CoreState = coreState;
		}
	}
}
