/*
 * Searches the model's calendar activities by text. Search lowercases SearchText once and rebuilds
 * MatchingActivities with every activity that contains it in the insured name, the translated
 * descriptions, the translated process code, or any expense's translated code or work type.
 * EditActivity then passes the selected result to PerformEdit.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.MP.Proj.Model.UI;

namespace Ixrerio.MP.Proj.Presenter.UI {
  public class CalendarSearchPresenter : PresenterDialog<CalendarSearchModel> {


    #region Private Fields (3)

    private ObservableCollection<ActivityDoc> _matchingActivities;
    private string _searchText;
    private ActivityDoc _selectedActivity;

    #endregion
    #region Properties (3)

    [NotNull]
    public ObservableCollection<ActivityDoc> MatchingActivities {
      get { return _matchingActivities; }
      private set { _matchingActivities = value; OnChange(() => MatchingActivities); }
    }

    [NotNull]
    public string SearchText {
      get { return _searchText; }
      set { _searchText = value; OnChange(() => SearchText); }
    }

    [CanBeNull]
    public ActivityDoc SelectedActivity {
      get { return _selectedActivity; }
      set { _selectedActivity = value; OnChange(() => SelectedActivity); }
    }

    #endregion
    #region Constructor (1)

    public CalendarSearchPresenter([NotNull]CalendarSearchModel model)
      : base(model) {

      // Starts with an empty collection and empty text so the [NotNull] properties hold before any
      // search runs.
      MatchingActivities = new ObservableCollection<ActivityDoc>();
      SearchText = string.Empty;

      InitializeCommands();
    }

    private void InitializeCommands() {
      SearchCommand = new RelayCommand(Search);
    }
    #endregion
    #region Public Command Objects (1)

    [NotNull]
    public ICommand SearchCommand { get; private set; }

    #endregion

    #region Properties_ (2)

    [CanBeNull]
    internal Action<ActivityDoc> PerformEdit { get; set; }

    #endregion
    #region Private Members (4)

    private void Search() {
      // Empty text returns early without clearing, so the previous results stay on screen.
      if (!string.IsNullOrEmpty(SearchText)) {
        MatchingActivities.Clear();
        
        // Both sides are lowercased, which makes the match case-insensitive. For example, "Roof"
        // becomes "roof" and matches an insured of "Big Roof Co".
        string text = SearchText.ToLower();
        
        foreach (ActivityDoc activity in _model.Activities) {
          if (FindIn(activity, text)) {
            MatchingActivities.Add(activity);
          }
        }
      }
    }

    private bool FindIn([NotNull]ActivityDoc activity, [NotNull]string text) {
      // Works on a copy so that replacing null fields with empty strings does not alter the
      // activity shown in the list.
      ActivityDoc copy = new ActivityDoc(activity);
      copy.Insured = copy.Insured ?? string.Empty;
      copy.Description = copy.Description ?? string.Empty;
      copy.LongDescription = copy.LongDescription ?? string.Empty;
      copy.Process = copy.Process ?? string.Empty;
      
      if (copy.Insured.ToLower().IndexOf(text) != -1 
        || _model.Translator.ProcessActivityDescToDisplay(copy.Description).ToLower().IndexOf(text) != -1
        || _model.Translator.ProcessActivityDescToDisplay(copy.LongDescription).ToLower().IndexOf(text) != -1
        || _model.Translator.ProcessCodeToDisplay(copy.Process).ToLower().IndexOf(text) != -1) {
        
        return true;
      }

      // Reached only when no activity field matched; the expenses are read from the original
      // activity.
      return FindIn(activity.Expenses, text);
    }

    private bool FindIn([NotNull]ExpensesDoc expenses, [NotNull]string text) {
      // A throwaway ExpenseDoc supplies the work-type list used to turn each WorkType into display
      // text.
      EnumDbUIList<WorkTypeEnum> enumList = new ExpenseDoc().WorkTypeList;
      foreach (ExpenseDoc expense in expenses) {
        string code = expense.Code;
        if (_model.Translator.ExpenseCodeToDisplay(code).ToLower().IndexOf(text) != -1
          || enumList.GetDisplayText(expense.WorkType).ToLower().IndexOf(text) != -1) {
          
          return true;
        }
      }

      // Reached when no expense matches, including when the collection is empty.
      return false;
    }

    public void EditActivity() {
      // Without a selection nothing happens.
      if (SelectedActivity != null) {
        SysAction.RunAction(PerformEdit, SelectedActivity);
      }
    }
    public override void Initialized() {
    }
    #endregion
  }
}
