/*
 * Backs the editing of an estimate's report text: the company header, the policy type, and the
 * opening and closing statements. Each command opens a pop-up by raising one of the Show/Open
 * events for the view to handle. When the pop-up closes or finishes, its chosen value comes back
 * through a property setter that writes to the model, raises a change notification and raises
 * ValueChanged. Company header work runs under two lock-guarded flags, one for reloading the
 * available codes and one for loading a header document. While either flag is set, header changes
 * are blocked, and a header load asked for during a code reload waits until that reload ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Core.Sys;
using System.Collections.ObjectModel;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Global.ViewModel;
using Core.MP.Presenter.UI.Extended;
using Core.MP.Model.UI.Extended;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Core.MP.Model;
using Ixrerio.Data.Res;
using System.Threading;
using Core.Busi;
using Core.Data;

namespace Ixrerio.MP.EWD.Presenter.ParameterInfo
{
	/// <summary>
	/// Presenter for the report text panel, also usable as an IInspectionPresenter; its SaveData
	/// and ReloadData do no work because every edit is written straight into the model.
	/// </summary>
	public class ReportTextPresenter : Presenter<ReportTextModel>, IInspectionPresenter
	{
		#region ct-or

		private delegate void PresenterClosed();

		/// <summary>
		/// Raised at most once, by CleanUpPresenter, which clears the subscriber list after
		/// invoking it.
		/// </summary>
		private event PresenterClosed PresenterClosedEvent;

		public ReportTextPresenter(ReportTextModel model)
			: base(model)
		{
			Ixrerio.Interface.ITables.IXm8State state = model.State;
			// Starts disabled and is enabled only in the profile callback below, once
			// ProfilesAvailableWithModifyCompanyHeader has been filled in.
			this.CompanyHeaderCommand = new RelayCommand(this.OnCompanyHeaderCommand ) { IsEnabled = false };
			this.PolicyTypeCommand = new RelayCommand( this.OnPolicyTypeCommand );
			this.OpeningStatementSLCommand = new RelayCommand( this.OnOpeningStatementSLCommand );
			this.ClosingStatementSLCommand = new RelayCommand( this.OnClosingStatementSLCommand );
			this.OpeningStatementEditCommand = new RelayCommand( this.OnOpeningStatementEditCommand );
			this.ClosingStatementEditCommand = new RelayCommand( this.OnClosingStatementEditCommand );
			
			this.PolicyTypes = new ObservableCollection<string>( );
			// Seeded with the current code so the bound list can show the selection before the
			// first asynchronous refresh completes.
			this.AvailableCompanyHeaderCodes = new ObservableCollection<string>( ) { model.CurrentCompanyHeaderCode };
			this._companyHeaderLockObj = new object( );
			
			IsReportsBusy = true;
			this._modifyOpeningStatements = state.IsAvailable(AvailableEnum.ModifyModelOpeningStatement);
			// The profiles must be stored before RefreshAvailableCompanyHeadersAsync runs, because
			// that method checks the current profile against this list.
			state.GetProfilesWithAvailableAsync( AvailableEnum.WRITE_COMPANY_HEADER, ( List<string> profiles ) =>
			{
				CompanyHeaderCommand.IsEnabled = true;
				_model.ProfilesAvailableWithModifyCompanyHeader = profiles;
				RefreshAvailableCompanyHeadersAsync( );
				IsReportsBusy = false;
			} );
			this.ShowClosingStatement = state.IsAvailable( AvailableEnum.MODIFY_CLOSING_MODEL_STATEMENTS );
			this.ShowPolicyType = state.IsAvailable( AvailableEnum.READ_EBRCB_SL_READ_ONLY );
			if ( this.ShowPolicyType )
			{
				// Only the codes are passed on; SetupPolicyTypes reorders them and re-notifies the
				// current selection.
				state.Xm8Tables.PCA.GetSelectionItemsAsync( "Policy Type", 
					( items ) => this.SetupPolicyTypes( items.Select( item => item.Code) ) );
			}
			this._companyHeaderClicked = false;
		}

		#endregion

		#region public

		public override void Initialized()
		{
			TestEventList( this.OpenCompanyHeaderSmartList, this.ShowRtfEditor, this.ShowStatementSmartList, this.ShowYesNo );
		}

		#region commands

		public RelayCommand CompanyHeaderCommand { get; private set; }

		public RelayCommand PolicyTypeCommand { get; private set; }

		public RelayCommand OpeningStatementSLCommand { get; private set; }

		public RelayCommand OpeningStatementEditCommand { get; private set; }

		public RelayCommand ClosingStatementSLCommand { get; private set; }

		public RelayCommand ClosingStatementEditCommand { get; private set; }

		/// <summary>
		/// Disabled to block a second click while the dialog is being prepared;
		/// HandleCompanyHeaderFinished or OnCompanyHeaderSLDialogClosed turns it back on.
		/// </summary>
		private void OnCompanyHeaderCommand( )
		{
			this.CompanyHeaderCommand.IsEnabled = false;
			this.OpenCompanyHeaderSL( this._model.ProfilesAvailableWithModifyCompanyHeader );
		}

		/// <summary>
		/// The policy type items are fetched afresh on each click. The close handler is attached
		/// only when editable, so a read-only dialog never writes a value back.
		/// </summary>
		private void OnPolicyTypeCommand( )
		{
			Ixrerio.Interface.ITables.IXm8State state = _model.State;
			state.Xm8Tables.PCA.GetSelectionItemsAsync( "Policy Type", ( items ) => 
			{
				SmartListModel.SLFlags flags = this.IsReadOnly ? SmartListModel.SLFlags.SL_READ_ONLY : 0;
				EBRCBDocSLModel modelEbrcb = new EBRCBDocSLModel( 
					CurrentPolicyType, flags, 
					"Policy Type", Ixrerio.Data.ProjDoc.PCATypeEnum.ModeledEBRCB, items, 
					this._model.State );
				EBRCBDocSLPresenter popupEbrcb = new EBRCBDocSLPresenter( modelEbrcb );
				if ( !this.IsReadOnly )
				{
					popupEbrcb.WindowClosedEvent += this.EbrcbSlClosed;
				}
				SysAction.RunAction<EBRCBDocSLPresenter>( this.ShowEBRCBSmartList, popupEbrcb );
			} );
		}

		/// <summary>
		/// Rebuilds PolicyTypes from the dialog's list data and then restores the selection. The
		/// first key column of the first selected row wins if the dialog was accepted; otherwise
		/// the previous code is put back. For example, accepted keys [["Auto"]] give
		/// CurrentPolicyType "Auto", while a cancelled dialog keeps the old code, so the setter
		/// raises nothing.
		/// </summary>
		private void EbrcbSlClosed( [NotNull] EBRCBDocSLModel closedModel )
		{
			List<object[]> selectedKeys = closedModel.SelectedKeys;
			string lastPolicyCode = this.CurrentPolicyType;
			this.SetupPolicyTypes(closedModel.ListData.Cast<EBRCBItemRow>().Select(item => item.Code ));
			if ( closedModel.DialogAccepted && selectedKeys.Count > 0 )
			{
				this.CurrentPolicyType = selectedKeys[0][0] as string;
			}
			else
				this.CurrentPolicyType = lastPolicyCode;
		}

		/// <summary>
		/// Disabled until ShowModelStatementSL has raised the dialog; that method re-enables both
		/// statement list commands.
		/// </summary>
		private void OnOpeningStatementSLCommand( )
		{
			this.OpeningStatementSLCommand.IsEnabled = false;
			this.ShowModelStatementSL( this.OpeningStatementSLClosed );
		}

		/// <summary>
		/// Re-enabled by the editor's WindowClosedEvent handler in OpenRtfEditorDialog.
		/// </summary>
		private void OnOpeningStatementEditCommand( )
		{
			this.OpeningStatementEditCommand.IsEnabled = false;
			this.OpenRtfEditorDialog( this.OpeningStatement, ( text ) =>
			{
				this.OpeningStatement = text;
			} );
		}

		private void OnClosingStatementSLCommand( )
		{
			this.ClosingStatementSLCommand.IsEnabled = false;
			this.ShowModelStatementSL( this.ClosingStatementSLClosed );
		}

		private void OnClosingStatementEditCommand( )
		{
			this.ClosingStatementEditCommand.IsEnabled = false;
			this.OpenRtfEditorDialog( this.ClosingStatement, ( text ) =>
			{
				this.ClosingStatement = text;
			} );
		}

		#endregion

		#region CompanyHeaders

		/// <summary>
		/// Guards against overlapping profile fetches. It is set before the request and cleared
		/// only after the dialog has been raised from the callback.
		/// </summary>
		private bool _companyHeaderClicked;

		/// <summary>
		/// Builds a code-to-name map from the valid profile records before opening the dialog;
		/// Dictionary.Add throws if two records share a profile code.
		/// </summary>
		private void OpenCompanyHeaderSL( List<string> profilesAllowingEdit )
		{
			if ( !this._companyHeaderClicked )
			{
				this._companyHeaderClicked = true;
				ICoreTables coreTables = _model.State.CoreTables;
				coreTables.GetValidProfileRecsAsync( ( records ) =>
				{
					Dictionary<string, string> profileCodesToNamesMap =
						new Dictionary<string, string>( records.Count );
					foreach ( JoinedProfileRecord joinedRecord in records )
					{
						ProfileRecord profile = joinedRecord.Profile;
						profileCodesToNamesMap.Add( profile.Code, profile.Name );
					}
					this.OpenCompanyHeaderSL( profileCodesToNamesMap, profilesAllowingEdit );
					this._companyHeaderClicked = false;
				} );
			}
		}

		private void OpenCompanyHeaderSL( Dictionary<string, string> profileCodesToNamesMap, 
			List<string> profilesAllowingEdit )
		{
			// Gets the edit-allowed profiles as a set and a single-entry list holding the current
			// profile code.
			CompanyHeaderSLViewModel popup = new CompanyHeaderSLViewModel(
				this._model.State,
				new HashSet<string>( profilesAllowingEdit ),
				new List<string> { _model.State.ProfileCode },
				this.IsReadOnly );
			popup.IsDialog = true;
			// Subscribed here and detached inside HandleCompanyHeaderFinished, so each opened
			// dialog is handled once.
			popup.ViewModelFinished += this.HandleCompanyHeaderFinished;
			SysAction.RunAction( OpenCompanyHeaderSmartList, popup );
		}

		public void OnCompanyHeaderSLDialogClosed( object sender, EventArgs e )
		{
			this.CompanyHeaderCommand.IsEnabled = true;
		}

		/// <summary>
		/// Applies the selection only in the refresh's completion callback. By then
		/// EndCompanyHeaderAsyncOperation has cleared the loading flag, so TrySetCompanyHeaderAsync
		/// loads at once instead of deferring. "None" stores an empty header document; otherwise
		/// only the first selected row counts, loaded under that row's own profile code.
		/// </summary>
		private void HandleCompanyHeaderFinished(object sender, SmartListFinishedEventArgs<CompanyHeaderPagedSlRow> e )
		{
			this.RefreshAvailableCompanyHeadersAsync( () =>
				{
					IEnumerable<CompanyHeaderPagedSlRow> selectedRows = e.SelectedRows;
					if ( e.WasNoneSelected )
					{
						CompanyHeader = new CompanyHeaderDoc( );
					}
					else if ( selectedRows != null )
					{
						CompanyHeaderPagedSlRow firstSelectedRow = selectedRows.FirstOrDefault( );
						if ( firstSelectedRow != null )
						{
							TrySetCompanyHeaderAsync( firstSelectedRow.Code, firstSelectedRow.ProfileCode );
						}
					}
					CompanyHeaderSLViewModel companySlViewModel = sender as CompanyHeaderSLViewModel;
					if ( companySlViewModel != null )
					{
						companySlViewModel.ViewModelFinished -= this.HandleCompanyHeaderFinished;
					}
					this.CompanyHeaderCommand.IsEnabled = true;
				} );
		}

		#endregion

		#region openModelStatementSL - ReadOnly

		/// <summary>
		/// The dialog's button is read-only when the model is read-only, the profile list is null,
		/// or the current profile lacks MODIFY_EXISTING_MODEL_STATEMENTS. The close callback is
		/// attached only when editable.
		/// </summary>
		private void ShowModelStatementSL( Presenter<ModelStatementSLDialogModel>.ClosedAction callback )
		{
			Ixrerio.Interface.ITables.IXm8State state = this._model.State;
			state.GetProfilesWithAvailableAsync( AvailableEnum.MODIFY_EXISTING_MODEL_STATEMENTS, ( profiles ) =>
			{
				bool readOnlyButton = this._model.IsReadOnly || profiles == null || !profiles.Contains( state.ProfileCode );
				ModelStatementSLDialogModel slModel = new ModelStatementSLDialogModel( state, null, 
					profiles, !this._model.IsReadOnly, readOnlyButton );

				// Kept in a field because StatementSLClosed reads this presenter's DialogResult
				// and view model rather than the model it is passed.
				this.statementSlPresenter = new ModelStatementSLDialogPresenter( slModel );
				this.statementSlPresenter.StatementSLViewModel.AllowOkCancelHelp = !this._model.IsReadOnly;
				if ( !IsReadOnly )
				{
					statementSlPresenter.WindowClosedEvent += callback;
				}
				SysAction.RunAction( ShowStatementSmartList, statementSlPresenter );

				//callbacks can disable these
				if ( !this.OpeningStatementSLCommand.IsEnabled )
				{
					this.OpeningStatementSLCommand.IsEnabled = true;
				}
				if ( !this.ClosingStatementSLCommand.IsEnabled )
				{
					this.ClosingStatementSLCommand.IsEnabled = true;
				}
			} );
		}

		#endregion

		#region openRtfEditorDialog - ReadOnly

		/// <summary>
		/// Opens the rich text editor on a copy of the existing text, capped at 0x7FFF (32767)
		/// characters. The new text reaches the caller only through OnSave.
		/// </summary>
		private void OpenRtfEditorDialog( string existingRtf, [NotNull] Action<string> OnSave )
		{
			const int sqlTextLimit = 0x7FFF;
			RtfEditorDialogModel rtfModel = new RtfEditorDialogModel( false, _model.State )
			{
				RtfText = existingRtf,
				MaxLength = sqlTextLimit
			};

			RtfEditorDialogPresenter editorPopup = new RtfEditorDialogPresenter( rtfModel );
			// Re-enables both edit commands on any close, whichever one opened the editor.
			editorPopup.WindowClosedEvent += delegate 
			{
				if ( !this.OpeningStatementEditCommand.IsEnabled )
				{
					this.OpeningStatementEditCommand.IsEnabled = true;
				}
				if ( !this.ClosingStatementEditCommand.IsEnabled )
				{
					this.ClosingStatementEditCommand.IsEnabled = true;
				}
			};
			editorPopup.Save += ( callback ) =>
			{
				rtfModel.RtfText = rtfModel.RtfText; // force validation to show error pop-up
				// The dialog's save is confirmed even in read-only mode, but the text is handed
				// back to OnSave only when editable.
				callback( true );
				if ( !this.IsReadOnly )
				{
					SysAction.RunAction( OnSave, rtfModel.RtfText );
				}
			};
			SysAction.RunAction( this.ShowRtfEditor, editorPopup );
		}

		#endregion

		#region returnedDialog

		private void OpeningStatementSLClosed(ModelStatementSLDialogModel slModel)
		{
			this.StatementSLClosed( slModel, true );
		}

		private void ClosingStatementSLClosed( ModelStatementSLDialogModel slModel )
		{
			this.StatementSLClosed( slModel, false );
		}

		/// <summary>
		/// Acts only on an accepted dialog; a null DialogResult counts as not accepted. The "none"
		/// link leads to an empty replacement text. An empty selection, or a first row that is not
		/// a ModelStatementRow, leaves the statement unchanged.
		/// </summary>
		private void StatementSLClosed( ModelStatementSLDialogModel slModel, bool isOpeningStatement )
		{
			const string nullEntryString = null;
			// Captured before the asynchronous lookup, so the comparison uses the text as it was
			// when the dialog closed.
			string currentText = isOpeningStatement ? this.OpeningStatement : this.ClosingStatement;
			if ( this.statementSlPresenter.DialogResult.GetValueOrDefault( ) )
			{
				ModelStatementPagedSLViewModel viewModel = this.statementSlPresenter.StatementSLViewModel;
				string name;
				if ( viewModel.WasNoneLinkClicked )
				{
					name = nullEntryString;
				}
				else
				{
					if ( viewModel.SelectedRows.Count == 0 )
					{
						return;
					}
					ModelStatementRow row = viewModel.SelectedRows[0] as ModelStatementRow;
					if ( row == null )
					{
						return;
					}
					name = row.Name;
				}

				if ( !string.IsNullOrEmpty( name ) )
				{
					// The statement text is looked up by name in the ModelOpeningStatement table,
					// under that table's own Profile.
					IModelOpeningStatement statementTable = _model.State.Xm8Tables.ModelOpeningStatement;
					statementTable.GetAsync( 
						statementTable.Profile,
						name,
						( text ) =>
					{
						this.OnAcceptedStatementTextRetrieved( currentText, text, isOpeningStatement );
					} );
				}
				else
				{
					this.OnAcceptedStatementTextRetrieved( currentText, string.Empty, isOpeningStatement );
				}
			}
		}

		/// <summary>
		/// A null new text is ignored. Whitespace-only current text is replaced without asking, a
		/// non-empty new text asks first, and an empty new text asks to confirm the clearing. For
		/// example, current "Hi" and new "Hi" does nothing, current "  " and new "Hi" replaces at
		/// once, and current "Hi" and new "" prompts.
		/// </summary>
		private void OnAcceptedStatementTextRetrieved(string currentText,
			string newText, bool isForOpeningStatement)
		{
			if(newText != null && (newText.Length == 0 || 
				currentText.Length == 0 || currentText != newText ))
			{
				if( currentText.Trim( ).Length == 0 )
				{
					this.ReplaceStatement( newText, isForOpeningStatement );
				}
				else if( newText.Length > 0 )
				{
					this.UserWantsToReplaceExistingMOS( newText, currentText, isForOpeningStatement );
				}
				else if( newText.Length == 0 )
				{
					this.ConfirmReplaceStatementWithEmpty( newText, isForOpeningStatement );
				}
			}
		}

		private void ConfirmReplaceStatementWithEmpty(string newText,  bool isForOpeningStatement)
		{
			// Only a Yes answer clears the statement; No, or no handler at all, keeps it.
			this.OnShowYesNo( RS.PARAMS_EXISTING_WITH_EMPTY, ( result, model ) =>
			{
				if ( Result.Yes == result )
				{
					this.ReplaceStatement( newText, isForOpeningStatement );
				}
			} );
		}

		private void ReplaceStatement(string newText, bool isForOpeningStatement)
		{
			if( isForOpeningStatement )
			{
				this.OpeningStatement = newText;
			}
			else
				this.ClosingStatement = newText;
		}

		/// <summary>
		/// Asks only when the texts differ and the current text is non-empty; the replacement
		/// happens on Yes.
		/// </summary>
		private void UserWantsToReplaceExistingMOS( string text, [NotNull] string currText, bool isForOpeningStatement )
		{
			if ( currText.Length == 0 )
			{
				return;
			}
			if ( text != currText )
			{
				string message = RS.EWD2_REPLACE_MS;
				this.OnShowYesNo( message, ( result, model ) =>
				{
					if ( result == Result.Yes )
					{
						this.ReplaceStatement( text, isForOpeningStatement );
					}
				} );
			}
		}

		#endregion

		#endregion

		#region helpers

		/// <summary>
		/// With no ShowYesNo subscriber, answers No straight away, so any replacement that needs
		/// confirmation is skipped.
		/// </summary>
		private void OnShowYesNo( string message, [NotNull] Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed OnYesNoClosed )
		{
			Action<string, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed> yesNoEvent = this.ShowYesNo;
			if ( yesNoEvent != null )
			{
				yesNoEvent( message, OnYesNoClosed );
			}
			else
			{
				OnYesNoClosed( Result.No, null );
			}
		}

		/// <summary>
		/// Rebuilds PolicyTypes in the given order but moves "Homeowner" then "Homeowner Extra" to
		/// the top. For example, [Auto, Homeowner Extra, Condo, Homeowner] becomes [Homeowner,
		/// Homeowner Extra, Auto, Condo]. A repeated Homeowner code appears once.
		/// </summary>
		private void SetupPolicyTypes( IEnumerable<string> policyCodes )
		{
			string homeownerCode = null;
			string homeownerExtraCode = null;
			this.PolicyTypes.Clear( );
			foreach ( string code in policyCodes )
			{
				if ( code == "Homeowner" )
				{
					homeownerCode = code;
					continue;
				}
				if ( code == "Homeowner Extra" )
				{
					homeownerExtraCode = code;
					continue;
				}
				this.PolicyTypes.Add( code );
			}
			if ( homeownerExtraCode != null )
			{
				this.PolicyTypes.Insert( 0, homeownerExtraCode );
			}
			if ( homeownerCode != null )
			{
				this.PolicyTypes.Insert( 0, homeownerCode );
			}
			// Re-notifies CurrentPolicyType so a bound selector re-selects its value after the
			// list was cleared.
			base.OnChange<string>(() => this.CurrentPolicyType );
		}

		public void CleanUpPresenter( )
		{
			// Copied to a local before the null check and invoke, then cleared so a second call
			// does nothing.
			PresenterClosed presenterClosedEvent = this.PresenterClosedEvent;
			if ( presenterClosedEvent != null )
			{
				presenterClosedEvent( );
				this.PresenterClosedEvent = null;
			}
		}

		public bool ShowPolicyType { get; private set; }

		public bool ShowClosingStatement { get; private set; }

		public ObservableCollection<string> PolicyTypes { get; private set; }

		private bool _isReportsBusy = true;

		public bool IsReportsBusy
		{
			get
			{
				return _isReportsBusy;
			}
			set
			{
				_isReportsBusy = value;
				this.OnChange( "IsReportsBusy" );
			}
		}

		#region CompanyHeaders

		public ObservableCollection<string> AvailableCompanyHeaderCodes { get; private set; }
		private bool _allowCompanyHeaderChanges;
		/// <summary>
		/// Guards _settingCompanyHeader and _loadingAvailableHeaders in the Begin and End methods.
		/// </summary>
		private readonly object _companyHeaderLockObj;

		public bool AllowCompanyHeaderChanges
		{
			get
			{
				return _allowCompanyHeaderChanges;
			}
			private set
			{
				_allowCompanyHeaderChanges = value;
				this.OnChange( "AllowCompanyHeaderChanges" );
			}
		}

		/// <summary>
		/// The getter reads the model. The setter ignores null and the current code; any other
		/// value starts TrySetCompanyHeaderAsync, and the change notification comes later from the
		/// CompanyHeader setter.
		/// </summary>
		[CanBeNull]
		public string CurrentCompanyHeaderCode
		{
			[CanBeNull]
			get
			{
				return this._model.CurrentCompanyHeaderCode;
			}
			[CanBeNull]
			set
			{
				string codeValue = value;
				if ( codeValue != null && codeValue != this._model.CurrentCompanyHeaderCode )
				{
					this.TrySetCompanyHeaderAsync( codeValue, 
						_model.State.ProfileCode );
				}
			}
		}

		/// <summary>
		/// The setter returns early when Image, Info, Name and Code all compare equal. Otherwise it
		/// stores the document, marks the estimate data changed and notifies
		/// CurrentCompanyHeaderCode.
		/// </summary>
		[NotNull]
		private CompanyHeaderDoc CompanyHeader
		{
			get
			{
				return this._model.EstData.Prm.CompanyHeader;
			}
			set
			{
				CompanyHeaderDoc currentCompHeader = this.CompanyHeader;

				if ( currentCompHeader.Image == value.Image && currentCompHeader.Info == value.Info &&
					currentCompHeader.Name == value.Name && currentCompHeader.Code == value.Code )
				{
					return;
				}

				this._model.EstData.Prm.CompanyHeader = value;
				_model.EstData.Changed = true;
				this.OnChange<string>( () => this.CurrentCompanyHeaderCode );
			}
		}
		private bool _settingCompanyHeader;
		private bool _loadingAvailableHeaders;
		/// <summary>
		/// A header load deferred while a code reload is in progress; only the latest request is
		/// kept.
		/// </summary>
		private Action _onLoadingHeadersComplete;


		/// <summary>
		/// Sets one flag per call, and the reload flag wins if both arguments are true. Then it
		/// recomputes whether header changes are allowed.
		/// </summary>
		private void BeginNewCompanyHeaderAsyncOperation( bool startSetCompanyHeader,
			bool startLoadAvailableHeaders )
		{
			// Thread-safety needed due to possible async callback from service
			// when the window owning this view model is closed by the user.
			lock ( this._companyHeaderLockObj )
			{
				if ( startLoadAvailableHeaders )
				{
					this._loadingAvailableHeaders = true;
				}
				else if ( startSetCompanyHeader )
				{
					this._settingCompanyHeader = true;
				}
				this.ResetCompanyHeaderChangeEnabled( );
			}
		}

		private void ResetCompanyHeaderChangeEnabled( )
		{
			// Allowed only when neither operation is running; for example, loading true and
			// setting false gives false for both the command and the property.
			this.CompanyHeaderCommand.IsEnabled = this.AllowCompanyHeaderChanges = !this._settingCompanyHeader &&
				!this._loadingAvailableHeaders;
		}

		/// <summary>
		/// Clears one flag as in Begin. After a code reload ends, it runs any deferred header load.
		/// </summary>
		private void EndCompanyHeaderAsyncOperation( bool endSetCompanyHeader,
			bool endLoadAvailableHeaders )
		{
			// Thread-safety needed due to possible async callback from service
			// when the window owning this view model is closed by the user.
			lock ( this._companyHeaderLockObj )
			{
				if ( endLoadAvailableHeaders )
				{
					this._loadingAvailableHeaders = false;
				}
				else if ( endSetCompanyHeader )
				{
					this._settingCompanyHeader = false;
				}
				this.ResetCompanyHeaderChangeEnabled( );
			}
			if ( endLoadAvailableHeaders )
			{
				// Runs outside the lock so the deferred header load can take the lock again in
				// BeginNewCompanyHeaderAsyncOperation. The stored action is cleared before it runs,
				// so a later end of a list load does not run it again.
				Action onLoadingHeadersComplete = this._onLoadingHeadersComplete;
				this._onLoadingHeadersComplete = null;
				SysAction.RunAction( onLoadingHeadersComplete );
			}
		}

		/// <summary>
		/// Without modify rights for the current profile, the list shrinks to just the current
		/// code, and a null code becomes "". Reassigning it then makes the setter apply an empty
		/// header, because "" differs from null. Otherwise the list is synced with the profile's
		/// header codes plus a blank entry. Onrplete always runs after the flag is cleared.
		/// </summary>
		private void RefreshAvailableCompanyHeadersAsync( Action onComplete = null )
		{
			this.BeginNewCompanyHeaderAsyncOperation( false, true );
			List<string> allowedChangeProfileCodes = this._model.ProfilesAvailableWithModifyCompanyHeader;
			string currentCompanyHeaderCode = this.CurrentCompanyHeaderCode ?? string.Empty;
			if ( !allowedChangeProfileCodes.Contains( this._model.State.ProfileCode ) )
			{
				this.AvailableCompanyHeaderCodes.Clear( );
				this.AvailableCompanyHeaderCodes.Add( currentCompanyHeaderCode );
				this.EndCompanyHeaderAsyncOperation( false, true );
				this.CurrentCompanyHeaderCode = currentCompanyHeaderCode;
				SysAction.RunAction( onComplete );
				return;
			}
			ICompanyHeader compHeaderTable = this._model.State.Xm8Tables.CompanyHeader;
			compHeaderTable.GetSelectionItemsAsync( new List<string> { this._model.State.ProfileCode },
				true, ( items ) =>
			{
				// Sync up our code list with what we just got.
				List<string> desiredCompHeaderCodes = items.Select( item => item.Code ).ToList( );
				desiredCompHeaderCodes.Add( string.Empty ); // Blank item for none selected
				// The current code is never removed, even if the service no longer lists it. For
				// example, available [A, B] with current B and items [A, C] ends as [A, B, C, ""].
				List<string> headerCodesToRemove = this.AvailableCompanyHeaderCodes.Except( desiredCompHeaderCodes ).ToList( );
				headerCodesToRemove.Remove( currentCompanyHeaderCode ); // don't remove the current company header code
				foreach ( string compHeaderCode in headerCodesToRemove )
				{
					this.AvailableCompanyHeaderCodes.Remove( compHeaderCode );
				}
				List<string> headerCodesToAdd = desiredCompHeaderCodes.Except( this.AvailableCompanyHeaderCodes ).ToList( );
				foreach ( string compHeaderCode in headerCodesToAdd )
				{
					this.AvailableCompanyHeaderCodes.Add( compHeaderCode );
				}
				if ( !this.AvailableCompanyHeaderCodes.Contains( currentCompanyHeaderCode ) )
				{
					// May happen if the header code has, itself, changed somehow OR
					//  we don't have a header code to match to (or any selected code was a bad name).
					//  In either case, the first available option should be the blank code to choose none.
					this.CurrentCompanyHeaderCode = string.Empty;
					this.SendWarning( RS.EWD2_COMPANY_HEADER_NOT_FOUND );
				}
				this.EndCompanyHeaderAsyncOperation( false, true );
				SysAction.RunAction( onComplete );
			} );
		}

		/// <summary>
		///	Sets the Company Header based on the provided Code and Profile Code.
		/// </summary>
		private void TrySetCompanyHeaderAsync( string compHeaderCode,
			string profileCode )
		{
			// test to see if the company header code is blank...
			if ( string.IsNullOrEmpty( compHeaderCode ) )
			{
				// ... if so, just set the data to be empty
				this.CompanyHeader = new CompanyHeaderDoc( );
				SysAction.RunAction( this.ValueChanged );
			}
			else
			{
				// ... otherwise try to load the specified company header data...
				Action actionAfterLoadingAvailable = delegate
				{
					this.BeginNewCompanyHeaderAsyncOperation( true, false );
					Ixrerio.Interface.ITables.IXm8State state2 = this._model.State;
					state2.Xm8Tables.CompanyHeader.GetAsync( profileCode, compHeaderCode, delegate( byte[] buffer )
					{
						// The returned bytes are deserialized into the document and applied
						// through the CompanyHeader setter, which skips unchanged data.
						this.CompanyHeader = Core.Sys.SysConvert.ConvertDocFromByteArray<CompanyHeaderDoc>( buffer );
						this.EndCompanyHeaderAsyncOperation( true, false );
						SysAction.RunAction( this.ValueChanged );
					});
				};
				// If the available codes are still reloading, the load is stored and run by
				// EndCompanyHeaderAsyncOperation; a later request replaces an earlier stored one.
				if ( this._loadingAvailableHeaders )
				{
					this._onLoadingHeadersComplete = actionAfterLoadingAvailable;
				}
				else
				{
					actionAfterLoadingAvailable( );
				}
			}
		}

		#endregion

		#region ms

		/// <summary>
		/// The most recently opened statement list dialog, read when its close callback fires.
		/// </summary>
		private ModelStatementSLDialogPresenter statementSlPresenter;

		public event Action<CompanyHeaderSLViewModel> OpenCompanyHeaderSmartList;

		public event Action<RtfEditorDialogPresenter> ShowRtfEditor;

		public event Action<ModelStatementSLDialogPresenter> ShowStatementSmartList;

		public event Action<EBRCBDocSLPresenter> ShowEBRCBSmartList;

		public event Action<string, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed> ShowYesNo;

		/// <summary>
		/// Raised after any value the panel edits has actually changed.
		/// </summary>
		public event Action ValueChanged;

		/// <summary>
		/// This setter, like ClosingStatement and CurrentPolicyType below, writes only on a real
		/// change, then notifies bindings and raises ValueChanged.
		/// </summary>
		[NotNull]
		public string OpeningStatement
		{
			get
			{
				return this._model.OpeningStatement;
			}
			set
			{
				if ( this._model.OpeningStatement != value )
				{
					this._model.OpeningStatement = value;
					base.OnChange( "OpeningStatement" );
					SysAction.RunAction( this.ValueChanged );
				}
			}
		}

		[NotNull]
		public string ClosingStatement
		{
			get
			{
				return this._model.ClosingStatement;
			}
			set
			{
				if ( this._model.ClosingStatement != value )
				{
					this._model.ClosingStatement = value;
					base.OnChange( "ClosingStatement" );
					SysAction.RunAction( this.ValueChanged );
				}
			}
		}

		[NotNull]
		public string CurrentPolicyType
		{
			get
			{
				return this._model.CurrentPolicyType;
			}
			set
			{
				if ( this._model.CurrentPolicyType != value )
				{
					this._model.CurrentPolicyType = value;
					base.OnChange( "CurrentPolicyType" );
					SysAction.RunAction( this.ValueChanged );
				}
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return this._model.IsReadOnly;
			}
			// Every set, even with an unchanged value, re-enables or disables both edit commands
			// to match, including commands left disabled while an editor was open.
			internal set
			{
				if ( value != this._model.IsReadOnly )
				{
					this._model.IsReadOnly = value;
					base.OnChange( "IsReadOnly" );
				}
				this.OpeningStatementEditCommand.IsEnabled = 
					this.ClosingStatementEditCommand.IsEnabled = 
					!this._model.IsReadOnly;
			}
		}

		public bool ShowEditButton
		{
			get
			{
				// Combines the current read-only state with the opening-statement right read once
				// in the constructor.
				return !this.IsReadOnly && this._modifyOpeningStatements;
			}
		}


		#endregion 

		public void Refresh( )
		{
			// Notifies with an empty property name, so bindings re-read the presenter's values.
			base.OnChange( string.Empty );
		}

		public bool SaveData()
		{
			return true;
		}

		public bool ReloadData()
		{
			return true;
		}

		private readonly bool _modifyOpeningStatements;

		#endregion
	}
}
