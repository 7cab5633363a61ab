/*
 * Code-behind for a WPF view that binds to its presenter and turns button clicks into presenter
 * calls or sketch messages. Initialize sets Presenter and DataContext and hands the presenter a
 * callback that wires the embedded items window to the child presenter. The multi-answer button
 * opens a modal result dialog built the same way. The conflict buttons report the user's choice to
 * the presenter and show any exception in an error box.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Presenter;
using Telerik.Windows.Controls;
using Sketch.Interface;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for SketchValbenixItemsActionView.xaml
    /// </summary>
    public partial class SketchValbenixItemsActionView : SketchValbenixItemsActionViewBase, IViewControl<SketchValbenixItemsActionPresenter,SketchValbenixItemsActionModel>
    {
        #region Constructor

        /// <summary>
        /// The constructor
        /// </summary>
        public SketchValbenixItemsActionView()
        {
            InitializeComponent();
        }

        #endregion
        public void Initialize(SketchValbenixItemsActionPresenter presenter)
        {
            Presenter = presenter;
            // With DataContext set to the presenter, the XAML bindings resolve against it.
            DataContext = Presenter;
            var pres = (SketchValbenixItemsActionPresenter)Presenter;
            // The callback reads ValbenixItemsPresenter when the presenter invokes it, not when it
            // is passed here.
            pres.InitializeValbenixItemsPresenter(() => 
            {
                _valbenixItemsWindow.Initialize(pres.ValbenixItemsPresenter);
            });
        }
        /// <summary>
        /// Triggered when the MultAnsBtn is clicked.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The click argument.</param>
        protected override void MultBtnClicked(object sender, RoutedEventArgs e)
        {
            var btn = sender as MultAnsButton;
            var pres = Presenter as SketchValbenixItemsActionPresenter;
            // Nothing happens unless the sender is a MultAnsButton and the presenter has the
            // expected type.
            if (btn != null && pres != null)
            {
                SketchValbenixItemsActionMultResView multRes = new SketchValbenixItemsActionMultResView();
                // The button's question name, associated object count and mass-change options go
                // to the presenter, and the callback binds the new dialog to the resulting
                // presenter.
                pres.InitializeValbenixItemActionResPresenter(() =>
                {
                    multRes.Initialize(pres.ValbenixItemsActionResPresenter);
                }, btn.QuestionName, btn.NumOfAssocObjs,btn.MassChangeOptions);
                
                // Setting the owner before ShowDialog keeps the dialog modal over the window
                // hosting this view, and ShowDialog blocks until it closes.
                multRes.Owner = Window.GetWindow(this);
                multRes.ShowDialog();
            }
        }

        protected override void DropDownClosed(object dd, EventArgs e)
        {
            var ddBox = dd as RadComboBox;
            if (ddBox != null)
            {
                ddBox.BorderBrush = DropdownBorderBrush;
                Presenter?.SetFocusToWorkspace();
            }
        }

        private void AddItemsBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var pres = Presenter as SketchValbenixItemsActionPresenter;
            if (pres == null)
            {
                return;
            }

            // While questions still need attention, a message asks the sketch to show the action
            // items, and nothing is added.
            if (pres.AttentionNeededForQuestions)
            {
                pres.SendSketchMessage(MESSAGE_ID.SKE_VALBENIX_ITEMS_DISPLAY_ACTION_ITEMS, null);
                return;
            }
            if(pres.ValbenixItemsPresenter != null)
            {
                // When AddItemsToEstimate returns false, the flags and the result text stay as
                // they were.
                if (pres.ValbenixItemsPresenter.AddItemsToEstimate() == false)
                {
                    return;
                }
                
                pres.AddValbenixItemsBtnIsValid = false;
                pres.ValbenixItemsAdded = true;
                string valbenixItemText = "";
                int itemCount = pres.ValbenixItemsPresenter.NumOfValbenixItemsGenerated;
                // A count of zero leaves the text empty, a count of 1 uses the singular string,
                // and a count of 3 gives RS.VALBENIX_ITEMS_ITEMS_GENERATED(3).
                if (itemCount > 0)
                {
                    valbenixItemText = itemCount == 1 ?
                        RS.VALBENIX_ITEMS_ITEM_GENERATED :
                        RS.VALBENIX_ITEMS_ITEMS_GENERATED(itemCount);
                }
                pres.ValbenixItemsAddedText = valbenixItemText;
            }
        }

        private void ShowAnnosCheckBox_Clicked(object sender, RoutedEventArgs e)
        {
            Presenter?.SendSketchMessage(MESSAGE_ID.SKE_VALBENIX_SHOW_ANNOTATIONS, null);
        }
        private void UserSetBtn_OnClick(object sender, RoutedEventArgs e)
        {
            Presenter?.SendSketchMessage(MESSAGE_ID.SKE_VALBENIX_ITEMS_DISPLAY_USER_DEFAULTS, null);
        }

        #region Conflict

        protected void ConflictYes_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Presenter.NotifySketchOfConflictResChoice(true);
            }
            catch (Exception ex)
            {
                // The exception message appears in an error box owned by this view and is not
                // rethrown.
                MessageBoxNew.Show(MessageType.Error, ex.Message, new MessageBoxInfo { Owner = this }, MessageBoxAutoId.Yes);
            }
        }
        protected void ConflictNo_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Presenter.NotifySketchOfConflictResChoice(false);
            }
            catch (Exception ex)
            {
                MessageBoxNew.Show(MessageType.Error, ex.Message, new MessageBoxInfo { Owner = this }, MessageBoxAutoId.Yes);
            }
        }

        protected void ConflictNever_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The flag is set before the notification, so the presenter already sees
                // NeverResolveConflict as true when it receives the "no" choice.
                Presenter.NeverResolveConflict = true;
                Presenter.NotifySketchOfConflictResChoice(false);
            }
            catch (Exception ex)
            {
                MessageBoxNew.Show(MessageType.Error, ex.Message, new MessageBoxInfo { Owner = this }, MessageBoxAutoId.Yes);
            }
        }
        #endregion
    }


}
