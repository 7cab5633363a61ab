using System;
using System.Windows;
using Core.Sys.Windows;
using Core.Sys.Windows.Performance;
using static Core.Sys.Windows.Performance.Data;
using Core.UI;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EW.Menu.Required;
using Ixrerio.MP.EW.Presenter.Menu.Required;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;
// The estimate's status is Ixrerio.Data.ProjDoc's (ProjInfoDoc.Status, ChangeStatusPresenter.ChangeStatus).
using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;

namespace Ixrerio.UI.EW.Menu.Required
{
    public partial class RequiredView
    {
        private RequiredPresenter _tempDataContext;
        public RequiredMenuItem RequiredMenuItem { get; set; }
        /// <summary>
        /// During the data-context change handler the new presenter sits in _tempDataContext,
        /// because the code there must reach it before DataContext is read. At any other time the
        /// presenter comes from DataContext.
        /// </summary>
        private RequiredPresenter Presenter => _tempDataContext ?? (DataContext as RequiredPresenter);
        private Action<ProjectStatus> _changeStatusCommand;
        private bool _isEstimateInProgress;
        // 197's ExitCommand is a Core.Sys RelayCommandBase.
        public Core.Sys.RelayCommandBase ExitEstimate;

        private readonly System.Windows.Media.SolidColorBrush _blue = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom("#069ABC");
        private readonly System.Windows.Media.SolidColorBrush _green = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom("#00B16A");
        private readonly System.Windows.Media.SolidColorBrush _orange = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom("#F57F17");
        private readonly System.Windows.Media.SolidColorBrush _red = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom("#FD462A");
        private readonly System.Windows.Media.SolidColorBrush _yellow = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom("#FFB900 ");
        private readonly System.Windows.Media.SolidColorBrush _black = System.Windows.Media.Brushes.Black;

        public RequiredView()
        {
            InitializeComponent();
            // Handles only the first data-context change; the handler removes itself.
            DataContextChanged += OnDataContextChanged;
            // Starts from cached warning data, which is usually empty at this point, so the count
            // falls back to zero.
            ResetRequired();
        }

        /// <summary>
        /// The presenter is wired once: status updates, the yes/no prompt used when completing,
        /// then the type label and status display. _tempDataContext is cleared afterwards, so later
        /// Presenter reads go to DataContext.
        /// </summary>
        private void OnDataContextChanged(object s, DependencyPropertyChangedEventArgs e)
        {
            DataContextChanged -= OnDataContextChanged;
            _tempDataContext = e.NewValue as RequiredPresenter;
            if (_tempDataContext != null)
            {
                _tempDataContext.UpdateStatus += ResetStatus;
                _tempDataContext.StatusChanger.CompleteYesNoQuestion = ShowYesNo;
                SetEstimateType();
                SetRequiredState();
            }
                
            _tempDataContext = null;
        }

        /// <summary>
        /// Any missing link in the presenter chain gives NotSet, which shows as "no status" in
        /// black.
        /// </summary>
        private ProjectStatus Status => Presenter?.EstData.EstimateDoc.Info.Status ?? ProjectStatus.NoStatus;

