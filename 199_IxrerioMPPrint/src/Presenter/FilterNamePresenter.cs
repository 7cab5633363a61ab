/*
 * Names a tag filter collection and stores it in the user data table under the current user code.
 * Save checks asynchronously whether the name already exists and, if it does, asks OnSave whether
 * to proceed. It then serializes the filters to bytes and calls AddOrUpdateAsync with the
 * existence result. Cancel only closes the dialog.
 */
namespace Ixrerio.MP.Print.Presenter
{
    using System;
    using System.Windows.Input;
    using Core.MP.Model;
    using Core.Sys;
    using Core.Data;
    using Core.Interface.ITables;
    using Interface.ITables;
    using Model;

    public class FilterNamePresenter : PresenterDialog<FilterNameModel>
    {
        #region Private methods and Event handlers
        /// <summary>
        /// DialogResult is set to true and the window is closed without waiting for the ExistsAsync
        /// callback. A Cancel from OnSave skips only the write, and DialogResult stays true.
        /// </summary>
        private void SaveClickHandler()
        {
            DialogResult = true;

            IUserData tbl = State.CoreTables.UserData;

            // The name and user are read once, before the asynchronous call.
            string filterName = FilterName;
            string user = State.UserCode;

            tbl.ExistsAsync(user, UserDataType.TagFilterData, filterName, result =>
            {
                // If the name exists but no OnSave handler is attached, the stored entry is
                // written over without asking.
                if (result && OnSave != null)
                {
                    if (OnSave() == Result.Cancel) return;
                }

                // The collection is wrapped in a document object and serialized into a byte array
                // for storage.
                var col = new TagFilterCollectionDoc() { TagFilters = Filters };

                byte[] bytes;
                col.Save(out bytes, true);
                // The existence result is passed along with the user, type, name, description and
                // bytes.
                tbl.AddOrUpdateAsync(result, user, UserDataType.TagFilterData, filterName, FilterDesc, bytes, null);
            });

            CloseWindow();
        }

        private void CancelClickHandler()
        {
            DialogResult = false;
            CloseWindow();
        }
        #endregion

        #region Interface
        public ICommand SaveClick { get; set; }
        public ICommand CancelClick { get; set; }

        public IXm8State State { get { return _model.State; } }

        public TagFilterCollection Filters
        {
            get { return _model.Filters; }
            set { _model.Filters = value; }
        }

        public string FilterName
        {
            get
            {
                return _model.FilterName;
            }
            set
            {
                _model.FilterName = value;
                OnChange(() => FilterName);
            }
        }

        public string FilterDesc
        {
            get
            {
                return _model.FilterDesc;
            }
            set
            {
                _model.FilterDesc = value;
                OnChange(() => FilterDesc);
            }
        }

        public bool SaveEnabled
        {
            get { return _model.SaveEnabled; }
            set
            {
                _model.SaveEnabled = value;
                OnChange(() => SaveEnabled);
            }
        }

        #endregion

        /// <summary>
        /// Stores the filters to save in the model, so SaveClickHandler serializes exactly this
        /// collection.
        /// </summary>
        public FilterNamePresenter(FilterNameModel model, TagFilterCollection filters)
            : base(model)
        {
            Filters = filters;
        }

        public override void Initialized()
        {
            SaveClick = new RelayCommand(SaveClickHandler);
            CancelClick = new RelayCommand(CancelClickHandler);
        }

        // Called if there is a filter with the same name in the DB.
        public Func<Result> OnSave;
    }
}
