/*
 * Backs a toolbox dialog. On construction it starts two async loads: one fills the project list
 * and selects its first entry, and the other fills the token grid. Each load raises its busy flag
 * until its callback has run. Whenever a project is selected, it is also passed to the
 * OfficeTemplates view model. The copy command puts the selected tokens on the clipboard. The
 * smart list command raises an event carrying a child dialog presenter, and an OK close of that
 * dialog adds and selects the chosen project.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.ViewModel;

namespace Ixrerio.MP.Global.Presenter
{
	/// <summary>
	/// This is the Presenter for the Toolbox page.
	/// </summary>
	public class OfficeTemplateToolboxPresenter : PresenterDialog<OfficeTemplateToolboxModel>
	{

		#region Fields

		public event Action<ProjectSmartListDialogPresenter> ShowProjectSmartListDialog;

		[NotNull]
		ObservableCollection<SortedTokenItem> _tokenItemList = new ObservableCollection<SortedTokenItem>();
		[NotNull]
		public ObservableCollection<SortedTokenItem> TokenItemList
		{
			get { return _tokenItemList; }
			private set
			{
				_tokenItemList = value;
				OnChange(() => TokenItemList);
			}
		}

		[NotNull]
		ObservableCollection<ProjectData> _projectList = new ObservableCollection<ProjectData>();
		[NotNull]
		public ObservableCollection<ProjectData> ProjectList
		{
			get { return _projectList; }
			private set
			{
				_projectList = value;
				OnChange(() => ProjectList);
			}
		}

		bool _isProjectListBusy;
		public bool IsProjectListBusy
		{
			get { return _isProjectListBusy; }
			set
			{
				_isProjectListBusy = value;
				OnChange(() => IsProjectListBusy);
			}
		}

		bool _isTokenGridBusy;
		public bool IsTokenGridBusy
		{
			get { return _isTokenGridBusy; }
			set
			{
				_isTokenGridBusy = value;
				OnChange(() => IsTokenGridBusy);
			}
		}

		public string SmartListLabel { get { return RS.GLOBAL_SMART_LIST; } }

		ProjectData _selectedProject;
		[CanBeNull]
		public ProjectData SelectedProject
		{
			get { return _selectedProject; }
			set
			{
				// The selection is written into OfficeTemplates before the change notice, so that
				// view model already holds it when bindings refresh.
				OfficeTemplates.SelectedProject = value;
				_selectedProject = value;
				OnChange(() => SelectedProject);
			}
		}

		[NotNull]
		public RelayCommandBase ProjectSmartListCommand { get; private set; }

		public System.Collections.IList SelectedTokens { get; set; }

		[NotNull]
		public RelayCommandBase CopyTokensCommand { get; private set; }

		public OfficeTemplatesViewModel OfficeTemplates { get; private set; }


		#endregion

		public OfficeTemplateToolboxPresenter([NotNull] OfficeTemplateToolboxModel model)
			: base(model)
		{
			// This is created before the loads start because the SelectedProject setter writes
			// into OfficeTemplates.
			OfficeTemplates = new OfficeTemplatesViewModel(null, false, model.Xm8State);
			ProjectSmartListCommand = new RelayCommand(OnProjectSmartListCommand);
			CopyTokensCommand = new RelayCommand(OnCopyTokensCommand);
			PrepareProjectData();
			PrepareTokenList();
		}

		void OnCopyTokensCommand()
		{
			if (SelectedTokens != null && SelectedTokens.Count > 0)
			{
				// Each selected row is cast to SortedTokenItem, and a row of any other type throws
				// InvalidCastException during enumeration.
				IEnumerable<string> selectedTokens = from t in SelectedTokens.Cast<SortedTokenItem>() select t.Token;

                // For example, tokens A and B give "A\nB", with no trailing newline.
                string text = String.Join("\n", selectedTokens);

				System.Windows.Clipboard.SetText(text);
			}
		}

		void PrepareProjectData()
		{
			IsProjectListBusy = true;

			_model.GetProjectDataAsync(items =>
				{
					if (items != null)
					{
						// Null entries and entries with an empty name are dropped before mapping.
						IEnumerable<EstimateSelectionItem> filteredItems = items.Where(item => item != null && !String.IsNullOrEmpty(item.Name));
						ProjectList = new ObservableCollection<ProjectData>(
							filteredItems.Select(item =>
								new ProjectData
								{
									ProjectName = item.Name,
									ProfileName = Language.GetTranslatedProfileName(_model.Xm8State.CoreTables.ProfileMethods.GetProfileName(item.Profile)),
									ProfileCode = item.Profile
								})
							);

						// An empty result leaves SelectedProject unchanged.
						if (ProjectList.Count > 0)
						{
							SelectedProject = ProjectList.First();
						}
					}

					// This runs even when items is null, so the busy flag is always cleared.
					IsProjectListBusy = false;
				});
		}

		void PrepareTokenList()
		{
			IsTokenGridBusy = true;

			_model.GetXpertAliasSelectionItemsAsync(items =>
				{
					// A new collection sorted by DisplayText replaces the old one through the
					// setter, which raises the change notice so the grid rebinds.
					TokenItemList = new ObservableCollection<SortedTokenItem>(
						items.Select(item =>
							new SortedTokenItem
							{
								DisplayText = _model.Xm8State.Translator.TokenDescToDisplay(item.Name, item.Desc),
								TokenName = _model.Xm8State.Translator.TokenCodeToDisplay(item.Name)
							}).OrderBy(token => token.DisplayText));

					IsTokenGridBusy = false;
				});
		}

		void ProjectDataTransferClosed([NotNull] ProjectSmartListDialogModel model)
		{
			if (model.DialogResult == Result.OK)
			{
                string displayName;
                string profile;
                string status;

                model.GetSelectedProjInfo(out displayName, out profile, out status);

                string profileName = Language.GetTranslatedProfileName(model.Xm8State.CoreTables.ProfileMethods.GetProfileName(profile));
                var item = new ProjectData { ProjectName = displayName, ProfileName = profileName, ProfileCode = profile };

				// Contains uses ProjectData's equality to decide; whether or not the item is
				// added, it becomes the selection.
				if (!ProjectList.Contains(item))
				{
					ProjectList.Add(item);
				}

				SelectedProject = item;
			}
		}

		void OnProjectSmartListCommand()
		{
            var presenter = new ProjectSmartListDialogPresenter(new ProjectSmartListDialogModel(_model.Xm8State));
			// The close handler is attached before the event is raised so the dialog's result is
			// received.
			presenter.WindowClosedEvent += ProjectDataTransferClosed;
			ShowProjectSmartListDialog.RunAction(presenter);
		}

		public override void Initialized()
		{
		}
	}
}