        /// <summary>
        /// Maps the project status to a colour and label. Blue covers working states, green
        /// completed or uploaded, orange checked out, red broken, reassigned or closed, and yellow
        /// review. Unknown values fall back to black "no status".
        /// </summary>
        private void ResetStatus()
        {
            var toTitleCase = new Func<string, string>(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase);

            switch (Status)
            {
#if false // No version of ProjectStatus holds a lock broken by an administrator (194 has LockBroken, shown below).
                case ProjectStatus.LOCK_BROKEN_ADMIN:
                    SetStatus(_black, Shared.Res.RS.PROJ_LOCK_BROKEN_TITLE);
                    break;
#endif

                case ProjectStatus.SupplementalInfoNeeded:
                    SetStatus(_black, RS.PROJECT_STATUS_SUPPLEMENTAL_INFO_NEEDED);
                    break;

                case ProjectStatus.NoStatus:
                    SetStatus(_black, toTitleCase(RS.PROJECT_STATUS_NO_STATUS));
                    break;

                case ProjectStatus.New:
                    SetStatus(_blue, RS.PROJECT_STATUS_NEW);
                    break;

                case ProjectStatus.InProgress:
                    SetStatus(_blue, toTitleCase(RS.PROJECT_STATUS_IN_PROGRESS));
                    break;
                
                case ProjectStatus.ReassignedInProgress:
                    SetStatus(_blue, toTitleCase(RS.PROJECT_STATUS_REASSIGNED_IN_PROGRESS));
                    break;

                case ProjectStatus.Assigned:
                    SetStatus(_blue, RS.PROJECT_STATUS_ASSIGNED);
                    break;
                    
                case ProjectStatus.Downloaded:
                    SetStatus(_blue, RS.PROJECT_STATUS_DOWNLOADED);
                    break;

                case ProjectStatus.ADMDL:
                    SetStatus(_blue, RS.PROJECT_STATUS_ADMDL);
                    break;

                case ProjectStatus.Pended:
                    SetStatus(_blue, RS.PROJECT_STATUS_PENDED);
                    break;
                
                case ProjectStatus.XScopeInProgress:
                    SetStatus(_blue, RS.PROJECT_STATUS_XSCOPE_IN_PROGRESS);
                    break;

                case ProjectStatus.CheckedOut:
                    SetStatus(_orange, toTitleCase(RS.PROJECT_STATUS_CHECKED_OUT));
                    break;

                case ProjectStatus.Completed:
                    SetStatus(_green, RS.PROJECT_STATUS_COMPLETED);
                    break;

                case ProjectStatus.Uploaded:
                    SetStatus(_green, RS.PROJECT_STATUS_UPLOADED);
                    break;

                case ProjectStatus.LockBroken:
                    SetStatus(_red, Shared.Res.RS.PROJ_LOCK_BROKEN_TITLE);
                    break;

                case ProjectStatus.Reassigned:
                    SetStatus(_red, RS.PROJECT_STATUS_REASSIGNED);
                    break;

                case ProjectStatus.Closed:
                    SetStatus(_red, RS.PROJECT_STATUS_CLOSED);
                    break;

                case ProjectStatus.Review:
                    SetStatus(_yellow, RS.PROJECT_STATUS_REVIEW);
                    break;

                case ProjectStatus.Count:
                    SetStatus(_black, RS.PROJECT_STATUS_COUNT);
                    break;

                default:
                    SetStatus(_black, toTitleCase(RS.PROJECT_STATUS_NO_STATUS));
                    break;
            }
        }

        private void SetStatus(System.Windows.Media.SolidColorBrush color, string text)
        {
            StatusText.Text = text;
            StatusColor.Fill = color;
        }

        private void SetEstimateType()
        {
            EstimateTypeIndicator.Text = GetEstimateType();
        }

        /// <summary>
        /// Checked in priority order, so a QR assignment that is also collaborative shows as QR.
        /// The plain estimate label applies only when no other test matches.
        /// </summary>
        private string GetEstimateType()
        {
            var info = Presenter.EstData.EstimateDoc.Info;

            if (info.IsQRAsgn)
            {
                return RS.GLOBAL_QR;
            }
            if (info.Collaborate)
            {
                return RS.COLLABORATION;
            }
            if (info.IsFieldAsgn)
            {
                return RS.FIELD_ASSIGNMENT;
            }
            if (info.IsAsgn)
            {
                return RS.ASSIGNMENT;
            }
            return RS.ESTIMATE2;
        }

        private bool IsComplete => Status == ProjectStatus.Completed || Status == ProjectStatus.Uploaded;

        public bool IsEstimateInProgress
        {
            get
            {
                return _isEstimateInProgress;
            }

            set
            {
                _isEstimateInProgress = value;
                this.OnChange(nameof(IsEstimateInProgress));
            }
        }

        /// <summary>
        /// A given status-change action replaces the stored one; null keeps the previous action, so
        /// later calls need not pass it again.
        /// </summary>
        public void SetRequiredState(Action<ProjectStatus> changeStatusAction = null)
        {
            IsEstimateInProgress = !IsComplete;

            if (changeStatusAction != null)
            {
                _changeStatusCommand = changeStatusAction;
            }

            ResetStatus();
        }

        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            return false;
        }

        /// <summary>
        /// Readiness is judged by comparing the stored description text with the "required
        /// completed" resource string, not by a separate flag.
        /// </summary>
        private bool ReadyToComplete => Presenter?.StatusChanger.RequiredInfoDescription == RS.CHANGE_STATUS_REQUIRED_COMPLETED;

