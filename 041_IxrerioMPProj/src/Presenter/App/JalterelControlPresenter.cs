/*
 * Acts as the presenter behind the main application window: it builds the window's commands,
 * creates the control center, project center, project management and online project presenters on
 * first use, and turns menu and backstage actions into calls on ControlCenterSingleton services or
 * into dialog presenters handed to the view through events. The constructor sets things up in a
 * fixed order: backstage, then Init (commands, status bar, timers, layout events, registration
 * hook), then the layout and the JalterelMessage subscriptions, and last the upload interval.
 * Language changes, user switches, flag resets and window-position resets all end by raising
 * RestartJalterelEvent. CleanUpPresenter undoes the subscriptions and timers, and OnExit runs it
 * before raising the close event. Dropped files arrive either as a list of paths or as in-memory
 * files, which are first written to the temp folder.
 */
namespace Ixrerio.MP.Proj.Presenter.App {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;

	using Core.Busi;
	using Core.Busi.XactNet;
	using Core.Data;
	using Core.Interface.ITables;
	using Core.MP.Model;
	using Core.MP.Presenter;
	using Core.MP.XactNet.Model;
	using Core.MP.XactNet.Presenter;
	using Core.Rpt.Data;
	using Core.Rpt.Print;
	using Core.Sys;
	using Core.Sys.MVVM;

	using Sketch.Interface;

	using Telerik.Windows.Controls;

	using Ixrerio.Busi;
	using Ixrerio.Busi.DataTransfer;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Busi.PaymentTracker;
	using Ixrerio.Data;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.Res;
	using Ixrerio.Data.SystemDoc;
	using Ixrerio.Interface.ITables;
	using Ixrerio.MP.DataTransfer.Model;
	using Ixrerio.MP.Global;
	using Ixrerio.MP.Global.Model;
	using Ixrerio.MP.Global.Presenter;
	using Ixrerio.MP.Global.ViewModel;
	using Ixrerio.MP.Proj.Model;
	using Ixrerio.MP.Proj.Model.App;
	using Ixrerio.MP.Proj.Model.UI;
	using Ixrerio.MP.Proj.Presenter.UI;
	using Ixrerio.MP.Proj.ViewModel.App;
	using Ixrerio.MP.ProjMan.Model;
	using Ixrerio.MP.ProjMan.Presenter;
	using Ixrerio.MP.XactNet.ViewModels;
	using Core.MP.VelmeRo.Presenter;

	/// <summary>
	/// Every piece of state reached through _model (Xm8State, Xm8Layout, JalterelUIDoc and the
	/// installed-office flags) comes from the JalterelModel passed to the constructor. The
	/// presenter reads that state and does not replace it.
	/// </summary>
	public class JalterelControlPresenter : Presenter<Model.App.JalterelModel>, IControlCenterPresenter {
		/// <summary>
		/// Holds the handlers of CloseJalterelEvent. Exit raises it with no arguments once the
		/// preferences have been saved.
		/// </summary>
		private VoidDelegate _closeJalterelEvent;
		/// <summary>
		/// InitCommands assigns all of these commands, and Init runs from the constructor, so each
		/// command that InitCommands sets is non-null by the time the constructor returns. The
		/// private setters keep other classes from swapping them.
		/// </summary>
		[NotNull]
		public ICommand DataTransferCommand { get; private set; }
		[NotNull]
		public ICommand FreqUsedItemsCommand { get; private set; }
		[NotNull]
		public ICommand NewProjectCommand { get; private set; }
		[NotNull]
		public ICommand NewFemaFloodProjectCommand { get; private set; }
		[NotNull]
		public ICommand PlDataTransferCommand { get; private set; }
		[NotNull]
		public ICommand RequestPlCommand { get; private set; }
		[NotNull]
		public ICommand PlCompareMerge { get; private set; }
		[NotNull]
		public ICommand AvailableFlagsCommand { get; private set; }

		/// <summary>
		/// The accessors use a lock-free retry loop. Each pass takes a snapshot of the delegate,
		/// builds the combined delegate, and stores it only if the field still holds that snapshot.
		/// If another thread changed the field in the meantime, CompareExchange hands back the
		/// newer value and the loop tries again with it, so two concurrent subscriptions cannot
		/// overwrite each other. The other events in this class follow the same pattern.
		/// </summary>
		internal event VoidDelegate CloseJalterelEvent {
			add {
				VoidDelegate voidDelegate = this._closeJalterelEvent;
				VoidDelegate voidDelegate2;

				do {
					voidDelegate2 = voidDelegate;
					VoidDelegate value2 = (VoidDelegate)Delegate.Combine(voidDelegate2, value);
					// CompareExchange returns whatever the field held just before the call. The
					// loop ends when that value equals the snapshot, which means the swap took
					// place.
					voidDelegate = Interlocked.CompareExchange(ref this._closeJalterelEvent, value2, voidDelegate2);
				} while ((object)voidDelegate != voidDelegate2);
			}
			remove {
				VoidDelegate voidDelegate = this._closeJalterelEvent;
				VoidDelegate voidDelegate2;

				do {
					voidDelegate2 = voidDelegate;
					// Delegate.Remove drops the last matching entry from the invocation list. If
					// the handler was never added it returns the list unchanged, so the loop
					// stores the same value and ends.
					VoidDelegate value2 = (VoidDelegate)Delegate.Remove(voidDelegate2, value);
					voidDelegate = Interlocked.CompareExchange(ref this._closeJalterelEvent, value2, voidDelegate2);
				} while ((object)voidDelegate != voidDelegate2);
			}
		}

		/// <summary>
		/// Holds the teardown callbacks. CleanUpPresenter invokes them once and then sets the field
		/// to null. Init adds one callback that detaches OnSuccessfulRegistration from the
		/// communication view model.
		/// </summary>
		private VoidDelegate _cleanUpEvent;

		/// <summary>
		/// This event is public, so views and other presenters can add their own teardown steps.
		/// CleanUpPresenter will run those steps along with the registration unhook.
		/// </summary>
		public event VoidDelegate CleanUpEvent {
			add {
				VoidDelegate voidDelegate = this._cleanUpEvent;
				VoidDelegate voidDelegate2;

				do {
					voidDelegate2 = voidDelegate;
					VoidDelegate value2 = (VoidDelegate)Delegate.Combine(voidDelegate2, value);

					voidDelegate = Interlocked.CompareExchange(ref this._cleanUpEvent, value2, voidDelegate2);
				} while (voidDelegate != voidDelegate2);
			}
			remove {
				VoidDelegate voidDelegate = this._cleanUpEvent;
				VoidDelegate voidDelegate2;

				do {
					voidDelegate2 = voidDelegate;
					VoidDelegate value2 = (VoidDelegate)Delegate.Remove(voidDelegate2, value);

					voidDelegate = Interlocked.CompareExchange(ref this._cleanUpEvent, value2, voidDelegate2);
				} while (voidDelegate != voidDelegate2);
			}
		}

		/// <summary>
		/// OnSchedulerClicked raises _schedulerEvent with the current Xm8State.UserCode as its only
		/// argument.
		/// </summary>
		private Action<string> _schedulerEvent;
		/// <summary>
		/// These four caches stay null until their properties are first read. CleanUpPresenter and
		/// RefreshXactNet read the fields directly, so they never create a presenter just to tidy
		/// it up or refresh it.
		/// </summary>
		private ControlCenterPresenter _controlCenterPresenter;
		private ProjectCenterPresenter _projectCenterPresenter;
		private ProjectOnlineCenterViewModel _onlineProjectViewModel;
		private ProjManControlCenterPresenter _projManControlCenterPresenter;
		/// <summary>
		/// This is created first in the constructor because InitXm8LayoutEvents subscribes three of
		/// the backstage's methods to Xm8Layout during Init.
		/// </summary>
		private readonly ControlCenterBackstagePresenter _backstage;

