/*
 * Edits a named set of sales-tax exception rules in a dialog. ExceptionItemsPresenter builds one
 * ExceptionItem per entry in the model's doc, or adds one blank entry when the doc is empty, and
 * listens to each item's remove and category-changed events. Each ExceptionItem is a view model
 * over a single doc entry: setting its category writes to the entry and raises
 * RefreshCategoryList, and the presenter then rebuilds every item's category choices so that a
 * category taken by one rule is not offered to another. A flag recomputed after each add, remove
 * or refresh disables adding rules while any rule still lacks a category. OK drops the blank rules
 * and saves the model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

using Ixrerio.Data.ProjPLShared;
using Core.Sys;
using Core.MP.ViewModel;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;

using ET = Ixrerio.Data.ProjPLShared.ExceptionItemDoc.SelectorsToTaxType;
using Ixrerio.MP.ProjPLShared.Model;

namespace Ixrerio.MP.ProjPLShared.Presenter
{
    public class ExceptionItemsPresenter : PresenterDialog<ExceptionItemsModel>
    {
        /// <summary>
        /// True while some rule has no category, which blocks adding another one.
        /// </summary>
        private bool _haveEmptyRule;

        public ExceptionItemsPresenter([NotNull] ExceptionItemsModel model)
            : base(model)
        {
            InitializeCommands();
            InitializeExceptionItems();
            InitializeButtons();
        }

        #region Commands

        private void InitializeCommands()
        {
            AddRuleCommand = new RelayCommand(AddRule);
        }

        #endregion

        #region Buttons

        private void InitializeButtons()
        {
            OkCancelButtons = new ButtonListModel
            {
                ListOrientation = Orientation.Horizontal
            };
            OkCancelButtons.ButtonList.Add(new ButtonController(true, RS.GENERIC_OK_BUTTON, OnOk));
            OkCancelButtons.ButtonList.Add(new ButtonController(true, RS.CANCEL, OnCancel));
        }

        #endregion

        #region ST_Description

        /// <summary>
        /// Walks the doc with GetFirst and GetNext. An empty doc still gets one blank rule, and
        /// that entry is appended to the doc.
        /// </summary>
        private void InitializeExceptionItems()
        {
            ExceptionItems = new ObservableCollection<ExceptionItem>();
            ExceptionItemDoc currentExceptionItem;

            if (_model.Doc.GetFirst(out currentExceptionItem))
            {
                do
                {
                    AddExceptionItem(currentExceptionItem);
                }
                while (_model.Doc.GetNext(ref currentExceptionItem));
            }
            else
            {
                AddExceptionItem(null);
            }
            ResetHaveEmptyRule();
        }

        /// <summary>
        /// Gets the OK and Cancel buttons.
        /// </summary>
        /// <value>The OK and Cancel buttons.</value>
        [NotNull]
        public ButtonListModel OkCancelButtons { get; private set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [NotNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value;
                OnChange("Name");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is name enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is name enabled; otherwise, <c>false</c>.</value>
        public bool IsNameEnabled
        {
            get { return !_model.IsReadOnly; }
        }

        /// <summary>
        /// Gets the exception items.
        /// </summary>
        /// <value>The exception items.</value>
        [NotNull]
        public ObservableCollection<ExceptionItem> ExceptionItems { get; private set; }

        public bool IsAddRuleEnabled
        {
            get { return !_haveEmptyRule && !_model.IsReadOnly; }
        }

        private void ResetHaveEmptyRule()
        {
            // For example, rules with categories "A" and "" give true, so Add Rule is disabled
            // until the second rule gets a category.
            _haveEmptyRule = ExceptionItems.Count > 0 && ExceptionItems.Any(item => string.IsNullOrEmpty(item.SelectedCategory));

            OnChange(() => IsAddRuleEnabled);
        }

        [NotNull]
        public ICommand AddRuleCommand { get; private set; }

        /// <summary>
        /// The new blank rule is also appended to the model's doc, and adding further rules is then
        /// blocked until it has a category.
        /// </summary>
        private void AddRule()
        {
            AddExceptionItem(null);
            ResetHaveEmptyRule();
        }

        /// <summary>
        /// An empty name shows a warning and keeps the dialog open. Otherwise rules without a
        /// category are removed from the list before the model is saved.
        /// </summary>
        private void OnOk()
        {
           if(string.IsNullOrEmpty(Name))
            {
                SendWarning(RS.NAME_CANNOT_BE_EMPTY);
                return;
            }

            var items =  ExceptionItems.Where(current => string.IsNullOrEmpty(current.SelectedCategory)).ToList();
            items.ForEach(RemoveException);
            _model.Save();
            CloseWindow();
        }

        private void OnCancel()
        {
            CloseWindow();
        }

        /// <summary>
        /// A null doc creates a new entry and appends it to the model's doc. The handlers
        /// subscribed here are detached in RemoveException.
        /// </summary>
        private void AddExceptionItem([CanBeNull] ExceptionItemDoc doc)
        {
            if (doc == null)
            {
                doc = new ExceptionItemDoc();
                _model.Doc.Add(doc);
            }
            var exceptionItem = new ExceptionItem(_model.Doc, doc, _model.CategoryList, _model.IsReadOnly);
            exceptionItem.RemoveException += RemoveException;
            exceptionItem.RefreshCategoryList += RefreshExceptionItemsCategoryLists;
            ExceptionItems.Add(exceptionItem);
        }

        private void RemoveException([NotNull] ExceptionItem exceptionItem)
        {
            // Detaching first means the removed item no longer reaches back into this presenter.
            exceptionItem.RemoveException -= RemoveException;
            exceptionItem.RefreshCategoryList -= RefreshExceptionItemsCategoryLists;

            ExceptionItems.Remove(exceptionItem);

            // The entry is taken out of the model's doc only when the rule has a category; a blank
            // rule's entry stays in the doc.
            if (!string.IsNullOrEmpty(exceptionItem.SelectedCategory))
                _model.Doc.Remove(exceptionItem.Doc);

            ResetHaveEmptyRule();
        }

        /// <summary>
        /// Collects the categories that are in use, skipping blanks, and rebuilds every item's
        /// choices. The flag true means the collected values are matched against display codes.
        /// </summary>
        private void RefreshExceptionItemsCategoryLists() 
        {
            var usedCategories = ExceptionItems.Select(exceptionItem => exceptionItem.SelectedCategory).Where(category => !string.IsNullOrEmpty(category)).ToList();
            ExceptionItems.ForEach(item => item.InitializeCategories(usedCategories, true));
            ResetHaveEmptyRule();
        }
        #endregion

        public override void Initialized()
        {
        }
    }

    /// <summary>
    /// One exception rule bound to a single ExceptionItemDoc. Its category, tax type and selector
    /// list read from and write to that doc, and its enable flags depend on read-only mode and on
    /// what has been filled in so far.
    /// </summary>
    public class ExceptionItem : INotifyPropertyChangedHandler
    {
        #region Model

        private readonly ExceptionItemsDoc _exceptionItemsDoc;
        private readonly CategoryList _categoryList;

        public ExceptionItem([NotNull] ExceptionItemsDoc exceptionItemsDoc, [NotNull] ExceptionItemDoc exceptionItemDoc, [NotNull] CategoryList categoryList, bool isReadOnly)
        {
            _exceptionItemsDoc = exceptionItemsDoc;
            Doc = exceptionItemDoc;
            _categoryList = categoryList;
            IsReadOnly = isReadOnly;
            // Categories must exist before InitializeCategories clears and fills it.
            Categories = new Dictionary<string, string>();
            InitializeLists();
            InitializeCategories();
            InitializeCommands();
        }
        #endregion

        #region Commands

        private void InitializeCommands()
        {
            RemoveCommand = new RelayCommand(Remove);
        }
        #endregion

        /// <summary>
        /// Gets the doc.
        /// </summary>
        /// <value>The doc.</value>
        [NotNull]
        internal ExceptionItemDoc Doc { get; private set; }

        /// <summary>
        /// Gets or sets the selected category.
        /// </summary>
        /// <value>The selected category.</value>
        [CanBeNull]
        public string SelectedCategory
        {
            get { return Doc.Category; }
            set
            {
                // Writes straight to the doc, then raises RefreshCategoryList so the presenter can
                // recompute every rule's category choices.
                Doc.Category = value;
                OnChange(() => SelectedCategory);
                OnChange(() => IsTypeEnabled);
                SysAction.RunAction(RefreshCategoryList);
            }
        }

        /// <summary>
        /// Gets or sets the type of the selected.
        /// </summary>
        /// <value>The type of the selected.</value>
        public ET SelectedType
        {
            get { return Doc.SelectorsToTax; }
            set
            {
                // Changing the type can enable or disable the selector list, so that flag is
                // notified too.
                Doc.SelectorsToTax = value;
                OnChange(() => SelectedType);
                OnChange(() => IsSelectorListEnabled);
            }
        }

        /// <summary>
        /// Gets or sets the selector list.
        /// </summary>
        /// <value>The selector list.</value>
        [CanBeNull]
        public string SelectorList
        {
            get { return Doc.SelectorsList; }
            set
            {
                Doc.SelectorsList = value;
            }
        }

        /// <summary>
        /// Gets the types.
        /// </summary>
        /// <value>The types.</value>
        [NotNull]
        public Dictionary<string, ET> Types { get; private set; }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <value>The categories.</value>
        [NotNull]
        public Dictionary<string, string> Categories { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is category enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is category enabled; otherwise, <c>false</c>.</value>
        public bool IsCategoryEnabled
        {
            get { return !IsReadOnly; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is type enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is type enabled; otherwise, <c>false</c>.</value>
        public bool IsTypeEnabled
        {
            get { return !string.IsNullOrEmpty(SelectedCategory) && !IsReadOnly; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is selector list enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is selector list enabled; otherwise, <c>false</c>.</value>
        public bool IsSelectorListEnabled
        {
            get
            {
                // The selector list can be edited only when the rule is editable, has a category,
                // and its type is not All.
                return (!IsReadOnly && IsTypeEnabled && SelectedType != ET.All);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is remove enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is remove enabled; otherwise, <c>false</c>.</value>
        public bool IsRemoveEnabled
        {
            get { return !IsReadOnly; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly { get; private set; }

        #region Remove

        public event Action<ExceptionItem> RemoveException;

        [NotNull]
        public ICommand RemoveCommand { get; private set; }

        /// <summary>
        /// The presenter handles this event by detaching from the item and removing it from the
        /// list.
        /// </summary>
        private void Remove()
        {
            SysAction.RunAction(RemoveException, this);
        }
        #endregion

        #region Combo box initializations

        /// <summary>
        /// The comma-separated labels in RS.ST_ITMS_TO_TAX map by position onto enum values: the
        /// first label gives (ET)0, the second (ET)1, and so on. The label order must therefore
        /// follow the enum, and a repeated label makes Dictionary.Add throw.
        /// </summary>
        private void InitializeLists()
        {
            Types = new Dictionary<string, ET>();
            var strings = RS.ST_ITMS_TO_TAX.Split(',');
            for (int i = 0; i < strings.Length; i++)
            {
                Types.Add(strings[i], (ET)i);
            }
        }

        /// <summary>
        /// Collects the internal category codes of the other doc entries, with the flag false
        /// because these values are internal codes, not display codes.
        /// </summary>
        private void InitializeCategories()
        {
            var ignoreThisCategory = Doc.Category;
            var usedCategories = new List<string>();
            foreach (ExceptionItemDoc exceptionDoc in _exceptionItemsDoc)
            {
                // Skips every entry whose category equals this item's own category, so this item
                // itself and any entry sharing its category are left out.
                if (exceptionDoc.Category != ignoreThisCategory )
                    usedCategories.Add(exceptionDoc.Category);
            }
            InitializeCategories(usedCategories, false);
        }

        /// <summary>
        /// Rebuilds the choices, keyed by display code with the description as value, leaving out
        /// categories already taken by other rules. For example, with categories A, B and C, this
        /// rule on B and another rule on A, usedCategories is [A], so B and C are offered.
        /// </summary>
        internal void InitializeCategories(List<string> usedCategories, bool usedCategoriesAreDisplayCategory)
        {
            Categories.Clear();
            foreach (var category in _categoryList)
            {
                var internalCategory = category.Code;
                var displayCategory = category.DisplayCode;
                // A category equal to this rule's own is never treated as used, so the rule's
                // current choice stays in its list.
                bool isUsedCategory = internalCategory != Doc.Category
                                      &&
                                      ((usedCategoriesAreDisplayCategory && usedCategories.Contains(displayCategory))
                                       ||
                                       (!usedCategoriesAreDisplayCategory && usedCategories.Contains(internalCategory)));

                if (isUsedCategory) continue; 
             
                Categories.Add(category.DisplayCode, category.DisplayDesc);
            }
        }
        #endregion

        #region INPC Members
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string property)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Passes the property expression to INotifyPropertyChangedExtensions, which raises the
        /// notification for this item.
        /// </summary>
        public void OnChange<T>([CanBeNull] System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange<T>(this, propertyExpression);
        }
        #endregion

        /// <summary>
        /// Raised by every set of SelectedCategory, including sets that leave the value unchanged.
        /// </summary>
        public event Action RefreshCategoryList;
    }
}
