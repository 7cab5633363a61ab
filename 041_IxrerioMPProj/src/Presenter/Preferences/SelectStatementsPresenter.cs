using System;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.Data;
using System.Collections.ObjectModel;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using Core.Data.Enums;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
	/// <summary>Presenter for the <see cref="SelectStatementsModel"/> class.</summary>
	public class SelectStatementsPresenter : PresenterDialog<SelectStatementsModel>
	{
		#region fields

		private const string OPENING = "opening";
		private const string CLOSING = "closing";
		public Action<ModelStatementSLDialogPresenter> ShowStatementSL;
		
		internal ModelStatementSLDialogPresenter StatementSLDialogPresenter;
		#endregion

		#region initialization

		/// <summary>Initializes a new instance of the <see cref="SelectStatementsPresenter"/> class.</summary>
		/// <param name="model">The model for this presenter.</param>
		public SelectStatementsPresenter(SelectStatementsModel model)
			: base(model)
		{
            // OK creates a new statement document unless editing, then copies the selected state
            // and statements into it.
            OKCommand = new RelayCommand(() =>
            {
                _model.StoreStatementDoc = true;

                if (!_model.IsEdit)
                {
                    _model.StatementDoc = new StatementDoc();
                }

                // Relies on SelectedState being valid; OK only makes sense once a state is chosen.
                _model.StatementDoc.State = AvailableStates[SelectedState];
                _model.StatementDoc.OpeningStatement = OpeningStatement;

                // The closing statement is stored only when that feature is available; otherwise
                // the document keeps its previous closing statement.
                if (ClosingStatementVisible)
                    _model.StatementDoc.ClosingStatement = ClosingStatement;

                CloseWindow();
            })
            {
                // OK starts disabled and is only enabled once a statement is set.
                IsEnabled = false
            };

            CancelCommand = new RelayCommand(() =>
            {
                // Cancel records that nothing should be stored before the window closes.
                _model.StoreStatementDoc = false;
                CloseWindow();
            });

            // The statement pickers start enabled only when editing; in a new document they wait
            // for a state.
            OpeningStatementSLCommand = new RelayCommand(() => RunShowStatementSL(OPENING))
            {
                IsEnabled = _model.IsEdit
            };

            ClosingStatementSLCommand = new RelayCommand(() => RunShowStatementSL(CLOSING))
            {
                IsEnabled = _model.IsEdit
            };
		}
        public override void Initialized()
        {
            TestEventList(ShowStatementSL);
        }
		#endregion
		#region properties
		/// <summary>Command used for OK button.</summary>
		public RelayCommand OKCommand { get; private set; }
        /// <summary>Command used for cancel button.</summary>
        public ICommand CancelCommand { get; private set; }
        /// <summary>Command used to display list of opening statements.</summary>
        public RelayCommand OpeningStatementSLCommand { get; private set; }
        /// <summary>Command used to display list of closing statements.</summary>
        public RelayCommand ClosingStatementSLCommand { get; private set; }

		/// <summary>True to allow the user to select a new country.</summary>
		public bool CountryEnabled { get { return !_model.IsEdit; } }
		/// <summary>The items to show in the country combobox.</summary>
		public ObservableCollection<string> AvailableCountries { get { return _model.AvailableCountries; } }
		/// <summary>Selects the country to use. -1 to select no country.</summary>
		public int SelectedCountry
		{
			get { return _model.SelectedCountry; }
			set
			{
				_model.SelectedCountry = value;
				OnChange("SelectedCountry");
                // The state list depends on the country, so its bindings are refreshed too.
                OnChange("AvailableStates");
                OnChange("StateEnabled");
			}
		}

		/// <summary>True to allow the user to select a new state.</summary>
		public bool StateEnabled { get { return (SelectedCountry >= 0) && (!_model.IsEdit); } }
		/// <summary>Items to show in the state combobox.</summary>
		public ObservableCollection<string> AvailableStates { get { return _model.AvailableStates; } }
		/// <summary>Selects the state to use. -1 to select no state.</summary>
		public int SelectedState
		{
			get { return _model.SelectedState; }
			set
			{
				_model.SelectedState = value;
				OnChange("SelectedState");

				if (value < 0)
				{
					// Clearing the state disables OK, but choosing a state does not enable it;
					// only a statement change does.
					OKCommand.IsEnabled = false;
					OpeningStatementSLCommand.IsEnabled = false;
					ClosingStatementSLCommand.IsEnabled = false;
				}
				else
				{
					OpeningStatementSLCommand.IsEnabled = true;
					ClosingStatementSLCommand.IsEnabled = true;
				}
			}
		}
		
		/// <summary>The opening statement to show. May not be null.</summary>
		public string OpeningStatement
		{
			get { return _model.OpeningStatement; }
			set
			{
				_model.OpeningStatement = value;
				EnableOKButton();
				OnChange("OpeningStatement");
			}
		}
		/// <summary>The closing statement to show. May not be null.</summary>
		public string ClosingStatement
		{
			get { return _model.ClosingStatement; }
			set
			{
				_model.ClosingStatement = value;
				EnableOKButton();
				OnChange("ClosingStatement");
			}
		}
        /// <summary>True to show the Closing statment combobox, false otherwise.</summary>
        public bool ClosingStatementVisible { get { return _model.Xm8State.IsAvailable(AvailableEnum.ClosingStatement); } }
		#endregion
		
		#region methods
		/// <summary>Enables the OK button only when there is at least one statement selected.</summary>
		private void EnableOKButton()
		{
			// Both statements must be non-null, or Length throws.
			if (OpeningStatement.Length == 0 && ClosingStatement.Length == 0)
			{
				OKCommand.IsEnabled = false;
			}
			else
			{
				OKCommand.IsEnabled = true;
			}
		}

		private void RunShowStatementSL(string statementType)
		{
			// Profiles are loaded asynchronously; the dialog opens in the callback.
			_model.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.Statements, profiles =>
            {
                SetupStatementsSLDialog(statementType, profiles);
            });
		}

        internal ModelStatementSLDialogModel SetupStatementsSLDialog(string statementType, List<string> profiles)
        {
            var slModel = new ModelStatementSLDialogModel(_model.Xm8State, null, profiles, true, _model.ReadOnly)
                { Tag = statementType };
            StatementSLDialogPresenter = new ModelStatementSLDialogPresenter(slModel);
            // The handler is added on each open, so each new presenter gets its own subscription.
            StatementSLDialogPresenter.WindowClosedEvent += ModelStatementSLClosed;
            SysAction.RunAction(ShowStatementSL, StatementSLDialogPresenter);
            return slModel;
        }

        private void ModelStatementSLClosed(ModelStatementSLDialogModel slModel)
        {
            var stmtData = StatementSLDialogPresenter.StatementSLViewModel;

            // If we didn't click "Select" then done
            if (!stmtData.DialogAccepted) return;

            // make sure we know opening or closing
            if (slModel.Tag == null) return;
            string type = slModel.Tag as string;

        	string statementText;

            // get statement to show based on whether we clicked "None" or a statement
            if (stmtData.WasNoneLinkClicked)
            {
            	// Picking "None" stores the localized "none" text as the statement, which also
            	// enables OK.
            	statementText = RS.REP_UI_NONE;
            }
            else
            {
                // make sure we selected something
                if (stmtData.SelectedRows.Count == 0) return;
            	// Only the first selected row is used.
            	statementText = (stmtData.SelectedRows[0] as Ixrerio.Data.SmartListRows.ModelStatementRow).Name;
            }

            // set statement text on this dialog
            switch (type)
            {
                case OPENING: OpeningStatement = statementText; break;
                case CLOSING: ClosingStatement = statementText; break;
            }
        }
        #endregion
	}
}