		public event Action<string> SchedulerEvent {
			add {
				Action<string> action = this._schedulerEvent;
				Action<string> action2;

				do {
					action2 = action;
					Action<string> value2 = (Action<string>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._schedulerEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<string> action = this._schedulerEvent;
				Action<string> action2;

				do {
					action2 = action;
					Action<string> value2 = (Action<string>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._schedulerEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// OnServerSchedulerClicked raises this event. The last step of CleanUpPresenter sets the
		/// field to null, which drops every subscriber at once.
		/// </summary>
		private VoidDelegate _serverSchedulerEvent;

		public event VoidDelegate ServerSchedulerEvent {
			add {
				VoidDelegate voidDelegate = this._serverSchedulerEvent;
				VoidDelegate voidDelegate2;

				do {
					voidDelegate2 = voidDelegate;
					VoidDelegate value2 = (VoidDelegate)Delegate.Combine(voidDelegate2, value);
					voidDelegate = Interlocked.CompareExchange(ref this._serverSchedulerEvent, value2, voidDelegate2);
				} while (voidDelegate != voidDelegate2);
			}
			remove {
				VoidDelegate voidDelegate = this._serverSchedulerEvent;
				VoidDelegate voidDelegate2;

				do {
					voidDelegate2 = voidDelegate;
					VoidDelegate value2 = (VoidDelegate)Delegate.Remove(voidDelegate2, value);
					voidDelegate = Interlocked.CompareExchange(ref this._serverSchedulerEvent, value2, voidDelegate2);
				} while (voidDelegate != voidDelegate2);
			}
		}

		/// <summary>
		/// OnReportEditorClicked raises this event with a copied state whose profile has been
		/// switched, or with null when no copy could be built.
		/// </summary>
		private Action<IXm8State> _showReportEditorEvent;

		public event Action<IXm8State> ShowReportEditorEvent {
			add {
				Action<IXm8State> action = this._showReportEditorEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._showReportEditorEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<IXm8State> action = this._showReportEditorEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 =
						(Action<IXm8State>)Delegate.Remove(action2, value);

					action = Interlocked.CompareExchange(ref this._showReportEditorEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// ShowTokensToolbox raises this event with a newly built toolbox presenter over the
		/// current Xm8State.
		/// </summary>
		private Action<OfficeTemplateToolboxPresenter> _showOfficeTemplateEvent;

		public event Action<OfficeTemplateToolboxPresenter> ShowOfficeTemplateEvent {
			add {
				Action<OfficeTemplateToolboxPresenter> action = this._showOfficeTemplateEvent;
				Action<OfficeTemplateToolboxPresenter> action2;

				do {
					action2 = action;
					Action<OfficeTemplateToolboxPresenter> value2 = (Action<OfficeTemplateToolboxPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._showOfficeTemplateEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<OfficeTemplateToolboxPresenter> action = this._showOfficeTemplateEvent;
				Action<OfficeTemplateToolboxPresenter> action2;

				do {
					action2 = action;
					Action<OfficeTemplateToolboxPresenter> value2 = (Action<OfficeTemplateToolboxPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._showOfficeTemplateEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// ShowActivityCalendar raises this event. Its model is built with false as the second
		/// argument.
		/// </summary>
		private Action<ActivityCalendarDialogPresenter> _showActivityCalendarEvent;

		public event Action<ActivityCalendarDialogPresenter> ShowActivityCalendarEvent {
			add {
				Action<ActivityCalendarDialogPresenter> action = this._showActivityCalendarEvent;
				Action<ActivityCalendarDialogPresenter> action2;

				do {
					action2 = action;
					Action<ActivityCalendarDialogPresenter> value2 = (Action<ActivityCalendarDialogPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._showActivityCalendarEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<ActivityCalendarDialogPresenter> action = this._showActivityCalendarEvent;
				Action<ActivityCalendarDialogPresenter> action2;

				do {
					action2 = action;
					Action<ActivityCalendarDialogPresenter> value2 = (Action<ActivityCalendarDialogPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._showActivityCalendarEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// ShowActivityDaycard raises this event with a new day card presenter over the current
		/// state.
		/// </summary>
		private Action<EvvezoDayCardPresenter> _showActivityDaycardEvent;

		public event Action<EvvezoDayCardPresenter> ShowActivityDaycardEvent {
			add {
				Action<EvvezoDayCardPresenter> action = this._showActivityDaycardEvent;
				Action<EvvezoDayCardPresenter> action2;

				do {
					action2 = action;
					Action<EvvezoDayCardPresenter> value2 = (Action<EvvezoDayCardPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._showActivityDaycardEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<EvvezoDayCardPresenter> action = this._showActivityDaycardEvent;
				Action<EvvezoDayCardPresenter> action2;

				do {
					action2 = action;
					Action<EvvezoDayCardPresenter> value2 = (Action<EvvezoDayCardPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._showActivityDaycardEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// OnModifySignature raises this event with a new signature capture dialog presenter.
		/// </summary>
		private Action<SignatureCaptureDialogPresenter> _showSignatureCapture;

		public event Action<SignatureCaptureDialogPresenter> ShowSignatureCapture {
			add {
				Action<SignatureCaptureDialogPresenter> action = this._showSignatureCapture;
				Action<SignatureCaptureDialogPresenter> action2;

				do {
					action2 = action;
					Action<SignatureCaptureDialogPresenter> value2 = (Action<SignatureCaptureDialogPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._showSignatureCapture, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<SignatureCaptureDialogPresenter> action = this._showSignatureCapture;
				Action<SignatureCaptureDialogPresenter> action2;

				do {
					action2 = action;
					Action<SignatureCaptureDialogPresenter> value2 = (Action<SignatureCaptureDialogPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._showSignatureCapture, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// EBRCB raises this event only after the profile copy succeeds. The presenter it passes is
		/// built on the changed profile state, not on this presenter's own Xm8State.
		/// </summary>
		private Action<EBRCBSettingsPresenter> _showEBRCBEvent;

		public event Action<EBRCBSettingsPresenter> ShowEBRCBEvent {
			add {
				Action<EBRCBSettingsPresenter> action = this._showEBRCBEvent;
				Action<EBRCBSettingsPresenter> action2;

				do {
					action2 = action;
					Action<EBRCBSettingsPresenter> value2 = (Action<EBRCBSettingsPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._showEBRCBEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<EBRCBSettingsPresenter> action = this._showEBRCBEvent;
				Action<EBRCBSettingsPresenter> action2;

				do {
					action2 = action;
					Action<EBRCBSettingsPresenter> value2 = (Action<EBRCBSettingsPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._showEBRCBEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// AddProfile raises this event with a presenter whose model is created without arguments.
		/// </summary>
		private Action<AddProfileDlgPresenter> _addProfileDlgEvent;

		public event Action<AddProfileDlgPresenter> AddProfileEvent {
			add {
				Action<AddProfileDlgPresenter> action = this._addProfileDlgEvent;
				Action<AddProfileDlgPresenter> action2;

				do {
					action2 = action;
					Action<AddProfileDlgPresenter> value2 = (Action<AddProfileDlgPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._addProfileDlgEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<AddProfileDlgPresenter> action = this._addProfileDlgEvent;
				Action<AddProfileDlgPresenter> action2;

				do {
					action2 = action;
					Action<AddProfileDlgPresenter> value2 = (Action<AddProfileDlgPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._addProfileDlgEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// AddLicenseEvent stores its handlers in _xactNetRequestDataEvent, and
		/// OnXactNetAddLicensesClicked is the method that raises it.
		/// </summary>
		private Action<IXm8State> _xactNetRequestDataEvent;

		public event Action<IXm8State> AddLicenseEvent {
			add {
				Action<IXm8State> action = this._xactNetRequestDataEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._xactNetRequestDataEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<IXm8State> action = this._xactNetRequestDataEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._xactNetRequestDataEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// OnXactNetReturnLicensesClicked raises ReturnLicenseEvent with the current Xm8State.
		/// </summary>
		private Action<IXm8State> _xactNetReturnLicensesEvent;

		public event Action<IXm8State> ReturnLicenseEvent {
			add {
				Action<IXm8State> action = this._xactNetReturnLicensesEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._xactNetReturnLicensesEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<IXm8State> action = this._xactNetReturnLicensesEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._xactNetReturnLicensesEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// OnModifyLITags raises this event. Its TagSmartListModel is created with false as the
		/// second argument.
		/// </summary>
		private Action<TagSmartListPresenter> _runModifyLITagsEvent;

		public event Action<TagSmartListPresenter> RunModifyLITagsEvent {
			add {
				Action<TagSmartListPresenter> action = this._runModifyLITagsEvent;
				Action<TagSmartListPresenter> action2;

				do {
					action2 = action;
					Action<TagSmartListPresenter> value2 = (Action<TagSmartListPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._runModifyLITagsEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<TagSmartListPresenter> action = this._runModifyLITagsEvent;
				Action<TagSmartListPresenter> action2;

				do {
					action2 = action;
					Action<TagSmartListPresenter> value2 = (Action<TagSmartListPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._runModifyLITagsEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// Calls RefreshCompanyHeader, which reads the ControlCenterPresenter property and so
		/// creates that presenter if it is missing. It then refreshes the contact and company
		/// lists.
		/// </summary>
		public void OnRefreshLists() {
			this.RefreshCompanyHeader();
			this.RefreshContactManagerList();
		}

		/// <summary>
		/// The view assigns this field. XactNetWeb and OnlineTrainingCenter invoke it with a
		/// callback that takes a success flag and the password that was entered. When the field is
		/// null, the dialog step is skipped and the callback does not run, and that includes
		/// OnlineTrainingCenter's call to onComplete.
		/// </summary>
		public Action<Action<bool, string>> LaunchPasswordDialog;

		/// <summary>
		/// Keeps its initial text until the NumEstimatesRemaining setter replaces it, either
		/// directly or through OnUpdateRemainingEstimate.
		/// </summary>
		private string _numEstimatesRemaining = "place holder";
		/// <summary>
		/// OnManageUserLicenses raises ManageUserLicenseEvent with a presenter over the current
		/// state.
		/// </summary>
		private Action<UserLicensesDialogPresenter> _xactnetManageUserLicenseEvent;

		public event Action<UserLicensesDialogPresenter> ManageUserLicenseEvent {
			add {
				Action<UserLicensesDialogPresenter> action = this._xactnetManageUserLicenseEvent;
				Action<UserLicensesDialogPresenter> action2;

				do {
					action2 = action;
					Action<UserLicensesDialogPresenter> value2 = (Action<UserLicensesDialogPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._xactnetManageUserLicenseEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<UserLicensesDialogPresenter> action = this._xactnetManageUserLicenseEvent;
				Action<UserLicensesDialogPresenter> action2;

				do {
					action2 = action;
					Action<UserLicensesDialogPresenter> value2 = (Action<UserLicensesDialogPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._xactnetManageUserLicenseEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// AdminLoginEvent stores its handlers in _languageAdminLoginEvent. OnAdminLogin raises it
		/// after attaching its own WindowClosedEvent handler to the presenter.
		/// </summary>
		private Action<AdminLoginDialogPresenter> _languageAdminLoginEvent;

		public event Action<AdminLoginDialogPresenter> AdminLoginEvent {
			add {
				Action<AdminLoginDialogPresenter> action = this._languageAdminLoginEvent;
				Action<AdminLoginDialogPresenter> action2;

				do {
					action2 = action;
					Action<AdminLoginDialogPresenter> value2 = (Action<AdminLoginDialogPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._languageAdminLoginEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<AdminLoginDialogPresenter> action = this._languageAdminLoginEvent;
				Action<AdminLoginDialogPresenter> action2;

				do {
					action2 = action;
					Action<AdminLoginDialogPresenter> value2 = (Action<AdminLoginDialogPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._languageAdminLoginEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// SetLanguage raises this event with the new culture code. It does so before the code is
		/// saved and before the restart is requested.
		/// </summary>
		private Action<string> _setCultureEvent;

		internal event Action<string> SetCultureEvent {
			add {
				Action<string> action = this._setCultureEvent;
				Action<string> action2;

				do {
					action2 = action;
					Action<string> value2 = (Action<string>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._setCultureEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<string> action = this._setCultureEvent;
				Action<string> action2;

				do {
					action2 = action;
					Action<string> value2 = (Action<string>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._setCultureEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// OnConfigRecs raises ConfigRecsEvent with no arguments.
		/// </summary>
		private VoidDelegate _configRecsEvent;

		public event VoidDelegate ConfigRecsEvent {
			add {
				VoidDelegate voidDelegate = this._configRecsEvent;
				VoidDelegate voidDelegate2;

				do {
					voidDelegate2 = voidDelegate;
					VoidDelegate value2 = (VoidDelegate)Delegate.Combine(voidDelegate2, value);
					voidDelegate = Interlocked.CompareExchange(ref this._configRecsEvent, value2, voidDelegate2);
				} while (voidDelegate != voidDelegate2);
			}
			remove {
				VoidDelegate voidDelegate = this._configRecsEvent;
				VoidDelegate voidDelegate2;

				do {
					voidDelegate2 = voidDelegate;
					VoidDelegate value2 = (VoidDelegate)Delegate.Remove(voidDelegate2, value);
					voidDelegate = Interlocked.CompareExchange(ref this._configRecsEvent, value2, voidDelegate2);
				} while (voidDelegate != voidDelegate2);
			}
		}

		/// <summary>
		/// saveCurrentUI is true on every restart that goes through the public RestartJalterel
		/// method. Only OnResetWindowPositions passes false, and it does so right after clearing
		/// the layout fields in JalterelUIDoc.
		/// </summary>
		public delegate void RestartJalterelDelegate(bool saveCurrentUI);

		private RestartJalterelDelegate _restartJalterelEvent;

		internal event RestartJalterelDelegate RestartJalterelEvent {
			add {
				RestartJalterelDelegate restartJalterelDelegate = this._restartJalterelEvent;
				RestartJalterelDelegate restartJalterelDelegate2;

				do {
					restartJalterelDelegate2 = restartJalterelDelegate;
					RestartJalterelDelegate value2 = (RestartJalterelDelegate)Delegate.Combine(restartJalterelDelegate2, value);
					restartJalterelDelegate = Interlocked.CompareExchange(ref this._restartJalterelEvent, value2, restartJalterelDelegate2);
				} while (restartJalterelDelegate != restartJalterelDelegate2);
			}
			remove {
				RestartJalterelDelegate restartJalterelDelegate = this._restartJalterelEvent;
				RestartJalterelDelegate restartJalterelDelegate2;

				do {
					restartJalterelDelegate2 = restartJalterelDelegate;
					RestartJalterelDelegate value2 = (RestartJalterelDelegate)Delegate.Remove(restartJalterelDelegate2, value);
					restartJalterelDelegate = Interlocked.CompareExchange(ref this._restartJalterelEvent, value2, restartJalterelDelegate2);
				} while (restartJalterelDelegate != restartJalterelDelegate2);
			}
		}

		/// <summary>
		/// ShowSetAvailFlags raises this event. SetAvailFlags turns a FileNotFoundException thrown
		/// while it runs into a warning.
		/// </summary>
		private Action<IXm8State> _showDebuggingFormEvent;

		public event Action<IXm8State> ShowDebuggingFormEvent {
			add {
				Action<IXm8State> action = this._showDebuggingFormEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._showDebuggingFormEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<IXm8State> action = this._showDebuggingFormEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._showDebuggingFormEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// SketchTemplateItemGalleryClick raises this event with the current state.
		/// </summary>
		private Action<IXm8State> _launchTemplateGalleryEvent;

		public event Action<IXm8State> LaunchTemplateGalleryEvent {
			add {
				Action<IXm8State> action = this._launchTemplateGalleryEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._launchTemplateGalleryEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<IXm8State> action = this._launchTemplateGalleryEvent;
				Action<IXm8State> action2;

				do {
					action2 = action;
					Action<IXm8State> value2 = (Action<IXm8State>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._launchTemplateGalleryEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// AboutJalterel raises this event with a presenter whose model carries the formatted
		/// address from GetXactNetAddress.
		/// </summary>
		private Action<AboutPresenter> _showAboutDialogEvent;

		public event Action<AboutPresenter> ShowAboutDialogEvent {
			add {
				Action<AboutPresenter> action = this._showAboutDialogEvent;
				Action<AboutPresenter> action2;

				do {
					action2 = action;
					Action<AboutPresenter> value2 = (Action<AboutPresenter>)Delegate.Combine(action2, value);
					action = Interlocked.CompareExchange(ref this._showAboutDialogEvent, value2, action2);
				} while (action != action2);
			}
			remove {
				Action<AboutPresenter> action = this._showAboutDialogEvent;
				Action<AboutPresenter> action2;

				do {
					action2 = action;
					Action<AboutPresenter> value2 = (Action<AboutPresenter>)Delegate.Remove(action2, value);
					action = Interlocked.CompareExchange(ref this._showAboutDialogEvent, value2, action2);
				} while (action != action2);
			}
		}

		/// <summary>
		/// The numeric values are what JalterelUIDoc.LastPage stores. LoadLayout casts the stored
		/// int to Page without checking its range, and SaveLayout casts it back.
		/// </summary>
		public enum Page : int {
			ControlCenter = 0,
			AllProjects = 1,
			PriceList = 2,
			ProjectManagemnent = 3,
		}

		/// <summary>
		/// The steps run in a fixed order: backstage, then Init, then the Initialized flag, then
		/// the layout, then the message subscriptions, then the upload interval.
		/// </summary>
		public JalterelControlPresenter(Model.App.JalterelModel model) : base(model) {
			// The backstage has to exist before Init, because InitXm8LayoutEvents passes its
			// methods to Xm8Layout.
			this._backstage = new ControlCenterBackstagePresenter(this, this.Xm8State);
			this.VersionInfo = string.Empty;

			// Copying the login through the private setter raises the XidLogin change
			// notification.
			this.XidLogin = this.Xm8State.UserRecord.XidLogin;

			// Init reads JalterelUIDoc.Initialized before the next line sets it. As a result, the
			// reset of LastPage to 0 happens only when the document has not been marked
			// initialized yet.
			this.Init();
			this.JalterelUIDoc.Initialized = true;

			// LoadLayout reads LastPage after Init. On the async path, the reset to 0 is applied
			// in a SaveAsync callback, so it lands only when that callback runs.
			this.LoadLayout();
			this.HookUpJalterelMessages();
			// This needs _uploadTimer, which InitializeTimers creates inside Init. Calling it
			// before Init would dereference a null timer.
			this.UpdateAutoUpdate();
		}

		/// <summary>
		/// Builds the commands first, then handles the first-run page reset, the status bar and the
		/// timers, and finally connects to the layout and to the communication view model.
		/// </summary>
		private void Init() {
			this.InitCommands();
			// On a document that is not yet initialized, the last page goes back to 0, which is
			// Page.ControlCenter. When the state supports async saving, the assignment is made
			// inside the SaveAsync callback rather than right away.
			if (!this.JalterelUIDoc.Initialized) {
				var iXm8Async = this.Xm8State as IXm8StateAsync;
				if (iXm8Async != null) {
					iXm8Async.SaveAsync(reason => this.JalterelUIDoc.LastPage = 0);
				}
				else {
					this.JalterelUIDoc.LastPage = 0;
				}
			}

			// InitStatusBar starts an async language query, so IsLanguageVisible may become true
			// after the constructor has returned.
			this.InitStatusBar();
			this.InitializeTimers();

			this.InitXm8LayoutEvents();
			
			// The registration hook exists only when XnetCommunication is actually an
			// XnetCommunicationViewModel. The matching unsubscribe is added to CleanUpEvent, and
			// CleanUpPresenter runs it.
			var xnetComVM = ControlCenterSingleton.Instance.XnetCommunication as XnetCommunicationViewModel;
			if (xnetComVM != null) {
				xnetComVM.SuccessfulRegistration += OnSuccessfulRegistration;
				this.CleanUpEvent += () =>
					xnetComVM.SuccessfulRegistration -= this.OnSuccessfulRegistration;
			}
		}

		/// <summary>
		/// Each command forwards to a method of this class. The enabled state of
		/// AvailableFlagsCommand is read from DebugMode.SetAvail once, here, and is not
		/// recalculated later.
		/// </summary>
		private void InitCommands() {
			this.NewProjectCommand = new RelayCommand(this.OnNewProject);
			this.DataTransferCommand = new RelayCommand(this.OnDataTransfer);
			this.PlDataTransferCommand = new RelayCommand(this.OnPriceListDataTransfer);
			this.RequestPlCommand = new RelayCommand(this.RequestPL);
			this.PlCompareMerge = new RelayCommand(this.OnCompareMergePriceList);
			this.FreqUsedItemsCommand = new RelayCommand(this.OnFreqUsedItems);
			this.AvailableFlagsCommand = new RelayCommand(this.SetAvailFlags)
			                             {
				                             IsEnabled = DebugMode.SetAvail
			                             };
		}

		/// <summary>
		/// Builds the price list view model once, after the profile names arrive asynchronously.
		/// Later calls skip the query and call onComplete right away. In both cases onComplete is
		/// called with this presenter as sender and EventArgs.Empty.
		/// </summary>
		public void InitializePriceListViewModelAsync([NotNull] EventHandler onComplete) {
			if (this.PriceListPagedSlViewModel == null) {
				this.Xm8State.GetPriceListProfilesAsync(false, returnedProfiles => {
					// The returned profile names are copied into a new list before they reach the
					// view model's constructor.
					this.PriceListPagedSlViewModel = new PriceListPagedSlViewModel(this.Xm8State, new List<string>(returnedProfiles));
					this.PriceListPagedSlViewModel.PriceListsDeleted += this.OnPriceListsDeleted;
					this.PriceListPagedSlViewModel.DropDraggedFile += this.DropFiles;
					if(onComplete != null)
						onComplete(this, EventArgs.Empty);
				});
			} else {
				if(onComplete != null)
					onComplete(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The language indicator starts hidden and is shown only if the async query returns more
		/// than one language. With zero or one language it stays hidden, and Language is not set.
		/// </summary>
		private void InitStatusBar() {
			this.IsLanguageVisible = false;
			this.IsStatusBarVisible = this.JalterelUIDoc.StatusBar;
			this.Xm8State.LanguageMethods.GetAvailableLanguagesAsync(true, records => {
				if (records.Count > 1) {
					this.Language = this.Xm8State.LanguageMethods.GetCurrentLanguageName();
					this.IsLanguageVisible = true;
				}
			});
		}

		/// <summary>
		/// Three visibility events go straight to the backstage. The two preview-type events come
		/// to this presenter and are passed on through ChangePreviewType. CleanUpPresenter removes
		/// the same five handlers.
		/// </summary>
		private void InitXm8LayoutEvents() {
			this.Xm8Layout.OnDashboardProjectPreviewVisibilityChanged +=
				this._backstage.OnDashboardProjectPreviewVisibilityChanged;
			this.Xm8Layout.OnDashboardProjectPreviewTypeChanged += this.OnDashboardProjectPreviewTypeChanged;
			this.Xm8Layout.OnProjectPreviewVisibilityChanged += this._backstage.OnProjectPreviewVisibilityChanged;
			this.Xm8Layout.OnLordeVexVisibilityChanged += this._backstage.OnLordeVexVisibilityChanged;
			this.Xm8Layout.OnProjectPreviewTypeChanged += this.OnProjectPreviewTypeChanged;
		}

		/// <summary>
		/// The four handlers go on the shared JalterelMessage instance, which keeps a reference to
		/// this presenter until CleanUpPresenter removes them again.
		/// </summary>
		private void HookUpJalterelMessages() {
			var message = JalterelMessage.Instance();
			message.RefreshPriceListEvent += this.RefreshPriceList;
			message.RefreshContactManagerListEvent += this.RefreshContactManagerList;
			message.RefreshXactNetEvent += this.RefreshXactNet;
			message.RefreshCurrentSmartObjectBoxEvent += this.RefreshCurrentSmartObjectBox;
		}

		[NotNull]
		public ProjManControlCenterPresenter ProjManControlCenterPresenter {
			get {
				if (this._projManControlCenterPresenter == null) {
					var m = new ProjManControlCenterModel(this.Xm8State);
					this._projManControlCenterPresenter = new ProjManControlCenterPresenter(m);
				}
				return this._projManControlCenterPresenter;
			}
		}

		public override void Initialized() {
		}

		/// <summary>
		/// The first call reads the AlternateHelpPath instance data. A successful, non-empty
		/// description gives description + "\help", so "D:\Share" becomes "D:\Share\help".
		/// Otherwise the path falls back to Paths.DataXM8HelpPath. The result is cached in
		/// _helpPath, and later calls invoke onComplete synchronously with it.
		/// </summary>
		public void GetHelpPathAsync(Action<string> onComplete) {
			if (String.IsNullOrEmpty(this._helpPath)) {
				this.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.AlternateHelpPath, string.Empty,
				                                               (success, description, doc) => {
					                                               if (success && !string.IsNullOrEmpty(description))
						                                               this._helpPath = Path.Combine(description,
						                                                                             @"help");
					                                               if (string.IsNullOrEmpty(this._helpPath))
						                                               this._helpPath = Paths.DataXM8HelpPath;
					                                               onComplete(this._helpPath);
				                                               });
			}
			else {
				onComplete(this._helpPath);
			}
		}

		/// <summary>
		/// UpdateAutoUpdate sets the interval, and each Tick uploads estimates through
		/// UploadTimerElapsed. CleanUpPresenter stops the timer and sets it to null.
		/// </summary>
		private DispatcherTimer _uploadTimer;
		/// <summary>
		/// Ticks once per second to refresh CurrentDateTime. It is started in InitializeTimers and
		/// stopped in CleanUpPresenter.
		/// </summary>
		private DispatcherTimer _dateTimeTimer;

		private string _currentDateTime;
		/// <summary>
		/// The setter raises a change notification on every tick, even when the formatted text is
		/// the same as before.
		/// </summary>
		public string CurrentDateTime {
			get { return this._currentDateTime; }
			set {
				this._currentDateTime = value;
				this.OnChange(() => this.CurrentDateTime);
			}
		}

		[NotNull]
		public bool IsStatusBarVisible {
			get { return this._isStatusBarVisible; }
			set {
				this._isStatusBarVisible = value;
				this.OnChange("IsStatusBarVisible");

				if (this.JalterelUIDoc.StatusBar != value) {
					this.JalterelUIDoc.StatusBar = value;
					// The save is started with a null callback, so this setter neither sees nor
					// waits for its result.
					this.Xm8State.CoreTables.UserData.AddOrUpdateAsync(null, this.Xm8State.UserCode,
					                                                   UserDataType.Xm8Settings,
					                                                   this.JalterelUIDoc.Serialize(),
					                                                   null);
				}
			}
		}

		public bool CompareMergeVisible { get { return this.Xm8State.IsAvailable(AvailableEnum.CompareMergePriceLists); } }

		private string _language;

		[NotNull]
		public string Language {
			get { return this._language; }
			set {
				this._language = value;
				this.OnChange(() => this.Language);
			}
		}

		private bool _isLanguageVisible;

		/// <summary>
		/// InitStatusBar sets this to true only when more than one language is available.
		/// </summary>
		[NotNull]
		public bool IsLanguageVisible {
			get { return this._isLanguageVisible; }
			set {
				this._isLanguageVisible = value;
				this.OnChange(() => this.IsLanguageVisible);
			}
		}

		/// <summary>
		/// Holds subscribers to PriceListsDeleted. OnPriceListsDeleted passes the view model's
		/// deletion notice on to them.
		/// </summary>
		private EventHandler<PriceListsDeletedEventArgs> _pricelistsDeletedEvent;

		public event EventHandler<PriceListsDeletedEventArgs> PriceListsDeleted {
			add {
				var eventHandler = this._pricelistsDeletedEvent;
				EventHandler<PriceListsDeletedEventArgs> eventHandler2;

				do {
					eventHandler2 = eventHandler;
					EventHandler<PriceListsDeletedEventArgs> value2 = (EventHandler<PriceListsDeletedEventArgs>)Delegate.Combine(eventHandler2, value);

					eventHandler = Interlocked.CompareExchange(ref this._pricelistsDeletedEvent, value2, eventHandler2);
				} while (eventHandler != eventHandler2);
			}
			remove {
				var eventHandler = this._pricelistsDeletedEvent;
				EventHandler<PriceListsDeletedEventArgs> eventHandler2;

				do {
					eventHandler2 = eventHandler;
					EventHandler<PriceListsDeletedEventArgs> value2 = (EventHandler<PriceListsDeletedEventArgs>)Delegate.Remove(eventHandler2, value);

					eventHandler = Interlocked.CompareExchange(ref this._pricelistsDeletedEvent, value2, eventHandler2);
				} while (eventHandler != eventHandler2);
			}
		}

		/// <summary>
		/// Re-raises the event with this presenter as sender in place of the view model. The local
		/// copy means the null check and the call both use the same delegate, even if a subscriber
		/// is removed in between.
		/// </summary>
		private void OnPriceListsDeleted(object sender, PriceListsDeletedEventArgs e) {
			var temp = this._pricelistsDeletedEvent;
			if (temp != null)
				temp(this, e);
		}

		/// <summary>
		/// The view assigns this field. OnNewFeaturesClick invokes it with false and does nothing
		/// when it is null.
		/// </summary>
		public Action<bool> ShowNewFeatures;

		[NotNull]
		public bool IsXactNetAvailable { get { return this.Xm8State.IsAvailable(AvailableEnum.XactNet); } }

		public bool IsExcelIsInstalled { get { return false; } }

		public bool IsDataTransferAvailable { get { return this.Xm8State.IsAvailable(AvailableEnum.DataTransfer); } }

		public bool IsPayPerEstimate { get { return false; } }

		public string NumEstimatesRemaining {
			get { return this._numEstimatesRemaining; }
			set {
				this._numEstimatesRemaining = value;
				this.OnChange(() => this.NumEstimatesRemaining);
			}
		}

		/// <summary>
		/// These three properties simply pass through to the model. The rest of the class reads
		/// state only through them or through _model.
		/// </summary>
		[NotNull]
		internal Model.App.Xm8Layout Xm8Layout { get { return this._model.Xm8Layout; } }

		[NotNull]
		private IXm8State Xm8State { get { return this._model.Xm8State; } }

		[NotNull]
		private JalterelUIDoc JalterelUIDoc { get { return this._model.JalterelUIDoc; } }

		public bool IsXactContentsOnline { get { return this.Xm8State.IsXactContentsOnline; } }

		[NotNull]
		public ControlCenterPresenter ControlCenterPresenter {
			get {
				if (this._controlCenterPresenter == null) {
					var m = new ControlCenterModel(this.Xm8State, this.Xm8Layout, this._model.JalterelUIDoc);
					this._controlCenterPresenter = new ControlCenterPresenter(m);
					this._controlCenterPresenter.SectionChangedEvent += this.OnControlCenterSectionChanged;
				}
				return this._controlCenterPresenter;
			}
		}

		[NotNull]
		public ProjectCenterPresenter ProjectCenterPresenter {
			get {
				if (this._projectCenterPresenter == null) {
					var m = new ProjectCenterModel(this.Xm8State, this.Xm8Layout, this.JalterelUIDoc);
					this._projectCenterPresenter = new ProjectCenterPresenter(m);
					this._projectCenterPresenter.DataTransferFileDropEvent += this.DataTransferFileDrop;
				}
				return this._projectCenterPresenter;
			}
		}

		/// <summary>
		/// Created on first read with the ?? assignment. Unlike the other lazy presenters, it has
		/// no event subscriptions to remove.
		/// </summary>
		public ProjectOnlineCenterViewModel ProjectOnlineViewModel {
			get { return this._onlineProjectViewModel ?? (this._onlineProjectViewModel = new ProjectOnlineCenterViewModel(this.Xm8State)); }
		}

		[NotNull]
		public ControlCenterBackstagePresenter ControlCenterBackstagePresenter { get { return this._backstage; } }

		/// <summary>
		/// Stays null until InitializePriceListViewModelAsync completes. Every price list command
		/// and refresh in this class checks for null and does nothing until then.
		/// </summary>
		[CanBeNull]
		public PriceListPagedSlViewModel PriceListPagedSlViewModel { get; private set; }

		public bool IsProjectPreviewAvailable { get { return this.Xm8State.IsAvailable(AvailableEnum.ShowProjectPreview); } }

		[NotNull]
		public bool IsActivateDemoAvailable { get { return this.Xm8State.IsAvailable(AvailableEnum.ActivateDemo); } }

		public bool IsWordIsInstalled { get { return false; } }

		public bool IsProjectManagementVisible { get { return this.Xm8State.IsAvailable(AvailableEnum.ProjRecoveryUtil); } }

		public bool IsLordeVexHidden { get { return this.Xm8Layout.IsLordeVexHidden; } }

		public bool IsDashboardProjectPreviewHidden { get { return this.Xm8Layout.IsDashboardProjectPreviewHidden; } }

		public bool IsProjectPreviewHidden { get { return this.Xm8Layout.IsProjectPreviewHidden; } }

		public bool WordIsInstalled { get { return this._model.WordIsInstalled; } }

		public bool ExcelIsInstalled { get { return this._model.ExcelIsInstalled; } }

		public string VersionInfo { get; private set; }

		private string _xidLogin;

		/// <summary>
		/// The private setter raises a change notification, and the constructor sets the value once
		/// from the user record.
		/// </summary>
		public string XidLogin {
			get { return this._xidLogin; }
			private set {
				this._xidLogin = value;
				this.OnChange("XidLogin");
			}
		}

		public void OnUIInitialized() {
		}

		/// <summary>
		/// Stores the count as text formatted by the ESTIMATES_REMAINING resource function.
		/// </summary>
		private void OnUpdateRemainingEstimate(int num) {
			this.NumEstimatesRemaining = RS.ESTIMATES_REMAINING(num);
		}

		/// <summary>
		/// Returns straight away unless the "Debugging" or the "AvailOverride" registry path
		/// exists. The two resets sit in separate try blocks, so a failure in DebugMode.Initialize
		/// still lets AvailableOverrides.ResetOverrides run, and each failure is shown as the full
		/// exception text. The restart follows both attempts, and only when reopen is true.
		/// </summary>
		private void ResetDebugAndOverrideFlags(bool reopen) {
			if (!Registry.DoesRegistryPathExist("Debugging") && !Registry.DoesRegistryPathExist("AvailOverride"))
				return;

			try {
				DebugMode.Initialize(null, null);
			}
			catch (Exception e) {
				this.ShowError(e.ToString());
			}

			try {
				AvailableOverrides.ResetOverrides();
			}
			catch (Exception e) {
				this.ShowError(e.ToString());
			}

			if (reopen)
				this.RestartJalterel();
		}

		/// <summary>
		/// Raises the debugging form event with the current state, and does nothing when there are
		/// no subscribers.
		/// </summary>
		private void ShowSetAvailFlags() {
			this._showDebuggingFormEvent?.Invoke(this.Xm8State);
		}

		/// <summary>
		/// The interval starts at 100 hours. It is shortened to UploadTimeInterval minutes only
		/// when AutomaticEstimateUpload is available and the setting is positive. A setting of 15
		/// gives 15 minutes, while 0 or a negative value keeps 100 hours.
		/// </summary>
		private void UpdateAutoUpdate() {
			this._uploadTimer.Interval = new TimeSpan(100, 0, 0);
			if (this.Xm8State.IsAvailable(AvailableEnum.AutomaticEstimateUpload)) {
				var timeInterval = this.Xm8State.InstanceSettings.UploadTimeInterval;
				if (timeInterval > 0) {
					this._uploadTimer.Interval = new TimeSpan(0, timeInterval, 0);
				}
			}
		}

		/// <summary>
		/// Reading ControlCenterPresenter creates that presenter on first use, so this refresh can
		/// be what constructs it.
		/// </summary>
		private void RefreshCompanyHeader() {
			if (this.ControlCenterPresenter != null)
				this.ControlCenterPresenter.Refresh();
		}

		/// <summary>
		/// Records the refresh time on the price list manager even when the view model does not
		/// exist yet. The paged data is then reloaded only when it does exist.
		/// </summary>
		private void RefreshPriceList() {
			ControlCenterSingleton.Instance.PriceListManager.LastRefreshTime = DateTime.UtcNow;
			if (this.PriceListPagedSlViewModel != null) this.PriceListPagedSlViewModel.PricelistDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.All);
		}

		/// <summary>
		/// Each of the two sub-lists is reloaded with RefreshReason.All, and only when it is
		/// present. A view model that is missing one list still refreshes the other.
		/// </summary>
		private void RefreshContactManagerList() {
			if (this.ControlCenterPresenter.ContactManagerPagedViewModel != null) {
				if (this.ControlCenterPresenter.ContactManagerPagedViewModel.ContactSl != null)
					this.ControlCenterPresenter.ContactManagerPagedViewModel.ContactSl.ContactDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.All);
				if (this.ControlCenterPresenter.ContactManagerPagedViewModel.CompanySl != null)
					this.ControlCenterPresenter.ContactManagerPagedViewModel.CompanySl.CompanyDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.All);
			}
		}

		/// <summary>
		/// Reads the field rather than the property, so a refresh message never creates the control
		/// center presenter.
		/// </summary>
		private void RefreshXactNet() {
			if (this._controlCenterPresenter != null) 
				this._controlCenterPresenter.UpdateMailBoxCounts();
		}

		/// <summary>
		/// Each link of the chain is checked, so the smart object box is updated only when the
		/// presenter, its dashboard and its communications view model all exist.
		/// </summary>
		private void RefreshCurrentSmartObjectBox() {
			if (this._controlCenterPresenter != null 
				&& this._controlCenterPresenter.DashboardPresenter != null
				&& this._controlCenterPresenter.DashboardPresenter.XactNetCommunicationsViewModel != null)
				this._controlCenterPresenter.DashboardPresenter.XactNetCommunicationsViewModel.UpdateCurrentSmartObjectBox();
		}

		/// <summary>
		/// Returns false without doing anything when the code matches the current culture, ignoring
		/// case, so "en-us" matches "EN-US". Otherwise the result comes from SetLanguage.
		/// </summary>
		public bool LanguageClicked(string code) {
			if (0 == String.Compare(Cultures.Current, code, StringComparison.OrdinalIgnoreCase))
				return false;

			return this.SetLanguage(code);
		}

		/// <summary>
		/// Refuses and returns false while open estimates are not safe to close. Otherwise it
		/// raises SetCultureEvent, saves the culture as the last language, and requests a restart
		/// that saves the current UI.
		/// </summary>
		private bool SetLanguage(string culture) {
			if (!ControlCenterSingleton.Instance.EstimateManager.IsSafeToClose()) {
				this.ShowInfoWithNoParent(RS.XM_UI_CC_MUST_CLOSE_UNSAVED);
				return false;
			}

			this._setCultureEvent?.Invoke(culture);
			Core.Data.Language.SaveLastLanguage(culture);
			this.RestartJalterel();
			return true;
		}

		/// <summary>
		/// Uses the same unsaved-estimate check as SetLanguage. It sets the static user code
		/// override before requesting the restart.
		/// </summary>
		private bool SwitchToUser(string userCode) {
			if (!ControlCenterSingleton.Instance.EstimateManager.IsSafeToClose()) {
				this.ShowInfoWithNoParent(RS.XM_UI_CC_MUST_CLOSE_UNSAVED);
				return false;
			}

			UserStateBase.UserCodeOverride = userCode;
			this.RestartJalterel();
			return true;
		}

		/// <summary>
		/// LoadLayout loads this from JalterelUIDoc.LastPage, and SaveLayout writes it back.
		/// </summary>
		private Page _currentPage;

		/// <summary>
		/// Restores the saved page and then lets the backstage set up its menu state.
		/// </summary>
		private void LoadLayout() {
			this._currentPage = (Page)this.JalterelUIDoc.LastPage;
			this._backstage.SetMenusState();
		}

		/// <summary>
		/// OnDataTransfer and OnDataTransferBackup pass this as the completion callback, so after a
		/// transfer the company header is refreshed.
		/// </summary>
		private void RefreshAll() {
			this.RefreshCompanyHeader();
		}

		/// <summary>
		/// Builds the toolbox presenter here and leaves showing it to the subscribers of
		/// ShowOfficeTemplateEvent.
		/// </summary>
		private void ShowTokensToolbox() {
			var m = new OfficeTemplateToolboxModel(this.Xm8State);
			var p = new OfficeTemplateToolboxPresenter(m);
			this._showOfficeTemplateEvent?.Invoke(p);
		}

		/// <summary>
		/// Sends the price list request with a null argument, and only when XactNetUtils reports
		/// the current state as registered. Otherwise it shows the not-registered warning.
		/// </summary>
		public void RequestPL() {
			if (XactNetUtils.IsRegistered(this.Xm8State)) {
				ControlCenterSingleton.Instance.XnetCommunication.RequestPL(null);
			}
			else
				this.SendWarning(RS.COMPANY_NOT_REGISTERED);
		}

		private bool _isStatusBarVisible;

		/// <summary>
		/// Returns false while any estimate or any price list is open, and true only when both
		/// counts are zero.
		/// </summary>
		private bool CanCloseJalterel() {
			if (ControlCenterSingleton.Instance.EstimateManager.OpenEstimatesCount > 0)
				return false;
			if (ControlCenterSingleton.Instance.PriceListManager.OpenPriceListsCount > 0)
				return false;
			return true;
		}

		/// <summary>
		/// Saves the preferences section if it is the one showing, and then raises the close event.
		/// OnExit runs CleanUpPresenter before this.
		/// </summary>
		private void Exit() {
			this.ControlCenterPresenter.SaveIfCurrentIsPreferences();
			this._closeJalterelEvent?.Invoke();
		}

		private string _helpPath;

		/// <summary>
		/// When the array is null, the result is an empty string array. Otherwise the FileFlattener
		/// result from flattening one level is returned, cast to IEnumerable&lt;string&gt;.
		/// </summary>
		internal static IEnumerable<string> GetDragFiles(Array filesArray) {
			var files = new List<string>();
			if (filesArray != null) {
				var flattenFiles = new FileFlattener();
				return flattenFiles.FlattenOneLevel(filesArray) as IEnumerable<string>;
			}
			return files.ToArray();
		}

		/// <summary>
		/// The about model gets the address already formatted by GetXactNetAddress.
		/// </summary>
		public void AboutJalterel() {
			var address = JalterelControlPresenter.GetXactNetAddress(this.Xm8State);

			var m = new AboutModel(this.Xm8State, address);
			var p = new AboutPresenter(m);
			this._showAboutDialogEvent?.Invoke(p);
		}

		public void SketchTemplateItemGalleryClick() {
			this._launchTemplateGalleryEvent?.Invoke(this.Xm8State);
		}

		public void ResetOverridesAndReopen() {
			this.ResetDebugAndOverrideFlags(true);
		}

		public void ResetOverrides() {
			this.ResetDebugAndOverrideFlags(false);
		}

		/// <summary>
		/// If the debugging form's assembly file cannot be found, the FileNotFoundException is
		/// turned into a warning that gives the exception message and the file to place in the core
		/// directory.
		/// </summary>
		public void SetAvailFlags() {
			try {
				ShowSetAvailFlags();
			}
			catch (FileNotFoundException f) {
				this.SendWarning(f.Message + "\nPlace Ixrerio.Debugging.dll in the core directory");
			}
		}

		/// <summary>
		/// Once the help path is resolved, it writes the build product script into that path using
		/// the instance product, type and company type. It then opens the web help file for the
		/// current culture code, and the message from the launch is ignored.
		/// </summary>
		public void ShowHelp() {
			this.GetHelpPathAsync(path => {
				                      RealTTrainBusi.GenerateBuildProductScript(path,
				                                                                this.Xm8State.InstanceProduct,
				                                                                this.Xm8State.InstanceType,
				                                                                this.Xm8State.CompanyType);
				                      string message;
				                      App.LaunchAppForFile(RealTTrainBusi.GetWebHelpFilePath(this.Xm8State.CultureCode), out message);
			                      });
		}

		/// <summary>
		/// Without an internet connection, it only warns. A seamless login ticket is reused when
		/// one exists and the last login was less than 11.9 hours ago, so a ticket from 5 hours ago
		/// is reused and one from 12 hours ago is not. In the other cases the password dialog runs,
		/// the entered password is checked with XidClient.AuthorizeUser, and a returned ticket is
		/// stored in Xm8State for later calls.
		/// </summary>
		public void XactNetWeb() {
			if (!InternetConnection.Current.HasConnection) {
				this.SendWarning(Core.Data.Res.RS.ERROR + ": " + Core.Data.Res.RS.ERR_44165);
			}
			else {
				var dtTemp = new XWDateTime(true);
				var tsDelta = dtTemp.Subtract(this.Xm8State.UserRecord.LastLogin);
				if (!string.IsNullOrEmpty(this.Xm8State.SeamlessLoginTicket) && tsDelta.TotalHours < 11.9) {
					this.LaunchXactNetWeb(this.Xm8State.SeamlessLoginTicket);
				}
				else
					this.LaunchPasswordDialog?.Invoke((success, password) => {
						if (success) {
							var xidClient = new XidClient(
								Core.Data.Urls.Combine(Core.Data.Urls.GetURL(UrlEnum.Xact, UrlPrefixEnum.Xact4, BuildProductEnum.STARSweb),
								             "/xid/external/doExtRequest"), Cultures.Current);
							var response = xidClient.AuthorizeUser(this.Xm8State.UserRecord.XidLogin, password);
							if (response.Success) {
								this.Xm8State.SeamlessLoginTicket = response.Ticket;
								this.LaunchXactNetWeb(response.Ticket);
							}
							else
								this.SendWarning(RS.PASSWORD_INCORRECT);
						}
					});
			}
		}

		/// <summary>
		/// Adds the user's Xid and the token to the version URL as query parameters, then opens the
		/// result with the default handler.
		/// </summary>
		private void LaunchXactNetWeb(string token) {
			var url = Core.Data.Urls.GetURL(UrlEnum.Version, UrlPrefixEnum.XactInfo, this.Xm8State.InstanceProduct);
			url += string.Format("?xid={0}&ticket={1}", this.Xm8State.UserRecord.Xid, token);
			string message;
			App.LaunchAppForFile(url, out message);
		}

		public void OnlineSupport() {
			var url = Core.Data.Urls.GetURL(UrlEnum.Support, UrlPrefixEnum.Support4, this.Xm8State.InstanceProduct);
			string message;
			App.LaunchAppForFile(url, out message);
		}

		/// <summary>
		/// Takes the same path as XactNetWeb, but calls onComplete after each branch: no
		/// connection, ticket reused, password rejected, dialog cancelled and success.
		/// </summary>
		public void OnlineTrainingCenter(Action onComplete) {
			if (!InternetConnection.Current.HasConnection) {
				this.SendWarning(Core.Data.Res.RS.ERROR + ": " + Core.Data.Res.RS.ERR_44165);
				onComplete?.Invoke();
			}
			else {
				var dtTemp = new XWDateTime(true);
				var tsDelta = dtTemp.Subtract(this.Xm8State.UserRecord.LastLogin);
				if (!string.IsNullOrEmpty(this.Xm8State.SeamlessLoginTicket) && tsDelta.TotalHours < 11.9) {
					this.LaunchOTC(this.Xm8State.SeamlessLoginTicket);
					onComplete?.Invoke();
				}
				else {
					this.LaunchPasswordDialog?.Invoke((success, password) => {
						if (success) {
							var xidClient = new XidClient(
								Core.Data.Urls.Combine(Core.Data.Urls.GetURL(UrlEnum.Xact, UrlPrefixEnum.Xact4, BuildProductEnum.STARSweb),
								             "/xid/external/doExtRequest"), Cultures.Current);
							var response = xidClient.AuthorizeUser(this.Xm8State.UserRecord.XidLogin, password);
							if (response.Success) {
								this.Xm8State.SeamlessLoginTicket = response.Ticket;
								this.LaunchOTC(response.Ticket);
							}
							else
								this.SendWarning(RS.PASSWORD_INCORRECT);
						}

						onComplete?.Invoke();
					});
				}
			}
		}

		/// <summary>
		/// The token is appended straight to the training center URL, with nothing added in
		/// between.
		/// </summary>
		private void LaunchOTC(string token) {
			var url = Core.Data.Urls.GetURL(UrlEnum.OnlineTrainingCenter, UrlPrefixEnum.XactInfo, BuildProductEnum.STARSweb);
			url += token;
			string message;
			App.LaunchAppForFile(url, out message);
		}

		public void HomePage() {
			var url = Core.Data.Urls.GetURL(UrlEnum.HomePage, UrlPrefixEnum.Support4, this.Xm8State.InstanceProduct);
			string message;
			App.LaunchAppForFile(url, out message);
		}

		/// <summary>
		/// Cleanup has to run first, because Exit raises the close event and the subscriptions and
		/// timers would otherwise stay alive.
		/// </summary>
		public void OnExit() {
			this.CleanUpPresenter();
			this.Exit();
		}

		/// <summary>
		/// Starts an async project add with an empty reason and claim number, the standard project
		/// type and an unknown valuation. The completion callback is empty, so this method ignores
		/// the result.
		/// </summary>
		public void OnNewProject() {
			string reason = string.Empty;
			string claimNumberUsed = string.Empty;
			ControlCenterSingleton.Instance.EstimateManager.AddProjectAsync(reason, claimNumberUsed, false,ProjectType.Standard,  ValuationType.Unknown, 
				true, false, null, (claimNbr, name, type, id, overwrite) => { });
		}

		/// <summary>
		/// This group of click handlers passes straight to the matching method on
		/// ControlCenterSingleton's XnetCommunication, with no checks done here.
		/// </summary>
		public void OnXactNetConnectClicked() {
			ControlCenterSingleton.Instance.XnetCommunication.DoConnect(Core.Busi.VelmeRo.RequestForUsersEnum.AddUsers);
		}

		public void OnXactNetConfigurationClicked() {
			ControlCenterSingleton.Instance.XnetCommunication.DoConfiguration();
		}

		public void OnXactNetUpdatesClicked() {
			ControlCenterSingleton.Instance.XnetCommunication.DoXactNetUpdates();
		}

		public void OnXactNetRequestDataClicked() {
			ControlCenterSingleton.Instance.XnetCommunication.RequestAssignment();
		}

		public void OnXactNetActivateClicked() {
			ControlCenterSingleton.Instance.XnetCommunication.DoActivate();
		}

		public void OnXactNetRegisterClicked() {
			ControlCenterSingleton.Instance.XnetCommunication.DoRegister(null, false);
		}

		/// <summary>
		/// Init subscribes this to SuccessfulRegistration, and it refreshes the address shown on
		/// the dashboard.
		/// </summary>
		public void OnSuccessfulRegistration() {
			this.ControlCenterPresenter.DashboardPresenter.UpdateXnetAddress();
		}

		public void OnXactNetReturnLicensesClicked() {
			this._xactNetReturnLicensesEvent?.Invoke(this.Xm8State);
		}

		public void OnXactNetAddLicensesClicked() {
			this._xactNetRequestDataEvent?.Invoke(this.Xm8State);
		}

		public void OnServerSchedulerClicked() {
			this._serverSchedulerEvent?.Invoke();
		}

		public void OnSchedulerClicked() {
			this._schedulerEvent?.Invoke(this.Xm8State.UserCode);
		}

		/// <summary>
		/// The inner assignment runs the IsStatusBarVisible setter first, which notifies and saves
		/// when the value changed. JalterelUIDoc.StatusBar then gets the same value, and the usage
		/// count goes up.
		/// </summary>
		public void ToggleStatusBar() {
			this.JalterelUIDoc.StatusBar = this.IsStatusBarVisible = !this._isStatusBarVisible;
			UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.StatusBar);
		}

		public void LoadProjectsDockingDefaults() {
			this.ProjectCenterPresenter.ResetProjectCenter();
		}

		public void LoadDashboardDockingDefaults() {
			this.ControlCenterPresenter.ResetDashboard();
			UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ResetDashboardView);
		}

		/// <summary>
		/// Flips the layout flag and passes the new hidden state to the backstage.
		/// ToggleProjectPreview does the same for the project center preview.
		/// </summary>
		public void ToggleDashProjectPreview() {
			this.Xm8Layout.IsDashboardProjectPreviewHidden = !this.Xm8Layout.IsDashboardProjectPreviewHidden;
			this._backstage.UpdateDashProjectPreview(this.Xm8Layout.IsDashboardProjectPreviewHidden);
		}

		public void ToggleProjectPreview() {
			this.Xm8Layout.IsProjectPreviewHidden = !this.Xm8Layout.IsProjectPreviewHidden;
			this._backstage.UpdateProjectPreview(this.Xm8Layout.IsProjectPreviewHidden);
		}

		public ProjectPreviewType GetPreviewType(bool isDash) {
			return this.Xm8Layout.GetPreviewType(isDash);
		}

		/// <summary>
		/// Unlike the two preview toggles, this does not call the backstage directly. The
		/// backstage's OnLordeVexVisibilityChanged is instead subscribed to Xm8Layout in
		/// InitXm8LayoutEvents.
		/// </summary>
		public void ToggleXactNet() {
			this.Xm8Layout.IsLordeVexHidden = !this.Xm8Layout.IsLordeVexHidden;
		}

		/// <summary>
		/// Does nothing unless XnetCommunication is an XnetCommunicationViewModel.
		/// </summary>
		public void OnAssignmentImport() {
			var div = ControlCenterSingleton.Instance.XnetCommunication as XnetCommunicationViewModel;
			if(div != null)
				div.ProcessAssignment();
		}

		/// <summary>
		/// Switches to a copy of the "2T" profile asynchronously. A non-empty reason means failure:
		/// it is shown as an error and the dialog is not built. isForceRegCodes is true when
		/// ForceEBRCBRegCodes is not available for the changed profile.
		/// </summary>
		public void EBRCB() {
			this.Xm8State.ChangeProfileAsCopyAsync("2T", (profileState, reason) => {
				                                       if (!string.IsNullOrEmpty(reason)) {
					                                       this.ShowError(reason);
					                                       return;
				                                       }

				                                       bool isForceRegCodes = !profileState.IsAvailable(AvailableEnum.
				                                                                                       ForceEBRCBRegCodes);

				                                       var m = new EBRCBSettingsModel(profileState as IXm8State, isForceRegCodes);
				                                       var p = new EBRCBSettingsPresenter(m);
				                                       this._showEBRCBEvent?.Invoke(p);
			                                       });
		}

		public void ShowActivityDaycard() {
			var m = new EvvezoDayCardModel(this.Xm8State);
			var p = new EvvezoDayCardPresenter(m);
			this._showActivityDaycardEvent?.Invoke(p);
		}

		public void ShowActivityCalendar() {
			var m = new ActivityCalendarDialogModel(this.Xm8State, false);
			var p = new ActivityCalendarDialogPresenter(m);
			this._showActivityCalendarEvent?.Invoke(p);
		}

		public void OnTokensClicked() {
			this.ShowTokensToolbox();
			UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.Tokens);
		}

		/// <summary>
		/// Warns and stops without the ReportEditor privilege. Otherwise it copies the state, loads
		/// the valid profiles and switches the copy to the first one, then raises the event with
		/// that copy whatever the switch returned. An empty profile list would fail at profiles[0].
		/// If no copy can be built, the event is raised with null.
		/// </summary>
		public void OnReportEditorClicked() {
			if ( !this.Xm8State.IsAvailable(AvailableEnum.ReportEditor)) {
				this.SendWarning(RS.IXRERIO_INSUF_PRIV);
				return;
			}
			IXm8State copyState;
			var icopy = this.Xm8State.ConstructICopy() as IXm8State;
			if (icopy != null) {
				copyState = icopy;
				copyState.CoreTables.GetValidProfilesAsync(profiles => {
					                                           copyState.ChangeProfileAsync(profiles[0],
					                                                                        reason =>
					                                                                        this._showReportEditorEvent?.
					                                                                        Invoke(copyState));
				                                           });
			}
			else {
				this._showReportEditorEvent?.Invoke(null);
			}
		}

		public void AddProfiles() {
			ControlCenterSingleton.Instance.XnetCommunication.InstallNewProfiles();
		}

		public void ManageProfileVersions() {
			ControlCenterSingleton.Instance.XnetCommunication.ManageProfileVersions();
		}

		/// <summary>
		/// The dialog presenter is built here and shown by the subscribers of AddProfileEvent.
		/// </summary>
		public void AddProfile() {
			var m = new AddProfileDlgModel();
			var p = new AddProfileDlgPresenter(m);
			this._addProfileDlgEvent?.Invoke(p);
		}

		public void OnFeedback() {
			ControlCenterSingleton.Instance.XnetCommunication.OnFeedback();
		}

		public void OnConfigRecs() {
			this._configRecsEvent?.Invoke();
		}

		/// <summary>
		/// Warns and stops when DataTransfer is not available. The transfer then runs with
		/// RefreshAll as its completion callback.
		/// </summary>
		public void OnDataTransfer() {
			if (!this.IsDataTransferAvailable) {
				this.SendWarning(RS.IXRERIO_INSUF_PRIV);
				return;
			}
			ControlCenterSingleton.Instance.XnetCommunication.DataTransfer(this.RefreshAll);
		}

		/// <summary>
		/// Refuses while any estimate or price list window is open, which is the same condition
		/// CanCloseJalterel checks.
		/// </summary>
		public void OnDataTransferBackup() {
			if (ControlCenterSingleton.Instance.EstimateManager.OpenEstimatesCount > 0
				|| ControlCenterSingleton.Instance.PriceListManager.OpenPriceListsCount > 0) {
				this.SendWarning(RS.MAINWIN_ALL_WINDOWS_MUST_CLOSE);
				return;
			}
			ControlCenterSingleton.Instance.XnetCommunication.DataTransferBackup(this.RefreshAll);
		}

		/// <summary>
		/// After a yes answer, and only when nothing is open, it launches the backup tool with
		/// "/complete". If the launch throws, the error is shown and the application stays open. If
		/// it succeeds, Exit is called directly instead of OnExit, so CleanUpPresenter is not run
		/// on this path.
		/// </summary>
		public void OnBackupRestore() {
			var message = RS.SHUTDOWN_AND_LAUNCH_BACKUP;
			this.AskYesNoQuestion(message, answer => {
				if (answer) {
					if (this.CanCloseJalterel()) {
						try {
							XWApplications.LaunchBackup("/complete");
						}
						catch {
							this.ShowError(Core.Data.Res.RS.XACTUTIL_NO_BACKUP_RESTORE);
							return;
						}
						this.Exit();
					}
					else
						this.SendWarning(RS.MAINWIN_ALL_WINDOWS_MUST_CLOSE);
				}
			});
		}

		public void OnRecoverProject() {
		}

		/// <summary>
		/// Builds the tag list presenter with false as the model's second argument and hands it to
		/// RunModifyLITagsEvent.
		/// </summary>
		public void OnModifyLITags() {
			var m = new TagSmartListModel(this.Xm8State, false);
			var p = new TagSmartListPresenter(m);
			this._runModifyLITagsEvent?.Invoke(p);
		}

		/// <summary>
		/// Opens the password change URL for the instance product with the default handler, and the
		/// launch message is ignored.
		/// </summary>
		public void OnChangePassword() {
			var url = Core.Data.Urls.GetURL(UrlEnum.ChangeXm8Password, UrlPrefixEnum.XactInfo, this.Xm8State.InstanceProduct);
			string message;
			App.LaunchAppForFile(url, out message);
		}

		public void OnModifySignature() {
			var m = new SignatureCaptureDialogModel(this.Xm8State);
			var p = new SignatureCaptureDialogPresenter(m);
			this._showSignatureCapture?.Invoke(p);
		}

		public void OnManageUserLicenses() {
			var m = new UserLicensesDialogModel(this.Xm8State);
			var p = new UserLicensesDialogPresenter(m);
			this._xactnetManageUserLicenseEvent?.Invoke(p);
		}

		/// <summary>
		/// The closure captures the presenter so that its Result can be read when the window
		/// closes. Only a true Result switches to the dialog's user code, and SwitchToUser can
		/// still refuse if estimates are unsaved.
		/// </summary>
		public void OnAdminLogin() {
			var presenter = new AdminLoginDialogPresenter(new AdminLoginDialogModel(this.Xm8State));
			presenter.WindowClosedEvent += model => {
				                               if (presenter.Result)
					                               this.SwitchToUser(model.UserCode);
			                               };
			this._languageAdminLoginEvent?.Invoke(presenter);
		}

		/// <summary>
		/// After a yes answer, it clears the docking states and layouts, resets the preview types
		/// and hidden flags, shows the XactNet panel at startup again, clears the saved window
		/// positions, and restarts without saving the current UI over these reset values.
		/// </summary>
		public void OnResetWindowPositions() {
			var message = RS.MAINWIN_RESET_SETTINGS_FOR_WINDOWS(ApplicationData.GetApplicationForDisplay());
			this.AskYesNoQuestion(message, answerIsYes => {
				if (!answerIsYes)
					return;
				var uidoc = this.JalterelUIDoc;
				uidoc.ShowXactNetOnStartup = true;
				uidoc.IsPreferencesEnvironmentDefault = false;
				uidoc.DashboardDockingState = null;
				uidoc.ProjectsDockingState = null;
				uidoc.DashboardLayout = null;
				uidoc.ProjectCenterLayout = null;
				uidoc.ProjectPreviewType = 0;
				uidoc.DashboardProjectPreviewType = 0;
				// A fresh WindowInfo replaces the stored window placement.
				uidoc.WinInfo = new WindowInfo();
				UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ResetWindowPosition);
				uidoc.IsDashboardProjectPreviewHidden = false;
				uidoc.IsProjectPreviewHidden = false;

				this.Xm8State.ClearWindowPositions();
				this.RestartJalterel(false);
			});
		}

		/// <summary>
		/// Starts the same upload call that UploadTimerElapsed makes on each timer tick.
		/// </summary>
		public void OnUploadEstimates() {
			ControlCenterSingleton.Instance.XnetCommunication.UploadEstimates(true, String.Empty, String.Empty);
		}

		public void DumpReports() {
		}

		/// <summary>
		/// When LanguageClicked returns false, either because the language was already current or
		/// because estimates were unsaved, the clicked code is passed to the backstage's
		/// UncheckOtherLanguages.
		/// </summary>
		public void OnLanguageMenuClicked(string langCode) {
			var success = this.LanguageClicked(langCode);
			if (!success) {
				this._backstage.UncheckOtherLanguages(langCode);
			}
		}

		/// <summary>
		/// Adds a fixed relative help page to the chosen folder and makes that path URL-compatible.
		/// It writes the build product script into the folder and then opens the page.
		/// </summary>
		public void OnCustomHelpMenuClicked(string path) {
			string theUrl = Path.Combine(path, @"webhelp_allsf/english/help/cultureeng/html/mod/mod_SolveLio_Helps.htm");
			theUrl = RealTTrainBusi.MakeURLCompatible(theUrl);
			RealTTrainBusi.GenerateBuildProductScript(path, this.Xm8State.InstanceProduct,
			                                          this.Xm8State.InstanceType,
			                                          this.Xm8State.CompanyType);
			string message;
			App.LaunchAppForFile(theUrl, out message);
		}

		public void OnNewFeaturesClick() {
			this.ShowNewFeatures?.Invoke(false);
		}

		/// <summary>
		/// These three command forwarders do nothing until PriceListPagedSlViewModel exists, and
		/// they execute the view model's command with a null parameter.
		/// </summary>
		private void OnCompareMergePriceList() {
			if (this.PriceListPagedSlViewModel != null)
				this.PriceListPagedSlViewModel.CompareMergeCommand.Execute(null);
		}

		private void OnFreqUsedItems() {
			if (this.PriceListPagedSlViewModel != null)
				this.PriceListPagedSlViewModel.FrequentlyUsedItemsCommand.Execute(null);
		}

		private void OnPriceListDataTransfer() {
			if (this.PriceListPagedSlViewModel != null)
				this.PriceListPagedSlViewModel.PriceListDataTransferCommand.Execute(null);
		}

		/// <summary>
		/// The project center preview uses false and the dashboard preview uses true, which picks
		/// the branch in ChangePreviewType.
		/// </summary>
		private void OnProjectPreviewTypeChanged(ProjectPreviewType projectPreviewType) {
			this.ChangePreviewType(false, projectPreviewType);
		}

		private void OnDashboardProjectPreviewTypeChanged(ProjectPreviewType projectPreviewType) {
			this.ChangePreviewType(true, projectPreviewType);
		}

		/// <summary>
		/// Set while ChangePreviewType is running. If any call made inside it raises a preview-type
		/// event that comes back here, the nested call returns without doing anything.
		/// </summary>
		private bool _changingPreviewType;

		/// <summary>
		/// Updates the backstage, then the preview presenter, then the stored layout type for
		/// whichever preview the flag selects. UseNotesInsteadOfSketch is true only for
		/// ProjectPreviewType.Note, so Note gives true and any other type gives false.
		/// </summary>
		public void ChangePreviewType(bool isDashPreview, ProjectPreviewType selectedPreviewType) {
			if (!this._changingPreviewType) {
				this._changingPreviewType = true;
				if (isDashPreview) {
					this.ControlCenterBackstagePresenter.OnDashboardProjectPreviewTypeChanged(selectedPreviewType);
					this.ControlCenterPresenter.DashboardPresenter.ProjectPreviewPresenter.UseNotesInsteadOfSketch =
						ProjectPreviewType.Note ==
						selectedPreviewType;

					this.Xm8Layout.ToggleDashboardProjectPreviewType(selectedPreviewType);
				}
				else {
					this.ControlCenterBackstagePresenter.OnProjectPreviewTypeChanged(selectedPreviewType);
					this.ProjectCenterPresenter.ProjectPreviewPresenter.UseNotesInsteadOfSketch = ProjectPreviewType.Note == selectedPreviewType;

					this.Xm8Layout.ToggleProjectPreviewType(selectedPreviewType);
				}
				this._changingPreviewType = false;
			}
		}

		private void OnRefreshAll() {
			this.RefreshAll();
		}

		/// <summary>
		/// Saves the project center layout and then the control center layout, and records the
		/// current page number in JalterelUIDoc.
		/// </summary>
		internal void SaveLayout() {
			this.ProjectCenterPresenter.SaveLayout();
			this.ControlCenterPresenter.SaveLayout();
			this.JalterelUIDoc.LastPage = (int)this._currentPage;
		}

		/// <summary>
		/// Removes the message subscriptions, runs the teardown callbacks, and cleans up only the
		/// child presenters that already exist. It then detaches the layout events, stops both
		/// timers, disposes the shared search processor and clears the global search. Fields are
		/// set to null where it matters, so a second call skips work that is already done.
		/// </summary>
		internal void CleanUpPresenter() {
			var message = JalterelMessage.Instance();
			message.RefreshPriceListEvent -= this.RefreshPriceList;
			message.RefreshContactManagerListEvent -= this.RefreshContactManagerList;
			message.RefreshXactNetEvent -= this.RefreshXactNet;
			message.RefreshCurrentSmartObjectBoxEvent -= this.RefreshCurrentSmartObjectBox;

			// clean up UI
			this._cleanUpEvent?.Invoke();
			// Clearing the field means a second CleanUpPresenter call does not run the same
			// teardown callbacks again.
			this._cleanUpEvent = null;

			// The fields are checked rather than the properties, so cleanup never creates a
			// presenter only to clean it up.
			if (this._controlCenterPresenter != null) {
				this._controlCenterPresenter.CleanUp();
				this._controlCenterPresenter.SectionChangedEvent -= this.OnControlCenterSectionChanged;
			}
			if (this._projectCenterPresenter != null) {
				this._projectCenterPresenter.DoCleanUp();
				this._projectCenterPresenter.DataTransferFileDropEvent -= this.DataTransferFileDrop;
			}
			if (this.PriceListPagedSlViewModel != null) {
				this.PriceListPagedSlViewModel.DropDraggedFile -= this.DropFiles;
				this.PriceListPagedSlViewModel.PriceListsDeleted -= this.OnPriceListsDeleted;
				this.PriceListPagedSlViewModel.CleanUpMemory();
			}

			this.Xm8Layout.OnLordeVexVisibilityChanged -= this._backstage.OnLordeVexVisibilityChanged;
			this.Xm8Layout.OnDashboardProjectPreviewVisibilityChanged -=
				this._backstage.OnDashboardProjectPreviewVisibilityChanged;
			this.Xm8Layout.OnDashboardProjectPreviewTypeChanged -= this.OnDashboardProjectPreviewTypeChanged;
			this.Xm8Layout.OnProjectPreviewVisibilityChanged -= this._backstage.OnProjectPreviewVisibilityChanged;
			this.Xm8Layout.OnProjectPreviewTypeChanged -= this.OnProjectPreviewTypeChanged;

			// The interval is pushed back to 100 hours before the timer is stopped and its Tick
			// handler removed. Setting the field to null makes a repeat cleanup skip this block.
			if (this._uploadTimer != null) {
				this._uploadTimer.Interval = new TimeSpan(100, 0, 0);
				this._uploadTimer.Stop();
				this._uploadTimer.Tick -= this.UploadTimerElapsed;
				this._uploadTimer = null;
			}

			if (this._dateTimeTimer != null) {
				this._dateTimeTimer.Stop();
				this._dateTimeTimer.Tick -= this.DateTimeTimerTicked;
				this._dateTimeTimer = null;
			}

			// The search processor is shared through a static property. It is disposed and then
			// set to null, so nothing else can use the disposed instance.
			var searchProcessor = Busi.Search.SearchProcessor.Current;
			if (searchProcessor != null) {
				searchProcessor.Dispose();
				Busi.Search.SearchProcessor.Current = null;
			}

			GlobalXCMILSearch.MILSearch = null;
			this._serverSchedulerEvent = null;
		}

		/// <summary>
		/// The upload timer is created with its Tick handler but is not started here, and its
		/// interval comes from UpdateAutoUpdate. The clock timer starts right away with a
		/// one-second interval.
		/// </summary>
		private void InitializeTimers() {
			this._uploadTimer = new DispatcherTimer();
			this._uploadTimer.Tick += this.UploadTimerElapsed;
			this._dateTimeTimer = new DispatcherTimer();
			this._dateTimeTimer.Tick += this.DateTimeTimerTicked;
			this._dateTimeTimer.Interval = new TimeSpan(0, 0, 1);
			this._dateTimeTimer.Start();
		}

		/// <summary>
		/// Uploads estimates with the same arguments as OnUploadEstimates.
		/// </summary>
		private void UploadTimerElapsed(object sender, EventArgs eventArgs) {
			ControlCenterSingleton.Instance.XnetCommunication.UploadEstimates(true, String.Empty, String.Empty);
		}

		/// <summary>
		/// Counts a clock update only on ticks that fall in second 0, so roughly once a minute. The
		/// text shows the full month name, the day without a leading zero, a four-digit year, and
		/// 12-hour time with the AM/PM designator, all in the current thread's culture.
		/// </summary>
		private void DateTimeTimerTicked(object sender, EventArgs e) {
			var time = DateTime.Now;
			if (time.Second == 0)
				UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ClockUpdate);

			this.CurrentDateTime = time.ToString("MMMM d, yyyy h:mm tt", Thread.CurrentThread.CurrentCulture);
		}

		/// <summary>
		/// Drops from the project center are always passed on with isRecentProject set to true.
		/// </summary>
		public void DataTransferFileDrop(IDataObject data, XfrDataType type) {
			this.OnDrop(data, type, true);
		}

		/// <summary>
		/// Reads the "FileGroupDescriptor" stream and returns the names found in it. The first
		/// character is read as a count, and nothing is parsed when that count is zero. One name is
		/// read from each file descriptor, so the index of each name matches its "FileContents"
		/// index. Returns an empty array when the format is missing.
		/// </summary>
		private static string[] GetWFOutlookFiles(IDataObject obj) {
			var arrString = new string[0];
			var fileGroupDescriptor = (Stream)obj.GetData("FileGroupDescriptor");
			if (fileGroupDescriptor != null) {
				// The whole descriptor stream is read into one buffer, and its length limits every
				// name scan below.
				long lngFilesCount = fileGroupDescriptor.Length;
				var arrByte = new byte[lngFilesCount];
				fileGroupDescriptor.Read(arrByte, 0, (int)lngFilesCount);
				string strData = Encoding.UTF8.GetString(arrByte);
				var strTemp = new StringBuilder("");
				// The count comes from the first character of the decoded text. With a count of
				// zero, no names are parsed and the result stays an empty array.
				int intCount = Convert.ToInt16(strData[(0)]);
				if (intCount > 0) {
					for (int f = 0; f < intCount; f++) {
						// Each descriptor is 332 bytes after the 4-byte count, and its name field
						// starts 72 bytes in and holds up to 260 bytes ending with a zero. A '|' is
						// appended after each name so that the names can be split afterwards.
						int start = 4 + f * 332 + 72;
						// For f = 1, the name starts at 4 + 332 + 72 = 408. The scan stops at the
						// first zero byte, at 668, or at the end of the buffer, whichever comes
						// first.
						int end = start;
						while (end < start + 260 && end < lngFilesCount && arrByte[end] != 0) end++;
						strTemp.Append(Encoding.UTF8.GetString(arrByte, start, end - start)).Append('|');
					}
					// Each name ends with a '|', so the last character is always a separator. Only
					// that trailing separator is removed, and Split then yields one entry per name.
					strTemp.Remove(strTemp.Length - 1, 1);
					arrString = strTemp.ToString().Split('|');
				}
				// The stream is closed only on the path where the format was present.
				fileGroupDescriptor.Close();
			}
			return arrString;
		}

		/// <summary>
		/// A plain file drop is flattened one level and passed to XnetCommunication. Otherwise, the
		/// names come from FileGroupDescriptor and the bytes from FileContents with the same index.
		/// Each file is written into Paths.TempPath and passed on through DropFiles, and the temp
		/// copies are deleted afterwards.
		/// </summary>
		private void OnDrop(IDataObject data, XfrDataType dataType, bool isRecentProject) {
			if (data != null) {
				var filesArray = (Array)data.GetData(DataFormats.FileDrop);
				if (filesArray != null) {
					var files = GetDragFiles(filesArray);
					ControlCenterSingleton.Instance.XnetCommunication.DropDraggedFiles(files, new List<XfrDataType>() {dataType}, isRecentProject);
				} else {
					var files = new List<string>();
					//get an outlook data object
					var dataObject = new OutlookDataObject(data as DataObject ?? new DataObject(data));
					//Get contents of filegroupdescriptor
					var arrString = GetWFOutlookFiles(data);
					// If the descriptor gives no names, nothing is written and DropFiles is not
					// called.
					int intFiles = arrString.Length;
					if (intFiles > 0) {
						for (int i = 0; i < intFiles; i++) {
							// Index i in FileContents pairs with arrString[i], so each name's
							// order must match the descriptor's.
							using (var fileContents = dataObject.GetData("FileContents", i)) {
								byte[] arrByte = fileContents.ToArray();
								string strDir = Paths.TempPath;
								if (!Directory.Exists(strDir))
									Directory.CreateDirectory(strDir);
								// A name from the descriptor can climb out of the folder or be
								// rooted, and Path.Combine returns a rooted name unchanged. Any
								// name that resolves outside the temp folder, such as "..\a.txt",
								// is skipped without being written.
								string outFilename = Path.Combine(strDir, arrString[i]);
								if (!IsPathInsideFolder(strDir, outFilename))
									continue;
								// An existing file with the same name is deleted first, so the
								// dropped bytes replace it completely.
								if (File.Exists(outFilename))
									File.Delete(outFilename);
								File.WriteAllBytes(outFilename, arrByte);
								files.Add(outFilename);
							}
						}

						// Only the files that were actually written are passed on. Skipped names
						// are not in the list.
						this.DropFiles(files.ToArray(), dataType, true);

						//cleanup
						foreach (var str in arrString) {
							// The same containment test guards the deletes, and empty names are
							// ignored. Because these copies are removed right after DropFiles
							// returns, anything that reads them later will find them gone.
							if(str.Length > 0 && IsPathInsideFolder(Paths.TempPath, Path.Combine(Paths.TempPath, str)) && File.Exists(Path.Combine(Paths.TempPath, str)))
							  File.Delete(Path.Combine(Paths.TempPath, str));
						}
					}
				}
			}
		}

		/// <summary>
		/// Both paths are made absolute, and the folder gets a trailing separator before the
		/// case-insensitive prefix test. With the folder "C:\Temp", the path "C:\Temp\a" is inside,
		/// while "C:\Temp2\a" and "C:\Temp\..\a" are not, and neither is "C:\Temp" itself. An empty
		/// folder is treated as the current directory.
		/// </summary>
		private static bool IsPathInsideFolder(string folder, string path) {
			string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseFull += Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(path);
			return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Does nothing for a null array. Otherwise it flattens the array and passes the files with
		/// a single data type.
		/// </summary>
		private void DropFiles(Array filesArray, XfrDataType dataType, bool isRecentProjects) {
			if (filesArray != null) {
				var files = GetDragFiles(filesArray);

				ControlCenterSingleton.Instance.XnetCommunication.DropDraggedFiles(files, new List<XfrDataType> {dataType}, isRecentProjects);
			}
		}

		/// <summary>
		/// The one-argument form fixes the type to ProjectManagementDataDrop and isRecentProjects
		/// to false.
		/// </summary>
		private void DropFiles(Array filearray) {
			this.DropFiles(filearray, XfrDataType.ProjectManagementDataDrop, false);
		}

		/// <summary>
		/// Whenever the previous section was Preferences, the upload interval is read again, so a
		/// changed UploadTimeInterval takes effect without a restart.
		/// </summary>
		private void OnControlCenterSectionChanged(ControlCenterPresenter.ControlCenterSection previousSection, ControlCenterPresenter.ControlCenterSection newSection) {
			if (previousSection == ControlCenterPresenter.ControlCenterSection.Preferences) {
				this.UpdateAutoUpdate();
			}
		}

		/// <summary>
		/// Public restarts always save the current UI. Only the private overload lets a caller pass
		/// false.
		/// </summary>
		public void RestartJalterel() {
			this.RestartJalterel(true);
		}

		private void RestartJalterel(bool saveCurrentUI) {
			this._restartJalterelEvent?.Invoke(saveCurrentUI);
		}

		[NotNull]
		public static string GetXactNetAddress(IXm8State xm8State) {
			string address = String.Empty;
			var bIsTemporary = false;
			address = IniFileRecord.GetXactNetAddress(xm8State.CoreTables, out bIsTemporary);

			if (!string.IsNullOrEmpty(address)) {
				string strAddress = address.Replace("&", "&&");
				if (bIsTemporary)
					strAddress += string.Format(" ({0})", Core.Data.Res.RS.TEMPORARY);
				return strAddress;
			}
			return string.Empty;
		}
	}
}
