/*
 * Carries the inputs of a license-change dialog: the install's license info, the adding flag and
 * the core state, all stored as passed in. Only Adding can be set again later.
 */
using Core.Sys;
using Core.Interface.ITables;
using Core.Data;
using Core.Busi;
using Core.Busi.VelmeRo;

namespace Core.MP.VelmeRo.Model{
	public class ChangeLicensesDialogModel : IModel {

		// ***
		// *** Constructors
		// ***

		public ChangeLicensesDialogModel(
			bool adding,
			[NotNull]
			InstallInfo info,
			[NotNull]
			ICoreState coreState)
		{
			this.Adding = adding;
			this.Info = info;
			this.CoreState = coreState;
		}

		// ***
		// *** Implementation
		// ***

		[NotNull]
		internal InstallInfo Info { get; private set; }

		internal bool Adding { get; set; }

		[NotNull]
		internal ICoreState CoreState { get; private set; }

	}

}
