/*
 * Drives a dialog that lists schedulable resources and lets the user add, edit, view or delete
 * them. Refresh first replaces both documents with empty ones. It then loads the schedulable-days
 * and schedulable-resources data asynchronously; each callback sets its own flag, and IsBusy
 * clears only once both are set. The smart list presenter built here routes its four buttons to
 * handlers that either remove rows or open an add/edit presenter through the AddEditResource
 * action. When an editable window closes with a positive result, the resource is merged into the
 * resources document, serialized and written back while holding the same lock used to test whether
 * resources are in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Media;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Core.Interface.ITables;
using Core.MP.Model;
using Translator = Core.Interface.ITables.Translator;

namespace Ixrerio.MP.ProjMan.Presenter
{
    /// <summary>
    ///   Implements the following MVP (model-view-presenter), similar to MVC (model-view-controller),
    ///   pattern for smart list
    /// </summary>
    public class ResourcesSmartListManagerPresenter :
        Core.Sys.PresenterDialog<ResourcesSmartListManagerModel>
        , ICleanUpPresenter
    {
        /// <summary>
        /// Add or Edit, set by the add handler and by EditViewResource. It is read when a window
        /// closes to choose between Add and Update on the resources document.
        /// </summary>
        private Mode _mode;
        /// <summary>
        /// Model of the add/edit window last opened; its SchedResDoc is the resource merged back
        /// into the resources document on close.
        /// </summary>
        private AddEditResourceModel _resourceModel;
        /// <summary>
        /// Backs the smart list. It is created once in the constructor and refilled from the
        /// resources document after loading and after each successful save.
        /// </summary>
        private ResourcesSmartListModel _resourcesSmartListModel;
        /// <summary>
        /// Row chosen by the last View or Edit click. It is null when the selection was empty, in
        /// which case no window opens.
        /// </summary>
        private ResourcesSmartListRow _smartListRow;
        /// <summary>
        /// True for View and false for Edit. It is forced to true when the in-use lock cannot be
        /// obtained.
        /// </summary>
        private bool _isReadOnly;
        /// <summary>
        /// These two flags are cleared by Refresh and set by the matching load callback whether the
        /// load succeeded or not; OnComplete needs both.
        /// </summary>
        private bool _initializeSchedulableDays;
        private bool _initializeSchedulableResources;

        #region Action Delegates

        /// <summary>
        /// Invoked through SysAction.RunAction with each new add/edit presenter.
        /// </summary>
        public Action<AddEditResourcePresenter> AddEditResource;
        public Action<Core.MP.Presenter.SmartListPresenter> RefreshTemplateList;

        #endregion

        /// <summary>
        /// Last smart list presenter created; Cleanup detaches the button handlers from it.
        /// </summary>
        private Core.MP.Presenter.SmartListPresenter _slPresenter;

        #region Properties

        /// <summary>
        /// Kept on the model and raises a change notification on each set.
        /// </summary>
        public bool IsBusy { [Core.Sys.NotNull]
        get { return _model.IsBusy; } [Core.Sys.NotNull]
        set { _model.IsBusy = value; OnChange("IsBusy"); } }

        /// <summary>
        /// Property representing the BackgroundColor attribute of the current template
        /// </summary>
        public Color BackgroundColor
        {
            // A fixed value; no template attribute is read.
            get { return Colors.White; }
        }

        /// <summary>
        ///     ResourcesDocContainer returns _model.SchedulableResourcesDocument
        /// </summary> 
        public SchedulableResourcesDoc ResourcesDocContainer
        {
            [Core.Sys.NotNull]
            get { return _model.SchedulableResourcesDocument; }
            [Core.Sys.NotNull]
            private set { _model.SchedulableResourcesDocument = value; }
        }

        /// <summary>
        ///     DaysDoc returns _model.ScheduleDaysDoc
        /// </summary> 
        public SchedulableDaysDoc DaysDoc
        {
            [Core.Sys.NotNull]
            get { return _model.ScheduleDaysDoc; }
            [Core.Sys.NotNull]
            private set { _model.ScheduleDaysDoc = value; }
        }

        public SchedulableResourceDoc ResourceSchedulableDoc {[Core.Sys.NotNull]
        get { return _resourceModel.SchedResDoc; } [Core.Sys.NotNull] set { _resourceModel.SchedResDoc = value; }}
        #endregion

        /// <summary>
        ///    The initializing constructor.
        /// </summary>
        public ResourcesSmartListManagerPresenter([Core.Sys.NotNull] ResourcesSmartListManagerModel model)
            : base(model)
        {
           _resourcesSmartListModel = new ResourcesSmartListModel(_model.Xm8State);
        }

        /// <summary>
        /// When the View is done, either as a UserControl instantiated 
        /// within its container or as a window, add the refreshes. 
        /// </summary>
        public override void Initialized()
        {
            Refresh();
            // Cleanup runs when the window closes and detaches the smart list button handlers.
            WindowClosedEvent += Cleanup;
        }

        #region Refresh Methods

        /// <summary>
        /// Both flags are reset before the loads start, so IsBusy stays true until the new pair of
        /// callbacks has run.
        /// </summary>
        public void Refresh()
        {
            IsBusy = true;
            _initializeSchedulableDays = false;
            _initializeSchedulableResources = false;
            InitializeDocuments();
        }

        private void OnComplete()
        {
            // Both load callbacks call this in whatever order they finish; only the second one
            // clears the busy state.
            if (_initializeSchedulableDays && _initializeSchedulableResources)
            {
                IsBusy = false;
            }
        }

        private void InitializeDocuments()
        {
            //Instead of trying to work around a userform that tries to initialize itself when its actually not initialized, 
            //this seems to be the only way to solve this. Therefore, instead of leaving the Container references 
            //dangling, we need to re-instantiate the objects.
            ResourcesDocContainer = new SchedulableResourcesDoc();
            DaysDoc = new SchedulableDaysDoc();

            // A failed request, missing bytes or a Load that returns false resets the days
            // document to empty. The flag is set in every case so the busy state can clear.
            _model.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableDays, (success, bytes) =>
                                                                           { if (!success || bytes == null || !DaysDoc.Load(bytes, true))
                                                                               DaysDoc = new SchedulableDaysDoc();
                                                                               _initializeSchedulableDays = true;
                                                                           OnComplete();});
                // Unlike the days callback, a failed request keeps the document created above and
                // skips filling the list, but still sets its flag.
                _model.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableResources, (success, bytes) =>
                                                                           {
                                                                               if (success)
                                                                               {
                                                                                   if (bytes ==null || !ResourcesDocContainer.Load(bytes, true))
                                                                                       ResourcesDocContainer = new SchedulableResourcesDoc();

                                                                                   // Runs even when the bytes could not be loaded, and
                                                                                   // then shows the empty document.
                                                                                   _resourcesSmartListModel.ShowRefreshData(ResourcesDocContainer, false);
                                                                               }
                                                                               _initializeSchedulableResources = true;
                                                                               OnComplete();});
        }
        #endregion

        #region Create Resource Smart List-Selection Methods

        [Core.Sys.NotNull]
        public Core.MP.Presenter.SmartListPresenter CreateResourcesSmartListPresenter()
        {
            _slPresenter = new Core.MP.Presenter.SmartListPresenter(_resourcesSmartListModel, false);

            _slPresenter.AddButtonClick += ResourceAddButtonClick;
            _slPresenter.EditButtonClick += ResourceEditButtonClick;
            _slPresenter.DeleteButtonClick += ResourceDeleteButtonClick;
            _slPresenter.ViewButtonClick += ResourceViewButtonClick;
            WindowClosedEvent += Cleanup;
            return _slPresenter;
        }

        /// <summary>
        /// Removes one Cleanup subscription and detaches the four button handlers so the smart list
        /// presenter no longer calls back here.
        /// </summary>
        public void Cleanup(ResourcesSmartListManagerModel model)
        {
            WindowClosedEvent -= Cleanup;
            if (_slPresenter != null)
            {               
                _slPresenter.AddButtonClick -= ResourceAddButtonClick;
                _slPresenter.EditButtonClick -= ResourceEditButtonClick;
                _slPresenter.DeleteButtonClick -= ResourceDeleteButtonClick;
                _slPresenter.ViewButtonClick -= ResourceViewButtonClick;
            }
        }


        #endregion

        #region AddEditResources SmartList Methods

        private void CreateAddEditResourcesWindow(bool userResponse)
        {
            // userResponse is false when the user answers No to the in-use question. A direct call
            // always passes true. Nothing opens when no row was selected.
            if (!userResponse || _smartListRow == null)
                return;
            
            int type;
            // A row whose TypeString is not an integer, or whose key is not found in the document,
            // opens nothing.
            if (int.TryParse(_smartListRow.TypeString, out type))
            {
                SchedulableResourceDoc resource;
                // The row holds the tag in display form, so it is translated back to the stored
                // tag description before the lookup.
                var tag = _model.Xm8State.Translator.TagTypeDescFromDisplay(_smartListRow.Tag);
                if (ResourcesDocContainer.Get(tag, _smartListRow.Value, type, out resource))
                {
                    // Edit and View share this path. The _isReadOnly and _mode values current at
                    // this point decide how the window behaves and how its close is handled.
                    _resourceModel = new AddEditResourceModel(_model.Xm8State, ResourcesDocContainer, resource, DaysDoc, _isReadOnly, _mode);

                    var rs = new AddEditResourcePresenter(_resourceModel);
                    // The close handler writes changes back only for a positive, non-read-only
                    // result.
                    rs.WindowClosedEvent += ResourcesWindowClosedEvent;
                    Core.Sys.SysAction.RunAction(AddEditResource, rs);
                }
            }
        }

        private void EditViewResource()
        {
            _mode = Mode.Edit;
            
            // If we're not in read-only mode, make sure the schedulable resource is not in use by another function
            if (!_isReadOnly)
            {
                // The lock is taken only as a probe. If it is obtained, it is released at once and
                // the window opens editable. If not, the resource opens read-only after the user
                // answers Yes.
                _model.Xm8State.CoreTables.Locks.LockAsync("SCR", "USE", LockTypeEnum.Normal, null, (lockObtained, list) =>
                {
                    if (!lockObtained)
                    {
                        // Set before the question so that a Yes opens the window read-only.
                        _isReadOnly = true;
                        AskYesNoQuestion(RS.SCHEDULE_RESOURCE_IN_USE, CreateAddEditResourcesWindow);
                        return;
                    }

                    // Released without waiting for the result; the lock is taken again on save in
                    // OnResourcesWindowClosing.
                    _model.Xm8State.CoreTables.Locks.UnlockAsync("SCR", "USE", b => { });
                    CreateAddEditResourcesWindow(true);
                });
            }
            // In read-only mode the window opens here. Otherwise the lock callback opens it,
            // directly or through the question.
            else
                CreateAddEditResourcesWindow(true);
        }

        private void ResourceDeleteButtonClick([Core.Sys.NotNull]object sender, [Core.Sys.NotNull]EventArgs e)
        {
            var selRow = e as SelectedRowEventArg;
            var rows = selRow != null ? selRow.Rows : null;

            // An empty or missing selection does nothing, and nothing is saved.
            if (rows == null || rows.Count() <= 0) return;

            foreach (ResourcesSmartListRow row in rows)
            {
                // The row leaves the list first. The matching document entry is removed only if
                // its type parses and the lookup finds it.
                _resourcesSmartListModel.ListData.Remove(row);
                var tag = _model.Xm8State.Translator.TagTypeDescFromDisplay(row.Tag);
                int type;
                SchedulableResourceDoc res;
                if (int.TryParse(row.TypeString, out type) && ResourcesDocContainer.Get(tag, row.Value, type, out res))
                    ResourcesDocContainer.Remove(res);
            }
            byte[] bytes;
            // If serialization fails, the rows are already gone from the list but nothing is
            // written to the store.
            if (!SchedulableResourcesDoc.Save(ResourcesDocContainer, out bytes))
                return;
            // Written without taking the lock and without checking the result.
            _model.Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(null, InstanceDataType.SchedulableResources, string.Empty, string.Empty, bytes, b => { });
        }

        private void ResourceViewButtonClick([Core.Sys.NotNull]object sender, [Core.Sys.NotNull]EventArgs e)
        {
            // Only the first selected row is used.
            _smartListRow = (ResourcesSmartListRow)(e as SelectedRowEventArg).Rows.FirstOrDefault();

            // View always opens read-only, so EditViewResource skips the lock probe.
            _isReadOnly = true;
            EditViewResource();
        }

        private void ResourceEditButtonClick([Core.Sys.NotNull]object sender, [Core.Sys.NotNull]EventArgs e)
        {
           _smartListRow = (ResourcesSmartListRow)(e as SelectedRowEventArg).Rows.FirstOrDefault();

            // Edit starts editable; EditViewResource may still switch it to read-only.
            _isReadOnly = false;
            EditViewResource();
        }

        private void ResourceAddButtonClick([Core.Sys.NotNull]object sender, [Core.Sys.NotNull]EventArgs e)
        {
            _mode = Mode.Add;
            // No existing resource is passed, and the window opens editable without a lock probe.
            _resourceModel = new AddEditResourceModel(_model.Xm8State, ResourcesDocContainer, null, DaysDoc, false, _mode);

            var rs = new AddEditResourcePresenter(_resourceModel);
            rs.WindowClosedEvent += ResourcesWindowClosedEvent;
           Core.Sys.SysAction.RunAction(AddEditResource, rs);
        }

        #endregion

        #region Add/Edit Resource Methods

         private void ResourcesWindowClosedEvent([Core.Sys.NotNull]AddEditResourceModel model)
         {
             // A null, cancelled or read-only result changes nothing.
             if (model != null && model.DialogResult && model.ReadOnly == false)
                 OnResourcesWindowClosing();
         }

        /// <summary>
        /// Write edited item to the instance data store
        /// </summary>
        private void OnResourcesWindowClosing()
        {
            byte[] bytes;
            // Add appends the edited resource; Edit replaces the matching one in the document.
            if (_mode == Mode.Add)
                ResourcesDocContainer.Add(ResourceSchedulableDoc);
            else
                ResourcesDocContainer.Update(ResourceSchedulableDoc);

            // Serialization happens before locking. If it fails, nothing is written and no lock is
            // requested.
            if (!SchedulableResourcesDoc.Save(ResourcesDocContainer, out bytes))
                return;

            // Check to see if anyone has locked it, including ourselves.
            _model.Xm8State.CoreTables.Locks.LockAsync("SCR", "USE", LockTypeEnum.Normal, null, (lockObtained, list) =>
                {
                    // Without the lock, the in-memory document keeps the change but the store does
                    // not, and the user is warned.
                    if (lockObtained)
                    {
                        // The lock is released in every completion of the store write, whether it
                        // succeeded or failed. The list is redrawn only on success; a failure is
                        // reported.
                        _model.Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(null, InstanceDataType.SchedulableResources, string.Empty, string.Empty, bytes, success =>
                                                                                                                                                                        {
                                                                                                                                                                            if (success)
                                                                                                                                                                                _resourcesSmartListModel.ShowRefreshData(ResourcesDocContainer, true);
                                                                                                                                                                            else
                                                                                                                                                                                SendWarning(Core.Data.Res.RS.COULD_NOT_SAVE_XML);

                                                                                                                                                                            // Release the lock obtained above
                                                                                                                                                                            _model.Xm8State.CoreTables.Locks.UnlockAsync("SCR", "USE", b =>{});
                                                                                                                                                                        });
                    }
                    else
                        SendWarning(RS.SCHEDULE_RESOURCE_IN_USE_NO_VIEW);
                });
        }
        
        #endregion

        #region ICleanUpPresenter Members

        /// <summary>
        /// Does nothing; handlers are detached in Cleanup when the window closes.
        /// </summary>
        public void CleanUp()
        {
        }

        #endregion
    }
}
