/*
 * Presents one migration dashboard page over a model of type TM. The presenter builds a dashboard
 * header and mirrors the model's selected row and selection collection. Each change to that
 * collection refreshes the action items with the number of selected rows. Derived presenters
 * register keyboard shortcuts in a dictionary, and ProcessKey runs them. Construction and Refresh
 * queue the UpdateLayout callback on the application dispatcher. The UI SynchronizationContext is
 * captured in the constructor, so derived classes that send work to it rely on being built on the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Sys.Windows;
using DataMigrationTool.Data;
using DataMigrationTool.Model;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.UI.Converters;

namespace DataMigrationTool.Presenter
{
    public abstract class BaseMigrationPresenter<TM> : PresenterBase, ISaveData, IMigrationPresenter where TM : BaseMigrationModel
    {
        protected TM Model;
        public DashboardPresenter DashboardPresenter { get; protected set; }
        public System.Windows.Input.ICommand EnterCommand { get; protected set; }
        public bool MultipleProfiles { get; set; }
        public ActionItemPresenter ActionItems { get; set; } = new ActionItemPresenter();
        public virtual Core.Sys.BatchObservableCollection<MigrationRow> Projects { get; set; }
        public System.Windows.Input.ICommand RowDoubleClick { get; protected set; }
        public MigrationRow SelectedProject
        {
            get => Model.SelectedProject;
            set
            {
                // Equals(object, object) also handles null on either side, so setting the same row
                // again, or null twice, raises no change notification.
                if (Equals(Model.SelectedProject, value))
                {
                    return;
                }

                Model.SelectedProject = value;
                OnChange(nameof(SelectedProject));
            }
        }

        public ObservableCollection<MigrationRow> SelectedProjects => Model.SelectedProjects;
        public System.Action UpdateLayout { get; set; }
        protected readonly SynchronizationContext _uiContext;
        /// <summary>
        /// Maps a key combination to its action. It is filled only through AddShortcutToDictionary
        /// and read by ProcessKey.
        /// </summary>
        private readonly Dictionary<KeyPressedData, System.Action> _shortcutCommands;

        protected BaseMigrationPresenter(TM model, DashboardType type)
        {
            Model = model;
            MultipleProfiles = true;

            DashboardPresenter = new DashboardPresenter(
                                    type,
                                    null,
                                    new UserButtonPresenter(new UserButtonModel(Model.Xm8State29), false),
                                    null);

            Projects = new Core.Sys.BatchObservableCollection<MigrationRow>();

            SelectedProjects.CollectionChanged += SelectedProjectsChanged;
            // Captured from whatever thread runs the constructor; background tasks in derived
            // presenters marshal back through it.
            _uiContext = SynchronizationContext.Current;

            // The call is deferred at Loaded priority, so a view that assigns UpdateLayout after
            // construction, before the dispatcher reaches this item, still gets called; if none is
            // set, nothing runs.
            UpdateUi();
            _shortcutCommands = new Dictionary<KeyPressedData, System.Action>();
        }

        /// <summary>
        /// The views call this after their columns are built, so action items are created once a
        /// view is attached.
        /// </summary>
        public void Initialized()
        {
            InitializeActionItems();
        }
        protected virtual void InitializeActionItems(){}

        private void UpdateUi()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke
            (
                new System.Action(() =>
                {
                    UpdateLayout?.Invoke();
                }),
                DispatcherPriority.Loaded
            );
        }

        protected void AddShortcutToDictionary(Key key, bool ctrl, bool shift, bool alt, System.Action action)
        {
            AddShortcutToDictionary(new KeyPressedData(key, ctrl, shift, alt), action);
        }
        protected void AddShortcutToDictionary(KeyPressedData data, System.Action action)
        {
            // Dictionary.Add throws ArgumentException if a combination equal to an existing key is
            // registered a second time.
            _shortcutCommands.Add(data, action);
        }

        protected virtual void SelectedProjectsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // Only the count is passed, e.g. 0 after clearing the selection or 3 after selecting
            // three rows.
            ActionItems.RefreshActionItems(SelectedProjects.Count);
        }

        public virtual void CleanUp()
        {
            // Removes the handler added in the constructor, so the model's selection collection no
            // longer calls into this presenter.
            SelectedProjects.CollectionChanged -= SelectedProjectsChanged;
        }

        public virtual bool ProcessKey(KeyPressedData data)
        {
            // A missing or null action counts as unhandled and returns false, leaving the key to
            // other handlers.
            if (_shortcutCommands.TryGetValue(data, out var metho) && metho != null)
            {
                metho.Invoke();
                return true;
            }

            return false;
        }

        public override void Refresh()
        {
            UpdateUi();
        }
        public void SaveChanges() { }
        /// <summary>
        /// The views set this to their grid's SaveLayout and clear it on clean-up.
        /// </summary>
        public System.Action SaveAction { get; set; }
    }
}
