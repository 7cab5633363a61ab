/*
 * Shows the online projects for one instance and retrieves the selected ones to file.
 * ValidateXidAndInstance checks the user's credentials and gets back the instances the user can
 * use. The instance comes from the only result, from the last used instance, or from a chooser
 * raised through ShowChooseInstancePres. SetDataContext then builds a ProjectGridController for
 * that instance, and OnRetrieve passes its selected rows to FinishRetrieve, which hands them to
 * the DataTransferManager. IsBusy is set in the constructor and cleared by the validation
 * callback, so ValidateXidAndInstance must run before the grid or _instanceToRetrieve exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using Core.Sys;
using Core.Sys.MVVM;
using Core.Data;
using Core.Busi;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.MP;
using Core.Data.Res;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.Busi.Monetary;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.ViewModel.App
{
    /// <summary>
    /// This is the ViewModel for the Proj Online Center.
    /// </summary>
    public class ProjectOnlineCenterViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Events

        /// <summary>
        /// Raised through SysAction.RunAction with the chooser presenter when several instances
        /// come back and none matches the last used one; closing that presenter calls
        /// OnChooseInstanceClosed.
        /// </summary>
        public event Action<ChooseInstancePresenter> ShowChooseInstancePres;

        #endregion

        #region Properties

        public RelayCommandBase RetrieveCommand { get; private set; }

        /// <summary>
        /// False when there is no grid yet or its selection is null or empty. The getter has no
        /// setter, so change notices come only from OnSelectedRowsChanged.
        /// </summary>
        public bool RetrieveEnabled
        {
            get
            {
                var selRows = (OnlineProjectDataContext != null && OnlineProjectDataContext.SelectedRows != null)
                    ? OnlineProjectDataContext.SelectedRows.ToList()
                    : new List<ISmartListRow>();
                return selRows.Any();
            }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get
            {
                return _isBusy;  
            }
            set
            {
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }

        private ProjectGridController _onlineProjectDataContext;
        /// <summary>
        /// The setter detaches OnSelectedRowsChanged from the old controller but never attaches it
        /// to the new one. SetDataContext does that after assigning, so a controller assigned
        /// anywhere else won't update RetrieveEnabled.
        /// </summary>
        public ProjectGridController OnlineProjectDataContext
        {
            get
            {
                return _onlineProjectDataContext;
            }
            set
            {
                if (_onlineProjectDataContext != null)
                {
                    _onlineProjectDataContext.SelectedRowsChanged -= OnSelectedRowsChanged;
                }
                _onlineProjectDataContext = value;
                OnChange(() => OnlineProjectDataContext);
            }
        }

        private readonly IXm8State _xm8State;
        private IDataTransferManager _transferManager;
        /// <summary>
        /// Instance id used for both the grid and DoTransfer; it stays 0 until SetDataContext runs.
        /// </summary>
        private int _instanceToRetrieve;

        #endregion

        #region Constructor

        /// <summary>
        /// IsBusy starts true, so the view reads as busy until the credential check answers.
        /// </summary>
        public ProjectOnlineCenterViewModel(IXm8State state)
        {
            _xm8State = state;
            
            RetrieveCommand = new RelayCommand(OnRetrieve);
            _transferManager = new DataTransferManager(_xm8State);
            IsBusy = true;
        }

        /// <summary>
        /// Removes the selection handler so the grid controller's event no longer holds this view
        /// model.
        /// </summary>
        public override void CleanUpMemory()
        {
            if (OnlineProjectDataContext != null)
            {
                OnlineProjectDataContext.SelectedRowsChanged -= OnSelectedRowsChanged;
            }
            base.CleanUpMemory();
        }

        #endregion

        #region  Methods

        /// <summary>
        /// A failed check, a null dictionary or an empty one clears IsBusy, shows any error text
        /// and stops with no grid. Several instances go through the last-used lookup or the
        /// chooser, and exactly one is used directly.
        /// </summary>
        public void ValidateXidAndInstance()
        {
            DataTransferService.ValidateCredentials(_xm8State.UserRecord, ProfileVersionData.GetFullVersionText(_xm8State, true),
                (success, errorString, dictOfInstance) =>
                {
                    if (!success || dictOfInstance == null || dictOfInstance.Count <= 0)
                    {
                        if (!String.IsNullOrEmpty(errorString))
                        {
                            SendWarning(errorString);
                        }
                        IsBusy = false;
                        return;
                    }
                    IsBusy = false;
                    if (dictOfInstance.Count > 1)
                    {
                        var model = new ChooseInstanceModel(dictOfInstance, _xm8State);
                        var presenter = new ChooseInstancePresenter(model);
                        var lastUsedInstance = _xm8State.ProfileLastUsed.LastUsedInstance;
                        // A dictionary's FirstOrDefault yields the default pair (key 0, null
                        // value) when no key's text matches, and the test below checks for that
                        // pair. For example, with last used "7" and keys 3 and 7, key 7 is picked
                        // without showing the chooser.
                        var itemToSelect = dictOfInstance.FirstOrDefault(s => s.Key.ToString() == lastUsedInstance);

                        if (lastUsedInstance == null || (itemToSelect.Key == 0 && itemToSelect.Value == null))
                        {
                            presenter.WindowClosedEvent +=
                                OnChooseInstanceClosed;
                            
                            //show instance picker
                            SysAction.RunAction(ShowChooseInstancePres, presenter);
                        }
                        else
                        {
                            SetDataContext(itemToSelect.Key);
                        }
                        IsBusy = false;
                       
                    }else
                    {
                        //setup the datacontext
                        foreach (var key in dictOfInstance.Keys)
                        {
                            // With exactly one instance, the loop takes the first key and breaks
                            // at once.
                            SetDataContext(key);
                            break;
                        }
                    }
                });

        }
      
        /// <summary>
        /// OK sets up the grid for the picked instance. Cancel sets IsBusy back to true and leaves
        /// no grid, so the view stays busy.
        /// </summary>
        private void OnChooseInstanceClosed(ChooseInstanceModel model)
        {
            IsBusy = false;
            if (model.IsOkClicked)
            {
                //setup the datacontext
                SetDataContext(model.SelectedInstance.Key);
            }else
            {
                IsBusy = true;
            }
        }

        /// <summary>
        /// Allows at most five selected rows and routes the grid's context-menu retrieve to the
        /// same OnRetrieve as the command.
        /// </summary>
        private void SetDataContext(int key)
        {
            _instanceToRetrieve = key;
            var dc = new ProjectGridController(_xm8State, new DataTransferService(), _instanceToRetrieve);
            dc.MaximumSelectableRows = 5;
            dc.UseContextMenu = true;
            dc.OnRetrieveFromOnlineClicked = OnRetrieve;
            OnlineProjectDataContext = dc;
            // Subscribing here is needed because the property setter only removes the handler from
            // the old controller.
            OnlineProjectDataContext.SelectedRowsChanged += OnSelectedRowsChanged;
        }

        private void OnSelectedRowsChanged()
        {
            OnChange("RetrieveEnabled");
        }

        private void OnRetrieve()
        {
            var selRows = OnlineProjectDataContext.SelectedRows != null 
                                    ? OnlineProjectDataContext.SelectedRows.ToList() 
                                    : new List<ISmartListRow>();

            if (!selRows.Any())
            {
                return;
            }

            // Each selected row is cast to ProjectPagedSLRow so its Status can be compared with
            // the CheckedOut value.
            var projRows = selRows.Select(row => row as ProjectPagedSLRow);
            var checkedOut = projRows.Where(row => row.Status == (Int16)Ixrerio.Data.ProjDoc.ProjectStatus.CheckedOut);
            if (checkedOut.Any())
            {
                // The rows are copied into a list before asking, because checkedOut is a deferred
                // query over selRows. The callback removes items from selRows, so it iterates this
                // copy and not the live query.
                var checkedOutList = new List<ProjectPagedSLRow>(checkedOut);
                //we have copies that are checked out, we need to remove them from the selection
                //but before we do that we will prompt the user
                var msg = new StringBuilder();
                foreach (var row in checkedOut)
                {
                    msg.Append(row.Name);
                    msg.Append(", ");
                }
                // A "no" answer drops the checked-out rows, and "yes" keeps them. For example,
                // selecting A and checked-out B then answering no retrieves only A; either way
                // FinishRetrieve runs, and it does nothing if the list ends up empty.
                AskYesNoQuestion(RS.SELECTION_CONTAINS_CHECKED_OUT_COPY_QUESTION,
                    (yesAnswer) =>
                    {
                        if (yesAnswer == false)
                        {
                            foreach (var row in checkedOutList)
                            {
                                selRows.Remove(row);
                            }
                        }
                        FinishRetrieve(selRows);
                    });
            }else
            {
                FinishRetrieve(selRows);
            }
        }

        /// <summary>
        /// Returns early on a null or empty list, so IsBusy isn't touched.
        /// </summary>
        private void FinishRetrieve(List<ISmartListRow> selRows)
        {
            if (selRows == null || selRows.Count == 0)
            {
                return;
            }
            var xfrItemsList = new List<XfrItem>();
            var itemTypeConverter = TypeDescriptor.GetConverter(typeof(XfrItem));
            foreach (var row in selRows)
            {
                // Each row is converted with XfrItem's converter if it accepts the row's type,
                // else with the row type's own converter if it can produce an XfrItem. A row
                // neither converter handles is left out without any warning.
                if (itemTypeConverter.CanConvertFrom(row.GetType()))
                {
                    xfrItemsList.Add(itemTypeConverter.ConvertFrom(row) as XfrItem);
                }
                else
                {
                    var rowConvert = TypeDescriptor.GetConverter(row.GetType());
                    if (rowConvert.CanConvertTo(typeof(XfrItem)))
                    {
                        xfrItemsList.Add(rowConvert.ConvertTo(row, typeof(XfrItem)) as XfrItem);
                    }
                }
            }

            IsBusy = true;
            // Receives the items for the chosen instance into a file. The callback clears IsBusy
            // and warns when nothing or null comes back.
            _transferManager.DoTransfer(_instanceToRetrieve, xfrItemsList, XfrAction.Receive,
                                        XfrDestinationType.File, null, null,
                (retrievedItems) =>
                {
                    IsBusy = false;
                    if (retrievedItems == null || !retrievedItems.Any())
                    {
                        SendWarning(RS.NO_PROJS_RETRIEVED);
                    }
                });
        }
        #endregion
       

        #region Transfer Manager stuff

        /// <summary>
        /// Forwards handlers to the DataTransferManager created in the constructor. If
        /// _transferManager were some other IDataTransferManager, add and remove would do nothing.
        /// </summary>
        public event Action<XfrEngineViewModel> SetupEngineViewLogic
        {
            add
            {
                var manager = _transferManager as DataTransferManager;
                if (manager != null)
                {
                    manager.SetupEngineViewLogic += value;
                }
            }
            remove
            {
                var manager = _transferManager as DataTransferManager;
                if (manager != null)
                {
                    manager.SetupEngineViewLogic -= value;
                }
            }
        }

        #endregion
    }
}
