/*
 * Backs a paged grid of smart objects for one box type, along with deletion and filtering of that
 * grid. The constructor adds three sub-category folders and reads display flags once from the
 * interface model. Deletion goes from AreAllSelectedItemsDeletable, which gates the command, to
 * OnDelete. OnDelete asks VerifyDelete and then sends the selected stamps to the interface model,
 * with ConfirmDelete as the confirmation callback and OnDeleteComplete as the result callback.
 * When the selected filter changes, SetFilterOnPagedDataHandler pushes the type filter and the
 * user filter into the nested SmartObjectPagedDataHandler. That handler turns the sort column into
 * query parameters and fetches either inventory records or smart objects, mapping each one to a
 * grid row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.MP.XactNet.InterfaceModel;
using Ixrerio.MP.VelmeRo.Model;
using Ixrerio.MP.VelmeRo.Presenter;
using Sing = Core.Interface.ITables.SmartObjectInfo;
using SmartObjectType = Core.Interface.ITables.SmartObjectTypeEnum;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.VelmeRo.ViewModels
{
    /// <summary>
    /// Shared base for box view models; subclasses are expected to supply a DataHandler derived
    /// from the nested SmartObjectPagedDataHandler, since filtering only takes effect when the cast
    /// in SetFilterOnPagedDataHandler succeeds.
    /// </summary>
    public abstract class SmartObjectBaseViewModel : VelmeRoSmartObjectBaseViewModel<XactNetSmartObjectGridRow>, ISmartObjectBaseViewModel
    {
        #region Members and Properties

        /// <summary>
        /// Raised through OnShowSmartObjectInfoView; ConfirmDelete uses it to hand a
        /// delete-confirmation presenter to whatever view shows it.
        /// </summary>
        public event Action<SmartObjectInfoPresenter> ShowSmartObjectInfoView;

        /// <summary>
        /// Holds the column label, chosen in the constructor between the client label and the
        /// insured label depending on ClientInfoInsteadOfInsuredInfo availability.
        /// </summary>
        public string ClientName { get; private set; }
        /// <summary>
        /// True only when the profile string equals "8H" exactly; unlike the prefix check used in
        /// deletion, a longer profile such as "8HX" gives false here.
        /// </summary>
        public bool IsGaltavex { get; private set; }
        public bool NotRemodeler { get; private set; }

        public RelayCommand RequestAssignmentCommand { get; private set; }

        [CanBeNull]
        public ICommand RowActivatedCommand { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The three flags are read once here from the inherited _interfaceModel, so later changes
        /// to its profile or availability are not reflected until a new view model is built.
        /// </summary>
        protected SmartObjectBaseViewModel(string path, string imagePath, LordeVexBoxType boxType,
                                           RelayCommand activateRegisterConnectCommand, 
                                           RelayCommand requestAssignmentCommand = null, 
                                           XactNetCommunicationsInterfaceModel interfaceModel = null)
            : base(path, imagePath, boxType, activateRegisterConnectCommand, interfaceModel)
        {
            RequestAssignmentCommand = requestAssignmentCommand;
            BuildChildren(boxType);

            ClientName = _interfaceModel.IsAvailable(AvailableEnum.ClientInfoInsteadOfInsuredInfo) ? RS.GLOBAL_CLIENT : RS.XC_UI_SO_SL_INSURED;
            IsGaltavex = _interfaceModel.Profile == "8H";
            NotRemodeler = !_interfaceModel.IsAvailable(AvailableEnum.Remodeler);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Checks each selected row in turn and returns false at the first row that fails a rule,
        /// and also when the selection or any row is null; if every row passes, the result is true
        /// only when at least one row is selected, so an empty selection gives false.
        /// </summary>
        protected override bool AreAllSelectedItemsDeletable()
        {
            if (SelectedRows == null)
            {
                return false;
            }

            foreach (XactNetSmartObjectGridRow row in SelectedRows)
            {
                if (row == null)
                {
                    return false;
                }

                // GetTypeInfo may return null; generalType is then empty, so of the next checks
                // only the DxBlock comparison can reject the row.
                SmartObjectType type = (SmartObjectType)row.TypeInt;
                TypeInfo typeInfo = TypeInfo.GetTypeInfo(type);
                string generalType = typeInfo != null ? typeInfo.GeneralType : string.Empty;

                // can't delete JPG assignment sheets
                if (generalType == "ASG" || generalType == "REJ" || type == SmartObjectType.DxBlock)
                {
                    return false;
                }

                // user can't delete objects created by others because they own a copy and it's useless on server
                string box = row.Box;
                string from = row.From;
                // An outbox row from another user is rejected unless ViewSmartObjectsAll is
                // available; for example, From "ABC@XYZ" with UserCode "ABC" counts as the same
                // user and passes.
                if (box == "O" && !ObjectCreatedBySameUser(from) && !_interfaceModel.IsAvailable(AvailableEnum.ViewSmartObjectsAll))
                {
                    return false;
                }

                // Projects in any box, and Estimates and Accepted objects only outside the outbox,
                // go through the property-based checks below; an outbox Estimate skips this block
                // entirely.
                if (type == SmartObjectType.Project || (type == SmartObjectType.Estimate && box != "O") || (type == SmartObjectType.Accepted && box != "O"))
                {
                    PropertyList props = new PropertyList(row.Properties);
                    string msgFor = props.GetValue(PropertyID.MsgFor);
                    string orderState = props.GetValue(Core.Data.PropertyID.OrderState);

                    // Only a Project can reach here with box "O", because outbox Estimates and
                    // Accepted objects are filtered out above; the continue skips every remaining
                    // check for this row, including the inbox and request rules further down.
                    if (msgFor == "Referral" && box == "O")
                        continue;

                    // Galtavex can only delete estimates in the outbox and referrals because they want to resend estimates at an interval even if they are already in-process
                    if (CoreStateBase.IsGaltavexCompanyType(_interfaceModel.Xm8State))
                    {
                        return false;
                    }

                    // The profile here is a prefix match on the row's own property, so "8H" and
                    // any longer value starting with it block deletion.
                    string profile = props.GetValue(PropertyID.Profile);
                    if (profile.StartsWith("8H"))
                    {
                        return false;
                    }

                    // if it's been rejected can only delete the first version
                    if (box == "O" && msgFor == "REJ" && orderState != "1")
                    {
                        return false;
                    }
                }

                // can never delete Inbox Object
                if (box == "I" && type == SmartObjectType.AssignmentSheet)
                {
                    return false;
                }

                // can never delete Outbox assignment request
                if (box == "O" && type == SmartObjectType.Request)
                {
                    return false;
                }
            }

            // if rows are selected then return TRUE
            return SelectedRows.Count > 0;
        }

        /// <summary>
        /// The delete only goes ahead when VerifyDelete reports true; the stamps are taken from
        /// SelectedRows at that moment, not from when the command was started.
        /// </summary>
        protected override void OnDelete()
        {
            VerifyDelete(answer =>
            {
                if (answer)
                {
                    _interfaceModel.DeleteSmartObject(SelectedRows.Cast<XactNetSmartObjectGridRow>().Select(item => item.Stamp),
                                                      ConfirmDelete, 
                                                      OnDeleteComplete);
                }
            });
        }

        /// <summary>
        /// The handler's filters are updated before the base handling runs, so any reload that the
        /// base starts uses the new filter.
        /// </summary>
        protected override void OnSelectedFilterChanged()
        {
            SetFilterOnPagedDataHandler();
            base.OnSelectedFilterChanged();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each folder uses the same box type and icon; its filter type is one of the three cases
        /// that GetFilter maps to a type list, while All has no folder here.
        /// </summary>
        private void BuildChildren(LordeVexBoxType boxType)
        {
            SubCategories.Add(new VelmeRoController(RS.XC_UI_SO_SL_ALL_ASSIGN, FOLDER_ICON, boxType, LordeVexFilterType.Assignment));
            SubCategories.Add(new VelmeRoController(RS.XC_UI_SO_SL_ALL_PL, FOLDER_ICON, boxType, LordeVexFilterType.PriceLists));
            SubCategories.Add(new VelmeRoController(RS.XC_UI_SO_SL_ALL_MSGS, FOLDER_ICON, boxType, LordeVexFilterType.Messages));
        }

        /// <summary>
        /// Opens the info view in Delete mode with empty document bytes; onComplete gets the dialog
        /// result and info bytes only if the closed window returns a model, so a null model means
        /// the delete flow never hears back.
        /// </summary>
        private void ConfirmDelete(bool singleItem, Action<bool, byte[]> onComplete)
        {
            // The last argument tells the info model whether one object or several are being
            // deleted.
            SmartObjectInfoModel model = _interfaceModel.GetSmartObjectInfoModel(new byte[0], false, OperationMode.Delete, singleItem);
            SmartObjectInfoPresenter presenter = new SmartObjectInfoPresenter(model);
            presenter.WindowClosedEvent += (infoModel =>
            {
                if (infoModel != null)
                {
                    SysAction.RunAction(onComplete, infoModel.DialogResult, infoModel.Info);
                }
            });

            OnShowSmartObjectInfoView(presenter);
        }

        /// <summary>
        /// SUPER returns true before From is examined. Otherwise the text before the first '@' must
        /// equal UserCode exactly, using case-sensitive string equality. For example, "ABC@XYZ"
        /// matches UserCode "ABC", but "abc@XYZ" and a bare "ABC" do not.
        /// </summary>
        private bool ObjectCreatedBySameUser(string from)
        {
            // SUPERs can delete anything
            if (_interfaceModel.UserCode == "SUPER")
            {
                return true;
            }

            bool hasCreatedObject = false;

            // no From property ?!?!
            if (String.IsNullOrEmpty(from))
            {
                return false;
            }

            // User@Company
            int atSign = from.IndexOf('@');

            // no @ means not owned by user ?!?!
            if (atSign != -1 && _interfaceModel.UserCode == from.Substring(0, atSign))
            {
                hasCreatedObject = true;
            }

            return hasCreatedObject;
        }

        /// <summary>
        /// Refreshing and warning are independent: a partial delete with an error both reloads the
        /// grid and shows the error.
        /// </summary>
        private void OnDeleteComplete(IEnumerable<string> deleted, string error)
        {
            if (deleted.Count() > 0)
            {
                Refresh(RefreshPagedDataEventArgs.RefreshReason.Unknown);
            }

            if (!string.IsNullOrEmpty(error))
            {
                SendWarning(error);
            }
        }

        /// <summary>
        /// Protected so subclasses can show their own info presenters through the same event that
        /// ConfirmDelete uses.
        /// </summary>
        protected void OnShowSmartObjectInfoView(SmartObjectInfoPresenter presenter)
        {
            SysAction.RunAction(ShowSmartObjectInfoView, presenter);
        }

        /// <summary>
        /// Does nothing unless DataHandler is a SmartObjectPagedDataHandler. The type filter is
        /// replaced only when its contents differ, so reordering alone keeps the same instance. A
        /// refresh with reason FilterChanged is requested when the user filter changes.
        /// </summary>
        protected void SetFilterOnPagedDataHandler()
        {
            SmartObjectBaseViewModel.SmartObjectPagedDataHandler handler = DataHandler as SmartObjectBaseViewModel.SmartObjectPagedDataHandler;
            if (handler != null)
            {
                IEnumerable<SmartObjectTypeEnum> filter = GetFilter();
                bool matched = FiltersMatch(handler.Filter, filter);

                if (!matched)
                {
                    handler.Filter = filter;
                }

                bool filterMatched = handler.UserFilter == SelectedUserFilter;
                if (!filterMatched)
                {
                    handler.UserFilter = SelectedUserFilter;
                }

                if (!filterMatched)
                {
                    Refresh(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
                }
            }
        }

        /// <summary>
        /// Compares the two filters as sets. Null matches only null. Otherwise the counts must
        /// agree and each side must contain every element of the other. For example, {A,B} and
        /// {B,A} match, while {A,A} and {A,B} both have count 2 but fail, because B is missing from
        /// the first.
        /// </summary>
        private static bool FiltersMatch(IEnumerable<SmartObjectTypeEnum> a, IEnumerable<SmartObjectTypeEnum> b)
        {
            if (a == null)
            {
                return b == null;
            }

            if (b == null)
            {
                return false;
            }

            if (a.Count() != b.Count())
            {
                return false;
            }

            foreach (SmartObjectTypeEnum c in a)
            {
                if (!b.Contains(c))
                    return false;
            }

            foreach (SmartObjectTypeEnum c in b)
            {
                if (!a.Contains(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// All, and any value not listed, give null, which is passed on unchanged as the type
        /// filter of GetPagedSmartObjects.
        /// </summary>
        private IEnumerable<SmartObjectTypeEnum> GetFilter()
        {
            switch (SelectedFilter)
            {
                case LordeVexFilterType.Assignment:
                    return Sing.ProjectTypes;

                case LordeVexFilterType.PriceLists:
                    return Sing.PriceListTypes;

                case LordeVexFilterType.Messages:
                    return Sing.MessageTypes;

                case LordeVexFilterType.All:
                default:
                    return null;
            }
        }
        #endregion

        /// <summary>
        /// Its state is the interface model plus a box type string, fixed at construction, and the
        /// Filter and UserFilter values written by SetFilterOnPagedDataHandler before each reload.
        /// </summary>
        protected abstract class SmartObjectPagedDataHandler : PagedSmartListDataHandler
        {
            protected XactNetCommunicationsInterfaceModel _interfaceModel;
            protected String _type;

            protected SmartObjectPagedDataHandler(XactNetCommunicationsInterfaceModel interfaceModel, String type)
            {
                _interfaceModel = interfaceModel;
                _type = type;
            }

            public IEnumerable<SmartObjectTypeEnum> Filter { get; set; }

            public LordeVexUserFilterType UserFilter { get; set; }

            /// <summary>
            /// Maps the grid's SortColumn name either to a column enum or, for Profile and
            /// BranchNum, to a property ID. An unknown or empty name leaves both at the defaults of
            /// a new SmartObjectPagedQueryParams.
            /// </summary>
            public override PagedQueryParams GetPagedQueryParams()
            {
                SmartObjectPagedQueryParams queryParams = new SmartObjectPagedQueryParams();
                switch (SortColumn)
                {
                    case "Send":
                        queryParams.OrderBy = SmartObjectColumnEnum.Send;
                        break;
                    case "Type":
                        queryParams.OrderBy = SmartObjectColumnEnum.Type;
                        break;
                    case "From":
                        queryParams.OrderBy = SmartObjectColumnEnum.From;
                        break;
                    case "Date":
                        queryParams.OrderBy = SmartObjectColumnEnum.DateTime;
                        break;
                    case "Size":

                        queryParams.OrderBy = SmartObjectColumnEnum.Size;
                        break;
                    case "To":
                        queryParams.OrderBy = SmartObjectColumnEnum.To;
                        break;
                    case "File":
                        queryParams.OrderBy = SmartObjectColumnEnum.FileName;
                        break;
                    case "Insured":
                        queryParams.OrderBy = SmartObjectColumnEnum.InsuredName;
                        break;
                    case "Name":
                        queryParams.OrderBy = SmartObjectColumnEnum.DisplayName;
                        break;
                    case "Profile":
                        queryParams.OrderByProperty = PropertyID.Profile;
                        break;
                    case "BranchNum":
                        queryParams.OrderByProperty = PropertyID.BranchNum;
                        break;
                    case "ClaimNum":
                        queryParams.OrderBy = SmartObjectColumnEnum.ClaimNumber;
                        break;
                }
                return queryParams;
            }

            /// <summary>
            /// Box type "P" lists inventory records. It copies MostRecentQuery but, unlike the
            /// other branch, does not overlay the sort column and does not pass Filter or
            /// UserFilter.
            /// </summary>
            public override void OnGetPagedData()
            {

                if (_type == "P")
                {
                    SmartObjectPagedQueryParams smartObjectQueryParams = new SmartObjectPagedQueryParams(MostRecentQuery as SmartObjectPagedQueryParams);
                    _interfaceModel.GetPagedInventory(smartObjectQueryParams, (items, resultParams) =>
                    {
                        // Inventory rows fill only Slot, Name and Size, so the other grid columns
                        // and the deletion rules that read Box, From or Properties see unset
                        // values.
                        ObservableCollection<IPagedSmartListRow> rows = new ObservableCollection<IPagedSmartListRow>();
                        if (items != null)
                        {
                            foreach (InventoryRecord item in items)
                            {
                                XactNetSmartObjectGridRow row = new XactNetSmartObjectGridRow
                                {
                                    Slot = item.ID,
                                    Name = item.Description,
                                    Size = item.Size.ToString()
                                };
                                rows.Add(row);
                            }
                        }
                        OnGetPagedDataCompleted(rows, resultParams);
                    });
                    return;
                }
                else
                {
                    SmartObjectPagedQueryParams smartObjectQueryParams = new SmartObjectPagedQueryParams(MostRecentQuery as SmartObjectPagedQueryParams);
                    // Paging state comes from the most recent query, while the ordering is rebuilt
                    // from the current SortColumn, so a sort change takes effect on the next page
                    // request.
                    SmartObjectPagedQueryParams sortParams = GetPagedQueryParams() as SmartObjectPagedQueryParams;

                    smartObjectQueryParams.OrderBy = sortParams.OrderBy;
                    smartObjectQueryParams.OrderByProperty = sortParams.OrderByProperty;

                    // The boolean argument is true only when the user filter is Current; any other
                    // user filter value passes false.
                    _interfaceModel.GetPagedSmartObjects(_type, Filter, UserFilter == LordeVexUserFilterType.Current, smartObjectQueryParams, (items, resultParams) => 
                    {
                        ObservableCollection<IPagedSmartListRow> rows = new ObservableCollection<IPagedSmartListRow>();
                        if (items != null)
                        {
                            foreach (SmartObjectData item in items)
                            {
                                string velmeRoExceptionMessage = string.Empty;
                                SmartObjectDoc doc = new SmartObjectDoc();
                                // The exception message is taken only if the document bytes load,
                                // so a row whose document fails to load shows an empty XactNet
                                // error.
                                if (doc.Load(item.DocBytes, true))
                                {
                                    velmeRoExceptionMessage = doc.XactNetExceptionMessage;
                                }
                                var row = new XactNetSmartObjectGridRow()
                                {
                                    Box = item.Box,
                                    BranchNumber = item.BranchNum,
                                    ClaimNumber = item.ClaimNum,
                                    Date = item.Date,
                                    File = item.File,
                                    From = item.From,
                                    Insured = item.Insured,
                                    Name = item.Name,
                                    Profile = item.Profile,
                                    Properties = item.Properties,
                                    Send = item.Send,
                                    Size = item.Size,
                                    Stamp = item.Stamp,
                                    To = item.To,
                                    Type = item.Type,
                                    TypeInt = item.TypeInt,
                                    XactNetError = velmeRoExceptionMessage,
                                    SmrtObj = _interfaceModel.Xm8State.CoreTables.SmartObject
                                };
                                rows.Add(row);
                            }
                        }
                        // Completion is reported even when items is null, with an empty
                        // collection, so the grid always receives a result for the request.
                        OnGetPagedDataCompleted(rows, resultParams);
                    });
                }
            }
        }
    }
}
