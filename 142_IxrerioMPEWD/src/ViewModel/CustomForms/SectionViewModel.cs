/*
 * Presents one form section as a collection of question-group view models and keeps that
 * collection in step with the section model when groups are duplicated or removed. Each group's
 * remove and save requests, and each question's expression-change callback, are routed through
 * this object to the owner's SaveXml and UpdateFormExpressionResults actions. Duplicating or
 * removing a group always ends with a save. RefreshReadOnlyStatus pushes one flag down through the
 * groups, and CleanUp detaches the group handlers and cleans up each question.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Jalterel.Core.Project.CustomForms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
  public partial class SectionViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    #region - Private member variables -

    private bool _isReadOnlyStatus;
    private EstData _estData;

    public Action SaveXml;
    public Action UpdateFormExpressionResults;

    #endregion

    #region - Public Properties -

    public IFormSection Section { get; set; }
    /// <summary>
    /// Built once in the constructor, then changed only by the duplicate and remove handlers.
    /// </summary>
    public ObservableCollection<QuestionGroupViewModel> QuestionGroups { get; private set; }
    #endregion

    #region - Constructors -

    public SectionViewModel(FormSection section, EstData estData)
    {
      Section = section;
      _estData = estData;
      InitQuestionGroups();
      // Created after the groups exist, because the command appends to QuestionGroups.
      AddQuestionsCommand = new RelayCommand(DuplicateQuestionsGroup);
    }
    #endregion

    #region - Public Methods -

    public bool IsEditingAllowed
    {
      get
      {
        return !_isReadOnlyStatus;
      }

      set
      {
        if (_isReadOnlyStatus != value)
        {
          _isReadOnlyStatus = value;
          OnChange(() => IsEditingAllowed);
        }
      }
    }

    public void RefreshReadOnlyStatus(bool isReadOnlyStatus)
    {
      IsEditingAllowed = isReadOnlyStatus;
      // The same flag is passed to each group after this section's own status is set.
      foreach (QuestionGroupViewModel group in QuestionGroups)
      {
        group.RefreshReadOnlyStatus(isReadOnlyStatus);
      }
    }

    #endregion

    #region - Commands Section -

    public RelayCommandBase AddQuestionsCommand { get; set; }

    public bool CanDuplicateQuestions => Section.CanDuplicateQuestions;

    #endregion

    public string Description => Section.Description;

    public Visibility IsVisible
    {
      get
      {
        if (!Section.Show)
        {
          return Visibility.Collapsed;
        }
        return Visibility.Visible;
      }
    }

    /// <summary>
    /// One view model per question group of the section, wired like a duplicated group: its remove and save
    /// handlers and each question's expression listener.
    /// </summary>
    private void InitQuestionGroups()
    {
      QuestionGroups = new ObservableCollection<QuestionGroupViewModel>();
      foreach (IFormQuestionGroup questionGroup in Section.QuestionGroups.Values)
      {
        var questionGroupViewModel = new QuestionGroupViewModel(questionGroup, _estData);
        questionGroupViewModel.RemoveQuestionGroup = RemoveQuestionsGroup;
        questionGroupViewModel.SaveXml = OnSaveXml;
        QuestionGroups.Add(questionGroupViewModel);
        // Replaces any expression callback the question already had, so expression changes in this
        // group reach the form through the section.
        foreach (QuestionViewModel question in questionGroupViewModel.Questions)
        {
          question.ExpressionResultChanged = UpdateExpressionResults;
        }
      }
    }

    private void DuplicateQuestionsGroup()
    {
      // Requires Section to be a concrete FormSection. The model creates the copy and returns its
      // id, which is then used to look up the new group.
      int newGroupId = ((FormSection) Section).DuplicateQuestions();

      var newQuestionGroup = new QuestionGroupViewModel(Section.QuestionGroups[newGroupId], _estData);
      newQuestionGroup.RemoveQuestionGroup = RemoveQuestionsGroup;
      newQuestionGroup.SaveXml = OnSaveXml;
      QuestionGroups.Add(newQuestionGroup);

      //add listeners so that question calcs are evaluated
      foreach (QuestionViewModel question in newQuestionGroup.Questions)
      {
        // Uses the same wiring as InitQuestionGroups, so duplicated questions also trigger
        // form-wide recalculation.
        question.ExpressionResultChanged = UpdateExpressionResults;
      }
      OnSaveXml();
    }

    private void RemoveQuestionsGroup(QuestionGroupViewModel questionGroup)
    {
      // Removed from the view collection first, then from the model by group id, and then saved.
      QuestionGroups.Remove(questionGroup);
      ((FormSection)Section).RemoveQuestions(questionGroup.Id);
      OnSaveXml();
    }

    private void UpdateExpressionResults()
    {
      // Forwarded through SysAction.RunAction, so questions keep a stable handler while the owner
      // assigns UpdateFormExpressionResults.
      SysAction.RunAction(UpdateFormExpressionResults);
    }

    private void OnSaveXml()
    {
      SysAction.RunAction(SaveXml);
    }

    public void CleanUp()
    {
      foreach (var questionGroup in QuestionGroups)
      {
        questionGroup.RemoveQuestionGroup -= RemoveQuestionsGroup;
        questionGroup.SaveXml -= OnSaveXml;
        foreach (var question in questionGroup.Questions)
        {
          // Each question detaches its own option handlers before the section's delegates are
          // removed from it.
          question.CleanUp();
          question.ExpressionResultChanged -= UpdateFormExpressionResults;
          question.SaveXml -= SaveXml;
        }
      }
    }
  }
}
