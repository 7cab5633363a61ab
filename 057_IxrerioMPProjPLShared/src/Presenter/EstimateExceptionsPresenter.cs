/*
 * Drives a dialog that edits a set of exceptions. Each ExceptionDoc of the model's ExceptionsDoc
 * is wrapped in an ExceptionContainer row, and every row's ExceptionItems go into one shared list
 * that all rows draw their name choices from. The dialog-wide taxable default is offered as a
 * choice and pushed down to every row. Rows talk back through three events, which the presenter
 * subscribes when it adds a row and detaches when it removes one: show the items view, refresh
 * every row's name list, and remove the row. OK validates and then saves through the model, while
 * Cancel only sets the result.
 */
using System;
using Core.Data;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjPLShared.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.ProjPLShared.Presenter
{
    public class EstimateExceptionsPresenter : PresenterDialog<EstimateExceptionsModel>
    {
        /// <summary>
        /// Shared with every ExceptionContainer, which builds its name choices from it; it is
        /// filled from the model's docs before any container exists.
        /// </summary>
        private ExceptionItemsListDoc _exceptionItemsList;

        /// <summary>
        /// Maps each localized taxable label to the dialog-wide default;
        /// TaxDefaultsSelectionChanged searches it in reverse to turn a chosen value back into the
        /// label that rows compare against.
        /// </summary>
        private Dictionary<string,ExceptionsDoc.TaxableDefault> _taxDefaultItems;

        private ObservableCollection<ExceptionContainer> _exceptions;

        private bool _addLinkEnabled;

        public EstimateExceptionsPresenter([NotNull] EstimateExceptionsModel model) : base(model)
        {
            // The shared items list must be filled before InitializeExceptions, because each
            // container built there reads it for its choices.
            InitializeExceptionItemsList();
            InitializeTaxDefaults();
            InitializeExceptions(model.Doc);
            InitializeCommands();
            InitializeButtons();
        }

        private void InitializeExceptionItemsList()
        {
            var exceptionItemsList = new ExceptionItemsListDoc();

            ExceptionDoc exceptionDoc;
            // GetFirst/GetNext walk the doc's exceptions; a doc whose ExceptionItems is null adds
            // nothing, so the list can hold fewer entries than there are exceptions.
            if (_model.Doc.GetFirst(out exceptionDoc))
            {
                do
                {
                    if (exceptionDoc.ExceptionItems != null)
                    {
                        exceptionItemsList.Add(exceptionDoc.ExceptionItems);
                    }
                } while (_model.Doc.GetNext(ref exceptionDoc));
            }

            _exceptionItemsList = exceptionItemsList;
        }

        private void InitializeTaxDefaults()
        {
            // The keys are the same localized labels ExceptionContainer uses, so a key found here
            // equals what its SelectedTaxableDefaultItem and SelectionChanged compare with.
            this.TaxDefaultItems = new Dictionary<string, ExceptionsDoc.TaxableDefault>();
            this.TaxDefaultItems.Add(RS.PLD_TAXABLE, ExceptionsDoc.TaxableDefault.Taxable);
            this.TaxDefaultItems.Add(RS.NOT_TAXABLE, ExceptionsDoc.TaxableDefault.NotTaxable);
        }

        private void InitializeExceptions([NotNull] ExceptionsDoc doc)
        {
            this.Exceptions = new ObservableCollection<ExceptionContainer>();

            ExceptionDoc exceptionDoc;
            // Each stored exception becomes a row; because a doc is passed, AddException leaves it
            // as is and does not add it to the model again.
            if (doc.GetFirst(out exceptionDoc))
            {
                do
                {
                    AddException(exceptionDoc);
                } while (doc.GetNext(ref exceptionDoc));
            }
        }

        private void InitializeCommands()
        {
            AddRuleCommand = new RelayCommand(AddRule);
        }

        private void InitializeButtons()
        {
            OkCancelButtons = new ButtonListModel()
                                  {
                                      ListOrientation = System.Windows.Controls.Orientation.Horizontal,
                                      ButtonList =
                                                              {
                                                                  (new ButtonController (true, Core.Data.Res.RS.OK, OnOk)),
                                                                  (new ButtonController (true, Core.Data.Res.RS.CANCEL, OnCancel))
                                                              }
                                  };
        }

        public string AddRuleLbl
        {
            get { return RS.ADD_RULE; }
        }

        [NotNull]
        public string Name
        {
            get { return _model.Doc.Name ?? string.Empty;}
            set
            {
                _model.Doc.Name = value;
                OnChange(() => this.Name);
            }
        }

        [NotNull]
        public ButtonListModel OkCancelButtons { get; private set; }
       
        [NotNull]
        public Dictionary<string, ExceptionsDoc.TaxableDefault> TaxDefaultItems
        {
            get { return _taxDefaultItems; }
            private set
            {
                _taxDefaultItems = value;
                OnChange(() => this.TaxDefaultItems);
            }
        }

        /// <summary>
        /// The setter writes the doc, then sends the matching label to every row so each rebuilds
        /// its two taxable choices around the new default.
        /// </summary>
        public ExceptionsDoc.TaxableDefault SelectedTaxDefault
        {
            get { return _model.Doc.TaxDefault; }
            
            set
            {
                _model.Doc.TaxDefault = value;
                OnChange(() => SelectedTaxDefault);
                TaxDefaultsSelectionChanged(value);
            }
        }


        [NotNull]
        public ObservableCollection<ExceptionContainer> Exceptions
        {
            get { return _exceptions; }

            set
            {
                _exceptions = value;
                OnChange(() => this.Exceptions);
            }
        }

        public bool AddLinkEnabled
        {
            get { return _addLinkEnabled; }
            set
            {
                _addLinkEnabled = value;
                OnChange(() => this.AddLinkEnabled);
            }
        }

        /// <summary>
        /// True when editable and either no rows exist or the last row has a name, so a new rule
        /// can be added only once the last one is named. Example: rows named A and an empty name
        /// give false.
        /// </summary>
        public bool IsAddRuleEnabled
        {
            get { return !_model.IsReadOnly && (Exceptions.Count == 0 || !string.IsNullOrEmpty(Exceptions[Exceptions.Count-1].Name));}
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
        }
        
        public bool IsEnabled
        {
            get { return !_model.IsReadOnly; }
        }

        public event Action<ExceptionItemsPresenter> ShowExceptionItemsView;

        [NotNull]
        public System.Windows.Input.ICommand AddRuleCommand { get; private set; }

        private void AddRule()
        {
            AddException(null);
        }

        private void OnOk()
        {
            // The model's cleanup runs first; after it, any row with no selected exception item
            // shows the error and returns, leaving the dialog open and nothing saved.
            _model.RemoveEmptyException();
            foreach (var exception in Exceptions)
            {
                if (!exception.IsValid)
                {
                    ShowError(RS.INVALID_EXCEPTION_INFORMATION);
                    return;
                }
            }

            _model.Save();
            _model.DialogResult = Result.OK;
            CloseWindow();
        }

        private void OnCancel()
        {
            _model.DialogResult = Result.Cancel;
            CloseWindow();
        }

        /// <summary>
        /// The window-closed handler is hooked before ShowExceptionItemsView is raised, so the
        /// row's onComplete callback runs once the items view closes, not when it opens.
        /// </summary>
        private void ShowExceptionItems([NotNull] ExceptionItemsPresenter presenter, Action onComplete)
        {
            presenter.WindowClosedEvent +=
                p =>
                {
                    onComplete();
                };
            ShowExceptionItemsView.RunAction(presenter);
        }

        private void RemoveException([NotNull] ExceptionContainer exception)
        {
            // All three handlers are detached before the row is dropped so a removed container no
            // longer reaches this presenter; its doc is also taken out of the model so it is not
            // saved.
            Exceptions[Exceptions.IndexOf(exception)].ShowExceptionItemsView -= ShowExceptionItems;
            Exceptions[Exceptions.IndexOf(exception)].RefreshExceptionLists -= ReInitializeExceptionLists;
            Exceptions[Exceptions.IndexOf(exception)].RemoveException -= RemoveException;
            Exceptions.Remove(exception);
            _model.Doc.Remove(exception.Doc);

            OnChange(() => this.IsAddRuleEnabled);
        }

        private void AddException([CanBeNull]ExceptionDoc doc)
        {
            // A null doc means a new rule. It is created and added to the model before the
            // container is built, because the container walks the model's exceptions. It then
            // takes the dialog default as its taxable value.
            if (doc == null)
            {
                doc = new ExceptionDoc();
                _model.Doc.Add(doc);
                switch (SelectedTaxDefault)
                {
                    case ExceptionsDoc.TaxableDefault.NotTaxable:
                        doc.Taxable = ExceptionDoc.TaxableType.NotTaxable;
                        break;
                    case ExceptionsDoc.TaxableDefault.Taxable:
                        doc.Taxable = ExceptionDoc.TaxableType.Taxable;
                        break;
                }
            }
            // Every row gets the same shared items list and read-only flag; the three handlers
            // attached below are the ones RemoveException later detaches.
            var container = new ExceptionContainer(_model.Edpl, _model.Doc, doc, _exceptionItemsList, _model.IsReadOnly);
            Exceptions.Add(container);
            Exceptions[Exceptions.IndexOf(container)].ShowExceptionItemsView += ShowExceptionItems;
            Exceptions[Exceptions.IndexOf(container)].RefreshExceptionLists += ReInitializeExceptionLists;
            Exceptions[Exceptions.IndexOf(container)].RemoveException += RemoveException;

            // Re-evaluated because the last row has changed.
            OnChange(() => this.IsAddRuleEnabled);
        }

        private void ReInitializeExceptionLists()
        {
            // Each row rebuilds its name choices from the current set of exceptions, so a name
            // picked in one row drops out of the others.
            foreach (var container in Exceptions)
            {
                container.InitializeExceptions();
            }

            // Fire change event so the controls update.
            OnChange("");
        }

        private void TaxDefaultsSelectionChanged(ExceptionsDoc.TaxableDefault selected)
        {
            // Reverse lookup from enum value to label; if no key matches, the empty label is
            // passed on and SelectionChanged leaves every row unchanged.
            var nameForTaxDefault = "";
            foreach (var kvp in TaxDefaultItems)
            {
                if (kvp.Value == selected)
                {
                    nameForTaxDefault = kvp.Key;
                    break;
                }
            }

            foreach (var container in Exceptions)
            {
                container.SelectionChanged(nameForTaxDefault);    
            }
        }

        public override void Initialized()
        {
        }
    }
}
