/*
 * Code-behind for the original-description dialog. On initialize it points the view model's
 * AfterOk and AfterCancel callbacks at a method that closes this window. On close cleanup it sets
 * them back to null, so the view model no longer holds delegates into the closed window.
 */
using System.CodeDom.Compiler;
using System.Windows;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.XactContents
{
	/// <summary>
	/// Interaction logic for OrigDescriptionView.xaml
	/// </summary>
	public partial class OrigDescriptionView
	{
		public OrigDescriptionView()
		{
			InitializeComponent();
		}

		public override void OnInitialize([NotNull]OrigDescriptionViewModel viewModel)
		{
			base.OnInitialize(viewModel);

			if (_viewModel != null)
			{
				_viewModel.AfterCancel = CloseWindow;
				_viewModel.AfterOk = CloseWindow;
			}
		}

		protected override void OnClosedCleanUp()
		{
			if (_viewModel != null)
			{
				_viewModel.AfterCancel = null;
				_viewModel.AfterOk = null;
			}
			base.OnClosedCleanUp();
		}

		private void CloseWindow()
		{
			Close();
		}
	}

	public class OrigDescriptionViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, OrigDescriptionViewModel>
	{
	}
}
