/*
 * View half of ProjectsControlPresenter for ordering the projects to merge. Initialize makes the
 * presenter the data context and installs callbacks on it, so the presenter can push list
 * selection, open the category dialog, raise warnings and request the project smart list, which
 * this control re-raises through its own event. Selection in the project-order list is mirrored
 * both ways as index lists on the presenter. Button handlers only delegate to presenter methods,
 * so Initialize must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Global.Model.MergeWizard;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Global.Presenter.MergeWizard;
using Ixrerio.UI.Low;
using ProgressForm = Core.UI.ProgressForm;

namespace Ixrerio.UI.ProjMergeWizard
{
	public partial class ProjectsControlView : ControlBase, IViewControl<ProjectsControlPresenter, ProjectsControlModel>
	{
        private ProjectsControlPresenter _presenter;
		public event Action<ProjectSmartListDialogPresenter> ShowProjectSmartList;

		public ProjectsControlView()
		{
			InitializeComponent();
		}

		public void Initialize(ProjectsControlPresenter presenter)
		{
			DataContext = _presenter = presenter;

			_presenter.ProjectSelectSLDisplay = ProjectSelectSLDisplay;
			_presenter.ShowCategoriesSmartList = ShowCategoriesSmartList;
			_presenter.UpdateProjOrderSelectedIndicies = UpdateProjOrderSelectedIndicies;
			_presenter.Warning += ShowWarning;
		}

		public override void CleanUpControl()
		{
			_presenter.Warning -= ShowWarning;
		}

		private void ShowWarning(string message, Action onClosed)
		{
			// The result is ignored; onClosed runs whenever the message box closes.
			MessageBoxNew.Warning(this, message, (result, model) => onClosed.RunAction());
		}

		private void UpdateProjOrderSelectedIndicies()
		{
			// Snapshot first, because changing SelectedItems can trigger selection handling that
			// rewrites ProjOrderSelectedIndices during the loop.
			var selectedIndices = new List<int>(_presenter.ProjOrderSelectedIndices);
			_lstProjOrder.SelectedItems.Clear();

			foreach (var selectedIndex in selectedIndices)
			{
				_lstProjOrder.SelectedItems.Add(_lstProjOrder.Items[selectedIndex]);
			}
		}

		private void ShowCategoriesSmartList(CatSLPresenter presenter)
		{
			// Categories are gathered only on first use. If the source document is null, the
			// method returns without showing the dialog but leaves ProjCategories as an empty
			// list, so later calls skip the scan.
			if (_presenter.ProjCategories == null)
			{
				// One step for the source project plus one per ordered project; with 3 ordered
				// projects stepCount is 4.
				int stepCount = _presenter.ProjOrderItems.Count + 1;
				int curCount = 1;
				// Build categories list
				using (var form = new ProgressForm
				    {
				        StartPosition = FormStartPosition.CenterScreen,
						CancelEventHandler = null
				    })
				{
					form.Show();

					form.ChangeStep("Inspecting " + _presenter.SourceProjSelectedItem, stepCount);
					form.StepTo(1, 1, stepCount);

					_presenter.ProjCategories = new List<string[]>();

					// add projects source categories
					var profCode = _presenter.SourceProjSelectedItem.ProfCode;
					var estName = _presenter.SourceProjSelectedItem.EstName;

                    var projDoc = _presenter.GetProjDoc(profCode, estName);

                    if(projDoc == null)
                        return;

					// add source project categories to our cat list
					_presenter.GetCategories(projDoc, _presenter.ProjCategories);

					// add the other projects categories to our cat list
					foreach (
						var estNameProfName in
							_presenter.ProjOrderItems)
					{
						form.ChangeStep("Inspecting " + estNameProfName, stepCount);
						form.StepTo(curCount, curCount, stepCount);
						curCount = curCount + 1;

						profCode = estNameProfName.ProfCode;
					    projDoc = _presenter.GetProjDoc(profCode, estNameProfName.EstName);

					    // An ordered project whose document cannot be loaded is skipped and the
					    // scan continues.
					    if (projDoc != null)
					    {
							// add this project's categories to our cat list
							_presenter.GetCategories(projDoc, _presenter.ProjCategories);	
					    }
					}

					form.Close();
				}
			}


			var catSl = new CatSLView();
			catSl.Initialize(presenter);
			catSl.ShowDialog();
		}

		public void ProjectSelectSLDisplay(ProjectSmartListDialogPresenter projectSelectSLPresenter)
		{
			// MergeWizardView subscribes to this in OnInitialize and re-raises it with itself as
			// sender.
			ShowProjectSmartList.RunAction(projectSelectSLPresenter);
		}

		private void ProjOrderSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Rebuilt from scratch on every change; IndexOf maps equal items to their first
			// position.
			_presenter.ProjOrderSelectedIndices.Clear();
			foreach (var selectedItem in _lstProjOrder.SelectedItems)
			{
				_presenter.ProjOrderSelectedIndices.Add(_lstProjOrder.Items.IndexOf(selectedItem));	
			}
		}

		#region Handlers and Checkers

		private void UpClick(object sender, RoutedEventArgs e)
		{
			_presenter.MoveUpClick();
		}

		private void DownClick(object sender, RoutedEventArgs e)
		{
			_presenter.MoveDownClick();
		}

		private void AddClick(object sender, RoutedEventArgs e)
		{
			_presenter.AddEstimatesClick();
		}

		private void RemoveClick(object sender, RoutedEventArgs e)
		{
			_presenter.RemoveClick();
		}
		#endregion

	}
}