        /// <summary>
        /// When the estimate is not complete and required info has not been confirmed, the wizard
        /// opens first. The status becomes Completed only from the wizard callback and only when it
        /// reports zero invalid items. Otherwise this button toggles between Completed and
        /// In_Progress.
        /// </summary>
        private void Complete(object sender, RoutedEventArgs e)
        {
            StopWatch.Start(TestType.RequiredWizardSlideOut);
            if (!IsComplete && !ReadyToComplete && Presenter != null)
            {
                Presenter.GetRequiredInfoWizardPresenter(
                    numInvalid =>
                        {
                            var valid = numInvalid == 0;
                            UpdateWarnings(numInvalid);
                            if (valid)
                            {
                                Presenter.StatusChanger.RequiredInfoDescription = RS.CHANGE_STATUS_REQUIRED_COMPLETED;
                                ChangeStatus(ProjectStatus.Completed);
                                SetRequiredState();
                            }
                        });
                return;
            }

            ChangeStatus(IsComplete ? ProjectStatus.InProgress : ProjectStatus.Completed);
        }

        /// <summary>
        /// With isFromCache set, the menu item is not updated, because the count came from it. The
        /// "looks great" panel then stays visible only if it already was. Example: a cached 0 at
        /// startup leaves it collapsed, while a live 0 shows it.
        /// </summary>
        private void UpdateWarnings(int numInvalid, bool isFromCache = false)
        {
            var valid = numInvalid == 0;

            if (!isFromCache)
            {
                RequiredMenuItem?.UpdateWarning(numInvalid);
            }
            
            _requiresAttentionTextBox.Text = Shared.Res.RS.ITEMS_REQUIRE_ATTENTION(numInvalid);
            _everythingLooksGreat.Visibility = valid && (_everythingLooksGreat.Visibility == Visibility.Visible || !isFromCache) ? Visibility.Visible : Visibility.Collapsed;
            _requiresAttention.Visibility = valid ? Visibility.Collapsed : Visibility.Visible;
        }

        private void ShowRequiredInfoWizard(object sender, RoutedEventArgs e)
        {
            if (!IsComplete && Presenter != null)
            {
                Presenter.GetRequiredInfoWizardPresenter(
                    numInvalid =>
                        {
                            var valid = numInvalid == 0;
                            UpdateWarnings(numInvalid);
                            // Completing is enabled once the wizard has run, whatever the count.
                            RequiredButton.IsEnabled = true;
                            
                            if (valid)
                            {
                                _everythingLooksGreat.Visibility = valid ? Visibility.Visible : Visibility.Collapsed;
                                RequiredMenuItem.UpdateWarning(numInvalid);
                            }
                        });
            }
        }

        /// <summary>
        /// The stored action changes the status when one has been supplied. The display then
        /// refreshes from the document, so the shown status follows whatever the action changed.
        /// </summary>
        private void ChangeStatus(ProjectStatus status)
        {
            _changeStatusCommand?.Invoke(status);
            SetRequiredState();
        }

        /// <summary>
        /// Reads the warning count the menu item cached as a string; anything that does not parse
        /// counts as zero invalid.
        /// </summary>
        internal void ResetRequired()
        {
            var isInt = int.TryParse(RequiredMenuItem?.WarningData as string, out int num);
            UpdateWarnings(isInt? num : 0, true);
        }

        /// <summary>
        /// Passes true to the callback only for a Yes result; any other close passes false.
        /// </summary>
        private void ShowYesNo(string message, Action<bool> onComplete)
        {
            var info = new MessageBoxInfo
            {
                Owner = this,
                ClosedEvent = (result, model) =>
                {
                    onComplete(result == Core.Sys.Windows.Result.Yes);
                }
            };
	        MessageBoxNew.Show(MessageType.YesNo, message, info);
        }

        private void CloseAndUpload(object sender, RoutedEventArgs e)
        {
            // The estimate is exited only from the completion callback of save-and-upload.
#if false // No version of 142's ChangeStatusPresenter holds DoSaveAndUpload.
            Presenter.StatusChanger.DoSaveAndUpload(() => { ExitEstimate?.Execute(null); });
#endif
        }

        private void MarkInProgress(object sender, RoutedEventArgs e)
        {
            ChangeStatus(ProjectStatus.InProgress);
        }

        public override void CleanUpControl()
        {
            // The unsubscribe uses the presenter, which after the data-context handler comes from
            // DataContext.
            if (Presenter != null)
            {
                Presenter.UpdateStatus -= ResetStatus;
            }
        }
    }
}
