/*
 * Wraps one ExceptionDoc as a bindable row of the exceptions dialog, writing each edit of name,
 * taxable choice, amount and portion straight back to the doc. Its name choices come from the
 * shared ExceptionItemsListDoc minus the names used by other exceptions in the same ExceptionsDoc,
 * and they are rebuilt when the owner handles a RefreshExceptionLists event. Its taxable choices
 * leave out the option that equals the dialog-wide default, and SelectionChanged rebuilds them
 * when that default changes. The row reaches its owner only through three internal events: show
 * the items view, refresh the lists, and remove itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Controls;
using Core.Data;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjPLShared.Model;

namespace Ixrerio.MP.ProjPLShared.Presenter
{
    public class ExceptionContainer : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        private readonly EDPL _edpl;

        private readonly ExceptionsDoc _exceptionsDoc;

        private readonly ExceptionItemsListDoc _exceptionItemsListDoc;

        private readonly bool _isReadOnly;

        /// <summary>
        /// The labels are read once and serve both as display text and as the keys of
        /// _taxableDefaultItemEnumLookup, so choices are matched by string equality.
        /// </summary>
        private readonly string _strTaxableLocalized;
        private readonly string _strTaxableOnlyIfLocalized;
        private readonly string _strNotTaxableLocalized;

        /// <summary>
        /// Maps each of the three labels to its TaxableType; it is built in InitializeDefaults, so
        /// the selection setter cannot run before that.
        /// </summary>
        private Dictionary<string, ExceptionDoc.TaxableType> _taxableDefaultItemEnumLookup;

        private string _selectedTaxableDefaultItem;

        public ExceptionContainer(
            [NotNull] EDPL edpl, [NotNull] ExceptionsDoc exceptionsDoc, 
            [NotNull] ExceptionDoc exceptionDoc, [NotNull] ExceptionItemsListDoc exceptionItemsListDoc,
            bool isReadOnly)
        {
            _edpl = edpl;
            _exceptionsDoc = exceptionsDoc;
            Doc = exceptionDoc;
            _exceptionItemsListDoc = exceptionItemsListDoc;
            _isReadOnly = isReadOnly;
            _strNotTaxableLocalized = RS.NOT_TAXABLE;
            _strTaxableLocalized = RS.PLD_TAXABLE;
            _strTaxableOnlyIfLocalized = RS.TAXABLE_ONLY_IF;
            
            // InitializeDefaults builds the label lookup first, because the
            // SelectedTaxableDefaultItem setter it calls later in the same method needs it;
            // InitializeExceptions relies on the doc and shared list assigned above.
            InitializeCommands();
            InitializeExceptions();
            InitializeDefaults();
            InitializeFullOrExcess();
        }

        private void InitializeCommands()
        {
            ViewExceptionItemsCommand = new RelayCommand(ViewExceptionItems);
            RemoveCommand = new RelayCommand(Remove);
        }
        
        [NotNull]
        internal ExceptionDoc Doc { get; private set; }

        /// <summary>
        /// Fails only when the name is null; an empty string, which the setter stores in place of
        /// null, still counts as valid.
        /// </summary>
        internal bool IsValid
        {
            get
            {
                if (SelectedExceptionItem == null)
                {
                    return false;
                }

                return true;
            }
        }

        [NotNull]
        public ObservableCollection<string> ExceptionItems { get; private set; }

        [CanBeNull]
        public string SelectedExceptionItem
        {
            get { return Doc.ExceptionName; }
            // Null is stored as an empty string; the refresh event then lets the owner rebuild
            // every row's choices so this name leaves the other lists.
            set
            {
                Doc.ExceptionName = value ?? string.Empty;
                RefreshExceptionLists.RunAction();
                OnChange(() => SelectedExceptionItem);
            }
        }

        public ObservableCollection<string> TaxableDefaultItems { get; set; }

        public string SelectedTaxableDefaultItem
        {
            get { return _selectedTaxableDefaultItem; }
            // A null value changes nothing. Any other value must be one of the three labels, since
            // it indexes the lookup to set Doc.Taxable. IsTaxableOnlyIf is notified too because it
            // is derived from this selection.
            set
            {
                if (value != null)
                {
                    _selectedTaxableDefaultItem = value;
                    OnChange(() => SelectedTaxableDefaultItem);
                    OnChange(() => IsTaxableOnlyIf);
                    Doc.Taxable = _taxableDefaultItemEnumLookup[value];
                }
            }
        }

        public bool IsTaxableOnlyIf
        {
            // Compares labels, not enum values: true only when the selected label is the localized
            // taxable-only-if string.
            get { return SelectedTaxableDefaultItem == _strTaxableOnlyIfLocalized; }
        }

        public double TaxableIfGreaterAmount
        {
            get { return Doc.Amount; }
            set { Doc.Amount = value; }
        }

        [NotNull]
        public Dictionary<string, ExceptionDoc.PortionTaxableType> FullOrExcessItems { get; private set; }

        public ExceptionDoc.PortionTaxableType SelectedFullOrExcessItem
        {
            get { return Doc.PortionTaxable; }
            set
            {
                Doc.PortionTaxable = value; 
                OnChange(() => SelectedFullOrExcessItem);
            }
        }

        [CanBeNull]
        internal string Name { get { return Doc.ExceptionName; } }

        /// <summary>
        /// Carries the items presenter plus a callback the owner runs when that view closes.
        /// </summary>
        internal event Action<ExceptionItemsPresenter, Action> ShowExceptionItemsView;

        internal event Action RefreshExceptionLists;

        internal event Action<ExceptionContainer> RemoveException;

        public event PropertyChangedEventHandler PropertyChanged;

        [NotNull]
        public System.Windows.Input.ICommand ViewExceptionItemsCommand { get; private set; }

        [NotNull]
        public System.Windows.Input.ICommand RemoveCommand { get; private set; }

        private void ViewExceptionItems()
        {
            // Categories are fetched asynchronously, with the two label filters combined by adding
            // their integer values; the items view is built only in the callback. When that view
            // closes, the owner runs the passed action, which copies the items' name into
            // SelectedExceptionItem and so raises a refresh.
            _edpl.GetValidCategoriesListAsync((LabelFilters) ((int) LabelFilters.Public + (int) LabelFilters.Own),
                                              categories =>
                                                  {
                                                      var model = new ExceptionItemsModel(Doc.ExceptionItems, categories,
                                                                                          _isReadOnly);
                                                      var presenter = new ExceptionItemsPresenter(model);
                                                      ShowExceptionItemsView.RunAction(presenter,
                                                                                       () =>
                                                                                       {
                                                                                           SelectedExceptionItem =
                                                                                               Doc.ExceptionItems.Name;
                                                                                       });
                                                  });
        }

        private void Remove()
        {
            RemoveException.RunAction(this);
            RefreshExceptionLists.RunAction();
        }

        internal void InitializeExceptions()
        {
            // Builds a new collection on each call. The excluded dictionary serves as a set of the
            // names held by other exceptions; this row's own name is never added to it, so its
            // current choice stays listed. Example: with exceptions A and B and shared items A, B,
            // C, row A can pick A and C but not B.
            ExceptionItems = new ObservableCollection<string>();

            var excluded = new Dictionary<string, string>();

            foreach (ExceptionDoc exception in _exceptionsDoc)
            {
                _exceptionItemsListDoc.Add(Doc.ExceptionItems); // add self
                if (exception.ExceptionName != Doc.ExceptionName)
                {
                    excluded[exception.ExceptionName] = null;
                }
            }

            foreach (ExceptionItemsDoc exceptionItems in _exceptionItemsListDoc)
            {
                if (!excluded.ContainsKey(exceptionItems.Name))
                {
                    ExceptionItems.Add(exceptionItems.Name);
                }
            }
        }

        internal void InitializeDefaults()
        {
            // The lookup covers all three labels even though only two are offered at a time, so
            // any label SelectionChanged later offers resolves.
            _taxableDefaultItemEnumLookup = new Dictionary<string, ExceptionDoc.TaxableType>
                                               {
                                                   {_strTaxableOnlyIfLocalized, ExceptionDoc.TaxableType.TaxableOnlyIf},
                                                   {_strTaxableLocalized, ExceptionDoc.TaxableType.Taxable},
                                                   {_strNotTaxableLocalized, ExceptionDoc.TaxableType.NotTaxable}
                                               };

            // Offers the two options other than the dialog default. A doc already set to
            // TaxableOnlyIf keeps it; otherwise the option opposite the default is selected and
            // written back by the setter, so with default Taxable a doc stored as Taxable becomes
            // NotTaxable. Any other default value leaves both the list and the selection unset.
            switch (_exceptionsDoc.TaxDefault)
            {
                case ExceptionsDoc.TaxableDefault.Taxable:
                    this.TaxableDefaultItems = new ObservableCollection<string>(
                                                                    new[]
                                                                        {
                                                                          _strNotTaxableLocalized,
                                                                          _strTaxableOnlyIfLocalized
                                                                        });
                    switch (this.Doc.Taxable)
                    {
                        case ExceptionDoc.TaxableType.NotTaxable:
                        case ExceptionDoc.TaxableType.Taxable:
                            this.SelectedTaxableDefaultItem = _strNotTaxableLocalized;
                            break;
                        case ExceptionDoc.TaxableType.TaxableOnlyIf:
                            this.SelectedTaxableDefaultItem = _strTaxableOnlyIfLocalized;
                            break;
                    }
                    break;
                case ExceptionsDoc.TaxableDefault.NotTaxable:
                    this.TaxableDefaultItems = new ObservableCollection<string>(
                                                                     new[]
                                                                       {
                                                                          _strTaxableLocalized,
                                                                          _strTaxableOnlyIfLocalized
                                                                       });
                    switch (this.Doc.Taxable)
                    {
                        case ExceptionDoc.TaxableType.NotTaxable:
                        case ExceptionDoc.TaxableType.Taxable:
                            this.SelectedTaxableDefaultItem = _strTaxableLocalized;
                            break;
                        case ExceptionDoc.TaxableType.TaxableOnlyIf:
                            this.SelectedTaxableDefaultItem = _strTaxableOnlyIfLocalized;
                            break;
                    }
                    break;
            }
        }

        internal void SelectionChanged(string selected)
        {
            if (!string.IsNullOrEmpty(selected))
            {
                // Clears and refills the same collection so bound controls keep their source; an
                // empty label, as sent when the presenter finds no match, changes nothing.
                this.TaxableDefaultItems.Clear();

                if (selected == _strTaxableLocalized)
                {
                    this.TaxableDefaultItems.Add(_strNotTaxableLocalized);
                    this.TaxableDefaultItems.Add(_strTaxableOnlyIfLocalized);
                    this.OnChange(() => this.TaxableDefaultItems);
                    // Same rule as InitializeDefaults: TaxableOnlyIf survives a change of default,
                    // and any other value flips to the option opposite the new default.
                    if (this.Doc.Taxable == ExceptionDoc.TaxableType.TaxableOnlyIf)
                    {
                        this.SelectedTaxableDefaultItem = _strTaxableOnlyIfLocalized;
                    }
                    else
                    {
                        this.SelectedTaxableDefaultItem = _strNotTaxableLocalized;
                    }
                }
                else if (selected == _strNotTaxableLocalized)
                {
                    this.TaxableDefaultItems.Add(_strTaxableLocalized);
                    this.TaxableDefaultItems.Add(_strTaxableOnlyIfLocalized);
                    this.OnChange(() => this.TaxableDefaultItems);
                    if (this.Doc.Taxable == ExceptionDoc.TaxableType.TaxableOnlyIf)
                    {
                        this.SelectedTaxableDefaultItem = _strTaxableOnlyIfLocalized;
                    }
                    else
                    {
                        this.SelectedTaxableDefaultItem = _strTaxableLocalized;
                    }
                }
            }
            
        }

        private void InitializeFullOrExcess()
        {
            this.FullOrExcessItems = new Dictionary<string, ExceptionDoc.PortionTaxableType>();
            // Each comma-separated piece of the resource becomes a key whose value is its position
            // cast to PortionTaxableType, so the resource's order must follow the enum's ordinals;
            // a three-piece string maps to 0, 1 and 2. A repeated piece would make Add throw.
            var split = RS.ST_FULL_OR_EXCESS.Split(new[] {','});
            for (var i = 0; i < split.Length; i++)
            {
                this.FullOrExcessItems.Add(split[i], (ExceptionDoc.PortionTaxableType) i);
            }
        }

        public void OnChange(string property)
        {
            // Copying the handler first means a subscriber leaving between the null check and the
            // call cannot cause a null invocation. A null property name is sent as empty, which by
            // convention means all properties.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property ?? string.Empty));
            }
        }

        public void OnChange<T>([CanBeNull] Expression<Func<T>> propertyExpression)
        {
            // The property name is taken from the expression through the shared extension instead
            // of being passed as a string.
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }
    }
}
