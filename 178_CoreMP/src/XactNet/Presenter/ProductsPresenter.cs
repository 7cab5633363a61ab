using System;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi.XactNet;
using Core.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.MP.XactNet.Model;
using Core.Data.XactNet;
using Core.Data.Res;
using System.Windows.Controls;

namespace Core.MP.XactNet.Presenter
{
    /// <summary>Presenter of the dialog used for displaying the products and profiles available for install on SP-S.</summary>
    public class ProductsPresenter : PresenterDialog<ProductsModel>
    {
        #region Data members
        /// <summary>Back button.</summary>
        public ButtonController BackButton;
        /// <summary>Used to determine if the next is available.</summary>
        public ButtonController NextButton;
        /// <summary>Used to determine if the user has selected the cancel button.</summary>
        public ButtonController CancelButton;
        #endregion
        #region Actions

        /// <summary>
        /// Arguments: yes/no flag, message, detail, default button, and the callback run when the
        /// box closes.
        /// </summary>
        public System.Action<bool, string, string, DefaultButton, MessageBoxModel.MessageBoxDialogClosed> ShowMessage;
        public Core.Sys.VoidDelegate ShowProductsDialog;
        public System.Action<UsersDialogPresenter> ShowUsersDialog;
        #endregion

        #region Properties
        /// <summary>List of products the users are allowed to select from.</summary>
        [NotNull]
        public ObservableCollection<TreeNodeController> ProductsList => _model.ProductsList.NodeItems ??
                                                                         new ObservableCollection<TreeNodeController>();

