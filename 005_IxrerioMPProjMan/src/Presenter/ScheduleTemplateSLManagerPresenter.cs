/*
 * Presents a dialog that lists schedule templates and lets the user add, edit, delete or pick one.
 * Initialized builds the list model and a SmartListPresenter once and subscribes to its buttons.
 * It then loads the template selection items asynchronously; the callback stores them, fills the
 * list model's template cache and clears IsBusy. Add and Edit build a ScheduleEditPresenter and
 * hand it to the host through ScheduleEditView. When that window closes with a positive result,
 * the items are reloaded the same way. CleanUp detaches the handlers that were attached.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class ScheduleTemplateSLManagerPresenter : PresenterDialog<ScheduleTemplateSLManagerModel>, ICleanUpPresenter
    {
        #region Fields

        private bool _isBusy;
        /// <summary>
        /// Keeps only the most recently opened edit presenter, so CleanUp can detach its close
        /// handler.
        /// </summary>
        private ScheduleEditPresenter _scheduleEditPresenter;
        private ScheduleTemplateSLModel _schedTemplateSLModel;

        /// <summary>
        /// Called on OK with the sender cast by "as", so it receives null when the sender is not a
        /// ScheduleTemplateSLModel.
        /// </summary>
        public Action<ScheduleTemplateSLModel> HandleSelectedTemplate;

        /// <summary>
        /// Set by the host to display the edit presenter; if it is unset, the presenter is built
        /// but never shown.
        /// </summary>
        public Action<ScheduleEditPresenter> ScheduleEditView;

        #endregion

        #region Constructors and Destructor

        public ScheduleTemplateSLManagerPresenter([NotNull] ScheduleTemplateSLManagerModel model) : base(model)
        {
            // Stays true until the first selection-items callback runs, even when that callback
            // gets null.
            IsBusy = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The null checks make repeated calls reuse the model and presenter and avoid subscribing
        /// twice, but every call starts a new asynchronous load.
        /// </summary>
        public override void Initialized()
        {
            if(_schedTemplateSLModel == null)
                _schedTemplateSLModel = new ScheduleTemplateSLModel(true);

            if(SmartPresenter == null)
                CreateTemplatesSLPresenter();

            GetSelectionItems();
        }

        public SmartListPresenter SmartPresenter { [NotNull] get; [NotNull] set; }

        [NotNull]
        public string WindowTitle
        {
            [NotNull]
            get { return _model.WindowTitle ?? string.Empty; }
            [NotNull]
            set
            {
                _model.WindowTitle = value;
                OnChange("WindowTitle");
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }

        public IXm8State Xm8State
        {
            [NotNull]
            get { return _model.Xm8State; }
            [NotNull]
            set { _model.Xm8State = value; }
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set { _model.IsReadOnly = value; }
        }

        public ObservableCollection<InstanceDataSelectionItem> SelectionItems
        {
            [NotNull]
            get { return _model.SelectionItems; }
            [NotNull]
            set
            {
                _model.SelectionItems = value;
                OnChange("SelectionItems");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null collection leaves the previous items and cache untouched, but IsBusy is still
        /// cleared so the view does not stay busy.
        /// </summary>
        private void GetSelectionItems()
        {
            Xm8State.CoreTables.InstanceData
                    .GetSelectionItemsAsync(InstanceDataType.ScheduleTemplate,
                                      collection =>
                                          {
                                              if(collection != null)
                                              {
                                                  SelectionItems = collection;
                                                  FillTemplateCache();
                                              }
                                              IsBusy = false;
                                          });
        }

        private void TemplatesSLPresenterDeleteButtonClick(object sender, EventArgs e)
        {
            // Arguments of any other type are ignored, so nothing is deleted.
            var args = e as SelectedRowEventArg;

            if(args != null)
            {
                // Each row gets its own asynchronous delete by name, and it is removed from the
                // list only when its callback reports success.
                foreach(TemplatesRow row in args.Rows)
                {
                    var name = row.Name;
                    // Copies the loop variable so each callback removes its own row.
                    var tempRow = row;
                    Xm8State.CoreTables.InstanceData
                            .DeleteAsync(InstanceDataType.ScheduleTemplate,
                                    name,
                                    onComplete => { if(onComplete) _schedTemplateSLModel.ListData.Remove(tempRow); });
                }
            }
        }

        private void TemplatesSLPresenterAddButtonClicked([NotNull] object sender, [NotNull] EventArgs e)
        {
            // A null name makes the edit model start a new template.
            CreateScheduleEditWindow(null);
        }

        private void TemplatesSLPresenterEditButtonClicked([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Edits only the first selected row; the cast throws for other argument types, and
            // First throws if no row is selected.
            var scheduleRow = (TemplatesRow) ((SelectedRowEventArg) e).Rows.First();

            CreateScheduleEditWindow(scheduleRow.Name);
        }

        private void TemplatesSlPresenterOnCancelButtonClick(object sender, EventArgs eventArgs)
        {
            CloseWindow();
        }

        private void TemplatesSLPresenterOkButtonClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            if(HandleSelectedTemplate != null)
                HandleSelectedTemplate(sender as ScheduleTemplateSLModel);

            CloseWindow();
        }

        private void CreateTemplatesSLPresenter()
        {
            SmartPresenter = new SmartListPresenter(_schedTemplateSLModel,false);
            SmartPresenter.AddButtonClick += TemplatesSLPresenterAddButtonClicked;
            SmartPresenter.EditButtonClick += TemplatesSLPresenterEditButtonClicked;
            SmartPresenter.DeleteButtonClick += TemplatesSLPresenterDeleteButtonClick;
            SmartPresenter.CancelButtonClick += TemplatesSlPresenterOnCancelButtonClick;
            SmartPresenter.OkButtonClick += TemplatesSLPresenterOkButtonClick;
        }

        public void InitializeButtons<T>([NotNull] T smartListModel) where T : SmartListModel
        {
            // no special initialization required
        }

        /// <summary>
        /// Runs after every successful load so the list model mirrors the current SelectionItems.
        /// </summary>
        private void FillTemplateCache()
        {
            _schedTemplateSLModel.FillTemplates(SelectionItems);
        }

        private void CreateScheduleEditWindow([CanBeNull] string name)
        {
            // The edit window opens in template mode and takes this dialog's read-only setting.
            var model = new ScheduleEditModel(Xm8State, ScheduleMode.Template, IsReadOnly, name);
            _scheduleEditPresenter = new ScheduleEditPresenter(model);
            _scheduleEditPresenter.WindowClosedEvent += ScheduleEditWindowClosedEvent;

            if(ScheduleEditView != null)
                ScheduleEditView(_scheduleEditPresenter);
        }

        private void ScheduleEditWindowClosedEvent([NotNull] ScheduleEditModel model)
        {
            // Reloads only when the edit dialog reports a positive result, and unlike the first
            // load it leaves IsBusy alone.
            if(model.DialogResult)
                Xm8State.CoreTables.InstanceData
                        .GetSelectionItemsAsync(InstanceDataType.ScheduleTemplate,
                                          items =>
                                              {
                                                  if(items != null)
                                                  {
                                                      SelectionItems = items;
                                                      FillTemplateCache();
                                                  }
                                              });
        }

        /// <summary>
        /// SmartPresenter stays assigned, so a later Initialized call would not create it again or
        /// reattach these handlers.
        /// </summary>
        public void CleanUp()
        {
            if(_scheduleEditPresenter != null)
                _scheduleEditPresenter.WindowClosedEvent -= ScheduleEditWindowClosedEvent;

            if(SmartPresenter != null)
            {
                SmartPresenter.OkButtonClick -= TemplatesSLPresenterOkButtonClick;
                SmartPresenter.AddButtonClick -= TemplatesSLPresenterAddButtonClicked;
                SmartPresenter.EditButtonClick -= TemplatesSLPresenterEditButtonClicked;
                SmartPresenter.DeleteButtonClick -= TemplatesSLPresenterDeleteButtonClick;
                SmartPresenter.CancelButtonClick -= TemplatesSlPresenterOnCancelButtonClick;
            }
        }

        #endregion
    }
}