        /// <summary>List of buttons for dialog.</summary>
        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _model.ButtonList; }
            [NotNull]
            set
            {
                _model.ButtonList = value;
                OnChange(nameof(ButtonList));
            }
        }

        /// <summary>When true, Next is pressed as soon as the dialog is initialized.</summary>
        public bool SkipDialog { get; set; }

        /// <summary>Handles building the views out of the data in LicenseInfo.</summary>
        [NotNull]
        public ProductsDialogController Controller
        {
            get { return _model.Controller; }
            [NotNull]
            set
            {
                _model.Controller = value;
                OnChange(nameof(Controller));
            }
        }

        /// <summary>
        /// True if dialog is closing for some valid reason, false if the window is being closed by from the title
        /// bar close button or by using an Alt-F4 key. Used to prevent the X or Alt-F4 close.
        /// </summary>
        public bool UserClosing
        {
            get { return _model.UserClosing; }
            set
            {
                _model.UserClosing = value;
                OnChange(nameof(UserClosing));
            }
        }

        /// <summary>Called from XAML to retrieve the translated text for "Products and Profiles".</summary>
        public string ProductsAndProfilesText => RS.XNET_PRODUCTS_PROFILES;

        /// <summary>Called from XAML to retrieve the translated text for "Select Products and Profiles".</summary>
        public string SelectProductsAndProfilesText => RS.XNET_SELECT_PRODUCTS_PROFILES;

        #endregion

        #region Constructor
        public ProductsPresenter([NotNull] ProductsModel model) : base(model)
        {
            ButtonList.ButtonList.Add(BackButton = new ButtonController(true, "< " + RS.BACK, BackButtonClick));
            ButtonList.ButtonList.Add(NextButton = new ButtonController(true, RS.NEXT + " >", NextButtonClick));
            ButtonList.ButtonList.Add(CancelButton = new ButtonController(true, RS.CANCEL, CancelButtonClick));
            ButtonList.ListOrientation = Orientation.Horizontal;

            // Set up the callbacks of the controller.
            Controller.ShowProductsDialog = new VoidDelegate(ShowProductsDialogSafeCall);
            Controller.ShowUsersFormHandler = ShowUsersFormSafeCall;
            Controller.ShowYesNoMessageHandler = ShowYesNoMessageSafeCall;

            // Disable the back button for historical mode.
            if (VersionData.IsHistoricalVersion)
            {
                BackButton.IsEnabled = false;
            }

            // Set up the list of products.
            SkipDialog = SetupProductsList(ProductsList);
        }

        #endregion

        public override void Initialized()
        {
            // Go ahead and push the Next button for the user.
            if (SkipDialog)
            {
                // Runs the same validation as a real Next press, so a failed validation still
                // leaves the dialog open.
                NextButtonClick();
            }
        }

        //This gets called when the memory of the presenter is cleaned up.
        private void CleanUp()
        {
            if (Controller != null)
            {
                // Handlers are cleared before Controller.CleanUp so the controller can't call back
                // into this presenter during or after teardown.
                Controller.ShowYesNoMessageHandler = null;
                Controller.ShowProductsDialog = null;
                Controller.ShowUsersFormHandler = null;
                Controller.CleanUp();
            }

            CleanupProductsList(ProductsList);
        }

        /// <summary>Enables the next button if the item was checked or any item is marked.</summary>
        private void SetFieldStates(bool wasChecked)
        {
            // wasChecked covers the node that just changed; otherwise any other marked item keeps
            // Next enabled.
            NextButton.IsEnabled = wasChecked || Controller.IsAnyItemMarked();
        }

        /// <summary>Expands the nodes with children and listens to the check changes of the leaf nodes.</summary>
        private bool SetupProductsList([NotNull] ObservableCollection<TreeNodeController> nodeList)
        {
            foreach (CheckBoxTreeNode node in nodeList)
            {
                // Nodes with children are expanded and walked recursively; only nodes with an
                // empty child list get the check handler, and nodes whose child list is null get
                // none.
                if (node.NodeItems != null)
                {
                    if (node.NodeItems.Count > 0)
                    {
                        node.IsExpanded = true;
                        SetupProductsList(node.NodeItems);
                        continue;
                    }
                    else
                    {
                        node.CheckedChanged += SetFieldStates;
                    }
                }
            }
            // The result depends only on whether the top-level list has entries, not on how many
            // leaves were hooked.
            return ProductsList.Count == 0;
        }
        
        private void CleanupProductsList([NotNull] ObservableCollection<TreeNodeController> nodeList)
        {
            foreach (CheckBoxTreeNode node in nodeList)
            {
                if (node.NodeItems != null && node.NodeItems.Count > 0)
                {
                    CleanupProductsList(node.NodeItems);
                }

                // Removing is done on every node, including ones that never got the handler;
                // removing a handler that is not attached has no effect in C#.
                node.CheckedChanged -= SetFieldStates;
            }
        }
        
        public void BackButtonClick()
        {
            Controller.ReturnState = InstallReturnState.Back;
            // Back and Cancel set UserClosing so the close is not treated as a title-bar or Alt-F4
            // close; Back leaves DialogResult null to tell it apart from Cancel's false.
            DialogResult = null;
            UserClosing = true;
            CloseWindow();
        }

        public void NextButtonClick()
        {
            Controller.ValidateAll(delegate(bool result, string reason)
            {
                // On failure the dialog stays open; a message is shown only when a reason is
                // given, and its close callback does nothing.
                if (!result)
                {
                    if (!string.IsNullOrEmpty(reason))
                    {
                        ShowMessageSafeCall(false, reason, null, DefaultButton.Button2,
                            delegate(Result m, MessageBoxModel r) { });                        
                    }
                    return;
                }

                DialogResult = true;
                UserClosing = true;  
                CloseWindow();
            });
        }

        public void CancelButtonClick()
        {
            Controller.ReturnState = InstallReturnState.Cancel;
            DialogResult = false;
            UserClosing = true;
            CloseWindow();
        }

        public override void CleanUpMemory()
        {
            base.CleanUpMemory();
            CleanUp();
        }

        #region Safe Calls
        
        private void ShowMessageSafeCall(bool yesNoMessage, [NotNull] string message, [CanBeNull] string detail,
            DefaultButton defaultButton, [NotNull] MessageBoxModel.MessageBoxDialogClosed onClosed)
        {
            //Messages can happen when closing. So be forgiving when ShowMessage is null.
            if (ShowMessage != null)
            {
                ShowMessage(yesNoMessage, message, detail, defaultButton, onClosed);
            }
            else
            {
                onClosed(Result.NA, null);
            }
        }

        private void ShowYesNoMessageSafeCall([NotNull] string message, [CanBeNull] string detail, bool defaultValue,
            [NotNull] Action<bool> onComplete)
        {
            // With no view to ask, the answer is the default value, so callers always get exactly
            // one completion.
            if (ShowMessage == null)
            {
                SysAction.RunAction(onComplete, defaultValue);
            }
            else
            {
                // The default value picks which button is focused: true focuses the first (yes),
                // false the second.
                ShowMessage(true, message, detail, defaultValue ? DefaultButton.Button2 : DefaultButton.Button3, delegate(Result result, MessageBoxModel _)
                {
                    SysAction.RunAction(onComplete, result == Result.Yes);
                });
            }
        }

        private void ShowProductsDialogSafeCall()
        {
            if (ShowProductsDialog != null)
            {
                ShowProductsDialog();
            }
        }

        private void ShowUsersDialogSafeCall([NotNull] UsersDialogPresenter presenter)
        {
            if (ShowUsersDialog != null)
            {
                ShowUsersDialog(presenter);
            }
        }

        #endregion

        private void ShowUsersFormSafeCall([CanBeNull] string appName, [NotNull] LicenseCounts licenseCounts,
            bool useSetup, int? setupNumberOfInstalls, [NotNull] Action<bool> onComplete)
        {
            LicenseCount totalUnassigned = licenseCounts.Unassigned;

            UsersDialogModel model = new UsersDialogModel(appName, totalUnassigned, useSetup);
            UsersDialogPresenter presenter = new UsersDialogPresenter(model, setupNumberOfInstalls);
            ShowUsersDialogSafeCall(presenter);

            // DialogResult is read right after the show call; anything but true, including null
            // when no handler showed the dialog, assigns zero users and reports false.
            if (presenter.DialogResult != true)
            {
                licenseCounts.SetAssigned(LicenseCount.Zero);
                SysAction.RunAction(onComplete, false);
                return;
            }

            licenseCounts.SetAssigned(presenter.NumUsers);
            SysAction.RunAction(onComplete, true);
        }

        public void ShowDialogIfNeeded(int? setupNumberOfInstalls, [NotNull] ICoreState coreState)
        {
            // The window is closed from the controller's completion callback.
            Controller.ShowDialogIfNeeded(setupNumberOfInstalls, coreState, delegate
            {
                CloseWindow();
            });
        }
    }
}
